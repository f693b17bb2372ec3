// Stand-in for DevExpress, written from the callers in the first commit: the argument axis of an XY diagram.
namespace DevExpress.XtraCharts
{
    public class AxisX : AxisBase
    {
        public AxisX()
            : base(false)
        {
        }
    }
}
