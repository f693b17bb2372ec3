// Stand-in for DevExpress, written from the callers in the first commit: the chart's legend: one entry per series shown in it, placed by its alignments, laid out by Direction.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Legend : ChartElement
    {
        private bool visible = true;
        private LegendAlignmentHorizontal alignmentHorizontal = LegendAlignmentHorizontal.RightOutside;
        private LegendAlignmentVertical alignmentVertical = LegendAlignmentVertical.Top;
        private LegendDirection direction = LegendDirection.TopToBottom;
        private Font font;
        private Color textColor = Color.Empty;
        private Color backColor = Color.White;
        private static readonly Font DefaultFont = new Font("Tahoma", 8.25f);

        internal Legend()
        {
            Border = Own(new RectangularBorder());
        }

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public LegendAlignmentHorizontal AlignmentHorizontal { get { return alignmentHorizontal; } set { Set(ref alignmentHorizontal, value); } }
        public LegendAlignmentVertical AlignmentVertical { get { return alignmentVertical; } set { Set(ref alignmentVertical, value); } }
        public LegendDirection Direction { get { return direction; } set { Set(ref direction, value); } }
        public Font Font { get { return font ?? DefaultFont; } set { Set(ref font, value); } }
        public Color TextColor { get { return textColor; } set { Set(ref textColor, value); } }
        public Color BackColor { get { return backColor; } set { Set(ref backColor, value); } }
        public RectangularBorder Border { get; }
    }
}
