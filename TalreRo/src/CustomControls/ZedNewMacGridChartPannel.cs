/*
 * Builds a dashboard of ten groups in one scrollable chart control, where each group pairs a chart
 * with a table of economic indicators. The constructor calls InitGridChartData, which loads an
 * indicator table into _dataTable and a separate category table, then splits their rows in two
 * ways. InitChartInfos groups rows by indicator name for each series and merges each group's
 * series by date through BuildDaTaTable, while InitGridInfo groups rows by category. SetInfo then
 * joins the i-th series list, chart table and grid table into the i-th group and titles it, after
 * which both source tables are cleared and disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using EmGraph;
using EmGraph.EMChart;
using TalreRo.Business;
using TalreRo.Data;
using TalreRo.SpecialCommon;
using DataTableExtentions = TalreRo.Business.DataTableExtentions;

namespace TalreRo.CustomControls
{
    public sealed class ZedNewMacGridChartPannel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private EmGraph.EMChart.EMChart emChart;
        /// <summary>
        /// Raw indicator rows loaded by InitGridChartData. BuildDaTaTable also uses this table as
        /// the schema for empty results, so it must be loaded before InitChartInfos runs and stay
        /// alive until the chart tables are built.
        /// </summary>
        private DataTable _dataTable;

        /// <summary>
        /// Disposes the chart even when disposing is false. Any exception raised during disposal is
        /// logged and not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (emChart != null)
                {
                    emChart.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.emChart = new EmGraph.EMChart.EMChart();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.emChart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(862, 525);
            this.panel1.TabIndex = 0;
            this.panel1.HorizontalScroll.Enabled=false;
            this.panel1.HorizontalScroll.Visible=false;
            // 
            // emChart
            // 
            this.emChart.AllowCustomizeAxisAndTitle = true;
            this.emChart.Alpha = 0D;
            this.emChart.Beta = 0D;
            this.emChart.ChartType = EmGraph.ChartType.Line;
            this.emChart.DataTable = null;
            this.emChart.GridRatio = 0.3f;
            this.emChart.ifShowSourceFrom = false;
            this.emChart.IsAutoColorForSeries = true;
            this.emChart.IsChangeSelectPannelColor = false;
            this.emChart.IsCutomerShapZoomingWithChart = false;
            this.emChart.IsEnableHZoom = true;
            this.emChart.IsEnableVZoom = true;
            this.emChart.IsEnableWheelZoom = false;
            this.emChart.IsGridAutoColWith = true;
            this.emChart.IsGridAutoRowHeight = false;
            this.emChart.IsIgnoreMissingValue = true;
            this.emChart.IsInBiaxialStatus = false;
            this.emChart.IsLimitCustomerShapeInChartRect = false;
            this.emChart.IsLogarithmic = false;
            this.emChart.IsMultiSingleMapEnable = false;
            this.emChart.IsPieChartEnable = true;
            this.emChart.IsPieChartVisible = true;
            this.emChart.IsScientificNotation = false;
            this.emChart.IsSetNullValueToZero = false;
            this.emChart.IsSettingTitle = false;
            this.emChart.IsShowBorder = false;
            this.emChart.IsShowContextMenu = false;
            this.emChart.IsShowDoubleYAxis = false;
            this.emChart.IsShowFirstYAxis = true;
            this.emChart.IsShowGridLines = false;
            this.emChart.IsShowGridView = false;
            this.emChart.IsShowItemTip = false;
            this.emChart.IsShowItemTipWithRefresh = false;
            this.emChart.IsShowLegend = false;
            this.emChart.IsShowLegendCheckBox = true;
            this.emChart.IsShowMaxMinValue = false;
            this.emChart.IsShowMaxMinValueWithRefresh = false;
            this.emChart.IsShowPaneBorder = true;
            this.emChart.IsShowPointValues = true;
            this.emChart.IsShowToolbar = true;
            this.emChart.IsShowXAxisTile = true;
            this.emChart.IsShowY2AxisTitle = true;
            this.emChart.IsShowYAxisTile = true;
            this.emChart.IsUseSeriesType = false;
            this.emChart.IsUseSeriesTypeNotAffectOtherButton = false;
            this.emChart.IsZeroLine = true;
            this.emChart.LegendPosition = EmGraph.LegendPos.BottomCenter;
            this.emChart.Location = new System.Drawing.Point(0, 0);
            this.emChart.Name = "emChart";
            this.emChart.PaneColumnCount = 2;
            this.emChart.PaneLayout = EmGraph.PaneLayout.OneColTwoRow;
            this.emChart.PaneRowCount = 2;
            this.emChart.SeriesInfos = null;
            this.emChart.Size = new System.Drawing.Size(900, 1625);
            this.emChart.Sort = null;
            this.emChart.TabIndex = 1;
            this.emChart.XAxisColumnName = null;
            this.emChart.XAxisDataType = EmGraph.AxisType.TextType;
            this.emChart.XAxisFormat = null;
            this.emChart.XAxisFormatWithRefresh = null;
            this.emChart.Y2AxisColumnName = null;
            this.emChart.Y2AxisFormat = null;
            this.emChart.YAxisColumnName = null;
            this.emChart.YAxisDataType = EmGraph.AxisType.NormalType;
            this.emChart.YAxisFormat = null;
            // 
            // ZedNewMacGridChartPannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ZedNewMacGridChartPannel";
            this.Size = new System.Drawing.Size(862, 525);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public ZedNewMacGridChartPannel()
        {
            InitializeComponent();
            // Any exception during setup is logged, which can leave the control with only part
            // of its groups.
            try
            {
                this.Load += ZedNewMacGridChartPannel_Load;
                // Data is loaded and the ten groups are built here in the constructor, before the
                // Load event fires.
                InitGridChartData();
                emChart.IsEnableZoom = false;
                this.panel1.SizeChanged += this.panel1_SizeChanged;
                this.panel1.Click += this.panel1_Click;
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        private void panel1_Click(object sender,EventArgs e)
        {
            
        }

        /// <summary>
        /// Ties the chart's width to the panel's width while its height stays as set, for example
        /// 862 becomes 842. With AutoScroll on and horizontal scrolling disabled, the panel scrolls
        /// only vertically over the taller chart.
        /// </summary>
        private void panel1_SizeChanged(object sender, EventArgs e)
        {
            this.emChart.Width=this.panel1.Width-20;
        }

        /// <summary>
        /// Ignores its argument and reloads everything through InitGridChartData.
        /// </summary>
        private void InitData(object o)
        {
            InitGridChartData();
        }

        private void ZedNewMacGridChartPannel_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The order of these steps matters. _dataTable must be set before InitChartInfos, and both
        /// tables are released only after SetInfo has handed the per-group tables to the chart.
        /// </summary>
        public void InitGridChartData()
        {
            _dataTable = DataCache.QueryMAC_JJZBTB();

            List<DataTable> dts;
            var infos = InitChartInfos(out dts);
                //查询所有宏观其他数据
            List<DataTable> dtTom;
            // The returned table is the source of the grid rows, kept here only so it can be
            // cleared and disposed below.
            var dtGlobalOther = InitGridInfo(out dtTom);

            //初始化表格与图表

            SetInfo(infos, dts, dtTom);
            this.SuspendLayout();
            this.emChart.IsShowBorder = false;
            this.emChart.IsShowPaneBorder = false;
            this.emChart.IsChangeSelectPannelColor = true;
            this.ResumeLayout(false);
            // The per-group tables are separate copies made by CopyRows, so clearing and disposing
            // the source tables here leaves the chart's data in place.
            _dataTable.Clear();
            dtGlobalOther.Clear();
            CommonService.DisposeDataTable(_dataTable);
            CommonService.DisposeDataTable(dtGlobalOther);
        }

        public void DrawChart()
        {
            emChart.DrawGridChart();
        }

        #region 宏观判断

        /// <summary>
        /// Each index from 0 to 9 must refer to the same topic in infos, chartDt and GridDt.
        /// Otherwise a chart is shown next to another topic's table and under the wrong title. If
        /// any list has fewer than ten entries, the call throws.
        /// </summary>
        private void SetInfo(List<List<SeriesInfo>> infos, List<DataTable> chartDt, List<DataTable> GridDt)
        {

            // Switches the chart into grid-and-chart layout: the toolbar is off, the table view is
            // on, and groups are laid out in two rows.
            emChart.IsShowToolbar = false;
            emChart.IsShowGridView = true;
            emChart.PaneLayout = PaneLayout.GridChart;
            emChart.PaneRowCount = 2;

            emChart.GridChartInfos.Add(NewGridChartInfo(infos[0], chartDt[0], GridDt[0]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[1], chartDt[1], GridDt[1]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[2], chartDt[2], GridDt[2]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[3], chartDt[3], GridDt[3]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[4], chartDt[4], GridDt[4]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[5], chartDt[5], GridDt[5]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[6], chartDt[6], GridDt[6]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[7], chartDt[7], GridDt[7]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[8], chartDt[8], GridDt[8]));
            emChart.GridChartInfos.Add(NewGridChartInfo(infos[9], chartDt[9], GridDt[9]));
            // Titles are assigned by position after all ten groups have been added, so they follow
            // the order used in InitChartInfos and InitGridInfo.
            emChart.GridChartInfos[0].Title = "CPI/PPI";

            emChart.GridChartInfos[1].Title = "CPI同比增长";

            emChart.GridChartInfos[2].Title = "M1/M2/贷款余额增速";

            emChart.GridChartInfos[3].Title = "货币回笼/投放";

            emChart.GridChartInfos[4].Title = "存贷差与存贷比";

            emChart.GridChartInfos[5].Title = "固定资产投资增速";

            emChart.GridChartInfos[6].Title = "GDP同比增长";

            emChart.GridChartInfos[7].Title = "贸易顺逆差与外汇储备";

            emChart.GridChartInfos[8].Title = "人民币汇率";

            emChart.GridChartInfos[9].Title = "保险公司国债投资比例";

        }

        /// <summary>
        /// Splits the category table into ten row lists by an exact match on STR_LEIBIE. Rows whose
        /// category matches none of the ten strings are dropped. Each category must match exactly,
        /// so any difference in spelling leaves that group's table empty. The cast to string throws
        /// if the column holds DBNull.
        /// </summary>
        private static DataTable InitGridInfo(out List<DataTable> GridDt)
        {
            var GlobalGridOther = DataCache.QueryMAC_JJZBTB_TJ();

            var cpC = new List<DataRow>();
            var cpI = new List<DataRow>();

            var M1 = new List<DataRow>();

            var mb = new List<DataRow>();

            var kz = new List<DataRow>();

            var gdzb = new List<DataRow>();

            var gdp = new List<DataRow>();

            var hd = new List<DataRow>();

            var mrmb = new List<DataRow>();

            var bx = new List<DataRow>();

            // The if-else chain puts each row into at most one list.
            foreach (DataRow dr in GlobalGridOther.DataTableToArray())
            {
                if ((string)dr["STR_LEIBIE"] == "保险公司国债投资比例")
                {
                    bx.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "人民币汇率")
                {
                    mrmb.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "贸易顺差与外汇储备")
                {
                    hd.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "GDP同比增长")
                {
                    gdp.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "固定资产投资增速")
                {
                    gdzb.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "存贷差与存贷比变化")
                {
                    kz.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "货币回笼/投放")
                {
                    mb.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "M1/M2/贷款余额增速比较")
                {
                    M1.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "CPI同比增长")
                {
                    cpI.Add(dr);
                }
                else if ((string)dr["STR_LEIBIE"] == "CPI/PPI")
                {
                    cpC.Add(dr);
                }

            }

            // The tables are added in the same order as the series groups in InitChartInfos
            // (CPI/PPI first, insurance bond ratio last), so SetInfo can pair them by index.
            GridDt = new List<DataTable>();

            // Each list is turned into a table by CopyRows; a category without rows yields an
            // empty table with the source columns.
            GridDt.Add(CopyRows(cpC, GlobalGridOther));
            GridDt.Add(CopyRows(cpI, GlobalGridOther));
            GridDt.Add(CopyRows(M1, GlobalGridOther));
            GridDt.Add(CopyRows(mb, GlobalGridOther));
            GridDt.Add(CopyRows(kz, GlobalGridOther));
            GridDt.Add(CopyRows(gdzb, GlobalGridOther));
            GridDt.Add(CopyRows(gdp, GlobalGridOther));
            GridDt.Add(CopyRows(hd, GlobalGridOther));
            GridDt.Add(CopyRows(mrmb, GlobalGridOther));
            GridDt.Add(CopyRows(bx, GlobalGridOther));
            // The source is returned so the caller can clear and dispose it once the groups are
            // built.
            return GlobalGridOther;
        }

        /// <summary>
        /// CopyToDataTable throws on an empty sequence, so an empty list returns Clone of the
        /// schema instead: no rows, same columns.
        /// </summary>
        private static DataTable CopyRows(List<DataRow> rows, DataTable schema)
        {
            return rows.Count > 0 ? rows.ToArray().CopyToDataTable() : schema.Clone();
        }

        /// <summary>
        /// Builds ten series lists, one per group, and a matching chart table for each. Every
        /// legend name is also a dictionary key, so a series' legend both labels it and selects its
        /// rows. Rows are kept only when STR_NAME equals a legend exactly.
        /// </summary>
        private List<List<SeriesInfo>> InitChartInfos(out List<DataTable> chartDt)
        {
            //保存每个指标名称对应的数据
            var dictionary = new Dictionary<string, List<DataRow>>();
            //绘图控件布局
            var infos = new List<List<SeriesInfo>>();


            var infosInner = new List<SeriesInfo>();
            const string CPICPITongBi = "差值(%)";
            const string CPIPPI = "PPI(%)";
            const string CPI = "CPI(%)";
            // The first series becomes the first table in BuildDaTaTable, whose rows carry the key
            // the other series merge into. Here that is the difference series, drawn as bars.
            infosInner.Add(NewSeriesInfo(CPICPITongBi, ChartType.Bar));
            infosInner.Add(NewSeriesInfo(CPI));
            infosInner.Add(NewSeriesInfo(CPIPPI));
            infos.Add(infosInner);

            //第二个
            infosInner = new List<SeriesInfo>();
            // The trailing space keeps this key distinct from the first group's CPI key. Only rows
            // whose STR_NAME includes that space are charted here.
            const string CPIMonth = "CPI(%) ";
            const string CPI_IS_FOOD_YEAR = "CPI:非食品(%)"; //非食品价格当月同比
            const string CPI_FOOD_YEAR = "CPI:食品(%)"; //食品价格当月同比
            infosInner.Add(NewSeriesInfo(CPIMonth));
            infosInner.Add(NewSeriesInfo(CPI_IS_FOOD_YEAR));
            infosInner.Add(NewSeriesInfo(CPI_FOOD_YEAR));
            infos.Add(infosInner);

            //第三个
            infosInner = new List<SeriesInfo>();
            const string M0_2_DEPSTCKTO = "贷款余额增速(%)";
            const string M0_2_CURRMO = "M1增速(%)";
            const string M0_2_SPLIBTY_MO = "M2增速(%)";
            infosInner.Add(NewSeriesInfo(M0_2_DEPSTCKTO));
            infosInner.Add(NewSeriesInfo(M0_2_CURRMO));
            infosInner.Add(NewSeriesInfo(M0_2_SPLIBTY_MO));
            infos.Add(infosInner);

            //第四个
            infosInner = new List<SeriesInfo>();
            const string M0_2_CTBK = "货币回笼与投放(亿元)";
            infosInner.Add(NewSeriesInfo(M0_2_CTBK, ChartType.Bar));
            infos.Add(infosInner);

            //第五个
            infosInner = new List<SeriesInfo>();
            const string D_L_CZ = "存贷差(亿元)";
            const string D_L_CZB = "存贷比(%)";
            infosInner.Add(NewSeriesInfo(D_L_CZ, ChartType.Bar));
            // true places the second series on the right-hand Y2 axis, so a ratio in percent is
            // not scaled against amounts in hundreds of millions of yuan.
            infosInner.Add(NewSeriesInfo(D_L_CZB, ChartType.Line, true));
            infos.Add(infosInner);

            //第六个
            infosInner = new List<SeriesInfo>();
            const string DEC_ZZ = "固定资产投资增速(%)";
            infosInner.Add(NewSeriesInfo(DEC_ZZ));
            infos.Add(infosInner);

            //第七个
            infosInner = new List<SeriesInfo>();
            const string GDP = "GDP同比增长(%)";
            infosInner.Add(NewSeriesInfo(GDP));
            infos.Add(infosInner);

            //第八个
            infosInner = new List<SeriesInfo>();
            const string CE = "贸易顺差(亿美元)";
            const string WHCB = "外汇储备(亿美元)";
            infosInner.Add(NewSeriesInfo(CE, ChartType.Bar));
            infosInner.Add(NewSeriesInfo(WHCB, ChartType.Line, true));
            infos.Add(infosInner);

            //第九个
            infosInner = new List<SeriesInfo>();
            const string USD_CNY = "美元兑人民币(元/美元)";
            infosInner.Add(NewSeriesInfo(USD_CNY));
            infos.Add(infosInner);

            //第十个
            infosInner = new List<SeriesInfo>();
            const string SBI_INVST_PREF_GOVBDZB = "国债占比(%)";
            const string SBI_INVST_PREF_TMDPZB = "存款占比(%)";
            infosInner.Add(NewSeriesInfo(SBI_INVST_PREF_GOVBDZB));
            infosInner.Add(NewSeriesInfo(SBI_INVST_PREF_TMDPZB));
            infos.Add(infosInner);


            // Every legend used above needs a key here. Otherwise BuildDaTaTable's dictionary
            // lookup throws KeyNotFoundException.
            dictionary[CPI] = new List<DataRow>();
            dictionary[CPIPPI] = new List<DataRow>();
            dictionary[CPICPITongBi] = new List<DataRow>();
            dictionary[CPIMonth] = new List<DataRow>();
            dictionary[CPI_IS_FOOD_YEAR] = new List<DataRow>();
            dictionary[CPI_FOOD_YEAR] = new List<DataRow>();
            dictionary[M0_2_DEPSTCKTO] = new List<DataRow>();
            dictionary[M0_2_CURRMO] = new List<DataRow>();
            dictionary[M0_2_SPLIBTY_MO] = new List<DataRow>();
            dictionary[M0_2_CTBK] = new List<DataRow>();

            dictionary[D_L_CZ] = new List<DataRow>();
            dictionary[D_L_CZB] = new List<DataRow>();

            dictionary[DEC_ZZ] = new List<DataRow>();
            dictionary[GDP] = new List<DataRow>();
            dictionary[CE] = new List<DataRow>();
            dictionary[WHCB] = new List<DataRow>();
            dictionary[USD_CNY] = new List<DataRow>();
            dictionary[SBI_INVST_PREF_GOVBDZB] = new List<DataRow>();
            dictionary[SBI_INVST_PREF_TMDPZB] = new List<DataRow>();
            string indicateName;
            // Indicator names that are not dictionary keys are skipped. The cast throws if
            // STR_NAME is DBNull.
            foreach(DataRow dr in _dataTable.DataTableToArray())
            {
                indicateName = (string)dr["STR_NAME"];
                if (dictionary.ContainsKey(indicateName))
                {
                    dictionary[indicateName].Add(dr);
                }
            }

            chartDt = new List<DataTable>();

            // One chart table per group, in the same index order as infos.
            chartDt.Add(BuildDaTaTable(infos[0], dictionary));

            chartDt.Add(BuildDaTaTable(infos[1], dictionary));

            chartDt.Add(BuildDaTaTable(infos[2], dictionary));

            chartDt.Add(BuildDaTaTable(infos[3], dictionary));

            chartDt.Add(BuildDaTaTable(infos[4], dictionary));

            chartDt.Add(BuildDaTaTable(infos[5], dictionary));

            chartDt.Add(BuildDaTaTable(infos[6], dictionary));

            chartDt.Add(BuildDaTaTable(infos[7], dictionary));

            chartDt.Add(BuildDaTaTable(infos[8], dictionary));

            chartDt.Add(BuildDaTaTable(infos[9], dictionary));


            return infos;
        }

        public SeriesInfo NewSeriesInfo(string legendName)
        {
            return NewSeriesInfo(legendName, ChartType.Line);
        }

        public SeriesInfo NewSeriesInfo(string legendName, ChartType t)
        {
            return NewSeriesInfo(legendName, t, false);
        }

        /// <summary>
        /// Every series plots DEC_ZUIXIN against DAT_DATE. The Y field may later be renamed by
        /// BuildDaTaTable when the series is merged as a second or third series.
        /// </summary>
        public SeriesInfo NewSeriesInfo(string legendName, ChartType t, bool isRight)
        {
            return new SeriesInfo
            {
                XAxisFiledName = "DAT_DATE",
                YAxisFiledName = "DEC_ZUIXIN",
                LegendName = legendName,
                IsY2Axis = isRight,
                ChartType = t
            };
        }

        /// <summary>
        /// Each group uses a date X axis shown as year and month, and carries its own chart rows
        /// and grid rows.
        /// </summary>
        public GridChartInfo NewGridChartInfo(List<SeriesInfo> info, DataTable chartData, DataTable gridData)
        {
            var ret = new GridChartInfo();
            ret.XAxisDataType = EmGraph.AxisType.DateType;
            ret.XAxisDataFormat="yyyy-MM";
            ret.SeriesInfos = info;
            ret.GridData = gridData;
            ret.ChartData = chartData;
            NewColum(ret);
            return ret;
        }


        /// <summary>
        /// Defines the table's five columns: name, latest period, latest value, year-on-year and
        /// month-on-month. The three numeric columns are centred and shown with two decimals, for
        /// example 3.14159 becomes 3.14.
        /// </summary>
        public void NewColum(GridChartInfo info)
        {
            var columns = new List<Column>();
            var c = new Column("STR_NAME");
            c.Caption = "指标名称";
            columns.Add(c);
            c = new Column("DAT_DATE");
            c.Caption = "最新报告期";
            c.CellType = EmGraph.DataType.TypeDate;
            c.CellFormat="yyyy-MM";
            columns.Add(c);
            c = new Column("DEC_ZUIXIN");
            c.CellType = EmGraph.DataType.TypeDouble;
            c.CellAlign=AlignH.CENTER;
            c.CellFormat="F2";
            c.Caption="最新值";
            columns.Add(c);
            c = new Column("DEC_TB");
            c.CellType = EmGraph.DataType.TypeDouble;
            c.Caption="同比(%)";
            c.CellAlign = AlignH.CENTER;
            c.CellFormat = "F2";
            columns.Add(c);
            c = new Column("DEC_HB");
            c.CellType = EmGraph.DataType.TypeDouble;
            c.Caption="环比(%)";
            c.CellAlign = AlignH.CENTER;
            c.CellFormat = "F2";
            columns.Add(c);
            info.Columns = columns;
        }

        /// <summary>
        /// Merges up to three series into one table keyed by date. The first series keeps
        /// DEC_ZUIXIN. Any second or third series is renamed to DEC_ZUIXIN_ plus its legend, so for
        /// example a PPI row dated the same month as a first-series row lands in that row under
        /// DEC_ZUIXIN_PPI(%). Any series past the third is ignored. The method returns null only
        /// when the first legend is empty.
        /// </summary>
        public DataTable BuildDaTaTable(List<SeriesInfo> Series, Dictionary<string, List<DataRow>> dictionary)
        {
            var firstRows = string.IsNullOrEmpty(Series[0].LegendName) ? null : dictionary[Series[0].LegendName];
            List<DataRow> secondRows = null;
            if (Series.Count > 1)
            {
                secondRows = string.IsNullOrEmpty(Series[1].LegendName) ? null : dictionary[Series[1].LegendName];
            }
            List<DataRow> thirdRows = null;
            if (Series.Count > 2)
            {
                thirdRows = string.IsNullOrEmpty(Series[2].LegendName) ? null : dictionary[Series[2].LegendName];
            }
            DataTable zero = null;
            if (firstRows != null)
            {
                zero = CopyRows(firstRows, _dataTable);
                try
                {
                    // Setting a primary key throws if DAT_DATE holds duplicate dates. In that case
                    // the key falls back to the pair DAT_DATE and ID.
                    zero.PrimaryKey = new[] { zero.Columns["DAT_DATE"] };
                }
                catch
                {
                    zero.PrimaryKey = new[] { zero.Columns["DAT_DATE"], zero.Columns["ID"] };
                }
                if (secondRows != null)
                {
                    var second = CopyRows(secondRows, _dataTable);
                    string newName = Series[1].YAxisFiledName + "_" + Series[1].LegendName;
                    // The column is renamed before merging so its values do not overwrite the
                    // first series' DEC_ZUIXIN. The SeriesInfo is updated to match, and this
                    // changes the caller's object as well.
                    second.Columns[Series[1].YAxisFiledName].ColumnName = newName;
                    Series[1].YAxisFiledName = newName;
                    try
                    {
                        zero.PrimaryKey = new[] { zero.Columns["DAT_DATE"] };
                    }
                    catch
                    {
                        zero.PrimaryKey = new[] { zero.Columns["DAT_DATE"], zero.Columns["ID"] };
                    }
                    // Merge adds the renamed column to zero. Incoming rows whose key matches an
                    // existing row fill in that row's new column, and unmatched rows are added as
                    // new rows.
                    zero.Merge(second);
                    second.Clear();
                }
                if (thirdRows != null)
                {
                    var second = CopyRows(thirdRows, _dataTable);
                    string newName = Series[2].YAxisFiledName + "_" + Series[2].LegendName;
                    second.Columns[Series[2].YAxisFiledName].ColumnName = newName;
                    Series[2].YAxisFiledName = newName;
                    try
                    {
                        second.PrimaryKey = new[] { second.Columns["DAT_DATE"] };
                    }
                    catch
                    {
                        second.PrimaryKey = new[] { second.Columns["DAT_DATE"], second.Columns["ID"] };
                    }
                    zero.Merge(second);
                    second.Clear();
                }
                // Marks every merged row as unchanged before the table is handed to the chart.
                zero.AcceptChanges();
                return zero;
            }
            return null;
        }

        #endregion

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        #region public properties
        public int LayoutWidth
        {
            set
            {
            }
        }
        #endregion

        /// <summary>
        /// The panel's charts.
        /// </summary>
        public List<EmGraph.EMChart.EMChart> EMChartList
        {
            // Each read creates a new list holding the one chart.
            get { return new List<EmGraph.EMChart.EMChart> { emChart }; }
        }
    }
}
