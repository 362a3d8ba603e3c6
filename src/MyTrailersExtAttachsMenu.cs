using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity calls Awake, then OnEnable, then Start before the first frame; OnEnable and OnDisable run
/// again each time the object is toggled.
/// </summary>
public class MyTrailersExtAttachsMenu : MonoBehaviour
{
	private void OnDisable() {}

	private void Awake() {}

	private void OnEnable() {}

	private void Start() {}

	private void GetAllExtMainAttachsButtsAndPrices() {}

	private void ChangeMainMenuStatus(bool newStatus) {}

	private void OpenNewExtAttachmentSectionMenu(int newMenuIndex) {}

	private void CloseCurrExtAttachmentSectionMenu() {}

	private void GetInstalledAttachsIndexesInThisSection() {}

	private void ChangeAllOnDisplayExtAttachStatusRecordToPurchased() {}

	private void ChangeAllOnDisplayExtAttachStatusRecordToInstalled() {}

	private void ChangeRecordForInstalledMainAttachmentToPurchased() {}

	private void ShowNewExtAttachment(int newAttachmentIndex) {}

	private void ChangeMainExtAttachButtStatus(int attachmentIndexToCheck, bool newStaus) {}

	private void AddOrRemoveExtAttachPrice(int attachmentIndexToCheck, int addOrRemoveFactor) {}

	private void CheckAndDisableAllOnDisplayNotInstalledAttachs() {}

	private void BuyExtAttachment() {}

	private void InstallExtAttachment() {}

	private void SetBuyAndInstallButts(int ShowBuyInstallStatus) {}

	private void GetAllMats() {}

	private void ChangeColMenuStatus(bool newStatus) {}

	private void SupplyNewMatForLightsAttachs() {}

	private void OpenBodyChasisColOrSkinMenu(int buttonIndex) {}

	[SerializeField]
	private GameObject allExtAttachsMainMenu;

	[SerializeField]
	private Button closeCurrSectionMenuButt;

	[SerializeField]
	private Button[] allExtAttachSectionsMenusButts;

	[SerializeField]
	private GameObject[] allExtAttachSectionsMenus;

	/// <summary>
	/// Defaults to 0 until assigned, so it points at the first section menu.
	/// </summary>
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

	/// <summary>
	/// Neither this nor the other jagged arrays is serialized, so each stays null until assigned at
	/// runtime. Unity's serializer does not handle jagged arrays even when marked.
	/// </summary>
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

	/// <summary>
	/// Starts at zero on each new instance; it is not serialized.
	/// </summary>
	private int allExtAttachsTotalPrice;

	[SerializeField]
	private Text allExtAttachsTotalPriceText;
}
