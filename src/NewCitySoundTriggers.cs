using UnityEngine;

/// <summary>
/// Back sound of a new city; BackSoundStepPlayed is cleared so it plays again after a toll station.
/// </summary>
public class NewCitySoundTriggers : MonoBehaviour
{
    public static NewCitySoundTriggers instance;

    public bool BackSoundStepPlayed;

    private void Awake()
    {
        instance = this;
    }
}
