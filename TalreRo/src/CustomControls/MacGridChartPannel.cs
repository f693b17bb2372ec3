/*
 * A user control that lays out ten chart-plus-grid panels in a two-column, five-row table and
 * fills them from two cached query results. The constructor builds the layout, collects each
 * panel's chart into EMChartList, then calls InitData, whose failures are logged rather than
 * thrown. InitData first sets legend names and titles through InitCommon. It then groups rows of
 * the first table by STR_NAME under those legend names, and BuildDaTaTable merges up to three
 * series per chart into one table keyed on DAT_DATE. Rows of the second table are split by
 * STR_LEIBIE against each panel's Filter and bound to that panel's grid. The legend names are
 * shared state: they serve as dictionary keys, lookup keys and column suffixes, so InitCommon has
 * to run before the dictionary is built.
 */
namespace TalreRo.CustomControls
{
    using EmGraph;
    using EmGraph.EMChart;
    using TalreRo.Business;
    using TalreRo.Data;
    using TalreRo.SpecialCommon;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The ten GridChart fields are created only in InitializeComponent, which the constructor runs
    /// before anything reads them.
    /// </summary>
    public sealed class MacGridChartPannel : UserControl
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private GridChart gridChart1;
        private GridChart gridChart2;
        private GridChart gridChart3;
        private GridChart gridChart4;
        private GridChart gridChart5;
        private GridChart gridChart6;
        private GridChart gridChart7;
        private GridChart gridChart8;
        private GridChart gridChart9;
        private GridChart gridChart10;
        /// <summary>
        /// Holds each panel's ChartContrl in grid order, panel 1 first, as filled by the
        /// constructor, so callers can reach the charts without the panels.
        /// </summary>
        public List<EMChart> EMChartList;
        /// <summary>
        /// Set to false by the constructor; this class does not read or change it anywhere else.
        /// </summary>
        public bool BlnState;
        /// <summary>
        /// Holds the QueryMAC_JJZBTB result while InitData runs; it is passed to DisposeDataTable
        /// at the end, but the field keeps the reference.
        /// </summary>
        private DataTable _dataTable = null;

        /// <summary>
        /// Disposes each panel and the table layout whatever the value of disposing, and the
        /// designer components only when disposing is true. Any exception here, including one from
        /// base.Dispose, is logged and not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.gridChart1 != null)
                {
                    this.gridChart1.Dispose();
                }
                if (this.gridChart2 != null)
                {
                    this.gridChart2.Dispose();
                }
                if (this.gridChart3 != null)
                {
                    this.gridChart3.Dispose();
                }
                if (this.gridChart4 != null)
                {
                    this.gridChart4.Dispose();
                }
                if (this.gridChart5 != null)
                {
                    this.gridChart5.Dispose();
                }
                if (this.gridChart6 != null)
                {
                    this.gridChart6.Dispose();
                }
                if (this.gridChart7 != null)
                {
                    this.gridChart7.Dispose();
                }
                if (this.gridChart8 != null)
                {
                    this.gridChart8.Dispose();
                }
                if (this.gridChart9 != null)
                {
                    this.gridChart9.Dispose();
                }
                if (this.gridChart10 != null)
                {
                    this.gridChart10.Dispose();
                }
                if (this.tableLayoutPanel1 != null)
                {
                    this.tableLayoutPanel1.Dispose();
                }
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                CommonService.Log(exception);
            }
        }

        /// <summary>
        /// Builds a table of 2 columns at 50% and 5 rows at 20%, so panel n sits at column (n-1)%2,
        /// row (n-1)/2; for example, panel 7 sits at column 0, row 3. Each panel's Filter is later
        /// compared with STR_LEIBIE in InitData to pick its grid rows. Location and Size give way
        /// to Dock = Fill. The table is 900 by 0x5dc (1500) pixels, taller than the control's 0x1e5
        /// (485), and AutoScroll lets the lower panels be reached.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gridChart1 = new GridChart();
            this.gridChart2 = new GridChart();
            this.gridChart3 = new GridChart();
            this.gridChart4 = new GridChart();
            this.gridChart5 = new GridChart();
            this.gridChart6 = new GridChart();
            this.gridChart7 = new GridChart();
            this.gridChart8 = new GridChart();
            this.gridChart9 = new GridChart();
            this.gridChart10 = new GridChart();
            this.tableLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.tableLayoutPanel1.CellBorderStyle =  System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel1.Controls.Add(this.gridChart1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridChart2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridChart3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gridChart4, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.gridChart5, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gridChart6, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.gridChart7, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.gridChart8, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.gridChart9, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.gridChart10, 1, 4);
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
            this.tableLayoutPanel1.Size = new Size(900, 0x5dc);
            this.tableLayoutPanel1.TabIndex = 0;
            this.gridChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart1.Filter = "CPI/PPI";
            this.gridChart1.Location = new Point(5, 5);
            this.gridChart1.Name = "gridChart1";
            this.gridChart1.Size = new Size(0x1b9, 0x123);
            this.gridChart1.TabIndex = 0;
            this.gridChart2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart2.Filter = "CPI同比增长";
            this.gridChart2.Location = new Point(0x1c6, 5);
            this.gridChart2.Name = "gridChart2";
            this.gridChart2.Size = new Size(0x1b9, 0x123);
            this.gridChart2.TabIndex = 1;
            this.gridChart3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart3.Filter = "M1/M2/贷款余额增速比较";
            this.gridChart3.Location = new Point(5, 0x130);
            this.gridChart3.Name = "gridChart3";
            this.gridChart3.Size = new Size(0x1b9, 0x123);
            this.gridChart3.TabIndex = 2;
            this.gridChart4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart4.Filter = "货币回笼/投放";
            this.gridChart4.Location = new Point(0x1c6, 0x130);
            this.gridChart4.Name = "gridChart4";
            this.gridChart4.Size = new Size(0x1b9, 0x123);
            this.gridChart4.TabIndex = 3;
            this.gridChart5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart5.Filter = "存贷差与贷存比变化";
            this.gridChart5.Location = new Point(5, 0x25b);
            this.gridChart5.Name = "gridChart5";
            this.gridChart5.Size = new Size(0x1b9, 0x123);
            this.gridChart5.TabIndex = 4;
            this.gridChart6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart6.Filter = "固定资产投资增速";
            this.gridChart6.Location = new Point(0x1c6, 0x25b);
            this.gridChart6.Name = "gridChart6";
            this.gridChart6.Size = new Size(0x1b9, 0x123);
            this.gridChart6.TabIndex = 5;
            this.gridChart7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart7.Filter = "GDP同比增长";
            this.gridChart7.Location = new Point(5, 0x386);
            this.gridChart7.Name = "gridChart7";
            this.gridChart7.Size = new Size(0x1b9, 0x123);
            this.gridChart7.TabIndex = 6;
            this.gridChart8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart8.Filter = "贸易顺差与外汇储备";
            this.gridChart8.Location = new Point(0x1c6, 0x386);
            this.gridChart8.Name = "gridChart8";
            this.gridChart8.Size = new Size(0x1b9, 0x123);
            this.gridChart8.TabIndex = 7;
            this.gridChart9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart9.Filter = "人民币汇率";
            this.gridChart9.Location = new Point(5, 0x4b1);
            this.gridChart9.Name = "gridChart9";
            this.gridChart9.Size = new Size(0x1b9, 0x126);
            this.gridChart9.TabIndex = 8;
            this.gridChart10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChart10.Filter = "保险公司国债投资比例";
            this.gridChart10.Location = new Point(0x1c6, 0x4b1);
            this.gridChart10.Name = "gridChart10";
            this.gridChart10.Size = new Size(0x1b9, 0x126);
            this.gridChart10.TabIndex = 9;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            base.Controls.Add(this.tableLayoutPanel1);
            base.Name = "MacGridChartPannel";
            base.Size = new Size(0x35e, 0x1e5);
            this.tableLayoutPanel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent must run first, because the chart list and InitData both read the
        /// panels it creates. If InitData throws, the exception is logged and the control is still
        /// constructed, with only the panels filled before the failure.
        /// </summary>
        public MacGridChartPannel(CommonContant CommonContant)
        {
            this.BlnState = false;
            this.InitializeComponent();
            this.HScroll = false;
            // Each click on a vertical scroll arrow moves the view 50 pixels.
            this.VerticalScroll.SmallChange = 50;
            base.UpdateStyles();
            // The list order matches the panel numbering, so index 0 is gridChart1's chart and
            // index 9 is gridChart10's.
            this.EMChartList = new List<EMChart>();
            this.EMChartList.Add(this.gridChart1.ChartContrl);
            this.EMChartList.Add(this.gridChart2.ChartContrl);
            this.EMChartList.Add(this.gridChart3.ChartContrl);
            this.EMChartList.Add(this.gridChart4.ChartContrl);
            this.EMChartList.Add(this.gridChart5.ChartContrl);
            this.EMChartList.Add(this.gridChart6.ChartContrl);
            this.EMChartList.Add(this.gridChart7.ChartContrl);
            this.EMChartList.Add(this.gridChart8.ChartContrl);
            this.EMChartList.Add(this.gridChart9.ChartContrl);
            this.EMChartList.Add(this.gridChart10.ChartContrl);
            try
            {
                this.InitData(CommonContant);
            }
            catch (Exception exception)
            {
                CommonService.Log(exception);
            }
        }

        /// <summary>
        /// Suspends layout while all ten panels are rebound, and resumes it at the end without
        /// forcing an immediate layout pass.
        /// </summary>
        public void InitData(CommonContant CommonContant)
        {
            base.SuspendLayout();
            this._dataTable = DataCache.QueryMAC_JJZBTB();
            // Maps a legend name to the rows of the first table whose STR_NAME equals it.
            Dictionary<string, List<DataRow>> dictionary = new Dictionary<string, List<DataRow>>();
            // Must come before the legend names are read below, since it is the step that assigns
            // them.
            this.InitCommon(CommonContant);
            // Every chart uses a date-time X axis, which matches the DAT_DATE key of the merged
            // tables.
            this.gridChart1.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart2.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart3.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart4.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart5.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart6.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart7.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart8.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart9.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            this.gridChart10.ChartContrl.XAxisDataType = AxisType.DateTimeAxis;
            // Reads three legend names per chart through SeriesInfos; a chart with fewer than
            // three entries would throw here.
            string legendName = this.gridChart1.ChartContrl.SeriesInfos[0].LegendName;
            string str2 = this.gridChart1.ChartContrl.SeriesInfos[1].LegendName;
            string str3 = this.gridChart1.ChartContrl.SeriesInfos[2].LegendName;
            string str4 = this.gridChart2.ChartContrl.SeriesInfos[0].LegendName;
            string str5 = this.gridChart2.ChartContrl.SeriesInfos[1].LegendName;
            string str6 = this.gridChart2.ChartContrl.SeriesInfos[2].LegendName;
            string str7 = this.gridChart3.ChartContrl.SeriesInfos[0].LegendName;
            string str8 = this.gridChart3.ChartContrl.SeriesInfos[1].LegendName;
            string str9 = this.gridChart3.ChartContrl.SeriesInfos[2].LegendName;
            string str10 = this.gridChart4.ChartContrl.SeriesInfos[0].LegendName;
            string str11 = this.gridChart4.ChartContrl.SeriesInfos[1].LegendName;
            string str12 = this.gridChart4.ChartContrl.SeriesInfos[2].LegendName;
            string str13 = this.gridChart5.ChartContrl.SeriesInfos[0].LegendName;
            string str14 = this.gridChart5.ChartContrl.SeriesInfos[1].LegendName;
            string str15 = this.gridChart5.ChartContrl.SeriesInfos[2].LegendName;
            string str16 = this.gridChart6.ChartContrl.SeriesInfos[0].LegendName;
            string str17 = this.gridChart6.ChartContrl.SeriesInfos[1].LegendName;
            string str18 = this.gridChart6.ChartContrl.SeriesInfos[2].LegendName;
            string str19 = this.gridChart7.ChartContrl.SeriesInfos[0].LegendName;
            string str20 = this.gridChart7.ChartContrl.SeriesInfos[1].LegendName;
            string str21 = this.gridChart7.ChartContrl.SeriesInfos[2].LegendName;
            string str22 = this.gridChart8.ChartContrl.SeriesInfos[0].LegendName;
            string str23 = this.gridChart8.ChartContrl.SeriesInfos[1].LegendName;
            string str24 = this.gridChart8.ChartContrl.SeriesInfos[2].LegendName;
            string str25 = this.gridChart9.ChartContrl.SeriesInfos[0].LegendName;
            string str26 = this.gridChart9.ChartContrl.SeriesInfos[1].LegendName;
            string str27 = this.gridChart9.ChartContrl.SeriesInfos[2].LegendName;
            string str28 = this.gridChart10.ChartContrl.SeriesInfos[0].LegendName;
            string str29 = this.gridChart10.ChartContrl.SeriesInfos[1].LegendName;
            string str30 = this.gridChart10.ChartContrl.SeriesInfos[2].LegendName;
            // Only series that InitCommon names get a key. str11, str12, str15, str17, str18,
            // str20, str21, str24, str26, str27 and str30 belong to hidden series and are skipped.
            // Assigning through the indexer means two series sharing a name would share one list
            // instead of throwing.
            dictionary[legendName] = new List<DataRow>();
            dictionary[str2] = new List<DataRow>();
            dictionary[str3] = new List<DataRow>();
            dictionary[str4] = new List<DataRow>();
            dictionary[str5] = new List<DataRow>();
            dictionary[str6] = new List<DataRow>();
            dictionary[str7] = new List<DataRow>();
            dictionary[str8] = new List<DataRow>();
            dictionary[str9] = new List<DataRow>();
            dictionary[str10] = new List<DataRow>();
            dictionary[str13] = new List<DataRow>();
            dictionary[str14] = new List<DataRow>();
            dictionary[str16] = new List<DataRow>();
            dictionary[str19] = new List<DataRow>();
            dictionary[str22] = new List<DataRow>();
            dictionary[str23] = new List<DataRow>();
            dictionary[str25] = new List<DataRow>();
            dictionary[str28] = new List<DataRow>();
            dictionary[str29] = new List<DataRow>();
            // Rows whose STR_NAME matches no key are dropped; STR_NAME must not be DBNull, because
            // the string cast would throw.
            foreach (DataRow row in this._dataTable.DataTableToArray())
            {
                string key = (string) row["STR_NAME"];
                if (dictionary.ContainsKey(key))
                {
                    dictionary[key].Add(row);
                }
            }
            // The return value is not used, because BuildDaTaTable stores its table on the chart
            // itself.
            this.BuildDaTaTable(this.gridChart1, dictionary);
            this.BuildDaTaTable(this.gridChart2, dictionary);
            this.BuildDaTaTable(this.gridChart3, dictionary);
            this.BuildDaTaTable(this.gridChart4, dictionary);
            this.BuildDaTaTable(this.gridChart5, dictionary);
            this.BuildDaTaTable(this.gridChart6, dictionary);
            this.BuildDaTaTable(this.gridChart7, dictionary);
            this.BuildDaTaTable(this.gridChart8, dictionary);
            this.BuildDaTaTable(this.gridChart9, dictionary);
            this.BuildDaTaTable(this.gridChart10, dictionary);
            // The second table feeds the grids; each row names its panel through STR_LEIBIE.
            DataTable table2 = DataCache.QueryMAC_JJZBTB_TJ();
            List<DataRow> list2 = new List<DataRow>();
            List<DataRow> list3 = new List<DataRow>();
            List<DataRow> list4 = new List<DataRow>();
            List<DataRow> list5 = new List<DataRow>();
            List<DataRow> list6 = new List<DataRow>();
            List<DataRow> list7 = new List<DataRow>();
            List<DataRow> list8 = new List<DataRow>();
            List<DataRow> list9 = new List<DataRow>();
            List<DataRow> list10 = new List<DataRow>();
            List<DataRow> list11 = new List<DataRow>();
            DataRow[] tableArray = table2.DataTableToArray();
            // Each row goes to at most one list. Filters are checked from panel 10 down to panel 1
            // and the first equal one wins, which only matters if two panels share a Filter. Rows
            // that match none are dropped. The comparison is exact and ordinal, so a trailing
            // space or different bracket keeps a row out.
            for (int i = 0; i < tableArray.Length; i++)
            {
                DataRow item = tableArray[i];
                if (((string) item["STR_LEIBIE"]) == this.gridChart10.Filter)
                {
                    list11.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart9.Filter)
                {
                    list10.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart8.Filter)
                {
                    list9.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart7.Filter)
                {
                    list8.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart6.Filter)
                {
                    list7.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart5.Filter)
                {
                    list6.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart4.Filter)
                {
                    list5.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart3.Filter)
                {
                    list4.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart2.Filter)
                {
                    list3.Add(item);
                    continue;
                }
                if (((string) item["STR_LEIBIE"]) == this.gridChart1.Filter)
                {
                    list2.Add(item);
                }
            }
            // CopyToDataTable throws InvalidOperationException on an empty sequence, so a
            // category without rows is bound to an empty copy of the source table's schema.
            this.gridChart1.GridControl.DataSource = list2.Count > 0 ? list2.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart2.GridControl.DataSource = list3.Count > 0 ? list3.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart3.GridControl.DataSource = list4.Count > 0 ? list4.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart4.GridControl.DataSource = list5.Count > 0 ? list5.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart5.GridControl.DataSource = list6.Count > 0 ? list6.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart6.GridControl.DataSource = list7.Count > 0 ? list7.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart7.GridControl.DataSource = list8.Count > 0 ? list8.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart8.GridControl.DataSource = list9.Count > 0 ? list9.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart9.GridControl.DataSource = list10.Count > 0 ? list10.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            this.gridChart10.GridControl.DataSource = list11.Count > 0 ? list11.ToArray().CopyToDataTable().DefaultView : table2.Clone().DefaultView;
            // Layout resumes before the source tables are released, after every grid and chart has
            // been bound.
            base.ResumeLayout(false);
            // The grid and chart tables are copies built by CopyToDataTable or Clone, so they do not hold
            // rows of the source tables being released here.
            CommonService.DisposeDataTable(this._dataTable);
            CommonService.DisposeDataTable(table2);
        }

        /// <summary>
        /// Uses the Series1 rows as the base table, then merges the Series2 and Series3 rows on
        /// DAT_DATE, so each date ends up as one row holding the value column of every series.
        /// Always returns null; the result is stored in ChartContrl.DataTable.
        /// </summary>
        public DataTable BuildDaTaTable(GridChart gridChart, Dictionary<string, List<DataRow>> dictionary)
        {
            // A series with an empty or null legend adds nothing. A non-empty legend that has no
            // dictionary key throws KeyNotFoundException.
            List<DataRow> list = string.IsNullOrEmpty(gridChart.Series1.LegendName) ? null : dictionary[gridChart.Series1.LegendName];
            List<DataRow> list2 = string.IsNullOrEmpty(gridChart.Series2.LegendName) ? null : dictionary[gridChart.Series2.LegendName];
            List<DataRow> list3 = string.IsNullOrEmpty(gridChart.Series3.LegendName) ? null : dictionary[gridChart.Series3.LegendName];
            // When the base series has no rows, the chart keeps the table it already had.
            if (list != null && list.Count > 0)
            {
                DataTable table = list.ToArray().CopyToDataTable();
                // The key on DAT_DATE lets Merge match rows by date instead of appending them.
                // Setting it throws if one series has two rows with the same date.
                table.PrimaryKey = new DataColumn[] { table.Columns["DAT_DATE"] };
                if (list2 != null)
                {
                    // A series without rows still gets its own, empty column.
                    DataTable table2 = list2.Count > 0 ? list2.ToArray().CopyToDataTable() : list[0].Table.Clone();
                    // Renames the value column to keep it apart from the base's. For example, if
                    // Series2 reads VALUE with the legend "PPI(%)", the column becomes
                    // "VALUE_PPI(%)".
                    string str = gridChart.Series2.YAxisFiledName + "_" + gridChart.Series2.LegendName;
                    table2.Columns[gridChart.Series2.YAxisFiledName].ColumnName = str;
                    // The series must now read the renamed column, or the chart would find no data
                    // for it.
                    gridChart.Series2.YAxisFiledName = str;
                    table2.PrimaryKey = new DataColumn[] { table2.Columns["DAT_DATE"] };
                    // Other columns share names with the base, so for a date present in both
                    // tables this overwrites them with this series' values. Dates found only here
                    // become new rows whose base value column is null.
                    table.Merge(table2);
                    // Merge has already copied the values into table, so clearing the temporary
                    // table leaves the chart data intact.
                    table2.Clear();
                }
                if (list3 != null)
                {
                    DataTable table3 = list3.Count > 0 ? list3.ToArray().CopyToDataTable() : list[0].Table.Clone();
                    string str2 = gridChart.Series3.YAxisFiledName + "_" + gridChart.Series3.LegendName;
                    table3.Columns[gridChart.Series3.YAxisFiledName].ColumnName = str2;
                    gridChart.Series3.YAxisFiledName = str2;
                    table3.PrimaryKey = new DataColumn[] { table3.Columns["DAT_DATE"] };
                    table.Merge(table3);
                    table3.Clear();
                }
                // Marks every merged row as unchanged, so the table starts with no pending edits.
                table.AcceptChanges();
                // The chart's previous table is released before it is replaced.
                if (gridChart.ChartContrl.DataTable != null)
                {
                    CommonService.DisposeDataTable(gridChart.ChartContrl.DataTable);
                }
                gridChart.ChartContrl.DataTable = table;
            }
            return null;
        }

        /// <summary>
        /// Only the width follows the control; the height stays at 1500, so the panels scroll
        /// vertically.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.tableLayoutPanel1.Width = base.Width - 5;
        }

        /// <summary>
        /// Gives each visible series its legend name and hides Series2 and Series3 on charts that
        /// use fewer series. It then titles the panels from CommonContant.ChartTitles.
        /// </summary>
        public void InitCommon(CommonContant CommonContant)
        {
            this.gridChart1.Series1.LegendName = "差值";
            this.gridChart1.Series2.LegendName = "PPI(%)";
            this.gridChart1.Series3.LegendName = "CPI(%)";
            this.gridChart2.Series1.LegendName = "CPI";
            this.gridChart2.Series2.LegendName = "CPI:非食品(%)";
            this.gridChart2.Series3.LegendName = "CPI:食品(%)";
            this.gridChart3.Series1.LegendName = "贷款余额增速(%)";
            this.gridChart3.Series2.LegendName = "M1增速(%)";
            this.gridChart3.Series3.LegendName = "M2增速(%)";
            this.gridChart4.Series1.LegendName = "货币回笼与投放";
            // Hidden series get no legend here, and InitData gives their names no dictionary key.
            this.gridChart4.Series2.Visible = false;
            this.gridChart4.Series3.Visible = false;
            this.gridChart5.Series1.LegendName = "存贷差(亿元)";
            this.gridChart5.Series2.LegendName = "贷存比(%)";
            this.gridChart5.Series3.Visible = false;
            this.gridChart6.Series1.LegendName = "固定资产投资增速(%)";
            this.gridChart6.Series2.Visible = false;
            this.gridChart6.Series3.Visible = false;
            this.gridChart7.Series1.LegendName = "GDP同比增长(%)";
            this.gridChart7.Series2.Visible = false;
            this.gridChart7.Series3.Visible = false;
            this.gridChart8.Series1.LegendName = "贸易顺差(亿美元)";
            this.gridChart8.Series2.LegendName = "外汇储备(亿美元)";
            this.gridChart8.Series3.Visible = false;
            this.gridChart9.Series1.LegendName = "美元兑人民币(元/美元)";
            this.gridChart9.Series2.Visible = false;
            this.gridChart9.Series3.Visible = false;
            this.gridChart10.Series1.LegendName = "国债占比(%)";
            this.gridChart10.Series2.LegendName = "存款占比(%)";
            this.gridChart10.Series3.Visible = false;
            // The ten default titles are written into the caller's object, so any later user of
            // the same CommonContant sees them.
            if (CommonContant.ChartTitles == null)
            {
                CommonContant.ChartTitles = new List<string>();
            }
            if (CommonContant.ChartTitles.Count == 0)
            {
                CommonContant.ChartTitles.AddRange(new string[] { "CPI/PPI", "CPI同比增长", "M1/M2/贷款余额增速比较", "货币回笼/投放", "存贷差与贷存比变化", "固定资产投资增速(%)", "GDP同比增长(%)", "贸易顺逆差与外汇储备", "人民币汇率", "保险公司国债投资比例" });
            }
            // A caller-supplied title list needs at least ten entries; a shorter one throws
            // ArgumentOutOfRangeException here.
            this.gridChart1.ChartTitle.Text = CommonContant.ChartTitles[0];
            this.gridChart2.ChartTitle.Text = CommonContant.ChartTitles[1];
            this.gridChart3.ChartTitle.Text = CommonContant.ChartTitles[2];
            this.gridChart4.ChartTitle.Text = CommonContant.ChartTitles[3];
            this.gridChart5.ChartTitle.Text = CommonContant.ChartTitles[4];
            this.gridChart6.ChartTitle.Text = CommonContant.ChartTitles[5];
            this.gridChart7.ChartTitle.Text = CommonContant.ChartTitles[6];
            this.gridChart8.ChartTitle.Text = CommonContant.ChartTitles[7];
            this.gridChart9.ChartTitle.Text = CommonContant.ChartTitles[8];
            this.gridChart10.ChartTitle.Text = CommonContant.ChartTitles[9];
        }

        /// <summary>
        /// Write-only; the next OnResize sets the width back to the control width minus 5.
        /// </summary>
        public int LayoutWidth
        {
            set
            {
                this.tableLayoutPanel1.Width = value;
            }
        }
    }
}
