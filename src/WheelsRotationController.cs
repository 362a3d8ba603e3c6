using UnityEngine;

/// <summary>
/// Turns the wheels of a traffic-system body; added by VehicleProfiles.AddGleySystemScript.
/// </summary>
public class WheelsRotationController : MonoBehaviour
{
}
