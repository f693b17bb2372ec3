/*
 * A WinForms user control that plots one indicator column of a DataTable against a date column on
 * an EMChart, with a right-hand panel for picking the indicator and chart options. Callers set
 * Indicators, IndicatorSelectIndex, TotalSource and XColumnNames, either through the constructor
 * or through the properties. The Load event defers to AsyncLoad, which fills the indicator list
 * and calls InitialChart. InitialChart projects TotalSource down to two columns through
 * GetCurrentSeriesDataSourece and binds that table to the chart. Changing the indicator or the
 * chart type rebuilds the chart, while the display check boxes only flip chart flags and redraw
 * the data already bound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using EmGraph;
using ZentaTix.Models;
using ZentaTix.Utility;

namespace ZentaTix.Custom.CustomControls
{
    /// <summary>
    ///图表分析展示控件
    /// </summary>
    public class IndexAnalysisChart : XtraUserControl
    {
        #region 私有字段

        /// <summary>
        /// Name given to the X column of every projected table, so the chart's X field name stays
        /// the same whatever the source column is called.
        /// </summary>
        private const string XFieldName = "截至日期";

        private System.ComponentModel.IContainer components = null;
        private DataTable _source = null;
        private DevExpress.XtraEditors.CheckedListBoxControl chkListIndicator;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.CheckEdit chkShowLegend;
        private DevExpress.XtraEditors.CheckEdit chkShowGridLine;
        private DevExpress.XtraEditors.CheckEdit chkShowIndicatorValue;
        private DevExpress.XtraEditors.TextEdit txtTitle;
        private DevExpress.XtraEditors.CheckEdit chkShowTitle;
        private DevExpress.XtraEditors.ComboBoxEdit ddlChartViewType;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private EmGraph.EMChart.EMChart chart;
        private DevExpress.XtraEditors.PanelControl panelControlChartRight;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        /// <summary>
        /// Holds a single source column name, passed as one entry to ToTable.
        /// </summary>
        private string _xColumnNames;
        private IEnumerable<IndicatorBaseInfo> _indicators;
        /// <summary>
        /// Zero-based position that indexes both Indicators and the check list items, which
        /// InitialCheckList adds in the same order.
        /// </summary>
        private int _indicatorSelectIndex;

        /// <summary>
        /// The order must match the items of ddlChartViewType: index 0 "折线图" maps to LineChart and
        /// index 1 "柱状图" to VerticalBar. Adding a chart type means adding it at the same index in
        /// both.
        /// </summary>
        private static readonly ChartType[] ViewTypes = new[]
                                                            {
                                                                ChartType.LineChart, 
                                                                ChartType.VerticalBar
                                                            };
        #endregion

        #region ctor
        public IndexAnalysisChart()
        {
            // Must run before the settings below, because it creates the chart instance they
            // modify.
            InitializeComponent();
            // These settings override the designer values. The X axis becomes a time axis shown as
            // dates, and the legend is shown at the top without check boxes.
            chart.ChartTitle.IsVisible = false;
            chart.IsShowToolbar = false;
            chart.IsShowXAxisTile = false;
            chart.IsShowYAxisTile = false;
            chart.IsShowLegend = true;
            chart.IsShowLegendCheckBox = false;
            chart.LegendPosition = LegendPos.TOP_CENTER;
            chart.XAxisDataType = AxisType.Xt;
            chart.XAxisFormat = "yyyy-MM-dd";
        }

        /// <summary>
        /// 构造方法初始化
        /// </summary>
        /// <param name="indicators">指标列表</param>
        /// <param name="defaultSelectIndicatorIndex">默认选中的指标索引</param>
        /// <param name="totalSource">数据源</param>
        /// <param name="xField">X轴字段</param>
        public IndexAnalysisChart(IEnumerable<IndicatorBaseInfo> indicators, int defaultSelectIndicatorIndex, DataTable totalSource, string xField)
            : this()
        {
            // These setters only store values; nothing is listed or drawn until the Load event
            // runs AsyncLoad.
            this.Indicators = indicators;
            this.IndicatorSelectIndex = defaultSelectIndicatorIndex;
            this.TotalSource = totalSource;
            this.XColumnNames = xField;
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary>
        /// The chart fills the remaining space, while splitterControl2 and panelControlChartRight
        /// dock to the right. Inside that panel, the option panel and splitterControl1 dock to the
        /// bottom above the filled indicator list.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkListIndicator = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chkShowLegend = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowGridLine = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowIndicatorValue = new DevExpress.XtraEditors.CheckEdit();
            this.txtTitle = new DevExpress.XtraEditors.TextEdit();
            this.chkShowTitle = new DevExpress.XtraEditors.CheckEdit();
            this.ddlChartViewType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chart = new EmGraph.EMChart.EMChart();
            this.panelControlChartRight = new DevExpress.XtraEditors.PanelControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkListIndicator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLegend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowGridLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowIndicatorValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlChartViewType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlChartRight)).BeginInit();
            this.panelControlChartRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkListIndicator
            // 
            this.chkListIndicator.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chkListIndicator.CheckOnClick = true;
            this.chkListIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkListIndicator.Location = new System.Drawing.Point(0, 0);
            this.chkListIndicator.Name = "chkListIndicator";
            this.chkListIndicator.Size = new System.Drawing.Size(195, 532);
            this.chkListIndicator.TabIndex = 6;
            this.chkListIndicator.SelectedIndexChanged += new System.EventHandler(this.chkListIndicator_SelectedIndexChanged);
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.chkShowLegend);
            this.panelControl2.Controls.Add(this.chkShowGridLine);
            this.panelControl2.Controls.Add(this.chkShowIndicatorValue);
            this.panelControl2.Controls.Add(this.txtTitle);
            this.panelControl2.Controls.Add(this.chkShowTitle);
            this.panelControl2.Controls.Add(this.ddlChartViewType);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 382);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(195, 150);
            this.panelControl2.TabIndex = 7;
            // 
            // chkShowLegend
            // 
            this.chkShowLegend.EditValue = true;
            this.chkShowLegend.Location = new System.Drawing.Point(19, 118);
            this.chkShowLegend.Name = "chkShowLegend";
            this.chkShowLegend.Properties.Caption = "显示图例";
            this.chkShowLegend.Size = new System.Drawing.Size(94, 19);
            this.chkShowLegend.TabIndex = 10;
            this.chkShowLegend.CheckedChanged += new System.EventHandler(this.chkShowLegend_CheckedChanged);
            // 
            // chkShowGridLine
            // 
            this.chkShowGridLine.Location = new System.Drawing.Point(112, 82);
            this.chkShowGridLine.Name = "chkShowGridLine";
            this.chkShowGridLine.Properties.Caption = "显示网格";
            this.chkShowGridLine.Size = new System.Drawing.Size(70, 19);
            this.chkShowGridLine.TabIndex = 8;
            this.chkShowGridLine.CheckedChanged += new System.EventHandler(this.chkShowGridLine_CheckedChanged);
            // 
            // chkShowIndicatorValue
            // 
            this.chkShowIndicatorValue.Location = new System.Drawing.Point(19, 82);
            this.chkShowIndicatorValue.Name = "chkShowIndicatorValue";
            this.chkShowIndicatorValue.Properties.Caption = "显示指标值";
            this.chkShowIndicatorValue.Size = new System.Drawing.Size(94, 19);
            this.chkShowIndicatorValue.TabIndex = 6;
            this.chkShowIndicatorValue.CheckedChanged += new System.EventHandler(this.chkShowIndicatorValue_CheckedChanged);
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(112, 45);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(67, 21);
            this.txtTitle.TabIndex = 4;
            // 
            // chkShowTitle
            // 
            this.chkShowTitle.Location = new System.Drawing.Point(19, 46);
            this.chkShowTitle.Name = "chkShowTitle";
            this.chkShowTitle.Properties.Caption = "图片标题";
            this.chkShowTitle.Size = new System.Drawing.Size(94, 19);
            this.chkShowTitle.TabIndex = 3;
            this.chkShowTitle.CheckedChanged += new System.EventHandler(this.chkShowTitle_CheckedChanged);
            // 
            // ddlChartViewType
            // 
            this.ddlChartViewType.EditValue = "折线图";
            this.ddlChartViewType.Location = new System.Drawing.Point(112, 6);
            this.ddlChartViewType.Name = "ddlChartViewType";
            this.ddlChartViewType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlChartViewType.Properties.Items.AddRange(new object[] {
            "折线图",
            "柱状图"});
            this.ddlChartViewType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlChartViewType.Size = new System.Drawing.Size(67, 21);
            this.ddlChartViewType.TabIndex = 1;
            this.ddlChartViewType.SelectedIndexChanged += new System.EventHandler(this.ddlChartViewType_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(23, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "图表类型";
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.White;
            this.chart.ChartType = default(ChartType);
            this.chart.DataTable = null;
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.GridRatio = 0.3F;
            this.chart.ifShowSourceFrom = false;
            this.chart.IsCutomerShapZoomingWithChart = false;
            this.chart.IsEnableHZoom = true;
            this.chart.IsEnableVZoom = true;
            this.chart.IsEnableWheelZoom = false;
            this.chart.IsGridAutoColWith = true;
            this.chart.IsGridAutoRowHeight = true;
            this.chart.IsLimitCustomerShapeInChartRect = false;
            this.chart.IsLogarithmic = false;
            this.chart.IsPieChartEnable = true;
            this.chart.IsPieChartVisible = false;
            this.chart.IsScientificNotation = false;
            this.chart.IsSetNullValueToZero = false;
            this.chart.IsShowDoubleYAxis = false;
            this.chart.IsShowGridLines = false;
            this.chart.IsShowGridView = false;
            this.chart.IsShowItemTip = false;
            this.chart.IsShowItemTipWithRefresh = false;
            this.chart.IsShowLegend = false;
            this.chart.IsShowLegendCheckBox = true;
            this.chart.IsShowMaxMinValue = false;
            this.chart.IsShowMaxMinValueWithRefresh = false;
            this.chart.IsShowPointValues = true;
            this.chart.IsShowToolbar = false;
            this.chart.IsShowXAxisTile = true;
            this.chart.IsShowYAxisTile = true;
            this.chart.IsUseSeriesType = false;
            this.chart.LegendPosition = default(LegendPos);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.PaneColumnCount = 2;
            this.chart.PaneLayout = PaneLayout.Vertical;
            this.chart.PaneRowCount = 2;
            this.chart.SeriesInfos = null;
            this.chart.Size = new System.Drawing.Size(750, 532);
            this.chart.TabIndex = 0;
            this.chart.XAxisColumnName = null;
            this.chart.XAxisDataType = AxisType.Text;
            this.chart.XAxisFormat = "f1";
            this.chart.XAxisFormatWithRefresh = "f1";
            this.chart.YAxisColumnName = null;
            this.chart.YAxisDataType = default(AxisType);
            // 
            // panelControlChartRight
            // 
            this.panelControlChartRight.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlChartRight.Appearance.Options.UseBackColor = true;
            this.panelControlChartRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlChartRight.Controls.Add(this.splitterControl1);
            this.panelControlChartRight.Controls.Add(this.panelControl2);
            this.panelControlChartRight.Controls.Add(this.chkListIndicator);
            this.panelControlChartRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControlChartRight.Location = new System.Drawing.Point(755, 0);
            this.panelControlChartRight.Margin = new System.Windows.Forms.Padding(0);
            this.panelControlChartRight.Name = "panelControlChartRight";
            this.panelControlChartRight.Size = new System.Drawing.Size(195, 532);
            this.panelControlChartRight.TabIndex = 9;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterControl1.Location = new System.Drawing.Point(0, 377);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(195, 5);
            this.splitterControl1.TabIndex = 9;
            this.splitterControl1.TabStop = false;
            this.splitterControl1.Click += new System.EventHandler(this.splitterControl1_Click);
            // 
            // splitterControl2
            // 
            this.splitterControl2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterControl2.Location = new System.Drawing.Point(750, 0);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(5, 532);
            this.splitterControl2.TabIndex = 10;
            this.splitterControl2.TabStop = false;
            this.splitterControl2.Click += new System.EventHandler(this.splitterControl2_Click);
            // 
            // IndexAnalysisChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart);
            this.Controls.Add(this.splitterControl2);
            this.Controls.Add(this.panelControlChartRight);
            this.Name = "IndexAnalysisChart";
            this.Size = new System.Drawing.Size(950, 532);
            this.Load += new System.EventHandler(this.IndexAnalysisChart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chkListIndicator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLegend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowGridLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowIndicatorValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlChartViewType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlChartRight)).EndInit();
            this.panelControlChartRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region 公开属性
        /// <summary>
        /// Returns the same chart instance. Settings changed through it are not reflected back into
        /// the option check boxes.
        /// </summary>
        public EmGraph.EMChart.EMChart CurrChart
        {
            get { return chart; }
        }

        public string XColumnNames { get => _xColumnNames; set => _xColumnNames = value; }

        public IEnumerable<IndicatorBaseInfo> Indicators { get => _indicators; set => _indicators = value; }

        public int IndicatorSelectIndex { get => _indicatorSelectIndex; set => _indicatorSelectIndex = value; }

        /// <summary>
        /// Must contain the column named by XColumnNames and a column for each indicator's Value.
        /// Setting it does not redraw.
        /// </summary>
        public DataTable TotalSource
        {
            get { return _source; }
            set { _source = value; }
        }

        public IndicatorBaseInfo CurrentIndicator
        {
            // ElementAt throws when IndicatorSelectIndex is outside Indicators, and it enumerates
            // Indicators again on every read.
            get { return Indicators.ElementAt(IndicatorSelectIndex); }
        }
        #endregion
        #region 事件

        /// <summary>
        /// 更新图表显示类型
        /// </summary>
        private void ddlChartViewType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no rows there is nothing to plot, so the current chart is left unchanged.
            if (TotalSource == null || TotalSource.Rows.Count == 0) return;

            // InitialChart reads the combo's SelectedIndex to pick the ChartType from ViewTypes.
            InitialChart();
        }

        /// <summary>
        /// 改变指标值显示
        /// </summary>
        private void chkShowIndicatorValue_CheckedChanged(object sender, EventArgs e)
        {
            // Called after each toggle, so the chart flag always follows the box's current state.
            PointLabelShow(chkShowIndicatorValue.Checked);
        }

        /// <summary>
        /// The no-argument DrawChart redraws the data already bound, so toggles work without
        /// rebuilding the source.
        /// </summary>
        private void PointLabelShow(bool show)
        {
            // The "show indicator value" option maps to the chart's item tip flag.
            chart.IsShowItemTip = show;
            chart.DrawChart();
        }

        /// <summary>
        /// 显示网格
        /// </summary>

        private void chkShowGridLine_CheckedChanged(object sender, EventArgs e)
        {
            SetGridLineVisible(chkShowGridLine.Checked);
        }
        /// <summary>
        /// Uses the same pattern as PointLabelShow: set the flag, then redraw without rebinding
        /// data.
        /// </summary>
        private void SetGridLineVisible(bool visible)
        {
            chart.IsShowGridLines = visible;
            chart.DrawChart();
        }

        /// <summary>
        /// 显示标例
        /// </summary>

        private void chkShowLegend_CheckedChanged(object sender, EventArgs e)
        {
            // The constructor sets the initial legend state to true, matching the box's designer
            // EditValue of true.
            chart.IsShowLegend = chkShowLegend.Checked;
            chart.DrawChart();
        }

        /// <summary>
        /// 加载控件
        /// </summary>
        
        private void IndexAnalysisChart_Load(object sender, EventArgs e)
        {
            // Deferring the load lets the Load event finish and the handle and layout settle
            // before the list and chart are filled; the work runs later on the UI thread as a
            // queued message.
            this.BeginInvoke(new MethodInvoker(AsyncLoad));
        }

        private void AsyncLoad()
        {
            // With null Indicators the list stays empty, so there is nothing to click to select an
            // indicator.
            if (this.Indicators != null)
                this.InitialCheckList();

            // The chart is drawn only when a source was assigned before the deferred load ran.
            // Later assignments need an explicit InitialChart call.
            if (this.TotalSource != null)
            {

                this.InitialChart();
            }
        }

        /// <summary>
        /// 初始化指标列表
        /// </summary>
        private void InitialCheckList()
        {
            // Clearing first keeps repeated calls from duplicating items.
            this.chkListIndicator.Items.Clear();
            foreach (var indicator in Indicators)
            {
                // Each item stores indicator.Value as its value and shows the Caption. All items
                // start unchecked, so only the index below ends up checked.
                chkListIndicator.Items.Add(indicator.Value, indicator.Caption, CheckState.Unchecked, true);
            }
            // IndicatorSelectIndex must be a valid index into the list just filled, or this line
            // throws.
            this.chkListIndicator.Items[IndicatorSelectIndex].CheckState = CheckState.Checked;
        }

        /// <summary>
        /// 初始化图表
        /// </summary>
        public void InitialChart()
        {
            // Any failure is caught and logged, such as a bad index, a missing column or a chart
            // error. The exception does not reach the UI event that triggered it, and the chart
            // may be left with its series already cleared.
            try
            {
                // Old series are cleared so that a chart type or indicator change does not draw
                // over the previous series.
                if (chart.SeriesInfos != null && chart.SeriesInfos.Count > 0)
                    chart.SeriesInfos = null;

                //设置指标明细
                var ct = ViewTypes[ddlChartViewType.SelectedIndex];//图表类型
                var caption = CurrentIndicator.Caption;//指标名称

                //设置图表属性
                chart.ChartType = ct;

                //设置并绘-source
                var theSource = GetCurrentSeriesDataSourece(TotalSource);

                // Example: indicator Value "v1" with Caption "Close" yields columns [XFieldName,
                // "Close"]. The X field becomes XFieldName and the Y column becomes "Close".
                chart.XAxisFiledName = theSource.Columns[0].ColumnName;
                chart.YAxisColumnName = theSource.Columns[1].ColumnName;
                // This binds the new table. The later parameterless DrawChart calls redraw this
                // same table.
                chart.DrawChart(theSource);
            }
            catch (Exception exc)
            {
                // The error is only logged; the user sees no message and the chart stays as it
                // was.
                ModuleLoggerHelper.WriteClientErrorLog(exc);
            }
        }

        /// <summary>
        /// 获取当前图表显示的数据源
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataTable GetCurrentSeriesDataSourece(DataTable dt)
        {
            // ToTable(false, ...) keeps only these two columns in this order, with duplicate rows
            // kept. A name missing from dt throws, which InitialChart catches and logs.
            var temp = dt.DefaultView.ToTable(false, new string[] { XColumnNames, CurrentIndicator.Value });
            // The copy is renamed so the X axis always reads XFieldName and the Y series shows the
            // indicator caption. Lines 450 and 451 rely on column 0 being X and column 1 being Y.
            temp.Columns[0].ColumnName = XFieldName;
            // Renaming to a name already in the table throws DuplicateNameException. For example,
            // a Caption equal to XFieldName throws here, and InitialChart catches and logs it.
            temp.Columns[1].ColumnName = CurrentIndicator.Caption;

            // The result is a new table; TotalSource and its columns keep their original names.
            return temp;
        }

        /// <summary>
        /// 显示图表
        /// </summary>

        private void chkListIndicator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected row becomes the current indicator that CurrentIndicator and
            // InitialChart read.
            IndicatorSelectIndex = this.chkListIndicator.SelectedIndex;

            // With CheckOnClick a click also toggles the item's check. Unchecking all and
            // rechecking the selected row keeps exactly one item checked, so the list behaves like
            // a single choice.
            this.chkListIndicator.UnCheckAll();
            this.chkListIndicator.SetItemChecked(IndicatorSelectIndex, true);
            // The selection index is stored before this check, so it still takes effect once data
            // arrives.
            if (TotalSource == null || TotalSource.Rows.Count == 0) return;

            InitialChart();
        }
        
        /// <summary>
        /// 显示图表工具栏事件
        /// </summary>
        private void splitterControl1_Click(object sender, EventArgs e)
        {
            // The splitter stays in place when the panel hides, so clicking it again brings the
            // option panel back.
            this.panelControl2.Visible = !this.panelControl2.Visible;
        }

        /// <summary>
        /// 显示图表右侧事件
        /// </summary>
        private void splitterControl2_Click(object sender, EventArgs e)
        {
            // splitterControl2 sits outside the panel it toggles, so it stays visible and
            // clickable after the panel is hidden.
            this.panelControlChartRight.Visible = !this.panelControlChartRight.Visible;
        }

        /// <summary>
        /// 显示图表标题事件
        /// </summary>
        private void chkShowTitle_CheckedChanged(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty. Setting Checked to false below raises this
            // handler again with Checked false, which takes the lower path and hides the title.
            if (chkShowTitle.Checked && (string.IsNullOrEmpty(this.txtTitle.Text) || this.txtTitle.Text.Trim().Length==0))
            {
                // Shown only when the title box is checked while txtTitle is empty or blank.
                ConstValues.App.ShowMessageBox("样例指数分析-提示", "添加标题之前，请先输入标题名称！",
                                               CyriTo.MessageBoxButtonType.OK, CyriTo.MessageBoxFormType.Error);
                // Normalises a blank text to empty before unchecking the box.
                this.txtTitle.Text = string.Empty;
                this.chkShowTitle.Checked = false;
                return;
            }
            // The title text is copied only when the box is toggled. txtTitle has no change
            // handler, so later edits show only after the box is toggled again.
            chart.ChartTitle.IsVisible = chkShowTitle.Checked;
            chart.ChartTitle.Text = this.txtTitle.Text;
            chart.DrawChart();
        }
        #endregion

        /// <summary>
        /// The child controls are disposed here when disposing (not from the finalizer thread), and then
        /// the designer container and the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (chkListIndicator != null) chkListIndicator.Dispose();
                if (panelControl2 != null) panelControl2.Dispose();
                if (ddlChartViewType != null) ddlChartViewType.Dispose();
                if (labelControl1 != null) labelControl1.Dispose();
                if (chart != null) chart.Dispose();
                if (chkShowLegend != null) chkShowLegend.Dispose();
                if (chkShowGridLine != null) chkShowGridLine.Dispose();
                if (chkShowIndicatorValue != null) chkShowIndicatorValue.Dispose();
                if (txtTitle != null) txtTitle.Dispose();
                if (chkShowTitle != null) chkShowTitle.Dispose();
                if (panelControlChartRight != null) panelControlChartRight.Dispose();
                if (splitterControl1 != null) splitterControl1.Dispose();
                if (splitterControl2 != null) splitterControl2.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call comes last, after the child controls and the components container have
            // been released.
            base.Dispose(disposing);
        }
    }
}
