// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A one-line editor whose drop-down holds a multi-line box for the whole text.</summary>
    public class MemoExEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoExEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoExEdit Properties { get { return (RepositoryItemMemoExEdit)base.Properties; } }
        public override string EditorTypeName { get { return "MemoExEdit"; } }

        protected override Control CreatePopupControl()
        {
            return new TextBox { Multiline = true, AcceptsReturn = true, Size = new Size(Width, 120) };
        }

        protected override void OnPopupShowing(Control popup)
        {
            var box = (TextBox)popup;
            box.ScrollBars = Properties.ScrollBars; box.WordWrap = Properties.WordWrap; box.AcceptsTab = Properties.AcceptsTab;
            box.ReadOnly = Properties.ReadOnly; box.Font = Font;
            box.Text = EditValue == null ? string.Empty : EditValue.ToString();
        }

        protected override Size GetPopupSize(Control popup)
        {
            var s = base.GetPopupSize(popup);
            return new Size(s.Width, Properties.PopupFormSize.Height > 0 ? s.Height : 120);
        }

        protected override object GetPopupEditValue() { var box = PopupControl as TextBox; return box == null ? EditValue : box.Text; }
    }
}
