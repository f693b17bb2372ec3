using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 代理设置：读写 temp\ServerTest.txt 的代理字段；保存了改动时Result为true
    /// </summary>
    public class ProxyCenter : UserControl
    {
        private readonly EMBaseForm host;
        private readonly ComboBox typeBox = new ComboBox();
        private readonly TextBox ipBox = new TextBox();
        private readonly TextBox portBox = new TextBox();
        private readonly TextBox userBox = new TextBox();
        private readonly TextBox passwordBox = new TextBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();
        private readonly NetModel model = new NetModel();
        private bool result;

        public ProxyCenter(EMBaseForm host)
        {
            this.host = host;
            this.Dock = DockStyle.Fill;
            typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            typeBox.Items.AddRange(new object[] { "不使用代理", "HTTP代理", "SOCKS5代理" });
            AddRow("代理类型:", typeBox, 12);
            AddRow("代理地址:", ipBox, 40);
            AddRow("代理端口:", portBox, 68);
            AddRow("用户名:", userBox, 96);
            passwordBox.UseSystemPasswordChar = true;
            AddRow("密码:", passwordBox, 124);
            okButton.Text = "确定";
            okButton.Location = new Point(250, 150);
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton.Text = "取消";
            cancelButton.Location = new Point(340, 150);
            cancelButton.Click += delegate { host.Close(); };
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);

            if (File.Exists(SettingPath))
            {
                model.ToClass(File.ReadAllText(SettingPath));
            }
            typeBox.SelectedIndex = (int)model.ProxyType;
            ipBox.Text = model.ProxyIP;
            portBox.Text = model.ProxyPort;
            userBox.Text = model.UserName;
            passwordBox.Text = model.UserPassWord;
        }

        /// <summary>是否改了代理设置</summary>
        public bool Result
        {
            get { return result; }
        }

        private static string SettingPath
        {
            get { return Path.Combine(ServiceHelper.GetService<IApp>().TempDir, "ServerTest.txt").Replace('\\', Path.DirectorySeparatorChar); }
        }

        private void AddRow(string text, Control box, int y)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Location = new Point(40, y + 3);
            box.Location = new Point(120, y);
            box.Width = 300;
            this.Controls.Add(label);
            this.Controls.Add(box);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            ServerVistorType type = (ServerVistorType)typeBox.SelectedIndex;
            int port;
            if (type != ServerVistorType.NoSetProxy && (ipBox.Text.Trim().Length == 0 || !int.TryParse(portBox.Text.Trim(), out port) || port <= 0 || port > 65535))
            {
                MessageBox.Show("请填写代理地址和正确的端口(1-65535)");
                return;
            }
            string before = model.ToString();
            model.ProxyType = type;
            model.ProxyIP = type == ServerVistorType.NoSetProxy ? string.Empty : ipBox.Text.Trim();
            model.ProxyPort = type == ServerVistorType.NoSetProxy ? string.Empty : portBox.Text.Trim();
            model.UserName = userBox.Text.Trim();
            model.UserPassWord = passwordBox.Text;
            result = model.ToString() != before;
            if (result)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SettingPath));
                File.WriteAllText(SettingPath, model.ToString());
            }
            host.Close();
        }
    }
}
