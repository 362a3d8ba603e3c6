using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields marked SerializeField are set in the Inspector. Renaming one drops its stored reference
/// unless the old name is kept with FormerlySerializedAs.
/// </summary>
public class MyTrucksExtAttachsMenu : MonoBehaviour
{
	// Fields
	[SerializeField]
	private GameObject allExtAttachsMainMenu; // 0x20
	[SerializeField]
	private Button closeCurrSectionMenuButt; // 0x28
	[SerializeField]
	private Button[] allExtAttachSectionsMenusButts; // 0x30
	[SerializeField]
	private GameObject[] allExtAttachSectionsMenus; // 0x38
	/// <summary>
	/// This field is not serialized, so it starts at 0 on every load rather than keeping an
	/// Inspector value.
	/// </summary>
	private int activeExtAttachSectionMenuIndex; // 0x40
	[SerializeField]
	private GameObject universalButtsObj; // 0x48
	private Transform allAttachsRoundButtsParentObj; // 0x50
	[SerializeField]
	private MyVehiclesAttachsMenusManager parentMenusMangScript; // 0x58
	[SerializeField]
	private GameObject fixedLightAttachmentMenu; // 0x60
	[SerializeField]
	private Button[] fixedLightAttachMenuButts; // 0x68
	[SerializeField]
	private Button closeFixedLightAttachMenuButt; // 0x70
	private int fixedLightAttachmentPrice; // 0x78
	[SerializeField]
	private GameObject[] additionalAttachmentMenus; // 0x80
	[SerializeField]
	private Button[] closeAddAttachMenuButts; // 0x88
	private int additionalAttachmentsPrice; // 0x90
	private int currSelectedAddAttachMenuPointIndex; // 0x94
	private GameObject currSelectedAddAttachMenuPointButtonObj; // 0x98
	private Material[] defaultLightsMats; // 0xA0
	[SerializeField]
	private GameObject attachmentsColourMenu; // 0xA8
	[SerializeField]
	private MyColourPicker attachmentsColourMenuScript; // 0xB0
	private Material[] activeExtAttachSectionMats; // 0xB8
	private int[] attachMatsColourTypesIndexes; // 0xC0
	[SerializeField]
	private GameObject additionalAttachsMatsChangeSelectionButtsObj; // 0xC8
	[SerializeField]
	private Button[] additionalAttachMatsChangeSelectionButts; // 0xD0
	private int[][] additionalAttachIndexes; // 0xD8
	[SerializeField]
	private Button[] bodyChasisMatsColAndSkinMenuButts; // 0xE0
	private Material[] bodyAndChasisMats; // 0xE8
	private List<int[]> allExtOnDisplayAttachsAddresses; // 0xF0
	/// <summary>
	/// Unity does not serialize arrays of arrays. These nested tables, like the other unmarked
	/// fields, start null and must be built in code before any indexing.
	/// </summary>
	private Button[][][][] allExtMainAttachsButts; // 0xF8
	private int[][][][] allExtMainAttachsPrices; // 0x100
	[SerializeField]
	private Button loadFlagsTexButton; // 0x108
	[SerializeField]
	private Button[] BuyInstallButton; // 0x110
	[SerializeField]
	private CustomizationSceneManager customizationSceneManagerScript; // 0x118
	private int[][][][] extAttachmentsStatus; // 0x120
	private MyVehicleActiveAttachments selectedVehicleAttachScript; // 0x128
	private MyVehicleFunctions selectedTruckVFScript; // 0x130
	[SerializeField]
	private GameObject RejectPurchaseMenu; // 0x138
	[SerializeField]
	private AudioSource[] attachsPriceAndAttachedSounds; // 0x140
	private int allExtAttachsTotalPrice; // 0x148
	[SerializeField]
	private Text allExtAttachsTotalPriceText; // 0x150
	/// <summary>
	/// Both flags start false, so no sub-menu counts as open until code sets them.
	/// </summary>
	private bool fixedLightAttachsMenuIsOpen; // 0x158
	private bool oneOfAdditionalAttachsMenuIsOpen; // 0x159
}
