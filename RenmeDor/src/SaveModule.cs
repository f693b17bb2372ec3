using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    /// <summary>
    /// 保存/改名模板：输入模板名称（空名与重名由调用方按 Modules 检查）。
    /// </summary>
    public class SaveModule : Form
    {
        private readonly TextBox textName;

        /// <summary>已有的模板</summary>
        public List<TermStructureModule> Modules;

        public string ModuleName
        {
            get { return textName.Text.Trim(); }
        }

        public SaveModule(string title, string name)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 90);
            Label label = new Label { Text = "模块名称", Location = new Point(12, 16), AutoSize = true };
            textName = new TextBox { Text = name, Location = new Point(80, 12), Size = new Size(205, 22) };
            Button ok = new Button { Text = "确定", Location = new Point(129, 52), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "取消", Location = new Point(210, 52), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            this.Controls.AddRange(new Control[] { label, textName, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
