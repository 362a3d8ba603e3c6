/*
 * Stores one node of a waypoint graph kept by MyMinimapRoutes, where ids serve as indices into
 * that class's wayPointsArray. The serialized part is a list of connected ids plus a parallel
 * array of integer travel costs; every connect, disconnect or delete edits the list and then
 * recomputes the array, so the two stay the same length. The non-serialized part is filled at
 * runtime: DoOrUpdateAllCachedCalculationsWithNearbyWaypoints turns the ids into direct references
 * while skipping deleted nodes, and ResetAllRuntimeCacheVariablesOfThisWaypoint clears the
 * per-search values between searches.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyWayPoint : MonoBehaviour
{

	[HideInInspector] public int thisWaypointId;

	[HideInInspector] public bool thisWaypointIsDeleted;

	/// <summary>
	/// Each id is an index into wayPointsArray, and the connect methods keep at most one entry per
	/// id.
	/// </summary>
	[HideInInspector] public List<int> connectedWaypointsIds;

	/// <summary>
	/// Entry x is the rounded distance to the waypoint at connectedWaypointsIds[x], so both must
	/// keep the same length and order.
	/// </summary>
	[HideInInspector] public int[] movementCostOfThisWaypointToEachConnectedWaypointOfThis;

	[HideInInspector] public int gCostOfOriginToThisWaypoint;
	[HideInInspector] public int hCostOfThisWaypointToDestination;
	[HideInInspector] public int fCostTotalOfThisWaypointGplusH;
	[HideInInspector] public int idOfWaypointParentOfThisWaypoint;

	/// <summary>
	/// Runtime graph for the route search, built by DoOrUpdateAllCachedCalculationsWithNearbyWaypoints.
	/// </summary>
	public int myId { get { return thisWaypointId; } }
	[System.NonSerialized] public Vector3 myPosition;
	[System.NonSerialized] public List<MyWayPoint> myNearbyWaypoints;
	[System.NonSerialized] public MyWayPoint parent;
	[System.NonSerialized] public float myDistToStartFromLeastCost;
	[System.NonSerialized] public float myDistanceToTarget;
	[System.NonSerialized] public float cacheCalcDistBetweenPointsDistance;

	/// <summary>
	/// Every active waypoint adds itself to the route finder's list before the finder's Start
	/// builds the neighbour caches; the finder's own Awake may not have run yet.
	/// </summary>
	void Awake()
	{
		FindObjectOfType<MyMinimapRoutes>().currentExistingWaypointsItems.Add(this);
	}

	public void DoOrUpdateAllCachedCalculationsWithNearbyWaypoints()
	{
		// Position is captured here, so if the waypoint moves later, myPosition stays stale until
		// this method runs again.
		myPosition = transform.position;
		myNearbyWaypoints = new List<MyWayPoint>();
		for (int x = 0; x < connectedWaypointsIds.Count; x++)
		{
			// A one-way link from this node to a deleted one is never cleaned up by the deletion,
			// so this flag check is what keeps such nodes out of the runtime neighbour list.
			if (!MyMinimapRoutes.instance.wayPointsArray[connectedWaypointsIds[x]].thisWaypointIsDeleted)
			{
				myNearbyWaypoints.Add(MyMinimapRoutes.instance.wayPointsArray[connectedWaypointsIds[x]]);
			}
		}
	}

	public void UpdateAllCostsOfThisWaypointToEachConnectedWaypointOfThis(MyMinimapRoutes minimapRoutesInstance)
	{
		int totalConnectedWaypoints = connectedWaypointsIds.Count;
		movementCostOfThisWaypointToEachConnectedWaypointOfThis = new int[totalConnectedWaypoints];
		for (int x = 0; x < totalConnectedWaypoints; x++)
		{
			// Mathf.RoundToInt rounds halves to the even integer, so 7.6 gives 8, 2.5 gives 2 and
			// 3.5 gives 4.
			int calculatedDistances = Mathf.RoundToInt(
				Vector3.Distance(transform.position,
				 minimapRoutesInstance.wayPointsArray[connectedWaypointsIds[x]].transform.position));

			movementCostOfThisWaypointToEachConnectedWaypointOfThis[x] = calculatedDistances;
		}
	}

	public void ConnectThisWaypointToOtherWaypointTwoWay(
		MyMinimapRoutes minimapRoutesInstance, int idOfWaypointToConnectThis)
	{
		// Each side is checked on its own, so an existing one-way link becomes two-way without a
		// duplicate entry. Only a side whose list changed gets its costs recomputed.
		if (!connectedWaypointsIds.Contains(idOfWaypointToConnectThis))
		{
			connectedWaypointsIds.Add(idOfWaypointToConnectThis);
			UpdateAllCostsOfThisWaypointToEachConnectedWaypointOfThis(minimapRoutesInstance);
		}
		if (!minimapRoutesInstance.wayPointsArray[idOfWaypointToConnectThis].connectedWaypointsIds.Contains(thisWaypointId))
		{
			minimapRoutesInstance.wayPointsArray[idOfWaypointToConnectThis].connectedWaypointsIds.Add(thisWaypointId);
			minimapRoutesInstance.wayPointsArray[idOfWaypointToConnectThis].UpdateAllCostsOfThisWaypointToEachConnectedWaypointOfThis(minimapRoutesInstance);
		}
	}

	public void ConnectThisWaypointToOtherWaypointOneWay(
		MyMinimapRoutes minimapRoutesInstance, int idOfWaypointToConnectThis)
	{
		if (!connectedWaypointsIds.Contains(idOfWaypointToConnectThis))
		{
			connectedWaypointsIds.Add(idOfWaypointToConnectThis);
			UpdateAllCostsOfThisWaypointToEachConnectedWaypointOfThis(minimapRoutesInstance);
		}
	}

	public void DisconnectThisWaypointFromOtherWaypoint(
		MyMinimapRoutes minimapRoutesInstance, int idOfWaypointToDisconnectFromThis)
	{
		if (connectedWaypointsIds.Contains(idOfWaypointToDisconnectFromThis))
		{
			// The Contains check guarantees that FindIndex finds an entry, and because connecting
			// never duplicates an id, removing the first match removes the whole link.
			connectedWaypointsIds.RemoveAt
				(connectedWaypointsIds.FindIndex(
				x => x == idOfWaypointToDisconnectFromThis));
			UpdateAllCostsOfThisWaypointToEachConnectedWaypointOfThis(minimapRoutesInstance);
		}
		// The reverse link is removed even when only the other side held it, so this also undoes a
		// one-way link made from the other waypoint.
		if (minimapRoutesInstance.wayPointsArray[idOfWaypointToDisconnectFromThis].connectedWaypointsIds.Contains(thisWaypointId))
		{
			minimapRoutesInstance.wayPointsArray[idOfWaypointToDisconnectFromThis].connectedWaypointsIds.RemoveAt
				(minimapRoutesInstance.wayPointsArray[idOfWaypointToDisconnectFromThis].connectedWaypointsIds.FindIndex
				(x => x == thisWaypointId));
			minimapRoutesInstance.wayPointsArray[idOfWaypointToDisconnectFromThis].
				UpdateAllCostsOfThisWaypointToEachConnectedWaypointOfThis(minimapRoutesInstance);

		}
	}

	public void DeleteAndDisableThisWaypoint(MyMinimapRoutes minimapRoutesInstance)
	{
		// Only neighbours listed here are cleaned. A waypoint holding a one-way link to this one
		// keeps the id and is left out later only through thisWaypointIsDeleted.
		if (connectedWaypointsIds.Count > 0)
		{
			for (int x = 0; x < connectedWaypointsIds.Count; x++)
			{
				if (minimapRoutesInstance.wayPointsArray[connectedWaypointsIds[x]].connectedWaypointsIds.Contains(thisWaypointId))
				{
					minimapRoutesInstance.wayPointsArray[connectedWaypointsIds[x]].connectedWaypointsIds.RemoveAt(
						 minimapRoutesInstance.wayPointsArray[connectedWaypointsIds[x]].connectedWaypointsIds.FindIndex(x => x == thisWaypointId));

					minimapRoutesInstance.wayPointsArray[connectedWaypointsIds[x]].
						UpdateAllCostsOfThisWaypointToEachConnectedWaypointOfThis(minimapRoutesInstance);
				}
			}
			connectedWaypointsIds.Clear();
		}

		// The node is flagged and deactivated rather than destroyed, so the object still exists
		// for any id that refers to it.
		thisWaypointIsDeleted = true;
		gameObject.SetActive(false);
	}

	public void ResetAllRuntimeCacheVariablesOfThisWaypoint()
	{
		// Only the per-search values are cleared. myPosition, myNearbyWaypoints and the connection
		// data are kept, so a new search can reuse the neighbour lists that were already built.
		gCostOfOriginToThisWaypoint = 0;
		hCostOfThisWaypointToDestination = 0;
		fCostTotalOfThisWaypointGplusH = 0;
		idOfWaypointParentOfThisWaypoint = 0;
		parent = null;
		myDistToStartFromLeastCost = 0;
		myDistanceToTarget = 0;
	}
}
