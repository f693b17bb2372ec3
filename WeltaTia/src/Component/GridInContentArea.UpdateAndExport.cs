/*
 * Keeps GridInContentArea's grids in step with a CustomerConfig and copies the current grid into a
 * two-dimensional array for export and printing. UpdateGridStocks, UpdateGridPeriod and
 * UpdateGridStatis read CurrentGridStyle and pick one of six styles (S1, S2, M1 to M4). They
 * mostly call that style's UseDemo method when query data is missing and its Use method when it is
 * present, often followed by BestFitColumns. GetStatisticEn and GetStatisticCn turn the same
 * AspectRatioConfig flags into parallel lists. PreCreateStart starts a thread that sets up a
 * two-second timer, and PreCreate marshals each tick to the UI thread to build or reuse a cached
 * S1 grid and view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using CyriTo;
using WeltaTia.Entity;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using System.Threading;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace WeltaTia.Component
{
    /// <summary>
    /// 电子表格UserContorl
    /// </summary>
    public partial class GridInContentArea : UserControl
    {
        /// <summary>
        /// Delegate signatures for building a DataTable from indicators and period dates; CreateDtM
        /// also takes the list of stocks, CreateDtS does not.
        /// </summary>
        private delegate DataTable CreateDtM(DataTable dt, List<Indicator> indicators, List<Stock> stocks,List<DateTime> periodTimes);
        private delegate DataTable CreateDtS(DataTable dt, List<Indicator> indicators,List<DateTime> periodTimes);

        /// <summary>
        /// Rebuilds the current grid after the checked stock list changes, in stages that each end
        /// the method. With no checked stocks or no indicators, the style's UseDemo method runs.
        /// With no QueryData, some styles are patched in place from the stock and indicator lists.
        /// When the previous stock count was 0 and one stock is checked, the Use method runs.
        /// Otherwise the Use method also runs, and M3 refills its stock names first. In every
        /// branch the style's page is first moved to index 0 of TBCStyle.Controls.
        /// </summary>
        public void UpdateGridStocks(CustomerConfig custConf)
        {   
            #region 初始化bestfit            
            List<Stock> CheckedStocks = custConf.StocksAdatper.Stocks;
            List<Stock> AddedCheckedStocks = custConf.StocksAdatper.DiffStocks; 


            List<Indicator> Indicators = custConf.IndicatorAdapter.Indicators;
            #endregion
            #region 无查询数据            
            // Both lists must be non-null: Count is read on them here, before any later null check
            // on them.
            if (CheckedStocks.Count == 0 || Indicators.Count == 0)
            {
                // Only the six listed styles are handled; any other CurrentGridStyle leaves the
                // grid untouched and the method still returns.
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                        this.UseDemoS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        this.UseDemoS2(custConf);
                        this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                        break;
                    case EnumGridStyle.M1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                        this.UseDemoM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                        this.UseDemoM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                        this.UseDemoM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                        this.UseDemoM4(custConf);
                        break;
                }
                return;
            }
            #endregion


            #region 无查询数据时————“本期数据_指标ID”
            // Reached with stocks and indicators present but no query result yet. For S1, S2 and
            // M2, PreviousMultyOrSingle chooses between a full UseDemo rebuild (Single) and
            // patching the existing grid in place. M1 and M4 always use UseDemo, and M3 always
            // patches. All styles on this path end with BestFitColumns.
            if (custConf.QueryData == null)
            {
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                        if (custConf.StocksAdatper.PreviousMultyOrSingle == EnumMultyOrSingleStock.Single)
                        {
                            UseDemoS1(custConf);
                        }
                        else
                        {
                            #region
                            // Batches the caption and row edits so the grid repaints once at
                            // EndUpdate.
                            this.gridS1.BeginUpdate();
                            if (CheckedStocks != null && CheckedStocks.Count > 0)
                            {
                                // The band looked up by the key "股票名称" (stock name) gets the first
                                // checked stock's name as its caption.
                                this.viewS1.Bands["股票名称"].Caption = CheckedStocks[0].CNName;
                            }
                            
                            
                            if (Indicators.Count > 0 && Indicators != null)
                            {
                                for (int icount = 0; icount < Indicators.Count; icount++)
                                {
                                    
                                    // Rows are matched to indicators by index. When the view has
                                    // fewer rows than indicators, a row is appended and committed
                                    // before its cell is written. Example: 3 indicators and 1
                                    // existing row give two AddNewRow calls, for indexes 1 and 2,
                                    // and all three "指标名称" (indicator name) cells are overwritten.
                                    // Rows beyond the indicator count are left as they were.
                                    if (this.viewS1.GetDataRow(icount) == null)
                                    {
                                        this.viewS1.AddNewRow();
                                        this.viewS1.UpdateCurrentRow();
                                    }
                                    this.viewS1.GetDataRow(icount)["指标名称"] = Indicators[icount].CNName;
                                }
                            }
                            this.gridS1.EndUpdate();
                            #endregion
                        }
                        break;
                    case EnumGridStyle.S2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                        // Single goes through UseDemoS2 and leaves the case before BeginUpdate is
                        // called, so no EndUpdate is needed on that path.
                        if (custConf.StocksAdatper.PreviousMultyOrSingle == EnumMultyOrSingleStock.Single)
                        {
                            UseDemoS2(custConf);
                            break;
                        }
                        else
                        {
                            #region
                            this.gridS2.BeginUpdate();
                            if (CheckedStocks != null && CheckedStocks.Count > 0)
                            {
                                this.viewS2.Bands["股票名称"].Caption = CheckedStocks[0].CNName;
                            }
                            else if (CheckedStocks != null && CheckedStocks.Count == 0)
                            {
                                this.viewS2.Bands["股票名称"].Caption = Const.blank;
                            }
                            #region 单只股票查看指标

                            if (Indicators.Count > 0 && Indicators != null)
                            {
                                for (int icount = 0; icount < Indicators.Count; icount++)
                                {
                                    // Each indicator owns one band whose Name is its ID. That band
                                    // has one column whose FieldName is "本期数据" (current period
                                    // data) joined to the ID by SPLITWORD. Indicators whose band
                                    // already exists are skipped.
                                    string ID = Indicators[icount].ID;
                                    string CNName = Indicators[icount].CNName;
                                    if (this.viewS2.Bands[ID] == null)
                                    {
                                        String FieldName = "本期数据" + SPLITWORD + ID;
                                        // A band named Const.blank acts as a placeholder. The
                                        // first indicator without a band takes it over by renaming
                                        // the band and its first column, so it is no longer found
                                        // by that name, and later indicators get new bands.
                                        // Example: with indicators A and B and a placeholder
                                        // present, A renames the placeholder and B gets a new band
                                        // with one visible column.
                                        GridBand gridBand = this.viewS2.Bands[Const.blank];
                                        if (gridBand == null)
                                        {
                                            gridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                                            gridBand.Caption = CNName;
                                            gridBand.Name = ID;

                                            gridBand = this.viewS2.Bands.Add(gridBand);

                                            DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();

                                            bandedGridColumn.Caption = "本期数据";
                                            bandedGridColumn.Name = FieldName;
                                            bandedGridColumn.FieldName = FieldName;
                                            bandedGridColumn.Visible = true;
                                            gridBand.Columns.Add(bandedGridColumn);
                                        }
                                        else
                                        {
                                            gridBand.Caption = CNName;
                                            gridBand.Name = ID;
                                            ((BandedGridColumn)gridBand.Columns[0]).Name = FieldName;
                                            ((BandedGridColumn)gridBand.Columns[0]).FieldName = FieldName;

                                        }
                                    }
                                }
                            }

                            #endregion                            
                        }
                            #endregion
                            // Closes the update batch opened on the non-Single path.
                            this.gridS2.EndUpdate();
                            break;
                    case EnumGridStyle.M1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                        this.UseDemoM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                        if (custConf.StocksAdatper.PreviousMultyOrSingle == EnumMultyOrSingleStock.Single)
                        {
                            this.UseDemoM2(custConf);
                        }
                        else
                        {
                            this.gridM2.BeginUpdate();
                            // The current rows are reached through the view's DataSource as a
                            // DataView; if the source is anything else, the grid is left as it
                            // was. ToTable copies columns and rows into a new table, and Clear
                            // drops the rows but keeps the columns. One row per checked stock is
                            // then added, with the name in column 0 and every other cell empty.
                            // Example: stocks X and Y give a two-row table that becomes the new
                            // DataSource.
                            DataView dv = this.viewM2.DataSource as DataView;
                            DataTable dt = null;
                            if (dv != null)
                            {
                                dt = dv.ToTable();
                                dt.Clear();
                                foreach (Stock stock in CheckedStocks)
                                {
                                    DataRow dr = dt.NewRow();
                                    dr[0] = stock.CNName;
                                    dt.Rows.Add(dr);
                                }
                                this.gridM2.DataSource = dt;
                            }

                            this.gridM2.EndUpdate();
                        }

                        break;
                    case EnumGridStyle.M3:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                        // Same copy, clear and refill as M2, but without the PreviousMultyOrSingle
                        // check.
                        this.gridM3.BeginUpdate();
                        DataView dv2 = this.viewM3.DataSource as DataView;
                        DataTable dt2 = null;
                        if (dv2 != null)
                        {
                            dt2 = dv2.ToTable();
                            dt2.Clear();
                            foreach (Stock stock in CheckedStocks)
                            {
                                DataRow dr = dt2.NewRow();
                                dr[0] = stock.CNName;
                                dt2.Rows.Add(dr);
                            }
                            this.gridM3.DataSource = dt2;
                        }

                        this.gridM3.EndUpdate();
                        break;
                    case EnumGridStyle.M4:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                        this.UseDemoM4(custConf);
                        break;
                }

                // Sizing runs for every style on this path, unlike the first stage, which returns
                // without it.
                this.BestFitColumns(custConf);
                return;
            }
            #endregion


            #region 首次查询单只股票，Bestfit
            //有 查询数据，且首次选中个股（无公共栏 && 有样式）的时候。           
            if (custConf.StocksAdatper.PreviousCount == 0 && CheckedStocks.Count == 1)
            {
                // Taken when there is query data, the previous stock count was 0 and exactly one
                // stock is checked. It calls the same Use methods as the final switch, except that
                // M3 is rebuilt without first refilling its stock-name column.
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                        this.UseS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                        this.UseS2(custConf);
                        break;
                    case EnumGridStyle.M1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                        this.UseM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                        this.UseM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                        this.UseM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                        this.UseM4(custConf);
                        break;
                }
                this.BestFitColumns(custConf);
                return;
            }
            #endregion

            #region 有查询数据
            // General case with query data: each style's page is brought to index 0 of
            // TBCStyle.Controls and rebuilt through its Use method.
            switch (custConf.GridStyle.CurrentGridStyle)
            {

                case EnumGridStyle.S1:
                    this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                    this.UseS1(custConf);
                    break;
                case EnumGridStyle.S2:
                    this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                    this.UseS2(custConf);
                    break;
                case EnumGridStyle.M1:
                    this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                    this.UseM1(custConf);
                    break;
                case EnumGridStyle.M2:
                    this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                    this.UseM2(custConf);
                    break;
                case EnumGridStyle.M3:
                    this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                    // M3 refills the stock-name column here and then rebuilds through UseM3.
                    this.gridM3.BeginUpdate();
                    // The refill uses the same DataView copy-and-clear steps as the no-data
                    // branch, so the grid holds one row per checked stock when UseM3 is called.
                    DataView dv2 = this.viewM3.DataSource as DataView;
                    DataTable dt2 = null;
                    if (dv2 != null)
                    {
                        dt2 = dv2.ToTable();
                        dt2.Clear();
                        foreach (Stock stock in CheckedStocks)
                        {
                            DataRow dr = dt2.NewRow();
                            dr[0] = stock.CNName;
                            dt2.Rows.Add(dr);
                        }
                        this.gridM3.DataSource = dt2;
                    }

                    this.gridM3.EndUpdate();
                    this.UseM3(custConf);
                    break;
                case EnumGridStyle.M4:
                    this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                    this.UseM4(custConf);
                    break;
          }
            #endregion

            // Columns are resized after the rebuild for every style on this path.
            this.BestFitColumns(custConf);
        }
        /// <summary>
        /// 有查询数据，采取无动态数据测试的情况下
        /// 公共信息：原股票不改变，时间周期改变了，调用本方法。
        /// 截至条件改变，衍生条件不变
        /// </summary>        
        public void UpdateGridPeriod(CustomerConfig custConf) 
        {

            #region 无查询数据
            // A QueryData with zero rows counts the same as a missing one. S2 is patched in place
            // from the checked periods, and the other styles are rebuilt with their UseDemo
            // method. Nothing on this path calls BestFitColumns.
            if (custConf.QueryData == null || custConf.QueryData.Rows.Count == 0)
            {
                List<DateTime> CheckedDatePeriod = custConf.periodAddapter.CheckedDatePeriod;
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        UseDemoS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        this.gridS2.BeginUpdate();
                        DataTable dt = null;
                        // The table is copied from the current view so its columns are kept; only
                        // its rows are replaced below.
                        DataView dv = this.viewS2.DataSource as DataView;
                        if (dv != null)
                        {
                            dt = dv.ToTable();
                        }
                        else
                        {
                            // Without a DataView source the sample layout is built instead.
                            this.gridS2.EndUpdate();
                            UseDemoS2(custConf);
                            break;
                        }
                        dt.Clear();

                        DataRow dr = null;
                        // One row per checked period is written to the "时间" (time) column,
                        // formatted with Const.date. Two summary rows labelled "平均值" (average) and
                        // "求和" (sum) follow. The other cells of the new rows are left empty.
                        foreach (DateTime period in CheckedDatePeriod)
                        {
                            dr = dt.NewRow();
                            dr["时间"] = period.ToString(Const.date);
                            dt.Rows.Add(dr);
                        }
                        dr = dt.NewRow();
                        dr["时间"] = "平均值";
                        dt.Rows.Add(dr);
                        dr = dt.NewRow();
                        dr["时间"] = "求和";
                        dt.Rows.Add(dr);
                        this.gridS2.DataSource = dt;
                        // Summary rows are hidden by the view's filter according to the Average
                        // and Sum flags, rather than left out of the table. Example: 3 periods
                        // with Average on and Sum off give 5 rows, and the filter hides the "求和"
                        // row, leaving 4 visible. With both flags on, no filter is assigned here,
                        // so the view keeps its existing ActiveFilterString.
                        if (!custConf.AspectRatioConfig.Average && !custConf.AspectRatioConfig.Sum)
                        {
                            // The filter strings compare against the exact labels written above,
                            // so the labels and the filters must change together.
                            this.viewS2.ActiveFilterString = "[时间] != '平均值' AND [时间] != '求和'";
                        }
                        else if (!custConf.AspectRatioConfig.Average)
                        {
                            this.viewS2.ActiveFilterString = "[时间] != '平均值'";
                        }
                        else if (!custConf.AspectRatioConfig.Sum)
                        {
                            this.viewS2.ActiveFilterString = "[时间] != '求和'";
                        }

                        this.gridS2.EndUpdate();
                        break;
                    case EnumGridStyle.M1:
                        UseDemoM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        UseDemoM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        UseDemoM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        UseDemoM4(custConf);
                        break;
                }
                return;
            }
            #endregion


            //1. 查询请求已发出。周期改变、更新Grid，可以见数据动态变化的效果
            //2. 重新配置 统计项，公共信息/时间维度
            switch (custConf.GridStyle.CurrentGridStyle)
            {
                    
                // With query data, every style is rebuilt through its Use method and then sized.
                // Unlike UpdateGridStocks, no page is moved in TBCStyle here.
                case EnumGridStyle.S1:
                    this.UseS1(custConf);
                    break;
                case EnumGridStyle.S2:
                    this.UseS2(custConf);
                    break;
                case EnumGridStyle.M1:
                    this.UseM1(custConf);
                    break;
                case EnumGridStyle.M2:
                    this.UseM2(custConf);
                    break;
                case EnumGridStyle.M3:
                    this.UseM3(custConf);
                    break;
                case EnumGridStyle.M4:
                    this.UseM4(custConf);
                    break;
            }
            this.BestFitColumns(custConf);
        }
        /// <summary>
        /// 统计样式发生改变，变化列，其他不变。
        /// 当没有查询数据时，若有变量（注意此时无下拉/公共设定），则手动添加默认数据
        /// </summary>
        /// <param name="custConf"></param>
        public void UpdateGridStatis(CustomerConfig custConf)
        {
            //需要过滤数据处理统计方式：添加条件
            //需要重新生成 数据源 的统计方式：清空 数据source ；需要一次BeginUpdate

            List<String> statistic = GetStatisticCn(custConf);  //中文！
            // previousStatisticCount holds the count stored by the last call that got past this
            // check. Returning only when both counts are 0 means that clearing all statistics
            // still rebuilds the grid once. Example: a previous count of 2 and a new count of 0
            // cause a rebuild that stores 0, after which another call with nothing selected
            // returns here.
            if (statistic.Count == 0 && this.previousStatisticCount == 0)
            {
                return;
            }

            // With non-empty QueryData, each style is rebuilt through its Use method and sized
            // with BestFitColumns; otherwise its UseDemo method runs without sizing.
            if (custConf.QueryData != null && custConf.QueryData.Rows.Count > 0)
            {
                #region On get data.
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.UseS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        this.UseS2(custConf);
                        break;
                    case EnumGridStyle.M1:
                        this.UseM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        this.UseM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        this.UseM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        this.UseM4(custConf);
                        break;
                    default:
                        break;
                }
                this.BestFitColumns(custConf);
                #endregion
            }
            else
            {
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        UseDemoS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        UseDemoS2(custConf);
                        break;
                    case EnumGridStyle.M1:
                        UseDemoM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        UseDemoM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        UseDemoM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        UseDemoM4(custConf);
                        break;
                }
            }
            
            // Stored after either branch so that the next call's early-return test compares
            // against this selection.
            this.previousStatisticCount = statistic.Count;// 备份当先次统计项

        }
        #region Convert aspect order （发送服务器使用的）
        /// <summary>
        /// 除去年增长、环比增长和定歌增长第一列计算方式为截至时间外其他为衍生条件的个上一数据。
        /// </summary>
        /// <param name="customerConfig"></param>
        /// <returns></returns>
        private List<String> GetStatisticEn(CustomerConfig customerConfig)
        {
            // Flags are checked in a fixed order: year, chain and fixed-base increase, each
            // followed by its ratio, then average and sum. This matches GetStatisticCn entry for
            // entry, so index i of both lists names the same statistic. Enum ToString yields the
            // member name. Example: YearIncrease and Sum set give ["TBZZ", "SUM"], and no flags
            // give an empty list.
            List<String> statistic = new List<string>();

            if (customerConfig.AspectRatioConfig.YearIncrease)
            {
                statistic.Add(EnumFinancialCompareField.TBZZ.ToString());
            }
            if (customerConfig.AspectRatioConfig.YearIncreaseRatio)
            {
                statistic.Add(EnumFinancialCompareField.TBZZL.ToString());
            }
            if (customerConfig.AspectRatioConfig.ChainIncrease)
            {
                statistic.Add(EnumFinancialCompareField.HBZZ.ToString());
            }
            if (customerConfig.AspectRatioConfig.ChainIncreaseRatio)
            {
                statistic.Add(EnumFinancialCompareField.HBZZL.ToString());
            }
            if (customerConfig.AspectRatioConfig.FixedBaseIncrease)
            {
                statistic.Add(EnumFinancialCompareField.DJZZ.ToString());
            }
            if (customerConfig.AspectRatioConfig.FixedBaseIncreaseRatio)
            {
                statistic.Add(EnumFinancialCompareField.DJZZL.ToString());
            }
            if (customerConfig.AspectRatioConfig.Average)
            {
                statistic.Add(EnumFinancialCompareField.AVG.ToString());
            }
            if (customerConfig.AspectRatioConfig.Sum)
            {
                statistic.Add(EnumFinancialCompareField.SUM.ToString());
            }

            return statistic;
        }
        #endregion

        #region Convert aspect order(电子表格左侧标题展示使用的)
        /// <summary>
        /// Builds the Chinese captions for the checked statistics in the same order as
        /// GetStatisticEn. Example: YearIncrease and Sum set give ["同比增长" (year-on-year increase),
        /// "求和" (sum)]. UpdateGridStatis reads only the list's Count.
        /// </summary>
        private List<String> GetStatisticCn(CustomerConfig customerConfig)
        {
            List<String> statistic = new List<string>();

            if (customerConfig.AspectRatioConfig.YearIncrease)
            {
                statistic.Add("同比增长");
            }
            if (customerConfig.AspectRatioConfig.YearIncreaseRatio)
            {
                statistic.Add("同比增长率");
            }
            if (customerConfig.AspectRatioConfig.ChainIncrease)
            {
                statistic.Add("环比增长");
            }
            if (customerConfig.AspectRatioConfig.ChainIncreaseRatio)
            {
                statistic.Add("环比增长率");
            }
            if (customerConfig.AspectRatioConfig.FixedBaseIncrease)
            {
                statistic.Add("定基增长");
            }
            if (customerConfig.AspectRatioConfig.FixedBaseIncreaseRatio)
            {
                statistic.Add("定基增长率");
            }
            if (customerConfig.AspectRatioConfig.Average)
            {
                statistic.Add("平均值");
            }
            if (customerConfig.AspectRatioConfig.Sum)
            {

                statistic.Add("求和");
            }

            return statistic;
        }
        #endregion

        #region 打印导出
        /// <summary>
        /// 导出、打印使用
        /// </summary>
        /// <returns></returns>
        public object[,] GetExcelValues()
        {
            // excelValues starts as null so the catch can return whatever exists. That is null if
            // the failure comes before the array is allocated; otherwise it is the array with the
            // cells filled so far.
            object[,] excelValues = null;
            try
            {
                AdvBandedGridView gridView = null;
                // Picks the view for CurrentGridStyle. A style outside these six leaves gridView
                // null, and the first use of it lands in the catch, which returns null.
                if (this.GridStyle.CurrentGridStyle == EnumGridStyle.M1)
                {
                    gridView = this.viewM1;
                }
                if (this.GridStyle.CurrentGridStyle == EnumGridStyle.M2)
                {
                    gridView = this.viewM2;
                }
                if (this.GridStyle.CurrentGridStyle == EnumGridStyle.M3)
                {
                    gridView = this.viewM3;
                }
                if (this.GridStyle.CurrentGridStyle == EnumGridStyle.M4)
                {
                    gridView = this.viewM4;
                }
                if (this.GridStyle.CurrentGridStyle == EnumGridStyle.S1)
                {
                    gridView = this.viewS1;
                }
                if (this.GridStyle.CurrentGridStyle == EnumGridStyle.S2)
                {
                    gridView = this.viewS2;
                }
                int columnCount = 0;//显示的列计数
                if (gridView.VisibleColumns.Count >= 0)
                {
                    columnCount = gridView.VisibleColumns.Count;
                }

                int rowCount = 0;
                int excelRowCountAdd = 0;//存储需要显示的行数
                if (gridView.RowCount >= 0)
                {
                    rowCount = gridView.RowCount;
                }
                //获取总的表头层级
                excelRowCountAdd = GetTotalBandLevel(gridView.Bands);

                int excelRowCount = 0; //存储需要显示的行数
                // The array has one row per header level plus one per grid row, and one column per
                // visible column. Example: 2 header levels, 5 rows and 4 visible columns give a 7
                // by 4 array, with data in rows 2 to 6.
                excelRowCount = rowCount + excelRowCountAdd;
                excelValues = new object[excelRowCount, columnCount];

                //装载数据
                List<string> visColumns = new List<string>();

                //表头数据
                if (excelRowCountAdd == 2)
                {
                    #region 获取标题内容
                    // Only header depths of 2 and 3 are filled; for any other depth, visColumns
                    // stays empty and the data loop writes no cells. With two header rows, row 0
                    // gets the band caption and row 1 the column caption. The band caption is
                    // repeated for every visible column of a visible band, so a band spanning
                    // three columns appears three times in row 0. visColumns records FieldNames in
                    // the same left-to-right order.
                    int columnLevel = 0;
                    foreach (GridBand band in gridView.Bands)
                    {
                        if (band.Visible)
                        {
                            if (band.Columns.Count > 0)
                            {
                                foreach (BandedGridColumn column in band.Columns)
                                {
                                    if (column.Visible)
                                    {
                                        excelValues[0, columnLevel] = band.Caption;
                                        excelValues[1, columnLevel] = column.Caption;


                                        columnLevel++;
                                        //导出列名
                                        visColumns.Add(((BandedGridColumn)column).FieldName);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                if (excelRowCountAdd == 3)
                {
                    #region 获取标题内容
                    // With three header rows, a band that has children puts its own caption in row
                    // 0, the child band caption in row 1 and the column caption in row 2. Only one
                    // level of children is walked. A band without children repeats its caption in
                    // rows 0 and 1, so every column has a value at each level.
                    int columnLevel = 0;
                    foreach (GridBand band in gridView.Bands)
                    {
                        if (band.Visible)
                        {
                            if (band.HasChildren)
                            {
                                foreach (GridBand childBand in band.Children)
                                {
                                    if (childBand.Visible)
                                    {
                                        if (childBand.Columns.Count > 0)
                                        {
                                            foreach (BandedGridColumn column in childBand.Columns)
                                            {
                                                if (column.Visible)
                                                {
                                                    excelValues[0, columnLevel] = band.Caption;
                                                    excelValues[1, columnLevel] = childBand.Caption;
                                                    excelValues[2, columnLevel] = column.Caption;


                                                    columnLevel++;
                                                    //导出列名
                                                    visColumns.Add(((BandedGridColumn)column).FieldName);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (band.Columns.Count > 0)
                                {
                                    foreach (BandedGridColumn column in band.Columns)
                                    {
                                        if (column.Visible)
                                        {
                                            excelValues[0, columnLevel] = band.Caption;
                                            excelValues[1, columnLevel] = band.Caption;
                                            excelValues[2, columnLevel] = column.Caption;


                                            columnLevel++;

                                            visColumns.Add(((BandedGridColumn)column).FieldName);
                                        }
                                    }
                                }
                            }

                        }
                    }
                    #endregion
                }
                //填充数据
                for (int r = 0; r < rowCount; r++)
                {
                    // Data starts below the header rows: grid row r lands in array row r +
                    // excelRowCountAdd. Values are read from the underlying DataRow by FieldName
                    // in visColumns order, so array column i matches header column i. Cells hold
                    // the raw DataRow values, not the grid's display text. Rows for which
                    // GetDataRow returns null stay null in the array.
                    int excelRowAdd = r + excelRowCountAdd;
                    System.Data.DataRow dr = gridView.GetDataRow(r);

                    if (dr != null)
                    {
                        int i = 0;
                        //获取指定的列名，把对应的值付给数据
                        foreach (string column in visColumns)
                        {
                            excelValues[excelRowAdd, i] = dr[column];
                            i++;
                        }
                    }
                }
                return excelValues;
            }
            catch (Exception)
            {
                return excelValues;
            }
        }
        #endregion

        #region thread for preCreate
        /// <summary>
        /// The started thread only creates the timer and then ends; the grid work happens on each
        /// timer tick.
        /// </summary>
        public void PreCreateStart()
        {
            if (this.thread != null && this.thread.ThreadState == System.Threading.ThreadState.Unstarted)
            {
                this.thread.Start();
            }
            else
            {
                // The first start runs TimerStart on a new thread, which only sets up a timer. A
                // later call, once that thread has been started, runs a new thread the same way.
                this.thread = new Thread(new ParameterizedThreadStart(TimerStart));
                this.thread.Start(this);
            }
        }
        /// <summary>
        /// Runs on the worker thread. The timer first fires after 2000 ms and then every 2000 ms,
        /// calling PreCreate on a thread-pool thread with o as its state.
        /// </summary>
        private void TimerStart(object o)
        {
            System.Threading.Timer t = new System.Threading.Timer(new TimerCallback(PreCreate), o, 2000, 2000);
        }

        /// <summary>
        /// Builds the S1 grid and view on the UI thread and caches them in dicGrids and
        /// dicBanViews under the key "S1". Once "S1" is cached, later ticks only point gridS1 and
        /// viewS1 at the cached objects.
        /// </summary>
        private void PreCreate(object o)
        {
            // o is the state given to the timer; the cast throws for any type other than
            // GridInContentArea, and a null state makes the method do nothing.
            GridInContentArea gicArea = (GridInContentArea)o;
            // Timer ticks arrive off the UI thread, while the controls must be created and cached
            // on the thread that owns this control. The call therefore re-posts itself with
            // BeginInvoke and returns. The re-entered call finds InvokeRequired false and does the
            // work, so ticks are handled one at a time on the UI thread.
            if (gicArea != null && gicArea.InvokeRequired)
            {
                gicArea.BeginInvoke(new TimerCallback(PreCreate), o);
                return;
            }
            if (gicArea != null)
            {
                GridControl gcS1 = null;
                AdvBandedGridView gvS1 = null;
                // The cached grid's MainView is cast back to AdvBandedGridView, so anything stored
                // under "S1" must have that view type as its main view.
                if (gicArea.dicGrids.TryGetValue("S1", out gcS1))
                {
                    this.gridS1 = gcS1;
                    this.viewS1 = (AdvBandedGridView)gcS1.MainView;
                }
                else
                {
                    // A new grid is configured here and shares barManager as its menu manager;
                    // this method does not add it to any parent control.
                    gcS1 = new GridControl();
                    gcS1.Name = "gcS1";
                    gcS1.Dock = System.Windows.Forms.DockStyle.Fill;
                    gcS1.Location = new System.Drawing.Point(0, 31);
                    // gvS1 is still null at this point; MainView is set again once the view is
                    // looked up or created below.
                    gcS1.MainView = gvS1;
                    gcS1.Margin = new System.Windows.Forms.Padding(0);
                    gcS1.MenuManager = this.barManager;
                    gcS1.Name = "gcS1";
                    gcS1.Size = new System.Drawing.Size(609, 398);
                    gcS1.TabIndex = 4;

                    // The view cache is checked separately from the grid cache, so a view already
                    // stored under "S1" is reused and attached to the new grid. Only a newly built
                    // view is added to dicBanViews. The new view is read-only: editing, column
                    // moving, filtering, quick hide, the column menu, the group panel and the
                    // filter panel are all turned off.
                    if (!gicArea.dicBanViews.TryGetValue("S1", out gvS1))
                    {
                        gvS1 = new AdvBandedGridView();
                        gvS1.ActiveFilterEnabled = false;
                        gvS1.Appearance.HeaderPanel.BackColor = Color.White;
                        gvS1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                        gvS1.GridControl = this.gridS1;
                        gvS1.Name = "gvS1";
                        gvS1.OptionsBehavior.Editable = false;
                        gvS1.OptionsCustomization.AllowColumnMoving = false;
                        gvS1.OptionsCustomization.AllowFilter = false;
                        gvS1.OptionsCustomization.AllowQuickHideColumns = false;
                        gvS1.OptionsMenu.EnableColumnMenu = false;
                        gvS1.OptionsView.ShowGroupPanel = false;
                        gvS1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
                        gcS1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvS1 });

                        gicArea.dicBanViews.Add("S1", gvS1);
                    }

                    gcS1.MainView = gvS1;
                    // The grid enters the cache only after its MainView is set. Dictionary.Add
                    // throws on a duplicate key, and the TryGetValue above rules this out because
                    // ticks run one at a time on the UI thread.
                    gicArea.dicGrids.Add("S1", gcS1);
                }
            }
        }

        /// <summary>
        /// Aborts the thread stored by PreCreateStart; this.thread must have been assigned by
        /// PreCreateStart before this is called.
        /// </summary>
        public void PreCreateStop()
        {
            this.thread.Abort();
        }
        #endregion
    }
}
