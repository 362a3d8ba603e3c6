using UnityEngine;

/// <summary>
/// Customization buttons over a vehicle ("--> CustomizationUIControl").
/// </summary>
public class UpgradeUIControl : MonoBehaviour
{
    public void HideExteriorCustomizationUI()
    {
    }

    public void ShowExteriorCustomizationUI()
    {
    }
}
