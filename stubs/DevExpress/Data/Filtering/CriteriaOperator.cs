// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.Data.Filtering
{
    /// <summary>A filter criterion kept as its text (the views' ActiveFilterString).</summary>
    public class CriteriaOperator
    {
        readonly string text;
        protected CriteriaOperator() { text = string.Empty; }
        CriteriaOperator(string text) { this.text = text ?? string.Empty; }
        public static CriteriaOperator Parse(string criteria, params object[] parameters) { return string.IsNullOrEmpty(criteria) ? null : new CriteriaOperator(criteria); }
        public static string ToString(CriteriaOperator criteria) { return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString(); }
        public override string ToString() { return text; }
    }
}
