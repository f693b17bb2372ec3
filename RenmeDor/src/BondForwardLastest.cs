/*
 * Shows a grid of forward quotes fetched from the server. The user can filter rows by the codes
 * picked in the popup and switch between net-price, yield or combined column sets. Each reply
 * passes through BindData onto the control's thread and is kept whole in last_Source; its last row
 * becomes the date caption before the rest is bound. Quote-type changes, popup closes and new
 * replies all end in FilterLastData, which rebinds from a copy of last_Source. Load must run
 * first, because it builds the grid that every later step reads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using LanraVel;
using ZenraBex;

namespace RenmeDor
{
    public partial class BondForwardLastest : ThreadQueryClass
    {
        /// <summary>
        /// Holds the last non-empty reply, including its trailing date row. Callers copy it before
        /// removing that row, so the stored table stays whole.
        /// </summary>
        private DataTable last_Source = new DataTable();

        public BondForwardLastest()
        {
            InitializeComponent();
        }

        #region 事件响应

        private void BondForwardLastest_Load(object sender, EventArgs e)
        {
            this.Dock = DockStyle.Fill;
            panelControl1.Appearance.BackColor = Color.FromArgb(235, 236, 239);

            pcbTradeType_New.PopupClosed += new PopupControl.PopupCloseddelegate(pcbTradeType_NewPopupClosed);
            // Fills the trade-type popup. Its starting ValueString is the all-items value set in
            // the designer, so no filter applies at first.
            SetYuanQiCodes();

            string strNow = DateTime.Now.ToString("yyyy-MM-dd");
            string strFirstColumns = "^Column0|交易品种,Column1|债券代码,Column2|债券简称,@@{0}" +
                                     "^Column3|开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价,empty" + strNow;

            ucGridTableView_Lastest.GridShowIndicator = true;
            ucGridTableView_Lastest.GridColumnAutoWidth = true;
            ucGridTableView_Lastest.GridAllowSort = true;
            ucGridTableView_Lastest.NeedSetHAlignmentString = "开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价,Column11|开盘收益率,Column12|最高收益率,Column13|最低收益率,Column14|收盘收益率,Column15|加权平均收益率,Column16|前收盘收益率,Column17|前加权平均收益率";

            // The {0} placeholder is filled with today's date until a reply supplies the server's
            // date for the band caption.
            strFirstColumns = string.Format(strFirstColumns, strNow);
            ucGridTableView_Lastest.CreateGridControl(GridShowStyle.BandGridView, strFirstColumns, null);
            ucGridTableView_Lastest.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            SetLastFixedColumns(ucGridTableView_Lastest);

            GetData();

            ImmediatelyServer.CurrentQuery = this;
        }
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Columns whose caption contains (手) keep the grid's default text.
            if (e.Column.Caption.Contains("(手)")) return;
            float result = 0;

            // Any cell text that parses as a float is shown with four decimals and group
            // separators; for example, 101.5 becomes 101.5000.
            if (float.TryParse(e.CellValue.ToString(), out result))
            {
                e.DisplayText = result.ToString("N4");
            }

            // The MaxValue checks run last, so their "--" replaces the N4 text set above. They
            // compare against each constant's string form.
            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
        }
        public override void QueryData()
        {
            // Invoke runs GetData on the thread that owns this control and waits until it returns.
            this.Invoke(new QueryDataDelegate(GetData));
        }
        public void GetData()
        {
            string strCommand = "rpt name=Forward";
            // The resulting table is handed to BindData.
            Requestor.AsyncBindDataSource<DataTable>(strCommand, BindData, "Bond", null, null, null);
        }
        /// <summary>
        /// Index 0 selects the net-price columns 3–10, index 1 the yield columns 11–17, and index 2
        /// both sets. Any other index, such as -1 with nothing selected, gives an empty spec. The
        /// {0} placeholder is left for the caller's date.
        /// </summary>
        private string GetLastColumns()
        {
            string strFirstColumns = string.Empty;
            if (cmbQuoteType_New.SelectedIndex == 0)
            {
                strFirstColumns = "^Column0|交易品种,Column1|债券代码,Column2|债券简称,@@{0}^Column3|开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价,empty";
            }
            if (cmbQuoteType_New.SelectedIndex == 1)
            {
                strFirstColumns = "^Column0|交易品种,Column1|债券代码,Column2|债券简称,@@{0}^Column11|开盘收益率,Column12|最高收益率,Column13|最低收益率,Column14|最新收益率,Column15|加权平均收益率,Column16|前收盘收益率,Column17|前加权平均收益率,empty";
            }
            if (cmbQuoteType_New.SelectedIndex == 2)
            {
                strFirstColumns = "^Column0|交易品种,Column1|债券代码,Column2|债券简称,@@{0}^Column3|开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价," +
                                  "Column11|开盘收益率,Column12|最高收益率,Column13|最低收益率,Column14|最新收益率,Column15|加权平均收益率,Column16|前收盘收益率,Column17|前加权平均收益率,empty";
            }
            return strFirstColumns;
        }
        private void BindData(DataTable dtSource)
        {
            UpdateDataSource delUpdate = new UpdateDataSource(UpdateData);
            // UpdateData touches grid controls, so it is moved onto the control's thread.
            this.Invoke(delUpdate, new object[] { dtSource });
        }
        private void UpdateData(DataTable dtSource)
        {
            // A null or empty reply leaves last_Source and the grid unchanged.
            if (dtSource == null || dtSource.Rows.Count == 0)
            {
                return;
            }
            // The copy is stored before the date row is removed below, so last_Source still holds
            // that row when FilterLastData reads it.
            last_Source = dtSource.Copy();

            // The last row carries the date in its first cell and is not a quote. For example, a
            // 21-row reply binds 20 rows and captions band 0 with the 21st row's first value.
            string strDate = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
            dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);

            DataTable dt = ucGridTableView_Lastest.GridControl.DataSource as DataTable;
            // When the table already bound holds the same values and the same date caption, the
            // whole refresh is skipped.
            if (dt != null && dt.Rows.Count == dtSource.Rows.Count && dt.Columns.Count == dtSource.Columns.Count && IsSameAsBound(dt, dtSource, strDate))
            {
                return;
            }

            string columns = GetLastColumns();
            columns += strDate;

            BandedGridView gv = ucGridTableView_Lastest.GridView as BandedGridView;
            // IsSameAsBound compares the next reply's date against this caption.
            if (gv.Bands.Count > 0)
                gv.Bands[0].Caption = strDate;

            string key = "Column0";
            string key2 = "Column1";
            // The focused row is read before the source is replaced. Afterwards, the first row
            // matching its Column0 and Column1 values is focused again.
            DataRow nowRow = ucGridTableView_Lastest.GridView.GetDataRow(ucGridTableView_Lastest.GridView.FocusedRowHandle);

            if (nowRow != null)
            {
                string focus = nowRow[key].ToString();
                string focus2 = nowRow[key2].ToString();

                ucGridTableView_Lastest.GridControl.DataSource = dtSource;
                ucGridTableView_Lastest.GridControl.RefreshDataSource();

                for (int i = 0; i < ucGridTableView_Lastest.GridView.RowCount; i++)
                {
                    DataRow tempRow = ucGridTableView_Lastest.GridView.GetDataRow(i);
                    if (tempRow[key].ToString() == focus && tempRow[key2].ToString() == focus2)
                    {
                        ucGridTableView_Lastest.GridView.FocusedRowHandle = i;
                        break;
                    }
                }
            }
            else
            {
                ucGridTableView_Lastest.GridControl.DataSource = dtSource;
                ucGridTableView_Lastest.GridControl.RefreshDataSource();
            }

            // Rebinds from a fresh copy of last_Source and reapplies the trade-type filter, so the
            // popup choice holds across every refresh.
            FilterLastData(false);
        }
        private void cmbQuoteType_New_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A quote-type change rebuilds the second band's columns, whereas closing the popup
            // only rebinds and refilters.
            FilterLastData(true);
        }
        private void pcbTradeType_NewPopupClosed()
        {
            FilterLastData(false);
        }

        #endregion

        #region 私有方法

        private void FilterLastData(bool isUpdateColumn)
        {
            // Working on a copy keeps the date row in last_Source for later calls. Before any
            // reply arrives, the copy is empty and today's date is used.
            DataTable dtLastSource = last_Source.Copy();

            string strDate = string.Empty;
            if (dtLastSource.Rows.Count == 0)
            {
                strDate = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                strDate = dtLastSource.Rows[dtLastSource.Rows.Count - 1][0].ToString();
                dtLastSource.Rows.RemoveAt(dtLastSource.Rows.Count - 1);
            }

            string strFirstColumns = GetLastColumns();
            strFirstColumns = string.Format(strFirstColumns, strDate);

            ucGridTableView_Lastest.GridColumnAutoWidth = true;

            if (isUpdateColumn)
            {
                // The third argument is true only when both column sets are shown.
                RefreshColumnsAndDataSource(ucGridTableView_Lastest, strFirstColumns, cmbQuoteType_New.SelectedIndex == 2, dtLastSource);
            }
            else
            {
                ucGridTableView_Lastest.GridControl.DataSource = dtLastSource;
                ucGridTableView_Lastest.GridControl.RefreshDataSource();
            }

            string strData = pcbTradeType_New.ValueString;
            if (strData != "全部")
            {
                // ValueString goes directly into an in-list criterion on the first grid column.
                // The all-items value clears that column's filter instead.
                ucGridTableView_Lastest.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column0] in (" + strData + ")");
            }
            else
            {
                ucGridTableView_Lastest.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
        }
        private void RefreshColumnsAndDataSource(UCGridTableView ucGridTableView, string bandsAndColumns, bool isColumnAutoWidth, DataTable dt)
        {
            // A throwaway grid is built from the spec only to obtain band 1's column definitions.
            UCGridTableView ucGridTableView_New = new UCGridTableView();
            ucGridTableView_New.CreateGridControl(GridShowStyle.BandGridView, bandsAndColumns, null);

            BandedGridView gv_Old = ucGridTableView.GridView as BandedGridView;
            BandedGridView gv_New = ucGridTableView_New.GridView as BandedGridView;

            // Both grids must have exactly two bands; otherwise the old columns stay as they are.
            if (gv_Old.Bands.Count != 2 || gv_New.Bands.Count != 2)
                return;
            // When both column sets are shown, auto width is turned off so the new columns keep
            // the width of 120 set below. Otherwise, columns are fitted to the view.
            if (isColumnAutoWidth == true)
            {
                gv_Old.OptionsView.ColumnAutoWidth = false;
            }
            else
            {
                gv_Old.OptionsView.ColumnAutoWidth = true;
            }
            // Every column past band 0's count is removed, which relies on band 0's columns coming
            // first in Columns. For example, with 3 identity columns and 8 price columns, iCount
            // is 3 and RemoveAt(3) runs eight times.
            int iCount = gv_Old.Bands[0].Columns.Count;

            while (iCount < gv_Old.Columns.Count)
            {
                gv_Old.Columns.RemoveAt(iCount);
            }
            // Only caption and field name are copied, and each new column is attached to band 1 of
            // the existing view.
            foreach (BandedGridColumn col in gv_New.Bands[1].Columns)
            {
                BandedGridColumn gridCol = new BandedGridColumn();
                gridCol.Caption = col.Caption;
                gridCol.FieldName = col.FieldName;

                if (gv_Old.OptionsView.ColumnAutoWidth == false)
                {
                    gridCol.Width = 120;
                }
                gridCol.Visible = true;
                gridCol.OwnerBand = gv_Old.Bands[1];
                gv_Old.Columns.Add(gridCol);
            }
            ucGridTableView.GridColumnAutoWidth = false;
            // Each newly added column gets width 120, a centred header and right-aligned cell
            // text.
            for (int i = iCount; i < gv_Old.Columns.Count; i++)
            {
                gv_Old.Columns[i].Width = 120;
                gv_Old.Columns[i].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gv_Old.Columns[i].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            }
        }
        private bool IsSameAsBound(DataTable dt, DataTable dtSource, string strDate)
        {
            BandedGridView gv = ucGridTableView_Lastest.GridView as BandedGridView;
            // A different date caption counts as new data even when the values match. With no view
            // or no bands, only the values are compared through CommonHelper.SameValues.
            if (gv != null && gv.Bands.Count > 0 && gv.Bands[0].Caption != strDate)
                return false;
            return CommonHelper.SameValues(dt, dtSource);
        }
        private void SetLastFixedColumns(UCGridTableView ucGridTableView)
        {
            BandedGridView gv = ucGridTableView.GridView as BandedGridView;
            // Sets the three identity columns to width 120, but only when the view has more than
            // two columns.
            if (gv != null && gv.Columns.Count > 2)
            {
                gv.Columns[0].Width = 120;
                gv.Columns[1].Width = 120;
                gv.Columns[2].Width = 120;
            }
        }
        private void SetYuanQiCodes()
        {
            // Builds an ID/PID tree for the popup: one root row with ID 0 and PID -1, and each
            // code as a child whose PID 0 points to that root.
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("PID");
            dt.Columns.Add("EMCODE");
            // EMCODE is the primary key, so Rows.Find skips any code already added.
            dt.PrimaryKey = new[] { dt.Columns["EMCODE"] };

            DataRow tempDr1 = dt.NewRow();
            tempDr1["ID"] = "0";
            tempDr1["PID"] = "-1";
            tempDr1["EMCODE"] = "全部";
            dt.Rows.Add(tempDr1);

            string[] codes = { "BFD0007", "BFD0014", "BFD0021", "BFD1M", "BFD2M", "BFD3M", "BFD4M", "BFD6M", "BFD9M", "BFD1Y" };
            foreach (string yuanqiCode in codes)
            {
                if (dt.Rows.Find(yuanqiCode) == null)
                {
                    DataRow tempDr = dt.NewRow();
                    tempDr["ID"] = yuanqiCode;
                    tempDr["PID"] = "0";
                    tempDr["EMCODE"] = yuanqiCode;
                    dt.Rows.Add(tempDr);
                }
            }

            pcbTradeType_New.SetData(dt);
        }

        #endregion
    }
}
