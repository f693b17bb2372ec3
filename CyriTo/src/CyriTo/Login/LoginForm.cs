using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo.Login
{
    /// <summary>
    /// 登录：返回null为登录成功，否则为拒绝登录的提示
    /// </summary>
    public delegate string LoginHandler(string userName, string password);

    /// <summary>
    /// 登录对话框：用户名、密码、登录；登录成功时DialogResult为OK，被拒绝时在窗口内显示提示
    /// </summary>
    public class LoginForm : EMBaseForm
    {
        private readonly LoginHandler login;
        private readonly TextBox userNameBox = new TextBox();
        private readonly TextBox passwordBox = new TextBox();
        private readonly Label messageLabel = new Label();
        private readonly Button loginButton = new Button();
        private readonly Button cancelButton = new Button();

        public LoginForm(LoginHandler login)
            : base(false)
        {
            this.login = login;
            this.Text = "登录";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 210);

            Label userNameLabel = new Label();
            userNameLabel.Text = "用户名:";
            userNameLabel.AutoSize = true;
            userNameLabel.Location = new Point(40, 28);
            userNameBox.Location = new Point(110, 25);
            userNameBox.Width = 200;
            Label passwordLabel = new Label();
            passwordLabel.Text = "密码:";
            passwordLabel.AutoSize = true;
            passwordLabel.Location = new Point(40, 63);
            passwordBox.Location = new Point(110, 60);
            passwordBox.Width = 200;
            passwordBox.PasswordChar = '*';
            messageLabel.ForeColor = Color.Red;
            messageLabel.Location = new Point(20, 92);
            messageLabel.Size = new Size(320, 60);
            loginButton.Text = "登录";
            loginButton.Location = new Point(150, 165);
            loginButton.Size = new Size(75, 30);
            loginButton.Click += new EventHandler(loginButton_Click);
            cancelButton.Text = "取消";
            cancelButton.Location = new Point(240, 165);
            cancelButton.Size = new Size(75, 30);
            cancelButton.DialogResult = DialogResult.Cancel;
            // 网络设置：主站(网络服务商)选择，选择写入temp\ServerTest.txt，登录时按它设代理和线路
            LinkLabel netSettingLink = new LinkLabel();
            netSettingLink.Text = "网络设置";
            netSettingLink.AutoSize = true;
            netSettingLink.Location = new Point(40, 172);
            netSettingLink.LinkClicked += delegate
            {
                using (NSPForm form = new NSPForm())
                {
                    form.ShowDialog(this);
                }
            };

            this.Controls.AddRange(new Control[] { userNameLabel, userNameBox, passwordLabel, passwordBox, messageLabel, loginButton, cancelButton, netSettingLink });
            this.AcceptButton = loginButton;
            this.CancelButton = cancelButton;
        }

        /// <summary>拒绝登录的提示(没有时为空)</summary>
        public string Message
        {
            get { return messageLabel.Text; }
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            messageLabel.Text = string.Empty;
            loginButton.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string refused = login(userNameBox.Text.Trim(), passwordBox.Text);
                if (refused == null)
                {
                    this.DialogResult = DialogResult.OK;
                    return;
                }
                messageLabel.Text = refused;
                passwordBox.Clear();
                passwordBox.Focus();
            }
            finally
            {
                loginButton.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }
    }
}
