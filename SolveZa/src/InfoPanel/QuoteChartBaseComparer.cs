/*
 * Orders quote charts by layout row index, lowest first; a null chart throws.
 */
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    public class QuoteChartBaseComparer : System.Collections.Generic.IComparer<QuoteChartBase>
    {
        public int Compare(QuoteChartBase x, QuoteChartBase y)
        {
            return x.LayoutRowIndex.CompareTo(y.LayoutRowIndex);
        }
    }
}
