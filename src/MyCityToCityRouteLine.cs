using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The route line of one city-to-city job, spawned under its job ticket.
/// </summary>
public class MyCityToCityRouteLine : MonoBehaviour
{
    public enum CityToCityJobReturnLoadType { OnlyOugoing, BothWaysLoaded, NoReturnLoad, IsAreaDelivery }

    public CityToCityJobReturnLoadType ReturnLoadType;

    public int CitiesRouteMiddlePointsArryIndex;
    public int CityPairMidPointsSeq;

    public MapHub StartCityScriptReference;
    public MapHub TargetCityScriptReference;
    public int ClosestMapHubIndex;

    public int[] RequiredTrucksForHighWayEndJob;

    public int activeStartCityConfigCheckOrigIndex;
    public int activeCurrentPlayerTruckOrigIndex;
    public int activeDestCityConfigCheckOrigIndex;
    public int activeFromCityToCityRelativeLoadDataIndex;

    public string CurrLoad;

    /// <summary>
    /// The job this line belongs to: its list and its place there, packed by
    /// MyJobsOrganizer.SpawnCityToCityRouteLineFromJobValues.
    /// </summary>
    public int[] GetJobValues()
    {
        MyJobsOrganizer myJobsOrganizerScript = MyGameManager.instance.myJobsOrganizerScript;

        return MyGameManager.instance.GetAllFreshUpdatedJobsLists()[myJobsOrganizerScript.UnpackTwoIntegerValuesToInt(activeFromCityToCityRelativeLoadDataIndex, false)]
            [myJobsOrganizerScript.UnpackTwoIntegerValuesToInt(activeFromCityToCityRelativeLoadDataIndex, true)];
    }

    /// <summary>
    /// Any of the player's trucks can take a job that needs one.
    /// </summary>
    public void GetSuitableTruckTypesForEndedJobs(List<int> playerTrucksOrigIndexes)
    {
        RequiredTrucksForHighWayEndJob = playerTrucksOrigIndexes.ToArray();
    }

    /// <summary>
    /// The first three config indexes of the job: its pick-up point, its truck (the job's own, or
    /// else the player's first truck) and its drop-off point.
    /// </summary>
    public void AssignActiveCurrentCityAndActiveCurrentPlayerTruckIfSceneMatchesElseSetFirst3()
    {
        int[] jobValues = GetJobValues();

        activeStartCityConfigCheckOrigIndex = jobValues[6];
        activeCurrentPlayerTruckOrigIndex = jobValues[2] != -1 ? jobValues[2] : MyGameManager.instance.playerRecordFile.allOrigTrucksIndexes[0];
        activeDestCityConfigCheckOrigIndex = jobValues[7];
    }
}
