// Stand-in for DevExpress, written from the callers in the first commit: a two-dimensional XY diagram: argument axis, value axes, panes, and the conversions between pixels and values.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public abstract class XYDiagram2D : Diagram
    {
        private int paneDistance = 10;

        protected XYDiagram2D()
        {
            DefaultPane = Own(new XYDiagramPane { PaneID = -1, Name = "Default Pane" });
            Panes = new XYDiagramPaneCollection(this);
            AxisX = Own(new AxisX());
            AxisY = Own(new AxisY());
            SecondaryAxesY = new SecondaryAxisYCollection(this);
        }

        public XYDiagramPane DefaultPane { get; }
        public XYDiagramPaneCollection Panes { get; }
        public AxisX AxisX { get; }
        public AxisY AxisY { get; }
        public SecondaryAxisYCollection SecondaryAxesY { get; }

        /// <summary>Pixels between stacked panes.</summary>
        public int PaneDistance { get { return paneDistance; } set { Set(ref paneDistance, value); } }

        /// <summary>Lets the mouse wheel scroll the argument axis in every pane.</summary>
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisYScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
        public bool EnableAxisYZooming { get; set; }

        /// <summary>The pixel of an argument and value in the default pane (primary axes).</summary>
        public ControlCoordinates DiagramToPoint(double argument, double value)
        {
            var chart = Chart;
            return new ControlCoordinates(chart == null ? Point.Empty : chart.Renderer.ToPoint(argument, value));
        }

        /// <summary>The argument and value (primary axes) under a pixel of the chart.</summary>
        public DiagramCoordinates PointToDiagram(Point point)
        {
            var chart = Chart;
            if (chart == null) return new DiagramCoordinates(0, 0, null, true);
            return chart.Renderer.ToDiagram(point);
        }

        /// <summary>The pane of a name: the default pane or one of Panes.</summary>
        internal XYDiagramPane FindPane(string name)
        {
            if (string.IsNullOrEmpty(name) || name == DefaultPane.Name) return DefaultPane;
            return Panes[name] ?? DefaultPane;
        }

        internal AxisY FindAxisY(string name)
        {
            if (string.IsNullOrEmpty(name) || name == AxisY.Name) return AxisY;
            foreach (var axis in SecondaryAxesY) if (axis.Name == name) return axis;
            return AxisY;
        }
    }
}
