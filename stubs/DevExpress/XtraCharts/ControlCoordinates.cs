// Stand-in for DevExpress, written from the callers in the first commit: a point of the chart control (pixels from its top-left corner).
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class ControlCoordinates
    {
        public ControlCoordinates(Point point)
        {
            Point = point;
        }

        public Point Point { get; }
    }
}
