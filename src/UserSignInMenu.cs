using UnityEngine;

/// <summary>
/// The sign-in menu under the settings menu; UpdateScore sends the player's XP to the leaderboard.
/// </summary>
public class UserSignInMenu : MonoBehaviour
{
    public void UpdateScore()
    {
        MyGameManager.instance.myCloudSaveLoadMangScript.SubmitScoreToLeaderBoard();
    }
}
