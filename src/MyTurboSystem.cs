using UnityEngine;

/// <summary>
/// Holds only data with default values; this class contains no logic.
/// </summary>
public class MyTurboSystem : MyVehiclePart
{
    public float defaultTurboSpoolUpTime;

    public float defaultTurboPowerGainMultiplier;
}
