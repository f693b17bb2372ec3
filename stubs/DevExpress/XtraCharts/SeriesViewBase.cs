// Stand-in for DevExpress, written from the callers in the first commit: how a series is drawn (line, points, bars) and in which color.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public abstract class SeriesViewBase : ChartElement
    {
        private Color color = Color.Empty;

        /// <summary>Empty takes the next color of the chart's palette.</summary>
        public Color Color { get { return color; } set { Set(ref color, value); } }

        /// <summary>The label kind that goes with this view.</summary>
        internal abstract SeriesLabelBase CreateLabel();

        /// <summary>The chart the series of this view is in.</summary>
        internal ChartControl Chart
        {
            get
            {
                object owner = Owner;
                for (int i = 0; i < 8 && owner != null; i++)
                {
                    if (owner is ChartControl chart) return chart;
                    owner = (owner as ChartElement)?.Owner;
                }
                return null;
            }
        }
    }
}
