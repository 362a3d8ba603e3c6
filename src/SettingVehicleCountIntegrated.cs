using UnityEngine;

/// <summary>
/// On the player's vehicle controller: the number of traffic vehicles set for it.
/// </summary>
public class SettingVehicleCountIntegrated : MonoBehaviour
{
    public int VehiclesCount;
}
