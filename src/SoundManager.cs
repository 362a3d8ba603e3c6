using UnityEngine;

/// <summary>
/// Plays the game's interface sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void PlaySound(int soundIndex, int sourceIndex, float volume, float pitch)
    {
    }
}
