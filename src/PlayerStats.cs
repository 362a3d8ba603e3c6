using UnityEngine;

/// <summary>
/// Player state that the settings read: whether the tutorial is running.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public static PlayerStats instance;

    public bool isTutorial;

    private void Awake()
    {
        instance = this;
    }
}
