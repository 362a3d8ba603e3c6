using UnityEngine;

/// <summary>
/// The help messages shown to a new player.
/// </summary>
public class NewUserHelpManager : MonoBehaviour
{
    public static NewUserHelpManager instance;

    public bool tutorialReadFirstTime;

    public GameObject[] permanentHelpMessages;

    private void Awake()
    {
        instance = this;
    }

    public void ClosePermanentHelpMessages()
    {
        foreach (GameObject helpMessage in permanentHelpMessages)
        {
            helpMessage.SetActive(false);
        }
    }
}
