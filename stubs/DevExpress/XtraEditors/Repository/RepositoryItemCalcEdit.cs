// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a CalcEdit (a number with a calculator drop-down).</summary>
    public class RepositoryItemCalcEdit : RepositoryItemPopupBase
    {
        public RepositoryItemCalcEdit() { BeginUpdate(); Mask.MaskType = MaskType.Numeric; Precision = 6; EndUpdate(); }
        public override string EditorTypeName { get { return "CalcEdit"; } }
        public int Precision { get; set; }
        protected override BaseEdit CreateEditorCore() { return new CalcEdit(); }
    }
}
