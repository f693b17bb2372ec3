// Stand-in for DevExpress, written from the callers in the first commit: the value axis of an XY diagram.
namespace DevExpress.XtraCharts
{
    public class AxisY : AxisBase
    {
        public AxisY()
            : base(true)
        {
        }
    }
}
