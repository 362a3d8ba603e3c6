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
    /// <summary>
    /// Starts null, so anything reading it before it is assigned gets no manager.
    /// </summary>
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
    {    }

    private void Awake()
    {
    }

    void CheckAppPlatform()
    {}

    public void OpenTheCloudSaveLoadMenu()
    {
    
    
    }

    public void SubmitScoreToLeaderBoard()
    {
       
    }


    public void ShowDefaultLeaderboardUI()
    {
    
    }

    public void GetUpdatedXPScores()
    {
        
    }



    //!!!============= get all leaderboards data for custom UI ============!!!//
    IEnumerator GetLeaderBoardData()
    {
    



        // Waits one frame. The body only runs when started with StartCoroutine; a direct call just
        // returns an enumerator.
        yield return null;
    }

    //!!!============= get all leaderboards data for custom UI ============!!!//
}
