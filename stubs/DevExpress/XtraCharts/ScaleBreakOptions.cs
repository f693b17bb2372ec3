// Stand-in for DevExpress, written from the callers in the first commit: the look of breaks in an axis scale (kept as set; scales here are drawn without breaks).
namespace DevExpress.XtraCharts
{
    public class ScaleBreakOptions : ChartElement
    {
        public int SizeInPixels { get; set; } = 10;
        public ScaleBreakStyle Style { get; set; } = ScaleBreakStyle.Ragged;
    }
}
