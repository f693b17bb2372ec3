// Stand-in for DevExpress, written from the callers in the first commit: the title beside an axis; hidden until Visible is set.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class AxisTitle : ChartElement
    {
        private bool visible;
        private string text = string.Empty;
        private Font font;
        private Color textColor = Color.Empty;

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public string Text { get { return text; } set { Set(ref text, value ?? string.Empty); } }
        private static readonly Font DefaultFont = new Font("Tahoma", 9f);

        public Font Font { get { return font ?? DefaultFont; } set { Set(ref font, value); } }
        public Color TextColor { get { return textColor; } set { Set(ref textColor, value); } }
    }
}
