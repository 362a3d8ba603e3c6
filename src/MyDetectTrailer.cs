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
        // Sits on the truck's fifth wheel, directly under the truck's VehicleController.
        parentVCScript = transform.parent.GetComponent<VehicleController>();
        myVehicleInputControlScript = MyVehicleInputController.instance;
    }

    /// <summary>
    /// Trigger callbacks need a Rigidbody on one side and a trigger collider on one side.
    /// The king pin of a trailer ("FifthAttach") over the fifth wheel of the truck being driven
    /// offers that trailer for coupling.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FifthAttach" && parentVCScript.transform == myVehicleInputControlScript.GetReqdActiveVehicle(0))
        {
            trailerToConnectModule = other.attachedRigidbody.GetComponent<VehicleController>().modules.trailer;
            myVehicleInputControlScript.SupplyNearbyTrailerToConnect(trailerToConnectModule);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "FifthAttach" && parentVCScript.transform == myVehicleInputControlScript.GetReqdActiveVehicle(0))
        {
            trailerToConnectModule = null;
            myVehicleInputControlScript.SupplyNearbyTrailerToConnect(null);
        }
    }
}
