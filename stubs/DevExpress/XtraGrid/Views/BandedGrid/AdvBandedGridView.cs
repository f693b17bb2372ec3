// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A banded view whose columns can be placed at a row and position inside their band.</summary>
    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl grid) : base(grid) { }

        /// <summary>Places the column in row rowIndex of its band, before the colIndex-th column of that row.</summary>
        public void SetColumnPosition(BandedGridColumn column, int rowIndex, int colIndex)
        {
            if (column == null) return;
            column.RowIndex = rowIndex;
            if (column.OwnerBand != null) column.OwnerBand.Columns.MoveTo(column, rowIndex, colIndex);
            if (!column.Visible) column.Visible = true;
        }
    }
}
