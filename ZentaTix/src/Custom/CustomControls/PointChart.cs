/*
 * A user control with two tab pages, each holding a bubble chart drawn from TotalSource, a table
 * with one row per index carrying INDEXNAME and the FR, Beta and AveRR columns. When the control
 * loads with a non-empty source, it queues DrawCharts on its UI thread. DrawCharts refuses to draw
 * if any of those three values is not a number. Otherwise, for each chart it reshapes the source
 * with GetPointChartTable and places the chart on the matching tab. Chart 0 takes its x values
 * from FR and chart 1 from Beta, and both plot AveRR on y.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraEditors;
using LanraVel;
using EmGraph;
using EmGraph.EMChart;
using ZentaTix.Utility;

namespace ZentaTix.Custom.CustomControls
{
    public partial class PointChart : UserControl
    {
        public EMChart CurrChart
        {
            get
            {
                // The array order matches the tab order, so tab 0 returns _chart0 and tab 1
                // returns _chart1.
                var _chartArray = new EMChart[] { _chart0, _chart1 };
                return _chartArray[xtraTabControl1.SelectedTabPageIndex];
            }
        }
        /// <summary>
        /// 当前选中的页面索引，以0开始
        /// </summary>
        public int SelectTabIndex
        {
            get { return xtraTabControl1.SelectedTabPageIndex; }
        }

        /// <summary>
        /// Both charts are created once and reused. Each redraw clears their series and puts them
        /// back onto the tab pages.
        /// </summary>
        EMChart _chart0 = new EMChart();
        EMChart _chart1 = new EMChart();

        public PointChart()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every column of the reshaped table uses this type, so the numeric AveRR values are
        /// stored as text.
        /// </summary>
        private static readonly Type StrType = typeof(string);

        public DataTable TotalSource
        {
            get { return cd; }
            set { cd = value; }
        }

        private DataTable cd;

        /// <summary>
        /// 异步初始化散点图
        /// </summary>
        private void AsyncInitChart()
        {
            // DrawPointCharts runs on a thread-pool thread and posts DrawCharts back to this
            // control's thread with Control.BeginInvoke.
            new MethodInvoker(DrawPointCharts).BeginInvoke(null, null);
        }


        /// <summary>
        /// 绘制两个指标的散点图
        /// </summary>
        public void DrawPointCharts()
        {
            // Charts and tab pages are UI controls, so drawing must run on the thread that owns
            // this control; it is queued there, so a grid raising its row-count change while it is
            // being rebound draws the source that is assigned right after.
            if (this.InvokeRequired || this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(DrawCharts));
            }
            else
            {
                DrawCharts();
            }
        }

        /// <summary>
        /// 返回第一个，收益风险比散点图的表结构
        /// </summary>
        /// <param name="orginalSource">指标收益率信息表</param>
        /// <returns></returns>
        private DataTable GetPointChartTable(DataTable orginalSource, int chartIndex)
        {
            // This equals the column count of the reshaped table: one x column plus one column per
            // source row.
            int count = orginalSource.Rows.Count + 1;
            //第一列的标题
            string xAxisCape = ConstValues.PointChartAxesXCaptions[chartIndex];
            //用于获取纵横坐标值的列名
            string xAxisColumnName = chartIndex == 0 ? CustomQueryHelper.Constant.ColFR : CustomQueryHelper.Constant.ColBeta;
            //构造数据表
            DataTable table = new DataTable();
            table.Columns.Add(xAxisCape, StrType);

            for (int i = 0; i < count - 1; i++)
            {
                var currIndex = orginalSource.Rows[i]["INDEXNAME"].ToString();
                // If an INDEXNAME repeats or equals the x caption, DataTable throws
                // DuplicateNameException. DrawCharts catches and logs it, and that chart and any
                // later ones are not drawn.
                table.Columns.Add(currIndex, StrType);
            }
            //填充数据
            for (int i = 0; i < orginalSource.Rows.Count; i++)
            {
                DataRow row = table.NewRow();
                row[0] = orginalSource.Rows[i][xAxisColumnName].ToString();
                table.Rows.Add(row);
            }
            //填充数值
            for (int i = 0; i < orginalSource.Rows.Count; i++)
            {
                // Only the diagonal is filled, so each index becomes its own series with one
                // point. For example, with rows A (FR 1.2, AveRR 5) and B (FR 0.8, AveRR 3), the
                // rows become ["1.2","5",null] and ["0.8",null,"3"].
                table.Rows[i][i + 1] = orginalSource.Rows[i][CustomQueryHelper.Constant.ColAveRR];
            }

            return table;
        }
        /// <summary>
        /// 开始绘图
        /// </summary>
        private void DrawCharts()
        {
            var _chartArray = new EMChart[] { _chart0, _chart1 };
            int chartNum = _chartArray.Length;
            //判断数据源中的指标值是否为非数字，如果是则报错
            bool isDigit = true;
            // TotalSource must be non-null here, because this check runs before the try. An empty
            // table passes and draws empty charts, but PointChart_Load never calls this for an
            // empty table.
            foreach (DataRow item in TotalSource.Rows)
            {
                double digitTemp;
                // The && chain short-circuits, so once one value fails, no further cells are
                // parsed. A cell that parses to NaN is rejected as well.
                isDigit = isDigit && double.TryParse(item[CustomQueryHelper.Constant.ColFR].ToString(), out digitTemp) && !double.IsNaN(digitTemp);
                isDigit = isDigit && double.TryParse(item[CustomQueryHelper.Constant.ColBeta].ToString(), out digitTemp) && !double.IsNaN(digitTemp);
                isDigit = isDigit && double.TryParse(item[CustomQueryHelper.Constant.ColAveRR].ToString(), out digitTemp) && !double.IsNaN(digitTemp);
            }
            if (!isDigit)
            {
                // The method returns before any chart is touched, so the previous drawings stay on
                // screen.
                MessageBox.Show("指标值非数字，无法绘图！");
                return;
            }
            try
            { 
                for (int i = 0; i < chartNum; i++)
                {
                    EMChart chart = _chartArray[i];
                    // Old series are cleared first, so a redraw replaces the earlier data instead
                    // of adding to it.
                    if (chart.SeriesInfos != null && chart.SeriesInfos.Count > 0)
                        chart.SeriesInfos.Clear();

                    DataTable Souce = GetPointChartTable(TotalSource, i);
                    chart.XAxisDataType = AxisType.String;
                    chart.Dock = DockStyle.Fill;
                    chart.ChartType = ChartType.BubbleChart;
                    chart.XAxisFiledName = Souce.Columns[0].ColumnName;
                    chart.XAxisColumnName = Souce.Columns[0].ColumnName;
                    chart.YAxisColumnName = "期间平均收益率[%]";
                    chart.ChartTitle.IsVisible = false;
                    chart.IsShowLegend = true;
                    chart.IsShowLegendCheckBox = false;
                    chart.IsShowXAxisTile = true;
                    chart.IsShowYAxisTile = true;
                    chart.LegendPosition = LegendPos.Right;
                    chart.IsShowToolbar = false;

                    chart.DrawChart(Souce);

                    // The tab page is emptied before the chart is added, so each page only ever
                    // holds its one chart.
                    this.xtraTabControl1.TabPages[i].Controls.Clear();
                    this.xtraTabControl1.TabPages[i].Controls.Add(chart);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message.
                ModuleLoggerHelper.WriteClientErrorLog(ex);
            }
        }

        private void PointChart_Load(object sender, EventArgs e)
        {
            // The setter of TotalSource does not draw anything, so a source assigned after Load is
            // drawn only when DrawPointCharts is called.
            if (TotalSource == null || TotalSource.Rows.Count == 0)
                return;

            AsyncInitChart();
        }
    }
}
