using UnityEngine;

/// <summary>
/// A stop collider that names the vehicle it stops (MyTrainScript checks vehicleToStop).
/// </summary>
public class StopVehicleTwo : MonoBehaviour
{
    public GameObject vehicleToStop;
}
