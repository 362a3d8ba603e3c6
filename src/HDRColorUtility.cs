using UnityEngine;

/// <summary>
/// HDR colour helper used by RainManager.ChangeHDRColorIntensity.
/// </summary>
public static class HDRColorUtility
{
    /// <summary>
    /// The base colour with the intensity colour added to it, channel by channel.
    /// </summary>
    public static Color AddedColorIntensityFromColor32(Color baseColor, Color intensityColor)
    {
        return baseColor + intensityColor;
    }
}
