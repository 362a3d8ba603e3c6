using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VehicleDamageReport : MonoBehaviour
{

    [SerializeField] private Image[]    PartConditionBar;
    [SerializeField] private Text[]     PartConditionText;
    [SerializeField] private Button     CloseMenuButton;

    private void Awake()
    {
        // Registered once here rather than in OnEnable, so reopening the menu does not add another
        // close handler.
        CloseMenuButton.onClick.AddListener(CloseThisMenu);
    }

    private void OnEnable()
    {
        // The condition of each section's installed part, as the parts shop last worked it out.
        float[] partsMilageLeftPercent = CustomizationSceneManager.instance.GetCurrOnDisplayVehicleProfileScript().vehiclePartsMilageLeftAtStartPercent;
        // The bar count drives the loop, so PartConditionText and the percent array need at least
        // as many entries, matched by index.
        for (int i = 0; i < PartConditionBar.Length; i++)
        {
            ShowPartCondition(i, partsMilageLeftPercent[i]);
        }
    }

    private void ShowPartCondition(int SelectedPartIndex, float SelectedPartMilageLeftPercent)
    {
        // Percent runs 0–100 but fillAmount runs 0–1, e.g. 75 gives 0.75.
        PartConditionBar[SelectedPartIndex].fillAmount = SelectedPartMilageLeftPercent / 100f;
        PartConditionText[SelectedPartIndex].text = Mathf.RoundToInt(SelectedPartMilageLeftPercent) + "%";
    }

    private void CloseThisMenu()
    {
        // Hiding rather than destroying means OnEnable refreshes the values when the menu is shown
        // again.
        gameObject.SetActive(false);
    }
}
