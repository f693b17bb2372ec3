using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using LorreLio.BLL;
using LorreLio.Models;

namespace LorreLio.PopWindows
{
    /// <summary>
    /// 新建收藏夹目录：输入目录名称，名称为空或已有同名目录时不关闭
    /// </summary>
    public class AddMenuForm : EMBaseForm
    {
        private Label lblName;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;

        public AddMenuForm()
            : base(false)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 输入的目录名称(去掉首尾空格)
        /// </summary>
        public string NewFolderName
        {
            get { return txtName.Text.Trim(); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (NewFolderName.Length == 0)
            {
                Commons.Show("请输入文件夹名称");
                txtName.Focus();
                return;
            }
            if (FavCMD.NameExist(NewFolderName))
            {
                Commons.Show("已存在同名文件夹，请重新输入");
                txtName.Focus();
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(16, 20);
            this.lblName.Text = "文件夹名称:";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(96, 16);
            this.txtName.Size = new Size(200, 21);
            this.txtName.MaxLength = 30;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(140, 52);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(221, 52);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "取消";
            // 
            // AddMenuForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(312, 88);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("SimSun", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = "新建文件夹";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
