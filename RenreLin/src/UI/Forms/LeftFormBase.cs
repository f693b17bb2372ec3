using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RenreLin.Utils;
using GalraNix.Entity;
using GalraNix.Helper;
using Excel = Microsoft.Office.Interop.Excel;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 基础窗体
    /// </summary>
    public class LeftFormBase : Form
    {
        /// <summary>
        /// Screen and working area are captured once, when the type is first used, so moving the
        /// spreadsheet to another monitor afterwards is not reflected.
        /// </summary>
        private static Screen currentScreen = Screen.FromHandle((IntPtr)ExcelGlobals.Application.Hwnd);
        private static Rectangle rectangle = currentScreen.WorkingArea;
        private static LeftFormBase _leftFormBase;

        /// <summary>
        /// 左侧窗体
        /// </summary>
        public static LeftFormBase Instance
        {
            get
            {
                if (_leftFormBase == null)
                    _leftFormBase = new LeftFormBase();

                // Every access re-docks the panel and reserves a 348-pixel margin on the
                // spreadsheet window, even when the instance already exists.
                ChangePosition();

                return _leftFormBase;
            }
        }

        private System.Windows.Forms.Panel panel_Control;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        public LeftFormBase(int _width)
        {
            InitializeComponent();
            // MaximizedBounds equals the normal bounds, so maximizing does not enlarge the panel.
            this.Size = new Size(_width, rectangle.Height);
            this.Location = new Point(rectangle.X, 0);
            this.MaximizedBounds = new Rectangle(new Point(rectangle.X, 0), this.Size);
            this.MaximizeBox = true;
            Icon = GetFormIcon();
        }

        public LeftFormBase()
        {
            InitializeComponent();
            this.Size = new Size(348, rectangle.Height);
            this.Location = new Point(rectangle.X, 0);
            this.MaximizedBounds = new Rectangle(new Point(rectangle.X, 0), this.Size);
            this.MaximizeBox = true;
            Icon = GetFormIcon();
        }
        // 获取窗体图标
        private static Icon GetFormIcon()
        {
            string iconFilePath = System.IO.Path.Combine(GalraNix.Entity.Singleton<PathHelper>.Instance.RootImagePath, @"Shell\favicon.ico");
            if (!System.IO.File.Exists(iconFilePath))
            {
                // A missing icon file leaves the form with the default icon instead of throwing.
                return null;
            }
            return Icon.ExtractAssociatedIcon(iconFilePath);
        }

        private static void ChangePosition(int _FormWidth)
        {
            RenreLin.Utils.WindowsAPI.FormLeftMargin((IntPtr)ExcelGlobals.Application.Hwnd, _FormWidth);
            // Placed one pixel inside the working area's top-left corner, at the full working-area
            // height.
            RenreLin.Utils.WindowsAPI.SetFormPositionAndSize(_leftFormBase.Handle, _FormWidth, rectangle.Height, rectangle.X + 1, rectangle.Y + 1);
            Excel.XlWindowState ps = ExcelGlobals.Application.WindowState;
        }

        private static void ChangePosition()
        {
            ChangePosition(348);
        }

        public static void CloseForm()
        {
            if (_leftFormBase != null)
                _leftFormBase.Close();
        }

        public void SetPicboxVisible(bool isvisible)
        {
            this.pictureBox1.Visible = isvisible;
        }

        public void AddControlInForm(string FormText, Control control)
        {
            // Only one hosted control is kept: the previous first child is disposed before the new
            // one is added, so a caller must not reuse a control it handed over earlier.
            if (this.panel_Control.Controls.Count > 0)
                this.panel_Control.Controls[0].Dispose();
            this.Text = FormText;
            this.panel_Control.Controls.Add(control);
            control.Dock = DockStyle.Fill;
        }

        #region Events
        private void LeftFormBase_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled so the single instance survives and can be shown again; the
            // spreadsheet's left margin is reset to 0 so it reclaims the space.
            e.Cancel = true;
            this.Hide();
            RenreLin.Utils.WindowsAPI.FormLeftMargin((IntPtr)ExcelGlobals.Application.Hwnd, 0);
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 0x0216 || m.Msg == 0x0214) //WM_MOVING、WM_SIZING
                {
                    // While the window is being moved or sized, overwriting the proposed rectangle
                    // with the current bounds pins the panel in place; returning before
                    // base.WndProc keeps the default handler from applying the drag.
                    Marshal.StructureToPtr(new RECT(this.Left, Top, _leftFormBase.Right, _leftFormBase.Bottom), m.LParam, false);
                    m.Result = (IntPtr)1;
                    return;
                }
                base.WndProc(ref m);
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }

        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.panel_Control = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel_Control.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Control
            // 
            this.panel_Control.BackColor = System.Drawing.Color.White;
            this.panel_Control.Controls.Add(this.pictureBox1);
            this.panel_Control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Control.Location = new System.Drawing.Point(0, 0);
            this.panel_Control.Margin = new System.Windows.Forms.Padding(5);
            this.panel_Control.Name = "panel_Control";
            this.panel_Control.Size = new System.Drawing.Size(274, 556);
            this.panel_Control.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::RenreLin.Properties.Resources._294;
            this.pictureBox1.Location = new System.Drawing.Point(70, 281);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(124, 10);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // LeftFormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(274, 556);
            this.Controls.Add(this.panel_Control);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LeftFormBase";
            this.Text = "LeftFormBase";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LeftFormBase_FormClosing);
            this.panel_Control.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }

#if DUPLICATE_OF_010 // RECT is built from 010's UI/Forms/RECT.cs
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int _left, int _top, int _right, int _bottom)
        {
            Left = _left;
            Top = _top;
            Right = _right;
            Bottom = _bottom;
        }
    }
#endif
}
