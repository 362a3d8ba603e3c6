/*
 * Runs the navigation map screen. Buttons pick a destination: the active job, or the fuel pump or
 * yard nearest the main camera on the horizontal plane. The destination flag is moved onto that
 * target, and MyMinimapRoutes computes and draws a route to it from the driver. After each route
 * request, a coroutine refreshes the remaining-distance text three times. currDestPoint holds the
 * latest target so ReCalculateCurrDestRoute can route to it again. Fuel pump or yard targets are
 * routed only after a job destination has been saved in savedActiveJobDestPoint.
 */
using System;
using System.Collections;
using System.Globalization;
using Entities.Vehicles;
using UnityEngine;
using UnityEngine.UI;

public class MyNavigationManager : MonoBehaviour
{
    public static MyNavigationManager instance;
    [SerializeField] private Transform playerDriver;
    [SerializeField] private Transform[] allYardsLocations;
    [SerializeField] private Transform[] AllFuelLocations;
    [SerializeField] private Transform taskDestFlag;
    /// <summary>
    /// Objects resized by ApplyIconsSettings; each is checked for a Text and an Image component
    /// separately.
    /// </summary>
    [SerializeField] private GameObject[] allMinimapObjsToEnabDisab;
    public MyMinimapRoutes miniMapRoutesScript;
    [SerializeField] private MyMinimapCamera miniMapCameraScript;
    [SerializeField]private GameObject myLargeNavigationWindow;
    [SerializeField] private Button closeFullScreenMapButton;
    [SerializeField] private Button clearCurrRouteButton, goToNearestFuelPumpButton, goToNearestYardButton, reCalculateCurrRouteButton;
    /// <summary>
    /// Fuel pump or yard picked by the nearest-search; ConfirmNewFuelPumpOrYardDestination reads it
    /// straight after GoingToFuelPumpOrYard sets it.
    /// </summary>
    private Transform newFuelPumpOrYardDestPoint;
    Transform currDestPoint;
    [SerializeField] private Text currDestDistText;
    /// <summary>
    /// Set only by SetActiveJobNewDestination; until then, picking a fuel pump or yard moves the
    /// flag but starts no route.
    /// </summary>
    private Transform savedActiveJobDestPoint;
    private int currRouteDestinationStatus; //0 = not in the job destination, 1 = in the job destination

    void Awake()
    {
        instance = this;

        // Starts with the small-screen sizes, so the minimap looks right before any full-screen
        // toggle.
        ApplyIconsSettings(false);
    }

    void Start()
    {
        closeFullScreenMapButton.onClick.AddListener(HideFullScreenNavigation);
        clearCurrRouteButton.onClick.AddListener(StopYardOrFuelPumpRouteNavigation);
        goToNearestFuelPumpButton.onClick.AddListener(GetNearestFuelPump);
        goToNearestYardButton.onClick.AddListener(GetNearestYardRoute);
        reCalculateCurrRouteButton.onClick.AddListener(ReCalculateCurrDestRoute);
    }

    /// <summary>
    /// The map camera pulls out to the whole map, the icons grow, and the nearest fuel pump and
    /// yard are offered again.
    /// </summary>
    public void ShowFullScreenNavigation()
    {
        myLargeNavigationWindow.SetActive(true);
        // Refreshed on every opening so it follows whichever vehicle is currently active.
        playerDriver = MyGameController.instance.activePlayerVehicleBtn.transform;

        ApplyIconsSettings(true);
        miniMapCameraScript.ChangeCamSettings(true);
        goToNearestFuelPumpButton.gameObject.SetActive(true);
        goToNearestYardButton.gameObject.SetActive(true);
    }

    void HideFullScreenNavigation()
    {
        myLargeNavigationWindow.SetActive(false);

        ApplyIconsSettings(false);
        miniMapCameraScript.ChangeCamSettings(false);
    }

    void ApplyIconsSettings(bool goingToBigScreen)
    {
        // An object with both a Text and an Image gets both the font change and the scale change;
        // one with neither is left unchanged.
        for (int i = 0; i < allMinimapObjsToEnabDisab.Length; i++)
        {
            //Change Driver Text Size
            if (allMinimapObjsToEnabDisab[i].GetComponent<Text>())
            {
                if (goingToBigScreen)
                {
                    allMinimapObjsToEnabDisab[i].GetComponent<Text>().fontSize = 25;
                }
                else
                {
                    allMinimapObjsToEnabDisab[i].GetComponent<Text>().fontSize = 10;
                }
            }

            //Change Driver Icon Size
            if (allMinimapObjsToEnabDisab[i].GetComponent<Image>())
            {
                if (goingToBigScreen)
                {
                    allMinimapObjsToEnabDisab[i].transform.localScale = new Vector3(3f, 3f, 3f);
                }
                else
                {
                    allMinimapObjsToEnabDisab[i].transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
    }

    void UpdateCurrDestDistanceText()
    {
        float remainingDistance = miniMapRoutesScript.MyCurrDestinationRemainingDistance();
        // Takes 4 units off the straight remaining distance. For example, 12.5 becomes 8.5, rounds
        // away from zero to 9, and shows "9". A distance under 4 shows as zero or a negative
        // number.
        remainingDistance = remainingDistance - 4f;
        var shownDistance = Mathf.FloorToInt((float)Math.Round(remainingDistance, MidpointRounding.AwayFromZero));
        currDestDistText.text = shownDistance.ToString(CultureInfo.InvariantCulture);
    }

    public void ActiveJobTaskDestReached()
    {
        if (MyGameController.instance.GetCurrentActivePlayerVehicle().GetCurrRouteDataSaver().GetAllCurrEndingRouteData().isReachedDestination)
        {
            Debug.Log("If got dest point");
            currRouteDestinationStatus = 1;
        }
        // Runs whether or not the destination was reached, so the route is always redrawn from the
        // vehicle's current position.
        ReCalculateCurrDestRoute();
    }

    void StopYardOrFuelPumpRouteNavigation()
    {
        if (miniMapRoutesScript.isCurrentlyShowingRoutes())
        {
            miniMapRoutesScript.StopCalculatingAndHideRotesToDestination();
        }
        goToNearestFuelPumpButton.gameObject.SetActive(false);
        goToNearestYardButton.gameObject.SetActive(false);
        // When the flag is parented to a destination, a zero local position keeps it on that
        // destination's pivot.
        taskDestFlag.localPosition = new Vector3(0f, 0f, 0f);
    }

    void GetNearestFuelPump()
    {
        Transform currentNearestFuelPump = null;

        int id = 0;
        float distanceSquared = 0f;
        for (int i = 0; i < AllFuelLocations.Length; i++)
        {
            // Offsets from the main camera are rotated by the minimap's rotMatrix, which keeps their
            // length, and the pump with the smallest squared length is kept. An empty array passes
            // null on.
            float x = (AllFuelLocations[i].position.x - MyGameController.instance.mainCamera.transform.position.x) *
                MyMinimapCamera.instance.rotMatrix.xx + (AllFuelLocations[i].position.z - MyGameController.instance.mainCamera.transform.position.z)
                * MyMinimapCamera.instance.rotMatrix.xy;
            // A pump only replaces the current pick when it is strictly closer, so the earlier
            // index wins a tie.
            float y = (AllFuelLocations[i].position.x - MyGameController.instance.mainCamera.transform.position.x) *
                      MyMinimapCamera.instance.rotMatrix.yx + (AllFuelLocations[i].position.z - MyGameController.instance.mainCamera.transform.position.z)
                      * MyMinimapCamera.instance.rotMatrix.yy;
                //it means that the checkpoint is near than the previous checkpoint
                if ((currentNearestFuelPump == null) || (distanceSquared > x * x + y * y))
                {
                    distanceSquared = x * x + y * y;
                    id = i;
                    currentNearestFuelPump = AllFuelLocations[i];
                }
        }

        if(miniMapRoutesScript.isCurrentlyShowingRoutes())
        {
            // Hides a route that is already showing; OrganizeMyRouteCalculation stops the route
            // search again before starting a new one.
            miniMapRoutesScript.StopCalculatingAndHideRotesToDestination();
        }

        GoingToFuelPumpOrYard(currentNearestFuelPump);
    }

    void GetNearestYardRoute()
    {
        Transform currentNearestYard = null;

        int id = 0;
        float distanceSquared = 0f;
        for (int i = 0; i < allYardsLocations.Length; i++)
        {
            // Same planar distance as for fuel pumps: the offset from the main camera is rotated
            // by the minimap's rotMatrix, and the smallest squared length is kept.
            float x = (allYardsLocations[i].position.x - MyGameController.instance.mainCamera.transform.position.x) * MyMinimapCamera.instance.rotMatrix.xx + (allYardsLocations[i].position.z - MyGameController.instance.mainCamera.transform.position.z) * MyMinimapCamera.instance.rotMatrix.xy;
            float y = (allYardsLocations[i].position.x - MyGameController.instance.mainCamera.transform.position.x) * MyMinimapCamera.instance.rotMatrix.yx + (allYardsLocations[i].position.z - MyGameController.instance.mainCamera.transform.position.z) * MyMinimapCamera.instance.rotMatrix.yy;
                //it means that the checkpoint is near than the previous checkpoint
                if ((currentNearestYard == null) || (distanceSquared > x * x + y * y))
                {
                    distanceSquared = x * x + y * y;
                    id = i;
                    currentNearestYard = allYardsLocations[i];
                }
        }

        if (miniMapRoutesScript.isCurrentlyShowingRoutes())
        {
            miniMapRoutesScript.StopCalculatingAndHideRotesToDestination();
        }

        GoingToFuelPumpOrYard(currentNearestYard);
    }

    void GoingToFuelPumpOrYard(Transform newTargetDest)
    {
        newFuelPumpOrYardDestPoint = newTargetDest;
        ConfirmNewFuelPumpOrYardDestination();
    }

    //when a fuel pump or yard are the active destination, and the complete button are being clicked we do this:
    void ConfirmNewFuelPumpOrYardDestination()
    {
        goToNearestFuelPumpButton.gameObject.SetActive(false);
        goToNearestYardButton.gameObject.SetActive(false);

        // The flag is detached, placed at the target's world position, then reparented. Assigning
        // a parent keeps the world position, so from then on the flag follows the target.
        taskDestFlag.parent = null;
        taskDestFlag.position = newFuelPumpOrYardDestPoint.position;
        taskDestFlag.parent = newFuelPumpOrYardDestPoint;

        currDestPoint = newFuelPumpOrYardDestPoint;

        // Without a saved job destination, the flag moves but no route or distance update is
        // requested.
        if (savedActiveJobDestPoint)
        {
            //we will start here the minimap routing calculation to the nearest destionation fom where the current driver vehicle are:
            miniMapRoutesScript.OrganizeMyRouteCalculation(currDestPoint);
            StartCoroutine(GetNewDestDistance());
        }
    }

    public void SetActiveJobNewDestination(Transform newDestPoint)
    {
        currDestPoint = newDestPoint;
        // Saving the job target here is what later allows fuel pump or yard routing in
        // ConfirmNewFuelPumpOrYardDestination.
        savedActiveJobDestPoint = currDestPoint;

        GetActiveJobRouteNow();
    }

    void GetActiveJobRouteNow()
    {
        //we will start here the minimap routing calculation to the nearest destionation fom where the current driver vehicle are:
        miniMapRoutesScript.OrganizeMyRouteCalculation(currDestPoint);
        StartCoroutine(GetNewDestDistance());
    }

    public void ReCalculateCurrDestRoute()
    {
        // Clears the shown route, hides the nearest-fuel and nearest-yard buttons and resets the
        // flag before anything is rebuilt.
        StopYardOrFuelPumpRouteNavigation();
        // Before a job or a fuel pump or yard is chosen there is nothing to route to.
        if (!currDestPoint)
        {
            return;
        }

        taskDestFlag.parent = null;
        taskDestFlag.position = currDestPoint.position;
        taskDestFlag.parent = currDestPoint;

        // Moves the route's starting point to the driver's position and restarts the search, so
        // each call replaces the previous route.
        miniMapRoutesScript.OrganizeMyRouteCalculation(currDestPoint);
        StartCoroutine(GetNewDestDistance());
    }

    IEnumerator GetNewDestDistance()
    {
        // The first refresh waits a random 0 to 1 seconds, and two more follow at 0.75 second
        // steps. The text is therefore refreshed three times within at most 2.5 seconds of the
        // route request.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.0f, 1.0f));
        UpdateCurrDestDistanceText();
        yield return new WaitForSeconds(0.75f);
        UpdateCurrDestDistanceText();
        yield return new WaitForSeconds(0.75f);
        UpdateCurrDestDistanceText();
    }

    void CheckButtons()
    {
        float distance = 0;
        Vector3 heading;
        float distanceSquared;
        // Computes the straight distance from the driver to the saved job destination through
        // GeneralNavMethods, with results in the three out values.
        GeneralNavMethods.instance.CalculateDistanceBetweenTwoPositions(playerDriver.position, savedActiveJobDestPoint.position, out heading, out distance,
            out distanceSquared);
    }
}
