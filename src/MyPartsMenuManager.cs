/*
 * Runs the parts shop of the customization scene, where the player opens a section menu, previews
 * a part, buys it, installs it on the vehicle on display or repairs it. Awake reads every
 * section's buttons, prices and lifespans once. OnEnable loads the status and mileage arrays of
 * the current vehicle file and works on those same arrays, so each buy, install or repair changes
 * the file that SaveVehicleFile then writes. Status values are 0 for not owned, -1 for owned and
 * not installed and 1 for installed. activePartSectionMenuIndex is -1 while no section is open,
 * and the previewed part of each section goes back to the installed one when the section closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPartsMenuManager : MonoBehaviour
{
	public static MyPartsMenuManager instance;

	/// <summary>
	/// True for any vehicle type other than Trailer; CheckVehicleAndEnabDisabSections uses it to
	/// decide which sections can open.
	/// </summary>
	private bool currVehicleIsATruck;

	[SerializeField]
	private Button testHorButton;

	[SerializeField]
	private AudioSource testHornSound;

	/// <summary>
	/// Horn clips by part index within the horn section, filled in GetAllItemsReqd; TestPlayHorn
	/// picks one by the previewed horn index.
	/// </summary>
	private AudioClip[] allhornClips;

	/// <summary>
	/// Index of the section whose first button carries MyHorn; the horn test button shows only
	/// while that section is open.
	/// </summary>
	private int hornSectionIndex;

	[SerializeField]
	private Button[] allPartSectionMenuButts;

	[SerializeField]
	private GameObject allPartsMenusParentObj;

	[SerializeField]
	private GameObject[] allPartsMenus;

	/// <summary>
	/// -1 while no section menu is open. Every method that indexes by it, apart from
	/// CloseCurrPartSectionMenu, assumes a section is open.
	/// </summary>
	private int activePartSectionMenuIndex;

	[SerializeField]
	private GameObject partsSectionsMainMenu;

	[SerializeField]
	private Button closeCurrSectionMenuButt;

	private MyVehicleActiveAttachments currVehicleAttachScript;

	/// <summary>
	/// Tyre textures by part index within the tyre section, handed to ChangeTyres when a tyre part
	/// is installed.
	/// </summary>
	private Texture[] allTyresTextures;

	/// <summary>
	/// Previewed part of each section; it differs from installedPartIndexes only while the player
	/// browses an open section.
	/// </summary>
	private int[] onDisplayPartIndexes;

	/// <summary>
	/// For each section, the index of the part whose status is 1, or -1 from Array.IndexOf when no
	/// part has it.
	/// </summary>
	private int[] installedPartIndexes;

	/// <summary>
	/// The jagged arrays below are all indexed [section][part], with parts in the order
	/// GetComponentsInChildren returns a section's buttons; status and mileage come from the
	/// vehicle file, the rest from the menus.
	/// </summary>
	private Button[][] allPartsButts;

	private int[][] allPartsPrices;

	private float[][] allPartsMaxMilage;

	private int[][] allPartsStatus;

	/// <summary>
	/// Mileage used so far by each part; 0 means new.
	/// </summary>
	private float[][] allPartsCurrMilage;

	/// <summary>
	/// Index 0 is Buy and index 1 is Install, matching the values 1 and 2 taken by
	/// EnableDisableButtons.
	/// </summary>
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

	/// <summary>
	/// Index 0 opens the repair message with its cost, 1 pays for the repair and 2 closes the
	/// message.
	/// </summary>
	[SerializeField]
	private Button[] repairPartMenuButts;

	/// <summary>
	/// Set by SetUpRepair and read by PerformRepair, so the cost paid is the one that was shown.
	/// </summary>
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

	private void OnDisable()
	{
		// Leaving the menu drops any preview, so the next OnEnable starts with the installed parts
		// shown.
		this.CloseCurrPartSectionMenu();
		this.ChangeRepairMenuStatus(false);
	}

	private void Awake()
	{
		MyPartsMenuManager.instance = this;
		// -1 keeps CloseCurrPartSectionMenu from touching a section before one has been opened.
		this.activePartSectionMenuIndex = -1;
		// Runs here because OnEnable and Start, which Unity calls after Awake, both use the button
		// arrays it builds.
		this.GetAllItemsReqd();
	}

	private void OnEnable()
	{
		// Used to swap the tyre texture on the shown vehicle when a tyre part is installed.
		this.currVehicleAttachScript = this.sceneManagerScript.currOnDisplayVehicle.GetComponentInChildren<MyVehicleActiveAttachments>();
		this.currVehicleIsATruck = this.sceneManagerScript.GetCurrOnDisplayVehicleProfileScript().vehicleType != MyGameManager.VehicleType.Trailer;
		// Reloads the arrays each time the menu opens, since the vehicle on display may have
		// changed.
		this.GetInstalledPartsIndexesOfAllSections();
		this.CheckVehicleAndEnabDisabSections();
		this.ChangeMainMenuStatus(true);
	}

	private void GetInstalledPartsIndexesOfAllSections()
	{
		// The vehicle on display has its parts from its file (MyVehicleActiveParts.NormalSetup).
		VehicleStatus currVehicleFile = this.sceneManagerScript.currOnDisplayVehicleFile;
		// These are the file's own arrays, not copies, so the writes made here are what
		// SaveVehicleFile stores.
		this.allPartsStatus = currVehicleFile.allPartsStatus;
		this.allPartsCurrMilage = currVehicleFile.allPartsCurrMilage;
		this.installedPartIndexes = new int[this.allPartsStatus.Length];
		for (int i = 0; i < this.allPartsStatus.Length; i++)
		{
			// IndexOf finds the first part whose status is 1; for example, statuses {0, -1, 1}
			// give 2.
			this.installedPartIndexes[i] = System.Array.IndexOf(this.allPartsStatus[i], 1);
		}
		// Clone keeps the preview array apart from the installed array, so browsing never moves
		// the installed index.
		this.onDisplayPartIndexes = (int[])this.installedPartIndexes.Clone();
		// The damage report reads the condition of the installed parts from the vehicle's profile.
		float[] milageLeftPercent = new float[this.allPartsMenus.Length];
		for (int i = 0; i < this.allPartsMenus.Length; i++)
		{
			milageLeftPercent[i] = this.GetPartMilageLeftPercent(i, this.installedPartIndexes[i]);
		}
		this.sceneManagerScript.GetCurrOnDisplayVehicleProfileScript().vehiclePartsMilageLeftAtStartPercent = milageLeftPercent;
	}

	private void CheckVehicleAndEnabDisabSections()
	{
		// A trailer has only brakes and tyres.
		for (int i = 0; i < this.allPartSectionMenuButts.Length; i++)
		{
			// A section's kind is read from the first button of the menu at the same index. On a
			// trailer, for example, the engine section's button is disabled while the brakes and
			// tyres buttons stay usable.
			this.allPartSectionMenuButts[i].interactable = this.currVehicleIsATruck || this.allPartsButts[i][0].GetComponent<MyBrakes>() != null || this.allPartsButts[i][0].GetComponent<MyTyres>() != null;
		}
	}

	private void Start()
	{
		for (int i = 0; i < this.allPartSectionMenuButts.Length; i++)
		{
			// Copied into a local so each listener keeps its own index rather than the loop's
			// final value.
			int sectionIndex = i;
			this.allPartSectionMenuButts[i].onClick.AddListener(delegate()
			{
				this.OpenNewPartSectionMenu(sectionIndex);
			});
			for (int j = 0; j < this.allPartsButts[i].Length; j++)
			{
				int partIndex = j;
				this.allPartsButts[i][j].onClick.AddListener(delegate()
				{
					this.ShowNewPart(partIndex);
				});
			}
		}
		this.closeCurrSectionMenuButt.onClick.AddListener(this.CloseCurrPartSectionMenu);
		this.BuyInstallButton[0].onClick.AddListener(this.BuyThePart);
		this.BuyInstallButton[1].onClick.AddListener(this.InstallThePart);
		this.testHorButton.onClick.AddListener(this.TestPlayHorn);
		this.repairPartMenuButts[0].onClick.AddListener(this.SetUpRepair);
		this.repairPartMenuButts[1].onClick.AddListener(this.PerformRepair);
		this.repairPartMenuButts[2].onClick.AddListener(delegate()
		{
			this.ChangeRepairMenuStatus(false);
		});
	}

	private void GetAllItemsReqd()
	{
		// Each section menu holds one button a part: an engine, gearbox, turbo, battery, brakes, tyres
		// or horn, with its price and the mileage it lasts.
		int totalSections = this.allPartsMenus.Length;
		this.allPartsButts = new Button[totalSections][];
		this.allPartsPrices = new int[totalSections][];
		this.allPartsMaxMilage = new float[totalSections][];
		for (int i = 0; i < totalSections; i++)
		{
			// Passing true finds the buttons even while a section menu is inactive.
			Button[] sectionButts = this.allPartsMenus[i].GetComponentsInChildren<Button>(true);
			this.allPartsButts[i] = sectionButts;
			this.allPartsPrices[i] = new int[sectionButts.Length];
			this.allPartsMaxMilage[i] = new float[sectionButts.Length];
			// The first button decides whether the whole section is the horn or the tyre section,
			// and sizes the clip or texture array to match.
			if (sectionButts[0].GetComponent<MyHorn>() != null)
			{
				this.hornSectionIndex = i;
				this.allhornClips = new AudioClip[sectionButts.Length];
			}
			else if (sectionButts[0].GetComponent<MyTyres>() != null)
			{
				this.allTyresTextures = new Texture[sectionButts.Length];
			}
			for (int j = 0; j < sectionButts.Length; j++)
			{
				GameObject part = sectionButts[j].gameObject;
				// The first part component found, in this order, supplies the price and lifespan;
				// a button with none keeps a price of 0 and a lifespan of 0.
				if (part.GetComponent<MyEngine>() != null)
				{
					this.allPartsPrices[i][j] = part.GetComponent<MyEngine>().Price;
					this.allPartsMaxMilage[i][j] = part.GetComponent<MyEngine>().TotalLifeSpan;
				}
				else if (part.GetComponent<MyGearBox>() != null)
				{
					this.allPartsPrices[i][j] = part.GetComponent<MyGearBox>().Price;
					this.allPartsMaxMilage[i][j] = part.GetComponent<MyGearBox>().TotalLifeSpan;
				}
				else if (part.GetComponent<MyTurboSystem>() != null)
				{
					this.allPartsPrices[i][j] = part.GetComponent<MyTurboSystem>().Price;
					this.allPartsMaxMilage[i][j] = part.GetComponent<MyTurboSystem>().TotalLifeSpan;
				}
				else if (part.GetComponent<MyBattery>() != null)
				{
					this.allPartsPrices[i][j] = part.GetComponent<MyBattery>().Price;
					this.allPartsMaxMilage[i][j] = part.GetComponent<MyBattery>().TotalLifeSpan;
				}
				else if (part.GetComponent<MyBrakes>() != null)
				{
					this.allPartsPrices[i][j] = part.GetComponent<MyBrakes>().Price;
					this.allPartsMaxMilage[i][j] = part.GetComponent<MyBrakes>().TotalLifeSpan;
				}
				else if (part.GetComponent<MyTyres>() != null)
				{
					this.allPartsPrices[i][j] = part.GetComponent<MyTyres>().Price;
					this.allPartsMaxMilage[i][j] = part.GetComponent<MyTyres>().TotalLifeSpan;
					this.allTyresTextures[j] = part.GetComponent<MyTyres>().thisTyreTexture;
				}
				else if (part.GetComponent<MyHorn>() != null)
				{
					this.allPartsPrices[i][j] = part.GetComponent<MyHorn>().Price;
					this.allPartsMaxMilage[i][j] = part.GetComponent<MyHorn>().TotalLifeSpan;
					this.allhornClips[j] = part.GetComponent<MyHorn>().hornClip;
				}
			}
		}
	}

	private void ShowNewPart(int newPartindex)
	{
		// Frees the previously previewed button before locking the new one, so only the shown
		// part's button is disabled; when a section opens, both indexes are the same.
		this.allPartsButts[this.activePartSectionMenuIndex][this.onDisplayPartIndexes[this.activePartSectionMenuIndex]].interactable = true;
		this.onDisplayPartIndexes[this.activePartSectionMenuIndex] = newPartindex;
		this.allPartsButts[this.activePartSectionMenuIndex][newPartindex].interactable = false;
		this.partPriceText.text = this.allPartsPrices[this.activePartSectionMenuIndex][newPartindex].ToString();
		// Not bought: buy. Bought and not installed: install. Installed: neither.
		int partStatus = this.allPartsStatus[this.activePartSectionMenuIndex][newPartindex];
		// For example, status -1 gives 2, which shows Install, and status 1 gives 0, which hides
		// both.
		this.EnableDisableButtons(partStatus == 0 ? 1 : (partStatus == -1 ? 2 : 0));
		this.ShowPartCondition();
	}

	private void TestPlayHorn()
	{
		// Plays the clip of the horn being previewed, which need not be the installed one.
		this.testHornSound.clip = this.allhornClips[this.onDisplayPartIndexes[this.hornSectionIndex]];
		this.testHornSound.Play();
	}

	private void BuyThePart()
	{
		int partPrice = this.allPartsPrices[this.activePartSectionMenuIndex][this.onDisplayPartIndexes[this.activePartSectionMenuIndex]];
		// When cash is short, the rejection message opens and nothing is changed.
		if (MyGameManager.instance.playerCash < partPrice)
		{
			this.RejectPurchaseMenu.SetActive(true);
			return;
		}
		MyGameManager.instance.AddRemoveCash(-partPrice);
		MyGameManager.instance.SavePlayerCashAndFile();
		// A bought part is new.
		this.allPartsStatus[this.activePartSectionMenuIndex][this.onDisplayPartIndexes[this.activePartSectionMenuIndex]] = -1;
		this.allPartsCurrMilage[this.activePartSectionMenuIndex][this.onDisplayPartIndexes[this.activePartSectionMenuIndex]] = 0f;
		// Saves the displayed vehicle's file, which holds the arrays changed above.
		SaveLoadSystem.SaveVehicleFile(this.sceneManagerScript.currOnDisplayVehicleFile);
		this.attachedSound.Play();
		// Install is offered next; the condition panel now shows at 100%, because status is no
		// longer 0 and mileage is 0.
		this.EnableDisableButtons(2);
		this.ShowPartCondition();
	}

	private void InstallThePart()
	{
		int newPartIndex = this.onDisplayPartIndexes[this.activePartSectionMenuIndex];
		// The part it replaces stays the player's.
		this.allPartsStatus[this.activePartSectionMenuIndex][this.installedPartIndexes[this.activePartSectionMenuIndex]] = -1;
		this.allPartsStatus[this.activePartSectionMenuIndex][newPartIndex] = 1;
		// Updating the installed index keeps CloseCurrPartSectionMenu and ShowPartCondition
		// pointing at the new part.
		this.installedPartIndexes[this.activePartSectionMenuIndex] = newPartIndex;
		// Of all part kinds, only tyres are applied to the shown vehicle in this method.
		if (this.allPartsButts[this.activePartSectionMenuIndex][newPartIndex].GetComponent<MyTyres>() != null)
		{
			this.currVehicleAttachScript.ChangeTyres(this.allTyresTextures[newPartIndex]);
		}
		SaveLoadSystem.SaveVehicleFile(this.sceneManagerScript.currOnDisplayVehicleFile);
		this.attachedSound.Play();
		// Hides both buttons; ShowPartCondition then stores this part's condition for the damage
		// report, since it is now the installed one.
		this.EnableDisableButtons(0);
		this.ShowPartCondition();
	}

	private void ChangeMainMenuStatus(bool newStatus)
	{
		this.partsSectionsMainMenu.SetActive(newStatus);
	}

	private void OpenNewPartSectionMenu(int newMenuIndex)
	{
		this.ChangeMainMenuStatus(false);
		this.allPartsMenusParentObj.SetActive(true);
		this.allPartsMenus[newMenuIndex].SetActive(true);
		this.activePartSectionMenuIndex = newMenuIndex;
		// The horn test button is shown only for the horn section.
		this.testHorButton.gameObject.SetActive(newMenuIndex == this.hornSectionIndex);
		// The section opens on the installed part.
		this.ShowNewPart(this.onDisplayPartIndexes[newMenuIndex]);
	}

	private void CloseCurrPartSectionMenu()
	{
		if (this.activePartSectionMenuIndex >= 0)
		{
			this.allPartsButts[this.activePartSectionMenuIndex][this.onDisplayPartIndexes[this.activePartSectionMenuIndex]].interactable = true;
			// Resets the preview to the installed part, so reopening the section starts there.
			this.onDisplayPartIndexes[this.activePartSectionMenuIndex] = this.installedPartIndexes[this.activePartSectionMenuIndex];
			this.allPartsMenus[this.activePartSectionMenuIndex].SetActive(false);
		}
		this.activePartSectionMenuIndex = -1;
		this.allPartsMenusParentObj.SetActive(false);
		this.testHorButton.gameObject.SetActive(false);
		this.PartConditionItemsObj.SetActive(false);
		// Hides both Buy and Install, since no part is selected.
		this.EnableDisableButtons(0);
		this.ChangeMainMenuStatus(true);
	}

	private void EnableDisableButtons(int ShowBuyInstallStatus)
	{
		// 1 shows only Buy, 2 only Install, and any other value hides both.
		this.BuyInstallButton[0].gameObject.SetActive(ShowBuyInstallStatus == 1);
		this.BuyInstallButton[1].gameObject.SetActive(ShowBuyInstallStatus == 2);
	}

	private void ShowPartCondition()
	{
		// A part's condition shows once the player has it; the installed one's is kept for the damage report.
		int onDisplayPartIndex = this.onDisplayPartIndexes[this.activePartSectionMenuIndex];
		// The panel is shown for owned or installed parts and hidden for status 0.
		this.PartConditionItemsObj.SetActive(this.allPartsStatus[this.activePartSectionMenuIndex][onDisplayPartIndex] != 0);
		// fillAmount runs from 0 to 1, so the percent is divided by 100; 75% fills three quarters
		// of the bar.
		this.PartConditionBar.fillAmount = this.GetSelectedPartMilageLeftPercent() / 100f;
		this.PartConditionText.text = Mathf.RoundToInt(this.GetSelectedPartMilageLeftPercent()) + "%";
		if (onDisplayPartIndex == this.installedPartIndexes[this.activePartSectionMenuIndex])
		{
			this.sceneManagerScript.GetCurrOnDisplayVehicleProfileScript().vehiclePartsMilageLeftAtStartPercent[this.activePartSectionMenuIndex] = this.GetSelectedPartMilageLeftPercent();
		}
	}

	private float GetSelectedPartMilageLeftPercent()
	{
		return this.GetPartMilageLeftPercent(this.activePartSectionMenuIndex, this.onDisplayPartIndexes[this.activePartSectionMenuIndex]);
	}

	private float GetPartMilageLeftPercent(int partSectionIndex, int partIndex)
	{
		float maxMilage = this.allPartsMaxMilage[partSectionIndex][partIndex];
		// For example, a lifespan of 1000 with 250 used gives (1000 − 250) / 1000 × 100 = 75;
		// mileage beyond the lifespan gives a negative value, which is clamped to 0.
		return Mathf.Clamp((maxMilage - this.allPartsCurrMilage[partSectionIndex][partIndex]) / maxMilage * 100f, 0f, 100f);
	}

	private float GetSelectedPartMilageDonePercent()
	{
		// For example, 75 left gives 25 done.
		return 100f - this.GetSelectedPartMilageLeftPercent();
	}

	private void SetUpRepair()
	{
		// A repair costs the share of the part's price that its mileage has used up.
		this.RepairCost = this.allPartsPrices[this.activePartSectionMenuIndex][this.onDisplayPartIndexes[this.activePartSectionMenuIndex]] * this.GetSelectedPartMilageDonePercent() / 100f;
		// For example, a price of 2000 with 25% used gives a cost of 500; the text shows the
		// rounded cost.
		this.RepairCostText.text = SaveLoadSystem.GetFormattedStringFromInt(Mathf.RoundToInt(this.RepairCost));
		this.PlayerCashText.text = SaveLoadSystem.GetFormattedStringFromInt(MyGameManager.instance.playerCash);
		this.ChangeRepairMenuStatus(true);
	}

	private void PerformRepair()
	{
		// Uses the same rounding as the shown text, so the check matches the displayed cost.
		if (MyGameManager.instance.playerCash < Mathf.RoundToInt(this.RepairCost))
		{
			this.RejectPurchaseMenu.SetActive(true);
			return;
		}
		MyGameManager.instance.AddRemoveCash(-Mathf.RoundToInt(this.RepairCost));
		MyGameManager.instance.SavePlayerCashAndFile();
		// Zero mileage brings the part back to 100%.
		this.allPartsCurrMilage[this.activePartSectionMenuIndex][this.onDisplayPartIndexes[this.activePartSectionMenuIndex]] = 0f;
		SaveLoadSystem.SaveVehicleFile(this.sceneManagerScript.currOnDisplayVehicleFile);
		this.attachedSound.Play();
		// Refreshes the bar and, for the installed part, the damage report value before the
		// message closes.
		this.ShowPartCondition();
		this.ChangeRepairMenuStatus(false);
	}

	private void ChangeRepairMenuStatus(bool newStatus)
	{
		this.repairPartMsgObj.SetActive(newStatus);
	}
}
