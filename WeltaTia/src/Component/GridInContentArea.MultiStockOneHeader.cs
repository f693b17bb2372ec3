/*
 * Builds the banded header of viewM1 from a CustomerConfig: one row of data columns laid out as
 * date band, then stock sub-band, then one metric column per enabled ratio option. A fixed left
 * band holds the indicator-name column. The code then adds one top band per checked date, or a
 * single placeholder band when no dates are checked. Under each date band it adds one sub-band per
 * stock, or one placeholder sub-band when the stock list is empty. Optional average and sum bands
 * follow, with one column per stock. Every column's FieldName encodes metric, stock code and date
 * band, so bound data must use the same naming.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeltaTia.Entity;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views;

namespace WeltaTia.Component
{
    public partial class GridInContentArea : UserControl
    {
        /// <summary>
        /// 默认存在模板 横向 是股票列表 纵向 是财务指标列表
        /// 竖向列表表头
        /// 股票:000001
        ///        交易日期
        ///        本期数据
        ///        对应增长值
        /// ……
        /// 000002 
        /// ……
        /// </summary>
        private void CreateHeaderDemoM1(CustomerConfig custConf)
        {
            // The stock list is read once and reused by every section below; an empty list
            // switches each section to its single placeholder branch instead of the per-stock
            // loop.
            List<Stock> stocks = custConf.StocksAdatper.Stocks;
            // This variable is reassigned several times: first the fixed left band, then each date
            // band in turn, then the average band and then the sum band. Earlier bands stay in
            // viewM1.Bands after it moves on.
            DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;

            #region 主表头
            //添加一个空的主表头，这个表头实线括在了临近周围的表头分组之内。
             
            gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            // The caption is Const.blank and the Name is empty, so this band only groups and pins
            // the indicator column and carries no title of its own.
            gridBand1.Caption = Const.blank;
            gridBand1.Name = string.Empty;
            //设置列固定在左侧
            gridBand1.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            // The method only adds bands and columns and never removes anything from viewM1. Any
            // reset of an earlier layout has to happen before this call, or the new bands are
            // appended after the old ones.
            this.viewM1.Bands.Add(gridBand1);
            gridBand1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

            // The child band currently being filled, one per stock (or the placeholder) under the
            // current date band. Every metric column created after it is attached to it through
            // OwnerBand.
            DevExpress.XtraGrid.Views.BandedGrid.GridBand tempGridBand = null;
            String temString;
            //添加指标名称列
            String bandTitle = "指标名称";
            // The indicator-name column uses the same Chinese text as caption, Name and FieldName.
            // Rows bound to the grid therefore have to expose a field with exactly that name to
            // fill it.
            DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            gridCol1.Caption = bandTitle;
            gridCol1.Name = bandTitle;
            // In a DevExpress grid, FieldName is the key used to fetch a cell value from the bound
            // row. That makes these strings a contract with whatever data source is attached to
            // viewM1.
            gridCol1.FieldName = bandTitle;
            gridCol1.Visible = true;
            //设置列固定在左侧
            gridCol1.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            // This column is attached by adding it to the band's Columns collection as well as to
            // the view. The dynamic columns further down are attached by setting OwnerBand
            // instead.
            gridBand1.Columns.Add(gridCol1);
            this.viewM1.Columns.Add(gridCol1);
            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

            #endregion


            #region 纵向表头
           
            // The checked dates decide how many top-level date bands are created. With none
            // checked, the code still builds one placeholder band so the header always has at
            // least one data column.
            List<DateTime> checkedDatePeriod = custConf.periodAddapter.CheckedDatePeriod;
            // Running column index shared by every section that follows. It is incremented before
            // each SetColumnPosition call and never reset, so it keeps growing across stock bands,
            // date bands and the average and sum bands. Each column is requested at a higher index
            // than any column added before it.
            int colviCount = 0;

            // Name pieces reused by every branch: bankband is the stock-plus-date key and colname
            // is the full column name built from it. bandname and bandtitle are declared here as
            // well.
            string bankband; string colname; string bandname; string bandtitle;
            //增加时间和证券分组
            if (checkedDatePeriod.Count == 0)
            {
                // Placeholder date band used when no dates are checked. Its Name "时间1" stands in
                // for a formatted date in every column name built beneath it.
                gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                gridBand1.Caption = Const.blank;
                gridBand1.Name = "时间1";
                this.viewM1.Bands.Add(gridBand1);
                gridBand1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                
                // With neither dates nor stocks, exactly one sub-band is built. It holds the
                // current-value column plus whichever ratio columns are enabled, so the grid still
                // shows a complete header shape.
                if (stocks.Count == 0)
                {
                    // The literal "股票1" takes the place of a stock code, and "时间1" matches the
                    // placeholder band's Name set above. The resulting key has the same shape as a
                    // real code-plus-date key.
                    bankband = "股票1" + SPLITWORD + "时间1";
                    tempGridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                    tempGridBand.Caption = Const.blank;
                    tempGridBand.Name = bankband;
                    gridBand1.Children.Add(tempGridBand);
                    tempGridBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;


                    // temString is SPLITWORD followed by the stock-plus-date key. Each metric name
                    // is prefixed to it, so all columns in this sub-band share the same suffix.
                    temString = SPLITWORD + bankband;
                    // Example, writing SPLITWORD as S: this column is named "本期数据" S "股票1" S
                    // "时间1", and the optional growth columns differ only in the leading metric
                    // text.
                    colname = "本期数据" + temString;
                    gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                    gridCol1.Caption = "本期数据";
                    gridCol1.Name = colname;
                    gridCol1.FieldName = colname;
                    gridCol1.Visible = true;
                    this.viewM1.Columns.Add(gridCol1);
                    gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                    // OwnerBand places the column under the current stock sub-band rather than
                    // directly under the date band, which produces the three-level header date,
                    // stock, metric.
                    gridCol1.OwnerBand = tempGridBand;
                    colviCount++;
                    // Row index 0 keeps every data column on one header row. The column index
                    // comes from the shared running counter.
                    this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);

                    // Each ratio column below is created only when its AspectRatioConfig flag is
                    // true, and the flags are checked in a fixed order. The column order inside a
                    // sub-band therefore follows this sequence whatever the settings are.
                    if (custConf.AspectRatioConfig.YearIncrease == true)
                    {
                        colname = "同比增长" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "同比增长";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }

                    // Only added when the year-over-year ratio flag is set. It is built the same
                    // way as the column above, with a different metric prefix and caption.
                    if (custConf.AspectRatioConfig.YearIncreaseRatio == true)
                    {
                        colname = "同比增长率" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "同比增长率";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }

                    //环比增长
                    if (custConf.AspectRatioConfig.ChainIncrease == true)
                    {
                        // Chain growth column; same construction as the others, attached to the
                        // same placeholder sub-band.
                        colname = "环比增长" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "环比增长";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }
                    //环比增长率
                    if (custConf.AspectRatioConfig.ChainIncreaseRatio == true)
                    {
                        // Chain growth ratio column, built only when its flag is true.
                        colname = "环比增长率" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "环比增长率";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }
                    //定基比增长
                    if (custConf.AspectRatioConfig.FixedBaseIncrease == true)
                    {
                        // Fixed-base growth column, built only when its flag is true.
                        colname = "定基比增长" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "定基比增长";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }
                    //定基比增长率
                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio == true)
                    {
                        // Fixed-base growth ratio column. It is the last optional metric, so it
                        // ends up rightmost in the sub-band when enabled.
                        colname = "定基比增长率" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "定基比增长率";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }
                }
                else
                {
                    // No dates are checked but stocks exist. One sub-band per stock goes under the
                    // single placeholder date band, in the stock list's order.
                    foreach (Stock tempValue1 in stocks)
                    {
                        // The key uses the stock's Code rather than its display name. Two stocks
                        // with the same Code would produce identical column names.
                        bankband = tempValue1.Code + SPLITWORD + gridBand1.Name;
                        tempGridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                        // Only the caption shows the stock's CNName. The Name and every FieldName
                        // beneath it are built from the Code.
                        tempGridBand.Caption = tempValue1.CNName;
                        tempGridBand.Name = bankband;
                        gridBand1.Children.Add(tempGridBand);
                        tempGridBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;


                        // Example, writing SPLITWORD as S: for stock code "000001" the
                        // current-value column becomes "本期数据" S "000001" S "时间1".
                        temString = SPLITWORD + bankband;
                        colname = "本期数据" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "本期数据";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        // Each column joins the sub-band of the stock currently being iterated, so
                        // a stock's metrics stay grouped under its name.
                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);

                        // The optional columns per stock follow the same flag order as in the
                        // placeholder branch. With k flags enabled, each stock sub-band holds 1 +
                        // k columns.
                        if (custConf.AspectRatioConfig.YearIncrease == true)
                        {
                            colname = "同比增长" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "同比增长";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }

                        // Year-over-year ratio column for this stock.
                        if (custConf.AspectRatioConfig.YearIncreaseRatio == true)
                        {
                            colname = "同比增长率" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "同比增长率";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }

                        //环比增长
                        if (custConf.AspectRatioConfig.ChainIncrease == true)
                        {
                            // Chain growth column for this stock.
                            colname = "环比增长" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "环比增长";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }
                        //环比增长率
                        if (custConf.AspectRatioConfig.ChainIncreaseRatio == true)
                        {
                            // Chain growth ratio column for this stock.
                            colname = "环比增长率" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "环比增长率";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }


                        //定基比增长
                        if (custConf.AspectRatioConfig.FixedBaseIncrease == true)
                        {
                            // Fixed-base growth column for this stock.
                            colname = "定基比增长" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "定基比增长";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }
                        //定基比增长率
                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio == true)
                        {
                            // Fixed-base growth ratio column for this stock, the last optional
                            // metric.
                            colname = "定基比增长率" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "定基比增长率";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }
                    }
                }

            }
            else
            {
                // One top-level band per checked date, in list order. Example: 3 dates, 2 stocks
                // and 2 enabled flags give 3 date bands, 6 stock sub-bands and 18 metric columns
                // in total.
                foreach (var checkedDate in checkedDatePeriod)
                {

                    // The formatted date string is both caption and Name of the band and becomes
                    // part of every column name beneath it. Distinct dates must therefore format
                    // to distinct strings, or their column names would coincide.
                    string bandDateTime = checkedDate.ToString(Const.date);

                    // gridBand1 now points at this date band. Stock sub-bands created in this
                    // iteration are added to its Children.
                    gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                    gridBand1.Caption = bandDateTime;
                    gridBand1.Name = bandDateTime;
                    this.viewM1.Bands.Add(gridBand1);
                    gridBand1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                    // Dates exist but no stocks: each date band gets a single placeholder stock
                    // sub-band.
                    if (stocks.Count == 0)
                    {
                        // The placeholder key combines "股票1" with this date band's Name. Example,
                        // writing SPLITWORD as S and a formatted date as D: "股票1" S D.
                        String sub = "股票1" + SPLITWORD + gridBand1.Name;
                        tempGridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                        tempGridBand.Caption = Const.blank;
                        tempGridBand.Name = sub;
                        gridBand1.Children.Add(tempGridBand);
                        tempGridBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;


                        // The suffix shared by all metric columns of this placeholder sub-band.
                        temString = SPLITWORD + sub;
                        colname = "本期数据" + temString;
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = "本期数据";
                        gridCol1.Name = colname;
                        gridCol1.FieldName = colname;
                        gridCol1.Visible = true;
                        this.viewM1.Columns.Add(gridCol1);
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                        gridCol1.OwnerBand = tempGridBand;
                        colviCount++;
                        this.viewM1.SetColumnPosition(gridCol1, 0, 1);

                        // Optional ratio columns for the placeholder sub-band of this date, in the
                        // same flag order as elsewhere.
                        if (custConf.AspectRatioConfig.YearIncrease == true)
                        {
                            colname = "同比增长" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "同比增长";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }

                        // Year-over-year ratio column for the placeholder under this date.
                        if (custConf.AspectRatioConfig.YearIncreaseRatio == true)
                        {
                            colname = "同比增长率" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "同比增长率";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }
                        //环比增长
                        if (custConf.AspectRatioConfig.ChainIncrease == true)
                        {
                            // Chain growth column for the placeholder under this date.
                            colname = "环比增长" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "环比增长";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;

                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }
                        //环比增长率
                        if (custConf.AspectRatioConfig.ChainIncreaseRatio == true)
                        {
                            // Chain growth ratio column for the placeholder under this date.
                            colname = "环比增长率" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "环比增长率";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }

                        //定基比增长
                        if (custConf.AspectRatioConfig.FixedBaseIncrease == true)
                        {
                            // Fixed-base growth column for the placeholder under this date.
                            colname = "定基比增长" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "定基比增长";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }
                        //定基比增长率
                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio == true)
                        {
                            // Fixed-base growth ratio column for the placeholder under this date.
                            colname = "定基比增长率" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "定基比增长率";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                        }
                    }
                    else
                    {
                        // Full case, with dates and stocks both present: every date band gets one
                        // sub-band per stock. Each stock therefore appears once under each date.
                        foreach (Stock tempValue1 in stocks)
                        {
                            // Example, writing SPLITWORD as S and a formatted date as D: stock
                            // "000001" gets the key "000001" S D. Its current-value column is
                            // "本期数据" S "000001" S D.
                            bankband = tempValue1.Code + SPLITWORD + gridBand1.Name;
                            tempGridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                            tempGridBand.Caption = tempValue1.CNName;
                            tempGridBand.Name = bankband;
                            gridBand1.Children.Add(tempGridBand);
                            tempGridBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;


                            // The suffix ties every metric column to both this stock and this
                            // date, so the bound data needs one field per metric, stock and date
                            // combination.
                            temString = SPLITWORD + bankband;
                            colname = "本期数据" + temString;
                            gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                            gridCol1.Caption = "本期数据";
                            gridCol1.Name = colname;
                            gridCol1.FieldName = colname;
                            gridCol1.Visible = true;
                            this.viewM1.Columns.Add(gridCol1);
                            gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                            gridCol1.OwnerBand = tempGridBand;
                            colviCount++;
                            this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);

                            // Optional ratio columns for this stock under this date, each gated by
                            // its own AspectRatioConfig flag.
                            if (custConf.AspectRatioConfig.YearIncrease == true)
                            {
                                colname = "同比增长" + temString;
                                gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                                gridCol1.Caption = "同比增长";
                                gridCol1.Name = colname;
                                gridCol1.FieldName = colname;
                                gridCol1.Visible = true;
                                this.viewM1.Columns.Add(gridCol1);
                                gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                gridCol1.OwnerBand = tempGridBand;
                                colviCount++;
                                this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                            }

                            // Year-over-year ratio column for this stock and date.
                            if (custConf.AspectRatioConfig.YearIncreaseRatio == true)
                            {
                                colname = "同比增长率" + temString;
                                gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                                gridCol1.Caption = "同比增长率";
                                gridCol1.Name = colname;
                                gridCol1.FieldName = colname;
                                gridCol1.Visible = true;
                                this.viewM1.Columns.Add(gridCol1);
                                gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                gridCol1.OwnerBand = tempGridBand;
                                colviCount++;
                                this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                            }
                            //环比增长
                            if (custConf.AspectRatioConfig.ChainIncrease == true)
                            {
                                // Chain growth column for this stock and date.
                                colname = "环比增长" + temString;
                                gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                                gridCol1.Caption = "环比增长";
                                gridCol1.Name = colname;
                                gridCol1.FieldName = colname;
                                gridCol1.Visible = true;
                                this.viewM1.Columns.Add(gridCol1);
                                gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                gridCol1.OwnerBand = tempGridBand;
                                colviCount++;
                                this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                            }
                            //环比增长率
                            if (custConf.AspectRatioConfig.ChainIncreaseRatio == true)
                            {
                                // Chain growth ratio column for this stock and date.
                                colname = "环比增长率" + temString;
                                gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                                gridCol1.Caption = "环比增长率";
                                gridCol1.Name = colname;
                                gridCol1.FieldName = colname;
                                gridCol1.Visible = true;
                                this.viewM1.Columns.Add(gridCol1);
                                gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                gridCol1.OwnerBand = tempGridBand;
                                colviCount++;
                                this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                            }
                            //定基比增长
                            if (custConf.AspectRatioConfig.FixedBaseIncrease == true)
                            {
                                // Fixed-base growth column for this stock and date.
                                colname = "定基比增长" + temString;
                                gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                                gridCol1.Caption = "定基比增长";
                                gridCol1.Name = colname;
                                gridCol1.FieldName = colname;
                                gridCol1.Visible = true;
                                this.viewM1.Columns.Add(gridCol1);
                                gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                gridCol1.OwnerBand = tempGridBand;
                                colviCount++;
                                this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                            }
                            //定基比增长率
                            if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio == true)
                            {
                                // Fixed-base growth ratio column for this stock and date.
                                colname = "定基比增长率" + temString;
                                gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                                gridCol1.Caption = "定基比增长率";
                                gridCol1.Name = colname;
                                gridCol1.FieldName = colname;
                                gridCol1.Visible = true;
                                this.viewM1.Columns.Add(gridCol1);
                                gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                gridCol1.OwnerBand = tempGridBand;
                                colviCount++;
                                this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                            }
                        }
                    }
                }
            }

            #endregion

            #region 平均值列表开始~~~
            // The average band is added only when the Average flag is set. It comes after every
            // date band, so it sits to the right of all per-date data.
            if (custConf.AspectRatioConfig.Average)
            {
                // gridBand1 is reused for the average band. Its Name and caption are both "平均值",
                // which also appears as the suffix of its column names.
                gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                gridBand1.Caption = "平均值";
                gridBand1.Name = "平均值";
                this.viewM1.Bands.Add(gridBand1);
                gridBand1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                // The average columns have no date component and no stock sub-bands: one column
                // per stock sits directly under the average band.
                if (stocks.Count > 0)
                {
                    string vname;
                    foreach (Stock tempValue1 in stocks)
                    {
                        // Example, writing SPLITWORD as S: stock "000001" gets an average column
                        // named "000001" S "平均值". This name shape differs from the metric columns,
                        // which end in a date key.
                        vname = tempValue1.Code + SPLITWORD + "平均值";
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        // The stock's CNName is shown as the caption, while Name and FieldName use
                        // the Code. It mirrors how stock sub-bands are captioned above.
                        gridCol1.Caption = tempValue1.CNName;
                        gridCol1.Name = vname;
                        gridCol1.FieldName = vname;
                        gridCol1.Visible = true;
                        // OwnerBand is set before the column is added to the view, which is the
                        // reverse of the order used in the date section; either way the column
                        // ends up in the average band.
                        gridCol1.OwnerBand = gridBand1;
                        this.viewM1.Columns.Add(gridCol1);
                        colviCount++;
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                        // colviCount carries on from the date section, so average columns are
                        // requested at indices past all earlier data columns.
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }
                }
                else
                {
                    // With no stocks, one placeholder column named "指标1" S "平均值" (writing
                    // SPLITWORD as S) keeps the average band from being empty.
                    String vname = "指标1" + SPLITWORD + "平均值";
                    gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                    gridCol1.Caption = Const.blank;
                    gridCol1.Name = vname;
                    gridCol1.FieldName = vname;
                    gridCol1.Visible =true;
                    gridCol1.OwnerBand = gridBand1;
                    this.viewM1.Columns.Add(gridCol1);
                    colviCount++;
                    gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                }


            }
            #endregion

            #region 求和列表开始~~
            // The sum band is added only when the Sum flag is set. It is placed after the average
            // band when both are enabled.
            if (custConf.AspectRatioConfig.Sum)
            {
                // gridBand1 is reused once more for the sum band, named and captioned "求和".
                gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
                gridBand1.Caption = "求和";
                gridBand1.Name = "求和";
                this.viewM1.Bands.Add(gridBand1);
                gridBand1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                // Same layout as the average band: one column per stock directly under the sum
                // band, with no date part in the name.
                if (stocks.Count > 0)
                {
                    string vname ;
                    foreach (Stock tempValue1 in stocks)
                    {
                        // Example, writing SPLITWORD as S: stock "000001" gets a sum column named
                        // "000001" S "求和", captioned with its CNName.
                        vname = tempValue1.Code + SPLITWORD + "求和";
                        gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                        gridCol1.Caption = tempValue1.CNName;
                        gridCol1.Name = vname;
                        gridCol1.FieldName = vname;
                        gridCol1.Visible = true;
                        gridCol1.OwnerBand = gridBand1;
                        this.viewM1.Columns.Add(gridCol1);
                        colviCount++;
                        gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                        gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                        
                        this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                    }
                }
                else
                {
                    // With no stocks, a single placeholder column named "指标1" S "求和" stands in,
                    // mirroring the average section.
                    String vname = "指标1" + SPLITWORD + "求和";
                    gridCol1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
                    gridCol1.Caption = Const.blank;
                    gridCol1.Name = vname;
                    gridCol1.FieldName = vname;
                    gridCol1.Visible =true;
                    gridCol1.OwnerBand = gridBand1;
                    this.viewM1.Columns.Add(gridCol1);
                    colviCount++;
                    gridCol1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    gridCol1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    this.viewM1.SetColumnPosition(gridCol1, 0, colviCount);
                }


            }
            #endregion

        }
    }
}
