using System.Collections;
using System.Collections.Generic;
using Sound;
using UnityEngine;

public partial class MyMinimapRoutes : MonoBehaviour
{
    //public because all waypoints will Add itself to "currentExistingWaypointsItems" list
    public static MyMinimapRoutes instance;
    [HideInInspector] public List<MyWayPoint> currentExistingWaypointsItems;
    [SerializeField] private Transform myWaypointPrefab;
    [SerializeField] private Transform myDriverT;
    [SerializeField] private Transform miniMapItemsObj;
    [SerializeField] private Material showRouteLineMat;
    private GameObject showRouteLineObj;
    private LineRenderer showRouteLine;
    [SerializeField] private float showRouteLineWith;
    private bool currentlyCalculatingRoute;
    private Coroutine routesCalculationCoroutine;
    private Transform startingPoint;
    private Transform destinationPoint;
    [SerializeField]private float startingHeightTolerance;
    private bool showIdOfConnectedWaypointsOfCurrentSelectedWaypoint;
    private int currentSelectedWaypoint;
    private bool showingEditionControls;
    private int currentToolEnabled;// 0 = none 1 = waypoints 2 = gizmos
    private bool isCurrentlyShowingRoute;
    private CurrentDisplayingRoute currentRouteBeingDisplayedAndAllYourData;

    //for test porpouses only:
    private bool startCalculationsDoneForTestDistances;

    /// <summary>
    /// Replaces the holder instead of clearing its lists, so a reference handed out earlier keeps
    /// the old route data.
    /// </summary>
    void ClearResetCurrRouteDataHolderClass()
    {
        currentRouteBeingDisplayedAndAllYourData = null;
        currentRouteBeingDisplayedAndAllYourData = new CurrentDisplayingRoute();
    }
    
    void Awake()
    {
        // The last instance to wake becomes the shared one.
        instance = this;

        ClearResetCurrRouteDataHolderClass();
    }

    void Start()
    {
        // Runs once. Waypoints registered after this point do not get their cached neighbour data
        // computed here.
        DoOrUpdateAllCacheCalcsOfAllWaypointsInCurrentExistingWaypointsItems();
    }

    void DoOrUpdateAllCacheCalcsOfAllWaypointsInCurrentExistingWaypointsItems()
    {
        // Requires a BoxCollider on this GameObject. It is enabled only while the waypoints
        // rebuild their caches.
        GetComponent<BoxCollider>().enabled = true;
        for (int i = 0; i < currentExistingWaypointsItems.Count; i++)
        {
            currentExistingWaypointsItems[i].DoOrUpdateAllCachedCalculationsWithNearbyWaypoints();
        }
        GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Incoming values of the ref parameters are ignored, because they are forwarded as out.
    /// </summary>
    void CalculateDistanceBetweenTwoPositionsAccordingToStartingFindMethod(Vector3 point1, Vector3 point2, ref Vector3 heading, ref float distance, ref float distanceSquared)
    {
        GeneralNavMethods.instance.CalculateDistanceBetweenTwoPositions(point1, point2, out heading, out distance, out distanceSquared);
    }

    /// <summary>
    /// Returns the registered waypoint nearest to the chosen point, or null when no waypoints are
    /// registered. It scans and sorts the whole list on every call.
    /// </summary>
    MyWayPoint GetBestWaypointMostCloserToStartingOrDestinationPoint(ReturnBestWaypointFor returnBestWaypointFor)
    {
        Transform pointToCalculateDistance;
        if (returnBestWaypointFor == ReturnBestWaypointFor.StartingPoint)
        {
            pointToCalculateDistance = startingPoint;
        }
        else
        {
            pointToCalculateDistance = destinationPoint;
        }

        //STEP 1 = we gather all the waypoints that currently exist:
        List<MyWayPoint> closestWaypoints = new List<MyWayPoint>();

        // Sorting works on a copy so the shared registry keeps its registration order.
        for (int k = 0; k < currentExistingWaypointsItems.Count; k++)
        {
            closestWaypoints.Add(currentExistingWaypointsItems[k]);
        }

        
        //STEP 2 = FROM THE ONES SELECTED ON THE FIRST STEP, WE GET THE ONE THAT HAVE THE SMALLER DISTANCE TO OUR STARTING POSITION:
        Vector3 heading = Vector3.zero;
        // Each comparison recomputes both distances rather than reading a cached key. Sorting 2000
        // waypoints takes about 22,000 comparisons, which means roughly 44,000 distance calls per
        // lookup.
        closestWaypoints.Sort((x, y) =>
        {
            float distance = 0f;
            float distanceSquared = 0f;
            CalculateDistanceBetweenTwoPositionsAccordingToStartingFindMethod(pointToCalculateDistance.transform.position, x.myPosition, ref heading, ref distance,
                ref distanceSquared);
            // As a side effect, every waypoint touched by the sort keeps in this field its
            // distance to whichever point was queried last.
            x.cacheCalcDistBetweenPointsDistance = distance;

            CalculateDistanceBetweenTwoPositionsAccordingToStartingFindMethod(pointToCalculateDistance.transform.position, y.myPosition, ref heading, ref distance,
                ref distanceSquared);
            y.cacheCalcDistBetweenPointsDistance = distance;

            return x.cacheCalcDistBetweenPointsDistance.CompareTo(y.cacheCalcDistBetweenPointsDistance);
        });
        

        //Return the closerPoint = the one whos are the waypoint that we are in formation to have the smaller distance to our point
        if (closestWaypoints.Count > 0)
        {
            return closestWaypoints[0];
        }

        //if no waypoint were get in the provious process, the GetBestWaypointMostCloserToStartingPoint now will be null
        return null;
    }

    /// <summary>
    /// Works only on fresh storage. If openWaypoints is already set, it returns NotCompleted
    /// without searching, so the caller creates new storage for every attempt.
    /// </summary>
    AStarProcessmentStatus GetSmallerPathOfFirstWaypointToLastWaypointUsingAStarAlgorithm(MyWayPoint bestFirstWaypoint, MyWayPoint bestLastWaypointFound
        , ref TempAStarProcessmentData storageForTemporaryDataOfThisProcessment)
    {
        if (storageForTemporaryDataOfThisProcessment.openWaypoints == null)
        {
            //THIS METHOD BELOW WILL GET THE BEST FIRST WAYPOINT FROM THE STARTING POINT (THE ONE THAT ARE CLOSEST TO THE STARTING POINT), LETS PASS IT TO START THE ROUTE SEARCH:
            storageForTemporaryDataOfThisProcessment.openWaypoints = new List<MyWayPoint>();
            storageForTemporaryDataOfThisProcessment.openWaypoints.Add(bestFirstWaypoint);
            // This caps the search at totalWaypoints + 1 selections. Reaching the cap, or emptying
            // the open list, reports NotFoundRoute.
            int count = 0;
            int totalWaypoints = currentExistingWaypointsItems.Count;

            while ((storageForTemporaryDataOfThisProcessment.openWaypoints.Count > 0) && count <= totalWaypoints)
            {
                count += 1;
                // The scan starts from the first open entry and keeps its cost; a cost of -1 is
                // treated as unset. Selection orders by accumulated cost from the start alone.
                MyWayPoint leastDistanced = storageForTemporaryDataOfThisProcessment.openWaypoints[0];
                
                //the waypoint we are checking needs to be the closest to where the droper wants to go
                for (int n = 0; n < storageForTemporaryDataOfThisProcessment.openWaypoints.Count; n++)
                {
                    bool updateLeastDistanced = false;
                    if (storageForTemporaryDataOfThisProcessment.openWaypoints[n].myDistToStartFromLeastCost != -1)
                    {
                        if ((leastDistanced.myDistToStartFromLeastCost == -1) ||    //if even not started, we need to start updating with the first data processed
                            (storageForTemporaryDataOfThisProcessment.openWaypoints[n].myDistToStartFromLeastCost < leastDistanced.myDistToStartFromLeastCost))    
                        {
                            //if this one is smaller than the previous checked, make it overrrite:
                            updateLeastDistanced = true;
                        }
                    }

                    if (updateLeastDistanced)
                    {
                        leastDistanced = storageForTemporaryDataOfThisProcessment.openWaypoints[n];
                    }
                }

                //when the current point is the target where the driver wants to go
                if (leastDistanced == bestLastWaypointFound)
                {
                    //return the final result/complete path:
                    List<MyWayPoint> waypointsOfRoute = new List<MyWayPoint>();
                    
                    waypointsOfRoute = CalculateFinalPath(ref leastDistanced);
                    storageForTemporaryDataOfThisProcessment.waypointsOfRoute = waypointsOfRoute;

                    return AStarProcessmentStatus.FoundRoute;
                }

                //move the currently least distanced point to the closed list
                if (storageForTemporaryDataOfThisProcessment.closedWaypoints == null)
                {
                    storageForTemporaryDataOfThisProcessment.closedWaypoints = new List<MyWayPoint>();
                }

                // Moving it to the closed list before expanding it makes the neighbour loop skip
                // links that point back to it.
                storageForTemporaryDataOfThisProcessment.closedWaypoints.Add(leastDistanced);
                storageForTemporaryDataOfThisProcessment.openWaypoints.Remove(leastDistanced);

                //update all the neighbors of the current point
                if (leastDistanced.myNearbyWaypoints == null)
                {
                    // The caller retries NotCompleted on the next frame with new storage.
                    Debug.LogError("ProtoAnimalApV2Minimap script ERROR: leastDistanced.connectedWaypoints list is NULL for some reason");
                    return AStarProcessmentStatus.NotCompleted;
                }

                //we are cheking all the wayspoints that are allowed to be connected to the current waypoint
                for (int i = 0; i < leastDistanced.myNearbyWaypoints.Count; i++)
                {
                    //if this waypoint already are on the closed list, no need to process them again during this iteration:
                    if (storageForTemporaryDataOfThisProcessment.closedWaypoints.Contains(leastDistanced.myNearbyWaypoints[i]))
                    {
                        continue;
                    }

                    if (!storageForTemporaryDataOfThisProcessment.openWaypoints.Contains(leastDistanced.myNearbyWaypoints[i]))
                    {
                        storageForTemporaryDataOfThisProcessment.openWaypoints.Add(leastDistanced.myNearbyWaypoints[i]);
                        leastDistanced.myNearbyWaypoints[i].parent = leastDistanced;
                        // The step cost is the straight-line distance between transforms. The
                        // target estimate below goes through GeneralNavMethods using myPosition
                        // instead.
                        leastDistanced.myNearbyWaypoints[i].myDistToStartFromLeastCost = leastDistanced.myDistToStartFromLeastCost +
                             Vector3.Distance(leastDistanced.myNearbyWaypoints[i].transform.position, leastDistanced.transform.position);

                        Vector3 heading = Vector3.zero;
                        float distance = 0f;
                        float distanceSquared = 0f;

                        CalculateDistanceBetweenTwoPositionsAccordingToStartingFindMethod(leastDistanced.myNearbyWaypoints[i].myPosition,
                            destinationPoint.transform.position, ref heading, ref distance, ref distanceSquared);
                        leastDistanced.myNearbyWaypoints[i].myDistanceToTarget = distance;
                    }
                    else
                    {
                        // Already open: it takes this waypoint as parent only when the way through it is shorter.
                        if (leastDistanced.myDistToStartFromLeastCost + Vector3.Distance(leastDistanced.myNearbyWaypoints[i].transform.position,
                            leastDistanced.transform.position) < leastDistanced.myNearbyWaypoints[i].myDistToStartFromLeastCost)
                        {
                            leastDistanced.myNearbyWaypoints[i].parent = leastDistanced;
                            leastDistanced.myNearbyWaypoints[i].myDistToStartFromLeastCost = leastDistanced.myDistToStartFromLeastCost +
                                Vector3.Distance(leastDistanced.myNearbyWaypoints[i].transform.position, leastDistanced.transform.position);

                            Vector3 heading = Vector3.zero;
                            float distance = 0f;
                            float distanceSquared = 0f;

                            CalculateDistanceBetweenTwoPositionsAccordingToStartingFindMethod(leastDistanced.myNearbyWaypoints[i].myPosition,
                                destinationPoint.transform.position, ref heading, ref distance, ref distanceSquared);
                            leastDistanced.myNearbyWaypoints[i].myDistanceToTarget = distance;
                        }
                    }
                }
            }

            //return error data, no allowed route by A*:
            return AStarProcessmentStatus.NotFoundRoute;
        }

        return AStarProcessmentStatus.NotCompleted;
    }

    IEnumerator RotesCalculationAndRenderizationRoutine()
    {
        //PROTECTION SO THAT USERS DONT TRY TO CALCULATE BUT THEN MOVE THE CAR IN THE MINIMAP, MEANWHILE THE CODE IS GETTING THE NEAREST NODES TO THE VEHICLE::
        Vector3 startingPointPosition;
        startingPointPosition = startingPoint.transform.localPosition;

        // Checked once on entry. StartCoroutine runs this synchronously up to the first yield.
        if (currentlyCalculatingRoute)
        {

            //STEP 1:
            //THIS METHOD BELOW WILL GET THE BEST FIRST WAYPOINT FROM OUR STARTING POSITION (THE ONE THAT ARE CLOSEST TO OUR STARTING POSITION), LETS PASS IT TO START THE ROUTE SEARCH:
            MyWayPoint bestWaypoint = GetBestWaypointMostCloserToStartingOrDestinationPoint(ReturnBestWaypointFor.StartingPoint);
            if (bestWaypoint == default(MyWayPoint))
            {
                //ADDED NOW ON 03.19.2021 FOR THE "NO ROUTE CAN BE GENERATED" BUG:
                isCurrentlyShowingRoute = false;
                currentlyCalculatingRoute = false;
                currentRouteBeingDisplayedAndAllYourData.isThisRouteHasSomeProblemToBeCalculated = true;

                startingPointPosition = startingPoint.transform.position;
                
                // Both branches end the search the same way; the 35-unit height only chooses the
                // log message.
                if (startingPointPosition.y > 35f)
                {
                    Debug.Log("This Starting point looks failed, heigth is too high");
                }
                else
                {
                    Debug.Log("No route can be generated with the current starting point");
                }
                yield break;
            }

            startingPointPosition = startingPoint.transform.localPosition;
            Vector3 bestStartPositionPosition;
            bestStartPositionPosition = bestWaypoint.transform.localPosition;

            Vector3 destinationPointPosition;
            destinationPointPosition = destinationPoint.localPosition;
            
            // Both values are local positions, each relative to its own parent. With a destination
            // y of 10 and a tolerance of 2, the nearest start waypoint must lie between 8 and 12.
            if (bestStartPositionPosition.y < destinationPointPosition.y - startingHeightTolerance || bestStartPositionPosition.y >
                destinationPointPosition.y + startingHeightTolerance)
            {
                isCurrentlyShowingRoute = false;
                currentlyCalculatingRoute = false;
                currentRouteBeingDisplayedAndAllYourData.isThisRouteHasSomeProblemToBeCalculated = true;
                Debug.Log("Your current location is in a different platform or sub terrain, so no route can be generated between current location and destination");
                yield break;
            }
            

            //THIS METHOD BELOW WILL GET THE BEST LAST WAYPOINT FROM OUR DESTINATION POSITION (THE ONE THAT ARE CLOSEST TO OUR DESTINATION POSITION), LETS PASS IT TO START THE ROUTE SEARCH:
            MyWayPoint bestLastWaypointFound = GetBestWaypointMostCloserToStartingOrDestinationPoint(ReturnBestWaypointFor.DestinationPoint);
            if (bestLastWaypointFound == default(MyWayPoint))
            {
                //ADDED NOW ON 03.19.2021 FOR THE "NO ROUTE CAN BE GENERATED" BUG:
                isCurrentlyShowingRoute = false;
                currentlyCalculatingRoute = false;
                currentRouteBeingDisplayedAndAllYourData.isThisRouteHasSomeProblemToBeCalculated = true;
                Debug.Log("No route can be generated with the current destionation");
                yield break;
            }
            

            //STEP 2
            //WAITE 1 FRAME HERE, INSTEAD OF PUTTING ALL ROUTE CALCULATIN IN A SINGLE FRAME, WE WAITE 1 FRAME BEFORE CALCULATING THE PATH, IT WILL HELP THE GAME
            //TO NOT FREEZE FOR SOME FRAMES BECAUSE TO GET THE CORRECT PATH, WE NEED TO CALCULATE THE DISTANCE AT EVERY POSIBLE CONECTED WAYPOINTS AT A TIME, THIS CAN BE
            //USEFULL IF WE HAVE AROUND 2000 OR MORE WAYPOINTS 
            int frameWait = 0;
            // The body runs once, because the inner loop exits only through yield break.
            while (frameWait != 1)
            {
                frameWait += 1;
                
                //AND HERE THE FINAL STETP THATS FIND THE SMALLER PATH USING A ASTAR ALGORITHM, IT WILL GIVE THE CORRECT ANSWER IF THE ROUTE IS POSIBLE, OR FAIL IF NOT:
                TempAStarProcessmentData storageForTemporaryDataOfThisProcessment = null;
                while (true)
                {
                    // Fresh storage is needed for each attempt; the search method refuses storage
                    // that already holds an open list.
                    storageForTemporaryDataOfThisProcessment = new TempAStarProcessmentData();
                    AStarProcessmentStatus processmentStatus = GetSmallerPathOfFirstWaypointToLastWaypointUsingAStarAlgorithm(bestWaypoint,
                        bestLastWaypointFound, ref storageForTemporaryDataOfThisProcessment);
                
                    // The result is handled one frame after the search at the earliest.
                    yield return null;
                    
                    if (processmentStatus == AStarProcessmentStatus.NotCompleted)
                    {
                        continue;
                    }
                    else if (processmentStatus == AStarProcessmentStatus.NotFoundRoute)
                    {
                        isCurrentlyShowingRoute = false;
                        currentlyCalculatingRoute = false;
                        currentRouteBeingDisplayedAndAllYourData.isThisRouteHasSomeProblemToBeCalculated = true;
                        Debug.Log("Route Error, no route from start to end");
                        yield break;
                    }
                    else
                    {
                        //Starts generating the final route data:
                        isCurrentlyShowingRoute = true;
                        currentlyCalculatingRoute = false;

                        //FINNALY THIS WILL GENERATE THE FINAL COMPLETED LINE THAT CAN BE RENDERIZED ON THE MINIMAP CAMERA:
                        //GENERATE LINE:

                        float totalDistanceOfRouteSinceStartPointToDestination = 0;
                        
                        showRouteLineObj = new GameObject();
                        showRouteLineObj.name = "ShowRouteLine";
                        showRouteLineObj.transform.SetParent(miniMapItemsObj, false);
                        showRouteLine = showRouteLineObj.AddComponent<LineRenderer>();
                        showRouteLine.material = showRouteLineMat;
                        showRouteLine.startWidth = showRouteLineWith;
                        showRouteLine.endWidth = showRouteLineWith;
                        // Slot 0 holds the vehicle and slot i+1 holds route entry i. An empty
                        // route leaves a single point.
                        showRouteLine.positionCount = storageForTemporaryDataOfThisProcessment.waypointsOfRoute.Count + 1;
                        
                        // The vehicle point is drawn 16 units below its world position.
                        showRouteLine.SetPosition(0, new Vector3(startingPoint.position.x, startingPoint.position.y - 16f,
                            startingPoint.position.z));

                        //ADDED THIS BELOW NOW ON 03.20.2021 FOR THE "NO ROUTE CAN BE GENERATED" BUG:
                        if (storageForTemporaryDataOfThisProcessment.waypointsOfRoute.Count > 0)
                        {
                            for (int i = 0; i < storageForTemporaryDataOfThisProcessment.waypointsOfRoute.Count; i++)
                            {
                                MyWayPoint currWaypoint = storageForTemporaryDataOfThisProcessment.waypointsOfRoute[i];
                                Vector3 currWaypointPos = currWaypoint.transform.localPosition;

                                // The first route entry adds no distance or id; its line point follows the vehicle's.
                                if (i > 0)
                                {
                                    if (i == storageForTemporaryDataOfThisProcessment.waypointsOfRoute.Count - 1)
                                    {
                                        //if we got the final waypoint to target close to the destination point, but it still having big distance from it, we place the line starting from the found last waypoint but ending in the real destination point position,
                                        //for performance reasons, we wont seek for another waypoint to be process by following the waypoint chain of waypoints until the final destination point transform.position
                                        currWaypointPos = destinationPoint.position;
                                    }
                                    else
                                    {
                                        // Only legs between consecutive route waypoints before the
                                        // last entry are summed. Legs of 5, 7 and 9 over four
                                        // waypoints give 12, because the leg into the destination
                                        // is not added.
                                        totalDistanceOfRouteSinceStartPointToDestination += Vector3.Distance(storageForTemporaryDataOfThisProcessment.
                                            waypointsOfRoute[i - 1].transform.position, currWaypoint.transform.position);
                                    }
                                    currentRouteBeingDisplayedAndAllYourData.waypointsIdsThatMakeUpThisRoute.Add(currWaypoint.myId);
                                    currentRouteBeingDisplayedAndAllYourData.positionsThatMakeUpThisRoute.Add(currWaypointPos);
                                }
                                showRouteLine.SetPosition(i + 1, currWaypointPos);
                            }
                        }
                        else
                        {
                            // The holder is replaced with a new instance, so any data gathered so
                            // far is dropped before the problem flag is set.
                            ClearResetCurrRouteDataHolderClass();
                            
                            currentRouteBeingDisplayedAndAllYourData.isThisRouteHasSomeProblemToBeCalculated = true;
                        }
                        
                        //ALSO I NEED TO ADD THE STARTING AND ENDING POSITION AT THIS LIST. DUE PERFORMANCE WE DONT NEED TO DO THE SAME WITH THE CURVES
                        if (!currentRouteBeingDisplayedAndAllYourData.isThisRouteHasSomeProblemToBeCalculated)
                        {
                            // The start is stored in world space at index 0, ahead of the local
                            // positions added in the loop.
                            currentRouteBeingDisplayedAndAllYourData.positionsThatMakeUpThisRoute.Insert(0,
                                new Vector3(startingPoint.position.x, startingPoint.position.y, startingPoint.position.z));
                            currentRouteBeingDisplayedAndAllYourData.waypointsIdsThatMakeUpThisRoute.Insert(0, storageForTemporaryDataOfThisProcessment.
                                waypointsOfRoute[0].myId);
                        }

                        // Written even for a problem route, in which case it stays 0.
                        currentRouteBeingDisplayedAndAllYourData.totalDistanceOfRouteSinceStartPointToDestination = totalDistanceOfRouteSinceStartPointToDestination;

                        // The closed list is still null when the start waypoint was itself the
                        // target.
                        storageForTemporaryDataOfThisProcessment.closedWaypoints?.Clear();
                        storageForTemporaryDataOfThisProcessment.openWaypoints.Clear();
                        storageForTemporaryDataOfThisProcessment.waypointsOfRoute.Clear();

                        yield break;
                    }
                }
            }
        }

        // Reached only when no calculation was pending at entry.
        yield return null;
    }

    public bool isCurrentlyShowingRoutes()
    {
        return isCurrentlyShowingRoute;
    }

    /// <summary>
    /// Any running or displayed route is stopped first, so only one line object exists at a time.
    /// </summary>
    public void StartCalculatingAndShowRotesToDestination()
    {
        //NEW ADDED WHEN FIXING THE "NO ROUTE CAN BE GENERATED" BUG, 03.19.2021:
        if ((currentlyCalculatingRoute) || (isCurrentlyShowingRoute))
        {
            //clear old route path
            StopCalculatingAndHideRotesToDestination();
        }

        ClearResetCurrRouteDataHolderClass();

        currentlyCalculatingRoute = true;
        routesCalculationCoroutine = StartCoroutine(RotesCalculationAndRenderizationRoutine());
    }
    
    public void StopCalculatingAndHideRotesToDestination()
    {
        isCurrentlyShowingRoute = false;
        currentlyCalculatingRoute = false;
        // A search still waiting a frame ends here, so it draws no second line.
        if (routesCalculationCoroutine != null)
        {
            StopCoroutine(routesCalculationCoroutine);
        }
        Destroy(showRouteLineObj);
        ClearResetCurrRouteDataHolderClass();
    }

    /// <summary>
    /// While a route is still calculating, this returns a holder that may not be filled yet.
    /// </summary>
    public CurrentDisplayingRoute GetCurrentGeneratedRouteIfIsCalculingAndShowingRoutes()
    {
        if ((isCurrentlyShowingRoute) || (currentlyCalculatingRoute))
        {
            return currentRouteBeingDisplayedAndAllYourData;
        }

        return null;
    }

    //this method will return the current distance of the current destination from the actual player position
    public float MyCurrDestinationRemainingDistance()
    {
        float distance = 0;
        Vector3 heading = Vector3.zero;
        float distanceSquared = 0f;

        // This is the straight-line distance to the destination, not the length along the route.
        // It requires a destination to be set.
        CalculateDistanceBetweenTwoPositionsAccordingToStartingFindMethod(myDriverT.transform.position,
            destinationPoint.transform.position, ref heading, ref distance,
            ref distanceSquared);
        
        return distance;
    }

    public void OrganizeMyRouteCalculation(Transform newDestinationPoint)
    {
        if (!startingPoint)
        {
            startingPoint = myWaypointPrefab;
        }
        // startingPoint is replaced by myDriverT in MyRouteDistCalculationTest below.
        startingPoint.transform.position = myDriverT.position;

        ClearResetCutAllRouteCachesOptimized();

        destinationPoint = newDestinationPoint;

        MyRouteDistCalculationTest(myDriverT, newDestinationPoint);
    }

    /// <summary>
    /// (0,0,0) and (10,4,-2) give (5,2,-1).
    /// </summary>
    static Vector3 GetHalfPositionBetweenTwoPoints(Vector3 pointA, Vector3 pointB)
    {
        //pointA.x gets the starting X position
        //pointB.x - pointA.x gets me the total distance to it
        ///2 I had to get the half distance
        //+pointA.x after I did the half distance to it we add the original distance point to get half distance from it

        return new Vector3((pointB.x - pointA.x) / 2 + pointA.x , (pointB.y - pointA.y) / 2 + pointA.y, (pointB.z - pointA.z) / 2 + pointA.z);
    }

    /// <summary>
    /// Stops the current route before assigning the points, so the new search never uses a stale
    /// line or holder.
    /// </summary>
    public void MyRouteDistCalculationTest(Transform newStartingPoint, Transform newDestinationPoint)
    {
        StopCalculatingAndHideRotesToDestination();

        startingPoint = newStartingPoint;
        destinationPoint = newDestinationPoint;

        startCalculationsDoneForTestDistances = true;

        StartCalculatingAndShowRotesToDestination();
    }
    
    void CalculateRouteForTestDistances()
    {
        startCalculationsDoneForTestDistances = false;

        ClearResetCutAllRouteCachesOptimized();

        Vector3 pos = GetHalfPositionBetweenTwoPoints(myDriverT.transform.position, destinationPoint.transform.position);
        float dir = CalculateBearingNew(myDriverT.transform.position, destinationPoint.transform.position);
    }

    /// <summary>
    /// Per-attempt storage; each list stays null until the search needs it.
    /// </summary>
    public class TempAStarProcessmentData
    {
        public List<MyWayPoint> openWaypoints;
        public List<MyWayPoint> closedWaypoints;
        public List<MyWayPoint> waypointsOfRoute;
    }

    /// <summary>
    /// The ids and positions are filled together, one entry per route point, plus the start
    /// inserted at the front.
    /// </summary>
    public class CurrentDisplayingRoute
    {
        public bool isThisRouteHasSomeProblemToBeCalculated;
        public List<Vector3> positionsThatMakeUpThisRoute = new List<Vector3>();
        public List<int> waypointsIdsThatMakeUpThisRoute = new List<int>();
        public float totalDistanceOfRouteSinceStartPointToDestination;
    }

    private enum ReturnBestWaypointFor
    {
        StartingPoint = 0,
        DestinationPoint = 1
    }

    private enum AStarProcessmentStatus
    {
        NotCompleted = 0,
        FoundRoute = 1,
        NotFoundRoute = 2
    }
}
