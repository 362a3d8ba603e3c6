using UnityEngine;

/// <summary>
/// PauseMenu: the pause state other scripts read, and the profile stats.
/// </summary>
public partial class PauseMenu
{
    public static PauseManager mPauseManager = new PauseManager();

    public class PauseManager
    {
        public enum PauseState { Normal, Paused }

        public PauseState pauseState;
    }

    /// <summary>
    /// The bracket JobCompletedMenu.SetNextXpLevel sets for the level the player has reached:
    /// level L ends at 2500 + 500 × L and starts at 2000 + 500 × (L - 1), from level 1 on. XP
    /// below the bracket's start shows as no progress.
    /// </summary>
    void UpdateNextXPLevelStuff()
    {
        CurrXPLevel = PlayerPrefs.GetInt("PlayerXPLevel");
        TargetXPLevelEndPoint = 2500 + (500 * CurrXPLevel);
        XPLevelIncreament = 2000 + (500 * Mathf.Max(0, CurrXPLevel - 1));
        CurrProgressInTargetXPLevel = Mathf.Max(0, PlayerPrefs.GetInt("PlayerXP") - XPLevelIncreament);
    }

    void RefreshProfileStats()
    {
        CurrXPLevelText.text = "Level-" + CurrXPLevel;
        TargetXPLevelEndPointText.text = (TargetXPLevelEndPoint - XPLevelIncreament).ToString();
        CurrProgressInTargetXPLevelText.text = CurrProgressInTargetXPLevel.ToString();
        PlayerXPBar.fillAmount = (float)CurrProgressInTargetXPLevel / (TargetXPLevelEndPoint - XPLevelIncreament);

        if (MyGameManager.instance.currProfilePhotoTexture)
        {
            profilePhotoImageObj.texture = MyGameManager.instance.currProfilePhotoTexture;
        }
    }
}
