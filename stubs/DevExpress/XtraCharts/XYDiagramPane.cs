// Stand-in for DevExpress, written from the callers in the first commit: one pane of an XY diagram; panes are stacked top to bottom in proportion to their Weight.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class XYDiagramPane : ChartElement
    {
        private bool visible = true;
        private double weight = 1;
        private bool borderVisible = true;
        private Color backColor = Color.White;
        internal bool paneIdSet;
        private int paneId;

        public XYDiagramPane()
        {
            ScrollBarOptions = Own(new ScrollBarOptions());
        }

        public XYDiagramPane(string name)
            : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>-1 for the diagram's default pane; the others are numbered in the order they were added.</summary>
        public int PaneID { get { return paneId; } set { paneId = value; paneIdSet = true; } }

        public bool Visible { get { return visible; } set { Set(ref visible, value); } }
        public double Weight { get { return weight; } set { Set(ref weight, value); } }
        public bool BorderVisible { get { return borderVisible; } set { Set(ref borderVisible, value); } }
        public Color BackColor { get { return backColor; } set { Set(ref backColor, value); } }

        /// <summary>True lets the mouse wheel scroll the argument axis over its ScrollingRange.</summary>
        public DefaultBoolean EnableAxisXScrolling { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean EnableAxisXZooming { get; set; } = DefaultBoolean.Default;
        public ScrollBarOptions ScrollBarOptions { get; }
    }
}
