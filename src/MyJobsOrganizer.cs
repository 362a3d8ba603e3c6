using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A job is one int[] of values, and a batch of jobs is an int[][] with one row per job.
/// </summary>
public class MyJobsOrganizer : MonoBehaviour
{
	[SerializeField]
	private TestCalculateDistances preCalculatedDistMangScript;

	[SerializeField]
	private Transform allJobPointsHolder;

	/// <summary>
	/// Filled in the Inspector, so their lengths come from scene setup, not from this code.
	/// </summary>
	[SerializeField]
	private float[] allCargosMassInKgs;

	[SerializeField]
	private Texture2D[] allCargoImageTextures;

	[SerializeField]
	private GameObject[] allCitiesRouteLinesObj;

	/// <summary>
	/// The job points in their order under allJobPointsHolder; a job keeps its points by this index.
	/// </summary>
	private JobTask[] allJobPointsTaskScripts;

	private void Awake()
	{
		allJobPointsTaskScripts = allJobPointsHolder.GetComponentsInChildren<JobTask>(true);
	}

	/// <summary>
	/// The truck and trailer indexes are the vehicles' places in MyGameManager's prefab lists; a
	/// trailer index of -1 is a truck alone, a truck index of -1 is the player's own truck, chosen
	/// when the job is taken. Each job starts at a random point that has cargo to load.
	/// </summary>
	public int[][] CreateJobsForAnyVehicleCategory(int selectedTruckTypeIndex, int selectedTrailerTypeIndex, int totJobsToCreate, bool itsForQuickJobs)
	{
		List<JobTask> allLoadingPoints = new List<JobTask>(allJobPointsTaskScripts).FindAll(point => point.cargoTypeIndexesToUse.Length > 0);

		int[][] newJobs = new int[totJobsToCreate][];

		for (int i = 0; i < totJobsToCreate; i++)
		{
			newJobs[i] = MakeAJobWithRandomValues(selectedTruckTypeIndex, selectedTrailerTypeIndex, allLoadingPoints[Random.Range(0, allLoadingPoints.Count)], itsForQuickJobs);
		}

		return newJobs;
	}

	/// <summary>
	/// The count is per quick-job vehicle type, so the total grows with the number of those types.
	/// </summary>
	public int[][] GetMixedQuickJobs(int totJobsToMakeForEachQJobVehicleType)
	{
		// The quick jobs use the game's own vehicles: every semi truck with every trailer, and every
		// other truck alone.
		VehicleProfiles[] allTrucksVProfScripts = MyGameManager.instance.allTrucksVProfScripts;
		List<int[]> mixedQuickJobs = new List<int[]>();

		for (int t = 0; t < allTrucksVProfScripts.Length; t++)
		{
			if (allTrucksVProfScripts[t].truckType == MyGameManager.TruckType.SemiTruck)
			{
				for (int r = 0; r < MyGameManager.instance.allTrailersVProfScripts.Length; r++)
				{
					mixedQuickJobs.AddRange(CreateJobsForAnyVehicleCategory(t, r, totJobsToMakeForEachQJobVehicleType, true));
				}
			}
			else
			{
				mixedQuickJobs.AddRange(CreateJobsForAnyVehicleCategory(t, -1, totJobsToMakeForEachQJobVehicleType, true));
			}
		}

		return mixedQuickJobs.ToArray();
	}

	/// <summary>
	/// The one layout of a job, which every job method reads:
	/// [0] category: 0 a normal job with the player's own vehicles, 1 a quick job with the game's
	///     (MyGameManager.VehicleJobType); a normal job sits in the semi-truck trailer list, a quick
	///     job in the quick-job list;
	/// [1] 1 while the job is taken, else 0 (the vehicle loaders read it as the number of trucks to
	///     load: the taken job's one truck);
	/// [2] truck prefab index (-1 until a normal job is taken with the player's truck);
	/// [3] trailer type (MyGameManager.TrailerType), -1 with no trailer; [4] trailers to load (1 or
	///     0); [5] trailer prefab index, -1 with no trailer;
	/// [6] pick-up point and [7] drop-off point, by their order under allJobPointsHolder, in two
	///     different cities;
	/// [8] cargo type; [9] cargo mass in kg; [10] route distance in m; [11] cash; [12] XP.
	/// The job methods pass a job on as {list, index}: its list in
	/// MyGameManager.GetAllFreshUpdatedJobsLists (0 normal, 2 quick) and its place there.
	/// </summary>
	private int[] MakeAJobWithRandomValues(int reqdTruckTypeIndex, int reqdTrailerTypeIndex, JobTask selectedPickUpPointJobTaskScript, bool itsAQuickJob)
	{
		List<JobTask> allDropOffPoints = new List<JobTask>(allJobPointsTaskScripts).FindAll(point => point.thisPointCityName != selectedPickUpPointJobTaskScript.thisPointCityName);
		JobTask selectedDropOffPointJobTaskScript = allDropOffPoints[Random.Range(0, allDropOffPoints.Count)];

		int cargoTypeIndex = selectedPickUpPointJobTaskScript.cargoTypeIndexesToUse[Random.Range(0, selectedPickUpPointJobTaskScript.cargoTypeIndexesToUse.Length)];
		int cargoMassInKgs = (int)allCargosMassInKgs[cargoTypeIndex];
		int routeDistance = preCalculatedDistMangScript.GetSelectedPointsPreCalculatedRouteDistance(selectedPickUpPointJobTaskScript.GetMyUniqueNameForThisPoint(), selectedDropOffPointJobTaskScript.GetMyUniqueNameForThisPoint());

		// The cash grows with the distance and the tonnes carried, the XP with the distance.
		int cashReward = routeDistance * (cargoMassInKgs / 1000) / 100;
		int xpReward = routeDistance / 20;

		return new int[]
		{
			itsAQuickJob ? (int)MyGameManager.VehicleJobType.QuickJobs : (int)MyGameManager.VehicleJobType.NormalJobs,
			0,
			reqdTruckTypeIndex,
			reqdTrailerTypeIndex == -1 ? -1 : (int)MyGameManager.instance.allTrailersVProfScripts[reqdTrailerTypeIndex].trailerType,
			reqdTrailerTypeIndex == -1 ? 0 : 1,
			reqdTrailerTypeIndex,
			System.Array.IndexOf(allJobPointsTaskScripts, selectedPickUpPointJobTaskScript),
			System.Array.IndexOf(allJobPointsTaskScripts, selectedDropOffPointJobTaskScript),
			cargoTypeIndex,
			cargoMassInKgs,
			routeDistance,
			cashReward,
			xpReward
		};
	}

	public Texture2D GetCargoImageTexture(int selectedCargoTypeIndex)
	{
		return allCargoImageTextures[selectedCargoTypeIndex];
	}

	public int GetJobPointCityIndex(int jobPointIndex)
	{
		return (int)allJobPointsTaskScripts[jobPointIndex].thisPointCityName;
	}

	/// <summary>
	/// Both lookups take the pick-up city index first, then the drop-off index.
	/// </summary>
	public string GetJobLocationsInfo(int pickUpCityIndex, int dropOffCityIndex)
	{
		return (MyGameManager.CityNames)pickUpCityIndex + " - " + (MyGameManager.CityNames)dropOffCityIndex;
	}

	/// <summary>
	/// One route line for each ordered pair of cities, the pick-up city's lines first.
	/// </summary>
	public GameObject GetCityToCityRouteLineObjForAnyJob(int pickUpCityIndex, int dropOffCityIndex)
	{
		return allCitiesRouteLinesObj[pickUpCityIndex * System.Enum.GetValues(typeof(MyGameManager.CityNames)).Length + dropOffCityIndex];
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

	/// <summary>
	/// Takes the job that TakeSelectedJob named: slot 3 of the active config indexes holds its list
	/// and place, slot 1 the truck. A job still in progress ends first.
	/// </summary>
	public void AssignSelectedCityToCityJobValuesToActiveJobValuesNow()
	{
		int[] activeConfigCheckOrigIndexes = MyAppControllerScript.instance.activeConfigCheckOrigIndexes;
		int[] selectedJobListAndIndex = { UnpackTwoIntegerValuesToInt(activeConfigCheckOrigIndexes[3], false), UnpackTwoIntegerValuesToInt(activeConfigCheckOrigIndexes[3], true) };

		if (MyGameManager.instance.playerRecordFile.activeJobValues != null)
		{
			DeleteCurrActiveJobOnRefreshOrOnJobCancel(false);
		}

		int[] selectedJobValues = MyGameManager.instance.GetAllFreshUpdatedJobsLists()[selectedJobListAndIndex[0]][selectedJobListAndIndex[1]];
		selectedJobValues[2] = activeConfigCheckOrigIndexes[1];

		MyGameManager.instance.LoadVehiclesForNewJobAndApplySettings(selectedJobListAndIndex);
		MyGameManager.instance.SavePlayerCashAndFile();
	}

	public void DeleteCurrActiveJobOnRefreshOrOnJobCancel(bool needSceneChangeCheck)
	{
		MyGameManager.instance.FinishActiveJobAndDoWhatIsRequiredToBeDone();
	}

	public void DeleteCurrActiveJobOnJobFinsih(bool needSceneChangeCheck)
	{
		MyGameManager.instance.FinishActiveJobAndDoWhatIsRequiredToBeDone();
	}

	/// <summary>
	/// The first value is kept in the high 16 bits and the second in the low 16 bits.
	/// </summary>
	public int UnpackTwoIntegerValuesToInt(int packedValues, bool getSecondValue)
	{
		return getSecondValue ? packedValues & 0xFFFF : packedValues >> 16;
	}

	/// <summary>
	/// The job's route line becomes child 0 of its ticket, hidden until the ticket is selected. It
	/// keeps the job's list and place packed in activeFromCityToCityRelativeLoadDataIndex.
	/// </summary>
	public MyCityToCityRouteLine SpawnCityToCityRouteLineFromJobValues(int[] jobValues, GameObject jobTicketObj)
	{
		int pickUpCityIndex = GetJobPointCityIndex(jobValues[6]);
		int dropOffCityIndex = GetJobPointCityIndex(jobValues[7]);

		GameObject routeLineObj = Instantiate(GetCityToCityRouteLineObjForAnyJob(pickUpCityIndex, dropOffCityIndex), jobTicketObj.transform);
		routeLineObj.transform.SetSiblingIndex(0);
		routeLineObj.SetActive(false);

		int[][][] allJobsLists = MyGameManager.instance.GetAllFreshUpdatedJobsLists();
		int jobListIndex = MyGameManager.instance.GetJobsListIndex(jobValues);

		MyCityToCityRouteLine routeLineScript = routeLineObj.GetComponent<MyCityToCityRouteLine>();
		routeLineScript.ReturnLoadType = jobTicketObj.GetComponent<MyCaseToCityJobTicket>().ReturnLoadType;
		routeLineScript.CitiesRouteMiddlePointsArryIndex = pickUpCityIndex * System.Enum.GetValues(typeof(MyGameManager.CityNames)).Length + dropOffCityIndex;
		routeLineScript.StartCityScriptReference = MyAppControllerScript.instance.mapHubScriptArray[pickUpCityIndex];
		routeLineScript.TargetCityScriptReference = MyAppControllerScript.instance.mapHubScriptArray[dropOffCityIndex];
		routeLineScript.ClosestMapHubIndex = dropOffCityIndex;
		routeLineScript.activeFromCityToCityRelativeLoadDataIndex = (jobListIndex << 16) | System.Array.IndexOf(allJobsLists[jobListIndex], jobValues);
		routeLineScript.CurrLoad = GetCargoImageTexture(jobValues[8]).name;

		return routeLineScript;
	}

	public void SetJobTicketDataAndLabels(MyCaseToCityJobTicket jobTicketScript, MyJoblistMenuTicketUIScript jobTicketUIScript, MyCityToCityRouteLine routeLineScript)
	{
		jobTicketScript.GetComponent<JobTicket>().UpdateValues(routeLineScript.GetJobValues());
	}
}
