/*
 * Builds a screen that plots convertible bonds as a scatter chart, with conversion premium on X
 * and pure-bond premium on Y, and shows the same rows on a second grid tab. On load, and when the
 * button is clicked, LoadScatterDataSource sets up the grid columns and sends the asynchronous
 * request "rpt name=CbScatter date=yyyyMMdd". The callback BindScatterData hands the returned
 * DataTable to UpdateData on the UI thread. UpdateData stores the table in m_ScatterDataSource,
 * rebinds the grid, rebuilds the chart's single series point by point and sets the axis ranges
 * from the data plus a 3-unit margin. Right-clicking the grid offers a refresh that updates the
 * grid only, plus an Excel export. Right-clicking the chart offers saving it as a BMP file or
 * copying it to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;//需要用到datatable
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraCharts;
using LanraVel;
using DevExpress.XtraGrid.Views.Base;
using System.IO;
using System.Drawing.Imaging;


namespace RenmeDor
{
    /// <summary>
    /// The controls are created and wired in InitializeComponent, and the first data request is
    /// triggered from the Load event rather than from the constructor.
    /// </summary>
    public class ConvertibleBondAnalysisScatter : DevExpress.XtraEditors.XtraUserControl
    {

        #region 控件
        /// <summary>
        /// Only this container is released under the disposing flag. The named controls below are
        /// disposed in Dispose whatever the flag's value.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton buttonExtractData;
        private DevExpress.XtraEditors.DateEdit dateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private CyriTo.EMTabControl xtraTabControl;
        private CyriTo.EMTabPage xtraTabPage1;
        private CyriTo.EMTabPage xtraTabPage2;
        /// <summary>
        /// InitializeComponent sets this grid's GridControl and GridView to null. The real view is
        /// created by CreateGridControl in LoadScatterDataSource, so the GridView is not available
        /// before the first load.
        /// </summary>
        private UCGridTableView ucGridScatter;
        private DevExpress.XtraCharts.ChartControl chartScatter;
        #endregion

        #region 变量
        /// <summary>
        /// app
        /// </summary>
        IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// 散点数据源
        /// </summary>
        DataTable m_ScatterDataSource;
        /// <summary>
        /// 图表菜单
        /// </summary>
        DevExpress.Utils.Menu.DXPopupMenu m_ChartPopupMenu;
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConvertibleBondAnalysisScatter()
        {
            // This also hooks the Load event, which sets the date editor to today and issues the
            // first request.
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Every step is wrapped in one try block, so an exception from any Dispose call is
            // logged and the remaining steps, including base.Dispose, are skipped.
            try
            {
                // This is the table last passed to UpdateData by the request callback.
                if (m_ScatterDataSource != null)
                {
                    m_ScatterDataSource.Dispose();
                    m_ScatterDataSource = null;
                }
                if (m_ChartPopupMenu != null)
                {
                    m_ChartPopupMenu.Dispose();
                    m_ChartPopupMenu = null;
                }
                if (panelControl1 != null)
                    panelControl1.Dispose();
                if (buttonExtractData != null)
                    buttonExtractData.Dispose();
                if (dateEdit != null)
                    dateEdit.Dispose();
                if (labelControl1 != null)
                    labelControl1.Dispose();
                if (xtraTabControl != null)
                    xtraTabControl.Dispose();
                if (xtraTabPage1 != null)
                    xtraTabPage1.Dispose();
                if (xtraTabPage2 != null)
                    xtraTabPage2.Dispose();
                if (ucGridScatter != null)
                    ucGridScatter.Dispose();
                if (chartScatter != null)
                    chartScatter.Dispose();
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception err)
            {
                LanraVel.LogWriter.Write("债券", "初始化错误：" + err.Message + "\r\n" + err.StackTrace, LogScope.Error);
            }
        }

        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// Builds a top panel with the date editor and button, and a tab control that fills the
        /// rest: the chart tab first, then the data tab. The fixed 0–100 axis ranges set here are
        /// replaced by UpdateData once data arrives.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView1 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.PointSeriesView pointSeriesView2 = new DevExpress.XtraCharts.PointSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.buttonExtractData = new DevExpress.XtraEditors.SimpleButton();
            this.dateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabControl = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.chartScatter = new DevExpress.XtraCharts.ChartControl();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.ucGridScatter = new UCGridTableView();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartScatter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView2)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.buttonExtractData);
            this.panelControl1.Controls.Add(this.dateEdit);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(665, 31);
            this.panelControl1.TabIndex = 0;
            // 
            // buttonExtractData
            // 
            this.buttonExtractData.Location = new System.Drawing.Point(162, 3);
            this.buttonExtractData.Name = "buttonExtractData";
            this.buttonExtractData.Size = new System.Drawing.Size(75, 23);
            this.buttonExtractData.TabIndex = 2;
            this.buttonExtractData.Text = "提取数据";
            this.buttonExtractData.Click += new System.EventHandler(this.buttonExtractData_Click);
            // 
            // dateEdit
            // 
            this.dateEdit.EditValue = null;
            this.dateEdit.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.dateEdit.Location = new System.Drawing.Point(47, 5);
            this.dateEdit.Name = "dateEdit";
            this.dateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit.Size = new System.Drawing.Size(100, 21);
            this.dateEdit.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "日期";
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.AlwaysShowClose = false;
            this.xtraTabControl.AlwaysShowMenuGlyph = false;
            this.xtraTabControl.CanZoom = false;
            this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl.Location = new System.Drawing.Point(0, 31);
            this.xtraTabControl.LockTabControl = false;
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl.SelectedTabPageIndex = 0;
            this.xtraTabControl.ShowToolTip = false;
            this.xtraTabControl.Size = new System.Drawing.Size(665, 302);
            this.xtraTabControl.TabHeaderStyle = CyriTo.TabHeaderStyle.Flat;
            this.xtraTabControl.TabIndex = 1;
            this.xtraTabControl.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.Controls.Add(this.chartScatter);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(665, 282);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "图表";
            this.xtraTabPage1.Title = "图表";
            // 
            // chartScatter
            // 
            xyDiagram1.AxisX.AutoScaleBreaks.MaxCount = 10;
            xyDiagram1.AxisX.Range.Auto = false;
            xyDiagram1.AxisX.Range.MaxValueSerializable = "100";
            xyDiagram1.AxisX.Range.MinValueSerializable = "0";
            xyDiagram1.AxisX.Range.ScrollingRange.Auto = false;
            xyDiagram1.AxisX.Range.ScrollingRange.MaxValueSerializable = "10";
            xyDiagram1.AxisX.Range.ScrollingRange.MinValueSerializable = "0";
            xyDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Title.Text = "转股溢价率(%)";
            xyDiagram1.AxisX.Title.Visible = true;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.GridLines.Visible = false;
            xyDiagram1.AxisY.Range.Auto = false;
            xyDiagram1.AxisY.Range.MaxValueSerializable = "100";
            xyDiagram1.AxisY.Range.MinValueSerializable = "0";
            xyDiagram1.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisY.Title.Text = "纯债溢价率(%)";
            xyDiagram1.AxisY.Title.Visible = true;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.DefaultPane.BorderVisible = false;
            this.chartScatter.Diagram = xyDiagram1;
            this.chartScatter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartScatter.Legend.Visible = false;
            this.chartScatter.Location = new System.Drawing.Point(0, 0);
            this.chartScatter.Name = "chartScatter";
            pointSeriesLabel1.LineVisible = true;
            series1.Label = pointSeriesLabel1;
            series1.Name = "Series 1";
            pointSeriesView1.PointMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Diamond;
            series1.View = pointSeriesView1;
            this.chartScatter.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            pointSeriesLabel2.LineVisible = true;
            this.chartScatter.SeriesTemplate.Label = pointSeriesLabel2;
            this.chartScatter.SeriesTemplate.View = pointSeriesView2;
            this.chartScatter.Size = new System.Drawing.Size(665, 282);
            this.chartScatter.TabIndex = 0;
            chartTitle1.Text = "可转债债性股性分析";
            this.chartScatter.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chartScatter.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.chartScatter_CustomDrawSeriesPoint);
            this.chartScatter.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chartScatter_MouseClick);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.Controls.Add(this.ucGridScatter);
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(665, 282);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "数据";
            this.xtraTabPage2.Title = "数据";
            // 
            // ucGridScatter
            // 
            this.ucGridScatter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridScatter.GridControl = null;
            this.ucGridScatter.GridView = null;
            this.ucGridScatter.Location = new System.Drawing.Point(0, 0);
            this.ucGridScatter.Name = "ucGridScatter";
            this.ucGridScatter.Size = new System.Drawing.Size(665, 282);
            this.ucGridScatter.TabIndex = 0;
            this.ucGridScatter.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(this.ucGridScatter_GridPopupMenuShowing);
            this.ucGridScatter.GridCustomColumnDisplayText += new UCGridTableView.GridCustomColumnDisplayTextHandler(this.ucGridScatter_GridCustomColumnDisplayText);
            // 
            // ConvertibleBondAnalysisScatter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl);
            this.Controls.Add(this.panelControl1);
            this.Name = "ConvertibleBondAnalysisScatter";
            this.Size = new System.Drawing.Size(665, 333);
            this.Load += new System.EventHandler(this.ConvertibleBondAnalysisScatter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartScatter)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        #region 成员函数

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="extractDate"></param>
        /// <param name="isFirstLoad"></param>
        private void LoadScatterDataSource(DateTime extractDate, bool isFirstLoad)
        {
            // The date is sent as eight digits in yyyyMMdd form, independent of the editor's
            // display mask.
            String strExtractCondition = "date=" + extractDate.ToString("yyyyMMdd");
            String strExtractPrefix = "rpt name=CbScatter";
            ucGridScatter.GridShowIndicator = true;

            //设置表头
            ucGridScatter.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,"
                + "\r\n" + "单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益"
                + "\r\n" + "回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,"
                + "\r\n" + "正回购方首次成交金额(元),"
                + "\r\n" + "到期还款金额(元),回购利息(元),总损益(元)"
                + "\r\n" + "最新收益率 ,最新净价 成交收益率,"
                + "\r\n" + "收益率差(%),价差 面额(万元),"
                + "\r\n" + "卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,"
                + "\r\n" + "前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)"
                + "\r\n" + "买入信息,全价差额"
                + "\r\n" + "净价差额,收益率差(BP),买卖价差"
                + "\r\n" + "券面总额(万元),收益率,卖出信息"
                + "\r\n" + "净价,全价,收益率(%),最近成交"
                + "\r\n" + "票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,"
                + "\r\n" + "加权平均收益率,麦考利久期"
                + "\r\n" + "开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，"
                + "\r\n" + "票面利率/参考利率(%),净价价差 收益率价差(bp)，"
                + "\r\n" + "成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，"
                + "\r\n" + "中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,"
                + "\r\n" + "发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,"

                + "\r\n" + "期间利息收入(元),"
                + "首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),"
                + "\r\n" + "col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),"
                + "\r\n" + "col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),"
                + "\r\n" + "|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";

            // Each "ColumnN|header" pair binds a data column name to a grid caption. Column2 and
            // Column3 are the two columns that UpdateData later plots as X and Y.
            ucGridScatter.CreateGridControl(GridShowStyle.GridView, "Column0|证券代码,Column1|证券简称,Column2|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%),Column5|类型,Column6|日期", null);
            ucGridScatter.GridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridView_CustomDrawCell);

            // strExtractCondition always starts with "date=", so the first branch is taken and the
            // prefix and condition are sent joined by a space.
            String strRequestCmd = String.Empty;
            if (!String.IsNullOrEmpty(strExtractCondition))
            {
                strRequestCmd = strExtractPrefix + " " + strExtractCondition;
            }
            else
            {
                strRequestCmd = strExtractPrefix;
            }
            // The request is asynchronous, so this method returns before any data exists.
            // BindScatterData receives the result later.
            ZenraBex.Requestor.AsyncBindDataSource<DataTable>(strRequestCmd, BindScatterData, "Bond", null, null, null);
        }

        /// <summary>
        /// Numeric cell text is shown with four decimals, so 12.5 is displayed as 12.5000. The
        /// MaxValue checks run after the formatting because those sentinels also parse as numbers,
        /// and they must override the formatted text with "--".
        /// </summary>
        void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            Double num = 0;
            if (Double.TryParse(e.CellValue.ToString(), out num))
            {
                e.DisplayText = num.ToString("N4");
            }

            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == Double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// 绑定散点数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindScatterData(DataTable dtSource)
        {
            // Invoke runs UpdateData synchronously on the thread that owns the control, because
            // UpdateData writes to the grid, chart and date editor.
            UpdateDataSource mys = new UpdateDataSource(UpdateData);
            base.Invoke(mys, dtSource);
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateData(DataTable dtSource)
        {
            try
            {
                // A null result returns early and leaves the grid, chart and date editor showing
                // the previous data.
                if (dtSource == null)
                    return;
                //获取系统当前交易日
                if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
                {
                    // The date editor is moved to the date in the last column of the first row. If
                    // parsing fails, TryParse sets dtTime to DateTime.MinValue instead of keeping
                    // Now, and the editor then holds MinValue, which buttonExtractData_Click's
                    // guard rejects.
                    DateTime dtTime = DateTime.Now;
                    DateTime.TryParse(dtSource.Rows[0][dtSource.Columns.Count - 1].ToString(), out dtTime);
                    this.dateEdit.DateTime = dtTime;
                }

                // The stored table is the one Dispose later releases. The grid-only refresh does
                // not replace it.
                m_ScatterDataSource = dtSource;
                ucGridScatter.GridRefreshDataSource(m_ScatterDataSource);

                // Series[0] is the one series created in InitializeComponent. Clearing it first
                // means each load replaces the points rather than adding to them.
                chartScatter.Series[0].Points.Clear();
                chartScatter.Series[0].Label.Visible = true;
                chartScatter.Series[0].Label.Border.Visible = false;
                chartScatter.Series[0].Label.LineVisible = true;
                chartScatter.Series[0].Label.ResolveOverlappingMode = DevExpress.XtraCharts.ResolveOverlappingMode.JustifyAllAroundPoint;
                // Both scales are numerical, so X positions come from the premium value itself
                // instead of being treated as category labels.
                chartScatter.Series[0].ArgumentScaleType = ScaleType.Numerical;
                chartScatter.Series[0].ValueScaleType = ScaleType.Numerical;

                // Each minimum starts at MaxValue and each maximum at MinValue, so the first valid
                // value sets both bounds.
                double dMinX = Double.MaxValue;
                double dMaxX = Double.MinValue;
                double dMinY = Double.MaxValue;
                double dMaxY = Double.MinValue;
                // The feed marks a missing value with the text of Double.MaxValue, and this string
                // is compared against each cell.
                string strInvalidValue = Double.MaxValue.ToString();

                if (m_ScatterDataSource == null)
                    return;

                for (int i = 0; i < m_ScatterDataSource.Rows.Count; i++)
                {
                    DataRow row = m_ScatterDataSource.Rows[i];
                    string strX = row["Column2"].ToString();
                    string strY = row["Column3"].ToString();
                    // The sentinel is swapped for "--" before the validity check. Rows that
                    // CommonHelper.JudgeStringValidity rejects add no point and do not affect the
                    // axis bounds.
                    object[] values = new object[] { strX == strInvalidValue ? "--" : strX, strY == strInvalidValue ? "--" : strY };
                    if (!CommonHelper.JudgeStringValidity(values))
                    {
                        continue;
                    }

                    //转股溢价率(%)为横坐标，纯债溢价率(%)为纵坐标
                    SeriesPoint p = new SeriesPoint(Double.Parse(strX), new double[] { Double.Parse(strY) });
                    // The Tag holds the Column1 text, which chartScatter_CustomDrawSeriesPoint
                    // uses as the point's label.
                    p.Tag = row["Column1"].ToString();
                    chartScatter.Series[0].Points.Add(p);

                    // The sentinel check keeps MaxValue text out of the bounds, so only plotted
                    // values set the axis range.
                    if (strX != strInvalidValue)
                    {
                        if (Double.Parse(strX) < dMinX)
                            dMinX = Double.Parse(strX);
                        if (Double.Parse(strX) > dMaxX)
                            dMaxX = Double.Parse(strX);
                    }
                    if (strY != strInvalidValue)
                    {
                        if (Double.Parse(strY) < dMinY)
                            dMinY = Double.Parse(strY);
                        if (Double.Parse(strY) > dMaxY)
                            dMaxY = Double.Parse(strY);
                    }
                }

                // Each bound is padded by 3 units, so X values from 5 to 40 give an X axis from 2
                // to 43. With no plotted rows the bounds stay at ±MaxValue, because adding 3 does
                // not change a value of that size.
                dMinX -= 3;
                dMaxX += 3;
                dMinY -= 3;
                dMaxY += 3;

                //设置图表样式
                PointSeriesView s = chartScatter.Series[0].View as PointSeriesView;
                // The designer sets this view to diamond markers, and it is switched here to
                // 9-pixel circles before the computed ranges are applied.
                if (s != null)
                {
                    s.PointMarkerOptions.Kind = MarkerKind.Circle;
                    s.PointMarkerOptions.Size = 9;
                    s.Color = Color.FromArgb(55, 99, 150);
                    s.AxisX.Range.MinValue = dMinX;
                    s.AxisX.Range.MaxValue = dMaxX;
                    s.AxisY.Range.MinValue = dMinY;
                    s.AxisY.Range.MaxValue = dMaxY;
                }
            }
            catch (System.Exception err)
            {
                // Errors are only written to the log, so the grid may already show the new table
                // while the chart is left partly rebuilt.
                LanraVel.LogWriter.Write("可转债分析", "绘图出错：" + err.Message + "\r\n" + err.StackTrace, LogScope.Error);
            }
        }
        #endregion

        #region 控件事件
        private void ConvertibleBondAnalysisScatter_Load(object sender, EventArgs e)
        {
            chartScatter.Width = (int)(xtraTabControl.Width * 0.75);
            ucGridScatter.Width = (int)(xtraTabControl.Width * 0.75);
            this.ucGridScatter.GridAllowSort = true;
            // The first request uses the current day. UpdateData may then move the editor to the
            // date carried in the returned rows.
            this.dateEdit.DateTime = DateTime.Now;
            LoadScatterDataSource(DateTime.Now, true);

        }

        /// <summary>
        /// 获取当日数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExtractData_Click(object sender, EventArgs e)
        {
            // DateTime.MinValue is the value the editor holds after UpdateData's failed date
            // parse, so this guard blocks a request in that case.
            if (dateEdit.DateTime > DateTime.MinValue)
                LoadScatterDataSource(dateEdit.DateTime, false);
        }

        /// <summary>
        /// 散点标签显示证券简称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartScatter_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            // Every point is added by UpdateData with a string Tag, so the label shows that text
            // in place of the point's values.
            e.LabelText = e.SeriesPoint.Tag.ToString();
        }

        /// <summary>
        /// 弹出式菜单显示事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridScatter_GridPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Items are added only when the menu arrives empty, so repeated right-clicks do not
            // stack duplicate entries.
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("刷新数据", ucGridScatter_RefreshGridData));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("导出Excel", ucGridScatter_ExportExcel));
            }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridScatter_RefreshGridData(object sender, EventArgs e)
        {
            // The request uses the date currently in the editor, which may differ from the date of
            // the data already charted.
            String strExtractCondition = "date=" + dateEdit.DateTime.ToString("yyyyMMdd");
            String strExtractPrefix = "rpt name=CbScatter";
            String strRequestCmd = String.Empty;
            if (!String.IsNullOrEmpty(strExtractCondition))
            {
                strRequestCmd = strExtractPrefix + " " + strExtractCondition;
            }
            else
            {
                strRequestCmd = strExtractPrefix;
            }
            // This refreshes only the grid. The chart and m_ScatterDataSource keep the previous
            // data, and the callback marshals the grid update onto the UI thread.
            ZenraBex.Requestor.AsyncBindDataSource<DataTable>(strRequestCmd, UpdateDataForucGridScatter, "Bond", null, "--", "f4");
        }

        /// <summary>
        /// 刷新表格数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateDataForucGridScatter(DataTable dtSource)
        {
            // Unlike BindScatterData, this callback checks InvokeRequired and re-enters itself on
            // the UI thread, so it also works when called on that thread directly.
            if (base.InvokeRequired)
            {
                base.Invoke(new UpdateDataSource(UpdateDataForucGridScatter), dtSource);
                return;
            }
            ucGridScatter.GridRefreshDataSource(dtSource);
        }

        /// <summary>
        /// 导出excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucGridScatter_ExportExcel(object sender, EventArgs e)
        {
            // Export happens only when the grid has at least one data row. Otherwise the menu item
            // does nothing.
            if (ucGridScatter.GridDataRowCount() > 0)
            {
                // The file name carries today's date, not the date of the data shown, and it is
                // passed through CommonHelper.ReName before use.
                string sFilePath = "可转债债性股性数据_" + DateTime.Now.ToString("yyyyMMdd");
                string sFile = sFilePath + ".xls";
                sFile = CommonHelper.ReName(sFile);

                // The view's Name is set to the file name just before the view is handed to the
                // export service.
                ucGridScatter.GridGetGridView.Name = sFile;
                DraviNix.ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridScatter.GridGetGridView, sFile);

            }
        }

        /// <summary>
        /// 图表右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartScatter_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is built on the first right-click and reused afterwards. Dispose
                // releases it.
                if (m_ChartPopupMenu == null)
                {
                    m_ChartPopupMenu = new DevExpress.Utils.Menu.DXPopupMenu();
                    DevExpress.Utils.Menu.DXMenuItem item = new DevExpress.Utils.Menu.DXMenuItem("保存到文件", chartScatter_ChartSaveToFile);
                    DevExpress.Utils.Menu.DXMenuItem itemClipboard = new DevExpress.Utils.Menu.DXMenuItem("保存到剪切板", chartScatter_ChartSaveToClipboard);
                    m_ChartPopupMenu.Items.Add(item);
                    m_ChartPopupMenu.Items.Add(itemClipboard);
                }
                // The menu opens at the click point, given in the chart's own coordinates.
                DevExpress.Utils.Menu.MenuManagerHelper.ShowMenu(m_ChartPopupMenu, LookAndFeel, null, this.chartScatter, e.Location);
            }
        }

        /// <summary>
        /// 保存图表到文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartScatter_ChartSaveToFile(object sender, EventArgs e)
        {
            SaveFileDialog sd = new SaveFileDialog();
            sd.Filter = "*.bmp|BMP文件";
            sd.FileName = "可转债债性股性分析_" + DateTime.Now.ToString("yyyyMMdd");
            DialogResult dr = sd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // ".bmp" is always appended to the chosen name, so a name entered as "chart.bmp"
                // is saved as "chart.bmp.bmp".
                chartScatter.ExportToImage(sd.FileName + ".bmp", ImageFormat.Bmp);
                app.ShowMessageBox("提示", "保存成功!", MessageBoxButtonType.OK, MessageBoxFormType.InformationTip);
            }
        }

        /// <summary>
        /// 保存图表到剪切板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chartScatter_ChartSaveToClipboard(object sender, EventArgs e)
        {
            // The chart is rendered into memory, and the stream is rewound to position 0 so that
            // Image.FromStream reads from the first byte.
            Stream picStream = new MemoryStream();
            chartScatter.ExportToImage(picStream, ImageFormat.Bmp);
            picStream.Position = 0;
            Image image = Image.FromStream(picStream);
            Clipboard.SetImage(image);

            //鼠标变沙路
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            //鼠标还原成箭头
            Cursor.Current = oldCursor;

            app.ShowMessageBox("提示", "已经保存到剪切板中!", MessageBoxButtonType.OK, MessageBoxFormType.InformationTip);
        }

        private void ucGridScatter_GridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Columns with handles 2, 3 and 4 get four-decimal text from
            // CommonHelper.DoubleTryParser with the "f4" format. All other columns keep their
            // default display text.
            int columnHandle = e.Column.ColumnHandle;
            if (columnHandle == 2 || columnHandle == 3 || columnHandle == 4)
            {
                e.DisplayText = CommonHelper.DoubleTryParser(e.Value, "f4");
            }
        }

        #endregion
    }
}
