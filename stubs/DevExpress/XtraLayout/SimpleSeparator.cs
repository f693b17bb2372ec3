// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraLayout
{
    /// <summary>A thin line between layout items.</summary>
    public class SimpleSeparator : BaseLayoutItem
    {
        public SimpleSeparator() { TextVisible = false; }
        internal override int PreferredHeight { get { return 2; } }
    }
}
