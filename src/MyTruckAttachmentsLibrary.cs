/*
 * A library of attachments filled in the inspector: an array of sections, each holding its own
 * MyVehicleAttachment array.
 */
using UnityEngine;

public class MyTruckAttachmentsLibrary : MonoBehaviour
{
    [System.Serializable]
    public class IntAttachmentSection
    {
        public MyVehicleAttachment[] intAttachmentSelection;
    }

    public IntAttachmentSection[] allIntAtatchsInLibrary;
}
