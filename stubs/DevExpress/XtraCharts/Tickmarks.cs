// Stand-in for DevExpress, written from the callers in the first commit: the tick marks of an axis.
namespace DevExpress.XtraCharts
{
    public class Tickmarks : ChartElement
    {
        private bool visible = true;
        private bool minorVisible = true;
        private int thickness = 1;

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public bool MinorVisible { get { return minorVisible; } set { Set(ref minorVisible, value); } }
        public int Thickness { get { return thickness; } set { Set(ref thickness, value); } }
    }
}
