// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>The selected nodes of a TreeList (only the focused node unless OptionsSelection.MultiSelect).</summary>
    public class TreeListMultiSelection : CollectionBase
    {
        readonly TreeList treeList;
        bool quiet;

        internal TreeListMultiSelection(TreeList treeList) { this.treeList = treeList; }

        public TreeListNode this[int index] { get { return (TreeListNode)InnerList[index]; } }

        public bool Contains(TreeListNode node) { return node != null && InnerList.Contains(node); }

        /// <summary>Selects the node (without MultiSelect it replaces the selection).</summary>
        public void Add(TreeListNode node)
        {
            if (node == null || node.TreeList != treeList || InnerList.Contains(node)) return;
            if (!treeList.OptionsSelection.MultiSelect) InnerList.Clear();
            InnerList.Add(node);
            Changed();
        }

        public void Remove(TreeListNode node)
        {
            if (!InnerList.Contains(node)) return;
            InnerList.Remove(node);
            Changed();
        }

        public new void Clear()
        {
            if (InnerList.Count == 0) return;
            InnerList.Clear();
            Changed();
        }

        void Changed() { if (!quiet) treeList.OnSelectionChanged(); }

        internal void ClearCore() { InnerList.Clear(); }

        /// <summary>Makes the node the only selected one; true when that changed the selection.</summary>
        internal bool SetOnly(TreeListNode node)
        {
            if (node == null ? InnerList.Count == 0 : InnerList.Count == 1 && InnerList[0] == node) return false;
            InnerList.Clear();
            if (node != null) InnerList.Add(node);
            return true;
        }

        internal void SetRange(List<TreeListNode> range)
        {
            InnerList.Clear();
            foreach (var n in range) InnerList.Add(n);
        }

        /// <summary>Drops a removed node and its children; true when any was selected.</summary>
        internal bool RemoveBranch(TreeListNode node)
        {
            bool any = false;
            for (int i = InnerList.Count - 1; i >= 0; i--)
            {
                var n = (TreeListNode)InnerList[i];
                if (n == node || n.IsDescendantOf(node)) { InnerList.RemoveAt(i); any = true; }
            }
            return any;
        }
    }
}
