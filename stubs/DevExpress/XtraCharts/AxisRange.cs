// Stand-in for DevExpress, written from the callers in the first commit: the visible range of an axis, within its ScrollingRange.
namespace DevExpress.XtraCharts
{
    public class AxisRange : RangeBase
    {
        private bool alwaysShowZeroLevel = true;

        internal AxisRange()
        {
            ScrollingRange = Own(new ScrollingRange());
        }

        public ScrollingRange ScrollingRange { get; }

        /// <summary>An automatic value range reaches down (or up) to zero.</summary>
        public bool AlwaysShowZeroLevel { get { return alwaysShowZeroLevel; } set { Set(ref alwaysShowZeroLevel, value); } }
    }
}
