// Stand-in for DevExpress, written from the callers in the first commit: a panel of controls that is hidden
// on its form and pops up in a drop-down (under a DropDown-style button, or at a point) until HidePopup or
// a click outside it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    [ToolboxItem(true)]
    public class PopupControlContainer : Panel, ISupportInitialize, IDXDropDownControl, IBarDropDown
    {
        private ToolStripDropDown dropDown;
        private ToolStripControlHost controlHost;
        private BorderStyles borderStyle = BorderStyles.Default;
        private Control owner;

        public PopupControlContainer()
        {
            Visible = false;
        }

        public PopupControlContainer(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public BarManager Manager { get; set; }

        /// <summary>NoBorder shows the controls without a frame; any other style draws a single line.</summary>
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>When false the popup stays open on clicks outside it until HidePopup.</summary>
        public bool CloseOnOuterMouseClick { get; set; } = true;

        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Opens the container with its top-left corner at a screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            GetDropDown().Show(screenPoint);
        }

        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            if (manager != null) Manager = manager;
            ShowPopup(screenPoint);
        }

        public void HidePopup()
        {
            if (dropDown != null) DropDownCloser.Close(dropDown, ToolStripDropDownCloseReason.CloseCalled);
        }

        private ToolStripDropDown GetDropDown()
        {
            if (dropDown != null) return dropDown;
            var size = Size;
            // The controls keep the form's font: under the drop-down's larger one (a bar button's drop-down takes the button's) mono's buttons drop captions that no longer fit.
            Font = Font;
            Parent?.Controls.Remove(this);
            Visible = true;
            Location = Point.Empty; // its place on the form it was designed on does not carry into the drop-down
            controlHost = new ToolStripControlHost(this) { AutoSize = false, Size = size, Margin = Padding.Empty, Padding = Padding.Empty };
            dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            dropDown.Items.Add(controlHost);
            // A form may take the container back (Controls.Add, Visible = false, Size) after the drop-down was made: it goes into the drop-down as it opens.
            dropDown.Opening += (s, e) => { if (Parent != dropDown) { Parent?.Controls.Remove(this); dropDown.Controls.Add(this); } Location = Point.Empty; Visible = true; controlHost.Size = Size; };
            dropDown.Opened += (s, e) => Popup?.Invoke(this, EventArgs.Empty);
            // A left click on the control that dropped it down (a DropDownButton, a bar's drop-down button) is left to that control, which closes it.
            dropDown.Closing += DropDownCloser.LeaveToOwnerButton;
            dropDown.Closing += (s, e) =>
            {
                if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked && (!CloseOnOuterMouseClick
                    || (owner != null && MouseButtons == MouseButtons.Left && owner.RectangleToScreen(owner.ClientRectangle).Contains(MousePosition)))) e.Cancel = true;
            };
            dropDown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            return dropDown;
        }

        void IDXDropDownControl.Show(IDXMenuManager manager, Control control, Point pos)
        {
            ShowPopup(control != null ? control.PointToScreen(pos) : pos);
            owner = control;
        }

        void IDXDropDownControl.Hide()
        {
            HidePopup();
        }

        /// <summary>Open means the drop-down is showing, not the panel's own Visible.</summary>
        bool IDXDropDownControl.Visible
        {
            get { return dropDown != null && dropDown.Visible; }
        }

        ToolStripDropDown IBarDropDown.GetDropDown(BarManager manager)
        {
            return GetDropDown();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && dropDown != null)
            {
                var host = dropDown;
                dropDown = null;
                // The host would dispose this container again: take it out before the drop-down goes.
                host.Items.Remove(controlHost);
                host.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
