// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraVerticalGrid
{
    public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }
    public enum HitInfoTypeEnum { None, HeaderCell, ValueCell, Empty }
}
