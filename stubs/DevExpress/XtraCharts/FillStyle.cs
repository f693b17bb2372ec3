// Stand-in for DevExpress, written from the callers in the first commit: how a marker or bar is filled.
namespace DevExpress.XtraCharts
{
    public class FillStyle : ChartElement
    {
        private FillMode fillMode = FillMode.Solid;

        public FillMode FillMode { get { return fillMode; } set { Set(ref fillMode, value); } }
    }
}
