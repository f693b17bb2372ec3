// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>The record navigator of a grid: its count and position come from the grid's shown view.</summary>
    public class GridControlNavigator : ControlNavigator
    {
        public GridControlNavigator(GridControl grid) { Grid = grid; }

        public GridControl Grid { get; private set; }

        ColumnView View { get { return Grid != null ? Grid.MainView as ColumnView : null; } }

        protected virtual int RecordCount { get { ColumnView v = View; return v != null ? v.RowCount : 0; } }
        protected virtual int CurrentRecordIndex { get { ColumnView v = View; return v != null ? v.FocusedRowHandle : -1; } }
    }
}
