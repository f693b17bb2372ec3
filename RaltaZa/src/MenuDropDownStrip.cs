/*
 * A ToolStripDropDown that opens below a control, or a region of it, and is kept inside the
 * working area of that control's screen. If the control sits inside another MenuDropDownStrip, the
 * two popups are linked as owner and child. Losing focus sets Tag to false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaZa
{
    public class MenuDropDownStrip : ToolStripDropDown
    {
        private MenuDropDownStrip ownerPopup;
        private MenuDropDownStrip childPopup;
        private IContainer components;

        #region Constructor
        public MenuDropDownStrip()
        {
            InitializeComponent();
            this.LostFocus +=new EventHandler(MenuDropDownStrip_LostFocus);
        }
        #endregion

        #region Event Handlers
        private void MenuDropDownStrip_LostFocus(object sender, EventArgs e)
        {
            this.Tag = false;
        }
        #endregion

        #region Methods

        #region Show()
        public void Show(Control control)
        {
            // Uses the whole client area without centering, so the popup opens under the control's
            // bottom-left corner.
            Show(control, control.ClientRectangle, false);
        }
        public void Show(Control control, Rectangle area, bool center)
        {
            if (control != null)
            {
                // Sets the owner item.
                SetOwnerItem(control);
                // Location on the screen
                Point location = control.PointToScreen(new Point(area.Left, area.Top + area.Height));
                // Gets the screen that contains the control.
                Rectangle rect = Screen.FromControl(control).WorkingArea;

                // A centered popup's right edge would be at location.X + area.Width/2 +
                // Size.Width/2. If that is past the screen's right edge, the popup is pinned to
                // that edge; otherwise it shifts left by half the width difference. For example,
                // an area 40 wide with a popup 100 wide at X 500 gives X 470.
                if (center)
                {
                    // Out of screen.
                    if (location.X + (area.Width + this.Size.Width) / 2 > rect.Right)
                    {
                        location.X = rect.Right - this.Size.Width;
                    }
                    // On the screen
                    else
                    {
                        location.X = location.X - (this.Size.Width - area.Width) / 2;
                    }
                }
                else if (location.X + this.Size.Width > rect.Left + rect.Width)
                {
                    location.X = rect.Left + rect.Width - this.Size.Width;
                }
                
                // If the popup would run off the bottom, it flips above the area. Moving up by its
                // own height plus the area's height puts its bottom edge on the area's top.
                if (location.Y + this.Size.Height > rect.Top + rect.Height)
                    location.Y = location.Y - (this.Size.Height + area.Height);

                // The checks needed screen coordinates, but base.Show takes a point relative to
                // control, so the location is converted back.
                location = control.PointToClient(location);
                base.Show(control, location, ToolStripDropDownDirection.BelowRight);
            }
        }
        private void SetOwnerItem(Control control)
        {
            // Climbs Parent links until a MenuDropDownStrip is found, sets the owner and child
            // links on both popups, and makes that popup's first item the OwnerItem. With no such
            // ancestor, nothing is set.
            if (control == null)
                return;
            if (control is MenuDropDownStrip)
            {
                MenuDropDownStrip popup = control as MenuDropDownStrip;
                this.ownerPopup = popup;
                this.ownerPopup.childPopup = this;
                this.OwnerItem = popup.Items[0];
            }
            else if (control.Parent != null)
            {
                SetOwnerItem(control.Parent);
            }
        }
        #endregion

        #endregion

        #region IDispose Members
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
