using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace IxreBex.Uctrol
{
    /// <summary>
    /// 选股结果：前两列为代码、名称，其后为SckStockFilterControl按条件插入的指标列(#序号)
    /// </summary>
    public partial class ucFilterResult : XtraUserControl
    {
        public delegate void ShowOrHidePara();

        /// <summary>
        /// 结果表右键菜单“显示/隐藏参数”
        /// </summary>
        public event ShowOrHidePara EventShowOrHideParaOnColumnName;

        public GridControl gcSelectedStock;
        public GridView gvSelectedStock;
        private GridColumn colSecurityCode;
        private GridColumn colSecurityName;
        private Label lblCount;
        private ContextMenuStrip cmsResult;
        private ToolStripMenuItem tsmiShowPara;

        /// <summary>证券代码 -> 所属板块的成分行(含PUBLISHCODE)</summary>
        private Dictionary<string, DataRow> blockDetails = new Dictionary<string, DataRow>();
        private int allCount;

        public ucFilterResult()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.gcSelectedStock = new GridControl();
            this.gvSelectedStock = new GridView();
            this.colSecurityCode = new GridColumn();
            this.colSecurityName = new GridColumn();
            this.lblCount = new Label();
            this.cmsResult = new ContextMenuStrip();
            this.tsmiShowPara = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectedStock)).BeginInit();
            this.SuspendLayout();
            // 
            // gcSelectedStock
            // 
            this.gcSelectedStock.Dock = DockStyle.Fill;
            this.gcSelectedStock.MainView = this.gvSelectedStock;
            this.gcSelectedStock.Name = "gcSelectedStock";
            this.gcSelectedStock.ContextMenuStrip = this.cmsResult;
            // 
            // gvSelectedStock
            // 
            this.gvSelectedStock.Columns.AddRange(new GridColumn[] { this.colSecurityCode, this.colSecurityName });
            this.gvSelectedStock.GridControl = this.gcSelectedStock;
            this.gvSelectedStock.Name = "gvSelectedStock";
            this.gvSelectedStock.OptionsView.ShowGroupPanel = false;
            this.gvSelectedStock.OptionsBehavior.Editable = false;
            this.gvSelectedStock.DoubleClick += new EventHandler(this.gvSelectedStock_DoubleClick);
            // 
            // colSecurityCode
            // 
            this.colSecurityCode.Caption = "代码";
            this.colSecurityCode.FieldName = "SECURITYCODE";
            this.colSecurityCode.Name = "colSecurityCode";
            this.colSecurityCode.Visible = true;
            this.colSecurityCode.VisibleIndex = 0;
            this.colSecurityCode.Width = 90;
            // 
            // colSecurityName
            // 
            this.colSecurityName.Caption = "名称";
            this.colSecurityName.FieldName = "SECURITYSHORTNAME";
            this.colSecurityName.Name = "colSecurityName";
            this.colSecurityName.Visible = true;
            this.colSecurityName.VisibleIndex = 1;
            this.colSecurityName.Width = 90;
            // 
            // lblCount
            // 
            this.lblCount.Dock = DockStyle.Bottom;
            this.lblCount.Height = 22;
            this.lblCount.TextAlign = ContentAlignment.MiddleLeft;
            this.lblCount.Name = "lblCount";
            // 
            // cmsResult
            // 
            this.tsmiShowPara.Text = "显示/隐藏参数";
            this.tsmiShowPara.Click += new EventHandler(this.tsmiShowPara_Click);
            this.cmsResult.Items.Add(this.tsmiShowPara);
            // 
            // ucFilterResult
            // 
            this.Controls.Add(this.gcSelectedStock);
            this.Controls.Add(this.lblCount);
            this.Name = "ucFilterResult";
            ((System.ComponentModel.ISupportInitialize)(this.gcSelectedStock)).EndInit();
            this.ResumeLayout(false);
            this.gcSelectedStock.DataSourceChanged += new EventHandler(this.gcSelectedStock_DataSourceChanged);
            RestStatus();
        }

        /// <summary>
        /// 板块成分明细(证券代码 -> 成分行)，供F9/F5按代码取发布代码
        /// </summary>
        public void SetBlockDetails(Dictionary<string, DataRow> details)
        {
            blockDetails = details ?? new Dictionary<string, DataRow>();
        }

        /// <summary>
        /// 参与筛选的证券总数
        /// </summary>
        public void SetAllCountNum(int count)
        {
            allCount = count;
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(ShowCount));
            else
                ShowCount();
        }

        /// <summary>
        /// 状态栏回到未筛选
        /// </summary>
        public void RestStatus()
        {
            allCount = 0;
            lblCount.Text = "筛选结果：0";
        }

        /// <summary>
        /// 清空结果
        /// </summary>
        public void Clear()
        {
            gcSelectedStock.DataSource = null;
            RestStatus();
        }

        /// <summary>
        /// 移除代码、名称以外的指标列
        /// </summary>
        public void ClearColumn()
        {
            for (int i = gvSelectedStock.Columns.Count - 1; i > 1; i--)
            {
                gvSelectedStock.Columns.RemoveAt(i);
            }
        }

        /// <summary>
        /// 指标列标题在指标名与参数说明之间切换(另一者存于Tag)
        /// </summary>
        public void ShowOrHideParaOnColumnName()
        {
            for (int i = 2; i < gvSelectedStock.Columns.Count; i++)
            {
                GridColumn column = gvSelectedStock.Columns[i];
                string other = column.Tag as string;
                if (other == null)
                    continue;
                column.Tag = column.Caption;
                column.Caption = other;
            }
        }

        /// <summary>
        /// F9：打开第一只选中证券的深度资料
        /// </summary>
        public bool ShowFirstSelectedStockDetails()
        {
            DataRow row = FirstSelectedRow();
            if (row == null)
                return false;
            string code = row["SECURITYCODE"].ToString();
            ServiceHelper.GetService<IApp>().OpenPage(row["SECURITYSHORTNAME"] + "深度资料",
                string.Format("http://app.example/html_f9/index.html?securitycode={0}", code), true);
            return true;
        }

        /// <summary>
        /// F5：打开第一只选中证券的行情
        /// </summary>
        public bool ShowFirstSelectedStockQuote()
        {
            DataRow row = FirstSelectedRow();
            if (row == null)
                return false;
            string code = row["SECURITYCODE"].ToString();
            string publishCode = string.Empty;
            DataRow detail;
            if (blockDetails.TryGetValue(code, out detail) && detail.Table.Columns.Contains("PUBLISHCODE"))
                publishCode = detail["PUBLISHCODE"].ToString();
            string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}&emcode={1}&name={2}",
                code.Split('.')[0], code, row["SECURITYSHORTNAME"]);
            if (publishCode.Length > 0)
                url += "&block=" + publishCode;
            ServiceHelper.GetService<IApp>().OpenPage(string.Empty, url, false);
            return true;
        }

        private DataRow FirstSelectedRow()
        {
            int[] rows = gvSelectedStock.GetSelectedRows();
            if (rows.Length == 0)
                return null;
            DataRow row = gvSelectedStock.GetDataRow(rows[0]);
            if (row == null || !row.Table.Columns.Contains("SECURITYCODE") || !row.Table.Columns.Contains("SECURITYSHORTNAME"))
                return null;
            return row;
        }

        private void ShowCount()
        {
            DataTable table = gcSelectedStock.DataSource as DataTable;
            int found = table == null ? 0 : table.Rows.Count;
            lblCount.Text = allCount > 0 ? string.Format("筛选结果：{0}/{1}", found, allCount) : string.Format("筛选结果：{0}", found);
        }

        private void gcSelectedStock_DataSourceChanged(object sender, EventArgs e)
        {
            ShowCount();
        }

        private void gvSelectedStock_DoubleClick(object sender, EventArgs e)
        {
            ShowFirstSelectedStockQuote();
        }

        private void tsmiShowPara_Click(object sender, EventArgs e)
        {
            if (EventShowOrHideParaOnColumnName != null)
                EventShowOrHideParaOnColumnName();
        }
    }
}
