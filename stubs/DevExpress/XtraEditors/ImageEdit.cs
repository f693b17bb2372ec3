// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>An editor whose drop-down shows its image (EditValue is an Image or its bytes).</summary>
    public class ImageEdit : PopupBaseEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemImageEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageEdit Properties { get { return (RepositoryItemImageEdit)base.Properties; } }
        public override string EditorTypeName { get { return "ImageEdit"; } }
        public Image Image { get { return RepositoryItemPictureEdit.ToImage(EditValue); } set { EditValue = value; } }

        protected override Control CreatePopupControl() { return new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BackColor = SystemColors.Window, Size = new Size(Width, 150) }; }
        protected override void OnPopupShowing(Control popup) { ((PictureBox)popup).Image = Image; }
    }
}
