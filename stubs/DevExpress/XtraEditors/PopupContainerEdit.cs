// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>An editor dropping down the PopupContainerControl of its Properties (the panel keeps its own controls).</summary>
    public class PopupContainerEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPopupContainerEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }
        public override string EditorTypeName { get { return "PopupContainerEdit"; } }
        protected override bool OwnsPopupControl { get { return false; } }
        protected override bool ReusePopupControl { get { return false; } }

        protected override Control CreatePopupControl() { return Properties.PopupControl; }

        public override void ShowPopup()
        {
            var pc = Properties.PopupControl;
            if (pc == null) return;
            pc.OwnerEdit = this;
            if (pc.Parent != null && !(pc.Parent is ToolStripDropDown)) pc.Parent.Controls.Remove(pc);
            pc.Visible = true;
            pc.Location = Point.Empty; // the drop-down shows it at its top-left, not where the form's designer placed it
            base.ShowPopup();
        }

        protected override Size GetPopupSize(Control popup)
        {
            var s = base.GetPopupSize(popup);
            return new Size(s.Width, Properties.PopupFormSize.Height > 0 ? Properties.PopupFormSize.Height : popup.Height);
        }

        protected override object GetPopupEditValue() { return Properties.RaiseQueryResultValue(this, EditValue); }
    }
}
