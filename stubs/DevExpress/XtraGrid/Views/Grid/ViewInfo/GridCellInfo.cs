// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Where one cell lies on screen: Bounds of the whole cell, CellValueRect of its text area.</summary>
    public class GridCellInfo
    {
        public GridCellInfo(int rowHandle, GridColumn column, Rectangle bounds)
        {
            RowHandle = rowHandle; Column = column; Bounds = bounds;
            CellValueRect = Rectangle.Inflate(bounds, -2, -1);
        }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public Rectangle Bounds { get; private set; }
        public Rectangle CellValueRect { get; private set; }
    }
}
