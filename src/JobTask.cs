using UnityEngine;

public class JobTask : MonoBehaviour
{
    public MyGameManager.CityNames thisPointCityName;

    public int[] cargoTypeIndexesToUse;

    public Transform quickJobPosPoint;

    [SerializeField]
    private Collider ThisTaskCollider;

    /// <summary>
    /// Not serialized, so Unity never fills this; it has to be assigned at runtime.
    /// </summary>
    private JobManager ParentJobScript;

    [SerializeField]
    private GameObject cargoAnimMsgObj;

    /// <summary>
    /// Hidden in the Inspector, yet still serialized because it is public.
    /// </summary>
    [HideInInspector]
    public int TaskType;

    [HideInInspector]
    public int cargoTypeIndex;

    [HideInInspector]
    public int TotalCargoMassInKgs;

    [HideInInspector]
    public GameObject parkingQueryMsg;

    [HideInInspector]
    public GameObject quicklyFinishTaskButtonObj;

    private Transform JobVehicle;

    private VehicleProfiles JobVehicleProfScript;

    private GameObject taskFlagObj;

    private bool donePerfectParking;

    [SerializeField]
    private GameObject childAccuParkingObj;

    [SerializeField]
    private AccurateParkingTrigger childAccuParkingScript;

    private void Awake()
    {
        ParentJobScript = JobManager.instance;
        taskFlagObj = transform.Find("TaskFlag").gameObject;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Runs every time the object is enabled, after Awake and before Start on the first enable.
    /// </summary>
    private void OnEnable()
    {
        ResetAllValues();

        taskFlagObj.SetActive(true);
        ThisTaskCollider.enabled = true;
    }

    private void GetJobVehicleValues(Transform MyJobVehicle)
    {
        JobVehicle = MyJobVehicle;
        JobVehicleProfScript = MyJobVehicle.GetComponent<VehicleProfiles>();

        childAccuParkingScript.JobVehicleVCScript = MyJobVehicle.GetComponent<PELLANOR.VehiclePhysics2.VehicleController>();
        childAccuParkingScript.xtraTrailersParkingColl = JobVehicleProfScript.myXtraTrailersScript != null ? JobVehicleProfScript.myXtraTrailersScript.xtraTrailersParkingColl : new Collider[0];
    }

    private void ResetAllValues()
    {
        donePerfectParking = false;
        JobVehicle = null;

        childAccuParkingObj.SetActive(false);
        cargoAnimMsgObj.SetActive(false);
        parkingQueryMsg.SetActive(false);
        quicklyFinishTaskButtonObj.SetActive(false);
    }

    /// <summary>
    /// Unity calls this only when one collider is a trigger and a Rigidbody is involved.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Only the job's own vehicle counts, by the rigidbody its collider belongs to.
        if (other.attachedRigidbody != null && other.attachedRigidbody.transform == ParentJobScript.connJobVehicle)
        {
            GetJobVehicleValues(ParentJobScript.connJobVehicle);
            JobVehicleIsHere();
        }
    }

    private void JobVehicleIsHere()
    {
        parkingQueryMsg.SetActive(true);
        ThisTaskCollider.enabled = false;
    }

    public void SelectPerfectParking()
    {
        donePerfectParking = true;

        parkingQueryMsg.SetActive(false);
        childAccuParkingObj.SetActive(true);
        quicklyFinishTaskButtonObj.SetActive(true);
    }

    public void SelectNormalParking()
    {
        donePerfectParking = false;

        parkingQueryMsg.SetActive(false);
        TaskCompleted();
    }

    /// <summary>
    /// The cargo is loaded or unloaded, the point is hidden, and the job goes on to its next task.
    /// </summary>
    public void TaskCompleted()
    {
        SetCargoObjects();

        quicklyFinishTaskButtonObj.SetActive(false);
        childAccuParkingObj.SetActive(false);
        taskFlagObj.SetActive(false);
        gameObject.SetActive(false);

        ParentJobScript.TaskCompleted(donePerfectParking, JobVehicleProfScript);
    }

    public void FinishTaskWhileParkingPerfect()
    {
        TaskCompleted();
    }

    private void SetCargoObjects()
    {
        cargoAnimMsgObj.SetActive(true);

        // The pick-up task (0) loads the cargo, the drop-off task unloads it.
        LoadOrUnloadCargoQuickly(JobVehicle, TaskType == 0);
    }

    public void LoadOrUnloadCargoQuickly(Transform VehicleToCheck, bool loadingTheCargo)
    {
        LoadOrUnloadCargoOnVehicle(VehicleToCheck, loadingTheCargo);

        // The extra trailers behind the first one carry the same cargo: the first one is the trailer coupled to the
        // vehicle given, or the vehicle itself.
        Transform connTrailer = VehicleToCheck.GetComponent<VehicleProfiles>().ConnectedTrailer;
        MyXtraTrailers myXtraTrailersScript = (connTrailer != null ? connTrailer : VehicleToCheck).GetComponent<MyXtraTrailers>();

        if (myXtraTrailersScript != null)
        {
            for (int i = 0; i < myXtraTrailersScript.xtraTrailersT.Length; i++)
            {
                LoadOrUnloadCargoOnVehicle(myXtraTrailersScript.xtraTrailersT[i], loadingTheCargo);
            }
        }
    }

    /// <summary>
    /// The cargo rides on the connected trailer, or on the vehicle itself when it has none; its
    /// "CargoHolder" child holds one object for each cargo type.
    /// </summary>
    private Transform GetConnCargoObj(Transform vehicleToCheck)
    {
        VehicleProfiles vehicleProfScript = vehicleToCheck.GetComponent<VehicleProfiles>();
        Transform cargoCarrier = vehicleProfScript != null && vehicleProfScript.ConnectedTrailer != null ? vehicleProfScript.ConnectedTrailer : vehicleToCheck;

        return cargoCarrier.Find("CargoHolder");
    }

    private void LoadOrUnloadCargoOnVehicle(Transform selectedVehicle, bool loadingCargo)
    {
        Transform cargoHolder = GetConnCargoObj(selectedVehicle);

        // A tractor with no trailer has no cargo bed.
        if (cargoHolder == null)
        {
            return;
        }

        for (int i = 0; i < cargoHolder.childCount; i++)
        {
            cargoHolder.GetChild(i).gameObject.SetActive(loadingCargo && i == cargoTypeIndex);
        }
    }

    public string GetMyUniqueNameForThisPoint()
    {
        // The point's object name is the key of its distances in TestCalculateDistances.
        return gameObject.name;
    }
}
