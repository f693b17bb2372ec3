// Stand-in for DevExpress, written from the callers in the first commit: the grid lines drawn across the diagram at an axis' ticks.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class GridLines : ChartElement
    {
        private bool visible;
        private bool minorVisible;
        private Color color = Color.FromArgb(220, 220, 220);

        internal GridLines(bool visible)
        {
            this.visible = visible;
            LineStyle = Own(new LineStyle());
            MinorLineStyle = Own(new LineStyle());
        }

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public bool MinorVisible { get { return minorVisible; } set { Set(ref minorVisible, value); } }
        public Color Color { get { return color; } set { Set(ref color, value); } }
        public LineStyle LineStyle { get; }
        public LineStyle MinorLineStyle { get; }
    }
}
