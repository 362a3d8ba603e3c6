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
    /// The trucks that can take the job: its own (a quick job's, a rigid truck's, or the truck chosen for
    /// the owned-vehicle jobs), else the player's semi trucks, which pull its trailer.
    /// </summary>
    public void GetSuitableTruckTypesForEndedJobs(List<int> playerTrucksOrigIndexes)
    {
        int[] jobValues = GetJobValues();

        RequiredTrucksForHighWayEndJob = jobValues[2] != -1 ? new int[] { jobValues[2] }
            : playerTrucksOrigIndexes.FindAll(truckOrigIndex => MyGameManager.instance.allTrucksVProfScripts[truckOrigIndex].truckType == MyGameManager.TruckType.SemiTruck).ToArray();
    }

    /// <summary>
    /// The first three config indexes of the job: its pick-up point, its truck (the first that suits
    /// it, -1 with none) and its drop-off point.
    /// </summary>
    public void AssignActiveCurrentCityAndActiveCurrentPlayerTruckIfSceneMatchesElseSetFirst3()
    {
        int[] jobValues = GetJobValues();

        GetSuitableTruckTypesForEndedJobs(MyGameManager.instance.playerRecordFile.allOrigTrucksIndexes);

        activeStartCityConfigCheckOrigIndex = jobValues[6];
        activeCurrentPlayerTruckOrigIndex = RequiredTrucksForHighWayEndJob.Length > 0 ? RequiredTrucksForHighWayEndJob[0] : -1;
        activeDestCityConfigCheckOrigIndex = jobValues[7];
    }
}
