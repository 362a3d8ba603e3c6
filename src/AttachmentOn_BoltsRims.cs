using UnityEngine;

/// <summary>
/// Rim and rim-bolt attachment objects of a trailer, one section per rim type.
/// </summary>
public class AttachmentOn_BoltsRims : MonoBehaviour
{
    public MyExtTrailerAttachments.AttachmentSection[] RimsAttachments;
    public MyExtTrailerAttachments.AttachmentSection[] rimBoltsAttachments;
}
