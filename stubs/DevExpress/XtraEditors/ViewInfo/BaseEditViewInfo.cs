// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>What an editor's painter draws without a control: the item, the value and the bounds.</summary>
    public class BaseEditViewInfo : ObjectInfoArgs
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; Appearance = new AppearanceObject(item.Appearance); }
        public RepositoryItem Item { get; private set; }
        public object EditValue { get; set; }
        public AppearanceObject Appearance { get; set; }
        public string DisplayText { get { return Item.GetDisplayText(EditValue); } }
        /// <summary>Lays the parts out inside Bounds (nothing to measure here).</summary>
        public virtual void CalcViewInfo(Graphics g) { }
    }
}
