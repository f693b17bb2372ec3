// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>A check box to be drawn: its state comes from EditValue through the item's checked/unchecked values.</summary>
    public class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(RepositoryItemCheckEdit item) : base(item) { }
        public new RepositoryItemCheckEdit Item { get { return (RepositoryItemCheckEdit)base.Item; } }
        public CheckState CheckState { get { return Item.CheckStateFromValue(EditValue); } }
    }
}
