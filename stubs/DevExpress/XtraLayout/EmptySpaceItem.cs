// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraLayout
{
    /// <summary>Empty space in a layout (takes a share of the free height).</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
    }
}
