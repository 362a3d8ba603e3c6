using UnityEngine;

/// <summary>
/// In-game truck menu on a semi truck root.
/// </summary>
public class MyPlayerMenuControl_InGame : MonoBehaviour
{
    public void ChangeTruckSettingsValue(bool newStatus)
    {
    }
}
