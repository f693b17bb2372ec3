// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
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
        protected override void DoAction(NavigatorButtonType type)
        {
            ColumnView v = View;
            if (v == null || v.RowCount == 0) return;
            int index = v.FocusedRowHandle;
            switch (type)
            {
                case NavigatorButtonType.First: index = 0; break;
                case NavigatorButtonType.Prev: index = System.Math.Max(0, index - 1); break;
                case NavigatorButtonType.Next: index = System.Math.Min(v.RowCount - 1, index + 1); break;
                case NavigatorButtonType.Last: index = v.RowCount - 1; break;
            }
            v.FocusedRowHandle = index;
        }
    }
}
