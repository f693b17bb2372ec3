// Stand-in for DevExpress, written from the callers in the first commit: a view drawn in an XY diagram: the pane and axes its series uses.
namespace DevExpress.XtraCharts
{
    public abstract class XYDiagramSeriesViewBase : SeriesViewBase
    {
        private XYDiagramPane pane;
        private AxisX axisX;
        private AxisY axisY;
        private string paneName, axisYName;

        private XYDiagram2D Diagram { get { return Chart?.Diagram as XYDiagram2D; } }

        /// <summary>The pane the series is drawn in; the diagram's default pane unless set.</summary>
        public XYDiagramPane Pane
        {
            get { return pane ?? Diagram?.FindPane(paneName); }
            set { pane = value; paneName = value?.Name; Changed(); }
        }

        /// <summary>Names the pane (as the designer writes it); resolved when the chart is drawn.</summary>
        public string PaneName
        {
            get { return pane?.Name ?? paneName; }
            set { paneName = value; pane = null; Changed(); }
        }

        public AxisX AxisX
        {
            get { return axisX ?? Diagram?.AxisX; }
            set { axisX = value; Changed(); }
        }

        /// <summary>The diagram's AxisY or one of its SecondaryAxesY.</summary>
        public AxisY AxisY
        {
            get { return axisY ?? Diagram?.FindAxisY(axisYName); }
            set { axisY = value; axisYName = value?.Name; Changed(); }
        }

        public string AxisYName
        {
            get { return axisY?.Name ?? axisYName; }
            set { axisYName = value; axisY = null; Changed(); }
        }

        /// <summary>The pane to draw in, given the diagram being drawn.</summary>
        internal XYDiagramPane ResolvePane(XYDiagram2D diagram)
        {
            if (pane != null) return pane;
            return diagram.FindPane(paneName);
        }

        internal AxisY ResolveAxisY(XYDiagram2D diagram)
        {
            if (axisY != null) return axisY;
            return diagram.FindAxisY(axisYName);
        }
    }
}
