// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>The part of a TreeList under a point.</summary>
    public enum HitInfoType { None, Empty, ColumnPanel, Column, RowIndicator, Row, Button, NodeCheckBox, SelectImage, StateImage, Cell, CellEdit }
    /// <summary>How the tree lines between nodes are drawn.</summary>
    public enum LineStyle { None, Percent50, Solid }
    /// <summary>When expand buttons are shown (ShowForFocusedRow: only on the focused row).</summary>
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow }
    public enum ScrollVisibility { Auto, Always, Never }
    public enum TreeListState { Regular, Editing }
}
