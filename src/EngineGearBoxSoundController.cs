using UnityEngine;

/// <summary>
/// Engine and gearbox sounds ("--> EngineSoundController"); VehicleProfiles switches it with the vehicle setup.
/// </summary>
public class EngineGearBoxSoundController : MonoBehaviour
{
}
