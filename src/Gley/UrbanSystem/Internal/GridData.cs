/*
 * Keeps a city's spatial index: a grid of cells, each holding traffic and pedestrian waypoint
 * indices, spawn waypoints and intersection indices, stored as rows of cells beside the grid's
 * corner position and integer cell size. SetGridData installs these three values, and every lookup
 * then turns a world position into a row index from x and a column index from z, both measured
 * from the corner. Queries around a position read the position's own cell plus the neighbours that
 * GetCellNeighbors yields, and concatenate their contents into fresh lists. The Add methods grow
 * one cell's arrays by a single entry, skipping values that cell already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gley.UrbanSystem.Internal
{
    /// <summary>
    /// Holds the City grid.
    /// </summary>
    public class GridData : MonoBehaviour
    {
        /// <summary>
        /// Side length of a square cell in world units, and the divisor in every position-to-index
        /// conversion.
        /// </summary>
        [SerializeField] private int _gridCellSize;
        /// <summary>
        /// World position of the grid's low-x, low-z corner. Only its x and z are read, and cell
        /// (0,0) starts here.
        /// </summary>
        [SerializeField] private Vector3 _gridCorner;
        /// <summary>
        /// Rows indexed by the x axis, each holding cells indexed by z.
        /// </summary>
        [SerializeField] private RowData[] _grid;

        public RowData[] Grid => _grid;
        public Vector3 GridCorner => _gridCorner;
        public int GridCellSize => _gridCellSize;

        /// <summary>
        /// Every query reads these three fields, so this must run before any lookup.
        /// </summary>
        public void SetGridData(RowData[] grid, Vector3 gridCorner, int gridCellSize)
        {
            _grid = grid;
            _gridCorner = gridCorner;
            _gridCellSize = gridCellSize;
        }

        /// <summary>
        /// Fails when the grid is null or empty. Otherwise it fails at the first cell, scanning row
        /// by row, that has traffic waypoints but neither traffic spawn waypoints nor
        /// intersections, and names that cell as row.column. On success error is null.
        /// </summary>
        public bool IsValid(out string error)
        {
            CellData cellData;
            error = null;

            if (_grid == null || _grid.Length == 0)
            {
                error = "Map city has no cell data. Please create a map first";
                return false;
            }

            for (int i = 0; i < _grid.Length; i++)
            {
                for (int j = 0; j < _grid[i].Row.Length; j++)
                {
                    cellData = _grid[i].Row[j];

                    // A cell whose traffic waypoints are null or empty passes at once, so its
                    // spawn and intersection arrays are read only after that test.
                    if (cellData.TrafficWaypoints != null && cellData.TrafficWaypoints.Length > 0 && cellData.TrafficSpawnWaypoints.Length == 0 &&
                        cellData.Intersections.Length == 0)
                    {
                        error = "Cell " + i + "." + j + " is not included in the border cells list. Please update border cells list before entering play mode";
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Indexes the row by x and the cell by y. An index outside the grid throws instead of
        /// returning a default cell.
        /// </summary>
        public CellData GetCell(Vector2Int cellIndex)
        {
            return _grid[cellIndex.x].Row[cellIndex.y];
        }

        public CellData GetCell(Vector3 position)
        {
            Vector2Int cellIndex = GetCellIndex(position);
            return GetCell(cellIndex);
        }

        /// <summary>
        /// Height plays no part in the lookup, so y is fixed at zero.
        /// </summary>
        public CellData GetCell(float xPoz, float zPoz)
        {
            Vector3 position = new Vector3(xPoz, 0, zPoz);
            return GetCell(position);
        }

        /// <summary>
        /// Offsets from the corner are divided by the cell size and truncated toward zero. Example:
        /// corner at the origin, size 50, position (120, 7, 30) gives (2, 0). Because of
        /// truncation, an offset between -50 and 0 also gives index 0, while larger negative
        /// offsets give negative indices.
        /// </summary>
        public Vector2Int GetCellIndex(Vector3 position)
        {
            Vector2Int index;
            index.x = (int)((position.x - _gridCorner.x) / _gridCellSize);
            index.y = (int)((position.z - _gridCorner.z) / _gridCellSize);
            return index;
        }

        /// <summary>
        /// Returns the cell's centre at height zero. The half-size uses integer division, so odd
        /// sizes round down. Example: size 50, corner at the origin, index (2, 0) gives (125, 0,
        /// 25).
        /// </summary>
        internal Vector3 GetCellPosition(Vector2Int cellIndex)
        {
            Vector3 position;
            position.x = cellIndex.x * _gridCellSize + _gridCorner.x + _gridCellSize / 2;
            position.y = 0;
            position.z = cellIndex.y * _gridCellSize + _gridCorner.z + _gridCellSize / 2;
            return position;
        }
        /// <summary>
        /// Walks activeCells from the end, so the array comes out in reverse order of the list. An
        /// empty list gives an empty array.
        /// </summary>
        internal CellData[] GetCells(List<Vector2Int> activeCells)
        {
            List<CellData> toReturn = new List<CellData>();
            for (int i = activeCells.Count - 1; i >= 0; i--)
            {
                toReturn.Add(GetCell(activeCells[i]));
            }
            return toReturn.ToArray();
        }

        public int GetGridLength()
        {
            return _grid.Length;
        }

        public int GetRowLength(int row)
        {
            return Grid[row].Row.Length;
        }

        /// <summary>
        /// Collects indices on the square ring at distance depth around (row, column), with x as
        /// row and y as column. Cells outside the grid are dropped, and the length of the given row
        /// is used as the bound for every row. Example, depth 1 at (5,5): with justEdgeCells false
        /// all eight neighbours come back. With it true only (4,4), (5,4), (6,4) and (6,5) come
        /// back.
        /// </summary>
        internal List<Vector2Int> GetCellNeighbors(int row, int column, int depth, bool justEdgeCells)
        {
            List<Vector2Int> toReturn = new List<Vector2Int>();
            int maxY = _grid.Length;
            int maxX = _grid[row].Row.Length;

            int startX = column - depth;
            int startY = row - depth;

            // Walks column column-depth and, unless justEdgeCells is set, column column+depth,
            // over rows row-depth to row+depth, corners included.
            for (int index = 0; index <= depth * 2; index++)
            {

                Vector2Int cell = new Vector2Int(index + startY, startX);
                if (cell.x >= 0 && cell.x < maxY && cell.y >= 0 && cell.y < maxX)
                {
                    toReturn.Add(cell);
                }

                if (justEdgeCells == false)
                {
                    cell = new Vector2Int(index + startY, startX + depth * 2);
                    if (cell.x >= 0 && cell.x < maxY && cell.y >= 0 && cell.y < maxX)
                    {
                        toReturn.Add(cell);
                    }
                }
            }

            // Moves past the corners the first loop already added, so the second loop covers only
            // the depth*2-1 cells between them. It runs on row row+depth and, unless justEdgeCells
            // is set, on row row-depth.
            startX++;
            startY = startY + depth * 2;

            for (int index = 0; index <= depth * 2 - 2; index++)
            {

                Vector2Int cell = new Vector2Int(startY, startX + index);
                if (cell.x >= 0 && cell.x < maxY && cell.y >= 0 && cell.y < maxX)
                {
                    toReturn.Add(cell);
                }
                if (justEdgeCells == false)
                {
                    cell = new Vector2Int(startY - depth * 2, startX + index);
                    if (cell.x >= 0 && cell.x < maxY && cell.y >= 0 && cell.y < maxX)
                    {
                        toReturn.Add(cell);
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// True when the cell has any traffic spawn waypoint, whatever agent types those waypoints
        /// allow.
        /// </summary>
        public bool HasTrafficSpawnWaypoints(Vector2Int cellIndex)
        {
            return Grid[cellIndex.x].Row[cellIndex.y].TrafficSpawnWaypoints.Length > 0;
        }

        /// <summary>
        /// Starts from the position's own cell and appends matches from the depth-1 neighbours
        /// returned with justEdgeCells set, so at most five cells are read. Only spawn waypoints
        /// whose AllowedAgents include agentType are kept. A waypoint stored in several of these
        /// cells appears once per cell.
        /// </summary>
        public List<SpawnWaypoint> GetTrafficSpawnWaypoipointsAroundPosition(Vector3 position, int agentType)
        {
            Vector2Int cellIndex = GetCellIndex(position);
            List<SpawnWaypoint> toReturn = GetTrafficSpawnWaypointsForCell(cellIndex, agentType);

            foreach (Vector2Int neighbor in GetCellNeighbors(cellIndex.x, cellIndex.y, 1, true))
            {
                toReturn.AddRange(GetTrafficSpawnWaypointsForCell(neighbor, agentType));
            }
            return toReturn;
        }

        /// <summary>
        /// Reads the same cells as the spawn query, without filtering. The first list is a copy, so
        /// appending the neighbours leaves the cell's array untouched.
        /// </summary>
        public List<int> GetTrafficWaypointsAroundPosition(Vector3 position)
        {
            Vector2Int cellIndex = GetCellIndex(position);
            List<int> toReturn = GetAllTrafficWaypointsInCell(cellIndex);
            foreach (Vector2Int neighbor in GetCellNeighbors(cellIndex.x, cellIndex.y, 1, true))
            {
                toReturn.AddRange(GetAllTrafficWaypointsInCell(neighbor));
            }
            return toReturn;
        }

        /// <summary>
        /// Flattens every cell's traffic waypoint indices row by row. An index held by several
        /// cells appears once for each.
        /// </summary>
        public List<int> GetAllTrafficPlayModeWaypoints()
        {
            List<int> toReturn = new List<int>();
            foreach (RowData row in Grid)
            {
                foreach (CellData cell in row.Row)
                {
                    foreach (int item in cell.TrafficWaypoints)
                    {
                        toReturn.Add(item);
                    }
                }
            }
            return toReturn;
        }

        public List<SpawnWaypoint> GetAllTrafficSpawnWaypoints()
        {
            List<SpawnWaypoint> toReturn = new List<SpawnWaypoint>();
            foreach (RowData row in Grid)
            {
                foreach (CellData cell in row.Row)
                {
                    toReturn.AddRange(cell.TrafficSpawnWaypoints);
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Copies the cell's array into a new list, so callers can grow or change the result.
        /// </summary>
        public List<int> GetAllTrafficWaypointsInCell(Vector2Int cellIndex)
        {
            return new List<int>(Grid[cellIndex.x].Row[cellIndex.y].TrafficWaypoints);
        }

        /// <summary>
        /// A waypoint matches when agentType is a member of its AllowedAgents. The result is a new
        /// list.
        /// </summary>
        public List<SpawnWaypoint> GetTrafficSpawnWaypointsForCell(Vector2Int cellIndex, int agentType)
        {
            return GetCell(cellIndex).TrafficSpawnWaypoints.Where(spawnWaypoint => (spawnWaypoint.AllowedAgents.Contains(agentType))).ToList();
        }

        /// <summary>
        /// Reallocates the array one entry longer each time. It does nothing when the index is
        /// already in this cell, and other cells are not checked.
        /// </summary>
        public void AddTrafficWaypoint(CellData cellData, int waypointIndex)
        {
            if (cellData.TrafficWaypoints.Contains(waypointIndex) == false)
            {
                cellData.TrafficWaypoints = cellData.TrafficWaypoints.Append(waypointIndex).ToArray();
            }
        }

        /// <summary>
        /// The duplicate test uses the struct's default equality, which compares the allowed array
        /// by reference. The same index and priority with a separate but equal array is therefore
        /// added again.
        /// </summary>
        public void AddTrafficSpawnWaypoint(CellData cellData, int waypointIndex, int[] allowedVehicles, int priority)
        {
            SpawnWaypoint newSpawnWaypoint = new SpawnWaypoint(waypointIndex, allowedVehicles, priority);
            if (cellData.TrafficSpawnWaypoints.Contains(newSpawnWaypoint) == false)
            {
                cellData.TrafficSpawnWaypoints = cellData.TrafficSpawnWaypoints.Append(newSpawnWaypoint).ToArray();
            }
        }

        /// <summary>
        /// Applies the once-per-cell rule of AddTrafficWaypoint to intersection indices.
        /// </summary>
        public void AddIntersection(CellData cellData, int intersectionIndex)
        {
            if (cellData.Intersections.Contains(intersectionIndex) == false)
            {
                cellData.Intersections = cellData.Intersections.Append(intersectionIndex).ToArray();
            }
        }

        public bool HasPedestrianSpawnWaypoints(Vector2Int cellIndex)
        {
            return Grid[cellIndex.x].Row[cellIndex.y].PedestrianSpawnWaypoints.Length > 0;
        }

        internal List<int> GetPedestrianWaypointsInArea(Area area)
        {
            List<int> toReturn = new List<int>();
            // Positions are taken from the grid corner. Example: corner at the origin, centre x 100,
            // extents 30, cell size 50 gives minRow = round(1.4) - 1 = 0 and maxRow = round(2.6) = 3,
            // so rows 0 to 2 are read. Columns follow the same rule from z. Math.Round sends halves
            // to even, and no bounds check is made, so the area must map inside the grid.
            int minRow = (int)Math.Round((area.Center.x - area.Extents - GridCorner.x) / GridCellSize) - 1;
            int maxRow = (int)Math.Round((area.Center.x + area.Extents - GridCorner.x) / GridCellSize);
            int minColumn = (int)Math.Round((area.Center.z - area.Extents - GridCorner.z) / GridCellSize) - 1;
            int maxColumn = (int)Math.Round((area.Center.z + area.Extents - GridCorner.z) / GridCellSize);
            // Upper bounds are exclusive. A waypoint held by several cells in the area is returned
            // once per cell.
            for (int row = minRow; row < maxRow; row++)
            {
                for (int column = minColumn; column < maxColumn; column++)
                {
                    for (int i = 0; i < Grid[row].Row[column].PedestrianWaypoints.Length; i++)
                    {
                        toReturn.Add(Grid[row].Row[column].PedestrianWaypoints[i]);
                    }
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Pedestrian counterpart of GetTrafficWaypointsAroundPosition, reading the same cell set
        /// of at most five cells.
        /// </summary>
        public List<int> GetPedestrianWaypointsAroundPosition(Vector3 position)
        {
            Vector2Int cellIndex = GetCellIndex(position);
            List<int> toReturn = GetAllPedestrianWaypointsInCell(cellIndex);

            foreach (Vector2Int neighbor in GetCellNeighbors(cellIndex.x, cellIndex.y, 1, true))
            {
                toReturn.AddRange(GetAllPedestrianWaypointsInCell(neighbor));
            }
            return toReturn;
        }

        /// <summary>
        /// Filters pedestrian spawn waypoints by agentType over the same cells as the traffic spawn
        /// query.
        /// </summary>
        internal List<SpawnWaypoint> GetPedestrianSpawnWaypoipointsAroundPosition(Vector3 position, int agentType)
        {
            Vector2Int cellIndex = GetCellIndex(position);
            List<SpawnWaypoint> toReturn = GetPedestrianSpawnWaypointsForCell(cellIndex, agentType);

            foreach (Vector2Int neighbor in GetCellNeighbors(cellIndex.x, cellIndex.y, 1, true))
            {
                toReturn.AddRange(GetPedestrianSpawnWaypointsForCell(neighbor, agentType));
            }
            return toReturn;
        }


        /// <summary>
        /// Flattens all pedestrian waypoint indices row by row, keeping repeats across cells.
        /// </summary>
        public List<int> GetAllPedestrianPlayModeWaypoints()
        {
            List<int> toReturn = new List<int>();
            foreach (RowData row in Grid)
            {
                foreach (CellData cell in row.Row)
                {
                    foreach (int item in cell.PedestrianWaypoints)
                    {
                        toReturn.Add(item);
                    }
                }
            }
            return toReturn;
        }

        public List<SpawnWaypoint> GetAllPedestrianSpawnWaypoints()
        {
            List<SpawnWaypoint> toReturn = new List<SpawnWaypoint>();
            foreach (RowData row in Grid)
            {
                foreach (CellData cell in row.Row)
                {
                    toReturn.AddRange(cell.PedestrianSpawnWaypoints);
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Returns a copy, so appending neighbour results leaves the cell's array unchanged.
        /// </summary>
        public List<int> GetAllPedestrianWaypointsInCell(Vector2Int cellIndex)
        {
            return new List<int>(Grid[cellIndex.x].Row[cellIndex.y].PedestrianWaypoints);
        }

        public List<SpawnWaypoint> GetPedestrianSpawnWaypointsForCell(Vector2Int cellIndex, int agentType)
        {
            return GetCell(cellIndex).PedestrianSpawnWaypoints.Where(spawnWaypoint => (spawnWaypoint.AllowedAgents.Contains(agentType))).ToList();
        }

        /// <summary>
        /// Adds the index only if this cell lacks it, reallocating the array.
        /// </summary>
        public void AddPedestrianWaypoint(CellData cellData, int waypointIndex)
        {
            if (cellData.PedestrianWaypoints.Contains(waypointIndex) == false)
            {
                cellData.PedestrianWaypoints = cellData.PedestrianWaypoints.Append(waypointIndex).ToArray();
            }
        }

        /// <summary>
        /// Uses the same reference-based duplicate test as AddTrafficSpawnWaypoint.
        /// </summary>
        public void AddPedestrianSpawnWaypoint(CellData cellData, int waypointIndex, int[] allowedPedestrians, int priority)
        {
            SpawnWaypoint newSpawnWaypoint = new SpawnWaypoint(waypointIndex, allowedPedestrians, priority);
            if (cellData.PedestrianSpawnWaypoints.Contains(newSpawnWaypoint) == false)
            {
                cellData.PedestrianSpawnWaypoints = cellData.PedestrianSpawnWaypoints.Append(newSpawnWaypoint).ToArray();
            }
        }
    }
}
