using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 模板文件夹的新建与重命名(首次提交缺少此窗体，按 AppContentManage 的调用写成)：
    /// typeName 为 "repari" 时把 sourceName 所指文件夹改名，否则在 sourceName 下新建文件夹
    /// </summary>
    public class FloderChange : Form
    {
        public string typeName;
        public string sourceName;

        private readonly TextBox txtName = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public FloderChange()
        {
            this.Size = new Size(300, 130);
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            Label lbl = new Label() { Text = "文件夹名称", AutoSize = true, Location = new Point(10, 16) };
            txtName.SetBounds(80, 12, 190, 20);
            btnOK.SetBounds(110, 50, 75, 25);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.SetBounds(195, 50, 75, 25);
            btnCancel.Text = "取消";
            btnCancel.Click += delegate { this.Close(); };
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { lbl, txtName, btnOK, btnCancel });
            this.Load += new EventHandler(FloderChange_Load);
        }

        private bool IsRename
        {
            get { return string.Equals(typeName, "repari"); }
        }

        private void FloderChange_Load(object sender, EventArgs e)
        {
            this.Text = IsRename ? "重命名文件夹" : "新建文件夹";
            txtName.Text = IsRename ? Path.GetFileName(sourceName.TrimEnd('/', '\\')) : "新建文件夹";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOf('\\') >= 0)
            {
                MessageBox.Show("文件夹名称无效");
                return;
            }
            string source = sourceName.TrimEnd('/', '\\');
            string target = IsRename ? Path.Combine(Path.GetDirectoryName(source), name) : Path.Combine(source, name);
            if (Directory.Exists(target))
            {
                MessageBox.Show("文件夹已存在");
                return;
            }
            if (IsRename)
            {
                Directory.Move(source, target);
            }
            else
            {
                Directory.CreateDirectory(target);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
