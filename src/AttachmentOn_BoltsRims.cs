using UnityEngine;

/// <summary>
/// Rim, rim-bolt and tyre-art attachment objects of a vehicle, one section per kind of rim, bolt or tyre art.
/// </summary>
public class AttachmentOn_BoltsRims : MonoBehaviour
{
    public MyExtTrailerAttachments.AttachmentSection[] RimsAttachments;
    public MyExtTrailerAttachments.AttachmentSection[] rimBoltsAttachments;
    public MyExtTrailerAttachments.AttachmentSection[] tyreArtsAttachments;
}
