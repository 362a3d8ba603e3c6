using UnityEngine;

/// <summary>
/// Cabin audio component; VehicleProfiles switches it with the vehicle setup.
/// </summary>
public class AudioController : MonoBehaviour
{
}
