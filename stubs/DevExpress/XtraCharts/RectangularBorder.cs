// Stand-in for DevExpress, written from the callers in the first commit: the frame around a legend or label.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class RectangularBorder : ChartElement
    {
        private bool visible = true;
        private Color color = Color.Gray;
        private int thickness = 1;

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public Color Color { get { return color; } set { Set(ref color, value); } }
        public int Thickness { get { return thickness; } set { Set(ref thickness, value); } }
    }
}
