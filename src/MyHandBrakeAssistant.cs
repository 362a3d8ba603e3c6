using UnityEngine;

/// <summary>
/// Hand brake assistance; its level is raised at each toll barrier.
/// </summary>
public class MyHandBrakeAssistant : MonoBehaviour
{
    public static MyHandBrakeAssistant instance;

    public int HandBrakeAssistentLevel;

    private void Awake()
    {
        instance = this;
    }

    public void IncreaseHandBrakeAssistentLevel()
    {
        HandBrakeAssistentLevel++;
    }
}
