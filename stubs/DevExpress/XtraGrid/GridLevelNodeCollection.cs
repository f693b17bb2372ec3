// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;

namespace DevExpress.XtraGrid
{
    public class GridLevelNodeCollection : CollectionBase
    {
        readonly GridLevelNode owner;
        public GridLevelNodeCollection(GridLevelNode owner) { this.owner = owner; }
        public GridLevelNode this[int index] { get { return (GridLevelNode)InnerList[index]; } }
        public GridLevelNode Add(GridLevelNode node) { node.Parent = owner; InnerList.Add(node); return node; }
        public void AddRange(GridLevelNode[] nodes) { foreach (GridLevelNode n in nodes) Add(n); }
    }
}
