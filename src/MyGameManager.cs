using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

/// <summary>
/// Central manager for the player record, jobs, owned vehicles and garages. Most methods read or
/// write playerRecordFile, and only some of them save it to disk.
/// </summary>
public class MyGameManager : MonoBehaviour
{
    public bool clearAllRecord;

    [Header("ScriptToCheckOnAwake : ")]
    public static MyGameManager instance;

    [Header("UnityEditorOrAndroidCheck :")]
    private bool itsUnityEditorOrAndroid;

    [Space(10)]
    public GameObject EditPlayerProfileMenuObj;

    [HideInInspector]
    public bool firstTimePlayerProfileSelectionDone;
    public Texture2D currProfilePhotoTexture;

    private bool allTexturesUpdateDone;

    private bool firstTimePlayerLanguageSelectionDone;
    [SerializeField] GameObject playerLanguageSelectionMenu;
    [SerializeField] Button[] playerLanguageSelectionMenuButts;


    [Header("63 BytesRecordFile :")]
    [HideInInspector]
    public PlayerStatus playerRecordFile;

    [Header("ScriptsLinkOnStart :")]
    public SelectJobsMenu selectJobsMenuScript;
    public MyJobsOrganizer myJobsOrganizerScript;
    public BuyAssettsMenu buyAssettsMenuScript;
    public MyIAPManager IAPMangMenuScript;
    public MyAdsManager myAdsMangScript;
    public MyCloudSaveManager myCloudSaveLoadMangScript;

    [SerializeField] private Text[] allShowPlayerCashTexts;   //every text of this scene that shows the player's cash...

    private string[] allTrailerTypeNames;
    /// <summary>
    /// Maps a TrailerType enum index to a shared type ID. The three unique trailers get IDs 0 to 2,
    /// and each Single/Double/Triple group of three shares one ID. For example, index 10
    /// (ReeferTrailerDouble) gives 5. A new trailer family has to be added to the enum as three
    /// consecutive entries and given its own case here.
    /// </summary>
    public int GetTrailerTypeID(int trailerTypeIndex)
    {
		int trailerTypeID;	//idea is that to keep things simple so that any new trailerTypes can be easily added in the future.

		switch (trailerTypeIndex)
		{
			case 0:

				 trailerTypeID = 0;

				break;

			case 1:

				 trailerTypeID = 1;

				break;

			case 2:

				 trailerTypeID = 2;

				break;

			case 3:
			case 4:
			case 5:

				 trailerTypeID = 3;

				break;

			case 6:
			case 7:
			case 8:

				 trailerTypeID = 4;

				break;

			case 9:
			case 10:
			case 11:

				 trailerTypeID = 5;

				break;

			case 12:
			case 13:
			case 14:

				 trailerTypeID = 6;

				break;

			case 15:
			case 16:
			case 17:

				 trailerTypeID = 7;

				break;

			case 18:
			case 19:
			case 20:

				 trailerTypeID = 8;

				break;

			// Any index outside 0 to 20, negative ones included, returns 0, the same ID as
			// FlatbedTrailerUnique.
			default: //will never happen

				 trailerTypeID = 0;

				break;
		}

		return trailerTypeID;
    }


    [Header("AllVehiclesPrefabsSTART :")]
    [SerializeField] AssetReference[] allTrucksPrefabsRefs;
    public VehicleProfiles[] allTrucksVProfScripts;

    /// <summary>
    /// Each handle is kept so its instance can be given back through Addressables.ReleaseInstance
    /// in UnLoadPrevTrucksList.
    /// </summary>
    List<AsyncOperationHandle<GameObject>> currLoadedTrucksOPHandles;

    [Space(10)]
    [HideInInspector]
    public List<GameObject> actualInstantiatedTrucks;


    [SerializeField] AssetReference[] allTrailersPrefabsRefs;
    public VehicleProfiles[] allTrailersVProfScripts;

    List<AsyncOperationHandle<GameObject>> currLoadedTrailersOPHandles;

    [Space(10)]
    [HideInInspector]
    public List<GameObject> actualInstantiatedTrailers;


    [Space(10)]
    [HideInInspector]
    public int[] allQJobRigidTrucksIndexesFromMainList;
    [HideInInspector]
    public int[] allQJobSemiTrucksIndexesFromMainList;
    [HideInInspector]
    public int[] allQJobTrailersIndexesFromMainList;


    private List<int> alreadyJobsDoneForOwnedTrailerTypesIndexes;
    private List<int> alreadyJobsDoneForOwnedRigidTruckTypesIndexes;


    //originalMainList :
    private List<int[]> allSemiTruckTrailersJobsList;
    private List<int[]> allRigidTrucksJobsList;
    private List<int[]> allQJobsList;

    private int totJobsForAnyOwnedVehicleType = 3;
    private int totJobsForAnyQJobVehicleType = 2;

    private bool initialJobsListUpdateDone;

    [Space(10)]
    [Header("SeekForThisVariableTypeIn SelectJobsMenu and SaveOrLoad :")]
    public int[] allNormJobTrailersIndexesFromMainList;

    /// <summary>
    /// NormalJobs is 0 and QuickJobs is 1, the values a job keeps at [0] and selJobCategory holds
    /// (the job layout is in MyJobsOrganizer.MakeAJobWithRandomValues).
    /// </summary>
    public enum VehicleJobType { NormalJobs, QuickJobs }


    //colours :
    [HideInInspector]
    public Color32[] NormalColours;


    [Header("AllFlagsTexturesANDFbxStart :")]
    public Texture2D currFlagsSkinTexture;

    public Transform[] flagsMeshContainersFBX;


    [Space(10)]
    public int[] allGaragesSceneIndexes;
    public Transform[] allGaragesDriverDefPosRotPoints;
    public Transform[] allGaragesDelBayPointsHolders;

    public int[] allCitiesSceneIndexes;


    public enum CityNames { Medford, Portland, Salem }

    public enum TruckType { SemiTruck, BoxTruck, TipperTruck, RecoveryTruck, CementMixer, TankerTruck, FlatBedTruck }
    /// <summary>
    /// The order of these entries is the index that GetTrailerTypeID switches on, so reordering
    /// them changes every mapped ID.
    /// </summary>
    public enum TrailerType { FlatbedTrailerUnique, ContainerTrailerUnique, LowboyTrailerUnique,

        TipperTrailerSingle, TipperTrailerDouble, TipperTrailerTriple,
        BoxTrailerSingle, BoxTrailerDouble, BoxTrailerTriple,
        ReeferTrailerSingle, ReeferTrailerDouble, ReeferTrailerTriple,
        LogTrailerSingle, LogTrailerDouble, LogTrailerTriple,
        TankerTrailerSingle, TankerTrailerDouble, TankerTrailerTriple,
        CattleTrailerSingle, CattleTrailerDouble, CattleTrailerTriple,

    }


    public enum SemiTruckBrand { PeterBilt359, PeterBilt579, FrightLiner, Mack, KenWorth, WesternStar, Volvo }
    public enum SemiTruckModelVariant { DC6X4, LR6X4, HR6X4, DC8X4, LR8X4, HR8X4 }


    public enum VehicleType { Truck, Trailer }
    public enum VehicleCondition { New, Used }


    public Transform[] allCitiesTeleportPoints;

    //TrucksRelated
    List<int> ownedTrucksOrigIndexes;
    List<int> ownedTrucksTypes;
    List<float[]> ownedTrucksPos;
    List<float[]> ownedTrucksRot;
    List<int> ownedTrucksCurrSceneIndexes;
    List<int> ownedTrucksConnGarageIndexes;

    List<int> connectedTrailersOrigIndexes;

    List<float> ownedTrucksDirtOpacity;
    List<float> ownedTrucksEngineTemps;

    //TrailersRelated
    List<int> ownedTrailersOrigIndexes;
    List<int> ownedTrailersTypes;
    List<float[]> ownedTrailersPos;
    List<float[]> ownedTrailersRot;
    List<int> ownedTrailersCurrSceneIndexes;
    List<int> ownedTrailersConnGarageIndexes;

    List<float> ownedTrailersDirtOpacity;


    List<float[][]> ownedXtraTrPos;
    List<float[][]> ownedXtraTrRot;


    /// <summary>
    /// The record is loaded first so that everything after this, including other scripts that reach
    /// it through instance, sees the saved data.
    /// </summary>
    void Awake()
    {
        playerRecordFile = SaveLoadSystem.LoadRecordForGame();

        currFlagsSkinTexture = Resources.Load<Texture2D>("Resource2/FlagTexts/OriginalFlagsOutputTexture");

        instance = gameObject.GetComponent<MyGameManager>();

        if (myAdsMangScript == null)
        {
            myAdsMangScript = gameObject.GetComponent<MyAdsManager>();
        }

        ShowNewProfilePhoto();

        CheckAppPlatform();

        ResetFromLoadingScreen();   //every vehicle's status, as the scene's vehicles read it on their Awake...

        SaveVehiclesAndAssettsCount();
    }

    /// <summary>
    /// The lists the record work needs are made here, before the saved jobs are read into them.
    /// </summary>
    void Start()
    {
        currLoadedTrucksOPHandles = new List<AsyncOperationHandle<GameObject>>();
        currLoadedTrailersOPHandles = new List<AsyncOperationHandle<GameObject>>();

        actualInstantiatedTrucks = new List<GameObject>();
        actualInstantiatedTrailers = new List<GameObject>();

        allSemiTruckTrailersJobsList = new List<int[]>();
        allRigidTrucksJobsList = new List<int[]>();
        allQJobsList = new List<int[]>();

        AddSavedJobIntoTheMainListAccordinglyFirst();

        UpdateAllJobsListInStart();

        AddRemoveCash(0);   //shows the record's cash in this scene's cash texts...

        DoFreshSceneSetup();

        //a job in the record goes on where the scene has its job manager (the level), with its vehicles and its current task...
        if (playerRecordFile.activeJobValues != null && JobManager.instance != null)
        {
            StartCoroutine(LoadJobVehiclesAndStartTheJob(playerRecordFile.activeJobValues));
        }
    }


    /// <summary>
    /// Restores normal time in case a previous scene left the game paused.
    /// </summary>
    void DoFreshSceneSetup()
    {
        Time.timeScale = 1;

        EditPlayerProfileMenuObj.SetActive(false);

        // The coroutine is started by its name as a string, so renaming LoadNewScene breaks this
        // call without a compile error.
        StartCoroutine("LoadNewScene");
    }

    public void DisableAnalyticsCompletely()
    {

    }

    /// <summary>
    /// Order here is profile first, then save, then language. The language menu only appears after
    /// the profile flag is set.
    /// </summary>
    IEnumerator LoadNewScene()
    {
        // Defers all of this to the next frame.
        yield return null;

        // A value of 0 marks a player who has never finished setup. Any other value skips straight
        // to the language step.
        if (playerRecordFile.playerSelPlatformTypeIndexOnFirstTime == 0)
        {
            StartCoroutine("DoFirstTimePlayerSetup");

            yield return null;
        }

        else
        {
            firstTimePlayerProfileSelectionDone = true;
        }

        while (!firstTimePlayerProfileSelectionDone)
        {
            yield return null;  //this has to be in case the player hasnt selected the profile yet...
        }

        SaveLoadSystem.SaveRecordForGame(playerRecordFile);	//Save after first setting up the profile...

        playerLanguageSelectionMenu.SetActive(true); //we will only activate this menu once the firstTimePlayer.. selection is done...

        for (int ff = 0; ff < playerLanguageSelectionMenuButts.Length; ff++) //default store all other future languages to unselectable (only store english language to selectable)...
        {
            playerLanguageSelectionMenuButts[ff].interactable = false;

            if (ff == 0)
            {
                playerLanguageSelectionMenuButts[ff].interactable = true;   //english always true...
            }

            // A fresh local per pass gives each listener its own index. Capturing ff directly
            // would hand every button the same final loop value.
            int newButtIndex = ff;
            playerLanguageSelectionMenuButts[ff].onClick.AddListener(() => SaveNewPlayerLanguage(newButtIndex));
        }


        while (!firstTimePlayerLanguageSelectionDone)
        {
            yield return null;  //this has to be in case the player hasnt selected the language yet...
        }
    }

    /// <summary>
    /// Runs alongside LoadNewScene and waits on the same profile flag.
    /// </summary>
    IEnumerator DoFirstTimePlayerSetup()
    {
        EditPlayerProfileMenuObj.SetActive(true);   //the new player fills the profile menu first...

        while (!firstTimePlayerProfileSelectionDone)
        {
            yield return null;  //this has to be in case the player hasnt selected the profile yet...
        }

        EditPlayerProfileMenuObj.SetActive(false);

        yield return null;

        // Moves the value from 0 to 1 and saves it, so later launches take the else branch in
        // LoadNewScene, even when the player quits before choosing a language.
        playerRecordFile.playerSelPlatformTypeIndexOnFirstTime++;	//newIndex is 1 and not 0...
        SaveLoadSystem.SaveRecordForGame(playerRecordFile);

        CheckAppPlatform();
    }

    /// <summary>
    /// Called by the language buttons with the button's position in
    /// playerLanguageSelectionMenuButts. Setting the flag releases the wait loop at the end of
    /// LoadNewScene.
    /// </summary>
    public void SaveNewPlayerLanguage(int newLanguageSeq)
    {
        playerRecordFile.playerLanguageSequence = newLanguageSeq;

        firstTimePlayerLanguageSelectionDone = true;
        playerLanguageSelectionMenu.SetActive(false);

        SaveLoadSystem.SaveRecordForGame(playerRecordFile);
    }

    public int GetSelectedLanguage()
    {
        return playerRecordFile.playerLanguageSequence;
    }

    //***ALL overallPlayerStorage functions START :

    /// <summary>
    /// The player's name is kept in PlayerPrefs "mySavedPlayerName", where the tutorial writes it
    /// too. Saving it also ends the first-time profile step.
    /// </summary>
    public string PlyerNickName
    {
        get { return PlayerPrefs.GetString("mySavedPlayerName"); }
    }

    public void ChangePlayerNick(string newPlayerNick)
    {
        PlayerPrefs.SetString("mySavedPlayerName", newPlayerNick);

        firstTimePlayerProfileSelectionDone = true;
    }

    public void AddRemoveCash(int amountToAddOrRemove)
    {
        playerRecordFile.playerCash += amountToAddOrRemove;

        for (int i = 0; i < allShowPlayerCashTexts.Length; i++)
        {
            allShowPlayerCashTexts[i].text = SaveLoadSystem.GetFormattedStringFromInt(playerRecordFile.playerCash);
        }
    }
    public void SavePlayerCashAndFile()
    {
        SaveLoadSystem.SaveRecordForGame(playerRecordFile);
    }

    /// <summary>
    /// A cloud copy read as a class is written over the local files, and the scene starts again.
    /// </summary>
    public void LoadWithCloudSave(CloudGameFile cloudGameFile)
    {
        SaveLoadSystem.ConvertClassToDiskAndReloadScene(cloudGameFile);
    }


    void CheckAppPlatform()
    {
        itsUnityEditorOrAndroid = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;
    }


    /// <summary>
    /// The saved profile photo, if the player picked one, becomes the photo every profile panel shows.
    /// </summary>
    public void ShowNewProfilePhoto()
    {
        string profPhotoPath = Application.persistentDataPath + "/playerProfPhoto.png";

        if (System.IO.File.Exists(profPhotoPath))
        {
            currProfilePhotoTexture = new Texture2D(2, 2);
            currProfilePhotoTexture.LoadImage(System.IO.File.ReadAllBytes(profPhotoPath));
        }
    }

    public void ShowNewFlagsMatSkinTex()
    {

    }


    /// <summary>
    /// A null allOrigTrucksIndexes marks a record with no vehicle data yet. Every parallel list is
    /// created empty so later Add and copy calls never receive null.
    /// </summary>
    void AddSavedJobIntoTheMainListAccordinglyFirst()
    {
        if (playerRecordFile.allOrigTrucksIndexes == null)	//means its not the case of a returning user...
        {
            playerRecordFile.allOrigTrucksIndexes = new List<int>();
            playerRecordFile.allTrucksTypes = new List<int>();
            playerRecordFile.allTrucksPos = new List<float[]>();
            playerRecordFile.allTrucksRot = new List<float[]>();
            playerRecordFile.allTrucksCurrSceneIds = new List<int>();
            playerRecordFile.allTrucksConnGarageIds = new List<int>();
            playerRecordFile.allTrucksDirtOpacity = new List<float>();

            playerRecordFile.allOrigTrailersIndexes = new List<int>();
            playerRecordFile.allTrailersTypes = new List<int>();
            playerRecordFile.allTrailersPos = new List<float[]>();
            playerRecordFile.allTrailersRot = new List<float[]>();
            playerRecordFile.allTrailersCurrSceneIds = new List<int>();
            playerRecordFile.allTrailersConnGarageIds = new List<int>();
            playerRecordFile.allTrailersDirtOpacity = new List<float>();

            playerRecordFile.allTrucksEngineTemp = new List<float>();

            playerRecordFile.currXtraTrPos = new List<float[][]>();
            playerRecordFile.currXtraTrRot = new List<float[][]>();

            playerRecordFile.savedNormJobArraysListDone = new List<int[]>();
            playerRecordFile.savedRigidJobArraysListDone = new List<int[]>();
            playerRecordFile.savedQJobArraysListDone = new List<int[]>();
        }
        else
        {
            // These copy only the lists. The int[] job arrays inside are shared, so setting
            // element [1] of a job here also changes it inside savedNormJobArraysListDone.
            allSemiTruckTrailersJobsList = new List<int[]>(playerRecordFile.savedNormJobArraysListDone);
            allRigidTrucksJobsList = new List<int[]>(playerRecordFile.savedRigidJobArraysListDone);
            allQJobsList = new List<int[]>(playerRecordFile.savedQJobArraysListDone);
        }
    }

    /// <summary>
    /// The index rebuilds read allRigidTrucksJobsList, allSemiTruckTrailersJobsList and
    /// allQJobsList, so all three must be non-null before this runs. The ad counters are reset
    /// first, then the index arrays are rebuilt, then both job lists are saved.
    /// </summary>
    void UpdateAllJobsListInStart()
    {
        //every owned trailer type keeps its jobs, and there are always quick jobs to take...
        for (int t = 0; t < playerRecordFile.mLTrSingle.Count; t++)
        {
            if (!JobsListHasValue(allSemiTruckTrailersJobsList, 5, playerRecordFile.mLTrSingle[t]))
            {
                allSemiTruckTrailersJobsList.AddRange(myJobsOrganizerScript.CreateJobsForAnyVehicleCategory(-1, playerRecordFile.mLTrSingle[t], totJobsForAnyOwnedVehicleType, false));
            }
        }

        for (int j = allSemiTruckTrailersJobsList.Count - 1; j >= 0; j--)
        {
            if (allSemiTruckTrailersJobsList[j][1] == 0 && !playerRecordFile.mLTrSingle.Contains(allSemiTruckTrailersJobsList[j][5]))
            {
                allSemiTruckTrailersJobsList.RemoveAt(j);
            }
        }

        //and every owned rigid truck, which carries the cargo itself...
        for (int t = 0; t < playerRecordFile.mLTruck.Count; t++)
        {
            if (!JobsListHasValue(allRigidTrucksJobsList, 2, playerRecordFile.mLTruck[t]))
            {
                allRigidTrucksJobsList.AddRange(myJobsOrganizerScript.CreateJobsForAnyVehicleCategory(playerRecordFile.mLTruck[t], -1, totJobsForAnyOwnedVehicleType, false));
            }
        }

        for (int j = allRigidTrucksJobsList.Count - 1; j >= 0; j--)
        {
            if (allRigidTrucksJobsList[j][1] == 0 && !playerRecordFile.mLTruck.Contains(allRigidTrucksJobsList[j][2]))
            {
                allRigidTrucksJobsList.RemoveAt(j);
            }
        }

        if (!JobsListHasValue(allQJobsList, 1, 0))
        {
            allQJobsList.AddRange(myJobsOrganizerScript.GetMixedQuickJobs(totJobsForAnyQJobVehicleType));
        }

        //each job has its place in the status tables of its list...
        int[][][] allFreshJobsLists = GetAllFreshUpdatedJobsLists();

        foreach (int[][] jobStatusTable in new int[][][] { playerRecordFile.numberOfTimesPlayedAndFinishedJob, playerRecordFile.jobStatusList,
            playerRecordFile.itsComYearStatusList, playerRecordFile.itsDelTimeStatusList, playerRecordFile.delTimeCounterList })
        {
            for (int l = 0; l < jobStatusTable.Length; l++)
            {
                if (jobStatusTable[l].Length < allFreshJobsLists[l].Length)
                {
                    Array.Resize(ref jobStatusTable[l], allFreshJobsLists[l].Length);
                }
            }
        }

        AddMixQjobsInToTheMainList();

        GetUpdatedNormJobsVehiclesLists();
        GetUpdatedQJobsVehiclesLists();

        // The second argument selects the list kind: 1 for semi-truck trailer jobs and 2 for rigid
        // trucks. The rigid call also passes mLTruck.
        SaveLoadSystem.SaveRecordForJobsList(allSemiTruckTrailersJobsList, 1, playerRecordFile.mLTrSingle, playerRecordFile.mLTrDouble, playerRecordFile.mLTrTriple);
        SaveLoadSystem.SaveRecordForJobsList(allRigidTrucksJobsList, 2, playerRecordFile.mLTruck, playerRecordFile.mLTrSingle, playerRecordFile.mLTrDouble, playerRecordFile.mLTrTriple);
        SaveLoadSystem.SaveRecordForJobsList(allQJobsList, 3);

        initialJobsListUpdateDone = true;
    }

    public void AddNewSemiTruckTrailerJobsInToTheMainList(int trailerTypeIndex)
    {
        Debug.Log("Always3");

        // Add accepts duplicates, so the same trailer type index can appear in mLTrSingle more
        // than once.
        playerRecordFile.mLTrSingle.Add(trailerTypeIndex);

        Debug.Log("mLTrSingle count : " + playerRecordFile.mLTrSingle.Count);

        UpdateAllJobsListInStart();
    }

    public void RemoveSelectedSemiTruckTrailerJobsFromTheMainList(int trailerTypeIndex)
    {
        Debug.Log("Always4");
        Debug.Log("trailerTypeIndex : " + trailerTypeIndex);

        // Remove deletes only the first matching entry and does nothing if the index is absent.
        playerRecordFile.mLTrSingle.Remove(trailerTypeIndex);

        Debug.Log("mLTrSingle count : " + playerRecordFile.mLTrSingle.Count);

        UpdateAllJobsListInStart();
    }

    public void AddNewRigidTruckJobsInToTheMainList(int rigidTruckTypeIndex)
    {
        Debug.Log("Always5");

        playerRecordFile.mLTruck.Add(rigidTruckTypeIndex);

        Debug.Log("mLTruck count : " + playerRecordFile.mLTruck.Count);

        UpdateAllJobsListInStart();
    }

    public void RemoveSelectedRigidTruckJobsFromTheMainList(int rigidTruckTypeIndex)
    {
        Debug.Log("Always6");

        // Same rule as the trailer list: only the first occurrence is removed.
        playerRecordFile.mLTruck.Remove(rigidTruckTypeIndex);

        Debug.Log("mLTruck count : " + playerRecordFile.mLTruck.Count);

        UpdateAllJobsListInStart();
    }

    void AddMixQjobsInToTheMainList()
    {
		Debug.Log("AlwaysCalled");

        // With selJobCategory 0 the ad-visit counters are left as they are. Any other category
        // clears them all.
        if (playerRecordFile.selJobCategory == 0) //normalJobCategory
        {
            return;
        }

        else
        {
            for (int ii = 0; ii < playerRecordFile.visdForThisPackedAdSingle.Length; ii++)
            {
                playerRecordFile.visdForThisPackedAdSingle[ii] = 0;
            }

            for (int ii = 0; ii < playerRecordFile.visdForThisPackedAdTruck.Length; ii++)
            {
                playerRecordFile.visdForThisPackedAdTruck[ii] = 0;
            }

            playerRecordFile.qVisdForThisPackedAdSingle = 0;
            playerRecordFile.qVisdForThisPackedAdTruck = 0;
        }
    }

    /// <summary>
    /// The counters below are cleared whether or not the ad was watched to the end. The flag only
    /// decides whether the quick jobs not taken are replaced by new ones, first.
    /// </summary>
    public void RefreshQJobsCategoryListAfterWatchingAds(bool watchedCompleteAd)
    {
        if (watchedCompleteAd)
        {
            for (int j = allQJobsList.Count - 1; j >= 0; j--)
            {
                if (allQJobsList[j][1] == 0)
                {
                    allQJobsList.RemoveAt(j);
                }
            }

            UpdateAllJobsListInStart();

            selectJobsMenuScript.CreateAllJobTicketsFromFreshJobsLists();
        }

        for (int i = 0; i < playerRecordFile.visdForThisPackedAdSingle.Length; i++)
        {
            playerRecordFile.visdForThisPackedAdSingle[i] = 0;
        }

        for (int i = 0; i < playerRecordFile.visdForThisPackedAdTruck.Length; i++)
        {
            playerRecordFile.visdForThisPackedAdTruck[i] = 0;
        }

        playerRecordFile.qVisdForThisPackedAdSingle = 0;
        playerRecordFile.qVisdForThisPackedAdTruck = 0;
    }

    public int[][][] GetAllFreshUpdatedJobsLists()
    {
        // Position 0 is semi-truck trailer jobs, 1 is rigid trucks and 2 is quick jobs, matching
        // selectedJobListIndex elsewhere. ToArray copies the lists but not the int[] jobs inside
        // them.
        return new int[][][] { allSemiTruckTrailersJobsList.ToArray(), allRigidTrucksJobsList.ToArray(), allQJobsList.ToArray() };
    }

    //return the original trailerIndex 3D object instead of connected vehicle..
    public async Task<GameObject> LoadNewVehicleForCistomizationScene(int vehicleTypeIndex, int vehicleOrigIndex)
    {
        AsyncOperationHandle<GameObject> vehicleHandle;

        // vehicleOrigIndex indexes the prefab array chosen here, so it must be in range for the
        // trailer or the truck array respectively.
        if (vehicleTypeIndex == SelectJobsMenu.trailerType)    //its a trailer
        {
            vehicleHandle = allTrailersPrefabsRefs[vehicleOrigIndex].InstantiateAsync(Vector3.zero, Quaternion.identity);

            // The handle is recorded before awaiting so that ReleaseAllAddressables also covers
            // this instance.
            currLoadedTrailersOPHandles.Add(vehicleHandle);
        }
        else    //its a truck
        {
            vehicleHandle = allTrucksPrefabsRefs[vehicleOrigIndex].InstantiateAsync(Vector3.zero, Quaternion.identity);

            currLoadedTrucksOPHandles.Add(vehicleHandle);
        }

        GameObject vehicleLoadedObj = await vehicleHandle.Task;
        Debug.Log("obj loaded : " + vehicleLoadedObj);

        // Returned inactive; the caller has to activate it.
        vehicleLoadedObj.SetActive(false);

        return vehicleLoadedObj;
    }

    void UnLoadPrevTrucksList()
    {
        if (currLoadedTrucksOPHandles.Count != 0)
        {
            for (int i = 0; i < currLoadedTrucksOPHandles.Count; i++)
            {
                // Handles whose Result is null are skipped and are still dropped by the Clear
                // below.
                if (currLoadedTrucksOPHandles[i].Result != null)
                {
                    Addressables.ReleaseInstance(currLoadedTrucksOPHandles[i].Result);
                }

            }
        }

        currLoadedTrucksOPHandles.Clear();
        actualInstantiatedTrucks.Clear();
    }

    void UnLoadPrevTrailersList()
    {
        if (currLoadedTrailersOPHandles.Count != 0)
        {
            for (int i = 0; i < currLoadedTrailersOPHandles.Count; i++)
            {
                if (currLoadedTrailersOPHandles[i].Result != null)
                {
                    //a set's extra trailers stand free of it, they go with it...
                    MyXtraTrailers xtraTrailersScript = currLoadedTrailersOPHandles[i].Result.GetComponent<MyXtraTrailers>();
                    if (xtraTrailersScript != null)
                    {
                        for (int k = 0; k < xtraTrailersScript.xtraTrailersT.Length; k++)
                        {
                            Destroy(xtraTrailersScript.xtraTrailersT[k].gameObject);
                        }
                    }
                    Addressables.ReleaseInstance(currLoadedTrailersOPHandles[i].Result);
                }
            }
        }

        currLoadedTrailersOPHandles.Clear();
        actualInstantiatedTrailers.Clear();
    }

    public void ReleaseAllAddressables()
    {
        UnLoadPrevTrucksList();
        UnLoadPrevTrailersList();
    }


    /// <summary>
    /// The record is written before loading starts. newJobValues is the job's {list, index}; the
    /// job's own category QuickJobs (1) picks the quick-job loader, and any other value picks the
    /// owned-vehicle loader.
    /// </summary>
    public void LoadVehiclesForNewJobAndApplySettings(int[] newJobValues)
    {
        SaveSomeValuesBforTakingNewJob(newJobValues);   //this saves and its also part of reseting records for this next job system...

        playerRecordFile.activeJobValues = (int[])GetAllFreshUpdatedJobsLists()[newJobValues[0]][newJobValues[1]].Clone();   //the job in progress, taken...

        StartCoroutine(LoadJobVehiclesAndStartTheJob(GetAllFreshUpdatedJobsLists()[newJobValues[0]][newJobValues[1]]));
    }

    /// <summary>
    /// The job starts once its vehicles are made, with its truck as the job's vehicle.
    /// </summary>
    IEnumerator LoadJobVehiclesAndStartTheJob(int[] newJob)
    {
        if (newJob[0] == (int)VehicleJobType.QuickJobs) { yield return StartCoroutine(LoadQJobVehiclesForActiveJob(newJob)); }

        else { yield return StartCoroutine(LoadOwnedVehiclesForActiveJob(newJob)); }

        JobManager.instance.connJobVehicle = actualInstantiatedTrucks[actualInstantiatedTrucks.Count - 1].transform;

        //a job taken again as the level loads is routed once the scene has started: its waypoints, and the map icon on the driver...
        yield return null;
        JobManager.instance.StartActiveJob(newJob);

        //a set of trailers, where the job has put it: its extra trailers stand free behind the first, each hitched to the one before...
        MyXtraTrailers xtraTrailersScript = newJob[4] != 0 ? actualInstantiatedTrailers[actualInstantiatedTrailers.Count - 1].GetComponent<MyXtraTrailers>() : null;
        if (xtraTrailersScript != null)
        {
            xtraTrailersScript.SetParentForXtraTrailers(0);
            xtraTrailersScript.SetUpXtraTrailers(true, null, null);
            xtraTrailersScript.WakeAllXtraTrailers();
        }
    }

    /// <summary>
    /// Reads [1] as the truck count, [2] as the truck prefab index, [4] as the trailer count and
    /// [5] as the trailer prefab index, so the array needs at least six entries. Trailers are
    /// loaded before trucks.
    /// </summary>
    IEnumerator LoadQJobVehiclesForActiveJob(int[] selectedQJobValues)
    {
        int qJobSelectedJobCategory = selectedQJobValues[0];

        int qJobSelectedTrucksCount = selectedQJobValues[1];
        int qJobSelectedTrucksOrigIndex = selectedQJobValues[2];

        Debug.Log("highment : qJobSelectedTriatrailerTypeIndex : " + qJobSelectedJobCategory);

        int qJobSelectedTrailerType = selectedQJobValues[3];

        int qJobSelectedTrailerTypeCount = selectedQJobValues[4];
        int qJobSelectedTrailerTypeOrigIndex = selectedQJobValues[5];

        for (int jj = 0; jj < qJobSelectedTrailerTypeCount; jj++)
        {
            Debug.Log("instantiate the selected one only");
            Debug.Log("qJobSelectedTrailerTypeOrigIndex : " + qJobSelectedTrailerTypeOrigIndex);

            AsyncOperationHandle<GameObject> trailerHandle = allTrailersPrefabsRefs[qJobSelectedTrailerTypeOrigIndex].InstantiateAsync(Vector3.zero,
	Quaternion.identity);

            currLoadedTrailersOPHandles.Add(trailerHandle);

            // Each instance finishes before the next starts, so actualInstantiatedTrailers keeps
            // the same order as the handles.
            yield return trailerHandle;

            actualInstantiatedTrailers.Add(trailerHandle.Result);
        }


        for (int jj = 0; jj < qJobSelectedTrucksCount; jj++)   //load all qJob indexes trucks...
        {
            Debug.Log("instantiate the selected one only");
            Debug.Log("qJobSelectedTruckTypeOrigIndex : " + qJobSelectedTrucksOrigIndex);

            AsyncOperationHandle<GameObject> truckHandle = allTrucksPrefabsRefs[qJobSelectedTrucksOrigIndex].InstantiateAsync(Vector3.zero,
	Quaternion.identity);

            currLoadedTrucksOPHandles.Add(truckHandle);

            yield return truckHandle;

            actualInstantiatedTrucks.Add(truckHandle.Result);
        }

    }

    /// <summary>
    /// Reads [1] as the truck count, [2] as the truck prefab index, [4] as the trailer count and
    /// [5] as the trailer prefab index. Trucks are loaded before trailers, the reverse of the
    /// quick-job loader.
    /// </summary>
    IEnumerator LoadOwnedVehiclesForActiveJob(int[] selectedJobValues)
    {
        int selectedJobCategory = selectedJobValues[0];

        int selectedNumTrucks = selectedJobValues[1];
        int selectedOrigTruckIndex = selectedJobValues[2];
        int selectedNumTrailers = selectedJobValues[4];
        int selectedOrigTrailerIndex = selectedJobValues[5];

        Debug.Log("loadingActually TrailervertsCount : " + selectedJobCategory);

        Debug.Log("Once again");

        for (int ss = 0; ss < selectedNumTrucks; ss++)
        {
            Debug.Log("in truck build");
            Debug.Log("currTrucorigIndex : " + selectedOrigTruckIndex);

            //only load the selected trucks, not all the truck types in the file...
            AsyncOperationHandle<GameObject> truckHandle = allTrucksPrefabsRefs[selectedOrigTruckIndex].InstantiateAsync(Vector3.zero,
        Quaternion.identity);

            currLoadedTrucksOPHandles.Add(truckHandle);

            yield return truckHandle;

            actualInstantiatedTrucks.Add(truckHandle.Result);

            //the player's own truck shows the attachments, rims, colours and skin its file holds
            VehicleStatus truckFile = SaveLoadSystem.LoadVehicleFile(allTrucksVProfScripts[selectedOrigTruckIndex].SaveLoadName);
            if (truckFile != null)
            {
                truckHandle.Result.GetComponent<MyVehicleActiveAttachments>().NormalSetup(truckFile);
            }
        }


        for (int cc = 0; cc < selectedNumTrailers; cc++)
        {
            Debug.Log("trailerOrigIndex : " + selectedOrigTrailerIndex);

            AsyncOperationHandle<GameObject> trailerHandle = allTrailersPrefabsRefs[selectedOrigTrailerIndex].InstantiateAsync(Vector3.zero,
    Quaternion.identity);

            currLoadedTrailersOPHandles.Add(trailerHandle);

            yield return trailerHandle;

            actualInstantiatedTrailers.Add(trailerHandle.Result);

            //the player's own trailer shows the attachments, rims, colours and skin its file holds
            VehicleStatus trailerFile = SaveLoadSystem.LoadVehicleFile(allTrailersVProfScripts[selectedOrigTrailerIndex].SaveLoadName);
            if (trailerFile != null)
            {
                trailerHandle.Result.GetComponent<MyVehicleActiveAttachments>().NormalSetup(trailerFile);
            }
        }

    }


    /// <summary>
    /// Setting localPosition to zero first makes position equal to the parent's origin in world
    /// space. The world difference newPos minus that origin is then used as the local x and y. This
    /// only lands on newPos when the parent has no rotation or scale.
    /// </summary>
    void SetTrailerPosRotForRecovery(Transform thisTrailer, Vector3 newPos, Vector3 newRot)
    {
        Vector3 currPosToKeep = thisTrailer.localPosition;

        thisTrailer.localPosition = new Vector3(0, 0, 0);
        thisTrailer.localEulerAngles = new Vector3(newRot.x, newRot.y, newRot.z);

        thisTrailer.localPosition = new Vector3(newPos.x - thisTrailer.position.x, newPos.y - thisTrailer.position.y, thisTrailer.localPosition.z);

        //move forward as due to rotation some part might get behind the main truck...
        if (thisTrailer.localEulerAngles.y == 0) //means its straight, not diagonal...
        {
            thisTrailer.localPosition = new Vector3(thisTrailer.localPosition.x, thisTrailer.localPosition.y, currPosToKeep.z);
        }
    }

    public void SaveSelectedTrailerPosRot(Transform selectedTrailer)
    {
        // The trailer's profile gives [0] the trailer type and [1] the original prefab index. An
        // entry must match both to be updated.
        VehicleProfiles thisTrailerProfile = selectedTrailer.GetComponent<VehicleProfiles>();
        int[] thisSavedTypeOrigIndex = { (int)thisTrailerProfile.trailerType, thisTrailerProfile.ThisVehicleOrigArrayIndex };

        for (int cc = 0; cc < playerRecordFile.allOrigTrailersIndexes.Count; cc++)
        {
            if (playerRecordFile.allTrailersTypes[cc] == thisSavedTypeOrigIndex[0] && playerRecordFile.allOrigTrailersIndexes[cc] == thisSavedTypeOrigIndex[1])
            {
                Debug.Log("kabooom");
                Debug.Log("kabooom_C : " + playerRecordFile.allTrailersPos.Count);

                // RemoveAt followed by Insert at the same index replaces the entry in place,
                // keeping pos and rot aligned with the other trailer lists. The loop does not
                // stop, so every matching entry is overwritten.
                playerRecordFile.allTrailersPos.RemoveAt(cc);
                playerRecordFile.allTrailersRot.RemoveAt(cc);

                playerRecordFile.allTrailersPos.Insert(cc, GetFloatArrayFromVector3(selectedTrailer.position));
                playerRecordFile.allTrailersRot.Insert(cc, GetFloatArrayFromVector3(selectedTrailer.eulerAngles));
            }
        }
    }

    /// <summary>
    /// Stores one float[3] per extra trailer for position and another for rotation.
    /// indexOfThisTrInSavedArray must already exist in currXtraTrPos and currXtraTrRot, or RemoveAt
    /// throws.
    /// </summary>
    void SaveThisMultiTrPosRots(int indexOfThisTrInSavedArray, Transform[] myXtraTrailersT)
    {
        float[][] currXtraTrPos = new float[myXtraTrailersT.Length][];
        float[][] currXtraTrRot = new float[myXtraTrailersT.Length][];

        for (int xx = 0; xx < myXtraTrailersT.Length; xx++)
        {
            currXtraTrPos[xx] = GetFloatArrayFromVector3(myXtraTrailersT[xx].position);
            currXtraTrRot[xx] = GetFloatArrayFromVector3(myXtraTrailersT[xx].eulerAngles);

            Debug.Log("currXtraTrPos : " + myXtraTrailersT[xx].position);
            Debug.Log("currXtraTrRot : " + myXtraTrailersT[xx].eulerAngles);
        }

        playerRecordFile.currXtraTrPos.RemoveAt(indexOfThisTrInSavedArray);
        playerRecordFile.currXtraTrRot.RemoveAt(indexOfThisTrInSavedArray);

        playerRecordFile.currXtraTrPos.Insert(indexOfThisTrInSavedArray, currXtraTrPos);
        playerRecordFile.currXtraTrRot.Insert(indexOfThisTrInSavedArray, currXtraTrRot);
    }


    void GetUpdatedQJobsVehiclesLists()
    {
        // The arrays are sized to the full list counts. Slots after the last match stay 0, and the
        // number of matches is not kept, so 0 can also mean index 0.
        allQJobRigidTrucksIndexesFromMainList = new int[allRigidTrucksJobsList.Count]; //as might change e.g. : if ad watched or game was destroyed after one taken Qjobs...
        allQJobSemiTrucksIndexesFromMainList = new int[allSemiTruckTrailersJobsList.Count];
        allQJobTrailersIndexesFromMainList = new int[allQJobsList.Count];

        int countIntTrucks = 0;
        for (int i = 0; i < allRigidTrucksJobsList.Count; i++)
        {
            // Contains on int[] compares references. Only a job array that is the very same object
            // in both lists counts as a match.
            if (allQJobsList.Contains(allRigidTrucksJobsList[i]))
            {
                allQJobRigidTrucksIndexesFromMainList[countIntTrucks] = i;
				countIntTrucks++;
            }
        }

        int countIntTrailers = 0;
        for (int i = 0; i < allSemiTruckTrailersJobsList.Count; i++)
        {
            if (allQJobsList.Contains(allSemiTruckTrailersJobsList[i]))
            {
                allQJobSemiTrucksIndexesFromMainList[countIntTrailers] = i;
				countIntTrailers++;
            }
        }

        int countIntQJobs = 0;

        for (int i = 0; i < allQJobsList.Count; i++)
        {
            // IndexOf returns -1 for a quick job whose array object is not in the semi-truck list.
            allQJobTrailersIndexesFromMainList[countIntQJobs] = allSemiTruckTrailersJobsList.IndexOf(allQJobsList[i]);

            countIntQJobs++;
        }
    }

    void GetUpdatedNormJobsVehiclesLists()
    {
        allNormJobTrailersIndexesFromMainList = new int[playerRecordFile.mLTrSingle.Count];

        int countIntNormJobTrailers = 0;

        for (int i = 0; i < playerRecordFile.mLTrSingle.Count; i++)
        {
            // IndexOf returns the first occurrence. With duplicates the index repeats: mLTrSingle
            // {4, 7, 4} gives {0, 1, 0}.
            allNormJobTrailersIndexesFromMainList[countIntNormJobTrailers] = playerRecordFile.mLTrSingle.IndexOf(playerRecordFile.mLTrSingle[i]);
            countIntNormJobTrailers++;
        }
    }

    /// <summary>
    /// Order matters here. LoadSomeValuesAfterFinishingActiveJob zeroes the play count at the job's
    /// list and index, so the increment has to come after it or it is wiped out.
    /// </summary>
    public void ResetActiveJobValuesRecordAndApplySettings(int selectedJobListIndex, int selectedJobIndex)
    {
        ResetSomeValuesInSelectedOrigJobArray(selectedJobListIndex, selectedJobIndex);

        LoadSomeValuesAfterFinishingActiveJob(new int[] { selectedJobListIndex, selectedJobIndex });

        playerRecordFile.numberOfTimesPlayedAndFinishedJob[selectedJobListIndex][selectedJobIndex] += 1; //must add after...

        SaveLoadSystem.SaveRecordForGame(playerRecordFile);
    }

    void ResetSomeValuesInSelectedOrigJobArray(int selectedJobListIndex, int selectedJobIndex)
    {
        // Element [1] of a job array is its taken flag: SaveSomeValuesBforTakingNewJob sets it to
        // 1, and this sets it back to 0.
        if (selectedJobListIndex != 2)	//Normal Jobs, a trailer's or a rigid truck's
        {
            GetAllFreshUpdatedJobsLists()[selectedJobListIndex][selectedJobIndex][1] = 0;
        }

        else
        {
            for (int i = 0; i < allSemiTruckTrailersJobsList.Count; i++) //set all types to Normal Job status...
            {
                if (allSemiTruckTrailersJobsList[i][1] == 1)
                {
                    allSemiTruckTrailersJobsList[i][1] = 0;
                }
            }

            // An out-of-range index skips vehicle removal instead of throwing.
            if (selectedJobIndex < allQJobsList.Count)
            {
                int[] selectedQJob = allQJobsList[selectedJobIndex];

                // [2] and [5] are the truck and trailer prefab indexes, in the same layout that
                // LoadQJobVehiclesForActiveJob reads.
                RemoveQuickJobVehiclesFromRecord(selectedQJob[2], selectedQJob[5]);
            }
        }
    }

    void RemoveQuickJobVehiclesFromRecord(int qJobSelectedTruckOrigIndexToUnload, int qJobSelectedTrailerOrigIndexToUnload)
    {
        // The working lists are reloaded from the record first so the removal starts from the
        // saved state and not from older in-memory lists.
        GetAllTrucksRecord();
        GetAllTrailersRecord();

        // Only the last truck with this prefab index is removed: the quick job's, added when the job
        // was taken, after the player's own. -1 means none is there, and nothing is removed.
        int truckIndexToRemove = ownedTrucksOrigIndexes.LastIndexOf(qJobSelectedTruckOrigIndexToUnload);

        if (truckIndexToRemove != -1)
        {
            RemoveValuesFromTrucksRecord(truckIndexToRemove);
        }

        int trailerIndexToRemove = ownedTrailersOrigIndexes.LastIndexOf(qJobSelectedTrailerOrigIndexToUnload);

        if (trailerIndexToRemove != -1)
        {
            RemoveValuesFromTrailersRecord(trailerIndexToRemove);
        }

        SaveAllTrucksRecord();
        SaveAllTrailersRecord();
    }


    /// <summary>
    /// newJobValues[0] is the job's list (GetAllFreshUpdatedJobsLists) and [1] is the job index, used both
    /// into the job list and into the per-job status tables.
    /// </summary>
    void SaveSomeValuesBforTakingNewJob(int[] newJobValues)
    {
        //jobSelStatus
        int jobSelectedCategory = newJobValues[0];

        if (jobSelectedCategory != 2)	//the owned vehicles' jobs, a trailer's or a rigid truck's
        {
            GetAllFreshUpdatedJobsLists()[jobSelectedCategory][newJobValues[1]][1] = 1;

            // Both branches start the delivery timer at the same 121.
            playerRecordFile.remTimeForSerialisedVar = 121;

            playerRecordFile.defDeliveryTimeLimit = playerRecordFile.remTimeForSerialisedVar;

            playerRecordFile.trFuelTempCurrTempInJobList = new List<float[]>(playerRecordFile.trFuelTempCurrTempInMainList);

            playerRecordFile.numberOfTimesPlayedAndFinishedJob[newJobValues[0]][newJobValues[1]] = 0;

            playerRecordFile.jobStatusList[newJobValues[0]][newJobValues[1]] = 0;
            playerRecordFile.itsComYearStatusList[newJobValues[0]][newJobValues[1]] = 0;
            playerRecordFile.itsDelTimeStatusList[newJobValues[0]][newJobValues[1]] = 0;
            playerRecordFile.delTimeCounterList[newJobValues[0]][newJobValues[1]] = 0;

            // Each list is replaced by a copy with the same contents. Any code still holding the
            // old list object stops seeing later changes.
            playerRecordFile.allTrucksPos = new List<float[]>(playerRecordFile.allTrucksPos);
            playerRecordFile.allTrucksRot = new List<float[]>(playerRecordFile.allTrucksRot);

            playerRecordFile.allTrucksCurrSceneIds = new List<int>(playerRecordFile.allTrucksCurrSceneIds);
            playerRecordFile.allTrucksConnGarageIds = new List<int>(playerRecordFile.allTrucksConnGarageIds);
            playerRecordFile.allTrucksDirtOpacity = new List<float>(playerRecordFile.allTrucksDirtOpacity);

            playerRecordFile.allTrucksEngineTemp = new List<float>(playerRecordFile.allTrucksEngineTemp);

            playerRecordFile.allTrailersPos = new List<float[]>(playerRecordFile.allTrailersPos);
            playerRecordFile.allTrailersRot = new List<float[]>(playerRecordFile.allTrailersRot);

            playerRecordFile.allTrailersCurrSceneIds = new List<int>(playerRecordFile.allTrailersCurrSceneIds);
            playerRecordFile.allTrailersConnGarageIds = new List<int>(playerRecordFile.allTrailersConnGarageIds);
            playerRecordFile.allTrailersDirtOpacity = new List<float>(playerRecordFile.allTrailersDirtOpacity);

            playerRecordFile.currXtraTrPos = new List<float[][]>(playerRecordFile.currXtraTrPos);
            playerRecordFile.currXtraTrRot = new List<float[][]>(playerRecordFile.currXtraTrRot);
        }

        else
        {
            allQJobsList[newJobValues[1]][1] = 1;

            //the quick job's vehicles are in the record while the job lasts; RemoveQuickJobVehiclesFromRecord takes them off again...
            int[] selectedQJob = allQJobsList[newJobValues[1]];

            GetAllTrucksRecord();
            GetAllTrailersRecord();

            AddValuesToTrucksRecord(selectedQJob[2], (int)allTrucksVProfScripts[selectedQJob[2]].truckType, SceneManager.GetActiveScene().buildIndex, -1, 0);

            if (selectedQJob[5] != -1)
            {
                AddValuesToTrailersRecord(selectedQJob[5], selectedQJob[3], SceneManager.GetActiveScene().buildIndex, -1);
            }

            SaveAllTrucksRecord();
            SaveAllTrailersRecord();

            playerRecordFile.remTimeForSerialisedVar = 121;

            playerRecordFile.defDeliveryTimeLimit = playerRecordFile.remTimeForSerialisedVar;

            playerRecordFile.trFuelTempCurrTempInJobList = new List<float[]>(playerRecordFile.trFuelTempCurrTempInMainList);

            playerRecordFile.numberOfTimesPlayedAndFinishedJob[newJobValues[0]][newJobValues[1]] = 0;

            playerRecordFile.jobStatusList[newJobValues[0]][newJobValues[1]] = 0;
            playerRecordFile.itsComYearStatusList[newJobValues[0]][newJobValues[1]] = 0;
            playerRecordFile.itsDelTimeStatusList[newJobValues[0]][newJobValues[1]] = 0;
            playerRecordFile.delTimeCounterList[newJobValues[0]][newJobValues[1]] = 0;

            playerRecordFile.allTrucksPos = new List<float[]>(playerRecordFile.allTrucksPos);
            playerRecordFile.allTrucksRot = new List<float[]>(playerRecordFile.allTrucksRot);

            playerRecordFile.allTrucksCurrSceneIds = new List<int>(playerRecordFile.allTrucksCurrSceneIds);
            playerRecordFile.allTrucksConnGarageIds = new List<int>(playerRecordFile.allTrucksConnGarageIds);
            playerRecordFile.allTrucksDirtOpacity = new List<float>(playerRecordFile.allTrucksDirtOpacity);

            playerRecordFile.allTrucksEngineTemp = new List<float>(playerRecordFile.allTrucksEngineTemp);

            playerRecordFile.allTrailersPos = new List<float[]>(playerRecordFile.allTrailersPos);
            playerRecordFile.allTrailersRot = new List<float[]>(playerRecordFile.allTrailersRot);

            playerRecordFile.allTrailersCurrSceneIds = new List<int>(playerRecordFile.allTrailersCurrSceneIds);
            playerRecordFile.allTrailersConnGarageIds = new List<int>(playerRecordFile.allTrailersConnGarageIds);
            playerRecordFile.allTrailersDirtOpacity = new List<float>(playerRecordFile.allTrailersDirtOpacity);

            playerRecordFile.currXtraTrPos = new List<float[][]>(playerRecordFile.currXtraTrPos);
            playerRecordFile.currXtraTrRot = new List<float[][]>(playerRecordFile.currXtraTrRot);
        }

        SaveLoadSystem.SaveRecordForGame(playerRecordFile);
    }

    /// <summary>
    /// The owned vehicles' lists (0 and 1) copy the job-time fuel and temperature values back to the main
    /// list. The quick jobs' list clears that list and the extra-trailer positions instead.
    /// </summary>
    void LoadSomeValuesAfterFinishingActiveJob(int[] currJobValues)
    {
        int jobSelectedCategory = currJobValues[0];

        if (jobSelectedCategory != 2)
        {
            Debug.Log("dgf : " + jobSelectedCategory);

            playerRecordFile.selJobs = new int[3][][];

            playerRecordFile.jobsInCustomOrder = new int[3][][];

            playerRecordFile.delTimeCounter = 0;

            playerRecordFile.numberOfTimesPlayedAndFinishedJob[currJobValues[0]][currJobValues[1]] = 0;

            playerRecordFile.jobStatusList[currJobValues[0]][currJobValues[1]] = 0;
            playerRecordFile.itsComYearStatusList[currJobValues[0]][currJobValues[1]] = 0;
            playerRecordFile.itsDelTimeStatusList[currJobValues[0]][currJobValues[1]] = 0;
            playerRecordFile.delTimeCounterList[currJobValues[0]][currJobValues[1]] = 0;

            playerRecordFile.trFuelTempCurrTempInMainList = new List<float[]>(playerRecordFile.trFuelTempCurrTempInJobList);

            playerRecordFile.allTrucksPos = new List<float[]>(playerRecordFile.allTrucksPos);
            playerRecordFile.allTrucksRot = new List<float[]>(playerRecordFile.allTrucksRot);

            playerRecordFile.allTrucksCurrSceneIds = new List<int>(playerRecordFile.allTrucksCurrSceneIds);
            playerRecordFile.allTrucksConnGarageIds = new List<int>(playerRecordFile.allTrucksConnGarageIds);
            playerRecordFile.allTrucksDirtOpacity = new List<float>(playerRecordFile.allTrucksDirtOpacity);

            playerRecordFile.allTrucksEngineTemp = new List<float>(playerRecordFile.allTrucksEngineTemp);

            playerRecordFile.allTrailersPos = new List<float[]>(playerRecordFile.allTrailersPos);
            playerRecordFile.allTrailersRot = new List<float[]>(playerRecordFile.allTrailersRot);

            playerRecordFile.allTrailersCurrSceneIds = new List<int>(playerRecordFile.allTrailersCurrSceneIds);
            playerRecordFile.allTrailersConnGarageIds = new List<int>(playerRecordFile.allTrailersConnGarageIds);
            playerRecordFile.allTrailersDirtOpacity = new List<float>(playerRecordFile.allTrailersDirtOpacity);

            playerRecordFile.currXtraTrPos = new List<float[][]>(playerRecordFile.currXtraTrPos);
            playerRecordFile.currXtraTrRot = new List<float[][]>(playerRecordFile.currXtraTrRot);
        }

        else
        {
            Debug.Log("dgf : " + jobSelectedCategory);

            playerRecordFile.defCyclTouchStatus = new int[] { 1, 1 };

            playerRecordFile.defDeliveryTimeLimit = 0;

            playerRecordFile.delTimeCounter = 0;

            playerRecordFile.stypeTrValuesInJobList = new List<int[]>();	//this list always has only two members.
			playerRecordFile.stypeTrValuesInJobList.Add(new[] { 0, 1 });
			playerRecordFile.stypeTrValuesInJobList.Add(new[] { 0, 1 });

            playerRecordFile.trFuelTempCurrTempInMainList = new List<float[]>();

            playerRecordFile.allLevelsTempPrices = new Vector3[] { new Vector3(0, 0, 0) }; //initialized again, otherwise player might be able to set the preOrderPricesBeforeLevels by selecting some Qjob and then choose Normal and save...

            playerRecordFile.currXtraTrPos = new List<float[][]>();
            playerRecordFile.currXtraTrRot = new List<float[][]>();

            playerRecordFile.numberOfTimesPlayedAndFinishedJob[currJobValues[0]][currJobValues[1]] = 0;

            playerRecordFile.jobStatusList[currJobValues[0]][currJobValues[1]] = 0;
            playerRecordFile.itsComYearStatusList[currJobValues[0]][currJobValues[1]] = 0;
            playerRecordFile.itsDelTimeStatusList[currJobValues[0]][currJobValues[1]] = 0;
            playerRecordFile.delTimeCounterList[currJobValues[0]][currJobValues[1]] = 0;
        }

        SaveLoadSystem.SaveRecordForGame(playerRecordFile);
    }

    //BuyAssetNeedPaidMethodsStart..

    public void JustBoughtAnAssett(int assettTypeID, int assettUnitID)
    {
        playerRecordFile.assettTypesIDOwnedStatus[assettTypeID][assettUnitID] = 1;

        SaveLoadSystem.SaveRecordForGame(playerRecordFile);

        SaveVehiclesAndAssettsCount();
    }

    /// <summary>
    /// The count the pause menu shows (PlayerPrefs "VehiclesAndAssettsCount"): the trucks and
    /// trailers in the record and every asset owned. A new player's record has no vehicle lists.
    /// </summary>
    void SaveVehiclesAndAssettsCount()
    {
        int ownedCount = 0;

        if (playerRecordFile.allOrigTrucksIndexes != null)
        {
            ownedCount += playerRecordFile.allOrigTrucksIndexes.Count;
        }

        if (playerRecordFile.allOrigTrailersIndexes != null)
        {
            ownedCount += playerRecordFile.allOrigTrailersIndexes.Count;
        }

        for (int t = 0; t < playerRecordFile.assettTypesIDOwnedStatus.Length; t++)
        {
            for (int a = 0; a < playerRecordFile.assettTypesIDOwnedStatus[t].Length; a++)
            {
                if (playerRecordFile.assettTypesIDOwnedStatus[t][a] == 1)
                {
                    ownedCount++;
                }
            }
        }

        PlayerPrefs.SetString("VehiclesAndAssettsCount", ownedCount.ToString());
    }


    //GarageDelBayVariables :

    public int CheckIfThereIsAtLeastOneReqdTypeEmptyDelBayInSelectedGarage(int selectedGarageIndex, int reqdDelBayType)
    {
        // -1 means no bay matched. When several match, the last one found is returned.
        int emptyBayIndex = -1;

        // delBaysInfoListFromOrig has one string array per garage. Each bay is a '*'-separated
        // string; field 0 equal to "0" marks it as free, and field 1 holds the bay type.
        var garageBaysInfo = playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex];

        for (int j = 0; j < garageBaysInfo.Length; j++)
        {
            string[] bayFields = garageBaysInfo[j].Split('*');

            // int.Parse throws if field 1 is not a whole number.
            if (bayFields[0] == "0" && int.Parse(bayFields[1]) == reqdDelBayType)
            {
                emptyBayIndex = j;
            }
        }

        return emptyBayIndex;
    }

    /// <summary>
    /// Also requires field 3 to equal VehicleToParkNames[0], so every bay string here needs at
    /// least four fields. The log line below also parses field 2.
    /// </summary>
    public int GetEmptyDelBayIndexInSelectedGarage(int selectedGarageIndex, int reqdDelBayType, string[] VehicleToParkNames)
    {
        int emptyBayIndex = -1;

        var garageBaysInfo = playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex];

        for (int i = 0; i < garageBaysInfo.Length; i++)
        {
            string[] bayFields = garageBaysInfo[i].Split('*');

            Debug.Log("myStrArray[0] : " + bayFields[0]);

            Debug.Log("VehicleToParkOne : " + VehicleToParkNames[0]);

            Debug.Log("myStrArr1 : " + int.Parse(bayFields[2]));

            if (bayFields[0] == "0"
                && int.Parse(bayFields[1]) == reqdDelBayType
                && bayFields[3] == VehicleToParkNames[0])
            {
                Debug.Log("check1");

                emptyBayIndex = i;
            }
            else
            {
                Debug.Log("boops");
            }
        }

        return emptyBayIndex;
    }

    /// <summary>
    /// Frees every bay in every garage whose field 3 equals the name: the bay keeps its type and
    /// place and only becomes empty. The record is changed but not saved here.
    /// </summary>
    public void CheckAndEmptyTheDelBayIfReqd(string nameToRemoveFromRecord)
    {
        // delBaysInfoListFromOrig needs an entry for every index in allGaragesSceneIndexes.
        for (int selectedGarageIndex = 0; selectedGarageIndex < allGaragesSceneIndexes.Length; selectedGarageIndex++)
        {
            Debug.Log("selectedGarageIndex : " + selectedGarageIndex);

            var garageBaysInfo = playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex];

            for (int i = 0; i < garageBaysInfo.Length; i++)
            {
                string[] bayFields = garageBaysInfo[i].Split('*');

                Debug.Log("nestedMess : " + nameToRemoveFromRecord);

                if (bayFields[3] == nameToRemoveFromRecord)
                {
                    Debug.Log("removal occured");

                    bayFields[0] = "0";
                    bayFields[2] = "0";
                    bayFields[3] = "0";

                    Debug.Log("new myStrArray : " + bayFields[0] + "*" + bayFields[1] + "*" + bayFields[2] + "*" + bayFields[3]);

                    playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex][i] = bayFields[0] + "*" + bayFields[1] + "*" +
                        bayFields[2] + "*" + bayFields[3];

                    Debug.Log("new playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex][i] : " + playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex][i]);
                }
            }
        }
    }

    //BuyAssetNeedPaidMethodsEnding..


    //GarageDetailsUpdating :

    public int GetTotalOwnedGarages()
    {
        int retOwned = 0;

        // Row 4 of assettTypesIDOwnedStatus holds garages, where 1 means owned. Rows are written
        // by JustBoughtAnAssett.
        for (int jk = 0; jk < playerRecordFile.assettTypesIDOwnedStatus[4].Length; jk++)
        {
            if (playerRecordFile.assettTypesIDOwnedStatus[4][jk] == 1)
            {
                retOwned++;
            }
        }

        return retOwned;
    }

    /// <summary>
    /// Counts from the working lists, so GetAllTrucksRecord and GetAllTrailersRecord must have run
    /// first.
    /// </summary>
    public int GetSelectedGarageCurrConnVehiclesCount(int selectedGarageIndex)
    {
        int retCount = 0;

        for (int bh = 0; bh < ownedTrucksConnGarageIndexes.Count; bh++)
        {
            if (ownedTrucksConnGarageIndexes[bh] == selectedGarageIndex)
            {
                retCount++;
            }
        }

        for (int bh = 0; bh < ownedTrailersConnGarageIndexes.Count; bh++)
        {
            if (ownedTrailersConnGarageIndexes[bh] == selectedGarageIndex)
            {
                retCount++;
            }
        }

        return retCount;
    }

    public void SetAndSaveDriverPosRotInSelectedGarageDefPoint(int selectedGarageIndex)
    {
        float[] retPos = GetFloatArrayFromVector3(allGaragesDriverDefPosRotPoints[selectedGarageIndex].position);
        float[] retRot = GetFloatArrayFromVector3(allGaragesDriverDefPosRotPoints[selectedGarageIndex].eulerAngles);

        // Stored as a pair: [0] is the position and [1] is the euler rotation.
        playerRecordFile.driverPosRotInGarages[selectedGarageIndex] = new float[][] { retPos, retRot };

        SaveLoadSystem.SaveRecordForGame(playerRecordFile);
    }


    //***ConversionMethods START :

    public float[] GetFloatArrayFromVector3(Vector3 MyNewVector3)
    {
        return new float[] { MyNewVector3.x, MyNewVector3.y, MyNewVector3.z };
    }

    /// <summary>
    /// The array needs at least three entries.
    /// </summary>
    public Vector3 GetVector3FromFloatArray(float[] FArrayToConvert)
    {
        return new Vector3(FArrayToConvert[0], FArrayToConvert[1], FArrayToConvert[2]);
    }

    /// <summary>
    /// Asking for Make1stElementInstalled with length 0 throws on zeroStatusArray[0].
    /// </summary>
    public int[] GetZeroIntStatusArray(int NewArrayLength, bool Make1stElementInstalled)
    {
        int[] zeroStatusArray = new int[NewArrayLength];

        for (int ma = 0; ma < NewArrayLength; ma++)
        {
            zeroStatusArray[ma] = 0;
        }

        if (Make1stElementInstalled)
        {
            zeroStatusArray[0] = 1;
        }

        return zeroStatusArray;
    }

    public float[] GetZeroFloatStatusArray(int NewArrayLength)
    {
        float[] zeroStatusArray = new float[NewArrayLength];

        for (int ma = 0; ma < NewArrayLength; ma++)
        {
            zeroStatusArray[ma] = 0;
        }

        return zeroStatusArray;
    }

    /// <summary>
    /// Byte order is r, g, b, a, the same order GetColourFromByteArray reads back.
    /// </summary>
    public byte[] GetByteArrayFromColour(Color32 ColourToConvert)
    {
        return new byte[] { ColourToConvert.r, ColourToConvert.g, ColourToConvert.b, ColourToConvert.a };
    }

    public Color32 GetColourFromByteArray(byte[] ArrayToConvert)
    {
        return new Color32(ArrayToConvert[0], ArrayToConvert[1], ArrayToConvert[2], ArrayToConvert[3]);
    }

    //***All conversion methods END :


    void GetAllTrucksRecord()
    {
        // The working lists are copies, so edits to them reach the record only through
        // SaveAllTrucksRecord.
        ownedTrucksOrigIndexes = new List<int>(playerRecordFile.allOrigTrucksIndexes);
        ownedTrucksTypes = new List<int>(playerRecordFile.allTrucksTypes);

        ownedTrucksPos = new List<float[]>(playerRecordFile.allTrucksPos);
        ownedTrucksRot = new List<float[]>(playerRecordFile.allTrucksRot);

        ownedTrucksCurrSceneIndexes = new List<int>(playerRecordFile.allTrucksCurrSceneIds);
        ownedTrucksConnGarageIndexes = new List<int>(playerRecordFile.allTrucksConnGarageIds);

        ownedTrucksDirtOpacity = new List<float>(playerRecordFile.allTrucksDirtOpacity);
        ownedTrucksEngineTemps = new List<float>(playerRecordFile.allTrucksEngineTemp);
    }

    /// <summary>
    /// Position, rotation, scene, garage, dirt and temperature go both to the working lists and
    /// straight into the record. The original index and type go only to the working lists.
    /// SaveAllTrucksRecord later replaces every record list from the working lists.
    /// </summary>
    public void AddValuesToTrucksRecord(int truckOrigIndexToAdd, int truckTypeIndexToAdd, int truckCurrSceneIndexToAdd, int truckConnGarageIndexToAdd, float truckDirtOpacity)
    {
        ownedTrucksOrigIndexes.Add(truckOrigIndexToAdd);
        ownedTrucksTypes.Add(truckTypeIndexToAdd);

        ownedTrucksCurrSceneIndexes.Add(truckCurrSceneIndexToAdd);
        ownedTrucksConnGarageIndexes.Add(truckConnGarageIndexToAdd);

        Debug.Log("dirtOpac : " + truckDirtOpacity);

        //always defPos to ensure player doesnt get stuck in case he quits game midWay without saving...
        Vector3 zeroVector = new Vector3(0, 0, 0);
        ownedTrucksPos.Add(GetFloatArrayFromVector3(zeroVector));
        ownedTrucksRot.Add(GetFloatArrayFromVector3(zeroVector));

        ownedTrucksDirtOpacity.Add(truckDirtOpacity);
        ownedTrucksEngineTemps.Add(0);

        playerRecordFile.allTrucksPos.Add(GetFloatArrayFromVector3(zeroVector));
        playerRecordFile.allTrucksRot.Add(GetFloatArrayFromVector3(zeroVector));

        playerRecordFile.allTrucksCurrSceneIds.Add(truckCurrSceneIndexToAdd);
        playerRecordFile.allTrucksConnGarageIds.Add(truckConnGarageIndexToAdd);

        playerRecordFile.allTrucksDirtOpacity.Add(truckDirtOpacity);

        //(0) simply means take the defEngineSettingTemp as the new temperature...
        playerRecordFile.allTrucksEngineTemp.Add(0);

        Debug.Log("playerRecordFile.allTrucksConnGarageIds.Count : " + playerRecordFile.allTrucksConnGarageIds.Count);

        Debug.Log("truckOrigIndexToAdd : " + truckOrigIndexToAdd);
        Debug.Log("trucktypeIndexToAdd : " + truckTypeIndexToAdd);
    }

    /// <summary>
    /// The same index is removed from every parallel list so that the remaining trucks stay
    /// aligned.
    /// </summary>
    public void RemoveValuesFromTrucksRecord(int indexToRemove)
    {
        ownedTrucksOrigIndexes.RemoveAt(indexToRemove);
        ownedTrucksTypes.RemoveAt(indexToRemove);

        ownedTrucksPos.RemoveAt(indexToRemove);
        ownedTrucksRot.RemoveAt(indexToRemove);

        ownedTrucksCurrSceneIndexes.RemoveAt(indexToRemove);
        ownedTrucksConnGarageIndexes.RemoveAt(indexToRemove);

        ownedTrucksDirtOpacity.RemoveAt(indexToRemove);
        ownedTrucksEngineTemps.RemoveAt(indexToRemove);
    }

    void SaveAllTrucksRecord()
    {
        playerRecordFile.allOrigTrucksIndexes = new List<int>(ownedTrucksOrigIndexes);
        playerRecordFile.allTrucksTypes = new List<int>(ownedTrucksTypes);
        playerRecordFile.allTrucksPos = new List<float[]>(ownedTrucksPos);
        playerRecordFile.allTrucksRot = new List<float[]>(ownedTrucksRot);

        playerRecordFile.allTrucksCurrSceneIds = new List<int>(ownedTrucksCurrSceneIndexes);
        playerRecordFile.allTrucksConnGarageIds = new List<int>(ownedTrucksConnGarageIndexes);
        playerRecordFile.allTrucksDirtOpacity = new List<float>(ownedTrucksDirtOpacity);
        playerRecordFile.allTrucksEngineTemp = new List<float>(ownedTrucksEngineTemps);
    }

    void GetAllTrailersRecord()
    {
        ownedTrailersOrigIndexes = new List<int>(playerRecordFile.allOrigTrailersIndexes);
        ownedTrailersTypes = new List<int>(playerRecordFile.allTrailersTypes);

        ownedTrailersPos = new List<float[]>(playerRecordFile.allTrailersPos);
        ownedTrailersRot = new List<float[]>(playerRecordFile.allTrailersRot);

        ownedTrailersCurrSceneIndexes = new List<int>(playerRecordFile.allTrailersCurrSceneIds);
        ownedTrailersConnGarageIndexes = new List<int>(playerRecordFile.allTrailersConnGarageIds);

        ownedTrailersDirtOpacity = new List<float>(playerRecordFile.allTrailersDirtOpacity);
    }

    /// <summary>
    /// Unlike trucks, this writes only the working lists, and dirt always starts at 0.
    /// GetAllTrailersRecord must have run first, and SaveAllTrailersRecord writes the result to the
    /// record.
    /// </summary>
    public void AddValuesToTrailersRecord(int trailerOrigIndexToAdd, int trailerTypeIndexToAdd, int trailerCurrSceneIndexToAdd, int trailerConnGarageIndexToAdd)
    {
        ownedTrailersOrigIndexes.Add(trailerOrigIndexToAdd);
        ownedTrailersTypes.Add(trailerTypeIndexToAdd);

        Vector3 zeroVector = new Vector3(0, 0, 0);
        ownedTrailersPos.Add(GetFloatArrayFromVector3(zeroVector));
        ownedTrailersRot.Add(GetFloatArrayFromVector3(zeroVector));

        ownedTrailersCurrSceneIndexes.Add(trailerCurrSceneIndexToAdd);
        ownedTrailersConnGarageIndexes.Add(trailerConnGarageIndexToAdd);

        ownedTrailersDirtOpacity.Add(0);
    }

    /// <summary>
    /// The same index is removed from every parallel list so that the remaining trailers stay
    /// aligned.
    /// </summary>
    public void RemoveValuesFromTrailersRecord(int indexToRemove)
    {
        ownedTrailersOrigIndexes.RemoveAt(indexToRemove);
        ownedTrailersTypes.RemoveAt(indexToRemove);

        ownedTrailersPos.RemoveAt(indexToRemove);
        ownedTrailersRot.RemoveAt(indexToRemove);

        ownedTrailersCurrSceneIndexes.RemoveAt(indexToRemove);
        ownedTrailersConnGarageIndexes.RemoveAt(indexToRemove);

        ownedTrailersDirtOpacity.RemoveAt(indexToRemove);
    }

    void SaveAllTrailersRecord()
    {
        playerRecordFile.allOrigTrailersIndexes = new List<int>(ownedTrailersOrigIndexes);
        playerRecordFile.allTrailersTypes = new List<int>(ownedTrailersTypes);
        playerRecordFile.allTrailersPos = new List<float[]>(ownedTrailersPos);
        playerRecordFile.allTrailersRot = new List<float[]>(ownedTrailersRot);

        playerRecordFile.allTrailersCurrSceneIds = new List<int>(ownedTrailersCurrSceneIndexes);
        playerRecordFile.allTrailersConnGarageIds = new List<int>(ownedTrailersConnGarageIndexes);
        playerRecordFile.allTrailersDirtOpacity = new List<float>(ownedTrailersDirtOpacity);
    }

    //***Members other scripts use START :
    [Header("CustomizationSceneManager :")]
    public static int trucksTotalLenght = 22, semiTrailersTotalLenght = 10, rigidTrailersTotalLenght = 8, vehiclesTotalLenght = 41;   //global vehicle index: trucks, semi trailers, rigid trailers, then the excavator
    public static int tempIntForCurrPlayerLocation;
    public static bool onFreeModeCustomizationScene;   //the mode and the free mode garage (1 onward) the next garage scene loads with
    public static int currActiveFreeModeScene;
    public int playerCash { get { return playerRecordFile.playerCash; } set { AddRemoveCash(value - playerRecordFile.playerCash); } }   //a change shows in the cash texts
    public int saveFileVersion { get { return playerRecordFile.thisFileVer; } }
    public MyAdsManager rewardVideo { get { return myAdsMangScript; } }
    public Texture defaultProfPicTexture;
    public Button buySkinMakerShopButt;
    public int skinMakerShopPrice;
    public float[] allVehiclesCamDistances;   //five distance bands, the last one is the fallback
    public GameObject[] allCarGaragesOnCanvasHolder, vehicleCategoryScenePositions;
    public string[] allVehicleNamesSaleInfo;
    [HideInInspector]
    public bool[] allPlayerVehicleBoughtStatus = new bool[vehiclesTotalLenght], ownedVehiclesDealStatusIfConnectedToVehicle = new bool[vehiclesTotalLenght], currTimeCanBuySimpler = new bool[4];
    [HideInInspector]
    public int[][] allPlayerOwnableVehiclesListsIndexes, loadContinueXtraLateStuffDelBaysIndexes;
    [HideInInspector]
    public int[] allOwnedTrailersRealModel = new int[0];
    [HideInInspector]
    public Vector3[] allGaragesOnCanvasBackUpPos;
    [HideInInspector]
    public GameObject tempGOToStoreMana;
    [HideInInspector]
    public bool thisScreenIsCarrerScene, isPostPaidApp, currOnActiveJob, acquireVehicleS2JobActivated, acquireVehicleS3JobActivated,
        noVehicleTrailerOtherChangeWithNewVehicleSelection, nextPrvVehicleButtonsObjStatus, rateTheAppIsActive, CanRespectGarageIndexZeroNotAllOpen,
        SpawnMyPersGoInTheScene, androidHardwareBackButtPressed, noInputSignalsFound, showmyBackKeyButton;
    [HideInInspector]
    public int vehicleIndexInUse = -1, semiTrailerIndexInUse = -1, rigidTrailerIndexInUse = -1, excavatorIndexInUse = -1;   //-1 is none
    [HideInInspector]
    public int trailerAssettTravelRefUsedOrigIndex = -1, trailerAssettRefUsedOrigIndex = -1, bothAreConnTruckAssettOrigIndexUsed = -1;
    [HideInInspector]
    public int activeSelectedOwnedVehicleJobTypeIndex = 1, activeSelectedOwnedVehicleJobTypeCompareIndex, activeOwnedVehicleJobTruckTypeIndex = -1,
        activeOwnedVehicleJobTypeIndex = -1, ownedVehiclesJobTypeSelectedLaterValue;   //the selected type is 1 or 2 in the career scene
    [HideInInspector]
    public int currTimeCanBuyTruckInTruckList = -1, currTimeCanBuySemiInSemiList = -1, currTimeCanBuyRigidInRigidList = -1, markerForPurchaseVehiclesListChooser;
    [HideInInspector]
    public int VehiclesToSpawnPrefabIndex, markRandomGarageIndex, markerForBool = -1, rewardForSellOrUpgradingVehiclesByWatchingAdVar;
    [HideInInspector]
    public string Fc3, Cxb;
    [HideInInspector]
    public int playAgainstCommonSenseCube, obbScenesVal;
    [HideInInspector]
    public List<int> markFixXveFiDNCaseArr = new List<int>();

    public void IncrePlayerXP(int xpToAdd)
    {
        PlayerPrefs.SetInt("PlayerXP", PlayerPrefs.GetInt("PlayerXP") + xpToAdd);
    }

    /// <summary>
    /// The record, and the file of every vehicle the player owns.
    /// </summary>
    public void SaveMyGameDataAssettsOnly()
    {
        for (int i = 0; i < vehiclesTotalLenght; i++)
        {
            if (allPlayerVehicleBoughtStatus[i])
            {
                SaveLoadSystem.SaveVehicleFile(allVehicleStatusVariables[i]);
            }
        }

        SavePlayerCashAndFile();
    }

    public void SaveNewGameDataValues() { SavePlayerCashAndFile(); }
    public IEnumerator ControlAppRateRequestStatusRoutine() { yield break; }

    /// <summary>
    /// A vehicle is parked while a delivery bay of one of the garages holds its name (field 3).
    /// </summary>
    public bool GetVehicleParkedStatus(int vehicleOrigIndex)
    {
        for (int g = 0; g < playerRecordFile.delBaysInfoListFromOrig.Length; g++)
        {
            for (int b = 0; b < playerRecordFile.delBaysInfoListFromOrig[g].Length; b++)
            {
                if (Array.IndexOf(playerRecordFile.delBaysInfoListFromOrig[g][b].Split('*')[3].Split(','), allVehicleStatusVariables[vehicleOrigIndex].saveLoadName) != -1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A vehicle is in the deal of the owned-vehicle jobs that are to be taken with it: their truck, or their trailer.
    /// </summary>
    public bool GetOwnedVehicleInJobDealStatus(int vehicleOrigIndex)
    {
        foreach (int[] job in allSemiTruckTrailersJobsList)
        {
            if (job[2] == vehicleOrigIndex || (job[5] != -1 && job[5] + trucksTotalLenght == vehicleOrigIndex))
            {
                return true;
            }
        }

        return JobsListHasValue(allRigidTrucksJobsList, 2, vehicleOrigIndex);
    }

    /// <summary>
    /// Whether a job of the list has this value at this place of its values ([1] 0 an untaken job, [2] its truck, [5] its trailer).
    /// </summary>
    bool JobsListHasValue(List<int[]> jobsList, int valueIndex, int value)
    {
        foreach (int[] job in jobsList)
        {
            if (job[valueIndex] == value)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The owned vehicles list a vehicle type goes in, by the job kinds of SaveRecordForJobsList: 1 for the
    /// semi-truck trailer jobs' trucks and semi trailers (types 1 to 3), 2 for the rigid ones (type 4).
    /// </summary>
    public int ListTypeIndexToListType(int vehicleTypeIndex)
    {
        return vehicleTypeIndex == 4 ? 2 : 1;
    }

    /// <summary>
    /// The first garage with an empty delivery bay of the type, -1 if there is none.
    /// </summary>
    public int FindEmptyDelBayInTruckGarage(int delBayType)
    {
        for (int g = 0; g < playerRecordFile.delBaysInfoListFromOrig.Length; g++)
        {
            if (CheckIfThereIsAtLeastOneReqdTypeEmptyDelBayInSelectedGarage(g, delBayType) != -1)
            {
                return g;
            }
        }

        return -1;
    }

    public int GetEmptyDeliveryBayIndex(int selectedGarageIndex) { return -1; }
    public int GetRequiredGaragePositionsIndex(int selectedGarageIndex) { return selectedGarageIndex; }
    public int GetPositionChildIndexForCam(int posIndex) { return posIndex; }
    /// <summary>
    /// One of the garages the player owns (row 4 of assettTypesIDOwnedStatus), at random.
    /// </summary>
    public int GetIndexOfRandomOwnedGarage()
    {
        List<int> ownedGaragesIndexes = new List<int>();
        for (int g = 0; g < playerRecordFile.assettTypesIDOwnedStatus[4].Length; g++)
        {
            if (playerRecordFile.assettTypesIDOwnedStatus[4][g] == 1)
            {
                ownedGaragesIndexes.Add(g);
            }
        }

        return ownedGaragesIndexes[UnityEngine.Random.Range(0, ownedGaragesIndexes.Count)];
    }
    public int CurrentFreeModeVehicleToSpawnSelection() { return VehiclesToSpawnPrefabIndex; }
    public void AssignEmptyDeliveryBayPositionAndRotationForVehicles(int selectedGarageIndex, int vehicleOrigIndex, params string[] vehicleSaveLoadNames) { }

    /// <summary>
    /// A bought vehicle of the list's block (secondListStart, listLength) that the record does not hold yet
    /// joins it, connected to the garage, and takes an empty bay of its type there (the purchase offers only
    /// a garage that has one).
    /// </summary>
    public void AssignEmptyDelBayPosRotToNewVehicle(int selectedGarageIndex, int firstListStart, int secondListStart, int listLength)
    {
        for (int i = secondListStart; i < secondListStart + listLength; i++)
        {
            if (allPlayerVehicleBoughtStatus[i] && GetVehicleRecordIndex(i) == -1)
            {
                VehicleProfiles thisVehicleProfile = GetVehicleProfile(i);

                if (i < trucksTotalLenght)
                {
                    GetAllTrucksRecord();
                    AddValuesToTrucksRecord(i, (int)thisVehicleProfile.truckType, SceneManager.GetActiveScene().buildIndex, selectedGarageIndex, 0);
                    SaveAllTrucksRecord();
                }
                else
                {
                    GetAllTrailersRecord();
                    AddValuesToTrailersRecord(i - trucksTotalLenght, (int)thisVehicleProfile.trailerType, SceneManager.GetActiveScene().buildIndex, selectedGarageIndex);
                    SaveAllTrailersRecord();
                }

                int bayType = (int)thisVehicleProfile.vehicleType;
                int bayIndex = CheckIfThereIsAtLeastOneReqdTypeEmptyDelBayInSelectedGarage(selectedGarageIndex, bayType);

                playerRecordFile.delBaysInfoListFromOrig[selectedGarageIndex][bayIndex] = "1*" + bayType + "*" + i + "*" + allVehicleStatusVariables[i].saveLoadName;
            }
        }
    }

    public void LoadOwnedVehiclesJobRequirements(bool vehicleIsOwned, int listType, int vehicleOrigIndex) { }
    /// <summary>
    /// The owned-vehicle jobs not taken yet are to be taken with this truck (a job keeps its truck at [2]), and the
    /// record keeps them so.
    /// </summary>
    public void LoadOwnedVehiclesJobDealToPlayOn(int jobTypeIndex, bool newStatus)
    {
        foreach (int[] job in allSemiTruckTrailersJobsList)
        {
            if (job[1] == 0)
            {
                job[2] = jobTypeIndex;
            }
        }

        SaveLoadSystem.SaveRecordForJobsList(allSemiTruckTrailersJobsList, 1, playerRecordFile.mLTrSingle, playerRecordFile.mLTrDouble, playerRecordFile.mLTrTriple);
    }
    public void SetSellingOrRandomPoints(int vehicleOrigIndex) { }
    public void SetSellingOrRandomPointsFromSavedData(int vehicleOrigIndex) { }
    /// <summary>
    /// The vehicle bought, the one the garage shows, brings its owned-vehicle jobs.
    /// </summary>
    public void IncrementVehicleTypeOwnedCap(int listType)
    {
        ChangeOwnedVehicleJobsOfVehicleOnDisplay(true);
    }

    /// <summary>
    /// A semi trailer's jobs go with the trailer, and a rigid truck's with the truck (a semi truck only pulls
    /// the trailers' jobs): the vehicle the garage shows, bought or sold.
    /// </summary>
    void ChangeOwnedVehicleJobsOfVehicleOnDisplay(bool vehicleBought)
    {
        VehicleProfiles thisVehicleProfile = CustomizationSceneManager.instance.GetCurrOnDisplayVehicleProfileScript();

        if (thisVehicleProfile.vehicleType == VehicleType.Trailer)
        {
            if (vehicleBought)
            {
                AddNewSemiTruckTrailerJobsInToTheMainList(thisVehicleProfile.ThisVehicleOrigArrayIndex);
            }
            else
            {
                RemoveSelectedSemiTruckTrailerJobsFromTheMainList(thisVehicleProfile.ThisVehicleOrigArrayIndex);
            }
        }
        else if (thisVehicleProfile.truckType != TruckType.SemiTruck)
        {
            if (vehicleBought)
            {
                AddNewRigidTruckJobsInToTheMainList(thisVehicleProfile.ThisVehicleOrigArrayIndex);
            }
            else
            {
                RemoveSelectedRigidTruckJobsFromTheMainList(thisVehicleProfile.ThisVehicleOrigArrayIndex);
            }
        }
    }

    public void IncrementOwnedTotal(int vehicleOrigIndex)
    {
        allPlayerVehicleBoughtStatus[vehicleOrigIndex] = true;
    }

    /// <summary>
    /// The sold vehicle leaves the record and its bay, and its file is removed.
    /// </summary>
    public void SetCurrAfterSellPositionsForVehicleList(int vehicleOrigIndex)
    {
        int recordIndex = GetVehicleRecordIndex(vehicleOrigIndex);

        if (vehicleOrigIndex < trucksTotalLenght)
        {
            GetAllTrucksRecord();
            RemoveValuesFromTrucksRecord(recordIndex);
            SaveAllTrucksRecord();
        }
        else
        {
            GetAllTrailersRecord();
            RemoveValuesFromTrailersRecord(recordIndex);
            SaveAllTrailersRecord();
        }

        CheckAndEmptyTheDelBayIfReqd(allVehicleStatusVariables[vehicleOrigIndex].saveLoadName);
        SaveLoadSystem.DeleteVehicleFile(allVehicleStatusVariables[vehicleOrigIndex].saveLoadName);
    }

    /// <summary>
    /// The owned trailer in this slot, or every trailer with 99, is no longer kept coupled in the trucks' files.
    /// </summary>
    public void DisconnectTrailerManually(int trailerSlotIndex)
    {
        for (int i = 0; i < trucksTotalLenght; i++)
        {
            VehicleStatus truckFile = allVehicleStatusVariables[i];
            if (truckFile != null && !string.IsNullOrEmpty(truckFile.connTrailerSaveLoadName)
                && (trailerSlotIndex == 99 || truckFile.connTrailerSaveLoadName == GetVehicleProfile(allOwnedTrailersRealModel[trailerSlotIndex]).SaveLoadName))
            {
                truckFile.connTrailerSaveLoadName = "";
                SaveLoadSystem.SaveVehicleFile(truckFile);
            }
        }
    }

    /// <summary>
    /// No garage is offered for the purchase (true), or every one is (false).
    /// </summary>
    public void SetBothAreConnTheseTavcKillTheseRightAway(bool newStatus)
    {
        for (int g = 0; g < currTimeCanBuySimpler.Length; g++)
        {
            currTimeCanBuySimpler[g] = !newStatus;
        }
    }

    public void ChangeCompareWithUssedDropDownMenuStatus(bool newStatus) { }
    public void SetRandVehicleIndexSureStatus(bool newStatus) { }

    /// <summary>
    /// The garage's scene loads, to start in free mode (CustomizationSceneManager.OnDestroy reads the marker)
    /// in that garage.
    /// </summary>
    public void SelectGarageForFreeModeScene(int selectedGarageIndex)
    {
        markerForBool = 0;
        currActiveFreeModeScene = selectedGarageIndex + 1;
        SceneManager.LoadScene(allGaragesSceneIndexes[selectedGarageIndex]);
    }

    public void ControlRatingsTimer(int timerIndex) { }
    public void SetRotateSpeedOfMainVehicle(float rotateSpeed, float rotateOffset) { }

    /// <summary>
    /// The garage camera comes in to the chassis: its outside view at this distance.
    /// </summary>
    public void ZoomCamForChassisPosCamSelection(float zoomSpeed, float zoomDistance)
    {
        FindObjectOfType<MyGarageSceneCamera>().MakeThisOutSideCamera(zoomDistance);
    }

    [SerializeField] private AudioSource clickAudSource;
    [SerializeField] private AudioClip click1AudClip, click2AudClip, click3AudClip, click4AudClip;   //the menus' four click sounds...
    public void PlayClick1AudClip() { PlayClickAudClip(click1AudClip); }
    public void PlayClick2AudClip() { PlayClickAudClip(click2AudClip); }
    public void PlayClick3AudClip() { PlayClickAudClip(click3AudClip); }
    public void PlayClick4AudClip() { PlayClickAudClip(click4AudClip); }
    void PlayClickAudClip(AudioClip clickAudClip)
    {
        clickAudSource.clip = clickAudClip;
        clickAudSource.Play();
    }

    /// <summary>
    /// Every vehicle's status by its global index: the vehicle's file where the player keeps one, else a new
    /// status from its prefab's profile (a blank one where the scene has no such prefab).
    /// </summary>
    public void ResetFromLoadingScreen()
    {
        allVehicleStatusVariables = new VehicleStatus[vehiclesTotalLenght];

        for (int i = 0; i < vehiclesTotalLenght; i++)
        {
            VehicleProfiles thisVehicleProfile = GetVehicleProfile(i);
            allVehicleStatusVariables[i] = thisVehicleProfile == null ? null : SaveLoadSystem.LoadVehicleFile(thisVehicleProfile.SaveLoadName);

            if (allVehicleStatusVariables[i] == null)
            {
                allVehicleStatusVariables[i] = ScriptableObject.CreateInstance<VehicleStatus>();

                if (thisVehicleProfile != null)
                {
                    allVehicleStatusVariables[i].saveLoadName = thisVehicleProfile.SaveLoadName;
                    allVehicleStatusVariables[i].playerBuyPrice = thisVehicleProfile.VehiclePriceAsNew;
                    allVehicleStatusVariables[i].vehicleTypeIndex = thisVehicleProfile.thisVehicleType;
                    allVehicleStatusVariables[i].vehicleName = allVehicleNamesSaleInfo[i];
                }
            }
        }
    }

    /// <summary>
    /// The paint shop is bought once: after that its price is paid and its buy button stays off.
    /// </summary>
    public void MainInitialWorkForCustomizationScene()
    {
        if (playerRecordFile.purchasedSkinMaker)
        {
            skinMakerShopPrice = 0;
            buySkinMakerShopButt.interactable = false;
        }
    }

    /// <summary>
    /// The career scene: a job in progress keeps its truck (the job's [2]) from another choice of truck for the
    /// owned-vehicle jobs, until it is cancelled.
    /// </summary>
    public void NotFreeModeSoNoActiveJobIndexVariable()
    {
        thisScreenIsCarrerScene = true;
        currOnActiveJob = playerRecordFile.activeJobValues != null;
        activeOwnedVehicleJobTruckTypeIndex = currOnActiveJob ? playerRecordFile.activeJobValues[2] : -1;
        activeOwnedVehicleJobTypeIndex = currOnActiveJob ? ListTypeIndexToListType(1) : -1;   //its vehicles are listed with the trucks
        ownedVehiclesJobTypeSelectedLaterValue = activeSelectedOwnedVehicleJobTypeIndex;
    }
    public void ResetSomeThingsFromSaveLoad() { }
    public void LoadSaveFilesForCurrSavedGarage()
    {
        ResetAllPlayerVehicleBoughtStatus();
    }

    public void FindVehiclesThatArentConnectedAllGas() { }
    public void ShowHidePlayerStuffRelatedToCurrentJobSetting() { }
    public void ShowPlayerCashStatsOnCurrVehicle() { }
    public void DisablePreviousVehicleNameText() { }
    public void EnableVehiclesNameText() { }
    public void UpdateRandVehicleIndex() { }
    public void SetRandVehicleFreeMode() { }
    public void ShowQuitConfirmMenu() { }
    public void PlayerCustomBackButtonFunctionalityUsed() { }

    /// <summary>
    /// The bought status again from the record's owned trucks and trailers.
    /// </summary>
    public void ResetAllPlayerVehicleBoughtStatus()
    {
        for (int i = 0; i < vehiclesTotalLenght; i++)
        {
            allPlayerVehicleBoughtStatus[i] = GetVehicleRecordIndex(i) != -1;
        }
    }

    public void DisconnectAllMainTrailersWhenChangingOwnedVehicleType() { DisconnectTrailerManually(99); }
    public void TurnOffCanBuyAtOnceCapIfHit() { }

    /// <summary>
    /// A garage is offered for the purchase while it has an empty delivery bay of the vehicle's type.
    /// </summary>
    public void SetSimplerCanConnPossibilityStatusTrueForAllConnAre(int delBayType)
    {
        for (int g = 0; g < currTimeCanBuySimpler.Length; g++)
        {
            currTimeCanBuySimpler[g] = g < playerRecordFile.delBaysInfoListFromOrig.Length && CheckIfThereIsAtLeastOneReqdTypeEmptyDelBayInSelectedGarage(g, delBayType) != -1;
        }
    }

    /// <summary>
    /// The garages' places on the canvas, which the purchase's confirm menu is placed by.
    /// </summary>
    public void BackUpPosForOneGarage()
    {
        allGaragesOnCanvasBackUpPos = new Vector3[allCarGaragesOnCanvasHolder.Length];
        for (int g = 0; g < allCarGaragesOnCanvasHolder.Length; g++)
        {
            allGaragesOnCanvasBackUpPos[g] = allCarGaragesOnCanvasHolder[g].GetComponent<RectTransform>().localPosition;
        }
    }

    /// <summary>
    /// Each garage on the canvas shows while it is offered for the purchase.
    /// </summary>
    public void OpenCloseAllGaragesForVehiclesPos()
    {
        for (int g = 0; g < allCarGaragesOnCanvasHolder.Length; g++)
        {
            allCarGaragesOnCanvasHolder[g].SetActive(currTimeCanBuySimpler[g]);
        }
    }

    public void DecrementNoOfOwnedTrucks() { ChangeOwnedVehicleJobsOfVehicleOnDisplay(false); }
    public void DecrementNoOfOwnedSemiTrailers() { ChangeOwnedVehicleJobsOfVehicleOnDisplay(false); }
    public void DecrementNoOfOwnedRigidTrailers() { ChangeOwnedVehicleJobsOfVehicleOnDisplay(false); }
    public void SeverAllOwnedJobLinkedVehicles() { }

    /// <summary>
    /// The job in progress ends: the record no longer holds it, and its vehicles are released.
    /// </summary>
    public void SeverOwnedVehicleJobVehiclesProcess1()
    {
        FinishActiveJobAndDoWhatIsRequiredToBeDone();
        currOnActiveJob = false;
        activeOwnedVehicleJobTypeIndex = -1;
    }

    /// <summary>
    /// The same, for a vehicle listed with the job's own: the job's truck is free as well.
    /// </summary>
    public void SeverOwnedVehicleJobVehiclesProcess2()
    {
        SeverOwnedVehicleJobVehiclesProcess1();
        activeOwnedVehicleJobTruckTypeIndex = -1;
    }

    public void TempfirstAndNewAssettNameCompareSeveAndJobTransAndResetsAll() { }
    public void ResetButtColorAndTotalStars() { }
    public void ResetAOJComGasStarsIndicatorScaling() { }
    public void ResetMaterialTravelButtIndicatorStars() { }
    public void ResetResistancesCompComGasMatlRelatedMain() { }
    public void ResetRoadBuilderButtIndicator() { }
    public void ResetAllJobTagsMore() { }
    public void CloseActiveJobDetailsOnCompeleteProgressTracker() { }
    public void ResetNewJobVehiclesTags() { }
    public void GetVehicleTraffic23SpeedCap() { }
    public void WriteAllJobRelatedTags() { }
    public void SaveFlagTruckDetails() { }

    /// <summary>
    /// The paint shop is paid for with the game's cash, once, and the record keeps it bought.
    /// </summary>
    public void BuySkinMakerShop()
    {
        AddRemoveCash(-skinMakerShopPrice);
        skinMakerShopPrice = 0;
        playerRecordFile.purchasedSkinMaker = true;
        SavePlayerCashAndFile();
    }

    public void ResetQNGATGDArrays() { }

    /// <summary>
    /// The prefab profile of a vehicle by its global index (trucks first, then the trailers), null where the
    /// scene holds no such prefab.
    /// </summary>
    public VehicleProfiles GetVehicleProfile(int vehicleOrigIndex)
    {
        VehicleProfiles[] thisListProfiles = vehicleOrigIndex < trucksTotalLenght ? allTrucksVProfScripts : allTrailersVProfScripts;
        int indexInList = vehicleOrigIndex < trucksTotalLenght ? vehicleOrigIndex : vehicleOrigIndex - trucksTotalLenght;

        return indexInList >= 0 && indexInList < thisListProfiles.Length ? thisListProfiles[indexInList] : null;
    }

    /// <summary>
    /// Where the record's owned trucks or trailers hold the vehicle, -1 if the player does not own it.
    /// </summary>
    int GetVehicleRecordIndex(int vehicleOrigIndex)
    {
        return vehicleOrigIndex < trucksTotalLenght ? playerRecordFile.allOrigTrucksIndexes.IndexOf(vehicleOrigIndex)
            : playerRecordFile.allOrigTrailersIndexes.IndexOf(vehicleOrigIndex - trucksTotalLenght);
    }

    [Header("EmergencyFuelMenu :")]
    public int emergencyFuelPrice;
    public static MyGameManager myGameManagerinstance { get { return instance; } }

    [Header("JobCompletedMenu and PauseMenu :")]
    public float AlternateTimeScavel = 1f;   //scales the reward count steps; 0 would never end a count
    public GameObject PauseMenuObj;
    [HideInInspector]
    public Coroutine onlyOnceRunCo;
    public Image CurrActiveJobMinimapImage;
    public float ActiveJobMaxDistAmongWaypoints;

    public void OpenCustomizationScene()
    {
        onFreeModeCustomizationScene = false;   //the garage opened from the road is the career one
        SceneManager.LoadScene("GarageArea");
    }

    public IEnumerator SaveDateAndAssettsMethod()
    {
        SavePlayerCashAndFile();
        yield return null;
    }

    /// <summary>
    /// Ends the job in progress, if there is one: it is found in its list by its values, its
    /// vehicles are released, and the record no longer holds it.
    /// </summary>
    public void FinishActiveJobAndDoWhatIsRequiredToBeDone()
    {
        int[] activeJobValues = playerRecordFile.activeJobValues;

        if (activeJobValues == null)
        {
            return;
        }

        int activeJobListIndex = GetJobsListIndex(activeJobValues);
        int activeJobIndex = GetActiveJobIndexInItsList();

        playerRecordFile.activeJobValues = null;

        //in the level, the driver's truck lets a job's trailer go, and the driver gets out of a job's truck, before the job's vehicles are released...
        if (MyVehicleInputController.instance != null)
        {
            Transform towedTrailerT = MyVehicleInputController.instance.GetReqdActiveVehicle(1);
            if (towedTrailerT != null && actualInstantiatedTrailers.Contains(towedTrailerT.gameObject))
            {
                MyVehicleInputController.instance.MechFunc13();
                MyVehicleInputController.instance.SupplyNearbyTrailerToConnect(null);
            }

            Transform driversTruckT = MyVehicleInputController.instance.GetReqdActiveVehicle(0);
            if (driversTruckT != null && playerRecordFile.driverCurrPosStatus != -1 && actualInstantiatedTrucks.Contains(driversTruckT.gameObject))
            {
                MyVehicleInputController.instance.MechFunc14(false, -1);
            }
        }
        ReleaseAllAddressables();

        //the level's job manager puts the job's points, questions and route away...
        if (JobManager.instance != null)
        {
            JobManager.instance.CloseActiveJob();
        }

        GetAllFreshUpdatedJobsLists()[activeJobListIndex][activeJobIndex][1] = 0;  //a quick job can be taken again too...

        ResetActiveJobValuesRecordAndApplySettings(activeJobListIndex, activeJobIndex);
    }

    /// <summary>
    /// A job's list in GetAllFreshUpdatedJobsLists: 2 the quick jobs, 1 an owned rigid truck's (a job with no
    /// trailer), 0 an owned trailer's.
    /// </summary>
    public int GetJobsListIndex(int[] jobValues)
    {
        if (jobValues[0] == (int)VehicleJobType.QuickJobs)
        {
            return 2;
        }

        return jobValues[5] == -1 ? 1 : 0;
    }

    int GetActiveJobIndexInItsList()
    {
        int[][] activeJobsList = GetAllFreshUpdatedJobsLists()[GetJobsListIndex(playerRecordFile.activeJobValues)];

        for (int j = 0; j < activeJobsList.Length; j++)
        {
            bool sameJob = true;
            for (int v = 0; sameJob && v < activeJobsList[j].Length; v++)
            {
                sameJob = activeJobsList[j][v] == playerRecordFile.activeJobValues[v];
            }

            if (sameJob)
            {
                return j;
            }
        }

        return -1;
    }

    /// <summary>
    /// The task the job in progress is at (0 its pick-up, 1 its drop-off), which the record keeps as the job's status.
    /// </summary>
    public int activeJobTaskSeq
    {
        get { return playerRecordFile.jobStatusList[GetJobsListIndex(playerRecordFile.activeJobValues)][GetActiveJobIndexInItsList()]; }
        set { playerRecordFile.jobStatusList[GetJobsListIndex(playerRecordFile.activeJobValues)][GetActiveJobIndexInItsList()] = value; SaveLoadSystem.SaveRecordForGame(playerRecordFile); }
    }

    [Header("MyIAPManager :")]
    public int[] PP_CashBundlesTotalBuys = new int[8];
    public int notWatchingIAPCashBundleCashAd;

    [Header("AssettsListMenu :")]
    public int[] rewardedIncomePricesLitsWithSameIndexAsParent;
    [HideInInspector]
    public int buttonWasPressed;   //1 while a confirm purchase menu is open
    [HideInInspector]
    public int totalGasUnits;
    [HideInInspector]
    public int currentGarageIndexPerMap;

    public void ResetButtonPressedStatus()
    {
        buttonWasPressed = 0;
    }

    public string GetXKWithoutDollar(int amountToShow)
    {
        return SaveLoadSystem.GetFormattedStringFromInt(amountToShow).TrimStart('$');
    }

    /// <summary>
    /// The shop lists number their items in one run over the rows of assettTypesIDOwnedStatus, so
    /// this returns the last item index of the rows before the given one (-1 before row 0).
    /// </summary>
    public int GetTotItemsLastIndex(int assettTypeID)
    {
        int lastIndex = -1;

        for (int t = 0; t < assettTypeID; t++)
        {
            lastIndex += playerRecordFile.assettTypesIDOwnedStatus[t].Length;
        }

        return lastIndex;
    }

    public bool GetOwnedValue(int itemIndex)
    {
        for (int t = 0; t < playerRecordFile.assettTypesIDOwnedStatus.Length; t++)
        {
            if (itemIndex < playerRecordFile.assettTypesIDOwnedStatus[t].Length)
            {
                return playerRecordFile.assettTypesIDOwnedStatus[t][itemIndex] == 1;
            }

            itemIndex -= playerRecordFile.assettTypesIDOwnedStatus[t].Length;
        }

        return false;
    }

    public void SetOwnedValueIfVehNotOwned(int itemIndex, bool newOwnedStatus)
    {
        for (int t = 0; t < playerRecordFile.assettTypesIDOwnedStatus.Length; t++)
        {
            if (itemIndex < playerRecordFile.assettTypesIDOwnedStatus[t].Length)
            {
                if (newOwnedStatus && playerRecordFile.assettTypesIDOwnedStatus[t][itemIndex] != 1)
                {
                    JustBoughtAnAssett(t, itemIndex);
                }

                return;
            }

            itemIndex -= playerRecordFile.assettTypesIDOwnedStatus[t].Length;
        }
    }

    public class RFGas { public int gasAmount; }
    public class RFEssentialsCalc { public void ReArangeTransformList(int firstTransformIndex, int listStartIndex) { } }
    RFGas rfGasScript = new RFGas();
    RFEssentialsCalc rfEssentialsCalcScript = new RFEssentialsCalc();
    public RFGas GetRFGas() { return rfGasScript; }
    public RFEssentialsCalc GetRFEssentialsCalc() { return rfEssentialsCalcScript; }

    public static VehicleStatus[] allVehicleStatusVariables;   //shared profile of every vehicle, by orig array index...

    public float MinSpeedRequiredToEnterExitVehicle;
    public float driverMoveSpeed, driverGravity, driverRotateSpeed;
    public float maximumY, maxVelocityChange, minimumY, sensitivityX, sensitivityY, driver_rotationY;

    public static class All
    {
        public enum ActiveJobSettings { TruckOnly, TrailerONLY }
    }
    [HideInInspector]
    public All.ActiveJobSettings currentGameActiveJobSetting;
}
