// Stand-in for DevExpress, written from the callers in the first commit: the tick labels of an axis.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class AxisLabel : ChartElement
    {
        private bool visible = true;
        private Font font;
        private Color textColor = Color.Empty;
        private int angle;

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        private static readonly Font DefaultFont = new Font("Tahoma", 8.25f);

        public Font Font { get { return font ?? DefaultFont; } set { Set(ref font, value); } }
        public Color TextColor { get { return textColor; } set { Set(ref textColor, value); } }
        public int Angle { get { return angle; } set { Set(ref angle, value); } }
    }
}
