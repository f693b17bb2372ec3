// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>A group row as drawn: its column, the text shown and the key of its rows.</summary>
    public class GridGroupRowInfo : ObjectInfoArgs
    {
        public GridColumn Column { get; set; }
        public string GroupText { get; set; }
        public object RowKey { get; set; }
        public int RowHandle { get; set; }
    }
}
