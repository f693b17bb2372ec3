// Stand-in for DevExpress, written from the callers in the first commit: the panes of an XY diagram besides its default pane.
namespace DevExpress.XtraCharts
{
    public class XYDiagramPaneCollection : ChartCollection<XYDiagramPane>
    {
        internal XYDiagramPaneCollection(object owner)
            : base(owner)
        {
        }

        protected override void InsertItem(int index, XYDiagramPane pane)
        {
            if (pane != null && !pane.paneIdSet) pane.PaneID = Count;
            base.InsertItem(index, pane);
        }

        /// <summary>The pane of a name, or null.</summary>
        public XYDiagramPane this[string name]
        {
            get { foreach (var pane in this) if (pane.Name == name) return pane; return null; }
        }
    }
}
