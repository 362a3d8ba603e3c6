using UnityEngine;
using Entities.Vehicles;

/// <summary>
/// The player's active vehicle and the main camera, as the navigation map reads them.
/// </summary>
public class MyGameController : MonoBehaviour
{
    public static MyGameController instance;
    public Transform activePlayerVehicleBtn;
    public Camera mainCamera;
    private PlayerVehicle currActivePlayerVehicle = new PlayerVehicle();

    void Awake()
    {
        instance = this;
    }

    public PlayerVehicle GetCurrentActivePlayerVehicle()
    {
        return currActivePlayerVehicle;
    }
}

namespace Entities.Vehicles
{
    /// <summary>
    /// The active vehicle's route data: whether it has reached its current destination.
    /// </summary>
    public class PlayerVehicle
    {
        private RouteDataSaver routeDataSaver = new RouteDataSaver();
        public RouteDataSaver GetCurrRouteDataSaver() { return routeDataSaver; }
    }

    public class RouteDataSaver
    {
        private EndingRouteData endingRouteData = new EndingRouteData();
        public EndingRouteData GetAllCurrEndingRouteData() { return endingRouteData; }
    }

    public class EndingRouteData
    {
        public bool isReachedDestination;
    }
}
