using UnityEngine;
using UnityEngine.UI;

public class EmergencyFuelMenu : MonoBehaviour
{
    public static EmergencyFuelMenu instance;

    int emergencyFuelPrice;

    [SerializeField] Button BuyEmergencyFuelButton = null;
    [SerializeField] Button FreeEmergencyFuelButton = null;
    [SerializeField] GameObject rejectPurchaseMenu = null;


    private void Awake() {
        instance = this;
    }

    void SelectFullPriceRefill()
    {
        emergencyFuelPrice = CostsScript.instance.emergencyFuelPrice;

        UnityAds.instance.SelectedWithMoney = false;

        // Charges and refills only if the player can afford it; otherwise only the need-more-money
        // menu shows.
        if (CostsScript.instance.PlayerEnoughMoneyToPurchase(emergencyFuelPrice))
        {
            UnityAds.instance.UseMoneyForPurchase(emergencyFuelPrice);

            DriverGasStatus.instance.RefillGasTank();

            // Both offer buttons are hidden after a paid refill.
            BuyEmergencyFuelButton.gameObject.SetActive(false);
            FreeEmergencyFuelButton.gameObject.SetActive(false);
            rejectPurchaseMenu.SetActive(true);
        }
        else CostsScript.instance.ShowThePlayerNeedsMoreMoneyMenu();
    }

    void ShowAd()
    {
        UnityAds.instance.ShowRewardedVideoCustomMethod();
    }

    /// <summary>
    /// Refills whether or not the ad was completed.
    /// </summary>
    public void RewardThePlayerForEmergencyFuel(bool watchedFullAd)
    {
        DriverGasStatus.instance.RefillGasTank();
    }
}
