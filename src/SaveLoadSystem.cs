/*
 * Keeps the game's saves as JSON files under Application.persistentDataPath: one player record,
 * plus one file per vehicle in a Vehicles folder. LoadRecordForGame returns the saved record, or
 * builds a new player's record sized from the scene's garages, and the jobs-list save writes
 * through SaveRecordForGame. For cloud sync, GetByteArrayFromClass bundles the player record,
 * every vehicle file, the player name and a fixed set of PlayerPrefs into one JSON blob.
 * ConvertByteArrayToDiskAndReloadScene writes such a blob back and reloads the active scene. All
 * JSON passes through the same options, so saved and loaded shapes match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Unity.Mathematics;
using UnityEngine.UI;
using PELLANOR.VehiclePhysics2;
using PELLANOR.VehiclePhysics2.Modules.Trailer;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;

public static class SaveLoadSystem
{
    // Fields are written by name, and jagged arrays and nested lists are kept as they are.
    static readonly JsonSerializerOptions saveFileOptions = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

    // The PlayerPrefs values that travel with a cloud copy, in this order on save and on load.
    static readonly string[] cloudIntPrefsKeys = { "PlayerXP", "PlayerXPLevel", "DoubleCashXPPurchased" };
    /// <summary>
    /// Values are stored by position, so a key's index here is its index in the cloud copy's value
    /// arrays.
    /// </summary>
    static readonly string[] cloudFloatPrefsKeys = { "ThisGameCamSpeed" };

    /// <summary>
    /// Both paths are rebuilt on each access from the platform's persistent data folder.
    /// </summary>
    static string PlayerStatusFilePath { get { return Application.persistentDataPath + "/PlayerStatus.sav"; } }
    static string VehicleFilesFolder { get { return Application.persistentDataPath + "/Vehicles"; } }

    public static void SavePlayerStatus(PlayerStatus MyPlayerStatus)
    {
        File.WriteAllBytes(PlayerStatusFilePath, JsonSerializer.SerializeToUtf8Bytes(MyPlayerStatus, saveFileOptions));
    }

    public static PlayerStatus LoadPlayerStatus()
    {
        // With no file this returns null, which LoadRecordForGame takes to mean that no record has
        // been saved yet.
        if (!File.Exists(PlayerStatusFilePath))
        {
            return null;
        }

        return JsonSerializer.Deserialize<PlayerStatus>(File.ReadAllBytes(PlayerStatusFilePath), saveFileOptions);
    }

    public static void DeletePlayerStatus()
    {
        File.Delete(PlayerStatusFilePath);
    }

    /// <summary>
    /// The saved record, or a new player's record when there is none. The new record leaves
    /// allOrigTrucksIndexes null, the mark of a new player that MyGameManager reads.
    /// </summary>
    public static PlayerStatus LoadRecordForGame()
    {
        PlayerStatus savedRecord = LoadPlayerStatus();

        if (savedRecord != null)
        {
            return savedRecord;
        }

        PlayerStatus newRecord = new PlayerStatus();

        newRecord.playerSelPlatformTypeIndexOnFirstTime = 0;
        // A new player starts on foot.
        newRecord.driverCurrPosStatus = -1;

        newRecord.mLTrSingle = new List<int>();
        newRecord.mLTrDouble = new List<int>();
        newRecord.mLTrTriple = new List<int>();
        newRecord.mLTruck = new List<int>();

        // There is one zeroed slot per enum value; for example, an enum with four values gives an
        // int[4].
        newRecord.visdForThisPackedAdSingle = new int[Enum.GetValues(typeof(MyGameManager.TrailerType)).Length];
        newRecord.visdForThisPackedAdTruck = new int[Enum.GetValues(typeof(MyGameManager.TruckType)).Length];

        // Each of the three rows is an empty array rather than null, so code that reads a row's
        // Length works on a new record.
        newRecord.numberOfTimesPlayedAndFinishedJob = new int[3][] { new int[0], new int[0], new int[0] };
        newRecord.jobStatusList = new int[3][] { new int[0], new int[0], new int[0] };
        newRecord.itsComYearStatusList = new int[3][] { new int[0], new int[0], new int[0] };
        newRecord.itsDelTimeStatusList = new int[3][] { new int[0], new int[0], new int[0] };
        newRecord.delTimeCounterList = new int[3][] { new int[0], new int[0], new int[0] };

        newRecord.trFuelTempCurrTempInMainList = new List<float[]>();

        // Rows 0 to 4 are the asset types; row 4 holds the garages.
        MyGameManager myGameMangScript = UnityEngine.Object.FindObjectOfType<MyGameManager>();
        int totalGarages = myGameMangScript.allGaragesDelBayPointsHolders.Length;

        newRecord.assettTypesIDOwnedStatus = new int[5][] { new int[0], new int[0], new int[0], new int[0], new int[totalGarages] };
        // These get one slot per garage; the per-garage driver position arrays are left null here.
        newRecord.driverPosRotInGarages = new float[totalGarages][][];
        newRecord.delBaysInfoListFromOrig = new string[totalGarages][];

        for (int g = 0; g < totalGarages; g++)
        {
            // Passing true also counts inactive bays, so the slot count does not depend on which
            // bays are currently shown.
            DelBayType[] allDelBays = myGameMangScript.allGaragesDelBayPointsHolders[g].GetComponentsInChildren<DelBayType>(true);

            newRecord.delBaysInfoListFromOrig[g] = new string[allDelBays.Length];

            for (int b = 0; b < allDelBays.Length; b++)
            {
                // Each bay gets four '*'-separated fields with only the bay's use set; a
                // bayUsedFor worth 2 gives "0*2*0*0".
                newRecord.delBaysInfoListFromOrig[g][b] = "0*" + (int)allDelBays[b].bayUsedFor + "*0*0";
            }
        }

        return newRecord;
    }

    public static void SaveRecordForGame(PlayerStatus MyPlayerStatus)
    {
        SavePlayerStatus(MyPlayerStatus);
    }

    /// <summary>
    /// "$" and the digits alone, since the cash texts are parsed back into numbers.
    /// </summary>
    public static string GetFormattedStringFromInt(int MyValue)
    {
        return "$" + MyValue;
    }

    /// <summary>
    /// List kind 1 is the semi-truck trailer jobs, kept in the record as the normal jobs, and kind 3
    /// the quick jobs; the rigid-truck jobs (kind 2) have no place of their own in the record.
    /// </summary>
    public static void SaveRecordForJobsList(List<int[]> MyJobsList, int MyJobsListKind, params List<int>[] MyJobTypesLists)
    {
        PlayerStatus MyPlayerStatus = MyGameManager.instance.playerRecordFile;

        if (MyJobsListKind == 1)
        {
            // This is a new list holding the caller's int[] rows, so later adds or removes on the
            // caller's list do not reach the record.
            MyPlayerStatus.savedNormJobArraysListDone = new List<int[]>(MyJobsList);
        }
        else if (MyJobsListKind == 2)
        {
            MyPlayerStatus.savedRigidJobArraysListDone = new List<int[]>(MyJobsList);
        }
        else if (MyJobsListKind == 3)
        {
            MyPlayerStatus.savedQJobArraysListDone = new List<int[]>(MyJobsList);
        }

        // The whole record is saved even when the kind matches none of the branches.
        SaveRecordForGame(MyPlayerStatus);
    }


    public static void CreateAndSaveNewVehicleFile(Transform NewVehicle)
    {
        // NewVehicle must carry a VehicleProfiles component; only its save name and buy price go
        // into the new file.
        VehicleProfiles MyVehicleProfile = NewVehicle.GetComponent<VehicleProfiles>();

        VehicleStatus MyVehicleFile = new VehicleStatus();
        // The save name becomes the file name, so two vehicles with the same name share and
        // overwrite one file.
        MyVehicleFile.saveLoadName = MyVehicleProfile.SaveLoadName;
        MyVehicleFile.playerBuyPrice = MyVehicleProfile.PlayerBuyPrice;

        SaveVehicleFile(MyVehicleFile);
    }

    public static void SaveVehicleFile(VehicleStatus MyVehicleFile)
    {
        Directory.CreateDirectory(VehicleFilesFolder);
        // CreateDirectory does nothing when the folder exists, and WriteAllBytes replaces any
        // earlier file of that name.
        File.WriteAllBytes(VehicleFilesFolder + "/" + MyVehicleFile.saveLoadName + ".sav", JsonSerializer.SerializeToUtf8Bytes(MyVehicleFile, saveFileOptions));
    }

    public static VehicleStatus LoadVehicleFile(string MyVehicleName)
    {
        string MyVehicleFilePath = VehicleFilesFolder + "/" + MyVehicleName + ".sav";

        if (!File.Exists(MyVehicleFilePath))
        {
            return null;
        }

        return JsonSerializer.Deserialize<VehicleStatus>(File.ReadAllBytes(MyVehicleFilePath), saveFileOptions);
    }

    public static void DeleteVehicleFile(string MyVehicleName)
    {
        File.Delete(VehicleFilesFolder + "/" + MyVehicleName + ".sav");
    }


    public static byte[] GetByteArrayFromClass()
    {
        CloudGameFile MyCloudFile = new CloudGameFile();

        MyCloudFile.playerName = PlayerPrefs.GetString("mySavedPlayerName");
        // This is null when no player file exists; ConvertClassToDiskAndReloadScene then leaves
        // the local player file alone.
        MyCloudFile.playerStatusFile = LoadPlayerStatus();

        List<VehicleStatus> allVehicleFiles = new List<VehicleStatus>();

        if (Directory.Exists(VehicleFilesFolder))
        {
            foreach (string MyVehicleFilePath in Directory.GetFiles(VehicleFilesFolder, "*.sav"))
            {
                // The bare file name is passed back so that LoadVehicleFile rebuilds the same
                // path.
                allVehicleFiles.Add(LoadVehicleFile(Path.GetFileNameWithoutExtension(MyVehicleFilePath)));
            }
        }

        MyCloudFile.allVehicleFiles = allVehicleFiles.ToArray();

        MyCloudFile.allIntPrefsValues = new int[cloudIntPrefsKeys.Length];
        for (int i = 0; i < cloudIntPrefsKeys.Length; i++)
        {
            // A key that was never set reads as 0 here.
            MyCloudFile.allIntPrefsValues[i] = PlayerPrefs.GetInt(cloudIntPrefsKeys[i]);
        }

        MyCloudFile.allFloatPrefsValues = new float[cloudFloatPrefsKeys.Length];
        for (int i = 0; i < cloudFloatPrefsKeys.Length; i++)
        {
            MyCloudFile.allFloatPrefsValues[i] = PlayerPrefs.GetFloat(cloudFloatPrefsKeys[i]);
        }

        return JsonSerializer.SerializeToUtf8Bytes(MyCloudFile, saveFileOptions);
    }

    /// <summary>
    /// Writes a cloud copy over the local files and prefs, then loads the active scene again so
    /// that everything starts from the restored record.
    /// </summary>
    public static void ConvertByteArrayToDiskAndReloadScene(byte[] cloudFileBytes)
    {
        // Malformed bytes make the deserializer throw before anything is written to disk.
        ConvertClassToDiskAndReloadScene(GetClassFromByteArray(cloudFileBytes));
    }

    public static void ConvertClassToDiskAndReloadScene(CloudGameFile MyCloudFile)
    {
        if (MyCloudFile.playerStatusFile != null)
        {
            SavePlayerStatus(MyCloudFile.playerStatusFile);
        }

        // Vehicle files in the copy overwrite local files of the same name, while local vehicle
        // files not in the copy stay. allVehicleFiles must not be null.
        foreach (VehicleStatus MyVehicleFile in MyCloudFile.allVehicleFiles)
        {
            SaveVehicleFile(MyVehicleFile);
        }

        for (int i = 0; i < cloudIntPrefsKeys.Length; i++)
        {
            // Each value array must have at least as many entries as its key array, since both are
            // read by the same index.
            PlayerPrefs.SetInt(cloudIntPrefsKeys[i], MyCloudFile.allIntPrefsValues[i]);
        }

        for (int i = 0; i < cloudFloatPrefsKeys.Length; i++)
        {
            PlayerPrefs.SetFloat(cloudFloatPrefsKeys[i], MyCloudFile.allFloatPrefsValues[i]);
        }

        PlayerPrefs.SetString("mySavedPlayerName", MyCloudFile.playerName);
        // Prefs are flushed to disk before the scene reload, so the restored values survive it.
        PlayerPrefs.Save();

        // Reloading by build index restarts the current scene, so its objects read the restored
        // record from scratch.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static CloudGameFile GetClassFromByteArray(byte[] arrBytes)
    {
        return JsonSerializer.Deserialize<CloudGameFile>(arrBytes, saveFileOptions);
    }
}
