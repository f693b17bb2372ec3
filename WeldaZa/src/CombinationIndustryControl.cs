using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EmSocketClient;
using LanraVel;

namespace WeldaZa
{
    /// <summary>
    /// 组合方式数据输出：勾选几个行业(新标准)和一个指标，列出各行业及组合平均各期的值。
    /// Parameters：industry=代码,代码 预先勾选的行业；index=指标代码
    /// </summary>
    public class CombinationIndustryControl : IndustryControlBase
    {
        private CheckedListBox listIndustry;
        private ComboBox cmbIndex;
        private Button btnQuery;
        private Label lblMessage;
        private DataGridView gridValue;
        private DataTable indexes;

        public CombinationIndustryControl()
        {
            InitializeComponent();
            this.HandleCreated += new EventHandler(CombinationIndustryControl_HandleCreated);
        }

        private void InitializeComponent()
        {
            this.listIndustry = new CheckedListBox();
            this.listIndustry.Dock = DockStyle.Left;
            this.listIndustry.Width = 220;
            this.listIndustry.CheckOnClick = true;
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 30;
            this.cmbIndex = new ComboBox();
            this.cmbIndex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIndex.Location = new Point(6, 4);
            this.cmbIndex.Width = 220;
            this.btnQuery = new Button();
            this.btnQuery.Text = "查询";
            this.btnQuery.Location = new Point(236, 3);
            this.btnQuery.Click += new EventHandler(btnQuery_Click);
            this.lblMessage = new Label();
            this.lblMessage.Location = new Point(320, 8);
            this.lblMessage.AutoSize = true;
            this.lblMessage.ForeColor = Color.Red;
            top.Controls.Add(this.cmbIndex);
            top.Controls.Add(this.btnQuery);
            top.Controls.Add(this.lblMessage);
            this.gridValue = new DataGridView();
            this.gridValue.Dock = DockStyle.Fill;
            this.gridValue.ReadOnly = true;
            this.gridValue.AllowUserToAddRows = false;
            this.gridValue.RowHeadersVisible = false;
            this.gridValue.BackgroundColor = Color.White;
            this.gridValue.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.Controls.Add(this.gridValue);
            this.Controls.Add(top);
            this.Controls.Add(this.listIndustry);
            this.BackColor = Color.White;
        }

        /// <summary>
        /// 查询结果(行=所选行业与组合平均，列=期)
        /// </summary>
        public DataTable ValueTable
        {
            get { return this.gridValue.DataSource as DataTable; }
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message
        {
            get { return this.lblMessage.Text; }
        }

        private void CombinationIndustryControl_HandleCreated(object sender, EventArgs e)
        {
            try
            {
                this.indexes = IndustryValueQuery.GetIndexes();
                this.cmbIndex.Items.Clear();
                foreach (DataRow dr in this.indexes.Rows)
                {
                    this.cmbIndex.Items.Add(new KeyValuePair<string, string>(dr["STR_ZBCODE"].ToString(), dr["STR_ZBNAME"].ToString()));
                }
                this.cmbIndex.DisplayMember = "Value";
                SelectIndex(Convert.ToString(Parameters["index"]));
            }
            catch (Exception ex)
            {
                LogHelper.Write(ex);
            }
            IndexBusiness.SetIndustry();
            if (IndexBusiness.NewIndustryTree != null && IndexBusiness.NewIndustryTree.Rows.Count > 0)
            {
                FillIndustries(IndexBusiness.NewIndustryTree);
                return;
            }
            Thread thread = new Thread(new IndexBusiness().StartAddDataToTreeList);
            thread.IsBackground = true;
            thread.Start(new object[] { new DelegateMgr.QueryHandle(AfterGetIndustry), "新标准" });
        }

        private void SelectIndex(string code)
        {
            for (int i = 0; i < this.cmbIndex.Items.Count; i++)
            {
                if (((KeyValuePair<string, string>)this.cmbIndex.Items[i]).Key == code || (string.IsNullOrEmpty(code) && i == 0))
                {
                    this.cmbIndex.SelectedIndex = i;
                    return;
                }
            }
            if (this.cmbIndex.Items.Count > 0) this.cmbIndex.SelectedIndex = 0;
        }

        private void AfterGetIndustry(ResultData data)
        {
            if (data == null || data.Data == null || data.Data.Tables.Count == 0) return;
            DataTable table = data.Data.Tables[0];
            if (!this.IsHandleCreated || this.IsDisposed) return;
            try
            {
                this.BeginInvoke(new MethodInvoker(() => FillIndustries(table)));
            }
            catch (InvalidOperationException)
            {
                // 控件已释放
            }
        }

        internal void FillIndustries(DataTable industries)
        {
            List<string> preset = new List<string>(Convert.ToString(Parameters["industry"]).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            this.listIndustry.Items.Clear();
            foreach (DataRow dr in industries.Rows)
            {
                string code = dr["STR_INDUSTRYCODE"].ToString();
                this.listIndustry.Items.Add(new KeyValuePair<string, string>(code, dr["STR_INDUSTRYNAME"].ToString()), preset.Contains(code));
            }
            this.listIndustry.DisplayMember = "Value";
            if (preset.Count > 0) Query();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            Query();
        }

        /// <summary>
        /// 所选行业(至少两个)在所选指标上各期的值，末行为组合平均
        /// </summary>
        internal void Query()
        {
            List<KeyValuePair<string, string>> chosen = new List<KeyValuePair<string, string>>();
            foreach (object item in this.listIndustry.CheckedItems) chosen.Add((KeyValuePair<string, string>)item);
            if (chosen.Count < 2)
            {
                this.lblMessage.Text = "请至少选择两个行业组成组合";
                return;
            }
            if (this.cmbIndex.SelectedItem == null)
            {
                this.lblMessage.Text = "请选择指标";
                return;
            }
            this.lblMessage.Text = string.Empty;
            KeyValuePair<string, string> index = (KeyValuePair<string, string>)this.cmbIndex.SelectedItem;
            List<string> codes = new List<string>();
            foreach (KeyValuePair<string, string> item in chosen) codes.Add(item.Key);
            try
            {
                DataTable values = IndustryValueQuery.GetValues(codes.ToArray(), new string[] { index.Key });
                DataTable table = IndustryValueQuery.Pivot(values, "STR_INDUSTRYCODE", chosen, "行业");
                DataRow avg = table.NewRow();
                avg[0] = "组合平均";
                for (int i = 1; i < table.Columns.Count; i++)
                {
                    double sum = 0; int n = 0;
                    foreach (DataRow row in table.Rows)
                    {
                        double v;
                        if (double.TryParse(row[i].ToString(), out v)) { sum += v; n++; }
                    }
                    avg[i] = n == 0 ? "--" : (sum / n).ToString("F2");
                }
                table.Rows.Add(avg);
                this.gridValue.DataSource = table;
                this.gridValue.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.gridValue.Columns[0].Width = 200;
            }
            catch (Exception ex)
            {
                LogHelper.Write(ex);
                this.lblMessage.Text = "数据获取失败";
            }
        }
    }
}
