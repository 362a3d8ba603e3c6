using UnityEngine;
using Unity.Mathematics;
using UnityEngine.UI;
using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

/// <summary>
/// Static helpers for player and vehicle save files, and for cloud copies that travel as byte
/// arrays.
/// </summary>
public static class SaveLoadSystem
{
    public static void SavePlayerStatus(PlayerStatus MyPlayerStatus)
    {
    }

    public static PlayerStatus LoadPlayerStatus()
    {
        return null;
    }

    public static void DeletePlayerStatus()
    {
    }


    public static void CreateAndSaveNewVehicleFile(Transform NewVehicle)
    {
    }

    public static void SaveVehicleFile(VehicleStatus MyVehicleFile)
    {
    }

    /// <summary>
    /// Vehicle files are keyed by vehicle name, the same string DeleteVehicleFile takes.
    /// </summary>
    public static VehicleStatus LoadVehicleFile(string MyVehicleName)
    {
        return null;
    }

    public static void DeleteVehicleFile(string MyVehicleName)
    {
    }


    /// <summary>
    /// Byte form for cloud copies; GetClassFromByteArray reads the same form back into a
    /// CloudGameFile.
    /// </summary>
    public static byte[] GetByteArrayFromClass()
    {
        return null;
    }

    public static void ConvertByteArrayToDiskAndReloadScene(byte[] cloudFileBytes)
    {
    }

    public static CloudGameFile GetClassFromByteArray(byte[] arrBytes)
    {
        return null;
    }
}
