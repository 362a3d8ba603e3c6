/*
 * Holds menu state that other scripts reach through the static instance. Awake assigns instance,
 * so it stays null until this component wakes. myGameMangScript reads MyGameManager.instance at
 * each access, so it follows whichever manager is current.
 */
using UnityEngine;

/// <summary>
/// App-wide state of the job menus: which screen and city map hub are open, the active job's
/// config indexes and the saved job values that SelectJobsMenu applies.
/// </summary>
public class MyAppControllerScript : MonoBehaviour
{
    public static MyAppControllerScript instance;

    public MyGameManager myGameMangScript { get { return MyGameManager.instance; } }

    public int activeAppScreen;

    public bool mainMenuIsOpen;
    public bool cityMenuIsOpen;

    public int currActiveMapType;
    /// <summary>
    /// -1 means that no hub is open. SetSelectedCityHubToNone restores this value and also clears
    /// CurrOpenCityMapHubRef.
    /// </summary>
    public int CurrOpenCityMapHubIndex = -1;
    public MapHub CurrOpenCityMapHubRef;
    public MapHub[] mapHubScriptArray;
    public MapHub[][] MapHubScriptHolders;

    public bool isAJobOnCloudMenu;
    public bool isNowWorkingJumbleJob;

    /// <summary>
    /// Both arrays start with fixed lengths of five and eight, with every entry zero. An index
    /// outside those ranges throws IndexOutOfRangeException.
    /// </summary>
    public int[] activeConfigCheckOrigIndexes = new int[5];
    public int[] activeLoadMyJobsArray = new int[8];
    public Transform activeOrNewJobtransform;

    /// <summary>
    /// Starts as an empty array, not null. SetActiveJobSeq keeps the caller's array itself, so
    /// later changes the caller makes to that array show through GetActiveJobSeq.
    /// </summary>
    private int[] activeJobSeq = new int[0];
    private bool serverJobsOpen;

    private void Awake()
    {
        instance = this;
    }

    public void ShowAnyAvaiableReWardedAd()
    {
        myGameMangScript.myAdsMangScript.RequestingAd(6);   //the quick jobs refresh, MyGameManager.RefreshQJobsCategoryListAfterWatchingAds
    }

    public int[] GetActiveJobSeq()
    {
        return activeJobSeq;
    }

    public void SetActiveJobSeq(int[] newActiveJobSeq)
    {
        activeJobSeq = newActiveJobSeq;
    }

    public bool GetOrChangeServerJobsOpen()
    {
        return serverJobsOpen;
    }

    public void SetSelectedCityHubToNone()
    {
        CurrOpenCityMapHubIndex = -1;
        CurrOpenCityMapHubRef = null;
    }
}
