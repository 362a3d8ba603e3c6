using System;
using UnityEngine;

namespace Gley.UrbanSystem.Internal
{
    /// <summary>
    /// Current row serialized array of grids (city == array of rows, row = array of grid)
    /// </summary>
    [Serializable]
    public class RowData
    {
        /// <summary>
        /// Cells of one row, indexed by the z cell. Rows are read separately, so their lengths are
        /// not enforced to match.
        /// </summary>
        [SerializeField] private CellData[] _row;
        public CellData[] Row { get => _row; set => _row = value; }
    }
}
