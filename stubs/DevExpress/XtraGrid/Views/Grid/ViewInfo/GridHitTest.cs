// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What lies under a point of a grid view.</summary>
    public enum GridHitTest { None, EmptyRow, Column, ColumnEdge, ColumnPanel, RowCell, RowIndicator, Row, VScrollBar, HScrollBar, Band, BandPanel }
}
