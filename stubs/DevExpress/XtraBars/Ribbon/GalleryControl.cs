// Stand-in for DevExpress, written from the callers in the first commit (they only create it and set its
// paint styles): a gallery of images, a flowing panel here.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(true)]
    public class GalleryControl : FlowLayoutPanel
    {
        public GalleryControl()
        {
        }
    }
}
