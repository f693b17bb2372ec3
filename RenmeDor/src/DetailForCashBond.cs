/*
 * Implements a tabbed bond-detail control that shows one grid per tab and fills it from
 * asynchronous "rpt" report queries for the bond code in CurrentEmCode. On Load, the CashBondType
 * passed to the constructor picks which tabs exist and fills two 1-based dictionaries: the header
 * layout and the query template for each tab position. Selecting a tab creates that tab's grid on
 * first use, then requests data. RefreshData re-requests data for the current tab. Results come
 * back through BindDataFor, which marshals to the UI thread and drops replies meant for a grid
 * that is no longer selected. UpdateData then rebinds the grid, sets band captions from a trailing
 * summary row, and restores the focused row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using System.Data;
using DevExpress.XtraGrid.Views.BandedGrid;
using SolveZa;
using CyriTo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;

namespace RenmeDor
{
    /// <summary>
    /// 读秒数据用户控件
    /// </summary>
    public class DetailForCashBond : XtraUserControl
    {
        /// <summary>
        /// The tab captions double as keys. SetSortColumns, UpdateData and the header/width rules
        /// compare SelectedTabPage.Text against these constants, so a tab's behaviour follows its
        /// caption, not its position.
        /// </summary>
        private const string JinRiBaoJiaMingXi = "今日报价明细";
        private const string ZuiXinHangQing = "最新行情";
        private const string RiNeiHangQing = "日内行情";
        private const string JinYiYueLiShiBaoJia = "近一月历史报价";
        private const string JinYiYueRiHangQing = "近一月日行情";
        private const string JinYiYueRiNeiHangQing = "近一月日内行情";
        /// <summary>
        /// Maps tab position (SelectedTabPageIndex + 1) to a query template with {0}=bond code,
        /// {1}=start date and {2}=end date. It must stay in step with the tab order added by the
        /// AddControlFor… method in use.
        /// </summary>
        private Dictionary<int, string> _cmdsDic = new Dictionary<int, string>();
        /// <summary>
        /// Maps the same 1-based tab position to the header layout passed to CreateGridControl. Its
        /// field names ("time", "date", "Column3", …) are the column names later used by
        /// SetSortColumns and UpdateData.
        /// </summary>
        private Dictionary<int, string> _headersDic = new Dictionary<int, string>();
        /// <summary>
        /// Chosen at construction and read only in DetailForCashBond_Load to decide which tab set
        /// and dictionaries to build.
        /// </summary>
        private CashBondType _cashBondType;
        /// <summary>
        /// Set whenever a query is issued or data is cleared. BindDataFor compares against it to
        /// reject late replies, and UpdateData writes only into this grid.
        /// </summary>
        private UCGridTableView _selectedUCGridTableView;   //当前选中tabpage对应的表格对象
        public string HistroyEmCode = string.Empty;   //上次tabpage选中时对应的emcode
        public string CurrentEmCode = string.Empty;  //当前点击的债券代码
        /// <summary>
        /// When true, UpdateData empties the grid even if the reply has rows, so linked detail
        /// grids clear when the main grid has nothing.
        /// </summary>
        public bool isNODataInMainGridView = false; //主体表格是否无数据,若无数据联动其他表格也清空
        private System.ComponentModel.IContainer components;
        private CyriTo.EMTabControl xtraTabControl1;
        private CyriTo.EMTabPage xtraTabPage1;
        private CyriTo.EMTabPage xtraTabPage2;


        /// <summary>
        /// The designer pages are removed here so that Load can build the tab set that fits
        /// cashBondType. Docking fills the host.
        /// </summary>
        public DetailForCashBond(CashBondType cashBondType)
        {
            InitializeComponent();
            this._cashBondType = cashBondType;
            this.Dock = DockStyle.Fill;
            this.xtraTabControl1.TabPages.Clear();
        }

        /// <summary>
        /// 全局刷新
        /// </summary>
        public void RefreshData()
        {
            // With no bond code selected, the current grid is emptied instead of querying.
            if (string.IsNullOrEmpty(CurrentEmCode))
            {
                ClearData();
                return;
            }

            // Tab positions are 0-based, but the dictionaries are keyed from 1. For example, under
            // ShanBianBaoJia the first tab (index 0) uses key 1, which is the BondMarket query.
            int index = this.xtraTabControl1.SelectedTabPageIndex + 1;
            string query = string.Empty;
            string start, end;
            // Both dates use yyyyMMdd. The start date is the same calendar day one month earlier,
            // giving the window that the history queries fill into {1} and {2}.
            start = DateTime.Now.AddMonths(-1).ToString("yyyyMMdd");
            end = DateTime.Now.ToString("yyyyMMdd");
            _cmdsDic.TryGetValue(index, out query);

            // Each tab holds a single UCGridTableView as its first child, created on first
            // selection or on Load.
            _selectedUCGridTableView = this.xtraTabControl1.SelectedTabPage.Controls[0] as UCGridTableView;
            // Templates with only {0} ignore the extra date arguments, so the same three arguments
            // suit every query.
            query = string.Format(query, CurrentEmCode, start, end);

            // Empties the grid when no query exists for this tab position.
            if (string.IsNullOrEmpty(query) || string.IsNullOrEmpty(CurrentEmCode))
            {
                _selectedUCGridTableView.GridControl.DataSource = null;
                _selectedUCGridTableView.GridControl.RefreshDataSource();
                return;
            }
            //请求服务器数据
            UCGridTableView target = _selectedUCGridTableView;
            // The target grid is captured now so that the callback can tell whether the user has
            // since moved to another tab. The reply is routed through BindDataFor.
            ZenraBex.Requestor.AsyncBindDataSource<DataTable>(query, dt => BindDataFor(target, dt), "Bond", null, null, null);
        }
        
        //清空数据
        private void ClearData()
        {
            // Re-reads the selected tab's grid so that later replies, checked against this field,
            // bind only here.
            _selectedUCGridTableView = this.xtraTabControl1.SelectedTabPage.Controls[0] as UCGridTableView;
            if (_selectedUCGridTableView == null)
            {
                return;
            }
            _selectedUCGridTableView.GridControl.DataSource = null;
            _selectedUCGridTableView.GridControl.RefreshDataSource();
        }

        /// <summary>
        /// 读秒数据载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailForCashBond_Load(object sender, EventArgs e)
        {
            // Load may rebuild from scratch, so both dictionaries and the tabs are reset first.
            // The AddControlFor… methods depend on this, because Dictionary.Add would throw on a
            // repeated key.
            _cmdsDic.Clear();
            _headersDic.Clear();
            xtraTabControl1.TabPages.Clear();
            // The history-only types add no tabs. The Count check below then skips grid creation,
            // leaving the control empty.
            switch (_cashBondType)
            {
                case CashBondType.ZuiYouBaoJia:
                    AddControlForZuiYouBaojiaAndCMD();
                    break;
                case CashBondType.ShanBianBaoJia:
                    AddControlForShanBianBaoJiaAndCMD();
                    break;
                case CashBondType.ZuiXinHangQing:
                    AddControlForZuiXiHangQingAndCMD();
                    break;
                case CashBondType.RiNeiHangQing:
                    AddControlForRiNeiHangQingAndCMD();
                    break;
                case CashBondType.LiShiBaoJia:
                    break;
                case CashBondType.LiShHangQing:
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    break;
                default:
                    break;
            }

            // The first tab's grid is built eagerly here. Later tabs get theirs lazily in
            // xtraTabControl1_TabPageSelectionChanged.
            xtraTabControl1.SelectedTabPageIndex = 0;

            // The grid set-up here repeats the one in the selection handler, including the
            // alignment caption list. The exceptions are that the header is taken from key 1 and
            // there is no "empty" band check, so changes usually need to be made in both places.
            if (xtraTabControl1.TabPages.Count > 0 && xtraTabControl1.TabPages[0].Controls.Count == 0)
            {
                UCGridTableView ucgridtableview = new UCGridTableView();
                ucgridtableview.GridAllowSort = true;
                ucgridtableview.GridShowIndicator = true;

                //转为手的数据全部靠左
                ucgridtableview.NeedSetHAlignmentString = @"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益
回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,
正回购方首次成交金额(元),
到期还款金额(元),回购利息(元),总损益(元)
最新收益率 ,最新净价 成交收益率,
收益率差(%),价差 面额(万元),
卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,
前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)
买入信息,全价差额
净价差额,收益率差(BP),买卖价差
券面总额(万元),收益率,卖出信息
净价,全价,收益率(%),最近成交
票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,
加权平均收益率,麦考利久期
开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，
票面利率/参考利率(%),净价价差 收益率价差(bp)，
成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，
中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,
发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,
期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),
col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),
col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),
|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";

                ucgridtableview.Dock = DockStyle.Fill;
                ucgridtableview.GridColumnAutoWidth = true;

                string strHeader = string.Empty;
                // Key 1 matches tab 0, which is the tab selected just above.
                _headersDic.TryGetValue(1, out strHeader);

                // For the two live-market captions, today's date (yyyy-MM-dd) is appended to the
                // end of the header text before the grid is built.
                if (xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.ZuiXinHangQing || xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.RiNeiHangQing)
                {
                    string sss = DateTime.Now.ToString("yyyy-MM-dd");
                    strHeader += sss;
                }

                // These two captions have many columns, so auto-width is turned off and each
                // column gets a fixed width of 120.
                if (xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.ZuiXinHangQing || xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.JinYiYueRiHangQing)
                {
                    ucgridtableview.GridColumnAutoWidth = false;
                    ucgridtableview.GridColumnWidth = 120;
                }

                ucgridtableview.CreateGridControl(GridShowStyle.BandGridView, strHeader, null);
                // All grids share one cell formatter, so placeholders and number and date formats
                // look the same on every tab.
                ucgridtableview.GridView.CustomDrawCell += GridView_CustomDrawCell;
                this.xtraTabControl1.TabPages[0].Controls.Add(ucgridtableview);

                string caption = xtraTabControl1.SelectedTabPage.Text;
                // Sorting needs the grid's columns to exist, so it runs only after
                // CreateGridControl.
                SetSortColumns(ucgridtableview, caption);
            }
            // The handler is attached after the first grid is built, so selection changes made
            // during set-up above do not trigger a second grid creation.
            xtraTabControl1.TabPageSelectionChanged += new EMTabPageChangedHandler(xtraTabControl1_TabPageSelectionChanged);
            if (xtraTabControl1.TabPages.Count > 0)
            {
                xtraTabControl1.SelectedTabPage = xtraTabControl1.TabPages[0];
            }
        }

        //绘制方法
        private void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Nulls and empty strings show as "--" and skip all later formatting.
            if (e.CellValue == null || e.CellValue.ToString() == string.Empty)
            {
                e.DisplayText = "--";
                return;
            }

            // Columns whose caption contains "(手)" keep their raw text and get none of the number
            // or date formatting below.
            if (e.Column.Caption.Contains("(手)"))
            {
               //转手的数据不格式化
               return;
            }

            // Any value that parses as a number is shown with four decimals in the current
            // culture. For example, 3.5 becomes "3.5000".
            double f = 0d;
            if (double.TryParse(e.CellValue.ToString(), out f))
            {
                e.DisplayText = f.ToString("N4");
            }

            // A value whose text equals float.MaxValue or double.MaxValue shows "--", overriding
            // the N4 text set just above.
            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }

            if (e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }


            // Date and time formatting runs last and can replace the numeric text. The choice is
            // made by caption substring, with "日期" checked before "时间".
            if (e.Column.Caption.Contains("日期"))
            {
                DateTime dt = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out dt))
                {
                    // Dates in year 2079 are shown as "--" instead of a date.
                    if (dt.Year == 2079)
                    {
                        e.DisplayText = "--";
                        return;
                    }

                    e.DisplayText = dt.ToString("yyyy-MM-dd");
                }
            }
            else if (e.Column.Caption.Contains("时间"))
            {
                DateTime dt = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out dt))
                {
                    e.DisplayText = dt.ToString("HH:mm:ss");
                }
            }        
        }


        /// <summary>
        /// 最优报价添加控件和命令
        /// </summary>
        private void AddControlForZuiYouBaojiaAndCMD()
        {
            // Builds the full six-tab set. The tab order fixes the dictionary keys: header key n
            // and command key n both belong to the nth tab.
            this.xtraTabControl1.TabPages.Clear();
            this._cmdsDic.Clear();
            this._headersDic.Clear();

            EMTabPage xtpage1 = new EMTabPage(DetailForCashBond.JinRiBaoJiaMingXi);
            EMTabPage xtpage2 = new EMTabPage(DetailForCashBond.ZuiXinHangQing);
            EMTabPage xtpage3 = new EMTabPage(DetailForCashBond.RiNeiHangQing);
            EMTabPage xtpage4 = new EMTabPage(DetailForCashBond.JinYiYueLiShiBaoJia);
            EMTabPage xtpage5 = new EMTabPage(DetailForCashBond.JinYiYueRiHangQing);
            EMTabPage xtpage6 = new EMTabPage(DetailForCashBond.JinYiYueRiNeiHangQing);

            this.xtraTabControl1.TabPages.AddRange(new EMTabPage[] { xtpage1, xtpage2, xtpage3, xtpage4, xtpage5, xtpage6 });

            // Each header is a sequence of field|caption pairs with "^" between groups. Headers
            // ending in "empty" make the selection handler hide the band row.
            this._headersDic.Add(1, @"^emCode|债券代码,time|报价时间,今日报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^,sellInitiator|报价方,sellSpeed|速度,sellAmount|面额(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出");
            this._headersDic.Add(2, "^Column0|债券代码,Column1|债券简称,Column3|最新净价,Column4|最新收益率,Column5|成交量(万元),Column6|净价涨跌幅(%),Column7|收益率涨跌幅(%),Column8|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,");
            this._headersDic.Add(3, "^Column0|债券代码,Column1|债券简称,Column3|时间,Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,");
            this._headersDic.Add(4, "^emCode|债券代码,date|报价日期,time|报价时间,历史报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^sellInitiator|报价方,sellSpeed|速度,sellAmount|面总(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出");
            this._headersDic.Add(5, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,empty");
            this._headersDic.Add(6, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|时间,Column5|成交净价,Column6|成交收益率,Column7|累计成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,empty");


            // Template 1 requests the columns named in the query, which are the same field names
            // as header 1. The three history templates take the one-month window.
            this._cmdsDic.Add(1, @"rpt name=DoubleBid emCode={0} columns=emCode,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm");
            this._cmdsDic.Add(2, @"rpt name=BondMarket emCode={0}");
            this._cmdsDic.Add(3, @"rpt name=BondMarketDetail emCode={0}");
            this._cmdsDic.Add(4, @"rpt name=BidHistory emCode={0} startDate={1} endDate={2} columns=emCode,date,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm");
            this._cmdsDic.Add(5, @"rpt name=BondMarketHistory emCode={0} startDate={1} endDate={2}");
            this._cmdsDic.Add(6, @"rpt name=BondMarketHistory type=1 emCode={0} startDate={1} endDate={2}");
        }

        /// <summary>
        /// 闪变报价添加控件和命令
        /// </summary>
        private void AddControlForShanBianBaoJiaAndCMD()
        {
            // This set has no JinRiBaoJiaMingXi tab, so every key shifts down by one compared with
            // the six-tab layout: key 1 is now the BondMarket query.
            this.xtraTabControl1.TabPages.Clear();

            this._headersDic.Clear();

            EMTabPage xtpage2 = new EMTabPage(DetailForCashBond.ZuiXinHangQing);
            EMTabPage xtpage3 = new EMTabPage(DetailForCashBond.RiNeiHangQing);
            EMTabPage xtpage4 = new EMTabPage(DetailForCashBond.JinYiYueLiShiBaoJia);
            EMTabPage xtpage5 = new EMTabPage(DetailForCashBond.JinYiYueRiHangQing);
            EMTabPage xtpage6 = new EMTabPage(DetailForCashBond.JinYiYueRiNeiHangQing);

            this.xtraTabControl1.TabPages.AddRange(new EMTabPage[] { xtpage2, xtpage3, xtpage4, xtpage5, xtpage6 });

            this._headersDic.Add(1, "^Column0|债券代码,Column1|债券简称,Column3|最新净价,Column4|最新收益率,Column5|成交量(万元),Column6|净价涨跌幅(%),Column7|收益率涨跌幅(%),Column8|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,");
            this._headersDic.Add(2, "^Column0|债券代码,Column1|债券简称,Column3|时间,Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,");
            this._headersDic.Add(3, "^emCode|债券代码,date|报价日期,time|报价时间,历史报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^sellInitiator|报价方,sellSpeed|速度,sellAmount|面总(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出");
            this._headersDic.Add(4, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,empty");
            this._headersDic.Add(5, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|时间,Column5|成交净价,Column6|成交收益率,Column7|累计成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,empty");


            // Only safe because Load has already cleared _cmdsDic. Adding key 1 to a non-empty
            // dictionary would throw.
            this._cmdsDic.Add(1, @"rpt name=BondMarket emCode={0}");
            this._cmdsDic.Add(2, @"rpt name=BondMarketDetail emCode={0}");
            this._cmdsDic.Add(3, @"rpt name=BidHistory emCode={0} startDate={1} endDate={2} columns=emCode,date,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm");
            this._cmdsDic.Add(4, @"rpt name=BondMarketHistory emCode={0} startDate={1} endDate={2}");
            this._cmdsDic.Add(5, @"rpt name=BondMarketHistory type=1 emCode={0} startDate={1} endDate={2}");
        }

        /// <summary>
        ///最新报价添加控件和命令
        /// </summary>
        private void AddControlForZuiXiHangQingAndCMD()
        {
            // This set drops the ZuiXinHangQing tab. Key 2 is therefore the intraday RiNeiHangQing
            // tab with the BondMarketDetail query, and keys 3–5 are the one-month tabs.
            this.xtraTabControl1.TabPages.Clear();

            EMTabPage xtpage1 = new EMTabPage(DetailForCashBond.JinRiBaoJiaMingXi);
            EMTabPage xtpage3 = new EMTabPage(DetailForCashBond.RiNeiHangQing);
            EMTabPage xtpage4 = new EMTabPage(DetailForCashBond.JinYiYueLiShiBaoJia);
            EMTabPage xtpage5 = new EMTabPage(DetailForCashBond.JinYiYueRiHangQing);
            EMTabPage xtpage6 = new EMTabPage(DetailForCashBond.JinYiYueRiNeiHangQing);

            this.xtraTabControl1.TabPages.AddRange(new EMTabPage[] { xtpage1, xtpage3, xtpage4, xtpage5, xtpage6 });

            this._headersDic.Add(1, "^emCode|债券代码,time|报价时间,今日报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^,sellInitiator|报价方,sellSpeed|速度,sellAmount|面额(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出");
            this._headersDic.Add(2, "^Column0|债券代码,Column1|债券简称,Column3|时间,Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,");
            this._headersDic.Add(3, "^emCode|债券代码,date|报价日期,time|报价时间,历史报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^sellInitiator|报价方,sellSpeed|速度,sellAmount|面总(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出");
            this._headersDic.Add(4, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,empty");
            this._headersDic.Add(5, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|时间,Column5|成交净价,Column6|成交收益率,Column7|累计成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,empty");


            // These templates must stay aligned with the five tabs above. Load has cleared the
            // dictionaries beforehand.
            this._cmdsDic.Add(1, @"rpt name=DoubleBid emCode={0} columns=emCode,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm");
            this._cmdsDic.Add(2, @"rpt name=BondMarketDetail emCode={0}");
            this._cmdsDic.Add(3, @"rpt name=BidHistory emCode={0} startDate={1} endDate={2} columns=emCode,date,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm");
            this._cmdsDic.Add(4, @"rpt name=BondMarketHistory emCode={0} startDate={1} endDate={2}");
            this._cmdsDic.Add(5, @"rpt name=BondMarketHistory type=1 emCode={0} startDate={1} endDate={2}");
        }
        
        /// <summary>
        /// 日内行情添加控件和命令
        /// </summary>
        private void AddControlForRiNeiHangQingAndCMD()
        {
            // The same six tabs, headers and commands as the ZuiYouBaoJia layout, rebuilt after
            // clearing the tabs.
            this.xtraTabControl1.TabPages.Clear();

            EMTabPage xtpage1 = new EMTabPage(DetailForCashBond.JinRiBaoJiaMingXi);
            EMTabPage xtpage2 = new EMTabPage(DetailForCashBond.ZuiXinHangQing);
            EMTabPage xtpage3 = new EMTabPage(DetailForCashBond.RiNeiHangQing);
            EMTabPage xtpage4 = new EMTabPage(DetailForCashBond.JinYiYueLiShiBaoJia);
            EMTabPage xtpage5 = new EMTabPage(DetailForCashBond.JinYiYueRiHangQing);
            EMTabPage xtpage6 = new EMTabPage(DetailForCashBond.JinYiYueRiNeiHangQing);

            this.xtraTabControl1.TabPages.AddRange(new EMTabPage[] { xtpage1, xtpage2, xtpage3, xtpage4, xtpage5, xtpage6 });

            this._headersDic.Add(1, "^emCode|债券代码,time|报价时间,今日报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^,sellInitiator|报价方,sellSpeed|速度,sellAmount|面额(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出");
            this._headersDic.Add(2, "^Column0|债券代码,Column1|债券简称,Column3|最新净价,Column4|最新收益率,Column5|成交量(万元),Column6|净价涨跌幅(%),Column7|收益率涨跌幅(%),Column8|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,");
            this._headersDic.Add(3, "^Column0|债券代码,Column1|债券简称,Column3|时间,Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,");
            this._headersDic.Add(4, "^emCode|债券代码,date|报价日期,time|报价时间,历史报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^sellInitiator|报价方,sellSpeed|速度,sellAmount|面总(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出");
            this._headersDic.Add(5, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,empty");
            this._headersDic.Add(6, "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|时间,Column5|成交净价,Column6|成交收益率,Column7|累计成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,empty");

            this._cmdsDic.Add(1, @"rpt name=DoubleBid emCode={0} columns=emCode,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm");
            this._cmdsDic.Add(2, @"rpt name=BondMarket emCode={0}");
            this._cmdsDic.Add(3, @"rpt name=BondMarketDetail emCode={0}");
            this._cmdsDic.Add(4, @"rpt name=BidHistory emCode={0} startDate={1} endDate={2} columns=emCode,date,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm");
            this._cmdsDic.Add(5, @"rpt name=BondMarketHistory emCode={0} startDate={1} endDate={2}");
            this._cmdsDic.Add(6, @"rpt name=BondMarketHistory type=1 emCode={0} startDate={1} endDate={2}");
        }

        //当前点击的和上次选中的emcode相同，不刷新
        private bool IsNeedRefresh()
        {
            bool bl = false;
            // A request is needed the first time (no previous code) or whenever the clicked code
            // differs from the previous one. If both are equal and non-empty, the result is false.
            if (string.IsNullOrEmpty(HistroyEmCode)) //默认第一次刷新
            {
                bl = true;
            }
            else if (HistroyEmCode != CurrentEmCode)
            {
                bl = true;
            }
            
            return bl;
        }

        //tabpage控件改变的时候-单个控件命令获取表格的时候再进行命令请求
        private void xtraTabControl1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // Clearing or removing tabs can leave no selection, and then there is nothing to build
            // or load.
            if (this.xtraTabControl1.SelectedTabPage == null)
            {
                return;
            }

            // The grid is created lazily, on the first visit to each tab. Later visits reuse it,
            // so header, width and sort settings are applied only once per tab.
            if (this.xtraTabControl1.SelectedTabPage.Controls.Count == 0)
            {
                  UCGridTableView ucgridtableview = new UCGridTableView();
                  ucgridtableview.GridAllowSort = true;
                  ucgridtableview.GridShowIndicator = true;

                  //转为手的数据全部靠左
                  ucgridtableview.NeedSetHAlignmentString = @"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益
回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,
正回购方首次成交金额(元),
到期还款金额(元),回购利息(元),总损益(元)
最新收益率 ,最新净价 成交收益率,
收益率差(%),价差 面额(万元),
卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,
前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)
买入信息,全价差额
净价差额,收益率差(BP),买卖价差
券面总额(万元),收益率,卖出信息
净价,全价,收益率(%),最近成交
票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,
加权平均收益率,麦考利久期
开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，
票面利率/参考利率(%),净价价差 收益率价差(bp)，
成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，
中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,
发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,
期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),
col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),
col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),
|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";

                  ucgridtableview.Dock = DockStyle.Fill;
                  ucgridtableview.GridColumnAutoWidth = true;

                  string strHeader = string.Empty;
                  // The header key comes from the selected position, so it depends on the tab
                  // order set up by the AddControlFor… method.
                  _headersDic.TryGetValue(xtraTabControl1.SelectedTabPageIndex + 1, out strHeader);

                  // These header and width tweaks are the same caption-based rules as in Load.
                  if (xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.ZuiXinHangQing || xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.RiNeiHangQing)
                  {
                      string sss = DateTime.Now.ToString("yyyy-MM-dd");
                      strHeader += sss;
                  }

                  if (xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.ZuiXinHangQing || xtraTabControl1.SelectedTabPage.Text == DetailForCashBond.JinYiYueRiHangQing)
                  {
                      ucgridtableview.GridColumnAutoWidth = false;
                      ucgridtableview.GridColumnWidth = 120;
                  }

                  ucgridtableview.CreateGridControl(GridShowStyle.BandGridView, strHeader, null);
                  ucgridtableview.GridView.CustomDrawCell += GridView_CustomDrawCell;
                  // Headers marked "empty" hide the band row, leaving plain column headers.
                  if (strHeader.Contains("empty"))
                  {
                      BandedGridView tmp = ucgridtableview.GridView as BandedGridView;
                      tmp.OptionsView.ShowBands = false;
                  }

                  // Adding the grid makes it Controls[0], which RefreshData, ClearData and the
                  // code below read.
                  this.xtraTabControl1.SelectedTabPage.Controls.Add(ucgridtableview);
                  SetSortColumns(ucgridtableview, xtraTabControl1.SelectedTabPage.Text);
               
            }

            // If the bond code is unchanged from HistroyEmCode (and that is non-empty), the new
            // tab is cleared instead of queried. It is also cleared when no code is set.
            if (IsNeedRefresh() && !string.IsNullOrEmpty(CurrentEmCode))
            {
                int index = this.xtraTabControl1.SelectedTabPageIndex + 1;
                string query = string.Empty;
                string start, end;
                start = DateTime.Now.AddMonths(-1).ToString("yyyyMMdd");
                end = DateTime.Now.ToString("yyyyMMdd");
                _cmdsDic.TryGetValue(index, out query);

                // Unlike RefreshData, this path leaves the grid untouched when the tab has no
                // command.
                if (string.IsNullOrEmpty(query) || string.IsNullOrEmpty(CurrentEmCode))
                {   //查询命令未找到
                    return;
                }

                // Formatting happens only after the null check, so a missing template never
                // reaches string.Format here.
                query = string.Format(query, CurrentEmCode, start, end);

                // Recording the target before the request lets BindDataFor discard the reply if
                // the user switches tabs before it arrives.
                _selectedUCGridTableView = this.xtraTabControl1.SelectedTabPage.Controls[0] as UCGridTableView;
                //请求服务器数据
                UCGridTableView target = _selectedUCGridTableView;
                ZenraBex.Requestor.AsyncBindDataSource<DataTable>(query, dt => BindDataFor(target, dt), "Bond", null, null, null);
            }
            else
            {
                // ClearData also repoints _selectedUCGridTableView to this tab, so any earlier
                // pending reply will be rejected.
                ClearData();
            }
        }

        /// <summary>
        /// 设置表格列的排序
        /// </summary>
        /// <param name="view">表格视图</param>
        /// <param name="caption">表格视图的标题</param>
        private void SetSortColumns(UCGridTableView view,string caption)
        {
            // Sorting is chosen by caption rather than position, so it works under every tab
            // layout. The column names come from the header strings: "time"/"date" for quote tabs
            // and Column3/Column4 for market tabs.
            switch (caption)
            {
                // Today's quotes are listed newest first by quote time.
                case DetailForCashBond.JinRiBaoJiaMingXi:
                    {
                        view.GridView.SortInfo.Add(view.GridView.Columns["time"], DevExpress.Data.ColumnSortOrder.Descending);
                    }
                    break;
                case DetailForCashBond.ZuiXinHangQing:
                    break;
                // The intraday tab's Column3 holds the time, so newest trades come first.
                case DetailForCashBond.RiNeiHangQing:
                    {
                        view.GridView.SortInfo.Add(view.GridView.Columns["Column3"], DevExpress.Data.ColumnSortOrder.Descending);
                    }
                    break;
                // Two-level sort: newest date first, then newest time within each date.
                case DetailForCashBond.JinYiYueLiShiBaoJia:
                    {
                        view.GridView.SortInfo.Add(view.GridView.Columns["date"], DevExpress.Data.ColumnSortOrder.Descending);
                        view.GridView.SortInfo.Add(view.GridView.Columns["time"], DevExpress.Data.ColumnSortOrder.Descending);
                    }
                    break;
                case DetailForCashBond.JinYiYueRiHangQing:
                    {
                        view.GridView.SortInfo.Add(view.GridView.Columns["Column3"], DevExpress.Data.ColumnSortOrder.Descending);
                    }
                    break;
                case DetailForCashBond.JinYiYueRiNeiHangQing:
                    {
                        view.GridView.SortInfo.Add(view.GridView.Columns["Column3"], DevExpress.Data.ColumnSortOrder.Descending);
                        view.GridView.SortInfo.Add(view.GridView.Columns["Column4"], DevExpress.Data.ColumnSortOrder.Descending);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindData(DataTable dtSource)
        {
            // Marshals the table to the UI thread and binds it to whichever grid is selected at
            // that moment, without the stale-reply check of BindDataFor.
            UpdateDataSource bindData = new UpdateDataSource(UpdateData);
            this.Invoke(bindData, dtSource);
        }

        /// <summary>
        /// 绑定数据源到发出请求时的表格,若已切换则丢弃
        /// </summary>
        private void BindDataFor(UCGridTableView target, DataTable dtSource)
        {
            // The request callback may run off the UI thread. Invoke moves the work onto the UI
            // thread, where the selection field is compared.
            this.Invoke(new MethodInvoker(delegate
            {
                // A reply is applied only if its grid is still the selected one. Otherwise it is
                // dropped, so a slow query for a previous tab cannot overwrite the current grid.
                if (target == _selectedUCGridTableView)
                {
                    UpdateData(dtSource);
                }
            }));
        }

        /// <summary>
        /// 更新当前选择tabpage对象
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateData(DataTable dtSource)
        {
            // Nothing is selected yet, so there is no grid to update.
            if (_selectedUCGridTableView == null)
            {
                return;
            }

            // An empty reply, a null reply, or the main-grid "no data" flag all result in an empty
            // grid.
            if (dtSource == null || dtSource.Rows.Count == 0 || isNODataInMainGridView)
            {
                _selectedUCGridTableView.GridControl.DataSource = null;
                _selectedUCGridTableView.GridControl.RefreshDataSource();
                return;
            }

            string caption = xtraTabControl1.SelectedTabPage.Text;
            if(_selectedUCGridTableView.GridControl!=null)
            {
                // For these three captions the reply's last row carries the band caption in its
                // first column. It is read, then removed, so it never shows as data.
                if (caption == DetailForCashBond.ZuiXinHangQing || caption == DetailForCashBond.RiNeiHangQing || caption == DetailForCashBond.JinRiBaoJiaMingXi)
                {
                    //更新表头
                    if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
                    {
                        // For example, with 11 rows, row 10's first cell becomes Bands[0].Caption
                        // and 10 data rows remain.
                        string bands = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                        BandedGridView bandedGridView = _selectedUCGridTableView.GridView as BandedGridView;
                        if (bandedGridView != null && bandedGridView.Bands.Count > 0)
                        {
                            bandedGridView.Bands[0].Caption = bands;
                        }
                    }

                    // After this removal a reply that had a single row binds as an empty table.
                    dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);   //移除最后一行数据
                }

                //当数据刷新的时候获取当前选中的最新或当日的设置焦点,因为当数据刷新时GridView的焦点会变
                string columnName = string.Empty;
                DataRow focusedRow = null;
                string focucesTimeStr = string.Empty;
                // Rebinding resets the grid's focus, so for the two time-keyed tabs the time value
                // of the focused row is saved before the data is replaced.
                switch (caption)
                {
                    case JinRiBaoJiaMingXi:
                        columnName = "time";
                        focusedRow = _selectedUCGridTableView.GridView.GetDataRow(_selectedUCGridTableView.GridView.FocusedRowHandle);//获取当前焦点
                        if (focusedRow != null)
                        {
                            focucesTimeStr = focusedRow[columnName].ToString();//保存当前焦点行的时间
                        }
                        break;
                    case RiNeiHangQing:
                        columnName = "Column3";
                        focusedRow = _selectedUCGridTableView.GridView.GetDataRow(_selectedUCGridTableView.GridView.FocusedRowHandle);//获取当前焦点
                        if (focusedRow != null)
                        {
                            focucesTimeStr = focusedRow[columnName].ToString();//保存当前焦点行的时间
                        }
                        break;
                    default:
                        break;
                }

                #region 刷新表格数据
                // Binds the new table, with the summary row already removed where it applied.
                _selectedUCGridTableView.GridControl.DataSource = dtSource;
                _selectedUCGridTableView.GridControl.RefreshDataSource();
                #endregion

                //当数据刷新时,设置原焦点行时间行
                switch (caption)
                {
                    case JinRiBaoJiaMingXi:
                    case RiNeiHangQing:
                        {
                            // Refocuses the first row whose time text equals the saved value. If
                            // no row matches, the focus the grid picked after rebinding is left as
                            // it is.
                            for (int i = 0; i < _selectedUCGridTableView.GridView.RowCount; i++)
                            {
                                DataRow tableRow = _selectedUCGridTableView.GridView.GetDataRow(i);
                                // When no row was focused before, the saved text is empty, so only
                                // a row with an empty time value would match.
                                if (tableRow != null && tableRow[columnName] != null && tableRow[columnName].ToString() == focucesTimeStr)
                                {
                                    _selectedUCGridTableView.GridView.FocusedRowHandle = i;
                                    break;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Every cleanup step runs inside one try. An exception is logged rather than rethrown,
            // and any later steps, including base.Dispose, are then skipped.
            try
            {
                // Dropping the dictionaries releases the query and header text. Later calls that
                // use them would then fail.
                if (this._cmdsDic != null)
                {
                    this._cmdsDic = null;
                }
                if (this._headersDic != null)
                {
                    this._headersDic = null;
                }
                if (this._selectedUCGridTableView != null)
                {
                    // Only the currently selected grid is disposed directly here. Grids on other
                    // tabs are children of the tab control disposed next.
                    this._selectedUCGridTableView.Dispose();
                    this._selectedUCGridTableView = null;
                }
                if (this.xtraTabControl1 != null)
                {
                    this.xtraTabControl1.Dispose();
                }
                if (this.xtraTabPage1 != null)
                {
                    this.xtraTabPage1.Dispose();
                }
                if (this.xtraTabPage2 != null)
                {
                    this.xtraTabPage2.Dispose();
                }
                
                // Standard designer pattern: the components container is disposed only on an
                // explicit Dispose, not during finalization.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                // The failure is written to the error log with its message and stack trace.
                LanraVel.LogWriter.Write("债券", "初始化错误：" + exception.Message + "\r\n" + exception.StackTrace, LanraVel.LogScope.Error);
            }
        }

       
        /// <summary>
        /// 控件布局
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.Size = new System.Drawing.Size(634, 447);
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.NormalArrow;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(634, 427);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "xtraTabPage1";
            this.xtraTabPage1.Title = "xtraTabPage1";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(634, 427);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "xtraTabPage2";
            this.xtraTabPage2.Title = "xtraTabPage2";
            // 
            // DetailForCashBond
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "DetailForCashBond";
            this.Size = new System.Drawing.Size(634, 447);
            this.Load += new System.EventHandler(this.DetailForCashBond_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
