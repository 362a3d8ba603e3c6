/*
 * Front for cloud saving and the XP leaderboard that scene buttons and other scripts call. Awake
 * enables either the Google or the Apple manager object by platform and wires the leaderboard and
 * test-score buttons, and every public method then forwards to the MyGPGSManager script.
 * GetUpdatedXPScores starts a coroutine that waits for that script to fill its top-ten lists, then
 * copies them into paired name and score Text rows.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class MyCloudSaveManager : MonoBehaviour
{
    public static MyCloudSaveManager instance = null;

    [SerializeField]
    private GameObject myGoogleCloudMangObj;

    [SerializeField]
    private MyGPGSManager myGoogleCloudMangscript;

    [SerializeField]
    private GameObject myAppleCloudMangObj;

    [SerializeField]
    private MyIosGCCManager myAppleCloudMangScript;

    [SerializeField] private Button showDefLeaderBoardUIButton;

    [SerializeField] private Text[] customLBUIUserIDsTexts;
    [SerializeField] private Text[] customLBUIXPScoreTexts;

    [SerializeField] private InputField submitTestScoreInputField;
    [SerializeField] private Button submitTestScoreButton;


    public void SubmitTestScoreToLeaderBoard()
    {
        long testScore;

        //only a number is a score, anything else typed is not submitted...
        if (long.TryParse(submitTestScoreInputField.text, out testScore))
        {
            myGoogleCloudMangscript.SubmitScoreToLeaderBoard(testScore);
        }
    }

    private void Awake()
    {
        instance = this;

        CheckAppPlatform();

        showDefLeaderBoardUIButton.onClick.AddListener(ShowDefaultLeaderboardUI);
        submitTestScoreButton.onClick.AddListener(SubmitTestScoreToLeaderBoard);
    }

    void CheckAppPlatform()
    {
        // macOS players count as Apple as well as iOS players.
        bool itsApple = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;

        myGoogleCloudMangObj.SetActive(!itsApple);
        myAppleCloudMangObj.SetActive(itsApple);
    }

    public void OpenTheCloudSaveLoadMenu()
    {
        myGoogleCloudMangscript.OpenCloudSaveloadMenu();
    }

    //the XP total that JobCompletedMenu keeps
    public void SubmitScoreToLeaderBoard()
    {
        // PlayerPrefs.GetInt gives 0 when the key is missing, so a player with no XP yet submits
        // 0.
        myGoogleCloudMangscript.SubmitScoreToLeaderBoard(PlayerPrefs.GetInt("PlayerXP"));
    }


    public void ShowDefaultLeaderboardUI()
    {
        myGoogleCloudMangscript.ShowDefaultLeaderboardUI();
    }

    public void GetUpdatedXPScores()
    {
        StartCoroutine(GetLeaderBoardData());
    }



    //!!!============= get all leaderboards data for custom UI ============!!!//
    IEnumerator GetLeaderBoardData()
    {
        // Waits until the platform has the top ten. The body only runs when started with
        // StartCoroutine; a direct call just returns an enumerator.
        yield return myGoogleCloudMangscript.GetLeaderBoardData();

        // The row count comes from the name texts, so the score texts array must be at least as
        // long.
        for (int i = 0; i < customLBUIUserIDsTexts.Length; i++)
        {
            // With four scores returned and ten rows, rows 0 to 3 are filled and rows 4 to 9 are
            // blanked, which also clears an older result.
            bool hasThisRank = i < myGoogleCloudMangscript.top10PlayersUserNames.Count;

            customLBUIUserIDsTexts[i].text = hasThisRank ? myGoogleCloudMangscript.top10PlayersUserNames[i] : "";
            // Checking the name count is enough for the scores, since both lists are filled from
            // the same score array.
            customLBUIXPScoreTexts[i].text = hasThisRank ? myGoogleCloudMangscript.top10PlayersXpScores[i] : "";
        }
    }

    //!!!============= get all leaderboards data for custom UI ============!!!//
}
