using UnityEngine;

/// <summary>
/// Random cabin sounds; VehicleProfiles switches it with the vehicle setup.
/// </summary>
public class AudioRandom : MonoBehaviour
{
}
