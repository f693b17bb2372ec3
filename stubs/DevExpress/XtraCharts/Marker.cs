// Stand-in for DevExpress, written from the callers in the first commit: the marker drawn at each point of a line or point series.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Marker : ChartElement
    {
        private bool visible = true;
        private MarkerKind kind = MarkerKind.Circle;
        private int size = 8;
        private Color color = Color.Empty;

        internal Marker()
        {
            FillStyle = Own(new FillStyle());
        }

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public MarkerKind Kind { get { return kind; } set { Set(ref kind, value); } }
        public int Size { get { return size; } set { Set(ref size, value); } }
        public Color Color { get { return color; } set { Set(ref color, value); } }
        public FillStyle FillStyle { get; }
    }
}
