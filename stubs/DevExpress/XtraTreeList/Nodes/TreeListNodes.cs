// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>The child nodes of one node (or the root nodes of a tree); changes repaint the tree.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode owner) { TreeList = treeList; ParentNode = owner; }

        internal TreeList TreeList { get; private set; }
        /// <summary>The node whose children these are; null for the root nodes.</summary>
        internal TreeListNode ParentNode { get; private set; }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.Count > 0 ? list[0] : null; } }

        internal int IndexOf(TreeListNode node) { return list.IndexOf(node); }

        public void Remove(TreeListNode node) { if (list.Contains(node)) TreeList.DeleteNode(node); }
        public void RemoveAt(int index) { TreeList.DeleteNode(list[index]); }

        /// <summary>Removes all nodes of this level (and with them their children).</summary>
        public void Clear()
        {
            if (list.Count == 0) return;
            TreeList.ClearNodesOf(this);
        }

        internal List<TreeListNode> InnerList { get { return list; } }

        public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
