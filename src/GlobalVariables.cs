/// <summary>
/// Camera and touch settings shared by the vehicle cameras.
/// </summary>
public static class GlobalVariables
{
    public static float ThisGameCamSpeed;
    public static int MyGameCamSpeedLevel;
    public static bool IsCheckingCPUHackGameCamSpeed;
    public static int RotateCamByTouch;
    public static bool DeviceHasTouch;
    public static int TouchID;
}
