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

        public TreeList TreeList { get; private set; }
        /// <summary>The node whose children these are; null for the root nodes.</summary>
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.Count > 0 ? list[0] : null; } }
        public TreeListNode LastNode { get { return list.Count > 0 ? list[list.Count - 1] : null; } }

        /// <summary>Adds a new unbound node holding the given cell values (by column index).</summary>
        public TreeListNode Add(object nodeData) { return TreeList.AppendNode(nodeData, ParentNode); }

        public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
        public bool Contains(TreeListNode node) { return list.Contains(node); }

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
