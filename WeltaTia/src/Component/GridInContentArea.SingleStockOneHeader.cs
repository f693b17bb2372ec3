/*
 * Builds the banded column headers of the first demo grid, viewS1, and fills the second demo grid,
 * gridS2, with a preview table. Both are driven by a CustomerConfig. CreateHeaderDemoS1 adds a
 * left-fixed stock band holding the indicator-name column. It then adds one band per checked
 * period, or one placeholder band when none is checked, with a current-data column plus one column
 * per enabled growth option. Optional average and sum bands come last. UseDemoS2 rebuilds gridS2
 * and binds a table of period rows plus summary rows, hiding the summary rows whose options are
 * off. It then clears its own change flag on the config and raises the S1 flag.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Data;
using DevExpress.XtraGrid.Views.BandedGrid;
using WeltaTia.Entity;

namespace WeltaTia.Component {
    public partial class GridInContentArea : UserControl {

        #region demo

        /// <summary>
        /// Only adds bands and columns and never removes any, so calling it on a view that still
        /// holds earlier ones adds more beside them. Each column's FieldName must match a column
        /// name of whatever data source is bound to viewS1, because DevExpress binds cells by
        /// FieldName.
        /// </summary>
        private void CreateHeaderDemoS1(CustomerConfig custConf) {
            GridBand band = new GridBand();
            // With no stocks the first band's caption is Const.blank; otherwise only the first
            // stock's name is shown, even if several stocks are configured.
            if (custConf.StocksAdatper.Count == 0) {
                band.Caption = Const.blank;
            } else {
                band.Caption = custConf.StocksAdatper.Stocks[0].CNName;
            }
            // The band's Name stays fixed while its Caption changes with the chosen stock, so code
            // that looks the band up by name does not depend on the stock.
            band.Name = "股票名称";
            // Fixing the band and its column to the left keeps the stock name and indicator names
            // visible while the period columns scroll horizontally.
            band.Fixed = FixedStyle.Left;
            viewS1.Bands.Add(band);
            band.AppearanceHeader.TextOptions.HAlignment= DevExpress.Utils.HorzAlignment.Center;

            BandedGridColumn col = new BandedGridColumn();
            col.Caption = "指标名称";
            col.Name = "指标名称";
            col.FieldName = "指标名称";
            col.Visible = true;
            col.Fixed = FixedStyle.Left;
            // This column is attached through band.Columns and then registered with the view. The
            // later columns do the same job by setting OwnerBand before Columns.Add.
            band.Columns.Add(col);
            viewS1.Columns.Add(col);
            col.AppearanceHeader.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;

            // An empty period list still yields one placeholder band named 时间1, so the grid always
            // shows at least one current-data column.
            if (custConf.periodAddapter.CheckedDatePeriod.Count == 0) {
                #region 一个时期的情况

                // index is the position passed to SetColumnPosition in row 0. It starts at 1 and
                // grows by one for each enabled option column, including the average and sum
                // columns in their own bands.
                int index = 1;
                band = new GridBand();
                band.Caption = Const.blank;
                band.Name = "时间1";
                viewS1.Bands.Add(band);
                band.AppearanceHeader.TextOptions.HAlignment=DevExpress.Utils.HorzAlignment.Center;
                // Field names are the metric caption joined to the period label by SPLITWORD. This
                // lets the data side tell which period a value belongs to; here the label is
                // always 时间1.
                string splitword = SPLITWORD + "时间1";  //时间1

                string fn = "本期数据" + splitword;
                col = new BandedGridColumn();
                col.Caption = "本期数据";
                col.FieldName = fn;
                col.Name = fn;
                col.Visible = true;
                col.OwnerBand = band;
                viewS1.Columns.Add(col);
                col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                // Numeric cells are right-aligned (Far) while headers stay centred; every value
                // column below repeats this pair.
                col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                // Placed at index 1 in row 0. With only YearIncrease and Sum enabled, 同比增长 goes to
                // 2 and 求和 to 3.
                viewS1.SetColumnPosition(col, 0, index);

                // Each of the six growth flags on AspectRatioConfig adds one column to the same
                // period band. Flags that are off add nothing and leave index unchanged, so later
                // columns close up the gap.
                if (custConf.AspectRatioConfig.YearIncrease) {
                    index++;
                    fn = "同比增长" + splitword;
                    col = new BandedGridColumn();
                    col.Caption = "同比增长";
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                if (custConf.AspectRatioConfig.YearIncreaseRatio) {
                    index++;
                    fn = "同比增长率" + splitword;
                    col = new BandedGridColumn();
                    col.Caption = "同比增长率";
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                if (custConf.AspectRatioConfig.ChainIncrease) {
                    index++;
                    fn = "环比增长" + splitword;
                    col = new BandedGridColumn();
                    col.Caption = "环比增长";
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                if (custConf.AspectRatioConfig.ChainIncreaseRatio) {
                    index++;
                    fn = "环比增长率" + splitword;
                    col = new BandedGridColumn();
                    col.Caption = "环比增长率";
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                if (custConf.AspectRatioConfig.FixedBaseIncrease) {
                    index++;
                    fn = "定基比增长" + splitword;
                    col = new BandedGridColumn();
                    col.Caption = "定基比增长";
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio) {
                    index++;
                    fn = "定基比增长率" + splitword;
                    col = new BandedGridColumn();
                    col.Caption = "定基比增长率";
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                // Average gets its own band with a blank caption, and its FieldName has no period
                // suffix because it summarises every period.
                if (custConf.AspectRatioConfig.Average) {
                    fn = "平均值";
                    band = new GridBand();
                    band.Caption = Const.blank;
                    band.Name = fn;
                    viewS1.Bands.Add(band);
                    band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    // Incremented before placement, since index still points at the last column of
                    // the period band.
                    index++;
                    col = new BandedGridColumn();
                    col.Caption = fn;
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                // Sum follows the same pattern as Average in a separate band; if both are on, Sum
                // is placed one position after Average.
                if (custConf.AspectRatioConfig.Sum) {
                    fn = "求和";
                    band = new GridBand();
                    band.Caption = Const.blank;
                    band.Name = fn;
                    viewS1.Bands.Add(band);
                    band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    index++;
                    col = new BandedGridColumn();
                    col.Caption = fn;
                    col.Name = fn;
                    col.FieldName = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    viewS1.SetColumnPosition(col, 0, index);
                }

                #endregion
            }
            else {
                #region 多个时期的情况
                //时间1,时间2,时间3,时间4,平均值,求和
                //本期数据!时间1 同比增长!时间1 同比增长率!时间1 环比增长!时间1 环比增长率!时间1 定基比增长!时间1 定基比增长率!时间1
                //本期数据!时间2 同比增长!时间2 同比增长率!时间2 环比增长!时间2 环比增长率!时间2 定基比增长!时间2 定基比增长率!时间2
                //平均值
                //求和
                int index = 1;
                string dateresult;
                string splitword;
                // The comment block above lists the naming scheme. Each checked date yields a band
                // captioned with the formatted date and the same set of per-period columns, in the
                // order the collection yields them.
                foreach (DateTime dt in custConf.periodAddapter.CheckedDatePeriod) {
                    // The formatted date doubles as band caption, band name and field-name suffix.
                    // Two dates that format to the same string therefore produce bands and columns
                    // with identical names.
                    dateresult = dt.ToString(Const.date);

                    band = new GridBand();
                    band.Caption = dateresult;
                    band.Name = dateresult;
                    viewS1.Bands.Add(band);
                    band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    // Field names here end with the date string instead of 时间1, so the bound data
                    // must use the same Const.date format for its column names.
                    splitword = SPLITWORD + dateresult;
                    string fn = "本期数据" + splitword;
                    col = new BandedGridColumn();
                    col.Caption = "本期数据";
                    col.FieldName = fn;
                    col.Name = fn;
                    col.Visible = true;
                    col.OwnerBand = band;
                    viewS1.Columns.Add(col);
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    // index is not reset per band. With two dates and only YearIncrease on, the
                    // columns go to 1, 2, then 3, 4, and index ends at 5.
                    viewS1.SetColumnPosition(col, 0, index);

                    // The option checks below mirror the single-period branch column for column;
                    // changing one branch without the other makes the two layouts differ.
                    if (custConf.AspectRatioConfig.YearIncrease) {
                        index++;
                        fn = "同比增长" + splitword;
                        col = new BandedGridColumn();
                        col.Caption = "同比增长";
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewS1.SetColumnPosition(col, 0, index);
                    }

                    if (custConf.AspectRatioConfig.YearIncreaseRatio) {
                        index++;
                        fn = "同比增长率" + splitword;
                        col = new BandedGridColumn();
                        col.Caption = "同比增长率";
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewS1.SetColumnPosition(col, 0, index);
                    }

                    if (custConf.AspectRatioConfig.ChainIncrease) {
                        index++;
                        fn = "环比增长" + splitword;
                        col = new BandedGridColumn();
                        col.Caption = "环比增长";
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewS1.SetColumnPosition(col, 0, index);
                    }

                    if (custConf.AspectRatioConfig.ChainIncreaseRatio) {
                        index++;
                        fn = "环比增长率" + splitword;
                        col = new BandedGridColumn();
                        col.Caption = "环比增长率";
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewS1.SetColumnPosition(col, 0, index);
                    }

                    if (custConf.AspectRatioConfig.FixedBaseIncrease) {
                        index++;
                        fn = "定基比增长" + splitword;
                        col = new BandedGridColumn();
                        col.Caption = "定基比增长";
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewS1.SetColumnPosition(col, 0, index);
                    }

                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio) {
                        index++;
                        fn = "定基比增长率" + splitword;
                        col = new BandedGridColumn();
                        col.Caption = "定基比增长率";
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewS1.SetColumnPosition(col, 0, index);
                    }

                    // Advances past the last column of this band so the next band's first column
                    // gets a fresh position. Because of this, Average below does not increment
                    // before placing.
                    index++;
                }
                {
                    string fn;
                    // Inner braces scope fn to the trailing summary bands, which are added once
                    // after all period bands rather than once per date.
                    if (custConf.AspectRatioConfig.Average) {
                        fn = "平均值";
                        band = new GridBand();
                        band.Caption = Const.blank;
                        band.Name = fn;
                        viewS1.Bands.Add(band);
                        band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        col = new BandedGridColumn();
                        col.Caption = fn;
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        // Uses the index left by the loop. In the two-date example that is 5,
                        // while in the single-period branch Average increments first.
                        viewS1.SetColumnPosition(col, 0, index);
                    }

                    // If Average is off, Sum still increments first, so it lands one position
                    // after where Average would have been (6 in the two-date example).
                    if (custConf.AspectRatioConfig.Sum) {
                        fn = "求和";
                        band = new GridBand();
                        band.Caption = Const.blank;
                        band.Name = fn;
                        viewS1.Bands.Add(band);
                        band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        index++;
                        col = new BandedGridColumn();
                        col.Caption = fn;
                        col.Name = fn;
                        col.FieldName = fn;
                        col.Visible = true;
                        col.OwnerBand = band;
                        viewS1.Columns.Add(col);
                        col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        col.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewS1.SetColumnPosition(col, 0, index);
                    }
                }
                #endregion
            }
        }


        #endregion //demo
        /// <summary>
        /// Rebuilds gridS2 as a preview with one row per checked period plus average and sum rows.
        /// It hides summary rows the config disables, then updates the config's change flags. Reads
        /// cc.periodAddapter and cc.AspectRatioConfig and writes the dtDemoS2 field.
        /// </summary>
        private void UseDemoS2(CustomerConfig cc) {
            // The grid and the view are both suspended so clearing, header creation, binding and
            // filtering cause one repaint. The EndUpdate calls at the end close them in reverse
            // order.
            gridS2.BeginUpdate();
            viewS2.BeginUpdate();
            // ClearGird and CreateHeaderDemoS2 are called in this order, so the headers are
            // rebuilt only after the grid and view are passed to ClearGird.
            ClearGird(gridS2, viewS2);
            CreateHeaderDemoS2(cc);
            // A new table replaces dtDemoS2 on every call; its single column is named 时间, which
            // the filter string below refers to.
            dtDemoS2 = new DataTable();
            dtDemoS2.Columns.Add("时间");
            DataRow row = null;
            // Each checked date becomes a row whose only value is the date formatted with
            // Const.date. With no checked dates the table holds just the two summary rows.
            foreach (DateTime dt in cc.periodAddapter.CheckedDatePeriod) {
                row = dtDemoS2.NewRow();
                row[0] = dt.ToString(Const.date);
                dtDemoS2.Rows.Add(row);
            }
            // Both summary rows are always added and later hidden by the filter, so the table's
            // row count does not depend on the options.
            row = dtDemoS2.NewRow();
            row[0] = "平均值";
            dtDemoS2.Rows.Add(row);
            row = dtDemoS2.NewRow();
            row[0] = "求和";
            dtDemoS2.Rows.Add(row);
            // Binding happens after all rows are in the table and while updates are still
            // suspended.
            gridS2.DataSource = dtDemoS2;

            #region 控制平均值和求和行
            // An empty string leaves the view unfiltered, which is the case when both Average and
            // Sum are enabled.
            string filterStr = string.Empty;
            // The branches cover the three cases where at least one summary is off. For example,
            // Average on and Sum off gives [时间] != '求和', so only the sum row is hidden.
            if (!cc.AspectRatioConfig.Average && !cc.AspectRatioConfig.Sum) {
                filterStr = "[时间] != '平均值' AND [时间] != '求和'";
            } else if (!cc.AspectRatioConfig.Average) {
                filterStr = "[时间] != '平均值'";
            } else if (!cc.AspectRatioConfig.Sum) {
                filterStr = "[时间] != '求和'";
            }

            // Filtering in the view rather than leaving rows out of the table means a later
            // ActiveFilterString change alone can show or hide the summary rows.
            viewS2.ActiveFilterString = filterStr;
            #endregion

            // Closes the view before the grid, the reverse of the BeginUpdate order above.
            viewS2.EndUpdate();
            gridS2.EndUpdate();
            // After this call DemoS2NeedChange is always false and DemoS1NeedChange is always
            // true; the check below only skips a redundant write.
            cc.DemoS2NeedChange = false;
            if (!cc.DemoS1NeedChange) {
                cc.DemoS1NeedChange = true;
            }
        }
    }
}
