// Stand-in for DevExpress, written from the callers in the first commit: the scroll bars of a pane (kept as set; panes here scroll with the mouse wheel).
namespace DevExpress.XtraCharts
{
    public class ScrollBarOptions : ChartElement
    {
        public bool XAxisScrollBarVisible { get; set; } = true;
        public bool YAxisScrollBarVisible { get; set; } = true;
    }
}
