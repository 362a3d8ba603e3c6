using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public partial class PauseMenu : MonoBehaviour
{
    public static PauseMenu instance;
    [SerializeField]
    EnviorenmentalSettings EnviorenmentScript;
    [SerializeField]
    VehiclesManager VehiclesManagerScript;
    [SerializeField]
    Text PlayerCashText;
    [SerializeField]
    RawImage profilePhotoImageObj;
    [SerializeField]
    Text PlayerNameText;
    [SerializeField]
    Button openBigMiniMapButton;
    [SerializeField]
    MyNavigationManager navigationMangScript;
    int XPLevelIncreament;
    int CurrXPLevel;
    [SerializeField]
    Text CurrXPLevelText;
    int TargetXPLevelEndPoint;
    [SerializeField]
    Text TargetXPLevelEndPointText;
    int CurrProgressInTargetXPLevel;
    [SerializeField]
    Text CurrProgressInTargetXPLevelText;
    int TargetXpLevel;
    [SerializeField]
    Image PlayerXPBar;
    [SerializeField]
    Button BuyCashBundleButton;
    [SerializeField]
    Button openPlayerProfMenuButton;
    [SerializeField]
    Button OpenGarageSceneButton;
    [SerializeField]
    Button SettingsMenuButton;
    [SerializeField]
    GameObject SettingsMenu;
    [SerializeField]
    Button[] socialMediaButtons;
    string[] socialMediaAddresses;
    [SerializeField]
    Button cancelactiveJobButton;
    [SerializeField]
    Slider ActivejobDistanceInfoObj;
    [SerializeField]
    GameObject NoActivejobMsgObj;
    [SerializeField]
    Image driverStaminaBar;
    [SerializeField]
    Button CloseMenuButton;
    public GameObject LoadingScreenSign;
    [SerializeField]
    MyTruckDriver MyDriverScript;
    [SerializeField]
    Button openCloudSaveLoadMenuButton;
    [SerializeField]
    GameObject gameSavedMsg;
    [SerializeField]
    Button openBuyAssettMenuButt;
    [SerializeField]
    Text[] vehiclesAndAssettsCountTexts;
    bool itsUnityEditorOrAndroid;
    [HideInInspector]
    public GameObject currOpenedSubMenu;
    MyGameManager myGameMangScript;

    void Awake()
    {
        instance = this;
        myGameMangScript = FindObjectOfType<MyGameManager>();
        itsUnityEditorOrAndroid = false;
        socialMediaAddresses = new string[]
        {
            "https://www.instagram.com/example_dev",
            "https://www.youtube.com/@ExampleChannel",
            "https://www.instagram.com/example_studio",
            "https://www.tiktok.com/@example_studio",
            "https://www.facebook.com/profile.php?id=100000000000000",
            "https://twitter.com/ExampleStudio",
            "https://t.me/ExampleStudio",
            "https://www.linkedin.com/in/example-dev",
            "https://www.linkedin.com/in/examplestudio"
        };
    }
    void OnEnable()
    {// Called when the object this script is attached to becomes enabled or active.
        // Relies on Awake having found a MyGameManager; Awake runs before OnEnable, so the field
        // is set by now.
        myGameMangScript.PauseMenuObj = this.gameObject;
        // The game stands still while the menu is open; OnDisable sets the time going again.
        Time.timeScale = 0;
        mPauseManager.pauseState = PauseManager.PauseState.Paused;
        UpdatePlayerProfileStats();
    }
    void OnDisable()
    {// Called when the object this script is attached to goes inactive or disabled.
        // Leaving the menu always restores normal time, whichever path disabled it.
        Time.timeScale = 1;
        mPauseManager.pauseState = PauseManager.PauseState.Normal;
    }
    void Start()
    {
        if (PlayerPrefs.HasKey("VehiclesAndAssettsCount"))
        {
            for (int i = 0; i < vehiclesAndAssettsCountTexts.Length; i++)
            {
                // The same stored string is written to every count text.
                vehiclesAndAssettsCountTexts[i].text = PlayerPrefs.GetString("VehiclesAndAssettsCount");
            }
        }
        if (PlayerPrefs.HasKey("PlayerProfPhoto"))
        {
            profilePhotoImageObj.gameObject.transform.parent.GetComponent<Image>().enabled = true;
            profilePhotoImageObj.enabled = true;
        }

        ///// Adding Button Listeners /////
        openPlayerProfMenuButton.onClick.AddListener(OpenPlayerProfileMenu);
        BuyCashBundleButton.onClick.AddListener(OpenIAPCashMenu);
        OpenGarageSceneButton.onClick.AddListener(LoadCustomizationScene);
        SettingsMenuButton.onClick.AddListener(OpenSettingsMenu);
        for (int i = 0; i < socialMediaButtons.Length; i++)
        {
            // Copies the loop index so each listener keeps its own value. Button i opens address
            // i, so there must be no more buttons than the nine addresses.
            int Seq = i;
            socialMediaButtons[i].onClick.AddListener(() => GoToSocialMedia(Seq));
        }
        cancelactiveJobButton.onClick.AddListener(FinishActiveJob);
        CloseMenuButton.onClick.AddListener(CloseThisMenu);

        openCloudSaveLoadMenuButton.onClick.AddListener(OpenCloudSaveLoadMenu);
        openBigMiniMapButton.onClick.AddListener(OpenBigScreenMap);
        openBuyAssettMenuButt.onClick.AddListener(OpenBuyAssettMenu);
        ///// Adding Button Listeners /////

        CheckAppPlatform();
        TargetXpLevel = 50;
    }
    void CheckAppPlatform()
    {
        // True only in the Windows editor and on Android; other editors and platforms leave it
        // false.
        if (Application.platform == RuntimePlatform.WindowsEditor  ||  Application.platform == RuntimePlatform.Android)
        {
            itsUnityEditorOrAndroid = true;
        }
    }
    public void AndroidBackButtWork()
    {
        if (Time.timeScale == 0)
        {// This means that one of sub Menus are Opened so i should just close this submenu and keep the pause menu open
            Time.timeScale = 1;
            currOpenedSubMenu.SetActive(false);
            this.gameObject.SetActive(true);
            currOpenedSubMenu = null;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    void LoadCustomizationScene()
    {
        if(GarageScene.instance == null)
        {
            if(EnviorenmentScript.gasCostText == null)
            { // So this means that the EnviorenmentSettings Script is still inactive so we just wanna have it be activated First
                EnviorenmentScript.gameObject.SetActive(true);
            }
            // The cash text must be one leading character followed only by digits, or int.Parse
            // throws. Substring(1, Length - 1) drops that first character, so "$1500" becomes
            // 1500.
            GarageScene.AddressableSceneLoad("GarageArea", EnviorenmentScript.TotalGasInTank, int.Parse(PlayerCashText.text.Substring(1, PlayerCashText.text.Length - 1)));

            GarageScene.instance.CachedSaveSiteObj_Loader.SetActive(false);

            // Damage is the gap between max and current health, e.g. max 100 and current 70 store
            // 30. Abs keeps it non-negative if current ever exceeds max.
            PlayerPrefs.SetInt("VehicleCurrDamage", (int)(Mathf.Abs(VehiclesManagerScript.CurrActiveVehicle.healthRef.MaxHealth - VehiclesManagerScript.CurrActiveVehicle.healthRef.CurrHealth)));
            // Adds the straight-line distance from the vehicle's save site to this menu's
            // position, truncated to int, e.g. 40 + 250.7 stores 290.
            PlayerPrefs.SetInt("TotalEngineOilDrain", VehiclesManagerScript.TotalEngineOilDrain + (int)Vector3.Distance(VehiclesManagerScript.CurrActiveVehicle.CurrSaveSitePos, transform.position));
        }
    }
    IEnumerator SaveGameProgressOnLocalDisk()
    {
        // The running coroutine is stored on the game manager before this one waits on it.
        yield return myGameMangScript.onlyOnceRunCo = StartCoroutine(myGameMangScript.SaveDateAndAssettsMethod());
    }
    void OpenCloudSaveLoadMenu()
    { // Attached to cloud save and load settings buttons 
        if(PlayerPrefs.HasKey("UserCloudSavedGamePersData") == false)
        {
            // Sub-menus are found by their position among this object's children, counted from the
            // end, so reordering or adding children changes which menu opens: childCount - 4 is
            // cloud save/load, - 5 is profile; the buy-asset menu is the fixed index 4.
            this.transform.GetChild(this.transform.childCount - 4).gameObject.SetActive(true); // We Wanna Open Cloud Save & Load Page
        }
        else
        {
            StartCoroutine(SaveGameProgressOnLocalDisk());
            Debug.Log("Trying To Save Game Data, Successfully Localy");
            gameSavedMsg.SetActive(true);
        }
    }
    void OpenBigScreenMap()
    {
        navigationMangScript.ShowFullScreenNavigation();
    }
    void OpenIAPCashMenu()
    {
        this.gameObject.SetActive(false);
        MyGameManager.instance.IAPMangMenuScript.ChangeIAPCashMenuStatus(true); // We Wanna Open IAP Cash OR Upgrade Menu
    }
    void OpenBuyAssettMenu()
    {
        // It opens over this menu, its parent, which stays shown so that the child can show.
        transform.GetChild(4).gameObject.SetActive(true); // We Wanna Open Buy Assett Menu
    }
    void OpenSettingsMenu()
    { // attached to settings menu button
        SettingsMenu.SetActive(true);
    }
    void OpenPlayerProfileMenu()
    { // attached to player photo and name button
        // The profile menu is a child of this menu, so it opens over it; hiding this menu would hide it too.
        transform.GetChild(transform.childCount - 5).gameObject.SetActive(true);
    }
    public void UpdatePlayerProfileStats()
    { // Whenever Something related to Player Leveling up, Call this method to Update Player Profile Stats In Pause Menu
        PlayerNameText.text = MyGameManager.instance.PlyerNickName;
        UpdateNextXPLevelStuff();
        RefreshProfileStats();
    }
    public void UpdatePlayerAssettsAndVehiclesTexts()
    {
        for (int i = 0; i < vehiclesAndAssettsCountTexts.Length; i++)
        {
            vehiclesAndAssettsCountTexts[i].text = PlayerPrefs.GetString("VehiclesAndAssettsCount");
        }
        // Writes PlayerPrefs to disk now instead of waiting for a normal quit.
        PlayerPrefs.Save();
    }
    public void ShowActiveJobRemainingDistance()
    {
        // With no active job marker the slider keeps its previous values.
        if(MyGameManager.instance.CurrActiveJobMinimapImage != null)
        {
            ActivejobDistanceInfoObj.maxValue = MyGameManager.instance.ActiveJobMaxDistAmongWaypoints;
            // Slider clamps value to maxValue, e.g. max 800 and a distance of 1000 shows a full
            // bar at 800.
            ActivejobDistanceInfoObj.value = Vector3.Distance(MyGameManager.instance.CurrActiveJobMinimapImage.transform.position, EnviorenmentScript.transform.position);
        }
    }
    void CloseThisMenu()
    {
        this.gameObject.SetActive(false);
    }
    public void FinishActiveJob()
    {
        MyGameManager.instance.FinishActiveJobAndDoWhatIsRequiredToBeDone();
    }
    void GoToSocialMedia(int addressSeq)
    {
        Application.OpenURL(socialMediaAddresses[addressSeq]);
    }
}
