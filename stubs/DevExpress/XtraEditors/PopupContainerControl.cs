// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A panel shown as the drop-down of a PopupContainerEdit (hidden while it is not dropped down).</summary>
    [ToolboxItem(true)]
    public class PopupContainerControl : PanelControl
    {
        public PopupContainerControl() { Visible = false; }
        /// <summary>The editor showing this panel now (or last).</summary>
        public PopupContainerEdit OwnerEdit { get; internal set; }
    }
}
