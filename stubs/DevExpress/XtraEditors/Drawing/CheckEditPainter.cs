// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>Draws a check box (see RepositoryItemCheckEdit.DrawCellValue).</summary>
    public class CheckEditPainter : BaseEditPainter { }
}
