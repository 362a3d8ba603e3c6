using UnityEngine;

/// <summary>
/// Plays the game's interface sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    /// <summary>
    /// The sounds by their index (10 the cash sound), and the sources that play them.
    /// </summary>
    [SerializeField] private AudioClip[] allSounds;
    [SerializeField] private AudioSource[] allAudioSources;

    private void Awake()
    {
        // The kept manager stays the instance; a later scene's copy goes with its root (MySingletonScript).
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// A source index of -1 plays on the first source.
    /// </summary>
    public void PlaySound(int soundIndex, int sourceIndex, float volume, float pitch)
    {
        AudioSource source = allAudioSources[Mathf.Max(sourceIndex, 0)];
        source.clip = allSounds[soundIndex];
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }
}
