using UnityEngine;

//marks a button of an attachments library menu
public class MyAttachmentsLibraryButton : MonoBehaviour
{
}
