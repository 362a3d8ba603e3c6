// Stand-in for the Gley Urban System package's CellData (one grid cell's waypoint lists). It sits here rather than in
// stubs/Gley because it holds SpawnWaypoint, which is in this folder of the game.
using System;

namespace Gley.UrbanSystem.Internal
{
    [Serializable]
    public class CellData
    {
        public int[] TrafficWaypoints = new int[0];
        public SpawnWaypoint[] TrafficSpawnWaypoints = new SpawnWaypoint[0];
        public int[] Intersections = new int[0];
        public int[] PedestrianWaypoints = new int[0];
        public SpawnWaypoint[] PedestrianSpawnWaypoints = new SpawnWaypoint[0];
    }
}
