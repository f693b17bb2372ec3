// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a ColorEdit.</summary>
    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public RepositoryItemColorEdit() { TextEditStyle = Controls.TextEditStyles.DisableTextEditor; }
        public override string EditorTypeName { get { return "ColorEdit"; } }
        public bool StoreColorAsInteger { get; set; }
        public bool ShowSystemColors { get; set; } = true;
        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue)
        {
            if (editValue is Color) { var c = (Color)editValue; return c.IsNamedColor ? c.Name : string.Format("{0}, {1}, {2}", c.R, c.G, c.B); }
            if (editValue is int) return GetDisplayText(format, Color.FromArgb((int)editValue));
            return base.GetDisplayText(format, editValue);
        }
        protected override BaseEdit CreateEditorCore() { return new ColorEdit(); }
    }
}
