// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>How focus is drawn: around the row, around the cell, or not at all.</summary>
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public enum GridMultiSelectMode { RowSelect, CellSelect }

    /// <summary>Which part of the view a context menu was asked for.</summary>
    public enum GridMenuType { User, Summary, Column, Group, Row }
}
