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

    private bool isSaving=true;//By Default Save Operation is Selected

    private string cloudFileSaveName = "CloudFile"; // the name of your cloud file. You can name this file anything you want


    [SerializeField]
    private Text statusText;

    /// <summary>
    /// These lists are hidden from the Inspector but still serialized, so values saved with the
    /// scene come back at load until overwritten.
    /// </summary>
    [HideInInspector]
    public List<string> top10PlayersXpScores;
    [HideInInspector]
    public List<string> top10PlayersUserNames;

    // Start is called before the first frame update


    public void Start()
    {
      
    }



    //Start the Authentication
    internal void ProcessAuthentication(SignInStatus status)
    {
       
    }



    public void OpenCloudSaveloadMenu()
    {

      
    }

    void CloseCloudSaveloadMenu()
    {
      
    }

    void SignInManually()
    {
      
    }

    void CheckInternetAndDoWork(bool savingToCloud)
    {
      
    }


    IEnumerator OpenSavedGame()
    {
    
        yield return null;
    }


    /// <summary>
    /// Parameters match the saved-game open callback. Only use game after checking that status
    /// reports success.
    /// </summary>
    public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
      
    }




    /// <summary>
    /// data holds the bytes read from the saved game and is only meaningful when status reports
    /// success.
    /// </summary>
    void OnSavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
      

    }

    void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
      
    }


    public void SaveToCloud()
    {
       
    }


    public void LoadFromCloud()
    {
        
    }


    void PlayerAuthenticationButtsSettings()
    {
       
    }

    void SaveOrLoadAttemptStartedSettings()
    {
        
    }

    void SaveOrLoadAttemptFailedSettings()
    {
      

    }

    void SaveOrLoadAttemptSuccessSettings()
    {
       
    }



    //This is to Submit the "XP Score" to the "XP Leaderboard"
    public void SubmitScoreToLeaderBoard(long XPScoreToSubmit)
    {
       
    }


    //This function is to open the XP Score leaderboard
    //Use this function on your Leaderboard UI button
    public void ShowDefaultLeaderboardUI()
    {
       
    }





    //!!!============= get all leaderboards data for custom UI ============!!!//

    public IEnumerator GetLeaderBoardData()
    {
     
        // Waits one frame. Start this with StartCoroutine, since calling it directly runs nothing.
        yield return null;
    }

    /// <summary>
    /// A long outside int range cannot fit in the int result.
    /// </summary>
    int ConvertLongToInt(long? value)
    {
        return 0;
    }

  
    //!!!============= get all leaderboards data for custom UI ============!!!//



    void ShowResult(bool success)
    {
   
    }
}
