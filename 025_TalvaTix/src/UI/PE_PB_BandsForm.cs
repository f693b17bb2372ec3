using System.Drawing;
using System.Windows.Forms;
using RenreLin.UI.Forms;

namespace TalvaTix
{
    /// <summary>
    /// PE/PB Bands：选择手工输入证券与每股数据，或从文件导入
    /// </summary>
    public class PE_PB_BandsForm : Form
    {
        private static PE_PB_BandsForm _instance;

        public static PE_PB_BandsForm InstancePEPBBandsForm()
        {
            if (_instance == null || _instance.IsDisposed)
            {
                _instance = new PE_PB_BandsForm();
            }
            return _instance;
        }

        private PE_PB_BandsForm()
        {
            Text = "PE/PB Bands";
            Size = new Size(300, 150);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(20) };
            Button input = new Button { Text = "手工输入", Width = 110, Height = 40 };
            Button import = new Button { Text = "文件导入", Width = 110, Height = 40 };
            input.Click += delegate { Hide(); using (PE_PB_BandsForm_Input form = new PE_PB_BandsForm_Input()) form.ShowDialog(); Close(); };
            import.Click += delegate { Hide(); using (PE_PBBandsForm_Import form = new PE_PBBandsForm_Import()) form.ShowDialog(); Close(); };
            panel.Controls.Add(input);
            panel.Controls.Add(import);
            Controls.Add(panel);
        }
    }
}
