using UnityEngine;

namespace Gley.TrafficSystem
{
    // Token: 0x0200034C RID: 844
    public interface IBehaviourImplementation
    {
        // Token: 0x060016BB RID: 5819
        IBehaviourImplementation Initialize(params object[] parameters);
    }

    // Token: 0x0200034D RID: 845
    public interface IBehaviourList
    {
        // Token: 0x060016BC RID: 5820
        VehicleBehaviour[] GetBehaviours();
    }

    // Token: 0x02000351 RID: 849
    public interface ITrafficParticipant
    {
        // Token: 0x060016F4 RID: 5876
        bool AlreadyCollidingWith(Collider[] allColliders);

        // Token: 0x060016F5 RID: 5877
        float GetCurrentSpeedMS();

        // Token: 0x060016F6 RID: 5878
        Vector3 GetHeading();
    }

    // Token: 0x02000355 RID: 853
    public delegate int SpawnWaypointSelector(System.Collections.Generic.List<Vector2Int> neighbors, Vector3 position, Vector3 direction, VehicleTypes vehicleType, bool useWaypointPriority);
	
	// Token: 0x02000356 RID: 854
	public delegate void ModifyTriggerSize(float currentSpeed, BoxCollider frontCollider, float maxSpeed, float minTriggerLength, float maxTriggerLength);

    // Token: 0x02000364 RID: 868
    public enum ObstacleTypes
    {
        // Token: 0x0400182E RID: 6190
        Other,
        // Token: 0x0400182F RID: 6191
        Player,
        // Token: 0x04001830 RID: 6192
        TrafficVehicle,
        // Token: 0x04001831 RID: 6193
        DynamicObject,
        // Token: 0x04001832 RID: 6194
        StaticObject,
        // Token: 0x04001833 RID: 6195
        Road
    }

    // Token: 0x02000367 RID: 871
    public enum RoadSide
    {
        // Token: 0x04001845 RID: 6213
        Any,
        // Token: 0x04001846 RID: 6214
        Right,
        // Token: 0x04001847 RID: 6215
        Left
    }

    // Token: 0x02000354 RID: 852
    public delegate void TrafficLightsBehaviour(TrafficLightsColor currentRoadColor, GameObject[] redLightObjects, GameObject[] yellowLightObjects, GameObject[] greenLightObjects, string name);

    // Token: 0x0200036A RID: 874
    public enum TrafficLightsColor
    {
        // Token: 0x04001862 RID: 6242
        Red,
        // Token: 0x04001863 RID: 6243
        YellowRed,
        // Token: 0x04001864 RID: 6244
        YellowGreen,
        // Token: 0x04001865 RID: 6245
        Green
    }

    // Token: 0x02000342 RID: 834
    public enum GiveWayType
    {
        // Token: 0x040017CE RID: 6094
        None,
        // Token: 0x040017CF RID: 6095
        Standard,
        // Token: 0x040017D0 RID: 6096
        Zipper,
        // Token: 0x040017D1 RID: 6097
        Complex,
        // Token: 0x040017D2 RID: 6098
        Intersection
    }

    // Token: 0x02000349 RID: 841
    public enum VehicleTypes
    {
        // Token: 0x040017F4 RID: 6132
        Car,
        // Token: 0x040017F5 RID: 6133
        Truck,
        // Token: 0x040017F6 RID: 6134
        Bus
    }

    // Token: 0x02000373 RID: 883
    [CreateAssetMenu(fileName = "VehiclePool", menuName = "TrafficSystem/Vehicle Pool", order = 1)]
    public class VehiclePool : ScriptableObject
    {
        // Token: 0x040018C9 RID: 6345
        public CarType[] trafficCars;
    }
}
