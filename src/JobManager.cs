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

    private void Awake()
    {
        instance = this;
    }

    public void TaskCompleted(bool donePerfectParking, VehicleProfiles connJobVehicleVPScript)
    {
    }

    public void StartActiveJob(int[] newJobValues)
    {
    }

    private void AssignNewJobValuesToTaskScripts()
    {
    }

    private JobTask[] GetCurrJobTaskScripts(int[] currJobValues)
    {
        return null;
    }

    private void CheckAndSortCargoItems(bool loadingCargo)
    {
    }

    private void SelectPerfectParking()
    {
    }

    private void SelectNormalParking()
    {
    }

    private void FinishTaskWhileParkingPerfect()
    {
    }
}
