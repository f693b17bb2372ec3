// Stand-in for DevExpress, written from the callers in the first commit (they only create it with a text):
// one group of a ribbon page.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(false)]
    public class RibbonPageGroup : Component
    {
        public RibbonPageGroup()
        {
        }

        public RibbonPageGroup(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
