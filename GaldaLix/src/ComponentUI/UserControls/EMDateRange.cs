using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace GaldaLix.ComponentUI.UserControls
{
    [ToolboxBitmapAttribute(typeof(DateTimePicker))]
    public partial class EMDateRange : System.Windows.Forms.DateTimePicker
    {
        #region params

        /// <summary>
        /// A Variable that will hold the Width of the dropdown button
        /// </summary>
        static int DropDownButtonWidth = 17;
        /// <summary>
        /// Returns the Width of the Dropdown buttom from the System
        /// </summary>
        static EMDateRange()
        {
            //Get the Size of the Scrollbar on the ComboBox
            //Add 2 pixels
            DropDownButtonWidth = ComboInfoHelper.GetComboDropDownWidth()+2;
        }
        #endregion

        /// <summary>
        /// The border and dropdown button are drawn in WndProc, straight onto the window DC after
        /// the native paint.
        /// </summary>
        public EMDateRange()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #region Extended Users32 API Commands
        /// <summary>
        /// The Extended Users32 SendMessage Command
        /// </summary>
        /// <param name="hwnd">Window Handle</param>
        /// <param name="wMsg">Windows Message</param>
        /// <param name="wParam">wParam Value</param>
        /// <param name="lParam">lParam Value</param>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, int lParam); 
        #endregion

        #region Params

        /// <summary>
        /// Black border if the DatePicker is focused or ControlDark
        /// </summary>    
        Pen BorderPen = new Pen(Color.Black, 2);
        /// <summary>
        /// Both pens are 2 wide and centred on the edges of (0, 0, Width, Height), so about one
        /// pixel shows inside. With Width 120, the right stroke covers columns 119 and 120, and
        /// only 119 is in the window.
        /// </summary>
        Pen BorderPenControl = new Pen(System.Drawing.SystemColors.ControlDark, 2);
        /// <summary>
        /// Holds the Dropped State of the Control
        /// </summary>
        bool DroppedDown = false;
        /// <summary>
        /// Keeps the number of Invalidations after the dropped status has been changed
        /// </summary>
        int InvalidateSince = 0;
        #endregion

        #region Windows Messages
        /// <summary>
        /// Windows Message Code - Background Erase Message
        /// </summary>
        private const int WM_ERASEBKGND = 0x14;
        /// <summary>
        /// Windows Message Code - Windows Paint
        /// </summary>
        private const int WM_PAINT = 0xF;
        /// <summary>
        /// Windows Message Code - Hit Test
        /// </summary>
        private const int WM_NC_HITTEST = 0x0084;
        /// <summary>
        /// Windows Message Code - Non-Client Paint
        /// </summary>
        private const int WM_NC_PAINT = 0x0085;
        /// <summary>
        /// Windows Message Code - Windows Draw Client Window
        /// </summary>
        private const int WM_PRINTCLIENT = 0x0318;
        /// <summary>
        /// Windows Message Code - Cursor Position
        /// </summary>
        private const int WM_SETCURSOR = 0x0020;
        #endregion

        #region GDI Calls
        /// <summary>
        /// GDI Call-Get Window (and All sub-controls) Device Context
        /// </summary>
        /// <param name="hWnd">Parent Window Handle</param>
        /// <returns>Device Context</returns>
        [DllImport("user32")]
        static extern IntPtr GetWindowDC(IntPtr hWnd);

        /// <summary>
        /// GDI Call-Release Windows Control Device Context
        /// </summary>
        /// <param name="hWnd">Parent Window Handle</param>
        /// <param name="hDC">Control Device Context</param>
        /// <returns>Return as of Release was done</returns>
        [DllImport("user32")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC); 
        #endregion

        #region Events

        /// <summary>
        /// The native control repaints the text on a value change, so the border and button are
        /// invalidated to be drawn over it again.
        /// </summary>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            Invalidate();
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Overrides & Intercepts the Windows Proc
        /// </summary>
        /// <param name="m">as in Windows API Guidelines</param>
        protected override void WndProc(ref Message m)
        {
            //Get Control Device Context
            IntPtr dc = GetWindowDC(m.HWnd);
            //Create GDI+ Graphics Object with the Obtained Device Context                                    
            Graphics g = Graphics.FromHdc(dc);
            //Switch on Windows Message Code wInowMessage
            switch (m.Msg)
            {
                //Non-Client Area Repain
                //Window Paint
                case WM_NC_PAINT:
                    //Send Message To Erase Window Background
                    SendMessage(this.Handle, WM_ERASEBKGND, dc, 0);
                    //Send Message to Paint Client Area
                    SendPrintClientMsg();
                    //Send Message to Overpaint MSPaint
                    SendMessage(this.Handle, WM_PAINT, IntPtr.Zero, 0);
                    //Do Border Override
                    OverrideControlBorder(g);
                    //Return Void(True) so that no further Drawing is done - Better Performance
                    m.Result = (IntPtr)1;
                    // This path skips base.WndProc, so the native non-client frame is never drawn.
                    // The only frame is the one from OverrideControlBorder.
                    break;
                // base.WndProc must come first, or the native paint covers the border and button
                // drawn after it. The button rectangle is DropDownButtonWidth wide at the right
                // edge: Width 120 and width 19 give x 101 to 119.
                case WM_PAINT:
                    //Let Other WindowProcs Paint     
                    base.WndProc(ref m);
                    //Do Border Override
                    OverrideControlBorder(g);
                    //Do Dropdown Icon Override
                    OverrideDropDown(g);
                    break;
                // While the calendar is open, every hit test invalidates the client area so the
                // overlay is redrawn.
                case WM_NC_HITTEST:
                    //Call Base WindowProc for MSPaint
                    base.WndProc(ref m);
                    //If the Control is DroppedDown then Overpaint the entire control
                    if (DroppedDown) Invalidate(this.ClientRectangle, false);
                    break;                
                //Windows Message Not Registered
                default:
                    //Just send MSPaint
                    base.WndProc(ref m);
                    // Every branch must end in break, not return, so the window DC and Graphics
                    // taken for each message reach the release below.
                    break;
            }
            //Release the obtained device Context
            ReleaseDC(m.HWnd, dc);
            //Be Pure-Whack the Graphics Object too :) :P
            g.Dispose();
        }
        /// <summary>
        /// Paints a Flat Dropdown System Combo in the given Graphics Surface 
        /// of the Control
        /// </summary>
        /// <param name="ctrl">Control (which typically is Disconnected &
        /// contains a GDI+ surface)</param>
        /// <param name="g">A Graphics Surface to Draw the Icon on</param>
        public static void PaintFlatDropDown(Control ctrl, Graphics g)
        {
            //Determine the Drop Down Icon Size
            Rectangle r = new Rectangle(
                ctrl.Width - DropDownButtonWidth,
                0,
                DropDownButtonWidth,
                ctrl.Height);
                        
            //Call ControlPaint Class and Draw a Flat ComboBox Scrollbar
            ControlPaint.DrawComboButton(g, r, ButtonState.Flat);
        }

        /// <summary>
        /// Called to Send the Control a PRINTCLIENT message
        /// </summary>
        private void SendPrintClientMsg()
        {
            //Create GDI+ Object
            Graphics g = this.CreateGraphics();
            //Get Device Context
            IntPtr dc = g.GetHdc();
            //Send PRINTCLIENT message
            SendMessage(this.Handle , WM_PRINTCLIENT, dc, 0);
            //Release DC
            g.ReleaseHdc(dc);
            //Dispose OFF GDI+
            g.Dispose();
        }
        /// <summary>
        /// Sets the DateTimePickers Text to either the One that has been supplied as a Parameter or NULL
        /// </summary>
        /// <param name="text">Text to set the DateTimePicker to</param>
        public void SetText(string text)
        {
            // null also takes this branch, not the blank one. Non-empty text goes through the Text
            // setter, so it must parse as a date.
            if (text != "")
            {
                this.Format = DateTimePickerFormat.Long;
                this.Text = text;
            }
            else
            {
                // Blanks only the display, by setting CustomFormat to " " as OnKeyUp does on
                // Delete or Backspace. Value keeps the last date. Closing the
                // dropdown undoes this, because OnCloseUp resets Format to Long.
                this.Format = DateTimePickerFormat.Custom;
                this.CustomFormat = " ";
            }


        }

        /// <summary>
        /// Paint a Flat Combo-Box Scrollbar if he Control is NOT in 'ShowUpDown' mode. Other wise leave
        /// the UpDown in the Control as it is.
        /// </summary>
        /// <param name="g">GDI Object to Paint</param>
        private void OverrideDropDown(Graphics g)
        {
            //Ignore if UpDown Mode
            if (!this.ShowUpDown)
            {
                //Work Out Rectangle to contain the ScrollBar relative to the control size
                Rectangle r = new Rectangle(
                    this.Width - DropDownButtonWidth,
                    0,
                    DropDownButtonWidth,
                    this.Height);
                //Paint a Flat Themed ComboBox style scrollbar at the given graphics area
                ControlPaint.DrawComboButton(g, r, ButtonState.Flat);                
            }
        }

        /// <summary>
        /// Draws the Control Border
        /// </summary>
        /// <param name="g">Graphics Surface</param>
        private void OverrideControlBorder(Graphics g)
        {
            //Paint a Black Border if this Control is the focused one, else draw a boring one
            if (!this.Focused || !this.Enabled)
                g.DrawRectangle(BorderPenControl, new Rectangle(0, 0, this.Width, this.Height));
            else
                g.DrawRectangle(BorderPen, new Rectangle(0, 0, this.Width, this.Height));
        }

        /// <summary>
        /// Handles the Control KeyUp Events
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            //If the User handit the Back or Delete Key
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                //Change the format to Custom
                this.Format = DateTimePickerFormat.Custom;
                //Reset it to Nothing
                this.CustomFormat = " ";
            }
            //Allow the parent object to handle the keystroke
            base.OnKeyUp(e);
        }
        #endregion

        #region INTERCEPTS
        /// <summary>
        /// Intercepts the On-DropDown Event
        /// </summary>
        /// <param name="eventargs">Event Args</param>
        protected override void OnDropDown(EventArgs eventargs)
        {
            //ReSet Invalidation since?
            InvalidateSince = 0;
            //Set Dropped Status
            DroppedDown = true;
            //Allow Parent to Handle
            base.OnDropDown(eventargs);
        }

        /// <summary>
        /// Intercepts the On-CloseUp Event
        /// </summary>
        /// <param name="eventargs">Event Args</param>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            //Reset Dropped Status
            DroppedDown = false;
            //Reset Control text
            this.Format = DateTimePickerFormat.Long;
            //Force Parent To Handle
            base.OnCloseUp(eventargs);
        }

        #endregion



        /// <summary>
        /// The border pen depends on focus, so the border must be redrawn when focus changes.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        /// <summary>
        /// The button rectangle is measured from Width and Height, so a resize needs a repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        #region  ComboInfoHelper Class
        /// <summary>
        /// Class to Externally Deduce some Hard To Get Control Widths
        /// </summary>
        internal class ComboInfoHelper
        {
            /// <summary>
            /// Extended Users32 Get Combo Box Information Struct RECT
            /// </summary>
            private struct RECT
            {
                /// <summary>
                /// The x-coordinate of the upper-left corner of the rectangle. 
                /// </summary>
                public int Left;
                /// <summary>
                /// The y-coordinate of the upper-left corner of the rectangle. 
                /// </summary>
                public int Top;
                /// <summary>
                /// The x-coordinate of the lower-right corner of the rectangle. 
                /// </summary>
                public int Right;
                /// <summary>
                /// The y-coordinate of the lower-right corner of the rectangle. 
                /// </summary>
                public int Bottom;
            }

            /// <summary>
            /// Extended Users32 Get Combo Box Information Struct COMBOBOXINFO
            /// </summary>
            private struct ComboBoxInfo
            {
                /// <summary>
                /// The size of the structure, in bytes. The caller must set this to sizeof(COMBOBOXINFO).
                /// </summary>
                public int cbSize;
                /// <summary>
                /// The coordinates of the combo box's edit control.
                /// </summary>
                public RECT rcItem;
                /// <summary>
                /// The coordinates of the combo box's drop-down button.
                /// </summary>
                public RECT rcButton;
                /// <summary>
                /// The button state of the combo box. 
                /// </summary>
                public IntPtr stateButton;
                /// <summary>
                /// A handle to the combo box.
                /// </summary>
                public IntPtr hwndCombo;
                /// <summary>
                /// A handle to the edit control.
                /// </summary>
                public IntPtr hwndEdit;
                /// <summary>
                /// A handle to the drop-down list.
                /// </summary>
                public IntPtr hwndList;
            }

            /// <summary>
            /// Calls the External GetComboBox.. command and Retrieves Drop Down button width
            /// </summary>
            /// <param name="handleCombo">Handle to the ComboBox Control</param>
            /// <param name="info">ComboBoxInfo COmmand Structure</param>
            /// <returns>Bool Retrieval Success/Fail</returns>
            [DllImport("user32")]
            static extern bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo info);

            /// <summary>
            /// Retrieves the Current Drop Down Width of the System Drop Down Button
            /// </summary>
            /// <returns>Bloody Integers</returns>
            public static int GetComboDropDownWidth()
            {
                //Temporary Combobox
                ComboBox t = new ComboBox();
                //Get Value                
                int w = GetComboDropDownWidth(t.Handle);
                //Dispose ComboBox
                t.Dispose();
                //Good
                return w;
            }

            /// <summary>
            /// Call External GetComboBoxInfo Command to Retrieve button width
            /// </summary>
            /// <param name="handle">Handle to the System Combo</param>
            /// <returns>The Bloody Width</returns>
            public static int GetComboDropDownWidth(IntPtr handle)
            {
                //Declare Struct Variable
                ComboBoxInfo info;
                //Change Struct Var's Size
                info = new ComboBoxInfo();
                // GetComboBoxInfo requires cbSize to be set before the call. It is 52 bytes in a
                // 32-bit process and 72 in a 64-bit one. If the call fails, rcButton stays zero,
                // the width is 0, and DropDownButtonWidth becomes 2.
                info.cbSize = Marshal.SizeOf(info);
                //Call External Command
                GetComboBoxInfo(handle, ref info);
                //Now Do the Maths and return
                //Do do this, Subtract The Left X Coord from the Right X one
                //To Give us the Rectangle width
                int i = info.rcButton.Right - info.rcButton.Left;
                //Leave
                return i;
            }
        } 
        #endregion

    }
}
