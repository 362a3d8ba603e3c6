using System;

[Serializable]
public class PlayerStatus
{
    /// <summary>
    /// Stored inside the record, so each saved file carries its own version value.
    /// </summary>
    public int thisFileVer;

    public byte[] playerProfileTexture;

    public byte[] playerMadeFlagsSkinTexture;

    public int playerCash;

    public int playerCurrXPLevel;

    public int currProgressInTargetXPLevel;

    public int driverCurrPosStatus;

    public bool purchasedSkinMaker;

    /// <summary>
    /// Positions and rotations are kept as plain float arrays rather than Vector3 or Quaternion.
    /// </summary>
    public float[] driverCurrPos;

    public float[] driverCurrRot;

    public int[] activeVehicleIndexes;

    /// <summary>
    /// Jagged arrays, so each inner array can have its own length or be null.
    /// </summary>
    public int[][] ownedAssettsIndexes;

    public int[][] ownedAssettsIncome;

    public string[][][] allDelBaysParkedObjsNames;

    /// <summary>
    /// Fields ending in BforCurrJob hold a second copy of driver, truck and trailer state beside
    /// the current state.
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

    /// <summary>
    /// Three levels deep; each level can differ in length.
    /// </summary>
    public float[][][] ownedXtraTrPos;

    public float[][][] ownedXtraTrRot;
}
