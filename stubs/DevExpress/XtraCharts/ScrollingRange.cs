// Stand-in for DevExpress, written from the callers in the first commit: the whole range an axis can be scrolled over when its pane allows scrolling.
namespace DevExpress.XtraCharts
{
    public class ScrollingRange : RangeBase
    {
    }
}
