// Stand-in for DevExpress (not available here), written from the first commit's callers.
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>Identifies the cell a hint belongs to: equal for the same node and column, so the hint stays while the mouse is in the cell.</summary>
    public class TreeListCellToolTipInfo
    {
        readonly TreeListNode node;
        readonly TreeListColumn column;

        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object data) { this.node = node; this.column = column; }
        public override bool Equals(object obj) { var o = obj as TreeListCellToolTipInfo; return o != null && o.node == node && o.column == column; }
        public override int GetHashCode() { return (node == null ? 0 : node.GetHashCode()) ^ (column == null ? 0 : column.GetHashCode()); }
    }
}
