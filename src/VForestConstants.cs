using UnityEngine;

/// <summary>
/// Shared helpers MyVehicleFunctions calls: the wait between coroutine steps, one axis of a
/// Vector3, and the console warning.
/// </summary>
public static class VForestConstants
{
    public static bool iAmStaying;

    public static WaitForSeconds GetMyWait(float waitTime)
    {
        return new WaitForSeconds(waitTime);
    }

    public static Vector3 ChangeVector3Value(Vector3 vectorToChange, int axisIndex, float newValue)
    {
        vectorToChange[axisIndex] = newValue;
        return vectorToChange;
    }

    public static void SendWarningToConsole(int warningCode, bool showOnScreen)
    {
        Debug.LogWarning("Warning " + warningCode);
    }
}
