/*
 * Shows one category breakdown of a result table as a pie chart, a bar chart and a numeric grid,
 * and the pie chart's title text decides which breakdown applies. That title is the shared key:
 * GetLeiBieList, GetPieFeild and Getcolumns each switch on it, so it has to be set before columns
 * are built or the pie is drawn. For the grid, GetGridColumns adds the title's columns and
 * ChangeToGrid then formats every column after the first. For the pie, DarwPie passes the source
 * table to DataHander, which pairs the labels from GetLeiBieList with the values PieValue reads
 * from the "占比%" row, using GetPieFeild's column names. GetStaticName and GetBarFilterModeForPie
 * turn ScSerchBar's selection and dates into a procedure name and two date filters, and
 * ClearViewData empties all three views.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Views.Grid;
using TalreRo.Business;
using DevExpress.XtraGrid.Views.Base;
using TalreRo.Business.Charts;
using TalreRo.Business.Base;
using TalreRo.BaseControls;
using TalreRo.Common;
using EmGraph;
using EmGraph.EMChart;
using TalreRo.Common.FormPanel;
using GridColumn = DevExpress.XtraGrid.Columns.GridColumn;


namespace TalreRo.BaseControls.Items.InvestmentMarket
{
    /// <summary>
    /// Panel that shows one share breakdown three ways: an EMChart pie on the left, a
    /// BarChartControlUnit filling the rest, and a read-only grid docked below. Which breakdown is
    /// shown depends only on the pie chart's title text. IClearData is met through ClearViewData.
    /// </summary>
    public class EMChartControlUnit : UserControl, IClearData
    {
        /// <summary>
        /// Unlike the child controls, this container is disposed only when Dispose receives
        /// disposing as true.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The pie chart. Every switch in this class reads its ChartTitle.Text, and ClearViewData
        /// tests its DataTable to tell whether a pie has been drawn.
        /// </summary>
        private EMChart chartControl1;
        /// <summary>
        /// Fills the panel area to the right of the pie. This control touches it only to clear it,
        /// through the bar chart's own ClearViewData.
        /// </summary>
        private BarChartControlUnit barChartControlUnit1;
        /// <summary>
        /// Main and only view of gridControl1. It starts with no columns, and GetGridColumns adds
        /// them from the current title.
        /// </summary>
        private GridView gridView1;
        /// <summary>
        /// Bottom grid. ClearViewData sets its DataSource to null, and nothing in this class binds
        /// it to data.
        /// </summary>
        private GridControl gridControl1;
        /// <summary>
        /// Holds both charts, so their left and fill docking is worked out inside this panel rather
        /// than against the grid.
        /// </summary>
        private Panel panel;

        /// <summary>
        /// Children are disposed whatever the value of disposing. Any exception is logged through
        /// CommonService.Log and not rethrown, so disposal never throws to the caller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The try also covers base.Dispose, so a failure there is logged the same way as a
            // failure in a child.
            try
            {
                // Each field is null-checked before disposal, so a field that was never assigned
                // is skipped instead of raising NullReferenceException.
                if (chartControl1 != null)
                {
                    chartControl1.Dispose();
                }
                if (barChartControlUnit1 != null)
                {
                    barChartControlUnit1.Dispose();
                }
                if (gridView1 != null)
                {
                    gridView1.Dispose();
                }
                if (panel != null)
                {
                    panel.Dispose();
                }
                if (gridControl1 != null)
                {
                    gridControl1.Dispose();
                }
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                // Runs after the children are disposed. If any earlier Dispose call throws,
                // control jumps to the catch and this base call is skipped.
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Docking is laid out in reverse order of adding. Inside the panel, chartControl1 (added
        /// last) takes the left 500 pixels first, and the bar chart fills what remains. On the
        /// control, gridControl1 takes the bottom 65 pixels, and the panel fills the space above
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new Panel();
            this.chartControl1 = new EMChart();
            this.barChartControlUnit1 = new BarChartControlUnit();
            this.gridView1 = new GridView();
            this.gridControl1 = new GridControl();
            ((ISupportInitialize)this.gridView1).BeginInit();
            ((ISupportInitialize)this.gridControl1).BeginInit();
            this.SuspendLayout();
            // 
            // chartControl1
            // 
            this.chartControl1.ChartType = default(ChartType);
            this.chartControl1.DataTable = null;
            this.chartControl1.Dock = DockStyle.Left;
            this.chartControl1.IsCutomerShapZoomingWithChart = false;
            this.chartControl1.IsEnableHZoom = false;
            this.chartControl1.IsEnableVZoom = false;
            this.chartControl1.IsEnableWheelZoom = false;
            this.chartControl1.IsLogarithmic = false;
            this.chartControl1.IsScientificNotation = false;
            this.chartControl1.IsShowLegend = false;
            this.chartControl1.IsShowLegendCheckBox = true;
            this.chartControl1.IsShowPointValues = true;
            this.chartControl1.IsShowToolbar = false;
            this.chartControl1.Location = new Point(0, 0);
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.SeriesInfos = null;
            this.chartControl1.Size = new Size(500, 235);
            this.chartControl1.TabIndex = 8;
            this.chartControl1.XAxisDataType = default(AxisType);
            this.chartControl1.XAxisFormat = "f1";
            this.chartControl1.XAxisFormatWithRefresh = "f1";
            this.chartControl1.YAxisDataType = default(AxisType);
            // 
            // barChartControlUnit1
            // 
            this.barChartControlUnit1.Dock = DockStyle.Fill;
            this.barChartControlUnit1.Location = new Point(500, 0);
            this.barChartControlUnit1.Name = "barChartControlUnit1";
            this.barChartControlUnit1.Size = new Size(500, 235);
            this.barChartControlUnit1.TabIndex = 9;
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsDetail.EnableDetailToolTip = true;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.PreviewFieldName = "Description";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = DockStyle.Bottom;
            this.gridControl1.Location = new Point(0, 235);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new Size(1000, 65);
            this.gridControl1.TabIndex = 7;
            this.gridControl1.ViewCollection.AddRange(new BaseView[] { this.gridView1 });
            // 
            // panel
            // 
            try
            {
                this.panel.Controls.Add(this.barChartControlUnit1);
                this.panel.Controls.Add(this.chartControl1);
            }
            catch (Exception)
            {
            }
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new Point(286, 0);
            this.panel.Size = new Size(584, 540);
            // 
            // EMChartControlUnit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 11F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = CommonService.SetBackColor();
            this.Controls.Add(this.panel);
            this.Controls.Add(this.gridControl1);
            this.Name = "EMChartControlUnit";
            this.Size = new Size(1000, 300);
            ((ISupportInitialize)this.gridView1).EndInit();
            ((ISupportInitialize)this.gridControl1).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Supplies the selection index and the date range read by GetStaticName and
        /// GetBarFilterModeForPie. Since it is a public field, a caller may swap in the search bar
        /// actually shown, and these methods then read that one.
        /// </summary>
        public SCSerchBar ScSerchBar = new SCSerchBar();

        /// <summary>
        /// ScSerchBar's field initializer runs before this body, so the search bar exists once
        /// construction finishes. It is not added to Controls here.
        /// </summary>
        public EMChartControlUnit()
        {
            // Creates and docks the pie, bar chart, panel and grid. No data or grid columns exist
            // until the public methods are called.
            InitializeComponent();
        }

        /// <summary>
        /// gridcontrol
        /// </summary>
        public GridControl GridControl
        {
            // Returns the same grid instance for the control's lifetime, and ClearViewData reaches
            // the grid through this property.
            get { return this.gridControl1; }
        }


        /// <summary>
        /// Every title-based switch reads ChartTitle.Text through this property. Setting the title
        /// here changes which labels, value columns and grid columns are produced.
        /// </summary>
        public EMChart PieChartControl
        {
            get { return chartControl1; }
        }

        /// <summary>
        /// Returns the bar chart instance, and ClearViewData clears it through this property.
        /// </summary>
        public BarChartControlUnit barChartControlUnit
        {
            get { return barChartControlUnit1; }
        }

        /// <summary>
        /// girdview
        /// </summary>
        public GridView GridView
        {
            // Returns gridView1, the view that GetGridColumns and ChangeToGrid work on.
            get { return gridView1; }
            set { value = gridView1; }
        }

        /// <summary>
        /// 获取查询使用的存储过程名称
        /// </summary>
        /// <returns></returns>
        public string GetStaticName()
        {
            // Only index 0 selects the "...3" procedure; every other index, including -1 for no
            // selection, selects "...4".
            if (ScSerchBar.SelctionBox.SelectedIndex != 0)
            {
                // Example: with the second entry selected (index 1), or with nothing selected,
                // this name is returned.
                return "FSPE_FAXINGSHICHANGINFO4";
            }
            return "FSPE_FAXINGSHICHANGINFO3";
        }
        /// <summary>
        /// 绑定查询条件
        /// </summary>
        /// <returns></returns>
        public List<FilterMode> GetBarFilterModeForPie()
        {
            // Both dates keep only the day, as yyyy-MM-dd, so the time part of the editors never
            // reaches the query.
            List<FilterMode> list = new List<FilterMode>();
            FilterMode mode = new FilterMode();
            // The start date binds to DAT_XSKAISHIDATE with FILTER.DAYUDENGYU, and the end date
            // binds to DAT_XSJIESHUDATE with FILTER.XIAOYUDENGYU. The list order is start, then
            // end.
            mode.BindParam = "DAT_XSKAISHIDATE";
            mode.Filter = FILTER.DAYUDENGYU;
            mode.Value = ScSerchBar.StartDate.DateTime.ToString("yyyy-MM-dd");
            list.Add(mode);

            // A fresh FilterMode is needed here. If the end-date fields were written into the
            // first instance, the list would hold that one object twice and the start-date values
            // would be lost.
            mode = new FilterMode();
            mode.BindParam = "DAT_XSJIESHUDATE";
            mode.Filter = FILTER.XIAOYUDENGYU;
            mode.Value = ScSerchBar.EndDate.DateTime.ToString("yyyy-MM-dd");
            list.Add(mode);


            // Each call builds a new list of exactly two entries from the search bar's current
            // dates. A start date later than the end date is passed through unchanged.
            return list;

        }
        /// <summary>
        /// The chart title must be set before this call, because DataHander picks its labels and
        /// value columns from that title.
        /// </summary>
        public void DarwPie(DataTable dt)
        {
            // Set on every call, so the chart becomes a pie even if it was used for another chart
            // type before.
            PieChartControl.ChartType = ChartType.Pie;

            SeriesInfo serisinfo = new SeriesInfo();
            PieChartControl.XAxisDataType = AxisType.TEXT;
            // These field names must match the column names that DataHander creates, or the series
            // finds no data.
            serisinfo.XAxisFiledName = "LIEBIE";
            serisinfo.YAxisFiledName = "ZHANBI";
            List<SeriesInfo> lstserinfo = new List<SeriesInfo>();
            // A one-element list, so the pie is drawn from a single series.
            lstserinfo.Add(serisinfo);
            // SeriesInfos and XAxisDataType are set before DrawChart so the draw uses this single
            // text-keyed series.
            PieChartControl.SeriesInfos = lstserinfo;
            // The source table is not drawn directly. DataHander reduces it to one label/value row
            // per category, using the title in effect at this moment.
            DataTable dtchart = DataHander(dt);
            // With an unmatched title, or with no "占比%" row, the table passed to DrawChart has its
            // two columns but no rows.
            PieChartControl.DrawChart(dtchart);
        }
        /// <summary>
        /// 构建饼状图的数据源
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataTable DataHander(DataTable dt)
        {
            // A new table is built on each call, and dt is only read, never changed.
            DataTable dtreturn = new DataTable();
            dtreturn.Columns.Add("LIEBIE", typeof(string));
            dtreturn.Columns.Add("ZHANBI", typeof(object));
            // Labels come from the title alone, not from dt, so their count is fixed for each
            // title: 3, 7, 6, 6 or 8.
            string[] strleibie = GetLeiBieList();
            // Worked case: with the title "收益方式" and a "占比%" row holding 40, 35 and 25 in
            // INT_BBGD, INT_BBFD and INT_FBB, the labels are 保本固定型, 保本浮动型 and 非保本型 and the values
            // are 40, 35 and 25. Three rows result, each pairing the label and the value at the
            // same position.
            object[] zhanbi = PieValue(dt);
            // The loop runs over the shorter of the label and value counts. When dt has no "占比%"
            // row, zhanbi is empty and the returned table has no rows.
            for (int i = 0; i < strleibie.Length && i < zhanbi.Length; i++)
            {
                // Rows are added in label order, which is also the order GetPieFeild gives the
                // value columns.
                DataRow row = dtreturn.NewRow();
                row["LIEBIE"] = strleibie[i];
                // ZHANBI is typed object so DBNull and any numeric type from the source pass
                // through unchanged.
                row["ZHANBI"] = zhanbi[i];
                dtreturn.Rows.Add(row);
            }
            return dtreturn;


            
        }
        /// <summary>
        /// Returns the pie-field values of every row whose STR_NAME is "占比%", in GetPieFeild order.
        /// With two such rows, the values of the second are appended after the first, and
        /// DataHander only reads the first set. The cast to string throws InvalidCastException when
        /// STR_NAME holds DBNull or any non-string value.
        /// </summary>
        public object[] PieValue(DataTable dt)
        {
            // A list collects the values because the number of matching rows is not known in
            // advance.
            List<object> objlstreturn = new List<object>();
            // Column names come from the same title as GetLeiBieList's labels, which keeps
            // position i of both arrays on the same category.
            string[] strleibie = GetPieFeild();
            // Every row is checked, and the loop does not stop after the first match.
            foreach(DataRow row in dt.DataTableToArray())
            {
                // The comparison is an exact, ordinal string match, so "占比" without the percent
                // sign, or with extra spaces, does not match.
                if((string)row["STR_NAME"] == "占比%")
                {
                    for(int i = 0;i < strleibie.Length;i ++)
                    {
                        // Every name from GetPieFeild must exist as a column in dt, or the indexer
                        // throws.
                        objlstreturn.Add(row[strleibie[i]]);
                    }
                }
            }
            // Returns an empty array when dt has no matching row or when the title matches no
            // case.
            return objlstreturn.ToArray();

        }
        /// <summary>
        /// 设置GridView的标题集合
        /// </summary>
        /// <returns></returns>
        public void GetGridColumns()
        {
            // AddRange appends to the existing columns, so a second call with the same title adds
            // that title's columns again. With an unmatched title nothing is added.
            GridView.Columns.AddRange(Getcolumns());

        }
        /// <summary>
        /// 获取饼图的类别名称
        /// </summary>
        /// <returns></returns>
        public string[] GetLeiBieList()
        {
            List<string> strlstcolumns = new List<string>();
            // The match is exact on the title text. Any other title, including an empty one,
            // yields an empty array.
            switch (PieChartControl.ChartTitle.Text)
            {
                // These three labels line up by position with INT_BBGD, INT_BBFD and INT_FBB from
                // GetPieFeild.
                case "收益方式":
                    strlstcolumns.Add("保本固定型");
                    strlstcolumns.Add("保本浮动型");
                    strlstcolumns.Add("非保本型");
                    break;
                // Seven labels ending with 未公布, matched by position with GetPieFeild's seven
                // columns from INT_1YINEI to INT_WEIGONGBU.
                case "委托期月数":
                    strlstcolumns.Add("1个月以内");
                    strlstcolumns.Add("1~3个月");
                    strlstcolumns.Add("3~6个月");
                    strlstcolumns.Add("6~12个月");
                    strlstcolumns.Add("12~24个月");
                    strlstcolumns.Add("24个月以上");
                    strlstcolumns.Add("未公布");
                    break;
                // Six labels, matched by position with INT_RMB through INT_QITA.
                case "币种":
                    strlstcolumns.Add("人民币");
                    strlstcolumns.Add("美元");
                    strlstcolumns.Add("港元");
                    strlstcolumns.Add("澳大利亚元");
                    strlstcolumns.Add("欧元");
                    strlstcolumns.Add("其他货币");
                    break;
                // Six labels, matched by position with INT_0TO2RATE through INT_WEIGONGBUBZ.
                case "预计收益率":
                    strlstcolumns.Add("0~2%（含）");
                    strlstcolumns.Add("2~3% (含)");
                    strlstcolumns.Add("3~5%（含）");
                    strlstcolumns.Add("5~8%（含）");
                    strlstcolumns.Add("8%以上");
                    strlstcolumns.Add("未公布");
                    break;
                // Eight labels, matched by position with INT_GUPIAO through INT_QITADUIXINAG.
                case "基础资产":
                    strlstcolumns.Add("股票");
                    strlstcolumns.Add("债券");
                    strlstcolumns.Add("利率");
                    strlstcolumns.Add("票据");
                    strlstcolumns.Add("信贷资产");
                    strlstcolumns.Add("汇率");
                    strlstcolumns.Add("商品");
                    strlstcolumns.Add("其他");
                    break;
            }

            return strlstcolumns.ToArray();
        }

        /// <summary>
        /// 设置GridView的标题集合
        /// </summary>
        /// <returns></returns>
        public GridColumn[] Getcolumns()
        {
            // Each column disables its own filter, in addition to the filtering that gridView1
            // already turns off.
            List<GridColumn> colls = new List<GridColumn>();

            // Each matched case yields STR_NAME at VisibleIndex 0, then the category columns in
            // GetPieFeild order, then a total column at the highest index. An unmatched title
            // yields an empty array.
            switch (PieChartControl.ChartTitle.Text)
            {
                case "收益方式":
                    // coll is declared in this first section. C# scopes it to the whole switch
                    // block, so the later sections assign it without declaring it again.
                    GridColumn coll = new GridColumn();
                    coll.Caption = "指标名称";
                    coll.FieldName = "STR_NAME";
                    coll.Name = "STR_NAME";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    // VisibleIndex sets the display order, which in this case runs from 0 to 4.
                    coll.VisibleIndex = 0; 
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "保本固定型";
                    coll.FieldName = "INT_BBGD";
                    coll.Name = "INT_BBGD";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 1;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "保本浮动型";
                    coll.FieldName = "INT_BBFD";
                    coll.Name = "INT_BBFD";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 2;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "非保本型";
                    coll.FieldName = "INT_FBB";
                    coll.Name = "INT_FBB";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 3;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "合计";
                    // Shown in the grid only, because PieValue never reads INT_SHOUYIHEJI.
                    coll.FieldName = "INT_SHOUYIHEJI";
                    coll.Name = "INT_SHOUYIHEJI";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 4;
                    colls.Add(coll);
                    break;
                case "委托期月数":
                    // Each later section begins by giving the shared variable a new GridColumn, so
                    // no column object is shared between sections.
                    coll = new GridColumn();
                    coll.Caption = "指标名称";
                    coll.FieldName = "STR_NAME";
                    coll.Name = "STR_NAME";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 0;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "1个月以内";
                    coll.FieldName = "INT_1YINEI";
                    coll.Name = "INT_1YINEI";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 1;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "1~3个月";
                    coll.FieldName = "INT_1TO3";
                    coll.Name = "INT_1TO3";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 2;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "3~6个月";
                    coll.FieldName = "INT_3TO6";
                    coll.Name = "INT_3TO6";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 3;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "6~12个月";
                    coll.FieldName = "INT_6TO12";
                    coll.Name = "INT_6TO12";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 4;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "12~24个月";
                    coll.FieldName = "INT_12TO24";
                    coll.Name = "INT_12TO24";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 5;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "24个月以上";
                    coll.FieldName = "INT_24YISHANG";
                    coll.Name = "INT_24YISHANG";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 6;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "未公布";
                    coll.FieldName = "INT_WEIGONGBU";
                    coll.Name = "INT_WEIGONGBU";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 7;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "合计";
                    // This total sits at VisibleIndex 8, one past the seven category columns.
                    coll.FieldName = "INT_WEITUOHEJI";
                    coll.Name = "INT_WEITUOHEJI";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 8;
                    colls.Add(coll);
                    break;
                case "币种":
                    coll = new GridColumn();
                    coll.Caption = "指标名称";
                    coll.FieldName = "STR_NAME";
                    coll.Name = "STR_NAME";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 0;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "人民币";
                    coll.FieldName = "INT_RMB";
                    coll.Name = "INT_RMB";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 1;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "美元";
                    coll.FieldName = "INT_USD";
                    coll.Name = "INT_USD";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 2;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "港元";
                    coll.FieldName = "INT_HKD";
                    coll.Name = "INT_HKD";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 3;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "澳大利亚元";
                    // IND_AUD, and IND_EUR below it, keep the IND_ prefix. GetPieFeild uses the
                    // same spelling, so the grid and the pie read the same columns.
                    coll.FieldName = "IND_AUD";
                    coll.Name = "IND_AUD";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 4;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "欧元";
                    coll.FieldName = "IND_EUR";
                    coll.Name = "IND_EUR";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 5;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "其他外币";
                    coll.FieldName = "INT_QITA";
                    coll.Name = "INT_QITA";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 6;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "合计";
                    coll.FieldName = "INT_BIZHEJI";
                    coll.Name = "INT_BIZHEJI";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 7;
                    colls.Add(coll);
                    break;
                case "预计收益率":
                    coll = new GridColumn();
                    coll.Caption = "指标名称";
                    coll.FieldName = "STR_NAME";
                    coll.Name = "STR_NAME";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 0;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "0~2%（含）";
                    coll.FieldName = "INT_0TO2RATE";
                    coll.Name = "INT_0TO2RATE";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 1;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "2~3%（含）";
                    coll.FieldName = "INT_2TO3RATE";
                    coll.Name = "INT_2TO3RATE";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 2;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "3~5%（含）";
                    coll.FieldName = "INT_3TO5RATE";
                    coll.Name = "INT_3TO5RATE";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 3;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "5~8%（含）";
                    coll.FieldName = "INT_5TO8RATE";
                    coll.Name = "INT_5TO8RATE";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 4;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "8%以上";
                    coll.FieldName = "INT_8YSRATE";
                    coll.Name = "INT_8YSRATE";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 5;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "未公布";
                    coll.FieldName = "INT_WEIGONGBUBZ";
                    coll.Name = "INT_WEIGONGBUBZ";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 6;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "合计";
                    coll.FieldName = "INT_YUJIHEJI";
                    coll.Name = "INT_YUJIHEJI";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 7;
                    colls.Add(coll);
                    break;
                case "基础资产":
                    coll = new GridColumn();
                    coll.Caption = "指标名称";
                    coll.FieldName = "STR_NAME";
                    coll.Name = "STR_NAME";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 0;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "股票";
                    coll.FieldName = "INT_GUPIAO";
                    coll.Name = "INT_GUPIAO";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 1;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "债券";
                    coll.FieldName = "INT_ZHAIQUAN";
                    coll.Name = "INT_ZHAIQUAN";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 2;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "利率";
                    coll.FieldName = "INT_LILV";
                    coll.Name = "INT_LILV";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 3;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "票据";
                    coll.FieldName = "INT_PIAOJU";
                    coll.Name = "INT_PIAOJU";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 4;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "信贷资产";
                    coll.FieldName = "INT_XINDAI";
                    coll.Name = "INT_XINDAI";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 5;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "汇率";
                    coll.FieldName = "INT_HUILV";
                    coll.Name = "INT_HUILV";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 6;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "商品";
                    coll.FieldName = "INT_SHANGPIN";
                    coll.Name = "INT_SHANGPIN";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 7;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "其他";
                    coll.FieldName = "INT_QITADUIXINAG";
                    coll.Name = "INT_QITADUIXINAG";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 8;
                    colls.Add(coll);
                    coll = new GridColumn();
                    coll.Caption = "合计";
                    coll.FieldName = "INT_INTDUIXIANGHEJI";
                    coll.Name = "INT_INTDUIXIANGHEJI";
                    coll.OptionsFilter.AllowFilter = false;
                    coll.Visible = true;
                    coll.VisibleIndex = 9;
                    colls.Add(coll);
                    break;
            }
            // New column objects are built on each call, so the returned array shares no columns
            // with an earlier call's result.
            return colls.ToArray();
        }
        /// <summary>
        /// 设置GridView的数值格式与样式
        /// </summary>
        public void ChangeToGrid()
        {
            // Starts at 1 to leave the STR_NAME text column unformatted.
            for (int i = 1; i < this.GridView.Columns.Count; i++)
            {
                // If GetGridColumns has not run yet, the view has no columns and this body is
                // never reached, so this method is meant to follow it. FormatType is set to
                // Numeric so the format string below is applied as a number format.
                this.GridView.Columns[i].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                // "N" gives group separators and two decimals in the current culture. Example:
                // 12345.6 is shown as "12,345.60" under en-US.
                this.GridView.Columns[i].DisplayFormat.FormatString = "{0:N}";
            }
            this.GridView.OptionsCustomization.AllowSort = false;
            // Sorting is turned off before the shared style is applied, so rows keep the order the
            // procedure returned them in.
            GridBusiness.SetGridStyle(this.GridView);
        }
        /// <summary>
        /// These are the value-column names, in the same order as the labels from GetLeiBieList.
        /// Each name must also match a FieldName in Getcolumns for the grid and pie to show the
        /// same figures. The total column is left out on purpose, so slices are only the
        /// categories.
        /// </summary>
        public string[] GetPieFeild()
        {
            List<string> strlstcolumns = new List<string>();
            switch (PieChartControl.ChartTitle.Text)
            {
                // Three columns, in the same order as the labels in GetLeiBieList's matching case.
                case "收益方式":
                    strlstcolumns.Add("INT_BBGD");
                    strlstcolumns.Add("INT_BBFD");
                    strlstcolumns.Add("INT_FBB");
                    break;
                case "委托期月数":
                    strlstcolumns.Add("INT_1YINEI");
                    strlstcolumns.Add("INT_1TO3");
                    strlstcolumns.Add("INT_3TO6");
                    strlstcolumns.Add("INT_6TO12");
                    strlstcolumns.Add("INT_12TO24");
                    strlstcolumns.Add("INT_24YISHANG");
                    strlstcolumns.Add("INT_WEIGONGBU");
                    break;
                case "币种":
                    strlstcolumns.Add("INT_RMB");
                    strlstcolumns.Add("INT_USD");
                    strlstcolumns.Add("INT_HKD");
                    strlstcolumns.Add("IND_AUD");
                    strlstcolumns.Add("IND_EUR");
                    strlstcolumns.Add("INT_QITA");
                    break;
                case "预计收益率":
                    strlstcolumns.Add("INT_0TO2RATE");
                    strlstcolumns.Add("INT_2TO3RATE");
                    strlstcolumns.Add("INT_3TO5RATE");
                    strlstcolumns.Add("INT_5TO8RATE");
                    strlstcolumns.Add("INT_8YSRATE");
                    strlstcolumns.Add("INT_WEIGONGBUBZ");
                    break;
                case "基础资产":
                    strlstcolumns.Add("INT_GUPIAO");
                    strlstcolumns.Add("INT_ZHAIQUAN");
                    strlstcolumns.Add("INT_LILV");
                    strlstcolumns.Add("INT_PIAOJU");
                    strlstcolumns.Add("INT_XINDAI");
                    strlstcolumns.Add("INT_HUILV");
                    strlstcolumns.Add("INT_SHANGPIN");
                    strlstcolumns.Add("INT_QITADUIXINAG");
                    break;
            }

            // An empty array makes PieValue add nothing, even for a "占比%" row, so DataHander then
            // returns an empty table.
            return strlstcolumns.ToArray();
        }
        /// <summary>
        /// 清除视图数据
        /// </summary>
        public void ClearViewData()
        {
            // A never-drawn pie has a null DataTable, so both disposing it and clearing the chart
            // are skipped.
            if (this.PieChartControl.DataTable != null)
            {
                // The pie's source table is disposed first, and then ClearChart is called on the
                // chart that held it.
                CommonService.DisposeDataTable(this.PieChartControl.DataTable);
                this.PieChartControl.ClearChart();
            }
            // The grid and bar chart are cleared even when the pie held nothing. The grid columns
            // stay in place for the next bind.
            this.GridControl.DataSource = null;
            // The bar chart's own ClearViewData decides what it clears.
            this.barChartControlUnit.ClearViewData();
        }
       
    }
}
