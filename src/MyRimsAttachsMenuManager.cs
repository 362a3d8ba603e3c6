/*
 * Runs the rims shop, with sub-menus of attachment buttons the player can preview on the vehicle
 * on display, buy, install and recolour. Awake reads buttons and prices once and wires every
 * listener; OnEnable loads the current vehicle file's status array and the vehicle's materials.
 * Previewing swaps the attachment on the vehicle through MyVehicleActiveAttachments, and closing a
 * sub-menu swaps it back to the installed one, so only an install leaves a lasting change. Status
 * values are 0 for not bought, -1 for bought and 1 for installed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MyRimsAttachsMenuManager : MonoBehaviour
{
	[SerializeField]
	private Button[] allRimSubMenusButts;

	[SerializeField]
	private GameObject[] allRimSubMenus;

	/// <summary>
	/// -1 while no sub-menu is open; methods other than CloseCurrRimSubMenu assume one is open.
	/// </summary>
	private int activeRimSubMenuIndex;

	/// <summary>
	/// Previewed attachment of each sub-menu; it equals the installed one whenever no sub-menu is
	/// open.
	/// </summary>
	private int[] onDisplayAttachIndexes;

	/// <summary>
	/// Installed attachment of each sub-menu, or 0 when none is installed.
	/// </summary>
	private int[] installedAttachIndexes;

	/// <summary>
	/// Both jagged arrays are indexed [sub-menu][attachment], in the order of the sub-menu's
	/// library buttons.
	/// </summary>
	private Button[][] allRimsMainAttachsButts;

	private int[][] allRimsMainAttachsPrices;

	[SerializeField]
	private GameObject attachmentsColourMenu;

	[SerializeField]
	private MyColourPicker attachmentsColourMenuScript;

	/// <summary>
	/// Taken from the vehicle's attach script on each OnEnable and indexed by the position of the
	/// material buttons.
	/// </summary>
	private Material[] allRimAndBoltsAndTyreArtMats;

	private int rimsAttachsColChangePrice;

	[SerializeField]
	private GameObject rimsMatChangeButtsObj;

	[SerializeField]
	private Button[] rimsMatChangeButts;

	[SerializeField]
	private Button[] BuyInstallButton;

	[SerializeField]
	private CustomizationSceneManager customizationSceneManagerScript;

	/// <summary>
	/// The vehicle file's own array, so writes here are what SaveVehicleFile stores.
	/// </summary>
	private int[][] rimsAttachmentsStatus;

	private MyVehicleActiveAttachments selectedVehicleAttachScript;

	[SerializeField]
	private GameObject RejectPurchaseMenu;

	[SerializeField]
	private AudioSource attachedSound;

	[SerializeField]
	private Text AttachmentPriceText;

	private void OnDisable()
	{
		this.CloseCurrRimSubMenu();
		this.ChangeColMenuStatus(false);
	}

	private void Awake()
	{
		// The button arrays must exist before the listeners below are wired, and
		// ResetTempRecordArrays sizes the index arrays that OnEnable fills.
		this.GetAllRimsAttachsButtsAndPrices();
		this.ResetTempRecordArrays();
		for (int i = 0; i < this.allRimSubMenusButts.Length; i++)
		{
			// Copied into a local so each listener keeps its own index rather than the loop's
			// final value.
			int subMenuIndex = i;
			this.allRimSubMenusButts[i].onClick.AddListener(delegate()
			{
				this.OpenNewRimSubMenu(subMenuIndex);
			});
			for (int j = 0; j < this.allRimsMainAttachsButts[i].Length; j++)
			{
				int attachIndex = j;
				this.allRimsMainAttachsButts[i][j].onClick.AddListener(delegate()
				{
					this.ShowNewAttachment(attachIndex);
				});
			}
		}
		for (int i = 0; i < this.rimsMatChangeButts.Length; i++)
		{
			int matIndex = i;
			this.rimsMatChangeButts[i].onClick.AddListener(delegate()
			{
				this.SupplyNewAttachMatToColourMenu(matIndex);
			});
		}
		this.BuyInstallButton[0].onClick.AddListener(this.BuyRimsAttachment);
		this.BuyInstallButton[1].onClick.AddListener(this.InstallRimsAttachment);
	}

	private void OnEnable()
	{
		this.selectedVehicleAttachScript = this.customizationSceneManagerScript.currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>();
		this.GetMatsForRimsAttachMenus();
		this.GetInstalledAttachsIndexes();
	}

	private void GetInstalledAttachsIndexes()
	{
		// Sub-menu 0 holds the rims, 1 the rim bolts and 2 the tyre arts; each shows its installed one, else its first.
		this.rimsAttachmentsStatus = this.customizationSceneManagerScript.currOnDisplayVehicleFile.rimsAttachmentsStatus;
		for (int i = 0; i < this.rimsAttachmentsStatus.Length; i++)
		{
			// Math.Max turns IndexOf's -1 into 0; for example, statuses {0, 1, -1} give 1 and {0,
			// 0, 0} give 0.
			this.installedAttachIndexes[i] = System.Math.Max(0, System.Array.IndexOf(this.rimsAttachmentsStatus[i], 1));
		}
		// Clone keeps browsing from moving the installed index.
		this.onDisplayAttachIndexes = (int[])this.installedAttachIndexes.Clone();
	}

	private void ResetTempRecordArrays()
	{
		this.activeRimSubMenuIndex = -1;
		this.onDisplayAttachIndexes = new int[this.allRimSubMenus.Length];
		this.installedAttachIndexes = new int[this.allRimSubMenus.Length];
		// Hides both Buy and Install until an attachment is clicked.
		this.EnableDisableButtons(0);
	}

	private void GetMatsForRimsAttachMenus()
	{
		this.allRimAndBoltsAndTyreArtMats = this.selectedVehicleAttachScript.allRimAndBoltsAndTyreArtMats;
	}

	private void GetAllRimsAttachsButtsAndPrices()
	{
		this.allRimsMainAttachsButts = new Button[this.allRimSubMenus.Length][];
		this.allRimsMainAttachsPrices = new int[this.allRimSubMenus.Length][];
		for (int i = 0; i < this.allRimSubMenus.Length; i++)
		{
			MyAttachmentsLibraryButton[] libraryButts = this.allRimSubMenus[i].GetComponentsInChildren<MyAttachmentsLibraryButton>(true);
			// Both arrays come from the same library-button list, so a button and its price share
			// an index.
			this.allRimsMainAttachsButts[i] = libraryButts.Select(b => b.GetComponent<Button>()).ToArray();
			this.allRimsMainAttachsPrices[i] = libraryButts.Select(b => b.GetComponent<MyVehicleAttachment>().thisAttachmentPrice).ToArray();
		}
	}

	private void ShowNewAttachment(int newAttachIndex)
	{
		// The vehicle swaps from the previous preview to the new one before the index moves, since
		// ChangeShownRimAttachment needs both indexes.
		this.ChangeRimAttachmentButtStatus(this.onDisplayAttachIndexes[this.activeRimSubMenuIndex], true);
		this.ChangeShownRimAttachment(this.onDisplayAttachIndexes[this.activeRimSubMenuIndex], newAttachIndex);
		this.onDisplayAttachIndexes[this.activeRimSubMenuIndex] = newAttachIndex;
		this.ChangeRimAttachmentButtStatus(newAttachIndex, false);
		this.AttachmentPriceText.text = this.allRimsMainAttachsPrices[this.activeRimSubMenuIndex][newAttachIndex].ToString();
		// Not bought: buy. Bought: install. The installed one: neither.
		int attachStatus = this.rimsAttachmentsStatus[this.activeRimSubMenuIndex][newAttachIndex];
		// The installed check uses the installed index rather than status 1; for example, an
		// attachment with status -1 that is not installed offers Install.
		this.EnableDisableButtons((newAttachIndex == this.installedAttachIndexes[this.activeRimSubMenuIndex]) ? 0 : (attachStatus == 0 ? 1 : 2));
	}

	private void ChangeShownRimAttachment(int prevAttachIndex, int newAttachIndex)
	{
		// Sub-menu 0 maps to rims, 1 to rim bolts, and any other index to tyre art.
		switch (this.activeRimSubMenuIndex)
		{
		case 0:
			this.selectedVehicleAttachScript.ChangeRimsAttachmentStatus(prevAttachIndex, newAttachIndex);
			return;
		case 1:
			this.selectedVehicleAttachScript.ChangeRimBoltsAttachmentStatus(prevAttachIndex, newAttachIndex);
			return;
		default:
			this.selectedVehicleAttachScript.ChangeTyreArtAttachmentStatus(prevAttachIndex, newAttachIndex);
			return;
		}
	}

	private void ChangeRimAttachmentButtStatus(int buttIndex, bool newStatus)
	{
		this.allRimsMainAttachsButts[this.activeRimSubMenuIndex][buttIndex].interactable = newStatus;
	}

	private void BuyRimsAttachment()
	{
		int attachPrice = this.allRimsMainAttachsPrices[this.activeRimSubMenuIndex][this.onDisplayAttachIndexes[this.activeRimSubMenuIndex]];
		if (MyGameManager.instance.playerCash < attachPrice)
		{
			this.RejectPurchaseMenu.SetActive(true);
			return;
		}
		MyGameManager.instance.AddRemoveCash(-attachPrice);
		MyGameManager.instance.SavePlayerCashAndFile();
		// Marks the attachment as bought and saves the file; the preview stays on the vehicle.
		this.rimsAttachmentsStatus[this.activeRimSubMenuIndex][this.onDisplayAttachIndexes[this.activeRimSubMenuIndex]] = -1;
		SaveLoadSystem.SaveVehicleFile(this.customizationSceneManagerScript.currOnDisplayVehicleFile);
		this.attachedSound.Play();
		this.EnableDisableButtons(2);
	}

	private void InstallRimsAttachment()
	{
		// The one it replaces stays bought.
		this.rimsAttachmentsStatus[this.activeRimSubMenuIndex][this.installedAttachIndexes[this.activeRimSubMenuIndex]] = -1;
		this.rimsAttachmentsStatus[this.activeRimSubMenuIndex][this.onDisplayAttachIndexes[this.activeRimSubMenuIndex]] = 1;
		// Updating the installed index makes CloseCurrRimSubMenu keep this attachment on the
		// vehicle.
		this.installedAttachIndexes[this.activeRimSubMenuIndex] = this.onDisplayAttachIndexes[this.activeRimSubMenuIndex];
		// The file is passed through the vehicle's UpdateAllCurrAppliedColoursInRecord, and its
		// return value is what gets saved.
		SaveLoadSystem.SaveVehicleFile(this.selectedVehicleAttachScript.UpdateAllCurrAppliedColoursInRecord(this.customizationSceneManagerScript.currOnDisplayVehicleFile));
		this.attachedSound.Play();
		this.EnableDisableButtons(0);
	}

	private void OpenNewRimSubMenu(int newMenuIndex)
	{
		// Closing first reverts any preview in the sub-menu being left.
		this.CloseCurrRimSubMenu();
		this.allRimSubMenus[newMenuIndex].SetActive(true);
		this.activeRimSubMenuIndex = newMenuIndex;
		this.ChangeRimSubMenuButtStatus(newMenuIndex, false);
		// No swap is needed here, because after every close the previewed index already equals the
		// installed one.
		this.ChangeRimAttachmentButtStatus(this.onDisplayAttachIndexes[newMenuIndex], false);
		this.AttachmentPriceText.text = this.allRimsMainAttachsPrices[newMenuIndex][this.onDisplayAttachIndexes[newMenuIndex]].ToString();
		// The material buttons stay visible only while a sub-menu is open.
		this.ChangeRimsInnOutMatButtsStatus(true);
	}

	private void CloseCurrRimSubMenu()
	{
		if (this.activeRimSubMenuIndex >= 0)
		{
			// A previewed attachment that was not installed gives way to the installed one again.
			this.ChangeRimAttachmentButtStatus(this.onDisplayAttachIndexes[this.activeRimSubMenuIndex], true);
			this.ChangeShownRimAttachment(this.onDisplayAttachIndexes[this.activeRimSubMenuIndex], this.installedAttachIndexes[this.activeRimSubMenuIndex]);
			this.onDisplayAttachIndexes[this.activeRimSubMenuIndex] = this.installedAttachIndexes[this.activeRimSubMenuIndex];
			this.allRimSubMenus[this.activeRimSubMenuIndex].SetActive(false);
			// Re-enables the tab of the sub-menu being left, which OpenNewRimSubMenu disabled.
			this.ChangeRimSubMenuButtStatus(this.activeRimSubMenuIndex, true);
		}
		this.activeRimSubMenuIndex = -1;
		this.EnableDisableButtons(0);
		this.ChangeRimsInnOutMatButtsStatus(false);
	}

	private void ChangeRimSubMenuButtStatus(int buttIndex, bool newStaus)
	{
		this.allRimSubMenusButts[buttIndex].interactable = newStaus;
	}

	private void EnableDisableButtons(int ShowBuyInstallStatus)
	{
		// 1 shows only Buy, 2 only Install, and any other value hides both.
		this.BuyInstallButton[0].gameObject.SetActive(ShowBuyInstallStatus == 1);
		this.BuyInstallButton[1].gameObject.SetActive(ShowBuyInstallStatus == 2);
	}

	private void ChangeColMenuStatus(bool newStatus)
	{
		this.attachmentsColourMenu.SetActive(newStatus);
	}

	private void SupplyNewAttachMatToColourMenu(int newMatIndexToUse)
	{
		this.ChangeColMenuStatus(true);
		// Opens the colour picker on the material matching the clicked button's index in
		// rimsMatChangeButts.
		this.attachmentsColourMenuScript.ResetTheColourPicker(this.allRimAndBoltsAndTyreArtMats[newMatIndexToUse], 0, true, true, null, null);
	}

	private void ChangeRimsInnOutMatButtsStatus(bool newStatus)
	{
		this.rimsMatChangeButtsObj.SetActive(newStatus);
	}
}
