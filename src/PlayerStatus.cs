/*
 * Serializable record of a player's saved state: cash, XP, driver placement, owned trucks and
 * trailers, job tables, delivery timers and per-level prices. With no methods, keeping its many
 * related fields consistent is left to whatever fills it. Every array and list field is null in a
 * new instance until assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerStatus
{
    /// <summary>
    /// Format version number kept inside the record; a new instance holds zero.
    /// </summary>
    public int thisFileVer;

    /// <summary>
    /// Images are held as raw byte arrays, not as Texture objects.
    /// </summary>
    public byte[] playerProfileTexture;

    public byte[] playerMadeFlagsSkinTexture;

    public int playerCash;

    public int playerCurrXPLevel;

    public int currProgressInTargetXPLevel;

    public int driverCurrPosStatus;

    public bool purchasedSkinMaker;

    /// <summary>
    /// Position and rotation are stored as separate plain float arrays; this class fixes no length.
    /// </summary>
    public float[] driverCurrPos;

    public float[] driverCurrRot;

    public int[] activeVehicleIndexes;

    /// <summary>
    /// Jagged arrays: each outer entry is a separate int array, so inner lengths may differ.
    /// </summary>
    public int[][] ownedAssettsIndexes;

    public int[][] ownedAssettsIncome;

    public string[][][] allDelBaysParkedObjsNames;

    /// <summary>
    /// Fields ending BforCurrJob form a second set of driver, truck and trailer scene, position and
    /// rotation values beside the current ones.
    /// </summary>
    public int driverSceneIndexBforCurrJob;

    public int driverCurrPosStatusBforCurrJob;

    public float[] driverCurrPosBforCurrJob;

    public float[] driverCurrRotBforCurrJob;

    public int[] activeVehicleIndexesBforCurrJob;

    public int selectedTruckSceneIndexBforCurrJob;

    public float[] selectedTruckPosBforCurrJob;

    public float[] selectedTruckRotBforCurrJob;

    public int connTrailerOrigIndexForSelectedTruckBforCurrJob;

    public int selectedTrailerSceneIndexBforCurrJob;

    public float[] selectedTrailerPosBforCurrJob;

    public float[] selectedTrailerRotBforCurrJob;

    public float[][] selectedTrailerXtraTrPosBforCurrJob;

    public float[][] selectedTrailerXtraTrRotBforCurrJob;

    public int[] activeJobValues;

    /// <summary>
    /// Owned trucks use arrays with matching names for indexes, types, position, rotation, scene
    /// and garage; the all-prefixed lists further down hold the same kinds of values as lists.
    /// </summary>
    public int[] ownedTrucksOrigIndexes;

    public int[] ownedTrucksTypes;

    public float[][] ownedTrucksPos;

    public float[][] ownedTrucksRot;

    public int[] ownedTrucksCurrSceneIndexes;

    public int[] ownedTrucksConnGarageIndexes;

    public int[] connectedTrailersOrigIndexes;

    public float[] ownedTrucksEngineTemps;

    public float[] ownedTrucksDirtOpacity;

    public int[] ownedTrailersOrigIndexes;

    public int[] ownedTrailersTypes;

    public float[][] ownedTrailersPos;

    public float[][] ownedTrailersRot;

    public int[] ownedTrailersCurrSceneIndexes;

    public int[] ownedTrailersConnGarageIndexes;

    public float[] ownedTrailersDirtOpacity;

    public float[][][] ownedXtraTrPos;

    public float[][][] ownedXtraTrRot;

    /// <summary>
    /// The record MyGameManager works on. A null allOrigTrucksIndexes marks a new player's record.
    /// </summary>
    public int playerSelPlatformTypeIndexOnFirstTime;

    public int playerLanguageSequence;

    public List<int> allOrigTrucksIndexes;

    public List<int> allTrucksTypes;

    public List<float[]> allTrucksPos;

    public List<float[]> allTrucksRot;

    public List<int> allTrucksCurrSceneIds;

    public List<int> allTrucksConnGarageIds;

    public List<float> allTrucksDirtOpacity;

    public List<float> allTrucksEngineTemp;

    public List<int> allOrigTrailersIndexes;

    public List<int> allTrailersTypes;

    public List<float[]> allTrailersPos;

    public List<float[]> allTrailersRot;

    public List<int> allTrailersCurrSceneIds;

    public List<int> allTrailersConnGarageIds;

    public List<float> allTrailersDirtOpacity;

    /// <summary>
    /// Each list entry is a whole jagged float array, matching the depth of
    /// selectedTrailerXtraTrPosBforCurrJob.
    /// </summary>
    public List<float[][]> currXtraTrPos;

    public List<float[][]> currXtraTrRot;

    public List<int> mLTrSingle;

    public List<int> mLTrDouble;

    public List<int> mLTrTriple;

    public List<int> mLTruck;

    /// <summary>
    /// Each entry is an int array; entries in one list need not share a length.
    /// </summary>
    public List<int[]> savedNormJobArraysListDone;

    public List<int[]> savedRigidJobArraysListDone;

    public List<int[]> savedQJobArraysListDone;

    public List<int[]> stypeTrValuesInJobList;

    public List<float[]> trFuelTempCurrTempInJobList;

    public List<float[]> trFuelTempCurrTempInMainList;

    public int selJobCategory;

    public int[] visdForThisPackedAdSingle;

    public int[] visdForThisPackedAdTruck;

    public int qVisdForThisPackedAdSingle;

    public int qVisdForThisPackedAdTruck;

    /// <summary>
    /// Per-job tables, indexed [job category][job index].
    /// </summary>
    public int[][] numberOfTimesPlayedAndFinishedJob;

    public int[][] jobStatusList;

    public int[][] itsComYearStatusList;

    public int[][] itsDelTimeStatusList;

    public int[][] delTimeCounterList;

    /// <summary>
    /// Three-level int arrays, one level deeper than the per-job tables above.
    /// </summary>
    public int[][][] selJobs;

    public int[][][] jobsInCustomOrder;

    /// <summary>
    /// Plain int counters; all three start at zero in a new instance.
    /// </summary>
    public int remTimeForSerialisedVar;

    public int defDeliveryTimeLimit;

    public int delTimeCounter;

    public int[] defCyclTouchStatus;

    /// <summary>
    /// Unlike the positions above, these values use Unity's Vector3 type.
    /// </summary>
    public Vector3[] allLevelsTempPrices;

    public int[][] assettTypesIDOwnedStatus;

    public string[][] delBaysInfoListFromOrig;

    /// <summary>
    /// Position and rotation share this one field, unlike the separate Pos and Rot fields
    /// elsewhere.
    /// </summary>
    public float[][][] driverPosRotInGarages;
}
