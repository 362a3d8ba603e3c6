using UnityEngine;

/// <summary>
/// Unity component that carries only an attachment price set in the Inspector.
/// </summary>
public class MyVehicleAttachment : MonoBehaviour
{
    public int thisAttachmentPrice;
}
