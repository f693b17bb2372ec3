/*
 * Shows a small modal prompt over the updater's main window in one of two layouts, built by
 * calling alert1 or alert2 after construction and before ShowDialog. Each layout draws onto a
 * fresh OwFormCanvas: a cropped background, close, OK and cancel buttons cut from sprite sheets, a
 * logo with a shadowed title, and a message. alert1 asks whether to quit the installation, and
 * alert2 warns that programs are running and offers to force-close them. The button handlers close
 * the prompt, end the whole process through the MainForm set on this form, or kill the running
 * programs and return OK. Pressing in the top strip drags the window through Win32 calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace RalraTo
{
    public class AlertForm : OwForm
    {
        /// <summary>
        /// Win32 values: sending WM_SYSCOMMAND with SC_MOVE plus HTCAPTION (61458) starts a system
        /// move that makes the window follow the mouse.
        /// </summary>
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;

        /// <summary>
        /// Must be set before ExitClick can run, because ExitClick reaches the tray icon through
        /// it.
        /// </summary>
        private MainForm mainForm;
        private System.ComponentModel.IContainer components;

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public AlertForm()
        {
            InitializeComponent();
            // Overrides the client size set in InitializeComponent so the form matches the 290x170
            // background crop.
            Size = new Size(290, 170);
            this.MouseDown += new MouseEventHandler(AlertForm_MouseDown);
        }

        private void AlertForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Only presses in the title strip, 0–260 by 0–33, start a drag. The close button
            // starts at x 262, so it stays outside the strip and still receives its clicks.
            if (e.Location.Y >= 0 && e.Location.Y <= 33 && e.Location.X >= 0 && e.Location.X <= 260)
            {
                try
                {
                    // Releases the capture the press gave this form, so the move started by the
                    // next message can track the mouse.
                    ReleaseCapture();
                    SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
                }
                catch (EntryPointNotFoundException)
                {
                    // user32 is missing under mono: the window is not dragged.
                }
            }
        }

        public MainForm MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        }

        /// <summary>
        /// Hides the main window's tray icon before Environment.Exit ends the process at once.
        /// </summary>
        private void ExitClick(object sender, EventArgs e)
        {
            mainForm.notifyIcon.Visible = false;
            Environment.Exit(0);
        }

        private void CloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Kills programs until UpdateHandle reports none left, then returns OK.
        /// MainForm.StartSetup re-checks HasKillApp after each prompt, so an OK result lets it go
        /// on to setup.
        /// </summary>
        private void KillProcClick(object sender, EventArgs e)
        {
            while (UpdateHandle.HasKillApp)
            {
                UpdateHandle.KillApp();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds the quit confirmation. OK ends the process in ExitClick. Close and cancel only
        /// close the prompt, which leaves a non-OK DialogResult for MainForm_FormClosing to act on.
        /// </summary>
        public void alert1()
        {
            OwFormCanvas canvas = new OwFormCanvas();
            canvas.OwForm = this;
            canvas.Size = Size;
            canvas.BackgroundImage = OwFormCommon.GetImage(Properties.Resources.update_bg3, new Point(0, 0), new Size(290, 170));
            // Sets the canvas as the one shown before items are added to it. The same order is
            // used in alert2 and in MainForm.step1.
            NowCanvas = canvas;
            AddCloseButton(canvas).Click += new FormItemClick(CloseClick);
            AddOkButton(canvas).Click += new FormItemClick(ExitClick);
            AddCancelButton(canvas).Click += new FormItemClick(CloseClick);
            AddLogo(canvas);
            OwFormItem message = canvas.AddItem("确实要退出安装吗?");
            message.Enabled = false;
            message.RelativeX = 110;
            message.RelativeY = 78;
            message.ForeColor = Color.FromArgb(88, 88, 88);
            message.Font = new Font("SimSun", 9f, FontStyle.Bold, GraphicsUnit.Point);
        }

        /// <summary>
        /// Builds the running-programs warning. The OK button is relabelled and kills the programs,
        /// while close and cancel both end the whole process instead of merely closing the prompt.
        /// </summary>
        public void alert2()
        {
            OwFormCanvas canvas = new OwFormCanvas();
            canvas.OwForm = this;
            canvas.Size = Size;
            canvas.BackgroundImage = OwFormCommon.GetImage(Properties.Resources.update_bg3, new Point(0, 0), new Size(290, 170));
            NowCanvas = canvas;
            AddCloseButton(canvas).Click += new FormItemClick(ExitClick);
            OwFormItem okButton = AddOkButton(canvas);
            okButton.Click += new FormItemClick(KillProcClick);
            okButton.Text = "继续";
            AddCancelButton(canvas).Click += new FormItemClick(ExitClick);
            AddLogo(canvas);
            // The line breaks keep the message within the space between the text's left edge at x
            // 110 and the form's 290-pixel width.
            OwFormItem message = canvas.AddItem("您的终端、excel正在\r\n运行,点击“继续”将强制关\r\n闭这些程序，若点击“取消”\r\n将退出安装！");
            message.Enabled = false;
            message.RelativeX = 110;
            // This sits higher than alert1's y 78 because this message has four lines instead of
            // one.
            message.RelativeY = 60;
            message.ForeColor = Color.FromArgb(88, 88, 88);
            message.Font = new Font("SimSun", 9f, FontStyle.Bold, GraphicsUnit.Point);
        }

        /// <summary>
        /// close_btn is a horizontal sprite sheet of three 22x19 frames. The normal, hover and
        /// pressed images are cut at x 0, 22 and 44. The button sits at x 262, so it ends at x 284
        /// inside the 290 width.
        /// </summary>
        private OwFormItem AddCloseButton(OwFormCanvas canvas)
        {
            OwFormItem button = canvas.AddItem("关闭");
            button.Style = FormItemStyle.Image;
            button.Size = new Size(22, 19);
            button.RelativeOrientation = RelativeOrientation.LeftAndTop;
            button.RelativeX = 262;
            button.RelativeY = 7;
            button.Image = OwFormCommon.GetImage(Properties.Resources.close_btn, new Point(0, 0), new Size(22, 19));
            button.MouseOverImage = OwFormCommon.GetImage(Properties.Resources.close_btn, new Point(22, 0), new Size(22, 19));
            button.ClickImage = OwFormCommon.GetImage(Properties.Resources.close_btn, new Point(44, 0), new Size(22, 19));
            // ChangePositionWhenClick is turned off for every button built here.
            button.ChangePositionWhenClick = false;
            return button;
        }

        /// <summary>
        /// btn_bg is a vertical sprite sheet of 24-pixel-high frames for the normal, hover and
        /// pressed states. The button spans x 207 to 281, so it ends 9 pixels inside the form's
        /// right edge.
        /// </summary>
        private OwFormItem AddCancelButton(OwFormCanvas canvas)
        {
            OwFormItem button = canvas.AddItem("取消");
            button.Style = FormItemStyle.TextOverImage;
            button.ForeColor = Color.FromArgb(84, 84, 84);
            // Uses the same text colour for hover and press, so only the background image shows
            // the state change.
            button.HoverForeColor = button.ForeColor;
            button.ClickForeColor = button.ForeColor;
            button.Size = new Size(74, 24);
            button.Font = new Font("SimSun", 9f);
            button.RelativeX = 207;
            button.ChangePositionWhenClick = false;
            button.RelativeY = 139;
            button.Image = OwFormCommon.GetImage(Properties.Resources.btn_bg, new Point(0, 0), new Size(88, 24));
            button.MouseOverImage = OwFormCommon.GetImage(Properties.Resources.btn_bg, new Point(0, 24), new Size(88, 24));
            button.ClickImage = OwFormCommon.GetImage(Properties.Resources.btn_bg, new Point(0, 48), new Size(88, 24));
            return button;
        }

        /// <summary>
        /// Sits at x 123, so it ends at x 197 and leaves a 10-pixel gap before the cancel button at
        /// x 207.
        /// </summary>
        private OwFormItem AddOkButton(OwFormCanvas canvas)
        {
            OwFormItem button = canvas.AddItem("确定");
            button.Style = FormItemStyle.TextOverImage;
            button.ForeColor = Color.FromArgb(84, 84, 84);
            button.HoverForeColor = button.ForeColor;
            button.ClickForeColor = button.ForeColor;
            button.Size = new Size(74, 24);
            button.Font = new Font("SimSun", 9f);
            button.RelativeX = 123;
            button.ChangePositionWhenClick = false;
            button.RelativeY = 139;
            button.Image = OwFormCommon.GetImage(Properties.Resources.btn_bg, new Point(0, 0), new Size(88, 24));
            button.MouseOverImage = OwFormCommon.GetImage(Properties.Resources.btn_bg, new Point(0, 24), new Size(88, 24));
            button.ClickImage = OwFormCommon.GetImage(Properties.Resources.btn_bg, new Point(0, 48), new Size(88, 24));
            return button;
        }

        /// <summary>
        /// Adds the decorations shared by both layouts. The large icon spans x 30 to 99, which
        /// keeps it left of the message text at x 110.
        /// </summary>
        private void AddLogo(OwFormCanvas canvas)
        {
            OwFormItem logo = canvas.AddItem("");
            logo.Style = FormItemStyle.Image;
            logo.Enabled = false;
            logo.RelativeX = 10;
            logo.RelativeY = 8;
            logo.Enabled = false;
            logo.Image = OwFormCommon.GetImage(Properties.Resources.logo, new Point(0, 0), new Size(17, 20));
            logo.Size = new Size(17, 20);

            // The title is drawn twice. A light copy one pixel lower sits under the dark copy at y
            // 10, which gives it a shadow.
            OwFormItem titleShadow = canvas.AddItem("更新提示");
            titleShadow.RelativeX = 32;
            titleShadow.RelativeY = 11;
            titleShadow.Enabled = false;
            titleShadow.Font = new Font("SimSun", 10.5f, FontStyle.Bold);
            titleShadow.ForeColor = Color.FromArgb(229, 229, 229);

            OwFormItem title = canvas.AddItem("更新提示");
            title.RelativeX = 32;
            title.RelativeY = 10;
            title.ForeColor = Color.FromArgb(84, 84, 84);
            title.Font = new Font("SimSun", 10.5f, FontStyle.Bold);
            title.Enabled = false;

            OwFormItem icon = canvas.AddItem("");
            icon.Style = FormItemStyle.Image;
            icon.RelativeX = 30;
            icon.RelativeY = 48;
            icon.Size = new Size(69, 69);
            icon.Image = Properties.Resources.icon4;
            icon.Enabled = false;
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets OwForm release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Uses a manual start position at 0,0, so each caller must set Location before showing the
        /// form. MainForm centres it over itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AlertForm
            // 
            ClientSize = new Size(284, 262);
            Location = new Point(0, 0);
            this.Name = "AlertForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            this.Text = "AlertForm";
            TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
