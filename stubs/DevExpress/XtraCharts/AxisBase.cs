// Stand-in for DevExpress, written from the callers in the first commit: an axis of an XY diagram: its range, labels, title, grid lines, custom labels and the panes it shows in.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace DevExpress.XtraCharts
{
    public abstract class AxisBase : ChartElement
    {
        private bool visible = true;
        private int thickness = 1;
        private Color color = Color.FromArgb(160, 160, 160);
        private bool reverse;
        /// <summary>Pane ids (-1 = default pane) the axis is drawn in; null = wherever its series are.</summary>
        private List<int> visibleInPanes;

        internal AxisBase(bool gridVisible)
        {
            Range = Own(new AxisRange());
            GridLines = Own(new GridLines(gridVisible));
            Label = Own(new AxisLabel());
            Title = Own(new AxisTitle());
            NumericOptions = Own(new NumericOptions());
            Tickmarks = Own(new Tickmarks());
            ScaleBreakOptions = Own(new ScaleBreakOptions());
            AutoScaleBreaks = Own(new AutoScaleBreaks());
            CustomLabels = new CustomAxisLabelCollection(this);
        }

        public string Name { get; set; }
        public AxisRange Range { get; }
        public GridLines GridLines { get; }
        public AxisLabel Label { get; }
        public AxisTitle Title { get; }
        public NumericOptions NumericOptions { get; }
        public Tickmarks Tickmarks { get; }
        public ScaleBreakOptions ScaleBreakOptions { get; }
        public AutoScaleBreaks AutoScaleBreaks { get; }
        public CustomAxisLabelCollection CustomLabels { get; }

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public int Thickness { get { return thickness; } set { Set(ref thickness, value); } }
        public Color Color { get { return color; } set { Set(ref color, value); } }
        public bool Reverse { get { return reverse; } set { Set(ref reverse, value); } }

        /// <summary>The pane ids the axis shows in, as the designer writes them ("0", "-1", "0;1").</summary>
        public string VisibleInPanesSerializable
        {
            get { return visibleInPanes == null ? string.Empty : string.Join(";", visibleInPanes.Select(i => i.ToString(CultureInfo.InvariantCulture))); }
            set
            {
                visibleInPanes = new List<int>();
                foreach (var part in (value ?? string.Empty).Split(';', ','))
                    if (int.TryParse(part.Trim(), out var id)) visibleInPanes.Add(id);
                Changed();
            }
        }

        /// <summary>Shows or hides the axis in one pane.</summary>
        public void SetVisibilityInPane(bool visible, XYDiagramPane pane)
        {
            if (pane == null) return;
            if (visibleInPanes == null) visibleInPanes = new List<int>();
            visibleInPanes.Remove(pane.PaneID);
            if (visible) visibleInPanes.Add(pane.PaneID);
            Changed();
        }

        /// <summary>Null when the panes were never named for this axis.</summary>
        internal bool? IsVisibleInPane(XYDiagramPane pane)
        {
            if (visibleInPanes == null) return null;
            return visibleInPanes.Contains(pane.PaneID);
        }

        /// <summary>The text of an axis value in the axis' numeric format.</summary>
        internal string FormatValue(double value)
        {
            return NumericOptions.FormatValue(value);
        }
    }
}
