// Stand-in for DevExpress (not available here), written from the first commit's callers.
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>What TreeList.CalcHitInfo found at a point.</summary>
    public class TreeListHitInfo
    {
        public TreeListHitInfo() { HitInfoType = HitInfoType.None; }
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
    }
}
