using UnityEngine;

/// <summary>
/// RainManager's thunder sound.
/// </summary>
public partial class RainManager
{
    /// <summary>
    /// Plays one clip picked at random from ThunderSoundClips. StopTheRain disables the source, so
    /// it is enabled again here.
    /// </summary>
    void RandomThunderSound()
    {
        ThunderSound.enabled = true;
        ThunderSound.clip = ThunderSoundClips[UnityEngine.Random.Range(0, ThunderSoundClips.Length)];
        ThunderSound.Play();
    }
}
