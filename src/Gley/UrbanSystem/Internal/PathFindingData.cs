/*
 * Keeps the serialized array of path-finding waypoints that SetPathFindingWaypoints installs. A
 * null or empty array counts as invalid, and the agent types allowed on a waypoint are read by
 * indexing that array directly.
 */
using UnityEngine;

namespace Gley.UrbanSystem.Internal
{
    /// <summary>
    /// Holds path finding data.
    /// </summary>
    public class PathFindingData : MonoBehaviour
    {
        [SerializeField] private PathFindingWaypoint[] _allPathFindingWaypoints;
        public PathFindingWaypoint[] AllPathFindingWaypoints
        {
            get => _allPathFindingWaypoints;
        }

        public void SetPathFindingWaypoints(PathFindingWaypoint[] waypoints)
        {
            _allPathFindingWaypoints = waypoints;
        }

        internal bool IsValid(out string error)
        {
            if (_allPathFindingWaypoints == null || _allPathFindingWaypoints.Length == 0)
            {
                error = "Gley Urban System : Map city has no path finding data. Please create the map first";
                return false;
            }
            error = null;
            return true;
        }

        /// <summary>
        /// The index must lie inside the array. The waypoint's own array is returned, so changes to
        /// it affect the stored data.
        /// </summary>
        internal int[] GetAllowedAgents(int waypointIndex)
        {
            return _allPathFindingWaypoints[waypointIndex].AllowedAgentTypes;
        }
    }
}
