using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The waypoint table and the per-search helpers of the route finder.
/// </summary>
public partial class MyMinimapRoutes
{
    //indexed by MyWayPoint.thisWaypointId:
    public MyWayPoint[] wayPointsArray;

    /// <summary>
    /// Follows the parent links from the target back to the start waypoint (whose parent is null)
    /// and returns the waypoints in start to target order.
    /// </summary>
    List<MyWayPoint> CalculateFinalPath(ref MyWayPoint lastWaypointOfRoute)
    {
        List<MyWayPoint> finalPath = new List<MyWayPoint>();
        MyWayPoint currWaypoint = lastWaypointOfRoute;
        while (currWaypoint != null && finalPath.Count <= currentExistingWaypointsItems.Count)
        {
            finalPath.Insert(0, currWaypoint);
            currWaypoint = currWaypoint.parent;
        }
        return finalPath;
    }

    void ClearResetCutAllRouteCachesOptimized()
    {
        for (int i = 0; i < currentExistingWaypointsItems.Count; i++)
        {
            currentExistingWaypointsItems[i].ResetAllRuntimeCacheVariablesOfThisWaypoint();
        }
    }

    /// <summary>
    /// Bearing from one point to the other in degrees, 0 to 360, clockwise from +z.
    /// </summary>
    float CalculateBearingNew(Vector3 fromPoint, Vector3 toPoint)
    {
        return (Mathf.Atan2(toPoint.x - fromPoint.x, toPoint.z - fromPoint.z) * Mathf.Rad2Deg + 360f) % 360f;
    }
}
