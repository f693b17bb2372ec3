// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Layout of a grid view as shown: the screen bounds of its cells.</summary>
    public class GridViewInfo
    {
        public GridViewInfo(GridView view) { View = view; }
        public GridView View { get; private set; }

        /// <summary>The cell's layout, or null when the cell is not on screen.</summary>
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            Rectangle r = View.GetCellBounds(rowHandle, column);
            return r.IsEmpty ? null : new GridCellInfo(rowHandle, column, r);
        }

        public GridCellInfo GetGridCellInfo(GridHitInfo hitInfo)
        {
            return hitInfo == null ? null : GetGridCellInfo(hitInfo.RowHandle, hitInfo.Column);
        }
    }
}
