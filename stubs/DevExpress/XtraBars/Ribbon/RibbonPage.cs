// Stand-in for DevExpress, written from the callers in the first commit (they only create it with a text):
// one page of a ribbon.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(false)]
    public class RibbonPage : Component
    {
        public RibbonPage()
        {
        }

        public RibbonPage(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
