/*
 * Sells cash bundles through Unity Purchasing and shows progress texts for restoring purchases.
 * Start connects the shop buttons and starts initialization once, because the store references are
 * static and shared. OnInitialized stores both references, and IsInitialized requires both to be
 * set. A bundle click is accepted only while MyMonetizationManager's currentlyRunningAdAction is
 * -1; the click sets it to 15 until ProcessPurchase or OnPurchaseFailed sets it back to -1.
 * ProcessPurchase matches the product ID against CashBundleIDs, credits the paired
 * CashBundleValue, saves, counts the buy and always completes the transaction. The restore and
 * failure paths drive UpdateRestorePurchasesProgressText, which shows one text object at a time.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using UnityEngine.Purchasing.Extension;
public partial class MyIAPManager : MonoBehaviour, IDetailedStoreListener
{
	/// <summary>
	/// These are static, so they outlive this component, and a later instance's Start skips
	/// InitializePurchasing once the controller is set.
	/// </summary>
	private static IStoreController m_StoreController; // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	[SerializeField] private UnityEngine.UI.Button restorePurchasesButt; // The button that allows the player to restore their purchases manually if they already bought something in the past.
	[SerializeField] private GameObject restorePurchasesMenuObj; // The obj that includes the text that tells the player that their purchases were restored.
	[SerializeField] private GameObject[] restorePurchasesMenuTextsObjs; // The objs of all pregress texts that take place between the start and the end of the recovery process.
	private bool showAppleRestorePurchasesProgress; // If true we show the progress of the restore purchases action for apple devices.
	private string localPriceIsoSymbol; // The ISO Symbol of the client's currency.
	private string environment = "production"; // The purchasing environment.
	private bool itsUnityEditorOrAndroid; // If true the current player is using a unity editor or android version of the game, which will force us to disable the limited IAP sales offer.
	/// <summary>
	/// Parallel with CashBundleValue. The ID at index k is credited with the value at index k and
	/// counted in PP_CashBundlesTotalBuys[k].
	/// </summary>
	private string[] CashBundleIDs; // The IDs of all types of cash bundle purchases.
	private int[] CashBundleValue; // The value of all types of cash bundle purchases..
	/// <summary>
	/// Assigned from CashBundleIDs.Length in ProcessPurchase. ChangeIAPCashMenuStatus fills as many
	/// price texts as this value.
	/// </summary>
	private int TotalCashBundles; // Leave 0.
	public GameObject iapCashMenu; // The main IAP cash bundles purchase menu.
	[SerializeField] private UnityEngine.UI.Button[] buyCashBundleButtons; // The butts that the player presses to buy cash bundles via IAP.
	[SerializeField] private UnityEngine.UI.Text[] buyCashBundleButtonsPriceTexts; // The texts that tells the player about the price of each cash bundle
	public UnityEngine.UI.Button freeCashButton;
	[SerializeField] private UnityEngine.UI.Button closeCashMenuButton; // The button that is pressed to close the cash menu.

	void Awake()
	{
		// GameObject.Find needs an active object at exactly this path. ProceedFurtherWithAwake
		// runs here, before Start connects the buttons and initializes purchasing.
		GameObject.Find("General/MonetizationManager").GetComponent<MyMonetizationManager>().ProceedFurtherWithAwake();
	}

	void Start()
	{
		// The shop's buttons: each bundle, restore, the free cash ad and close.
		for (int k = 0; k < buyCashBundleButtons.Length; k++)
		{
			// Copied on each pass so every listener keeps its own bundle index instead of the
			// shared loop variable's final value.
			int cashBundleSeq = k;
			buyCashBundleButtons[k].onClick.AddListener(() => AddIAPCashBundle(cashBundleSeq));
		}
		restorePurchasesButt.onClick.AddListener(() => RestorePurchases(true));
		freeCashButton.onClick.AddListener(ShowAd);
		closeCashMenuButton.onClick.AddListener(() => ChangeIAPCashMenuStatus(false));

		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}
	private void CheckAppPlatform()
	{
		itsUnityEditorOrAndroid = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) ? true : false; // If its Android or UnityEditor then we set this bool to true, meaning that we dont need to test or do any calculations for Apple Device recovery purchases action. The reason why we do this is bcz the RecoverApple... method wont be triggered at all on these platforms, thus the bool will stuck, and never be changed and never nullify the rest of the game's functions. Thats why we do the below line, and when its true everything will be working as Android or UnityEditor, and when the player is running the game on an Apple phone everything will work normally, an will wait until the recovery action is complete.
	}
	/// <summary>
	/// Initialization is asynchronous. UnityPurchasing.Initialize returns at once and later calls
	/// either OnInitialized or an OnInitializeFailed overload on this object.
	/// </summary>
	private void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}
		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// Add a product to sell / restore by way of its identifier, associating the general identifier with its store-specific identifiers.
		internal_AddIAPs(builder);
		// Continue adding the non-consumable product.
		UnityPurchasing.Initialize(this, builder);
	}
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	/// <summary>
	/// Nothing is stored on failure, so IsInitialized stays false and RestorePurchases returns
	/// early.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
	}

	public void OnInitializeFailed(InitializationFailureReason error, string message)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
	}
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Recomputed on every purchase. The loop compares IDs ordinally (exact and
		// case-sensitive), and only a product that has a receipt is credited.
		TotalCashBundles = CashBundleIDs.Length;

		for (int k = 0; k < TotalCashBundles; k++)
		{
			if (String.Equals(args.purchasedProduct.definition.id, CashBundleIDs[k], StringComparison.Ordinal) && args.purchasedProduct.receipt != null)
			{
				// E.g. for a product matching CashBundleIDs[2], CashBundleValue[2] is added, the
				// cash is saved, sound 10 plays and PP_CashBundlesTotalBuys[2] goes up by one.
				MyGameManager.myGameManagerinstance.AddRemoveCash(CashBundleValue[k]);
				MyGameManager.myGameManagerinstance.SavePlayerCashAndFile();
				SoundManager.instance.PlaySound(10, -1, 1f, 1f);
				UpdatePurchasedProduct(CashBundleIDs[k]);
				// Starting the coroutine by name needs the string to match a coroutine method on
				// this component. Index 0 leaves only the first progress text showing.
				StartCoroutine("UpdateRestorePurchasesProgressText", 0);
			}
		}

		// The purchase is over, so the next one can be started.
		MyMonetizationManager.instance.currentlyRunningAdAction = -1;

		// A consumable product has been purchased by this user.
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, and when that save is delayed.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// After this assignment IsInitialized is true, so BuyCashBundle, RestorePurchases and the
	/// price lookup in ChangeIAPCashMenuStatus can use the references.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		localPriceIsoSymbol = "MyIAPManager.cs, Line: 175 Not Updated, Idk what was the remaining parts of this line and if the text.productdetails are correct after deleting the deleteduncommented line, so either figure it out here or in the other script at line 510ff";

	}
	public void DisableAnalyticsCompletely()
	{
		// PlayerPrefs keeps the value in memory until it is saved or the application quits
		// normally.
		PlayerPrefs.SetInt("disableAnalytics", 1);
	}
	private void BuyCashBundle(int CashBundleSeq)
	{
		m_StoreController.InitiatePurchase(CashBundleIDs[CashBundleSeq]); // If this line causes error then make sure that initializepurchasing has worked fine by error analyizing, or maybe if you want start the Award again, so that Unity Awards re-checks if the IAP initialize has worked on the current device.
	}
	private void UpdatePurchasedProduct(string productIDToCheck)
	{
		// Maps the ID at position k to counter k for positions 0 to 7. An ID found only at a later
		// position is credited by ProcessPurchase but not counted here.
		if (productIDToCheck == CashBundleIDs[0])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[0] += 1;
		}
		else if (productIDToCheck == CashBundleIDs[1])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[1] += 1;
		}
		else if (productIDToCheck == CashBundleIDs[2])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[2] += 1;
		}
		else if (productIDToCheck == CashBundleIDs[3])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[3] += 1;
		}
		else if (productIDToCheck == CashBundleIDs[4])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[4] += 1;
		}
		else if (productIDToCheck == CashBundleIDs[5])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[5] += 1;
		}
		else if (productIDToCheck == CashBundleIDs[6])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[6] += 1;
		}
		else if (productIDToCheck == CashBundleIDs[7])
		{
			MyGameManager.myGameManagerinstance.PP_CashBundlesTotalBuys[7] += 1;
		}

	}
	public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. 
		// Consider showing UI to the user to explain why your product purchase failed, and a way to progress.
		MyMonetizationManager.instance.currentlyRunningAdAction = -1;
		// Failure also sets currentlyRunningAdAction back to -1 so another bundle can be bought.
		// The restore menu then opens with text 3 shown.
		restorePurchasesMenuObj.SetActive(true);
		StartCoroutine("UpdateRestorePurchasesProgressText", 3); // The failed text.
	}
	public void RestorePurchases(bool showProgressText)
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring.Consider either waiting for initialization or retrying initialization.
			return;
		}

		// With showProgressText false the menu is not opened, but the progress texts still switch
		// inside it. The restore button's listener passes true.
		restorePurchasesMenuObj.SetActive(showProgressText);
		StartCoroutine("UpdateRestorePurchasesProgressText", 0);
		showAppleRestorePurchasesProgress = true;

		// If we are running on an Apple device ...
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions(AppleRestoreCheck);
		}
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			AppleRestoreCheck(true, "");
		}


	}
	/// <summary>
	/// On Apple platforms this is the RestoreTransactions callback; elsewhere RestorePurchases
	/// calls it directly with success. Restored products arrive through ProcessPurchase, not here.
	/// </summary>
	private void AppleRestoreCheck(bool success, string errorMsg)
	{
		// After attempting to restore purchases these texts will appear respectivley, so that the player has a visual feedback of how the recovery progress is going in case the the recovery proggress takes longer than expected.
		if (success)
		{
			// show the restored purchases text.
			StartCoroutine("UpdateRestorePurchasesProgressText", 1);
			// finally close this text after a while.
			StartCoroutine("UpdateRestorePurchasesProgressText", 2);
		}
		else
		{
			// show the faild text.
			StartCoroutine("UpdateRestorePurchasesProgressText", 3);
		}

		// After, finally after the prev text was shown and the respective waiting periods of this text (the previous text) has passed, we close all texts in the restore menu.
		StartCoroutine("UpdateRestorePurchasesProgressText", 4);
		// finally we update the int to 0 so that if the player presses restore purchases again while no item needs to be recovered the text would start from the beggining again..
		StartCoroutine("UpdateRestorePurchasesProgressText", 0);
	}
	/// <summary>
	/// StartCoroutine runs this body at once up to its first yield, so the texts switch
	/// immediately. When several are started in one frame, the index started last is the one left
	/// showing. Only indexes 2 and 4 wait: 2 disables the restore button for 1.5 seconds, and 4
	/// hides the restore menu after 1 second.
	/// </summary>
	private IEnumerator UpdateRestorePurchasesProgressText(int pregressTextToEnableIndex)
	{
		// An index outside the array's range enables nothing and turns every text off.
		for (int k = 0; k < restorePurchasesMenuTextsObjs.Length; k++)
		{
			if (k != pregressTextToEnableIndex)
			{
				restorePurchasesMenuTextsObjs[k].SetActive(false);
			}
			else
			{
				restorePurchasesMenuTextsObjs[k].SetActive(true);
			}
		}

		if (pregressTextToEnableIndex == 2)
		{
			restorePurchasesButt.interactable = false;

			yield return new WaitForSeconds(1.5f);

			restorePurchasesButt.interactable = true;
		}
		else if (pregressTextToEnableIndex == 4)
		{
			yield return new WaitForSeconds(1f);
			restorePurchasesMenuObj.SetActive(false);


		}
	}
	public void RewardThePlayer(bool watchedFullAd)
	{
		MyMonetizationManager.instance.currentlyRunningAdAction = 9; // If we dont update this variable, then MyGameManager's "OnGameFocused()" (GF) method wont update the win and loss game stats thus even if the player saw a full ad and didnt see a skipping option still this reward wont be given to the player ; the reason is bcz what recalls DS() after ww() is activated will be GF if the game is focused af the ad ends, so we can do both in the below line; this variable will help us understand that the ad that was just played was DS() thus the current  gamestat must be updated again af a while.

		DynamicSoundController.instance.UpdateVolumePreferencesAndOtherStuff(3f);
		// The marker and volume update run for every ad outcome. Only a fully watched ad adds
		// notWatchingIAPCashBundleCashAd to the cash, saves and plays sound 10.
		if (watchedFullAd == true)
		{
			// This if works if the current powerup was clicked on gems, also if the player watched the full ad and didnt press to skip it.

			MyGameManager.myGameManagerinstance.AddRemoveCash(MyGameManager.myGameManagerinstance.notWatchingIAPCashBundleCashAd); //  the comments here and the ones in the mymonetizationmanager.cs at line 300ff explains it better.
			MyGameManager.myGameManagerinstance.SavePlayerCashAndFile();

			SoundManager.instance.PlaySound(10, -1, 1f, 1f);
		}
	}

	private void ShowAd()
	{
		MyMonetizationManager.instance.ShowRewardedAd();
	}

	private void AddIAPCashBundle(int cashBundleToAddSeq)
	{
		// A click while another store or ad action is marked as running does nothing. The value 15
		// blocks further clicks until a purchase result arrives.
		if (MyMonetizationManager.instance.currentlyRunningAdAction == -1)
		{
			MyMonetizationManager.instance.currentlyRunningAdAction = 15;
			BuyCashBundle(cashBundleToAddSeq);
		}
	}
	public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.Extension.PurchaseFailureDescription failureDescription)
	{
		// The newer failure callback forwards only the reason, so both failure paths behave the
		// same.
		OnPurchaseFailed(product, failureDescription.reason);
	}
	public void ChangeIAPCashMenuStatus(bool newStatus)
	{
		// It gives the current status a negative sign or positive sign as requested
		iapCashMenu.SetActive(newStatus);
		// Closing refreshes the sign-in menu's score through a path lookup and returns before the
		// price loop.
		if (newStatus == false)
		{
			GameObject.Find("General/SettingsMenu/SignInMenu").GetComponent<UserSignInMenu>().UpdateScore();
			return;
		}
		// Opening fills TotalCashBundles price texts with the store's localized price strings.
		// While TotalCashBundles is above 0, this reads m_StoreController, so the store must
		// already be initialized.
		for (int k = 0; k < TotalCashBundles; k++)
		{
			buyCashBundleButtonsPriceTexts[k].text = m_StoreController.products.WithID(CashBundleIDs[k]).metadata.localizedPriceString;
		}
	}
}
