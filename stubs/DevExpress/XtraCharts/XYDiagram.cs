// Stand-in for DevExpress, written from the callers in the first commit: the XY diagram of line, point and bar series.
namespace DevExpress.XtraCharts
{
    public class XYDiagram : XYDiagram2D
    {
        public XYDiagram()
        {
        }
    }
}
