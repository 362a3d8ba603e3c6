/*
 * Sells an emergency fuel refill for cash or through an ad request. The buy button compares the
 * player's cash with the current price, deducts and saves it, then refills through
 * MyVehicleInputController. The free button only requests an ad, and
 * RewardThePlayerForEmergencyFuel is the public entry that performs the refill.
 */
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

    private void Start()
    {
        BuyEmergencyFuelButton.onClick.AddListener(SelectFullPriceRefill);
        FreeEmergencyFuelButton.onClick.AddListener(ShowAd);
    }

    void SelectFullPriceRefill()
    {
        // The price is read again on every click, so a price change in MyGameManager applies at
        // once.
        emergencyFuelPrice = MyGameManager.instance.emergencyFuelPrice;

        // Equal cash is enough: with 100 cash and a price of 100, the purchase goes ahead and
        // leaves 0.
        if (MyGameManager.instance.playerRecordFile.playerCash >= emergencyFuelPrice)
        {
            MyGameManager.instance.AddRemoveCash(-emergencyFuelPrice);
            MyGameManager.instance.SavePlayerCashAndFile();

            MyVehicleInputController.instance.RefillEmergencyFuel();

            // Both buttons are hidden after a purchase, so a second paid refill can't be clicked
            // from this menu.
            BuyEmergencyFuelButton.gameObject.SetActive(false);
            FreeEmergencyFuelButton.gameObject.SetActive(false);
            rejectPurchaseMenu.SetActive(true);
        }
        else rejectPurchaseMenu.SetActive(true);
    }

    void ShowAd()
    {
        MyGameManager.instance.myAdsMangScript.RequestingAd(2);
    }

    public void RewardThePlayerForEmergencyFuel(bool watchedFullAd)
    {
        MyVehicleInputController.instance.RefillEmergencyFuel();
    }
}
