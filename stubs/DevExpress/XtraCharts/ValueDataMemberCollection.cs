// Stand-in for DevExpress, written from the callers in the first commit: the data columns a bound series reads its values from (one slot to begin with).
using System.Collections.Generic;

namespace DevExpress.XtraCharts
{
    public class ValueDataMemberCollection : ChartCollection<string>
    {
        internal ValueDataMemberCollection(object owner)
            : base(owner)
        {
            Add(string.Empty);
        }

        /// <summary>The columns named so far (empty slots left out).</summary>
        internal List<string> Named
        {
            get
            {
                var named = new List<string>();
                foreach (var member in this) if (!string.IsNullOrEmpty(member)) named.Add(member);
                return named;
            }
        }
    }
}
