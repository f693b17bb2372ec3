/*
 * Builds the banded column header of the viewS2 grid view from a customer configuration, and
 * rebuilds the gridM1 table with one row per indicator. CreateHeaderDemoS2 adds a left-fixed band
 * captioned with a stock name, holding a left-fixed time column. It then adds one band per
 * indicator, or a single blank placeholder band when there are no indicators, each holding a
 * current-data column plus one column for each ratio flag set in AspectRatioConfig. UseDemoM1
 * clears and rebuilds gridM1 between BeginUpdate and EndUpdate, binds a fresh DataTable to it,
 * then clears its own change flag and raises those of M2, M3 and M4.
 */
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using WeltaTia.Entity;

namespace WeltaTia.Component {
    /// <summary>
    /// 内容区域的表格组件
    /// </summary>
    public partial class GridInContentArea : System.Windows.Forms.UserControl {

        /// <summary>
        /// 生成demoS2表的列的标题
        /// </summary>
        /// <param name="custConf"></param>
        private void CreateHeaderDemoS2(CustomerConfig custConf) {
            // Holds the key of the column being built; it is reassigned before every value column
            // and used as both its Name and FieldName.
            string name = "";
            GridBand gridBand = new GridBand();
            // With an empty stock adapter the band caption falls back to Const.blank; otherwise
            // only the first stock's name is used, even when more stocks are configured.
            gridBand.Caption = custConf.StocksAdatper.Count == 0 ? Const.blank : custConf.StocksAdatper.Stocks[0].CNName;
            gridBand.Name = "股票名称";
            // Fixing the band to the left keeps the stock name in place while the indicator bands
            // scroll horizontally.
            gridBand.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            viewS2.Bands.Add(gridBand);
            gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // The time column is added to both the band's and the view's column collections and is
            // also fixed left, so it stays under the stock band.
            BandedGridColumn column = new BandedGridColumn();
            column.Caption = "时间";
            column.Name = "时间";
            column.FieldName = "时间";
            column.Visible = true;
            column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            gridBand.Columns.Add(column);
            viewS2.Columns.Add(column);
            column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // With no indicators configured, one placeholder band keyed "指标1" with a blank caption
            // is built, so the view still shows the column layout the ratio flags select.
            if (custConf.IndicatorAdapter.Count == 0) {
                gridBand = new GridBand();
                gridBand.Caption = Const.blank;
                gridBand.Name = "指标1";
                viewS2.Bands.Add(gridBand);
                gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                // Keys join caption, SPLITWORD and the band key, e.g. "本期数据" + SPLITWORD + "指标1";
                // as FieldName this is the data column name a bound DataTable must use for values
                // to appear.
                name = ("本期数据" + SPLITWORD + "指标1");
                column = new BandedGridColumn();
                column.Caption = "本期数据";
                column.Name = name;
                column.FieldName = name;
                column.Visible = true;
                viewS2.Columns.Add(column);
                column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                // Header text is centred while cell values are right-aligned, a setting repeated
                // for every value column below.
                column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                // Setting OwnerBand attaches the column to the placeholder band; the time column
                // was attached with gridBand.Columns.Add instead.
                column.OwnerBand = gridBand;
                // The current-data column goes to position 1 on row 0, and each enabled ratio flag
                // increments index before placing its column, so with only YearIncrease and
                // ChainIncrease set the positions are 1, 2 and 3.
                int index = 1;
                viewS2.SetColumnPosition(column, 0, index);

                // The six ratio flags are checked independently in a fixed order: 同比增长, 同比增长率,
                // 环比增长, 环比增长率, 定基比增长, 定基比增长率; any combination, including none, is accepted.
                if (custConf.AspectRatioConfig.YearIncrease) {
                    index++;
                    name = ("同比增长" + SPLITWORD + "指标1");
                    column = new BandedGridColumn();
                    column.Caption = "同比增长";
                    column.Name = name;
                    column.FieldName = name;
                    column.Visible = true;
                    viewS2.Columns.Add(column);
                    column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    column.OwnerBand = gridBand;
                    viewS2.SetColumnPosition(column, 0, index);
                }
                if (custConf.AspectRatioConfig.YearIncreaseRatio) {
                    index++;
                    name = ("同比增长率" + SPLITWORD + "指标1");
                    column = new BandedGridColumn();
                    column.Caption = "同比增长率";
                    column.Name = name;
                    column.FieldName = name;
                    column.Visible = true;
                    viewS2.Columns.Add(column);
                    column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    column.OwnerBand = gridBand;
                    viewS2.SetColumnPosition(column, 0, index);
                }
                if (custConf.AspectRatioConfig.ChainIncrease) {
                    index++;
                    name = ("环比增长" + SPLITWORD + "指标1");
                    column = new BandedGridColumn();
                    column.Caption = "环比增长";
                    column.Name = name;
                    column.FieldName = name;
                    column.Visible = true;
                    viewS2.Columns.Add(column);
                    column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    column.OwnerBand = gridBand;
                    viewS2.SetColumnPosition(column, 0, index);
                }
                if (custConf.AspectRatioConfig.ChainIncreaseRatio) {
                    index++;
                    name = ("环比增长率" + SPLITWORD + "指标1");
                    column = new BandedGridColumn();
                    column.Caption = "环比增长率";
                    column.Name = name;
                    column.FieldName = name;
                    column.Visible = true;
                    viewS2.Columns.Add(column);
                    column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    column.OwnerBand = gridBand;
                    viewS2.SetColumnPosition(column, 0, index);
                }
                if (custConf.AspectRatioConfig.FixedBaseIncrease) {
                    index++;
                    name = ("定基比增长" + SPLITWORD + "指标1");
                    column = new BandedGridColumn();
                    column.Caption = "定基比增长";
                    column.Name = name;
                    column.FieldName = name;
                    column.Visible = true;
                    viewS2.Columns.Add(column);
                    column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    column.OwnerBand = gridBand;
                    viewS2.SetColumnPosition(column, 0, index);
                }
                if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio) {
                    index++;
                    name = ("定基比增长率" + SPLITWORD + "指标1");
                    column = new BandedGridColumn();
                    column.Caption = "定基比增长率";
                    column.Name = name;
                    column.FieldName = name;
                    column.Visible = true;
                    viewS2.Columns.Add(column);
                    column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    column.OwnerBand = gridBand;
                    viewS2.SetColumnPosition(column, 0, index);
                }
            } else {
                // index is declared outside the loop, so it is not reset for each indicator band
                // and keeps counting across all of them.
                int index = 1;
                foreach (Indicator indicator in custConf.IndicatorAdapter.Indicators) {
                    gridBand = new GridBand();
                    gridBand.Caption = indicator.CNName;
                    // The indicator ID names the band and is also the suffix of every column key
                    // in it, so two indicators with the same ID would produce identical column
                    // names.
                    gridBand.Name = indicator.ID;
                    viewS2.Bands.Add(gridBand);
                    gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    // Same key pattern as the placeholder branch, with the indicator ID in place
                    // of "指标1".
                    name = ("本期数据" + SPLITWORD + indicator.ID);
                    column = new BandedGridColumn();
                    column.Caption = "本期数据";
                    column.Name = name;
                    column.FieldName = name;
                    column.Visible = true;
                    viewS2.Columns.Add(column);
                    column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    column.OwnerBand = gridBand;
                    // The current-data column takes the running index without incrementing it
                    // first; only ratio columns and the end of each band move it forward.
                    viewS2.SetColumnPosition(column, 0, index);

                    // Ratio columns for each indicator use the same six flags in the same order as
                    // the placeholder branch, so every indicator band has the same set of columns.
                    if (custConf.AspectRatioConfig.YearIncrease) {
                        index++;
                        name = ("同比增长" + SPLITWORD + indicator.ID);
                        column = new BandedGridColumn();
                        column.Caption = "同比增长";
                        column.Name = name;
                        column.FieldName = name;
                        column.Visible = true;
                        viewS2.Columns.Add(column);
                        column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        column.OwnerBand = gridBand;
                        viewS2.SetColumnPosition(column, 0, index);
                    }
                    if (custConf.AspectRatioConfig.YearIncreaseRatio) {
                        index++;
                        name = ("同比增长率" + SPLITWORD + indicator.ID);
                        column = new BandedGridColumn();
                        column.Caption = "同比增长率";
                        column.Name = name;
                        column.FieldName = name;
                        column.Visible = true;
                        viewS2.Columns.Add(column);
                        column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        column.OwnerBand = gridBand;
                        viewS2.SetColumnPosition(column, 0, index);
                    }
                    if (custConf.AspectRatioConfig.ChainIncrease) {
                        index++;
                        name = ("环比增长" + SPLITWORD + indicator.ID);
                        column = new BandedGridColumn();
                        column.Caption = "环比增长";
                        column.Name = name;
                        column.FieldName = name;
                        column.Visible = true;
                        viewS2.Columns.Add(column);
                        column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        column.OwnerBand = gridBand;
                        viewS2.SetColumnPosition(column, 0, index);
                    }
                    if (custConf.AspectRatioConfig.ChainIncreaseRatio) {
                        index++;
                        name = ("环比增长率" + SPLITWORD + indicator.ID);
                        column = new BandedGridColumn();
                        column.Caption = "环比增长率";
                        column.Name = name;
                        column.FieldName = name;
                        column.Visible = true;
                        viewS2.Columns.Add(column);
                        column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        column.OwnerBand = gridBand;
                        viewS2.SetColumnPosition(column, 0, index);
                    }
                    if (custConf.AspectRatioConfig.FixedBaseIncrease) {
                        index++;
                        name = ("定基比增长" + SPLITWORD + indicator.ID);
                        column = new BandedGridColumn();
                        column.Caption = "定基比增长";
                        column.Name = name;
                        column.FieldName = name;
                        column.Visible = true;
                        viewS2.Columns.Add(column);
                        column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        column.OwnerBand = gridBand;
                        viewS2.SetColumnPosition(column, 0, index);
                    }
                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio) {
                        index++;
                        name = ("定基比增长率" + SPLITWORD + indicator.ID);
                        column = new BandedGridColumn();
                        column.Caption = "定基比增长率";
                        column.Name = name;
                        column.FieldName = name;
                        column.Visible = true;
                        viewS2.Columns.Add(column);
                        column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        column.OwnerBand = gridBand;
                        viewS2.SetColumnPosition(column, 0, index);
                    }
                    // One extra step per band: with two indicators and only YearIncrease set, the
                    // first band gets positions 1 and 2, index becomes 3, the second band gets 3
                    // and 4, and index ends at 5.
                    index++;
                }
            }
        }

        /// <summary>
        ///  根据客户设置更新DataTable把数据显示在页面上。
        /// </summary>
        /// <param name="cc"></param>
        private void UseDemoM1(CustomerConfig cc) {
            // The grid is locked before the view and released after it, so the header rebuild and
            // data binding are applied together when updating ends.
            gridM1.BeginUpdate();
            viewM1.BeginUpdate();
            // Clearing runs before CreateHeaderDemoM1; that order is kept so the header is built
            // on the cleared grid.
            ClearGird(gridM1, viewM1);
            CreateHeaderDemoM1(cc);
            // A new DataTable replaces the dtDemoM1 field on every call; its only column, "指标名称",
            // is created here.
            dtDemoM1 = new DataTable();
            dtDemoM1.Columns.Add("指标名称");
            DataRow row = null;
            foreach (Indicator indicator in cc.IndicatorAdapter.Indicators) {
                row = dtDemoM1.NewRow();
                // row[0] is the "指标名称" column; when there are no indicators the loop adds nothing
                // and the grid is bound to an empty table.
                row[0] = indicator.CNName;
                dtDemoM1.Rows.Add(row);
            }
            // The table is bound only after all rows are filled, while both update locks are still
            // held.
            gridM1.DataSource = dtDemoM1;
            viewM1.EndUpdate();
            gridM1.EndUpdate();
            // After M1 is rebuilt its flag is cleared and the M2, M3 and M4 flags always end up
            // true; each if only skips assigning a value that is already true.
            cc.DemoM1NeedChange = false;
            if (!cc.DemoM2NeedChange) cc.DemoM2NeedChange = true;
            if (!cc.DemoM3NeedChange) cc.DemoM3NeedChange = true;
            if (!cc.DemoM4NeedChange) cc.DemoM4NeedChange = true;
        }
    }
}
