using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The driver's mood text and the mood strings it shows.
/// </summary>
public class BodyMovementScript : MonoBehaviour
{
    public static BodyMovementScript instance;

    public Text currMoodText;
    public string driverModerateMoodString;

    private void Awake()
    {
        instance = this;
    }
}
