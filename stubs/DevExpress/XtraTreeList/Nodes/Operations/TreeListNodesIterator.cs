// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Walks all nodes of a tree (each node before its children, collapsed branches included).</summary>
    public class TreeListNodesIterator
    {
        readonly TreeList treeList;

        public TreeListNodesIterator(TreeList treeList) { this.treeList = treeList; }

        public void DoOperation(TreeListOperation operation) { Visit(treeList.Nodes, operation); }

        static void Visit(TreeListNodes nodes, TreeListOperation operation)
        {
            // a copy, so that an operation may change the collection it is visiting
            foreach (TreeListNode node in new List<TreeListNode>(nodes))
            {
                operation.Execute(node);
                Visit(node.Nodes, operation);
            }
        }
    }
}
