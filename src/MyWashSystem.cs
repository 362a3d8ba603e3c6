using UnityEngine;

/// <summary>
/// The wash bay. It hands itself to MyVehicleInputController.AssignCurrWashSystemScriptForActiveVehicles.
/// </summary>
public class MyWashSystem : MonoBehaviour
{
}
