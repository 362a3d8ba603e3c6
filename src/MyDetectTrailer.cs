using UnityEngine;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using PELLANOR.VehiclePhysics2;

public class MyDetectTrailer : MonoBehaviour
{
    private MyVehicleInputController myVehicleInputControlScript;

    private VehicleController parentVCScript;

    private TrailerModule trailerToConnectModule;

    /// <summary>
    /// Public so other scripts can read or set it, but hidden from the Inspector so it is not
    /// edited there.
    /// </summary>
    [HideInInspector]
    public bool connectedToSavedTrailerInStart;

    private void Awake()
    {
    }

    /// <summary>
    /// Trigger callbacks need a Rigidbody on one side and a trigger collider on one side.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
    }
}
