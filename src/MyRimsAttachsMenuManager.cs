using UnityEngine;
using UnityEngine.UI;

public class MyRimsAttachsMenuManager : MonoBehaviour
{
	[SerializeField]
	private Button[] allRimSubMenusButts;

	[SerializeField]
	private GameObject[] allRimSubMenus;

	private int activeRimSubMenuIndex;

	private int[] onDisplayAttachIndexes;

	private int[] installedAttachIndexes;

	/// <summary>
	/// Jagged, so each inner array can differ in length from the others.
	/// </summary>
	private Button[][] allRimsMainAttachsButts;

	private int[][] allRimsMainAttachsPrices;

	[SerializeField]
	private GameObject attachmentsColourMenu;

	[SerializeField]
	private MyColourPicker attachmentsColourMenuScript;

	/// <summary>
	/// Not serialized, so Unity leaves it unset from the Inspector.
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

	private int[][] rimsAttachmentsStatus;

	private MyVehicleActiveAttachments selectedVehicleAttachScript;

	[SerializeField]
	private GameObject RejectPurchaseMenu;

	[SerializeField]
	private AudioSource attachedSound;

	[SerializeField]
	private Text AttachmentPriceText;

	/// <summary>
	/// Called by Unity on each deactivation and before destruction.
	/// </summary>
	private void OnDisable()
	{
	}

	/// <summary>
	/// Runs once, before the first OnEnable.
	/// </summary>
	private void Awake()
	{
	}

	/// <summary>
	/// Runs on every activation, after Awake, so anything set here is redone each time the menu
	/// opens.
	/// </summary>
	private void OnEnable()
	{
	}

	private void GetInstalledAttachsIndexes()
	{
	}

	private void ResetTempRecordArrays()
	{
	}

	private void GetMatsForRimsAttachMenus()
	{
	}

	private void GetAllRimsAttachsButtsAndPrices()
	{
	}

	private void ShowNewAttachment(int newAttachIndex)
	{
	}

	private void ChangeRimAttachmentButtStatus(int buttIndex, bool newStatus)
	{
	}

	private void BuyRimsAttachment()
	{
	}

	private void InstallRimsAttachment()
	{
	}

	private void OpenNewRimSubMenu(int newMenuIndex)
	{
	}

	private void CloseCurrRimSubMenu()
	{
	}

	private void ChangeRimSubMenuButtStatus(int buttIndex, bool newStaus)
	{
	}

	private void EnableDisableButtons(int ShowBuyInstallStatus)
	{
	}

	private void ChangeColMenuStatus(bool newStatus)
	{
	}

	private void SupplyNewAttachMatToColourMenu(int newMatIndexToUse)
	{
	}

	private void ChangeRimsInnOutMatButtsStatus(bool newStatus)
	{
	}
}
