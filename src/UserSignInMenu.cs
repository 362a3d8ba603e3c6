using UnityEngine;

/// <summary>
/// The sign-in menu under the settings menu; it shows the player's score.
/// </summary>
public class UserSignInMenu : MonoBehaviour
{
    public void UpdateScore()
    {
    }
}
