using UnityEngine;

/// <summary>
/// Sits on each vehicle root next to MyVehicleFunctions and holds the vehicle's installed parts.
/// </summary>
public class MyVehicleActiveParts : MonoBehaviour
{
}
