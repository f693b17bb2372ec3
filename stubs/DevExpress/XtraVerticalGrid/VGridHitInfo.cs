// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>What is under a point of a vertical grid: the row, the record and whether a header or a value.</summary>
    public class VGridHitInfo
    {
        public VGridHitInfo(Point pt, BaseRow row, int recordIndex, HitInfoTypeEnum hitInfoType) { PtMouse = pt; Row = row; RecordIndex = recordIndex; HitInfoType = hitInfoType; }
        public Point PtMouse { get; private set; }
        public BaseRow Row { get; private set; }
        public int RecordIndex { get; private set; }
        public HitInfoTypeEnum HitInfoType { get; private set; }
        public bool InRow { get { return Row != null; } }
    }
}
