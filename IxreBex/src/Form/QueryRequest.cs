using System;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;

namespace IxreBex.Form
{
    /// <summary>
    /// “查询时询问”的条件在执行筛选时输入条件值
    /// </summary>
    public class QueryRequest : EMBaseForm
    {
        private Label lblTitle;
        private TextBox tbValue;
        private Button btnOK;
        private Button btnCancel;

        public QueryRequest()
        {
            InitializeComponent();
        }

        /// <summary>条件说明(条件号、指标名、单位)</summary>
        public string LableTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>输入的条件值</summary>
        public string InputValue
        {
            get { return tbValue.Text.Trim(); }
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.tbValue = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblTitle.Location = new Point(20, 18);
            this.lblTitle.Size = new Size(340, 20);
            this.tbValue.Location = new Point(20, 44);
            this.tbValue.Size = new Size(340, 21);
            this.btnOK.Location = new Point(184, 80);
            this.btnOK.Size = new Size(80, 27);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.BtnOkClick);
            this.btnCancel.Location = new Point(280, 80);
            this.btnCancel.Size = new Size(80, 27);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(380, 122);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "查询时询问";
            this.ResumeLayout(false);
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            // 空值不能作为条件值
            if (InputValue.Length == 0)
            {
                ServiceHelper.GetService<IApp>().ShowMessageBox("系统消息", "请输入条件值！", MessageBoxButtonType.OK, MessageBoxFormType.Alert);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
