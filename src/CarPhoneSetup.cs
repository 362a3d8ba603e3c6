using UnityEngine;

/// <summary>
/// In-cab phone component on a vehicle root; VehicleProfiles switches it with the vehicle setup.
/// </summary>
public class CarPhoneSetup : MonoBehaviour
{
}
