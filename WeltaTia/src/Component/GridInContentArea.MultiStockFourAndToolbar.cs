/*
 * Builds the M4 layout of the banded grid, where each row is a date and each stock has a group of
 * value columns under each indicator. UseDemoM4 clears the grid and builds the header tree through
 * CreateHeaderDemoM4. It then binds a table of date rows plus average and sum rows, hides the
 * summary rows the config turns off, and flags M1–M3 for rebuilding. The toolbar handlers pass
 * their work on through this control's events; export first picks the view and band depth for the
 * current grid style. ShowIndicatorOrder creates one IndicatorModifier dialog on first use and
 * relays its two events outward.
 */
#region using引用
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.Grid;
using WeltaTia.Entity;
using static WeltaTia.Entity.DelegateEvent;
using DevExpress.XtraGrid;
#endregion

namespace WeltaTia.Component
{
    public partial class GridInContentArea : UserControl
    {
        #region 生成数据表对应的标题存根M4

        /// <summary>
        /// Rebuilds the whole M4 view from the config. The bound table only carries the 时间 column,
        /// so it sets the row structure: one row per checked date followed by the average and sum
        /// rows.
        /// </summary>
        private void UseDemoM4(CustomerConfig cc)
        {
            // Paired with the EndUpdate calls at the end so the grid does not redraw while bands,
            // columns and the data source are being replaced.
            gridM4.BeginUpdate();
            viewM4.BeginUpdate();
            // Old bands and columns are removed first; otherwise the bands built next would be
            // added beside the previous layout.
            ClearGird(gridM4, viewM4);

            // Headers are built before the data source is set, so the 时间 column already exists
            // when the table with the matching column name is bound.
            CreateHeaderDemoM4(cc);

            //声明一个数据表
            dtDemoM4 = new DataTable();
            // This name must match the FieldName of the fixed time column and the field used in
            // the filter strings below.
            dtDemoM4.Columns.Add("时间");
            DataRow dr = null;
            // One row per checked date, formatted with Const.date. If no dates are checked, the
            // table holds only the two summary rows.
            foreach (DateTime date in cc.periodAddapter.CheckedDatePeriod)
            {
                dr = dtDemoM4.NewRow();
                dr[0] = date.ToString(Const.date);
                dtDemoM4.Rows.Add(dr);
            }

            // Summary label rows go after all date rows. The filters below match these exact
            // texts, so renaming one means changing the filter strings too.
            dr = dtDemoM4.NewRow();
            dr[0] = "平均值";
            dtDemoM4.Rows.Add(dr);

            dr = dtDemoM4.NewRow();
            dr[0] = "求和";
            dtDemoM4.Rows.Add(dr);

            gridM4.DataSource = dtDemoM4;
            // Each combination sets a filter only for the rows to hide; with both options on, any
            // previous filter is cleared here.
            if (!cc.AspectRatioConfig.Average && !cc.AspectRatioConfig.Sum)
            {
                // With both summary options off, both label rows are hidden, leaving only date
                // rows.
                viewM4.ActiveFilterString = "[时间] != '平均值' AND [时间] != '求和'";
            }
            else if (!cc.AspectRatioConfig.Average)
            {
                viewM4.ActiveFilterString = "[时间] != '平均值'";
            }
            else if (!cc.AspectRatioConfig.Sum)
            {
                viewM4.ActiveFilterString = "[时间] != '求和'";
            }
            else
            {
                viewM4.ActiveFilterString = string.Empty;
            }
            viewM4.EndUpdate();
            gridM4.EndUpdate();

            // M4 is now current. The other three layouts are flagged so that switching to them
            // rebuilds them against the same config.
            cc.DemoM4NeedChange = false;
            if (!cc.DemoM1NeedChange)
            {
                cc.DemoM1NeedChange = true;
            }

            if (!cc.DemoM2NeedChange)
            {
                cc.DemoM2NeedChange = true;
            }

            if (!cc.DemoM3NeedChange)
            {
                cc.DemoM3NeedChange = true;
            }
        }
        /// <summary>
        /// Builds the band tree for M4. A left-fixed band holds the time column, and a top band per
        /// indicator holds one child band per stock. Each child band holds the 本期数据 column plus one
        /// column per enabled ratio option.
        /// </summary>
        private void CreateHeaderDemoM4(CustomerConfig custConf)
        {
            GridBand gridBand = new GridBand();
            gridBand.Caption = string.Empty;
            gridBand.Name = string.Empty;
            // Left-fixing the band keeps the date column in view while the value bands scroll
            // horizontally.
            gridBand.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            viewM4.Bands.Add(gridBand);
            gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            GridBand childe1Band = null;
            //声明gridview的绑定列
            BandedGridColumn bgc = new BandedGridColumn
            {
                Caption = "时间",
                Name = "时间",
                FieldName = "时间",
                Visible = true,
                RowIndex = 1,
                Fixed = FixedStyle.Left
            };
            // The column is added both to its band and to the view's column collection; the view
            // collection is what binds it to the field.
            gridBand.Columns.Add(bgc);
            viewM4.Columns.Add(bgc);
            bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            // With no indicators configured, a single band named 指标1 with a blank caption stands
            // in, so the stocks still get their column groups.
            if (custConf.IndicatorAdapter.Count == 0)
            {
                gridBand = new GridBand();
                gridBand.Caption = Const.blank;
                gridBand.Name = "指标1";
                viewM4.Bands.Add(gridBand);
                gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                // Column position passed to SetColumnPosition. It goes up after every ratio column
                // and once more after each stock, and it is never reset between stocks. Example:
                // two stocks with only 同比增长 and 环比增长 on gives the first stock positions 1, 2, 3
                // and the second 4, 5, 6.
                int bandIndex = 1;
                foreach (var item in custConf.StocksAdatper.Stocks)
                {
                    // The child band name joins the stock code and the parent band name with
                    // SPLITWORD. This makes each band name, and each column name built from it,
                    // distinct per stock.
                    string bandName = item.Code + SPLITWORD + "指标1";
                    //生成标题
                    childe1Band = new GridBand();
                    childe1Band.Caption = item.CNName;
                    childe1Band.Name = bandName;
                    gridBand.Children.Add(childe1Band);
                    childe1Band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    //生成列
                    string suffix = SPLITWORD + bandName;//名称后缀
                    string name;

                    // Here SPLITWORD is added again before the suffix, so this name has the
                    // separator twice after 本期数据. The ratio columns below and the indicator branch
                    // concatenate the suffix directly.
                    name = "本期数据" + SPLITWORD + suffix;
                    bgc = new BandedGridColumn
                    {
                        Caption = "本期数据",
                        Name = name,
                        FieldName = name,
                        Visible = true,
                    };
                    viewM4.Columns.Add(bgc);
                    bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    // OwnerBand places the column under the stock's child band. SetColumnPosition
                    // puts it in row 0 at the current index.
                    bgc.OwnerBand = childe1Band;
                    viewM4.SetColumnPosition(bgc, 0, bandIndex);

                    // Ratio columns are added in a fixed order: 同比增长, 同比增长率, 环比增长, 环比增长率, 定基比增长,
                    // 定基比增长率. Each one is added only when its flag is on, and each advances the
                    // position first.
                    if (custConf.AspectRatioConfig.YearIncrease)//同比增长额
                    {
                        bandIndex++;
                        name = "同比增长" + suffix;
                        bgc = new BandedGridColumn
                        {
                            Caption = "同比增长",
                            Name = name,
                            FieldName = name,
                            Visible = true,
                        };
                        bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                        bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM4.SetColumnPosition(bgc, 0, bandIndex);
                    }

                    if (custConf.AspectRatioConfig.YearIncreaseRatio)//同比增长率
                    {
                        bandIndex++;
                        name = "同比增长率" + suffix;
                        bgc = new BandedGridColumn
                        {
                            Caption = "同比增长率",
                            Name = name,
                            FieldName = name,
                            Visible = true,
                        };
                        bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                        bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM4.SetColumnPosition(bgc, 0, bandIndex);
                    }

                    if (custConf.AspectRatioConfig.ChainIncrease)//环比增长额
                    {
                        bandIndex++;
                        name = "环比增长" + suffix;
                        bgc = new BandedGridColumn
                        {
                            Caption = "环比增长",
                            Name = name,
                            FieldName = name,
                            Visible = true,
                        };
                        bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                        bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM4.SetColumnPosition(bgc, 0, bandIndex);
                    }

                    if (custConf.AspectRatioConfig.ChainIncreaseRatio)//环比增长率
                    {
                        bandIndex++;
                        name = "环比增长率" + suffix;
                        bgc = new BandedGridColumn
                        {
                            Caption = "环比增长率",
                            Name = name,
                            FieldName = name,
                            Visible = true,
                        };
                        bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                        bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM4.SetColumnPosition(bgc, 0, bandIndex);
                    }

                    if (custConf.AspectRatioConfig.FixedBaseIncrease)//定基比增长额
                    {
                        bandIndex++;
                        name = "定基比增长" + suffix;
                        bgc = new BandedGridColumn
                        {
                            Caption = "定基比增长",
                            Name = name,
                            FieldName = name,
                            Visible = true,
                        };
                        bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                        bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM4.SetColumnPosition(bgc, 0, bandIndex);
                    }

                    if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)//定基比增长率
                    {
                        bandIndex++;
                        name = "定基比增长率" + suffix;
                        bgc = new BandedGridColumn
                        {
                            Caption = "定基比增长率",
                            Name = name,
                            FieldName = name,
                            Visible = true,
                        };
                        bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                        bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        viewM4.SetColumnPosition(bgc, 0, bandIndex);
                    }

                    // Moves past the stock's last column so the next stock's 本期数据 does not take
                    // the same position.
                    bandIndex++;
                }
            }
            else
            {
                int bandIndex = 1;
                // One top band per indicator, named by the indicator ID. The full stock list is
                // repeated under every indicator.
                foreach (var item in custConf.IndicatorAdapter.Indicators)
                {
                    //生成标题
                    gridBand = new GridBand();
                    gridBand.Caption = item.CNName;
                    gridBand.Name = item.ID;
                   viewM4.Bands.Add(gridBand);
                    gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    foreach (var stock in custConf.StocksAdatper.Stocks)
                    {
                        // Keying the child band by stock code and indicator ID keeps column names
                        // unique when the same stock appears under several indicators.
                        string bandName = stock.Code + SPLITWORD + item.ID;
                        //生成标题
                        childe1Band = new GridBand();
                        childe1Band.Caption = stock.CNName;
                        childe1Band.Name = bandName;
                        gridBand.Children.Add(childe1Band);
                        childe1Band.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                        //生成列
                        string suffix = SPLITWORD + bandName;//名称后缀
                        string name;

                        // In this branch the suffix is concatenated directly, giving a single
                        // separator after 本期数据.
                        name = "本期数据" + suffix;
                        bgc = new BandedGridColumn
                        {
                            Caption = "本期数据",
                            Name = name,
                            FieldName = name,
                            Visible = true,
                        };
                       viewM4.Columns.Add(bgc);
                        bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                        bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        bgc.OwnerBand = childe1Band;
                        viewM4.SetColumnPosition(bgc, 0, bandIndex);

                        if (custConf.AspectRatioConfig.YearIncrease)//同比增长额
                        {
                            bandIndex++;
                            name = "同比增长" + suffix;
                            bgc = new BandedGridColumn
                            {
                                Caption = "同比增长",
                                Name = name,
                                FieldName = name,
                                Visible = true,
                            };
                            bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                            bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            viewM4.SetColumnPosition(bgc, 0, bandIndex);
                        }

                        if (custConf.AspectRatioConfig.YearIncreaseRatio)//同比增长率
                        {
                            bandIndex++;
                            name = "同比增长率" + suffix;
                            bgc = new BandedGridColumn
                            {
                                Caption = "同比增长率",
                                Name = name,
                                FieldName = name,
                                Visible = true,
                            };
                            bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                            bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            viewM4.SetColumnPosition(bgc, 0, bandIndex);
                        }

                        if (custConf.AspectRatioConfig.ChainIncrease)//环比增长额
                        {
                            bandIndex++;
                            name = "环比增长" + suffix;
                            bgc = new BandedGridColumn
                            {
                                Caption = "环比增长",
                                Name = name,
                                FieldName = name,
                                Visible = true,
                            };
                            bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                            bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            viewM4.SetColumnPosition(bgc, 0, bandIndex);
                        }

                        if (custConf.AspectRatioConfig.ChainIncreaseRatio)//环比增长率
                        {
                            bandIndex++;
                            name = "环比增长率" + suffix;
                            bgc = new BandedGridColumn
                            {
                                Caption = "环比增长率",
                                Name = name,
                                FieldName = name,
                                Visible = true,
                            };
                            bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                            bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            viewM4.SetColumnPosition(bgc, 0, bandIndex);
                        }

                        if (custConf.AspectRatioConfig.FixedBaseIncrease)//定基比增长额
                        {
                            bandIndex++;
                            name = "定基比增长" + suffix;
                            bgc = new BandedGridColumn
                            {
                                Caption = "定基比增长",
                                Name = name,
                                FieldName = name,
                                Visible = true,
                            };
                            bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                            bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            viewM4.SetColumnPosition(bgc, 0, bandIndex);
                        }

                        if (custConf.AspectRatioConfig.FixedBaseIncreaseRatio)//定基比增长率
                        {
                            bandIndex++;
                            name = "定基比增长率" + suffix;
                            bgc = new BandedGridColumn
                            {
                                Caption = "定基比增长率",
                                Name = name,
                                FieldName = name,
                                Visible = true,
                            };
                            bgc.OwnerBand = childe1Band;
                        viewM4.Columns.Add(bgc);
                            bgc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                            bgc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                            viewM4.SetColumnPosition(bgc, 0, bandIndex);
                        }

                        // Same per-stock bump as in the no-indicator branch; bandIndex keeps
                        // counting across indicators as well as across stocks.
                        bandIndex++;
                    }
                }
            }
        }
        /// <summary>
        /// Removes bands, columns and the data source so a layout can be rebuilt from an empty
        /// view.
        /// </summary>
        private void ClearGird(GridControl grid, AdvBandedGridView view)
        {
            view.Bands.Clear();
            view.Columns.Clear();
            grid.DataSource = null;
        }

        #endregion
        #region barButtonItem_ModifyNorm_ItemClick  barButtonItem_ExportData_ItemClick  barButtonItem_SaveTemplate_ItemClick

        /// <summary>
        /// 指标修改点击事件
        /// </summary>
        private void barButtonItem_ModifyNorm_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The indicator dialog is opened through this event rather than directly, so whoever
            // handles it decides which config is shown.
            EventShowIndicatorOrder();
        }

        /// <summary>
        /// 导出数据点击事件
        /// </summary>
        private void barButtonItem_ExportData_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Chooses the view for the current grid style and the band depth passed to the export
            // handler. The M styles use 3 levels and the S styles use 2. If the style matches none
            // of these, null and 0 are passed on.
            AdvBandedGridView gridView = null;
            int bandLevel = 0;
            if (GridStyle.CurrentGridStyle == EnumGridStyle.M1)
            {
                gridView = viewM1;
                bandLevel = 3;
            }
            if (GridStyle.CurrentGridStyle == EnumGridStyle.M2)
            {
                gridView = viewM2;
                bandLevel = 3;
            }
            if (GridStyle.CurrentGridStyle == EnumGridStyle.M3)
            {
                gridView = viewM3;
                bandLevel = 3;
            }
            if (GridStyle.CurrentGridStyle == EnumGridStyle.M4)
            {
                gridView = viewM4;
                bandLevel = 3;
            }
            if (GridStyle.CurrentGridStyle == EnumGridStyle.S1)
            {
                gridView = viewS1;
                bandLevel = 2;
            }
            if (GridStyle.CurrentGridStyle == EnumGridStyle.S2)
            {
                gridView = viewS2;
                bandLevel = 2;
            }
            // The export is raised only when a handler is attached; otherwise the click does
            // nothing.
            if (null != EventExportExcel)
            {
                EventExportExcel(gridView, bandLevel);
            }
        }

        /// <summary>
        /// 保存模板点击事件
        /// </summary>
        private void barButtonItem_SaveTemplate_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The click does nothing when no handler is attached.
            if (null != EventSaveMyTemplate)
            {
                EventSaveMyTemplate();
            }
        }

        /// <summary>
        /// Returns the depth of a band tree, counting a leaf band that has columns as one extra
        /// level for its column header row. An empty collection gives 0. Example for M4 with
        /// indicators: stock band with columns gives 2, indicator band above it gives 3, and the
        /// fixed time band gives 2, so the result is 3.
        /// </summary>
        int GetTotalBandLevel(GridBandCollection bans)
        {
            int level = 0;
            if (bans.Count > 0)
            {
                level = 1;
                int tempLevel;
                foreach (GridBand item in bans)
                {
                    tempLevel = 1;
                    if (item.HasChildren)
                    {
                        // The depth of a branch is this band plus the deepest level among its
                        // children.
                        tempLevel += GetTotalBandLevel(item.Children);
                    }
                    else if (item.Columns.Count > 0)
                    {
                        // A leaf band with columns adds one level; a leaf band without columns
                        // counts as one level only.
                        tempLevel += 1;
                    }
                    // Keeps the maximum across sibling bands, since they can differ in depth.
                    if (level < tempLevel)
                    {
                        level = tempLevel;
                    }
                }
            }
            return level;
        }
        /// <summary>
        /// Returns a fixed comma-separated code list that does not depend on the config.
        /// </summary>
        string GetViewColumns()
        {
            return "TBZZ,TBZZL,HBZZ,HBZZL,DJZZ,DJZZL,SUM,AVG";
        }
        #endregion
        #region Member Function
        /// <summary>
        /// The dialog is created once and reused. Its events are subscribed only at creation, so
        /// repeated calls do not add duplicate handlers.
        /// </summary>
        public void ShowIndicatorOrder(CustomerConfig customerConfig)
        {
            if (null == indicatorModifier)
            {
                indicatorModifier = new IndicatorModifier();
                indicatorModifier.EventIndicatorConfigChanged += new CustomerConfigChanged(indicatorModifier_EventIndicatorConfigChanged);
                indicatorModifier.EventIndicatorModifierEnsure += new IndicatorModifierEnsure(indicatorModifier_EventIndicatorModifierEnsure);
            }
            // The config is handed to the dialog each time, so a reused dialog shows the current
            // settings.
            indicatorModifier.ShowDialog(customerConfig);
        }
        #endregion

        #region 指标修改对话框添加事件
        /// <summary>
        /// Relays the dialog's confirm event to this control's subscribers. Nothing happens if none
        /// are attached.
        /// </summary>
        void indicatorModifier_EventIndicatorModifierEnsure()
        {
            if (null != EventIndicatorModifierEnsure)
            {
                EventIndicatorModifierEnsure();
            }
        }

        /// <summary>
        /// Relays the dialog's config-changed event outward; it is skipped when no handler is
        /// attached.
        /// </summary>
        void indicatorModifier_EventIndicatorConfigChanged()
        {
            if (null != EventIndicatorConfigChanged)
            {
                EventIndicatorConfigChanged();
            }
        }
        #endregion
    }
}
