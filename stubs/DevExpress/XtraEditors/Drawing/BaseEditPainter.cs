// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    /// <summary>Draws an editor's value from its view info (through the repository item's cell drawing).</summary>
    public class BaseEditPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo;
            var bounds = info.Bounds.IsEmpty ? vi.Bounds : info.Bounds;
            vi.Item.DrawCellValue(info.Cache, bounds, vi.EditValue, vi.Appearance);
        }
    }
}
