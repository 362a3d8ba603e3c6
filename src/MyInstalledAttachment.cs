using UnityEngine;

public class MyInstalledAttachment : MonoBehaviour
{
    //index of this attachment in the attachments library
    public int IndexOflDBAttachment;
}
