/*
 * Serializable bundle of a player's name, status, vehicle states and preference values.
 */
using System;

[Serializable]
public class CloudGameFile
{
    public string playerName;
    public PlayerStatus playerStatusFile;
    public VehicleStatus[] allVehicleFiles;
    public int[] allIntPrefsValues;
    public float[] allFloatPrefsValues;
}
