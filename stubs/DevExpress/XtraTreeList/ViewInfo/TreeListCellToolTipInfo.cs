// Stand-in for DevExpress (not available here), written from the first commit's callers.
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>Identifies the cell a hint belongs to: equal for the same node and column, so the hint stays while the mouse is in the cell.</summary>
    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object data) { Node = node; Column = column; Data = data; }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object Data { get; private set; }
        public override bool Equals(object obj) { var o = obj as TreeListCellToolTipInfo; return o != null && o.Node == Node && o.Column == Column; }
        public override int GetHashCode() { return (Node == null ? 0 : Node.GetHashCode()) ^ (Column == null ? 0 : Column.GetHashCode()); }
    }
}
