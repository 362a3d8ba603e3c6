using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VehicleDamageReport : MonoBehaviour
{

    /// <summary>
    /// Set in the Inspector; SerializeField lets Unity fill these private fields from the scene.
    /// </summary>
    [SerializeField] private Image[]    PartConditionBar;
    [SerializeField] private Text[]     PartConditionText;
    [SerializeField] private Button     CloseMenuButton;

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void ShowPartCondition(int SelectedPartIndex, float SelectedPartMilageLeftPercent)
    {
    }

    private void CloseThisMenu()
    {
    }
}
