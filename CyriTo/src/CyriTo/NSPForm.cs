/*
 * A borderless window that lists network providers from ServerList.json in the config directory
 * and lets the user pick one. On Load, InitializeControl first builds the painted chrome on the
 * drawing board: the background, the grid border, a label, the proxy link, and the close and
 * confirm buttons. InitializeData then fills the grid and preselects the row whose hidden value
 * matches a service name read from ServerTest.txt under the app's temp directory. Confirm writes
 * the chosen row to ServerTest.txt in the temp directory and closes, and the proxy link opens a
 * modal settings dialog. Pressing on any empty spot of the board drags the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;

namespace CyriTo
{
    public partial class NSPForm : Form
    {

        /// <summary>
        /// Ends the board's mouse capture so the system command sent next can take over the drag.
        /// </summary>
        [DllImport("user32.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Win32 system-command values for moving a window by its title bar.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        public NSPForm()
        {
            InitializeComponent();

            // Controls are built on Load rather than here, so the designer layout of the grid is
            // already in place when its bounds are read.
            this.Load += NSPForm_Load;
        }

        void NSPForm_Load(object sender, EventArgs e)
        {
            // InitializeControl must run first: it sets path, which the button images use, and it
            // creates the buttons whose rectangles the mouse-down handler tests.
            InitializeControl();
            InitializeData();
        }

        /// <summary>
        /// Folder of the skin images. It ends in a backslash, so file names can be appended with
        /// plain concatenation.
        /// </summary>
        string path = string.Empty;

        /// <summary>
        /// 初始化控件
        /// </summary>
        void InitializeControl()
        {
            path = System.IO.Path.Combine(ServiceHelper._pathHelper.DataDir, @"mdata\Plugin\Images\Shell\NSP\");
            this.kDrawingBoard.BackgroundImage = FOwCommon.GetImage(path + "bk.png", new Point(0, 0), new Size(400, 280));
            this.kDrawingBoard.MouseDown += new MouseEventHandler(kDrawingBoard_MouseDown);

            kRect = new KRectangle();
            var r = this.view.Bounds;
            // Grows the grid bounds by one pixel up and to the left so the border frames the grid;
            // the designer bounds (20, 42, 360, 142) give (19, 41, 361, 143).
            this.kRect.Rectangle = new Rectangle(r.X-1, r.Y -1, r.Width+1, r.Height+1);
            this.kRect.BorderColor = Color.FromArgb(191, 191, 191);
            this.kDrawingBoard.AddControl(kRect);

            InitializeLog();
            InitializeKLinkButton();
            InitializeCloseButton();
            InitializeConfirm();
        }

        void InitializeLog()
        {
            log = new KLabel();
            log.Text = "快速选择网络服务商";
            log.Font = FOwCommon.GetFont(FontType.DynWXHei);
            log.ForeColor = Color.FromArgb(84, 84, 84);
            log.Rectangle = new Rectangle(30, 8, 180, 23);
            this.kDrawingBoard.AddControl(log);
        }

        /// <summary>
        /// 标题
        /// </summary>
        void InitializeTitle()
        {
            title = new KLabel();
            title.Text = "主站选择";
            title.Font = FOwCommon.GetFont(FontType.FzltHei);
            title.ForeColor = Color.FromArgb(80, 80, 80);
            title.Rectangle = new Rectangle(12, 54, 65, 20);
            this.kDrawingBoard.AddControl(title);
        }

        /// <summary>
        /// 代理设置按钮
        /// </summary>
        void InitializeKLinkButton()
        {
            kLink = new KLinkButton();
            kLink.Text = "代理设置";
            kLink.Font = FOwCommon.GetFont(FontType.H12);
            kLink.MouseEnterFont = FOwCommon.GetFont(FontType.H12);
            kLink.ForeColor = Color.Black;
            kLink.Rectangle = new Rectangle(20, 204, 70, 20);
            kLink.Click += new ObjectMouseEventHandle(kLink_Click);
            this.kDrawingBoard.AddControl(kLink);
        }

        void InitializeCloseButton()
        {
            closeButton = new KChangeImageButton();
            // close_btn.png is a strip of three 22×19 frames side by side: normal at x 0, hover at
            // x 22 and pressed at x 44.
            closeButton.BackgroundImage = FOwCommon.GetImage(path + "close_btn.png", new Point(0, 0), new Size(22, 19));
            closeButton.MouseEnterImage = FOwCommon.GetImage(path + "close_btn.png", new Point(22, 0), new Size(22, 19));
            closeButton.MouseClickImage = FOwCommon.GetImage(path + "close_btn.png", new Point(44, 0), new Size(22, 19));
            closeButton.Rectangle = new Rectangle(370, 8, 22, 19);
            closeButton.Click += new ObjectMouseEventHandle(closeButton_Click);
            this.kDrawingBoard.AddControl(closeButton);
        }

        void InitializeConfirm()
        {
            confirm = new KChangeImageButton();
            // btn.png stacks its three 124×33 frames vertically, at y 0, 33 and 66.
            confirm.BackgroundImage = FOwCommon.GetImage(path + "btn.png", new Point(0, 0), new Size(124, 33));
            confirm.MouseEnterImage = FOwCommon.GetImage(path + "btn.png", new Point(0, 33), new Size(124, 33));
            confirm.MouseClickImage = FOwCommon.GetImage(path + "btn.png", new Point(0, 66), new Size(124, 33));

            confirm.Rectangle = new Rectangle(253, 194, 124, 33);
            confirm.Click += new ObjectMouseEventHandle(confirm_Click);
            this.kDrawingBoard.AddControl(confirm);
        }

        /// <summary>
        /// 服务器配置文件的路径
        /// </summary>
        string ServerConfigPath
        {
            get
            {
                var app = ServiceHelper.GetService<IApp>();
                return Path.Combine(app.ConfigDir, "ServerList.json");
            }
        }

        void InitializeData()
        {
            try
            {
                // Three columns: the display name, a fixed status text, and a hidden one that
                // keeps the Net value that confirm writes out.
                var one = new DataGridViewTextBoxColumn();
                one.Name = "1";
                one.DataPropertyName = "1";
                one.HeaderText = "1";
                view.Columns.Add(one);

                var two = new DataGridViewTextBoxColumn();
                two.Name = "2";
                two.DataPropertyName = "2";
                two.HeaderText = "2";
                view.Columns.Add(two);

                var three = new DataGridViewTextBoxColumn();
                three.Name = "3";
                three.DataPropertyName = "3";
                three.HeaderText = "3";
                three.Visible = false;
                view.Columns.Add(three);

                // Any failure in reading or parsing the list, or in filling the grid, is caught by
                // the outer handler and shown with its stack trace in a message box.
                var text = System.IO.File.ReadAllText(ServerConfigPath);
                var sers = JSONHelper.DeserializeObject<List<Server>>(text);
                List<string> list = new List<string>();
                int count = 0;

                NetModel netServer = null;
                // The saved selection is optional. A failure to open or parse ServerTest.txt is
                // swallowed, and if the file can't be opened netServer stays null, so no row
                // matches.
                try
                {
                    var app = ServiceHelper.GetService<IApp>();
                    string read = string.Empty;
                    var str = Path.Combine(app.AppDir, @"temp\ServerTest.txt");
                    using (FileStream fs = new FileStream(str, FileMode.Open))
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        read = sr.ReadToEnd();
                    }
                    netServer = new NetModel();
                    netServer.ToClass(read);
                }
                catch (Exception)
                { }

                bool hassel = false;
                for (int i = 0; i < sers.Count; i++)
                {
                    string showname = sers[i].NetName;
                    string recName = sers[i].Net.ToString();
                    // Entries whose NetName is already shown are skipped, so the first server of
                    // each name wins; count then stays equal to the index of the row just added.
                    if (list.Contains(showname) == false)
                    {
                        DataGridViewRow dgvr = new DataGridViewRow();
                        dgvr.CreateCells(view);
                        view.Rows.Add(dgvr);
                        view.Rows[count].Cells[0].Value = showname;
                        view.Rows[count].Cells[1].Value = "空闲";
                        view.Rows[count].Cells[2].Value = recName;
                        // Only the first row whose hidden value equals the saved ServiceName is
                        // selected.
                        if (!hassel && netServer != null && netServer.ServiceName == recName)
                        {
                            view.Rows[count].Selected = true;
                            hassel = true;
                        }
                        list.Add(showname);
                        count++;
                    }
                }
                // 280 + 65 = 345 pixels, which leaves room in the 360-pixel grid for the vertical
                // scrollbar.
                this.view.Columns[0].Width = 280;
                this.view.Columns[1].Width = 65;
                // With no saved match the first row is selected; an empty list makes Rows[0]
                // throw, and the outer catch reports it.
                if (!hassel)
                {
                    view.Rows[0].Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        void kDrawingBoard_MouseDown(object sender, MouseEventArgs e)
        {
            // Presses on the three clickable items are left to those items; only presses elsewhere
            // start a window drag.
            if (closeButton.Rectangle.Contains(e.Location) == false &&
                 confirm.Rectangle.Contains(e.Location) == false &&
                 kLink.Rectangle.Contains(e.Location) == false)
            {
                ReleaseCapture();
                // 0x112 is WM_SYSCOMMAND, and 0xf012 is SC_MOVE plus HTCAPTION (0xF010 + 0x0002).
                // Together they make Windows move the form as if its caption were dragged.
                SendMessage(this.Handle, 0x112, 0xf012, 0);
            }
        }

        /// <summary>
        /// 关闭程序
        /// </summary>
        public void closeButton_Click(object sender, ObjectMouseEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 确定
        /// </summary>
        void confirm_Click(object sender, ObjectMouseEventArgs e)
        {
            if (this.view.SelectedRows != null && this.view.SelectedRows.Count > 0)
            {
                var row = this.view.SelectedRows[0];
                // Cell 2 is the hidden column, which holds the Net value as text.
                var value = row.Cells[2].Value.ToString();
                var path = ServiceHelper._pathHelper.TempDir + "ServerTest.txt";
                // The line has ten comma-separated fields: the third is "Standard", the ninth is
                // the row index and the tenth is the Net value, so the fourth row writes 3 as its
                // ninth field.
                System.IO.File.WriteAllText(path, string.Format(",,Standard,,,,,,{0},{1}", row.Index, value));
            }
            // The form closes whether or not a row was selected.
            this.Close();
        }

        /// <summary>
        /// 代理设置界面 关闭后 需要刷新设置
        /// </summary>
        void kLink_Click(object sender, ObjectMouseEventArgs e)
        {
            var ins = new EMBaseForm();
            ins.Text = "设置";
            ins.MaximizeBox = false;
            ins.MinimizeBox = false;
            ins.StartPosition = FormStartPosition.CenterScreen;
            ins.Size = new Size(482, 218);
            ProxyCenter control = new ProxyCenter(ins);
            ins.Controls.Add(control);
            // ShowDialog blocks until the settings dialog closes, and only then is the control's
            // Result read.
            ins.ShowDialog();
            // A true Result closes this form; otherwise this form is shown again.
            if (control.Result )
            {
                this.Close();     //网络修改
            }
            else
            {
                this.Show();
            }
        }
    }

}
