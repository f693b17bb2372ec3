// Stand-in for Excel, written from the first commit's callers (the add-in's quote chart): a chart embedded in a
// worksheet, whose series come from its source range (one series per column, or per row), with the axes, chart
// groups and areas the chart code sets. The stand-in keeps the settings; it draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    public sealed class ChartObjectList : ChartObjects
    {
        readonly Sheet sheet;
        internal ChartObjectList(Sheet s) { sheet = s; }

        public ChartObject Add(double Left, double Top, double Width, double Height)
        {
            var c = new EmbeddedChart(sheet) { Left = Left, Top = Top, Width = Width, Height = Height };
            lock (sheet.Sync) sheet.Charts.Add(c);
            return c;
        }
    }

    public sealed class EmbeddedChart : ChartObject
    {
        public double Left, Top, Width, Height;
        readonly ChartImpl chart;
        internal EmbeddedChart(Sheet s) { chart = new ChartImpl(s); }
        public Chart Chart { get { return chart; } }
    }

    public sealed class ChartImpl : Chart
    {
        readonly Sheet sheet;
        internal readonly List<ChartSeries> Series = new List<ChartSeries>();
        readonly Dictionary<string, ChartAxis> axes = new Dictionary<string, ChartAxis>();
        readonly Dictionary<string, object> hasAxis = new Dictionary<string, object>();
        readonly List<ChartGroupImpl> groups = new List<ChartGroupImpl>();
        readonly ChartLegend legend = new ChartLegend();
        readonly ChartPlotArea plotArea = new ChartPlotArea();
        readonly ChartAreaImpl chartArea = new ChartAreaImpl();
        internal CellRange Source;

        internal ChartImpl(Sheet s) { sheet = s; ChartType = XlChartType.xlColumnClustered; }

        public XlChartType ChartType { get; set; }

        /// <summary>One series per column (xlColumns) or row of the source; a first row of text gives the series names, and a
        /// first column of text or dates (when there are more columns) gives the categories.</summary>
        public void SetSourceData(Range Source, object PlotBy)
        {
            var src = (CellRange)Source;
            bool byRows = !Values.IsMissing(PlotBy) && Convert.ToInt32(PlotBy) == (int)XlRowCol.xlRows;
            Rect a = src.First;
            this.Source = src;
            Series.Clear();
            bool names = a.Rows > 1 && a.Cols > 0 && Enumerable.Range(a.C1, a.Cols).Any(c => src.Sheet.CellValue(a.R1, c) is string);
            bool categories = a.Cols > 1 && Enumerable.Range(names ? a.R1 + 1 : a.R1, names ? a.Rows - 1 : a.Rows)
                .All(r => !(src.Sheet.CellValue(r, a.C1) is double) || Values.IsDateFormat((string)src.Sheet.Format(r, a.C1, "NumberFormat")));
            if (!byRows)
            {
                for (int c = categories ? a.C1 + 1 : a.C1; c <= a.C2; c++)
                {
                    object n = names ? src.Sheet.CellValue(a.R1, c) : null;
                    Series.Add(new ChartSeries(this) { Name = n != null ? n.ToString() : "Series" + (Series.Count + 1), ChartType = ChartType,
                        Data = new Rect(names ? a.R1 + 1 : a.R1, c, a.R2, c) });
                }
            }
            else
            {
                for (int r = names ? a.R1 + 1 : a.R1; r <= a.R2; r++)
                {
                    object n = categories ? src.Sheet.CellValue(r, a.C1) : null;
                    Series.Add(new ChartSeries(this) { Name = n != null ? n.ToString() : "Series" + (Series.Count + 1), ChartType = ChartType,
                        Data = new Rect(r, categories ? a.C1 + 1 : a.C1, r, a.C2) });
                }
            }
        }

        public dynamic SeriesCollection(object Index)
        {
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > Series.Count) throw new COMException("Invalid Parameter", unchecked((int)0x800A03EC));
            return Series[i - 1];
        }

        public dynamic Axes(object Type, XlAxisGroup AxisGroup)
        {
            string key = Convert.ToInt32(Type) + "/" + (int)AxisGroup;
            ChartAxis axis;
            if (!axes.TryGetValue(key, out axis)) axes[key] = axis = new ChartAxis();
            return axis;
        }

        public dynamic ChartGroups(object Index)
        {
            int i = Convert.ToInt32(Index);
            if (i < 1) throw new COMException("Invalid Parameter", unchecked((int)0x800A03EC));
            while (groups.Count < i) groups.Add(new ChartGroupImpl());
            return groups[i - 1];
        }

        public dynamic get_HasAxis(object Index1, object Index2)
        {
            object v;
            return hasAxis.TryGetValue(Index1 + "/" + Index2, out v) ? v : false;
        }

        public void set_HasAxis(object Index1, object Index2, object value)
        {
            hasAxis[Convert.ToInt32(Index1) + "/" + (Values.IsMissing(Index2) ? 1 : Convert.ToInt32(Index2))] = value;
        }

        public Legend Legend { get { return legend; } }
        public PlotArea PlotArea { get { return plotArea; } }
        public ChartArea ChartArea { get { return chartArea; } }
    }

    public sealed class ChartSeries : Series
    {
        readonly ChartImpl chart;
        internal Rect Data;
        internal ChartSeries(ChartImpl c) { chart = c; AxisGroup = XlAxisGroup.xlPrimary; }
        public string Name { get; set; }
        public XlChartType ChartType { get; set; }
        public XlAxisGroup AxisGroup { get; set; }
        public Border Border { get; } = new ChartBorder();
        public Interior Interior { get; } = new ChartInterior();
        public ChartFormat Format { get; } = new ChartFormatImpl();
        public int MarkerBackgroundColor { get; set; }
        public int MarkerForegroundColor { get; set; }
        public dynamic Delete() { chart.Series.Remove(this); return true; }
    }

    public sealed class ChartFormatImpl : ChartFormat
    {
        public Microsoft.Office.Core.LineFormat Line { get; } = new ChartLine();
    }

    public sealed class ChartLine : Microsoft.Office.Core.LineFormat
    {
        public float Weight { get; set; } = 0.75f;
    }

    public sealed class ChartBorder : Border
    {
        public dynamic Weight { get; set; } = (int)XlBorderWeight.xlThin;
        public dynamic Color { get; set; } = 0.0;
        public dynamic ColorIndex { get; set; } = (int)XlColorIndex.xlColorIndexAutomatic;
    }

    public sealed class ChartInterior : Interior
    {
        public dynamic Color { get; set; } = 16777215.0;
        public dynamic ColorIndex { get; set; } = (int)XlColorIndex.xlColorIndexAutomatic;
    }

    public sealed class ChartAxis : Axis
    {
        public XlCategoryType CategoryType { get; set; } = XlCategoryType.xlCategoryScale;
        public XlScaleType ScaleType { get; set; } = XlScaleType.xlScaleLinear;
        public XlTickMark MajorTickMark { get; set; }
        public bool HasMajorGridlines { get; set; }
        public XlAxisCrosses Crosses { get; set; }
        public double CrossesAt { get; set; }
        public TickLabels TickLabels { get; } = new ChartTickLabels();
        public Border Border { get; } = new ChartBorder();
    }

    public sealed class ChartTickLabels : TickLabels
    {
        public dynamic NumberFormat { get; set; } = "General";
        public XlTickLabelOrientation Orientation { get; set; }
        public int Alignment { get; set; }
    }

    public sealed class ChartGroupImpl : ChartGroup
    {
        public UpBars UpBars { get; } = new ChartUpBars();
        public DownBars DownBars { get; } = new ChartDownBars();
    }

    public sealed class ChartUpBars : UpBars
    {
        public Border Border { get; } = new ChartBorder();
        public Interior Interior { get; } = new ChartInterior();
    }

    public sealed class ChartDownBars : DownBars
    {
        public Border Border { get; } = new ChartBorder();
        public Interior Interior { get; } = new ChartInterior();
    }

    public sealed class ChartLegend : Legend
    {
        internal bool Shown = true;
        public XlLegendPosition Position { get; set; } = XlLegendPosition.xlLegendPositionBottom;
        public dynamic Delete() { Shown = false; return true; }
    }

    public sealed class ChartPlotArea : PlotArea
    {
        public ChartFillFormat Fill { get; } = new ChartFill();
        public Border Border { get; } = new ChartBorder();
    }

    public sealed class ChartFill : ChartFillFormat
    {
        public ChartColorFormat ForeColor { get; } = new ChartColor();
        public ChartColorFormat BackColor { get; } = new ChartColor();
    }

    public sealed class ChartColor : ChartColorFormat
    {
        public int SchemeColor { get; set; }
    }

    public sealed class ChartAreaImpl : ChartArea
    {
        public Font Font { get; } = new ChartFont();
    }

    public sealed class ChartFont : Font
    {
        public dynamic Bold { get; set; } = false;
        public dynamic Italic { get; set; } = false;
        public dynamic Underline { get; set; } = -4142;
        public dynamic Name { get; set; } = "Calibri";
        public dynamic Size { get; set; } = 10.0;
        public dynamic Color { get; set; } = 0.0;
        public dynamic ColorIndex { get; set; } = (int)XlColorIndex.xlColorIndexAutomatic;
    }
}
