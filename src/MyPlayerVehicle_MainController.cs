using UnityEngine;

/// <summary>
/// Main controller component on a vehicle root; VehicleProfiles switches it off in the customization scene.
/// </summary>
public class MyPlayerVehicle_MainController : MonoBehaviour
{
}
