/*
 * Runs one purchasable list inside the parent BuyAssettsMenu, with thisListTypeIndex choosing how
 * rows behave. Awake connects each row's buy, info and info-close buttons to handlers that capture
 * the row position. Opening the list through ChangeInterfaceLockStatus reads ownership from
 * MyGameManager again, locks the buy buttons of owned rows and fills their income texts. A buy
 * click only stores the chosen global item index and opens the parent's confirm window.
 * BuySelectedAssettFromConfirm then checks XP, then cash, charges the price, marks the item owned,
 * applies effects for that list type and saves. Row x maps to global index
 * GetTotItemsLastIndex(thisListTypeIndex) + x + 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssettsListMenu : MonoBehaviour
{
	[HideInInspector] public int thisListTypeIndex; // The index of this list type index in the MyGameManager.cs's allAssettPricesLists.
	[SerializeField] private BuyAssettsMenu parentAssetMenuScript; // The script that is attached to the parent (main) Assett (or garages) menu with the buy and close butt.
	[SerializeField] private UnityEngine.UI.Button[] allBuyButtons; // A list of all buttons that in this case the player clicks to buy the assett. 
	[SerializeField] private UnityEngine.UI.Button[] allAssettInfoButtons; // A list of all buttons that in this case the player clicks to display the assett info, that styas blurred by this menu/point is opened.
	[SerializeField] private GameObject[] allAssettInfoObjs; // A list of the objs that display the info of each assett/garage, that stays blurred until the player close's it.
	[SerializeField] private UnityEngine.UI.Button[] allAssettInfoObjsCloseButtons; // A list of the butts that are attcahed to each obj that displayes the assett/garage's info, so the player can close this obj.
	[SerializeField] private int[] allAssettsXPLevel; // The XP Level that is required in order to purchase that assett/vehicle/item.
	[SerializeField] private int[] allAssettPrices; // [Ex: Assett 1]-> 3000, [Ex: Assett 2]-> 4500... The amount of money that has to be payed in order to buy the assett.
	[SerializeField] private UnityEngine.UI.Text[] allAssettPriceTexts; // The texts that display the price of each assett.
	/// <summary>
	/// Stays 0 until UpdateAllAssettsFromRecord has run, so GetAllAssettsCountOfThisCategory
	/// reports 0 for a list that was never opened. After that it equals the number of info objects,
	/// not the number of buttons.
	/// </summary>
	private int totAssettsInThisList; // The amount of assetts that exist (that we assigned) on this list.
	[HeaderAttribute("Assign 1x Below Only If Its Garages List")]
	public int[] allGaragesMaxVehiclesCapacity; // The max amount of vehicles that a garage can hold when we buy that garage. If the player buys this garage that number amount of money, will be added to the max capicity.
	[HeaderAttribute("Leave Below 2x Empty If Its Garages List")]
	[SerializeField] private UnityEngine.UI.Text[] allAssettRewardedIncomeTexts; // The texts that display the rewarded income of each asset and for each position besides the text object attached to this script. NOTE the list/variable order MUST be the same as MyGameManager's rewardedIncomePricesLitsWithSameIndexAsParent.
	[SerializeField] private GameObject[] allAssettRewardedIncomeTextObjs; // [Ex. allAssettsXPLevel(money incom of sofa or any obj), allAssettRewadedIncomObjs[] = {Text obj that holds the above (sofa) variable}]. The objs the attact the texts that display the rewarded income of each asset and for each position besides the text object attached to this script. NOTE the list/variable order MUST be the same as MyGameManager's rewardedIncomePricesLitsWithSameIndexAsParent.
	/// <summary>
	/// Holds a global item index, not a row position. If GetTotItemsLastIndex(thisListTypeIndex)
	/// returns 9, row 2 is stored as 9 + 2 + 1 = 12, and BuySelectedAssett subtracts 10 to get row
	/// 2 back for the price and XP arrays.
	/// </summary>
	private int assettToBuyIndex; // The index of the assett that was clicked in order to be bought, this will be reffered to when the player will confirm by clicking buy on the yes button on the buy confirmation menu.
	private List<int> ownedItemsIndexesInThisListType = new List<int>(); // The list is == to helpfulEssentials.allOwnedVehiclesInTheirPriceListIndexes, but the differences here are: the list here (this) only includes the owned itesm in this list type, while the list over there includes the owned items of all types of lists and items. Thus this list is more efficientnt in some cases because it doesnt include all vehicles and items throughought the game, but only selected otens that this (tht we are in) list has.
	private MyGameManager myGameMangScript; // Leave as is


	// Func
	public int GetAllAssettsCountOfThisCategory()
	{
		return totAssettsInThisList;
	}
	public int[] GetAllAssettsPricesOfThisCategory()
	{
		return allAssettPrices;
	}
	// AvailableAssetts (All Updating)-
	private void UpdateAllAssettsFromRecord()
	{
		// The loop runs over as many rows as there are info buttons. allBuyButtons and the income
		// texts use the same x, so they need at least that many entries, and one more text for
		// list type 3.
		for (int x = 0; x < allAssettInfoButtons.Length; x++)
		{
			// If this assett IS owned, then in addition to purchasing it the following statements needed.
			if (MyGameManager.myGameManagerinstance.GetOwnedValue(x + myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1) == true)
			{
				// This is the same global index that GetOwnedValue was asked about and that
				// rewardedIncomePricesLitsWithSameIndexAsParent is read at.
				ownedItemsIndexesInThisListType.Add(x + myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1);
				allBuyButtons[x].interactable = false; // Owned, so it is not sold again.

				// Other list types show the income as an amount followed by a dollar sign. List
				// type 3 writes a plus sign and a percent into the next text along, so text x + 1
				// belongs to row x and text 0 is left as it is.
				if (thisListTypeIndex != 3)
				{
					allAssettRewardedIncomeTexts[x].text = MyGameManager.myGameManagerinstance.GetXKWithoutDollar(MyGameManager.myGameManagerinstance.rewardedIncomePricesLitsWithSameIndexAsParent[x + myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1]) + "$";
				}
				else
				{
					// same idea but adjusted for Garages booster (allow more garage lists).
					allAssettRewardedIncomeTexts[x + 1].text = "+" + MyGameManager.myGameManagerinstance.GetXKWithoutDollar(MyGameManager.myGameManagerinstance.rewardedIncomePricesLitsWithSameIndexAsParent[x + myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1]) + "%";
				}
			}
			else
			{

				// List.Remove returns false and changes nothing when the index is absent. An
				// unowned row only gets its buy button enabled again.
				ownedItemsIndexesInThisListType.Remove(x + myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1);
				allBuyButtons[x].interactable = true;
			}
		}

		totAssettsInThisList = allAssettInfoObjs.Length;
	}

	private void OnEnable() // Leave
	{
	}

	// AvailableAssetts (All Updating)-
	// On/Off
	// Buy Assett-
	private void Awake()
	{
		myGameMangScript = MyGameManager.myGameManagerinstance;

		// For list types other than 3 the loop starts at row 1, so row 0 gets no buy, info or
		// close listener. For type 3 every row from 0 is connected.
		int firstButtonIndex = thisListTypeIndex == 3 ? 0 : 1;

		for (int j = firstButtonIndex; j < allAssettInfoObjsCloseButtons.Length; j++)
		{
			// The value is copied on each pass because a C# for loop shares one variable across
			// iterations. Capturing j directly would give every lambda its final value.
			int currentButtonID = j;

			allBuyButtons[j].onClick.AddListener(() => OpenConfirmPurcaseMenu(currentButtonID));

			allAssettInfoButtons[j].onClick.AddListener(() => ChangeAssettInfoObjStatus(currentButtonID, true));

			allAssettInfoObjsCloseButtons[j].onClick.AddListener(() => ChangeAssettInfoObjStatus(currentButtonID, false));
		}
	}
	private void OpenConfirmPurcaseMenu(int newButtIndex) // This method is better to stay as it is in order to prevent it from working while the respective buttonWasPressed variable is not equal to 0, if we remove or change hte structure of this method/funcitonality then the player might be able to buy 2x+ same vehicle(s) by clicking the buy button/s >= 2x time/s.
	{
		// While buttonWasPressed is not 0, later buy clicks are ignored, so a second click cannot
		// replace assettToBuyIndex before the pending confirmation ends.
		if (MyGameManager.myGameManagerinstance.buttonWasPressed == 0)
		{
			MyGameManager.myGameManagerinstance.buttonWasPressed = 1;

			parentAssetMenuScript.ChangeConfirmPurcaseMenuStatus(true);

			// The confirm window's buttons (BuyAssettsMenu's) buy this one or close and reset buttonWasPressed.
			assettToBuyIndex = myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + newButtIndex + 1;
		}
	}

	private void CloseConfirmPurcaseMenu()
	{
		parentAssetMenuScript.ChangeConfirmPurcaseMenuStatus(false);
	}
	public void BuySelectedAssett()
	{
		// Turns the stored global index back into this list's row position, e.g. 12 - (9 + 1) = 2.
		int assettIndexInThisList = assettToBuyIndex - (myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1);

		// The XP level is checked first, the way ChangeAssettInfoObjStatus reads it, then the cash.
		if (PlayerPrefs.GetInt("PlayerXPLevel") < allAssettsXPLevel[thisListTypeIndex == 3 ? assettIndexInThisList + 1 : assettIndexInThisList])
		{
			// When the XP level is too low, the confirm window closes and the XP rejection opens.
			// No cash is checked or taken. For list type 3 the XP entry read is row + 1, the same
			// as in ChangeAssettInfoObjStatus.
			CloseConfirmPurcaseMenu();
			parentAssetMenuScript.OpenRejectPurcaseForXPMenu();
		}
		else if (MyGameManager.myGameManagerinstance.playerRecordFile.playerCash >= allAssettPrices[assettToBuyIndex - (myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1)])
		{
			// AddRemoveCash is given the negated price, so a price of 3000 removes 3000 from the
			// cash.
			MyGameManager.myGameManagerinstance.AddRemoveCash(-allAssettPrices[assettToBuyIndex - (myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1)]);
			myGameMangScript.SetOwnedValueIfVehNotOwned(assettToBuyIndex, true);

			// Only list types 1 to 4 are handled. Types 1 and 3 also record the global index among
			// this list's owned items, type 2 sets both gas values to 20, and type 4 adds nothing.
			// Any other type throws before the save and menu close below.
			switch (thisListTypeIndex)
			{
				// OpenCloseVehicleMenu
				case 1:

					ownedItemsIndexesInThisListType.Add(assettToBuyIndex);
					break;

				case 2:
					MyGameManager.myGameManagerinstance.GetRFGas().gasAmount = 20;
					MyGameManager.myGameManagerinstance.totalGasUnits = 20;
					break;

				case 3:
					ownedItemsIndexesInThisListType.Add(assettToBuyIndex);
					break;

				case 4:
					break;

				default:
					throw new System.Exception("Unexpected, listTypeIndex not found in AssettListsMenu.cs");
			}

			// Runs after the changes for the list type above, so those are already in place when
			// the save is made.
			myGameMangScript.SavePlayerCashAndFile();
			parentAssetMenuScript.ChangeConfirmPurcaseMenuStatus(false);

			// If the player bought a garage then we check (with ths method) if its the first garage he bought in the game, if yes then we dictate somentin different (like position accordingly to the previously assigned positions, the following line after this utilities that method.)
			if (thisListTypeIndex == 3)
			{
				// Reached only for list type 3, and only after the purchase went through.
				CheckIfItsTheFirstGaragePurchaseAndApplySettings(assettToBuyIndex);
			}
		}
		else
		{
			CloseConfirmPurcaseMenu();
			parentAssetMenuScript.OpenRejectPurcaseForMoneyMenu();
		}
	}
	// Opening the list refreshes it from the record. BuyAssettsMenu also calls this to close a list that may not have woken yet.
	public void ChangeInterfaceLockStatus(bool newOpenStatus, bool buyButtsLocked, bool infoButtsLocked)
	{
		// Only opening triggers a refresh from the record; passing false changes nothing in this
		// method.
		if (newOpenStatus == true)
		{
			UpdateAllAssettsFromRecord();
		}
	}
	public void BuySelectedAssettFromConfirm()
	{
		BuySelectedAssett();
		// Runs whenever BuySelectedAssett returns: after an XP rejection, a cash rejection or a
		// purchase. An exception from its default case skips it.
		MyGameManager.myGameManagerinstance.ResetButtonPressedStatus();
	}
	private void CheckIfItsTheFirstGaragePurchaseAndApplySettings(int garageIndex)
	{
		// If this evaluates to true then we set the current garage index of the current map, and open the map again, and fix the garages scheme for the rest of that maps
		if (MyGameManager.myGameManagerinstance.currentGarageIndexPerMap == 0)
		{
			// The first purchase stores the bought item's global index, taken from
			// assettToBuyIndex, as the map's current garage. It then reorders transforms using
			// that index and this list's offset. Once the value is nonzero, later purchases leave
			// it unchanged.
			MyGameManager.myGameManagerinstance.currentGarageIndexPerMap = assettToBuyIndex;
			// We reposition the garages
			myGameMangScript.GetRFEssentialsCalc().ReArangeTransformList(MyGameManager.myGameManagerinstance.currentGarageIndexPerMap, myGameMangScript.GetTotItemsLastIndex(thisListTypeIndex) + 1);

		}
	}
	private void ChangeAssettInfoObjStatus(int newButtIndex, bool newStatus)
	{
		// List type 3 reads XP requirements one slot further on, so row 0 uses
		// allAssettsXPLevel[1]. PlayerPrefs.GetInt returns 0 when PlayerXPLevel was never saved.
		int xpLevelIndex = thisListTypeIndex == 3 ? newButtIndex + 1 : newButtIndex;

		// The XP check also applies to closing: false is only applied while the level still meets
		// the requirement.
		if (PlayerPrefs.GetInt("PlayerXPLevel") >= allAssettsXPLevel[xpLevelIndex])
		{
			allAssettInfoObjs[newButtIndex].SetActive(newStatus);
		}
	}
}
