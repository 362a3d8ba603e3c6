/*
 * Builds and runs a jobs menu in which job tickets are spawned as buttons under ticket holders,
 * one holder per category and vehicle-type list, each ticket paired with a city-to-city route line
 * object. A player opens a category and a list, then clicks a ticket to select it. The selection
 * (category, list, ticket button, route line) is tracked apart from the open panels and from the
 * active job's ticket. Taking a job either hands the selection to the online interface when a
 * cloud job menu is flagged, or fills MyAppControllerScript's activeConfigCheckOrigIndexes and
 * passes it to MyJobsOrganizer. Saved jobs are restored by unpacking an int array into job values,
 * rebuilding that category's tickets and reselecting the saved ticket.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class SelectJobsMenu : MonoBehaviour
{
    public Button refreshQJobsListButton;

    [SerializeField]
    private Transform jobTicketPrefabObj;

    [SerializeField]
    private GameObject jobsMainMenu;

    [SerializeField]
    private Button backToMainMenuButton;

    /// <summary>
    /// Indexed by job category; each child is a holder for one vehicle-type list, and that holder's
    /// children are the spawned tickets.
    /// </summary>
    [SerializeField]
    private Transform[] jobsListTicketHolders;  // Normal, Medium, Heavy Equipment

    [SerializeField]
    private Button[] JobsCategoryButtons;

    [SerializeField]
    private GameObject[] JobsCategoryMenus;

    /// <summary>
    /// -1 means no category panel is open; OpenNewJobsCategory and CloseCurrJobCategoryMenu keep at
    /// most one open.
    /// </summary>
    private int activeJobCategorySeq = -1;

    [SerializeField]
    private Button[] ownedVehiclesJobTypeListButtons;

    [SerializeField]
    private GameObject[] ownedVehiclesJobTypeListMenus;

    /// <summary>
    /// -1 means no vehicle-type list is open; at most one is open at a time.
    /// </summary>
    private int activeOwnedVehiclesJobTypeListSeq = -1;

    /// <summary>
    /// Ticket of the job currently taken, set in CreateSelectedVehicleTypeJobTicketsAndApplyValues;
    /// its interactable flag is toggled apart from the selected ticket's.
    /// </summary>
    private Button activeJobTicketButton;

    private GameObject activeJobCityToCityRouteLineObj;

    [SerializeField]
    private MyJobsOrganizer myJobsOrganizerScript;

    [SerializeField]
    private MyGameManager myGameMangScript;

    /// <summary>
    /// Copy of the open category taken when a ticket is selected; -1 when nothing is selected.
    /// </summary>
    private int selectedJobCategorySeq = -1;

    private int selectedOwnedVehiclesJobTypeListSeq = -1;

    private Button selectedJobTicketButton;

    private GameObject selectedJobCityToCityRouteLineObj;

    [SerializeField]
    private Button takeSelectedJobButton;

    [SerializeField]
    private Button cancelCurrJobButton;

    [SerializeField]
    private GameObject currJobInProgressMsg;

    [SerializeField]
    private Button currJobInProgressOKButton;

    [SerializeField]
    private Button currJobInProgressCancelButton;

    [SerializeField]
    private GameObject loadingScreenMsg;

    [SerializeField]
    private GameObject noOwnedVehiclesMsg;

    [SerializeField]
    private Button CloseThisMenuButton;

    [SerializeField]
    private MyCloudSaveManager myCloudSaveLoadMangScript;

    public int[] currSelecetdJobArrayTest;

    private void Awake()
    {
        // The same handler is attached to four buttons; it does nothing unless a ticket is
        // selected.
        cancelCurrJobButton.onClick.AddListener(CheckRequirementsAndtakeSelectedJob);
        currJobInProgressCancelButton.onClick.AddListener(CheckRequirementsAndtakeSelectedJob);

        takeSelectedJobButton.onClick.AddListener(CheckRequirementsAndtakeSelectedJob);
        currJobInProgressOKButton.onClick.AddListener(CheckRequirementsAndtakeSelectedJob);

        // Runtime listeners run in the order added, so on these two buttons the job check runs
        // before the in-progress message is hidden.
        currJobInProgressOKButton.onClick.AddListener(() => ChangeCurrJobInProgressMsgStatus(false));
        currJobInProgressCancelButton.onClick.AddListener(() => ChangeCurrJobInProgressMsgStatus(false));

        refreshQJobsListButton.onClick.AddListener(ShowAdForQJobListRefresh);
    }

    private void OnEnable()
    {
        // OnEnable always asks for the first category; because OpenNewJobsCategory skips an index
        // that is already open, re-enabling with category 0 open changes nothing.
        OpenNewJobsCategory(0);

        // The in-progress message is shown whenever the player record holds active job values.
        ChangeCurrJobInProgressMsgStatus(myGameMangScript.playerRecordFile.activeJobValues != null);
    }

    private void Start()
    {
        for (int i = 0; i < JobsCategoryButtons.Length; i++)
        {
            // Copied into a local so each lambda captures its own index rather than the single
            // loop variable shared by all iterations.
            int newIndex = i;
            JobsCategoryButtons[i].onClick.AddListener(() => OpenNewJobsCategory(newIndex));
        }

        for (int i = 0; i < ownedVehiclesJobTypeListButtons.Length; i++)
        {
            int newIndex = i;
            ownedVehiclesJobTypeListButtons[i].onClick.AddListener(() => OpenOwnedVehiclesJobsTypeList(newIndex));
        }

        backToMainMenuButton.onClick.AddListener(() => ChangeMainMenuStatus(true));

        cancelCurrJobButton.onClick.AddListener(() => ChangeJobTicketButtonStatusForActiveJob(true));

        CloseThisMenuButton.onClick.AddListener(CloseThisMenu);

        // Tickets are built once in Start, after every listener above is attached.
        CreateAllJobTicketsFromFreshJobsLists();
    }

    private void ShowAdForQJobListRefresh()
    {
        MyAppControllerScript.instance.ShowAnyAvaiableReWardedAd();
    }

    private void ChangeMainMenuStatus(bool newStatus)
    {
        jobsMainMenu.SetActive(newStatus);
    }

    public void CloseThisMenu()
    {
        myJobsOrganizerScript.CloseCurrJobsMenu();
    }

    void OpenNewJobsCategory(int newCategoryIndex)
    {
        // Opening the already open category is a no-op, so its panel is not closed and reopened.
        if (newCategoryIndex != activeJobCategorySeq)
        {
            CloseCurrJobCategoryMenu();

            activeJobCategorySeq = newCategoryIndex;
            JobsCategoryMenus[activeJobCategorySeq].SetActive(true);
        }
    }

    private void CloseCurrJobCategoryMenu()
    {
        if (activeJobCategorySeq != -1)
        {
            JobsCategoryMenus[activeJobCategorySeq].SetActive(false);
            activeJobCategorySeq = -1;          
        }
    }

    void OpenOwnedVehiclesJobsTypeList(int newJobTypeSeq)
    {
        if (newJobTypeSeq != activeOwnedVehiclesJobTypeListSeq)
        {
            CloseCurrOwnedVehiclesJobListMenu();

            activeOwnedVehiclesJobTypeListSeq = newJobTypeSeq;
            ownedVehiclesJobTypeListMenus[newJobTypeSeq].SetActive(true);
        }
    }

    private void CloseCurrOwnedVehiclesJobListMenu()
    {
        if (activeOwnedVehiclesJobTypeListSeq != -1)
        {
            ownedVehiclesJobTypeListMenus[activeOwnedVehiclesJobTypeListSeq].SetActive(false);
            activeOwnedVehiclesJobTypeListSeq = -1;          
        }
    }

    private void SelectNewJob(Button newJobButton)
    {
        // The previous selection is cleared first. The new ticket moves to the BuildMenu layer and
        // is made non-interactable so it cannot be selected twice; DeSelectPrevSelectedJob undoes
        // both.
        DeSelectPrevSelectedJob();

        selectedJobCategorySeq = activeJobCategorySeq;
        selectedOwnedVehiclesJobTypeListSeq = activeOwnedVehiclesJobTypeListSeq;
        selectedJobTicketButton = newJobButton;
        selectedJobTicketButton.gameObject.layer = LayerMask.NameToLayer("BuildMenu");
        ChangeJobTicketButtonStatusForSelectedJob(false);

        // The route line is found from the button through MyJobsOrganizer and stays shown while
        // the ticket is selected.
        selectedJobCityToCityRouteLineObj = myJobsOrganizerScript.GetSelectedJobRouteLineObjFromJobTicketButton(selectedJobTicketButton);
        selectedJobCityToCityRouteLineObj.SetActive(true);
    }

    private int[] GetCurrSelectedJobValuesArray()
    {
        // Packs the selection into seven ints in fixed order: category, vehicle list, the button's
        // sibling index, the route's middle-points array index, city pair middle-points sequence,
        // start city index and target city index. The active job sequence is compared with and set
        // from this array, so the order matters. The button and route line must both be set.
        int[] SelectedJoValuesArray = new int[7] { selectedJobCategorySeq, selectedOwnedVehiclesJobTypeListSeq, selectedJobTicketButton.GetComponentInParent<Transform>().GetSiblingIndex(),
            selectedJobCityToCityRouteLineObj.GetComponentInParent<MyCityToCityRouteLine>().CitiesRouteMiddlePointsArryIndex,
            selectedJobCityToCityRouteLineObj.GetComponentInParent<MyCityToCityRouteLine>().CityPairMidPointsSeq,
            selectedJobCityToCityRouteLineObj.GetComponentInParent<MyCityToCityRouteLine>().StartCityScriptReference.SelfIndex,
            selectedJobCityToCityRouteLineObj.GetComponentInParent<MyCityToCityRouteLine>().TargetCityScriptReference.SelfIndex};

        return SelectedJoValuesArray;
    }

    void DeSelectPrevSelectedJob()
    {
        // If any part of the selection is missing, every selection field is reset without touching
        // layers or buttons, so a half-set selection never remains.
        if (selectedJobCategorySeq == -1 || selectedJobTicketButton == null || selectedJobCityToCityRouteLineObj == null)
        {
            selectedJobCategorySeq = -1;
            selectedOwnedVehiclesJobTypeListSeq = -1;
            selectedJobTicketButton = null;
            selectedJobCityToCityRouteLineObj = null;

            return;
        }

        selectedJobTicketButton.gameObject.layer = LayerMask.NameToLayer("Default");

        // On screen 1 the ticket always becomes clickable again; on screen 0 only when it is not
        // the active job, so the active job's ticket stays locked. This runs before the fields
        // below are cleared, since the comparison reads them.
        if ((MyAppControllerScript.instance.activeAppScreen == 0
            && !MyAppControllerScript.instance.GetActiveJobSeq().SequenceEqual(GetCurrSelectedJobValuesArray()))
            || MyAppControllerScript.instance.activeAppScreen == 1)
        {
            ChangeJobTicketButtonStatusForSelectedJob(true);
        }

        selectedJobCityToCityRouteLineObj.SetActive(false);

        selectedJobCategorySeq = -1;
        selectedOwnedVehiclesJobTypeListSeq = -1;
        selectedJobTicketButton = null;
        selectedJobCityToCityRouteLineObj = null;
    }

    void CancelCurrJobAndTakeNewOne()
    {
        // Re-enables the old active ticket and hides the in-progress message, then takes the
        // selection with -1, meaning no truck picked by the player.
        if (selectedJobTicketButton != null)
        {
            ChangeJobTicketButtonStatusForActiveJob(true);
            ChangeCurrJobInProgressMsgStatus(false);

            TakeSelectedJob(-1);
        }
    }

    void CheckRequirementsAndtakeSelectedJob()
    {
        if (selectedJobTicketButton != null) // Now I know for sure that this is acutally a new job and not the currently active job. I have handled this check on job button
        {
            MyCityToCityRouteLine selectedJobRouteLineScript = selectedJobCityToCityRouteLineObj.GetComponentInParent<MyCityToCityRouteLine>();

            // On screen 0, routes with an outgoing load (OnlyOugoing or BothWaysLoaded) can end on
            // a highway, so suitable trucks are worked out from the player's trucks and given to
            // the online interface before SelectReqdTruckAndThenTakeSelectedJob; other routes are
            // taken at once with -1.
            if (MyAppControllerScript.instance.activeAppScreen == 0)
            {
                if (selectedJobRouteLineScript.ReturnLoadType == MyCityToCityRouteLine.CityToCityJobReturnLoadType.OnlyOugoing ||
                    (selectedJobRouteLineScript.ReturnLoadType == MyCityToCityRouteLine.CityToCityJobReturnLoadType.BothWaysLoaded))
                {
                    Debug.Log("This Job Can End On A Highway! Need To Check Validity! ");

                    selectedJobRouteLineScript.GetSuitableTruckTypesForEndedJobs(MyAppControllerScript.instance.myGameMangScript.playerRecordFile.allOrigTrucksIndexes);

                    NetworkInterfaceNew.OnlineInstance.requiredTrucksForHighWayEnd = selectedJobRouteLineScript.RequiredTrucksForHighWayEndJob;

                    SelectReqdTruckAndThenTakeSelectedJob();
                }
                else
                {
                    TakeSelectedJob(-1);
                }
            }
            else if (MyAppControllerScript.instance.activeAppScreen == 1)
            {
                // if the job is created directly from the gate, the once again the job end location needs to be checked and the the truck selection menu needs to be shown to the player

                if (selectedJobRouteLineScript.ClosestMapHubIndex != MyAppControllerScript.instance.CurrOpenCityMapHubIndex)
                {
                    // The route's closest hub differs from the open city, so the open city's menu
                    // is toggled and the menu of the end city's hub, picked from the active map
                    // type's hub holders, is asked to select the active ticket.
                    int selectedJobEndCityIndex = selectedJobRouteLineScript.ClosestMapHubIndex;

                    Debug.Log("This Job Is To Be Taken From A Different City - " + MyAppControllerScript.instance.mapHubScriptArray[selectedJobEndCityIndex].CityModelRef.CityData.CityName);
                    Debug.Log("So Now You Gotta Take This Job From This City - " + MyAppControllerScript.instance.CurrOpenCityMapHubRef.CityModelRef.CityData.CityName + "\nSelect Reqd Truck!");

                    selectedJobRouteLineScript.GetSuitableTruckTypesForEndedJobs(MyAppControllerScript.instance.myGameMangScript.playerRecordFile.allOrigTrucksIndexes);

                    NetworkInterfaceNew.OnlineInstance.requiredTrucksForHighWayEnd = selectedJobRouteLineScript.RequiredTrucksForHighWayEndJob;

                    MapHub CurrOpenCity = MyAppControllerScript.instance.CurrOpenCityMapHubRef;
                    MapHub JobEndCity = MyAppControllerScript.instance.mapHubScriptArray[selectedJobEndCityIndex];
                    CurrOpenCity.RuntimeOpenCloseCityMenu();

                    MapHub thisMapHub = MyAppControllerScript.instance.MapHubScriptHolders[MyAppControllerScript.instance.currActiveMapType][JobEndCity.MapHubPropScrptRefSelfIndex];
                    thisMapHub.CurrentCityMenuObj.GetComponent<CityMenu>().SelectThisJob(activeJobTicketButton, false);
                }
                else if(NetworkInterfaceNew.OnlineInstance.activeCommunityServerJobRef == null || !NetworkInterfaceNew.OnlineInstance.activeCommunityServerJobRef.TryGetComponent(out MyServerDeliveryJob serverJobScript)) // Not A Community Server Job
                {
                    // Reached when no community server job reference is set or it carries no
                    // MyServerDeliveryJob; a server delivery job is taken at once with -1 instead.
                    SelectReqdTruckAndThenTakeSelectedJob();
                }
                else
                {
                    // Now this is a community server delivery job.

                    TakeSelectedJob(-1);
                }
            }
        }
    }

    public void TakeSelectedJob(int playerSelectedReqdTruckOrigIndex)
    {
        // On the cloud path only the loading screen is shown and the seven-int selection goes to
        // the online interface; no config indexes are set here.
        if (MyAppControllerScript.instance.isAJobOnCloudMenu)
        {
            // Show the saved loading screen menu, use the saved info

            ChangeLoadingScreenStatus(true);

            NetworkInterfaceNew.OnlineInstance.AssignSelectedJobSeqWhileTakingJob(GetCurrSelectedJobValuesArray());
        }
        else
        {
            MyCityToCityRouteLine selectedJobRouteLineScript = selectedJobCityToCityRouteLineObj.GetComponentInParent<MyCityToCityRouteLine>();

            selectedJobRouteLineScript.AssignActiveCurrentCityAndActiveCurrentPlayerTruckIfSceneMatchesElseSetFirst3();

            // Slot order: 0 start city config, 1 truck, 2 destination city config, 3 relative load
            // data index, 4 reset to -1.
            MyAppControllerScript.instance.activeConfigCheckOrigIndexes[0] = selectedJobRouteLineScript.activeStartCityConfigCheckOrigIndex;
            // With -1 passed and a route truck index of 3, slot 1 becomes 3; with 5 passed it
            // becomes 5.
            MyAppControllerScript.instance.activeConfigCheckOrigIndexes[1] = playerSelectedReqdTruckOrigIndex == -1 // Else the truck selection menu is open
            ? selectedJobRouteLineScript.activeCurrentPlayerTruckOrigIndex
            : playerSelectedReqdTruckOrigIndex; // New end-job truck is selected, if a highway end requirement check has been made
            MyAppControllerScript.instance.activeConfigCheckOrigIndexes[2] = selectedJobRouteLineScript.activeDestCityConfigCheckOrigIndex;
            MyAppControllerScript.instance.activeConfigCheckOrigIndexes[3] = selectedJobRouteLineScript.activeFromCityToCityRelativeLoadDataIndex;
            MyAppControllerScript.instance.activeConfigCheckOrigIndexes[4] = -1;

            // With no truck of the player's that suits the job, he is told so, and no job is taken.
            if (MyAppControllerScript.instance.activeConfigCheckOrigIndexes[1] == -1)
            {
                noOwnedVehiclesMsg.SetActive(true);
                return;
            }

            // Reached only with a truck index in slot 1.
            AssignSelectedJobValuesToActiveJobValuesNow();
        }
    }

    public void ChangeLoadingScreenStatus(bool newStatus)
    {
        loadingScreenMsg.SetActive(newStatus);
    }

    private void AssignSelectedJobValuesToActiveJobValuesNow()
    {
        // The seven-int selection becomes the active job sequence before MyJobsOrganizer copies
        // the selected route values into the active job.
        MyAppControllerScript.instance.SetActiveJobSeq(GetCurrSelectedJobValuesArray());

        myJobsOrganizerScript.AssignSelectedCityToCityJobValuesToActiveJobValuesNow();
    }

    public void CancelCurrJob(bool needSceneChangeCheck)
    {
        // The selected ticket, if any, is made clickable again after the organizer deletes the
        // active job.
        myJobsOrganizerScript.DeleteCurrActiveJobOnRefreshOrOnJobCancel(needSceneChangeCheck);

        ChangeJobTicketButtonStatusForSelectedJob(true);
    }

    private void FinishActiveJob(bool needSceneChangeCheck)
    {
        // The active job's ticket is re-enabled before the organizer deletes the finished job.
        ChangeJobTicketButtonStatusForActiveJob(true);
        myJobsOrganizerScript.DeleteCurrActiveJobOnJobFinsih(needSceneChangeCheck);
    }

    private void ChangeCurrJobInProgressMsgStatus(bool newStatus)
    {
        currJobInProgressMsg.SetActive(newStatus);
    }

    private void ChangeJobTicketButtonStatusForSelectedJob(bool buttonInteractableStatus)
    {
        if (selectedJobTicketButton != null)
        {
            selectedJobTicketButton.interactable = buttonInteractableStatus;
        }
    }

    private void ChangeJobTicketButtonStatusForActiveJob(bool buttonInteractableStatus)
    {
        if (activeJobTicketButton != null)
        {
            activeJobTicketButton.interactable = buttonInteractableStatus;
        }
    }

    public void ApplySavedJobSettings()
    {
        // activeLoadMyJobsArray as read here: 0 category, 1 vehicle list, 2 ticket index in the
        // holder, 3 and 4 each pack two ints split by UnpackTwoIntegerValuesToInt, and 5 to 7 are
        // used as stored. The result has two rows: row 0 with two values and row 1 with five.
        selectedJobCategorySeq = MyAppControllerScript.instance.activeLoadMyJobsArray[0];     
        selectedOwnedVehiclesJobTypeListSeq = MyAppControllerScript.instance.activeLoadMyJobsArray[1];
        Transform selectedJobTickHolder = jobsListTicketHolders[selectedJobCategorySeq].GetChild(selectedOwnedVehiclesJobTypeListSeq); // The Ticket Holder For A Truck
        int SelectedJobTicketIndex = MyAppControllerScript.instance.activeLoadMyJobsArray[2];
        int[][] jobValuesArray = new int[2][] { new int[] { myJobsOrganizerScript.UnpackTwoIntegerValuesToInt(MyAppControllerScript.instance.activeLoadMyJobsArray[3], false), myJobsOrganizerScript.UnpackTwoIntegerValuesToInt(MyAppControllerScript.instance.activeLoadMyJobsArray[3], true)}, new int[5] { myJobsOrganizerScript.UnpackTwoIntegerValuesToInt(MyAppControllerScript.instance.activeLoadMyJobsArray[4], false),
                                                                                                                                                                              myJobsOrganizerScript.UnpackTwoIntegerValuesToInt(MyAppControllerScript.instance.activeLoadMyJobsArray[4], true), // Returns Both Cities Config Check Origi seq
                                                                                                                                                                              MyAppControllerScript.instance.activeLoadMyJobsArray[5], // Returns Adjusted config check of the targetCity's activetruck
                                                                                                                                                                              MyAppControllerScript.instance.activeLoadMyJobsArray[6],
                                                                                                                                                                              MyAppControllerScript.instance.activeLoadMyJobsArray[7]}};
        // Rebuilds only the saved category's tickets.
        CreateSelectedVehicleTypeJobTicketsAndApplyValues(selectedJobCategorySeq, jobValuesArray);

        // Panels are opened before the selection, because SelectNewJob copies the open category
        // and list into the selection fields.
        OpenNewJobsCategory(selectedJobCategorySeq);
        OpenOwnedVehiclesJobsTypeList(selectedOwnedVehiclesJobTypeListSeq);

        SelectNewJob(selectedJobTickHolder.GetChild(SelectedJobTicketIndex).GetComponentInChildren<Button>());
    }

    /// <summary>
    /// Spawns one ticket per row under the holder picked by row 0's first value. A row whose first
    /// two values are equal, and the last row, get NoReturnLoad; others get OnlyOugoing. With rows
    /// {2,2} and {1,4,...}, row 0 is NoReturnLoad because 2 equals 2, and row 1 is NoReturnLoad as
    /// the last row.
    /// </summary>
    public void CreateSelectedVehicleTypeJobTicketsAndApplyValues(int selectedJobCategoryTickHolderObjIndex, int[][] jobValuesArray)
    {
        Transform selectedJobTickHolder = jobsListTicketHolders[selectedJobCategoryTickHolderObjIndex].GetChild(jobValuesArray[0][0]); // The Ticket Holder For A Truck

        GameObject SpawnedObject;
        
        for (int i = 0; i < jobValuesArray.Length; i++)
        {
            SpawnedObject = Instantiate(jobTicketPrefabObj).gameObject;
            SpawnedObject.transform.SetParent(selectedJobTickHolder);

            if (jobValuesArray[i][0] == jobValuesArray[i][1] || i == jobValuesArray.Length - 1)
            {
                SpawnedObject.GetComponent<MyCaseToCityJobTicket>().ReturnLoadType = MyCityToCityRouteLine.CityToCityJobReturnLoadType.NoReturnLoad;

                // The last row is set up as an area delivery while server jobs are open, else as
                // any other ticket.
                if (i == jobValuesArray.Length - 1)
                {
                    // When GetOrChangeServerJobsOpen returns true, holders other than the open one
                    // are cleared and this last ticket is tagged and typed as an area delivery.
                    if (MyAppControllerScript.instance.GetOrChangeServerJobsOpen())
                    {
                        DeleteAllJobTicketsInQjobsListExceptTheCurrJob();
                        SpawnedObject.tag = MyCityToCityRouteLine.CityToCityJobReturnLoadType.IsAreaDelivery.ToString(); // If an area deilvery then I need this. else this tag is not needed (may cause issues as well is so)
                        SpawnedObject.GetComponentInChildren<MyCaseToCityJobTicket>().ReturnLoadType = MyCityToCityRouteLine.CityToCityJobReturnLoadType.IsAreaDelivery; // will need this as well
                    }
                }
            }
            else
            {
                SpawnedObject.GetComponent<MyCaseToCityJobTicket>().ReturnLoadType = MyCityToCityRouteLine.CityToCityJobReturnLoadType.OnlyOugoing;
            }

            // The list's panel may be closed, its tickets with it.
            Button thisJobTicketButton = SpawnedObject.GetComponentInChildren<Button>(true);
            // The lambda captures this iteration's local, so each ticket selects itself.
            thisJobTicketButton.onClick.AddListener(() => SelectNewJob(thisJobTicketButton));

            // The organizer spawns a route line from the row's values for this ticket, then fills
            // the ticket's data and labels from that route.
            MyCityToCityRouteLine tempRouteLineScript = myJobsOrganizerScript.SpawnCityToCityRouteLineFromJobValues(jobValuesArray[i], SpawnedObject);
            myJobsOrganizerScript.SetJobTicketDataAndLabels(SpawnedObject.GetComponent<MyCaseToCityJobTicket>(), SpawnedObject.GetComponentInChildren<MyJoblistMenuTicketUIScript>(), tempRouteLineScript);
        }

        selectedJobCategorySeq = selectedJobCategoryTickHolderObjIndex;
        // The active ticket is the holder child at row 0's first value; its route line is taken as
        // child 0 of the transform found from the button.
        activeJobTicketButton = selectedJobTickHolder.GetChild(jobValuesArray[0][0]).GetComponentInChildren<Button>(true);
        activeJobCityToCityRouteLineObj = activeJobTicketButton.GetComponentInParent<Transform>().GetChild(0).gameObject;
       
        // When the route's current load is not a key of MineralWorkerNameArray, both jumble-job
        // flags are set and the start city's worker plays its working animation.
        if (!myJobsOrganizerScript.MineralWorkerNameArray.ContainsKey(activeJobCityToCityRouteLineObj.GetComponent<MyCityToCityRouteLine>().CurrLoad))
        {
            NetworkInterfaceNew.OnlineInstance.isNowWorkingJumbleJobs = true;
            MyAppControllerScript.instance.isNowWorkingJumbleJob = true;
            MyAppControllerScript.instance.mapHubScriptArray[activeJobCityToCityRouteLineObj.GetComponent<MyCityToCityRouteLine>().StartCityScriptReference.SelfIndex].CityWorker.PlayWorkingAnim(true);
        }
    }

    /// <summary>
    /// The tickets are made anew from the game manager's job lists, one ticket holder for each list.
    /// </summary>
    public void CreateAllJobTicketsFromFreshJobsLists()
    {
        // All tickets are cleared first so the rebuild does not stack on old ones; empty lists are
        // skipped and their holders stay empty.
        DeleteAllJobsForCloudLoad();

        int[][][] allFreshJobsLists = myGameMangScript.GetAllFreshUpdatedJobsLists();

        for (int l = 0; l < allFreshJobsLists.Length; l++)
        {
            if (allFreshJobsLists[l].Length > 0)
            {
                CreateSelectedVehicleTypeJobTicketsAndApplyValues(l, allFreshJobsLists[l]);
            }
        }
    }

    public void DeleteSelectedVehicleTypeJobTickets(int selectedJobCategoryTickHolderObjIndex, int selectedVehicleTypeIndex)
    {
        // Destroy takes effect at the end of the frame, so childCount stays fixed during the loop
        // and every child of the holder is removed.
        for(int i = 0; i < jobsListTicketHolders[selectedJobCategoryTickHolderObjIndex].GetChild(selectedVehicleTypeIndex).childCount; i++) // Child 0 is the city to city route, 1 is the ticket
        {
            Destroy(jobsListTicketHolders[selectedJobCategoryTickHolderObjIndex].GetChild(selectedVehicleTypeIndex).GetChild(i).gameObject);
        }
    }

    public void DeleteAllJobTicketsInQjobsListExceptTheCurrJob() // RUN AT CLOUD LOAD - ON EITHER UNPACK FROM SCENE CHANGE OR FROM INFO MENU ONCLOUDINFOOVERRIDE, IN EITHER SCENARIO RUN THIS
    {
        // Only -1 versus any other value matters below; the exact sequence is not used further.
        int currJobSeq = GetCurrActiveJobSeqIfItsAQJob();

        for (int c = 0; c < jobsListTicketHolders.Length; c++)
        {
            for (int t = 0; t < jobsListTicketHolders[c].childCount; t++)
            {
                // A holder is kept only when it holds the current job, the open list of the open
                // category. A currJobSeq of -1 clears every holder.
                if (currJobSeq == -1 || c != activeJobCategorySeq || t != activeOwnedVehiclesJobTypeListSeq)
                {
                    for (int i = 0; i < jobsListTicketHolders[c].GetChild(t).childCount; i++) // Child 0 is the city to city route, 1 is the ticket
                    {
                        Destroy(jobsListTicketHolders[c].GetChild(t).GetChild(i).gameObject);
                    }
                }
            }
        }
    }

    public void DeleteAllJobsForCloudLoad() // CURRENTLY, ONLY RUNNING ON CLOUD LOAD SETUP - INCASE INDEXES NOT GETTING DELETED BEFORE
    {
        // Clears every holder in every category, whatever panel is open or job is active.
        for (int c = 0; c < jobsListTicketHolders.Length; c++)
        {
            for (int t = 0; t < jobsListTicketHolders[c].childCount; t++)
            {
                for (int i = 0; i < jobsListTicketHolders[c].GetChild(t).childCount; i++) // Child 0 is the city to city route, 1 is the ticket
                {
                    Destroy(jobsListTicketHolders[c].GetChild(t).GetChild(i).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Returns category times four plus the ticket's sibling index. For example, category 1 with
    /// sibling 2 gives 6. It returns -1 when the active job transform is not under the open vehicle
    /// type list, when none is open, or when the category is not 0, 1 or 2.
    /// </summary>
    public int GetCurrActiveJobSeqIfItsAQJob()
    {
        int currJobSeq = -1;

        // Checked first because the holder lookups below index by the open list.
        if (activeOwnedVehiclesJobTypeListSeq == -1)
        {
            return currJobSeq;
        }

        if (activeJobCategorySeq == 0)
        {
            // The active job counts only when its transform's direct parent is this holder.
            if (MyAppControllerScript.instance.activeOrNewJobtransform.parent == jobsListTicketHolders[activeJobCategorySeq].GetChild(activeOwnedVehiclesJobTypeListSeq))
            {
                currJobSeq = MyAppControllerScript.instance.activeOrNewJobtransform.GetSiblingIndex();
            }
        }
        else if (activeJobCategorySeq == 1)
        {
            if (MyAppControllerScript.instance.activeOrNewJobtransform.parent == jobsListTicketHolders[activeJobCategorySeq].GetChild(activeOwnedVehiclesJobTypeListSeq))
            {
                // Category 1 offsets by 4: sibling 1 gives 5.
                currJobSeq = 4 + MyAppControllerScript.instance.activeOrNewJobtransform.GetSiblingIndex();
            }
        }
        else if (activeJobCategorySeq == 2)
        {
            if (MyAppControllerScript.instance.activeOrNewJobtransform.parent == jobsListTicketHolders[activeJobCategorySeq].GetChild(activeOwnedVehiclesJobTypeListSeq))
            {
                // Category 2 offsets by 8: sibling 0 gives 8.
                currJobSeq = 8 + MyAppControllerScript.instance.activeOrNewJobtransform.GetSiblingIndex();
            }
        }

        return currJobSeq;
    }
}
