// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>
    /// One row of a TreeList. Its cell values come from its data record (a DataRowView or list object of the
    /// tree's DataSource, or the object given to AppendNode) where the record has the field, and otherwise from
    /// values kept in the node (AppendNode's value array, SetValue of unbound columns).
    /// </summary>
    public class TreeListNode
    {
        readonly TreeListNodes nodes;
        internal readonly Dictionary<object, object> Cells = new Dictionary<object, object>();
        internal object Record;
        internal TreeListNode parent;
        CheckState checkState;
        bool expanded, hasChildren, visible = true;
        int selectImageIndex = 0;

        internal TreeListNode(TreeList treeList, int id)
        {
            TreeList = treeList;
            Id = id;
            nodes = new TreeListNodes(treeList, this);
        }

        public TreeList TreeList { get; private set; }
        /// <summary>Unique number of the node in its tree (FindNodeByID); for bound trees the record's list index.</summary>
        public int Id { get; internal set; }
        public object Tag { get; set; }
        public TreeListNodes Nodes { get { return nodes; } }
        public TreeListNode ParentNode { get { return parent; } }
        /// <summary>The collection that holds this node.</summary>
        internal TreeListNodes Owner { get { return parent != null ? parent.Nodes : TreeList.Nodes; } }
        public TreeListNode RootNode { get { var n = this; while (n.parent != null) n = n.parent; return n; } }
        public int Level { get { int l = 0; for (var n = parent; n != null; n = n.parent) l++; return l; } }
        public TreeListNode FirstNode { get { return nodes.FirstNode; } }
        public TreeListNode PrevNode { get { int i = Owner.IndexOf(this); return i > 0 ? Owner[i - 1] : null; } }
        internal TreeListNode NextNode { get { var o = Owner; int i = o.IndexOf(this); return i >= 0 && i < o.Count - 1 ? o[i + 1] : null; } }

        /// <summary>Whether the node shows an expand button: it has child nodes, or was marked so for loading on expand.</summary>
        public bool HasChildren
        {
            get { return nodes.Count > 0 || hasChildren; }
            set { hasChildren = value; TreeList.LayoutChanged(); }
        }

        /// <summary>Expanding raises BeforeExpand/AfterExpand, collapsing BeforeCollapse/AfterCollapse.</summary>
        public bool Expanded
        {
            get { return expanded; }
            set { if (value != expanded) TreeList.SetNodeExpanded(this, value); }
        }
        internal void SetExpandedCore(bool value) { expanded = value; }

        public bool Visible { get { return visible; } set { visible = value; TreeList.LayoutChanged(); } }

        public CheckState CheckState
        {
            get { return checkState; }
            set { if (checkState != value) { checkState = value; TreeList.InvalidateView(); } }
        }

        public bool Checked
        {
            get { return checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public bool Selected
        {
            get { return TreeList.Selection.Contains(this); }
            // without multiple selection, selecting a node focuses it
            set { if (value && !TreeList.OptionsSelection.MultiSelect) TreeList.FocusedNode = this; else if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); }
        }

        /// <summary>Index of the image drawn from the tree's SelectImageList (a negative index draws none).</summary>
        public int SelectImageIndex { get { return selectImageIndex; } set { selectImageIndex = value; TreeList.InvalidateView(); } }

        /// <summary>The value of a cell: the key is a TreeListColumn, a column index, or a field name.</summary>
        public object GetValue(object columnID) { return TreeList.GetNodeValue(this, columnID); }

        public void SetValue(object columnID, object value) { TreeList.SetNodeValue(this, columnID, value); }

        public object this[object columnID] { get { return GetValue(columnID); } set { SetValue(columnID, value); } }

        /// <summary>The cell's value as the tree shows it (the column's editor or format applied).</summary>
        public string GetDisplayText(object columnID) { return TreeList.GetNodeDisplayText(this, columnID); }

        /// <summary>Expands this node and all nodes under it.</summary>
        public void ExpandAll()
        {
            TreeList.BeginUpdate();
            try { TreeList.ExpandBranch(this, true); }
            finally { TreeList.EndUpdate(); }
        }

        internal bool IsDescendantOf(TreeListNode node)
        {
            for (var n = parent; n != null; n = n.parent) if (n == node) return true;
            return false;
        }
    }
}
