using System;
using System.Drawing;
using System.Windows.Forms;
using DraviNix;

namespace CyriTo
{
    /// <summary>
    /// 终端设置：页 "CommonFunc"(常用功能) 和 "UserDataSync"(自选股同步)；构造时打开指定的页
    /// </summary>
    public class TerminalSettingForm : EMBaseForm
    {
        private readonly TabControl tabControl = new TabControl();
        private readonly CheckBox secuAsstBox = new CheckBox();
        private readonly Label syncLabel = new Label();
        private readonly Button uploadButton = new Button();
        private readonly Button downloadButton = new Button();
        private readonly Button closeButton = new Button();

        public TerminalSettingForm(string page)
            : base(false)
        {
            this.Text = "终端设置";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(420, 260);

            TabPage commonFunc = new TabPage("常用功能");
            commonFunc.Name = "CommonFunc";
            IApp app = ServiceHelper.GetService<IApp>();
            secuAsstBox.Text = "输入代码时弹出键盘精灵";
            secuAsstBox.AutoSize = true;
            secuAsstBox.Location = new Point(20, 20);
            secuAsstBox.Checked = app == null || app.IsShowSecuAsst;
            secuAsstBox.CheckedChanged += delegate
            {
                IApp current = ServiceHelper.GetService<IApp>();
                if (current != null)
                {
                    current.IsShowSecuAsst = secuAsstBox.Checked;
                }
            };
            commonFunc.Controls.Add(secuAsstBox);

            TabPage userDataSync = new TabPage("自选股同步");
            userDataSync.Name = "UserDataSync";
            Label note = new Label();
            note.Text = "把本机的自选股上传到服务器，或用服务器上的自选股替换本机的。";
            note.Location = new Point(20, 20);
            note.Size = new Size(360, 36);
            uploadButton.Text = "上传";
            uploadButton.Location = new Point(20, 64);
            uploadButton.Click += delegate { Sync("1", "正在上传..."); };
            downloadButton.Text = "下载";
            downloadButton.Location = new Point(110, 64);
            downloadButton.Click += delegate { Sync("2", "正在下载..."); };
            syncLabel.Location = new Point(20, 100);
            syncLabel.Size = new Size(360, 40);
            userDataSync.Controls.Add(note);
            userDataSync.Controls.Add(uploadButton);
            userDataSync.Controls.Add(downloadButton);
            userDataSync.Controls.Add(syncLabel);

            tabControl.TabPages.Add(commonFunc);
            tabControl.TabPages.Add(userDataSync);
            tabControl.Location = new Point(8, 8);
            tabControl.Size = new Size(404, 210);
            closeButton.Text = "关闭";
            closeButton.DialogResult = DialogResult.OK;
            closeButton.Location = new Point(330, 226);
            this.Controls.Add(tabControl);
            this.Controls.Add(closeButton);
            this.AcceptButton = closeButton;

            if (tabControl.TabPages.ContainsKey(page ?? string.Empty))
            {
                tabControl.SelectedTab = tabControl.TabPages[page];
            }
            ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += UserDataSync_UserDataSyncCompleted;
        }

        /// <summary>当前页的名称</summary>
        public string SelectedPage
        {
            get { return tabControl.SelectedTab.Name; }
        }

        private void Sync(string syncType, string text)
        {
            syncLabel.Text = text;
            uploadButton.Enabled = false;
            downloadButton.Enabled = false;
            ClientCallBack.GetInstance().UserDataSync.Sync("UserBlock", syncType, string.Empty);
        }

        /// <summary>应答 "UserBlock\r\n方式\r\n结果"</summary>
        private void UserDataSync_UserDataSyncCompleted(string response)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            this.BeginInvoke(new Action(delegate
            {
                string[] parts = response.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                bool ok = parts.Length >= 3 && !string.Equals(parts[2], bool.FalseString, StringComparison.OrdinalIgnoreCase) && parts[2].Length > 0;
                syncLabel.Text = ok ? "同步完成" : "同步失败";
                uploadButton.Enabled = true;
                downloadButton.Enabled = true;
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted -= UserDataSync_UserDataSyncCompleted;
            }
            base.Dispose(disposing);
        }
    }
}
