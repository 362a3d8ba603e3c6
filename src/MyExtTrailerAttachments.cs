using UnityEngine;

/// <summary>
/// Exterior attachment objects of one trailer, one entry per attachment section; on a truck each entry of a
/// section is a category, whose children are its attachments.
/// </summary>
public class MyExtTrailerAttachments : MonoBehaviour
{
    [System.Serializable]
    public class AttachmentSection
    {
        public Transform[] attachment;
    }

    public AttachmentSection[] allAttachmentSections;

    public void ChangeAttachmentStatus(int attachSectionIndex, int attachIndex, bool newStatus)
    {
        allAttachmentSections[attachSectionIndex].attachment[attachIndex].gameObject.SetActive(newStatus);
    }
}
