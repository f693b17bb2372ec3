// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors
{
    /// <summary>A checked list box (see BaseCheckedListBoxControl).</summary>
    public class CheckedListBoxControl : BaseCheckedListBoxControl { }
}
