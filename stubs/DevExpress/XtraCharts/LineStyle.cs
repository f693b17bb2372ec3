// Stand-in for DevExpress, written from the callers in the first commit: the dash style and thickness of a line.
namespace DevExpress.XtraCharts
{
    public class LineStyle : ChartElement
    {
        private DashStyle dashStyle = DashStyle.Solid;
        private int thickness = 1;

        public DashStyle DashStyle { get { return dashStyle; } set { Set(ref dashStyle, value); } }
        public int Thickness { get { return thickness; } set { Set(ref thickness, value); } }
    }
}
