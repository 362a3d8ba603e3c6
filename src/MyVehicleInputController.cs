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

    public void ChangeOpenWashMenuButtObjStatus(bool newStatus)
    {

    }

    private void ChangeWashMenuObjStatus(bool newStatus)
    {

    }

    public void AssignCurrWashSystemScriptForActiveVehicles(MyWashSystem newWashSystemScriptForActiveVehicles)
    {

    }

    private void StartWashing()
    {

    }

    private int GetCurrActiveVehiclesTotalCountForWashSystem()
    {
        return new int();
    }
    
    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// </summary>
    private IEnumerator StartWashRoutine()
    {
        yield return null;
    }

    public float Steering { get { return new float(); } }
    public float Throttle { get { return new float(); } }

    public float Brakes { get { return new float(); } }
    public float Handbrake { get { return new float(); } }
    public float InputSwappedThrottle { get { return new float(); } }
    public float InputSwappedBrakes { get { return new float(); } }
    public bool Horn { get { return new bool(); } }

    public Transform GetReqdActiveVehicle(int vehicleTypeIndex)
    {
        return null;
    }
    public int GetReqdActiveVehicleOrigIndex(int vehicleTypeIndex)
    {
        return new int();
    }
    public MyVehicleActiveParts GetActivePartScript()
    {
        return null;
    }

    public float GetCurrVehicleSpeed()
    {
        return new float();
    }

    public string GetCurrGearName() 
    {
        return null;
    }

    public float GetCurrFuellevel() 
    {
        return new float();
    }
    public float GetCurrFuelPercent()
    {
        return new float();
    }
    public float GetCurrEngineRPM()
    {
        return new float();
    }
    public float GetCurrEngineRPMPercent() 
    {
        return new float();
    }
    public float GetCurrEngineTemp()
    {
        return new float();
    }

    public float GetCurrEngineTempPercent()
    {
        return new float();
    }

    public Color32 GetEngineTempGuageColour()  
    {
        return new Color32();
    }

    private bool GetCurrEngineTempStatus()
    {
        return new bool();
    }

    private bool GetCurrFuelStatus()
    {
        return new bool();
    }


    /// <summary>
    /// Awake runs once when the object loads, before Start on any object in the same scene.
    /// </summary>
    private void Awake()
    {

    }

    private void CheckAppPlatform()
    {

    }

    /// <summary>
    /// Start runs once before this component's first Update, and only if the component is enabled.
    /// </summary>
    private void Start()
    {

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

    }

    private void OperateMechFunctions(int funcIndex)
    {

    }

    private void OperateLights(int lightIndex, int newStatus = 2)
    {

    }
    
    public void SelectSteeringType(int newSteeringTypeIndex)
    {

    }

    public void SelectPedalsType(int NewPedalsType)
    {
    }

    private void ActiveVehicleOutOfFuel() 
    {

    }

    public void RefillEmergencyFuel()   
    {

    }

    public void RefillFuelWithSelectedAmount(float newAmountToAdd)  
    {

    }

    public void ChangeNormalFuelMenuStatus(bool newStatus)
    {

    }

    private void MechFunc0(bool increamentSpeed = true) 
    {

    }

    private void MechFunc1(int newStatus = 1, bool needStarterSound = true) 
    {
    }

    private void EngineSwitchedOn()
    {
	 
    }

    private void EngineSwitchedOff()
    {

    }

    private void MechFunc2(int newStatus = 2) 
    {
    }
    
    private void MechFunc3(int newStatus = 2) 
    {
    }
    
    private void MechFunc4(int newStatus = 2) 
    {
    }

    private void MechFunc5(int newStatus = 2) 
    {
    }
    
    public void MechFunc9() 
    {
    }

    private void MechFunc10() 
    {
    }

    private void MechFunc11()
    {
    }

    private void MechFunc12()
    {

    }

    private void MechFunc13()
    {

    }

    public void MechFunc14(bool needDoorSound, int driverNewPosStatus)
    {
    }

    private void MechFunc15() 
    {

    }

    private void MechFunc16() 
    {
    }

    private void MechFunc17() 
    {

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
    /// </summary>
    private IEnumerator CheckDriverPosition() 
    {
        yield return null;
    }

    private void ChangeGearButtonsColour()
    {
    }

    public void ExitTheVehicle()
    {
    }

    public void ReleaseCurrVehicle()
    {
       
    }

    private void ResetWarningLights() 
    {
       
    }

    private void SwitchOffAnyAllLights() 
    {
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// </summary>
    private IEnumerator CheckWarningLights() 
    {
        yield return null;
    }

    private void GetSetNewVehicle()
    {
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// </summary>
    private IEnumerator ApplySavedSettings()
    {
        yield return null;
    }
    
    private void EnterTheVehicle(bool needDoorSound = true, int driverNewPosStatus = 0)
    {
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// </summary>
    private IEnumerator ApplyActiveVehicleSoundGroupToAllExtAudiosInScene()
    {
        yield return null;
    }

    private void ApplySleepCabSettings() 
    {

    }

    private void ApplyDriveCabSettings() 
    {
    }

    public void ChangeTransmissionType()
    {
    }

    public void ChangeAutoTransmissionGearSkipStatus()
    {
    }

    public void DisEngageIndicators()
    {

    }

    public void ChangeVehicleControlsStatus(bool newStatus)
    {
    }

    public void ChangeActiveTruckBrakeStatus(bool newBrakeStatus)
    {

    }

    public void ChangeRainStatus(bool newStatus)
    {

    }

    public void ChangeEnterVehicleButtStatus(bool newButtontatus, Transform truckToEnter)
    {
        
    }

    public void SetActiveVehicleForStartWithoutDriver(Transform truckToActivate)
    {

    }

    public void SupplyNearbyTrailerToConnect(TrailerModule trailerToConnect)
    {

    }
    
    public void ChangeFifthWheelCamDisplayStatus(bool newStatus)
    {
    }

    public void ErrorItOutBecauseOfColorMismatch()
    {
    }

    public void ChangeMiniMapSmallScreenCircleStatus(bool newStatus)
    {
    }

    private void GetSetTrailerValues()
    {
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
    }

    private void CheckAllGauges()
    {
    }

    private void CheckIndicators()
    {
    }

    private void CheckAbsAndTcsActivations()
    {
    }

    private void CheckEngineBrakeRBDrag()     
    {
    }

    /// <summary>
    /// Both drag fields start at 0 until assigned.
    /// </summary>
    float DefaultRBDrag;
    float EngineBreakRBDrag;
    private void CheckNormalBrakeLights(bool newStatus)
    {
    }

    private void CheckHighBeamFlash(bool newStatus)
    {
    }

    private void CheckExitAndDetachTrButtons()
    {
    }

    private void CheckFlagMovement()
    {

    }

    private void CheckPlayerIconPosRotForMiniMap()
    {
    }

    public void SaveCurrVehiclesStatus()
    {
        
    }

    private void TakeScreenshot()
    {
    }

    /// <summary>
    /// Coroutine. It only advances when started with StartCoroutine, and it stops if this
    /// GameObject is deactivated or destroyed.
    /// </summary>
    private IEnumerator TakeScreenshotAndSaveNow()
    {
        yield return null;
    }

    

}
