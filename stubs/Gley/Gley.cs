// Stand-in for the Gley Traffic System / Urban System package types that the game's Gley data files name: plain
// data holders (the package's runtime is not here). CellData lives in src/Gley, beside SpawnWaypoint, which it holds.
using System;
using UnityEngine;

namespace Gley.TrafficSystem
{
    public class VehicleBehaviour { }

    [Serializable]
    public class CarType { }
}

namespace Gley.UrbanSystem.Internal
{
    public class Area
    {
        public Vector3 Center;
        public float Extents;
    }

    [Serializable]
    public class PathFindingWaypoint
    {
        public int[] AllowedAgentTypes;
    }
}
