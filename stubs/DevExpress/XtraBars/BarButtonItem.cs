// Stand-in for DevExpress, written from the callers in the first commit: a toolbar button / menu entry.
// ButtonStyle.Check makes it a toggle (Down); ButtonStyle.DropDown opens DropDownControl from an arrow,
// or from the whole button when ActAsDropDown is set.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
        private BarButtonStyle buttonStyle = BarButtonStyle.Default;
        private bool down;
        private bool actAsDropDown;
        private IDXDropDownControl dropDownControl;
        private bool dropDownEnabled = true;

        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager barManager, string caption)
            : base(barManager, caption)
        {
        }

        public BarButtonItem(BarManager barManager, string caption, int imageIndex)
            : base(barManager, caption)
        {
            ImageIndex = imageIndex;
        }

        public BarButtonItem(BarManager barManager, string caption, int imageIndex, BarShortcut shortcut)
            : this(barManager, caption, imageIndex)
        {
            ItemShortcut = shortcut;
        }

        /// <summary>Index into the manager's Images; used when no Glyph is set.</summary>
        public int ImageIndex { get; set; } = -1;

        public BarShortcut ItemShortcut { get; set; }

        public BarButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set { if (buttonStyle != value) { buttonStyle = value; RecreateLinks(); } }
        }

        /// <summary>Whether a Check-style button is pressed.</summary>
        public bool Down
        {
            get { return down; }
            set { if (down != value) { down = value; UpdateLinks(); DownChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        }

        public bool ActAsDropDown
        {
            get { return actAsDropDown; }
            set { if (actAsDropDown != value) { actAsDropDown = value; RecreateLinks(); } }
        }

        /// <summary>A PopupMenu or PopupControlContainer shown under a DropDown-style button.</summary>
        public IDXDropDownControl DropDownControl
        {
            get { return dropDownControl; }
            set { dropDownControl = value; RecreateLinks(); }
        }

        /// <summary>When false the drop-down arrow is greyed and does not open.</summary>
        public bool DropDownEnabled
        {
            get { return dropDownEnabled; }
            set { dropDownEnabled = value; UpdateLinks(); }
        }

        public event ItemClickEventHandler DownChanged;

        private bool IsDropDown { get { return buttonStyle == BarButtonStyle.DropDown && dropDownControl != null; } }

        private void RecreateLinks()
        {
            foreach (var link in links.ToArray())
            {
                link.DisposeTool();
                link.Host.Rebuild();
            }
        }

        internal override ToolStripItem CreateTool(BarItemLink link)
        {
            if (!IsDropDown) return base.CreateTool(link);
            ToolStripDropDownItem tool;
            if (link.InMenu) tool = new ToolStripMenuItem();
            else if (actAsDropDown) tool = new ToolStripDropDownButton();
            else
            {
                var split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => DoClick(link);
                tool = split;
            }
            var popup = dropDownControl as IBarDropDown;
            if (popup != null) tool.DropDown = popup.GetDropDown(Manager);
            return tool;
        }

        internal override void OnLinkClick(BarItemLink link)
        {
            // A split button raises its own click from the button part; the arrow only opens the drop-down.
            if (IsDropDown) return;
            DoClick(link);
        }

        private void DoClick(BarItemLink link)
        {
            if (!Enabled) return;
            if (buttonStyle == BarButtonStyle.Check) Down = !Down;
            RaiseItemClick(link);
        }

        internal override System.Drawing.Image CurrentImage
        {
            get { return Glyph ?? (ImageIndex >= 0 && Manager != null ? Manager.GetImage(ImageIndex) : null); }
        }

        internal override void ApplyTo(BarItemLink link, ToolStripItem tool)
        {
            base.ApplyTo(link, tool);
            if (tool is ToolStripDropDownItem dropDownTool && IsDropDown) dropDownTool.DropDown.Enabled = dropDownEnabled;
            if (tool is ToolStripButton button) button.Checked = down;
            else if (tool is ToolStripMenuItem menuItem && !IsDropDown) menuItem.Checked = down;
        }
    }
}
