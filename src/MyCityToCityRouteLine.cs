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

    public void GetSuitableTruckTypesForEndedJobs(List<int> playerTrucksOrigIndexes)
    {
    }

    public void AssignActiveCurrentCityAndActiveCurrentPlayerTruckIfSceneMatchesElseSetFirst3()
    {
    }
}
