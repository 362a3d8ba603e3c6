using System.Collections.Generic;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A job is one int[] of values, and a batch of jobs is an int[][] with one row per job.
/// </summary>
[Token(Token = "0x20000B9")]
public class MyJobsOrganizer : MonoBehaviour
{
	[Token(Token = "0x40005A9")]
	[FieldOffset(Offset = "0x20")]
	[SerializeField]
	private TestCalculateDistances preCalculatedDistMangScript;

	[Token(Token = "0x40005AA")]
	[FieldOffset(Offset = "0x28")]
	[SerializeField]
	private Transform allJobPointsHolder;

	/// <summary>
	/// Filled in the Inspector, so their lengths come from scene setup, not from this code.
	/// </summary>
	[Token(Token = "0x40005AB")]
	[FieldOffset(Offset = "0x30")]
	[SerializeField]
	private float[] allCargosMassInKgs;

	[Token(Token = "0x40005AC")]
	[FieldOffset(Offset = "0x38")]
	[SerializeField]
	private Texture2D[] allCargoImageTextures;

	[Token(Token = "0x40005AD")]
	[FieldOffset(Offset = "0x40")]
	[SerializeField]
	private GameObject[] allCitiesRouteLinesObj;

	[Token(Token = "0x60004C3")]
	[Address(RVA = "0x1BE08DC", Offset = "0x1BDC8DC", VA = "0x1BE08DC")]
	private void Awake()
	{
	}

	[Token(Token = "0x60004C4")]
	[Address(RVA = "0x1BE08E0", Offset = "0x1BDC8E0", VA = "0x1BE08E0")]
	public int[][] CreateJobsForAnyVehicleCategory(int selectedTruckTypeIndex, int selectedTrailerTypeIndex, int totJobsToCreate, bool itsForQuickJobs)
	{
		return null;
	}

	/// <summary>
	/// The count is per quick-job vehicle type, so the total grows with the number of those types.
	/// </summary>
	[Token(Token = "0x60004C5")]
	[Address(RVA = "0x1BE1408", Offset = "0x1BDD408", VA = "0x1BE1408")]
	public int[][] GetMixedQuickJobs(int totJobsToMakeForEachQJobVehicleType)
	{
		return null;
	}

	[Token(Token = "0x60004C6")]
	[Address(RVA = "0x1BE0C10", Offset = "0x1BDCC10", VA = "0x1BE0C10")]
	private int[] MakeAJobWithRandomValues(int reqdTruckTypeIndex, int reqdTrailerTypeIndex, JobTask selectedPickUpPointJobTaskScript, bool itsAQuickJob)
	{
		return null;
	}

	[Token(Token = "0x60004C7")]
	[Address(RVA = "0x1BE18B0", Offset = "0x1BDD8B0", VA = "0x1BE18B0")]
	public Texture2D GetCargoImageTexture(int selectedCargoTypeIndex)
	{
		return null;
	}

	/// <summary>
	/// Both lookups take the pick-up city index first, then the drop-off index.
	/// </summary>
	[Token(Token = "0x60004C8")]
	[Address(RVA = "0x1BE18E0", Offset = "0x1BDD8E0", VA = "0x1BE18E0")]
	public string GetJobLocationsInfo(int pickUpCityIndex, int dropOffCityIndex)
	{
		return null;
	}

	[Token(Token = "0x60004C9")]
	[Address(RVA = "0x1BE19E0", Offset = "0x1BDD9E0", VA = "0x1BE19E0")]
	public GameObject GetCityToCityRouteLineObjForAnyJob(int pickUpCityIndex, int dropOffCityIndex)
	{
		return null;
	}

	public Dictionary<string, string> MineralWorkerNameArray = new Dictionary<string, string>();

	public void CloseCurrJobsMenu()
	{
		MyGameManager.instance.selectJobsMenuScript.gameObject.SetActive(false);
	}

	/// <summary>
	/// The route line is child 0 of the ticket button, found the same way as the active ticket's in SelectJobsMenu.
	/// </summary>
	public GameObject GetSelectedJobRouteLineObjFromJobTicketButton(Button jobTicketButton)
	{
		return jobTicketButton.GetComponentInParent<Transform>().GetChild(0).gameObject;
	}

	public void AssignSelectedCityToCityJobValuesToActiveJobValuesNow()
	{
	}

	public void DeleteCurrActiveJobOnRefreshOrOnJobCancel(bool needSceneChangeCheck)
	{
	}

	public void DeleteCurrActiveJobOnJobFinsih(bool needSceneChangeCheck)
	{
	}

	/// <summary>
	/// The first value is kept in the high 16 bits and the second in the low 16 bits.
	/// </summary>
	public int UnpackTwoIntegerValuesToInt(int packedValues, bool getSecondValue)
	{
		return getSecondValue ? packedValues & 0xFFFF : packedValues >> 16;
	}

	public MyCityToCityRouteLine SpawnCityToCityRouteLineFromJobValues(int[] jobValues, GameObject jobTicketObj)
	{
		return null;
	}

	public void SetJobTicketDataAndLabels(MyCaseToCityJobTicket jobTicketScript, MyJoblistMenuTicketUIScript jobTicketUIScript, MyCityToCityRouteLine routeLineScript)
	{
	}
}
