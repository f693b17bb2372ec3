/*
 * The control charts financial query results over the checked reporting periods, with an indicator
 * list and a chart-title editor docked to the right of the chart. ResponseCustomerConfigChange is
 * the entry point: it stores the config, refills the indicator list and sets the list's selection
 * mode from the stock count. DrawChart then reads CustomerConfig.QueryData and the checked periods
 * into a string-valued table and hands it to EMChart. With exactly one stock, several indicators
 * can be selected and each becomes a series; otherwise one indicator is selected and each stock
 * becomes a series. List selection changes, the title checkbox and the title text each call
 * DrawChart again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using EmGraph;
using EmGraph.EMChart;
using WeltaTia.Entity;


namespace WeltaTia.Component
{
    public class ChartInContentArea : UserControl
    {

        /// <summary>
        /// Setting this property directly neither refills the list nor redraws; only
        /// ResponseCustomerConfigChange does both. DrawChart returns early while it is null.
        /// </summary>
        public CustomerConfig CustomerConfig
        {
            get { return _customerConfig; }
            set { _customerConfig = value; }
        }

        public int SplitterPositionLeftMin = 200;
        public int SplitterPositionRightMin = 200;
        public double SplitterPositionPercentage = 0.9;

        /// <summary>
        /// Title setup and handler wiring wait for Load, so title edits made before the control
        /// loads do not trigger a redraw.
        /// </summary>
        public ChartInContentArea()
        {
            InitializeComponent();
            Load += ChartInContentArea_Load;
        }

        /// <summary>
        /// The default title text stays hidden. ShowOrHideChartName replaces it with the text box
        /// contents once the checkbox is toggled.
        /// </summary>
        private void ChartInContentArea_Load(object sender, EventArgs e)
        {

            containsEMChart_ChartInContentArea.ChartTitle.Text = "财务纵比-本期数据";
            containsEMChart_ChartInContentArea.ChartTitle.IsVisible = false;
            containsEMChart_ChartInContentArea.ifShowSourceFrom = true;
            RegisterEvent();
        }
        /// <summary>
        /// Only the two title editors are wired here. The list's SelectedIndexChanged handler is
        /// attached in InitializeComponent, and Dispose detaches these two.
        /// </summary>
        private void RegisterEvent()
        {
            this.emCheckEdit_ShowChartName.CheckedChanged += emCheckEdit_ShowChartName_CheckedChanged;

            this.textEdit_ChartName.TextChanged += textEdit_ChartName_TextChanged;
        }

        /// <summary>
        /// While the checkbox is unticked, typed text only sits in the text box.
        /// ShowOrHideChartName copies it into the title when the box is ticked.
        /// </summary>
        private void textEdit_ChartName_TextChanged(object sender, EventArgs e)
        {

            if (this.emCheckEdit_ShowChartName.Checked)
            {
                this.containsEMChart_ChartInContentArea.ChartTitle.Text = textEdit_ChartName.Text;
                this.containsEMChart_ChartInContentArea.ChartTitle.IsVisible = true;
                this.containsEMChart_ChartInContentArea.ChartTitle.FontSpec.IgnoreScale = true;
                DrawChart();
            }
        }

        private void emCheckEdit_ShowChartName_CheckedChanged(object sender, EventArgs e)
        {
            ShowOrHideChartName();
        }

        /// <summary>
        /// The text is copied even when hiding, so unticking hides the title without clearing it.
        /// </summary>
        private void ShowOrHideChartName()
        {
            containsEMChart_ChartInContentArea.ChartTitle.Text = this.textEdit_ChartName.Text;
            containsEMChart_ChartInContentArea.ChartTitle.IsVisible = this.emCheckEdit_ShowChartName.Checked;
            containsEMChart_ChartInContentArea.ChartTitle.FontSpec.IgnoreScale = true;
            DrawChart();
        }

        /// <summary>
        /// ShowIndicator runs first so the list has items and a selection before the mode is set.
        /// Setting SelectedIndex there may already trigger a DrawChart with the previous mode, and
        /// the final DrawChart redraws with the new one.
        /// </summary>
        public void ResponseCustomerConfigChange(CustomerConfig customerConfig)
        {
            CustomerConfig = customerConfig;

            this.ShowIndicator();
            // One stock gives MultiSimple, where each click toggles an item. Zero or two or more
            // stocks give One; for example, three stocks select a single indicator and plot one
            // series per stock.
            if (customerConfig.StocksAdatper.Count == 1)
            {
                emList_IndicatorToShow.SelectionMode = SelectionMode.MultiSimple;
            }
            else
            {
                emList_IndicatorToShow.SelectionMode = SelectionMode.One;

            }
            DrawChart();
        }

        /// <summary>
        /// The branch follows the list's SelectionMode, not the stock count directly. Both branches
        /// build a table with a REPORTDATE column plus one column per series and one row per
        /// checked period. When QueryData is null or empty, nothing is drawn and the previous chart
        /// stays.
        /// </summary>
        private void DrawChart()
        {
            if (CustomerConfig == null)
            {
                return;
            }
            if (emList_IndicatorToShow.SelectionMode == SelectionMode.One)
            {
                if (CustomerConfig.QueryData != null && CustomerConfig.QueryData.Rows.Count > 0)
                {
                    // With no indicator selected, the method returns and leaves the previous chart
                    // in place.
                    Indicator item = (emList_IndicatorToShow.SelectedItem) as Indicator;
                    if (item == null)
                    {
                        return;
                    }
                    string ENName = item.ENName;
                    System.Data.DataTable tmpTbAgainst = new DataTable("Chart");
                    // CodeList keeps the config's stock order, so series order and legend order
                    // match the column order.
                    List<Stock> CodeList = new List<Stock>();

                    // Columns are named by stock code, so codes must be unique:
                    // DataColumnCollection.Add throws on a duplicate name.
                    tmpTbAgainst.Columns.Add("REPORTDATE");
                    foreach (Stock stock in CustomerConfig.StocksAdatper.Stocks)
                    {
                        string code = stock.Code;
                        CodeList.Add(stock);
                        tmpTbAgainst.Columns.Add(code);
                    }
                    // Every checked period gets a row even without data, so gaps show as empty
                    // cells. DateString serves as both the filter literal and the X value.
                    foreach (DateTime date in CustomerConfig.periodAddapter.CheckedDatePeriod)
                    {
                        string DateString = date.ToString(Const.date);

                        // Single quotes in ENName are doubled so the value stays inside the filter
                        // literal, e.g. O'Neil becomes 'O''Neil'.
                        string selectSql = "ENName = '" + (ENName == null ? null : ENName.Replace("'", "''")) + "' AND REPORTDATE = '" + DateString + "'";

                        System.Data.DataRow[] rows = CustomerConfig.QueryData.Select(selectSql);
                        DataRow Dr = tmpTbAgainst.NewRow();
                        Dr["REPORTDATE"] = DateString;
                        //保证每一列都赋值了
                        if (rows != null && rows.Length > 0)
                        {
                            // Each column is compared against every matched row's SECURITYCODE. A
                            // later row with the same code overwrites an earlier one, and columns
                            // with no match stay DBNull.
                            foreach (DataColumn column in tmpTbAgainst.Columns)
                            {
                                foreach (DataRow row in rows)
                                {
                                    string code = row["SECURITYCODE"].ToString();
                                    if (column.ColumnName == code)
                                    {
                                        Dr[column.ColumnName] = row["RESULT"].ToString();
                                    }
                                }
                            }
                        }
                        tmpTbAgainst.Rows.Add(Dr);
                    }
                    // Columns.Count > 1 requires at least one stock column beyond REPORTDATE, and
                    // Rows.Count > 0 requires at least one checked period. Otherwise the chart is
                    // cleared.
                    if (tmpTbAgainst != null && tmpTbAgainst.Rows.Count > 0 && tmpTbAgainst.Columns.Count > 1)
                    {
                        List<SeriesInfo> drawSeries = new List<SeriesInfo>();
                        foreach (Stock stock in CodeList)
                        {
                            // Each series plots REPORTDATE against the stock's code column and is
                            // labelled with the stock's CNName.
                            SeriesInfo serie = new SeriesInfo();
                            serie.LegendName = stock.CNName;
                            serie.XAxisFiledName = "REPORTDATE";
                            serie.YAxisFiledName = stock.Code;

                            drawSeries.Add(serie);
                        }
                        // The X values are date strings shown as year-month, and both Y axes show
                        // two decimals (N2).
                        containsEMChart_ChartInContentArea.XAxisDataType = AxisType.DateTime;
                        containsEMChart_ChartInContentArea.XAxisFormat = "yyyy-MM";
                        containsEMChart_ChartInContentArea.SeriesInfos = drawSeries;
                        containsEMChart_ChartInContentArea.XAxisColumnName = "报告期";
                        containsEMChart_ChartInContentArea.YAxisColumnName = "本期数据";
                        containsEMChart_ChartInContentArea.YAxisFormat = "N2";
                        containsEMChart_ChartInContentArea.Y2AxisFormat = "N2";
                        containsEMChart_ChartInContentArea.DrawChart(tmpTbAgainst);
                    }
                    else
                    {
                        containsEMChart_ChartInContentArea.ClearChart();
                    }
                }
            }
            else
            {
                // In this branch, columns are indicator ENNames and the config's stocks act only
                // as a row filter.
                if (CustomerConfig.QueryData != null && CustomerConfig.QueryData.Rows.Count > 0)
                {
                    System.Data.DataTable tmpTbSame = new DataTable("Chart");
                    List<Indicator> indicatorList = new List<Indicator>();
                    tmpTbSame.Columns.Add("REPORTDATE");

                    foreach (object itemObj in (emList_IndicatorToShow.SelectedItems))
                    {
                        Indicator item = (itemObj as Indicator);
                        if (item != null)
                        {
                            indicatorList.Add(item);
                            // Two selected indicators with the same ENName share one column but
                            // both stay in indicatorList, so both series read that column.
                            if (!tmpTbSame.Columns.Contains(item.ENName))
                            {
                                tmpTbSame.Columns.Add(item.ENName);
                            }
                        }
                    }

                    foreach (DateTime date in CustomerConfig.periodAddapter.CheckedDatePeriod)
                    {
                        string DateString = date.ToString(Const.date);
                        // The filter matches on date only; indicator and stock are matched per row
                        // below.
                        string selectSql = "REPORTDATE = '" + DateString + "'";
                        System.Data.DataRow[] rows = CustomerConfig.QueryData.Select(selectSql);
                        DataRow Dr = tmpTbSame.NewRow();
                        Dr["REPORTDATE"] = DateString;
                        //保证每一列都赋值了
                        if (rows != null && rows.Length > 0)
                        {
                            // The kept query holds every stock of the last fetch: rows are matched by
                            // ENNAME and by SECURITYCODE against the ticked stock. A stock without rows
                            // keeps DBNull cells, as a period without data.
                            foreach (DataColumn column in tmpTbSame.Columns)
                            {
                                foreach (DataRow row in rows)
                                {
                                    string ENName = row["ENNAME"].ToString();
                                    if (ENName == column.ColumnName && CustomerConfig.StocksAdatper.Stocks.Exists(s => s.Code == row["SECURITYCODE"].ToString()))
                                    {
                                        Dr[column.ColumnName] = row["RESULT"].ToString();
                                    }
                                }
                            }
                        }
                        tmpTbSame.Rows.Add(Dr);
                    }

                    // With no indicator selected, only REPORTDATE exists, so Columns.Count is 1
                    // and the chart is cleared.
                    if (tmpTbSame != null && tmpTbSame.Rows.Count > 0 && tmpTbSame.Columns.Count > 1)
                    {
                        List<SeriesInfo> drawSeries = new List<SeriesInfo>();
                        // One series per selected indicator, labelled with CNName and reading its
                        // ENName column.
                        foreach (Indicator item in indicatorList)
                        {
                            SeriesInfo serie = new SeriesInfo();
                            serie.LegendName = item.CNName;
                            serie.XAxisFiledName = "REPORTDATE";
                            serie.YAxisFiledName = item.ENName;
                            drawSeries.Add(serie);
                        }
                        containsEMChart_ChartInContentArea.XAxisDataType = AxisType.DateTime;
                        containsEMChart_ChartInContentArea.XAxisFormat = "yyyy-MM";
                        containsEMChart_ChartInContentArea.SeriesInfos = drawSeries;
                        containsEMChart_ChartInContentArea.XAxisColumnName = "报告期";
                        containsEMChart_ChartInContentArea.YAxisColumnName = "本期数据";
                        containsEMChart_ChartInContentArea.YAxisFormat = "N2";
                        containsEMChart_ChartInContentArea.Y2AxisFormat = "N2";
                        containsEMChart_ChartInContentArea.DrawChart(tmpTbSame);
                    }
                    else
                    {
                        containsEMChart_ChartInContentArea.ClearChart();
                    }
                }
            }
        }

        /// <summary>
        /// Requires CustomerConfig to be set, as ResponseCustomerConfigChange does before calling
        /// it. Clearing DataSource first empties the old items; if Indicators is null, the list
        /// stays empty.
        /// </summary>
        private void ShowIndicator()
        {
            try
            {
                emList_IndicatorToShow.BeginUpdate();
                emList_IndicatorToShow.DataSource = null;
                if (CustomerConfig.IndicatorAdapter.Indicators != null) 
                {
                    List <Indicator> IList = new List<Indicator>();
                    foreach (Indicator indicator in CustomerConfig.IndicatorAdapter.Indicators)
                    {
                        // resetUnit is called on the Clone result, so the list holds these objects
                        // rather than the config's own Indicator instances.
                        Indicator tmpIndicator = indicator.Clone() as Indicator;
                        tmpIndicator.resetUnit();//量纲
                        IList.Add(tmpIndicator);
                    }
                    emList_IndicatorToShow.DataSource = IList;
                }

                emList_IndicatorToShow.EndUpdate();
                // Selecting the first item gives single-select mode an item to chart right after a
                // refill.
                if (emList_IndicatorToShow.SelectedIndex < 0 && emList_IndicatorToShow.ItemCount > 0)
                {
                    emList_IndicatorToShow.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private CustomerConfig _customerConfig;

        public object Dt
        {
            get { return _dt; }
            set { _dt = value; }
        }
        private object _dt = null;

        /// <summary>
        /// Attached in InitializeComponent, so every selection click in either mode redraws.
        /// </summary>
        private void emList_IndicatorToShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            DrawChart();
        }
        /// <summary>
        /// Handlers are detached and child controls disposed and nulled whether or not disposing is
        /// true. An exception here is logged and swallowed so that components and base.Dispose
        /// still run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // A new delegate for the same instance and method compares equal, so this removes
                // the handler added in the constructor.
                Load -= new System.EventHandler(this.ChartInContentArea_Load);
                if (emCheckEdit_ShowChartName != null)
                {
                    emCheckEdit_ShowChartName.CheckedChanged -= emCheckEdit_ShowChartName_CheckedChanged;
                }

                if (textEdit_ChartName != null)
                {
                    textEdit_ChartName.TextChanged -= textEdit_ChartName_TextChanged;
                }
                if (splitterControl != null)
                {
                    splitterControl.Dispose();
                    splitterControl = null;
                }
                if (emLayoutControl1 != null)
                {
                    emLayoutControl1.Dispose();
                    emLayoutControl1 = null;
                }
                if (emCheckEdit_ShowChartName != null)
                {
                    emCheckEdit_ShowChartName.Dispose();
                    emCheckEdit_ShowChartName = null;
                }
                if (emList_IndicatorToShow != null)
                {
                    emList_IndicatorToShow.Dispose();
                    emList_IndicatorToShow = null;
                }
                if (containsEMChart_ChartInContentArea != null)
                {
                    containsEMChart_ChartInContentArea.Dispose();
                    containsEMChart_ChartInContentArea = null;
                }
                if (textEdit_ChartName != null)
                {
                    textEdit_ChartName.Dispose();
                    textEdit_ChartName = null;
                }
            }
            catch (Exception exp)
            {
                // The log entry records the message and stack trace under the function scope.
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", exp.Message + Environment.NewLine + exp.StackTrace, LanraVel.LogScope.Function);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer container for non-visual components; InitializeComponent never creates it, so
        /// it stays null here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitterControl = new DevExpress.XtraEditors.SplitterControl();
            this.containsEMChart_ChartInContentArea = new EmGraph.EMChart.EMChart();
            this.emLayoutControl1 = new DevExpress.XtraEditors.PanelControl();
            this.textEdit_ChartName = new DevExpress.XtraEditors.TextEdit();
            this.emCheckEdit_ShowChartName = new DevExpress.XtraEditors.CheckEdit();
            this.emList_IndicatorToShow = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.emLayoutControl1)).BeginInit();
            this.emLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_ChartName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ShowChartName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emList_IndicatorToShow)).BeginInit();
            this.SuspendLayout();
            // 
            // containsEMChart_ChartInContentArea
            // 
            this.containsEMChart_ChartInContentArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containsEMChart_ChartInContentArea.Location = new System.Drawing.Point(0, 0);
            // 
            // emLayoutControl1
            // 
            this.emLayoutControl1.Controls.Add(this.textEdit_ChartName);
            this.emLayoutControl1.Controls.Add(this.emCheckEdit_ShowChartName);
            this.emLayoutControl1.Controls.Add(this.emList_IndicatorToShow);
            this.emLayoutControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.emLayoutControl1.Location = new System.Drawing.Point(0, 0);
            this.emLayoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.emLayoutControl1.Size = new System.Drawing.Size(200, 200);
            // 
            // splitterControl
            // 
            this.splitterControl.Dock = System.Windows.Forms.DockStyle.Right;
            // 
            // textEdit_ChartName
            // 
            this.textEdit_ChartName.Location = new System.Drawing.Point(77, this.emLayoutControl1.Height - 23);
            this.textEdit_ChartName.Size = new System.Drawing.Size(this.emLayoutControl1.Width - 80, 21);
            this.textEdit_ChartName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // emCheckEdit_ShowChartName
            // 
            this.emCheckEdit_ShowChartName.Location = new System.Drawing.Point(2, this.emLayoutControl1.Height - 22);
            this.emCheckEdit_ShowChartName.Properties.Caption = "图表名称";
            this.emCheckEdit_ShowChartName.Size = new System.Drawing.Size(71, 19);
            this.emCheckEdit_ShowChartName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // emList_IndicatorToShow
            // 
            this.emList_IndicatorToShow.Location = new System.Drawing.Point(0, 0);
            this.emList_IndicatorToShow.Size = new System.Drawing.Size(this.emLayoutControl1.Width, this.emLayoutControl1.Height - 25);
            this.emList_IndicatorToShow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.emList_IndicatorToShow.SelectedIndexChanged += emList_IndicatorToShow_SelectedIndexChanged;

            // 
            // ChartInContentArea
            // 

            this.Controls.Add(this.containsEMChart_ChartInContentArea);
            this.Controls.Add(this.splitterControl);
            this.Controls.Add(this.emLayoutControl1);
            this.Size = new System.Drawing.Size(798, 404);
            ((System.ComponentModel.ISupportInitialize)(this.emLayoutControl1)).EndInit();
            this.emLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_ChartName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emCheckEdit_ShowChartName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emList_IndicatorToShow)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SplitterControl splitterControl;
        private DevExpress.XtraEditors.PanelControl emLayoutControl1;
        private DevExpress.XtraEditors.CheckEdit emCheckEdit_ShowChartName;
        /// <summary>
        /// DrawChart branches on this list's SelectionMode, which ResponseCustomerConfigChange sets
        /// from the stock count.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl emList_IndicatorToShow;
        /// <summary>
        /// Public, so code outside this control can reach the chart directly.
        /// </summary>
        public EmGraph.EMChart.EMChart containsEMChart_ChartInContentArea;
        private DevExpress.XtraEditors.TextEdit textEdit_ChartName;

    }
}
