// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Work done on every node that a TreeListNodesIterator visits.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }
}
