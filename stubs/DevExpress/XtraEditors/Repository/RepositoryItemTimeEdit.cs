// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a TimeEdit (the mask's EditMask is the time format, "T" by default).</summary>
    public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public RepositoryItemTimeEdit() { BeginUpdate(); Mask.MaskType = MaskType.DateTime; Mask.EditMask = "T"; Mask.UseMaskAsDisplayFormat = true; EndUpdate(); }
        public override string EditorTypeName { get { return "TimeEdit"; } }
        public DevExpress.Utils.DefaultBoolean TimeEditStyle { get; set; }
        protected override BaseEdit CreateEditorCore() { return new TimeEdit(); }
    }
}
