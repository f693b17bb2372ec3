// Stand-in for DevExpress, written from the callers in the first commit: the drawing options handed to the
// CustomDrawSeries/CustomDrawSeriesPoint events.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>The color a series or point is drawn in.</summary>
    public class SeriesDrawOptions
    {
        public SeriesDrawOptions(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
