/*
 * Shows a bond best-quote grid with a detail panel for the focused bond. On load, a reference XML
 * file fills the band and column dictionaries, the banded grid is built from them, and GetData
 * sends a text command built from the column list and any extra filter. The reply comes back
 * through BindData and UpdateData on the UI thread. UpdateData removes a trailing date row, keeps
 * the focused bond in place and applies the local column filters again. The indicator and filter
 * dialogs change the column list or the filter text and then requery through QueryData, which is
 * also the entry point for the shared refresh once Load registers the panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CyriTo;
using TorroVan.BlockDetails;
using LanraVel;
using EmGraph;
using PriroVel;
using PriroVel.Data;
using ZenraBex;
using RenmeDor.Properties;
using System.Drawing;
using DevExpress.XtraEditors;
using System.ComponentModel;
using DraviNix;

namespace RenmeDor
{
    /// <summary>
    /// Takes part in the shared query refresh as a ThreadQueryClass and receives picked securities
    /// through ISecurityCallBack.SecurityCallBack.
    /// </summary>
    public class ZuiYouBaoJia : ThreadQueryClass, ISecurityCallBack
    {
        /// <summary>
        /// Format slots: {0} mode, {1} comma-separated requested field names, {2} extra filter text
        /// from the "more filter" dialog. Example with fields a and b and no filter: "rpt
        /// name=BestBid mode=1  columns=a,b", whose double space GetData collapses.
        /// </summary>
        private string _cmd = "rpt name=BestBid mode={0} {2} columns={1}";
        /// <summary>
        /// Kept so each new filter dialog is created for the same bond category.
        /// </summary>
        private CashBondType _cashBondType;
        /// <summary>
        /// Detail panel for the focused bond; it is placed in the lower split panel during Load and
        /// told which code to show through CurrentEmCode and RefreshData.
        /// </summary>
        private DetailForCashBond detailForCashBond;

        #region  私有成员

        /// <summary>
        /// Holds the last accepted filter dialog; each new dialog is filled from it through
        /// SetData, so earlier filter choices show again, and it is disposed when a newer dialog
        /// replaces it.
        /// </summary>
        private MoreFilterForm _moreFilterForm;

        /// <summary>
        /// Set by the first indicator dialog; later dialogs read their tree data from this one.
        /// </summary>
        private MoreIndicatorForm _moreIndicatorForm;

        /// <summary>
        /// The filter dialog's Years, Issures, Dates, Durations and Trades texts joined with no
        /// separator, placed in slot {2} of _cmd.
        /// </summary>
        private string moreFilterString = string.Empty;

        /// <summary>
        /// Comma-separated field names whose columns are created but hidden. Matching uses
        /// string.Contains, so any field name that is a substring of this text is hidden too.
        /// </summary>
        private string HiddenNodeColumnName = "bondTypeCode,couponKind,assureWay";

        /// <summary>
        /// Set to true by the first filter dialog that is not closed with Cancel or Ignore; it is
        /// not reset anywhere in this class.
        /// </summary>
        private bool isMoreFilter = false;

        /// <summary>
        /// Caption of the first band; set to today's date on load and then to the data date carried
        /// by the server's trailing row.
        /// </summary>
        private string timeCaption = string.Empty;

        #endregion 私有成员

        #region 公有成员

        /// <summary>
        /// Looked up through ServiceHelper on every access; nothing is cached.
        /// </summary>
        public IApp App
        {
            get
            {
                return ServiceHelper.GetService<IApp>();
            }
        }
        /// <summary>
        /// Used in Load only to read the reference XML into the band and column dictionaries.
        /// </summary>
        public CheckTreeList defaultCheckTreeList = new CheckTreeList();
        /// <summary>
        /// Maps a field name to the caption of the band its column goes under, e.g. "time" to
        /// "买入信息"; passed with columns to CreateGridControl.
        /// </summary>
        public Dictionary<string, string> bands = new Dictionary<string, string>();
        /// <summary>
        /// Maps a field name to its column caption; its keys, in order, become the columns= list of
        /// the query through SelectColumNames.
        /// </summary>
        public Dictionary<string, string> columns = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// Closing any of the four popups applies the column filters again locally, with no new
        /// server query.
        /// </summary>
        public ZuiYouBaoJia(CashBondType cashBondType)
        {
            this.InitializeComponent();
            // Load sets a different crop of the same image, the one used while no extra filter is
            // active.
            btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(480, 16), new Size(16, 16));
            _cashBondType = cashBondType;
            detailForCashBond = new DetailForCashBond(cashBondType);
            this.pcXiPiaoLeiBie.PopupClosed += FilterDataForSelectData;
            this.pcZhaiQuanLeiXing.PopupClosed += FilterDataForSelectData;
            this.pcZhaiQuanPingJi.PopupClosed += FilterDataForSelectData;
            this.pcZhuTiPingJi.PopupClosed += FilterDataForSelectData;

        }

        #region DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hInfo 私有成员

        /// <summary>
        /// Configured once in Load and shown by GridView_MouseMove over locked cells.
        /// </summary>
        private ToolTipControllerShowEventArgs tArgs = new ToolTipControllerShowEventArgs();


        #endregion

        /// <summary>
        /// Joins the keys of columns in dictionary order, e.g. emCode and time give "emCode,time";
        /// an empty dictionary gives an empty string.
        /// </summary>
        private string SelectColumNames
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string name in this.columns.Keys)
                {
                    sb.Append(name);
                    sb.Append(',');
                }
                // A trailing comma is stripped, so "emCode,time," becomes "emCode,time".
                return sb.ToString().TrimEnd(',');
            }
        }

        /// <summary>
        /// Order matters: the dictionaries must be filled before SetGridViewColumns(null) builds
        /// the grid, and the grid must exist before the sort, the event handlers and the first
        /// GetData.
        /// </summary>
        private void ZuiYouBaoJia_Load(object sender, EventArgs e)
        {
            // Tooltip body text telling users without the data licence to obtain authorization.
            string transportString = "请与中国债券信息网联系购买，取得浏览该数据的授权！";

            this.tArgs.AllowHtmlText = DefaultBoolean.True;
            this.tArgs.Title = "提示";
            this.tArgs.ToolTip = transportString;

            //用来显示箭头
            this.tArgs.ShowBeak = true;

            //用来绘制圆角
            this.tArgs.Rounded = true;
            this.tArgs.RoundRadius = 7;

            // The hint is placed below the cursor and drawn as a rounded balloon with a beak and a
            // large information icon.
            this.tArgs.ToolTipLocation = ToolTipLocation.BottomCenter;

            this.tArgs.ToolTipType = ToolTipType.Standard;
            this.tArgs.IconType = ToolTipIconType.Information;
            this.tArgs.IconSize = ToolTipIconSize.Large;
            this.panelControl1.Appearance.BackColor = Color.FromArgb(235, 236, 239);
            // 在文件中读取参考列
            try {
                // The tree list is added hidden only to parse the reference column file into the
                // bands and columns dictionaries; if the file cannot be read, the exception is
                // swallowed and the dictionaries keep their earlier contents.
                base.Controls.Add(this.defaultCheckTreeList);
                // Only the first table of the file is passed to the tree list.
                DataSet dataSet = new DataSet();
                dataSet.ReadXml(App.ConfigDir + "CashBond\\zuiyoubaojia.xml");
                this.defaultCheckTreeList.SetDataForCashBond(dataSet.Tables[0]);
                this.defaultCheckTreeList.Visible = false;
                // Both dictionaries are replaced by the ones the tree list produces.
                defaultCheckTreeList.GetColumnsANdBandsForCashBond(out bands, out columns);
            }
            catch (Exception) { }
            // The same crop that btn_MoreFilter_Click sets when the filter string is empty.
            btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(464, 16), new Size(16, 16));
            splitContainerControl1.Panel2.Controls.Add(detailForCashBond);
            // Used as the first band caption until a reply brings the data date.
            this.timeCaption = DateTime.Now.ToString("yyyy-MM-dd");

            // Popups are filled before any filter reads their ValueString.
            BindPopups();
            //设置关键的列格式
            this.ucGridTableView1.GridAllowSort = true;
            // With auto width off, columns keep a fixed width of 120 and the grid scrolls
            // horizontally.
            ucGridTableView1.GridColumnAutoWidth = false;
            ucGridTableView1.GridColumnWidth = 120;
            //默认无任何值时显示指标
            ucGridTableView1.GridShowIndicator = true;
            #region 需要设置为靠右对齐的列名
            // Only tested with Contains against the whole text, so separators and line breaks have
            // no effect; a caption such as "净价" matches because it appears anywhere in the text.
            string rightAlignmentString =
@"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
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
            #endregion
            // The grid control receives the same text that SetGridViewColumns uses when it
            // rebuilds columns.
            ucGridTableView1.NeedSetHAlignmentString = rightAlignmentString;
            // With no BandedGridView yet, this call builds the grid from the dictionaries and
            // returns before any query.
            SetGridViewColumns(null);
            ((ColumnView)(ucGridTableView1.GridView)).SortInfo.Add(((ColumnView)ucGridTableView1.GridView).Columns["time"], DevExpress.Data.ColumnSortOrder.Descending);
            ((ColumnView)ucGridTableView1.GridView).FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            // Arrow-key handlers pair up to pause and resume detail refreshes while a key is held.
            ucGridTableView1.GridView.KeyDown += new KeyEventHandler(GridView_KeyDown);
            ucGridTableView1.GridView.KeyUp += new KeyEventHandler(GridView_KeyUp);

            // Mouse handlers drive the licence hint for locked cells.
            ucGridTableView1.GridView.MouseMove += new MouseEventHandler(GridView_MouseMove);
            ucGridTableView1.GridView.MouseLeave += new EventHandler(GridView_MouseLeave);
            string commond = string.Format(_cmd, 1, SelectColumNames, string.Empty);
            // Load runs on the UI thread, so GetData is called directly here; QueryData is for
            // calls from elsewhere.
            this.GetData();
            // Registers this panel as the current query for the shared refresh mechanism, so later
            // periodic refreshes come through QueryData.
            ImmediatelyServer.CurrentQuery = this;//强制刷新
        }

        #region 鼠标事件

        /// <summary>
        /// Hides the hint when the pointer leaves the grid so it does not stay on screen.
        /// </summary>
        private void GridView_MouseLeave(object sender, EventArgs e)
        {
            this.toolTipController1.HideHint();
        }

        private void GridView_MouseMove(object sender, MouseEventArgs e)
        {
            // Licensed users see the valuation cells, so no lock hint is needed for them.
            if (Authentication.IsDebtMember)
            {
                return;
            }
            // Hit testing uses grid-relative coordinates from the mouse event.
            GridHitInfo hInfo = this.ucGridTableView1.GridView.CalcHitInfo(new Point(e.X, e.Y));
            if (hInfo == null || hInfo.Column == null || !hInfo.InRow)
            {
                this.toolTipController1.HideHint();
                return;
            }
            // Only columns whose caption contains "中债" are locked, matching the lock drawn in
            // GridView_CustomDrawCell.
            if (hInfo.Column.Caption.Contains("中债"))
            {
                this.toolTipController1.ShowHint(this.tArgs);
            }
            else
            {
                this.toolTipController1.HideHint();
            }

        }

        #endregion

        /// <summary>
        /// Data may be requested from a worker thread, so the request is marshalled to the UI
        /// thread with Invoke.
        /// </summary>
        public override void QueryData()
        {
            this.Invoke(new QueryDataDelegate(GetData));
        }

        private void GridView_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyDown detaches the focus handler for Up (38) and Down (40) so holding an arrow key
            // does not reload details on each step; KeyUp attaches it again and then refreshes
            // once for the row finally focused.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                ((ColumnView)ucGridTableView1.GridView).FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            }
            // This refresh runs on every key release, not only arrow keys, so the detail panel
            // always follows the current focused row.
            FocusedRowChangedEventArgs arg = new FocusedRowChangedEventArgs(0, ((ColumnView)ucGridTableView1.GridView).FocusedRowHandle);
            GridView_FocusedRowChanged(sender, arg);
        }

        /// <summary>
        /// Detaches the focus handler only for Up and Down; KeyUp attaches it again for the same
        /// keys.
        /// </summary>
        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                ((ColumnView)ucGridTableView1.GridView).FocusedRowChanged -= new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            }
        }

        /// <summary>
        /// Called by the grid when focus moves and directly by GridView_KeyUp with the current
        /// handle; the FocusedRowChangedEventArgs previous handle is not used.
        /// </summary>
        private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {

            // An invalid handle yields a null row, which clears the bond shown in the detail
            // panel.
            DataRow row = ((ColumnView)ucGridTableView1.GridView).GetDataRow(e.FocusedRowHandle);
            if (row == null)
            {
                detailForCashBond.CurrentEmCode = string.Empty;
            }
            else
            {
                // The previous code is kept as history before it is replaced.
                detailForCashBond.HistroyEmCode = detailForCashBond.CurrentEmCode;
                // Column 0 is taken as the bond code; this relies on emCode being the first bound
                // column.
                detailForCashBond.CurrentEmCode = row[0].ToString();
            }
            // The detail panel refreshes in both cases, so a null row clears it.
            detailForCashBond.RefreshData();
        }

        /// <summary>
        /// Mode is 1 in both branches; they differ only in whether slot {2} gets the filter text.
        /// With columns emCode and time and no filter, the command is "rpt name=BestBid mode=1
        /// columns=emCode,time" after the space collapse.
        /// </summary>
        private void GetData()
        {
            string commond = string.Empty;
            // isMoreFilter stays true once a filter dialog has been accepted, so an emptied filter
            // string still goes through this branch.
            if (isMoreFilter)
            {
                commond = string.Format(_cmd, 1, SelectColumNames, moreFilterString);
            }
            else
            {
                commond = string.Format(_cmd, 1, SelectColumNames, string.Empty);
            }
            // Each pair of spaces becomes one space, so the double space left by an empty slot {2}
            // becomes a single space.
            commond = commond.Replace("  ", " ");
            LogWriter.Write("银行间现券", "最优报价查询数据：" + commond, LogScope.Debug);
            // The reply is delivered to BindData; the "Bond" argument is passed through as given.
            Requestor.AsyncBindDataSource<DataTable>(commond, BindData, "Bond");
        }

        /// <summary>
        /// Receives the reply from the async request and hands it to UpdateData on the UI thread.
        /// </summary>
        private void BindData(DataTable dtSource)
        {
            UpdateDataSource updateDataSource = new UpdateDataSource(this.UpdateData);
            // Results arrive on a background callback; grid changes must be made on the UI thread.
            this.Invoke(updateDataSource, dtSource);
        }

        /// <summary>
        /// Applies a server reply to the grid and keeps focus, the detail panel and the local
        /// filters in step with it.
        /// </summary>
        private void UpdateData(DataTable dtSource)
        {
            // Null or empty results leave the grid as it was.
            if (dtSource == null || dtSource.Rows.Count ==0)
            {
                LogWriter.Write("银行间现券", "最优报价返回数据为空", LogScope.Debug);
                return;
            }
            LogWriter.Write("银行间现券", "最优报价返回绑定数据", LogScope.Debug);
           
            // Also guards against a table with rows but no columns before cell [0] is read.
            if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
            {
                // The server appends one extra row whose first cell holds the data date; it
                // becomes the first band caption and is removed before binding, so every data row
                // seen by the grid is a real quote.
                string mostDate = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                timeCaption = mostDate;
                // The view can be a non-banded one or have no bands, in which case only
                // timeCaption is updated.
                BandedGridView view = ucGridTableView1.GridView as BandedGridView;
                if (view != null && view.Bands.Count > 0)
                {
                    DateTime r = DateTime.Now;
                    // The caption is replaced only while it still parses as a date, so a caption
                    // set to anything else stays untouched.
                    if (DateTime.TryParse(view.Bands[0].Caption, out r))
                    {
                        view.Bands[0].Caption = mostDate;
                    }
                }
                // Must run after the date is read and before binding; skipping it would show the
                // date row as a quote and make the row-count comparison below off by one.
                dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                // Focus is kept by this field, not by column position.
                string emCodeName = "emCode";
                // Read before the data changes so the same bond can be focused again afterwards.
                DataRow currentDataRow = ((ColumnView)ucGridTableView1.GridView).GetDataRow(((ColumnView)ucGridTableView1.GridView).FocusedRowHandle);
                if (currentDataRow != null)
                {
                    string emCode = currentDataRow[emCodeName].ToString();
                    // The detail panel is refreshed for the bond focused before the update, even
                    // if that bond is missing from the new data.
                    detailForCashBond.CurrentEmCode = emCode;
                    detailForCashBond.RefreshData();
                    //为了防止刷新DataSource时焦点行自动移到第一行
                    DataTable dt = ucGridTableView1.GridControl.DataSource as DataTable;
                    // When the new table has the same row and column counts as the bound one, its
                    // values are copied into the bound table instead of rebinding, which keeps the
                    // focused row in place.
                    if (dt != null && dt.Rows.Count == dtSource.Rows.Count
                            && dt.Columns.Count == dtSource.Columns.Count)
                    {
                        // Row r of the bound table takes the values of row r of the reply, so
                        // focus stays on the same position, not necessarily on the same bond.
                        for (int r = 0; r < dtSource.Rows.Count; r++)
                        {
                            dt.Rows[r].ItemArray = dtSource.Rows[r].ItemArray;
                        }
                    }
                    else
                    {
                        ucGridTableView1.GridControl.DataSource = dtSource;
                        ucGridTableView1.GridControl.RefreshDataSource();
                        // Rebinding moves focus to the first row, so the row with the previously
                        // focused emCode is searched by visible row index and focused again; if it is
                        // gone, focus stays where the grid put it.
                        for (int i = 0; i < ((ColumnView)ucGridTableView1.GridView).RowCount; i++)
                        {
                            DataRow dr = ((ColumnView)ucGridTableView1.GridView).GetDataRow(i);
                            if (dr != null && dr[emCodeName] != null && dr[emCodeName].ToString() == emCode)
                            {
                                ((ColumnView)ucGridTableView1.GridView).FocusedRowHandle = i;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // With no focused row there is nothing to keep, so the reply is simply bound.
                    ucGridTableView1.GridControl.DataSource = dtSource;
                    ucGridTableView1.GridControl.RefreshDataSource();
                }
                // Column filters are applied again after each bind, and the bond code filter only
                // when the code box is not empty.
                FilterDataForSelectData();
                // The code filter from the text box is applied again after the bind.
                if (!string.IsNullOrEmpty(buttonBondCode.Text))
                {
                    FilterData(buttonBondCode.Text);
                }
            }
        }

        /// <summary>
        /// 绑定弹出菜单数据
        /// </summary>
        private void BindPopups()
        {
            this.pcXiPiaoLeiBie.SetData(CashBond.XipiaoleibieDataTable);
            this.pcZhaiQuanPingJi.SetData(CashBond.ZhaiquanpingjiDataTable);
            this.pcZhaiQuanLeiXing.SetData(CashBond.ZhaiquanleixingDataTable);
            this.pcZhuTiPingJi.SetData(CashBond.ZhutipingjiDataTable);
        }

        #region 筛选表格数据 选择类型发生改变(用于 债券类型 息票类型 债券评级 主体评级）

        /// <summary>
        /// Each popup value is inserted into an "in (...)" expression as is, so ValueString must
        /// already be a quoted, comma-separated list; "全部" clears that column's filter.
        /// </summary>
        private void FilterDataForSelectData()
        {
            #region 息票类型

            // Each column keeps its own filter and the grid shows only rows that pass all of them,
            // so these blocks do not depend on each other.
            if (this.pcXiPiaoLeiBie.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                // For example, a ValueString of "'A','B'" gives the expression "[couponKind] in
                // ('A','B')".
                ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Expression, null, "[couponKind] in (" + this.pcXiPiaoLeiBie.ValueString + ")");
            }

            #endregion


            #region 债券评级



            if (this.pcZhaiQuanPingJi.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["bondRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["bondRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Expression, null, "[bondRating] in (" + this.pcZhaiQuanPingJi.ValueString + ")");
            }


            #endregion


            #region 债券类型




            if (this.pcZhaiQuanLeiXing.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Expression, null, "[bondTypeCode] in (" + this.pcZhaiQuanLeiXing.ValueString + ")");
            }


            #endregion


            #region 主体评级



            if (this.pcZhuTiPingJi.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["mainRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["mainRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Expression, null, "[mainRating] in (" + this.pcZhuTiPingJi.ValueString + ")");
            }


            #endregion

            #region 担保方式



            // Index 0 is all, 1 guaranteed (assureWay '1'), 2 unguaranteed (assureWay '0'); any
            // other index leaves the current filter unchanged.
            if (this.cmbDanBaoFangShi.SelectedIndex == 0)
            {
                ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 1)
            {
                ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Expression, null, "[assureWay] in ('1')");
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 2)
            {
                ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Expression, null, "[assureWay] in ('0')");
            }
            #endregion
        }

        #endregion

        #region 联动控件事件

        /// <summary>
        /// Each text change shows the assistant for bond quotes; an empty box also clears the code
        /// filter at once.
        /// </summary>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            // Opens the security assistant on each edit; a choice returns through
            // SecurityCallBack.
            SecuAsstAPI.Show(this.buttonBondCode, this, this, SecuAsstBlockType.BondQuote);
            if (string.IsNullOrEmpty(buttonBondCode.Text))
            {
                FilterData(string.Empty);
            }
            // The caret is moved to the end with nothing selected so typing continues after the
            // current text.
            buttonBondCode.SelectionLength = 0;
            buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }

        /// <summary>
        /// Applies a code picked in the assistant and filters the grid to it.
        /// </summary>
        public void SecurityCallBack(Security security)
        {

            // The handler is detached while the text is set so the assistant does not open again
            // for the chosen code.
            buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
            buttonBondCode.Text = security.EmCode;
            buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
            FilterData(buttonBondCode.Text);
        }



        /// <summary>
        /// Forwards key presses to the assistant; failures are logged and not rethrown, so a key
        /// press does not crash the panel.
        /// </summary>
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IApp app = ServiceHelper.GetService<IApp>();
                SecuAsstAPI.KeyDownEvent(this.buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Debug);
            }
        }

        //过滤操作
        private void buttonBondCode_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            //添加从选择版块中选择代码
            ImportByManual form = new ImportByManual();
            // The import dialog opens on the SelectStockA block category.
            form.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.SelectStockA;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            // Nothing changes if the dialog is not accepted with OK or has no sector view.
            if (form.ShowDialog() == DialogResult.OK && form.OImportByManualControl.CurrentSectorView != null)
            {
                DataTable dataTable = form.OImportByManualControl.CurrentSectorView.ToTable();
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Only the first selected security is used; its short name is read but not
                    // shown.
                    string EmCode = dataTable.Rows[0]["SECURITYCODE"].ToString();
                    string EmShortName = dataTable.Rows[0]["SECURITYSHORTNAME"].ToString();
                    // The handler is detached while the text is set, so the assistant does not
                    // open for a code chosen here.
                    buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                    buttonBondCode.Text = EmCode;
                    buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
                    FilterData(buttonBondCode.Text);
                }
            }
            // The form is disposed on every path after ShowDialog returns.
            form.Dispose();
        }

        /// <summary>
        /// Clearing the box raises EditValueChanged if it held text, which clears the code filter.
        /// </summary>
        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            buttonBondCode.Text = string.Empty;
        }

        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <param name="emCode"></param>
        private void FilterData(string emCode)
        {
            // Filters on column 0, which the expression names emCode.
            if (string.IsNullOrEmpty(emCode))
            {
                // An empty or null code removes the code filter.
                ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                // Single quotes are doubled so a code containing a quote does not break the filter
                // expression. Column 0 must be emCode for this filter to match.
                ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Expression, null, "[emCode] in ('" + emCode.Replace("'", "''") + "')");
            }
            // Tells the detail panel whether the filter left no visible rows.
            detailForCashBond.isNODataInMainGridView = (ucGridTableView1.GridView.RowCount == 0);
        }

        #endregion

        #region 更多 指标 筛选

        /// <summary>
        /// Takes the user's selection from the indicator form and adds back the fields the filters
        /// and drawing need. Fields the user did not choose are added and also appended to
        /// HiddenNodeColumnName so they are fetched but not shown; fields the user did choose are
        /// removed from the hidden list.
        /// </summary>
        private void GetColumnsANdBandsForCashBond(MoreIndicatorForm moreIndicatorForm)
        {
            // Both dictionaries are replaced, so columns from earlier choices do not carry over.
            bands = new Dictionary<string, string>();
            columns = new Dictionary<string, string>();
            moreIndicatorForm.checkTreeList.GetColumnsANdBandsForCashBond(out bands, out columns);
            // Example: if the user picks only emCode, the five support fields are added and the
            // hidden list becomes
            // "bondTypeCode,couponKind,assureWay,bondRating,mainRating,dealDate,time,initiator"; a
            // picked field is removed from the list with its leading comma.
            if (!columns.ContainsKey("bondRating"))
            {
                columns.Add("bondRating", "债券评级");
                HiddenNodeColumnName += ",bondRating";
            }
            else
            {
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",bondRating", string.Empty);
            }
            if (!columns.ContainsKey("mainRating"))
            {
                columns.Add("mainRating", "主体评级");
                HiddenNodeColumnName += ",mainRating";
            }
            else
            {
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",mainRating", string.Empty);
            }
            if (!columns.ContainsKey("dealDate"))
            {
                columns.Add("dealDate", "最近成交");
                HiddenNodeColumnName += ",dealDate";
            }
            else
            {
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",dealDate", string.Empty);
            }
            if (!columns.ContainsKey("time"))
            {
                columns.Add("time", "报价时间");
                HiddenNodeColumnName += ",time";
            }
            else
            {
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",time", string.Empty);
            }
            if (!columns.ContainsKey("initiator"))
            {
                columns.Add("initiator", "报价机构");
                HiddenNodeColumnName += ",initiator";
            }
            else
            {
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",initiator", string.Empty);
            }
            // Added fields need a band, otherwise their columns would have no group to go under.
            if (!bands.ContainsKey("time"))
            {
                // Support fields go under fixed bands: time and initiator under "买入信息", both
                // ratings under "参考指标", dealDate under "最近成交".
                bands.Add("time", "买入信息");
            }
            if (!bands.ContainsKey("bondRating"))
            {
                bands.Add("bondRating", "参考指标");
            }
            if (!bands.ContainsKey("mainRating"))
            {
                bands.Add("mainRating", "参考指标");
            }
            if (!bands.ContainsKey("dealDate"))
            {
                bands.Add("dealDate", "最近成交");
            }
            if (!bands.ContainsKey("initiator"))
            {
                bands.Add("initiator", "买入信息");
            }
        }

        /// <summary>
        /// Called with null on load and with the indicator form when it returns a selection. The
        /// first call builds the grid; later calls rebuild bands and columns inside the existing
        /// view so its handlers and settings are kept.
        /// </summary>
        private void SetGridViewColumns(MoreIndicatorForm moreIndicatorForm)
        {
            // A non-banded view, including no view, is treated as the first build.
            var _gridView = ucGridTableView1.GridView as BandedGridView;
            if (_gridView == null)
            {
                // The grid is created from the dictionaries, and the cell draw handler is attached
                // once, here.
                ucGridTableView1.CreateGridControl(columns, bands, null);
                ucGridTableView1.GridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
                BandedGridView bandedGridView = ucGridTableView1.GridView as BandedGridView;
                // The first band shows the data date and stays pinned on the left while scrolling.
                bandedGridView.Bands[0].Caption = timeCaption;
                bandedGridView.Bands[0].Fixed = FixedStyle.Left;
                foreach (GridColumn column in bandedGridView.Columns)
                {
                    // Field names are matched by substring against the hidden list.
                    if (HiddenNodeColumnName.Contains(column.FieldName))
                    {
                        column.Visible = false;
                    }
                }
                return;
            }
            // Unbinding before clearing columns stops the grid from reading rows while columns are
            // being removed.
            ucGridTableView1.GridControl.DataSource = null;
            //债券行情列选择窗体返回的Bands与Cols
            if (moreIndicatorForm != null)
            {
                // Without a dialog, the existing dictionaries are used as they are.
                GetColumnsANdBandsForCashBond(moreIndicatorForm);
            }
            //用户选中列在前，未选中列在后
            //以隐藏列（column.Visilbe = true）的方式呈现未被用户选中的列
            var oldGridView = _gridView;
            // The first sort column is remembered by field name because the columns are about to
            // be recreated.
            string sortFieldName = string.Empty;
            // Descending is only a default; it is used only when no sort was set.
            ColumnSortOrder sortOrder = ColumnSortOrder.Descending;
            if (((ColumnView)oldGridView).SortInfo.Count > 0)
            {
                sortFieldName = ((ColumnView)oldGridView).SortInfo[0].Column.FieldName;
                sortOrder = ((ColumnView)oldGridView).SortInfo[0].SortOrder;
            }
            // The existing view is emptied so it can be refilled while keeping its handlers and
            // settings.
            oldGridView.Bands.Clear();
            oldGridView.Columns.Clear();
            #region
            // A temporary grid builds the bands and columns the normal way, and they are then
            // copied into the existing view.
            UCGridTableView rightMenuConstruction = new UCGridTableView();
            rightMenuConstruction.GridAllowSort = true;
            rightMenuConstruction.GridShowIndicator = true;
            rightMenuConstruction.GridColumnAutoWidth = false;
            rightMenuConstruction.GridColumnWidth = 120;
            rightMenuConstruction.GridShowIndicator = true;
            #region 需要设置为靠右对齐的列名
            string rightAlignmentString =
@"交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,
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
            #endregion
            rightMenuConstruction.NeedSetHAlignmentString = rightAlignmentString;

            // The temporary grid turns the dictionaries into bands and columns; only their
            // captions, field names and names are copied.
            rightMenuConstruction.CreateGridControl(columns, bands, null);
            BandedGridView source = rightMenuConstruction.GridView as BandedGridView;

            foreach (GridBand band in source.Bands)
            {
                // Each source band becomes a new band in the existing view with a centred header.
                GridBand b = oldGridView.Bands.AddBand(band.Caption);
                b.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;


                foreach (BandedGridColumn column in band.Columns)
                {
                    BandedGridColumn gridColumn = new BandedGridColumn();
                    gridColumn.Caption = column.Caption;
                    gridColumn.FieldName = column.FieldName;
                    gridColumn.Name = column.Name;
                    // Right alignment uses the same substring test as on load.
                    if (rightAlignmentString.Contains(gridColumn.Caption))
                    {
                        //设置靠右对齐
                        gridColumn.AppearanceCell.Options.UseTextOptions = true;
                        gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    }
                    gridColumn.OptionsColumn.FixedWidth = false;
                    gridColumn.AppearanceHeader.Options.UseTextOptions = true;
                    gridColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    // Every copied column starts visible; hidden ones are switched off after all
                    // bands are built.
                    gridColumn.Visible = true;
                    gridColumn.OwnerBand = b;

                    oldGridView.Columns.Add(gridColumn);
                }
            }
            //恢复排序规则
            if (!string.IsNullOrEmpty(sortFieldName) && oldGridView.Columns[sortFieldName] != null)
            {
                ((ColumnView)oldGridView).SortInfo.Clear();
                ((ColumnView)oldGridView).SortInfo.Add(oldGridView.Columns[sortFieldName], sortOrder);
            }
            //设置Band的标题
            if (oldGridView.Bands.Count > 0)
            {
                //Band标题
                if (oldGridView.Bands[0].Caption == "报价基本信息")
                {
                    oldGridView.Bands[0].Caption = (DateTime.Now).ToString("yyyy-MM-dd");
                }
                // The first band is pinned left, as on the first build.
                oldGridView.Bands[0].Fixed = FixedStyle.Left;
                //如果某个Band下面没有列那么就隐藏
                for (int j = 0; j < oldGridView.Bands.Count; j++)
                {
                    // Collects the field names of visible columns and is used only to test whether
                    // the band has any.
                    string caption = string.Empty;
                    foreach (GridColumn column in oldGridView.Bands[j].Columns)
                    {
                        if (HiddenNodeColumnName.Contains(column.FieldName))
                        {
                            column.Visible = false;
                        }
                        else
                        {
                            caption += column.FieldName;
                        }
                    }
                    // A band whose columns are all hidden is hidden too, so no empty header is
                    // shown.
                    if (string.IsNullOrEmpty(caption))
                    {
                        oldGridView.Bands[j].Visible = false;
                    }
                }


            }
            //根据标题长度使列宽自适应
            foreach (GridColumn column in oldGridView.Columns)
            {
                // Width is 12 pixels per caption character with a minimum of 120; e.g. a
                // 6-character caption gives 72, raised to 120, and a 14-character caption gives
                // 168.
                int width = column.Caption.Length * 12;
                column.Width = width < 120 ? 120 : width;
            }
            #endregion
            // Columns changed, so the query is sent again with the new column list.
            QueryData();
        }
        #endregion

        /// <summary>
        /// Runs for every drawn cell: emCode is coloured and drawn normally, dealDate and time
        /// columns are formatted and return early, other cells get numeric formatting, and "中债"
        /// columns get the lock for unlicensed users.
        /// </summary>
        private void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            #region 债券代码绘制蓝色字体（当天成交的才显示为蓝色）		
            // Colouring only sets the appearance; the code text itself is left for normal drawing.
            if (e.Column.FieldName == "emCode")
            {
                DataRow dataRow = ((ColumnView)ucGridTableView1.GridView).GetDataRow(e.RowHandle);
                DateTime dealDate = DateTime.MinValue;
                // The code text turns blue only when dealDate is today's date.
                if (dataRow != null && DateTime.TryParse(dataRow["dealDate"].ToString(), out dealDate))
                {
                    // The three nested checks together require the same calendar date as now.
                    if (dealDate.Year == DateTime.Now.Year)
                    {
                        if (dealDate.Month == DateTime.Now.Month)
                        {
                            if (dealDate.Day == DateTime.Now.Day)
                            {
                                e.Appearance.ForeColor = Color.Blue;
                            }
                        }
                    }
                }
            }
            #endregion

            #region 最近成交
            // Unparsable deal dates keep the grid's default text.
            if (e.Column.FieldName == "dealDate")
            {
                DataRow dataRow = ((ColumnView)ucGridTableView1.GridView).GetDataRow(e.RowHandle);
                DateTime dealDate = DateTime.MinValue;
                if (dataRow != null && DateTime.TryParse(dataRow["dealDate"].ToString(), out dealDate))
                {
                    // A year of 2079 marks a bond with no deal and is shown as "--".
                    if (dealDate.Year == 2079)
                    {
                        e.DisplayText = "--";
                        return;
                    }
                    e.DisplayText = dealDate.ToString("yyyy-MM-dd");
                }
                return;
            }
            #endregion

            #region  对时间列特殊处理
            // Cells in these columns return before the lock check below.
            if (e.Column.Caption.Contains("时间"))
            {
                DateTime time = DateTime.MinValue;
                // Any column whose caption contains "时间" shows only the time of day, and number
                // formatting is skipped for it.
                if (DateTime.TryParse(e.CellValue.ToString(), out time))
                {
                    e.DisplayText = time.ToString("HH:mm:ss");
                }
                return;
            }
            #endregion
            #region 对小数进行特殊处理
            // Applies to any column not handled above, text columns included, whenever the value
            // parses as a number.
            double doubleValue = 0;
            // Numeric cells are shown with four decimals and thousands separators, e.g. 1234.5
            // becomes "1,234.5000".
            if (double.TryParse(e.CellValue.ToString(), out doubleValue))
            {
                e.DisplayText = doubleValue.ToString("N4");
            }
            //对数字最大值进行特殊处理
            if (e.CellValue.ToString() == Single.MaxValue.ToString() || e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            #endregion
            //如果是中债开头的，就判断是否是数据授权用户,如果不是就显示小锁头
            if (e.Column.Caption.Contains("中债") && !Authentication.IsDebtMember)
            {
                Image img = Resources.lockImage;
                // The 16x16 lock is centred in the cell and its text cleared, so unlicensed users
                // cannot read the value.
                int x = e.Bounds.X + e.Bounds.Width / 2 - img.Size.Width / 2;
                int y = e.Bounds.Y + (e.Bounds.Height - img.Size.Height) / 2;
                //表格的文字不能显示
                e.DisplayText = string.Empty;
                e.Appearance.FillRectangle(e.Cache, e.Bounds);
                e.Graphics.DrawImage(img, x, y, 16, 16);
                e.Handled = true;
            }
        }

        #region 更多读取控件

        /// <summary>
        /// Opens the indicator dialog on the current column set; a confirmed choice comes back
        /// through the SetGridViewColumns event.
        /// </summary>
        private void btn_MoreIndicator_Click(object sender, EventArgs e)
        {
            // The same reference file that Load reads.
            string configPath = App.ConfigDir + "CashBond\\zuiyoubaojia.xml";
            // Fields added only to carry data are removed before the dialog opens so they are not
            // offered as user choices; the hidden list is then reset to the three filter fields.
            if (HiddenNodeColumnName.Contains("initiator") && columns.ContainsKey("initiator"))
            {
                columns.Remove("initiator");
            }
            if (HiddenNodeColumnName.Contains("time") && columns.ContainsKey("time"))
            {
                columns.Remove("time");
            }
            HiddenNodeColumnName = "bondTypeCode,couponKind,assureWay";
            // The dialog receives the reset hidden list and the file path.
            MoreIndicatorForm form = new MoreIndicatorForm(HiddenNodeColumnName, configPath);
            form.SetGridViewColumns += new MoreIndicatorForm.SetGridViewColumnsDelegate(this.SetGridViewColumns);
            form.ShowInTaskbar = false;
            // The dialog gets the live columns dictionary, not a copy.
            form.SelectColumns = columns;
            // The first dialog is kept; later dialogs start from its tree data so earlier choices
            // show again.
            if (_moreIndicatorForm == null)
            {
                // The first dialog is kept in _moreIndicatorForm and disposed only with this
                // panel.
                form.ShowDialog();
                _moreIndicatorForm = form;
            }
            else
            {
                // The kept dialog's tree data seeds the new one.
                DataTable dt = (DataTable)_moreIndicatorForm.checkTreeList.treeList.DataSource;
                form.DataSourceForRecord = dt;
                form.ShowDialog();
                form.Dispose();
            }
        }

        #endregion

        #region 更多筛选

        /// <summary>
        /// Shows the extra filter dialog and, unless it is cancelled, stores its filter text and
        /// keeps the dialog for next time.
        /// </summary>
        private void btn_MoreFilter_Click(object sender, EventArgs e)
        {
            MoreFilterForm moreFilterForm = new MoreFilterForm(_cashBondType);
            moreFilterForm.ShowInTaskbar = false;
            // On the first call _moreFilterForm is null.
            moreFilterForm.SetData(_moreFilterForm);
            DialogResult dialogResult = moreFilterForm.ShowDialog();
            if (dialogResult == DialogResult.Cancel)
            {
                moreFilterForm.Dispose();
                return;
            }
            // The filter string is rebuilt from the dialog whatever other button closed it.
            moreFilterString = string.Empty; ;
            string years = moreFilterForm.Years;
            string issures = moreFilterForm.Issures;
            string dates = moreFilterForm.Dates;
            string durations = moreFilterForm.Durations;
            string trades = moreFilterForm.Trades;
            // The five parts are joined as-is, so spacing between them comes from the dialog's own
            // texts.
            moreFilterString = years + issures + dates + durations + trades;
            if (_moreFilterForm != null)
            {
                // The previous dialog is released before the new one takes its place.
                _moreFilterForm.Dispose();
            }
            _moreFilterForm = moreFilterForm;
            // Any result but Ignore applies the filter and requeries; an empty filter string
            // switches the button back to the plain icon.
            if (dialogResult != DialogResult.Ignore)
            {
                // This crop marks an active extra filter; the check below puts back the plain crop
                // when the filter text is empty.
                btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(480, 16), new Size(16, 16));
                isMoreFilter = true;
                QueryData();
            }
            if (string.IsNullOrEmpty(moreFilterString))
            {
                btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(464, 16), new Size(16, 16));
            }
        }

        #endregion

        #region 改变有限方式选择

        /// <summary>
        /// Requeries the server instead of filtering locally.
        /// </summary>
        private void cmbYouXianFangShi_SelectedIndexChanged(object sender, EventArgs e)
        {
            QueryData();
        }

        #endregion

        #region 改变担保方式选择

        /// <summary>
        /// The guarantee type is filtered locally with the other column filters; no new query is
        /// sent.
        /// </summary>
        private void cmbDanBaoFangShi_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterDataForSelectData();
        }

        #endregion

        /// <summary>
        /// Releases the dialogs, the detail panel, the dictionaries and the designer controls;
        /// everything runs inside one try, so a failure is logged and the remaining steps are
        /// skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Stops the background refresh loop before controls are disposed, so no later query
            // touches disposed controls.
            this.isThreadContinueWork = false;
            try
            {
                if (_moreFilterForm != null)
                {
                    this._moreFilterForm.Dispose();
                    this._moreFilterForm = null;
                }
                // The detail panel is disposed here even though it also sits in the split panel's
                // controls.
                if (detailForCashBond != null)
                {
                    detailForCashBond.Dispose();
                    detailForCashBond = null;
                }
                if (_moreIndicatorForm != null)
                {
                    this._moreIndicatorForm.Dispose();
                    this._moreIndicatorForm = null;
                }
                if (this.defaultCheckTreeList != null)
                {
                    this.defaultCheckTreeList.Dispose();
                    this.defaultCheckTreeList = null;
                }
                // The dictionaries are dropped so nothing holds on to column data after disposal.
                if (columns != null)
                {
                    this.columns = null;
                }
                if (this.bands != null)
                {
                    this.bands = null;
                }
                if (this.tArgs != null)
                {
                    this.tArgs = null;
                }
                if (this.panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                }
                if (this.pcZhaiQuanPingJi != null)
                {
                    this.pcZhaiQuanPingJi.Dispose();
                }
                if (this.labelControl3 != null)
                {
                    this.labelControl3.Dispose();
                }
                if (this.pcZhuTiPingJi != null)
                {
                    this.pcZhuTiPingJi.Dispose();
                }
                if (this.pcXiPiaoLeiBie != null)
                {
                    this.pcXiPiaoLeiBie.Dispose();
                }
                if (this.labelControl4 != null)
                {
                    this.labelControl4.Dispose();
                }
                if (this.labelControl2 != null)
                {
                    this.labelControl2.Dispose();
                }
                if (this.pcZhaiQuanLeiXing != null)
                {
                    this.pcZhaiQuanLeiXing.Dispose();
                }
                if (this.labelControl1 != null)
                {
                    this.labelControl1.Dispose();
                }
                if (this.btn_MoreFilter != null)
                {
                    this.btn_MoreFilter.Dispose();
                }
                if (this.btn_MoreIndicator != null)
                {
                    this.btn_MoreIndicator.Dispose();
                }
                if (this.splitContainerControl1 != null)
                {
                    this.splitContainerControl1.Dispose();
                }
                if (this.labelControl7 != null)
                {
                    this.labelControl7.Dispose();
                }
                if (this.labelControl6 != null)
                {
                    this.labelControl6.Dispose();
                }
                if (this.labelControl8 != null)
                {
                    this.labelControl8.Dispose();
                }
                if (this.buttonBondCode != null)
                {
                    this.buttonBondCode.Dispose();
                }
                if (this.ucGridTableView1 != null)
                {
                    this.ucGridTableView1.Dispose();
                }
                if (this.cmbDanBaoFangShi != null)
                {
                    this.cmbDanBaoFangShi.Dispose();
                }
                if (this.labelControl9 != null)
                {
                    this.labelControl9.Dispose();
                }
                if (this.timer1 != null)
                {
                    this.timer1.Dispose();
                }
                if (this.toolTipController1 != null)
                {
                    this.toolTipController1.Dispose();
                }
                // Components such as the timer and tooltip controller are disposed with the
                // container only when disposing is true.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // The base class is disposed last, after every owned object.
                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                // Disposal errors are logged and not rethrown.
                LogWriter.Write("债券", "初始化错误：" + e.Message + "\r\n" + e.StackTrace, LogScope.Debug);
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.btn_MoreFilter = new DevExpress.XtraEditors.SimpleButton();
            this.btn_MoreIndicator = new DevExpress.XtraEditors.SimpleButton();
            this.cmbDanBaoFangShi = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pcZhaiQuanPingJi = new RenmeDor.PopupControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.pcZhuTiPingJi = new RenmeDor.PopupControl();
            this.pcXiPiaoLeiBie = new RenmeDor.PopupControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.pcZhaiQuanLeiXing = new RenmeDor.PopupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridTableView1 = new UCGridTableView();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBaoFangShi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.btn_MoreFilter);
            this.panelControl1.Controls.Add(this.btn_MoreIndicator);
            this.panelControl1.Controls.Add(this.cmbDanBaoFangShi);
            this.panelControl1.Controls.Add(this.pcZhaiQuanPingJi);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.pcZhuTiPingJi);
            this.panelControl1.Controls.Add(this.pcXiPiaoLeiBie);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.labelControl8);
            this.panelControl1.Controls.Add(this.labelControl7);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl9);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(923, 50);
            this.panelControl1.TabIndex = 1;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(376, 3);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Properties.Click += new System.EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Size = new System.Drawing.Size(86, 20);
            this.buttonBondCode.TabIndex = 9;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // btn_MoreFilter
            // 
            this.btn_MoreFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.AboveText;
            this.btn_MoreFilter.Location = new System.Drawing.Point(553, 27);
            this.btn_MoreFilter.Name = "btn_MoreFilter";
            this.btn_MoreFilter.Size = new System.Drawing.Size(84, 21);
            this.btn_MoreFilter.TabIndex = 7;
            this.btn_MoreFilter.Text = "更多筛选";
            this.btn_MoreFilter.Click += new System.EventHandler(this.btn_MoreFilter_Click);
            // 
            // btn_MoreIndicator
            // 
            this.btn_MoreIndicator.Location = new System.Drawing.Point(471, 27);
            this.btn_MoreIndicator.Name = "btn_MoreIndicator";
            this.btn_MoreIndicator.Size = new System.Drawing.Size(64, 21);
            this.btn_MoreIndicator.TabIndex = 7;
            this.btn_MoreIndicator.Text = "更多指标";
            this.btn_MoreIndicator.Click += new System.EventHandler(this.btn_MoreIndicator_Click);
            // 
            // cmbDanBaoFangShi
            // 
            this.cmbDanBaoFangShi.EditValue = "全部";
            this.cmbDanBaoFangShi.Location = new System.Drawing.Point(376, 28);
            this.cmbDanBaoFangShi.Name = "cmbDanBaoFangShi";
            this.cmbDanBaoFangShi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDanBaoFangShi.Properties.Items.AddRange(new object[] {
            "全部",
            "有担保",
            "无担保"});
            this.cmbDanBaoFangShi.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDanBaoFangShi.Size = new System.Drawing.Size(86, 20);
            this.cmbDanBaoFangShi.TabIndex = 6;
            this.cmbDanBaoFangShi.SelectedIndexChanged += new System.EventHandler(this.cmbDanBaoFangShi_SelectedIndexChanged);
            // 
            // pcZhaiQuanPingJi
            // 
            this.pcZhaiQuanPingJi.DefaultText = null;
            this.pcZhaiQuanPingJi.Location = new System.Drawing.Point(55, 28);
            this.pcZhaiQuanPingJi.Name = "pcZhaiQuanPingJi";
            this.pcZhaiQuanPingJi.Size = new System.Drawing.Size(103, 19);
            this.pcZhaiQuanPingJi.TabIndex = 5;
            this.pcZhaiQuanPingJi.ValueString = "全部";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(5, 30);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "债券评级";
            // 
            // pcZhuTiPingJi
            // 
            this.pcZhuTiPingJi.DefaultText = null;
            this.pcZhuTiPingJi.Location = new System.Drawing.Point(215, 28);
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
            this.labelControl4.Location = new System.Drawing.Point(165, 30);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "主体评级";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(649, 30);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(192, 13);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "点击更多指标可以添加中债估值指标";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(471, 6);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(312, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "债券代码为蓝色，表示该只债券是当天已经有过成交的债券";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(327, 6);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "债券代码";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(327, 30);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(48, 13);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "担保方式";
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
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 50);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridTableView1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(923, 526);
            this.splitContainerControl1.SplitterPosition = 302;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new System.Drawing.Size(923, 302);
            this.ucGridTableView1.TabIndex = 0;
            // 
            // ZuiYouBaoJia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "ZuiYouBaoJia";
            this.Size = new System.Drawing.Size(923, 576);
            this.Load += new System.EventHandler(this.ZuiYouBaoJia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBaoFangShi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private RenmeDor.PopupControl pcZhaiQuanPingJi;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private RenmeDor.PopupControl pcZhuTiPingJi;
        private RenmeDor.PopupControl pcXiPiaoLeiBie;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private RenmeDor.PopupControl pcZhaiQuanLeiXing;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btn_MoreFilter;
        private DevExpress.XtraEditors.SimpleButton btn_MoreIndicator;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        /// <summary>
        /// Created with no grid control or view; SetGridViewColumns(null) in Load builds them.
        /// </summary>
        private UCGridTableView ucGridTableView1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDanBaoFangShi;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Shows the licence hint built in tArgs over locked valuation cells.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;

        #endregion
    }
}
