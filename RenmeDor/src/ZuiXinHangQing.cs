/*
 * Shows bond quotes in a DevExpress banded grid, in one of two layouts chosen by CashBondType:
 * latest quotes or intraday quotes. On load it builds the grid from a header string, sends a "rpt"
 * command through Requestor, and registers with ImmediatelyServer so that later pushes re-run the
 * same request. Each reply arrives on a worker thread and is marshalled to the UI thread. There
 * the trailer row becomes the band caption, the grid is rebound, the focused row is restored, and
 * every client-side filter is reapplied. The toolbar popups, the guarantee combo and the bond-code
 * box filter rows locally through column FilterInfo, while the more-filter dialog changes the
 * server command itself. A detail pane below the grid follows the bond code of the focused row.
 */
using CyriTo;
using TorroVan;
using TorroVan.BlockDetails;
using LanraVel;
using DraviNix;
using PriroVel;
using PriroVel.Data;
using ZenraBex;
using DevExpress.XtraGrid.Views.BandedGrid;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using EmGraph;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data;

namespace RenmeDor
{
    /// <summary>
    /// Implementing ISecurityCallBack lets the security assistant opened from the bond-code box
    /// return its choice through SecurityCallBack. QueryData overrides the ThreadQueryClass hook,
    /// and Dispose clears the isThreadContinueWork flag inherited from that class.
    /// </summary>
    public class ZuiXinHangQing : ThreadQueryClass, PriroVel.ISecurityCallBack
    {
        #region 常量定义
        /// <summary>
        /// 最新行情表头列，{0}表示业务日期  
        /// </summary>
        private const string zuiXinHangqing = "^Column0|债券代码,Column1|债券简称,Column2|剩余年限,@@{0}^Column3|最新净价,Column4|最新收益率,Column5|成交量(万元),Column6|净价涨跌幅(%),Column7|收益率涨跌幅(%),Column8|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,Column16|前加权平均净价,Column17|前加权平均收益率,Column18|票面利率/参考利率(%),Column19|债券评级,Column20|主体评级,Column21|债券类型,Column22|息票类别,Column23|担保方式,empty";

        /// <summary>
        /// 日内行情表头列，{0}表示业务日期  
        /// </summary>
        private const string riNeiHangqing = "^Column0|债券代码,Column1|债券简称,Column2|剩余年限,Column3|时间,@@{0}^Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|票面利率/参考利率(%),Column12|债券评级,Column13|主体评级,Column14|债券类型,Column15|息票类别,Column16|担保方式,empty";

        /// <summary>
        /// The captions are matched by substring against this whole string, so any column whose
        /// caption appears in it is hidden. The hidden columns stay filterable from the toolbar
        /// popups.
        /// </summary>
        private const string hiddenColumns = "Column14|债券类型,Column15|息票类别,Column16|担保方式";

        #endregion 常量定义

        #region 私有字段
        /// <summary>
        /// Holds the last accepted more-filter dialog so that the next dialog can be seeded from it
        /// through SetData. It is null until a dialog is first accepted, is disposed when replaced,
        /// and is disposed again in Dispose.
        /// </summary>
        MoreFilterForm _moreFilterForm;
        /// <summary>
        /// Holds the joined fragments from the more-filter dialog. GetData puts this text into the
        /// {0} slot of _cmd, and an empty value adds no server-side condition.
        /// </summary>
        private string moreFilterString = string.Empty;
        /// <summary>
        /// Holds the command template chosen in Load according to the type. Its {0} receives
        /// moreFilterString on every request.
        /// </summary>
        string _cmd = string.Empty;
        /// <summary>
        /// Starts as one of the two header constants and, once Load has formatted it with the date,
        /// is passed to CreateGridControl.
        /// </summary>
        string _headerString = string.Empty;
        /// <summary>
        /// Fixed in the constructor. It selects the header, the command, the filter column indexes,
        /// the way focus is restored and the log text.
        /// </summary>
        CashBondType _cashBondType;
        /// <summary>
        /// Created in Load and placed in the lower split panel. The focus handlers and UpdateData
        /// set its codes and refresh it, and the filter methods set its empty-grid flag.
        /// </summary>
        DetailForCashBond detailForCashBond;
        #endregion 私有字段

        /// <summary>
        /// Each read asks ServiceHelper for the IApp service again instead of keeping a copy.
        /// </summary>
        public IApp App
        {
            get { return ServiceHelper.GetService<IApp>(); }
        }

        /// <summary>
        /// InitializeComponent must run first, because the four popups it creates are wired here.
        /// All four popups route to FilterDataBySelectType, so closing any one of them reapplies
        /// every popup filter and the guarantee filter together. The button starts with the same
        /// image region that btn_MoreFilter_Click restores when the filter string is empty.
        /// </summary>
        public ZuiXinHangQing(CashBondType cashBondType)
        {
            InitializeComponent();
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            _cashBondType = cashBondType;
            this.btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(464, 16), new System.Drawing.Size(16, 16));
            this.pcXiPiaoLeiBie.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataBySelectType);
            this.pcZhaiQuanPingJi.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataBySelectType);
            this.pcZhaiQuanLeiXing.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataBySelectType);
            this.pcZhuTiPingJi.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataBySelectType);
        }

        /// <summary>
        /// The order of steps matters here. The designer leaves ucGridTableView1.GridView null, so
        /// the draw, focus and key handlers, the sort and HiddenColumn can only run after
        /// CreateGridControl. The first request is then sent, and only after that does the control
        /// register for pushes.
        /// </summary>
        private void ZuiXinHangQing_Load(object sender, EventArgs e)
        {
            panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);

            #region 汇总详情
            detailForCashBond = new DetailForCashBond(_cashBondType);
            this.splitContainerControl1.Panel2.Controls.Add(detailForCashBond);
            #endregion

            // Fills the popups before any filter pass can read their ValueString.
            BindPopups();
            #region 判断表头
            // Any other CashBondType leaves _headerString and _cmd empty.
            switch (_cashBondType)
            {
                case CashBondType.ZuiXinHangQing:
                    _headerString = zuiXinHangqing;
                    // {0} takes the filter fragment from the wider filter dialog; if it is empty,
                    // GetData trims the trailing space.
                    _cmd = "rpt name=BondMarket {0}"; break;
                case CashBondType.RiNeiHangQing:
                    _headerString = riNeiHangqing;
                    ucGridTableView1.GridColumnAutoWidth = true;
                    _cmd = "rpt name=BondMarketDetail {0}";
                    break;
            }
            // The date is local-machine time and is used only until the first reply replaces the
            // band caption.
            string businesDate = DateTime.Now.ToString("yyyy-MM-dd");
            // Replaces the {0} after @@ with a date such as yyyy-MM-dd, so this date becomes the
            // initial band caption.
            _headerString = string.Format(_headerString, businesDate);
            #endregion

            // This runs for both types, so it overrides the auto width set for intraday above.
            ucGridTableView1.GridColumnAutoWidth = false;
            // Because auto width is off, every column starts 120 pixels wide.
            ucGridTableView1.GridColumnWidth = 120;
            ucGridTableView1.GridAllowSort = true;
            ucGridTableView1.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n"
                + "单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n"
                + "回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n"
                + "正回购方首次成交金额(元),\r\n"
                + "到期还款金额(元),回购利息(元),总损益(元)\r\n"
                + "最新收益率 ,最新净价 成交收益率,\r\n"
                + "收益率差(%),价差 面额(万元),\r\n"
                + "卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n"
                + "前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n"
                + "买入信息,全价差额\r\n"
                + "净价差额,收益率差(BP),买卖价差\r\n"
                + "券面总额(万元),收益率,卖出信息\r\n"
                + "净价,全价,收益率(%),最近成交\r\n"
                + "票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n"
                + "加权平均收益率,麦考利久期\r\n"
                + "开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n"
                + "票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n"
                + "成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n"
                + "中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n"
                + "发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n"
                + "期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\n"
                + "col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\n"
                + "col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n"
                + "|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
            ucGridTableView1.GridShowIndicator = true;
            // Builds a banded view from _headerString. From this point GridView and the column
            // collection exist.
            ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, _headerString, null);
            // Every cell drawn passes through GridView_CustomDrawCell, which changes only
            // DisplayText and leaves the bound value as it is.
            ucGridTableView1.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);

            if (_cashBondType == CashBondType.RiNeiHangQing)
            {
                // Intraday rows are shown newest first by time (Column3).
                ucGridTableView1.GridView.SortInfo.Add(ucGridTableView1.GridView.Columns["Column3"], DevExpress.Data.ColumnSortOrder.Descending);
            }

            // This subscription is the one that the arrow-key handlers remove and add back.
            ucGridTableView1.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            ucGridTableView1.GridView.KeyDown += new KeyEventHandler(GridView_KeyDown);
            ucGridTableView1.GridView.KeyUp += new KeyEventHandler(GridView_KeyUp);
            // Runs after the grid is built, since the columns only exist from then on.
            HiddenColumn();

            // The first load is requested directly; setting CurrentQuery afterwards lets server
            // pushes call QueryData.
            GetData();

            ImmediatelyServer.CurrentQuery = this;
        }

        /// <summary>
        /// Works on text: each rule tests CellValue.ToString() and may overwrite what an earlier
        /// rule set. For example, the cell value 101.5 passes TryParse and is shown as 101.5000. A
        /// DBNull value gives an empty string, fails every parse and keeps the grid's default text.
        /// N4 follows the current culture, so 12345 shows with group separators and four decimals.
        /// </summary>
        void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            double doubleValue = 0;
            // Every numeric cell, including codes made only of digits, is shown with four
            // decimals.
            if (double.TryParse(e.CellValue.ToString(), out doubleValue))
            {
                e.DisplayText = doubleValue.ToString("N4");
            }

            // A maximum float or double value marks a missing value and is shown as "--"; this
            // check comes after the number formatting so that it wins.
            if (e.CellValue.ToString() == float.MaxValue.ToString() || e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }

            // A date column whose value is numeric first gets the N4 text, which this branch then
            // replaces only if DateTime.TryParse also succeeds.
            if (e.Column.Caption.Contains("日期"))
            {
                DateTime date = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out date))
                {
                    // A date in year 2079 marks no date and is shown as "--".
                    if (date.Year == 2079)
                    {
                        e.DisplayText = "--";
                    }
                    else
                    {
                        e.DisplayText = date.ToString("yyyy-MM-dd");
                    }
                }
                // Date columns return here, so a caption containing both "日期" and "时间" is
                // formatted only as a date.
                return;
            }

            // Intraday Column3 is the time column, so its values show as hours, minutes and
            // seconds without the date part.
            if (e.Column.Caption.Contains("时间"))
            {
                DateTime time = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out time))
                {
                    e.DisplayText = time.ToString("HH:mm:ss");
                }
            }
        }

        void GridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Key values 38 and 40 are the Up and Down arrows. KeyDown unhooks the focus handler
            // while an arrow key is held, so auto-repeat does not reload the detail pane for every
            // row passed; this re-adds it on release. Each handler is added or removed once per
            // press, which keeps them in pairs.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                ucGridTableView1.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            }

            // The detail pane is refreshed once here for whichever row has focus when any key is
            // released, since row changes during the press were not handled.
            FocusedRowChangedEventArgs args = new FocusedRowChangedEventArgs(0, ucGridTableView1.GridView.FocusedRowHandle);
            // The handler reads only FocusedRowHandle, so the 0 passed as the previous handle has
            // no effect.
            GridView_FocusedRowChanged(sender, args);
        }

        void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Auto-repeat raises KeyDown many times, but removing a delegate that is no longer
                // attached does nothing. At most one subscription is removed, and the single add
                // in KeyUp restores it.
                ucGridTableView1.GridView.FocusedRowChanged -= new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            }
        }

        /// <summary>
        /// GetDataRow returns null for a handle that does not point to a data row, for example when
        /// the grid is empty. In that case the current code is cleared and the history code is left
        /// unchanged. RefreshData runs in both cases.
        /// </summary>
        void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DataRow row = ucGridTableView1.GridView.GetDataRow(e.FocusedRowHandle);
            if (row == null)
            {
                detailForCashBond.CurrentEmCode = string.Empty;
            }
            else
            {
                // The previous code is kept before the new one is set, so the detail pane has both
                // values when it refreshes.
                detailForCashBond.HistroyEmCode = detailForCashBond.CurrentEmCode;
                // The bond code is read from column 0 by position, which relies on Column0 being
                // first in both header layouts.
                detailForCashBond.CurrentEmCode = row[0].ToString();
            }
            detailForCashBond.RefreshData();
        }

        /// <summary>
        /// 初始化状态时隐藏列
        /// </summary>
        private void HiddenColumn()
        {
            // Only ever sets Visible to false, so running it again never shows a column.
            foreach (GridColumn column in ucGridTableView1.GridGetColumns())
            {
                if (hiddenColumns.Contains(column.Caption))
                {
                    column.Visible = false;
                }
            }
        }

        /// <summary>
        /// If the dialog is cancelled, the new dialog is disposed and the previous dialog, the
        /// filter string and the icon all stay as they were. Any other result replaces the kept
        /// dialog and rebuilds moreFilterString from its five fragments. For example, Ignore with a
        /// non-empty result stores the new string but sends no query, so the new condition reaches
        /// the server only with the next push. Ignore with an empty result only restores the idle
        /// icon.
        /// </summary>
        private void btn_MoreFilter_Click(object sender, EventArgs e)
        {
            MoreFilterForm moreFilterForm = new MoreFilterForm(_cashBondType);
            moreFilterForm.ShowInTaskbar = false;
            // On the first open nothing has been accepted yet, so null is passed.
            moreFilterForm.SetData(_moreFilterForm);
            DialogResult dg = moreFilterForm.ShowDialog();
            if (dg == DialogResult.Cancel)
            {
                moreFilterForm.Dispose();
                return;
            }
            // The dialog is kept so that its choices fill the next dialog through SetData; the old
            // one is disposed once replaced.
            if (_moreFilterForm != null)
            {
                _moreFilterForm.Dispose();
            }
            _moreFilterForm = moreFilterForm;
            moreFilterString = string.Empty;
            string year = moreFilterForm.Years;
            string issure = moreFilterForm.Issures;
            string __date = moreFilterForm.Dates;
            string duration = moreFilterForm.Durations;
            string trade = moreFilterForm.Trades;

            // The fragments are joined with no separator, so each one must carry its own leading
            // space.
            moreFilterString = year + issure + __date + duration + trade;

            _moreFilterForm = moreFilterForm;
            // Any result except Ignore re-queries and shows the active-filter
            // icon; an empty filter string then switches back to the idle icon.
            if (dg != DialogResult.Ignore)
            {
                this.btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(480, 16), new System.Drawing.Size(16, 16));
                // This call is made on the UI thread, where Control.Invoke runs GetData directly
                // before returning.
                QueryData();
            }
            if (string.IsNullOrEmpty(moreFilterString))
            {
                this.btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(464, 16), new System.Drawing.Size(16, 16));
            }
        }

        /// <summary>
        /// A change of guarantee choice reapplies all popup filters as well, just as closing a
        /// popup does.
        /// </summary>
        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterDataBySelectType();
        }

        /// <summary>
        /// Types other than the two listed apply no filter.
        /// </summary>
        private void FilterDataBySelectType()
        {
            switch(_cashBondType)
            {
                case CashBondType.ZuiXinHangQing:
                    FilterForZuiXinHangQing();
                    break;

                case CashBondType.RiNeiHangQing:
                    FilterForRiNeiHangQing();
                    break;
            }
        }

        /// <summary>
        /// Each toolbar control sets the FilterInfo of one column. The grid combines the column
        /// filters, so a row has to pass all of them. The text 全部 clears that column's filter; any
        /// other ValueString becomes an in-list. For example, a popup value of 'AAA','AA+' gives
        /// [Column19] in ('AAA','AA+').
        /// </summary>
        private void FilterForZuiXinHangQing()
        {
            // The latest-quotes layout has 24 data columns (Column0 to Column23). Filtering is
            // skipped until the grid is built, because the fixed indexes below would be out of
            // range.
            if(ucGridTableView1.GridGetColumns().Count<24)
            {
                return;
            }
            #region 息票类型
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                // Column indexes match the numbers in zuiXinHangqing: 22 is the coupon type, 19
                // the bond rating, 21 the bond type and 23 the guarantee. The issuer rating is
                // looked up by name instead. Changing the header string means changing these
                // indexes too.
                ucGridTableView1.GridGetColumns()[22].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                // ValueString is put straight inside the "in ( )" list, so the popup has to return
                // it already quoted and comma separated.
                ucGridTableView1.GridGetColumns()[22].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column22] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            #endregion

            #region 债券评级
            if (pcZhaiQuanPingJi.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()[19].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[19].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column19] in (" + pcZhaiQuanPingJi.ValueString + ")");
            }
            #endregion

            #region 债券类型
            if (pcZhaiQuanLeiXing.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()[21].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[21].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column21] in (" + pcZhaiQuanLeiXing.ValueString + ")");
            }
            #endregion

            #region 主体评级
            if (pcZhuTiPingJi.ValueString == "全部")
            {
                // Looks the column up by name instead of position, so this filter still finds
                // Column20 if the column order changes.
                ucGridTableView1.GridGetColumns()["Column20"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["Column20"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column20] in (" + pcZhuTiPingJi.ValueString + ")");
            }
            #endregion

            #region 担保方式
            // Combo index 1 means secured and is matched to '1'; index 2 means unsecured and is
            // matched to '0'. Any other index leaves the filter unchanged.
            if (cmbDanBao.SelectedIndex == 0)
            {
                ucGridTableView1.GridGetColumns()[23].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else if (cmbDanBao.SelectedIndex == 1)
            {
                ucGridTableView1.GridGetColumns()[23].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column23] in ('1')");
            }
            else if (cmbDanBao.SelectedIndex == 2)
            {
                ucGridTableView1.GridGetColumns()[23].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column23] in ('0')");
            }
            #endregion

            // The flag is set from the rows that remain after filtering, so the detail pane can
            // tell when the main grid shows nothing.
            detailForCashBond.isNODataInMainGridView = ucGridTableView1.GridView.RowCount == 0 ? true : false;
        }

        /// <summary>
        /// Follows the same steps as FilterForZuiXinHangQing, using the indexes of the intraday
        /// layout.
        /// </summary>
        private void FilterForRiNeiHangQing()
        {
            #region 息票类型
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                // Indexes follow riNeiHangqing, which has an extra time column: 15 is the coupon
                // type, 12 the bond rating, 14 the bond type, 13 the issuer rating and 16 the
                // guarantee.
                ucGridTableView1.GridGetColumns()[15].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[15].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column15] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            #endregion

            #region 债券评级
            if (pcZhaiQuanPingJi.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()[12].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[12].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column12] in (" + pcZhaiQuanPingJi.ValueString + ")");
            }
            #endregion

            #region 债券类型
            if (pcZhaiQuanLeiXing.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()[14].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[14].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column14] in (" + pcZhaiQuanLeiXing.ValueString + ")");
            }
            #endregion

            #region 主体评级
            if (pcZhuTiPingJi.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()[13].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[13].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column13] in (" + pcZhuTiPingJi.ValueString + ")");
            }
            #endregion

            #region 担保方式
            if (cmbDanBao.SelectedIndex == 0)
            {
                ucGridTableView1.GridGetColumns()[16].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else if (cmbDanBao.SelectedIndex == 1)
            {
                ucGridTableView1.GridGetColumns()[16].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column16] in ('1')");
            }
            else if (cmbDanBao.SelectedIndex == 2)
            {
                ucGridTableView1.GridGetColumns()[16].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column16] in ('0')");
            }
            #endregion

            // The intraday layout also reports an empty filtered grid to the detail pane.
            detailForCashBond.isNODataInMainGridView = ucGridTableView1.GridView.RowCount == 0 ? true : false;
        }

        /// <summary>
        /// 接收到服务器主推时调用
        /// </summary>
        public override void QueryData()
        {
            // Server pushes arrive off the UI thread, so the request is marshalled onto the
            // control's thread.
            base.Invoke(new QueryDataDelegate(GetData));            
        }
        
        /// <summary>
        /// 请求数据
        /// </summary>
        private void GetData()
        {
            
            // For the latest layout with no extra filter this gives "rpt name=BondMarket ", which
            // Trim reduces to "rpt name=BondMarket". A fragment starting with a space leaves two
            // spaces after the report name, and the replace below turns them into one.
            string cmd = string.Format(_cmd, moreFilterString);
            cmd = cmd.Trim();
            // Only one pass is made, so runs of three or more spaces are not fully collapsed.
            cmd = cmd.Replace("  ", " ");//替换两个空格为一个空格
            if(_cashBondType == CashBondType.ZuiXinHangQing)
            {
                LogWriter.Write("银行间现券", "最新行情查询:" + cmd, LogScope.Normal);
            }
            else
            {
                LogWriter.Write("银行间现券", "日内行情查询:" + cmd, LogScope.Normal);
            }
            // The reply comes back later through BindData.
            Requestor.AsyncBindDataSource<DataTable>(cmd, BindData, "Bond");
        }

        /// <summary>   
        /// 将查询结果与DataGridView绑定   
        /// </summary>   
        /// <param name="dtSource">包含将要与控件绑定的数据的数据表</param>  
        private void BindData(DataTable dtSource)
        {
            // Control.Invoke makes the worker thread wait until UpdateData has finished.
            UpdateDataSource updateDataSourceDelegate = new UpdateDataSource(UpdateData);
            // The async reply comes back on a worker thread, and grid changes must run on the UI
            // thread.
            base.Invoke(updateDataSourceDelegate, new object[] { dtSource });
        }

        /// <summary>
        /// Binds a new reply while keeping the user's context. The band caption is taken from the
        /// trailer row, the focused row is found again after rebinding, and the code and popup
        /// filters are applied once more. A null or empty reply only writes a log line, so the grid
        /// keeps its last data.
        /// </summary>
        private void UpdateData(DataTable dtSource)
        {
            // If the reply is empty, the current grid contents are kept unchanged.
            if(dtSource == null || dtSource.Rows.Count == 0)
            {
                if(_cashBondType == CashBondType.ZuiXinHangQing)
                {
                LogWriter.Write("银行间现券", "最新行情返回绑定数据为空", LogScope.Normal);
                }
                else
                {
                LogWriter.Write("银行间现券", "日内行情返回绑定数据为空", LogScope.Normal);
                }
                return;
            }
            if (_cashBondType == CashBondType.ZuiXinHangQing)
            {
                LogWriter.Write("银行间现券", "最新行情返回绑定数据", LogScope.Normal);
            }
            else
            {
                LogWriter.Write("银行间现券", "日内行情返回绑定数据", LogScope.Normal);
            }
            if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
            {
                // The server appends one trailer row after the quote rows; its first column is
                // taken as the business date for the top band caption and the row is then removed
                // so it never shows in the grid. A reply holding only that trailer therefore binds
                // an empty table.
                string date = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                BandedGridView bandedView = ucGridTableView1.GridView as BandedGridView;
                if (bandedView != null && bandedView.Bands.Count > 0)
                {
                    bandedView.Bands[0].Caption = date;
                }
                dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                //保持选中的行还是选中状态
                if(_cashBondType == CashBondType.RiNeiHangQing)
                {
                    string emCodeColumn = "Column0";
                    string datetimeColumn = "Column3";
                    // The focused row is read from the data still bound, before the new table
                    // replaces it.
                    DataRow row = ucGridTableView1.GridView.GetDataRow(ucGridTableView1.GridView.FocusedRowHandle);
                    if (row != null)
                    {
                        string emCode = row[emCodeColumn].ToString();
                        string datetime = row[datetimeColumn].ToString();

                        // The detail pane is refreshed for the previously focused bond before the
                        // rebind. Unlike GridView_FocusedRowChanged, this leaves HistroyEmCode
                        // untouched.
                        detailForCashBond.CurrentEmCode = emCode;
                        detailForCashBond.RefreshData();

                        DataTable sourceTable = ucGridTableView1.GridControl.DataSource as DataTable;
                        // Only the table already bound is not bound again; a push with the same
                        // row and column counts but new values rebinds the grid.
                        if (sourceTable != null && object.ReferenceEquals(sourceTable, dtSource))
                        {
                            return;
                        }

                        ucGridTableView1.GridControl.DataSource = dtSource;
                        ucGridTableView1.GridControl.RefreshDataSource();
                        // Rebinding resets focus, so the previous selection is found again by bond
                        // code plus time; intraday rows repeat a bond code, so the time is needed
                        // to pick the same trade. If no row matches, focus stays where the grid
                        // puts it.
                        for (int i = 0; i < ucGridTableView1.GridView.RowCount; i++)
                        {
                            DataRow rowSource = ucGridTableView1.GridView.GetDataRow(i);
                            if (rowSource != null && rowSource[emCodeColumn] != null && rowSource[datetimeColumn] != null)
                            {
                                if (rowSource[emCodeColumn].ToString() == emCode && rowSource[datetimeColumn].ToString() == datetime)
                                {
                                    // Setting FocusedRowHandle raises FocusedRowChanged when focus
                                    // actually moves, and that handler refreshes the detail pane
                                    // again.
                                    ucGridTableView1.GridView.FocusedRowHandle = i;
                                    break;
                                }
                            }

                        }
                    }
                    else
                    {
                        ucGridTableView1.GridControl.DataSource = dtSource;
                        ucGridTableView1.GridControl.RefreshDataSource();
                    }
                }
                else
                {
                    string emCodeColumn = "Column0";
                    // The latest layout has no reference check, so every reply is rebound.
                    DataRow row = ucGridTableView1.GridView.GetDataRow(ucGridTableView1.GridView.FocusedRowHandle);
                    if (row != null)
                    {
                        string emCode = row[emCodeColumn].ToString();

                        ucGridTableView1.GridControl.DataSource = dtSource;
                        ucGridTableView1.GridControl.RefreshDataSource();
                        // Latest quotes hold one row per bond, so the bond code alone is enough to
                        // restore the focused row after rebinding.
                        for (int i = 0; i < ucGridTableView1.GridView.RowCount; i++)
                        {
                            DataRow rowSource = ucGridTableView1.GridView.GetDataRow(i);
                            // Compares only the bond code. The first matching row gets focus, and
                            // if none matches the focus stays where the rebind left it.
                            if (rowSource[emCodeColumn].ToString() == emCode)
                            {
                                ucGridTableView1.GridView.FocusedRowHandle = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no focused row there is nothing to restore, so the table is simply
                        // bound.
                        ucGridTableView1.GridControl.DataSource = dtSource;
                        ucGridTableView1.GridControl.RefreshDataSource();
                    }
                }

                // The bond code and popup filters are applied again after every rebind so that
                // pushed data keeps the user's current filters and the detail pane's empty flag is
                // refreshed.
                if (!string.IsNullOrEmpty(buttonBondCode.Text))
                {
                    FilterDataByBondCode(buttonBondCode.Text);
                }

                FilterDataBySelectType();
            }
        }
        #region 弹出菜单
        /// <summary>
        /// Loads each popup from a shared CashBond table. The value selected in a popup is later
        /// read back as ValueString by the filter methods.
        /// </summary>
        private void BindPopups()
        {
            pcXiPiaoLeiBie.SetData(CashBond.XipiaoleibieDataTable);
            pcZhaiQuanPingJi.SetData(CashBond.ZhaiquanpingjiDataTable);
            pcZhaiQuanLeiXing.SetData(CashBond.ZhaiquanleixingDataTable);
            pcZhuTiPingJi.SetData(CashBond.ZhutipingjiDataTable);
        }
        #endregion

        #region 快速选券助手
        /// <summary>
        /// Every edit opens the security assistant with the current text. Clearing the box also
        /// removes the code filter. The caret is then moved to the end with nothing selected, so
        /// the next keystroke adds to the text instead of replacing it.
        /// </summary>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            SecuAsstAPI.Show(buttonBondCode, this, this, SecuAsstBlockType.区间固定收益);
            if(string.IsNullOrEmpty(buttonBondCode.Text))
            {
                FilterDataByBondCode(string.Empty);
            }
            buttonBondCode.SelectionLength = 0;
            buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }

        public void SecurityCallBack(Security security)
        {
            
            // The handler is detached while the code is set from code, so setting it does not
            // reopen the security assistant.
            buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
            buttonBondCode.Text = security.EmCode;
            buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
            // The filter is applied at once. Because the handler was detached, the empty-text
            // branch of buttonBondCode_EditValueChanged does not run either.
            FilterDataByBondCode(buttonBondCode.Text);
        }

        /// <summary>
        /// Passes each key to the security assistant. A failure there is logged and not thrown
        /// again, so the editor still handles the key.
        /// </summary>
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var aa = CyriTo.ServiceHelper.GetService<IApp>();
                SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情","获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Opens the manual import dialog for bonds. Only the first imported row is used, and its
        /// SECURITYCODE is applied as the code filter in the same way as SecurityCallBack. The
        /// dialog is disposed whatever its result.
        /// </summary>
        private void buttonBondCode_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ImportByManual dlg = new ImportByManual();
            dlg.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.债券;
            dlg.ShowInTaskbar = false;
            dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (dlg.OImportByManualControl.CurrentSectorView != null)
                {
                    DataTable dt = dlg.OImportByManualControl.CurrentSectorView.ToTable();
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        string emCode = dt.Rows[0]["SECURITYCODE"].ToString();
                        string emName = dt.Rows[0]["SECURITYSHORTNAME"].ToString();
                        buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                        buttonBondCode.Text =emCode;
                        buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
                        FilterDataByBondCode(buttonBondCode.Text);
                    }
                }
            }
            dlg.Dispose();
        }

        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            // This assignment goes through buttonBondCode_EditValueChanged, which is attached, so
            // the assistant is shown and the empty text clears the code filter.
            buttonBondCode.Text = string.Empty;
        }
        #endregion
        #region 方法
        /// <summary>
        /// 根据输入框中的信息筛选数据
        /// </summary>
        private void FilterDataByBondCode(string emCode)
        {
            if (string.IsNullOrEmpty(emCode))
            {
                ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
                return;
            }
            // The code is quoted inside the filter text without escaping.
            ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column0] in ('" + emCode + "')");
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// Disposes the kept dialog, the detail pane and every designer control one by one, then
        /// the components container and the base class. All of this runs inside one try block, so
        /// an exception stops the rest of the sequence.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Background work is stopped before the child controls are disposed.
            isThreadContinueWork = false;
            try
            {
                if (null != _moreFilterForm)
                {
                    _moreFilterForm.Dispose();
                    _moreFilterForm = null;
                }

                #region 汇总详情
                if (detailForCashBond != null)
                {
                    detailForCashBond.Dispose();
                    detailForCashBond = null;
                }
                #endregion

                if (null != panelControl1)
                    panelControl1.Dispose();
                if (null != buttonBondCode)
                    buttonBondCode.Dispose();
                if (null != btn_MoreFilter)
                    btn_MoreFilter.Dispose();
                if (null != pcZhaiQuanPingJi)
                    pcZhaiQuanPingJi.Dispose();
                if (null != labelControl3)
                    labelControl3.Dispose();
                if (null != pcZhuTiPingJi)
                    pcZhuTiPingJi.Dispose();
                if (null != pcXiPiaoLeiBie)
                    pcXiPiaoLeiBie.Dispose();
                if (null != labelControl4)
                    labelControl4.Dispose();
                if (null != labelControl6)
                    labelControl6.Dispose();
                if (null != labelControl2)
                    labelControl2.Dispose();
                if (null != pcZhaiQuanLeiXing)
                    pcZhaiQuanLeiXing.Dispose();
                if (null != labelControl1)
                    labelControl1.Dispose();
                if (null != splitContainerControl1)
                    splitContainerControl1.Dispose();
                if (null != ucGridTableView1)
                    ucGridTableView1.Dispose();
                if (null != cmbDanBao)
                    cmbDanBao.Dispose();
                if (null != labelControl5)
                    labelControl5.Dispose();

                // Exceptions during teardown are logged and not thrown again, which means
                // base.Dispose can be skipped if an earlier call fails.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch(Exception ex)
            {
                LogWriter.Write("债券","初始化错误："+ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>

        /// Required method for Designer support - do not modify

        /// the contents of this method with the code editor.

        /// </summary>

        private void InitializeComponent()
        {
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridTableView1 = new UCGridTableView();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cmbDanBao = new DevExpress.XtraEditors.ComboBoxEdit();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.btn_MoreFilter = new DevExpress.XtraEditors.SimpleButton();
            this.pcZhaiQuanPingJi = new RenmeDor.PopupControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.pcZhuTiPingJi = new RenmeDor.PopupControl();
            this.pcXiPiaoLeiBie = new RenmeDor.PopupControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.pcZhaiQuanLeiXing = new RenmeDor.PopupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 25);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridTableView1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1181, 551);
            this.splitContainerControl1.SplitterPosition = 329;
            this.splitContainerControl1.TabIndex = 3;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new System.Drawing.Size(1181, 329);
            this.ucGridTableView1.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.cmbDanBao);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.btn_MoreFilter);
            this.panelControl1.Controls.Add(this.pcZhaiQuanPingJi);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.pcZhuTiPingJi);
            this.panelControl1.Controls.Add(this.pcXiPiaoLeiBie);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1181, 25);
            this.panelControl1.TabIndex = 2;
            // 
            // cmbDanBao
            // 
            this.cmbDanBao.EditValue = "全部";
            this.cmbDanBao.Location = new System.Drawing.Point(843, 3);
            this.cmbDanBao.Name = "cmbDanBao";
            this.cmbDanBao.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDanBao.Properties.Items.AddRange(new object[] {
            "全部",
            "有担保",
            "无担保"});
            this.cmbDanBao.Size = new System.Drawing.Size(86, 20);
            this.cmbDanBao.TabIndex = 10;
            this.cmbDanBao.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(699, 3);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.Click += new System.EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Size = new System.Drawing.Size(86, 20);
            this.buttonBondCode.TabIndex = 9;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // btn_MoreFilter
            // 
            this.btn_MoreFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleRight;
            this.btn_MoreFilter.Location = new System.Drawing.Point(937, 2);
            this.btn_MoreFilter.Name = "btn_MoreFilter";
            this.btn_MoreFilter.Size = new System.Drawing.Size(84, 21);
            this.btn_MoreFilter.TabIndex = 7;
            this.btn_MoreFilter.Text = "更多筛选";
            this.btn_MoreFilter.Click += new System.EventHandler(this.btn_MoreFilter_Click);
            // 
            // pcZhaiQuanPingJi
            // 
            this.pcZhaiQuanPingJi.DefaultText = null;
            this.pcZhaiQuanPingJi.Location = new System.Drawing.Point(376, 3);
            this.pcZhaiQuanPingJi.Name = "pcZhaiQuanPingJi";
            this.pcZhaiQuanPingJi.Size = new System.Drawing.Size(103, 19);
            this.pcZhaiQuanPingJi.TabIndex = 5;
            this.pcZhaiQuanPingJi.ValueString = "全部";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(327, 6);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "债券评级";
            // 
            // pcZhuTiPingJi
            // 
            this.pcZhuTiPingJi.DefaultText = null;
            this.pcZhuTiPingJi.Location = new System.Drawing.Point(537, 3);
            this.pcZhuTiPingJi.Name = "pcZhuTiPingJi";
            this.pcZhuTiPingJi.Size = new System.Drawing.Size(103, 19);
            this.pcZhuTiPingJi.TabIndex = 3;
            this.pcZhuTiPingJi.ValueString = "全部";
            // 
            // pcXiPiaoLeiBie
            // 
            this.pcXiPiaoLeiBie.DefaultText = null;
            this.pcXiPiaoLeiBie.Location = new System.Drawing.Point(215, 3);
            this.pcXiPiaoLeiBie.Name = "pcXiPiaoLeiBie";
            this.pcXiPiaoLeiBie.Size = new System.Drawing.Size(103, 19);
            this.pcXiPiaoLeiBie.TabIndex = 3;
            this.pcXiPiaoLeiBie.ValueString = "全部";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(488, 6);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "主体评级";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(793, 6);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "担保方式";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(649, 6);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "债券代码";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(165, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "息票类别";
            // 
            // pcZhaiQuanLeiXing
            // 
            this.pcZhaiQuanLeiXing.DefaultText = null;
            this.pcZhaiQuanLeiXing.Location = new System.Drawing.Point(56, 3);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new System.Drawing.Size(103, 19);
            this.pcZhaiQuanLeiXing.TabIndex = 1;
            this.pcZhaiQuanLeiXing.ValueString = "全部";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "债券类型";
            // 
            // ZuiXinHangQing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "ZuiXinHangQing";
            this.Size = new System.Drawing.Size(1181, 576);
            this.Load += new System.EventHandler(this.ZuiXinHangQing_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    
        #endregion
        #endregion

        #region 私有字段
        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and the check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.SimpleButton btn_MoreFilter;
        /// <summary>
        /// Like the other three popups, its designer ValueString is 全部, so filter passes made
        /// before any selection clear the column filter.
        /// </summary>
        private PopupControl pcZhaiQuanPingJi;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private PopupControl pcZhuTiPingJi;
        private PopupControl pcXiPiaoLeiBie;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private PopupControl pcZhaiQuanLeiXing;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        /// <summary>
        /// The designer sets GridControl and GridView to null. They become usable only after
        /// CreateGridControl runs in Load.
        /// </summary>
        private UCGridTableView ucGridTableView1;
        /// <summary>
        /// The designer adds the items in the order 全部, 有担保, 无担保. That gives the SelectedIndex
        /// values 0, 1 and 2 that both filter methods test for.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbDanBao;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        #endregion
    }
}
