// Stand-in for DevExpress, written from the callers in the first commit: the chart control. It draws its series (from Points or a bound DataSource such as a DataTable) into its XY diagram with the ZedGraph library, then raises CustomPaint; it converts between pixels and values for the diagram, exports images, and lets the mouse wheel scroll the argument axis where the diagram allows it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    [ToolboxItem(true)]
    public class ChartControl : Control, ISupportInitialize
    {
        private Diagram diagram;
        private object dataSource;
        private int initCount;

        public ChartControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Series = new SeriesCollection(this);
            Titles = new ChartTitleCollection(this);
            Legend = new Legend { Owner = this };
            SeriesTemplate = new Series { Owner = this };
            Renderer = new ChartRenderer(this);
        }

        internal readonly ChartRenderer Renderer;

        /// <summary>The diagram the series are drawn in; an XYDiagram is made once there are series.</summary>
        public Diagram Diagram
        {
            get
            {
                if (diagram == null && Series.Count > 0) diagram = new XYDiagram { Owner = this };
                return diagram;
            }
            set
            {
                diagram = value;
                if (value != null) value.Owner = this;
                OnModelChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SeriesCollection Series { get; }

        /// <summary>The series as the designer writes them; setting replaces all series.</summary>
        public Series[] SeriesSerializable
        {
            get { return Series.ToArray(); }
            set
            {
                Series.Clear();
                if (value != null) Series.AddRange(value);
            }
        }

        /// <summary>The settings series made from data would start from; drawn series are those in Series.</summary>
        public Series SeriesTemplate { get; }

        /// <summary>The rows (DataTable, DataView, list) that bound series read their points from.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; OnModelChanged(); }
        }

        public Legend Legend { get; }
        public ChartTitleCollection Titles { get; }

        public event CustomPaintEventHandler CustomPaint;
        public event CustomDrawAxisLabelEventHandler CustomDrawAxisLabel;
        public event CustomDrawSeriesEventHandler CustomDrawSeries;
        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomizeLegendEventHandler CustomizeLegend;

        /// <summary>Reads the bound data again and redraws.</summary>
        public void RefreshData()
        {
            OnModelChanged();
        }

        public void ExportToImage(string fileName, ImageFormat format)
        {
            using (var bitmap = RenderToBitmap()) bitmap.Save(fileName, format);
        }

        public void ExportToImage(Stream stream, ImageFormat format)
        {
            using (var bitmap = RenderToBitmap()) bitmap.Save(stream, format);
            if (stream.CanSeek) stream.Position = 0;
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            OnModelChanged();
        }

        internal void OnModelChanged()
        {
            Renderer.Invalidate();
            if (initCount == 0) Invalidate();
        }

        internal void RaiseCustomDrawSeries(CustomDrawSeriesEventArgs e) { CustomDrawSeries?.Invoke(this, e); }
        internal void RaiseCustomDrawSeriesPoint(CustomDrawSeriesPointEventArgs e) { CustomDrawSeriesPoint?.Invoke(this, e); }
        internal void RaiseCustomDrawAxisLabel(CustomDrawAxisLabelEventArgs e) { CustomDrawAxisLabel?.Invoke(this, e); }
        internal void RaiseCustomizeLegend(CustomizeLegendEventArgs e) { CustomizeLegend?.Invoke(this, e); }
        internal bool HasPointLabelHandlers { get { return CustomDrawSeriesPoint != null; } }

        private Bitmap RenderToBitmap()
        {
            var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (var g = Graphics.FromImage(bitmap)) PaintChart(g);
            return bitmap;
        }

        private void PaintChart(Graphics g)
        {
            var bounds = new Rectangle(Point.Empty, ClientSize);
            Renderer.Draw(g, bounds);
            CustomPaint?.Invoke(this, new CustomPaintEventArgs(g, bounds));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintChart(e.Graphics);
            base.OnPaint(e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.BringToFront();
        }

        /// <summary>Where the diagram allows argument scrolling, the wheel moves a fixed argument range by a tenth.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            var xy = Diagram as XYDiagram2D;
            if (xy == null || e.Delta == 0) return;
            bool scrolling = xy.EnableAxisXScrolling || xy.DefaultPane.EnableAxisXScrolling == DefaultBoolean.True
                || xy.Panes.Any(p => p.EnableAxisXScrolling == DefaultBoolean.True);
            if (!scrolling || !xy.AxisX.Range.TryGetFixed(out var min, out var max)) return;
            double lo, hi;
            if (!xy.AxisX.Range.ScrollingRange.TryGetFixed(out lo, out hi)) { lo = Renderer.DataMinX; hi = Renderer.DataMaxX; }
            double width = max - min, shift = (e.Delta > 0 ? -1 : 1) * width / 10;
            double newMin = Math.Max(Math.Min(min + shift, hi - width), lo);
            if (newMin == min) return;
            xy.AxisX.Range.SetMinMaxValues(newMin, newMin + width);
        }
    }
}
