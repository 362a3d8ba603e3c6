using UnityEngine;

/// <summary>
/// The help messages shown to a new player.
/// </summary>
public class NewUserHelpManager : MonoBehaviour
{
    public static NewUserHelpManager instance;

    public bool tutorialReadFirstTime;

    private void Awake()
    {
        instance = this;
    }

    public void ClosePermanentHelpMessages()
    {
    }
}
