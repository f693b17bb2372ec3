// Stand-in for DevExpress, written from the callers in the first commit: an item that opens a sub-menu of
// its own links (a drop-down button on a toolbar, a sub-menu entry in a menu).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarSubItem : BarItem
    {
        private readonly ToolStripDropDownMenu dropDown = new ToolStripDropDownMenu();
        private readonly LinkHost host;

        public BarSubItem()
        {
            host = new LinkHost(this, dropDown, true);
            dropDown.Opening += (s, e) => Popup?.Invoke(this, EventArgs.Empty);
            dropDown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            dropDown.Closing += DevExpress.Utils.DropDownCloser.LeaveToOwnerButton;
        }

        public BarSubItem(BarManager barManager, string caption)
            : this()
        {
            Caption = caption;
            Manager = barManager;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LinksInfo LinksPersistInfo { get { return host.Infos; } }

        public BarItemLinkCollection ItemLinks { get { return host.ItemLinks; } }

        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item)
        {
            return host.Add(item, false);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (var item in items) host.Add(item, false);
        }

        public void ClearLinks()
        {
            host.Clear();
        }

        internal override ToolStripItem CreateTool(BarItemLink link)
        {
            ToolStripDropDownItem tool = link.InMenu ? new ToolStripMenuItem() : new ToolStripDropDownButton();
            tool.DropDown = dropDown;
            // One drop-down serves every link of this item: the link being opened takes it over.
            tool.DropDownOpening += (s, e) => { if (dropDown.OwnerItem != tool) tool.DropDown = dropDown; };
            return tool;
        }

        /// <summary>Opening the sub-menu is all a click does; ItemClick is still raised for callers that listen.</summary>
        internal override void OnLinkClick(BarItemLink link)
        {
            if (!Enabled) return;
            RaiseItemClick(link);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                host.Clear();
                dropDown.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
