/*
 * Builds the three-level banded header of the viewM3 grid from a customer configuration. The
 * top-level bands are a left-pinned stock-name band, then one band per checked date, or a single
 * placeholder band when no date is checked. Each date band holds one child band per indicator, or
 * a placeholder indicator when there are none. Each child band holds a current-value column plus
 * one column per enabled growth flag. Optional average and sum bands follow, with one column per
 * indicator. A single counter that only grows gives every column its position.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid.Views.BandedGrid;
using WeltaTia.Entity;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
namespace WeltaTia.Component
{
    public partial class GridInContentArea : UserControl
    {
        #region 表格格式设置
        /// <summary>
        /// 新版本指标方案中表头的生成
        /// </summary>
        /// <param name="custConf"></param>
        private void CreateHeaderDemoM3(CustomerConfig custConf)
        {
            // bands is the indicator list, read once here and reused by every loop below. It
            // decides both the child bands under each date and the columns of the average and sum
            // bands. Every column's FieldName is built by joining parts with SPLITWORD: metric,
            // indicator ID, date band name. The view binds by FieldName, so a column shows data
            // only when the source has a field spelled exactly the same way.
            List<Indicator> bands = custConf.IndicatorAdapter.Indicators;
            //左侧固定的名称列
            GridBand band0 = new GridBand();
            // The pinned band gets the blank caption and an empty Name. Nothing below builds a
            // field name from this band, so its Name never reaches a FieldName.
            band0.Caption = Const.blank;
            band0.Name = String.Empty;
            // FixedStyle.Left keeps this band and its column on screen while the date and
            // indicator bands scroll sideways.
            band0.Fixed = FixedStyle.Left;
            // This band is added to the view first, so it comes before every date, average and sum
            // band added later.
            viewM3.Bands.Add(band0);
            band0.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            GridBand subBand;
            BandedGridColumn colA;
            //股票名称列
            colA = new BandedGridColumn();
            // The stock-name column uses the same text for Caption, Name and FieldName. The data
            // source must therefore carry a field called 股票名称 for names to appear.
            colA.Caption = "股票名称";
            colA.Name = "股票名称";
            colA.FieldName = "股票名称";
            colA.Visible = true;
            // The column is pinned as well as its band, so the name stays visible together with
            // its header.
            colA.Fixed = FixedStyle.Left;
            band0.Columns.Add(colA);
            // This column is never passed to SetColumnPosition. The counter below starts at 0 and
            // is raised before each use, so the data columns get positions from 1 upward.
            viewM3.Columns.Add(colA);
            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            // Each checked date becomes its own top-level band, in list order. An empty list takes
            // the placeholder branch instead, so the grid still gets a time level.
            List<DateTime> dates = custConf.periodAddapter.CheckedDatePeriod;
            // One counter runs across every date, indicator, average and sum band and is never
            // reset. Each SetColumnPosition call therefore gets a larger index than the one
            // before, following the order the columns are made.
            int columnCount = 0;//确定列位置
            GridBand band1;
            // With no date checked, one placeholder band stands in for the time level. The header
            // depth and the shape of the field names then match the dated case.
            if (dates.Count == 0)
            {
                //表头生成时间为空
                band1 = new GridBand();
                band1.Caption = Const.blank;
                // 时间1 is the placeholder band's Name, and it is built into every field name under
                // it. Data for this layout must use fields ending in that text.
                band1.Name = "时间1";

                viewM3.Bands.Add(band1);
                band1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                //如果连指标对象都没有
                if (custConf.IndicatorAdapter.Indicators.Count == 0)
                {
                    // Writing SPLITWORD as S, indicatorName here is 指标1 S 时间1. The first column's
                    // FieldName below becomes 本期数据 S 指标1 S 时间1. The order is always metric, then
                    // indicator, then time.
                    string indicatorName = "指标1" + SPLITWORD + "时间1";
                    subBand = new GridBand();
                    subBand.Caption = Const.blank;
                    subBand.Name = indicatorName;
                    band1.Children.Add(subBand);
                    subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    // indicatorTail begins with SPLITWORD. Putting any metric label in front of it
                    // gives the full field name without another separator.
                    string indicatorTail = SPLITWORD + indicatorName;
                    // The current-period column is the only column that is always made, whatever
                    // flags are set. Every child band therefore has at least one column.
                    string columnFieldName = "本期数据" + indicatorTail;
                    colA = new BandedGridColumn();
                    colA.Caption = "本期数据";
                    colA.Name = columnFieldName;
                    colA.FieldName = columnFieldName;
                    colA.Visible = true;
                    viewM3.Columns.Add(colA);
                    colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    // Headers are centred and cell values are right-aligned. The same pair of
                    // settings is used on every data column in this method.
                    colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                    // OwnerBand nests the column under the indicator's child band, the lowest
                    // header level. The three levels read top to bottom: date, indicator, metric.
                    colA.OwnerBand = subBand;

                    columnCount++;
                    // Row index 0 keeps all columns on one row. After the first increment the
                    // counter is 1, so the first data column goes to position 1.
                    viewM3.SetColumnPosition(colA, 0, columnCount);
                    // Each growth flag adds one column, checked in a fixed order: 同比增长, 同比增长率,
                    // 环比增长, 环比增长率, 定基比增长, 定基比增长率. With all six on, a child band holds seven
                    // columns. With none on, it holds only the current-period column.
                    if (custConf.AspectRatioConfig.YearIncrease)
                    {
                        columnFieldName = "同比增长" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "同比增长";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, columnCount);

                    }
                    // Each block follows the current-period pattern: metric label plus
                    // indicatorTail for Name and FieldName, owned by subBand, and placed at the
                    // next counter value.
                    if (custConf.AspectRatioConfig.YearIncreaseRatio)
                    {
                        columnFieldName = "同比增长率" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "同比增长率";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                    }
                    // Chain-growth columns come after both year-on-year columns. Flag order, not
                    // the order in the configuration, decides the left-to-right layout.
                    if (custConf.AspectRatioConfig.ChainIncrease)
                    {
                        columnFieldName = "环比增长" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "环比增长";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                    }
                    if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                    {
                        columnFieldName = "环比增长率" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "环比增长率";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                    }
                    // The fixed-base pair comes last inside each child band. It is followed by the
                    // next indicator's child band, or by the average band.
                    if (custConf.AspectRatioConfig.FixedBaseIncrease)
                    {
                        columnFieldName = "定基比增长" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "定基比增长";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                    }
                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                    {
                        columnFieldName = "定基比增长率" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "定基比增长率";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                    }
                }
                else
                {
                    // Indicators are given but no date is checked. Each indicator gets a child
                    // band under the single placeholder time band, in list order.
                    foreach (Indicator indicator in bands)
                    {
                        //一个指标作为一级表头
                        string indicatorName = indicator.ID + SPLITWORD + band1.Name;
                        subBand = new GridBand();
                        subBand.Caption = indicator.CNName;
                        subBand.Name = indicatorName;
                        band1.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        // Example: an indicator with ID A gives tail S A S 时间1, so its
                        // year-on-year column is 同比增长 S A S 时间1. Three indicators with only
                        // YearIncrease on make six columns at positions 1 to 6.
                        string indicatorTail = SPLITWORD + indicatorName;
                        string columnFieldName = "本期数据" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "本期数据";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                        // The flag checks repeat per indicator, so every indicator under the time
                        // band gets the same set of metric columns.
                        if (custConf.AspectRatioConfig.YearIncrease)
                        {
                            columnFieldName = "同比增长" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "同比增长";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);

                        }
                        if (custConf.AspectRatioConfig.YearIncreaseRatio)
                        {
                            columnFieldName = "同比增长率" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "同比增长率";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);

                        }
                        if (custConf.AspectRatioConfig.ChainIncrease)
                        {
                            columnFieldName = "环比增长" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "环比增长";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);

                        }
                        // The same six-flag sequence as the placeholder branch. Any change to the
                        // metric order must be made in all four copies to keep the field names and
                        // layout in step.
                        if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                        {
                            columnFieldName = "环比增长率" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "环比增长率";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);

                        }
                        if (custConf.AspectRatioConfig.FixedBaseIncrease)
                        {
                            columnFieldName = "定基比增长" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "定基比增长";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);

                        }
                        // After the last flag the loop moves to the next indicator. The counter
                        // carries on, so that indicator's columns continue after this one's.
                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                        {
                            columnFieldName = "定基比增长率" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "定基比增长率";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);

                        }

                    }

                }

            }
            else
            {//不为空
                // Each checked date gets its own top-level band, added in list order after the
                // pinned band. All indicators are then repeated under every date.
                foreach (DateTime date in dates)
                {//时间作为第一级表头
                    // The formatted date is both caption and Name, and the Name is built into
                    // every field name below it. Two dates that format to the same text give bands
                    // and columns with repeated names.
                    string tableDate = date.ToString(Const.date);
                    band1 = new GridBand();
                    band1.Caption = tableDate;
                    band1.Name = tableDate;

                    // Date bands are appended, so the earlier entries in the list sit further
                    // left.
                    viewM3.Bands.Add(band1);
                    band1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    //如果连指标对象都没有
                    if (custConf.IndicatorAdapter.Indicators.Count == 0)
                    {
                        // Because the date text is in the name, placeholder child bands under
                        // different dates stay distinct, for example 指标1 S d1 and 指标1 S d2.
                        string indicatorName = "指标1" + SPLITWORD + band1.Name;
                        subBand = new GridBand();
                        subBand.Caption = Const.blank;
                        subBand.Name = indicatorName;
                        band1.Children.Add(subBand);
                        subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        string indicatorTail = SPLITWORD + indicatorName;
                        string columnFieldName = "本期数据" + indicatorTail;
                        colA = new BandedGridColumn();
                        colA.Caption = "本期数据";
                        colA.Name = columnFieldName;
                        colA.FieldName = columnFieldName;
                        colA.Visible = true;
                        viewM3.Columns.Add(colA);
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                        colA.OwnerBand = subBand;

                        columnCount++;
                        viewM3.SetColumnPosition(colA, 0, 1);
                        // The flag columns for this placeholder take the counter's following
                        // values, after the current-period column.
                        if (custConf.AspectRatioConfig.YearIncrease)
                        {
                            columnFieldName = "同比增长" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "同比增长";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);
                        }
                        if (custConf.AspectRatioConfig.YearIncreaseRatio)
                        {
                            columnFieldName = "同比增长率" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "同比增长率";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);
                        }
                        // The chain-growth pair follows the year-on-year pair, using the same tail
                        // that carries this date.
                        if (custConf.AspectRatioConfig.ChainIncrease)
                        {
                            columnFieldName = "环比增长" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "环比增长";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);
                        }
                        if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                        {
                            columnFieldName = "环比增长率" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "环比增长率";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);
                        }
                        if (custConf.AspectRatioConfig.FixedBaseIncrease)
                        {
                            columnFieldName = "定基比增长" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "定基比增长";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);
                        }
                        // With every flag on, each date band here holds one placeholder child band
                        // of seven columns.
                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                        {
                            columnFieldName = "定基比增长率" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "定基比增长率";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);
                        }
                    }
                    else
                    {

                        // For each date, every indicator gets a child band. Example: 2 dates, 3
                        // indicators and YearIncrease plus ChainIncreaseRatio on give 2 × 3 × 3 =
                        // 18 data columns at positions 1 to 18.
                        foreach (Indicator indicator in bands)
                        {//一个指标作为一级表头
                            // The name joins the indicator ID and the formatted date, so the same
                            // indicator under different dates gets distinct names and field names.
                            string indicatorName = indicator.ID + SPLITWORD + band1.Name;
                            subBand = new GridBand();
                            subBand.Caption = indicator.CNName;
                            subBand.Name = indicatorName;
                            band1.Children.Add(subBand);
                            subBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            string indicatorTail = SPLITWORD + indicatorName;
                            string columnFieldName = "本期数据" + indicatorTail;
                            colA = new BandedGridColumn();
                            colA.Caption = "本期数据";
                            colA.Name = columnFieldName;
                            colA.FieldName = columnFieldName;
                            colA.Visible = true;
                            viewM3.Columns.Add(colA);
                            colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                            colA.OwnerBand = subBand;

                            columnCount++;
                            viewM3.SetColumnPosition(colA, 0, columnCount);
                            // The flags are read afresh for every indicator and date. They are not
                            // cached, so all child bands get the same metric set from one
                            // configuration.
                            if (custConf.AspectRatioConfig.YearIncrease)
                            {
                                columnFieldName = "同比增长" + indicatorTail;
                                colA = new BandedGridColumn();
                                colA.Caption = "同比增长";
                                colA.Name = columnFieldName;
                                colA.FieldName = columnFieldName;
                                colA.Visible = true;
                                viewM3.Columns.Add(colA);
                                colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                                colA.OwnerBand = subBand;

                                columnCount++;
                                viewM3.SetColumnPosition(colA, 0, columnCount);

                            }
                            if (custConf.AspectRatioConfig.YearIncreaseRatio)
                            {
                                columnFieldName = "同比增长率" + indicatorTail;
                                colA = new BandedGridColumn();
                                colA.Caption = "同比增长率";
                                colA.Name = columnFieldName;
                                colA.FieldName = columnFieldName;
                                colA.Visible = true;
                                viewM3.Columns.Add(colA);
                                colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                                colA.OwnerBand = subBand;

                                columnCount++;
                                viewM3.SetColumnPosition(colA, 0, columnCount);

                            }
                            if (custConf.AspectRatioConfig.ChainIncrease)
                            {
                                columnFieldName = "环比增长" + indicatorTail;
                                colA = new BandedGridColumn();
                                colA.Caption = "环比增长";
                                colA.Name = columnFieldName;
                                colA.FieldName = columnFieldName;
                                colA.Visible = true;
                                viewM3.Columns.Add(colA);
                                colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                                colA.OwnerBand = subBand;

                                columnCount++;
                                viewM3.SetColumnPosition(colA, 0, columnCount);

                            }
                            // These blocks differ only in the metric label. Caption and the front
                            // of the field name always share that label.
                            if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                            {
                                columnFieldName = "环比增长率" + indicatorTail;
                                colA = new BandedGridColumn();
                                colA.Caption = "环比增长率";
                                colA.Name = columnFieldName;
                                colA.FieldName = columnFieldName;
                                colA.Visible = true;
                                viewM3.Columns.Add(colA);
                                colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                                colA.OwnerBand = subBand;

                                columnCount++;
                                viewM3.SetColumnPosition(colA, 0, columnCount);

                            }
                            if (custConf.AspectRatioConfig.FixedBaseIncrease)
                            {
                                columnFieldName = "定基比增长" + indicatorTail;
                                colA = new BandedGridColumn();
                                colA.Caption = "定基比增长";
                                colA.Name = columnFieldName;
                                colA.FieldName = columnFieldName;
                                colA.Visible = true;
                                viewM3.Columns.Add(colA);
                                colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                                colA.OwnerBand = subBand;

                                columnCount++;
                                viewM3.SetColumnPosition(colA, 0, columnCount);

                            }
                            // The last flag block for this indicator and date. The next iteration
                            // starts a new child band, and the counter keeps growing.
                            if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                            {
                                columnFieldName = "定基比增长率" + indicatorTail;
                                colA = new BandedGridColumn();
                                colA.Caption = "定基比增长率";
                                colA.Name = columnFieldName;
                                colA.FieldName = columnFieldName;
                                colA.Visible = true;
                                viewM3.Columns.Add(colA);
                                colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                                colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

                                colA.OwnerBand = subBand;

                                columnCount++;
                                viewM3.SetColumnPosition(colA, 0, columnCount);

                            }

                        }
                    }
                }
            }

            //比率列
            if (custConf.AspectRatioConfig.Average)
            {
                // The average band is added after all date bands, as a top-level band with no date
                // in its name. It has only two header levels, with the band caption directly over
                // the indicator columns.
                band1 = new GridBand();//平均值列
                band1.Caption = "平均值";
                band1.Name = "平均值";
                viewM3.Bands.Add(band1);
                band1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                // One column per indicator covers all dates together. Its field name has the
                // indicator ID and the band label but no date part.
                if (bands.Count > 0)
                {
                    foreach (Indicator indicator in bands)
                    {//第二级表头不用内容，还是从指标对象中取得表头内容
                        // Example: indicator ID A gives field name A S 平均值. Unlike the date
                        // columns, the metric label is absent and the order is indicator first.
                        string tablePostfix = indicator.ID + SPLITWORD + "平均值";
                        colA = new BandedGridColumn();
                        colA.Caption = indicator.CNName;
                        colA.Name = tablePostfix;
                        colA.FieldName = tablePostfix;
                        colA.Visible = true;
                        // Here OwnerBand is set before the column is added to the view. In the
                        // date branches it is set after the add.
                        colA.OwnerBand = band1;
                        viewM3.Columns.Add(colA);
                        // The counter picks up where the data columns stopped. In the 18-column
                        // example, three indicators take average positions 19 to 21.
                        columnCount++;
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                    }
                }
                else
                {
                    // With no indicators, one placeholder column with a blank caption keeps the
                    // average band from having no columns. Its field name is 指标1 S 平均值.
                    string tablePostfix = "指标1" + SPLITWORD + "平均值";
                    colA = new BandedGridColumn();
                    colA.Caption = Const.blank;
                    colA.Name = tablePostfix;
                    colA.FieldName = tablePostfix;
                    colA.Visible = true;
                    colA.OwnerBand = band1;
                    viewM3.Columns.Add(colA);
                    columnCount++;
                    colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewM3.SetColumnPosition(colA, 0, columnCount);
                }
            }
            // The sum band is added after the average band when both flags are set, so it ends up
            // as the rightmost top-level band.
            if (custConf.AspectRatioConfig.Sum)
            {
                band1 = new GridBand();//求和列
                band1.Caption = "求和";
                band1.Name = "求和";
                viewM3.Bands.Add(band1);
                band1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                if (bands.Count > 0)
                {
                    foreach (Indicator indicator in bands)
                    {//第二级表头不用内容，还是从指标对象中取得表头内容
                        // Example: indicator ID A gives A S 求和. Continuing the earlier example
                        // with Average on, three indicators take sum positions 22 to 24.
                        string tablePostfix = indicator.ID + SPLITWORD + "求和";
                        colA = new BandedGridColumn();
                        colA.Caption = indicator.CNName;
                        colA.Name = tablePostfix;
                        colA.FieldName = tablePostfix;
                        colA.Visible = true;
                        colA.OwnerBand = band1;
                        viewM3.Columns.Add(colA);
                        columnCount++;
                        colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM3.SetColumnPosition(colA, 0, columnCount);
                    }
                }
                else
                {
                    // The placeholder sum column mirrors the average one, with a blank caption and
                    // the 指标1 ID, giving field name 指标1 S 求和.
                    string tablePostfix = "指标1" + SPLITWORD + "求和";
                    colA = new BandedGridColumn();
                    colA.Caption = Const.blank;
                    colA.Name = tablePostfix;
                    colA.FieldName = tablePostfix;
                    colA.Visible = true;
                    colA.OwnerBand = band1;
                    viewM3.Columns.Add(colA);
                    columnCount++;
                    colA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    colA.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    // This is the last column the method places. Nothing resets the counter, so a
                    // later call carries on from where it stands then.
                    viewM3.SetColumnPosition(colA, 0, columnCount);
                }
            }
        }

        #endregion
    }
}
