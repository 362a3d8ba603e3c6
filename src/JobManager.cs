using UnityEngine;
using UnityEngine.UI;

public class JobManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every JobManager component in the scene shares this one slot.
    /// </summary>
    public static JobManager instance;

    [HideInInspector]
    public Transform connJobVehicle;

    /// <summary>
    /// Public, so Unity still serializes it even though the Inspector hides it.
    /// </summary>
    [HideInInspector]
    public int[] activeJobValues;

    private JobTask[] AllTaskScripts;

    private int currTaskSeq;

    private int currJobPerfectParkingsCount;

    private int perfectParkingRewardForEachTask = 100;

    /// <summary>
    /// Private, but SerializeField lets Unity keep the reference assigned in the Inspector.
    /// </summary>
    [SerializeField]
    private Button parkPerfectButton;

    [SerializeField]
    private Button parkNormalButton;

    [SerializeField]
    private Button quicklyFinishTaskButton;

    [SerializeField]
    private GameObject parkingQueryMsg;

    [SerializeField]
    private JobCompletedMenu JobCompMenuScript;

    [SerializeField]
    private PauseMenu PauseMenuScript;

    [SerializeField]
    private Transform allJobPointsHolder;

    /// <summary>
    /// How far behind its truck a quick job's trailer waits, its king pin over the truck's fifth wheel.
    /// </summary>
    [SerializeField]
    private float quickJobTrailerDistFromTruck;

    private void Awake()
    {
        instance = this;

        // Every job point waits, off, until a job makes it its current task.
        AllTaskScripts = allJobPointsHolder.GetComponentsInChildren<JobTask>(true);
        for (int i = 0; i < AllTaskScripts.Length; i++)
        {
            AllTaskScripts[i].gameObject.SetActive(false);
        }

        parkPerfectButton.onClick.AddListener(SelectPerfectParking);
        parkNormalButton.onClick.AddListener(SelectNormalParking);
        quicklyFinishTaskButton.onClick.AddListener(FinishTaskWhileParkingPerfect);

        parkingQueryMsg.SetActive(false);
    }

    /// <summary>
    /// After the pick-up comes the drop-off; after the drop-off the job is done: the completed
    /// screen gets the job's cash and XP, the perfect parkings and the reward for each, and the
    /// record lets the job go.
    /// </summary>
    public void TaskCompleted(bool donePerfectParking, VehicleProfiles connJobVehicleVPScript)
    {
        if (donePerfectParking)
        {
            currJobPerfectParkingsCount++;
        }

        currTaskSeq++;

        if (currTaskSeq < GetCurrJobTaskScripts(activeJobValues).Length)
        {
            MyGameManager.instance.activeJobTaskSeq = currTaskSeq;
            AssignNewJobValuesToTaskScripts();
        }
        else
        {
            JobCompMenuScript.gameObject.SetActive(true);
            JobCompMenuScript.AssignValues(new int[] { activeJobValues[11], activeJobValues[12], currJobPerfectParkingsCount, perfectParkingRewardForEachTask });

            MyGameManager.instance.FinishActiveJobAndDoWhatIsRequiredToBeDone();
        }
    }

    /// <summary>
    /// The job's values are in the layout of MyJobsOrganizer.MakeAJobWithRandomValues; its vehicle
    /// is connJobVehicle, set before the job starts; a quick job's vehicles wait at the pick-up, and
    /// a job's trailer waits behind its truck, ready to couple. The job goes on from the task the record keeps (a
    /// job taken again in a new scene); the cargo is off until the pick-up.
    /// </summary>
    public void StartActiveJob(int[] newJobValues)
    {
        activeJobValues = newJobValues;
        currTaskSeq = MyGameManager.instance.activeJobTaskSeq;
        currJobPerfectParkingsCount = 0;

        if (activeJobValues[0] == (int)MyGameManager.VehicleJobType.QuickJobs)
        {
            connJobVehicle.position = GetCurrJobTaskScripts(activeJobValues)[0].quickJobPosPoint.position;
        }

        for (int i = 0; i < MyGameManager.instance.actualInstantiatedTrailers.Count; i++)
        {
            MyGameManager.instance.actualInstantiatedTrailers[i].transform.position = connJobVehicle.position - connJobVehicle.forward * quickJobTrailerDistFromTruck;
        }

        AssignNewJobValuesToTaskScripts();
        CheckAndSortCargoItems(currTaskSeq > 0);
    }

    /// <summary>
    /// The job has ended: its points, the parking question and the quick finish are put away, and
    /// its route is cleared.
    /// </summary>
    public void CloseActiveJob()
    {
        for (int i = 0; i < AllTaskScripts.Length; i++)
        {
            AllTaskScripts[i].gameObject.SetActive(false);
        }

        parkingQueryMsg.SetActive(false);
        quicklyFinishTaskButton.gameObject.SetActive(false);

        MyNavigationManager.instance.miniMapRoutesScript.StopCalculatingAndHideRotesToDestination();
    }

    private void AssignNewJobValuesToTaskScripts()
    {
        JobTask[] currJobTaskScripts = GetCurrJobTaskScripts(activeJobValues);

        for (int i = 0; i < currJobTaskScripts.Length; i++)
        {
            currJobTaskScripts[i].TaskType = i;
            currJobTaskScripts[i].cargoTypeIndex = activeJobValues[8];
            currJobTaskScripts[i].TotalCargoMassInKgs = activeJobValues[9];
            currJobTaskScripts[i].parkingQueryMsg = parkingQueryMsg;
            currJobTaskScripts[i].quicklyFinishTaskButtonObj = quicklyFinishTaskButton.gameObject;

            // Only the current task's point is out.
            currJobTaskScripts[i].gameObject.SetActive(i == currTaskSeq);
        }

        // The map routes to the current task's point, again after each task.
        MyNavigationManager.instance.SetActiveJobNewDestination(currJobTaskScripts[currTaskSeq].transform);
    }

    private JobTask[] GetCurrJobTaskScripts(int[] currJobValues)
    {
        return new JobTask[] { AllTaskScripts[currJobValues[6]], AllTaskScripts[currJobValues[7]] };
    }

    private void CheckAndSortCargoItems(bool loadingCargo)
    {
        GetCurrJobTaskScripts(activeJobValues)[0].LoadOrUnloadCargoQuickly(connJobVehicle, loadingCargo);

        // The job's trailers carry it too, coupled yet or not.
        for (int i = 0; i < MyGameManager.instance.actualInstantiatedTrailers.Count; i++)
        {
            GetCurrJobTaskScripts(activeJobValues)[0].LoadOrUnloadCargoQuickly(MyGameManager.instance.actualInstantiatedTrailers[i].transform, loadingCargo);
        }
    }

    private void SelectPerfectParking()
    {
        GetCurrJobTaskScripts(activeJobValues)[currTaskSeq].SelectPerfectParking();
    }

    private void SelectNormalParking()
    {
        GetCurrJobTaskScripts(activeJobValues)[currTaskSeq].SelectNormalParking();
    }

    private void FinishTaskWhileParkingPerfect()
    {
        GetCurrJobTaskScripts(activeJobValues)[currTaskSeq].FinishTaskWhileParkingPerfect();
    }
}
