using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Modules.CruiseControl;
using PELLANOR.VehiclePhysics2.Modules.Fuel;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using PELLANOR.VehiclePhysics2.Powertrain;
using PELLANOR.VehiclePhysics2.Sound.SoundComponents;
using PELLANOR.VehiclePhysics2.VehicleGUI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.EventSystems;

/// <summary>
/// Unity calls Awake, Start and Update on this MonoBehaviour by name, so renaming those methods
/// stops them from running.
/// </summary>
public class MyVehicleInputController : MonoBehaviour
{
    /// <summary>
    /// SerializeField keeps the private field hidden from other scripts while letting it be set in
    /// the Inspector and saved with the scene.
    /// </summary>
    [SerializeField]
    private bool testingOnKeyboard;
    /// <summary>
    /// Static, so other scripts can reach the controller without a scene reference. It holds only
    /// one object, however many controllers exist.
    /// </summary>
    public static MyVehicleInputController instance;
    [SerializeField]
    private Transform playerIcon;
    [SerializeField]
    private GameObject fifthWheelCamDisplayObj;
    [SerializeField]
    private RenderTexture rendTexForFifthWheelCam;
    [SerializeField]
    private AudioSource[] xtraAudioSourcesFromScene;
    private GameObject currTruckFifthWheelCamObj;
    private VehicleStatus currTruckSavedRecordFile;
    private int currTruckOrigIndex;
    private Transform currTruckT;
    private VehicleController currTruckVCScript;
    private Rigidbody currTruckRB;
    private VehicleProfiles currTruckVProfScript;
    /// <summary>
    /// HideInInspector removes the field from the Inspector but does not stop serialization. Being
    /// public, other scripts can still set it.
    /// </summary>
    [HideInInspector]
    public MyVehicleFunctions currTruckVFScript;
    private MyVehicleActiveParts currTruckAVPScript;
    private Transform currTruckExitPoint;
    private TransmissionComponent currTransmissionScript;
    private EngineComponent currEngineScript;
    [HideInInspector]
    public MyCameraChanger currCamChangerScript;
    private EngineBrakeComponent currEngineBrakeSoundScript;
    private TrailerHitchModule currTruckHitchSystem;
    private GameObject currTruckRainTrailEffectObj;
    private GameObject currTruckSleepCabDriverObj;
    private UnluckAnimatedMesh[] currTruckFlagsScripts;
    private int currFlagAnimObjIndex;
    private float flagLowSpeedThreshold;
    private CruiseControlModule currCruiseControlSystem;
    private MyVehicleDirtManager currTruckDirtMangScript;
    private bool truckIsReadyToDrive;
    private VehicleStatus currTrailerSavedRecordFile;
    private TrailerModule currTrailerSystem;
    private TrailerModule possibleTrailerToConnModule;
    private MyTrailerStandAndCables currTrailerStandCablesScript;
    private VehicleProfiles currTrailerVProfScript;
    private MyTrailerFunctions currTrailerVFScript;
    private MyVehicleActiveParts currTrailerAVPScript;
    private Transform currTrailerT;
    private bool currTruckTrailerAttached;
    private MyVehicleDirtManager currTrailerDirtMangScript;
    private GameObject currTrailerRainTrailEffectObj;
    private FuelModule currFuelSystem;
    private GameObject[] currTruckBrakeLights;
    private GameObject[] currVehicleHighBeamFlashLights;
    private GameObject[] currTrailerBrakeLights;
    private Transform newTruckToDrive;
    private bool cruiseControlConsumpMultiplierAdded;
    [HideInInspector]
    public bool itsRainingAtTheMoment;
    private string mechFuncPrefix;
    private float exitVehicleSpeedThreshold;
    [HideInInspector]
    public float deadzone;
    public MyMobileInputButton[] allMobileInputButtons;
    [SerializeField]
    private Button[] allFunctionButtons;
    private int[] allFuncStatus;
    private int currGearMode;
    private int[] manTransGearButtIndexes;
    private int[] autoTransGearButtIndexes;
    /// <summary>
    /// Jagged array: each inner array is allocated separately and can have its own length.
    /// </summary>
    private int[][] bothTransmissionGearButtIndexes;
    [SerializeField]
    private AudioSource gearUpChangeSound;
    [SerializeField]
    private AudioSource gearDownChangeSound;
    [SerializeField]
    private Button[] allVehicleLightsButtons;
    [HideInInspector]
    public int[] allVehicleLightsStatus;
    public GameObject[] allOnScreenWarnLights;
    [SerializeField]
    private GameObject emergencyFuelMenu;
    [SerializeField]
    private GameObject normalFuelMenu;
    private Color disabledColor;
    private Color enabledColor;
    [SerializeField]
    private GameObject[] PaddleSlidersGO;
    [SerializeField]
    private Image[] PaddleSlidersImages;
    private int currPedalsControlIndex;
    private bool ThrottleIsUnlocked;
    [SerializeField]
    private GameObject[] SteeringControls;
    private int currSteeringControlIndex;
    [SerializeField]
    private MySteeringWheel steeringWheelScript;
    [SerializeField]
    private MyJoystick steeringJoyStickScript;
    private float newSteerButtsValue;
    [SerializeField]
    private DigitalGauge digitalGearGauge;
    [SerializeField]
    private DigitalGauge digitalSpeedGauge;
    [SerializeField]
    private AnalogGauge analogRPMGauge;
    [SerializeField]
    private Image myFuelGauge;
    [SerializeField]
    private Image myEngineTempGuage;
    private float myMilageConvertfactor;
    [ColorHtmlProperty]
    public Color32[] engineTempGuageColours;
    private int driverCurrPosStatus;
    [SerializeField]
    private Transform myDriver;
    [SerializeField]
    private MyTruckDriver truckDriverScript;
    [SerializeField]
    private AudioSource TruckDoorSound;
    [SerializeField]
    private GameObject teleportDriverFadeInObj;
    private bool teleportingDriverToActiveTruck;
    [SerializeField]
    private GameObject openTeleportDriverMenuButtonObj;
    [SerializeField]
    private SettingsMenu settingsMenuScript;
    [SerializeField]
    private VehiclesManager vehiclesMangScript;
    [SerializeField]
    private MyNavigationManager myNaviMangScript;
    [ColorHtmlProperty]
    [SerializeField]
    private Color32[] VipersButtonColours;
    [SerializeField]
    private GameObject SteeringControlsObj;
    [SerializeField]
    private GameObject ButtonsControlsObj;
    [SerializeField]
    private GameObject miniMapSmallScreenCircleObj;
    private bool itsUnityEditorOrAndroid;
    private bool brakeLightsWasOn;
    private bool highBeamFlashWasOn;
    [SerializeField]
    private GameObject driveToDestMsgObj;
    [SerializeField]
    private Button openWashMenuButton;
    [SerializeField]
    private GameObject washMenuObj;
    [SerializeField]
    private Button washMenuOKButton;
    [SerializeField]
    private Button washMenuCancelButton;
    private int washVehiclePrice;
    private MyWashSystem currWashSystemScriptForActiveVehicles;
    [SerializeField]
    private Button takeScreenShotButton;
    [SerializeField]
    private Canvas[] AllUIDisplaysCanvases;
    [SerializeField]
    private GameObject screenShotSavedMsg;
    private string ScreenShotsFolderName;

    /// <summary>
    /// The wash bay shows the wash button while the active truck is in it; leaving the bay closes
    /// the wash menu too.
    /// </summary>
    public void ChangeOpenWashMenuButtObjStatus(bool newStatus)
    {
        openWashMenuButton.gameObject.SetActive(newStatus);
        if (!newStatus)
        {
            ChangeWashMenuObjStatus(false);
        }
    }

    private void ChangeWashMenuObjStatus(bool newStatus)
    {
        washMenuObj.SetActive(newStatus);
    }

    public void AssignCurrWashSystemScriptForActiveVehicles(MyWashSystem newWashSystemScriptForActiveVehicles)
    {
        currWashSystemScriptForActiveVehicles = newWashSystemScriptForActiveVehicles;
    }

    /// <summary>
    /// The wash is paid for the truck and each trailer it tows, from the player's cash; with too
    /// little cash nothing is washed and the menu stays open.
    /// </summary>
    private void StartWashing()
    {
        int washPrice = washVehiclePrice * GetCurrActiveVehiclesTotalCountForWashSystem();
        if (MyGameManager.instance.playerRecordFile.playerCash < washPrice)
        {
            Debug.Log("Not Enough Cash To Wash !");
            return;
        }

        MyGameManager.instance.AddRemoveCash(-washPrice);
        MyGameManager.instance.SavePlayerCashAndFile();
        ChangeWashMenuObjStatus(false);
        StartCoroutine(StartWashRoutine());
    }

    private int GetCurrActiveVehiclesTotalCountForWashSystem()
    {
        return 1 + currTruckVCScript.totalConnectedTrailers;
    }
    
    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// The truck is held in the bay while it is washed, then it and its trailer are clean.
    /// </summary>
    private IEnumerator StartWashRoutine()
    {
        Global.IsWashingNow = true;
        ChangeActiveTruckBrakeStatus(true);

        yield return new WaitForSeconds(3f);

        currTruckDirtMangScript.SetReqdDirtOpacity(0f);
        if (currTruckTrailerAttached)
        {
            currTrailerDirtMangScript.SetReqdDirtOpacity(0f);
        }

        ChangeActiveTruckBrakeStatus(false);
        Global.IsWashingNow = false;
    }

    /// <summary>
    /// The controls as the player holds them: the selected steering control (or the keyboard when
    /// testing), past the dead zone and scaled by the sensitivity.
    /// </summary>
    public float Steering
    {
        get
        {
            float rawSteering;
            if (testingOnKeyboard || currSteeringControlIndex == 3)
            {
                rawSteering = Input.GetAxis("Horizontal");
            }
            else if (currSteeringControlIndex == 0)
            {
                rawSteering = steeringWheelScript.GetClampedValue();
            }
            else if (currSteeringControlIndex == 1)
            {
                rawSteering = newSteerButtsValue;
            }
            else if (currSteeringControlIndex == 2)
            {
                rawSteering = Input.acceleration.x;
            }
            else
            {
                rawSteering = steeringJoyStickScript.inputVector.x;
            }
            return Mathf.Abs(rawSteering) < deadzone ? 0f : Mathf.Clamp(rawSteering * steeringSensitivitySliderValue, -1f, 1f);
        }
    }
    /// <summary>
    /// The on-screen pedals, or the keyboard's up and down; a forced brake locks the throttle.
    /// </summary>
    public float Throttle
    {
        get
        {
            if (!ThrottleIsUnlocked)
            {
                return 0f;
            }
            if (testingOnKeyboard || currPedalsControlIndex != 0)
            {
                return Mathf.Clamp01(Input.GetAxis("Vertical"));
            }
            return allMobileInputButtons[0].PedalValue;
        }
    }

    public float Brakes
    {
        get
        {
            if (!ThrottleIsUnlocked)
            {
                return 1f;
            }
            if (testingOnKeyboard || currPedalsControlIndex != 0)
            {
                return Mathf.Clamp01(-Input.GetAxis("Vertical"));
            }
            return allMobileInputButtons[1].PedalValue;
        }
    }
    public float Handbrake { get { return allFuncStatus[2]; } }
    /// <summary>
    /// The pedals as PELLANOR's swap-in-reverse has them: in reverse the throttle and the brake
    /// change places.
    /// </summary>
    public float InputSwappedThrottle { get { return currTransmissionScript != null && currTransmissionScript.Gear < 0 ? Brakes : Throttle; } }
    public float InputSwappedBrakes { get { return currTransmissionScript != null && currTransmissionScript.Gear < 0 ? Throttle : Brakes; } }
    public bool Horn { get { return allMobileInputButtons[8].isPressed; } }

    /// <summary>
    /// 0 the truck, 1 its trailer; null when there is none.
    /// </summary>
    public Transform GetReqdActiveVehicle(int vehicleTypeIndex)
    {
        return vehicleTypeIndex == 0 ? currTruckT : currTrailerT;
    }
    public int GetReqdActiveVehicleOrigIndex(int vehicleTypeIndex)
    {
        return vehicleTypeIndex == 0 ? currTruckOrigIndex : currTrailerVProfScript != null ? currTrailerVProfScript.ThisVehicleOrigArrayIndex : -1;
    }
    public MyVehicleActiveParts GetActivePartScript()
    {
        return currTruckAVPScript;
    }

    /// <summary>
    /// km/h, negative in reverse.
    /// </summary>
    public float GetCurrVehicleSpeed()
    {
        return currTruckVCScript.Speed * 3.6f;
    }

    public string GetCurrGearName() 
    {
        return currTransmissionScript.Gear < 0 ? "R" : currTransmissionScript.Gear == 0 ? "N" : currTransmissionScript.Gear.ToString();
    }

    /// <summary>
    /// Litres in the tank; none before the driver has had a truck (the fuel pump's menu reads it
    /// as the scene loads).
    /// </summary>
    public float GetCurrFuellevel() 
    {
        return currFuelSystem != null ? currFuelSystem.amount : 0f;
    }
    public float GetCurrFuelPercent()
    {
        return currFuelSystem.FuelPct;
    }
    public float GetCurrEngineRPM()
    {
        return currEngineScript.RPM;
    }
    public float GetCurrEngineRPMPercent() 
    {
        return currEngineScript.RPM / currEngineScript.revLimiterRPM;
    }

    /// <summary>
    /// Degrees C: the engine warms toward 80, and up to 120 at the rev limiter, while it runs, and
    /// cools toward 20 when it is off.
    /// </summary>
    float currEngineTemp = 20f;
    public float GetCurrEngineTemp()
    {
        return currEngineTemp;
    }

    public float GetCurrEngineTempPercent()
    {
        return Mathf.InverseLerp(20f, 130f, currEngineTemp);
    }

    /// <summary>
    /// From the first colour when cold to the last when hot.
    /// </summary>
    public Color32 GetEngineTempGuageColour()  
    {
        return Color32.Lerp(engineTempGuageColours[0], engineTempGuageColours[engineTempGuageColours.Length - 1], GetCurrEngineTempPercent());
    }

    /// <summary>
    /// True when the engine is hot enough for its warning light.
    /// </summary>
    private bool GetCurrEngineTempStatus()
    {
        return GetCurrEngineTempPercent() > 0.85f;
    }

    /// <summary>
    /// True when the tank is low enough for its warning light.
    /// </summary>
    private bool GetCurrFuelStatus()
    {
        return GetCurrFuelPercent() < 0.15f;
    }


    /// <summary>
    /// Awake runs once when the object loads, before Start on any object in the same scene.
    /// </summary>
    private void Awake()
    {
        instance = this;
        CheckAppPlatform();

        allFuncStatus = new int[allFunctionButtons.Length];
        allVehicleLightsStatus = new int[allVehicleLightsButtons.Length];
        mechFuncPrefix = "MechFunc";

        // A button's own colour shows a function that is on, its disabled colour one that is off.
        enabledColor = allFunctionButtons[0].image.color;
        disabledColor = allFunctionButtons[0].colors.disabledColor;

        // Indexes in allMobileInputButtons: gear up and down for the manual gearbox, drive and
        // reverse for the automatic one, in the order of the settings' transmission types.
        manTransGearButtIndexes = new int[] { 4, 5 };
        autoTransGearButtIndexes = new int[] { 6, 7 };
        bothTransmissionGearButtIndexes = new int[][] { autoTransGearButtIndexes, manTransGearButtIndexes };

        // Speeds are km/h; 1 shows them in km/h and counts the mileage in km.
        myMilageConvertfactor = 1f;
        exitVehicleSpeedThreshold = MyGameManager.instance.MinSpeedRequiredToEnterExitVehicle;
        deadzone = 0.05f;
        ThrottleIsUnlocked = true;

        // -1 on foot, 0 in the driving seat, 1 in the sleep cab.
        driverCurrPosStatus = -1;

        // A wash costs this for the truck and for each trailer; screenshots go into this folder
        // of the data folder.
        washVehiclePrice = 100;
        ScreenShotsFolderName = "Screenshots";
    }

    private void CheckAppPlatform()
    {
        itsUnityEditorOrAndroid = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.LinuxEditor;
    }

    /// <summary>
    /// Start runs once before this component's first Update, and only if the component is enabled.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < allFunctionButtons.Length; i++)
        {
            // A copy of the loop index for each listener.
            int newFuncIndex = i;
            allFunctionButtons[i].onClick.AddListener(delegate { OperateMechFunctions(newFuncIndex); });
        }

        for (int i = 0; i < allVehicleLightsButtons.Length; i++)
        {
            int newLightIndex = i;
            allVehicleLightsButtons[i].onClick.AddListener(delegate { OperateLights(newLightIndex); });
        }

        // The control settings the player kept. The settings menu reads the transmission choices
        // from its own dropdowns, so they show the kept ones before it opens.
        SelectSteeringType(PlayerPrefs.GetInt("SteeringControlType"));
        SelectPedalsType(PlayerPrefs.GetInt("PedalsControlType"));
        ChangeSteeringSensitivity(PlayerPrefs.GetFloat("SteeringSensitivity", 1f));
        settingsMenuScript.TransmissionTypes.value = PlayerPrefs.GetInt("TransmissionType");
        settingsMenuScript.autoTranssGearSkipOptions.value = PlayerPrefs.GetInt("AutoTransGearSkip");
        ChangeTransmissionType();

        // On foot: no driving controls, and the door and sleep cab buttons wait for a truck.
        ChangeVehicleControlsStatus(false);
        allFunctionButtons[14].gameObject.SetActive(false);
        allFunctionButtons[15].gameObject.SetActive(false);

        StartCoroutine(CheckWarningLights());

        openWashMenuButton.onClick.AddListener(delegate { ChangeWashMenuObjStatus(true); });
        washMenuOKButton.onClick.AddListener(StartWashing);
        washMenuCancelButton.onClick.AddListener(delegate { ChangeWashMenuObjStatus(false); });
        takeScreenShotButton.onClick.AddListener(TakeScreenshot);

        // A truck set active for the start before this Start.
        GetSetNewVehicle();

        StartCoroutine(PlaceDriverAsRecorded());
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// The driver is where the record left him: in the seat or the sleep cab of the truck he was
    /// in (the level's, or a job's the record names), its door button at hand, else on foot.
    /// </summary>
    private IEnumerator PlaceDriverAsRecorded()
    {
        // The truck's own Start runs first.
        yield return null;

        if (MyGameManager.instance.playerRecordFile.driverCurrPosStatus != -1)
        {
            Transform truckToEnter = MyReferencesManager.instance.TruckController.transform;
            int[] recordedVehicleIndexes = MyGameManager.instance.playerRecordFile.activeVehicleIndexes;
            bool inAJobsTruck = MyGameManager.instance.playerRecordFile.activeJobValues != null && recordedVehicleIndexes != null && recordedVehicleIndexes[0] != -1;
            if (inAJobsTruck)
            {
                //a job's truck, once the job has made it, and the truck's own Start has run...
                yield return new WaitUntil(() => JobManager.instance.connJobVehicle != null);
                yield return null;
                truckToEnter = MyGameManager.instance.actualInstantiatedTrucks[recordedVehicleIndexes[0]].transform;
            }
            ChangeEnterVehicleButtStatus(true, truckToEnter);
            MechFunc14(false, MyGameManager.instance.playerRecordFile.driverCurrPosStatus);

            if (inAJobsTruck)
            {
                //the job's route runs from the job's truck, once the map icon follows it...
                yield return null;
                MyNavigationManager.instance.ReCalculateCurrDestRoute();
            }
        }
    }

    /// <summary>
    /// The active truck's state is saved as the level scene goes and as the game ends.
    /// </summary>
    private void OnDisable()
    {
        if (currTruckT == null)
        {
            return;
        }

        SaveCurrVehiclesStatus();
    }

    /// <summary>
    /// Instance field declared between methods; it starts at 0 until something assigns it.
    /// </summary>
    float steeringSensitivitySliderValue;
    /// <summary>
    /// Update runs once per rendered frame, so anything done here runs more often at higher frame
    /// rates unless it is scaled by frame time.
    /// </summary>
    private void Update()
    {
        if (currTruckVCScript == null)
        {
            return;
        }

        currEngineTemp = Mathf.MoveTowards(currEngineTemp, currEngineScript.IsRunning ? 80f + 40f * GetCurrEngineRPMPercent() : 20f, Time.deltaTime);
        currTruckSavedRecordFile.dashDisplayMilage += Mathf.Abs(GetCurrVehicleSpeed()) * myMilageConvertfactor * Time.deltaTime / 3600f;

        // The road's dirt builds up on the truck as it goes: fully dirty after some 10 km.
        currTruckDirtMangScript.SetReqdDirtOpacity(Mathf.Min(currTruckDirtMangScript.GetCurrDirtOpacity() + Mathf.Abs(GetCurrVehicleSpeed()) * Time.deltaTime / 36000f, 1f));

        if (allFuncStatus[1] == 1 && GetCurrFuellevel() <= 0f)
        {
            ActiveVehicleOutOfFuel();
        }

        // Out of the driving seat nobody works the pedals.
        if (driverCurrPosStatus != 0)
        {
            currTruckVCScript.input.Throttle = 0f;
            currTruckVCScript.input.Brakes = 0f;
            return;
        }

        if (currSteeringControlIndex == 1)
        {
            // The tap buttons turn the wheel over half a second, and it comes back when let go.
            newSteerButtsValue = Mathf.MoveTowards(newSteerButtsValue, allMobileInputButtons[3].isPressed ? 1f : allMobileInputButtons[2].isPressed ? -1f : 0f, Time.deltaTime * 2f);
        }

        if (currGearMode == 1)
        {
            if (allMobileInputButtons[manTransGearButtIndexes[0]].hasBeenClicked)
            {
                currTruckVCScript.input.ShiftUp = true;
                gearUpChangeSound.Play();
            }
            if (allMobileInputButtons[manTransGearButtIndexes[1]].hasBeenClicked)
            {
                currTruckVCScript.input.ShiftDown = true;
                gearDownChangeSound.Play();
            }
        }
        else if (Mathf.Abs(GetCurrVehicleSpeed()) < 1f)
        {
            // The automatic changes between drive and reverse only when the truck is almost still.
            if (allMobileInputButtons[autoTransGearButtIndexes[0]].hasBeenClicked && currTransmissionScript.Gear < 0)
            {
                currTransmissionScript.ShiftInto(0);
                gearUpChangeSound.Play();
                ChangeGearButtonsColour();
            }
            if (allMobileInputButtons[autoTransGearButtIndexes[1]].hasBeenClicked && currTransmissionScript.Gear >= 0)
            {
                currTransmissionScript.ShiftInto(-1);
                gearDownChangeSound.Play();
                ChangeGearButtonsColour();
            }
        }

        // The brake lets the cruise control go.
        if (allFuncStatus[4] == 1 && Brakes > 0f)
        {
            MechFunc4(0);
        }

        currTruckVCScript.input.Steering = Steering;
        currTruckVCScript.input.Throttle = Throttle;
        currTruckVCScript.input.Brakes = Brakes;
        currTruckVCScript.input.Handbrake = Handbrake;
        currTruckVCScript.input.Horn = Horn;

        CheckAllGauges();
        CheckAbsAndTcsActivations();
        CheckEngineBrakeRBDrag();
        CheckNormalBrakeLights(Brakes > 0f);
        CheckHighBeamFlash(allMobileInputButtons[9].isPressed);
        currTruckVFScript.SetMyLights(0, currTransmissionScript.Gear < 0);
        if (currTruckTrailerAttached)
        {
            currTrailerVFScript.SetMyLights(0, currTransmissionScript.Gear < 0);
        }
        CheckExitAndDetachTrButtons();
    }

    /// <summary>
    /// A function button's click. Functions 0 to 5 and 14 take values; the others are called by
    /// name, and 6 to 8 have none.
    /// </summary>
    private void OperateMechFunctions(int funcIndex)
    {
        switch (funcIndex)
        {
            case 0: MechFunc0(); break;
            case 1: MechFunc1(allFuncStatus[1] == 1 ? 0 : 1); break;
            case 2: MechFunc2(); break;
            case 3: MechFunc3(); break;
            case 4: MechFunc4(); break;
            case 5: MechFunc5(); break;
            case 14: MechFunc14(true, driverCurrPosStatus == -1 ? 0 : -1); break;
            default: Invoke(mechFuncPrefix + funcIndex, 0f); break;
        }
    }

    /// <summary>
    /// newStatus 2 switches the light over, 0 and 1 set it. 0 head lights (and the tail lights),
    /// 1 high beam, 2 fog, 3 beacon, 4 cabin light, 5 left and 6 right indicator, 7 hazard lights.
    /// </summary>
    private void OperateLights(int lightIndex, int newStatus = 2)
    {
        allVehicleLightsStatus[lightIndex] = newStatus == 2 ? 1 - allVehicleLightsStatus[lightIndex] : newStatus;
        bool lightIsOn = allVehicleLightsStatus[lightIndex] == 1;

        switch (lightIndex)
        {
            case 0:
                currTruckVFScript.SetMyLights(6, lightIsOn);
                currTruckVFScript.SetMyLights(2, lightIsOn);
                if (currTruckTrailerAttached)
                {
                    currTrailerVFScript.SetMyLights(2, lightIsOn);
                }
                break;
            case 1:
                currTruckVFScript.SetMyLights(5, lightIsOn);
                break;
            case 2:
                currTruckVFScript.SetMyLights(8, lightIsOn);
                break;
            case 3:
                currTruckVFScript.SetMyLights(9, lightIsOn);
                break;
            case 4:
                currTruckVFScript.SetMyLights(10, lightIsOn);
                break;
            default:
                // One indicator at a time; the truck's blinker routines flash the lamps.
                DisEngageIndicators();
                if (lightIsOn)
                {
                    int blinkerIndex = lightIndex - 5;
                    allVehicleLightsStatus[lightIndex] = 1;
                    currTruckVFScript.currBlinkersStatus[blinkerIndex] = true;
                    currTruckVFScript.gameObject.SendMessage(new[] { "OnLeftIndicatorActive", "OnRightIndicatorActive", "OnHazardLightActive" }[blinkerIndex], null);
                    currTruckVFScript.StartCoroutine(new[] { "PlayLeftBlinkers", "PlayRightBlinkers", "PlayBothBlinkers" }[blinkerIndex]);

                    // The trailer's side flashes while the truck's status for it stays on (its
                    // light slots 3 left, 4 right); the hazard lights have no trailer side.
                    if (currTruckTrailerAttached && blinkerIndex < 2)
                    {
                        currTrailerVFScript.SetMyLights(blinkerIndex + 3, true);
                        currTrailerVFScript.StartCoroutine("PlayBlinkers", blinkerIndex + 3);
                    }
                }
                break;
        }

        allVehicleLightsButtons[lightIndex].image.color = lightIsOn ? enabledColor : disabledColor;
    }
    
    /// <summary>
    /// 0 wheel, 1 tap buttons, 2 tilt, 3 keyboard, 4 mouse (on the on-screen joystick), the
    /// settings' order.
    /// </summary>
    public void SelectSteeringType(int newSteeringTypeIndex)
    {
        currSteeringControlIndex = newSteeringTypeIndex;
        PlayerPrefs.SetInt("SteeringControlType", newSteeringTypeIndex);

        for (int i = 0; i < SteeringControls.Length; i++)
        {
            SteeringControls[i].SetActive(i == newSteeringTypeIndex);
        }
        newSteerButtsValue = 0f;
    }

    /// <summary>
    /// 0 on-screen pedals, 1 keyboard, 2 keyboard and mouse, the settings' order.
    /// </summary>
    public void SelectPedalsType(int NewPedalsType)
    {
        currPedalsControlIndex = NewPedalsType;
        PlayerPrefs.SetInt("PedalsControlType", NewPedalsType);

        for (int i = 0; i < PaddleSlidersGO.Length; i++)
        {
            PaddleSlidersGO[i].SetActive(i == NewPedalsType);
        }
    }

    /// <summary>
    /// An empty tank stops the engine and offers the emergency fuel.
    /// </summary>
    private void ActiveVehicleOutOfFuel() 
    {
        MechFunc1(0);
        emergencyFuelMenu.SetActive(true);
    }

    /// <summary>
    /// Emergency fuel is a quarter of the tank, enough to reach a pump.
    /// </summary>
    public void RefillEmergencyFuel()   
    {
        RefillFuelWithSelectedAmount(currFuelSystem.capacity * 0.25f);
        emergencyFuelMenu.SetActive(false);
    }

    /// <summary>
    /// Litres into the tank, no more than it holds.
    /// </summary>
    public void RefillFuelWithSelectedAmount(float newAmountToAdd)  
    {
        currFuelSystem.amount = Mathf.Min(currFuelSystem.amount + newAmountToAdd, currFuelSystem.capacity);
    }

    public void ChangeNormalFuelMenuStatus(bool newStatus)
    {
        normalFuelMenu.SetActive(newStatus);
    }

    /// <summary>
    /// Wipers: off, slow and fast in turn; the button takes the colour of the speed.
    /// </summary>
    private void MechFunc0(bool increamentSpeed = true) 
    {
        allFuncStatus[0] = (allFuncStatus[0] + (increamentSpeed ? 1 : VipersButtonColours.Length - 1)) % VipersButtonColours.Length;
        currTruckVFScript.SetVipersSpeed(allFuncStatus[0]);
        allFunctionButtons[0].image.color = VipersButtonColours[allFuncStatus[0]];
    }

    /// <summary>
    /// The engine: 1 on, 0 off.
    /// </summary>
    private void MechFunc1(int newStatus = 1, bool needStarterSound = true) 
    {
        allFuncStatus[1] = newStatus;
        if (newStatus == 1)
        {
            EngineSwitchedOn();
        }
        else
        {
            EngineSwitchedOff();
        }
        allFunctionButtons[1].image.color = newStatus == 1 ? enabledColor : disabledColor;
    }

    /// <summary>
    /// The running engine keeps the low beams on.
    /// </summary>
    private void EngineSwitchedOn()
    {
        currEngineScript.StartEngine();
        currTruckVFScript.SetMyLights(7, true);
    }

    private void EngineSwitchedOff()
    {
        currEngineScript.StopEngine();
        currTruckVFScript.SetMyLights(7, false);
    }

    /// <summary>
    /// The hand brake; newStatus 2 switches it over, 0 and 1 set it.
    /// </summary>
    private void MechFunc2(int newStatus = 2) 
    {
        allFuncStatus[2] = newStatus == 2 ? 1 - allFuncStatus[2] : newStatus;
        currTruckVFScript.SetHandBrakeLeverStatus(allFuncStatus[2]);
        allFunctionButtons[2].image.color = allFuncStatus[2] == 1 ? enabledColor : disabledColor;
    }
    
    /// <summary>
    /// The tag lift, up or down.
    /// </summary>
    private void MechFunc3(int newStatus = 2) 
    {
        allFuncStatus[3] = newStatus == 2 ? 1 - allFuncStatus[3] : newStatus;
        currTruckVFScript.SetTagLift(allFuncStatus[3] == 1);
        allFunctionButtons[3].image.color = allFuncStatus[3] == 1 ? enabledColor : disabledColor;
    }
    
    /// <summary>
    /// Cruise control holds the speed the truck had when it was set.
    /// </summary>
    private void MechFunc4(int newStatus = 2) 
    {
        allFuncStatus[4] = newStatus == 2 ? 1 - allFuncStatus[4] : newStatus;
        currCruiseControlSystem.setSpeed = allFuncStatus[4] == 1 ? Mathf.Abs(currTruckVCScript.Speed) : 0f;
        allFunctionButtons[4].image.color = allFuncStatus[4] == 1 ? enabledColor : disabledColor;
    }

    /// <summary>
    /// The engine brake, worked by CheckEngineBrakeRBDrag while it is on.
    /// </summary>
    private void MechFunc5(int newStatus = 2) 
    {
        allFuncStatus[5] = newStatus == 2 ? 1 - allFuncStatus[5] : newStatus;
        allFunctionButtons[5].image.color = allFuncStatus[5] == 1 ? enabledColor : disabledColor;
    }
    
    /// <summary>
    /// The next camera.
    /// </summary>
    public void MechFunc9() 
    {
        currCamChangerScript.DisableAllCameras(driverCurrPosStatus);
        currCamChangerScript.EnableNextOrSelectedCamera();
    }

    /// <summary>
    /// The full-screen navigation map.
    /// </summary>
    private void MechFunc10() 
    {
        myNaviMangScript.ShowFullScreenNavigation();
    }

    /// <summary>
    /// The truck's secondary (mirror) cameras, on or off.
    /// </summary>
    private void MechFunc11()
    {
        allFuncStatus[11] = 1 - allFuncStatus[11];
        currTruckVFScript.ChangeAllSecondaryCamsObjStatus(allFuncStatus[11] == 1);
        allFunctionButtons[11].image.color = allFuncStatus[11] == 1 ? enabledColor : disabledColor;
    }

    /// <summary>
    /// Couples the trailer at the fifth wheel: the truck tows it, its lights follow the truck's,
    /// and a trailer set to work on its own raises its stand and connects its cables.
    /// </summary>
    private void MechFunc12()
    {
        currTruckHitchSystem.AttachTrailer(possibleTrailerToConnModule);
        GetSetTrailerValues();
        currTruckVProfScript.ConnectedTrailer = currTrailerT;
        currTrailerVFScript.AssignConnTruckValues(currTruckVFScript);
        currTrailerVFScript.SetMyLights(2, allVehicleLightsStatus[0] == 1);

        allFuncStatus[16] = allFuncStatus[17] = currTrailerStandCablesScript.autoOperationIsSelected ? 1 : 0;
        allFunctionButtons[16].image.color = allFunctionButtons[17].image.color = allFuncStatus[16] == 1 ? enabledColor : disabledColor;
        SaveCurrVehiclesStatus();
    }

    /// <summary>
    /// Uncouples the trailer: it goes dark, and a trailer set to work on its own disconnects its
    /// cables and lowers its stand.
    /// </summary>
    public void MechFunc13()
    {
        currTrailerVFScript.StopCoroutine("PlayBlinkers");
        currTrailerVFScript.SwitchOffAllLights();
        currTruckHitchSystem.DetachTrailer();
        currTruckVProfScript.ConnectedTrailer = null;
        GetSetTrailerValues();

        allFuncStatus[16] = allFuncStatus[17] = 0;
        SaveCurrVehiclesStatus();
    }

    /// <summary>
    /// Where the driver goes: -1 out of the truck, 0 into the driving seat, 1 into the sleep cab.
    /// </summary>
    public void MechFunc14(bool needDoorSound, int driverNewPosStatus)
    {
        if (driverNewPosStatus == -1)
        {
            ExitTheVehicle();
        }
        else if (driverCurrPosStatus == -1)
        {
            EnterTheVehicle(needDoorSound, driverNewPosStatus);
        }
        else
        {
            driverCurrPosStatus = driverNewPosStatus;
            MyGameManager.instance.playerRecordFile.driverCurrPosStatus = driverCurrPosStatus;
            SaveLoadSystem.SaveRecordForGame(MyGameManager.instance.playerRecordFile);   //the record keeps where the driver is, for the next start
            StartCoroutine(CheckDriverPosition());
        }
    }

    /// <summary>
    /// From the driving seat to the sleep cab and back.
    /// </summary>
    private void MechFunc15() 
    {
        MechFunc14(false, driverCurrPosStatus == 1 ? 0 : 1);
    }

    /// <summary>
    /// The coupled trailer's stand, raised or lowered by hand.
    /// </summary>
    private void MechFunc16() 
    {
        allFuncStatus[16] = 1 - allFuncStatus[16];
        if (allFuncStatus[16] == 1)
        {
            currTrailerStandCablesScript.RaiseTrailerStand();
        }
        else
        {
            currTrailerStandCablesScript.LowerTrailerStand();
        }
        allFunctionButtons[16].image.color = allFuncStatus[16] == 1 ? enabledColor : disabledColor;
    }

    /// <summary>
    /// The coupled trailer's air and electric cables, connected to the truck or taken off by hand.
    /// </summary>
    private void MechFunc17() 
    {
        allFuncStatus[17] = 1 - allFuncStatus[17];
        if (allFuncStatus[17] == 1)
        {
            currTrailerStandCablesScript.ConnectCables();
        }
        else
        {
            currTrailerStandCablesScript.DissConnectCables();
        }
        allFunctionButtons[17].image.color = allFuncStatus[17] == 1 ? enabledColor : disabledColor;
    }

    private void MechFunc18() 
    {
        
    }

    private void MechFunc19() 
    {

    }

    private void MechFunc20()
    {

    }

    private void MechFunc21()
    {

    }

    private void MechFunc22()
    {

    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// The cab the driver is in, once the truck's saved settings are on.
    /// </summary>
    private IEnumerator CheckDriverPosition() 
    {
        while (!truckIsReadyToDrive)
        {
            yield return null;
        }

        if (driverCurrPosStatus == 1)
        {
            ApplySleepCabSettings();
        }
        else if (driverCurrPosStatus == 0)
        {
            ApplyDriveCabSettings();
        }
    }

    /// <summary>
    /// The automatic's drive and reverse buttons light up with the way the gear points.
    /// </summary>
    private void ChangeGearButtonsColour()
    {
        allMobileInputButtons[autoTransGearButtIndexes[0]].image.color = currTransmissionScript.Gear >= 0 ? enabledColor : disabledColor;
        allMobileInputButtons[autoTransGearButtIndexes[1]].image.color = currTransmissionScript.Gear < 0 ? enabledColor : disabledColor;
    }

    /// <summary>
    /// The truck's state is saved as the driver leaves it; the driver stands at its exit point.
    /// </summary>
    public void ExitTheVehicle()
    {
        SaveCurrVehiclesStatus();

        driverCurrPosStatus = -1;
        MyGameManager.instance.playerRecordFile.driverCurrPosStatus = driverCurrPosStatus;
        SaveLoadSystem.SaveRecordForGame(MyGameManager.instance.playerRecordFile);   //the record keeps where the driver is, for the next start

        ChangeVehicleControlsStatus(false);
        currTruckSleepCabDriverObj.SetActive(false);
        allFunctionButtons[15].gameObject.SetActive(false);
        currCamChangerScript.DisableAllCameras(driverCurrPosStatus);

        truckDriverScript.transform.SetPositionAndRotation(currTruckExitPoint.position, currTruckExitPoint.rotation);
        myDriver.gameObject.SetActive(true);
        truckDriverScript.enabled = true;
        truckDriverScript.DriverJoysticksObj.SetActive(true);
        openTeleportDriverMenuButtonObj.SetActive(true);

        TruckDoorSound.Play();
        currTruckVProfScript.DriverHasLeft();
    }

    /// <summary>
    /// The truck stops being the active one: its state saved, its lights and warnings off.
    /// </summary>
    public void ReleaseCurrVehicle()
    {
        SaveCurrVehiclesStatus();
        SwitchOffAnyAllLights();
        ResetWarningLights();

        currTruckVCScript.input.Throttle = 0f;
        currTruckVCScript.input.Brakes = 0f;
        possibleTrailerToConnModule = null;
        currTruckT = null;
        currTruckVCScript = null;
    }

    private void ResetWarningLights() 
    {
        for (int i = 0; i < allOnScreenWarnLights.Length; i++)
        {
            allOnScreenWarnLights[i].SetActive(false);
        }
    }

    private void SwitchOffAnyAllLights() 
    {
        DisEngageIndicators();
        currTruckVFScript.SwitchOffAllLights();
        if (currTruckTrailerAttached)
        {
            currTrailerVFScript.SwitchOffAllLights();
        }
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// Low fuel (0) and a hot engine (1), twice a second.
    /// </summary>
    private IEnumerator CheckWarningLights() 
    {
        while (true)
        {
            yield return VForestConstants.GetMyWait(0.5f);

            if (currTruckVCScript == null)
            {
                continue;
            }

            allOnScreenWarnLights[0].SetActive(GetCurrFuelStatus());
            allOnScreenWarnLights[1].SetActive(GetCurrEngineTempStatus());
        }
    }

    /// <summary>
    /// The truck in newTruckToDrive becomes the active one: its parts, the trailer it tows and
    /// its saved settings.
    /// </summary>
    private void GetSetNewVehicle()
    {
        currTruckT = newTruckToDrive;

        if (currTruckT == null)
        {
            return;
        }

        // The map's player icon follows the truck driven; the minimap camera and the routes follow the icon.
        MyGameController.instance.activePlayerVehicleBtn.GetComponent<FollowPosition>().ChangeObjectToFollow(currTruckT);

        currTruckVCScript = currTruckT.GetComponent<VehicleController>();
        currTruckRB = currTruckT.GetComponent<Rigidbody>();
        currTruckVProfScript = currTruckT.GetComponent<VehicleProfiles>();
        currTruckVFScript = currTruckT.GetComponent<MyVehicleFunctions>();
        currTruckAVPScript = currTruckT.GetComponent<MyVehicleActiveParts>();
        currTruckDirtMangScript = currTruckT.GetComponent<MyVehicleDirtManager>();
        currTruckExitPoint = currTruckT.Find("--> DriverExitPoint");
        currTransmissionScript = currTruckVCScript.powertrain.transmission;
        currEngineScript = currTruckVCScript.powertrain.engine;
        currCamChangerScript = currTruckT.GetComponentInChildren<MyCameraChanger>(true);
        currEngineBrakeSoundScript = (EngineBrakeComponent)currTruckVCScript.soundComponents.Find(s => s is EngineBrakeComponent);
        // The installed engine's and horn's sounds play through the truck's sound components.
        currEngineBrakeSoundScript.AssignMyClip(currTruckT.GetComponentInChildren<MyEngine>(true).engineBrakeClip);
        ((HornComponent)currTruckVCScript.soundComponents.Find(s => s is HornComponent)).clip = currTruckT.GetComponentInChildren<MyHorn>(true).hornClip;
        currTruckHitchSystem = currTruckVCScript.GetModule<TrailerHitchModule>(true);
        currCruiseControlSystem = currTruckVCScript.GetModule<CruiseControlModule>(true);
        currFuelSystem = currTruckVCScript.GetModule<FuelModule>(true);
        currTruckSleepCabDriverObj = currTruckT.Find("--> SleepCabDriver").gameObject;
        currTruckFifthWheelCamObj = currTruckT.Find("--> FifthWheelCam").gameObject;
        currTruckFifthWheelCamObj.GetComponent<Camera>().targetTexture = rendTexForFifthWheelCam;
        currTruckFlagsScripts = currTruckT.GetComponentsInChildren<UnluckAnimatedMesh>(true);
        currTruckBrakeLights = currTruckVFScript.myVehicleLights[1];
        currVehicleHighBeamFlashLights = currTruckVFScript.myVehicleLights[5];
        currTruckSavedRecordFile = currTruckVFScript.GetTruckRecordFile();
        currTruckOrigIndex = currTruckVProfScript.ThisVehicleOrigArrayIndex;

        DefaultRBDrag = currTruckRB.drag;
        EngineBreakRBDrag = DefaultRBDrag + 0.05f;
        truckIsReadyToDrive = false;

        GetSetTrailerValues();
        ChangeTransmissionType();

        StartCoroutine(ApplySavedSettings());
        StartCoroutine(ApplyActiveVehicleSoundGroupToAllExtAudiosInScene());
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// The functions, lights, fuel, window and seat that the truck's file keeps; a truck with no
    /// saved state starts with everything off.
    /// </summary>
    private IEnumerator ApplySavedSettings()
    {
        // The truck's own Start runs first.
        yield return null;

        bool stateIsSaved = currTruckSavedRecordFile.mechFuncStatus != null && currTruckSavedRecordFile.mechFuncStatus.Length == allFuncStatus.Length;
        int[] savedFuncStatus = stateIsSaved ? currTruckSavedRecordFile.mechFuncStatus : new int[allFuncStatus.Length];
        int[] savedLightsStatus = stateIsSaved ? currTruckSavedRecordFile.lightsFuncStatus : new int[allVehicleLightsStatus.Length];

        allFuncStatus = new int[allFunctionButtons.Length];
        while (allFuncStatus[0] != savedFuncStatus[0])
        {
            MechFunc0();
        }
        allFunctionButtons[0].image.color = VipersButtonColours[allFuncStatus[0]];
        MechFunc1(savedFuncStatus[1], false);
        MechFunc2(savedFuncStatus[2]);
        MechFunc3(savedFuncStatus[3]);
        MechFunc4(savedFuncStatus[4]);
        MechFunc5(savedFuncStatus[5]);
        allFuncStatus[11] = 1 - savedFuncStatus[11];
        MechFunc11();

        for (int i = 0; i < allVehicleLightsStatus.Length; i++)
        {
            OperateLights(i, savedLightsStatus[i]);
        }

        if (stateIsSaved)
        {
            currFuelSystem.amount = currTruckSavedRecordFile.fuelLevel;
            currTruckVFScript.OperateCabWindow(currTruckSavedRecordFile.cabWindowYPos != 0f ? 1 : 2);
            currTruckVFScript.SetDriverSeatPos(currTruckSavedRecordFile.driverSeatPos);
            // The file keeps the dirt from 0 to 100.
            currTruckDirtMangScript.SetReqdDirtOpacity(currTruckSavedRecordFile.dirtOpacityValue / 100f);
        }

        if (itsRainingAtTheMoment)
        {
            currTruckVFScript.ChangeMatsForRainEffectAndApplySettings(true);
        }

        // The trailer it towed, coupled again if it stands free, its stand and cables as they
        // were left.
        VehicleProfiles savedTrailerVProfScript = currTruckTrailerAttached ? null : System.Array.Find(FindObjectsOfType<VehicleProfiles>(), v => v.vehicleType == MyGameManager.VehicleType.Trailer
            && v.SaveLoadName == currTruckSavedRecordFile.connTrailerSaveLoadName && v.GetComponent<VehicleController>().modules.trailer.connectedVehicle == null);
        if (savedTrailerVProfScript != null)
        {
            currTruckT.GetComponentInChildren<FifthWheelCamCheck>().connectedToSavedTrailerInStart = true;
            SupplyNearbyTrailerToConnect(savedTrailerVProfScript.GetComponent<VehicleController>().modules.trailer);
            MechFunc12();
        }
        if (currTruckTrailerAttached && savedFuncStatus[16] != allFuncStatus[16])
        {
            MechFunc16();
        }
        if (currTruckTrailerAttached && savedFuncStatus[17] != allFuncStatus[17])
        {
            MechFunc17();
        }

        truckIsReadyToDrive = true;
    }
    
    /// <summary>
    /// The driver gets into the truck whose door he is at, into the driving seat (0) or the
    /// sleep cab (1).
    /// </summary>
    private void EnterTheVehicle(bool needDoorSound = true, int driverNewPosStatus = 0)
    {
        if (newTruckToDrive != currTruckT)
        {
            if (currTruckT != null)
            {
                ReleaseCurrVehicle();
            }
            GetSetNewVehicle();
        }

        if (needDoorSound)
        {
            TruckDoorSound.Play();
        }

        driverCurrPosStatus = driverNewPosStatus;
        MyGameManager.instance.playerRecordFile.driverCurrPosStatus = driverCurrPosStatus;
        MyGameManager.instance.playerRecordFile.activeVehicleIndexes = new int[] { MyGameManager.instance.actualInstantiatedTrucks.IndexOf(currTruckT.gameObject) };   //a job's truck, or -1 the level's
        SaveLoadSystem.SaveRecordForGame(MyGameManager.instance.playerRecordFile);   //the record keeps where the driver is, for the next start

        myDriver.gameObject.SetActive(false);
        truckDriverScript.enabled = false;
        truckDriverScript.DriverJoysticksObj.SetActive(false);
        openTeleportDriverMenuButtonObj.SetActive(false);
        allFunctionButtons[15].gameObject.SetActive(true);

        currTruckVProfScript.DriverHasArrived();
        StartCoroutine(CheckDriverPosition());
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// The scene's other sounds go through the active truck's engine sound mixer group.
    /// </summary>
    private IEnumerator ApplyActiveVehicleSoundGroupToAllExtAudiosInScene()
    {
        yield return null;

        AudioMixerGroup truckMixerGroup = currTruckT.GetComponentInChildren<SoldaTec.RealisticEngineSound>(true).audioMixGroup;
        for (int i = 0; i < xtraAudioSourcesFromScene.Length; i++)
        {
            xtraAudioSourcesFromScene[i].outputAudioMixerGroup = truckMixerGroup;
        }
    }

    /// <summary>
    /// The driver walks about the sleep cab with the joysticks; the driving controls are away.
    /// </summary>
    private void ApplySleepCabSettings() 
    {
        ChangeVehicleControlsStatus(false);
        currCamChangerScript.DisableAllCameras(driverCurrPosStatus);
        currTruckSleepCabDriverObj.SetActive(true);
        truckDriverScript.DriverJoysticksObj.SetActive(true);
    }

    private void ApplyDriveCabSettings() 
    {
        currTruckSleepCabDriverObj.SetActive(false);
        truckDriverScript.DriverJoysticksObj.SetActive(false);
        ChangeVehicleControlsStatus(true);
        currCamChangerScript.DisableAllCameras(driverCurrPosStatus);
        currCamChangerScript.EnableNextOrSelectedCamera(currCamChangerScript.currentCameraIndex);
    }

    /// <summary>
    /// The settings' transmission type: 0 automatic, 1 manual; each has its own gear buttons.
    /// </summary>
    public void ChangeTransmissionType()
    {
        currGearMode = settingsMenuScript.TransmissionTypes.value;
        PlayerPrefs.SetInt("TransmissionType", currGearMode);

        for (int m = 0; m < bothTransmissionGearButtIndexes.Length; m++)
        {
            for (int b = 0; b < bothTransmissionGearButtIndexes[m].Length; b++)
            {
                allMobileInputButtons[bothTransmissionGearButtIndexes[m][b]].gameObject.SetActive(m == currGearMode);
            }
        }

        ChangeAutoTransmissionGearSkipStatus();
    }

    /// <summary>
    /// The automatic skips gears (option 0) or takes them one by one (option 1); the truck's
    /// gearbox takes the type of both settings.
    /// </summary>
    public void ChangeAutoTransmissionGearSkipStatus()
    {
        PlayerPrefs.SetInt("AutoTransGearSkip", settingsMenuScript.autoTranssGearSkipOptions.value);

        if (currTransmissionScript == null)
        {
            return;
        }

        currTransmissionScript.transmissionType = currGearMode == 1 ? TransmissionComponent.TransmissionType.Manual
            : settingsMenuScript.autoTranssGearSkipOptions.value == 0 ? TransmissionComponent.TransmissionType.Automatic : TransmissionComponent.TransmissionType.AutomaticSequential;
        ChangeGearButtonsColour();
    }

    /// <summary>
    /// All indicators and hazard lights off.
    /// </summary>
    public void DisEngageIndicators()
    {
        currTruckVFScript.blinkersActive = new bool[3];
        // Cleared in place: a coupled trailer flashes while it reads its side on in this array.
        System.Array.Clear(currTruckVFScript.currBlinkersStatus, 0, currTruckVFScript.currBlinkersStatus.Length);
        currTruckVFScript.gameObject.SendMessage("OnIndicatorsDisEngaged", null);

        for (int i = 5; i < allVehicleLightsStatus.Length; i++)
        {
            allVehicleLightsStatus[i] = 0;
            allVehicleLightsButtons[i].image.color = disabledColor;
        }
    }

    public void ChangeVehicleControlsStatus(bool newStatus)
    {
        SteeringControlsObj.SetActive(newStatus);
        ButtonsControlsObj.SetActive(newStatus);
    }

    /// <summary>
    /// A forced brake holds the truck whatever the pedals say, and locks the throttle.
    /// </summary>
    public void ChangeActiveTruckBrakeStatus(bool newBrakeStatus)
    {
        ThrottleIsUnlocked = !newBrakeStatus;
    }

    /// <summary>
    /// The weather's rain on the truck the driver has: the rain materials and a new wiper sweep.
    /// </summary>
    public void ChangeRainStatus(bool newStatus)
    {
        itsRainingAtTheMoment = newStatus;
        if (currTruckVCScript != null)
        {
            currTruckVFScript.ChangeMatsForRainEffectAndApplySettings(newStatus);
        }
    }

    /// <summary>
    /// A truck's door zone shows the door button to the driver on foot, and hides it when he
    /// walks away.
    /// </summary>
    public void ChangeEnterVehicleButtStatus(bool newButtonStatus, Transform truckToEnter)
    {
        if (driverCurrPosStatus != -1)
        {
            return;
        }

        newTruckToDrive = newButtonStatus ? truckToEnter : currTruckT;
        allFunctionButtons[14].gameObject.SetActive(newButtonStatus);
    }

    /// <summary>
    /// The truck the scene starts with, the driver not in it.
    /// </summary>
    public void SetActiveVehicleForStartWithoutDriver(Transform truckToActivate)
    {
        newTruckToDrive = truckToActivate;
        GetSetNewVehicle();
    }

    /// <summary>
    /// A trailer whose king pin is over the fifth wheel can be coupled; null when it has gone.
    /// </summary>
    public void SupplyNearbyTrailerToConnect(TrailerModule trailerToConnect)
    {
        possibleTrailerToConnModule = trailerToConnect;
        allFunctionButtons[12].gameObject.SetActive(trailerToConnect != null && !currTruckTrailerAttached);
    }
    
    /// <summary>
    /// The truck's fifth-wheel camera shows on the screen while a king pin is over it.
    /// </summary>
    public void ChangeFifthWheelCamDisplayStatus(bool newStatus)
    {
        currTruckFifthWheelCamObj.SetActive(newStatus);
        fifthWheelCamDisplayObj.SetActive(newStatus);
    }

    /// <summary>
    /// Reported when a king pin comes over the fifth wheel of a truck that did not start coupled to
    /// its saved trailer.
    /// </summary>
    public void ErrorItOutBecauseOfColorMismatch()
    {
        Debug.LogWarning("Fifth wheel: colour mismatch");
    }

    public void ChangeMiniMapSmallScreenCircleStatus(bool newStatus)
    {
    }

    /// <summary>
    /// The trailer the truck tows, if any.
    /// </summary>
    private void GetSetTrailerValues()
    {
        currTruckTrailerAttached = currTruckHitchSystem != null && currTruckHitchSystem.attachedTrailer != null;
        currTrailerSystem = currTruckTrailerAttached ? currTruckHitchSystem.attachedTrailer : null;
        currTrailerT = currTruckTrailerAttached ? currTrailerSystem.vc.transform : null;

        // The couple button while a trailer waits at the fifth wheel; the uncouple, stand and
        // cables buttons while one is coupled.
        allFunctionButtons[12].gameObject.SetActive(possibleTrailerToConnModule != null && !currTruckTrailerAttached);
        allFunctionButtons[13].gameObject.SetActive(currTruckTrailerAttached);
        allFunctionButtons[16].gameObject.SetActive(currTruckTrailerAttached);
        allFunctionButtons[17].gameObject.SetActive(currTruckTrailerAttached);

        if (!currTruckTrailerAttached)
        {
            currTrailerVProfScript = null;
            return;
        }

        currTrailerVProfScript = currTrailerT.GetComponent<VehicleProfiles>();
        currTrailerVFScript = currTrailerT.GetComponentInChildren<MyTrailerFunctions>(true);
        currTrailerAVPScript = currTrailerT.GetComponent<MyVehicleActiveParts>();
        currTrailerDirtMangScript = currTrailerT.GetComponent<MyVehicleDirtManager>();
        currTrailerStandCablesScript = currTrailerT.GetComponentInChildren<MyTrailerStandAndCables>(true);
        currTrailerSavedRecordFile = currTrailerVFScript.GetTrailerRecordFile();
    }

    /// <summary>
    /// Public iterator. A caller that invokes it directly gets an enumerator and none of the body
    /// runs, so it must be passed to StartCoroutine.
    /// </summary>
    public IEnumerator EnableDisableDriveToDestMsg()
    {
        yield return null;
    }

    public void ChangeSteeringSensitivity(float myNewValue) 
    {
        steeringSensitivitySliderValue = myNewValue;
        PlayerPrefs.SetFloat("SteeringSensitivity", myNewValue);
    }

    private void CheckAllGauges()
    {
        digitalGearGauge.stringValue = GetCurrGearName();
        digitalSpeedGauge.numericalValue = Mathf.Abs(GetCurrVehicleSpeed()) * myMilageConvertfactor;
        analogRPMGauge.Value = GetCurrEngineRPM();
        myFuelGauge.fillAmount = GetCurrFuelPercent();
        myEngineTempGuage.fillAmount = GetCurrEngineTempPercent();
        myEngineTempGuage.color = GetEngineTempGuageColour();
    }

    private void CheckIndicators()
    {
    }

    /// <summary>
    /// Warning lights 2 (ABS) and 3 (TCS) while the truck's systems work.
    /// </summary>
    private void CheckAbsAndTcsActivations()
    {
        allOnScreenWarnLights[2].SetActive(currTruckVCScript.absActive);
        allOnScreenWarnLights[3].SetActive(currTruckVCScript.tcsActive);
    }

    /// <summary>
    /// The engine brake holds the truck back while it rolls in gear off the throttle.
    /// </summary>
    private void CheckEngineBrakeRBDrag()     
    {
        bool engineIsBraking = allFuncStatus[5] == 1 && currEngineScript.IsRunning && Throttle == 0f && currTransmissionScript.Gear != 0 && Mathf.Abs(GetCurrVehicleSpeed()) > 5f;
        currTruckRB.drag = engineIsBraking ? EngineBreakRBDrag : DefaultRBDrag;
        currEngineBrakeSoundScript.CanPlaySound = engineIsBraking;
    }

    /// <summary>
    /// Both drag fields start at 0 until assigned.
    /// </summary>
    float DefaultRBDrag;
    float EngineBreakRBDrag;
    private void CheckNormalBrakeLights(bool newStatus)
    {
        if (newStatus == brakeLightsWasOn)
        {
            return;
        }

        brakeLightsWasOn = newStatus;
        for (int i = 0; i < currTruckBrakeLights.Length; i++)
        {
            currTruckBrakeLights[i].SetActive(newStatus);
        }
        if (currTruckTrailerAttached)
        {
            currTrailerVFScript.SetMyLights(1, newStatus);
        }
    }

    /// <summary>
    /// The high beams flash while the flash button is held, then go back to the high beam
    /// switch.
    /// </summary>
    private void CheckHighBeamFlash(bool newStatus)
    {
        if (newStatus == highBeamFlashWasOn)
        {
            return;
        }

        highBeamFlashWasOn = newStatus;
        for (int i = 0; i < currVehicleHighBeamFlashLights.Length; i++)
        {
            currVehicleHighBeamFlashLights[i].SetActive(newStatus || allVehicleLightsStatus[1] == 1);
        }
    }

    /// <summary>
    /// The driver can leave the driving seat only below the exit speed.
    /// </summary>
    private void CheckExitAndDetachTrButtons()
    {
        bool slowEnoughToLeaveSeat = Mathf.Abs(GetCurrVehicleSpeed()) < exitVehicleSpeedThreshold;
        allFunctionButtons[14].interactable = slowEnoughToLeaveSeat;
        allFunctionButtons[15].interactable = slowEnoughToLeaveSeat;
        allFunctionButtons[13].interactable = slowEnoughToLeaveSeat;
    }

    private void CheckFlagMovement()
    {

    }

    private void CheckPlayerIconPosRotForMiniMap()
    {
    }

    /// <summary>
    /// Functions, lights, fuel, window and seat into the truck's file (the mileage is counted
    /// into it as the truck goes, and what it drove since the last save onto its installed parts).
    /// </summary>
    public void SaveCurrVehiclesStatus()
    {
        currTruckSavedRecordFile.mechFuncStatus = (int[])allFuncStatus.Clone();
        currTruckSavedRecordFile.lightsFuncStatus = (int[])allVehicleLightsStatus.Clone();
        currTruckSavedRecordFile.fuelLevel = GetCurrFuellevel();
        currTruckSavedRecordFile.cabWindowYPos = currTruckVFScript.GetCabWindowYPos();
        currTruckSavedRecordFile.driverSeatPos = currTruckVFScript.GetDriverSeatPos();
        currTruckSavedRecordFile.dirtOpacityValue = currTruckDirtMangScript.GetCurrDirtOpacity() * 100f;
        currTruckSavedRecordFile.connTrailerSaveLoadName = currTruckTrailerAttached ? currTrailerVProfScript.SaveLoadName : "";
        currTruckAVPScript.AddDrivenMilageToInstalledParts(currTruckSavedRecordFile);
        SaveLoadSystem.SaveVehicleFile(currTruckSavedRecordFile);
    }

    private void TakeScreenshot()
    {
        StartCoroutine(TakeScreenshotAndSaveNow());
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// The screen without the game's menus and buttons, as a PNG in the data folder's screenshots
    /// folder; the saved message shows for two seconds.
    /// </summary>
    private IEnumerator TakeScreenshotAndSaveNow()
    {
        for (int i = 0; i < AllUIDisplaysCanvases.Length; i++)
        {
            AllUIDisplaysCanvases[i].enabled = false;
        }

        // The frame is drawn without them before it is read.
        yield return new WaitForEndOfFrame();

        Texture2D screenShot = ScreenCapture.CaptureScreenshotAsTexture();
        string screenShotsFolder = System.IO.Path.Combine(Application.persistentDataPath, ScreenShotsFolderName);
        System.IO.Directory.CreateDirectory(screenShotsFolder);
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(screenShotsFolder, "Screenshot_" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png"), screenShot.EncodeToPNG());
        Destroy(screenShot);

        for (int i = 0; i < AllUIDisplaysCanvases.Length; i++)
        {
            AllUIDisplaysCanvases[i].enabled = true;
        }

        screenShotSavedMsg.SetActive(true);
        yield return new WaitForSeconds(2f);
        screenShotSavedMsg.SetActive(false);
    }

    

}
