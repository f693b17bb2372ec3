using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using PriviVio.BaseControls;
using PriviVio.BLL;
using PriviVio.Common;
using PriviVio.DAL;
using PriviVio.Model;
using Constant = PriviVio.Common.Constant;

namespace PriviVio
{
    /// <summary>
    /// 预测视图：ChinaMacro = 左边预测分类树(Constant.AnalysisTreeData)，右边按报告期排列的实际值与预测值(预测期带"E")；
    /// MacroAndMarket = 上边各指标公布后市场表现的统计(MAC_NEW_FORECAST_ZQSHOUYE)，下边所选指标的明细(DetailGrid)
    /// </summary>
    public class Forecast : UserControl
    {
        public event IDelegate.QueryDetailInfoDelegate QueryDetailInfo;

        private readonly ForecastViewType viewType;
        private SplitContainer splitContainer1;
        private TreeView treeForecastType;
        private ComboBox cmbReportType;
        private TabHead tabHead1;
        private DataGridView gridMain;
        private DetailGrid detailGrid1;
        private int currentTypeCode = (int)ForecastType.GDP;

        public Forecast(ForecastViewType viewType)
        {
            this.viewType = viewType;
            InitializeComponent();
        }

        /// <summary>
        /// 当前表格的数据(宏观：行=指标，列=报告期；市场：每个指标一行的统计)
        /// </summary>
        public DataTable MainTable
        {
            get { return this.gridMain.DataSource as DataTable; }
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.tabHead1 = new TabHead();
            this.gridMain = new DataGridView();
            this.SuspendLayout();
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.gridMain.Dock = DockStyle.Fill;
            this.gridMain.ReadOnly = true;
            this.gridMain.AllowUserToAddRows = false;
            this.gridMain.AllowUserToDeleteRows = false;
            this.gridMain.RowHeadersVisible = false;
            this.gridMain.BackgroundColor = Color.White;
            this.gridMain.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.gridMain.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.tabHead1.Dock = DockStyle.Top;
            this.tabHead1.Height = 20;
            if (viewType == ForecastViewType.ChinaMacro)
            {
                this.treeForecastType = new TreeView();
                this.treeForecastType.Dock = DockStyle.Fill;
                this.treeForecastType.HideSelection = false;
                this.treeForecastType.AfterSelect += new TreeViewEventHandler(treeForecastType_AfterSelect);
                this.cmbReportType = new ComboBox();
                this.cmbReportType.Dock = DockStyle.Top;
                this.cmbReportType.DropDownStyle = ComboBoxStyle.DropDownList;
                this.cmbReportType.Items.AddRange(new object[] { Constant.Key_YUEBAO, Constant.Key_JIBAO, Constant.Key_NIANBAO });
                this.cmbReportType.SelectedIndex = 1;
                this.cmbReportType.SelectedIndexChanged += new EventHandler(cmbReportType_SelectedIndexChanged);
                this.splitContainer1.Orientation = Orientation.Vertical;
                this.splitContainer1.FixedPanel = FixedPanel.Panel1;
                this.splitContainer1.Panel1.Controls.Add(this.treeForecastType);
                this.splitContainer1.Panel1.Controls.Add(this.cmbReportType);
                this.splitContainer1.Panel2.Controls.Add(this.gridMain);
                this.splitContainer1.Panel2.Controls.Add(this.tabHead1);
                this.tabHead1.TabContent = "宏观预测";
                this.tabHead1.ExpainContent = "带E的报告期为预测值，双击预测值查看各机构预测明细";
                this.gridMain.CellDoubleClick += new DataGridViewCellEventHandler(gridMain_CellDoubleClick);
                FillTree();
            }
            else
            {
                this.detailGrid1 = new DetailGrid();
                this.detailGrid1.Dock = DockStyle.Fill;
                this.splitContainer1.Orientation = Orientation.Horizontal;
                this.splitContainer1.Panel1.Controls.Add(this.gridMain);
                this.splitContainer1.Panel1.Controls.Add(this.tabHead1);
                this.splitContainer1.Panel2.Controls.Add(this.detailGrid1);
                this.tabHead1.TabContent = "宏观数据公布与证券市场";
                this.tabHead1.ExpainContent = "实际值与预测均值比较的次数及公布后上证指数平均涨跌幅";
                this.gridMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.gridMain.MultiSelect = false;
                this.gridMain.SelectionChanged += new EventHandler(gridMain_SelectionChanged);
            }
            this.Controls.Add(this.splitContainer1);
            this.Name = "Forecast";
            this.Size = new Size(587, 491);
            this.ResumeLayout(false);
            this.HandleCreated += new EventHandler(Forecast_HandleCreated);
        }

        private void Forecast_HandleCreated(object sender, EventArgs e)
        {
            if (viewType == ForecastViewType.ChinaMacro)
            {
                if (this.treeForecastType.Nodes.Count > 0 && this.treeForecastType.SelectedNode == null)
                {
                    this.treeForecastType.SelectedNode = this.treeForecastType.Nodes[0];
                }
            }
            else
            {
                MongoAdapter.GetMarketViewData(new List<FilterMode>(), new EmSocketClient.DelegateMgr.QueryHandle(ActionAfterGetMarketData));
            }
        }

        /// <summary>
        /// 设置分隔条位置：宏观为左边树宽，市场为上边统计表高
        /// </summary>
        public void SettingSpliterContainerPosition()
        {
            if (viewType == ForecastViewType.ChinaMacro)
            {
                this.splitContainer1.SplitterDistance = Math.Max(this.splitContainer1.Panel1MinSize, 160);
            }
            else
            {
                this.splitContainer1.SplitterDistance = Math.Max(this.splitContainer1.Panel1MinSize, this.splitContainer1.Height / 2);
            }
        }

        #region 中国宏观预测
        private void FillTree()
        {
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            foreach (BindingType item in Constant.AnalysisTreeData)
            {
                TreeNode node = new TreeNode(item.Name);
                node.Tag = item.ID;
                nodes[item.ID] = node;
                if (item.ParentID != "0" && nodes.ContainsKey(item.ParentID))
                {
                    nodes[item.ParentID].Nodes.Add(node);
                }
                else
                {
                    this.treeForecastType.Nodes.Add(node);
                }
            }
            this.treeForecastType.ExpandAll();
        }

        private ReportType SelectedReportType
        {
            get
            {
                switch (this.cmbReportType.SelectedIndex)
                {
                    case 0: return ReportType.MonthRPT;
                    case 2: return ReportType.YearRPT;
                    default: return ReportType.SeasonRPT;
                }
            }
        }

        private void treeForecastType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null) return;
            this.currentTypeCode = int.Parse(e.Node.Tag.ToString());
            // GDP预测按季报，其他分类按月报(年报由用户选择)
            if (e.Node.Text == Constant.Key_GDPYUCE)
            {
                if (this.cmbReportType.SelectedIndex == 0) this.cmbReportType.SelectedIndex = 1;
            }
            else if (this.cmbReportType.SelectedIndex == 1)
            {
                this.cmbReportType.SelectedIndex = 0;
            }
            LoadMacroData();
        }

        private void cmbReportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.treeForecastType.SelectedNode != null)
            {
                LoadMacroData();
            }
        }

        /// <summary>
        /// 所选分类及其子分类的代码
        /// </summary>
        internal string[] GetTypeCodes(int typeCode)
        {
            List<string> codes = new List<string>();
            codes.Add(typeCode.ToString());
            foreach (BindingType item in Constant.AnalysisTreeData)
            {
                if (item.ParentID == typeCode.ToString())
                {
                    codes.Add(item.ID);
                }
            }
            return codes.ToArray();
        }

        internal List<FilterMode> GetMacroFilters(int typeCode, ReportType reportType, Common.ForecastValueType valueType)
        {
            List<FilterMode> filters = new List<FilterMode>();
            filters.Add(new FilterMode(Constant.FIELD_FORECASTTYPECODE, FILTER.IN, GetTypeCodes(typeCode)));
            filters.Add(new FilterMode(Constant.FIELD_REPORTTYPECODE, FILTER.DENGYU, ((int)reportType).ToString()));
            filters.Add(new FilterMode(Constant.FIELD_FORECASTVALUECODE, FILTER.DENGYU, ((int)valueType).ToString()));
            return filters;
        }

        private void LoadMacroData()
        {
            ReportType reportType = SelectedReportType;
            MongoAdapter.GetMacroViewData(
                GetMacroFilters(currentTypeCode, reportType, Common.ForecastValueType.ActualValue),
                GetMacroFilters(currentTypeCode, reportType, Common.ForecastValueType.Ave),
                new EmSocketClient.DelegateMgr.QueryHandle(ActionAfterGetMacroData));
        }

        private void ActionAfterGetMacroData(ResultData data)
        {
            if (data == null || data.Data == null) return;
            DataTable fact = data.Data.Tables["FactData"];
            DataTable fore = data.Data.Tables["ForeaData"];
            DataTable table = BuildMacroTable(fact, fore);
            BindMainTable(table);
        }

        /// <summary>
        /// 行=指标(按STR_PAIXU)，列=报告期：实际值各期在前，其后为预测值各期(标题加"E")；空值为"--"
        /// </summary>
        internal static DataTable BuildMacroTable(DataTable fact, DataTable fore)
        {
            DataTable table = new DataTable(Constant.Key_ForecastShouYe);
            table.Columns.Add("STR_INDEXCODE", typeof(string));
            table.Columns.Add("指标名称", typeof(string));
            SortedList<string, string> factTitles = new SortedList<string, string>();
            SortedList<string, string> foreTitles = new SortedList<string, string>();
            SortedList<string, DataRow> rows = new SortedList<string, DataRow>();
            List<KeyValuePair<DataRow, string>> cells = new List<KeyValuePair<DataRow, string>>();
            foreach (DataTable source in new DataTable[] { fact, fore })
            {
                if (source == null) continue;
                bool isForecast = source == fore;
                foreach (DataRow dr in source.Rows)
                {
                    string title = dr["STR_BAOGAOQI"].ToString() + (isForecast ? "E" : string.Empty);
                    if (isForecast) foreTitles[title] = title; else factTitles[title] = title;
                    cells.Add(new KeyValuePair<DataRow, string>(dr, title));
                }
            }
            foreach (string title in factTitles.Keys) table.Columns.Add(title, typeof(string));
            foreach (string title in foreTitles.Keys)
            {
                if (!table.Columns.Contains(title)) table.Columns.Add(title, typeof(string));
            }
            foreach (KeyValuePair<DataRow, string> cell in cells)
            {
                DataRow dr = cell.Key;
                string code = dr["STR_INDEXCODE"].ToString();
                string key = dr["STR_PAIXU"].ToString() + "|" + code;
                DataRow row;
                if (!rows.TryGetValue(key, out row))
                {
                    row = table.NewRow();
                    row["STR_INDEXCODE"] = code;
                    row["指标名称"] = dr["STR_ZHIBIAOMINGCHENG"];
                    rows.Add(key, row);
                }
                row[cell.Value] = dr["DEC_DATA"] == DBNull.Value ? string.Empty
                    : Convert.ToDouble(dr["DEC_DATA"]).ToString("F2");
            }
            foreach (DataRow row in rows.Values) table.Rows.Add(row);
            // 第0列为指标代码，DataCom 不替换它
            return DataCom.RepalceEmptyValue(table);
        }

        private void gridMain_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            string title = this.gridMain.Columns[e.ColumnIndex].Name;
            if (!title.EndsWith("E")) return;
            string indexCode = this.gridMain.Rows[e.RowIndex].Cells["STR_INDEXCODE"].Value.ToString();
            if (QueryDetailInfo != null)
            {
                QueryDetailInfo(title.TrimEnd('E'), indexCode);
            }
        }
        #endregion

        #region 宏观预测与证券市场
        private void ActionAfterGetMarketData(ResultData data)
        {
            if (data == null || data.Data == null || data.Data.Tables.Count == 0) return;
            DataTable source = data.Data.Tables[0];
            DataTable table = new DataTable(source.TableName);
            table.Columns.Add("STR_INDEXCODE", typeof(string));
            table.Columns.Add("指标名称", typeof(string));
            table.Columns.Add("公布次数", typeof(int));
            table.Columns.Add("高于预期", typeof(int));
            table.Columns.Add("低于预期", typeof(int));
            table.Columns.Add("等于预期", typeof(int));
            table.Columns.Add("平均涨跌幅(%)", typeof(string));
            foreach (DataRow dr in source.Rows)
            {
                table.Rows.Add(dr["STR_INDEXCODE"], dr["STR_ZHIBIAOMINGCHENG"], dr["INT_CISHU"], dr["INT_GAOYU"],
                    dr["INT_DIYU"], dr["INT_DENGYU"],
                    dr["DEC_ZHANGDIEFU"] == DBNull.Value ? Constant.Key_EmptyValue : Convert.ToDouble(dr["DEC_ZHANGDIEFU"]).ToString("F2"));
            }
            BindMainTable(table);
        }

        private void gridMain_SelectionChanged(object sender, EventArgs e)
        {
            if (this.gridMain.CurrentRow == null || this.gridMain.CurrentRow.Index < 0) return;
            DataGridViewRow row = this.gridMain.CurrentRow;
            List<FilterMode> filters = new List<FilterMode>();
            filters.Add(new FilterMode("STR_INDEXCODE", FILTER.DENGYU, row.Cells["STR_INDEXCODE"].Value.ToString()));
            this.detailGrid1.BindValueToGrid(filters, row.Cells["指标名称"].Value);
        }
        #endregion

        private void BindMainTable(DataTable table)
        {
            if (!this.IsHandleCreated || this.IsDisposed) return;
            try
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        this.gridMain.DataSource = table;
                        if (this.gridMain.Columns.Contains("STR_INDEXCODE"))
                        {
                            this.gridMain.Columns["STR_INDEXCODE"].Visible = false;
                        }
                        if (this.gridMain.Columns.Contains("指标名称"))
                        {
                            this.gridMain.Columns["指标名称"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            this.gridMain.Columns["指标名称"].Width = 200;
                        }
                        foreach (DataGridViewColumn col in this.gridMain.Columns)
                        {
                            col.SortMode = DataGridViewColumnSortMode.NotSortable;
                            if (col.Name.EndsWith("E")) col.DefaultCellStyle.ForeColor = Color.Blue;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex);
                    }
                }));
            }
            catch (InvalidOperationException)
            {
                // 控件已释放
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.splitContainer1 != null)
            {
                this.splitContainer1.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
