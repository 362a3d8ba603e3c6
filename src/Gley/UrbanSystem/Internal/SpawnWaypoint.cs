/*
 * Pairs a waypoint index with the agent type ids allowed to spawn there and a priority, all set
 * only by the constructor. GridData keeps a spawn waypoint for an agent when AllowedAgents
 * contains that agent's type.
 */
using System;
using UnityEngine;

namespace Gley.UrbanSystem.Internal
{
    /// <summary>
    /// Stores the waypoint where an agent may spawn/despawn regardless playing mode.
    /// </summary>
    [Serializable]
    public struct SpawnWaypoint
    {
        [SerializeField] private int[] _allowedAgents;
        [SerializeField] private int _waypointIndex;
        [SerializeField] private int _priority;

        public readonly int[] AllowedAgents => _allowedAgents;
        public readonly int WaypointIndex => _waypointIndex;
        public readonly int Priority => _priority;

        public SpawnWaypoint(int waypointIndex, int[] allowedVehicles, int priority)
        {
            _waypointIndex = waypointIndex;
            _allowedAgents = allowedVehicles;
            _priority = priority;
        }
    }
}
