using UnityEngine;

/// <summary>
/// Exterior attachments editor on a vehicle root; enabled only while the vehicle is set up for driving.
/// </summary>
public class ExteriorAttachmentsController : MonoBehaviour
{
}
