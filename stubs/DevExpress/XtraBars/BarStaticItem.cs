// Stand-in for DevExpress, written from the callers in the first commit: a text (and glyph) shown on a bar.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarStaticItem : BarItem
    {
        public BarStaticItem()
        {
        }

        internal override ToolStripItem CreateTool(BarItemLink link)
        {
            return new ToolStripLabel();
        }
    }
}
