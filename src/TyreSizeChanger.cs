using UnityEngine;

/// <summary>
/// Tyre-size attachment objects of a trailer, one section per tyre size.
/// </summary>
public class TyreSizeChanger : MonoBehaviour
{
    public MyExtTrailerAttachments.AttachmentSection[] playerAttachmentSections;
}
