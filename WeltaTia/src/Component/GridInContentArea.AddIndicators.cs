/*
 * Builds the band and column layout that the grid for the current style needs to show the chosen
 * indicators, or, when query data is already present, passes the whole configuration to a
 * per-style method instead. Each style branch reads what it needs from the configuration: stocks,
 * indicators and checked date periods. It then either takes over a designer-made template band or
 * column whose name contains "指标1" or adds new bands and columns. Most value columns get a Name
 * and FieldName made of their caption, SPLITWORD and the owning band's name, so the data source
 * must supply fields with exactly those names. Optional growth columns appear only when the
 * matching AspectRatioConfig flag is set, and every branch except M1 wraps its edits in
 * BeginUpdate and EndUpdate on its grid control.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using WeltaTia.Entity;

namespace WeltaTia.Component
{
    public partial class GridInContentArea : UserControl
    {
        //添加指标到表格，所有样式都会调用这个方法
        public void AddGridIndicators(CustomerConfig custConf)
        {
            //请求数据，返回
            if (custConf.QueryData != null)
            {
                // With query data present, no layout is built here: the style picks which Use
                // method receives the configuration, and the method returns right after the
                // switch.
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        UseS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        UseS2(custConf);
                        break;
                    case EnumGridStyle.M1:
                        UseM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        UseM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        UseM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        UseM4(custConf);
                        break;
                    // A style matching none of the six cases does nothing, and the return below
                    // still runs, so no layout code is reached for it either.
                    default:
                        break;
                }
                return;
            }
            // From here on QueryData is null, so only bands, columns or rows are prepared; the
            // only values written are indicator names, in S1 and M1.
            List<WeltaTia.Entity.Stock> stocks = custConf.StocksAdatper.Stocks;
            List<WeltaTia.Entity.Indicator> indicatorS = custConf.IndicatorAdapter.Indicators;
            List<DateTime> period = custConf.periodAddapter.CheckedDatePeriod;
            // i is the column index passed to SetColumnPosition. S2 never changes it from 0, M2
            // resets it to 0 and M4 to 1 for each indicator, and M3 sets it to 0 once and keeps
            // counting across all of its bands.
            int i = 0;
            // gridColName and bandBameExcludeSplit are scratch strings shared by every branch. The
            // first holds the column or band name being built. The second holds the
            // SPLITWORD-prefixed band name that is appended to a caption to form a column name.
            string gridColName = String.Empty;
            string bandBameExcludeSplit = String.Empty;
            // Same style value as the dispatch above, but here each case edits its grid's own
            // bands and columns.
            switch (custConf.GridStyle.CurrentGridStyle)
            {
                case EnumGridStyle.S1:
                    #region S1
                    // S1 lays indicators out as rows rather than columns: the band named "股票名称"
                    // shows a stock name as its header, and each indicator gets one row whose
                    // "指标名称" cell holds its name.
                    gridS1.BeginUpdate();
                    // Only stocks[0] is used. With a null or empty stock list the band keeps
                    // whatever caption it already had.
                    if ((stocks != null) && (stocks.Count > 0))
                    {
                        viewS1.Bands["股票名称"].Caption = stocks[0].CNName;
                    }
                    if ((indicatorS != null) && (indicatorS.Count > 0))
                    {
                        // Row handle j is paired with indicatorS[j], so rows are filled in list
                        // order. Rows past the indicator count are neither removed nor cleared and
                        // keep their earlier names.
                        for (int j = 0; j < indicatorS.Count; j++)
                        {
                            // GetDataRow gives null when no row exists at handle j. A row is then
                            // added and committed with UpdateCurrentRow, and the next
                            // GetDataRow(j) relies on finding that committed row at handle j.
                            // Example: two existing rows and three indicators reuse rows 0 and 1
                            // and add a row for j = 2.
                            if (viewS1.GetDataRow(j) == null)
                            {
                                viewS1.AddNewRow();
                                this.viewS1.UpdateCurrentRow();
                            }
                            viewS1.GetDataRow(j)["指标名称"] = indicatorS[j].CNName;
                        }
                    }
                    // Must stay paired with the BeginUpdate above so the grid leaves update mode
                    // and repaints with the new captions and rows.
                    gridS1.EndUpdate();
                    #endregion
                    break;
                case EnumGridStyle.S2:
                    #region S2
                    // S2 gives each indicator its own band of value columns. A null or empty
                    // indicator list skips the branch, including BeginUpdate and EndUpdate.
                    if ((indicatorS != null) && (indicatorS.Count > 0))
                    {
                        gridS2.BeginUpdate();
                        foreach (WeltaTia.Entity.Indicator indicator in indicatorS)
                        {
                            string indicatorID = indicator.ID;
                            string indicatorName = indicator.CNName;

                            // A band already named with this indicator's ID means the indicator
                            // was laid out earlier, so it is left untouched. This also makes a
                            // repeated ID in the list add nothing the second time.
                            GridBand newBand = viewS2.Bands[indicatorID];
                            if (newBand == null)
                            {
                                //从默认的列复制
                                GridBand bandBase = viewS2.Bands["指标1"];
                                // The designer band "指标1" is a template that the first indicator
                                // without a band takes over. Renaming it to that indicator's ID
                                // means the "指标1" lookup finds nothing afterwards, so every later
                                // indicator takes the else path and gets a freshly built band.
                                if (bandBase != null)
                                {
                                    // Caption shows the indicator name, while Name carries the ID
                                    // so the lookup by ID above finds this band on later calls.
                                    bandBase.Caption = indicatorName;
                                    bandBase.Name = indicatorID;
                                    int c = 0;
                                    // Every occurrence of "指标1" in a template column's name is
                                    // swapped for the ID, and FieldName is set to the same string
                                    // so the column binds to the data field of the new name.
                                    // Example: for ID "A01", a name ending in "指标1" ends in "A01"
                                    // afterwards.
                                    for (c = 0; c < bandBase.Columns.Count; c++)
                                    {
                                        BandedGridColumn col = bandBase.Columns[c];
                                        col.Name = col.Name.Replace("指标1", indicatorID);
                                        col.FieldName = col.Name;
                                    }
                                }
                                else
                                {
                                    // Built when no template is left. The band is captioned with
                                    // the indicator name and named by its ID, matching what the
                                    // template path produces.
                                    newBand = new GridBand();
                                    newBand.Caption = indicator.CNName;
                                    newBand.Name = indicator.ID;
                                    this.viewS2.Bands.Add(newBand);
                                    newBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    //本期数据
                                    {
                                        // The "本期数据" column is always added, whatever the flags
                                        // say; its Name and FieldName are the caption, SPLITWORD
                                        // and the indicator ID, e.g. "本期数据" + SPLITWORD + "A01".
                                        gridColName = "本期数据" + SPLITWORD + indicator.ID;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "本期数据";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewS2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        // Headers are centred and cells aligned to the far side,
                                        // the alignment this file gives every value column it
                                        // creates.
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        // OwnerBand places the column under the indicator's band
                                        // header rather than beside it.
                                        col.OwnerBand = newBand;

                                        // Placed in row 0 of the band at index i, which is 0
                                        // throughout this branch.
                                        viewS2.SetColumnPosition(col, 0, i);
                                    }

                                    //同比增长
                                    if (custConf.AspectRatioConfig.YearIncrease)
                                    {
                                        // Added only when YearIncrease is set; the naming pattern
                                        // is the same as "本期数据", with this caption in front of
                                        // SPLITWORD and the ID.
                                        gridColName = "同比增长" + SPLITWORD + indicator.ID;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "同比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewS2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;

                                        viewS2.SetColumnPosition(col, 0, i);
                                    }

                                    //同比增长率
                                    if (custConf.AspectRatioConfig.YearIncreaseRatio)
                                    {
                                        // Gated by YearIncreaseRatio, independently of
                                        // YearIncrease, so either of the two can appear without
                                        // the other.
                                        gridColName = "同比增长率" + SPLITWORD + indicator.ID;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "同比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewS2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;

                                        viewS2.SetColumnPosition(col, 0, i);
                                    }

                                    //环比增长
                                    if (custConf.AspectRatioConfig.ChainIncrease)
                                    {
                                        // Gated by ChainIncrease; its name is "环比增长" + SPLITWORD +
                                        // the indicator ID.
                                        gridColName = "环比增长" + SPLITWORD + indicator.ID;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "环比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewS2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;

                                        viewS2.SetColumnPosition(col, 0, i);
                                    }

                                    //环比增长率
                                    if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                                    {
                                        // Gated by ChainIncreaseRatio, independently of
                                        // ChainIncrease.
                                        gridColName = "环比增长率" + SPLITWORD + indicator.ID;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "环比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewS2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;

                                        viewS2.SetColumnPosition(col, 0, i);
                                    }

                                    //定基比增长
                                    if (custConf.AspectRatioConfig.FixedBaseIncrease)
                                    {
                                        // Gated by FixedBaseIncrease; same layout and alignment as
                                        // the columns above.
                                        gridColName = "定基比增长" + SPLITWORD + indicator.ID;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "定基比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewS2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;

                                        viewS2.SetColumnPosition(col, 0, i);
                                    }

                                    //定基比增长率
                                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                                    {
                                        // Gated by FixedBaseIncreaseRatio. With all six flags set
                                        // an indicator band ends with seven columns: "本期数据" plus
                                        // the six optional ones, all sharing the SPLITWORD + ID
                                        // suffix.
                                        gridColName = "定基比增长率" + SPLITWORD + indicator.ID;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "定基比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewS2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;

                                        viewS2.SetColumnPosition(col, 0, i);
                                    }
                                }
                            }
                        }
                        // Closes the update opened above; it sits inside the same if, so the two
                        // calls are skipped together when there are no indicators.
                        gridS2.EndUpdate();
                    }
                    #endregion
                    break;
                case EnumGridStyle.M1:
                    #region M1
                    //MainView 数据循环复制。列只有一列.
                    DataView oldView = viewM1.DataSource as DataView;
                    // M1 keeps the grid's existing table shape but replaces its rows, one per
                    // indicator. If the view's data source is not a DataView, nothing changes.
                    if (oldView != null)
                    {
                        // ToTable copies the view's columns and rows into a new DataTable. Clear
                        // then removes the rows but keeps the columns, so the column layout bound
                        // to the grid does not change.
                        DataTable oldTable = oldView.ToTable();
                        oldTable.Clear();
                        // One row per indicator, in list order, with the name in the first column;
                        // every other column keeps its default. Example: three indicators give a
                        // three-row table.
                        foreach (WeltaTia.Entity.Indicator indicator in indicatorS)
                        {
                            DataRow row = oldTable.NewRow();
                            row[0] = indicator.CNName;
                            oldTable.Rows.Add(row);
                        }
                        // The new table is bound to the grid control itself, replacing the
                        // previous source as a whole.
                        gridM1.DataSource = oldTable;

                    }
                    #endregion
                    break;
                case EnumGridStyle.M2:
                    #region M2
                    // M2 gives each indicator a band with one child band per checked date, and
                    // each child band holds that date's value columns. A null or empty indicator
                    // list skips the branch.
                    if ((indicatorS != null) && (indicatorS.Count > 0))
                    {
                        gridM2.BeginUpdate();
                        foreach (WeltaTia.Entity.Indicator indicator in indicatorS)
                        {
                            // i restarts at 0 for each indicator and is raised before each column
                            // is positioned, so one indicator's positions run 1, 2, 3 and onward
                            // across all of its date bands.
                            i = 0;
                            string indicatorID = indicator.ID;
                            string indicatorName = indicator.CNName;
                            // As in S2, the "指标1" band is a template taken over by the first
                            // indicator. After it is renamed the loop moves on, and because no
                            // band keeps that name, every later indicator builds its own band
                            // below.
                            GridBand newBand = viewM2.Bands["指标1"];
                            if (newBand != null)
                            {
                                newBand.Caption = indicatorName;
                                newBand.Name = indicatorID;
                                // Only the template's direct child bands and their columns are
                                // visited. Their names swap "指标1" for the ID and FieldName follows
                                // the new column name, while child band captions stay as they
                                // were.
                                foreach (GridBand band in newBand.Children)
                                {
                                    band.Name = band.Name.Replace("指标1", indicatorID);
                                    foreach (BandedGridColumn col in band.Columns)
                                    {
                                        col.Name = col.Name.Replace("指标1", indicatorID);
                                        col.FieldName = col.Name;
                                    }
                                }
                                continue;
                            }
                            // A band already under this ID is left as it is, so a second call or a
                            // repeated ID adds nothing.
                            newBand = viewM2.Bands[indicatorID];
                            if (newBand == null)
                            {
                                newBand = new GridBand();
                                newBand.Caption = indicator.CNName;
                                newBand.Name = indicator.ID;
                                this.viewM2.Bands.Add(newBand);
                                newBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                                // The checked periods are read straight from the adapter. With
                                // none, the band is added with no child bands and no columns.
                                foreach (DateTime dt in custConf.periodAddapter.CheckedDatePeriod)
                                {
                                    i++;

                                    // The child caption is the date formatted with Const.date. The
                                    // child name adds SPLITWORD and the indicator ID, so the same
                                    // date under two indicators gives two different child names.
                                    string childBandCaption = dt.ToString(WeltaTia.Entity.Const.date);
                                    string childBandName = childBandCaption + SPLITWORD + newBand.Name;

                                    GridBand childBand = new GridBand();
                                    childBand.Caption = childBandCaption;
                                    childBand.Name = childBandName;
                                    newBand.Children.Add(childBand);
                                    childBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                                    //列名后缀
                                    bandBameExcludeSplit = SPLITWORD + childBandName;

                                    //数据
                                    {
                                        // Column names chain caption, SPLITWORD, date text,
                                        // SPLITWORD and indicator ID, e.g. "本期数据" + SPLITWORD +
                                        // date text + SPLITWORD + "A01".
                                        gridColName = "本期数据" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "本期数据";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                                        col.OwnerBand = childBand;
                                        // i counts across all of this indicator's date bands, not
                                        // within one child band. Example: two dates with
                                        // YearIncrease and ChainIncrease set give positions 1, 2,
                                        // 3 for the first date and 4, 5, 6 for the second.
                                        viewM2.SetColumnPosition(col, 0, i);
                                    }

                                    //同比增长
                                    if (custConf.AspectRatioConfig.YearIncrease)
                                    {
                                        // Each optional column raises i before it is positioned,
                                        // so it lands right after the column added before it.
                                        i++;
                                        gridColName = "同比增长" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "同比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = childBand;
                                        viewM2.SetColumnPosition(col, 0, i);
                                    }

                                    //同比增长率
                                    if (custConf.AspectRatioConfig.YearIncreaseRatio)
                                    {
                                        // Gated by YearIncreaseRatio; it uses the same date-and-ID
                                        // suffix as the other columns of this child band.
                                        i++;

                                        gridColName = "同比增长率" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "同比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = childBand;
                                        viewM2.SetColumnPosition(col, 0, i);
                                    }

                                    //环比增长
                                    if (custConf.AspectRatioConfig.ChainIncrease)
                                    {
                                        // Gated by ChainIncrease, taking the next position after
                                        // any columns already added for this date.
                                        i++;

                                        gridColName = "环比增长" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "环比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = childBand;
                                        viewM2.SetColumnPosition(col, 0, i);
                                    }

                                    //环比增长率
                                    if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                                    {
                                        // Gated by ChainIncreaseRatio, independently of
                                        // ChainIncrease.
                                        i++;

                                        gridColName = "环比增长率" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "环比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = childBand;
                                        viewM2.SetColumnPosition(col, 0, i);
                                    }

                                    //定基比增长
                                    if (custConf.AspectRatioConfig.FixedBaseIncrease)
                                    {
                                        // Gated by FixedBaseIncrease; i goes up by one only when
                                        // the column is actually added.
                                        i++;

                                        gridColName = "定基比增长" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "定基比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = childBand;
                                        viewM2.SetColumnPosition(col, 0, i);
                                    }

                                    //定基比增长率
                                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                                    {
                                        // Gated by FixedBaseIncreaseRatio. With all six flags set,
                                        // each date uses seven positions, so the second date
                                        // starts at 8.
                                        i++;

                                        gridColName = "定基比增长率" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "定基比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM2.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = childBand;
                                        viewM2.SetColumnPosition(col, 0, i);
                                    }
                                }
                            }
                        }
                        // Closes the update opened above; it is skipped together with BeginUpdate
                        // when there are no indicators.
                        gridM2.EndUpdate();
                    }
                    #endregion
                    break;
                case EnumGridStyle.M3:
                    #region M3
                    // M3 nests one indicator band under every top-level band, except bands with an
                    // empty name and the two summary bands "平均值" and "求和". Those two summary bands
                    // instead get one column per indicator further down.
                    gridM3.BeginUpdate();
                    // i is reset only here and counts every column in every top-level band, so
                    // positions keep growing from band to band instead of restarting.
                    i = 0;
                    for (int j = 0; j < viewM3.Bands.Count; j++)
                    {
                        GridBand firstLevel = viewM3.Bands[j];
                        // The summary bands are excluded by name, so renaming either of them in
                        // the designer would send it through the per-indicator child band code
                        // instead.
                        if ((firstLevel.Name != String.Empty) && (firstLevel.Name != "平均值") && (firstLevel.Name != "求和"))
                        {
                            foreach (WeltaTia.Entity.Indicator indicator in indicatorS)
                            {
                                // Each top-level band may hold its own template child named "指标1"
                                // + SPLITWORD + that band's name. The first indicator renames it,
                                // so each top-level band's template is used once, independently of
                                // the others.
                                gridColName = "指标1" + SPLITWORD + firstLevel.Name;
                                GridBand newBand = firstLevel.Children[gridColName];
                                if (newBand != null)
                                {
                                    newBand.Caption = indicator.CNName;
                                    // The renamed child becomes the indicator ID + SPLITWORD + top
                                    // band name, and each column becomes its caption + SPLITWORD +
                                    // that child name. Example: for top band "T" and ID "A01", a
                                    // "本期数据" column becomes "本期数据" + SPLITWORD + "A01" + SPLITWORD
                                    // + "T".
                                    newBand.Name = indicator.ID + SPLITWORD + firstLevel.Name;
                                    bandBameExcludeSplit = SPLITWORD + newBand.Name;
                                    for (int m = 0; m < newBand.Columns.Count; m++)
                                    {
                                        BandedGridColumn col = newBand.Columns[m];
                                        col.Name = col.Caption + bandBameExcludeSplit;
                                        col.FieldName = col.Name;
                                        // Template columns are not repositioned, but i still goes
                                        // up for each one, so columns created afterwards are
                                        // counted after them.
                                        i++;
                                    }
                                    continue;
                                }

                                // Without a template, the child named ID + SPLITWORD + top band
                                // name is looked up; if it is already there it is left untouched
                                // and no columns are added.
                                gridColName = indicator.ID + SPLITWORD + firstLevel.Name;
                                newBand = firstLevel.Children[gridColName];
                                if (newBand == null)
                                {
                                    newBand = new GridBand();
                                    newBand.Caption = indicator.CNName;
                                    newBand.Name = gridColName;
                                    firstLevel.Children.Add(newBand);
                                    newBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

                                    //列名后缀
                                    bandBameExcludeSplit = SPLITWORD + gridColName;

                                    //数据
                                    {
                                        // Names follow the same caption + SPLITWORD + child name
                                        // pattern as the renamed template columns, so both paths
                                        // produce the same field names for the data source.
                                        gridColName = "本期数据" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "本期数据";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM3.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                                        col.OwnerBand = newBand;
                                        // i rises before each SetColumnPosition. Example: with no
                                        // templates, two top-level bands and one indicator with
                                        // only "本期数据", the first band's column gets 1 and the
                                        // second band's gets 2.
                                        i++;
                                        viewM3.SetColumnPosition(col, 0, i);
                                    }

                                    //同比增长
                                    if (custConf.AspectRatioConfig.YearIncrease)
                                    {
                                        // Gated by YearIncrease. Like every column in this branch,
                                        // it advances the shared counter only when it is created.
                                        gridColName = "同比增长" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "同比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM3.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                                        col.OwnerBand = newBand;
                                        i++;
                                        viewM3.SetColumnPosition(col, 0, i);
                                    }

                                    //同比增长率
                                    if (custConf.AspectRatioConfig.YearIncreaseRatio)
                                    {
                                        // Gated by YearIncreaseRatio, independently of
                                        // YearIncrease.
                                        gridColName = "同比增长率" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "同比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM3.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;
                                        i++;
                                        viewM3.SetColumnPosition(col, 0, i);
                                    }

                                    //环比增长
                                    if (custConf.AspectRatioConfig.ChainIncrease)
                                    {
                                        // Gated by ChainIncrease; its name ends in the same
                                        // SPLITWORD + ID + SPLITWORD + top band suffix.
                                        gridColName = "环比增长" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "环比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM3.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;
                                        i++;
                                        viewM3.SetColumnPosition(col, 0, i);
                                    }

                                    //环比增长率
                                    if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                                    {
                                        // Gated by ChainIncreaseRatio, independently of
                                        // ChainIncrease.
                                        gridColName = "环比增长率" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "环比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM3.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;
                                        i++;
                                        viewM3.SetColumnPosition(col, 0, i);
                                    }

                                    //定基比增长
                                    if (custConf.AspectRatioConfig.FixedBaseIncrease)
                                    {
                                        // Gated by FixedBaseIncrease.
                                        gridColName = "定基比增长" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "定基比增长";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM3.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;
                                        i++;
                                        viewM3.SetColumnPosition(col, 0, i);
                                    }

                                    //定基比增长率
                                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                                    {
                                        // Gated by FixedBaseIncreaseRatio; with all six flags set,
                                        // each new indicator child band takes seven positions from
                                        // the shared counter.
                                        gridColName = "定基比增长率" + bandBameExcludeSplit;
                                        BandedGridColumn col = new BandedGridColumn();
                                        col.Caption = "定基比增长率";
                                        col.Name = gridColName;
                                        col.FieldName = gridColName;
                                        col.Visible = true;
                                        this.viewM3.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                        col.OwnerBand = newBand;
                                        i++;
                                        viewM3.SetColumnPosition(col, 0, i);
                                    }
                                }
                            }
                        }
                    }
                    //平均值
                    {
                        // The "平均值" band gets one column per indicator, captioned with the
                        // indicator name and named ID + SPLITWORD + band name. Its template column
                        // "指标1" + SPLITWORD + band name is taken over by the first indicator.
                        GridBand meanBand = viewM3.Bands["平均值"];
                        if (meanBand != null)
                        {
                            foreach (WeltaTia.Entity.Indicator indicator in indicatorS)
                            {
                                bandBameExcludeSplit = SPLITWORD + meanBand.Name;
                                gridColName = "指标1" + bandBameExcludeSplit;
                                BandedGridColumn col = meanBand.Columns[gridColName];
                                if (col != null)
                                {
                                    col.Caption = indicator.CNName;
                                    col.Name = indicator.ID + SPLITWORD + meanBand.Name;
                                    col.FieldName = col.Name;
                                    // After the template column is renamed, the lookup by "指标1"
                                    // fails for later indicators, so they reach the code below.
                                    continue;
                                }
                                // Later indicators look for their own column and add it only if it
                                // is missing, so a rerun adds no duplicates. These columns get no
                                // SetColumnPosition call and no explicit Visible setting.
                                gridColName = indicator.ID + bandBameExcludeSplit;
                                col = meanBand.Columns[gridColName];
                                if (col == null)
                                {
                                    col = new BandedGridColumn();
                                    col.Caption = indicator.CNName;
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.OwnerBand = meanBand;
                                    viewM3.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                                }
                            }
                        }
                    }
                    //求和
                    {
                        // The "求和" band follows the same rules as the "平均值" band: its template
                        // column goes to the first indicator, and each other indicator gets a
                        // column named ID + SPLITWORD + band name.
                        GridBand sumBand = viewM3.Bands["求和"];
                        if (sumBand != null)
                        {
                            foreach (WeltaTia.Entity.Indicator indicator in indicatorS)
                            {
                                bandBameExcludeSplit = SPLITWORD + sumBand.Name;
                                gridColName = "指标1" + bandBameExcludeSplit;
                                BandedGridColumn col = sumBand.Columns[gridColName];
                                if (col != null)
                                {
                                    col.Caption = indicator.CNName;
                                    col.Name = indicator.ID + SPLITWORD + sumBand.Name;
                                    col.FieldName = col.Name;
                                    // Skips the creation code below for the indicator that took
                                    // over the template column.
                                    continue;
                                }
                                gridColName = indicator.ID + bandBameExcludeSplit;
                                col = sumBand.Columns[gridColName];
                                // An existing column for this ID is kept as it is, so repeated
                                // calls or repeated IDs do not add a second column.
                                if (col == null)
                                {
                                    col = new BandedGridColumn();
                                    col.Caption = indicator.CNName;
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.OwnerBand = sumBand;
                                    viewM3.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                                }
                            }
                        }
                    }
                    // Unlike the other branches, M3 opens and closes its update without checking
                    // the indicator list first.
                    gridM3.EndUpdate();
                    #endregion
                    break;
                case EnumGridStyle.M4:
                    #region M4
                    // M4 gives each indicator a band with one child band per stock, and each stock
                    // band holds that stock's value columns. A null or empty indicator list skips
                    // the branch.
                    if ((indicatorS != null) && (indicatorS.Count > 0))
                    {
                        gridM4.BeginUpdate();
                        foreach (WeltaTia.Entity.Indicator indicator in indicatorS)
                        {
                            // i is reset for each indicator and then runs on across that
                            // indicator's stock bands, being raised once more after each stock.
                            i = 1;//从第二列开始
                            string indicatorID = indicator.ID;
                            // Here a missing "指标1" band means the indicator gets a band built from
                            // scratch. When the template exists, the code after this block renames
                            // and reuses it.
                            GridBand newBand = viewM4.Bands["指标1"];
                            if (newBand == null)
                            { //指标1表达式预定义
                                newBand = viewM4.Bands[indicatorID];
                                // A band already under the ID is left untouched; in either case
                                // the continue below keeps the template code from running for this
                                // indicator.
                                if (newBand == null)//找不到指标1或上一步已经处理，
                                {
                                    newBand = new GridBand();
                                    newBand.Caption = indicator.CNName;
                                    newBand.Name = indicatorID;
                                    this.viewM4.Bands.Add(newBand);
                                    newBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    // Each stock's child band is named stock code + SPLITWORD +
                                    // indicator ID, so one stock under two indicators gets two
                                    // distinct names.
                                    foreach (WeltaTia.Entity.Stock stock in stocks)
                                    {
                                        string stockNewBandName = stock.Code + SPLITWORD + indicatorID;
                                        GridBand stockBand = new GridBand();
                                        stockBand.Caption = stock.CNName;
                                        stockBand.Name = stockNewBandName;
                                        newBand.Children.Add(stockBand);
                                        stockBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        //列名后缀
                                        bandBameExcludeSplit = SPLITWORD + stockNewBandName;
                                        //数据
                                        {
                                            // Column names chain caption, SPLITWORD, stock code,
                                            // SPLITWORD and indicator ID.
                                            gridColName = "本期数据" + bandBameExcludeSplit;
                                            BandedGridColumn col = new BandedGridColumn();
                                            col.Caption = "本期数据";
                                            col.Name = gridColName;
                                            col.FieldName = gridColName;
                                            col.Visible = true;
                                            this.viewM4.Columns.Add(col);
                                            col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                            col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                            col.OwnerBand = stockBand;
                                            // "本期数据" takes the current i without raising it first,
                                            // while each optional column raises i before it is
                                            // positioned.
                                            viewM4.SetColumnPosition(col, 0, i);
                                        }

                                        //同比增长
                                        if (custConf.AspectRatioConfig.YearIncrease)
                                        {
                                            // Gated by YearIncrease. In this branch OwnerBand is
                                            // set before the column is added to the view, the
                                            // reverse of the other branches.
                                            i++;
                                            gridColName = "同比增长" + bandBameExcludeSplit;
                                            BandedGridColumn col = new BandedGridColumn();
                                            col.Caption = "同比增长";
                                            col.Name = gridColName;
                                            col.FieldName = gridColName;
                                            col.Visible = true;
                                            col.OwnerBand = stockBand;
                                            this.viewM4.Columns.Add(col);
                                            col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                            col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                            viewM4.SetColumnPosition(col, 0, i);
                                        }

                                        //同比增长率
                                        if (custConf.AspectRatioConfig.YearIncreaseRatio)
                                        {
                                            // Gated by YearIncreaseRatio, independently of
                                            // YearIncrease.
                                            i++;
                                            gridColName = "同比增长率" + bandBameExcludeSplit;
                                            BandedGridColumn col = new BandedGridColumn();
                                            col.Caption = "同比增长率";
                                            col.Name = gridColName;
                                            col.FieldName = gridColName;
                                            col.Visible = true;
                                            col.OwnerBand = stockBand;
                                            this.viewM4.Columns.Add(col);
                                            col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                            col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                            viewM4.SetColumnPosition(col, 0, i);
                                        }

                                        //环比增长
                                        if (custConf.AspectRatioConfig.ChainIncrease)
                                        {
                                            // Gated by ChainIncrease; it takes the next position
                                            // within the run for this stock.
                                            i++;
                                            gridColName = "环比增长" + bandBameExcludeSplit;
                                            BandedGridColumn col = new BandedGridColumn();
                                            col.Caption = "环比增长";
                                            col.Name = gridColName;
                                            col.FieldName = gridColName;
                                            col.Visible = true;
                                            col.OwnerBand = stockBand;
                                            this.viewM4.Columns.Add(col);
                                            col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                            col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                            viewM4.SetColumnPosition(col, 0, i);
                                        }

                                        //环比增长率
                                        if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                                        {
                                            // Gated by ChainIncreaseRatio, independently of
                                            // ChainIncrease.
                                            i++;
                                            gridColName = "环比增长率" + bandBameExcludeSplit;
                                            BandedGridColumn col = new BandedGridColumn();
                                            col.Caption = "环比增长率";
                                            col.Name = gridColName;
                                            col.FieldName = gridColName;
                                            col.Visible = true;
                                            col.OwnerBand = stockBand;
                                            this.viewM4.Columns.Add(col);
                                            col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                            col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                            viewM4.SetColumnPosition(col, 0, i);
                                        }

                                        //定基比增长
                                        if (custConf.AspectRatioConfig.FixedBaseIncrease)
                                        {
                                            // Gated by FixedBaseIncrease.
                                            i++;
                                            gridColName = "定基比增长" + bandBameExcludeSplit;
                                            BandedGridColumn col = new BandedGridColumn();
                                            col.Caption = "定基比增长";
                                            col.Name = gridColName;
                                            col.FieldName = gridColName;
                                            col.Visible = true;
                                            col.OwnerBand = stockBand;
                                            this.viewM4.Columns.Add(col);
                                            col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                            col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                            viewM4.SetColumnPosition(col, 0, i);
                                        }

                                        //定基比增长率
                                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                                        {
                                            // Gated by FixedBaseIncreaseRatio; with all six flags
                                            // set, each stock uses seven positions.
                                            i++;
                                            gridColName = "定基比增长率" + bandBameExcludeSplit;
                                            BandedGridColumn col = new BandedGridColumn();
                                            col.Caption = "定基比增长率";
                                            col.Name = gridColName;
                                            col.FieldName = gridColName;
                                            col.Visible = true;
                                            col.OwnerBand = stockBand;
                                            this.viewM4.Columns.Add(col);
                                            col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                            col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                            viewM4.SetColumnPosition(col, 0, i);
                                        }
                                        // Moves past the last position used so the next stock's
                                        // "本期数据" does not reuse it. Example: with only
                                        // YearIncrease set and two stocks, the first stock gets 1
                                        // and 2, the second gets 3 and 4, and i ends at 5.
                                        i++;

                                    }
                                }
                                // The template code below is reached only when the "指标1" band
                                // exists.
                                continue;
                            }
                            // The template band is renamed to the indicator, so, as in the other
                            // styles, only the first indicator comes here and every later one
                            // builds its own band above.
                            newBand.Caption = indicator.CNName;
                            newBand.Name = indicator.ID;
                            int stockIndex = 0;
                            foreach (WeltaTia.Entity.Stock stock in stocks)
                            {
                                string stockNewBandName = stock.Code + SPLITWORD + indicator.ID;
                                // Each stock takes the template's child band at its own position
                                // (the template holds one per stock, in the same order) and
                                // renames it. A stock beyond the template's children gets a new band.
                                GridBand stockBand;
                                if (stockIndex < newBand.Children.Count)
                                    stockBand = newBand.Children[stockIndex];
                                else
                                {
                                    stockBand = new GridBand();
                                    newBand.Children.Add(stockBand);
                                    stockBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                }
                                stockIndex++;
                                stockBand.Caption = stock.CNName;
                                // Reused and new stock bands get the same stock code + SPLITWORD +
                                // ID name, so their column names match those built in the other
                                // path.
                                stockBand.Name = stockNewBandName;
                                //列名后缀
                                bandBameExcludeSplit = SPLITWORD + stockNewBandName;

                                //数据
                                {
                                    gridColName = "本期数据" + bandBameExcludeSplit;
                                    BandedGridColumn col;
                                    // The first column of a reused stock band becomes "本期数据", and
                                    // only an empty stock band gets a new one. Caption, Name and
                                    // FieldName are then set the same way in both cases.
                                    if (stockBand.Columns.Count > 0)
                                        col = stockBand.Columns[0];
                                    else
                                    {
                                        col = new BandedGridColumn();
                                        col.Visible = true;
                                        col.OwnerBand = stockBand;
                                        this.viewM4.Columns.Add(col);
                                        col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                        col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                                    }
                                    col.Caption = "本期数据";
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    // Positioned at the current i, which starts at 1 for the first
                                    // stock and moves on after each stock.
                                    viewM4.SetColumnPosition(col, 0, i);
                                }

                                //同比增长
                                if (custConf.AspectRatioConfig.YearIncrease)
                                {
                                    // Optional columns are always created new in this path,
                                    // including in a stock band taken from the template.
                                    i++;
                                    gridColName = "同比增长" + bandBameExcludeSplit;
                                    BandedGridColumn col = new BandedGridColumn();
                                    col.Caption = "同比增长";
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.Visible = true;
                                    col.OwnerBand = stockBand;
                                    this.viewM4.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                    viewM4.SetColumnPosition(col, 0, i);
                                }

                                //同比增长率
                                if (custConf.AspectRatioConfig.YearIncreaseRatio)
                                {
                                    // Gated by YearIncreaseRatio, raising i before it is
                                    // positioned.
                                    i++;
                                    gridColName = "同比增长率" + bandBameExcludeSplit;
                                    BandedGridColumn col = new BandedGridColumn();
                                    col.Caption = "同比增长率";
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.Visible = true;
                                    col.OwnerBand = stockBand;
                                    this.viewM4.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                    viewM4.SetColumnPosition(col, 0, i);
                                }

                                //环比增长
                                if (custConf.AspectRatioConfig.ChainIncrease)
                                {
                                    // Gated by ChainIncrease; named "环比增长" + SPLITWORD + stock
                                    // code + SPLITWORD + ID.
                                    i++;
                                    gridColName = "环比增长" + bandBameExcludeSplit;
                                    BandedGridColumn col = new BandedGridColumn();
                                    col.Caption = "环比增长";
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.Visible = true;
                                    col.OwnerBand = stockBand;
                                    this.viewM4.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                    viewM4.SetColumnPosition(col, 0, i);
                                }

                                //环比增长率
                                if (custConf.AspectRatioConfig.ChainIncreaseRatio)
                                {
                                    // Gated by ChainIncreaseRatio, independently of ChainIncrease.
                                    i++;
                                    gridColName = "环比增长率" + bandBameExcludeSplit;
                                    BandedGridColumn col = new BandedGridColumn();
                                    col.Caption = "环比增长率";
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.Visible = true;
                                    col.OwnerBand = stockBand;
                                    this.viewM4.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                    viewM4.SetColumnPosition(col, 0, i);
                                }

                                //定基比增长
                                if (custConf.AspectRatioConfig.FixedBaseIncrease)
                                {
                                    // Gated by FixedBaseIncrease.
                                    i++;
                                    gridColName = "定基比增长" + bandBameExcludeSplit;
                                    BandedGridColumn col = new BandedGridColumn();
                                    col.Caption = "定基比增长";
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.Visible = true;
                                    col.OwnerBand = stockBand;
                                    this.viewM4.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                    viewM4.SetColumnPosition(col, 0, i);

                                }

                                //定基比增长率
                                if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)
                                {
                                    // Gated by FixedBaseIncreaseRatio, the last optional column
                                    // for each stock.
                                    i++;
                                    gridColName = "定基比增长率" + bandBameExcludeSplit;
                                    BandedGridColumn col = new BandedGridColumn();
                                    col.Caption = "定基比增长率";
                                    col.Name = gridColName;
                                    col.FieldName = gridColName;
                                    col.Visible = true;
                                    col.OwnerBand = stockBand;
                                    this.viewM4.Columns.Add(col);
                                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;

                                    viewM4.SetColumnPosition(col, 0, i);
                                }
                                // Same step as in the other path: it moves i past this stock's
                                // last column before the next stock begins.
                                i++;

                            }
                        }
                        // Closes the update opened above; it is skipped together with BeginUpdate
                        // when there are no indicators.
                        gridM4.EndUpdate();
                    }
                    #endregion
                    break;
                // Any other style leaves every grid as it is.
                default:
                    break;
            }
        }
    }
}
