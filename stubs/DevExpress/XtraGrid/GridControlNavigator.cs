// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>The record navigator of a grid: its count and position are the grid's shown view's rows and focused row.</summary>
    public class GridControlNavigator : ControlNavigator
    {
        public GridControlNavigator(GridControl grid) { Grid = grid; }

        public GridControl Grid { get; private set; }

        ColumnView View { get { return Grid != null ? Grid.MainView as ColumnView : null; } }

        protected override int RecordCount { get { ColumnView v = View; return v != null ? v.RowCount : 0; } }
        protected override int CurrentRecordIndex { get { ColumnView v = View; return v != null ? v.FocusedRowHandle : -1; } }
        protected override void MoveTo(int index) { ColumnView v = View; if (v != null) v.FocusedRowHandle = index; }
    }
}
