using UnityEngine;

/// <summary>
/// The other half of PauseMenu: the pause state other scripts read, and the profile stats.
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
    /// The bracket JobCompletedMenu sets next for the level the player has reached: after level L
    /// it ends at 2500 + 500 × (L + 1) and starts at 2000 + 500 × L, so each bracket spans 1000 XP.
    /// XP below the bracket's start shows as no progress.
    /// </summary>
    void UpdateNextXPLevelStuff()
    {
        CurrXPLevel = PlayerPrefs.GetInt("PlayerXPLevel");
        TargetXPLevelEndPoint = 2500 + (500 * (CurrXPLevel + 1));
        XPLevelIncreament = 2000 + (500 * CurrXPLevel);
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
