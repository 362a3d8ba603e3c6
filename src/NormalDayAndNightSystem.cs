using UnityEngine;

/// <summary>
/// The game clock: seconds of the game day (43200 is noon).
/// </summary>
public class NormalDayAndNightSystem : MonoBehaviour
{
    public static NormalDayAndNightSystem instance;

    public float GameSecs;

    private void Awake()
    {
        instance = this;
    }
}
