using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace CyriTo
{
    /// <summary>
    /// 关于：产品名称、公司(config\appsetting.xml)和版本
    /// </summary>
    public class AboutForm : EMBaseForm
    {
        private readonly Label infoLabel = new Label();
        private readonly Button okButton = new Button();

        public AboutForm()
            : base(false)
        {
            this.Text = "关于";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(360, 160);

            infoLabel.Location = new Point(20, 20);
            infoLabel.Size = new Size(320, 90);
            infoLabel.Text = string.Format("{0}\r\n\r\n版本 {1}\r\n{2}", Setting("ProductName"), typeof(AboutForm).Assembly.GetName().Version, Setting("Company"));
            okButton.Text = "确定";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(265, 120);
            this.AcceptButton = okButton;
            this.Controls.Add(infoLabel);
            this.Controls.Add(okButton);
        }

        /// <summary>appsetting.xml 中 &lt;x key=".." value=".."/&gt; 的值；没有时空串</summary>
        private static string Setting(string key)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            string file = Path.Combine(app == null ? AppDirs.ConfigDir : app.ConfigDir, "appsetting.xml").Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(file))
            {
                return string.Empty;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                XmlElement x = doc.SelectSingleNode("//x[@key='" + key + "']") as XmlElement;
                return x == null ? string.Empty : x.GetAttribute("value");
            }
            catch (XmlException)
            {
                return string.Empty;
            }
        }
    }
}
