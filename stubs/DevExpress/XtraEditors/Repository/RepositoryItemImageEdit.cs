// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an ImageEdit (an image shown in a drop-down).</summary>
    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public RepositoryItemImageEdit() { TextEditStyle = TextEditStyles.DisableTextEditor; }
        public override string EditorTypeName { get { return "ImageEdit"; } }
        public PictureSizeMode SizeMode { get; set; } = PictureSizeMode.Zoom;
        public bool ShowMenu { get; set; } = true;
        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue) { return RepositoryItemPictureEdit.ToImage(editValue) == null ? NullText : "(Image)"; }
        protected override BaseEdit CreateEditorCore() { return new ImageEdit(); }
    }
}
