/*
 * Declarations only, with no logic: interfaces for behaviour setup, behaviour lists and traffic
 * participants; delegate signatures for spawn-waypoint choice, front-trigger sizing and
 * traffic-light display; enums for obstacle kind, road side, light phase, give-way rule and
 * vehicle kind; and an asset holding an array of car types.
 */
using UnityEngine;

namespace Gley.TrafficSystem
{
    public interface IBehaviourImplementation
    {
        /// <summary>
        /// Arguments arrive untyped through params object[], so caller and implementation must
        /// agree on their count, order and types.
        /// </summary>
        IBehaviourImplementation Initialize(params object[] parameters);
    }

    public interface IBehaviourList
    {
        VehicleBehaviour[] GetBehaviours();
    }

    public interface ITrafficParticipant
    {
        bool AlreadyCollidingWith(Collider[] allColliders);

        float GetCurrentSpeedMS();

        Vector3 GetHeading();
    }

    public delegate int SpawnWaypointSelector(System.Collections.Generic.List<Vector2Int> neighbors, Vector3 position, Vector3 direction, VehicleTypes vehicleType, bool useWaypointPriority);
	
	/// <summary>
	/// Returns void, so a handler can only take effect by changing the BoxCollider it is given.
	/// </summary>
	public delegate void ModifyTriggerSize(float currentSpeed, BoxCollider frontCollider, float maxSpeed, float minTriggerLength, float maxTriggerLength);

    public enum ObstacleTypes
    {
        Other,
        Player,
        TrafficVehicle,
        DynamicObject,
        StaticObject,
        Road
    }

    public enum RoadSide
    {
        Any,
        Right,
        Left
    }

    public delegate void TrafficLightsBehaviour(TrafficLightsColor currentRoadColor, GameObject[] redLightObjects, GameObject[] yellowLightObjects, GameObject[] greenLightObjects, string name);

    public enum TrafficLightsColor
    {
        Red,
        YellowRed,
        YellowGreen,
        Green
    }

    public enum GiveWayType
    {
        None,
        Standard,
        Zipper,
        Complex,
        Intersection
    }

    public enum VehicleTypes
    {
        Car,
        Truck,
        Bus
    }

    [CreateAssetMenu(fileName = "VehiclePool", menuName = "TrafficSystem/Vehicle Pool", order = 1)]
    public class VehiclePool : ScriptableObject
    {
        public CarType[] trafficCars;
    }
}
