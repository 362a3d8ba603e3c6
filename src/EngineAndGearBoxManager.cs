using UnityEngine;

/// <summary>
/// Engine and gearbox component on a truck root; VehicleProfiles switches it with the vehicle setup.
/// </summary>
public class EngineAndGearBoxManager : MonoBehaviour
{
}
