// Stand-in for DevExpress, written from the callers in the first commit: draws a ChartControl's titles, legend and XY diagram panes (one ZedGraph GraphPane per visible pane) and keeps the last layout for DiagramToPoint/PointToDiagram.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using ZedGraph;

namespace DevExpress.XtraCharts
{
    internal sealed class ChartRenderer
    {
        private static readonly Color[] Palette =
        {
            Color.FromArgb(65, 105, 225), Color.FromArgb(220, 20, 60), Color.FromArgb(46, 139, 87), Color.FromArgb(255, 140, 0),
            Color.FromArgb(138, 43, 226), Color.FromArgb(0, 139, 139), Color.FromArgb(139, 69, 19), Color.FromArgb(105, 105, 105)
        };

        private readonly ChartControl chart;
        private readonly List<PaneLayout> layout = new List<PaneLayout>();
        private Size layoutSize;
        private bool dirty = true;

        internal double DataMinX, DataMaxX;

        internal ChartRenderer(ChartControl chart)
        {
            this.chart = chart;
        }

        private sealed class PaneLayout
        {
            public XYDiagramPane Pane;
            public GraphPane Graph;
        }

        /// <summary>One series ready to draw: its points and the color and legend text it is drawn with.</summary>
        private sealed class SeriesData
        {
            public Series Series;
            public List<SeriesPoint> Points;
            public Color Color;
            public string LegendText;
        }

        internal void Invalidate()
        {
            dirty = true;
        }

        /// <summary>The pixel of an argument/value on the primary axes of the default (or first) pane.</summary>
        internal Point ToPoint(double argument, double value)
        {
            var graph = EnsureLayout();
            if (graph == null) return Point.Empty;
            float x = graph.XAxis.Scale.Transform(argument);
            float y = graph.YAxis.Scale.Transform(value);
            return new Point((int)Math.Round(x), (int)Math.Round(y));
        }

        internal DiagramCoordinates ToDiagram(Point point)
        {
            var graph = EnsureLayout();
            if (graph == null) return new DiagramCoordinates(0, 0, null, true);
            var hit = layout.FirstOrDefault(l => l.Graph.Chart.Rect.Contains(point))?.Graph ?? graph;
            graph.ReverseTransform(point, out double x, out double y);
            if (hit != graph) hit.ReverseTransform(point, out x, out double _);
            string category = null;
            var labels = graph.XAxis.Scale.TextLabels;
            if (graph.XAxis.Type == AxisType.Text && labels != null)
            {
                int index = (int)Math.Round(x) - 1;
                if (index >= 0 && index < labels.Length) category = labels[index];
            }
            return new DiagramCoordinates(x, y, category, !layout.Any(l => l.Graph.Chart.Rect.Contains(point)));
        }

        /// <summary>The default pane's graph as last drawn, drawing off-screen first when nothing is laid out yet.</summary>
        private GraphPane EnsureLayout()
        {
            if (layout.Count == 0 || dirty || layoutSize != chart.ClientSize)
            {
                using (var bitmap = new Bitmap(Math.Max(1, chart.Width), Math.Max(1, chart.Height)))
                using (var g = Graphics.FromImage(bitmap))
                    Draw(g, new Rectangle(Point.Empty, chart.ClientSize));
            }
            var xy = chart.Diagram as XYDiagram2D;
            return (layout.FirstOrDefault(l => xy != null && l.Pane == xy.DefaultPane) ?? layout.FirstOrDefault())?.Graph;
        }

        internal void Draw(Graphics g, Rectangle bounds)
        {
            layout.Clear();
            layoutSize = bounds.Size;
            dirty = false;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var back = new SolidBrush(chart.BackColor)) g.FillRectangle(back, bounds);
            var area = Rectangle.Inflate(bounds, -4, -4);
            area = DrawTitles(g, area);

            var xy = chart.Diagram as XYDiagram2D;
            if (xy == null || area.Width < 20 || area.Height < 20) return;

            var data = CollectSeries();
            var legendItems = data.Where(d => d.Series.ShowInLegend).ToList();
            Rectangle legendBox = Rectangle.Empty;
            bool legendInside = false;
            if (chart.Legend.Visible && legendItems.Count > 0)
            {
                chart.RaiseCustomizeLegend(new CustomizeLegendEventArgs(chart.Legend));
                legendBox = PlaceLegend(g, legendItems, ref area, out legendInside);
            }

            DrawPanes(g, xy, data, area);

            if (!legendBox.IsEmpty)
            {
                if (legendInside) legendBox = InsideLegendBox(legendBox.Size);
                DrawLegend(g, legendItems, legendBox);
            }
        }

        // ---- titles ----

        private Rectangle DrawTitles(Graphics g, Rectangle area)
        {
            foreach (var title in chart.Titles.Where(t => t != null && t.Visible && !string.IsNullOrEmpty(t.Text)))
            {
                var size = Size.Ceiling(g.MeasureString(title.Text, title.Font));
                bool vertical = title.Dock == ChartTitleDockStyle.Left || title.Dock == ChartTitleDockStyle.Right;
                Rectangle box;
                switch (title.Dock)
                {
                    case ChartTitleDockStyle.Bottom: box = new Rectangle(area.Left, area.Bottom - size.Height, area.Width, size.Height); area.Height -= size.Height + 2; break;
                    case ChartTitleDockStyle.Left: box = new Rectangle(area.Left, area.Top, size.Height, area.Height); area.X += size.Height + 2; area.Width -= size.Height + 2; break;
                    case ChartTitleDockStyle.Right: box = new Rectangle(area.Right - size.Height, area.Top, size.Height, area.Height); area.Width -= size.Height + 2; break;
                    default: box = new Rectangle(area.Left, area.Top, area.Width, size.Height); area.Y += size.Height + 2; area.Height -= size.Height + 2; break;
                }
                var old = g.TextRenderingHint;
                g.TextRenderingHint = title.Antialiasing ? System.Drawing.Text.TextRenderingHint.AntiAlias : System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                using (var brush = new SolidBrush(title.TextColor.IsEmpty ? Color.Black : title.TextColor))
                using (var format = new StringFormat { Alignment = title.Alignment, LineAlignment = StringAlignment.Center })
                {
                    if (!vertical) g.DrawString(title.Text, title.Font, brush, box, format);
                    else
                    {
                        var state = g.Save();
                        g.TranslateTransform(box.Left + box.Width / 2f, box.Top + box.Height / 2f);
                        g.RotateTransform(title.Dock == ChartTitleDockStyle.Left ? -90 : 90);
                        g.DrawString(title.Text, title.Font, brush, new RectangleF(-box.Height / 2f, -box.Width / 2f, box.Height, box.Width), format);
                        g.Restore(state);
                    }
                }
                g.TextRenderingHint = old;
            }
            return area;
        }

        // ---- series data ----

        private List<SeriesData> CollectSeries()
        {
            var result = new List<SeriesData>();
            int index = 0;
            foreach (var series in chart.Series.Where(s => s != null))
            {
                var color = series.View != null && !series.View.Color.IsEmpty ? series.View.Color : Palette[index % Palette.Length];
                index++;
                if (!series.Visible) continue;
                var e = new CustomDrawSeriesEventArgs(series, new SeriesDrawOptions(color), series.LegendText);
                chart.RaiseCustomDrawSeries(e);
                result.Add(new SeriesData { Series = series, Points = series.GetPoints(chart.DataSource), Color = e.SeriesDrawOptions.Color, LegendText = e.LegendText });
            }
            return result;
        }

        private static ScaleType ArgumentType(List<SeriesData> data)
        {
            var first = data.FirstOrDefault();
            if (first == null) return ScaleType.Numerical;
            if (first.Series.ArgumentScaleTypeSet) return first.Series.ArgumentScaleType;
            var args = data.SelectMany(d => d.Points).Select(p => p.RawArgument).Where(a => a != null && !(a is DBNull)).ToList();
            if (args.Count == 0) return ScaleType.Numerical;
            if (args.All(a => a is DateTime)) return ScaleType.DateTime;
            if (args.All(a => !(a is string) && !(a is DateTime) && !double.IsNaN(RangeBase.ToDouble(a)))) return ScaleType.Numerical;
            return ScaleType.Qualitative;
        }

        // ---- panes ----

        private void DrawPanes(Graphics g, XYDiagram2D xy, List<SeriesData> data, Rectangle area)
        {
            var panes = new List<XYDiagramPane>();
            if (xy.DefaultPane.Visible) panes.Add(xy.DefaultPane);
            panes.AddRange(xy.Panes.Where(p => p != null && p.Visible));
            if (panes.Count == 0) return;

            var argType = ArgumentType(data);
            var categories = argType == ScaleType.Qualitative
                ? data.SelectMany(d => d.Points).Select(p => p.Argument).Distinct().ToList()
                : new List<string>();
            Func<SeriesPoint, double> argOf = p => argType == ScaleType.Qualitative ? categories.IndexOf(p.Argument) + 1 : RangeBase.ToDouble(p.RawArgument);

            var xs = data.SelectMany(d => d.Points).Select(argOf).Where(v => !double.IsNaN(v)).ToList();
            DataMinX = xs.Count > 0 ? xs.Min() : 0;
            DataMaxX = xs.Count > 0 ? xs.Max() : 1;
            double xMin, xMax;
            if (!xy.AxisX.Range.TryGetFixed(out xMin, out xMax))
            {
                if (argType == ScaleType.Qualitative) { xMin = 0.5; xMax = Math.Max(1, categories.Count) + 0.5; }
                else
                {
                    xMin = DataMinX; xMax = DataMaxX;
                    if (xMax <= xMin) { xMin -= 1; xMax += 1; }
                    if (xy.AxisX.Range.SideMarginsEnabled)
                    {
                        // Room for half a bar at each end, or a small margin so end markers are not cut.
                        double margin = data.Any(d => d.Series.View is SideBySideBarSeriesView)
                            ? (xMax - xMin) / Math.Max(2, xs.Distinct().Count()) / 2 : (xMax - xMin) * 0.02;
                        xMin -= margin; xMax += margin;
                    }
                }
            }
            xy.AxisX.Range.ActualMin = xMin;
            xy.AxisX.Range.ActualMax = xMax;

            double totalWeight = panes.Sum(p => Math.Max(0.01, p.Weight));
            int available = area.Height - xy.PaneDistance * (panes.Count - 1);
            int top = area.Top;
            var built = new List<Action>();
            for (int i = 0; i < panes.Count; i++)
            {
                var pane = panes[i];
                int height = i == panes.Count - 1 ? area.Bottom - top : (int)(available * Math.Max(0.01, pane.Weight) / totalWeight);
                var rect = new Rectangle(area.Left, top, area.Width, Math.Max(10, height));
                top += height + xy.PaneDistance;
                var inPane = data.Where(d => PaneOf(xy, d.Series) == pane).ToList();
                var graph = new GraphPane(rect, string.Empty, string.Empty, string.Empty);
                built.Add(BuildPane(g, graph, xy, pane, i == panes.Count - 1, inPane, argType, categories, argOf, xMin, xMax));
                layout.Add(new PaneLayout { Pane = pane, Graph = graph });
            }
            // Stacked panes share one argument axis: their plot areas get the same left and right edges.
            float left = layout.Max(l => l.Graph.Chart.Rect.Left), right = layout.Min(l => l.Graph.Chart.Rect.Right);
            if (right > left)
                foreach (var l in layout)
                {
                    var r = l.Graph.Chart.Rect;
                    l.Graph.Chart.Rect = new RectangleF(left, r.Top, right - left, r.Height);
                }
            foreach (var draw in built) draw();
        }

        private static XYDiagramPane PaneOf(XYDiagram2D xy, Series series)
        {
            return (series.View as XYDiagramSeriesViewBase)?.ResolvePane(xy) ?? xy.DefaultPane;
        }

        private static AxisY AxisYOf(XYDiagram2D xy, Series series)
        {
            return (series.View as XYDiagramSeriesViewBase)?.ResolveAxisY(xy) ?? xy.AxisY;
        }

        /// <summary>Sets up a pane's graph and scales it; the returned action draws it.</summary>
        private Action BuildPane(Graphics g, GraphPane graph, XYDiagram2D xy, XYDiagramPane pane, bool bottom, List<SeriesData> data,
            ScaleType argType, List<string> categories, Func<SeriesPoint, double> argOf, double xMin, double xMax)
        {
            graph.IsFontsScaled = false;
            graph.Title.IsVisible = false;
            graph.Legend.IsVisible = false;
            graph.Border.IsVisible = false;
            graph.Fill = new Fill(chart.BackColor);
            graph.Chart.Fill = new Fill(pane.BackColor);
            graph.Chart.Border.IsVisible = pane.BorderVisible;
            graph.Chart.Border.Color = Color.FromArgb(180, 180, 180);
            graph.Margin.All = 2;

            // Argument axis
            graph.XAxis.Type = argType == ScaleType.DateTime ? AxisType.Date : argType == ScaleType.Qualitative ? AxisType.Text : AxisType.Linear;
            if (argType == ScaleType.Qualitative) graph.XAxis.Scale.TextLabels = categories.ToArray();
            ConfigureAxis(graph, graph.XAxis, xy.AxisX, xy.AxisX.IsVisibleInPane(pane) ?? bottom, argType, categories);
            graph.XAxis.Scale.Min = xMin;
            graph.XAxis.Scale.Max = xMax;

            // Value axes: the primary one, then each secondary one a series of this pane uses
            var usedAxes = data.Select(d => AxisYOf(xy, d.Series)).Distinct().ToList();
            ConfigureAxis(graph, graph.YAxis, xy.AxisY, xy.AxisY.IsVisibleInPane(pane) ?? (usedAxes.Contains(xy.AxisY) || pane == xy.DefaultPane || usedAxes.Count == 0), ScaleType.Numerical, null);
            var axisMap = new Dictionary<AxisY, Axis> { { xy.AxisY, graph.YAxis } };
            var axisIndex = new Dictionary<AxisY, Tuple<bool, int>> { { xy.AxisY, Tuple.Create(false, 0) } };
            bool y2Used = false;
            foreach (var secondary in usedAxes.OfType<SecondaryAxisY>())
            {
                Axis target;
                if (secondary.Alignment == AxisAlignment.Near)
                {
                    int index = graph.YAxisList.Add(string.Empty);
                    target = graph.YAxisList[index];
                    axisIndex[secondary] = Tuple.Create(false, index);
                }
                else
                {
                    int index = y2Used ? graph.Y2AxisList.Add(string.Empty) : 0;
                    y2Used = true;
                    target = graph.Y2AxisList[index];
                    axisIndex[secondary] = Tuple.Create(true, index);
                }
                ConfigureAxis(graph, target, secondary, secondary.IsVisibleInPane(pane) ?? true, ScaleType.Numerical, null);
                axisMap[secondary] = target;
            }

            // Series
            var bars = data.Where(d => d.Series.View is SideBySideBarSeriesView).ToList();
            if (bars.Count > 0)
            {
                double width = ((SideBySideBarSeriesView)bars[0].Series.View).BarWidth;
                graph.BarSettings.Type = BarType.Cluster;
                graph.BarSettings.ClusterScaleWidthAuto = false;
                graph.BarSettings.MinBarGap = 0;
                // The bars of one argument together take BarWidth argument units (a share of the step for text arguments).
                if (argType == ScaleType.Qualitative)
                {
                    graph.BarSettings.ClusterScaleWidth = 1;
                    graph.BarSettings.MinClusterGap = (float)Math.Max(0, bars.Count / Math.Max(0.01, width) - bars.Count);
                }
                else
                {
                    graph.BarSettings.ClusterScaleWidth = width;
                    graph.BarSettings.MinClusterGap = 0;
                }
            }
            var labelled = new List<Tuple<SeriesData, CurveItem, Axis>>();
            foreach (var d in data)
            {
                var list = new PointPairList();
                foreach (var p in d.Points)
                {
                    double x = argOf(p);
                    double y = p.IsEmpty || p.Values.Length == 0 || double.IsNaN(p.Values[0]) ? PointPair.Missing : p.Values[0];
                    if (double.IsNaN(x)) continue;
                    list.Add(new PointPair(x, y) { Tag = p });
                }
                CurveItem curve = AddCurve(graph, d, list);
                var axisY = AxisYOf(xy, d.Series);
                if (!axisIndex.TryGetValue(axisY, out var where)) where = Tuple.Create(false, 0);
                curve.IsY2Axis = where.Item1;
                curve.YAxisIndex = where.Item2;
                if (d.Series.Label != null && d.Series.Label.Visible) labelled.Add(Tuple.Create(d, curve, axisMap.TryGetValue(axisY, out var a) ? a : graph.YAxis));
            }

            // Value ranges: fixed, or automatic from this pane's points (reaching zero where asked)
            foreach (var pair in axisMap) ApplyValueRange(pair.Key, pair.Value, graph);
            graph.AxisChange(g);
            foreach (var pair in axisMap)
            {
                pair.Key.Range.ActualMin = pair.Value.Scale.Min;
                pair.Key.Range.ActualMax = pair.Value.Scale.Max;
            }
            return () =>
            {
                graph.Draw(g);
                if (graph.XAxis.IsVisible) DrawCustomLabels(g, graph, xy.AxisX, argType);
                foreach (var l in labelled) DrawPointLabels(g, graph, l.Item1, l.Item2, l.Item3, argType, categories);
            };
        }

        private static CurveItem AddCurve(GraphPane graph, SeriesData d, PointPairList list)
        {
            var view = d.Series.View;
            string label = d.LegendText ?? string.Empty;
            if (view is SideBySideBarSeriesView)
            {
                var bar = graph.AddBar(label, list, d.Color);
                bar.Bar.Fill = new Fill(d.Color);
                bar.Bar.Border.Color = System.Windows.Forms.ControlPaint.Dark(d.Color);
                return bar;
            }
            if (view is PointSeriesView pointView)
            {
                var curve = graph.AddCurve(label, list, d.Color, SymbolOf(pointView.PointMarkerOptions.Kind));
                curve.Line.IsVisible = false;
                StyleSymbol(curve.Symbol, pointView.PointMarkerOptions, d.Color);
                return curve;
            }
            var line = view as LineSeriesView;
            var lineCurve = graph.AddCurve(label, list, d.Color, line == null ? SymbolType.None : SymbolOf(line.LineMarkerOptions.Kind));
            if (line != null)
            {
                lineCurve.Line.Width = Math.Max(1, line.LineStyle.Thickness);
                lineCurve.Line.Style = DashOf(line.LineStyle.DashStyle);
                lineCurve.Symbol.IsVisible = line.LineMarkerOptions.Visible;
                StyleSymbol(lineCurve.Symbol, line.LineMarkerOptions, d.Color);
            }
            lineCurve.Line.IsAntiAlias = true;
            return lineCurve;
        }

        private static void StyleSymbol(Symbol symbol, Marker marker, Color seriesColor)
        {
            var color = marker.Color.IsEmpty ? seriesColor : marker.Color;
            symbol.Size = marker.Size;
            symbol.Border.Color = color;
            symbol.Fill = marker.FillStyle.FillMode == FillMode.Empty ? new Fill(Color.White) : new Fill(color);
        }

        private static SymbolType SymbolOf(MarkerKind kind)
        {
            switch (kind)
            {
                case MarkerKind.Square: return SymbolType.Square;
                case MarkerKind.Diamond: return SymbolType.Diamond;
                default: return SymbolType.Circle;
            }
        }

        private static System.Drawing.Drawing2D.DashStyle DashOf(DashStyle style)
        {
            switch (style)
            {
                case DashStyle.Dash: return System.Drawing.Drawing2D.DashStyle.Dash;
                case DashStyle.Dot: return System.Drawing.Drawing2D.DashStyle.Dot;
                case DashStyle.DashDot: return System.Drawing.Drawing2D.DashStyle.DashDot;
                default: return System.Drawing.Drawing2D.DashStyle.Solid;
            }
        }

        private void ConfigureAxis(GraphPane graph, Axis target, AxisBase axis, bool visible, ScaleType type, List<string> categories)
        {
            target.IsVisible = visible && axis.Visible;
            target.Color = axis.Color;
            target.Scale.IsReverse = axis.Reverse;
            // ZedGraph turns value-axis text by its own default angles; the label's Angle is added to them.
            float labelAngle = target.Scale.FontSpec.Angle, titleAngle = target.Title.FontSpec.Angle;
            target.Scale.FontSpec = FontOf(axis.Label.Font, axis.Label.TextColor.IsEmpty ? Color.Black : axis.Label.TextColor);
            target.Scale.IsVisible = axis.Label.Visible;
            target.Scale.FontSpec.Angle = labelAngle + axis.Label.Angle;
            target.Scale.MagAuto = false;
            target.Title.IsVisible = axis.Title.Visible && !string.IsNullOrEmpty(axis.Title.Text);
            target.Title.Text = axis.Title.Text;
            target.Title.FontSpec = FontOf(axis.Title.Font, axis.Title.TextColor.IsEmpty ? Color.Black : axis.Title.TextColor);
            target.Title.FontSpec.Angle = titleAngle;
            target.MajorGrid.IsVisible = axis.GridLines.Visible;
            target.MajorGrid.Color = axis.GridLines.Color;
            if (axis.GridLines.LineStyle.DashStyle == DashStyle.Solid) target.MajorGrid.DashOff = 0;
            target.MinorGrid.IsVisible = axis.GridLines.MinorVisible;
            target.MajorTic.IsOpposite = false;
            target.MinorTic.IsOpposite = false;
            target.MajorTic.IsAllTics = false;
            target.MinorTic.IsAllTics = false;
            target.MajorTic.IsOutside = axis.Tickmarks.Visible;
            target.MajorTic.IsInside = false;
            target.MinorTic.IsOutside = axis.Tickmarks.Visible && axis.Tickmarks.MinorVisible;
            target.MinorTic.IsInside = false;
            target.MajorTic.PenWidth = axis.Tickmarks.Thickness;
            target.ScaleFormatEvent += (pane, ax, value, index) => LabelText(axis, value, type, categories);
        }

        private static FontSpec FontOf(Font font, Color color)
        {
            var spec = new FontSpec(font.FontFamily.Name, font.SizeInPoints * 96f / 72f, color, font.Bold, font.Italic, font.Underline);
            spec.Border.IsVisible = false;
            spec.Fill.IsVisible = false;
            return spec;
        }

        /// <summary>The text of a tick label, after CustomDrawAxisLabel; empty when the axis has custom labels.</summary>
        private string LabelText(AxisBase axis, double value, ScaleType type, List<string> categories)
        {
            if (axis.CustomLabels.Count > 0) return string.Empty;
            string text;
            object axisValue = value;
            if (type == ScaleType.Qualitative)
            {
                int index = (int)Math.Round(value) - 1;
                text = categories != null && index >= 0 && index < categories.Count ? categories[index] : string.Empty;
                axisValue = text;
            }
            else if (type == ScaleType.DateTime)
            {
                var date = DateTime.FromOADate(value);
                text = date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy-MM-dd") : date.ToString("yyyy-MM-dd HH:mm");
                axisValue = date;
            }
            else text = axis.FormatValue(value);
            var e = new CustomDrawAxisLabelEventArgs(new AxisLabelItem(axis, axisValue, text, axis.Label.TextColor));
            chart.RaiseCustomDrawAxisLabel(e);
            return e.Item.Text ?? string.Empty;
        }

        private static void ApplyValueRange(AxisY axis, Axis target, GraphPane graph)
        {
            if (axis.Range.TryGetFixed(out var min, out var max))
            {
                target.Scale.Min = min;
                target.Scale.Max = max;
                return;
            }
            if (!axis.Range.AlwaysShowZeroLevel) return;
            var values = graph.CurveList.Where(c => TargetOf(graph, c) == target)
                .SelectMany(c => Enumerable.Range(0, c.Points.Count).Select(i => c.Points[i].Y))
                .Where(y => y != PointPair.Missing && !double.IsNaN(y)).ToList();
            if (values.Count == 0) return;
            if (values.Min() > 0) target.Scale.Min = 0;
            else if (values.Max() < 0) target.Scale.Max = 0;
        }

        private static Axis TargetOf(GraphPane graph, CurveItem curve)
        {
            return curve.IsY2Axis ? graph.Y2AxisList[curve.YAxisIndex] : graph.YAxisList[curve.YAxisIndex];
        }

        private static void DrawCustomLabels(Graphics g, GraphPane graph, AxisBase axis, ScaleType type)
        {
            if (axis.CustomLabels.Count == 0) return;
            var plot = graph.Chart.Rect;
            var font = axis.Label.Font;
            using (var brush = new SolidBrush(axis.Label.TextColor.IsEmpty ? Color.Black : axis.Label.TextColor))
            using (var pen = new Pen(axis.Color))
            using (var grid = new Pen(axis.GridLines.Color) { DashStyle = DashOf(axis.GridLines.LineStyle.DashStyle) })
            {
                foreach (var label in axis.CustomLabels.Where(l => l != null))
                {
                    double value = type == ScaleType.Qualitative
                        ? Array.IndexOf(graph.XAxis.Scale.TextLabels ?? new string[0], Convert.ToString(label.AxisValue, CultureInfo.InvariantCulture)) + 1
                        : RangeBase.ToDouble(label.AxisValue);
                    if (double.IsNaN(value)) continue;
                    float x = graph.XAxis.Scale.Transform(value);
                    if (x < plot.Left - 0.5f || x > plot.Right + 0.5f) continue;
                    if (axis.GridLines.Visible) g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                    g.DrawLine(pen, x, plot.Bottom, x, plot.Bottom + 4);
                    var size = g.MeasureString(label.Name ?? string.Empty, font);
                    g.DrawString(label.Name ?? string.Empty, font, brush, x - size.Width / 2, plot.Bottom + 5);
                }
            }
        }

        private void DrawPointLabels(Graphics g, GraphPane graph, SeriesData d, CurveItem curve, Axis axisY, ScaleType argType, List<string> categories)
        {
            var label = d.Series.Label;
            var plot = graph.Chart.Rect;
            var state = g.Save();
            g.SetClip(plot);
            using (var brush = new SolidBrush(label.TextColor.IsEmpty ? Color.Black : label.TextColor))
            using (var line = new Pen(d.Color) { DashStyle = DashOf(label.LineStyle.DashStyle) })
            using (var border = new Pen(label.Border.Color))
            {
                for (int i = 0; i < curve.Points.Count; i++)
                {
                    var pair = curve.Points[i];
                    if (pair.Y == PointPair.Missing) continue;
                    var point = pair.Tag as SeriesPoint;
                    string text = pair.Y.ToString("G", CultureInfo.CurrentCulture);
                    if (point != null)
                    {
                        var e = new CustomDrawSeriesPointEventArgs(d.Series, point, new SeriesDrawOptions(d.Color), text);
                        chart.RaiseCustomDrawSeriesPoint(e);
                        text = e.LabelText;
                    }
                    if (string.IsNullOrEmpty(text)) continue;
                    float x = graph.XAxis.Scale.Transform(pair.X), y = axisY.Scale.Transform(pair.Y);
                    var size = g.MeasureString(text, label.Font);
                    float lift = label.LineVisible ? 12 : 4;
                    var box = new RectangleF(x - size.Width / 2, y - lift - size.Height, size.Width, size.Height);
                    if (label.LineVisible) g.DrawLine(line, x, y, x, y - lift);
                    if (label.Border.Visible) g.DrawRectangle(border, box.X, box.Y, box.Width, box.Height);
                    g.DrawString(text, label.Font, brush, box.Location);
                }
            }
            g.Restore(state);
        }

        // ---- legend ----

        private Size LegendSize(Graphics g, List<SeriesData> items, int maxWidth)
        {
            var font = chart.Legend.Font;
            if (chart.Legend.Direction == LegendDirection.TopToBottom)
            {
                int width = 0, height = 0;
                foreach (var item in items)
                {
                    var size = g.MeasureString(item.LegendText ?? string.Empty, font);
                    width = Math.Max(width, 18 + (int)Math.Ceiling(size.Width));
                    height += (int)Math.Ceiling(size.Height) + 2;
                }
                return new Size(width + 8, height + 6);
            }
            int lineWidth = 0, lines = 1, widest = 0, lineHeight = (int)Math.Ceiling(g.MeasureString("Ag", font).Height) + 2;
            foreach (var item in items)
            {
                int w = 18 + (int)Math.Ceiling(g.MeasureString(item.LegendText ?? string.Empty, font).Width) + 10;
                if (lineWidth > 0 && lineWidth + w > maxWidth - 8) { lines++; lineWidth = 0; }
                lineWidth += w;
                widest = Math.Max(widest, lineWidth);
            }
            return new Size(widest + 8, lines * lineHeight + 6);
        }

        /// <summary>Reserves room for an outside legend and returns its box; an inside legend gets its size only.</summary>
        private Rectangle PlaceLegend(Graphics g, List<SeriesData> items, ref Rectangle area, out bool inside)
        {
            var legend = chart.Legend;
            var size = LegendSize(g, items, area.Width);
            inside = false;
            int x = legend.AlignmentHorizontal == LegendAlignmentHorizontal.Left ? area.Left
                : legend.AlignmentHorizontal == LegendAlignmentHorizontal.Right ? area.Right - size.Width
                : area.Left + (area.Width - size.Width) / 2;
            int y = legend.AlignmentVertical == LegendAlignmentVertical.Bottom || legend.AlignmentVertical == LegendAlignmentVertical.BottomOutside ? area.Bottom - size.Height
                : legend.AlignmentVertical == LegendAlignmentVertical.Center ? area.Top + (area.Height - size.Height) / 2
                : area.Top;
            switch (legend.AlignmentHorizontal)
            {
                case LegendAlignmentHorizontal.LeftOutside:
                    area.X += size.Width + 4; area.Width -= size.Width + 4;
                    return new Rectangle(area.Left - size.Width - 4, y, size.Width, size.Height);
                case LegendAlignmentHorizontal.RightOutside:
                    area.Width -= size.Width + 4;
                    return new Rectangle(area.Right + 4, y, size.Width, size.Height);
            }
            switch (legend.AlignmentVertical)
            {
                case LegendAlignmentVertical.TopOutside:
                    area.Y += size.Height + 4; area.Height -= size.Height + 4;
                    return new Rectangle(x, area.Top - size.Height - 4, size.Width, size.Height);
                case LegendAlignmentVertical.BottomOutside:
                    area.Height -= size.Height + 4;
                    return new Rectangle(x, area.Bottom + 4, size.Width, size.Height);
            }
            inside = true;
            return new Rectangle(Point.Empty, size);
        }

        /// <summary>An inside legend sits in the first pane's plot area at its alignments.</summary>
        private Rectangle InsideLegendBox(Size size)
        {
            var plot = layout.Count > 0 ? Rectangle.Round(layout[0].Graph.Chart.Rect) : Rectangle.Empty;
            var legend = chart.Legend;
            int x = legend.AlignmentHorizontal == LegendAlignmentHorizontal.Left ? plot.Left + 4
                : legend.AlignmentHorizontal == LegendAlignmentHorizontal.Center ? plot.Left + (plot.Width - size.Width) / 2
                : plot.Right - size.Width - 4;
            int y = legend.AlignmentVertical == LegendAlignmentVertical.Bottom ? plot.Bottom - size.Height - 4
                : legend.AlignmentVertical == LegendAlignmentVertical.Center ? plot.Top + (plot.Height - size.Height) / 2
                : plot.Top + 4;
            return new Rectangle(new Point(x, y), size);
        }

        private void DrawLegend(Graphics g, List<SeriesData> items, Rectangle box)
        {
            var legend = chart.Legend;
            using (var back = new SolidBrush(legend.BackColor)) g.FillRectangle(back, box);
            if (legend.Border.Visible) using (var pen = new Pen(legend.Border.Color)) g.DrawRectangle(pen, box);
            var font = legend.Font;
            int lineHeight = (int)Math.Ceiling(g.MeasureString("Ag", font).Height) + 2;
            int x = box.Left + 4, y = box.Top + 3;
            using (var textBrush = new SolidBrush(legend.TextColor.IsEmpty ? Color.Black : legend.TextColor))
            {
                foreach (var item in items)
                {
                    string text = item.LegendText ?? string.Empty;
                    int width = 18 + (int)Math.Ceiling(g.MeasureString(text, font).Width) + 10;
                    if (legend.Direction == LegendDirection.LeftToRight && x > box.Left + 4 && x + width > box.Right)
                    {
                        x = box.Left + 4;
                        y += lineHeight;
                    }
                    var swatch = new Rectangle(x, y + (lineHeight - 10) / 2, 14, 10);
                    if (item.Series.View is SideBySideBarSeriesView)
                        using (var brush = new SolidBrush(item.Color)) g.FillRectangle(brush, swatch);
                    else if (item.Series.View is PointSeriesView)
                        using (var brush = new SolidBrush(item.Color)) g.FillEllipse(brush, swatch.Left + 3, swatch.Top, 9, 9);
                    else
                        using (var pen = new Pen(item.Color, 2)) g.DrawLine(pen, swatch.Left, swatch.Top + 5, swatch.Right, swatch.Top + 5);
                    g.DrawString(text, font, textBrush, x + 18, y);
                    if (legend.Direction == LegendDirection.LeftToRight) x += width;
                    else y += lineHeight;
                }
            }
        }
    }
}
