using UnityEngine;

/// <summary>
/// JobCompletedMenu: storing the rewards and showing the result.
/// </summary>
public partial class JobCompletedMenu
{
    bool bonusCashXPGiven;

    /// <summary>
    /// The job's cash and XP, each with the perfect-parking reward, go to the player's cash and XP,
    /// twice over when the bonus was given. The cash is saved with the record.
    /// </summary>
    void AssignToPlayerPrefs()
    {
        int rewardMultiplier = bonusCashXPGiven ? 2 : 1;
        int parkingReward = CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask;

        myGameMangScript.AddRemoveCash((CurrJobCash + parkingReward) * rewardMultiplier);
        myGameMangScript.SavePlayerCashAndFile();

        myGameMangScript.IncrePlayerXP((CurrJobXP + parkingReward) * rewardMultiplier);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The totals as they now stand; the bonus can no longer be taken.
    /// </summary>
    void ShowResult()
    {
        TotalCashText.text = SaveLoadSystem.GetFormattedStringFromInt(myGameMangScript.playerRecordFile.playerCash);
        GetBonusCashXPButton.interactable = false;
        continueToCustomizationSceneButton.interactable = true;
    }

    /// <summary>
    /// Leaving while the bonus is still offered takes the job's rewards without it.
    /// </summary>
    void ContinueToCustomizationScene()
    {
        if (BonusCashXPMenu.activeSelf)
        {
            RewardThePlayer(false);
        }
        // Leaving before the count has reached the XP: the level that the brackets give for it.
        while (CurrXPLevel < 50 && PlayerPrefs.GetInt("PlayerXP") >= TargetXPLevelEndPoint)
        {
            SetNextXpLevel();
        }

        ProceedToCustomizationScene();
    }
}
