using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using EmGraph.EMChart;
using ZedGraph;
using ZAxisType = ZedGraph.AxisType;
using ZAlignH = ZedGraph.AlignH;
using ZLegendPos = ZedGraph.LegendPos;

namespace EmGraph.Inside
{
    /// <summary>
    /// 把数据表里的序列画进一个 ZedGraph 面板：按图表类型建曲线、柱、饼，设坐标轴、图例、数值标注。
    /// </summary>
    internal static class CurveBuilder
    {
        private static readonly Color[] Palette =
        {
            Color.FromArgb(47, 110, 186), Color.FromArgb(224, 75, 60), Color.FromArgb(60, 160, 75),
            Color.FromArgb(240, 160, 32), Color.FromArgb(142, 94, 184), Color.FromArgb(32, 168, 176),
            Color.FromArgb(160, 106, 60), Color.FromArgb(208, 92, 160), Color.Gray, Color.Olive
        };

        private enum XKind { Number, Date, Text }

        public static Color ColorOf(int i)
        {
            return Palette[i % Palette.Length];
        }

        public static ChartType TypeOf(EmGraph.EMChart.EMChart chart, SeriesInfo s)
        {
            ChartType t = chart.IsUseSeriesType && s.ChartType != 0 ? s.ChartType : chart.ChartType;
            return t == 0 ? ChartType.Line : t;
        }

        public static bool IsPie(ChartType t)
        {
            return t == ChartType.Pie || t == ChartType.Doughnut;
        }

        public static void Fill(GraphPane pane, EmGraph.EMChart.EMChart chart, DataTable table, IList<SeriesInfo> series, string title)
        {
            pane.CurveList.Clear();
            pane.GraphObjList.Clear();
            pane.BaseDimension = 6f;
            pane.Fill = new Fill(chart.BackColor);
            pane.Chart.Fill = new Fill(Color.White);
            pane.Border.IsVisible = chart.IsShowPaneBorder;
            pane.Title.Text = title ?? "";
            pane.Title.IsVisible = chart.ChartTitle.IsVisible && !string.IsNullOrEmpty(title);
            pane.Title.FontSpec.Size = chart.ChartTitle.FontSpec.IgnoreScale ? 14f / pane.CalcScaleFactor() : 14f;
            SetLegend(pane, chart);
            if (table == null || series.Count == 0)
            {
                return;
            }
            if (IsPie(TypeOf(chart, series[0])))
            {
                FillPie(pane, chart, table, series[0]);
                return;
            }

            XKind kind = KindOf(chart, table, series);
            bool dates = kind == XKind.Date;
            if (dates && series.Any(s => IsBar(TypeOf(chart, s))))
            {
                kind = XKind.Text; // 柱图在日期轴上按分类排开，刻度仍按日期格式
            }
            bool y2 = chart.IsShowDoubleYAxis || chart.IsInBiaxialStatus;
            string xFormat = chart.XAxisFormat;
            string dateFormat = IsDateFormat(xFormat) ? xFormat : "yyyy-MM-dd";
            var labels = new List<string>();
            string firstX = XField(chart, series[0]);
            if (kind == XKind.Text && table.Columns.Contains(firstX))
            {
                foreach (DataRow row in table.Rows)
                {
                    double date = dates ? DateOf(row[firstX]) : double.NaN;
                    labels.Add(double.IsNaN(date) ? TextOf(row[firstX], dateFormat, xFormat) : XDate.ToString(date, dateFormat));
                }
            }

            pane.LineType = LineType.Normal;
            pane.BarSettings.Type = BarType.Cluster;
            for (int i = 0; i < series.Count; i++)
            {
                SeriesInfo s = series[i];
                ChartType type = TypeOf(chart, s);
                PointPairList points = PointsOf(chart, table, s, kind);
                Color color = ColorOf(i);
                CurveItem curve;
                switch (type)
                {
                    case ChartType.Bar:
                    case ChartType.StackedBar:
                        BarItem bar = pane.AddBar(s.Caption, points, color);
                        bar.Bar.Fill = new Fill(color);
                        bar.Bar.Border.IsVisible = false;
                        if (type == ChartType.StackedBar)
                        {
                            pane.BarSettings.Type = BarType.Stack;
                        }
                        curve = bar;
                        break;
                    case ChartType.StackedArea:
                        LineItem area = pane.AddCurve(s.Caption, points, color, SymbolType.None);
                        area.Line.Fill = new Fill(Color.FromArgb(170, color));
                        pane.LineType = LineType.Stack;
                        curve = area;
                        break;
                    case ChartType.Point:
                    case ChartType.BubbleChart:
                        LineItem dots = pane.AddCurve(s.Caption, points, color, SymbolType.Circle);
                        dots.Line.IsVisible = false;
                        bool bubble = type == ChartType.BubbleChart;
                        dots.Symbol.Size = bubble ? 18f : 7f;
                        dots.Symbol.Fill = new Fill(bubble ? Color.FromArgb(150, color) : color);
                        curve = dots;
                        break;
                    default:
                        LineItem line = pane.AddCurve(s.Caption, points, color, points.Count > 1 ? SymbolType.None : SymbolType.Circle);
                        line.Line.Width = 1.5f;
                        curve = line;
                        break;
                }
                curve.Tag = s;
                curve.IsY2Axis = y2 && s.IsY2Axis;
                Annotate(pane, chart, curve, s);
            }

            pane.XAxis.Type = kind == XKind.Date ? ZAxisType.Date : kind == XKind.Text ? ZAxisType.Text : ZAxisType.Linear;
            pane.XAxis.Scale.TextLabels = kind == XKind.Text ? labels.ToArray() : null;
            var xs = pane.CurveList.SelectMany(c => Enumerable.Range(0, c.Points.Count).Select(i => c.Points[i].X)).ToList();
            if (kind == XKind.Date && xs.Count > 1)
            {
                pane.XAxis.Scale.Min = xs.Min(); // 日期轴只画数据所在的区间
                pane.XAxis.Scale.Max = xs.Max();
            }
            pane.XAxis.Scale.Format = kind == XKind.Date ? dateFormat : kind == XKind.Number && !string.IsNullOrEmpty(xFormat) ? xFormat : pane.XAxis.Scale.Format;
            pane.XAxis.ScaleFormatEvent -= chart.FormatXLabel;
            pane.XAxis.ScaleFormatEvent += chart.FormatXLabel;
            pane.AxisChangeEvent -= CoarsenDateTicks;
            pane.AxisChangeEvent += CoarsenDateTicks;
            SetTitle(pane.XAxis, chart.XAxisColumnName, chart.IsShowXAxisTile);
            SetTitle(pane.YAxis, chart.YAxisColumnName, chart.IsShowYAxisTile);
            SetTitle(pane.Y2Axis, chart.Y2AxisColumnName, chart.IsShowY2AxisTitle);
            pane.YAxis.IsVisible = chart.IsShowFirstYAxis;
            pane.Y2Axis.IsVisible = pane.CurveList.Any(c => c.IsY2Axis);
            pane.YAxis.Type = chart.IsLogarithmic ? ZAxisType.Log : ZAxisType.Linear;
            pane.YAxis.Scale.Format = chart.IsScientificNotation ? "0.00E+0" : chart.YAxisFormat ?? "g";
            pane.Y2Axis.Scale.Format = chart.IsScientificNotation ? "0.00E+0" : chart.Y2AxisFormat ?? "g";
            pane.XAxis.MajorGrid.IsVisible = pane.YAxis.MajorGrid.IsVisible = chart.IsShowGridLines;
            pane.YAxis.MajorGrid.IsZeroLine = pane.Y2Axis.MajorGrid.IsZeroLine = chart.IsZeroLine;
            foreach (Axis axis in new Axis[] { pane.XAxis, pane.YAxis, pane.Y2Axis })
            {
                axis.Title.FontSpec.Size = 11f;
                axis.Scale.FontSpec.Size = 10f;
                axis.Scale.MagAuto = false; // 刻度写原值：ZedGraph 的数量级(10^3)只写在常隐藏的轴标题里
            }
        }

        /// <summary>X轴刻度文字：文本轴取分类名，日期轴按格式，数值轴按格式。</summary>
        public static string LabelOf(Axis axis, double val)
        {
            Scale scale = axis.Scale;
            if (axis.Type == ZAxisType.Text)
            {
                int i = (int)Math.Round(val) - 1;
                return scale.TextLabels != null && i >= 0 && i < scale.TextLabels.Length ? scale.TextLabels[i] : "";
            }
            if (axis.Type == ZAxisType.Date)
            {
                return XDate.ToString(val, scale.Format);
            }
            return val.ToString(scale.Format);
        }

        /// <summary>
        /// 日期轴的刻度不细于刻度格式：格式不含日(yyyy-MM)时按月、不含月(yyyy)时按年取刻度。ZedGraph 在数据跨度
        /// 不到 300/730 天时按天/月取刻度，同一月/年会标两次。AxisChange 每次重取刻度后调用。
        /// </summary>
        private static void CoarsenDateTicks(GraphPane pane)
        {
            Scale scale = pane.XAxis.Scale;
            if (pane.XAxis.Type != ZAxisType.Date || !IsDateFormat(scale.Format))
            {
                return;
            }
            DateUnit least = !scale.Format.Contains("M") ? DateUnit.Year : !scale.Format.Contains("d") ? DateUnit.Month : DateUnit.Millisecond;
            if (scale.MajorUnit <= least)
            {
                return;
            }
            scale.MajorUnit = scale.MinorUnit = least;
            scale.MajorStep = Math.Max(1, Math.Ceiling((scale.Max - scale.Min) / (least == DateUnit.Year ? 365.25 : 30.44) / Scale.Default.TargetXSteps));
            scale.MinorStep = 1;
        }

        private static void SetLegend(GraphPane pane, EmGraph.EMChart.EMChart chart)
        {
            pane.Legend.IsVisible = chart.IsShowLegend && !chart.LegendListShown;
            pane.Legend.Border.IsVisible = false;
            pane.Legend.FontSpec.Size = 10f;
            switch (chart.LegendPosition)
            {
                case EmGraph.LegendPos.Right:
                    pane.Legend.Position = ZLegendPos.Right;
                    break;
                case EmGraph.LegendPos.RightTop:
                    pane.Legend.Position = ZLegendPos.InsideTopRight;
                    break;
                case EmGraph.LegendPos.BottomCenter:
                    pane.Legend.Position = ZLegendPos.BottomCenter;
                    break;
                default:
                    pane.Legend.Position = ZLegendPos.TopCenter;
                    break;
            }
        }

        /// <summary>饼图/环形图：一条序列，每行一块，X列为名称，Y列为数值。</summary>
        private static void FillPie(GraphPane pane, EmGraph.EMChart.EMChart chart, DataTable table, SeriesInfo s)
        {
            pane.XAxis.IsVisible = pane.YAxis.IsVisible = pane.Y2Axis.IsVisible = false;
            pane.XAxis.MajorGrid.IsVisible = pane.YAxis.MajorGrid.IsVisible = false;
            bool doughnut = TypeOf(chart, s) == ChartType.Doughnut;
            string xf = XField(chart, s);
            int i = 0;
            foreach (DataRow row in table.Rows)
            {
                double v = ValueOf(row, s.YAxisFiledName);
                if (double.IsNaN(v) || v <= 0)
                {
                    continue;
                }
                string name = table.Columns.Contains(xf) ? TextOf(row[xf], "yyyy-MM-dd", null) : (i + 1).ToString();
                PieItem slice = doughnut ? new DoughnutItem(v, ColorOf(i), name) : new PieItem(v, ColorOf(i), 0, name);
                slice.LabelType = chart.IsShowItemTip ? PieLabelType.Name_Value_Percent : PieLabelType.Percent;
                slice.Tag = s;
                pane.CurveList.Add(slice);
                i++;
            }
        }

        private static void Annotate(GraphPane pane, EmGraph.EMChart.EMChart chart, CurveItem curve, SeriesInfo s)
        {
            if (!chart.IsShowItemTip && !chart.IsShowMaxMinValue)
            {
                return;
            }
            CoordType coord = curve.IsY2Axis ? CoordType.AxisXY2Scale : CoordType.AxisXYScale;
            int max = -1, min = -1;
            for (int i = 0; i < curve.Points.Count; i++)
            {
                PointPair p = curve.Points[i];
                if (p.IsMissing)
                {
                    continue;
                }
                if (chart.IsShowItemTip)
                {
                    AddText(pane, FormatValue(p.Y, s.ValueFormat), p, coord, Color.Black);
                }
                if (max < 0 || p.Y > curve.Points[max].Y) max = i;
                if (min < 0 || p.Y < curve.Points[min].Y) min = i;
            }
            if (chart.IsShowMaxMinValue && max >= 0)
            {
                AddText(pane, "最大值:" + FormatValue(curve.Points[max].Y, s.ValueFormat), curve.Points[max], coord, Color.Red);
                AddText(pane, "最小值:" + FormatValue(curve.Points[min].Y, s.ValueFormat), curve.Points[min], coord, Color.Green);
            }
        }

        private static void AddText(GraphPane pane, string text, PointPair p, CoordType coord, Color color)
        {
            var t = new TextObj(text, p.X, p.Y, coord, ZAlignH.Center, AlignV.Bottom);
            t.FontSpec.Size = 8f;
            t.FontSpec.FontColor = color;
            t.FontSpec.Border.IsVisible = false;
            t.FontSpec.Fill.IsVisible = false;
            t.IsClippedToChartRect = false;
            pane.GraphObjList.Add(t);
        }

        public static string FormatValue(double v, string format)
        {
            return string.IsNullOrEmpty(format) ? v.ToString("0.##") : v.ToString(format);
        }

        private static void SetTitle(Axis axis, string text, bool show)
        {
            axis.Title.Text = text ?? "";
            axis.Title.IsVisible = show && !string.IsNullOrEmpty(text);
        }

        private static string XField(EmGraph.EMChart.EMChart chart, SeriesInfo s)
        {
            return string.IsNullOrEmpty(s.XAxisFiledName) ? chart.XAxisFiledName : s.XAxisFiledName;
        }

        private static bool IsBar(ChartType t)
        {
            return t == ChartType.Bar || t == ChartType.StackedBar;
        }

        private static XKind KindOf(EmGraph.EMChart.EMChart chart, DataTable table, IList<SeriesInfo> series)
        {
            switch (chart.XAxisDataType)
            {
                case EmGraph.AxisType.Numeric:
                    return XKind.Number;
                case EmGraph.AxisType.DateTime:
                    return XKind.Date;
                case EmGraph.AxisType.Text:
                    return XKind.Text;
            }
            if (series.Any(s => s.AxisDataType == AxisDataType.DateTime))
            {
                return XKind.Date;
            }
            string xf = XField(chart, series[0]);
            Type t = xf != null && table.Columns.Contains(xf) ? table.Columns[xf].DataType : typeof(string);
            if (t == typeof(DateTime))
            {
                return XKind.Date;
            }
            return t.IsPrimitive || t == typeof(decimal) ? XKind.Number : XKind.Text;
        }

        private static PointPairList PointsOf(EmGraph.EMChart.EMChart chart, DataTable table, SeriesInfo s, XKind kind)
        {
            var points = new PointPairList();
            string xf = XField(chart, s);
            if (s.YAxisFiledName == null || !table.Columns.Contains(s.YAxisFiledName))
            {
                return points;
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                double x = i + 1;
                if (kind != XKind.Text)
                {
                    if (xf == null || !table.Columns.Contains(xf))
                    {
                        continue;
                    }
                    x = kind == XKind.Date ? DateOf(row[xf]) : NumberOf(row[xf]);
                    if (double.IsNaN(x))
                    {
                        continue;
                    }
                }
                double y = ValueOf(row, s.YAxisFiledName);
                if (double.IsNaN(y))
                {
                    if (chart.IsSetNullValueToZero)
                    {
                        y = 0;
                    }
                    else if (chart.IsIgnoreMissingValue && kind != XKind.Text)
                    {
                        continue;
                    }
                    else
                    {
                        y = PointPair.Missing;
                    }
                }
                points.Add(x, y);
            }
            return points;
        }

        private static double ValueOf(DataRow row, string field)
        {
            return NumberOf(row[field]);
        }

        private static double NumberOf(object o)
        {
            if (o == null || o is DBNull)
            {
                return double.NaN;
            }
            if (o is IConvertible && !(o is string) && !(o is DateTime))
            {
                return Convert.ToDouble(o, CultureInfo.InvariantCulture);
            }
            double d;
            return double.TryParse(o.ToString().Trim().TrimEnd('%'), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : double.NaN;
        }

        private static double DateOf(object o)
        {
            if (o is DateTime)
            {
                return new XDate((DateTime)o);
            }
            if (o == null || o is DBNull)
            {
                return double.NaN;
            }
            string s = o.ToString().Trim();
            DateTime dt;
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt)
                || DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMM", "yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return new XDate(dt);
            }
            return double.NaN;
        }

        private static string TextOf(object o, string dateFormat, string numberFormat)
        {
            if (o is DateTime)
            {
                return ((DateTime)o).ToString(dateFormat);
            }
            if (o is double || o is decimal || o is float)
            {
                return string.IsNullOrEmpty(numberFormat) || IsDateFormat(numberFormat) ? Convert.ToString(o) : ((IFormattable)o).ToString(numberFormat, null);
            }
            return Convert.ToString(o);
        }

        private static bool IsDateFormat(string format)
        {
            return !string.IsNullOrEmpty(format) && format.IndexOfAny(new[] { 'y', 'M', 'd' }) >= 0;
        }
    }

    /// <summary>环形图的一块：画完扇形后把中心挖空。</summary>
    internal class DoughnutItem : PieItem
    {
        public DoughnutItem(double value, Color color, string label)
            : base(value, color, 0, label)
        {
        }

        public override void Draw(Graphics g, GraphPane pane, int pos, float scaleFactor)
        {
            base.Draw(g, pane, pos, scaleFactor);
            RectangleF r = CalcPieRect(g, pane, scaleFactor, pane.Chart.Rect);
            r.Inflate(-r.Width / 4, -r.Height / 4);
            using (Brush b = new SolidBrush(Color.White))
            {
                g.FillEllipse(b, r);
            }
        }
    }
}
