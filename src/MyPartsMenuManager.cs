using UnityEngine;
using UnityEngine.UI;

public class MyPartsMenuManager : MonoBehaviour
{
	/// <summary>
	/// Static, so one reference is shared by every instance of this class.
	/// </summary>
	public static MyPartsMenuManager instance;

	private bool currVehicleIsATruck;

	[SerializeField]
	private Button testHorButton;

	[SerializeField]
	private AudioSource testHornSound;

	/// <summary>
	/// Private and without SerializeField, so Unity never fills it from the Inspector.
	/// </summary>
	private AudioClip[] allhornClips;

	private int hornSectionIndex;

	[SerializeField]
	private Button[] allPartSectionMenuButts;

	[SerializeField]
	private GameObject allPartsMenusParentObj;

	[SerializeField]
	private GameObject[] allPartsMenus;

	private int activePartSectionMenuIndex;

	[SerializeField]
	private GameObject partsSectionsMainMenu;

	[SerializeField]
	private Button closeCurrSectionMenuButt;

	private MyVehicleActiveAttachments currVehicleAttachScript;

	private Texture[] allTyresTextures;

	private int[] onDisplayPartIndexes;

	private int[] installedPartIndexes;

	/// <summary>
	/// Jagged arrays: each inner array keeps its own length, so rows need not match.
	/// </summary>
	private Button[][] allPartsButts;

	private int[][] allPartsPrices;

	private float[][] allPartsMaxMilage;

	private int[][] allPartsStatus;

	private float[][] allPartsCurrMilage;

	[SerializeField]
	private Button[] BuyInstallButton;

	[SerializeField]
	private CustomizationSceneManager sceneManagerScript;

	[SerializeField]
	private GameObject RejectPurchaseMenu;

	[SerializeField]
	private AudioSource attachedSound;

	[SerializeField]
	private Text partPriceText;

	private MyVehicleActiveAttachments selectedVehicleAttachScript;

	[SerializeField]
	private GameObject repairPartMsgObj;

	[SerializeField]
	private Button[] repairPartMenuButts;

	private float RepairCost;

	[SerializeField]
	private Text RepairCostText;

	[SerializeField]
	private Text PlayerCashText;

	[SerializeField]
	private GameObject PartConditionItemsObj;

	[SerializeField]
	private Image PartConditionBar;

	[SerializeField]
	private Text PartConditionText;

	/// <summary>
	/// Unity calls this each time the object is deactivated and before it is destroyed.
	/// </summary>
	private void OnDisable()
	{
	}

	/// <summary>
	/// Unity calls this once, before the first OnEnable and before Start.
	/// </summary>
	private void Awake()
	{
	}

	/// <summary>
	/// Unlike Awake and Start, this runs every time the object is activated, so work here repeats
	/// on each reopening.
	/// </summary>
	private void OnEnable()
	{
	}

	private void GetInstalledPartsIndexesOfAllSections()
	{
	}

	private void CheckVehicleAndEnabDisabSections()
	{
	}

	private void Start()
	{
	}

	private void GetAllItemsReqd()
	{
	}

	private void ShowNewPart(int newPartindex)
	{
	}

	private void TestPlayHorn()
	{
	}

	private void BuyThePart()
	{
	}

	private void InstallThePart()
	{
	}

	private void ChangeMainMenuStatus(bool newStatus)
	{
	}

	private void OpenNewPartSectionMenu(int newMenuIndex)
	{
	}

	private void CloseCurrPartSectionMenu()
	{
	}

	private void EnableDisableButtons(int ShowBuyInstallStatus)
	{
	}

	private void ShowPartCondition()
	{
	}

	private float GetSelectedPartMilageLeftPercent()
	{
		return 0f;
	}

	private float GetSelectedPartMilageDonePercent()
	{
		return 0f;
	}

	public void SetUpRepair()
	{
	}

	private void PerformRepair()
	{
	}

	private void ChangeRepairMenuStatus(bool newStatus)
	{
	}
}
