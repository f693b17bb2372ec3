/*
 * Drives the content-area grid's right-click menu and its switching between six banded grid
 * layouts. A right-click on any of the six views finds an indicator name, from the focused row or
 * from a band caption. It stores that name in indicator and the clicked view in gv. It opens
 * popupMenu only when fcm's indicator adapter recognises the name, and the menu handlers then act
 * on that stored name through fcm, which RightClick must set first. Style items keep at most one
 * entry checked, and query results are built into DataTables asynchronously and then bound on the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WeltaTia.Component;
using DevExpress.XtraGrid.Columns;
using WeltaTia.Tools;
using WeltaTia.Entity;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Menu;
using System.Drawing.Printing;
using LanraVel;

namespace WeltaTia.Component
{
    /// <summary>
    /// 内容区域的GridControl
    /// </summary>
    public partial class GridInContentArea : UserControl
    {
        /// <summary>
        /// Only the right button does anything. The sender is compared with each view in turn, and
        /// the matching branch decides where the name is read. S1 and M1 take it from the first
        /// cell of the focused row, while S2, M2, M3 and M4 take it from band captions. If the
        /// sender matches none of the six views, indicator stays empty and no menu opens.
        /// </summary>
        private void MouseRightClick(object sender, MouseEventArgs e)
        {
            //如果是鼠标右键
            if (e.Button == MouseButtons.Right)
            {
                // Reset first, so that a name left over from an earlier right-click cannot reach
                // the menu handlers when this click finds nothing.
                indicator = string.Empty;
                // Raised before any hit test, so subscribers run on every right-click, including
                // clicks that end without a menu.
                EventRightClick();
                //获取指标名称
                if (sender == viewS1)
                {
                    BandedGridView gridView = (BandedGridView)sender;
                    // CalcHitInfo expects a point in the view's own client coordinates, which is
                    // what e.Location holds.
                    BandedGridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
                    // Any part of a row qualifies, but the name is then read from the focused row,
                    // not from the row under the pointer in hitInfo.
                    if (hitInfo.InRow)
                    {
                        int rowHandle = viewS1.FocusedRowHandle;
                        // Only non-negative handles are data rows; a negative handle (nothing
                        // focused, or a group or special row) leaves indicator empty.
                        if (rowHandle > -1)
                        {
                            // The as-cast gives null when the row object is not a DataRowView, and
                            // the null check skips that case. rv[0] is the row's first column, so
                            // a focused row whose first cell reads "ROE" sets indicator to "ROE".
                            DataRowView rv = viewS1.GetRow(rowHandle) as DataRowView;
                            if(rv!=null)
                                indicator = rv[0].ToString();
                        }
                    }
                    // gv is assigned even when no name was found.
                    gv = viewS1;
                }
                else if (sender == viewS2)
                {
                    BandedGridView gridView = (BandedGridView)sender;
                    BandedGridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
                    // In S2, a column header or a data cell resolves to the caption of the
                    // column's own band, and a click on a band header resolves to that band's
                    // caption.
                    if ((hitInfo.InColumn) || (hitInfo.InRowCell))
                    {
                        BandedGridColumn column = hitInfo.Column;
                        if ((column != null) && (column.OwnerBand != null))
                        {
                            indicator = column.OwnerBand.Caption;
                        }
                    }
                    else if (hitInfo.InBandPanel && hitInfo.Band != null)
                    {
                        indicator = hitInfo.Band.Caption;
                    }
                    gv = viewS2;
                }
                else if (sender == viewM1)
                {
                    BandedGridView gridView = (BandedGridView)sender;
                    BandedGridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
                    if (hitInfo.InRow)
                    {
                        // Same rule as for S1: the name is read from the first cell of M1's
                        // focused row.
                        int rowHandle = viewM1.FocusedRowHandle;
                        if (rowHandle > -1)
                        {
                            DataRowView rv = viewM1.GetRow(rowHandle) as DataRowView;
                            if (rv != null)
                                indicator = rv[0].ToString();
                        }
                    }
                    gv = viewM1;
                }
                else if (sender == viewM2)
                {
                    BandedGridView gridView = (BandedGridView)sender;
                    BandedGridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
                    // In M2 the name sits one band level above the columns.
                    if ((hitInfo.InColumn) || (hitInfo.InRowCell))
                    {
                        BandedGridColumn column = hitInfo.Column;
                        if ((column != null) && (column.OwnerBand != null)
                            && (column.OwnerBand.ParentBand != null))
                        {
                            // A column in band A whose parent band is B yields B's caption. A
                            // column whose band has no parent yields no name.
                            indicator = column.OwnerBand.ParentBand.Caption;
                        }
                    }
                    else if (hitInfo.InBandPanel)
                    {
                        // On a band header the parent's caption wins, and a top-level band falls
                        // back to its own caption. Clicking child band A or its parent B therefore
                        // both give B's caption.
                        if (hitInfo.Band != null && hitInfo.Band.ParentBand != null)
                        {
                            indicator = hitInfo.Band.ParentBand.Caption;
                        }
                        else if (hitInfo.Band != null)
                        {
                            indicator = hitInfo.Band.Caption;
                        }
                    }
                    gv = viewM2;
                }
                else if (sender == viewM3)
                {
                    BandedGridView gridView = (BandedGridView)sender;
                    BandedGridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
                    if ((hitInfo.InColumn) || (hitInfo.InRowCell))
                    {
                        // M3 differs from M2 and M4 here: it uses the caption of the column's own
                        // band, not of that band's parent.
                        BandedGridColumn column = hitInfo.Column;
                        if ((column != null) && (column.OwnerBand != null))
                        {
                            indicator = column.OwnerBand.Caption;
                        }
                    }
                    else if (hitInfo.InBandPanel)
                    {
                        //当点击的是表头时
                        if (hitInfo.Band != null && hitInfo.Band.ParentBand != null)
                        {
                            // Only a band that has a parent yields a name. A click on a top-level
                            // band header in M3 leaves indicator empty, so no menu opens.
                            indicator = hitInfo.Band.Caption;
                        }
                    }
                    gv = viewM3;
                }
                else if (sender == viewM4)
                {
                    BandedGridView gridView = (BandedGridView)sender;
                    BandedGridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
                    if ((hitInfo.InColumn) || (hitInfo.InRowCell))
                    {
                        // M4 follows the M2 rule: a column or cell click reports the caption of
                        // the parent of the column's band.
                        BandedGridColumn column = hitInfo.Column;
                        if ((column != null) && (column.OwnerBand != null)
                            && column.OwnerBand.ParentBand != null)
                        {
                            indicator = column.OwnerBand.ParentBand.Caption;
                        }
                    }
                    else if (hitInfo.InBandPanel)
                    {
                        // As in M2, a child band header reports its parent's caption, and a
                        // top-level band reports its own caption.
                        if (hitInfo.Band != null && hitInfo.Band.ParentBand != null)
                        {
                            indicator = hitInfo.Band.ParentBand.Caption;
                        }
                        else if (hitInfo.Band != null)
                        {
                            indicator = hitInfo.Band.Caption;
                        }
                    }
                    gv = viewM4;
                }
                // Two conditions gate the menu: a name must have been found, and the adapter's
                // contans must accept it. The popup is placed at Cursor.Position because ShowPopup
                // takes screen coordinates, whereas e.Location is relative to the view.
                if (indicator != string.Empty && fcm.custConf.IndicatorAdapter.contans(indicator))
                {
                    popupMenu.ShowPopup(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Stores the FinancialCompareMain whose custConf and refresh members every handler here
        /// uses. The right-click gate also reads fcm.custConf, so this must be called before the
        /// first right-click.
        /// </summary>
        public void RightClick(FinancialCompareMain fcm)
        {
            this.fcm = fcm;
        }

        private void HelpNorm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if(indicator!=string.Empty)
            { 
                // The stored name is looked up again, and a null result shows nothing.
                // ShowNormHelper receives the indicator's IndexDescription rather than its name,
                // and ShowDialog blocks until that window closes.
                WeltaTia.Entity.Indicator norm = fcm.custConf.IndicatorAdapter.getIndicator(indicator);
                if (norm != null)
                {
                    string normId = norm.IndexDescription;
                    ShowNormHelper snh = new ShowNormHelper(normId);
                    snh.ShowDialog();
                }
            }
        }

        private void DownMoveNorm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (indicator != string.Empty)
            {
                // The int that downMove returns is passed unchanged to
                // fcm.RefreshGridWithFocusedRow as the row to focus.
                int rowHandle = fcm.custConf.IndicatorAdapter.downMove(indicator);
                fcm.RefreshGridWithFocusedRow(rowHandle);
            }
        }

        private void UpMoveNorm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (indicator != string.Empty)
            {
                // Same flow as the down move, using the row handle that upMove returns.
                int rowHandle = fcm.custConf.IndicatorAdapter.upMove(indicator);
                fcm.RefreshGridWithFocusedRow(rowHandle);
            }
        }

        private void ClearAllNorm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (indicator != string.Empty)
            {
                // Empties the adapter's Indicators list in place, then calls fcm's ensure handler
                // to apply the change. A right-clicked indicator is still required, even though
                // every indicator is removed.
                fcm.custConf.IndicatorAdapter.Indicators.Clear();
                fcm.indicatorModifier_EventIndicatorModifierEnsure();
            }
        }

        private void DeleteNorm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (indicator != string.Empty)
            {
                // delete returns the row handle that fcm is asked to focus after the refresh.
                int rowHandle = fcm.custConf.IndicatorAdapter.delete(indicator);
                fcm.RefreshGridWithFocusedRow(rowHandle);
            }
        }

        private void ModifyNorm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Unlike the other indicator items, this one ignores indicator and only raises
            // EventShowIndicatorOrder.
            EventShowIndicatorOrder.Invoke();            
        }

        private void barButtonItem_ImportTemplate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Each of the four template items raises its event only when the event has a
            // subscriber; otherwise the click does nothing.
            if (EventImportMyTemplate != null)
            {
                EventImportMyTemplate();
            }
        }

        private void barSubItem_ExportTemplate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (EventExportMyTemplate != null)
            {
                EventExportMyTemplate();
            }
        }

        private void barButtonItem_DeleteTemplate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (EventDeleteMyTemplate != null)
            {
                EventDeleteMyTemplate();
            }
        }

        private void barButtonItem_CreateTemplate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (EventCreateMyTemplate != null)
            {
                EventCreateMyTemplate();
            }
        }

        private void popupStatementsPeriodSelector_EventStatementsPeriodCancel()
        {
            // Cancel only closes the popup, and the selected period is not pushed to the grid.
            emPopupControlContainer_StatementsPeriodSelector.HidePopup();
        }

        private void popupStatementsPeriodSelector_EventSatementsPeriodEnsure()
        {
            // The popup closes before EventUpdatePeriodOfGrid runs, and the handler receives
            // periodSelector's StatementsPeriodAddapterStored as the period to apply.
            emPopupControlContainer_StatementsPeriodSelector.HidePopup();
            EventUpdatePeriodOfGrid(periodSelector.StatementsPeriodAddapterStored);
        }

        private void barCheckItem_Style1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // If EventIsOverColLimitByStyle reports that Style1 would exceed the column limit,
                // the click is undone by unchecking the item. GridStyle keeps its previous choice
                // and EventGridStyleChanged is not raised. With no subscriber, the check is
                // skipped and the style is applied.
                if (EventIsOverColLimitByStyle != null && EventIsOverColLimitByStyle(EnumStyleMenu.Style1))
                {
                    barCheckItem_Style1.Checked = false;
                    return;
                }
                // The choice is written to GridStyle first, so both SelectMenuStyle and the
                // EventGridStyleChanged subscribers see Style1.
                GridStyle.StyleMenuSelected = EnumStyleMenu.Style1;
                SelectMenuStyle(GridStyle.StyleMenuSelected);
                EventGridStyleChanged();
            }
            catch (Exception ex)
            {
                // Any exception from the limit check, the menu update or the style-changed
                // subscribers is logged with its stack trace under LogScope.Error and is not
                // rethrown.
                LogWriter.Write("【财务纵比】-barCheckItem_Style1_ItemClick", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        private void barCheckItem_Style2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Same flow as Style1: a refused Style2 is unchecked and nothing else changes.
                if (EventIsOverColLimitByStyle != null && EventIsOverColLimitByStyle(EnumStyleMenu.Style2))
                {
                    barCheckItem_Style2.Checked = false;
                    return;
                }
                GridStyle.StyleMenuSelected = EnumStyleMenu.Style2;
                SelectMenuStyle(GridStyle.StyleMenuSelected);
                EventGridStyleChanged();
            }
            catch (Exception ex)
            {
                LogWriter.Write("【财务纵比】-barCheckItem_Style2_ItemClick", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        private void barCheckItem_Style3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Same flow for Style3, which can only be reached while the item is enabled.
                if (EventIsOverColLimitByStyle != null && EventIsOverColLimitByStyle(EnumStyleMenu.Style3))
                {
                    barCheckItem_Style3.Checked = false;
                    return;
                }
                GridStyle.StyleMenuSelected = EnumStyleMenu.Style3;
                SelectMenuStyle(GridStyle.StyleMenuSelected);
                EventGridStyleChanged();
            }
            catch (Exception ex)
            {
                LogWriter.Write("【财务纵比】-barCheckItem_Style3_ItemClick", ex.Message + Environment.NewLine + ex.StackTrace , LogScope.Error);
            }
        }

        private void barCheckItem_Style4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Same flow for Style4; the item is enabled only in Multy mode.
                if (EventIsOverColLimitByStyle != null && EventIsOverColLimitByStyle(EnumStyleMenu.Style4))
                {
                    barCheckItem_Style4.Checked = false;
                    return;
                }
                GridStyle.StyleMenuSelected = EnumStyleMenu.Style4;
                SelectMenuStyle(GridStyle.StyleMenuSelected);
                EventGridStyleChanged();
            }
            catch (Exception ex)
            {
                LogWriter.Write("【财务纵比】-barCheckItem_Style4_ItemClick", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 选中菜单栏的样式
        /// </summary>
        /// <param name="gridStyle"></param>
        public void SelectMenuStyle(EnumStyleMenu gridStyle)
        {
            // All four items are cleared first, so at most one stays checked. A value that matches
            // none of the cases leaves all four unchecked.
            barCheckItem_Style1.Checked = false;
            barCheckItem_Style2.Checked = false;
            barCheckItem_Style3.Checked = false;
            barCheckItem_Style4.Checked = false;
            switch (gridStyle)
            {
                case EnumStyleMenu.Style1:
                    barCheckItem_Style1.Checked = true;
                    break;
                case EnumStyleMenu.Style2:
                    barCheckItem_Style2.Checked = true;
                    break;
                case EnumStyleMenu.Style3:
                    barCheckItem_Style3.Checked = true;
                    break;
                case EnumStyleMenu.Style4:
                    barCheckItem_Style4.Checked = true;
                    break;
                default:
                    break;
            }
        }

        public void SetMenuStatusForTemplate(CustomerConfig customerConfig)
        {
            // Multy mode offers all four styles, and Single mode offers only Style1 and Style2.
            // Any other mode leaves the Enabled states unchanged.
            if (customerConfig.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Multy)
            {
                barCheckItem_Style1.Enabled = true;
                barCheckItem_Style2.Enabled = true;
                barCheckItem_Style3.Enabled = true;
                barCheckItem_Style4.Enabled = true;
            }
            else if (customerConfig.StocksAdatper.MultyOrSingleStock == EnumMultyOrSingleStock.Single)
            {
                barCheckItem_Style1.Enabled = true;
                barCheckItem_Style2.Enabled = true;
                barCheckItem_Style3.Enabled = false;
                barCheckItem_Style4.Enabled = false;   
            }
            // The check marks are then synced to the config's saved choice. SelectMenuStyle
            // ignores Enabled, so a disabled item can still be shown checked.
            SelectMenuStyle(customerConfig.GridStyle.StyleMenuSelected);
        }

        /// <summary>
        /// 查看数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem_ExtractData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The item is disabled before the event runs, and this handler never re-enables it;
            // EnableExtractDataMenue(true) turns it back on.
            EnableExtractDataMenue(false);
            if (EventExtraData != null)
            {
                EventExtraData();
                // EventCustomerConfigChanged fires only when EventExtraData is set, and only after it
                // has returned.
                if (EventCustomerConfigChanged != null)
                    EventCustomerConfigChanged();
            }
        }

        public void EnableExtractDataMenue(bool p)
        {
            // Changes only the Enabled state of the extract-data item.
            this.barButtonItem_ExtractData.Enabled = p;
        }

        public void RefreshGridWithFocusedRow(CustomerConfig custConf, int rowHandle)
        {
            // UseGridStyle runs first, so the focus applies to the layout it has just selected.
            UseGridStyle(custConf);
            // A negative rowHandle, such as -1, skips focusing. Otherwise only the view of the
            // current style is focused.
            if (rowHandle >= 0)
            {
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        viewS1.FocusedRowHandle = rowHandle;
                        break;
                    case EnumGridStyle.S2:
                        viewS2.FocusedRowHandle = rowHandle;
                        break;
                    case EnumGridStyle.M1:
                        viewM1.FocusedRowHandle = rowHandle;
                        break;
                    case EnumGridStyle.M2:
                        viewM2.FocusedRowHandle = rowHandle;
                        break;
                    case EnumGridStyle.M3:
                        viewM3.FocusedRowHandle = rowHandle;
                        break;
                    case EnumGridStyle.M4:
                        viewM4.FocusedRowHandle = rowHandle;
                        break;
                    default:
                        break;
                }
            }
        }

        public void UseGridStyle(CustomerConfig custConf)
        {
            // Adopts the config's GridStyle before switching, so later style clicks update this
            // value.
            GridStyle = custConf.GridStyle;
            // With no query data, the demo layout of the chosen style is shown and the method
            // returns before BestFitColumns. With data, the real layout is built and the columns
            // are fitted afterwards.
            if (custConf.QueryData == null)
            {
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        // Setting child index 0 in TBCStyle brings the style's page to the front
                        // of the z-order; every branch selects its page this way.
                        this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                        UseDemoS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                        UseDemoS2(custConf);
                        break;
                    case EnumGridStyle.M1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                        UseDemoM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                        UseDemoM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                        UseDemoM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                        UseDemoM4(custConf);
                        break;
                    default:
                        break;
                }
                return;
            }
            else
            {
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                        UseS1(custConf);
                        break;
                    case EnumGridStyle.S2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                        UseS2(custConf);
                        break;
                    case EnumGridStyle.M1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                        UseM1(custConf);
                        break;
                    case EnumGridStyle.M2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                        UseM2(custConf);
                        break;
                    case EnumGridStyle.M3:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                        UseM3(custConf);
                        break;
                    case EnumGridStyle.M4:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                        UseM4(custConf);
                        break;
                    default:
                        break;
                }
            }
            // Reached only when QueryData is set.
            BestFitColumns(custConf);
        }

        public void ChangeGridStyle(CustomerConfig custConf)
        {
            // Unlike UseGridStyle, this method rebuilds a layout only when the config's per-style
            // NeedChange flag is set. Switching back to a style whose flag is clear just brings
            // its page forward.
            List<Stock> stocks = custConf.StocksAdatper.Stocks;
            List<Indicator> indicators = custConf.IndicatorAdapter.Indicators;
            // Without stocks or without indicators, the demo layout is used even when QueryData is
            // set. For example, 3 stocks and 0 indicators take this branch.
            if(stocks.Count ==0 || indicators.Count ==0)
            {
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                        if (custConf.DemoS1NeedChange)
                        {
                            UseDemoS1(custConf);
                        }
                        break;
                    case EnumGridStyle.S2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                        if (custConf.DemoS2NeedChange)
                        {
                            UseDemoS2(custConf);
                        }
                        break;
                    case EnumGridStyle.M1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                        if (custConf.DemoM1NeedChange)
                        {
                            UseDemoM1(custConf);
                        }
                        break;
                    case EnumGridStyle.M2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                        if (custConf.DemoM2NeedChange)
                        {
                            UseDemoM2(custConf);
                        }
                        break;
                    case EnumGridStyle.M3:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                        if (custConf.DemoM3NeedChange)
                        {
                            UseDemoM3(custConf);
                        }
                        break;
                    case EnumGridStyle.M4:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                        if (custConf.DemoM4NeedChange)
                        {
                            UseDemoM4(custConf);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Stocks and indicators exist but nothing has been queried, so demo layouts are
                // still used, each gated by its Demo...NeedChange flag.
                if (custConf.QueryData == null)
                {
                    switch (custConf.GridStyle.CurrentGridStyle)
                    {
                        case EnumGridStyle.S1:
                            this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                            if (custConf.DemoS1NeedChange)
                            {
                                UseDemoS1(custConf);
                            }
                            break;
                        case EnumGridStyle.S2:
                            this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                            if (custConf.DemoS2NeedChange)
                            {
                                UseDemoS2(custConf);
                            }
                            break;
                        case EnumGridStyle.M1:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                            if (custConf.DemoM1NeedChange)
                            {
                                UseDemoM1(custConf);
                            }
                            break;
                        case EnumGridStyle.M2:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                            if (custConf.DemoM2NeedChange)
                            {
                                UseDemoM2(custConf);
                            }
                            break;
                        case EnumGridStyle.M3:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                            if (custConf.DemoM3NeedChange)
                            {
                                UseDemoM3(custConf);
                            }
                            break;
                        case EnumGridStyle.M4:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                            if (custConf.DemoM4NeedChange)
                            {
                                UseDemoM4(custConf);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Real layouts are gated by the S1NeedChange to M4NeedChange flags.
                    switch (custConf.GridStyle.CurrentGridStyle)
                    {
                        case EnumGridStyle.S1:
                            this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                            if (custConf.S1NeedChange)
                            {
                                UseS1(custConf);
                            }
                            break;
                        case EnumGridStyle.S2:
                            this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                            if (custConf.S2NeedChange)
                            {
                                UseS2(custConf);
                            }
                            break;
                        case EnumGridStyle.M1:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                            if (custConf.M1NeedChange)
                            {
                                UseM1(custConf);
                            }
                            break;
                        case EnumGridStyle.M2:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                            if (custConf.M2NeedChange)
                            {
                                UseM2(custConf);
                            }
                            break;
                        case EnumGridStyle.M3:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                            if (custConf.M3NeedChange)
                            {
                                UseM3(custConf);
                            }
                            break;
                        case EnumGridStyle.M4:
                            this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                            if (custConf.M4NeedChange)
                            {
                                UseM4(custConf);
                            }
                            break;
                        default:
                            break;
                    }
                    // Columns are fitted after every real-data switch, whether or not the layout
                    // was rebuilt.
                    BestFitColumns(custConf);
                }
            }
        }

        public void AddDataToGrid(CustomerConfig custConf)
        {
            DataTable qData = custConf.QueryData;
            // A null table and an empty table are treated alike. QueryData is reset to null, so
            // later layout calls take the demo path, and nothing is bound; a query returning 0
            // rows therefore clears QueryData.
            if (qData == null || qData.Rows.Count == 0)
            {
                custConf.QueryData = null;
                return;
            }
            List<Indicator> indicators = custConf.IndicatorAdapter.Indicators;
            List<Stock> stocks = custConf.StocksAdatper.Stocks;
            // The periods are the checked dates of periodAddapter.
            List<DateTime> period = custConf.periodAddapter.CheckedDatePeriod;

            if (custConf.QueryData != null)
            {
                // Each style brings its page forward, then starts its FinancialCompareData builder
                // with BeginInvoke and returns at once; the matching CallBack method finishes the
                // work. The delegate itself is passed as the state object so the callback can call
                // EndInvoke on it. S styles receive the table, indicators and periods, and M
                // styles also receive stocks.
                switch (custConf.GridStyle.CurrentGridStyle)
                {
                    case EnumGridStyle.S1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS1, 0);
                        CreateDtS createDtDelegate = new CreateDtS(FinancialCompareData.CreateDtS1);
                        AsyncCallback carDtS = new AsyncCallback(CallBackS1);
                        createDtDelegate.BeginInvoke(qData, indicators, period, carDtS, createDtDelegate);
                        break;
                    case EnumGridStyle.S2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageS2, 0);
                        createDtDelegate = new CreateDtS(FinancialCompareData.CreateDtS2);
                        carDtS = new AsyncCallback(CallBackS2);
                        createDtDelegate.BeginInvoke(qData, indicators, period, carDtS, createDtDelegate);
                        break;
                    case EnumGridStyle.M1:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM1, 0);
                        CreateDtM createDtDelegate_M = new CreateDtM(FinancialCompareData.CreateDtM1);
                        AsyncCallback carDtM = new AsyncCallback(CallBackM1);
                        createDtDelegate_M.BeginInvoke(qData, indicators, stocks, period, carDtM,  createDtDelegate_M);
                        break;
                    case EnumGridStyle.M2:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM2, 0);
                        createDtDelegate_M = new CreateDtM(FinancialCompareData.CreateDtM2);
                        carDtM = new AsyncCallback(CallBackM2);
                        createDtDelegate_M.BeginInvoke(qData, indicators, stocks, period, carDtM, createDtDelegate_M);
                        break;
                    case EnumGridStyle.M3:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM3, 0);
                        createDtDelegate_M = new CreateDtM(FinancialCompareData.CreateDtM3);
                        carDtM = new AsyncCallback(CallBackM3);
                        createDtDelegate_M.BeginInvoke(qData, indicators, stocks, period, carDtM, createDtDelegate_M);
                        break;
                    case EnumGridStyle.M4:
                        this.TBCStyle.Controls.SetChildIndex(this.pageM4, 0);
                        createDtDelegate_M = new CreateDtM(FinancialCompareData.CreateDtM4);
                        carDtM = new AsyncCallback(CallBackM4);
                        createDtDelegate_M.BeginInvoke(qData, indicators, stocks, period, carDtM, createDtDelegate_M);
                        break;
                    default:
                        break;
                }
                
            }
        }

        private void CallBackS1(IAsyncResult ar)
        {
            // Runs on the thread that completed the asynchronous builder, not on the UI thread.
            // The delegate is recovered from AsyncState, and EndInvoke returns the built table or
            // rethrows any exception the builder threw.
            CreateDtS cds = (CreateDtS)ar.AsyncState;
            DataTable dtS = cds.EndInvoke(ar);
            // WinForms controls may only be touched on the UI thread, so binding is queued there
            // through the control's BeginInvoke, which returns without waiting.
            Action<DataTable> bindDelegate = BindDtS1;
            ((UserControl)this).BeginInvoke(bindDelegate, dtS);
        }
        /// <summary>
        /// Runs on the UI thread. It binds the finished table, sizes the columns to the new
        /// content, and only then raises EventGridBindComplete, so listeners see a grid that is already
        /// filled.
        /// </summary>
        private void BindDtS1(DataTable dt)
        {
            gridS1.DataSource = dt;
            viewS1.BestFitColumns();
            if (EventGridBindComplete != null)
            {
                EventGridBindComplete();
            }
        }

        /// <summary>
        /// Same hand-off for S2: ends the CreateDtS call and queues BindDtS2 on the UI thread.
        /// </summary>
        private void CallBackS2(IAsyncResult ar)
        {
            CreateDtS cds = (CreateDtS)ar.AsyncState;
            DataTable dtS = cds.EndInvoke(ar);
            Action<DataTable> bindDelegate = BindDtS2;
            ((UserControl)this).BeginInvoke(bindDelegate, dtS);
        }
        /// <summary>
        /// Binds S2's table, fits its columns, then raises EventGridBindComplete, in the same order
        /// as BindDtS1.
        /// </summary>
        private void BindDtS2(DataTable dt)
        {
            gridS2.DataSource = dt;
            viewS2.BestFitColumns();
            if (EventGridBindComplete != null)
            {
                EventGridBindComplete();
            }
        }

        /// <summary>
        /// For M1, ends the CreateDtM call started by AddDataToGrid and queues BindDtM1 on the UI
        /// thread.
        /// </summary>
        private void CallBackM1(IAsyncResult ar)
        {
            CreateDtM cds = (CreateDtM)ar.AsyncState;
            DataTable dtS = cds.EndInvoke(ar);
            Action<DataTable> bindDelegate = BindDtM1;
            ((UserControl)this).BeginInvoke(bindDelegate, dtS);
        }
        /// <summary>
        /// Binds M1's table, then fits its columns before notifying listeners.
        /// </summary>
        private void BindDtM1(DataTable dt)
        {
            gridM1.DataSource = dt;
            viewM1.BestFitColumns();
            if (EventGridBindComplete != null)
            {
                EventGridBindComplete();
            }
        }

        /// <summary>
        /// For M2, the same hand-off with CreateDtM, queuing BindDtM2.
        /// </summary>
        private void CallBackM2(IAsyncResult ar)
        {
            CreateDtM cds = (CreateDtM)ar.AsyncState;
            DataTable dtM = cds.EndInvoke(ar);
            Action<DataTable> bindDelegate = BindDtM2;
            ((UserControl)this).BeginInvoke(bindDelegate, dtM);
        }
        /// <summary>
        /// Binds M2's table, then fits its columns before raising EventGridBindComplete.
        /// </summary>
        private void BindDtM2(DataTable dt)
        {
            gridM2.DataSource = dt;
            viewM2.BestFitColumns();
            if (EventGridBindComplete != null)
            {
                EventGridBindComplete();
            }
        }

        /// <summary>
        /// For M3, ends the CreateDtM call and queues BindDtM3 on the UI thread, without waiting
        /// for it.
        /// </summary>
        private void CallBackM3(IAsyncResult ar)
        {
            CreateDtM cds = (CreateDtM)ar.AsyncState;
            DataTable dtM = cds.EndInvoke(ar);
            Action<DataTable> bindDelegate = BindDtM3;
            ((UserControl)this).BeginInvoke(bindDelegate, dtM);
        }
    }
}
