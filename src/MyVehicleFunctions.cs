/*
 * Drives a truck's cabin and body functions: lights and blinkers, wipers with a rain effect on the
 * windscreen, the tag lift, side mirrors, the driver seat, the cab window with its effect on the
 * audio mixer, the hand brake lever, and the secondary cameras. Awake makes this truck's own copy
 * of its status record, copies saved values into it, gathers sibling components, sets speeds and
 * volumes by VForestConstants.iAmStaying, and passes the record to the attachments script.
 * Animations run as coroutines that poll through VForestConstants.GetMyWait and share fields such
 * as wiperProgression, WiperOperateStatus and the blinker flag arrays. Several methods write
 * parameters to the same mixer, which Awake assigns only when iAmStaying is false.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using SoldaTec;
using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Modules.Fuel;
using RendaTro;
using System;

public class MyVehicleFunctions : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to true. The mixer methods read it to pick 0 dB for the nos, bov, turbo and
    /// exhaust groups, or -20 dB when false.
    /// </summary>
    [HideInInspector]
    public bool activeVehicleInStart;
    private VehicleController parentVCScript;
    private VehicleProfiles parentVPScript;
    private MyVehicleActiveAttachments AttachmentsScript;
    private MyVehicleActiveParts PartsScript;
    private MyCameraChanger camChangerScript;
    [SerializeField]
    private Transform DriverSeat;
    /// <summary>
    /// This truck's own copy of its status record, made in Awake, returned by GetTruckRecordFile
    /// and destroyed in OnDestroy.
    /// </summary>
    private VehicleStatus myTruckRecordFile;

    [SerializeField]
    private GameObject[] reverseLights;
    [SerializeField]
    private GameObject[] brakeLights;
    [SerializeField]
    private GameObject[] tailLights;
    [SerializeField]
    private GameObject[] leftBlinkerLights, rightBlinkersLights, highBeamFlashLights, normalBeamLights, lowBeamLights, fogLights, beaconLights, cabinLights;
    [SerializeField]
    private Material[] dashUIGuagesLightMats;
    [SerializeField]
    private Texture2D dashUILightsOnTexture, dashUILightsOffTexture;
    public Light[] headAndBeaconSpotLights;
    /// <summary>
    /// Index 0 is the left blinker, 1 the right and 2 the hazard lights. Each blinker loop checks
    /// its flag once per cycle. Awake makes this the same array as currBlinkersStatus. Each
    /// On...Active method replaces it with a new array, so after that the two arrays are separate.
    /// </summary>
    [HideInInspector]
    public bool[] blinkersActive;
    [SerializeField]
    private AudioSource blinkerOnSound, blinkerOffSound;
    [HideInInspector]
    public bool[] currBlinkersStatus;
    /// <summary>
    /// Twelve light groups filled in Awake. SetMyLights and SwitchOffAllLights pick a group by its
    /// index.
    /// </summary>
    [HideInInspector]
    public GameObject[][] myVehicleLights;
    private FuelModule vehicleFuelSystem;
    [Header("Tag Lift System")]
    public bool TagLiftUser;
    [Header("If Using Tag Lift Then Assign Below, Otherwise Leave Empty")]
    [SerializeField]
    private Transform MyTagLift;
    [SerializeField]
    private AudioSource MyTagLiftSound;
    private bool TagLiftMoving;
    [SerializeField]
    private float TagLiftMaxUpPos, TagLiftMaxDownPos;
    [Header("Wipers")]
    [SerializeField]
    private Transform leftWiper;
    /// <summary>
    /// x is the resting angle and y the far end of the sweep. OperateWipersAndRainEffects blends
    /// between them with LerpAngle on the local Z axis.
    /// </summary>
    public Vector2 leftWiperRotation;
    [SerializeField]
    private Transform rightWiper;
    public Vector2 rightWiperRotation;
    [SerializeField]
    private AudioSource MyWipers1stRotSound, MyWipers2ndRotSound;
    /// <summary>
    /// 0 is off, 1 plays the first sweep sound, and higher values play the second. It also indexes
    /// myWiperSpeeds, so that array needs an entry for every status used, including 0.
    /// </summary>
    private int WiperOperateStatus;
    public float[] myWiperSpeeds;
    [SerializeField]
    private Transform MyWipersLever;
    private float[] MyWipersLeverZRot;
    private Vector3 MyWipersLeverDefaultRot;
    private bool itsRainingAtTheMoment;

    [SerializeField]
    private Material[] normalAndRainEffectMats;
    [SerializeField]
    private Renderer[] allObjsToShowRainEffectRends;
    [SerializeField]
    private MeshRenderer windScreenRend;
    private MaterialPropertyBlock windScreenMatPropertyBlock;
    /// <summary>
    /// Name of the windscreen shader float that ApplyWipersSettings writes.
    /// </summary>
    private const string WiperProgress = "_WiperProgress";
    private int wiperProgressID;
    /// <summary>
    /// Position within one sweep. It counts from -1 up to 4. Divided by 4 it gives the blend
    /// fraction, and ApplyWipersSettings also sends it to the windscreen shader.
    /// </summary>
    public float wiperProgression;
    public float wiperTrailBuildUpSpeed;
    /// <summary>
    /// The running wiper coroutine, kept so a new run can stop the old one first.
    /// </summary>
    private Coroutine wipersRun;

    [SerializeField]
    [Header("All Secondary Cameras")]
    private Camera[] allSecondaryCams;
    /// <summary>
    /// Seconds counted by SecondaryCamsRenderGapRoutine while fewer than two secondary cameras
    /// render.
    /// </summary>
    private float allSecondaryCamsGapTime;
    private bool currentlyCheckingSecondaryCams;
    [SerializeField]
    [Header("Controlable Side Mirrors")]
    private Transform[] MySideMirrors;
    [SerializeField]
    private float MirrorsMaxUpPos;
    [SerializeField]
    private float MirrorsMaxDownPos;
    [SerializeField]
    private float MirrorsMaxLeftPos;
    [SerializeField]
    private float MirrorsMaxRightPos;
    /// <summary>
    /// Degrees added per second while a mirror is moved; set in Awake.
    /// </summary>
    private float MirrorsRotSpeed;

    [Header("Driver Seat")]
    [SerializeField]
    private Transform MyDriverSeat;
    [SerializeField]
    private float SeatMaxUpPos;
    [SerializeField]
    private float SeatMaxDownPos;
    [SerializeField]
    private float SeatMaxForwardPos;
    [SerializeField]
    private float SeatMaxBackwardPos;
    private float DriverSeatSpeed;

    [Header("Cabin Window")]
    private AudioMixer pellanorSoundAudMixer;
    private RealisticEngineSound res2SoundMangScript;
    [SerializeField]
    private Transform MyCabWindow;
    [SerializeField]
    private Transform myCabWindowHandle;
    [SerializeField]
    private float myCabWindowHandleRotSpeed;
    [SerializeField]
    private float MyWindowMaxUpPos, MyWindowMaxDownPos;
    [SerializeField]
    private AudioSource CabWindowSound;
    /// <summary>
    /// Counts calls to ApplyCabWindowSettings. The window sound plays from the second call on, so
    /// the first setting after Awake makes no sound.
    /// </summary>
    private int WindowClosingTime;
    private float ReqdWindowSpeed;

    [Header("Indicators-Vipers-HandBrake Levers")]
    [SerializeField]
    private AudioSource vipersLeverOperateSound;
    [SerializeField]
    private Transform IndicatorsLever;
    private float LeftIndicatorLeverZRot;
    private float RightIndicatorLeverZRot;
    private Vector3 IndicatorsLeverDefaultRot;

    [SerializeField]
    private Transform handBrakeLever;
    [SerializeField]
    private Vector3[] handBrakeLeverPos;
    private AudioSource handBrakeLeverSound;

    public VehicleStatus GetTruckRecordFile()
    {
        return myTruckRecordFile;
    }
    private void Awake()
    {
        // Instantiate makes a separate object from the shared template, so changes to this truck's
        // record stay out of MyGameManager's array.
        myTruckRecordFile = Instantiate(MyGameManager.allVehicleStatusVariables[GetComponent<VehicleProfiles>().ThisVehicleOrigArrayIndex]);
        // This must follow the Instantiate above, because it writes the saved values into the new
        // copy.
        LoadVehicleStatus();
        // The hand brake lever object must carry an AudioSource, or SetHandBrakeLeverStatus fails.
        handBrakeLeverSound = handBrakeLever.GetComponent<AudioSource>();
        // Twelve slots, in the order of the light arrays above; slot 11 holds both blinker sides
        // for the hazard lights. SetMyLights switches a whole slot, and OnDestroy skips null slots.
        myVehicleLights = new GameObject[][] { reverseLights, brakeLights, tailLights, leftBlinkerLights, rightBlinkersLights, highBeamFlashLights,
            normalBeamLights, lowBeamLights, fogLights, beaconLights, cabinLights, GetAllBlinkersForHazardLightArray() };
        parentVCScript = GetComponent<VehicleController>();
        parentVPScript = GetComponent<VehicleProfiles>();
        AttachmentsScript = GetComponent<MyVehicleActiveAttachments>();
        PartsScript = GetComponent<MyVehicleActiveParts>();
        camChangerScript = GetComponentInChildren<MyCameraChanger>();
        // Reads the fuel module from parentVCScript, so it must come after parentVCScript is
        // fetched.
        vehicleFuelSystem = parentVCScript.GetModule<FuelModule>(true);
        // When iAmStaying is true the tank starts full (1 is 100 percent).
        if (VForestConstants.iAmStaying) vehicleFuelSystem.FuelPct = 1;
        // Replaces any inspector values of the dash materials and textures with ones loaded from
        // Resources.
        SortDashUiMatsAndTex();
        windScreenMatPropertyBlock = new MaterialPropertyBlock();
        MyWipersLeverZRot = new float[] {-10, -15, -22};
        MyWipersLeverDefaultRot = MyWipersLever.localEulerAngles;
        LeftIndicatorLeverZRot = -25;
        RightIndicatorLeverZRot = 25;
        IndicatorsLeverDefaultRot = IndicatorsLever.localEulerAngles;
        // Each speed and volume below has a higher value when iAmStaying is true, e.g. mirrors
        // turn 60 degrees per second instead of 40.
        MirrorsRotSpeed = VForestConstants.iAmStaying ? 60 : 40;
        DriverSeatSpeed = VForestConstants.iAmStaying ? 1 : 0.5f;
        myCabWindowHandleRotSpeed = VForestConstants.iAmStaying ? 150 : 100;
        ReqdWindowSpeed = VForestConstants.iAmStaying ? 3.5f : 1.7f;
        // The first reverse light must carry an AudioSource.
        reverseLights[0].GetComponent<AudioSource>().volume = VForestConstants.iAmStaying ? 0.6f : 0.3f;
        blinkerOnSound.volume = VForestConstants.iAmStaying ? 0.1f : 0.05f;
        blinkerOffSound.volume = VForestConstants.iAmStaying ? 0.1f : 0.05f;
        wiperTrailBuildUpSpeed = VForestConstants.iAmStaying ? 1f : 0.4f;
        // Returns at once for trucks without a tag lift. Otherwise it starts lowering the lift to
        // TagLiftMaxDownPos.
        SetTagLift(false);
        currBlinkersStatus = new bool[3];
        // Both names now refer to one array until an On...Active method assigns a new one.
        blinkersActive = currBlinkersStatus;
        activeVehicleInStart = true;
        if (VForestConstants.iAmStaying == false)
        {
            // Finds the engine sound component by a fixed child path (7, 5, 3), so the prefab
            // hierarchy must keep that layout.
            pellanorSoundAudMixer = transform.GetChild(7).GetChild(5).GetChild(3).GetComponent<RealisticEngineSound>().audioMixGroup.audioMixer;
            res2SoundMangScript = transform.GetChild(7).GetChild(5).GetChild(3).GetComponent<RealisticEngineSound>();
            pellanorSoundAudMixer.SetFloat("soundVol", 0);
            pellanorSoundAudMixer.SetFloat("stSoundVol", 0);
            // activeVehicleInStart was set to true just above, so these four groups start at 0 dB.
            pellanorSoundAudMixer.SetFloat("nosSoundVol", activeVehicleInStart ? 0 : -20);
            pellanorSoundAudMixer.SetFloat("bovSoundVol", activeVehicleInStart ? 0 : -20);
            pellanorSoundAudMixer.SetFloat("turboSoundVol", activeVehicleInStart ? 0 : -20);
            pellanorSoundAudMixer.SetFloat("exhaustVol", activeVehicleInStart ? 0 : -20);
        }
        if (AttachmentsScript.WinchObj)
        {
            AttachmentsScript.WinchObj.GetComponent<RopeController>().EngageWinch(false);
        }
        // -1 starts the truck with no trailer; the winch above is disengaged first.
        AttachmentsScript.SetMyTrailer(-1);
        // The truck shows the attachments, rims, colours and skin its file holds.
        AttachmentsScript.NormalSetup(myTruckRecordFile);
    }
    /// <summary>
    /// Destroys every light object in every group. Group 11 holds the same blinker objects as
    /// groups 3 and 4.
    /// </summary>
    private void OnDestroy()
    {
        for (int i = 0; i < myVehicleLights.Length; i++)
        {
            if (myVehicleLights[i] == null)
            {
                continue;
            }

            for (int j = 0; j < myVehicleLights[i].Length; j++)
            {
                Destroy(myVehicleLights[i][j]);
            }
        }
        Destroy(myTruckRecordFile);
    }
    private void OnTriggerEnter(Collider other)
    {
        // The driver on foot at this truck's door zone may enter it.
        if (other.tag == "player" && other is CapsuleCollider)
        {
            MyVehicleInputController.instance.ChangeEnterVehicleButtStatus(true, transform);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "player" && other is CapsuleCollider)
        {
            MyVehicleInputController.instance.ChangeEnterVehicleButtStatus(false, transform);
        }
    }
    /// <summary>
    /// Copies only the wheel, engine, drive shaft, gearbox and fuel tank health, the lock status
    /// and the earnings from the save. Every other field keeps the template's value. When no save
    /// file loads, it logs warning -2 and the whole record stays as the template.
    /// </summary>
    private void LoadVehicleStatus()
    {
        VehicleStatus MyChosenVehicleRecordFile = SaveLoadSystem.LoadVehicleFile(GetComponent<VehicleProfiles>().SaveLoadName);
        if (MyChosenVehicleRecordFile == null)
        {
            VForestConstants.SendWarningToConsole(-2, false);
            return;
        }
        myTruckRecordFile.frontLeftWheelHealthPts = MyChosenVehicleRecordFile.frontLeftWheelHealthPts;
        myTruckRecordFile.frontRightWheelHealthPts = MyChosenVehicleRecordFile.frontRightWheelHealthPts;
        myTruckRecordFile.rearLeftWheelHealthPts = MyChosenVehicleRecordFile.rearLeftWheelHealthPts;
        myTruckRecordFile.rearRightWheelHealthPts = MyChosenVehicleRecordFile.rearRightWheelHealthPts;
        myTruckRecordFile.engineHealthPts = MyChosenVehicleRecordFile.engineHealthPts;
        myTruckRecordFile.driveShaftHealthPts = MyChosenVehicleRecordFile.driveShaftHealthPts;
        myTruckRecordFile.gearBoxHealthPts = MyChosenVehicleRecordFile.gearBoxHealthPts;
        myTruckRecordFile.fuelTankFluidHealthPts = MyChosenVehicleRecordFile.fuelTankFluidHealthPts;
        myTruckRecordFile.lockStatus = MyChosenVehicleRecordFile.lockStatus;
        myTruckRecordFile.totalAmountEarnedFromWork = MyChosenVehicleRecordFile.totalAmountEarnedFromWork;
    }
    /// <summary>
    /// Ignored while a move is already running or when TagLiftUser is false. Otherwise the lift
    /// sound restarts from the beginning and the move starts.
    /// </summary>
    public void SetTagLift(bool engageTagLift)
    {
        if (TagLiftMoving || TagLiftUser == false) return;
        MyTagLiftSound.time = 0;
        MyTagLiftSound.Play();
        StartCoroutine(MoveTagLift(engageTagLift ? TagLiftMaxUpPos : TagLiftMaxDownPos));
    }
    /// <summary>
    /// At each step the lift covers Time.deltaTime * 3 of the remaining gap, so it eases in. For
    /// example, with a deltaTime of 0.02 it covers 6 percent of the gap. The move ends, and the
    /// sound stops, once the lift is within 0.02 units of the target. X is fixed at 0 and Z at
    /// -0.8.
    /// </summary>
    private IEnumerator MoveTagLift(float TargetPosY)
    {
        TagLiftMoving = true;
        Vector3 DesireLocalPos = new Vector3(0, TargetPosY, -0.8f);
        while (true)
        {
            yield return VForestConstants.GetMyWait(0.02f);
            if (Vector3.Distance(MyTagLift.localPosition, DesireLocalPos) <= 0.02f)
            {
                MyTagLiftSound.Stop();
                break;
            }
            MyTagLift.localPosition = Vector3.Lerp(MyTagLift.localPosition, DesireLocalPos, Time.deltaTime * 3);
        }
        TagLiftMoving = false;
    }

    public void SetVipersSpeed(int newWiperSpeedStatus)
    {
        // Repeating the current speed is ignored. Each accepted change stops the running wiper
        // coroutine and starts a new run.
        if (WiperOperateStatus == newWiperSpeedStatus)
        {
            return;
        }

        WiperOperateStatus = newWiperSpeedStatus;
        // Moves the lever knob for the new status: 1 gives -0.0054, 2 gives -0.01, and any other
        // value, 0 included, gives -0.02.
        MyWipersLever.GetChild(0).localPosition = new Vector3(0, newWiperSpeedStatus == 1 ? -0.0054f : newWiperSpeedStatus == 2 ? -0.01f : -0.02f, 0);
        if (wipersRun != null)
        {
            StopCoroutine(wipersRun);
        }
        wipersRun = StartCoroutine(OperateWipersAndRainEffects());
    }
    /// <summary>
    /// Runs one sweep after another on a 0.02 s wait. While the wipers are on, the blades follow
    /// wiperProgression. When switched off, the blades take one snapshot position, wait for the
    /// rest of the sweep, then park and hide.
    /// </summary>
    private IEnumerator OperateWipersAndRainEffects()
    {
        bool availableToOperateWiperSounds = true;
        while (true)
        {
            yield return VForestConstants.GetMyWait(0.02f);
            // Even with the wipers off, progression grows at myWiperSpeeds[0].
            wiperProgression += Time.deltaTime * myWiperSpeeds[WiperOperateStatus];
            if (WiperOperateStatus != 0)
            {
                float lerpTime = 0.2f;
                // While progression is still negative after the reset to -1, the blend stays at
                // 0.2. From 0 to 4 it runs from 0 to 1, e.g. a progression of 2 gives 0.5, halfway
                // across.
                if (wiperProgression >= 0)
                {
                    lerpTime = wiperProgression / 4;
                }

                leftWiper.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(leftWiperRotation[0], leftWiperRotation[1], lerpTime));
                rightWiper.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(rightWiperRotation[0], rightWiperRotation[1], lerpTime));
                MyWipersLever.localEulerAngles = new Vector3(MyWipersLever.localEulerAngles.x, MyWipersLever.localEulerAngles.y, Mathf.Lerp(0, 180, lerpTime));
                // Shows the blades and lever again, since parking the wipers hides them.
                if (wiperProgression < 0)
                {
                    leftWiper.gameObject.SetActive(true);
                    rightWiper.gameObject.SetActive(true);
                    MyWipersLever.gameObject.SetActive(true);
                }
            }
            else
            {
                // The fraction p/4, clamped, is folded by PingPong and flipped: for p=1 the
                // fraction 0.25 gives 1 - 0.25*2 = 0.5, and p=3 (0.75) also gives 0.5. Near p=0
                // the result is close to 1.
                leftWiper.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(leftWiperRotation[0], leftWiperRotation[1], 1 - (Mathf.PingPong(Mathf.Clamp(wiperProgression / 4, 0.001f, 0.999f), 0.5f) * 2)));
                rightWiper.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(rightWiperRotation[0], rightWiperRotation[1], 1 - (Mathf.PingPong(Mathf.Clamp(wiperProgression / 4, 0.001f, 0.999f), 0.5f) * 2)));
                MyWipersLever.localEulerAngles = new Vector3(MyWipersLever.localEulerAngles.x, MyWipersLever.localEulerAngles.y, Mathf.Lerp(0, 180, 1 - (Mathf.PingPong(Mathf.Clamp(wiperProgression / 4, 0.001f, 0.999f), 0.5f) * 2)));
                // This wait, the rest of the sweep, shortens as progression grows, e.g. p=1 waits
                // (4 - 1) * 0.8 = 2.4 s. After it the sweep is over, so the wipers park at its end.
                yield return VForestConstants.GetMyWait((4 - wiperProgression) * 0.8f);
                wiperProgression = 4;
            }
            // Sounds start once per sweep. When progression reaches 4 it resets to -1: while the
            // wipers are on the run goes on with the next sweep, and switched off it ends once they
            // are parked.
            if (availableToOperateWiperSounds == false)
            {
                if (wiperProgression >= 4)
                {
                    availableToOperateWiperSounds = true;
                    wiperProgression = -1;
                    // At status 1 the first sound is not stopped here and is restarted with the
                    // next sweep. At higher statuses both sounds stop.
                    if (WiperOperateStatus > 1)
                    {
                        MyWipers2ndRotSound.Stop();
                    }
                    if (WiperOperateStatus != 1)
                    {
                        MyWipers1stRotSound.Stop();
                    }
                    if (WiperOperateStatus == 0)
                    {
                        leftWiper.localEulerAngles = new Vector3(0, 0, leftWiperRotation[0]);
                        rightWiper.localEulerAngles = new Vector3(0, 0, rightWiperRotation[0]);
                        MyWipersLever.localEulerAngles = new Vector3(MyWipersLever.localEulerAngles.x, MyWipersLever.localEulerAngles.y, 0);
                        leftWiper.gameObject.SetActive(false);
                        rightWiper.gameObject.SetActive(false);
                        MyWipersLever.gameObject.SetActive(false);
                        break;
                    }
                }
                continue;
            }

            // Marks this sweep's sound as started, so no sound plays again until progression
            // resets.
            availableToOperateWiperSounds = false;
            if (WiperOperateStatus == 1)
            {
                MyWipers1stRotSound.time = 0;
                MyWipers1stRotSound.Play();
            }

            if (WiperOperateStatus > 1)
            {
                MyWipers2ndRotSound.time = 0;
                MyWipers2ndRotSound.Play();
            }
        }
    }
    /// <summary>
    /// Index 0 of normalAndRainEffectMats is the normal material and index 1 the rain material. In
    /// each renderer the first slot holding the other material is swapped. For example, when rain
    /// starts, the first slot holding material 0 gets material 1. The sweep then restarts from 0
    /// with the windscreen value refreshed.
    /// </summary>
    public void ChangeMatsForRainEffectAndApplySettings(bool itsRainingCurrently)
    {
        wiperProgression = 0;
        itsRainingAtTheMoment = itsRainingCurrently;
        for (int j = 0; j < allObjsToShowRainEffectRends.Length; ++j)
        {
            for (int i = 0; i < allObjsToShowRainEffectRends[j].sharedMaterials.Length; ++i)
            {
                if (allObjsToShowRainEffectRends[j].sharedMaterials[i] == normalAndRainEffectMats[ !itsRainingCurrently ? 1 : 0 ])
                {
                    // sharedMaterials returns an array copy, so the changed array has to be
                    // assigned back for the swap to take effect.
                    var AppliedMats = allObjsToShowRainEffectRends[j].sharedMaterials;
                    AppliedMats[i] = normalAndRainEffectMats[ itsRainingCurrently ? 1 : 0 ];
                    allObjsToShowRainEffectRends[j].sharedMaterials = AppliedMats;
                    break;
                }
            }
        }
        ApplyWipersSettings();
        if (wipersRun != null)
        {
            StopCoroutine(wipersRun);
        }
        wipersRun = StartCoroutine(OperateWipersAndRainEffects());
    }
    /// <summary>
    /// newStatus 1 gives handBrakeLeverPos[0] and 0 gives handBrakeLeverPos[1]; Vector3.Lerp clamps
    /// other values to that range. The sound plays only when the lever is currently more than 1
    /// away from both end poses, measured on the Euler triples, and not already playing. The lever
    /// then moves straight to the new pose.
    /// </summary>
    public void SetHandBrakeLeverStatus(int newStatus)
    {
        var newEuler = Quaternion.Euler(Vector3.Lerp(handBrakeLeverPos[1], handBrakeLeverPos[0], newStatus)).eulerAngles;
        var distToEngagedPos = Vector3.Distance(handBrakeLever.localEulerAngles, handBrakeLeverPos[0]);
        var distToReleasedPos = Vector3.Distance(handBrakeLever.localEulerAngles, handBrakeLeverPos[1]);
        if (distToEngagedPos > 1 && distToReleasedPos > 1 && handBrakeLeverSound.isPlaying == false)
        {
            handBrakeLeverSound.time = 0;
            handBrakeLeverSound.Play();
        }
        handBrakeLever.localEulerAngles = newEuler;
    }
    /// <summary>
    /// MyLightSeq is a group index in Awake's order, e.g. 3 for the left blinkers or 11 for the
    /// hazard pair. Every object in the group is set to newStatus.
    /// </summary>
    public void SetMyLights(int MyLightSeq, bool newStatus)
    {
        for (int i = 0; i < myVehicleLights[MyLightSeq].Length; i++)
        {
            myVehicleLights[MyLightSeq][i].SetActive(newStatus);
        }
        return;
    }
    /// <summary>
    /// Sets the texture on the shared dash materials themselves, so every renderer that uses them
    /// changes.
    /// </summary>
    public void ChangeDashGUIMatsTextures(bool newStatus)
    {
        for (int i = 0; i < dashUIGuagesLightMats.Length; i++)
        {
            dashUIGuagesLightMats[i].SetTexture("_MainTex", newStatus ? dashUILightsOnTexture : dashUILightsOffTexture);
        }
        return;
    }
    /// <summary>
    /// Flashes the left blinkers on for 0.5 s and off for 0.3 s while blinkersActive[0] stays true.
    /// Right blinkers marked as lit are switched off first, with the off sound.
    /// </summary>
    private IEnumerator PlayLeftBlinkers()
    {
        if (currBlinkersStatus[1])
        {
            blinkerOffSound.Play();
        }
        while (blinkersActive[0])
        {
            if (currBlinkersStatus[1])
            {
                blinkerOffSound.Play();
                foreach (var r in rightBlinkersLights)
                {
                    r.SetActive(false);
                }
                currBlinkersStatus[1] = false;
            }
            blinkerOnSound.Play();
            foreach (var bl in leftBlinkerLights)
            {
                bl.SetActive(true);
            }
            yield return VForestConstants.GetMyWait(0.5f);
            // Clears the right blinker flag on every cycle, whatever its value was.
            currBlinkersStatus[1] = false;
            blinkerOffSound.Play();
            foreach (var bl in leftBlinkerLights)
            {
                bl.SetActive(false);
            }
            yield return VForestConstants.GetMyWait(0.3f);
        }
    }
    private IEnumerator PlayRightBlinkers()
    {
        if (currBlinkersStatus[0])
        {
            blinkerOffSound.Play();
        }
        while (blinkersActive[1])
        {
            if (currBlinkersStatus[0])
            {
                blinkerOffSound.Play();
                foreach (var l in leftBlinkerLights)
                {
                    l.SetActive(false);
                }
                currBlinkersStatus[0] = false;
            }
            blinkerOnSound.Play();
            foreach (var br in rightBlinkersLights)
            {
                br.SetActive(true);
            }
            yield return VForestConstants.GetMyWait(0.5f);
            currBlinkersStatus[0] = false;
            blinkerOffSound.Play();
            foreach (var br in rightBlinkersLights)
            {
                br.SetActive(false);
            }
            yield return VForestConstants.GetMyWait(0.3f);
        }
    }
    /// <summary>
    /// Flashes both sides together with the same 0.5 s on, 0.3 s off timing. All blinkers start
    /// switched off, and the on sound plays once per on phase. When the hazard flag drops, the
    /// hazard status flag is cleared.
    /// </summary>
    private IEnumerator PlayBothBlinkers()
    {
        var ReqdBlinkersArray = GetAllBlinkersForHazardLightArray();
        blinkerOffSound.Play();
        foreach (var bl in ReqdBlinkersArray)
        {
            bl.SetActive(false);
        }
        var availableToPlayBlinkerSound = true;
        while (blinkersActive[2])
        {
            if (availableToPlayBlinkerSound)
            {
                blinkerOnSound.time = 0;
                blinkerOnSound.Play();
                availableToPlayBlinkerSound = false;
            }
            foreach (var bl in ReqdBlinkersArray)
            {
                bl.SetActive(true);
            }
            yield return VForestConstants.GetMyWait(0.5f);
            availableToPlayBlinkerSound = true;
            blinkerOffSound.Play();
            foreach (var bl in ReqdBlinkersArray)
            {
                bl.SetActive(false);
            }
            yield return VForestConstants.GetMyWait(0.3f);
        }
        currBlinkersStatus[2] = false;
        blinkerOffSound.Play();
    }
    private void OnIndicatorsDisEngaged()
    {
        blinkerOffSound.Play();
        foreach (var l in leftBlinkerLights)
        {
            l.SetActive(false);
        }
        foreach (var br in rightBlinkersLights)
        {
            br.SetActive(false);
        }
    }
    private void OnHazardLightActive()
    {
        // Assigning a new array means any running blinker loop sees its flag change at its next
        // check and ends after the current cycle.
        blinkersActive = new bool[] {false, false, true};
    }
    private void OnLeftIndicatorActive()
    {
        blinkersActive = new bool[] {true, false, false};
    }
    private void OnRightIndicatorActive()
    {
        blinkersActive = new bool[] {false, true, false};
    }
    /// <summary>
    /// Adds deltaTime * MirrorsRotSpeed to Euler axis dirIndex, e.g. 40 * 0.02 = 0.8 degrees. Axis
    /// 0 is clamped between the up and down limits and any other axis between the left and right
    /// limits. The angle read back is Unity's 0..360 form, so the clamp works in that form.
    /// </summary>
    public void OperateSideMirrors(int currSideMirrorIndex, int dirIndex)
    {
        var newMirrorAngle = MySideMirrors[currSideMirrorIndex].localEulerAngles[dirIndex] + (Time.deltaTime * MirrorsRotSpeed);
        MySideMirrors[currSideMirrorIndex].localEulerAngles = VForestConstants.ChangeVector3Value(MySideMirrors[currSideMirrorIndex].localEulerAngles, dirIndex,
                (dirIndex == 0) ? Mathf.Clamp(newMirrorAngle, MirrorsMaxUpPos, MirrorsMaxDownPos) : Mathf.Clamp(newMirrorAngle, MirrorsMaxLeftPos, MirrorsMaxRightPos));
    }
    public void OperateDriverSeat(int MoveDir)
    {
        // MoveDir picks the axis. For 1 and 2 the value is clamped to the down and up limits, for
        // any other value to the backward and forward limits. For example, a speed of 0.5 over
        // 0.02 s adds 0.01.
        var AllSeatPos = GetFloatArray(MyDriverSeat.localPosition);
        AllSeatPos[MoveDir] = Mathf.Clamp(AllSeatPos[MoveDir] + Time.deltaTime * DriverSeatSpeed,
        (MoveDir == 1 || MoveDir == 2) ? SeatMaxDownPos : SeatMaxBackwardPos, (MoveDir == 1 || MoveDir == 2) ? SeatMaxUpPos : SeatMaxForwardPos);
        MyDriverSeat.localPosition = GetVector3(AllSeatPos);
    }
    /// <summary>
    /// Returns two fractions for saving. X is 0 at the backward limit and 1 at the forward limit; y
    /// is 0 at the up limit and 1 at the down limit. For example, limits of -0.2 and 0.2 with x at
    /// 0 give 0.5. InverseLerp clamps positions outside the limits.
    /// </summary>
    public float[] GetDriverSeatPos()
    {
        var LocalPosArray = GetFloatArray(MyDriverSeat.localPosition);
        return new float[] { Mathf.InverseLerp(SeatMaxBackwardPos, SeatMaxForwardPos, LocalPosArray[0]), Mathf.InverseLerp(SeatMaxUpPos, SeatMaxDownPos, LocalPosArray[1]) };
    }
    public void SetDriverSeatPos(float[] seatPosFractions)
    {
        // The inverse of GetDriverSeatPos: x from backward to forward, y from the up limit down.
        MyDriverSeat.localPosition = new Vector3(Mathf.Lerp(SeatMaxBackwardPos, SeatMaxForwardPos, seatPosFractions[0]),
            Mathf.Lerp(SeatMaxUpPos, SeatMaxDownPos, seatPosFractions[1]), MyDriverSeat.localPosition.z);
    }
    private float[] GetFloatArray(Vector3 MyNewVector3)
    {
        return new float[] {MyNewVector3.x, MyNewVector3.y, MyNewVector3.z};
    }
    /// <summary>
    /// 0 applies the outside-vehicle mixer values and leaves the window as it is. 1 moves the
    /// window straight to its up position and 2 to its down position, then the mixer is updated for
    /// the new position. A move down also reapplies the stored windscreen property block.
    /// </summary>
    public void OperateCabWindow(int MoveDir)
    {
        if (MoveDir == 0)
        {
            ApplyOutsideVehicleMixerSettings();
            return;
        }

        MyCabWindow.localPosition = new Vector3(0, MoveDir == 1 ? MyWindowMaxUpPos : MyWindowMaxDownPos, 0);
        ApplyCabWindowSettings();
        if (MoveDir == 2)
        {
            windScreenRend.SetPropertyBlock(windScreenMatPropertyBlock);
        }
    }
    private void ApplyFewSettingsBasedOnCamsChange()
    {
        // The flag allows only one check routine at a time. The routine clears it when it ends.
        if (currentlyCheckingSecondaryCams) return;
        currentlyCheckingSecondaryCams = true;
        StartCoroutine(SecondaryCamsRenderGapRoutine());
    }
    public void ApplyMyVolumeSetting()
    {
        // Remaps the saved 0..10 value and stores it under a mixer key of its own, leaving the saved
        // value as it is, e.g. 5 becomes about 0.4. soundVol then maps 0.0001..0.8 onto -20..20 dB,
        // so 0.4 gives about 0 dB.
        SimpleSave.TrySetPreference("SFX Mixer Vol", GetMyPrescribedRange(0, 10, 0.0001f, 0.8f, SimpleSave.TryGetIntPreference("SFX Vol")));
        // Radio works the same way as SFX: 0..10 becomes 0.0001..1 for the mixer key.
        SimpleSave.TrySetPreference("Radio Mixer Vol", GetMyPrescribedRange(0, 10, 0.0001f, 1, SimpleSave.TryGetIntPreference("Radio Vol")));
        // stSoundVol comes straight from the saved 0..10 value mapped to -20..20 dB, e.g. 5 gives
        // 0 dB.
        var radioVol = GetMyPrescribedRange(0, 10, -20, 20, SimpleSave.TryGetIntPreference("Radio Vol"));
        pellanorSoundAudMixer.SetFloat( "soundVol", GetMyPrescribedRange(0.0001f, 0.8f, -20, 20, SimpleSave.TryGetFloatPreference("SFX Mixer Vol")) );
        pellanorSoundAudMixer.SetFloat( "stSoundVol", radioVol );
        pellanorSoundAudMixer.SetFloat( "nosSoundVol", activeVehicleInStart ? 0 : -20 );
        pellanorSoundAudMixer.SetFloat( "bovSoundVol", activeVehicleInStart ? 0 : -20 );
        pellanorSoundAudMixer.SetFloat( "turboSoundVol", activeVehicleInStart ? 0 : -20 );
        pellanorSoundAudMixer.SetFloat( "exhaustVol", activeVehicleInStart ? 0 : -20 );
    }
    /// <summary>
    /// Maps value from one range to another. InverseLerp clamps to 0..1, so the result stays within
    /// the new range even though LerpUnclamped is used. For example, (0, 10, -20, 20, 7.5) gives a
    /// fraction of 0.75 and returns 10. Equal old endpoints make InverseLerp return 0, so the
    /// result is the new start.
    /// </summary>
    private float GetMyPrescribedRange(float oldStartPoint, float oldEndPoint, float newStartPoint, float newEndPoint, float value)
    {
        return Mathf.LerpUnclamped(newStartPoint, newEndPoint, Mathf.InverseLerp(oldStartPoint, oldEndPoint, value));
    }
    private void ApplyOutsideVehicleMixerSettings()
    {
        pellanorSoundAudMixer.SetFloat("soundVol", activeVehicleInStart ? -12 : -20);
        // With the truck active, the outside radio volume 0..10 maps to -20..0 dB, e.g. 5 gives
        // -10 dB.
        pellanorSoundAudMixer.SetFloat("stSoundVol", !activeVehicleInStart ? -20 : GetMyPrescribedRange(0, 10, -20, 0, SimpleSave.TryGetIntPreference("Outside Vehicle Radio Vol")) );
        pellanorSoundAudMixer.SetFloat("nosSoundVol", activeVehicleInStart ? 0 : -20);
        pellanorSoundAudMixer.SetFloat("bovSoundVol", activeVehicleInStart ? 0 : -20);
        pellanorSoundAudMixer.SetFloat("turboSoundVol", activeVehicleInStart ? 0 : -20);
        pellanorSoundAudMixer.SetFloat("exhaustVol", activeVehicleInStart ? 0 : -20);
    }
    public void ChangeAllSecondaryCamsObjStatus(bool newStatus)
    {
        for (int i = 0; i < allSecondaryCams.Length; i++)
        {
            allSecondaryCams[i].gameObject.SetActive(newStatus);
        }
        return;
    }
    /// <summary>
    /// Every 0.1 s it counts the secondary cameras that are active and have a render texture. Two
    /// or more end the check. Otherwise 0.1 is added to the gap and the count is reset. After the
    /// gap passes 12, about twelve seconds, the camera goes back to the driver seat.
    /// </summary>
    private IEnumerator SecondaryCamsRenderGapRoutine()
    {
        allSecondaryCamsGapTime = 0;
        var activeSecondaryCams = 0;
        while (!(allSecondaryCamsGapTime > 12))
        {
            for (int i = 0; i < allSecondaryCams.Length; i++)
            {
                if (allSecondaryCams[i].gameObject.activeSelf && allSecondaryCams[i].activeTexture)
                {
                    activeSecondaryCams++;
                }
            }
            if (activeSecondaryCams < 2)
            {
                allSecondaryCamsGapTime += 0.1f;
                activeSecondaryCams = 0;
                yield return VForestConstants.GetMyWait(0.1f);
                continue;
            }
            currentlyCheckingSecondaryCams = false;
            yield break;
        }
        currentlyCheckingSecondaryCams = false;
        allSecondaryCamsGapTime = 0;
        camChangerScript.ReturnToDriverSeat();
    }
    public float GetCabWindowYPos()
    {
        // Returns MyWindowMaxDownPos minus the current y: 0 with the window at its down position,
        // e.g. -0.4 with down at -0.4 and the window at 0.
        return -(MyCabWindow.localPosition.y - MyWindowMaxDownPos);
    }
    /// <summary>
    /// Every value below uses t, the window's place between its down position (t 0) and up position
    /// (t 1). highThreshold goes from 1 to 0.85 and reaches 0.85 at t 0.75. cutoffFreq goes from
    /// 18000 to 20000, and cutoffPitch from 1 to 0.99. The cabin and tail light objects must each
    /// carry an AudioLowPassFilter. The engine idle volumes fall to 0.58 and 0.2, and hiss falls to
    /// 0, with the window down. They return to their initial values with the window up.
    /// </summary>
    private void ApplyCabWindowSettings()
    {
        WindowClosingTime++;
        if (WindowClosingTime > 1) CabWindowSound.Play();
        pellanorSoundAudMixer.SetFloat("highThreshold", GetMyPrescribedRange(0, 0.75f, 1, 0.85f, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y)));
        pellanorSoundAudMixer.SetFloat("cutoffFreq", GetMyPrescribedRange(0, 1, 18000, 20000, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y)));
        pellanorSoundAudMixer.SetFloat("cutoffPitch", GetMyPrescribedRange(0, 1, 1, 0.99f, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y)));
        for (int i = 0; i < cabinLights.Length; i++)
        {
            cabinLights[i].GetComponent<AudioLowPassFilter>().cutoffFrequency = GetMyPrescribedRange(0, 1, 18000, 20000, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y));
        }
        for (int i = 0; i < tailLights.Length; i++)
        {
            tailLights[i].GetComponent<AudioLowPassFilter>().cutoffFrequency = GetMyPrescribedRange(0, 1, 18000, 20000, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y));
        }
        res2SoundMangScript.lowerEngineIdleVol = GetMyPrescribedRange(0, 1, 0.58f, res2SoundMangScript.lowerEngineIdleVolInitial, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y));
        res2SoundMangScript.higherEngineIdleVol = GetMyPrescribedRange(0, 1, 0.2f, res2SoundMangScript.higherEngineIdleVolInitial, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y));
        res2SoundMangScript.hissVolume = GetMyPrescribedRange(0, 1, 0, res2SoundMangScript.hissVolumeInitial, Mathf.InverseLerp(MyWindowMaxDownPos, MyWindowMaxUpPos, MyCabWindow.localPosition.y));
    }
    private void ApplyWipersSettings()
    {
        // Reads the current block first, so values already set in it are kept when it is written
        // back.
        windScreenRend.GetPropertyBlock(windScreenMatPropertyBlock);
        // When it is not raining the shader gets 0 whatever the sweep position.
        windScreenMatPropertyBlock.SetFloat(WiperProgress, itsRainingAtTheMoment ? wiperProgression : 0f);
        windScreenRend.SetPropertyBlock(windScreenMatPropertyBlock);
    }
    private void ApplyHandBrakeSettings()
    {
        var angle = handBrakeLever.localEulerAngles;
        // Turns the lever toward the engaged pose only while HandbrakeInput is exactly 1,
        // otherwise toward the released pose. Each call moves it at most 7 * deltaTime along the
        // Euler triple.
        handBrakeLever.localEulerAngles = Vector3.MoveTowards(angle, (parentVCScript.HandbrakeInput == 1) ? handBrakeLeverPos[0] : handBrakeLeverPos[1], (Time.deltaTime * 7f));
    }
    public void ApplyLightsSettings()
    {
        // ReqValue is an int, so the halving truncates: 4 gives 2 and 13, when towing, gives 6.
        // Reverse and brake lights must each carry a Light.
        var ReqValue = 4;
        if (AttachmentsScript.IsMyVehicleTowing())
        {
            ReqValue = 13;
        }
        for (int i = 0; i < reverseLights.Length; i++)
        {
            reverseLights[i].GetComponent<Light>().shadowNearPlane = ReqValue / 2;
        }
        for (int i = 0; i < brakeLights.Length; i++)
        {
            brakeLights[i].GetComponent<Light>().shadowNearPlane = ReqValue / 2;
        }
    }
    private void SortDashUiMatsAndTex()
    {
        var prefix = "Truck_Interior_D_0x0";
        // Always 24 slots: slot 0 is Truck_Interior_UI and slots 1 to 23 are DLM_1 to DLM_23 from
        // the Dash_Light_Mats folder.
        dashUIGuagesLightMats = new Material[24];
        dashUILightsOnTexture = Resources.Load<Texture2D>(prefix + "8");
        dashUILightsOffTexture = Resources.Load<Texture2D>(prefix + "1");
        for (int i = 0; i < 24; i++)
        {
            if (i == 0) 
            {
                dashUIGuagesLightMats[i] = Resources.Load<Material>("Dash_Light_Mats/Truck_Interior_UI");
                continue;
            }
            dashUIGuagesLightMats[i] = Resources.Load<Material>("Dash_Light_Mats/" + "DLM_" + i);
        }
    }
    private GameObject[] GetAllBlinkersForHazardLightArray()
    {
        // Interleaves the two sides: left 0, right 0, left 1, right 1 and so on. For example, two
        // left blinkers give an array of four.
        var hazardBlinkers = new GameObject[2 * leftBlinkerLights.Length];
        for (int i = 0; i < hazardBlinkers.Length; i++)
        {
            hazardBlinkers[i] = i % 2 == 0 ? leftBlinkerLights[i / 2] : rightBlinkersLights[i / 2];
        }

        return hazardBlinkers;
    }
    /// <summary>
    /// Switches off groups 1, 3, 4, 5, 6, 8, 9 and 10. Reverse (0), tail (2) and low beam (7) stay
    /// as they are. Group 11 is not passed, but it holds the same blinker objects as groups 3 and
    /// 4.
    /// </summary>
    public void SwitchOffAllLights()
    {
        SetMyLights(1, false);
        SetMyLights(3, false);
        SetMyLights(4, false);
        SetMyLights(5, false);
        SetMyLights(6, false);
        SetMyLights(8, false);
        SetMyLights(9, false);
        SetMyLights(10, false);
    }
    public Material[] GetHeadLightsAndFogLightsMats()
    {
        // Returns seven materials in this order: left blinker, right blinker, high beam flash,
        // normal beam, low beam, fog and beacon. Each is the first shared material of the first
        // object in its array, so each array needs a first object with a Renderer.
        return new Material[] {leftBlinkerLights[0].GetComponent<Renderer>().sharedMaterials[0], rightBlinkersLights[0].GetComponent<Renderer>().sharedMaterials[0],
        highBeamFlashLights[0].GetComponent<Renderer>().sharedMaterials[0], normalBeamLights[0].GetComponent<Renderer>().sharedMaterials[0],
        lowBeamLights[0].GetComponent<Renderer>().sharedMaterials[0], fogLights[0].GetComponent<Renderer>().sharedMaterials[0], beaconLights[0].GetComponent<Renderer>().sharedMaterials[0]};
    }
    private Vector3 GetVector3(float[] FArrayToConvert)
    {
        return new Vector3(FArrayToConvert[0], FArrayToConvert[1], FArrayToConvert[2]);
    }
}
