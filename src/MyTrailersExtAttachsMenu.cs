/*
 * Runs the trailer exterior-attachment shop screen. A main menu lists sections; opening one
 * previews attachments on the trailer, keeps a running price for the one on display, and shows a
 * buy or install button. Each section's row in extAttachmentsStatus marks every attachment as 0
 * (not bought), -1 (bought) or 1 (installed), and buy and install write that row and save the
 * vehicle file. Closing a section, or disabling the component, puts the installed attachments back
 * on the model. Unity calls Awake before OnEnable and OnEnable before Start, so the button and
 * price arrays exist before listeners are wired.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MyTrailersExtAttachsMenu : MonoBehaviour
{
	private void OnDisable()
	{
		this.CloseCurrExtAttachmentSectionMenu();
		this.ChangeColMenuStatus(false);
	}

	private void Awake()
	{
		// -1 means no section is open and no attachment is on display; the close and show methods
		// test for it.
		this.activeExtAttachSectionMenuIndex = -1;
		this.currOnDisplayAttachIndex = -1;
		this.GetAllExtMainAttachsButtsAndPrices();
		// 0 hides both the buy and install buttons until an attachment is previewed.
		this.SetBuyAndInstallButts(0);
	}

	private void OnEnable()
	{
		// The vehicle scripts and status rows are fetched on every enable, so they follow
		// whichever vehicle is on display at that moment.
		this.selectedVehicleAttachScript = this.customizationSceneManagerScript.currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>();
		this.selectedTrailerVFScript = this.customizationSceneManagerScript.currOnDisplayVehicle.GetComponentInChildren<MyTrailerFunctions>();
		this.extAttachmentsStatus = this.customizationSceneManagerScript.currOnDisplayVehicleFile.trailersExtAttachmentsStatus;
		this.GetAllMats();
		this.ChangeMainMenuStatus(true);
	}

	private void Start()
	{
		for (int i = 0; i < this.allExtAttachSectionsMenusButts.Length; i++)
		{
			// The index is copied into a local so each listener keeps its own value; a lambda
			// capturing i itself would see the final loop value.
			int sectionIndex = i;
			this.allExtAttachSectionsMenusButts[i].onClick.AddListener(delegate()
			{
				this.OpenNewExtAttachmentSectionMenu(sectionIndex);
			});
			// This indexes allExtMainAttachsButts by section button position, so there must be no
			// more section buttons than section menus.
			for (int j = 0; j < this.allExtMainAttachsButts[i].Length; j++)
			{
				int attachIndex = j;
				this.allExtMainAttachsButts[i][j].onClick.AddListener(delegate()
				{
					this.ShowNewExtAttachment(attachIndex);
				});
			}
		}
		for (int i = 0; i < this.bodyChasisColAndSkinMenuButts.Length; i++)
		{
			int buttonIndex = i;
			this.bodyChasisColAndSkinMenuButts[i].onClick.AddListener(delegate()
			{
				this.OpenBodyChasisColOrSkinMenu(buttonIndex);
			});
		}
		this.closeCurrSectionMenuButt.onClick.AddListener(this.CloseCurrExtAttachmentSectionMenu);
		this.BuyInstallButton[0].onClick.AddListener(this.BuyExtAttachment);
		this.BuyInstallButton[1].onClick.AddListener(this.InstallExtAttachment);
	}

	private void GetAllExtMainAttachsButtsAndPrices()
	{
		this.allExtMainAttachsButts = new Button[this.allExtAttachSectionsMenus.Length][];
		this.allExtMainAttachsPrices = new int[this.allExtAttachSectionsMenus.Length][];
		for (int i = 0; i < this.allExtAttachSectionsMenus.Length; i++)
		{
			// Passing true includes inactive children, so buttons are found even in section menus
			// that are currently hidden.
			MyAttachmentsLibraryButton[] libraryButts = this.allExtAttachSectionsMenus[i].GetComponentsInChildren<MyAttachmentsLibraryButton>(true);
			// Buttons and prices come from the same component list, so index j refers to the same
			// attachment in both arrays.
			this.allExtMainAttachsButts[i] = libraryButts.Select(b => b.GetComponent<Button>()).ToArray();
			this.allExtMainAttachsPrices[i] = libraryButts.Select(b => b.GetComponent<MyVehicleAttachment>().thisAttachmentPrice).ToArray();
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
		// This must follow setting the active index, because it reads that section's status row.
		this.GetInstalledAttachsIndexesInThisSection();
	}

	private void CloseCurrExtAttachmentSectionMenu()
	{
		// Skips the model reset when no section is open, as happens when OnDisable runs from the
		// main menu.
		if (this.activeExtAttachSectionMenuIndex >= 0)
		{
			this.CheckAndDisableAllOnDisplayNotInstalledAttachs();
			this.allExtAttachSectionsMenus[this.activeExtAttachSectionMenuIndex].SetActive(false);
		}
		this.activeExtAttachSectionMenuIndex = -1;
		this.SetBuyAndInstallButts(0);
		this.ChangeMainMenuStatus(true);
	}

	private void GetInstalledAttachsIndexesInThisSection()
	{
		// A section shows one attachment at a time, at first the installed one (-1 when there is none).
		this.currOnDisplayAttachIndex = System.Array.IndexOf(this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex], 1);
		if (this.currOnDisplayAttachIndex != -1)
		{
			// The installed attachment is already on display, so its button is disabled to stop it
			// being previewed twice.
			this.ChangeMainExtAttachButtStatus(this.currOnDisplayAttachIndex, false);
		}
		this.allExtAttachsTotalPrice = 0;
		this.allExtAttachsTotalPriceText.text = "0";
	}

	private void ChangeAllOnDisplayExtAttachStatusRecordToPurchased()
	{
		this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex][this.currOnDisplayAttachIndex] = -1;
	}

	private void ChangeAllOnDisplayExtAttachStatusRecordToInstalled()
	{
		this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex][this.currOnDisplayAttachIndex] = 1;
	}

	private void ChangeRecordForInstalledMainAttachmentToPurchased()
	{
		// IndexOf finds only the first installed entry; installing keeps at most one per section.
		int installedAttachIndex = System.Array.IndexOf(this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex], 1);
		if (installedAttachIndex != -1)
		{
			this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex][installedAttachIndex] = -1;
		}
	}

	private void ShowNewExtAttachment(int newAttachmentIndex)
	{
		// Before switching, the previous preview gets its button back, its price removed and its
		// model hidden.
		if (this.currOnDisplayAttachIndex != -1)
		{
			this.ChangeMainExtAttachButtStatus(this.currOnDisplayAttachIndex, true);
			this.AddOrRemoveExtAttachPrice(this.currOnDisplayAttachIndex, -1);
			this.selectedVehicleAttachScript.DoExteriorAttachmentForTrailers(this.activeExtAttachSectionMenuIndex, this.currOnDisplayAttachIndex, false);
		}
		this.currOnDisplayAttachIndex = newAttachmentIndex;
		this.ChangeMainExtAttachButtStatus(newAttachmentIndex, false);
		// For example, previewing an unbought attachment priced 500 makes the total 500. Switching
		// to a bought one subtracts 500 and adds nothing, leaving 0 with the install button shown.
		this.AddOrRemoveExtAttachPrice(newAttachmentIndex, 1);
		this.selectedVehicleAttachScript.DoExteriorAttachmentForTrailers(this.activeExtAttachSectionMenuIndex, newAttachmentIndex, true);
		// Not bought: buy. Bought: install. Installed: neither.
		int attachStatus = this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex][newAttachmentIndex];
		this.SetBuyAndInstallButts(attachStatus == 0 ? 1 : (attachStatus == -1 ? 2 : 0));
	}

	private void ChangeMainExtAttachButtStatus(int attachmentIndexToCheck, bool newStaus)
	{
		this.allExtMainAttachsButts[this.activeExtAttachSectionMenuIndex][attachmentIndexToCheck].interactable = newStaus;
	}

	private void AddOrRemoveExtAttachPrice(int attachmentIndexToCheck, int addOrRemoveFactor)
	{
		// Only an attachment not bought yet counts in the total.
		if (this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex][attachmentIndexToCheck] == 0)
		{
			// A factor of 1 adds the price and -1 removes it, so the total never holds more than
			// the one attachment on display.
			this.allExtAttachsTotalPrice += addOrRemoveFactor * this.allExtMainAttachsPrices[this.activeExtAttachSectionMenuIndex][attachmentIndexToCheck];
			this.allExtAttachsTotalPriceText.text = this.allExtAttachsTotalPrice.ToString();
			this.attachsPriceAndAttachedSounds[0].Play();
		}
	}

	private void CheckAndDisableAllOnDisplayNotInstalledAttachs()
	{
		if (this.currOnDisplayAttachIndex != -1)
		{
			this.ChangeMainExtAttachButtStatus(this.currOnDisplayAttachIndex, true);
		}
		// Passing the status row lets the vehicle script show the installed attachments again and
		// hide the unpurchased preview.
		this.selectedVehicleAttachScript.EnableInstalledExtAttachmentsInThisSection(this.activeExtAttachSectionMenuIndex, null, this.extAttachmentsStatus[this.activeExtAttachSectionMenuIndex]);
		this.currOnDisplayAttachIndex = -1;
		this.allExtAttachsTotalPrice = 0;
		this.allExtAttachsTotalPriceText.text = "0";
	}

	private void BuyExtAttachment()
	{
		// The total is only the price of the attachment on display, since the buy button appears
		// only for one that is not bought.
		if (MyGameManager.instance.playerCash < this.allExtAttachsTotalPrice)
		{
			this.RejectPurchaseMenu.SetActive(true);
			return;
		}
		// Cash is deducted and saved before the status changes to bought and the vehicle file is
		// saved.
		MyGameManager.instance.AddRemoveCash(-this.allExtAttachsTotalPrice);
		MyGameManager.instance.SavePlayerCashAndFile();
		this.ChangeAllOnDisplayExtAttachStatusRecordToPurchased();
		SaveLoadSystem.SaveVehicleFile(this.customizationSceneManagerScript.currOnDisplayVehicleFile);
		this.allExtAttachsTotalPrice = 0;
		this.allExtAttachsTotalPriceText.text = "0";
		this.attachsPriceAndAttachedSounds[1].Play();
		// The attachment is now bought, so the install button replaces the buy button.
		this.SetBuyAndInstallButts(2);
	}

	private void InstallExtAttachment()
	{
		// The old installed entry is demoted first. If the new entry were marked first, IndexOf
		// could find it and demote it instead.
		this.ChangeRecordForInstalledMainAttachmentToPurchased();
		this.ChangeAllOnDisplayExtAttachStatusRecordToInstalled();
		// The vehicle script writes its current colours into the file record before the file is
		// saved.
		SaveLoadSystem.SaveVehicleFile(this.selectedVehicleAttachScript.UpdateAllCurrAppliedColoursInRecord(this.customizationSceneManagerScript.currOnDisplayVehicleFile));
		this.attachsPriceAndAttachedSounds[1].Play();
		this.SetBuyAndInstallButts(0);
	}

	private void SetBuyAndInstallButts(int ShowBuyInstallStatus)
	{
		// 1 shows only buy, 2 shows only install, and any other value hides both.
		this.BuyInstallButton[0].gameObject.SetActive(ShowBuyInstallStatus == 1);
		this.BuyInstallButton[1].gameObject.SetActive(ShowBuyInstallStatus == 2);
	}

	private void GetAllMats()
	{
		this.allExtMats = this.selectedVehicleAttachScript.trailerExtMixMats;
	}

	private void ChangeColMenuStatus(bool newStatus)
	{
		this.attachmentsColourMenu.SetActive(newStatus);
	}

	private void SupplyNewMatForLightsAttachs()
	{
		// The lights of the attachment on display take the colour, glowing.
		GameObject shownAttachment = this.selectedVehicleAttachScript.trailersExtAttachments[this.activeExtAttachSectionMenuIndex][this.currOnDisplayAttachIndex];
		this.ChangeColMenuStatus(true);
		// The material comes from the first renderer found under the attachment, including
		// inactive ones, and its lights go to the picker with it.
		this.attachmentsColourMenuScript.ResetTheColourPicker(shownAttachment.GetComponentInChildren<Renderer>(true).sharedMaterial, 1, false, true, shownAttachment.GetComponentsInChildren<Light>(true), null);
	}

	private void OpenBodyChasisColOrSkinMenu(int buttonIndex)
	{
		// A button a body and chassis material, then one for the lights of the attachment on display.
		if (buttonIndex >= this.allExtMats.Length)
		{
			this.SupplyNewMatForLightsAttachs();
			return;
		}
		this.ChangeColMenuStatus(true);
		this.attachmentsColourMenuScript.ResetTheColourPicker(this.allExtMats[buttonIndex], 0, true, true, null, null);
	}

	[SerializeField]
	private GameObject allExtAttachsMainMenu;

	[SerializeField]
	private Button closeCurrSectionMenuButt;

	[SerializeField]
	private Button[] allExtAttachSectionsMenusButts;

	[SerializeField]
	private GameObject[] allExtAttachSectionsMenus;

	private int activeExtAttachSectionMenuIndex;

	[SerializeField]
	private GameObject universalButtsObj;

	private int fixedLightAttachmentPrice;

	[SerializeField]
	private Button[] bodyChasisColAndSkinMenuButts;

	[SerializeField]
	private MyVehiclesAttachsMenusManager parentMenusMangScript;

	[SerializeField]
	private GameObject attachmentsColourMenu;

	[SerializeField]
	private MyColourPicker attachmentsColourMenuScript;

	private Material[] allExtMats;

	private int currOnDisplayAttachIndex;

	private Button[][] allExtMainAttachsButts;

	private int[][] allExtMainAttachsPrices;

	[SerializeField]
	private Button[] BuyInstallButton;

	[SerializeField]
	private CustomizationSceneManager customizationSceneManagerScript;

	private int[][] extAttachmentsStatus;

	private MyVehicleActiveAttachments selectedVehicleAttachScript;

	private MyTrailerFunctions selectedTrailerVFScript;

	[SerializeField]
	private GameObject RejectPurchaseMenu;

	[SerializeField]
	private AudioSource[] attachsPriceAndAttachedSounds;

	private int allExtAttachsTotalPrice;

	[SerializeField]
	private Text allExtAttachsTotalPriceText;
}
