/*
 * Drives an attachment menu with two sections, each listing attachment buttons that preview a mesh
 * on the displayed truck, with buy and install buttons for a preview that differs from what is
 * installed. Awake gathers each section's buttons and prices while the section menus are still
 * active, then binds the clicks; OnEnable reads each section's installed attachment from the
 * displayed vehicle. Two per-section arrays carry the state: onDisplayAttachIndexesFromEachSection
 * holds what is previewed and installedAttachIndexFromEachSection what is fitted, with
 * activeIntAttachMenuIndex choosing the section. Buying spends gems and reveals the install
 * button, installing commits the preview, and closing a section puts the installed mesh back.
 * Steering wheel material buttons and a shared colour picker apply materials through the
 * customization scene manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyTrucksIntAttachsMenu : MonoBehaviour
{
	/// <summary>
	/// When a section is open, closing it here puts the installed mesh back on the truck, so an
	/// unbought preview does not stay on show.
	/// </summary>
	private void OnDisable()
	{
		this.ChangeMainMenuStatus(false);
		this.CloseCurrIntAttachmentSectionMenu();
	}

	/// <summary>
	/// The vehicle script must be found first, because GetInstalledAttachsIndexes reads both
	/// sections' installed attachments through it.
	/// </summary>
	private void OnEnable()
	{
		this.selectedVehicleAttachScript = this.customizationSceneManagerScript.currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>();
		this.ChangeMainMenuStatus(true);
		this.GetInstalledAttachsIndexes();
	}

	/// <summary>
	/// Buttons and prices must be gathered before the listeners are bound, because the binding loop
	/// reads allIntAttachsButts.
	/// </summary>
	private void Awake()
	{
		this.ResetTempRecordArrays();
		this.GetMatsForIntAttachMenus();
		this.GetAllIntAttachsButtsAndPrices();
		for (int i = 0; i < 2; i++)
		{
			// A fresh copy per iteration is needed because the lambda captures the variable, not
			// its value; capturing i itself would make both buttons open section 2, the value i
			// holds after the loop.
			int sectionIndex = i;
			this.allIntAttachSectionsMenusButts[i].onClick.AddListener(delegate()
			{
				this.OpenNewIntAttachmentSectionMenu(sectionIndex);
			});
			for (int j = 0; j < this.allIntAttachsButts[i].Length; j++)
			{
				// Same per-iteration copy, so each button passes its own slot index to
				// ShowNewAttachment.
				int attachIndex = j;
				// Slots left null in GetAllIntAttachsButtsAndPrices are skipped.
				if (this.allIntAttachsButts[i][j] != null)
				{
					this.allIntAttachsButts[i][j].onClick.AddListener(delegate()
					{
						this.ShowNewAttachment(attachIndex);
					});
				}
			}
			// The section menus are open in the scene until their buttons are counted.
			this.allIntAttachSectionsMenus[i].SetActive(false);
		}
		// Buttons 0 and 1 apply their material straight away. Button 2 opens the colour menu
		// instead, whose colour buttons each apply their own material later.
		this.steerWheelMatChangeButts[0].onClick.AddListener(delegate()
		{
			this.customizationSceneManagerScript.ChangeSteerWheelMaterial(this.steerWheelMatChangeButts[0].GetComponent<MyMatChangeButton>().matIndex);
		});
		this.steerWheelMatChangeButts[1].onClick.AddListener(delegate()
		{
			this.customizationSceneManagerScript.ChangeSteerWheelMaterial(this.steerWheelMatChangeButts[1].GetComponent<MyMatChangeButton>().matIndex);
		});
		this.steerWheelMatChangeButts[2].onClick.AddListener(delegate()
		{
			this.ChangeColMenuStatus(true);
			this.SupplyMatToColourMenuForSteerWheel(this.steerWheelMatChangeButts[2].GetComponent<MyMatChangeButton>().matIndex);
		});
	}

	private void ChangeMainMenuStatus(bool newStatus)
	{
		this.allIntAttachsMainMenu.SetActive(newStatus);
		this.universalButtsObj.SetActive(newStatus);
	}

	/// <summary>
	/// Every preview, buy and install call indexes its arrays by the section index recorded here.
	/// </summary>
	private void OpenNewIntAttachmentSectionMenu(int newMenuIndex)
	{
		this.allIntAttachSectionsMenus[newMenuIndex].SetActive(true);
		this.ChangeMainMenuStatus(false);
		this.activeIntAttachMenuIndex = newMenuIndex;
		// CloseCurrIntAttachmentSectionMenu removes every listener from this button, including the
		// one added here.
		this.closeCurrSectionMenuButt.onClick.AddListener(delegate()
		{
			this.CloseCurrIntAttachmentSectionMenu();
		});
	}

	/// <summary>
	/// With activeIntAttachMenuIndex below zero only the listener removal and the main menu display
	/// take place.
	/// </summary>
	private void CloseCurrIntAttachmentSectionMenu()
	{
		this.closeCurrSectionMenuButt.onClick.RemoveAllListeners();
		if (this.activeIntAttachMenuIndex >= 0)
		{
			// A previewed attachment that was not installed gives way to the installed one again.
			this.ChangeIntAttachSubMenuButtStatus(1, true);
			// The line above has already copied the installed index into the preview array, so
			// both arrays agree when the section closes.
			this.customizationSceneManagerScript.SetInsIntAttachMesh(this.activeIntAttachMenuIndex, this.installedAttachIndexFromEachSection[this.activeIntAttachMenuIndex]);
			this.allIntAttachSectionsMenus[this.activeIntAttachMenuIndex].SetActive(false);
		}
		this.activeIntAttachMenuIndex = -1;
		this.ChangeMainMenuStatus(true);
	}

	/// <summary>
	/// Reads the index of the attachment installed in each of the two sections of the displayed
	/// vehicle.
	/// </summary>
	private void GetInstalledAttachsIndexes()
	{
		this.onDisplayAttachIndexesFromEachSection = new int[2];
		this.onDisplayAttachIndexesFromEachSection[0] = this.selectedVehicleAttachScript.NumOfInstalledIntAttachInEachIntAttachSelection[0].GetComponentInChildren<MyInstalledAttachment>().IndexOflDBAttachment;
		this.onDisplayAttachIndexesFromEachSection[1] = this.selectedVehicleAttachScript.NumOfInstalledIntAttachInEachIntAttachSelection[1].GetComponentInChildren<MyInstalledAttachment>().IndexOflDBAttachment;
		// Clone gives a separate array, so previews written to the display array leave the
		// installed record unchanged; sharing one array would make every preview count as
		// installed.
		this.installedAttachIndexFromEachSection = (int[])this.onDisplayAttachIndexesFromEachSection.Clone();
		// The steering wheel materials come from the renderer under Attachs_var index 3; element 0
		// is passed to the colour picker in SupplyMatToColourMenuForSteerWheel.
		this.truckAttachsSteerWheelsMats = this.parentMenusMangScript.Activenv_container.GetComponentInChildren<MRAssetRequest>().Attachs_var[3].GetComponentInChildren<MeshRenderer>().materials;
	}

	/// <summary>
	/// Both buy and install buttons start hidden; ShowNewAttachment and the buy handler reveal
	/// them.
	/// </summary>
	private void ResetTempRecordArrays()
	{
		this.onDisplayAttachIndexesFromEachSection = new int[2];
		this.BuyInstallButton[0].gameObject.SetActive(false);
		this.BuyInstallButton[1].gameObject.SetActive(false);
	}

	/// <summary>
	/// The three section materials are taken from truckInsuranceSchemes index 3 and later bound to
	/// the colour buttons.
	/// </summary>
	private void GetMatsForIntAttachMenus()
	{
		this.allIntAttachSectionMats = new Material[3];
		this.allIntAttachSectionMats[0] = this.customizationSceneManagerScript.truckInsuranceSchemes[3].sectionInnOutMat[0];
		this.allIntAttachSectionMats[1] = this.customizationSceneManagerScript.truckInsuranceSchemes[3].sectionInnOutMat[1];
		this.allIntAttachSectionMats[2] = this.customizationSceneManagerScript.truckInsuranceSchemes[3].sectionInnOutMat[2];
	}

	/// <summary>
	/// Status, button and price arrays are sized by the number of library buttons found under each
	/// section menu, so slot k means the same attachment in all three; a section with 4 buttons
	/// gets 4 slots in each.
	/// </summary>
	private void GetAllIntAttachsButtsAndPrices()
	{
		this.intAttachmentsStatus = new int[2][];
		for (int i = 0; i < 2; i++)
		{
			this.intAttachmentsStatus[i] = new int[this.allIntAttachSectionsMenus[i].GetComponentsInChildren<MyAttachmentsLibraryButton>().Length];
		}
		this.allIntAttachsButts = new Button[2][];
		for (int j = 0; j < 2; j++)
		{
			int sectionButtsCount = this.allIntAttachSectionsMenus[j].GetComponentsInChildren<MyAttachmentsLibraryButton>().Length;
			this.allIntAttachsButts[j] = new Button[sectionButtsCount];
			for (int k = 0; k < sectionButtsCount; k++)
			{
				// A button whose object is not active in the hierarchy leaves its slot null.
				if (this.allIntAttachSectionsMenus[j].GetComponentsInChildren<MyAttachmentsLibraryButton>()[k].gameObject.activeInHierarchy)
				{
					this.allIntAttachsButts[j][k] = this.allIntAttachSectionsMenus[j].GetComponentsInChildren<MyAttachmentsLibraryButton>()[k].GetComponent<Button>();
				}
			}
		}
		// Prices come from the third library found under the active container; its selection at
		// section l and index m must line up with button m.
		MyTruckAttachmentsLibrary[] attachmentsLibraries = this.parentMenusMangScript.Activenv_container.GetComponentsInChildren<MyTruckAttachmentsLibrary>();
		this.allIntAttachsPrices = new int[2][];
		for (int l = 0; l < 2; l++)
		{
			int sectionButtsCount = this.allIntAttachSectionsMenus[l].GetComponentsInChildren<MyAttachmentsLibraryButton>().Length;
			this.allIntAttachsPrices[l] = new int[sectionButtsCount];
			for (int m = 0; m < sectionButtsCount; m++)
			{
				if (this.allIntAttachSectionsMenus[l].GetComponentsInChildren<MyAttachmentsLibraryButton>()[m].gameObject.activeInHierarchy)
				{
					// Slots of inactive buttons keep a price of 0.
					this.allIntAttachsPrices[l][m] = attachmentsLibraries[2].allIntAtatchsInLibrary[l].intAttachmentSelection[m].thisAttachmentPrice;
				}
			}
		}
	}

	/// <summary>
	/// Called with the clicked button's index: previews that attachment in the active section,
	/// updates button states, offers buying only for an attachment other than the installed one,
	/// writes its price and rebinds buy and install.
	/// </summary>
	private void ShowNewAttachment(int newAttachindex)
	{
		this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex] = newAttachindex;
		this.customizationSceneManagerScript.SetInsIntAttachMesh(this.activeIntAttachMenuIndex, newAttachindex);
		// The new index is compared with the installed one of the active section only; another
		// section's installed index says nothing of this one.
		if (this.activeIntAttachMenuIndex == 0 && this.installedAttachIndexFromEachSection[0] == newAttachindex)
		{
			this.ChangeIntAttachmentButtStatus(0, true);
		}
		else if (this.activeIntAttachMenuIndex == 1 && this.installedAttachIndexFromEachSection[1] == newAttachindex)
		{
			this.ChangeIntAttachmentButtStatus(1, true);
		}
		else
		{
			this.ChangeIntAttachmentButtStatus(2, true);
		}
		// With section 0 installed at index 2, clicking button 2 ends with both buttons hidden,
		// while clicking button 3 shows the buy button and the price in slot 3.
		this.EnableDisableButtons(0);
		// An attachment that is not the installed one can be bought.
		if (this.installedAttachIndexFromEachSection[this.activeIntAttachMenuIndex] != newAttachindex)
		{
			this.EnableDisableButtons(1);
		}
		// The price is written even when the installed attachment is the one on show.
		this.AttachmentPriceText.text = this.allIntAttachsPrices[this.activeIntAttachMenuIndex][newAttachindex].ToString();
		this.BuyIntAttachment();
		this.InstallIntAttachment();
	}

	/// <summary>
	/// buttIndex 0 sets the previewed button, 1 the installed one and any other value both; a true
	/// status then runs ChangeIntAttachSubMenuButtStatus with the same index.
	/// </summary>
	private void ChangeIntAttachmentButtStatus(int buttIndex, bool newStatus)
	{
		if (buttIndex == 0)
		{
			this.allIntAttachsButts[this.activeIntAttachMenuIndex][this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex]].interactable = newStatus;
		}
		else if (buttIndex == 1)
		{
			this.allIntAttachsButts[this.activeIntAttachMenuIndex][this.installedAttachIndexFromEachSection[this.activeIntAttachMenuIndex]].interactable = newStatus;
		}
		else
		{
			this.allIntAttachsButts[this.activeIntAttachMenuIndex][this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex]].interactable = newStatus;
			this.allIntAttachsButts[this.activeIntAttachMenuIndex][this.installedAttachIndexFromEachSection[this.activeIntAttachMenuIndex]].interactable = newStatus;
		}
		if (newStatus)
		{
			if (buttIndex == 0)
			{
				this.ChangeIntAttachSubMenuButtStatus(0, true);
				return;
			}
			if (buttIndex == 1)
			{
				this.ChangeIntAttachSubMenuButtStatus(1, true);
				return;
			}
			this.ChangeIntAttachSubMenuButtStatus(2, true);
		}
	}

	private void BuyIntAttachment()
	{
		Button buyAttachBtn = this.BuyInstallButton[0];
		// Clearing first keeps a single handler on the button however many previews have been
		// shown.
		buyAttachBtn.onClick.RemoveAllListeners();
		buyAttachBtn.onClick.AddListener(delegate()
		{
			// Both indices are read when the click happens, not when the listener is bound. Too
			// little cash buys nothing and shows the reject menu.
			if (!this.parentMenusMangScript.Activenv_container.GetComponentsInChildren<MyCurrencyData>()[2].TrySpendGems(this.allIntAttachsPrices[this.activeIntAttachMenuIndex][this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex]]))
			{
				this.RejectPurchaseMenu.SetActive(true);
				return;
			}
			// After a successful purchase the buy button hides and the install button appears;
			// fitting the attachment still needs the install click.
			buyAttachBtn.gameObject.SetActive(false);
			if (!this.attachedSound.isPlaying)
			{
				this.attachedSound.Play();
			}
			this.InstallIntAttachment();
			this.EnableDisableButtons(2);
		});
	}

	private void InstallIntAttachment()
	{
		Button installAttachBtn = this.BuyInstallButton[1];
		installAttachBtn.onClick.RemoveAllListeners();
		// The section's currently installed attachment object is hidden before the vehicle script
		// installs the previewed index with its price; the last call then records the preview as
		// installed and hides both buttons.
		installAttachBtn.onClick.AddListener(delegate()
		{
			installAttachBtn.gameObject.SetActive(false);
			this.ChangeIntAttachSubMenuButtStatus(2, false);
			this.selectedVehicleAttachScript.NumOfInstalledIntAttachInEachIntAttachSelection[this.activeIntAttachMenuIndex].GetComponentInChildren<MyInstalledAttachment>().gameObject.SetActive(false);
			this.selectedVehicleAttachScript.InstallIntAttachment(this.allIntAttachsPrices[this.activeIntAttachMenuIndex][this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex]], this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex]);
			this.ChangeIntAttachSubMenuButtStatus(0, true);
		});
	}

	/// <summary>
	/// 0 commits the preview as installed and 1 reverts the preview to the installed index, both
	/// hiding buy and install; any other value marks the previewed slot's status as 0 and puts its
	/// mesh on the truck.
	/// </summary>
	private void ChangeIntAttachSubMenuButtStatus(int buttIndex, bool newStaus)
	{
		if (buttIndex == 0)
		{
			this.installedAttachIndexFromEachSection[this.activeIntAttachMenuIndex] = this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex];
			this.EnableDisableButtons(0);
			return;
		}
		if (buttIndex == 1)
		{
			this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex] = this.installedAttachIndexFromEachSection[this.activeIntAttachMenuIndex];
			this.EnableDisableButtons(0);
			return;
		}
		this.intAttachmentsStatus[this.activeIntAttachMenuIndex][this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex]] = 0;
		this.customizationSceneManagerScript.SetInsIntAttachMesh(this.activeIntAttachMenuIndex, this.onDisplayAttachIndexesFromEachSection[this.activeIntAttachMenuIndex]);
	}

	/// <summary>
	/// 0 hides both buttons; 1 shows only buy and 2 only install, leaving the other button as it
	/// was; any other value does nothing.
	/// </summary>
	private void EnableDisableButtons(int ShowBuyInstallStatus)
	{
		switch (ShowBuyInstallStatus)
		{
		case 0:
			this.BuyInstallButton[0].gameObject.SetActive(false);
			this.BuyInstallButton[1].gameObject.SetActive(false);
			return;
		case 1:
			this.BuyInstallButton[0].gameObject.SetActive(true);
			return;
		case 2:
			this.BuyInstallButton[1].gameObject.SetActive(true);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// The colour menu and the main menu are always shown opposite each other.
	/// </summary>
	private void ChangeColMenuStatus(bool newStatus)
	{
		this.attachmentsColourMenu.SetActive(newStatus);
		this.ChangeMainMenuStatus(!newStatus);
	}

	/// <summary>
	/// Each of the three colour buttons is bound to one section material for the active section;
	/// matIndex is copied per iteration for the lambda.
	/// </summary>
	private void SupplyMatToColourMenuForNormAttachs()
	{
		for (int i = 0; i < 3; i++)
		{
			int matIndex = i;
			Button currColourButt = this.attachmentsColourMenuScript.coloursShowcaseButts[i];
			this.customizationSceneManagerScript.ChangeIntAttachSectionMat(this.activeIntAttachMenuIndex, this.allIntAttachSectionMats[i]);
			currColourButt.onClick.RemoveAllListeners();
			currColourButt.onClick.AddListener(delegate()
			{
				this.ChangeColMenuStatus(false);
				this.customizationSceneManagerScript.ChangeIntAttachSectionMat(this.activeIntAttachMenuIndex, this.allIntAttachSectionMats[matIndex]);
			});
		}
	}

	/// <summary>
	/// Resets the shared colour picker with the vehicle's material and the first steering wheel
	/// material, then rebinds its three buttons; a click closes the picker, applies the material
	/// and saves the vehicle's applied colours.
	/// </summary>
	private void SupplyMatToColourMenuForSteerWheel(int matIndexToUse)
	{
		this.attachmentsColourMenuScript.ResetTheColourPicker(this.selectedVehicleAttachScript.truckIntAttachMats[1], 0, true, true, null, this.truckAttachsSteerWheelsMats[0]);
		for (int i = 0; i < 3; i++)
		{
			// Each colour button applies its own material to section 1.
			int matIndex = i;
			Button currColourButt = this.attachmentsColourMenuScript.coloursShowcaseButts[i];
			currColourButt.onClick.RemoveAllListeners();
			currColourButt.onClick.AddListener(delegate()
			{
				this.ChangeColMenuStatus(false);
				this.customizationSceneManagerScript.ChangeIntAttachSectionMat(1, matIndex);
				this.customizationSceneManagerScript.SaveCurrOnDisplayVehicleAppliedColours();
			});
		}
	}

	private void ChangeSteerWheelInnOutMatButtsStatus(bool newStatus)
	{
		this.steerWheelMatChangeButtsObj.SetActive(newStatus);
		// Showing the steering wheel buttons makes section 1 active; hiding them writes -1, the
		// value used when no section is open.
		this.activeIntAttachMenuIndex = (newStatus ? 1 : (-1));
	}

	[SerializeField]
	private GameObject allIntAttachsMainMenu;

	[SerializeField]
	private Button closeCurrSectionMenuButt;

	[SerializeField]
	private Button[] allIntAttachSectionsMenusButts;

	[SerializeField]
	private GameObject[] allIntAttachSectionsMenus;

	/// <summary>
	/// Section whose arrays the handlers index; CloseCurrIntAttachmentSectionMenu writes -1 and
	/// OpenNewIntAttachmentSectionMenu writes 0 or 1.
	/// </summary>
	private int activeIntAttachMenuIndex;

	[SerializeField]
	private GameObject universalButtsObj;

	[SerializeField]
	private MyVehiclesAttachsMenusManager parentMenusMangScript;

	private MyVehicleFunctions selectedTruckVFScript;

	/// <summary>
	/// One entry per section and button slot; ChangeIntAttachSubMenuButtStatus writes 0 for the
	/// previewed slot.
	/// </summary>
	private int[][] intAttachmentsStatus;

	/// <summary>
	/// Attachment index previewed in each section, written on every button click.
	/// </summary>
	private int[] onDisplayAttachIndexesFromEachSection;

	/// <summary>
	/// Attachment index installed in each section; comparing it with the preview decides whether
	/// buying is offered.
	/// </summary>
	private int[] installedAttachIndexFromEachSection;

	/// <summary>
	/// Jagged array per section; a slot is null when its button was not active when counted.
	/// </summary>
	private Button[][] allIntAttachsButts;

	/// <summary>
	/// Same shape as allIntAttachsButts; read by slot for the price text and for the gems spent.
	/// </summary>
	private int[][] allIntAttachsPrices;

	[SerializeField]
	private GameObject attachmentsColourMenu;

	[SerializeField]
	private MyColourPicker attachmentsColourMenuScript;

	private Material[] allIntAttachSectionMats;

	[SerializeField]
	private GameObject steerWheelMatChangeButtsObj;

	[SerializeField]
	private Button[] steerWheelMatChangeButts;

	private Material[] truckDefaultSteerWheelMats;

	private Material[] truckAttachsSteerWheelsMats;

	/// <summary>
	/// Index 0 is the buy button and index 1 the install button.
	/// </summary>
	[SerializeField]
	private Button[] BuyInstallButton;

	[SerializeField]
	private CustomizationSceneManager customizationSceneManagerScript;

	private MyVehicleActiveAttachments selectedVehicleAttachScript;

	[SerializeField]
	private GameObject RejectPurchaseMenu;

	[SerializeField]
	private AudioSource attachedSound;

	[SerializeField]
	private Text AttachmentPriceText;
}
