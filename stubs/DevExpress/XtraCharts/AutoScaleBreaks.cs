// Stand-in for DevExpress, written from the callers in the first commit: automatic breaks in an axis scale (kept as set; scales here are drawn without breaks).
namespace DevExpress.XtraCharts
{
    public class AutoScaleBreaks : ChartElement
    {
        public bool Enabled { get; set; }
        public int MaxCount { get; set; } = 5;
    }
}
