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
    }

    private void Start()
    {
    }

    /// <summary>
    /// Runs every time the object is enabled, after Awake and before Start on the first enable.
    /// </summary>
    private void OnEnable()
    {
    }

    private void GetJobVehicleValues(Transform MyJobVehicle)
    {
    }

    private void ResetAllValues()
    {
    }

    /// <summary>
    /// Unity calls this only when one collider is a trigger and a Rigidbody is involved.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
    }

    private void JobVehicleIsHere()
    {
    }

    public void SelectPerfectParking()
    {
    }

    public void SelectNormalParking()
    {
    }

    public void TaskCompleted()
    {
    }

    public void FinishTaskWhileParkingPerfect()
    {
    }

    private void SetCargoObjects()
    {
    }

    public void LoadOrUnloadCargoQuickly(Transform VehicleToCheck, bool loadingTheCargo)
    {
    }

    private Transform GetConnCargoObj(Transform vehicleToCheck)
    {
        return null;
    }

    private void MyFunc1(Transform selectedVehicle, bool loadingCargo)
    {
    }

    public string GetMyUniqueNameForThisPoint()
    {
        // The point's object name is the key of its distances in TestCalculateDistances.
        return gameObject.name;
    }
}
