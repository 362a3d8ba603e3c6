/*
 * Runs the truck exterior-attachment shop menu: customers browse attachments by section, preview
 * them on the displayed truck, pay for them, install them and recolour their materials. Awake
 * builds a lookup of every attachment button and price, indexed by section, category, attachment
 * and point. OnEnable binds to the vehicle on display and its saved status record, and Start then
 * wires every button. Opening a section previews the installed attachments, and picking another
 * swaps it into its category while a running price and the buy/install buttons update. Buying
 * charges cash and marks previews as bought; installing marks them installed, and each step saves
 * the vehicle file.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyTrucksExtAttachsMenu : MonoBehaviour
{
	// Methods
	private void OnDisable()
	{
		// The section must close before the colour menu so that previewed but uninstalled
		// attachments are reverted on the vehicle while the section index is still valid.
		this.CloseCurrExtAttachmentSectionMenu();
		this.ChangeColMenuStatus(false);
	}

	private void Awake()
	{
		// -1 means that no section is open; CloseCurrExtAttachmentSectionMenu checks for it before
		// indexing the section menus.
		this.activeExtAttachSectionMenuIndex = -1;
		this.allExtOnDisplayAttachsAddresses = new List<int[]>();
		this.GetAllExtMainAttachsButtsAndPrices();
		this.SetBuyAndInstallButts(0);
	}

	private void OnEnable()
	{
		// These are fetched on every enable because the displayed vehicle can change between
		// openings; Start's listeners use these fields, so they must be set before any click.
		this.selectedVehicleAttachScript = this.customizationSceneManagerScript.currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>();
		this.selectedTruckVFScript = this.customizationSceneManagerScript.currOnDisplayVehicle.GetComponent<MyVehicleFunctions>();
		// The status array is the one held by the vehicle file, so writes through GetAttachStatus
		// land in the record that SaveVehicleFile later writes.
		this.extAttachmentsStatus = this.customizationSceneManagerScript.currOnDisplayVehicleFile.trucksExtAttachmentsStatus;
		this.GetAllMats();
		this.ChangeMainMenuStatus(true);
	}

	private void Start()
	{
		for (int i = 0; i < this.allExtAttachSectionsMenusButts.Length; i++)
		{
			// The loop variable is copied so that each closure captures its own section index
			// instead of the shared final value.
			int sectionIndex = i;
			this.allExtAttachSectionsMenusButts[i].onClick.AddListener(delegate()
			{
				this.OpenNewExtAttachmentSectionMenu(sectionIndex);
			});
			// The address built here has no section index; handlers add
			// activeExtAttachSectionMenuIndex, so a button only acts correctly while its own
			// section is open.
			for (int c = 0; c < this.allExtMainAttachsButts[i].Length; c++)
			{
				for (int a = 0; a < this.allExtMainAttachsButts[i][c].Length; a++)
				{
					for (int p = 0; p < this.allExtMainAttachsButts[i][c][a].Length; p++)
					{
						// A fresh array per button lets the address also be stored and matched by
						// reference in allExtOnDisplayAttachsAddresses.
						int[] attachAddress = new int[] { c, a, p };
						this.allExtMainAttachsButts[i][c][a][p].onClick.AddListener(delegate()
						{
							this.ShowNewExtAttachment(attachAddress);
						});
					}
				}
			}
		}
		for (int i = 0; i < this.bodyChasisMatsColAndSkinMenuButts.Length; i++)
		{
			int matIndex = i;
			this.bodyChasisMatsColAndSkinMenuButts[i].onClick.AddListener(delegate()
			{
				this.OpenBodyChasisColOrSkinMenu(matIndex);
			});
		}
		for (int i = 0; i < this.additionalAttachMatsChangeSelectionButts.Length; i++)
		{
			int matIndex = i;
			this.additionalAttachMatsChangeSelectionButts[i].onClick.AddListener(delegate()
			{
				this.SupplyNewAttachMatToColourMenu(matIndex);
			});
		}
		this.loadFlagsTexButton.onClick.AddListener(delegate()
		{
			this.selectedVehicleAttachScript.ShowNewflagTexture();
		});
		this.closeCurrSectionMenuButt.onClick.AddListener(this.CloseCurrExtAttachmentSectionMenu);
		// Index 0 is Buy and index 1 is Install, matching status values 1 and 2 in
		// SetBuyAndInstallButts.
		this.BuyInstallButton[0].onClick.AddListener(this.BuyExtAttachment);
		this.BuyInstallButton[1].onClick.AddListener(this.InstallExtAttachment);
	}

	private void GetAllExtMainAttachsButtsAndPrices()
	{
		// A section menu groups its attachment buttons by category, one parent a category; each
		// attachment has one point.
		this.allExtMainAttachsButts = new Button[this.allExtAttachSectionsMenus.Length][][][];
		this.allExtMainAttachsPrices = new int[this.allExtAttachSectionsMenus.Length][][][];
		for (int i = 0; i < this.allExtAttachSectionsMenus.Length; i++)
		{
			// The true argument includes inactive children, because the section menus are hidden
			// when Awake runs.
			MyAttachmentsLibraryButton[] libraryButts = this.allExtAttachSectionsMenus[i].GetComponentsInChildren<MyAttachmentsLibraryButton>(true);
			List<Transform> allCategories = new List<Transform>();
			for (int b = 0; b < libraryButts.Length; b++)
			{
				// Categories are ordered by first appearance in child order; for example, buttons
				// under parents A, B, A give categories [A, B], and A holds attachments 0 and 1.
				// This order must match the category order in the status record.
				if (!allCategories.Contains(libraryButts[b].transform.parent))
				{
					allCategories.Add(libraryButts[b].transform.parent);
				}
			}
			this.allExtMainAttachsButts[i] = new Button[allCategories.Count][][];
			this.allExtMainAttachsPrices[i] = new int[allCategories.Count][][];
			for (int c = 0; c < allCategories.Count; c++)
			{
				List<Button[]> categoryButts = new List<Button[]>();
				List<int[]> categoryPrices = new List<int[]>();
				for (int b = 0; b < libraryButts.Length; b++)
				{
					if (libraryButts[b].transform.parent == allCategories[c])
					{
						// Each attachment gets a one-element point array, so p is always 0 and
						// both jagged arrays keep the same shape as the status record.
						categoryButts.Add(new Button[] { libraryButts[b].GetComponent<Button>() });
						categoryPrices.Add(new int[] { libraryButts[b].GetComponent<MyVehicleAttachment>().thisAttachmentPrice });
					}
				}
				this.allExtMainAttachsButts[i][c] = categoryButts.ToArray();
				this.allExtMainAttachsPrices[i][c] = categoryPrices.ToArray();
			}
		}
	}

	private void ChangeMainMenuStatus(bool newStatus)
	{
		this.allExtAttachsMainMenu.SetActive(newStatus);
		this.universalButtsObj.SetActive(newStatus);
	}

	private void OpenNewExtAttachmentSectionMenu(int newMenuIndex)
	{
		this.ChangeMainMenuStatus(false);
		this.allExtAttachSectionsMenus[newMenuIndex].SetActive(true);
		this.activeExtAttachSectionMenuIndex = newMenuIndex;
		// The section's materials come from the vehicle, and the colour-type array is re-created
		// at the matching length each time a section opens.
		this.activeExtAttachSectionMats = this.selectedVehicleAttachScript.truckExtAttachMats[newMenuIndex];
		this.attachMatsColourTypesIndexes = new int[this.activeExtAttachSectionMats.Length];
		this.additionalAttachsMatsChangeSelectionButtsObj.SetActive(true);
		this.GetInstalledAttachsIndexesInThisSection();
	}

	private void CloseCurrExtAttachmentSectionMenu()
	{
		if (this.activeExtAttachSectionMenuIndex >= 0)
		{
			// This must run before the index is reset, because it uses the active section to
			// re-enable buttons and restore the vehicle.
			this.CheckAndDisableAllOnDisplayNotInstalledAttachs();
			this.allExtAttachSectionsMenus[this.activeExtAttachSectionMenuIndex].SetActive(false);
		}
		this.activeExtAttachSectionMenuIndex = -1;
		this.additionalAttachsMatsChangeSelectionButtsObj.SetActive(false);
		this.SetBuyAndInstallButts(0);
		this.ChangeMainMenuStatus(true);
	}

	private void GetInstalledAttachsIndexesInThisSection()
	{
		// The installed attachments are on display when the section opens.
		this.allExtOnDisplayAttachsAddresses.Clear();
		// Layout is category, attachment, point; 1 marks installed, -1 bought but not installed,
		// and 0 not bought.
		int[][][] sectionAttachsStatus = this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex];
		for (int c = 0; c < sectionAttachsStatus.Length; c++)
		{
			for (int a = 0; a < sectionAttachsStatus[c].Length; a++)
			{
				for (int p = 0; p < sectionAttachsStatus[c][a].Length; p++)
				{
					if (sectionAttachsStatus[c][a][p] == 1)
					{
						this.allExtOnDisplayAttachsAddresses.Add(new int[] { c, a, p });
						// Installed attachments start out previewed, so their buttons are disabled
						// and cannot be picked again.
						this.ChangeMainExtAttachButtStatus(new int[] { c, a, p }, false);
					}
				}
			}
		}
		// Installed items are already paid for, so the running price starts at zero.
		this.allExtAttachsTotalPrice = 0;
		this.allExtAttachsTotalPriceText.text = "0";
	}

	/// <summary>
	/// Returning by ref lets callers both read and assign the status slot in place.
	/// </summary>
	private ref int GetAttachStatus(int[] attachAddress)
	{
		return ref this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex][attachAddress[0]][attachAddress[1]][attachAddress[2]];
	}

	private void ChangeAllOnDisplayExtAttachStatusRecordToPurchased()
	{
		foreach (int[] attachAddress in this.allExtOnDisplayAttachsAddresses)
		{
			// Only unbought previews become bought; installed ones keep 1.
			if (this.GetAttachStatus(attachAddress) == 0)
			{
				this.GetAttachStatus(attachAddress) = -1;
			}
		}
	}

	private void ChangeAllOnDisplayExtAttachStatusRecordToInstalled()
	{
		foreach (int[] attachAddress in this.allExtOnDisplayAttachsAddresses)
		{
			// Every preview is set to 1, including ones that were already installed.
			this.GetAttachStatus(attachAddress) = 1;
		}
	}

	private void ChangeRecordForInstalledMainAttachmentToPurchased()
	{
		// A category has one attachment installed: the one installed in a category on display goes
		// back to bought.
		foreach (int[] attachAddress in this.allExtOnDisplayAttachsAddresses)
		{
			// This must run before ChangeAllOnDisplayExtAttachStatusRecordToInstalled. Example:
			// category 2 has attachment 0 installed and attachment 3 previewed as bought; this
			// sets [2][0] to -1, and the next call sets [2][3] to 1.
			int[][] categoryAttachsStatus = this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex][attachAddress[0]];
			for (int a = 0; a < categoryAttachsStatus.Length; a++)
			{
				for (int p = 0; p < categoryAttachsStatus[a].Length; p++)
				{
					if (categoryAttachsStatus[a][p] == 1)
					{
						categoryAttachsStatus[a][p] = -1;
					}
				}
			}
		}
	}

	private void ShowNewExtAttachment(int[] newAttachAddress)
	{
		// A category shows one attachment at a time.
		int[] prevAttachAddress = this.allExtOnDisplayAttachsAddresses.Find(a => a[0] == newAttachAddress[0]);
		if (prevAttachAddress != null)
		{
			this.ChangeMainExtAttachButtStatus(prevAttachAddress, true);
			// Subtracting the old price before removal keeps the total equal to the sum of the
			// unbought previews.
			this.AddOrRemoveExtAttachPrice(prevAttachAddress, -1);
			this.selectedVehicleAttachScript.DoExteriorAttachmentForTrucks(this.activeExtAttachSectionMenuIndex, prevAttachAddress, false);
			this.allExtOnDisplayAttachsAddresses.Remove(prevAttachAddress);
		}
		this.allExtOnDisplayAttachsAddresses.Add(newAttachAddress);
		this.ChangeMainExtAttachButtStatus(newAttachAddress, false);
		this.AddOrRemoveExtAttachPrice(newAttachAddress, 1);
		this.selectedVehicleAttachScript.DoExteriorAttachmentForTrucks(this.activeExtAttachSectionMenuIndex, newAttachAddress, true);
		// The button state is recomputed after the total changes.
		this.SetBuyAndInstallButts(this.GetBuyInstallStatus());
	}

	private int GetBuyInstallStatus()
	{
		// Anything on display not bought: buy. Else anything bought and not installed: install.
		if (this.allExtAttachsTotalPrice > 0)
		{
			return 1;
		}
		foreach (int[] attachAddress in this.allExtOnDisplayAttachsAddresses)
		{
			if (this.GetAttachStatus(attachAddress) == -1)
			{
				return 2;
			}
		}
		return 0;
	}

	private void ChangeMainExtAttachButtStatus(int[] attachAddress, bool newStatus)
	{
		// A disabled button marks the attachment currently previewed in its category.
		this.allExtMainAttachsButts[this.activeExtAttachSectionMenuIndex][attachAddress[0]][attachAddress[1]][attachAddress[2]].interactable = newStatus;
	}

	private void AddOrRemoveExtAttachPrice(int[] attachAddress, int addOrRemoveFactor)
	{
		// Only an attachment not bought yet counts in the total.
		if (this.GetAttachStatus(attachAddress) == 0)
		{
			// The factor is +1 when previewing and -1 when swapping away; a 500-priced unbought
			// item adds 500 and later removes 500. The sound plays only when the total changes.
			this.allExtAttachsTotalPrice += addOrRemoveFactor * this.allExtMainAttachsPrices[this.activeExtAttachSectionMenuIndex][attachAddress[0]][attachAddress[1]][attachAddress[2]];
			this.allExtAttachsTotalPriceText.text = this.allExtAttachsTotalPrice.ToString();
			this.attachsPriceAndAttachedSounds[0].Play();
		}
	}

	private void CheckAndDisableAllOnDisplayNotInstalledAttachs()
	{
		foreach (int[] attachAddress in this.allExtOnDisplayAttachsAddresses)
		{
			this.ChangeMainExtAttachButtStatus(attachAddress, true);
		}
		// The vehicle is reset to whatever the record marks as installed, discarding previews that
		// were not installed.
		this.selectedVehicleAttachScript.EnableInstalledExtAttachmentsInThisSection(this.activeExtAttachSectionMenuIndex, this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex], null);
		this.allExtOnDisplayAttachsAddresses.Clear();
		this.allExtAttachsTotalPrice = 0;
		this.allExtAttachsTotalPriceText.text = "0";
	}

	private void BuyExtAttachment()
	{
		// With too little cash only the reject menu appears; nothing is charged or recorded.
		if (MyGameManager.instance.playerCash < this.allExtAttachsTotalPrice)
		{
			this.RejectPurchaseMenu.SetActive(true);
			return;
		}
		// Cash is deducted and saved before the status record changes and the vehicle file is
		// saved.
		MyGameManager.instance.AddRemoveCash(-this.allExtAttachsTotalPrice);
		MyGameManager.instance.SavePlayerCashAndFile();
		this.ChangeAllOnDisplayExtAttachStatusRecordToPurchased();
		SaveLoadSystem.SaveVehicleFile(this.customizationSceneManagerScript.currOnDisplayVehicleFile);
		this.allExtAttachsTotalPrice = 0;
		this.allExtAttachsTotalPriceText.text = "0";
		this.attachsPriceAndAttachedSounds[1].Play();
		// After purchase, the bought previews can be installed.
		this.SetBuyAndInstallButts(2);
	}

	private void InstallExtAttachment()
	{
		this.ChangeRecordForInstalledMainAttachmentToPurchased();
		this.ChangeAllOnDisplayExtAttachStatusRecordToInstalled();
		// The colours currently applied are written into the vehicle file record before it is
		// saved.
		SaveLoadSystem.SaveVehicleFile(this.selectedVehicleAttachScript.UpdateAllCurrAppliedColoursInRecord(this.customizationSceneManagerScript.currOnDisplayVehicleFile));
		this.attachsPriceAndAttachedSounds[1].Play();
		// The previews stay listed, so closing the section afterwards shows them as installed.
		this.SetBuyAndInstallButts(0);
	}

	private void SetBuyAndInstallButts(int ShowBuyInstallStatus)
	{
		// Status 0 hides both buttons.
		this.BuyInstallButton[0].gameObject.SetActive(ShowBuyInstallStatus == 1);
		this.BuyInstallButton[1].gameObject.SetActive(ShowBuyInstallStatus == 2);
	}

	private void GetAllMats()
	{
		this.bodyAndChasisMats = this.selectedVehicleAttachScript.bodyAndChasisMats;
		this.defaultLightsMats = this.selectedVehicleAttachScript.headAndFogLightsMats;
	}

	private void ChangeColMenuStatus(bool newStatus)
	{
		this.attachmentsColourMenu.SetActive(newStatus);
	}

	private void SupplyNewAttachMatToColourMenu(int newMatIndexToUse)
	{
		this.ChangeColMenuStatus(true);
		// The chosen section material and its colour-type index are handed to the shared colour
		// picker.
		this.attachmentsColourMenuScript.ResetTheColourPicker(this.activeExtAttachSectionMats[newMatIndexToUse], this.attachMatsColourTypesIndexes[newMatIndexToUse], true, true, null, null);
	}

	private void OpenBodyChasisColOrSkinMenu(int buttonIndex)
	{
		this.ChangeColMenuStatus(true);
		// Body and chassis materials always use colour type 0.
		this.attachmentsColourMenuScript.ResetTheColourPicker(this.bodyAndChasisMats[buttonIndex], 0, true, true, null, null);
	}

	// Fields
	[SerializeField]
	private GameObject allExtAttachsMainMenu;
	[SerializeField]
	private Button closeCurrSectionMenuButt;
	[SerializeField]
	private Button[] allExtAttachSectionsMenusButts;
	[SerializeField]
	private GameObject[] allExtAttachSectionsMenus;
	/// <summary>
	/// This is the index of the open section, or -1; every address-based lookup depends on it.
	/// </summary>
	private int activeExtAttachSectionMenuIndex;
	[SerializeField]
	private GameObject universalButtsObj;
	private Transform allAttachsRoundButtsParentObj;
	[SerializeField]
	private MyVehiclesAttachsMenusManager parentMenusMangScript;
	[SerializeField]
	private GameObject fixedLightAttachmentMenu;
	[SerializeField]
	private Button[] fixedLightAttachMenuButts;
	[SerializeField]
	private Button closeFixedLightAttachMenuButt;
	private int fixedLightAttachmentPrice;
	[SerializeField]
	private GameObject[] additionalAttachmentMenus;
	[SerializeField]
	private Button[] closeAddAttachMenuButts;
	private int additionalAttachmentsPrice;
	private int currSelectedAddAttachMenuPointIndex;
	private GameObject currSelectedAddAttachMenuPointButtonObj;
	private Material[] defaultLightsMats;
	[SerializeField]
	private GameObject attachmentsColourMenu;
	[SerializeField]
	private MyColourPicker attachmentsColourMenuScript;
	private Material[] activeExtAttachSectionMats;
	private int[] attachMatsColourTypesIndexes;
	[SerializeField]
	private GameObject additionalAttachsMatsChangeSelectionButtsObj;
	[SerializeField]
	private Button[] additionalAttachMatsChangeSelectionButts;
	private int[][] additionalAttachIndexes;
	[SerializeField]
	private Button[] bodyChasisMatsColAndSkinMenuButts;
	private Material[] bodyAndChasisMats;
	/// <summary>
	/// Holds one address per category currently previewed in the open section.
	/// </summary>
	private List<int[]> allExtOnDisplayAttachsAddresses;
	private Button[][][][] allExtMainAttachsButts;
	private int[][][][] allExtMainAttachsPrices;
	[SerializeField]
	private Button loadFlagsTexButton;
	[SerializeField]
	private Button[] BuyInstallButton;
	[SerializeField]
	private CustomizationSceneManager customizationSceneManagerScript;
	/// <summary>
	/// Indexed section, category, attachment, point, and shared with the vehicle file record.
	/// </summary>
	private int[][][][] extAttachmentsStatus;
	private MyVehicleActiveAttachments selectedVehicleAttachScript;
	private MyVehicleFunctions selectedTruckVFScript;
	[SerializeField]
	private GameObject RejectPurchaseMenu;
	[SerializeField]
	private AudioSource[] attachsPriceAndAttachedSounds;
	/// <summary>
	/// Sum of prices of previewed attachments whose status is 0.
	/// </summary>
	private int allExtAttachsTotalPrice;
	[SerializeField]
	private Text allExtAttachsTotalPriceText;
	private bool fixedLightAttachsMenuIsOpen;
	private bool oneOfAdditionalAttachsMenuIsOpen;
}
