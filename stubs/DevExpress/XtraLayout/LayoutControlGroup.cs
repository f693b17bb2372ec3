// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraLayout
{
    /// <summary>A layout group (the Root of a LayoutControl, or nested in another group).</summary>
    public class LayoutControlGroup : LayoutGroup
    {
        public LayoutControlGroup() { }
        public LayoutControlGroup(LayoutGroup parent) : base(parent) { }
    }
}
