/*
 * Shows a borderless reconnect dialog drawn on a KDrawingBoard whose background, reconnect button
 * and close button are cut from sprite images under app.MdataDir. Pressing on the board outside
 * the three controls drags the window through a Win32 system-move message. Closing goes through
 * the main form: closeButton_Click posts FromClose with BeginInvoke, which sets isClose and then
 * closes the form. EnabledTrue and EnabledFalse swap the reconnect button's three state images
 * among cached sprite slices, and Redraw repaints the board.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 重新连接是的登录，配置页面
    /// </summary>
    public class ReconnectingForm : Form
    {
        #region 窗体拖动
        /// <summary>
        /// 窗体拖动
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);


        /// <summary>
        /// SC_MOVE plus HTCAPTION gives 0xF012, the system-command value sent in
        /// kDrawingBoard_MouseDown to move the window as if its caption were being dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        #endregion

        private System.ComponentModel.IContainer components;
        private KDrawingBoard kDrawingBoard;
        public KChangeImageButton reconnectingButton;
        private KChangeImageButton closeButton;
        public KLinkButton netSettingButton;

        /// <summary>
        /// Resolved once when the form is built; its MdataDir is the root of every image path
        /// below.
        /// </summary>
        private IApp app = ServiceHelper.GetService<IApp>();

        public ReconnectingForm()
        {
            InitializeComponent();
            // The three slices of reconnect.png are 183x33 each, at x 0, 183 and 549; they are
            // cached in fields so EnabledTrue and EnabledFalse can reassign them later.
            this.reconnectingButtonbackgroundImage = FOwCommon.GetImage(Path.Combine(app.MdataDir, @"Plugin\Images\Shell\Reconnecting\reconnect.png"), new Point(0, 0), new Size(183, 33));
            this.reconnectingButtonMouseEnterImage = FOwCommon.GetImage(Path.Combine(app.MdataDir, @"Plugin\Images\Shell\Reconnecting\reconnect.png"), new Point(183, 0), new Size(183, 33));
            this.reconnectingButtonMouseClickImage = FOwCommon.GetImage(Path.Combine(app.MdataDir, @"Plugin\Images\Shell\Reconnecting\reconnect.png"), new Point(549, 0), new Size(183, 33));
            this.kDrawingBoard.BackgroundImage = FOwCommon.GetImage(Path.Combine(app.MdataDir, @"Plugin\Images\Shell\Reconnecting\bg.png"), new Point(0, 0), new Size(481, 283));
            reconnectingButton = new KChangeImageButton();
            EnabledTrue();
            // x 149 with width 183 centres the button on the 481-pixel-wide board: 149 + 91.5 =
            // 240.5 = 481 / 2.
            this.reconnectingButton.Rectangle = new Rectangle(149, 180, 183, 33);
            kDrawingBoard.AddControl(this.reconnectingButton);

            closeButton = new KChangeImageButton();
            // btn_close.png stacks its states vertically, 19 pixels apart at y 0, 19 and 38.
            closeButton.BackgroundImage = FOwCommon.GetImage(Path.Combine(app.MdataDir, @"Plugin\Images\Shell\Reconnecting\btn_close.png"), new Point(0, 0), new Size(23, 19));
            closeButton.MouseEnterImage = FOwCommon.GetImage(Path.Combine(app.MdataDir, @"Plugin\Images\Shell\Reconnecting\btn_close.png"), new Point(0, 19), new Size(23, 19));
            closeButton.MouseClickImage = FOwCommon.GetImage(Path.Combine(app.MdataDir, @"Plugin\Images\Shell\Reconnecting\btn_close.png"), new Point(0, 38), new Size(23, 19));
            closeButton.Rectangle = new Rectangle(443, 10, 23, 19);
            this.closeButton.Click += new ObjectMouseEventHandle(closeButton_Click);
            kDrawingBoard.AddControl(this.closeButton);

            //网络设置
            netSettingButton = new KLinkButton();
            netSettingButton.Text = "网络设置";
            netSettingButton.Font = new Font("宋体", 9f, System.Drawing.FontStyle.Underline);
            netSettingButton.Rectangle = new Rectangle(215, 225, 60, 20);
            kDrawingBoard.AddControl(netSettingButton);

            // The form has no border or caption, so window dragging is provided by this handler.
            this.kDrawingBoard.MouseDown += new MouseEventHandler(kDrawingBoard_MouseDown);
        }

        /// <summary>
        /// 是否关闭重连窗口
        /// </summary>
        public bool IsClose
        {
            get
            {
                // Set only by FromClose, so it reads true only after a close requested through the
                // close button.
                return this.isClose;
            }
        }

        private bool isClose = false;

        /// <summary>
        /// 让重连按钮可用
        /// </summary>
        public void EnabledTrue()
        {
            reconnectingButton.BackgroundImage = this.reconnectingButtonbackgroundImage;
            reconnectingButton.MouseEnterImage = this.reconnectingButtonMouseEnterImage;
            reconnectingButton.MouseClickImage = this.reconnectingButtonMouseClickImage;
        }

        /// <summary>
        /// 让重连按钮不可用
        /// </summary>
        public void EnabledFalse()
        {
            // Every state gets the pressed slice, so the button keeps a pressed look and does not
            // react to hover; only images change here, and the board is not redrawn.
            reconnectingButton.BackgroundImage = this.reconnectingButtonMouseClickImage;
            reconnectingButton.MouseEnterImage = this.reconnectingButtonMouseClickImage;
            reconnectingButton.MouseClickImage = this.reconnectingButtonMouseClickImage;
        }

        private Image reconnectingButtonMouseEnterImage;
        private Image reconnectingButtonMouseClickImage;
        private Image reconnectingButtonbackgroundImage;

        private void kDrawingBoard_MouseDown(object sender, MouseEventArgs e)
        {
            // The button rectangles are in board coordinates, which match e.Location because the
            // board fills the form from (0, 0); presses on a button are left to that button.
            if (!this.reconnectingButton.Rectangle.Contains(e.Location) && !this.closeButton.Rectangle.Contains(e.Location))
            {
                if (!this.netSettingButton.Rectangle.Contains(e.Location))
                {
                    ReleaseCapture();
                    // ReleaseCapture drops the board's mouse capture first so Windows can take
                    // over the drag started by WM_SYSCOMMAND.
                    SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
                }
            }
        }

        public void closeButton_Click(object sender, ObjectMouseEventArgs e)
        {
            LogWriter.Write("EmStart", "触发关闭重连窗体", LogScope.File);
            IApp app = ServiceHelper.GetService<IApp>();
            // When MainForm is null nothing is posted and the dialog stays open.
            if (app.MainForm != null)
            {
                // BeginInvoke queues FromClose on the main form's UI thread and returns at once,
                // so the form closes after this click handler has finished rather than inside it.
                app.MainForm.BeginInvoke(new EventHandler(this.FromClose));
            }
        }

        private void FromClose(object sender, EventArgs e)
        {
            LogWriter.Write("EmStart", "尝试关闭重连窗体", LogScope.File);
            // Set before Close so it already reads true during the closing events.
            this.isClose = true;
            this.Close();
        }

        /// <summary>
        /// 重绘方法
        /// </summary>
        public void Redraw()
        {
            this.kDrawingBoard.Draw();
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
        /// The board's 788x570 size is overridden by Dock Fill, so it takes the 481x283 client
        /// size, matching the bg.png slice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.kDrawingBoard = new KDrawingBoard();
            // 
            // kDrawingBoard
            // 
            this.kDrawingBoard.Dock = DockStyle.Fill;
            this.kDrawingBoard.Margin = new Padding(0);
            this.kDrawingBoard.Location = new Point(0, 0);
            this.kDrawingBoard.Name = "kDrawingBoard";
            this.kDrawingBoard.Size = new Size(788, 570);
            this.kDrawingBoard.TabIndex = 1;
            // 
            // ReconnectingForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kDrawingBoard);
            this.ClientSize = new Size(481, 283);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ReconnectingForm";
        }
    }
}
