using UnityEngine;

/// <summary>
/// Highway map touch controller; slows the vehicle down at a toll station.
/// </summary>
public class TountchController_InGameInUseForHighwayMap : MonoBehaviour
{
    public static TountchController_InGameInUseForHighwayMap instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The player's vehicle keeps no speed left from the highway while the next city loads.
    /// </summary>
    public void TollStationVelocityReduction()
    {
        Rigidbody vehicleRB = MyReferencesManager.instance.ThisVehicleController.GetComponent<Rigidbody>();
        vehicleRB.velocity = Vector3.zero;
    }
}
