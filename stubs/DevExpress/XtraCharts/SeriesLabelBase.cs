// Stand-in for DevExpress, written from the callers in the first commit: the value labels drawn beside a series' points.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public abstract class SeriesLabelBase : ChartElement
    {
        private bool visible = true;
        private bool lineVisible;
        private Font font;
        private Color textColor = Color.Empty;
        private ResolveOverlappingMode resolveOverlappingMode = ResolveOverlappingMode.None;
        private static readonly Font DefaultFont = new Font("Tahoma", 8.25f);

        protected SeriesLabelBase()
        {
            Border = Own(new RectangularBorder());
            LineStyle = Own(new LineStyle());
        }

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }

        /// <summary>A short line joins each label to its point.</summary>
        public bool LineVisible { get { return lineVisible; } set { Set(ref lineVisible, value); } }

        public Font Font { get { return font ?? DefaultFont; } set { Set(ref font, value); } }
        public Color TextColor { get { return textColor; } set { Set(ref textColor, value); } }
        public ResolveOverlappingMode ResolveOverlappingMode { get { return resolveOverlappingMode; } set { Set(ref resolveOverlappingMode, value); } }
        public RectangularBorder Border { get; }
        public LineStyle LineStyle { get; }
    }
}
