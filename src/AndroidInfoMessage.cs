using UnityEngine;
using UnityEngine.UI;

//shows an info message to the player (e.g. while the phone's gallery is busy)
public class AndroidInfoMessage : MonoBehaviour
{
    [SerializeField] private Text messageText;

    public void GetFromGalleryPrompt(string message)
    {
        messageText.text = message;
        gameObject.SetActive(true);
    }
}
