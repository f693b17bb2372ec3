using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using DorsaTec;

namespace LorreLio
{
    /// <summary>
    /// 输入订阅名称：上方显示提示文字DrawText，名称为空时不关闭
    /// </summary>
    public class RenameForm : EMBaseForm
    {
        private readonly string searchType;
        private readonly DataQuery dataQuery;
        private string drawText = string.Empty;
        private Label lblPrompt;
        private Label lblAlarm;
        public TextBox newFeedName;
        private Button btnOK;
        private Button btnCancel;

        /// <param name="searchType">搜索类别</param>
        /// <param name="dataQuery">数据查询</param>
        public RenameForm(string searchType, DataQuery dataQuery)
            : base(false)
        {
            this.searchType = searchType;
            this.dataQuery = dataQuery;
            InitializeComponent();
        }

        /// <summary>
        /// 输入框上方的提示文字
        /// </summary>
        public string DrawText
        {
            get { return drawText; }
            set
            {
                drawText = value ?? string.Empty;
                lblPrompt.Text = drawText;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (newFeedName.Text.Trim().Length == 0)
            {
                lblAlarm.Visible = true;
                newFeedName.Focus();
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.lblAlarm = new Label();
            this.newFeedName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new Point(15, 10);
            this.lblPrompt.Size = new Size(260, 14);
            // 
            // newFeedName
            // 
            this.newFeedName.Location = new Point(15, 28);
            this.newFeedName.Size = new Size(260, 21);
            this.newFeedName.MaxLength = 30;
            // 
            // lblAlarm
            // 
            this.lblAlarm.ForeColor = Color.Red;
            this.lblAlarm.Location = new Point(15, 54);
            this.lblAlarm.Size = new Size(260, 14);
            this.lblAlarm.Text = "名称不能为空";
            this.lblAlarm.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(119, 74);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(200, 74);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "取消";
            // 
            // RenameForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(290, 108);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.newFeedName);
            this.Controls.Add(this.lblAlarm);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("SimSun", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "重命名";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
