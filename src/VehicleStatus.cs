/*
 * ScriptableObject that stores one vehicle's state as public fields. These cover the save name,
 * price and earnings, part status and mileage, and colours for body, rims, lights, attachments and
 * trailer. They also cover wheel and drivetrain health, fuel, lock status, the trailer link and
 * several indexes. Many colours appear both as byte arrays and as matching float arrays. With no
 * methods, the fields are read and written directly.
 */
using System;
using UnityEngine;

[Serializable]
public class VehicleStatus : ScriptableObject
{
    public int thisFileVer = 2;

    public string saveLoadName;

    public int playerBuyPrice;

    /// <summary>
    /// Apart from light_colour_change, no array or string field has an initializer, so each is null
    /// on a new instance until assigned.
    /// </summary>
    public int[][] allPartsStatus;

    public float[][] allPartsCurrMilage;

    public byte[][] allRimAndBoltsAndTyreArtCols;

    public float[][] allRimAndBoltsAndTyreArtColsFloats;

    public byte[] playerMadeBodySkinTexture;

    public int[][] rimsAttachmentsStatus;

    public byte[][] truckBodyAndChasisCols;

    public float[][] truckBodyAndChasisColsFloats;

    /// <summary>
    /// Four levels of jagged nesting: each inner array can have its own length and is null until
    /// allocated.
    /// </summary>
    public int[][][][] trucksExtAttachmentsStatus;

    public byte[][] trucksHeadAndFogLightsEmmisionCols;

    public byte[][] trucksHeadAndBeaconSpotLightsCols;

    public byte[][][] trucksExtAttachCols;

    public float[][][] trucksExtAttachColsFloats;

    public byte[][][] trucksAttachsFixedLightsEmmissionCols;

    public int[][] trucksIntAttachmentsStatus;

    public byte[][] trucksIntAttachmentsCols;

    public byte[][] trucksSteerWheelCols;

    public float[][] trucksSteerWheelColsFloats;

    public float[] driverSeatPos;

    public float dashDisplayMilage;

    public float fuelLevel;

    public float cabWindowYPos;

    public int[] mechFuncStatus;

    public int[] lightsFuncStatus;

    public int[][] trailersExtAttachmentsStatus;

    public byte[][] trailersMixMatsCols;

    public float[] trailerBodyColsFloats;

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

    /// <summary>
    /// These indexes default to 0, which is itself a valid array index, so 0 does not mark an unset
    /// value.
    /// </summary>
    public int thisVehicleOrigArrayIndex, thisVehicleRelatedOrigIndex, vehicleTypeIndex, vehicleOtherColorIndex;

    public string vehicleName;

    public float dirtOpacityValue;
}
