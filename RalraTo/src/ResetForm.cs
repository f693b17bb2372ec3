/*
 * Window that Main shows when a patch entry is marked expired. It is a 600 by 400 owner-drawn form
 * centred in the working area. Its canvas holds a background, a logo, a close button and a confirm
 * button, and a WebBrowser opens UpdateSettings.DownLoadPath when the form loads. Both buttons end
 * the process. Pressing the mouse in the top 33 pixels, outside the close button, drags the window
 * through a system move command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace RalraTo
{
    public class ResetForm : OwForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ReleaseCapture and SendMessage together let the form hand a mouse press to Windows as a
        /// window drag.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        // 定义了windows系统的常量
        public const int WM_SYSCOMMAND = 0x112;
        // 相当于windows窗体最大化、最小化、移动 等操作的常量
        public const int SC_MOVE = 0xF010;
        /// <summary>
        /// SC_MOVE + HTCAPTION = 0xF010 + 0x0002 = 0xF012, the value sent in ResetForm_MouseDown.
        /// </summary>
        public const int HTCAPTION = 0x0002;

        public ResetForm()
        {
            // The designer setup runs first, then AddControls, and only after that is the final
            // 600 by 400 size applied.
            InitializeComponent();
            AddControls();
            this.Size = new System.Drawing.Size(600, 400);
            Rectangle r = Screen.GetWorkingArea(this);
            // Example: a 1920 by 1040 working area gives (960 - 300, 520 - 200) = (660, 320).
            System.Drawing.Point p = new Point(r.Width / 2 - this.Width / 2, r.Height / 2 - this.Height / 2);
            this.Location = p;
            this.MouseDown += new MouseEventHandler(ResetForm_MouseDown);
            Load += new EventHandler(ResetForm_Load);
        }

        void ResetForm_Load(object sender, EventArgs e)
        {
            // Navigation waits for the Load event, after AddWebBrower has created the control.
            webBrowser.Navigate(UpdateHandle.UpdateSettings.DownLoadPath);
        }
        void ResetForm_MouseDown(object sender, MouseEventArgs e)
        {
            Point p = e.Location;
            if (p.Y >= 0)
            {
                // Only the top band, 0 to 33 pixels, acts as a drag handle.
                if (e.Location.Y <= 33)
                {
                    // The close button region is LeftAndTop at (570, 10), sized 23 by 19, so
                    // presses from x 570 to 593 and y 10 to 29 reach the button instead of
                    // starting a drag.
                    if (!closeButton.GetRegion().Contains(e.Location))
                    {
                        try
                        {
                            // Capture is released first so that Windows can take over the mouse
                            // for the move.
                            ReleaseCapture();
                            SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
                        }
                        catch (EntryPointNotFoundException)
                        {
                            // user32 is missing under mono: the window is not dragged.
                        }
                    }
                }
            }
        }
        private void CloseClick(object sender, EventArgs e)
        {
            // The process ends at once, with no cleanup and no return to Main.
            Process.GetCurrentProcess().Kill();
        }
        private void ConfirmClick(object sender, EventArgs e)
        {
            // Confirm does the same as close.
            Process.GetCurrentProcess().Kill();
        }
        /// <summary>
        /// 添加控件
        /// </summary>
        public void AddControls()
        {
            OwFormCanvas mainCanvas = new OwFormCanvas();
            mainCanvas.OwForm = this;
            mainCanvas.Size = this.Size;
            mainCanvas.BackgroundImage = OwFormCommon.GetImage(Properties.Resources.bk, new System.Drawing.Point(0, 0), new Size(600, 400));
            NowCanvas = mainCanvas;
            AddLogo(mainCanvas);
            OwFormItem closeBtn = AddCloseButton(mainCanvas);
            closeBtn.Click += new FormItemClick(CloseClick);
            OwFormItem cfmBtn = AddOkButton(mainCanvas);
            cfmBtn.Click += new FormItemClick(ConfirmClick);
            AddWebBrower(mainCanvas);
        }
        OwFormItem closeButton;
        /// <summary>
        /// 添加关闭按钮
        /// </summary>
        private OwFormItem AddCloseButton(OwFormCanvas canvas)
        {
            closeButton = canvas.AddItem("关闭");
            closeButton.Style = FormItemStyle.Image;
            closeButton.Size = new System.Drawing.Size(23, 19);
            closeButton.RelativeOrientation = RelativeOrientation.LeftAndTop;
            closeButton.RelativeX = 570;
            closeButton.RelativeY = 10;
            // The three state images come from the same resource at vertical offsets 0, 19 and 38,
            // each step equal to the button height.
            closeButton.Image = OwFormCommon.GetImage(Properties.Resources.btn_close, new System.Drawing.Point(0, 0), new System.Drawing.Size(23, 19));
            closeButton.MouseOverImage = OwFormCommon.GetImage(Properties.Resources.btn_close, new System.Drawing.Point(0, 19), new System.Drawing.Size(23, 19));
            closeButton.ClickImage = OwFormCommon.GetImage(Properties.Resources.btn_close, new System.Drawing.Point(0, 38), new System.Drawing.Size(23, 19));
            // ChangePositionWhenClick is off for the close button only; the other items keep the
            // default.
            closeButton.ChangePositionWhenClick = false;
            return closeButton;
        }
        /// <summary>
        /// 添加确认按钮
        /// </summary>
        private OwFormItem AddOkButton(OwFormCanvas canvas)
        {
            OwFormItem cfmbutton = canvas.AddItem("");
            cfmbutton.Style = FormItemStyle.Image;
            cfmbutton.Size = new System.Drawing.Size(183, 33);
            cfmbutton.Font = new Font("SimSun", 9);
            // RelativeOrientation is not set, so it keeps its default value. Example: (600 - 183)
            // / 2 = 208.5, so x 209 roughly centres the button. At y 358 its bottom edge is at
            // 391, inside the 400-pixel form.
            cfmbutton.RelativeX = 209;
            cfmbutton.RelativeY = 358;
            cfmbutton.Image = OwFormCommon.GetImage(Properties.Resources.submit, new System.Drawing.Point(0, 0), new System.Drawing.Size(183, 33));
            // Hover and click use the same area at x 549, which is 3 times the button width of
            // 183.
            cfmbutton.MouseOverImage = OwFormCommon.GetImage(Properties.Resources.submit, new System.Drawing.Point(549, 0), new System.Drawing.Size(183, 33));
            cfmbutton.ClickImage = OwFormCommon.GetImage(Properties.Resources.submit, new System.Drawing.Point(549, 0), new System.Drawing.Size(183, 33));
            return cfmbutton;
        }
        WebBrowser webBrowser;
        private void AddWebBrower(OwFormCanvas canvas)
        {
            try
            {
                webBrowser = new WebBrowser();
                webBrowser.ScrollBarsEnabled = false;
                // At (1, 40) with size 598 by 310, the browser sits below the title band and ends
                // at y 350, above the confirm button at y 358.
                webBrowser.Size = new Size(598, 310);
                webBrowser.Location = new System.Drawing.Point(1, 0 + 40);
                webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
                // The browser is added to the form's Controls rather than drawn on the canvas.
                this.Controls.Add(webBrowser);
            }
            catch
            {
 
            }
        }
        /// <summary>
        /// 添加Logo
        /// </summary>
        private void AddLogo(OwFormCanvas canvas)
        {
            OwFormItem logo = canvas.AddItem("");
            logo.Style = FormItemStyle.Image;
            // The logo is disabled, so it acts as a picture and not as a button.
            logo.Enabled = false;
            logo.RelativeX = 10;
            logo.RelativeY = 10;
            logo.Enabled = false;
            logo.Image = OwFormCommon.GetImage(Properties.Resources.title, new System.Drawing.Point(0, 0), new System.Drawing.Size(200, 24));
            logo.Size = new Size(200,24);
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
        /// Designer setup: the icon comes from the form's resources. The size and location set here
        /// are replaced later in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResetForm));
            this.SuspendLayout();
            // 
            // ResetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ResetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
    }
}
