using UnityEngine;

/// <summary>
/// Settings store MyVehicleFunctions reads and writes; the values live in PlayerPrefs.
/// </summary>
public static class SimpleSave
{
    public static void TrySetPreference(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static int TryGetIntPreference(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static float TryGetFloatPreference(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }
}
