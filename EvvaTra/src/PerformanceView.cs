using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DorsaTec;
using LanraVel;
using CyriTo;

namespace EvvaTra
{
    /// <summary>
    /// 企业绩效评价：标准值(所选行业各指标在各年、各企业规模、各值类型下的标准值)与对比分析(所选级别的行业逐年对比，
    /// 可加同比变动)两张分栏表；参数由 SetStandardParameter / SetContrastParameter 设置。
    /// 数据源 IND_EB_ASSESSVALUE；行业树与指标名称在 mdata\EvvaTra 下的 XML 文件中
    /// </summary>
    public class PerformanceView : ControlBase
    {
        private const string SourceName = "IND_EB_ASSESSVALUE";
        private readonly PerformanceBLL _bll = new PerformanceBLL();
        private readonly DataQuery _query = new DataQuery();
        private readonly SetStandardParameter _standardParameter = new SetStandardParameter();
        private readonly SetContrastParameter _contrastParameter = new SetContrastParameter();
        private TabControl tabControl1;
        private TreeView treeIndustry;
        private GridControl gridStandard;
        private BandedGridView viewStandard;
        private GridControl gridContrast;
        private BandedGridView viewContrast;
        private Label lblStandard;
        private Label lblContrast;
        private DataTable _industries;
        private bool _loaded;

        public PerformanceView()
        {
            InitializeComponent();
            this.LoadIn += new EventHandler(PerformanceView_LoadIn);
        }

        /// <summary>标准值表(行=指标)</summary>
        public DataTable StandardTable { get { return this.gridStandard.DataSource as DataTable; } }

        /// <summary>对比表(行=行业/规模/值类型)</summary>
        public DataTable ContrastTable { get { return this.gridContrast.DataSource as DataTable; } }


        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabControl1.Dock = DockStyle.Fill;
            TabPage pageStandard = new TabPage("标准值");
            TabPage pageContrast = new TabPage("对比分析");
            this.treeIndustry = new TreeView();
            this.treeIndustry.Dock = DockStyle.Left;
            this.treeIndustry.Width = 200;
            this.treeIndustry.HideSelection = false;
            this.treeIndustry.AfterSelect += new TreeViewEventHandler(treeIndustry_AfterSelect);
            this.gridStandard = new GridControl();
            this.viewStandard = new BandedGridView(this.gridStandard);
            this.gridStandard.MainView = this.viewStandard;
            this.gridStandard.Dock = DockStyle.Fill;
            this.viewStandard.OptionsView.ShowGroupPanel = false;
            this.viewStandard.OptionsBehavior.Editable = false;
            this.lblStandard = NewBar("设置参数", new EventHandler(btnStandard_Click), pageStandard);
            pageStandard.Controls.Add(this.gridStandard);
            pageStandard.Controls.Add(this.treeIndustry);
            pageStandard.Controls.SetChildIndex(this.gridStandard, 0);
            this.gridContrast = new GridControl();
            this.viewContrast = new BandedGridView(this.gridContrast);
            this.gridContrast.MainView = this.viewContrast;
            this.gridContrast.Dock = DockStyle.Fill;
            this.viewContrast.OptionsView.ShowGroupPanel = false;
            this.viewContrast.OptionsBehavior.Editable = false;
            this.lblContrast = NewBar("设置参数", new EventHandler(btnContrast_Click), pageContrast);
            pageContrast.Controls.Add(this.gridContrast);
            pageContrast.Controls.SetChildIndex(this.gridContrast, 0);
            this.tabControl1.TabPages.Add(pageStandard);
            this.tabControl1.TabPages.Add(pageContrast);
            this.Controls.Add(this.tabControl1);
            this.Name = "PerformanceView";
            this.Size = new Size(900, 540);
        }

        private Label NewBar(string buttonText, EventHandler click, TabPage page)
        {
            Panel bar = new Panel();
            bar.Dock = DockStyle.Top;
            bar.Height = 30;
            DevExpress.XtraEditors.SimpleButton button = new DevExpress.XtraEditors.SimpleButton();
            button.Text = buttonText;
            button.Location = new Point(4, 3);
            button.Size = new Size(80, 24);
            button.Click += click;
            Label label = new Label();
            label.Location = new Point(90, 8);
            label.AutoSize = true;
            bar.Controls.Add(button);
            bar.Controls.Add(label);
            page.Controls.Add(bar);
            return label;
        }

        private static string DataFile(string name)
        {
            return Path.Combine(Path.Combine(ServiceHelper.GetService<IApp>().MdataDir, "EvvaTra"), name);
        }

        private void PerformanceView_LoadIn(object sender, EventArgs e)
        {
            if (_loaded) return;
            _loaded = true;
            _bll.AddStandardIndexNames(DataFile("StandardIndex.xml"));
            _bll.AddConstratIndexNames(DataFile("ContrastIndex.xml"));
            _bll.AddConstratTBIndexNames(DataFile("ContrastTBIndex.xml"));
            DataSet tree = _bll.GetTreeData(DataFile("IndustryTree.xml"));
            _industries = tree.Tables.Count > 0 ? tree.Tables[0] : new DataTable();
            FillTree();
            // 年份范围取自数据
            DataTransmission dt = new DataTransmission();
            dt.DataSource = SourceName;
            dt.Fields = new string[] { "DAT_DATE" };
            DataTable dates = null;
            try
            {
                dates = _query.Query(new List<DataTransmission> { dt }).Tables[0];
            }
            catch (Exception ex)
            {
                LogWriter.Write("企业绩效评价", ex.Message, LogScope.Error);
            }
            _bll.SetParameters(_standardParameter, _contrastParameter, dates);
            _standardParameter.StartDate = _bll.StartDate;
            _contrastParameter.StartDate = Math.Max(_bll.StartDate, _bll.EndDate - 2);
            ShowContrast();
            if (this.treeIndustry.Nodes.Count > 0) this.treeIndustry.SelectedNode = this.treeIndustry.Nodes[0];
        }

        private void FillTree()
        {
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            foreach (DataRow row in _industries.Rows)
            {
                TreeNode node = new TreeNode(row["STR_INDUSTRYNAME"].ToString());
                node.Tag = row["STR_INDUSTRYCODE"].ToString();
                nodes[node.Tag.ToString()] = node;
                TreeNode parent;
                if (nodes.TryGetValue(row["STR_PARENTCODE"].ToString(), out parent)) parent.Nodes.Add(node);
                else this.treeIndustry.Nodes.Add(node);
            }
            this.treeIndustry.ExpandAll();
        }

        private void btnStandard_Click(object sender, EventArgs e)
        {
            if (_standardParameter.ShowDialog(this) == DialogResult.OK && this.treeIndustry.SelectedNode != null)
            {
                ShowStandard(this.treeIndustry.SelectedNode.Tag.ToString(), this.treeIndustry.SelectedNode.Text);
            }
        }

        private void btnContrast_Click(object sender, EventArgs e)
        {
            if (_contrastParameter.ShowDialog(this) == DialogResult.OK)
            {
                ShowContrast();
            }
        }

        private void treeIndustry_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null) ShowStandard(e.Node.Tag.ToString(), e.Node.Text);
        }

        private DataTable QuerySource(List<Expression> filters, int startDate, int endDate)
        {
            filters.Add(Expression.Ge("DAT_DATE", new DateTime(startDate, 1, 1)));
            filters.Add(Expression.Le("DAT_DATE", new DateTime(endDate, 12, 31)));
            DataTransmission dt = new DataTransmission();
            dt.DataSource = SourceName;
            dt.Filters = filters;
            dt.Orders = new List<Order> { new Order("STR_INDUSTRYCODE", true), new Order("DAT_DATE", false) };
            return _query.Query(new List<DataTransmission> { dt }).Tables[0];
        }

        private static object[] Values(Dictionary<string, string>.ValueCollection values)
        {
            return new List<string>(values).ToArray();
        }

        /// <summary>
        /// 标准值：列按 年 > 企业规模 > 值类型 分栏，行为各指标
        /// </summary>
        internal void ShowStandard(string industryCode, string industryName)
        {
            SetStandardParameter p = _standardParameter;
            DataTable structure = _bll.GetTableStruct(industryName, p.StartDate, p.EndDate, p.IndustryScaleDatas, p.ValueDatas);
            this.viewStandard.Bands.Clear();
            this.viewStandard.Columns.Clear();
            GridBand first = this.viewStandard.Bands.AddBand("指标");
            AddColumn(first, structure.Columns[0].ColumnName, industryName, 180);
            for (int year = p.EndDate; year >= p.StartDate; year--)
            {
                GridBand yearBand = this.viewStandard.Bands.AddBand(year.ToString());
                foreach (string scale in p.IndustryScaleDatas.Values)
                {
                    GridBand scaleBand = yearBand.Children.AddBand(scale);
                    foreach (string valueType in p.ValueDatas.Values)
                    {
                        AddColumn(scaleBand, string.Format("{2}-{1}-{0}", valueType, scale, year), valueType, 60);
                    }
                }
            }
            try
            {
                List<Expression> filters = new List<Expression>();
                filters.Add(Expression.Eq("STR_INDUSTRYCODE", industryCode));
                filters.Add(Expression.In("STR_SCALE", Values(p.IndustryScaleDatas.Values)));
                filters.Add(Expression.In("STR_VALUETYPE", Values(p.ValueDatas.Values)));
                DataTable source = QuerySource(filters, p.StartDate, p.EndDate);
                DataTable result = _bll.GetDatasForStandard(source, _bll.GetFirstColumnDataForView(this.viewStandard));
                this.gridStandard.DataSource = result;
                this.lblStandard.Text = string.Format("{0}  {1}-{2}年  {3}条数据", industryName, p.StartDate, p.EndDate, source.Rows.Count);
            }
            catch (Exception ex)
            {
                LogWriter.Write("企业绩效评价", ex.Message, LogScope.Error);
                this.lblStandard.Text = "数据获取失败";
            }
        }

        /// <summary>
        /// 对比分析：所选级别、规模、值类型的行业逐行，列按指标分栏、每栏各年(及同比变动)
        /// </summary>
        internal void ShowContrast()
        {
            SetContrastParameter p = _contrastParameter;
            List<string> columns = _bll.GetTableColumns(p);
            DataTable table = new DataTable();
            foreach (string column in columns) table.Columns.Add(column);
            try
            {
                List<Expression> filters = new List<Expression>();
                filters.Add(Expression.In("STR_LEVEL", new List<string>(p.LevelDatas.Keys).ToArray()));
                filters.Add(Expression.In("STR_SCALECODE", Values(p.IndustryScaleDatas.Values)));
                filters.Add(Expression.In("DEC_VALUETYPECODE", Values(p.ValueDatas.Values)));
                DataTable source = QuerySource(filters, p.StartDate, p.EndDate);
                Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
                foreach (DataRow src in source.Rows)
                {
                    string key = src["STR_INDUSTRYCODE"] + "|" + src["STR_SCALECODE"] + "|" + src["DEC_VALUETYPECODE"];
                    DataRow row;
                    if (!rows.TryGetValue(key, out row))
                    {
                        row = table.NewRow();
                        foreach (string id in ConstValues.IdentifyColumns) row[id] = src[id];
                        rows.Add(key, row);
                        table.Rows.Add(row);
                    }
                    int year = Convert.ToDateTime(src["DAT_DATE"]).Year;
                    foreach (DataColumn col in source.Columns)
                    {
                        string name = year + col.ColumnName;
                        if (table.Columns.Contains(name) && src[col] != DBNull.Value)
                            row[name] = Convert.ToDecimal(src[col]).ToString("#0.00");
                    }
                }
                this.lblContrast.Text = string.Format("{0}-{1}年  {2}行{3}", p.StartDate, p.EndDate, table.Rows.Count, p.IsContrast ? "  含同比变动" : string.Empty);
            }
            catch (Exception ex)
            {
                LogWriter.Write("企业绩效评价", ex.Message, LogScope.Error);
                this.lblContrast.Text = "数据获取失败";
            }
            BuildContrastBands(p);
            this.gridContrast.DataSource = table;
        }

        private void BuildContrastBands(SetContrastParameter p)
        {
            this.viewContrast.Bands.Clear();
            this.viewContrast.Columns.Clear();
            GridBand idBand = this.viewContrast.Bands.AddBand("行业");
            AddColumn(idBand, "STR_INDUSTRYCODE", "行业代码", 70);
            AddColumn(idBand, "STR_INDUSTRYNAME", "行业名称", 120);
            AddColumn(idBand, "STR_SCALE", "企业规模", 70);
            AddColumn(idBand, "STR_VALUETYPE", "值类型", 60);
            AddIndexBands(_bll.ContrastIndexNames, string.Empty, p);
            if (p.IsContrast)
            {
                AddIndexBands(_bll.ContrastTBIndexNames, "TB", p);
            }
        }

        private void AddIndexBands(Dictionary<string, string> names, string suffix, SetContrastParameter p)
        {
            foreach (KeyValuePair<string, string> item in names)
            {
                string field = item.Key.EndsWith(suffix) ? item.Key : item.Key + suffix;
                GridBand band = this.viewContrast.Bands.AddBand(item.Value);
                for (int year = p.EndDate; year >= p.StartDate; year--)
                {
                    AddColumn(band, year + field, year.ToString(), 60);
                }
            }
        }

        private void AddColumn(GridBand band, string fieldName, string caption, int width)
        {
            BandedGridColumn column = new BandedGridColumn();
            column.FieldName = fieldName;
            column.Caption = caption;
            column.Width = width;
            column.Visible = true;
            column.OptionsColumn.AllowEdit = false;
            band.View.Columns.Add(column);
            band.Columns.Add(column);
        }
    }
}
