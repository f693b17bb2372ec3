// Stand-in for DevExpress, written from the callers in the first commit: the series of a chart.
namespace DevExpress.XtraCharts
{
    public class SeriesCollection : ChartCollection<Series>
    {
        internal SeriesCollection(object owner)
            : base(owner)
        {
        }

        /// <summary>The series of a name, or null.</summary>
        public Series this[string name]
        {
            get { foreach (var series in this) if (series.Name == name) return series; return null; }
        }
    }
}
