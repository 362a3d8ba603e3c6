using UnityEngine;

/// <summary>
/// Restores the sound volumes, for example after an ad.
/// </summary>
public class DynamicSoundController : MonoBehaviour
{
    public static DynamicSoundController instance;

    private void Awake()
    {
        instance = this;
    }

    public void UpdateVolumePreferencesAndOtherStuff(float newVolume)
    {
    }
}
