/*
 * Runs the fuel pump menu. Each time the menu is enabled, it reads the current vehicle's fuel
 * level, shows it on a gauge and in text, and prices a fill up to the 100-litre capacity at 10 per
 * litre. Buying starts a coroutine that waits five real-time seconds, then fills the tank through
 * MyVehicleInputController, saves the vehicle, deducts the quoted price and saves the player's
 * cash. The free option asks MyGameManager's ad manager for ad 4. The ads code then calls
 * RewardThePlayerForNormFuelRefillFullTank to fill the tank at no charge. Awake sets the static
 * instance, which other scripts use to reach the menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MyFuelPumpMenu : MonoBehaviour
{
	public static MyFuelPumpMenu instance;

	[SerializeField] private Image fuelGuage;
	[SerializeField] private AudioSource FillFuelSound;
    private float fuelTankFullCapacity = 100f;
	private int NormalFuelPrice = 10;


	[SerializeField] private Button BuyFuelButton;
	[SerializeField] private Button FreeFuelButton;
	[SerializeField] private Button closeThisMenuButton;
	private int currFuelAmountInLitres = 0;
	[SerializeField] private Text currFuelAmountText;
	private int currActualFilledFuel = 0;
	private int currActualFilledFuelTotalCharge = 0;
	[SerializeField] private Text currFilledFuelChargeText;
	private bool DriverFillingFuel = false;


	private void Awake ()
	{
		instance = this;
	}


	private void OnEnable ()
	{
		UpdateRefillCalculationsAndTexts();
	}

	private void UpdateRefillCalculationsAndTexts ()
	{
		currFuelAmountInLitres = 0;

		currFuelAmountInLitres =
			(int)MyVehicleInputController.instance.GetCurrFuellevel();

		// The int level is divided by the float capacity, so the result keeps its fraction: 40
		// litres gives 0.4.
		fuelGuage.fillAmount = currFuelAmountInLitres / fuelTankFullCapacity;
		currFuelAmountText.text =
			"Current Fuel Amount: " + currFuelAmountInLitres +
			" / " + (int)fuelTankFullCapacity;

		// Example: a level of 37.8 truncates to 37, so the fill is 63 litres and the charge is
		// 630.
		currActualFilledFuel =
			(int)fuelTankFullCapacity - currFuelAmountInLitres;

		currActualFilledFuelTotalCharge =
			currActualFilledFuel * NormalFuelPrice;

		currFilledFuelChargeText.text =
			currActualFilledFuelTotalCharge + " $ ";
	}    //UpdateRefillCalculationsAndTexts

	private void Start ()
	{
		BuyFuelButton.onClick.AddListener(BuyFuelWithCash);
		closeThisMenuButton.onClick.AddListener(CloseThisMenu);
		FreeFuelButton.onClick.AddListener(ShowAd);
	}    //Start

	private void BuyFuelWithCash ()
	{
		// The cash check uses the charge worked out when the menu was last enabled. A full tank
		// has a zero charge, so it passes this check and then takes the full-tank branch.
		if (MyGameManager.instance.playerRecordFile.playerCash >= currActualFilledFuelTotalCharge)
		{
			if (currFuelAmountInLitres >= (int)fuelTankFullCapacity)
			{
				Debug.Log("Fuel Tank Is Already Full !");
			}
			else
			{
				DriverFillingFuel = true;
				fuelGuage.gameObject.SetActive(true);
				StartCoroutine(StartFillingFuel());
			}
		}
		else
		{
			Debug.Log("Cannot Proceed !");
		}
	}    //BuyFuelWithCash

    //Actual Refueling Process With Fuel Filling Counter And Money Or Cash Deduction
    IEnumerator StartFillingFuel ()
	{
		while (DriverFillingFuel)
		{
			// WaitForSecondsRealtime keeps counting even while Time.timeScale is zero.
			yield return new WaitForSecondsRealtime(5);

			if (MyGameManager.instance.playerRecordFile.playerCash >= currActualFilledFuelTotalCharge
				&& (currFuelAmountInLitres < (int)fuelTankFullCapacity))
			{
                // One pass fills the whole tank and charges the price shown for it. The next pass
                // finds the tank full and ends the loop.
                MyVehicleInputController.instance.RefillFuelWithSelectedAmount(fuelTankFullCapacity - MyVehicleInputController.instance.GetCurrFuellevel());
                currFuelAmountInLitres = (int)MyVehicleInputController.instance.GetCurrFuellevel();
				fuelGuage.fillAmount = currFuelAmountInLitres / fuelTankFullCapacity;
                // The new fuel level is saved with the vehicle's record.
                MyVehicleInputController.instance.SaveCurrVehiclesStatus();
                currFuelAmountText.text =
					"Current Fuel Amount: " + currFuelAmountInLitres +
					" / " + (int)fuelTankFullCapacity;
				currFilledFuelChargeText.text =
					((int)fuelTankFullCapacity - currFuelAmountInLitres) + " $ ";
				FillFuelSound.Play();

				// The amount deducted is the charge computed in UpdateRefillCalculationsAndTexts,
				// which is not recomputed here.
				MyGameManager.instance.AddRemoveCash(-currActualFilledFuelTotalCharge);
				MyGameManager.instance.SavePlayerCashAndFile();
			}
			else
			{
				DriverFillingFuel = false;
				break;
			}

		}  //While
	}    //StartFillingFuel


	private void ShowAd ()
	{
		MyGameManager.instance.myAdsMangScript.RequestingAd(4);    //Normal Full Fuel Earning ShowAd4
	}    //ShowAd

	//This Gets Called From MyAdsManager - When Driver Watches Ad And Get Rewarded - forNormFuel
	public void RewardThePlayerForNormFuelRefillFullTank ( bool watchedFullAd )
	{
		// A false argument, such as an ad not watched to the end, leaves the fuel and the texts
		// unchanged.
		if (watchedFullAd)
		{
            MyVehicleInputController.instance.RefillFuelWithSelectedAmount(fuelTankFullCapacity - MyVehicleInputController.instance.GetCurrFuellevel());
            currFuelAmountInLitres = (int)MyVehicleInputController.instance.GetCurrFuellevel();
            MyVehicleInputController.instance.SaveCurrVehiclesStatus();
			fuelGuage.fillAmount = 
				MyVehicleInputController.instance.GetCurrFuellevel() / fuelTankFullCapacity;
			currFuelAmountText.text =
				"Current Fuel Amount: " + currFuelAmountInLitres +
				" / " + (int)fuelTankFullCapacity;
			currFilledFuelChargeText.text =
				((int)fuelTankFullCapacity - currFuelAmountInLitres) + " $ ";
			FillFuelSound.Play();
		}
	}    //RewardThePlayerForNormFuelRefillFullTank


	private void CloseThisMenu ()
	{
		// Because the menu is disabled here, the next enable recomputes the level and the charge
		// through OnEnable.
		this.gameObject.SetActive(false);
	}    //CloseThisMenu

}
