// Stand-in for DevExpress, written from the callers in the first commit: a title docked to a side of the chart.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class ChartTitle : ChartElement
    {
        private string text = string.Empty;
        private Font font;
        private Color textColor = Color.Empty;
        private StringAlignment alignment = StringAlignment.Center;
        private ChartTitleDockStyle dock = ChartTitleDockStyle.Top;
        private bool visible = true;
        private static readonly Font DefaultFont = new Font("Tahoma", 14f);

        public string Text { get { return text; } set { Set(ref text, value ?? string.Empty); } }
        public Font Font { get { return font ?? DefaultFont; } set { Set(ref font, value); } }
        public Color TextColor { get { return textColor; } set { Set(ref textColor, value); } }

        /// <summary>Near/Center/Far along the side the title is docked to.</summary>
        public StringAlignment Alignment { get { return alignment; } set { Set(ref alignment, value); } }

        public ChartTitleDockStyle Dock { get { return dock; } set { Set(ref dock, value); } }
        public bool Visible { get { return visible; } set { Set(ref visible, value); } }

        /// <summary>Smooth text edges; off draws the text without smoothing.</summary>
        public bool Antialiasing { get; set; } = true;
    }
}
