// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>The part of a TreeList under a point.</summary>
    public enum HitInfoType { None, Column, Row, Button, NodeCheckBox, SelectImage, Cell, CellEdit }
    /// <summary>How the tree lines between nodes are drawn (dotted).</summary>
    public enum LineStyle { Percent50 }
    /// <summary>When cell editor buttons are shown (kept; cells show no editor buttons here).</summary>
    public enum ShowButtonModeEnum { Default }
    public enum ScrollVisibility { Auto, Always, Never }
    public enum TreeListState { Regular, Editing }
}
