// Stand-in for DevExpress, written from the callers in the first commit: the chart's events.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public delegate void CustomPaintEventHandler(object sender, CustomPaintEventArgs e);
    public delegate void CustomDrawAxisLabelEventHandler(object sender, CustomDrawAxisLabelEventArgs e);
    public delegate void CustomDrawSeriesEventHandler(object sender, CustomDrawSeriesEventArgs e);
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
    public delegate void CustomizeLegendEventHandler(object sender, CustomizeLegendEventArgs e);

    /// <summary>Raised after the chart is drawn, to draw over it.</summary>
    public class CustomPaintEventArgs : EventArgs
    {
        public CustomPaintEventArgs(Graphics graphics, Rectangle bounds)
        {
            Graphics = graphics;
            Bounds = bounds;
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
    }

    /// <summary>One axis label about to be drawn; its text and color may be changed.</summary>
    public class CustomDrawAxisLabelEventArgs : EventArgs
    {
        public CustomDrawAxisLabelEventArgs(AxisLabelItem item)
        {
            Item = item;
        }

        public AxisLabelItem Item { get; }
    }

    /// <summary>A series about to be drawn; its color and legend text may be changed.</summary>
    public class CustomDrawSeriesEventArgs : EventArgs
    {
        public CustomDrawSeriesEventArgs(Series series, SeriesDrawOptions drawOptions, string legendText)
        {
            Series = series;
            SeriesDrawOptions = drawOptions;
            LegendText = legendText;
        }

        public Series Series { get; }
        public SeriesDrawOptions SeriesDrawOptions { get; }
        public string LegendText { get; set; }
    }

    /// <summary>A point about to be drawn; its label text and color may be changed.</summary>
    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        public CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point, SeriesDrawOptions drawOptions, string labelText)
        {
            Series = series;
            SeriesPoint = point;
            SeriesDrawOptions = drawOptions;
            LabelText = labelText;
        }

        public Series Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public SeriesDrawOptions SeriesDrawOptions { get; }
        public string LabelText { get; set; }
    }

    /// <summary>Raised before the legend is drawn.</summary>
    public class CustomizeLegendEventArgs : EventArgs
    {
        public CustomizeLegendEventArgs(Legend legend)
        {
            Legend = legend;
        }

        public Legend Legend { get; }
    }
}
