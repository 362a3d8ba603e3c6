using System;
using UnityEngine;

// Token: 0x02000128 RID: 296
[Serializable]
public class VehicleStatus : ScriptableObject
{
    // Token: 0x040009D7 RID: 2519
    public int thisFileVer = 2;

    // Token: 0x040009D8 RID: 2520
    public string saveLoadName;

    // Token: 0x040009D9 RID: 2521
    public int playerBuyPrice;

    // Token: 0x040009DA RID: 2522
    public int[][] allPartsStatus;

    // Token: 0x040009DB RID: 2523
    public float[][] allPartsCurrMilage;

    // Token: 0x040009DC RID: 2524
    public byte[][] allRimAndBoltsAndTyreArtCols;

    // Token: 0x040009DD RID: 2525
    public float[][] allRimAndBoltsAndTyreArtColsFloats;

    // Token: 0x040009DE RID: 2526
    public byte[] playerMadeBodySkinTexture;

    // Token: 0x040009DF RID: 2527
    public int[][] rimsAttachmentsStatus;

    // Token: 0x040009E0 RID: 2528
    public byte[][] truckBodyAndChasisCols;

    // Token: 0x040009E1 RID: 2529
    public float[][] truckBodyAndChasisColsFloats;

    // Token: 0x040009E2 RID: 2530
    public int[][][][] trucksExtAttachmentsStatus;

    // Token: 0x040009E3 RID: 2531
    public byte[][] trucksHeadAndFogLightsEmmisionCols;

    // Token: 0x040009E4 RID: 2532
    public byte[][] trucksHeadAndBeaconSpotLightsCols;

    // Token: 0x040009E5 RID: 2533
    public byte[][][] trucksExtAttachCols;

    // Token: 0x040009E6 RID: 2534
    public float[][][] trucksExtAttachColsFloats;

    // Token: 0x040009E7 RID: 2535
    public byte[][][] trucksAttachsFixedLightsEmmissionCols;

    // Token: 0x040009E8 RID: 2536
    public int[][] trucksIntAttachmentsStatus;

    // Token: 0x040009E9 RID: 2537
    public byte[][] trucksIntAttachmentsCols;

    // Token: 0x040009EA RID: 2538
    public byte[][] trucksSteerWheelCols;

    // Token: 0x040009EB RID: 2539
    public float[][] trucksSteerWheelColsFloats;

    // Token: 0x040009EC RID: 2540
    public float[] driverSeatPos;

    // Token: 0x040009ED RID: 2541
    public float dashDisplayMilage;

    // Token: 0x040009EE RID: 2542
    public float fuelLevel;

    // Token: 0x040009EF RID: 2543
    public float cabWindowYPos;

    // Token: 0x040009F0 RID: 2544
    public int[] mechFuncStatus;

    // Token: 0x040009F1 RID: 2545
    public int[] lightsFuncStatus;

    // Token: 0x040009F2 RID: 2546
    public int[][] trailersExtAttachmentsStatus;

    // Token: 0x040009F3 RID: 2547
    public byte[][] trailersMixMatsCols;

    // Token: 0x040009F4 RID: 2548
    public float[] trailerBodyColsFloats;

    // Token: 0x040009F5 RID: 2549
    public float[] trailerChasisColsFloats;

    public float frontLeftWheelHealthPts, frontRightWheelHealthPts, rearLeftWheelHealthPts, rearRightWheelHealthPts;

    public float engineHealthPts, driveShaftHealthPts, gearBoxHealthPts, fuelTankFluidHealthPts;

    public int lockStatus;

    public int totalAmountEarnedFromWork;

    public int currChosenRimType;

    public byte[] light_colour_change = { 255, 128, 0 };   //the trailer's lamps' colour, amber as they come

    public int trailersLightsEquals;

    /// <summary>
    /// The save name of the trailer the truck tows, empty when it tows none.
    /// </summary>
    public string connTrailerSaveLoadName;

    public int thisVehicleOrigArrayIndex, thisVehicleRelatedOrigIndex, vehicleTypeIndex, vehicleOtherColorIndex;

    public string vehicleName;

    public float dirtOpacityValue;
}
