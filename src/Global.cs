using UnityEngine;

/// <summary>
/// Scene-wide state the vehicle camera and the dirt manager read: the main light, the active
/// vehicle and whether a vehicle action or a wash is running.
/// </summary>
public static class Global
{
    public static Light MainLight;
    public static int ActiveVehicleIndex;
    public static bool VehiContActionEnabled;
    public static bool IsWashingNow;
}
