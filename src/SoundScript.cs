using UnityEngine;

/// <summary>
/// Plays the driver's nap sound while he sleeps in the cab.
/// </summary>
public class SoundScript : MonoBehaviour
{
    public static SoundScript instance;

    [SerializeField] private AudioSource drivingSleepNapSound = null;

    private void Awake()
    {
        instance = this;
    }

    public void StartDrivingSleepNapCo()
    {
        drivingSleepNapSound.Play();
    }

    public void StopDrivingSleepNapCo()
    {
        drivingSleepNapSound.Stop();
    }
}
