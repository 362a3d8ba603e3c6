using UnityEngine;

/// <summary>
/// Keeps the lowest number of traffic vehicles that a scene asks for.
/// </summary>
public class SettingVehicleCountIntegrated_Instance : MonoBehaviour
{
    public static SettingVehicleCountIntegrated_Instance instance;

    public int minVehCount;

    private void Awake()
    {
        instance = this;
    }

    public void SetVehCount_Chkr(int newMinVehCount)
    {
        minVehCount = newMinVehCount;
    }
}
