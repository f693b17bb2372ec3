using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    /// <summary>
    /// 更多指标：按指标定义表（ID、PID、EMCODE、ColumnName、IsChecked）勾选报表要显示的列，
    /// 确定后由 SetGridViewColumns 通知报表按 checkTreeList 的勾选重建列。
    /// </summary>
    public class MoreIndicatorForm : Form
    {
        public delegate void SetGridViewColumnsDelegate(MoreIndicatorForm moreIndicatorForm);

        public event SetGridViewColumnsDelegate SetGridViewColumns;

        public CheckTreeList checkTreeList;

        /// <summary>当前报表显示的列（列名-标题），打开时据此勾选。</summary>
        public Dictionary<string, string> SelectColumns;

        /// <summary>上次编辑后的指标表；给出时代替定义文件。</summary>
        public DataTable DataSourceForRecord;

        private readonly string _hiddenColumnName;
        private readonly string _xmlPath;
        private Button btnOK;
        private Button btnCancel;

        public MoreIndicatorForm(string hiddenColumnName, string xmlPath)
        {
            _hiddenColumnName = hiddenColumnName ?? string.Empty;
            _xmlPath = xmlPath;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.checkTreeList = new CheckTreeList();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.checkTreeList.Location = new Point(8, 8);
            this.checkTreeList.Size = new Size(284, 380);
            this.checkTreeList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(126, 396);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(212, 396);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(300, 430);
            this.Controls.Add(this.checkTreeList);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "更多指标";
            this.Load += new EventHandler(MoreIndicatorForm_Load);
            this.ResumeLayout(false);
        }

        private void MoreIndicatorForm_Load(object sender, EventArgs e)
        {
            checkTreeList.HiddenNodeColumnName = _hiddenColumnName;
            DataTable dt = DataSourceForRecord;
            if (dt == null)
            {
                DataSet ds = new DataSet();
                ds.ReadXml(_xmlPath);
                dt = ds.Tables[0];
            }
            checkTreeList.SetDataForCashBond(dt);
            if (DataSourceForRecord == null)
            {
                checkTreeList.SetNodesStatus(SelectColumns);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SetGridViewColumns != null)
            {
                SetGridViewColumns(this);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
