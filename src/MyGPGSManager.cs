/*
 * Handles Google Play Games sign-in, a cloud save and load menu, and the XP leaderboard. Start
 * activates the platform, begins automatic sign-in and wires the menu buttons, and every sign-in
 * result decides whether the save and load buttons or the sign-in button show. Saving and loading
 * share one path: CheckInternetAndDoWork records the direction, OpenSavedGame opens the snapshot,
 * OnSavedGameOpened commits or reads the bytes, and ShowResult shows the worded result.
 * GetLeaderBoardData waits until the top scores and then the player names have arrived.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class MyGPGSManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so score submission and the leaderboard calls need Start to have run
    /// first.
    /// </summary>
    string myGoogleLeaderBoardID = "";

    [SerializeField]
    private GameObject cloudMenuObj;
    [SerializeField]
    private Button closeCloudMenuButton;
    [SerializeField]
    private Button saveOnCloudButton;
    [SerializeField]
    private Button loadFromCloudButton;
    [SerializeField]
    private Button signInButton;
    [SerializeField]
    private GameObject saveLoadGameButtsObj;
    [SerializeField]
    private GameObject successTextObj;
    [SerializeField]
    private GameObject failedTextObj;

    /// <summary>
    /// Set by CheckInternetAndDoWork and read later by OnSavedGameOpened and the status texts, so
    /// it holds the direction of the latest attempt.
    /// </summary>
    private bool isSaving=true;//By Default Save Operation is Selected

    /// <summary>
    /// Saving and loading open the snapshot by this same name, so changing it points both at
    /// another cloud file.
    /// </summary>
    private string cloudFileSaveName = "CloudFile"; // the name of your cloud file. You can name this file anything you want


    [SerializeField]
    private Text statusText;

    [HideInInspector]
    public List<string> top10PlayersXpScores;
    [HideInInspector]
    public List<string> top10PlayersUserNames;

    // Start is called before the first frame update


    public void Start()
    {
        myGoogleLeaderBoardID = GPGSIds.leaderboard_truck_simulator_big_rigs;

        // Activate makes Play Games the active Social platform, which Social.ReportScore in
        // SubmitScoreToLeaderBoard goes through; it has to run before Authenticate.
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.Instance.Authenticate(ProcessAuthentication);

        closeCloudMenuButton.onClick.AddListener(CloseCloudSaveloadMenu);
        saveOnCloudButton.onClick.AddListener(SaveToCloud);
        loadFromCloudButton.onClick.AddListener(LoadFromCloud);
        signInButton.onClick.AddListener(SignInManually);
    }



    //Start the Authentication
    internal void ProcessAuthentication(SignInStatus status)
    {
        if (status != SignInStatus.Success)
        {
            Debug.LogWarning("Sign in to Google Play Games failed : " + status);
        }

        // Runs on failure too, so a player who is not signed in gets the manual sign-in button.
        PlayerAuthenticationButtsSettings();
    }



    public void OpenCloudSaveloadMenu()
    {
        cloudMenuObj.SetActive(true);

        successTextObj.SetActive(false);
        failedTextObj.SetActive(false);
        // Clears the message left from an earlier attempt.
        statusText.text = "";

        PlayerAuthenticationButtsSettings();
    }

    void CloseCloudSaveloadMenu()
    {
        cloudMenuObj.SetActive(false);
    }

    void SignInManually()
    {
        PlayGamesPlatform.Instance.ManuallyAuthenticate(ProcessAuthentication);
    }

    void CheckInternetAndDoWork(bool savingToCloud)
    {
        isSaving = savingToCloud;

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // ShowResult writes its own failure text, so the no-internet message has to be set
            // after it to stay visible.
            ShowResult(false);
            statusText.text = "No internet connection! Connect to the internet and try again.";
        }
        else
        {
            StartCoroutine(OpenSavedGame());
        }
    }


    IEnumerator OpenSavedGame()
    {
        SaveOrLoadAttemptStartedSettings();

        // The started texts show for a frame before the saved game is opened.
        yield return null;

        // ReadCacheOrNetwork may serve a cached copy, and when cloud versions conflict the one
        // with the longest playtime is kept.
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(cloudFileSaveName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
    }


    public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            ShowResult(false);
        }
        else if (isSaving)
        {
            SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().Build();
            // The commit carries the bytes from SaveLoadSystem and reports through
            // OnSavedGameWritten.
            PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, updatedMetadata, SaveLoadSystem.GetByteArrayFromClass(), OnSavedGameWritten);
        }
        else
        {
            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, OnSavedGameLoaded);
        }
    }




    void OnSavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        //a cloud file that was never saved reads as empty...
        bool loaded = status == SavedGameRequestStatus.Success && data != null && data.Length > 0;

        ShowResult(loaded);

        if (loaded)
        {
            SaveLoadSystem.ConvertByteArrayToDiskAndReloadScene(data);
        }
    }

    void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        ShowResult(status == SavedGameRequestStatus.Success);
    }


    public void SaveToCloud()
    {
        CheckInternetAndDoWork(true);
    }


    public void LoadFromCloud()
    {
        CheckInternetAndDoWork(false);
    }


    void PlayerAuthenticationButtsSettings()
    {
        // Signed-in players see the save and load buttons, others only the sign-in button, so
        // exactly one of the two is shown.
        bool signedIn = PlayGamesPlatform.Instance.IsAuthenticated();

        saveLoadGameButtsObj.SetActive(signedIn);
        signInButton.gameObject.SetActive(!signedIn);
    }

    void SaveOrLoadAttemptStartedSettings()
    {
        // Hiding the buttons during an attempt keeps a second save or load from being started
        // until a result shows them again.
        saveLoadGameButtsObj.SetActive(false);
        successTextObj.SetActive(false);
        failedTextObj.SetActive(false);

        statusText.text = isSaving ? "Saving your game to the cloud..." : "Loading your game from the cloud...";
    }

    void SaveOrLoadAttemptFailedSettings()
    {
        saveLoadGameButtsObj.SetActive(true);
        failedTextObj.SetActive(true);

        statusText.text = isSaving ? "Your game could not be saved to the cloud." : "No saved game could be loaded from the cloud.";
    }

    void SaveOrLoadAttemptSuccessSettings()
    {
        saveLoadGameButtsObj.SetActive(true);
        successTextObj.SetActive(true);

        statusText.text = isSaving ? "Your game is saved to the cloud." : "Your game is loaded from the cloud.";
    }



    //This is to Submit the "XP Score" to the "XP Leaderboard"
    public void SubmitScoreToLeaderBoard(long XPScoreToSubmit)
    {
        Social.ReportScore(XPScoreToSubmit, myGoogleLeaderBoardID, (bool success) =>
        {
            Debug.Log(success ? "XP score submitted to the leaderboard : " + XPScoreToSubmit : "XP score not submitted, the player is not signed in");
        });
    }


    //This function is to open the XP Score leaderboard
    //Use this function on your Leaderboard UI button
    public void ShowDefaultLeaderboardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(myGoogleLeaderBoardID);
    }





    //!!!============= get all leaderboards data for custom UI ============!!!//

    public IEnumerator GetLeaderBoardData()
    {
        bool allDataLoaded = false;

        // Asks for at most ten public all-time top scores; the callback fills the two public lists
        // that MyCloudSaveManager reads.
        PlayGamesPlatform.Instance.LoadScores(myGoogleLeaderBoardID, LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
        {
            // Clearing first keeps a repeated request from appending to the previous top ten.
            top10PlayersUserNames.Clear();
            top10PlayersXpScores.Clear();

            if (!data.Valid)
            {
                // An invalid result leaves both lists empty but still ends the wait.
                allDataLoaded = true;
                return;
            }

            // User ids are kept in score order so the names can be matched back to ranks.
            string[] userIDs = new string[data.Scores.Length];
            for (int i = 0; i < data.Scores.Length; i++)
            {
                userIDs[i] = data.Scores[i].userID;
                top10PlayersXpScores.Add(ConvertLongToInt(data.Scores[i].value).ToString());
            }

            PlayGamesPlatform.Instance.LoadUsers(userIDs, (IUserProfile[] profiles) =>
            {
                //the names in the order of the scores, an unknown player keeps his id...
                for (int i = 0; i < userIDs.Length; i++)
                {
                    // For ids A, B and C with profiles returned only for A and C, the names become
                    // A's name, the id B, and C's name.
                    string userName = userIDs[i];
                    foreach (IUserProfile profile in profiles)
                    {
                        if (profile.id == userIDs[i]) userName = profile.userName;
                    }
                    top10PlayersUserNames.Add(userName);
                }

                // The flag is set only here, so the coroutine waits for both the scores and the
                // names.
                allDataLoaded = true;
            });
        });

        // Waits until the scores and the names are in. Start this with StartCoroutine, since calling it directly runs nothing.
        yield return new WaitUntil(() => allDataLoaded);
    }

    int ConvertLongToInt(long? value)
    {
        if (value == null)
        {
            return 0;
        }

        return (int)value.Value;
    }

  
    //!!!============= get all leaderboards data for custom UI ============!!!//



    void ShowResult(bool success)
    {
        // Both settings methods word their status text by isSaving, so it must still hold this
        // attempt's direction.
        if (success)
        {
            SaveOrLoadAttemptSuccessSettings();
        }
        else
        {
            SaveOrLoadAttemptFailedSettings();
        }
    }
}
