using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.Networking;
using System;

public class CustomizationSceneManager : MonoBehaviour
{
    public static CustomizationSceneManager instance;

    //for the paint (skin maker) brushes
    public static bool AllSkinMakerItemsApplied;
    public static ColorBlock DefaultColorBlock = ColorBlock.defaultColorBlock;

    //only for the independent cab selection scene, read by the buy vehicles menu
    public bool isIndependentCabSelectionMenu;
    public Button semiTrucksButtonInCabSelection, rigidTrucksButtonInCabSelection, trailersButtonInCabSelection;

    //interior attachments materials, read by the interior attachments menu
    [Serializable]
    public class TruckInsuranceScheme
    {
        public Material[] sectionInnOutMat;
    }
    public TruckInsuranceScheme[] truckInsuranceSchemes;

    //gallery images for the paint menu, and its info message
    [SerializeField] private Texture2D[] myGalleryImages;
    public AndroidInfoMessage AndroidInfoMessageScript;

    //for identifying the buyable vehicles properties
    private string[][] vehiclesTags;
    private string[] vehicleSaveLoadNameInitials;

    private int skinMakerShopPrice;
    [SerializeField]
    private BuySkinMakerMsgMenu buySkinMakerMsgMenuScript;

    [Space(10)]
    [Header("Other Scene Items")]
    [SerializeField]
    private GameObject nextPrvVehicleButtonsObj;
    [SerializeField]
    private Button[] nextPrvVehicleListButts;
    [SerializeField]
    private Button[] ownedVehiclesListButtons;
    /// <summary>
    /// This holds one global index per visible owned button, in button order.
    /// </summary>
    private int[] activeOwnedVehicleOrigIndexesList;
    private int activeOwnedVehicleListTypeIndex;
    [SerializeField]
    private Transform sceneCamObj;
    [SerializeField]
    private MyGarageSceneCamera sceneCamScript;
    private Transform currTruckCabinCamObj;
    [SerializeField]
    private GameObject fadeInObjForCamChange;
    /// <summary>
    /// Five distance bands are used, and index 4 is the fallback.
    /// </summary>
    private float[] allVehiclesCamDistances;

    [SerializeField]
    private Button[] someMixButts;
    [SerializeField]
    private GameObject[] someMixObjs;
    [SerializeField]
    private Button[] notEnoughGarageSpaceMenuButts;
    [SerializeField]
    private Text[] vehicleInfoAndPriceTexts;
    private Color disabledColor;
    private Color enabledColor;


    [SerializeField]
    private GameObject mainMenuObj;
    [SerializeField]
    private Button[] allMenusButtons;
    [SerializeField]
    private GameObject[] allMenus;
    public Button[] closeActiveMenuButts;
    [SerializeField]
    private MyBuyVehiclesMenu buyVehiclesMenuScript;
    private GameObject activeMenu;
    private int activeMenuIndex;

    private int[] currVehiclesOrigIndexesList;
    private GameObject[] currVehiclesInstantiatedList;
    private int currVehiclesListType;
    /// <summary>
    /// This is the start of the current list type's block in the global vehicle array.
    /// </summary>
    private int intToCompareArrayIndex;
    private int currVehicleToDisplayIndex;
    private bool currVehiclesListGotModelVarients;

    //to current vehicle being displayed from other scripts, so comp class can know if a vehicle was cleaned ot not
    [HideInInspector]
    public GameObject currOnDisplayVehicle;
    [HideInInspector]
    public VehicleStatus currOnDisplayVehicleFile;

    [SerializeField]
    private Button[] buyVehicleMenuButts;

    [SerializeField]
    private GameObject buyVehicleConfirmMenuObj;
    [SerializeField]
    private Button[] buyVehicleConfirmMenuSelectGarageButts;
    [SerializeField]
    private GameObject[] buyVehicleConfirmMenuSelectGarageButtsOutlines;
    [SerializeField]
    private Text[] buyVehicleConfirmMenuSelectGarageButtsTexts;
    private int vehiclePurchaseConnGarageIndex;

    [SerializeField]
    private GameObject activeJobVehicleMsg;
    [SerializeField]
    private Button[] activeJobVehicleMsgButts;

    [SerializeField]
    private Button[] sellVehicleMenuButts;
    [SerializeField]
    private GameObject[] sellVehicleMenusObjs;
    [SerializeField]
    private Text[] sellVehicleMenuPriceTexts;
    /// <summary>
    /// This is indexed by global vehicle index.
    /// </summary>
    private int[] sellVehiclePrices;
    private int selectedSellVehiclePrice;

    private MyGameManager myGameMangScript;

    [SerializeField]
    private Text vehicleReportPriceText;
    private int vehicleReportPrice;
    [SerializeField]
    private Button[] reportMenuButts;
    [SerializeField]
    private GameObject[] reportMenus;
    private float dirtOpacityThreshold; //if vehicle dirt opac value is more than this, varefully dirty

    [SerializeField]
    private GameObject cleanVehicleMsgMenuObj;
    [SerializeField]
    private Button[] cleanVehicleMsgButtons;
    [SerializeField]
    private int cleanVehiclePrice;

    public Text[] allShowPlayerCashTexts;

    private bool itsUnityEditorOrAndroid;
    [SerializeField]
    private GameObject[] allMiniMenusToClose;
    [SerializeField]
    private GameObject iAPMangMenuToClose;

    [SerializeField]
    private Button openBuyAssettMenuButt;
    [SerializeField]
    private Button openSelectJobsMenuButton;
    [SerializeField]
    private GameObject selectJobsMenuButtonActiveJobIcon;
    [SerializeField]
    private GameObject selectGarageFreeModeMenu;
    [SerializeField]
    private Button[] selectGarageFreeModeButts;
    [SerializeField]
    private GameObject noOwnedGaragesFreeModeMsgMenu;
    [SerializeField]
    private Button[] noOwnedGaragesFreeModeMsgMenuButts;

    [SerializeField]
    private Button selectReqdTruckForOwnedVehiclesJobButton;

    [SerializeField]
    private Button openCloudSaveLoadMenuButton;
    [SerializeField]
    private Button openPlayerProfMenuButton;
    [SerializeField]
    private RawImage profilePhotoImageObj;
    [SerializeField]
    private Text PlayerNameText;

    private int XPLevelIncreament;
    private int CurrXPLevel;
    [SerializeField]
    private Text CurrXPLevelText;
    private int TargetXPLevelEndPoint;
    [SerializeField]
    private Text TargetXPLevelEndPointText;
    private int CurrProgressInTargetXPLevel;
    [SerializeField]
    private Text CurrProgressInTargetXPLevelText;
    private int TargetXpLevel;
    [SerializeField]
    private Image PlayerXPBar;
    [SerializeField]
    private Button rateTheAppButton;
    private string rateTheAppAddress;


    //*****************************************************************************************
    //                                START of MENUS System
    //*****************************************************************************************
    #region useless stuff

    private void OpenCloudSaveLoadMenu()
    {
        myGameMangScript.PlayClick2AudClip();
        myGameMangScript.myCloudSaveLoadMangScript.OpenTheCloudSaveLoadMenu();
    }

    private void OpenPlayerProfileMenu()
    {
        myGameMangScript.PlayClick2AudClip();
        myGameMangScript.EditPlayerProfileMenuObj.SetActive(true);
    }

    //update player account stats and profile pic
    public void UpdatePlayerProfileStats()
    {
        CurrXPLevel = PlayerPrefs.GetInt("PlayerXPLevel");

        //start by calculating the target xp level endpoint and player's progreess in that
        TargetXPLevelEndPoint = ((int)((((float)CurrXPLevel + 1f) / 10f) * 100f));
        // The end point works out to (level + 1) × 10. Level 4 gives 50, so the increment is 5.
        XPLevelIncreament = TargetXPLevelEndPoint / 10;
        // Only the last digit of the level matters here: level 4 gives 40 and level 12 gives 20.
        // The int cast truncates any fraction.
        CurrProgressInTargetXPLevel = ((int)((((float)CurrXPLevel / 10f) % 1) * 100));
        CurrXPLevelText.text = CurrXPLevel.ToString();
        TargetXPLevelEndPointText.text = TargetXPLevelEndPoint.ToString();
        CurrProgressInTargetXPLevelText.text = CurrProgressInTargetXPLevel.ToString() + "%";
        // The bar shows the same progress. The clamp keeps fillAmount in the 0..1 range.
        TargetXpLevel = CurrProgressInTargetXPLevel;
        TargetXpLevel = Mathf.Clamp(TargetXpLevel, 0, 100);
        PlayerXPBar.fillAmount = ((float)TargetXpLevel / 100f);

        //Check and load profile photo
        if (myGameMangScript.currProfilePhotoTexture)
        {
            //profile photo found
            profilePhotoImageObj.texture = myGameMangScript.currProfilePhotoTexture;
        }
        else
        {
            //prof photo wasnt found so let it remain the default one
            profilePhotoImageObj.texture = myGameMangScript.defaultProfPicTexture;
        }

        //update playername text
        PlayerNameText.text = myGameMangScript.PlyerNickName;
    }

    /// <summary>
    /// This needs a vehicle on display. currOnDisplayVehicle is null until EnableNextVehicle first
    /// resumes.
    /// </summary>
    public VehicleProfiles GetCurrOnDisplayVehicleProfileScript()
    {
        return currOnDisplayVehicle.GetComponent<VehicleProfiles>();
    }

    /// <summary>
    /// Types 2 and 3 share the same base offset, trucksTotalLenght. Type 4 starts at trucks plus
    /// semi-trailers. Any other type adds no base, so only the per-file index is returned.
    /// </summary>
    public int GetCurrOnDisplayVehicleOrigArrayIndex()
    {
        int vehicleType = GetCurrOnDisplayVehicleProfileScript().thisVehicleType;
        int toReturn = 0;
        if (vehicleType == 1)
        {
            toReturn = 0; //trucks are in the start of list
        }
        else if (vehicleType == 2 || vehicleType == 3)
        {
            toReturn = MyGameManager.trucksTotalLenght; //semi and rigid come in middle
        }
        else if (vehicleType == 4)
        {
            toReturn = MyGameManager.trucksTotalLenght + MyGameManager.semiTrailersTotalLenght; //trailers come in the end of list
        }

        toReturn += currOnDisplayVehicleFile.thisVehicleOrigArrayIndex;

        return toReturn;
    }

    #endregion

    //Initial work on first frame
    private void Awake()
    {
        // The static reference points to the most recently awoken instance.
        instance = this;
        itsUnityEditorOrAndroid = (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.LinuxEditor
            || Application.platform == RuntimePlatform.Android);

        //set a constant rate the app link
        rateTheAppAddress = "https://play.google.com/store/apps/details?id=com.example.truckgame";
    }

    //Some work on second frame
    private void Start()
    {
        myGameMangScript = MyGameManager.instance;

        // Setup runs before the profile stats are filled in.
        InitialSetUp();
        UpdatePlayerProfileStats();

        CheckAppPlatform();

        ///// Adding Button Listeners /////
        for (int i = 0; i < allMenusButtons.Length; i++)
        {
            // A copy per pass, so each button opens its own menu.
            int menuIndex = i;
            allMenusButtons[i].onClick.AddListener(() => OpenNewMenu(menuIndex));
        }
        for (int i = 0; i < closeActiveMenuButts.Length; i++)
        {
            closeActiveMenuButts[i].onClick.AddListener(CloseActiveMenu);
        }
        nextPrvVehicleListButts[0].onClick.AddListener(() => OperateVehiclesList(0));
        nextPrvVehicleListButts[1].onClick.AddListener(() => OperateVehiclesList(1));
        for (int i = 0; i < ownedVehiclesListButtons.Length; i++)
        {
            Transform ownedVehicleButton = ownedVehiclesListButtons[i].transform;
            ownedVehiclesListButtons[i].onClick.AddListener(() => LoadSelectedOwnedVehicleData(ownedVehicleButton));
        }
        buyVehicleMenuButts[0].onClick.AddListener(BuySelectedVehicle);
        buyVehicleMenuButts[1].onClick.AddListener(ConfirmVehiclePurchase);
        notEnoughGarageSpaceMenuButts[0].onClick.AddListener(CloseNotEnoughGarageMenu);
        for (int i = 0; i < buyVehicleConfirmMenuSelectGarageButts.Length; i++)
        {
            int garageIndex = i;
            buyVehicleConfirmMenuSelectGarageButts[i].onClick.AddListener(() => SelectConnGarageForVehiclePurchase(garageIndex));
        }
        sellVehicleMenuButts[0].onClick.AddListener(() => SellOwnedVehicle(false));
        sellVehicleMenuButts[1].onClick.AddListener(ConfirmVehicleSale);
        sellVehicleMenuButts[2].onClick.AddListener(ShowAdForXtraSellValue);
        sellVehicleMenuButts[3].onClick.AddListener(ConfirmVehicleSale);
        sellVehicleMenuButts[4].onClick.AddListener(CloseSellVehicleMenu);
        sellVehicleMenuButts[5].onClick.AddListener(GetNormalSellValue);
        openBuyAssettMenuButt.onClick.AddListener(OpenBuyAssettMenu);
        openSelectJobsMenuButton.onClick.AddListener(OpenJobsMenu);
        openCloudSaveLoadMenuButton.onClick.AddListener(OpenCloudSaveLoadMenu);
        openPlayerProfMenuButton.onClick.AddListener(OpenPlayerProfileMenu);
        rateTheAppButton.onClick.AddListener(OpenAppRatingPage);
        // The buy menu, opened to choose the truck for the owned-vehicle jobs: an owned truck shown there is chosen.
        selectReqdTruckForOwnedVehiclesJobButton.onClick.AddListener(() => { buyVehiclesMenuScript.buyVehiclesMenuOpensTruckSelect = true; OpenNewMenu(1); });
        activeJobVehicleMsgButts[0].onClick.AddListener(CloseActiveJobVehicleMsg);
        activeJobVehicleMsgButts[1].onClick.AddListener(CloseActiveJobVehicleMsg);
        activeJobVehicleMsgButts[2].onClick.AddListener(CancelActiveJobAndProceed);
        reportMenuButts[0].onClick.AddListener(BuyVehicleReport);
        reportMenuButts[1].onClick.AddListener(ShowAdForVehicleReport);
        reportMenuButts[2].onClick.AddListener(() => ChangeVehicleReportMenuStatus(false));
        // cleanVehicleMsgButtons: 0 the ad, in the not-enough-cash message; 1 open, 2 buy, 3 close the clean menu
        cleanVehicleMsgButtons[0].onClick.AddListener(FreeCleanTheVehicle);
        cleanVehicleMsgButtons[1].onClick.AddListener(() => ChangeCleanVehicleMenuStatus(true));
        cleanVehicleMsgButtons[2].onClick.AddListener(BuyCleanTheVehicle);
        cleanVehicleMsgButtons[3].onClick.AddListener(() => ChangeCleanVehicleMenuStatus(false));
        someMixButts[0].onClick.AddListener(PerformChecksBeforeGoingToFreeMode);
        for (int i = 0; i < selectGarageFreeModeButts.Length; i++)
        {
            int garageIndex = i;
            selectGarageFreeModeButts[i].onClick.AddListener(() => SelectGarageIndexForFreeModeAndLoadNewScene(garageIndex));
        }
        ///// Adding Button Listeners /////
    }

    private void OpenAppRatingPage()
    {
        Debug.Log("gonna open google play store in browser");
        Application.OpenURL(rateTheAppAddress);
    }

    private void CheckAppPlatform()
    {
        if (!itsUnityEditorOrAndroid)
        {
            Debug.LogWarning("Not an AndroiD, Got Diff App Platform, Do IOS Initialization here later");
        }
        else
        {
            Debug.LogWarning("It Is UnityEditor/Android, Set test Add units Ids here and Initialization");
        }
    }

    private void DoAndroidBackKeyWork()
    {
        // The flag is cleared first, so one press is handled once.
        myGameMangScript.androidHardwareBackButtPressed = false;
        // The quit prompt appears only on menu 0 with no input signals.
        if (activeMenuIndex == 0 && myGameMangScript.noInputSignalsFound)
        {
            myGameMangScript.ShowQuitConfirmMenu();
        }
        else
        {
            myGameMangScript.PlayerCustomBackButtonFunctionalityUsed();
        }
    }

    private void Update()
    {
        // The phone's back key comes to Unity as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            myGameMangScript.androidHardwareBackButtPressed = true;
        }

        if (myGameMangScript.androidHardwareBackButtPressed)
        {
            // An open mini menu is closed first, and the press ends there.
            GameObject currMiniMenu = GetCurrOpenedMiniMenu();
            if (currMiniMenu != null)
            {
                myGameMangScript.androidHardwareBackButtPressed = false;
                currMiniMenu.SetActive(false);
            }
            else
            {
                DoAndroidBackKeyWork();
            }
        }
    }

    /// <summary>
    /// This returns the first active mini menu in array order, or null if none is active.
    /// </summary>
    private GameObject GetCurrOpenedMiniMenu()
    {
        GameObject currMenu = null;
        for (int i = 0; i < allMiniMenusToClose.Length; i++)
        {
            if (allMiniMenusToClose[i].activeInHierarchy)
            {
                currMenu = allMiniMenusToClose[i];
                break;
            }
        }

        return currMenu;
    }

    #region My Stuff

    private void InitialSetUp()
    {
        myGameMangScript.ResetFromLoadingScreen();

        //some initializiations here
        skinMakerShopPrice = myGameMangScript.skinMakerShopPrice;

        //get current player vehicle prices in array so when buying or selling nothing has to be called
        sellVehiclePrices = new int[MyGameManager.vehiclesTotalLenght];
        for (int i = 0; i < sellVehiclePrices.Length; i++)
        {
            // The integer division drops fractions, so a buy price of 1000 caches 333. The cache
            // is indexed by global vehicle index.
            sellVehiclePrices[i] = MyGameManager.allVehicleStatusVariables[i].playerBuyPrice / 3;
        }

        allVehiclesCamDistances = myGameMangScript.allVehiclesCamDistances;

        vehicleInfoAndPriceTexts[0].text = "-";
        vehicleInfoAndPriceTexts[5].text = "-";
        vehicleInfoAndPriceTexts[9].text = "-";
        vehicleInfoAndPriceTexts[13].text = "-";
        selectedSellVehiclePrice = 0;

        //set enabled and disable colors of butts
        disabledColor = new Color(0.25f, 0.25f, 0.25f);
        enabledColor = new Color(1, 0.92f, 0.01f);

        myGameMangScript.MainInitialWorkForCustomizationScene();

        //set current trailer on screen
        currVehiclesOrigIndexesList = new int[1]; //trailers cap is lowest so set first as normal vehciles list and avoid index error
        // One-element arrays let the first display at index 0 stay in range before a real list is
        // assigned.
        currVehiclesInstantiatedList = new GameObject[1];
        // List type 2 pairs with offset 0, matching AssignNewListToSelector.
        currVehiclesListType = 2;
        intToCompareArrayIndex = 0;

        //Check which menu should be opened
        if (MyGameManager.onFreeModeCustomizationScene)
        {
            //freemode is setUp here everything else is same
            InitialSetUpForFreeMode();
        }
        else
        {
            //career mode is setUp here everything else is same
            InitialSetUpForCarrerMode();
        }
    }

    private void SortOutTagsArrays()
    {
        // Both arrays are indexed by global vehicle index. The entries below fill indexes 0..40.
        vehiclesTags = new string[MyGameManager.vehiclesTotalLenght][];
        vehicleSaveLoadNameInitials = new string[MyGameManager.vehiclesTotalLenght];

        //write tags in same order as in the game mang's abc list
        vehiclesTags[0] = new string[] { Globals.Truck } ;
        // Indexes 0..21 hold trucks, some of them also tagged as pickups.
        vehiclesTags[1] = new string[] { Globals.Truck } ;
        vehiclesTags[2] = new string[] { Globals.Truck } ;
        vehiclesTags[3] = new string[] { Globals.Truck } ;
        vehiclesTags[4] = new string[] { Globals.Truck, Globals.Pickup } ;
        vehiclesTags[5] = new string[] { Globals.Truck } ;
        vehiclesTags[6] = new string[] { Globals.Truck, Globals.Pickup } ;
        vehiclesTags[7] = new string[] { Globals.Truck, Globals.Pickup } ;
        vehiclesTags[8] = new string[] { Globals.Truck } ;
        vehiclesTags[9] = new string[] { Globals.Truck } ;
        vehiclesTags[10] = new string[] { Globals.Truck } ;
        vehiclesTags[11] = new string[] { Globals.Truck } ;
        vehiclesTags[12] = new string[] { Globals.Truck, Globals.Pickup } ;
        vehiclesTags[13] = new string[] { Globals.Truck, Globals.Pickup } ;
        vehiclesTags[14] = new string[] { Globals.Truck } ;
        vehiclesTags[15] = new string[] { Globals.Truck } ;
        vehiclesTags[16] = new string[] { Globals.Truck } ;
        vehiclesTags[17] = new string[] { Globals.Truck } ;
        vehiclesTags[18] = new string[] { Globals.Truck } ;
        vehiclesTags[19] = new string[] { Globals.Truck } ;
        vehiclesTags[20] = new string[] { Globals.Truck } ;
        vehiclesTags[21] = new string[] { Globals.Truck } ;

        // Indexes 22..31 hold semi-trailers.
        vehiclesTags[22] = new string[] { Globals.SemiTrailerFlatbed, Globals.SemiTrailerOpenContainer } ;
        vehiclesTags[23] = new string[] { Globals.SemiTrailerFlatbed, Globals.SemiTrailerOpenContainer } ;
        vehiclesTags[24] = new string[] { Globals.SemiTrailerTipper, Globals.SemiTrailerOpenContainer } ;
        vehiclesTags[25] = new string[] { Globals.SemiTrailerTipper, Globals.SemiTrailerOpenContainer } ;
        vehiclesTags[26] = new string[] { Globals.SemiTrailerRefrigerator } ;
        vehiclesTags[27] = new string[] { Globals.SemiTrailerRefrigerator } ;
        vehiclesTags[28] = new string[] { Globals.SemiTrailerFuelTanker } ;
        vehiclesTags[29] = new string[] { Globals.SemiTrailerCarCarrier, Globals.SemiTrailerCloseContainer } ;
        vehiclesTags[30] = new string[] { Globals.SemiTrailerCarCarrier, Globals.SemiTrailerCloseContainer } ;
        vehiclesTags[31] = new string[] { Globals.SemiTrailerCarCarrier, Globals.SemiTrailerCloseContainer } ;

        // Indexes 32..39 hold rigid trailers.
        vehiclesTags[32] = new string[] { Globals.RigidTrailerFlatbed, Globals.RigidTrailerOpenContainer } ;
        vehiclesTags[33] = new string[] { Globals.RigidTrailerTipper, Globals.RigidTrailerOpenContainer } ;
        vehiclesTags[34] = new string[] { Globals.RigidTrailerCloseContainer } ;
        vehiclesTags[35] = new string[] { Globals.RigidTrailerRefrigerator } ;
        vehiclesTags[36] = new string[] { Globals.RigidTrailerFuelTanker } ;
        vehiclesTags[37] = new string[] { Globals.RigidTrailerOpenContainer } ;
        vehiclesTags[38] = new string[] { Globals.RigidTrailerOpenContainer } ;
        vehiclesTags[39] = new string[] { Globals.RigidTrailerWood } ;

        // Index 40 holds the excavator.
        vehiclesTags[40] = new string[] { Globals.Excavator } ;

        //initials write in the same order as above
        vehicleSaveLoadNameInitials[0] = "tT380";
        vehicleSaveLoadNameInitials[1] = "tT401";
        vehicleSaveLoadNameInitials[2] = "tT422";
        vehicleSaveLoadNameInitials[3] = "tT459";
        vehicleSaveLoadNameInitials[4] = "pT301";
        vehicleSaveLoadNameInitials[5] = "tT457";
        vehicleSaveLoadNameInitials[6] = "pT100";
        vehicleSaveLoadNameInitials[7] = "pT303";
        vehicleSaveLoadNameInitials[8] = "tT505";
        vehicleSaveLoadNameInitials[9] = "tT716";
        vehicleSaveLoadNameInitials[10] = "tT717";
        vehicleSaveLoadNameInitials[11] = "tT778";
        vehicleSaveLoadNameInitials[12] = "pT700";
        vehicleSaveLoadNameInitials[13] = "pT999";
        vehicleSaveLoadNameInitials[14] = "tT913";
        vehicleSaveLoadNameInitials[15] = "tT915";
        vehicleSaveLoadNameInitials[16] = "tT925";
        vehicleSaveLoadNameInitials[17] = "tT929";
        vehicleSaveLoadNameInitials[18] = "tT462";
        vehicleSaveLoadNameInitials[19] = "tT444";
        vehicleSaveLoadNameInitials[20] = "tT474";
        vehicleSaveLoadNameInitials[21] = "tT445";

        vehicleSaveLoadNameInitials[22] = "sT200";
        vehicleSaveLoadNameInitials[23] = "sT202";
        vehicleSaveLoadNameInitials[24] = "sT201";
        vehicleSaveLoadNameInitials[25] = "sT208";
        vehicleSaveLoadNameInitials[26] = "sT203";
        vehicleSaveLoadNameInitials[27] = "sT207";
        vehicleSaveLoadNameInitials[28] = "sT209";
        vehicleSaveLoadNameInitials[29] = "sT206";
        vehicleSaveLoadNameInitials[30] = "sT213";
        vehicleSaveLoadNameInitials[31] = "sT214";

        vehicleSaveLoadNameInitials[32] = "rT204";
        vehicleSaveLoadNameInitials[33] = "rT205";
        vehicleSaveLoadNameInitials[34] = "rT216";
        vehicleSaveLoadNameInitials[35] = "rT217";
        vehicleSaveLoadNameInitials[36] = "rT218";
        vehicleSaveLoadNameInitials[37] = "rT219";
        vehicleSaveLoadNameInitials[38] = "rT220";
        vehicleSaveLoadNameInitials[39] = "rT215";

        vehicleSaveLoadNameInitials[40] = "eT101";
    }

    //Most of the work is done here
    private void InitialSetUpForCarrerMode()
    {
        myGameMangScript.NotFreeModeSoNoActiveJobIndexVariable();

        //set active job type if there
        activeOwnedVehicleListTypeIndex = myGameMangScript.activeSelectedOwnedVehicleJobTypeIndex;
        SetActiveJobOwnedTypeButtColor();

        //load save game files for current garage here
        if (MyGameManager.tempIntForCurrPlayerLocation != myGameMangScript.saveFileVersion)
        {
            // A mismatch resets the data to fresh values and saves them. After OnDestroy has run
            // once, this branch no longer triggers in the same session.
            Debug.Log("Its Not Same Version so not loading anything");
            //currently playing a different version of game so dont u this saved game date instead loadfresh stuff
            myGameMangScript.ResetSomeThingsFromSaveLoad();
            myGameMangScript.SaveNewGameDataValues();
        }
        else
        {
            Debug.Log("Its Same Version so Loading Saved Game");
            //save game files hence call this method that has savegame load script
            myGameMangScript.LoadSaveFilesForCurrSavedGarage();
        }

        //set nxt prev vehicle buttons obj status as required
        if (nextPrvVehicleButtonsObj.activeInHierarchy != myGameMangScript.nextPrvVehicleButtonsObjStatus)
        {
            nextPrvVehicleButtonsObj.SetActive(myGameMangScript.nextPrvVehicleButtonsObjStatus);
        }

        //update current status for active job
        if (myGameMangScript.currOnActiveJob)
        {
            selectJobsMenuButtonActiveJobIcon.SetActive(true);
        }
        else
        {
            selectJobsMenuButtonActiveJobIcon.SetActive(false);
        }

        //sort out the vehicles that can be sold at this moment
        myGameMangScript.FindVehiclesThatArentConnectedAllGas();

        //list the owned vehicles of the active type
        RefreshOwnedVehicleList(activeOwnedVehicleListTypeIndex);

        //hide and show player stuff icon depending on current job config
        myGameMangScript.ShowHidePlayerStuffRelatedToCurrentJobSetting();

        //show some player's current cash that is on player's particular vehicle (must be after loading savegame data)
        myGameMangScript.ShowPlayerCashStatsOnCurrVehicle();

        //show vehicle name on scene vehicle if not active 2 or 3
        if (MyGameManager.onFreeModeCustomizationScene == false && (myGameMangScript.acquireVehicleS3JobActivated == false
            && myGameMangScript.acquireVehicleS2JobActivated == false))
        {
            myGameMangScript.DisablePreviousVehicleNameText();
            myGameMangScript.EnableVehiclesNameText();
        }

        SortOutTagsArrays();

        if (myGameMangScript.rateTheAppIsActive)
        {
            rateTheAppButton.interactable = true;
        }
        else
        {
            rateTheAppButton.interactable = false;
        }
    }

    private void SetActiveJobOwnedTypeButtColor()
    {
        ownedVehiclesListButtons[0].interactable = true;
        ownedVehiclesListButtons[1].interactable = true;
        // activeOwnedVehicleListTypeIndex must be 1 or 2 here. The button for that type is made
        // non-interactable to mark it as the active one. A value of 0 or -1 would index outside
        // the array.
        ownedVehiclesListButtons[(activeOwnedVehicleListTypeIndex - 1)].interactable = false;
    }

    //select correct menu obj as active menu, gets called once only for initial steps if required
    private void InitialSetUpForFreeMode()
    {
        //hide and show freemode stuff related to current job parameter settings
        myGameMangScript.ShowHidePlayerStuffRelatedToCurrentJobSetting();

        //set player cash status
        myGameMangScript.ShowPlayerCashStatsOnCurrVehicle();

        //do working sure for rand vehicle
        myGameMangScript.UpdateRandVehicleIndex();
        myGameMangScript.SetRandVehicleFreeMode();
        myGameMangScript.SetRandVehicleIndexSureStatus(false);

        SortOutTagsArrays();

        //based on current free mode menu switch, call its initialization function etc
        switch (MyGameManager.currActiveFreeModeScene)
        {
            //trucks scene
            case 1:
                OpenNewMenu(0);
                DoCameraSettings(0);
                break;
            //semiTrailer tankers set
            case 2:
                OpenNewMenu(0);
                DoCameraSettings(4);
                break;
            //semiTrailer LowLoader Machinery
            case 3:
                OpenNewMenu(2);
                DoCameraSettings(6);
                break;
            //rigidTrailer Tankers set
            case 4:
                OpenNewMenu(0);
                DoCameraSettings(13);
                break;

        }

        //send mypers, traffics prefab components as per the game mode
        myGameMangScript.SpawnMyPersGoInTheScene = false;
        myGameMangScript.VehiclesToSpawnPrefabIndex = myGameMangScript.CurrentFreeModeVehicleToSpawnSelection();
    }

    #endregion

    private void CloseNotEnoughGarageMenu()
    {
        myGameMangScript.PlayClick2AudClip();

        // The parent is hidden after 0.15 s of scaled time, so the click sound can play.
        StartCoroutine(DisableThisObj(0.15f, notEnoughGarageSpaceMenuButts[0].transform.parent.gameObject));
    }

    private void OptimizeMemory()
    {
    }

    //load the owned vehicle of the clicked button into the selector
    private void LoadSelectedOwnedVehicleData(Transform selectedVehicle)
    {
        //before loding vehicle on scene, unload the prev vehicle
        UnloadPreviousVehiclesList();

        //save this index for refreshing list 
        int[] selectedVehicleList = { activeOwnedVehicleOrigIndexesList[selectedVehicle.GetSiblingIndex()] };
        // The clicked button's sibling index is used as the position in
        // activeOwnedVehicleOrigIndexesList. The owned buttons must stay siblings in the same
        // order as ownedVehiclesListButtons. A one-element, non-variant list makes
        // AssignNewListToSelector show entry 0 right away.
        AssignNewListToSelector(selectedVehicleList, 0, false);

        myGameMangScript.PlayClick1AudClip();
    }

    //Open specific menu and close others
    //Can be called from both gamemang as well as stuff from this script as well
    private void OpenNewMenu(int NewMenuIndex)
    {
        // An out-of-range index is ignored, with no sound and no menu change.
        if (NewMenuIndex >= 0 && NewMenuIndex < allMenus.Length)
        {
            // Check if this menu is menu or not (only show back key in GameplayMenu and activeJob Menu)
            if (myGameMangScript.thisScreenIsCarrerScene && (NewMenuIndex == 2 || NewMenuIndex == 6))
            {
                // The back key shows only in the career scene on menu 2 or 6.
                myGameMangScript.showmyBackKeyButton = true;
            }
            else
            {
                myGameMangScript.showmyBackKeyButton = false;
            }

            OpenActiveMenu(NewMenuIndex);
        }
    }

    //Activates new after instantiation
    private void OpenActiveMenu(int NewMenuIndex)
    {
        myGameMangScript.PlayClick3AudClip();
        // The paint shop (menu 2) unbought only offers its purchase, over the shop's buttons, which stay off until that
        // message is closed.
        if (NewMenuIndex == 2 && !myGameMangScript.playerRecordFile.purchasedSkinMaker)
        {
            ToggleShopMenuButtons(false);
            buySkinMakerMsgMenuScript.gameObject.SetActive(true);
            activeMenuIndex = NewMenuIndex;
            return;
        }
        // Only the new menu is activated. The menu that was active before keeps its state.
        activeMenu = allMenus[NewMenuIndex];
        if (!activeMenu.activeInHierarchy)
        {
            activeMenu.SetActive(true);
        }
        // The back key reads this index, where 0 brings up the quit prompt, and so does
        // ConfirmVehicleSale, which checks for 6.
        activeMenuIndex = NewMenuIndex;
    }

    //Disable active and make it null
    private void CloseActiveMenu()
    {
        myGameMangScript.PlayClick2AudClip();
        if (activeMenu != null)
        {
            activeMenu.SetActive(false);
        }
        // activeMenuIndex is left unchanged on close.
        activeMenu = null;
    }

    //to disable or enable menu buttons on transitions
    private void SetButtonsInteractions(int StartButtonIndex, int TotalButtons, bool ButtonsStatus)
    {
        // This covers the range [start, start + total), which must lie inside allMenusButtons.
        for (int i = StartButtonIndex; i < (StartButtonIndex + TotalButtons); i++)
        {
            allMenusButtons[i].interactable = ButtonsStatus;
        }
    }

    //to reset some canvas elements
    private void CloseSomeButtsAndMsgObjs()
    {
        nextPrvVehicleListButts[0].interactable = true;
        nextPrvVehicleListButts[1].interactable = true;

        buyVehicleConfirmMenuObj.SetActive(false);
        activeJobVehicleMsg.SetActive(false);
    }

    public void ChangeNxtPrvButtsObjStatus(bool newStatus)
    {
        nextPrvVehicleButtonsObj.SetActive(newStatus);
    }

    //request customization scene manager to call this to updaate the vehicle traffic color prefs and also refresh the list
    public void AssignNewListToSelector(int[] MyNewVehiclesIndexesList, int myNewListType, bool gotModelVariants)
    {
        // The array is kept by reference, so later changes by the caller are seen here.
        currVehiclesOrigIndexesList = MyNewVehiclesIndexesList;
        // Objects held in the old array stop being tracked. LoadSelectedOwnedVehicleData unloads
        // them before calling this.
        currVehiclesInstantiatedList = new GameObject[currVehiclesOrigIndexesList.Length];

        currVehiclesListType = myNewListType;

        //If the list that is being displayed is owned vehicles, then assign new list to right button as well
        if (activeMenu == allMenus[0])
        {
            // This runs only while menu 0 is the active menu object.
            RefreshOwnedVehicleList(activeOwnedVehicleListTypeIndex);
        }

        // The list type maps to the start of its block in the global vehicle array: 2 → 0, 1 →
        // trucksTotalLenght, and 0 → trucks plus semi-trailers. Any other value keeps the previous
        // offset.
        if (currVehiclesListType == 2)
        {
            intToCompareArrayIndex = 0;
        }
        else if (currVehiclesListType == 1)
        {
            intToCompareArrayIndex = MyGameManager.trucksTotalLenght;
        }
        else if (currVehiclesListType == 0)
        {
            intToCompareArrayIndex = (MyGameManager.trucksTotalLenght + MyGameManager.semiTrailersTotalLenght);
        }

        //this is for displaying rand vehicle stuff when rand vehicle listt comes as new
        currVehiclesListGotModelVarients = gotModelVariants;
        // Model-variant lists are not shown automatically. Plain lists start at entry 0.
        if (!currVehiclesListGotModelVarients)
        {
            ShowNewModelVariantFromTheCurrList(0);
        }
    }

    //shows or hides this menu depending upon job reqs from the owned vehicles
    private void RefreshOwnedVehicleList(int newOwnedVehiclesListTypeToShow, int reqdRigidTruckTypeIndexForNewJob = -1)
    {
        //close any activated selling msg
        buyVehicleConfirmMenuObj.SetActive(false);
        activeJobVehicleMsg.SetActive(false);

        //get reqd owned vehicles list indexes
        activeOwnedVehicleOrigIndexesList = GetReqdOwnedVehicleTypeOrigIndexesList(newOwnedVehiclesListTypeToShow, reqdRigidTruckTypeIndexForNewJob);

        //turn on the owned vehicles butts as per the current list
        for (int i = 0; i < ownedVehiclesListButtons.Length; i++)
        {
            // Buttons beyond the list length are hidden. Entries beyond the button count are never
            // shown.
            if (i < activeOwnedVehicleOrigIndexesList.Length)
            {
                //turn on these butts
                if (!ownedVehiclesListButtons[i].gameObject.activeInHierarchy)
                {
                    ownedVehiclesListButtons[i].gameObject.SetActive(true);
                }
                // SetActiveJobOwnedTypeButtColor marks button 0 or 1 as the active type, but here each
                // button is one vehicle, so every shown one can be clicked.
                ownedVehiclesListButtons[i].interactable = true;

                //change some butt details as per the job link tags
                GameObject thisButtContentObjInChild = ownedVehiclesListButtons[i].GetComponent<MyOwnedVehicleButton>().buttonContent;

                //first set deal status
                if (thisButtContentObjInChild.transform.GetChild(2).gameObject.activeInHierarchy != myGameMangScript.GetOwnedVehicleInJobDealStatus(activeOwnedVehicleOrigIndexesList[i]))
                {
                    // buttonContent children are addressed by position: 1 is the name text, 2 the
                    // deal icon, 3 the saved-job icon and 4 the link icon.
                    thisButtContentObjInChild.transform.GetChild(2).gameObject.SetActive(myGameMangScript.GetOwnedVehicleInJobDealStatus(activeOwnedVehicleOrigIndexesList[i]));
                }

                //then show Selected vehicle active job deal icon, only if connected vehicle was in use in prev saved job (only in career case)
                if (thisButtContentObjInChild.transform.GetChild(3).gameObject.activeInHierarchy != (myGameMangScript.thisScreenIsCarrerScene && VehicleWasUsedInSavedJob(activeOwnedVehicleOrigIndexesList[i])))
                {
                    // The saved-job icon shows only in the career scene.
                    thisButtContentObjInChild.transform.GetChild(3).gameObject.SetActive((myGameMangScript.thisScreenIsCarrerScene && VehicleWasUsedInSavedJob(activeOwnedVehicleOrigIndexesList[i])));
                }

                //then deactivate sim jobs link icons if they are on
                if (thisButtContentObjInChild.transform.GetChild(4).gameObject.activeInHierarchy)
                {
                    thisButtContentObjInChild.transform.GetChild(4).gameObject.SetActive(false);
                }

                //set correct name, according to list type
                thisButtContentObjInChild.transform.GetChild(1).GetComponent<Text>().text = MyGameManager.allVehicleStatusVariables[activeOwnedVehicleOrigIndexesList[i]].vehicleName;
            }
            else
            {
                ownedVehiclesListButtons[i].gameObject.SetActive(false);
            }
        }

        CloseActiveJobVehicleMsg();
    }

    //this calculates the vehicle indexes of owned vehicles of the reqd list type
    private int[] GetReqdOwnedVehicleTypeOrigIndexesList(int reqdOwnedVehiclesListType, int reqdRigidTruckTypeIndexForNewJob = -1)
    {
        List<int> ownedVehicleIndexes = new List<int>();
        for (int i = 0; i < MyGameManager.vehiclesTotalLenght; i++)
        {
            // A vehicle is listed only if it is bought, not tied to a deal, parked and of the
            // requested list type.
            if (myGameMangScript.allPlayerVehicleBoughtStatus[i] && myGameMangScript.ownedVehiclesDealStatusIfConnectedToVehicle[i] == false && myGameMangScript.GetVehicleParkedStatus(i))
            {
                //check list type
                if (reqdOwnedVehiclesListType == (int)myGameMangScript.ListTypeIndexToListType(MyGameManager.allVehicleStatusVariables[i].vehicleTypeIndex))
                {
                    //add the values from this list
                    ownedVehicleIndexes.Add(i);
                }
            }
        }
        // An empty result disables the truck selection button, but only in the post-paid build.
        int[] toReturn = ownedVehicleIndexes.ToArray();

        //check if it can be converted into an empty type list, and disable truck selection button accordingly 
        if (myGameMangScript.isPostPaidApp)
        {
            // The button state is written only when it actually changes.
            if (toReturn.Length == 0)
            {
                if (selectReqdTruckForOwnedVehiclesJobButton.interactable)
                {
                    selectReqdTruckForOwnedVehiclesJobButton.interactable = false;
                }
            }
            else
            {
                if (!selectReqdTruckForOwnedVehiclesJobButton.interactable)
                {
                    selectReqdTruckForOwnedVehiclesJobButton.interactable = true;
                }
            }
        }

        return toReturn;
    }

    //some stuff after checking for active jobs (shows different truck scene for different jobs)
    public void checkActiveJobAndApplySomeSettingsAccordingly()
    {
        // Job type 0 refreshes list 0 and job type 2 refreshes list 1. Other values leave the list
        // unchanged.
        if (myGameMangScript.activeSelectedOwnedVehicleJobTypeIndex == 0)
        {
            RefreshOwnedVehicleList(0);
        }
        else if (myGameMangScript.activeSelectedOwnedVehicleJobTypeIndex == 2)
        {
            RefreshOwnedVehicleList(1);
        }
    }

    public void SelectTruckForNewOwnedVehiclesJob(int ownedVehiclesJobListType, int rigidTruckTypeIndex)
    {
        // This is stored before the early return, so a repeated click still updates it.
        // StartNewJobWithSelectedTruck reads this value.
        myGameMangScript.activeSelectedOwnedVehicleJobTypeCompareIndex = rigidTruckTypeIndex;

        //if plays clicks on same tvehicle currently jo the same vehicle being used in the current job, dont do anything
        if (myGameMangScript.activeOwnedVehicleJobTruckTypeIndex == rigidTruckTypeIndex)
        {
            myGameMangScript.PlayClick2AudClip();
            return;
        }

        //start right away if no truck type is active, otherwise ask for confirmation
        if (myGameMangScript.activeOwnedVehicleJobTruckTypeIndex == -1)
        {
            // With no truck type active, the job starts without confirmation.
            StartNewJobWithSelectedTruck();
        }
        else
        {
            // The job in progress runs with another truck: it can be cancelled first (CancelActiveJobAndProceed).
            activeJobVehicleMsg.SetActive(true);
        }

        myGameMangScript.PlayClick3AudClip();
    }

    private void StartNewJobWithSelectedTruck()
    {
        // Main trailers are disconnected before the new deal loads.
        myGameMangScript.DisconnectAllMainTrailersWhenChangingOwnedVehicleType();
        myGameMangScript.LoadOwnedVehiclesJobDealToPlayOn(myGameMangScript.activeSelectedOwnedVehicleJobTypeCompareIndex, false);
    }

    //new vehicle index must be from the origlist array
    public void ShowNewModelVariantFromTheCurrList(int newVehicleIndexInCurrList)
    {
        //close any activated selling msg
        ChangeCleanVehicleMenuStatus(false);
        ChangeVehicleReportMenuStatus(false);
        myGameMangScript.ChangeCompareWithUssedDropDownMenuStatus(false);
        // The DoCameraSettings(-1) below takes the normal camera branch. Since -1 matches no band,
        // it uses distance 4.
        sceneCamScript.SetCamToLookOrAwayFromVehicle(false);

        //to chassis cab if was set, before loading or unloading something
        DoCameraSettings(-1);

        //unload prevois vehicle, before its index is replaced
        DisablePreviousVehicle();

        //begin chanigng the actual current display vehicle list stuff
        currVehicleToDisplayIndex = newVehicleIndexInCurrList;

        //load new one now
        EnableNextVehicle();
    }

    private void OperateVehiclesList(int NextOrPrevious)
    {
        if (currVehiclesListGotModelVarients)
        {
            ModelVariantListOperation(NextOrPrevious);
        }
        else
        {
            NormalListOperation(NextOrPrevious);
        }
    }

    //if there is another model to show for that same vehicle, show it etc
    private void ModelVariantListOperation(int nextOrPrevious)
    {
        int newIndex;
        int relatedIndex;
        // Entries whose vehicleOtherColorIndex is -1 are skipped. An entry matches when its
        // related index equals the displayed index, or when the related index is -2 and the entry
        // is the displayed one itself. The loop continues after a match and compares later entries
        // with the updated currVehicleToDisplayIndex. nextOrPrevious only chooses which button to
        // toggle.
        for (int i = 0; i < currVehiclesOrigIndexesList.Length; i++)
        {
            relatedIndex = MyGameManager.allVehicleStatusVariables[currVehiclesOrigIndexesList[i]].vehicleOtherColorIndex;
            if (relatedIndex != -1 && (relatedIndex == currVehicleToDisplayIndex || (relatedIndex == -2 && i == currVehicleToDisplayIndex)))
            {
                newIndex = i;
                newIndex = ValidateIndex(newIndex);

                if (newIndex == -1)
                {
                    nextPrvVehicleListButts[nextOrPrevious].interactable = false;
                }
                else
                {
                    nextPrvVehicleListButts[nextOrPrevious].interactable = true;
                    ShowNewModelVariantFromTheCurrList(newIndex);
                }
            }
        }
    }

    private void NormalListOperation(int nextOrPrevious)
    {
        int newIndex;
        switch (nextOrPrevious)
        {
            // Case 0 steps back and case 1 steps forward. Reaching an end disables that
            // direction's button, and a successful step re-enables the opposite one. For example,
            // at index 2 of 3, stepping forward disables the forward button.
            case 0:
                newIndex = currVehicleToDisplayIndex - 1;
                newIndex = ValidateIndex(newIndex);

                if (newIndex == -1)
                {
                    nextPrvVehicleListButts[0].interactable = false;
                }
                else
                {
                    nextPrvVehicleListButts[1].interactable = true;
                    ShowNewModelVariantFromTheCurrList(newIndex);
                }
                break;
            case 1:
                newIndex = currVehicleToDisplayIndex + 1;
                newIndex = ValidateIndex(newIndex);

                if (newIndex == -1)
                {
                    nextPrvVehicleListButts[1].interactable = false;
                }
                else
                {
                    nextPrvVehicleListButts[0].interactable = true;
                    ShowNewModelVariantFromTheCurrList(newIndex);
                }
                break;
        }
    }

    /// <summary>
    /// A value of -1 signals out of range to the callers.
    /// </summary>
    private int ValidateIndex(int NewIndex)
    {
        if (NewIndex >= 0 && NewIndex < currVehiclesOrigIndexesList.Length)
        {
            return NewIndex;
        }
        return -1;
    }

    private void DisablePreviousVehicle()
    {
        //for items that are bought or in use, for bought ones do nothing
        // A new list from AssignNewListToSelector can be shorter than the old index; its slots are all empty.
        if (currVehicleToDisplayIndex < currVehiclesInstantiatedList.Length && currVehiclesInstantiatedList[currVehicleToDisplayIndex] != null)
        {
            bool boughtStatus = myGameMangScript.allPlayerVehicleBoughtStatus[currVehiclesOrigIndexesList[currVehicleToDisplayIndex]];

            // A vehicle that is not bought is destroyed. Unity then compares the slot equal to
            // null, so EnableNextVehicle instantiates it again. A bought vehicle is only hidden
            // and kept, and the bought and connection state is rebuilt.
            if (!boughtStatus)
            {
                //destroy item that wasnt bought while skiming from that item;
                Destroy(currVehiclesInstantiatedList[currVehicleToDisplayIndex]);
            }
            else
            {
                //if it is in use or or inside the dropdown in buying menu, just display its owned cap count
                currVehiclesInstantiatedList[currVehicleToDisplayIndex].SetActive(false);

                //clear the current list
                myGameMangScript.ResetAllPlayerVehicleBoughtStatus();

                //find all connected vehicles
                myGameMangScript.FindVehiclesThatArentConnectedAllGas();
            }
        }
    }

    /// <summary>
    /// Destroyed slots compare equal to null in Unity, so they are skipped.
    /// </summary>
    public void UnloadPreviousVehiclesList()
    {
        DisablePreviousVehicle();

        for (int i = 0; i < currVehiclesInstantiatedList.Length; i++)
        {
            if (currVehiclesInstantiatedList[i] != null)
            {
                Destroy(currVehiclesInstantiatedList[i]);
            }
        }
    }

    private GameObject InstantiateNewVehicle(GameObject newVehicle, int newVehicleOrigIndex)
    {
        Transform pos = sceneCamObj.GetChild(myGameMangScript.GetPositionChildIndexForCam(0));
        Transform parent = sceneCamObj;

        return Instantiate(newVehicle, parent);
    }

    //0 not bought, 1 owned, 2 in use, 3 in connected link opepration
    private int GetThisVehicleStatus(int vehicleTypeToCheck, int vehicleOrigIndexToCheck)
    {
        // Only bought vehicles can return 1 or 2.
        if (myGameMangScript.allPlayerVehicleBoughtStatus[vehicleOrigIndexToCheck])
        {
            switch (vehicleTypeToCheck)
            {
                case 1:
                    if (myGameMangScript.vehicleIndexInUse == vehicleOrigIndexToCheck)
                        return 2;
                    else
                        return 1;
                case 2:
                    if (myGameMangScript.semiTrailerIndexInUse == vehicleOrigIndexToCheck)
                        return 2;
                    else
                        return 1;
                case 3:
                    if (myGameMangScript.rigidTrailerIndexInUse == vehicleOrigIndexToCheck)
                        return 2;
                    else
                        return 1;
                case 4:
                    if (myGameMangScript.excavatorIndexInUse == vehicleOrigIndexToCheck)
                        return 2;
                    else
                        return 1;
            }
        }

        // A bought vehicle whose type is outside 1..4 also returns 0.
        return 0;
    }
    
    //separate 3D activation script
    async private Task EnableNextVehicle()
    {
        //get current vehicle
        int thisDisplayVehicleOrigIndex = currVehiclesOrigIndexesList[currVehicleToDisplayIndex];

        //instantiate current vehicle if required
        if (currVehiclesInstantiatedList[currVehicleToDisplayIndex] == null)
        {
            // The await hands control back to ShowNewModelVariantFromTheCurrList, which does not
            // await this Task. Code after that call therefore runs before the new instance exists,
            // and currOnDisplayVehicle keeps its old value until this method resumes.
            // Trucks come first in the global index; the trailers follow them, counted from
            // trucksTotalLenght.
            bool itsTruck = thisDisplayVehicleOrigIndex < MyGameManager.trucksTotalLenght;
            int thisDisplayIndex = currVehicleToDisplayIndex;
            GameObject loadedVehicle = await myGameMangScript.LoadNewVehicleForCistomizationScene((itsTruck ? (int)MyGameManager.VehicleType.Truck : SelectJobsMenu.trailerType), (itsTruck ? thisDisplayVehicleOrigIndex : thisDisplayVehicleOrigIndex - MyGameManager.trucksTotalLenght));
            if (loadedVehicle != null)
            currVehiclesInstantiatedList[thisDisplayIndex] = loadedVehicle;
            Debug.Log("instatiating veh without issues though");

            //disable some trailer vehicles extra stuff, hides trailers extra stuff injob linked tags as well (only enable for connected trailers when loading a job deal, and for only 1 trailers linked with first one too if it had extra stuff)
            currVehiclesInstantiatedList[thisDisplayIndex].GetComponent<JobVehiclesExtraSettings>().DisableExtraLightsAndTrailerAndFuelCovers();

            // Stepped on while it loaded: it stays hidden in its own slot, and the later call shows
            // the vehicle now chosen.
            if (thisDisplayIndex != currVehicleToDisplayIndex)
            {
                return;
            }
        }

        //show current vehicle, status and cleanliness on script (its file first, for what it shows on enabling)
        currOnDisplayVehicle = currVehiclesInstantiatedList[currVehicleToDisplayIndex];
        currOnDisplayVehicleFile = MyGameManager.allVehicleStatusVariables[thisDisplayVehicleOrigIndex];
        currVehiclesInstantiatedList[currVehicleToDisplayIndex].SetActive(true);
        //show its attachments, rims, colours and skin from its file
        currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>().NormalSetup(currOnDisplayVehicleFile);

        //for rand vehicle case cuz its like no template like script setup for other vehicles stuff, hence execept for rand vehicle, asisgn orig index value inside of it here
        if (currOnDisplayVehicleFile.thisVehicleRelatedOrigIndex != -1)
        {
            // The global index is written into the status file, except when the related index is
            // -1.
            currOnDisplayVehicleFile.thisVehicleOrigArrayIndex = thisDisplayVehicleOrigIndex;
        }

        //update weather its bought or not
        int vehicleStatus = GetThisVehicleStatus(currVehiclesListType + 1, thisDisplayVehicleOrigIndex);

        if (vehicleStatus == 0)
        {
            //set sell points and checkground anyway (for random off road points)
            myGameMangScript.SetSellingOrRandomPoints(thisDisplayVehicleOrigIndex);

            // In truck-select mode an unbought vehicle shows child 2. Otherwise it shows child 3.
            if (buyVehiclesMenuScript.buyVehiclesMenuOpensTruckSelect)
            {
                currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(2).gameObject.SetActive(true);
                currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(2).gameObject.SetActive(false);
                currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(3).gameObject.SetActive(true);
            }
            sceneCamScript.SetCamToLookOrAwayFromVehicle(false);
        }
        else if (vehicleStatus == 1 || vehicleStatus == 2)
        {
            //set sell points here (uses saved data) (for random off road points)
            myGameMangScript.SetSellingOrRandomPointsFromSavedData(thisDisplayVehicleOrigIndex);

            if (buyVehiclesMenuScript.buyVehiclesMenuOpensTruckSelect)
            {
                if (myGameMangScript.thisScreenIsCarrerScene)
                {
                    // In truck-select mode only the career scene starts a job with this vehicle.
                    SelectTruckForNewOwnedVehiclesJob((myGameMangScript.ownedVehiclesJobTypeSelectedLaterValue + 1),
                        currVehiclesInstantiatedList[currVehicleToDisplayIndex].GetComponent<OneVehicleSelectionOptions>().reqTruckTypeForLinkedTrailersIndex);
                }
            }
            else if (myGameMangScript.noVehicleTrailerOtherChangeWithNewVehicleSelection)
            {
                SelectTruckForNewOwnedVehiclesJob((myGameMangScript.activeOwnedVehicleJobTruckTypeIndex + 1),
                    currVehiclesInstantiatedList[currVehicleToDisplayIndex].GetComponent<OneVehicleSelectionOptions>().reqTruckTypeForLinkedTrailersIndex);
            }
            else
            {
                // Status 1 (owned) passes true, and status 2 (in use) passes false.
                if (vehicleStatus != 2)
                {
                    myGameMangScript.LoadOwnedVehiclesJobRequirements(true, currVehiclesListType, thisDisplayVehicleOrigIndex);
                }
                else
                {
                    myGameMangScript.LoadOwnedVehiclesJobRequirements(false, currVehiclesListType, thisDisplayVehicleOrigIndex);
                }

                // SellOwnedVehicle reads this flag to choose between the immediate sale and the
                // price menu.
                currVehiclesInstantiatedList[currVehicleToDisplayIndex].GetComponent<JobVehiclesExtraSettings>().SetOwnedVehicleInJobDealStatus(true);
            }

            // Owned vehicles turn the camera toward the vehicle and hide both children 2 and 3.
            sceneCamScript.SetCamToLookOrAwayFromVehicle(true);
            currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(2).gameObject.SetActive(false);
            currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(3).gameObject.SetActive(false);

            // After an owned vehicle is shown, stepping switches to plain next and previous.
            currVehiclesListGotModelVarients = false;
        }
        //3 is only for situation like a job link is being made etc
        else if (vehicleStatus == 3)
        {
            sceneCamScript.SetCamToLookOrAwayFromVehicle(false);
            currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(2).gameObject.SetActive(false);
            currVehiclesInstantiatedList[currVehicleToDisplayIndex].transform.GetChild(3).gameObject.SetActive(false);
        }

    }

    //4 is highest index of owned vehicle list for truck and semi, so index of owned list < 5
    //13 is highest index of owned vehicle list for rigids, so index of owned list < 14
    private float GetSuitableCamDistanceForTrailers(int trailerTypeIndex)
    {
        // The bands are [0,5) → distance 0, [5,9) → 1, [9,12) → 2 and [12,14) → 3. Anything else,
        // including -1 and 14 or more, falls to distance 4. For example, 4 → 0, 6 → 1 and 13 → 3.
        if (trailerTypeIndex >= 0 && trailerTypeIndex < 5)
        {
            return allVehiclesCamDistances[0];
        }
        else if (trailerTypeIndex >= 5 && trailerTypeIndex < 9)
        {
            return allVehiclesCamDistances[1];
        }
        else if (trailerTypeIndex >= 9 && trailerTypeIndex < 12)
        {
            return allVehiclesCamDistances[2];
        }
        else if (trailerTypeIndex >= 12 && trailerTypeIndex < 14)
        {
            return allVehiclesCamDistances[3];
        }

        return allVehiclesCamDistances[4];
    }

    //if int passed is -1, return the cam to normal mode, this is counted in above functions
    public void DoCameraSettings(int newPosIndexForCam)
    {
        // Index 0 is the only chassis zoom. Every other index, including -1, uses the normal
        // camera with a distance band.
        if (newPosIndexForCam == 0)
        {
            myGameMangScript.SetRotateSpeedOfMainVehicle(1f, (-3f));
            myGameMangScript.ZoomCamForChassisPosCamSelection(1f, 3.5f);
        }
        //else normalcam pos since no new pos
        else
        {
            myGameMangScript.SetRotateSpeedOfMainVehicle(0.45f, 0);
            sceneCamScript.MakeThisOutSideCamera(GetSuitableCamDistanceForTrailers(newPosIndexForCam));
        }

        //simple initializiations required
        if (itsUnityEditorOrAndroid)
        {
            // Each call starts its own three-second fade. An earlier run can hide the overlay
            // while a later one is still waiting.
            StartCoroutine(PlayFadeINForCamChange());
        }
    }

    //in editor or android, remain visible for three seconds for camera fix, as depthOfFied filter is causeing this
    private IEnumerator PlayFadeINForCamChange()
    {
        fadeInObjForCamChange.SetActive(true);
        // Real time is used here so the fade ends even when timeScale is 0. DisableThisObj waits
        // in scaled time instead.
        yield return new WaitForSecondsRealtime(3f);
        fadeInObjForCamChange.SetActive(false);
    }

    //*****************************************************************************************
    //                                Customization Scene Func
    //*****************************************************************************************

    //Player is to buy a vehicle
    //must save stuff to save game file after buying and or selling
    public void BuySelectedVehicle()
    {
        //confirm both the game mode and the correct vehicle selection for buying, and fill menu text accordingly
        GameObject shownVehicle = currVehiclesInstantiatedList[currVehicleToDisplayIndex];
        if (shownVehicle != null)
        {
            // The price is read from the displayed vehicle, a copy of its prefab. The global index
            // must not exceed the current purchase threshold.
            if (shownVehicle.GetComponent<VehicleProfiles>().VehiclePriceAsNew <= myGameMangScript.playerCash && currVehiclesOrigIndexesList[currVehicleToDisplayIndex] <= GetPlayerCurrMaxVehiclePurchaseThreshold())
            {
                myGameMangScript.PlayClick1AudClip();

                //check if confirm menu needs to be opened
                if (myGameMangScript.markerForPurchaseVehiclesListChooser == 0 || myGameMangScript.markerForPurchaseVehiclesListChooser == 2)
                {
                    //find its free land available to spawn from the garages' del bays of its own type
                    int delBayType = (int)shownVehicle.GetComponent<VehicleProfiles>().vehicleType;
                    vehiclePurchaseConnGarageIndex = myGameMangScript.FindEmptyDelBayInTruckGarage(delBayType);

                    // A value of -1 means no garage has an empty delivery bay of its type: nothing is bought.
                    if (vehiclePurchaseConnGarageIndex != -1)
                    {
                        myGameMangScript.SetSimplerCanConnPossibilityStatusTrueForAllConnAre(delBayType);
                    }
                    else
                    {
                        myGameMangScript.SetBothAreConnTheseTavcKillTheseRightAway(true);
                        RejectPurchase(notEnoughGarageSpaceMenuButts[0].transform.parent.gameObject);
                        return;
                    }

                    for (int j = 0; j < 4; j++)
                    {
                        //check if true or false, then set garage bool variabla as reqd for each retrospactively
                        if (myGameMangScript.currTimeCanBuySimpler[j] && vehiclePurchaseConnGarageIndex != -1)
                        {
                            myGameMangScript.CanRespectGarageIndexZeroNotAllOpen = true;
                        }
                        else
                        {
                            myGameMangScript.CanRespectGarageIndexZeroNotAllOpen = false;
                        }
                    }

                    // The first garage with room is selected, which also moves the camera rig to
                    // that garage's scene position.
                    SelectConnGarageForVehiclePurchase(vehiclePurchaseConnGarageIndex);
                    myGameMangScript.BackUpPosForOneGarage();
                    if (myGameMangScript.CanRespectGarageIndexZeroNotAllOpen)
                    {
                        //show option for multiple garages of 0 vehicle list
                        buyVehicleConfirmMenuSelectGarageButts[0].transform.parent.root.GetComponent<RectTransform>().localPosition = myGameMangScript.allGaragesOnCanvasBackUpPos[0];
                    }
                    else
                    {
                        myGameMangScript.OpenCloseAllGaragesForVehiclesPos();
                        myGameMangScript.tempGOToStoreMana = null;
                        // The menu is placed over the first garage that can take the purchase. If
                        // there is none, the menu keeps its position.
                        for (int w = 0; w < 4; w++)
                        {
                            if (myGameMangScript.currTimeCanBuySimpler[w])
                            {
                                myGameMangScript.tempGOToStoreMana = myGameMangScript.allCarGaragesOnCanvasHolder[w];
                                break;
                            }
                        }

                        if (myGameMangScript.tempGOToStoreMana)
                        {
                            // The x position comes from the chosen garage, and the y position from
                            // the backed-up position of garage 0.
                            buyVehicleConfirmMenuSelectGarageButts[0].transform.parent.root.GetComponent<RectTransform>().localPosition = new Vector3(myGameMangScript.tempGOToStoreMana.GetComponent<RectTransform>().localPosition.x, myGameMangScript.allGaragesOnCanvasBackUpPos[0].y, 0f);
                        }
                    }

                    buyVehicleConfirmMenuObj.SetActive(true);
                }
                else
                {
                    //if ==1
                    ConfirmVehiclePurchase();
                }
            }
            else
                myGameMangScript.PlayClick2AudClip();
        }
        else
            myGameMangScript.PlayClick2AudClip();
    }

    /// <summary>
    /// The truck cap is checked first, whatever the chooser is set to. Semi and rigid caps apply
    /// only when the chooser is 1 or 2. The fallback is the last global index, which places no
    /// limit on the purchase.
    /// </summary>
    private int GetPlayerCurrMaxVehiclePurchaseThreshold()
    {
        if (myGameMangScript.currTimeCanBuyTruckInTruckList > -1)
        {
            return myGameMangScript.allPlayerOwnableVehiclesListsIndexes[0][myGameMangScript.currTimeCanBuyTruckInTruckList];
        }
        else if (myGameMangScript.markerForPurchaseVehiclesListChooser == 1)
        {
            if (myGameMangScript.currTimeCanBuySemiInSemiList > -1)
            {
                return myGameMangScript.allPlayerOwnableVehiclesListsIndexes[1][myGameMangScript.currTimeCanBuySemiInSemiList];
            }
        }
        else if (myGameMangScript.markerForPurchaseVehiclesListChooser == 2)
        {
            if (myGameMangScript.currTimeCanBuyRigidInRigidList > -1)
            {
                return myGameMangScript.allPlayerOwnableVehiclesListsIndexes[2][myGameMangScript.currTimeCanBuyRigidInRigidList];
            }
        }

        return (MyGameManager.vehiclesTotalLenght - 1);
    }

    private void ConfirmVehiclePurchase()
    {
        // The count, cash, bay and save steps all run before the redisplay, so the redisplay shows
        // the vehicle as owned.
        currVehiclesInstantiatedList[currVehicleToDisplayIndex].SetActive(false);

        myGameMangScript.IncrementVehicleTypeOwnedCap(currVehiclesListType);
        myGameMangScript.IncrementOwnedTotal(currVehiclesOrigIndexesList[currVehicleToDisplayIndex]);
        myGameMangScript.TurnOffCanBuyAtOnceCapIfHit();

        myGameMangScript.playerCash -= currVehiclesInstantiatedList[currVehicleToDisplayIndex].GetComponent<VehicleProfiles>().VehiclePriceAsNew;
        myGameMangScript.IncrePlayerXP(120);

        if (currVehiclesListType == 2)
            myGameMangScript.AssignEmptyDelBayPosRotToNewVehicle(vehiclePurchaseConnGarageIndex, MyGameManager.trucksTotalLenght, (MyGameManager.trucksTotalLenght + MyGameManager.semiTrailersTotalLenght), MyGameManager.rigidTrailersTotalLenght);
        else if (currVehiclesListType == 1)
            myGameMangScript.AssignEmptyDelBayPosRotToNewVehicle(vehiclePurchaseConnGarageIndex, 0, MyGameManager.trucksTotalLenght, MyGameManager.semiTrailersTotalLenght);
        else if (currVehiclesListType == 0)
            myGameMangScript.AssignEmptyDelBayPosRotToNewVehicle(vehiclePurchaseConnGarageIndex, 0, 0, MyGameManager.trucksTotalLenght);

        myGameMangScript.SaveMyGameDataAssettsOnly();

        buyVehicleConfirmMenuObj.SetActive(false);

        // The redisplay picks up the new bought status.
        ShowNewModelVariantFromTheCurrList(currVehicleToDisplayIndex);

        //refresh owned vehicles
        RefreshOwnedVehicleList(activeOwnedVehicleListTypeIndex);

        StartCoroutine(myGameMangScript.ControlAppRateRequestStatusRoutine());
    }

    /// <summary>
    /// newVehicleSaveLoadName must hold at least 20 entries (0..19).
    /// </summary>
    private void AssignEmptyDelBayPosRotForNewPurchasedVehicle(int thisVehicleOrigIndex, string[] newVehicleSaveLoadName)
    {
        myGameMangScript.loadContinueXtraLateStuffDelBaysIndexes[vehiclePurchaseConnGarageIndex][thisVehicleOrigIndex] = myGameMangScript.GetEmptyDeliveryBayIndex(vehiclePurchaseConnGarageIndex);

        //this function must be called here since after save load threads are implemented, after adding a car in delpos, car position will get wrong index and wont match
        myGameMangScript.AssignEmptyDeliveryBayPositionAndRotationForVehicles(vehiclePurchaseConnGarageIndex, thisVehicleOrigIndex, newVehicleSaveLoadName[0], newVehicleSaveLoadName[1], newVehicleSaveLoadName[2], newVehicleSaveLoadName[3],
            newVehicleSaveLoadName[4], newVehicleSaveLoadName[5], newVehicleSaveLoadName[6], newVehicleSaveLoadName[7], newVehicleSaveLoadName[8], newVehicleSaveLoadName[9], newVehicleSaveLoadName[10],
            newVehicleSaveLoadName[11], newVehicleSaveLoadName[12], newVehicleSaveLoadName[13], newVehicleSaveLoadName[14], newVehicleSaveLoadName[15], newVehicleSaveLoadName[16],
            newVehicleSaveLoadName[17], newVehicleSaveLoadName[18], newVehicleSaveLoadName[19]);
    }

    //pick one, has to be a garage with empty delbays available, or firstone
    //scene cam zoom to get proper control over selecting it
    private void SelectConnGarageForVehiclePurchase(int selectedGarageIndex)
    {
        // An out-of-range index changes nothing. The outline and text arrays must be at least as
        // long as the buttons array.
        if (selectedGarageIndex >= 0 && selectedGarageIndex < buyVehicleConfirmMenuSelectGarageButts.Length)
        {
            // A garage not offered (no empty bay of the vehicle's type) refuses the purchase.
            if (!myGameMangScript.currTimeCanBuySimpler[selectedGarageIndex])
            {
                buyVehicleConfirmMenuObj.SetActive(false);
                RejectPurchase(notEnoughGarageSpaceMenuButts[0].transform.parent.gameObject);
                return;
            }

            for (int i = 0; i < buyVehicleConfirmMenuSelectGarageButts.Length; i++)
            {
                if (i == selectedGarageIndex)
                {
                    // The chosen garage is the one ConfirmVehiclePurchase parks the vehicle in.
                    vehiclePurchaseConnGarageIndex = selectedGarageIndex;
                    buyVehicleConfirmMenuSelectGarageButtsOutlines[i].SetActive(true);
                    buyVehicleConfirmMenuSelectGarageButtsTexts[i].color = enabledColor;
                    sceneCamObj.parent.position = myGameMangScript.vehicleCategoryScenePositions[myGameMangScript.GetRequiredGaragePositionsIndex(selectedGarageIndex)].transform.position;
                }
                else
                {
                    buyVehicleConfirmMenuSelectGarageButtsOutlines[i].SetActive(false);
                    buyVehicleConfirmMenuSelectGarageButtsTexts[i].color = disabledColor;
                }
            }
        }
    }

    private void OpenbuyVehicleMenu()
    {
        // Clearing the flag makes unbought vehicles show child 3 instead of child 2, and stops
        // owned vehicles from auto-selecting a job truck.
        buyVehiclesMenuScript.buyVehiclesMenuOpensTruckSelect = false;
        OpenNewMenu(1);
    }

    public void ClosebuyVehicleMenu()
    {
        buyVehiclesMenuScript.buyVehiclesMenuOpensTruckSelect = false;

        OpenNewMenu(0);
        // This re-enables menu buttons 0..8, so allMenusButtons needs at least 9 entries.
        SetButtonsInteractions(0, 9, true);

        CloseSomeButtsAndMsgObjs();
    }

    //sellVehicleMenuButts: 0YesSell=, 1ConfirmSell=, 2YesCustomSell=, 3ConfirmCustomSell=, 4NoSell=, 5NevermindCustomSell=
    public void SellOwnedVehicle(bool checkForActiveJobLink)
    {
        // This is indexed by global vehicle index, like sellVehiclePrices.
        vehicleInfoAndPriceTexts[9].text = myGameMangScript.allVehicleNamesSaleInfo[currVehiclesOrigIndexesList[currVehicleToDisplayIndex]] + ".";

        selectedSellVehiclePrice = sellVehiclePrices[currVehiclesOrigIndexesList[currVehicleToDisplayIndex]];

        //first check for vehicle connection
        if (checkForActiveJobLink && currVehiclesInstantiatedList[currVehicleToDisplayIndex].GetComponent<JobVehiclesExtraSettings>().OwnedVehicleInJobDealStatus)
        {
            //if vehicle was marked as used in prev saved job, sever all owned job linked vehicles
            if (VehicleWasUsedInSavedJob(currVehiclesOrigIndexesList[currVehicleToDisplayIndex]))
            {
                myGameMangScript.SeverAllOwnedJobLinkedVehicles();
            }

            // This path skips GetCurrentPriceValue. The sale is therefore paid at the raw cached
            // third of the sell value, with no dirt deduction and no 500 floor.
            ConfirmVehicleSale();
        }
        else
        {
            activeJobVehicleMsg.SetActive(false);
            GetCurrentPriceValue();
        }
    }

    private void GetCurrentPriceValue()
    {
        // Worked example of the sale price below. With a cached price of 900 and a dirt value of
        // 10 on a vehicle with gotSpecialDrivingPoints, the deduction is 0.1 × 900 × 13 / 3 = 390,
        // giving 510. With a dirt value of 50 the deduction is 1950, which gives -1050, and the
        // 500 floor lifts that to 500. The deduction always reads the cached sellVehiclePrices
        // entry, not this clamped value.
        selectedSellVehiclePrice = Mathf.Clamp(selectedSellVehiclePrice, 1, 500000);
        vehicleInfoAndPriceTexts[5].text = (selectedSellVehiclePrice) + "K";

        //sets price according to normal and clean case
        if (currVehiclesInstantiatedList[currVehicleToDisplayIndex].GetComponent<VehicleProfiles>().gotSpecialDrivingPoints)
        {
            //divided by 3 to, coz its a normal sell not sell back by dealer  (first multiply by 100, 100 for 1 to 1 percent ratio, 'n then 100 again 'cuz cleanValue is 1 to 100 integer)
            selectedSellVehiclePrice = (int)(selectedSellVehiclePrice - (((currOnDisplayVehicleFile.dirtOpacityValue / 100f) * (sellVehiclePrices[currVehiclesOrigIndexesList[currVehicleToDisplayIndex]] * 13f)) / 3f));
        }

        //show and actvate msg stuff
        selectedSellVehiclePrice = Mathf.Clamp(selectedSellVehiclePrice, 500, 500000);
        // This text shows the price after the dirt deduction and the 500..500000 clamp. Text 5
        // above shows the price before the deduction.
        vehicleInfoAndPriceTexts[1].text = selectedSellVehiclePrice + "K";
        sellVehicleMenusObjs[0].SetActive(true);
        // Every price display resets the ad reward state to a normal sale.
        GetNormalSellValue();
    }

    private void ConfirmVehicleSale()
    {
        // Together with the 100 XP further down, each sale grants 150 XP.
        myGameMangScript.IncrePlayerXP(50);
        currVehiclesInstantiatedList[currVehicleToDisplayIndex].SetActive(false);

        //if this is equal to last model as well for this same vehicle type, dont decreamnet the view count
        if (activeMenuIndex == 6)
        {
            //if actual active job vehicle that is being changed and it had only one varient
            if (currVehiclesOrigIndexesList.Length == 1)
            {
                Debug.Log("This Vehicle Was Depenedent on another vehicle so decreamenting the dependee count too");
                // This branch applies only on menu 6 with a single-entry list. List type 0
                // decrements trucks here, and anything else decrements rigid trailers.
                if (currVehiclesListType == 0)
                {
                    myGameMangScript.DecrementNoOfOwnedTrucks();
                }
                else
                {
                    myGameMangScript.DecrementNoOfOwnedRigidTrailers();
                }
            }
            else
            {
                Debug.Log("This Vehicle Wasnt Dependent on anything so not decreamenting any thing else");
            }
        }
        //IF active menu is not equal to actiev job menu
        else
        {
            // Outside menu 6, list type 0 decrements semi-trailers, 1 decrements trucks and 2
            // decrements rigid trailers.
            if (currVehiclesListType == 0)
            {
                myGameMangScript.DecrementNoOfOwnedSemiTrailers();
            }
            else if (currVehiclesListType == 1)
            {
                myGameMangScript.DecrementNoOfOwnedTrucks();
            }
            else if (currVehiclesListType == 2)
            {
                myGameMangScript.DecrementNoOfOwnedRigidTrailers();
            }
        }

        int thisOwnedVehicleOrigIndex = currVehiclesOrigIndexesList[currVehicleToDisplayIndex];

        // This works out to cash plus price, and the 7K an ad watched to its end adds. For example,
        // 2000 + 500 gives 2500, and 9500 after the ad.
        myGameMangScript.playerCash = ((myGameMangScript.playerCash * 1000) + (selectedSellVehiclePrice * 1000) + (myGameMangScript.rewardForSellOrUpgradingVehiclesByWatchingAdVar * 7000 * 1000)) / 1000;

        myGameMangScript.IncrePlayerXP(100);

        //must come after disabling and after decreasing count:
        myGameMangScript.SetCurrAfterSellPositionsForVehicleList(thisOwnedVehicleOrigIndex);

        // This runs after SetCurrAfterSellPositionsForVehicleList, so the rebuild sees the vehicle
        // in its after-sale position.
        myGameMangScript.ResetAllPlayerVehicleBoughtStatus();
        myGameMangScript.FindVehiclesThatArentConnectedAllGas();

        myGameMangScript.SaveMyGameDataAssettsOnly();

        ShowNewModelVariantFromTheCurrList(currVehicleToDisplayIndex);

        RefreshOwnedVehicleList(activeOwnedVehicleListTypeIndex);

        //Disconnnect and show status
        DissConnectTrailerIfWasConnected(thisOwnedVehicleOrigIndex);

        CloseSellVehicleMenu();
        CloseActiveJobVehicleMsg();

        StartCoroutine(myGameMangScript.ControlAppRateRequestStatusRoutine());
    }

    private void CloseSellVehicleMenu()
    {
        // Only the last sell menu object is closed.
        sellVehicleMenusObjs[sellVehicleMenusObjs.Length - 1].SetActive(false);
    }

    private void GetNormalSellValue()
    {
        // A value of 0 marks a normal sale, and 1 marks a sale where an ad was watched to its end.
        myGameMangScript.rewardForSellOrUpgradingVehiclesByWatchingAdVar = 0;
        sellVehicleMenuPriceTexts[2].text = "0K";
        vehicleInfoAndPriceTexts[1].text = selectedSellVehiclePrice + "K";
    }

    private void ShowAdForXtraSellValue()
    {
        // When no reward video exists or none can be shown, no ad plays and the sale stays normal.
        if (myGameMangScript.rewardVideo != null)
        {
            if (myGameMangScript.rewardVideo.CanShowAd())
            {
                myGameMangScript.rewardVideo.RequestingAd(7);
            }
        }
    }

    public void RewardThePlayerForXtraSellValue(bool watchedFullAd)
    {
        if (watchedFullAd)
        {
            // The sale now pays 7K more, which ConfirmVehicleSale adds by the flag.
            myGameMangScript.rewardForSellOrUpgradingVehiclesByWatchingAdVar = 1;
            sellVehicleMenuPriceTexts[3].text = "7K";
            vehicleInfoAndPriceTexts[1].text = (selectedSellVehiclePrice + 7000) + "K";
        }
        else
        {
            myGameMangScript.rewardForSellOrUpgradingVehiclesByWatchingAdVar = 0;
            sellVehicleMenuPriceTexts[3].text = "3K";
        }
    }

    private void DissConnectTrailerIfWasConnected(int trailerOrigIndexToCheck)
    {
        //if the currentvehicle was attached as color varied version of another trailer effectively connected to one vehicle, deconnect this activejobmag, and then proceed
        for (int i = 0; i < myGameMangScript.allOwnedTrailersRealModel.Length; i++)
        {
            // allOwnedTrailersRealModel holds global indexes. Only the first matching slot is
            // disconnected.
            if (myGameMangScript.allOwnedTrailersRealModel[i] == trailerOrigIndexToCheck)
            {
                myGameMangScript.DisconnectTrailerManually(i);
                break;
            }
        }
    }

    private bool VehicleWasUsedInSavedJob(int selectedVehicleOrigIndex)
    {
        // A match on the travel reference counts only during an active job. The other two
        // references count whenever they match.
        if ((myGameMangScript.trailerAssettTravelRefUsedOrigIndex == selectedVehicleOrigIndex && myGameMangScript.currOnActiveJob)
            || (myGameMangScript.trailerAssettRefUsedOrigIndex == selectedVehicleOrigIndex) || 
            (myGameMangScript.bothAreConnTruckAssettOrigIndexUsed == selectedVehicleOrigIndex))
        {
            return true;
        }

        return false;
    }

    private void CloseActiveJobVehicleMsg()
    {
        activeJobVehicleMsg.SetActive(false);
    }

    private void CancelActiveJobAndProceed()
    {
        //first disconnect all connected vehicles
        myGameMangScript.DisconnectTrailerManually(99);
        //moved here so on sell scene, the vehicles connection status stays updated
        myGameMangScript.bothAreConnTruckAssettOrigIndexUsed = -1;

        //sever anything if any job transition was in process brfore permanently squeezing number status
        myGameMangScript.TempfirstAndNewAssettNameCompareSeveAndJobTransAndResetsAll();

        //then sever whats reqd for desting relation with the asset name indexpassed, and close active and post delivery jobs with it
        if (myGameMangScript.activeOwnedVehicleJobTypeIndex == (int)myGameMangScript.
            ListTypeIndexToListType(MyGameManager.allVehicleStatusVariables[currVehiclesOrigIndexesList[currVehicleToDisplayIndex]].vehicleTypeIndex))
        {
            //selecting a saame truck type vehicle, so only sever if a truck was being used, and connect new one if job was intitiedand truck is being used or something like that
            myGameMangScript.SeverOwnedVehicleJobVehiclesProcess2();
        }
        else if (myGameMangScript.activeOwnedVehicleJobTypeIndex != -1)
        {   //different type of vehicle was selected
            // A different vehicle type was chosen, so the old job vehicles are severed before the
            // truck type is reset.
            myGameMangScript.SeverOwnedVehicleJobVehiclesProcess1();
            // Resetting this to -1 lets the next SelectTruckForNewOwnedVehiclesJob start a job
            // directly, without the confirmation menu.
            myGameMangScript.activeOwnedVehicleJobTruckTypeIndex = -1;
        }


        // The save runs after the severing and before the UI resets.
        myGameMangScript.SaveMyGameDataAssettsOnly();

        //hide msg menu and buttons, show option to start new job now
        buyVehicleConfirmMenuObj.SetActive(false);
        activeJobVehicleMsg.SetActive(false);

        //because each truck in belongs to a type
        ShowNewModelVariantFromTheCurrList(currVehicleToDisplayIndex);

        //to close active jobs page as well
        myGameMangScript.ResetButtColorAndTotalStars();
        myGameMangScript.ResetAOJComGasStarsIndicatorScaling();
        myGameMangScript.ResetMaterialTravelButtIndicatorStars();
        myGameMangScript.ResetResistancesCompComGasMatlRelatedMain();
        myGameMangScript.ResetRoadBuilderButtIndicator();
        myGameMangScript.ResetAllJobTagsMore();

        //Just For refreshing color on recheck
        FindObjectOfType<MyAllBlocksObjsSetUp>().ResetAllItems();
        // The message is hidden 0.15 s later, so the click sound can still play.
        StartCoroutine(DisableThisObj(0.15f, activeJobVehicleMsgButts[2].transform.parent.gameObject));
        //autoscroll back to real truck (cuz inside list its still gonna be there, show icons as wellb as color priority)
        RefreshOwnedVehicleList(myGameMangScript.ownedVehiclesJobTypeSelectedLaterValue);

        //close active jobs page and job select list as well
        myGameMangScript.CloseActiveJobDetailsOnCompeleteProgressTracker();
        myGameMangScript.ResetNewJobVehiclesTags();

        myGameMangScript.GetVehicleTraffic23SpeedCap();

        // This refreshes the owned list only for job type 0 or 2.
        checkActiveJobAndApplySomeSettingsAccordingly();
    }

    #region SHOP STUFF

    private IEnumerator DisableThisObj(float TimeToKeepAlive, GameObject ObjToDisable)
    {
        // This is scaled time, so with timeScale at 0 the object is never disabled.
        yield return new WaitForSeconds(TimeToKeepAlive);

        ObjToDisable.SetActive(false);
    }

    //Simple
    public void BuySkinMakerShop()
    {
        // Using >= means a player with exactly the price can buy.
        if (myGameMangScript.playerCash >= skinMakerShopPrice)
        {
            SaveGameFiles();
        }
        else
        {
            OpenIAPCashMenu();
        }

        myGameMangScript.PlayClick1AudClip();
    }

    private void OpenIAPCashMenu()
    {
        RejectPurchase(iAPMangMenuToClose);
        myGameMangScript.IAPMangMenuScript.ChangeIAPCashMenuStatus(true);
    }

    private void RejectPurchase(GameObject MenuToShow)
    {
        MenuToShow.SetActive(true);
        myGameMangScript.PlayClick2AudClip();
    }

    private void PerformChecksBeforeGoingToFreeMode()
    {
        //first should be, if we have a garage to do so, others will get set in gamemang already, if have only 1,
        if (myGameMangScript.GetTotalOwnedGarages() == 1)
        {
            // Exactly one owned garage skips the picker and uses a random owned garage, which can
            // only be that one. Any other count, including zero, opens the picker.
            ContinueWithSavedGameSettings();
        }
        else
        {
            myGameMangScript.PlayClick3AudClip();
            ChangeSelectGarageFreeModeMenuStatus(true);
        }
    }

    private void SelectGarageIndexForFreeModeAndLoadNewScene(int selectedGarageIndex)
    {
        OpenbuyVehicleMenu();

        myGameMangScript.SelectGarageForFreeModeScene(selectedGarageIndex);
    }

    private void ChangeSelectGarageFreeModeMenuStatus(bool newStatus)
    {
        selectGarageFreeModeMenu.SetActive(newStatus);
    }

    private void ChangeNoOwnedGaragesFreeModeMsgMenuStatus(bool newStatus)
    {
        noOwnedGaragesFreeModeMsgMenu.SetActive(newStatus);
    }

    //Request from this menu to load garage
    private void ContinueWithSavedGameSettings()
    {
        OpenbuyVehicleMenu();
        myGameMangScript.PlayClick1AudClip();
        myGameMangScript.markRandomGarageIndex = myGameMangScript.GetIndexOfRandomOwnedGarage();

        myGameMangScript.SelectGarageForFreeModeScene(myGameMangScript.markRandomGarageIndex);
    }
    #endregion

    /// <summary>
    /// Storing saveFileVersion here makes the version check in InitialSetUpForCarrerMode take the
    /// load branch on the next visit.
    /// </summary>
    private void OnDestroy()
    {
        //do epmty functionality cleaning for new  game initiation purchases
        MyGameManager.tempIntForCurrPlayerLocation = myGameMangScript.saveFileVersion;

        // Marker 0 selects free mode for the next load and 1 selects career mode. Other values
        // leave the flag unchanged.
        if (myGameMangScript.markerForBool == 0)
        {
            MyGameManager.onFreeModeCustomizationScene = true;
        }
        else if (myGameMangScript.markerForBool == 1)
        {
            MyGameManager.onFreeModeCustomizationScene = false;
        }

        myGameMangScript.Fc3 = "";
        myGameMangScript.Cxb = "";

        if (myGameMangScript.playAgainstCommonSenseCube != 12)
        {
            myGameMangScript.markFixXveFiDNCaseArr.Clear();
        }

        myGameMangScript.ResetQNGATGDArrays();
        myGameMangScript.obbScenesVal = 1;

        AppOpenManager.Lk();
    }

    private void OpenBuyAssettMenu()
    {
        OpenNewMenu(7);
    }

    private void OpenJobsMenu()
    {
        OpenNewMenu(6);
    }

    private void ChangeVehicleReportMenuStatus(bool newStatus)
    {
        myGameMangScript.PlayClick1AudClip();
        reportMenus[1].SetActive(newStatus);
    }

    private void BuyVehicleReport()
    {
        myGameMangScript.PlayClick4AudClip();
        // A report costs 3000 cash and grants 50 XP. Exact cash is enough to buy it.
        if (myGameMangScript.playerCash >= 3000)
        {
            myGameMangScript.playerCash -= 3000;
            myGameMangScript.IncrePlayerXP(50);
            myGameMangScript.SavePlayerCashAndFile();
            ShowVehicleReport();
        }
        else
        {
            reportMenus[0].SetActive(true);
            myGameMangScript.PlayClick3AudClip();
        }
    }

    private void ShowVehicleReport()
    {
        // The top speed is rounded to an int before it is passed on.
        sceneCamScript.SetCamToReportPos(true, Mathf.RoundToInt(currOnDisplayVehicle.GetComponent<VehicleProfiles>().vehicleTopSpeed));
        StartCoroutine(DisableThisObj(0.15f, reportMenus[1]));
    }

    private void ShowAdForVehicleReport()
    {
        if (myGameMangScript.rewardVideo != null)
        {
            if (myGameMangScript.rewardVideo.CanShowAd())
            {
                myGameMangScript.rewardVideo.RequestingAd(8);
            }
        }
    }

    public void RewardThePlayerForVehicleReport(bool watchedFullAd)
    {
        myGameMangScript.PlayClick1AudClip();
        if (watchedFullAd)
        {
            ShowVehicleReport();
        }
        else
        {
            reportMenus[0].SetActive(true);
        }
    }

    private void ChangeCleanVehicleMenuStatus(bool newStatus)
    {
        myGameMangScript.PlayClick1AudClip();
        cleanVehicleMsgMenuObj.SetActive(newStatus);
    }

    private void FreeCleanTheVehicle()
    {
        myGameMangScript.PlayClick1AudClip();
        ShowAdForVehiclesCleaning();
    }

    private void BuyCleanTheVehicle()
    {
        myGameMangScript.PlayClick4AudClip();
        // A successful cleaning grants 300 XP and may trigger the rating request.
        if (myGameMangScript.playerCash >= cleanVehiclePrice)
        {
            myGameMangScript.playerCash -= cleanVehiclePrice;
            myGameMangScript.IncrePlayerXP(300);
            StartCoroutine(myGameMangScript.ControlAppRateRequestStatusRoutine());
            CleanTheVehicleNow();
        }
        else
        {
            cleanVehicleMsgButtons[0].transform.parent.gameObject.SetActive(true);
            myGameMangScript.PlayClick3AudClip();
        }
    }

    private void ShowAdForVehiclesCleaning()
    {
        if (myGameMangScript.rewardVideo != null)
        {
            if (myGameMangScript.rewardVideo.CanShowAd())
            {
                myGameMangScript.rewardVideo.RequestingAd(10);
            }
        }
    }

    public void RewardThePlayerForCleaningVehicle(bool watchedFullAd)
    {
        myGameMangScript.PlayClick1AudClip();
        if (watchedFullAd)
        {
            StartCoroutine(myGameMangScript.ControlAppRateRequestStatusRoutine());
            CleanTheVehicleNow();
        }
        else
        {
            cleanVehicleMsgButtons[0].transform.parent.gameObject.SetActive(true);
        }
    }

    //misc things
    private void CleanTheVehicleNow()
    {
        myGameMangScript.ChangeCompareWithUssedDropDownMenuStatus(false);
        currVehiclesInstantiatedList[currVehicleToDisplayIndex].GetComponentInChildren<MyVehicleDirtManager>().CleanTheVehicle();
        // A zero dirt value means a later sale of this vehicle takes no dirt deduction.
        currOnDisplayVehicleFile.dirtOpacityValue = 0;
        myGameMangScript.SaveMyGameDataAssettsOnly();

        ChangeCleanVehicleMenuStatus(false);
        cleanVehicleMsgButtons[0].transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// This completes the skin maker shop purchase. Job tags and flag truck details are written,
    /// the buyable indexes are recalculated, and dirt is cleared before the single save.
    /// </summary>
    private void SaveGameFiles()
    {
        //set all types of bool datas for player like mapiconvisibility or not status less
        myGameMangScript.WriteAllJobRelatedTags();

        myGameMangScript.SaveFlagTruckDetails();

        //important for restting buyble vehicles check variables and initializations;
        myGameMangScript.FindVehiclesThatArentConnectedAllGas();
        buyVehiclesMenuScript.CalculateCurrentMaxBuyableVehiclesIndexes(false);

        //turn off dirt op value for all vehicles for safety
        for (int i = 0; i < MyGameManager.vehiclesTotalLenght; i++)
        {
            // This clears dirt on every vehicle, so all later sale prices lose their dirt
            // deduction.
            MyGameManager.allVehicleStatusVariables[i].dirtOpacityValue = 0;
        }

        myGameMangScript.PlayClick4AudClip();

        //must save game data so as to set buyble indexes true and false additively for all current account status
        myGameMangScript.SaveMyGameDataAssettsOnly();

        myGameMangScript.ControlRatingsTimer(2);

        // With the price at 0 and the shop button disabled, the shop cannot be bought a second
        // time from here.
        skinMakerShopPrice = 0;
        myGameMangScript.buySkinMakerShopButt.interactable = false;

        myGameMangScript.BuySkinMakerShop();

        StartCoroutine(myGameMangScript.ControlAppRateRequestStatusRoutine());
    }

    public int GetActiveMenuID()
    {
        return activeMenuIndex;
    }

    public void ToggleShopMenuButtons(bool newStatus)
    {
        SetButtonsInteractions(0, 9, newStatus);
    }

    public void UnlockAirBalance()
    {
    }

    public Texture2D[] GetMyGalleryImages()
    {
        return myGalleryImages;
    }

    public IEnumerator DelayedSetUpCustomSkinsForAndroid()
    {
        yield break;
    }

    //the steering wheel (interior section 1) takes the colour of one of its wheel materials
    public void ChangeSteerWheelMaterial(int newMatIndex)
    {
        MyVehicleActiveAttachments currVehicleAttachsScript = currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>();
        ChangeIntAttachSectionMat(1, currVehicleAttachsScript.truckDefaultSteerWheelMats[newMatIndex]);
        SaveCurrOnDisplayVehicleAppliedColours();
    }

    //the colours and materials applied to the vehicle on display go into its file
    public void SaveCurrOnDisplayVehicleAppliedColours()
    {
        SaveLoadSystem.SaveVehicleFile(currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>().UpdateAllCurrAppliedColoursInRecord(currOnDisplayVehicleFile));
    }

    //shows this interior attachment of the section on the vehicle on display, in place of the others
    public void SetInsIntAttachMesh(int intAttachSectionIndex, int intAttachIndex)
    {
        MyVehicleActiveAttachments currVehicleAttachsScript = currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>();
        for (int i = 0; i < currVehicleAttachsScript.trucksIntAttachments[intAttachSectionIndex].Length; i++)
        {
            currVehicleAttachsScript.DoInteriorAttachmentForTrucks(intAttachSectionIndex, i, i == intAttachIndex);
        }
    }

    public void ChangeIntAttachSectionMat(int intAttachSectionIndex, Material newMat)
    {
        currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>().truckIntAttachMats[intAttachSectionIndex].color = newMat.color;
    }

    public void ChangeIntAttachSectionMat(int intAttachSectionIndex, int newMatIndex)
    {
        ChangeIntAttachSectionMat(intAttachSectionIndex, truckInsuranceSchemes[3].sectionInnOutMat[newMatIndex]);
    }
}
