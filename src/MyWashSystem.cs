using UnityEngine;
using PELLANOR.VehiclePhysics2;

/// <summary>
/// The wash bay. It hands itself to MyVehicleInputController.AssignCurrWashSystemScriptForActiveVehicles.
/// </summary>
public class MyWashSystem : MonoBehaviour
{
    // Only the truck the driver has can be washed: while it is in the bay the wash button shows.
    private void OnTriggerEnter(Collider other)
    {
        if (IsTheActiveTruck(other))
        {
            MyVehicleInputController.instance.AssignCurrWashSystemScriptForActiveVehicles(this);
            MyVehicleInputController.instance.ChangeOpenWashMenuButtObjStatus(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (IsTheActiveTruck(other))
        {
            MyVehicleInputController.instance.AssignCurrWashSystemScriptForActiveVehicles(null);
            MyVehicleInputController.instance.ChangeOpenWashMenuButtObjStatus(false);
        }
    }

    private bool IsTheActiveTruck(Collider other)
    {
        VehicleController otherVehicle = other.GetComponentInParent<VehicleController>();
        return otherVehicle != null && otherVehicle.transform == MyVehicleInputController.instance.GetReqdActiveVehicle(0);
    }
}
