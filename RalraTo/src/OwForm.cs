/*
 * Builds a borderless window whose painting and mouse handling are delegated to a replaceable
 * OwFormCanvas. The constructor first creates the window, then adds the system-menu and
 * minimize-box style bits back onto it. Paint, resize and mouse events are each passed to the
 * current canvas, or ignored while none is set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
namespace RalraTo
{
    public class OwForm : Form
    {
        /// <summary>
        /// Both imports are called with index -16, the window style slot.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        private System.ComponentModel.IContainer components = null;

        public OwForm()
        {
            // This must run before Handle is read, because reading Handle creates the native
            // window with the border style that InitializeComponent sets.
            InitializeComponent();
            // WS_SYSMENU | WS_MINIMIZEBOX
            int WS_SYSMENU = 0x00080000;
            int WS_MINIMIZEBOX = 0x00020000;
            try
            {
                // The current style is ORed with the two bits, so bits already present stay set.
                int style = GetWindowLong(new HandleRef(this, this.Handle), -16);
                SetWindowLong(new HandleRef(this, this.Handle), -16, style | WS_SYSMENU | WS_MINIMIZEBOX);
            }
            catch (EntryPointNotFoundException)
            {
                // user32 window styles are missing under mono; the form stays borderless without them.
            }
            Paint += new PaintEventHandler(OwForm_Paint);
            MouseMove += new MouseEventHandler(OwForm_MouseMove);
            MouseLeave += new EventHandler(OwForm_MouseLeave);
            MouseUp += new MouseEventHandler(OwForm_MouseUp);
            MouseDown += new MouseEventHandler(OwForm_MouseDown);
            this.SizeChanged += new EventHandler(OwForm_SizeChanged);
        }

        #region 属性
        private float captionHeight = 33.0f;    // 标题栏高度
        private OwFormCanvas nowCanvas = null;  // 当前绘图对象
        private int borderWidth = 1; // 窗体边框宽度
        public float CaptionHeight
        {
            get { return captionHeight; }
            set { captionHeight = value; }
        }
        /// <summary>
        /// Assigning a canvas does not redraw by itself; the next Paint or resize does.
        /// </summary>
        public OwFormCanvas NowCanvas
        {
            get { return nowCanvas; }
            set { nowCanvas = value; }
        }
        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; }
        }
        #endregion

        private void OwForm_SizeChanged(object sender, EventArgs e)
        {
            // The canvas is redrawn on every size change as well as on Paint.
            if (nowCanvas != null) { nowCanvas.draw(); }
        }

        private void OwForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (nowCanvas != null) { nowCanvas.DoMouseDown(e); }
        }

        private void OwForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (nowCanvas != null) { nowCanvas.DoMouseUp(e); }
        }

        private void OwForm_MouseLeave(object sender, EventArgs e)
        {
            if (nowCanvas != null)
            {
                // A buttonless move is built at the cursor's client position at leave time, so the
                // canvas sees the exit through its ordinary move handling.
                MouseEventArgs f = new MouseEventArgs
                    (MouseButtons.None, 0,
                    this.PointToClient(Control.MousePosition).X,
                    this.PointToClient(Control.MousePosition).Y, 0);
                nowCanvas.DoMouseMove(f);
            }
        }

        private void OwForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (nowCanvas != null) { nowCanvas.DoMouseMove(e); }
        }

        private void OwForm_Paint(object sender, PaintEventArgs e)
        {
            // The PaintEventArgs and its Graphics are not handed on; the canvas draws on its own.
            if (nowCanvas != null) { nowCanvas.draw(); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With FormBorderStyle None there is no system caption or border, leaving the canvas to
        /// draw them.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OwForm";
            this.Text = "OwForm";
            this.ResumeLayout(false);
        }
    }
}
