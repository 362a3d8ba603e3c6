using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class JobCompletedMenu : MonoBehaviour
{
    public static JobCompletedMenu instance;
    private int CurrJobPerfectParkingsCount;
    [SerializeField] private Text CurrJobParkingRewardXPText;
    private int PerfectParkingRewardXPForEachTask = 100;
    private int CurrJobXP;
    [SerializeField] private Text CurrJobXPText;
    private int CurrJobCash;
    [SerializeField] private Text CurrJobCashText;
    private int CurrTotalCash;
    private int CurrTotalXP;
    [SerializeField] private Text TotalCashText;
    private int XPLevelIncreament;
    private int CurrXPLevel;
    [SerializeField] private Text CurrXPLevelText;
    private int TargetXPLevelEndPoint;
    [SerializeField] private Text TargetXPLevelEndPointText;
    private int CurrProgressInTargetXPLevel;
    [SerializeField] private Text CurrProgressInTargetXPLevelText;
    private int TargetXpLevel;
    [SerializeField] private Image PlayerXPBar;
    bool DoingRewardWorks = false;
    bool SettingUpNxtXPLevel = false;
    [SerializeField] private Button GetBonusCashXPButton,continueToCustomizationSceneButton;
    [SerializeField] GameObject BonusCashXPMenu;
    [SerializeField] Text BonusCashText, BonusXPText;
    MyGameManager myGameMangScript;
    void Awake()
    {
        instance = this;
        // Set here, since the purchased bonus in OnEnable runs before Start on the first enable.
        myGameMangScript = MyGameManager.instance;
        // CalculateRewards moves one level up through SetNextXpLevel before it counts, so it starts
        // one below the saved level (a new player's first job reaches level 1).
        CurrXPLevel = Mathf.Max(0, PlayerPrefs.GetInt("PlayerXPLevel") - 1);
    }
    void Start()
    {
        GetBonusCashXPButton.onClick.AddListener(() => myGameMangScript.myAdsMangScript.RequestingAd(5));   //the bonus is the rewarded ad's
        continueToCustomizationSceneButton.onClick.AddListener(ContinueToCustomizationScene);
    }
    void ProceedToCustomizationScene()
    {
        gameObject.SetActive(false);
        myGameMangScript.OpenCustomizationScene();

    }
    private void OnEnable()
    {
        // Buttons are re-enabled every time the menu opens.
        GetBonusCashXPButton.interactable = true;
        continueToCustomizationSceneButton.interactable = true;
        //Check if player has purchased double cash and XP mulitplier
        //if purchased, hide get bonus cash and xp Menu
        //or else show
        if (PlayerPrefs.GetInt("DoubleCashXPPurchased") == 0)
        {
            BonusCashXPMenu.SetActive(true);
        }
        else
        {
            BonusCashXPMenu.SetActive(false);
            ShowAd();
        }

    }
    /// <summary>
    /// Layout: [0] job cash, [1] job XP, [2] perfect parking count, [3] reward per perfect park.
    /// With 3 parks at 100 each, the parking reward shown is 300.
    /// </summary>
    public void AssignValues(int[] currJobValues)
    {
        CurrJobCash = currJobValues[0];
        CurrJobXP = currJobValues[1];
        CurrJobPerfectParkingsCount = currJobValues[2];
        PerfectParkingRewardXPForEachTask = currJobValues[3];

        CurrJobCashText.text = currJobValues[0].ToString();
        CurrJobXPText.text = currJobValues[1].ToString();
        CurrJobParkingRewardXPText.text = (currJobValues[2]*currJobValues[3]).ToString();
        // The player's cash and XP before the job's reward, which the totals count up from.
        CurrTotalCash = myGameMangScript.playerRecordFile.playerCash;
        CurrTotalXP = PlayerPrefs.GetInt("PlayerXP");

        // The coroutine is started by name, so renaming CalculateRewards breaks this call
        // silently.
        StartCoroutine("CalculateRewards");
    }
    IEnumerator CalculateRewards()
    {
        yield return null;
        // Arms the level-up check in ShowXPReward.
        SettingUpNxtXPLevel = true;
        float TransactionTime = 1f;
        //CALCULATING TOTAL CASH
        StartCoroutine(ShowCashReward(CurrTotalCash, CurrTotalCash+CurrJobCash, TotalCashText,0.5f));
        yield return ShowCashReward(0, CurrJobCash, CurrJobCashText,TransactionTime);
        while (DoingRewardWorks) yield return null;

        //CALCULATING PARKING REWARD CASH
        StartCoroutine(ShowCashReward(CurrTotalCash + CurrJobCash, CurrTotalCash + CurrJobCash + CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask, TotalCashText, 0.5f));
        yield return ShowCashReward(0,CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask,CurrJobParkingRewardXPText, TransactionTime);
        while (DoingRewardWorks) yield return null;

        //CALCULATING TOTAL XP
        SetNextXpLevel();
        yield return new WaitForSecondsRealtime(1);
        StartCoroutine(ShowXPReward(CurrTotalXP, CurrTotalXP + CurrJobXP, CurrProgressInTargetXPLevelText, true,0.5f));
        yield return ShowXPReward(0, CurrJobXP, CurrJobXPText, false, TransactionTime);
        while (DoingRewardWorks) yield return null;

        //CALCULATING XP ADD UP BY PARKING PERFECTLY
        StartCoroutine(ShowXPReward(CurrTotalXP + CurrJobXP, CurrTotalXP + CurrJobXP + CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask, CurrProgressInTargetXPLevelText, false, 0.5f));
        yield return ShowXPReward(0, CurrJobPerfectParkingsCount* PerfectParkingRewardXPForEachTask, CurrJobParkingRewardXPText, false,0f);
        while (DoingRewardWorks) yield return null;
    }

    /// <summary>
    /// Counts the label from CurrCash to TargetCash over transactionTime. Each step is 0.01 ×
    /// AlternateTimeScavel seconds of real time. With a transactionTime of 0 the label jumps
    /// straight to TargetCash.
    /// </summary>
    IEnumerator ShowCashReward(float CurrCash, float TargetCash, Text CashText, float transactionTime)
    {
        DoingRewardWorks = true;
        int cash = 0;
        float time = transactionTime;
        var posYTranslation = 0.8f;

        Color textColor = CashText.color;

        if (time == 0) CashText.text = "$" + (CurrCash).ToString();
        while (time > 0)
        {
            cash = (int)(CurrCash + ((TargetCash - CurrCash) * (1 - (time / transactionTime))));
            posYTranslation = 0.8f * (time / transactionTime);
            CashText.text = "$" + (cash).ToString();
            // Lerp clamps t to 0–1. Because posYTranslation × 2 starts at 1.6, the text keeps its
            // colour for the first part of the count, then fades to yellow.
            CashText.color = Color.Lerp(Color.yellow, textColor, posYTranslation*2);
            CashText.transform.position += new Vector3(0, posYTranslation, 0);
            yield return new WaitForSecondsRealtime(0.01f*myGameMangScript.AlternateTimeScavel);
            // The label is raised only for the duration of the wait. Undoing the offset here
            // leaves its position unchanged.
            CashText.transform.position -= new Vector3(0, posYTranslation, 0);

            time -= (0.01f* myGameMangScript.AlternateTimeScavel);
        }
        CashText.text = "$" + (TargetCash).ToString();
        CashText.color = textColor;
        DoingRewardWorks = false;
    }

    IEnumerator ShowXPReward(float currXP,float targetXP,Text XPText,bool ShowProgressBar, float transactionTime)
    {
        DoingRewardWorks = true;
        int xp = 0;
        float time = transactionTime;
        var posYTranslation = 0.8f;

        bool higherThanTargetXP = false;
        Color textColor = XPText.color;

        if (time == 0) XPText.text = "+" + (currXP).ToString();
       


        while (time > 0)
        {
            // Stops the count at the projected XP once it reaches the level end point, for the
            // level-up branch to go on with it. This only fires while SettingUpNxtXPLevel is set;
            // the flag is cleared here and armed again by the level-up branch, so the count goes
            // up one level at each end point it passes.
            if(((currXP+((targetXP- currXP) * (1 - (time / transactionTime)))) >= TargetXPLevelEndPoint)&& SettingUpNxtXPLevel)
            {
                Debug.Log("Target Reached");
                SettingUpNxtXPLevel = false;
                higherThanTargetXP = true;
                currXP += (targetXP - currXP) * (1 - (time / transactionTime));
                break;
            }
            xp = (int)(currXP+ ((targetXP- currXP) * (1 - (time / transactionTime))));
            posYTranslation = 0.8f * (time / transactionTime);
            XPText.text = "+" + (xp).ToString();
            XPText.color = Color.Lerp(Color.blue, textColor, posYTranslation * 2);

            XPText.transform.position += new Vector3(0, posYTranslation, 0);
            yield return new WaitForSecondsRealtime(0.01f * myGameMangScript.AlternateTimeScavel);
            XPText.transform.position -= new Vector3(0, posYTranslation, 0);

            if (ShowProgressBar)
            {
                CurrProgressInTargetXPLevelText.text = xp.ToString();
                PlayerXPBar.fillAmount = (((xp - XPLevelIncreament)) / (float)((TargetXPLevelEndPoint - XPLevelIncreament)));
            }
            time -= 0.01f* myGameMangScript.AlternateTimeScavel;
        }

        xp = (int)(currXP + ((targetXP-currXP)));
        XPText.color = textColor;
        // The count's last value reaches the level end point too.
        if ((xp >= TargetXPLevelEndPoint) && SettingUpNxtXPLevel)
        {
            SettingUpNxtXPLevel = false;
            higherThanTargetXP = true;
        }

        if(!higherThanTargetXP)
        {
            if (ShowProgressBar)
            {
      
                CurrProgressInTargetXPLevelText.text = xp.ToString();
                PlayerXPBar.fillAmount = (((xp - XPLevelIncreament)) / (float)((TargetXPLevelEndPoint - XPLevelIncreament)));
            }
            XPText.text = "+" + (xp).ToString();
            DoingRewardWorks = false;
        }
        else
        {
            // The level-up branch: the next level bracket is set, and a new count goes on from
            // where this one stopped to the target in the time left, armed for the next end point
            // until the last level.
            Debug.Log("Level Increased, curr XP Level = " + CurrXPLevel);
            DoingRewardWorks = false;
            SetNextXpLevel();
            SettingUpNxtXPLevel = CurrXPLevel < 50;
            yield return null;
            StartCoroutine(ShowXPReward(currXP, targetXP, XPText, ShowProgressBar, time));

            yield return null;
        }
    }

    private void SetNextXpLevel()
    {
        // Levels stop rising at 50. From then on, the bracket values stay as they were.
        if (CurrXPLevel < 50)
        {
            CurrXPLevel += 1;
            CurrXPLevelText.text = "Level-" + CurrXPLevel;
            //assigning player xp levle
            PlayerPrefs.SetInt("PlayerXPLevel", CurrXPLevel);

            //Set next level up XP bracket
            TargetXpLevel = 2000 + (500 * CurrXPLevel);
            // Each bracket spans 1000 XP. For level 3, the end point is 2500 + 1500 = 4000 and
            // XPLevelIncreament is 2000 + 2 × 500 = 3000, so the label shows 1000.
            TargetXPLevelEndPoint = 2500 + (500 * CurrXPLevel);
            XPLevelIncreament = 0;
            XPLevelIncreament += 2000;
            for (int i = 1; i < CurrXPLevel; i++)
            {
                XPLevelIncreament += 500;
            }

            TargetXPLevelEndPointText.text = (TargetXPLevelEndPoint - XPLevelIncreament).ToString();
        }
    }

    //get rewards from watching whole ad
    private void ShowAd()
    {
        RewardThePlayer(true);
    }

    public void RewardThePlayer(bool watchedFullAd)
    {
        bonusCashXPGiven = watchedFullAd;
        // The coroutine runs only up to its first wait here. AssignToPlayerPrefs and ShowResult
        // run before the bonus count-up ends.
        if(watchedFullAd) 
        StartCoroutine("AddBonusCashAndXP");
        AssignToPlayerPrefs();
        BonusCashXPMenu.SetActive(false);
        ShowResult();
    }

    IEnumerator AddBonusCashAndXP()
    {
        DoingRewardWorks = true;
        // The total counts up by twice the job amount, while the job label still counts the single
        // amount.
        StartCoroutine(ShowCashReward(CurrTotalCash, CurrTotalCash + CurrJobCash * 2, TotalCashText, 2));
        StartCoroutine(ShowCashReward(0, CurrJobCash, CurrJobCashText, 2));
        // WaitForSeconds follows Time.timeScale, unlike the real-time steps inside the counters.
        // The 2.5 s wait outlasts each 2 s count.
        yield return new WaitForSeconds(2.5f);

        StartCoroutine(ShowCashReward(CurrTotalCash + CurrJobCash * 2, CurrTotalCash + (CurrJobCash + CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask) * 2, TotalCashText, 2f));
        StartCoroutine(ShowCashReward(0, CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask, CurrJobParkingRewardXPText, 2f));
        yield return new WaitForSeconds(2.5f);

        StartCoroutine(ShowXPReward(CurrTotalXP, CurrTotalXP + CurrJobXP * 2, CurrProgressInTargetXPLevelText, true, 2));
        StartCoroutine(ShowXPReward(0, CurrJobXP, CurrJobXPText, false, 2));
        yield return new WaitForSeconds(2.5f);

        StartCoroutine(ShowXPReward(CurrTotalXP + CurrJobXP * 2, CurrTotalXP + (CurrJobXP + CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask) * 2, CurrProgressInTargetXPLevelText, false, 2));
        StartCoroutine(ShowXPReward(0, CurrJobPerfectParkingsCount * PerfectParkingRewardXPForEachTask, CurrJobParkingRewardXPText, false, 2));
        yield return new WaitForSeconds(2.5f);

        yield return new WaitForSecondsRealtime(1);
    }
}
