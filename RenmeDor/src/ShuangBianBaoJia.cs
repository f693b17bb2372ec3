/*
 * Shows a banded grid of two-sided bond quotes above a detail pane for the focused bond, and lets
 * the user narrow the rows with popup filters, a bond code and an extra filter dialog, and pick
 * columns. On load, a hidden CheckTreeList turns an XML config into the `columns` and `bands`
 * dictionaries, the grid is built from them, and GetData sends a report command whose column list
 * is the keys of `columns`. The reply arrives through BindData, which marshals it to the UI thread
 * for UpdateData. UpdateData strips a trailing metadata row, rebinds while keeping the focused
 * row, and re-applies every filter. Rows are grouped on `isCancel`, and `huoDongCount`, taken from
 * the metadata row or the group row key, drives the row numbering. Choosing columns rebuilds the
 * dictionaries and `HiddenNodeColumnName`, rebuilds the view and fetches again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using CyriTo;
using LanraVel;
using DraviNix;
using ZenraBex;
using PriroVel;
using PriroVel.Data;
using TorroVan.BlockDetails;

namespace RenmeDor
{
    /// <summary>
    /// ThreadQueryClass calls the QueryData override to refresh; ISecurityCallBack lets the
    /// security assistant send the chosen bond back through SecurityCallBack.
    /// </summary>
    public class ShuangBianBaoJia : ThreadQueryClass, ISecurityCallBack
    {
        /// <summary>
        /// A column's cells are right-aligned when its caption occurs anywhere in this text,
        /// because the check is String.Contains on the whole string, so any caption that is a
        /// substring of it matches. The same text is given to the grid as NeedSetHAlignmentString.
        /// </summary>
        private const string RightAlignCaptions = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";

        private CashBondType _cashBondType;
        private DetailForCashBond detailForCashBond;
        private MoreFilterForm _moreFilterForm;
        private MoreIndicatorForm _moreIndicatorForm;
        /// <summary>
        /// The number of rows in the first isCancel group. UpdateData sets it from the metadata row
        /// and the group-row draw handler sets it from the group row key. The row indicator uses it
        /// to restart numbering in the second group.
        /// </summary>
        private int huoDongCount;
        /// <summary>
        /// When true, GetData puts moreFilterString into the command. It is only set when the
        /// filter dialog closes with a result other than Cancel or Ignore.
        /// </summary>
        private bool isMoreFilter;
        private System.ComponentModel.IContainer components;
        private PanelControl panelControl1;
        private ButtonEdit buttonBondCode;
        private SimpleButton btn_MoreFilter;
        private SimpleButton btn_MoreIndicator;
        private PopupControl pcZhaiQuanPingJi;
        private LabelControl labelControl3;
        private PopupControl pcZhuTiPingJi;
        private PopupControl pcZhaiQuanLeiXing;
        private LabelControl labelControl4;
        private LabelControl labelControl6;
        private LabelControl labelControl5;
        private LabelControl labelControl2;
        private PopupControl pcBaoJiaJiGou;
        private LabelControl labelControl1;
        private SplitContainerControl splitContainerControl1;
        private UCGridTableView ucGridTableView1;
        private ComboBoxEdit cmbDanBaoFangShi;
        private LabelControl labelControl7;
        private PopupControl pcXiPiaoLeiBie;
        private ToolTipController toolTipController1;
        private string moreFilterString = string.Empty;
        /// <summary>
        /// Caption of the first band: today's date at load, then the time value from each reply's
        /// metadata row.
        /// </summary>
        private string timeCaption = string.Empty;
        /// <summary>
        /// Placeholder {0} takes the comma-joined column keys and {1} takes the extra filter text,
        /// which is empty when no extra filter is active.
        /// </summary>
        private string _cmd = "rpt name=DoubleBid {1} columns={0}";
        public CheckTreeList defaultCheckTreeList = new CheckTreeList();
        /// <summary>
        /// Maps a field name to the caption of the band that holds it.
        /// </summary>
        public Dictionary<string, string> bands = new Dictionary<string, string>();
        /// <summary>
        /// Maps a field name to its column caption. Its keys also form the column list of the query
        /// command.
        /// </summary>
        public Dictionary<string, string> columns = new Dictionary<string, string>();
        /// <summary>
        /// Comma-separated field names that are fetched but hidden in the grid. Tests against it
        /// use String.Contains, so a field name matches when it is any substring of this text.
        /// </summary>
        private string HiddenNodeColumnName = "bondTypeCode,couponKind,assureWay,isCancel";
        /// <summary>
        /// One tooltip setup shared by every hover over a locked cell. It is filled once in the
        /// Load handler.
        /// </summary>
        private ToolTipControllerShowEventArgs tArgs = new ToolTipControllerShowEventArgs();

        /// <summary>
        /// The detail pane gets the same bond type. All five popups share FilterDataForSelectData,
        /// so closing any of them re-applies every filter, not only its own.
        /// </summary>
        public ShuangBianBaoJia(CashBondType cashBondType)
        {
            InitializeComponent();
            _cashBondType = cashBondType;
            this.Dock = DockStyle.Fill;
            // Sets the button image to the 16x16 region at x 464 of the shared icon image.
            // btn_MoreFilter_Click switches between this region and the one at x 480.
            btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(464, 16), new Size(16, 16));
            detailForCashBond = new DetailForCashBond(cashBondType);
            pcBaoJiaJiGou.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataForSelectData);
            pcXiPiaoLeiBie.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataForSelectData);
            pcZhaiQuanLeiXing.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataForSelectData);
            pcZhaiQuanPingJi.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataForSelectData);
            pcZhuTiPingJi.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataForSelectData);
        }

        /// <summary>
        /// Joins the keys of `columns` in dictionary order with commas. For example, keys emCode,
        /// time and isCancel give "emCode,time,isCancel", and an empty dictionary gives an empty
        /// string.
        /// </summary>
        private string SelectColumNames
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (string key in columns.Keys)
                {
                    builder.Append(key);
                    builder.Append(',');
                }
                return builder.ToString().TrimEnd(',');
            }
        }

        /// <summary>
        /// Resolved from the service locator on each access rather than being cached.
        /// </summary>
        public IApp App
        {
            get
            {
                return ServiceHelper.GetService<IApp>();
            }
        }

        /// <summary>
        /// The order of steps matters here. The columns must exist before the grid is built, and
        /// the grid must exist before its events are wired, because InitializeComponent leaves
        /// GridView null.
        /// </summary>
        private void ShuangBianBaoJia_Load(object sender, EventArgs e)
        {
            string tipText = "请与中国债券信息网联系购买，取得浏览该数据的授权！";
            tArgs.AllowHtmlText = DefaultBoolean.True;
            tArgs.Title = "提示";
            tArgs.ToolTip = tipText;
            tArgs.ShowBeak = true;
            tArgs.Rounded = true;
            tArgs.RoundRadius = 7;
            tArgs.ToolTipLocation = ToolTipLocation.LeftBottom;
            tArgs.ToolTipType = ToolTipType.Standard;
            tArgs.IconType = ToolTipIconType.Hand;
            tArgs.IconSize = ToolTipIconSize.Small;
            panelControl1.Appearance.BackColor = Color.FromArgb(235, 236, 239);
            try
            {
                // The tree list is added but kept invisible. It is only used to turn the XML
                // config into the default column and band dictionaries.
                base.Controls.Add(defaultCheckTreeList);
                DataSet dataSet = new DataSet();
                dataSet.ReadXml(App.ConfigDir + "CashBond\\shuangbianbaojia.xml");
                defaultCheckTreeList.SetDataForCashBond(dataSet.Tables[0]);
                defaultCheckTreeList.Visible = false;
                defaultCheckTreeList.GetColumnsANdBandsForCashBond(out bands, out columns);
                // isCancel is always fetched because rows are grouped on it. If the config read
                // throws, the exception is swallowed and these two Add calls are skipped.
                columns.Add("isCancel", "isCancel");
                bands.Add("isCancel", "参考指标");
            }
            catch (Exception)
            {
            }
            splitContainerControl1.Panel2.Controls.Add(detailForCashBond);
            BindPopups();
            // Stands in as the first band caption until a reply supplies its own time.
            timeCaption = DateTime.Now.ToString("yyyy-MM-dd");
            ucGridTableView1.GridAllowSort = true;
            ucGridTableView1.GridColumnAutoWidth = false;
            ucGridTableView1.GridColumnWidth = 120;
            ucGridTableView1.GridShowIndicator = false;
            ucGridTableView1.IsOverrideCustomDrawRowIndicator = true;
            ucGridTableView1.NeedSetHAlignmentString = RightAlignCaptions;
            // A null argument takes the first-build branch, which creates the grid from the
            // dictionaries. Everything after this line uses the GridView created here.
            SetGridViewColumns(null);
            // Newest quotes first by default. SetGridViewColumns later keeps the first sorted
            // column when it rebuilds.
            ucGridTableView1.GridView.SortInfo.Add(ucGridTableView1.GridView.Columns["time"], DevExpress.Data.ColumnSortOrder.Descending);
            ucGridTableView1.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            ucGridTableView1.GridView.DataSourceChanged += new EventHandler(GridView_DataSourceChanged);
            // Set on the view after it is created, so the indicator column shows even though
            // GridShowIndicator was set false. CustomDrawRowIndicator then writes the numbers.
            ucGridTableView1.GridView.OptionsView.ShowIndicator = true;
            ucGridTableView1.GridView.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(GridView_CustomDrawRowIndicator);
            ucGridTableView1.GridView.MouseDown += new MouseEventHandler(GridView_MouseDown);
            ucGridTableView1.GridView.KeyDown += new KeyEventHandler(GridView_KeyDown);
            ucGridTableView1.GridView.KeyUp += new KeyEventHandler(GridView_KeyUp);
            ucGridTableView1.GridView.Click += new EventHandler(GridView_Click);
            ucGridTableView1.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            ucGridTableView1.GridView.MouseMove += new MouseEventHandler(GridView_MouseMove);
            ucGridTableView1.GridView.MouseLeave += new EventHandler(GridView_MouseLeave);
            GetData();
            // Registers this control as the current query, so later refreshes come through
            // QueryData.
            ImmediatelyServer.CurrentQuery = this;
        }

        private void GridView_MouseLeave(object sender, EventArgs e)
        {
            toolTipController1.HideHint();
        }

        /// <summary>
        /// Users for whom Authentication.IsDebtMember is true see no hint. Other users see the
        /// shared tooltip only while over a data cell whose column caption contains "中债"; anywhere
        /// else the hint is hidden.
        /// </summary>
        private void GridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (Authentication.IsDebtMember)
            {
                return;
            }
            GridHitInfo hitInfo = ucGridTableView1.GridView.CalcHitInfo(new Point(e.X, e.Y));
            if (hitInfo == null || hitInfo.Column == null || !hitInfo.InRow)
            {
                toolTipController1.HideHint();
                return;
            }
            if (hitInfo.Column.Caption.Contains("中债"))
            {
                toolTipController1.ShowHint(tArgs);
                return;
            }
            toolTipController1.HideHint();
        }

        /// <summary>
        /// Cells that parse as numbers show four decimals, so 3.5 shows as "3.5000". A value equal
        /// to the string form of float.MaxValue or double.MaxValue shows "--".
        /// </summary>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            double number = 0d;
            if (double.TryParse(e.CellValue.ToString(), out number))
            {
                e.DisplayText = number.ToString("N4");
            }
            // This runs after the numeric formatting and so overrides it.
            if (e.CellValue.ToString() == float.MaxValue.ToString() || e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            // For any column whose caption contains "日期", a parsable date shows as yyyy-MM-dd, and
            // a date whose year is 2079 shows "--". This branch returns, so the lock drawing below
            // never applies to such a column.
            if (e.Column.Caption.Contains("日期"))
            {
                DateTime date = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out date))
                {
                    if (date.Year == 2079)
                    {
                        e.DisplayText = "--";
                        return;
                    }
                    e.DisplayText = date.ToString("yyyy-MM-dd");
                }
                return;
            }
            // Draws a lock icon centred in the cell instead of the value. For bounds X=100,
            // Width=120, Y=20, Height=22 and a 16x16 image, left is 100+60-8 = 152 and top is
            // 20+(22-16)/2 = 23. The image is always drawn at 16x16, and Handled stops the default
            // text drawing.
            if (e.Column.Caption.Contains("中债") && !Authentication.IsDebtMember)
            {
                Image lockImage = RenmeDor.Properties.Resources.lockImage;
                int left = e.Bounds.X + e.Bounds.Width / 2 - lockImage.Size.Width / 2;
                int top = e.Bounds.Y + (e.Bounds.Height - lockImage.Size.Height) / 2;
                e.DisplayText = string.Empty;
                e.Appearance.FillRectangle(e.Cache, e.Bounds);
                e.Graphics.DrawImage(lockImage, (float)left, (float)top, 16f, 16f);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Works with GridView_KeyDown. The focused-row handler is detached while Up or Down is
        /// pressed, so moving through rows does not reload the detail pane on every step. It is
        /// re-attached here and the detail is refreshed once for the final row. The explicit
        /// refresh runs on every key release, not only arrow keys.
        /// </summary>
        private void GridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                ucGridTableView1.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            }
            FocusedRowChangedEventArgs args = new FocusedRowChangedEventArgs(0, ucGridTableView1.GridView.FocusedRowHandle);
            GridView_FocusedRowChanged(sender, args);
        }

        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                ucGridTableView1.GridView.FocusedRowChanged -= new FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
            }
        }

        private void GridView_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses column 0 of the data row as the bond code. The previous code is kept as
        /// HistroyEmCode before it is overwritten. When no data row is under the handle, for
        /// example on a group row, the code is cleared. The detail pane reloads in every case.
        /// </summary>
        private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            DataRow row = ucGridTableView1.GridView.GetDataRow(e.FocusedRowHandle);
            if (row == null)
            {
                detailForCashBond.CurrentEmCode = string.Empty;
            }
            else
            {
                detailForCashBond.HistroyEmCode = detailForCashBond.CurrentEmCode;
                detailForCashBond.CurrentEmCode = row[0].ToString();
            }
            detailForCashBond.RefreshData();
        }

        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            BandedGridView view = sender as BandedGridView;
            BandedGridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
            if (hitInfo.InColumnPanel)
            {
            }
        }

        /// <summary>
        /// Data rows are numbered within their group. Rows up to huoDongCount count from 1, and
        /// rows after it restart at 1. With huoDongCount 12, handle 5 shows 6 and handle 12 shows
        /// 1.
        /// </summary>
        private void GridView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                if (e.RowHandle + 1 > huoDongCount)
                {
                    e.Info.DisplayText = (e.RowHandle + 1 - huoDongCount).ToString();
                }
                else
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                }
            }
            if (e.Info.Kind == DevExpress.Utils.Drawing.IndicatorKind.Header)
            {
                e.Info.DisplayText = "序号";
            }
        }

        /// <summary>
        /// Called from the query thread. Invoke runs GetData on the UI thread because GetData reads
        /// control state.
        /// </summary>
        public override void QueryData()
        {
            base.Invoke(new ThreadQueryClass.QueryDataDelegate(GetData));
        }

        /// <summary>
        /// With columns emCode and time and no extra filter, the format gives "rpt name=DoubleBid
        /// columns=emCode,time". The Replace step turns the double space into a single one. Replace
        /// makes only one pass, so a run of three spaces becomes two.
        /// </summary>
        private void GetData()
        {
            string command = string.Empty;
            if (isMoreFilter)
            {
                command = string.Format(_cmd, SelectColumNames, moreFilterString);
            }
            else
            {
                command = string.Format(_cmd, SelectColumNames, string.Empty);
            }
            command = command.Replace("  ", " ");
            LogWriter.Write("银行间现券", "双边报价查询数据：" + command, LogScope.Default);
            // The request is asynchronous. The DataTable comes back through BindData, possibly on
            // another thread.
            Requestor.AsyncBindDataSource<DataTable>(command, new Action<DataTable>(BindData), "Bond", null, null, null);
        }

        /// <summary>
        /// Each popup either clears its column filter when its value is "全部" or sets an "in (...)"
        /// filter whose list is ValueString pasted in verbatim. ValueString must therefore already
        /// be a comma-separated list of values quoted in the filter syntax. The named grid columns
        /// must exist, which GetColumnsANdBandsForCashBond ensures for initiator, bondRating,
        /// mainRating and time.
        /// </summary>
        private void FilterDataForSelectData()
        {
            if (pcBaoJiaJiGou.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["initiator"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["initiator"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[initiator] in (" + pcBaoJiaJiGou.ValueString + ")");
            }
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[couponKind] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            if (pcZhaiQuanPingJi.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["bondRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["bondRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[bondRating] in (" + pcZhaiQuanPingJi.ValueString + ")");
            }
            if (pcZhaiQuanLeiXing.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[bondTypeCode] in (" + pcZhaiQuanLeiXing.ValueString + ")");
            }
            if (pcZhuTiPingJi.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["mainRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["mainRating"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[mainRating] in (" + pcZhuTiPingJi.ValueString + ")");
            }
            // The combo indices follow its item order set in InitializeComponent. Index 0 clears
            // the filter, index 1 keeps assureWay '1' and index 2 keeps assureWay '0'. Any other
            // index leaves the previous filter in place.
            if (cmbDanBaoFangShi.SelectedIndex == 0)
            {
                ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
                return;
            }
            if (cmbDanBaoFangShi.SelectedIndex == 1)
            {
                ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[assureWay] in ('1')");
                return;
            }
            if (cmbDanBaoFangShi.SelectedIndex == 2)
            {
                ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[assureWay] in ('0')");
            }
        }

        /// <summary>
        /// Marshals the reply to the UI thread before UpdateData touches the grid.
        /// </summary>
        private void BindData(DataTable dtSource)
        {
            UpdateDataSource update = new UpdateDataSource(UpdateData);
            base.Invoke(update, new object[] { dtSource });
        }

        /// <summary>
        /// An empty or null reply leaves the current grid unchanged. Otherwise the last row is a
        /// metadata row and not a quote, so it is read and removed before binding.
        /// </summary>
        private void UpdateData(DataTable dtSource)
        {
            if (dtSource == null || dtSource.Rows.Count == 0)
            {
                LogWriter.Write("银行间现券", "双边报价返回绑定数据为空", LogScope.Default);
                return;
            }
            LogWriter.Write("银行间现券", "双边报价返回绑定数据", LogScope.Default);
            lock (ucGridTableView1)
            {
                if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
                {
                    // Metadata row column 0 holds the time shown as the first band caption.
                    string time = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                    timeCaption = time;
                    BandedGridView bandedView = ucGridTableView1.GridView as BandedGridView;
                    if (bandedView != null && bandedView.Bands.Count > 0 && !string.IsNullOrEmpty(time))
                    {
                        bandedView.Bands[0].Caption = time;
                    }
                    string countInfo = dtSource.Rows[dtSource.Rows.Count - 1][1].ToString();
                    try
                    {
                        // Column 1 is split first on ';' and then on ':'. For example, "a:12;b:5"
                        // gives "a:12", then "12", so huoDongCount becomes 12. TryParse sets 0
                        // when the text is not a number. An exception from missing separators is
                        // swallowed before TryParse runs, which keeps the old count.
                        string firstPart = countInfo.Split(';')[0];
                        int.TryParse(firstPart.Split(':')[1], out huoDongCount);
                    }
                    catch (Exception)
                    {
                    }
                    dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                    string codeField = "emCode";
                    string timeField = "time";
                    string initiatorField = "initiator";
                    // The focused row is read from the old binding before it is replaced. Its
                    // code, time and initiator together identify the row again after the rebind.
                    DataRow focusedRow = ucGridTableView1.GridView.GetDataRow(ucGridTableView1.GridView.FocusedRowHandle);
                    if (focusedRow != null)
                    {
                        string focusedCode = focusedRow[codeField].ToString();
                        string focusedTime = focusedRow[timeField].ToString();
                        string focusedInitiator = focusedRow[initiatorField].ToString();
                        // The detail pane reloads for the focused bond before the new table is
                        // bound.
                        detailForCashBond.CurrentEmCode = focusedCode;
                        detailForCashBond.RefreshData();
                        DataTable oldSource = ucGridTableView1.GridControl.DataSource as DataTable;
                        // If the new table is the same table that is already bound, rebinding is
                        // skipped. Only the detail pane is refreshed, and the filters below are
                        // not re-applied.
                        if (oldSource != null && object.ReferenceEquals(oldSource, dtSource))
                        {
                            return;
                        }
                        ucGridTableView1.GridControl.DataSource = dtSource;
                        ucGridTableView1.GridControl.RefreshDataSource();
                        // Focus moves to the first visible row that matches all three saved
                        // values. If none matches, focus stays wherever the rebind left it.
                        for (int i = 0; i < ucGridTableView1.GridView.RowCount; i++)
                        {
                            DataRow row = ucGridTableView1.GridView.GetDataRow(i);
                            if (row != null && row[codeField] != null && row[timeField] != null && row[initiatorField] != null && row[codeField].ToString() == focusedCode && row[timeField].ToString() == focusedTime && row[initiatorField].ToString() == focusedInitiator)
                            {
                                ucGridTableView1.GridView.FocusedRowHandle = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        ucGridTableView1.GridControl.DataSource = dtSource;
                        ucGridTableView1.GridControl.RefreshDataSource();
                    }
                    // Column filters are set again after the new data is bound, so the bond-code
                    // and popup filters still narrow the fresh rows.
                    if (!string.IsNullOrEmpty(buttonBondCode.Text))
                    {
                        FilterData(buttonBondCode.Text);
                    }
                    FilterDataForSelectData();
                    try
                    {
                        // Group row handles are negative and -1 is the first group row. With the
                        // ascending isCancel sort, that is the group with the lowest isCancel
                        // value. Failures are swallowed.
                        ucGridTableView1.GridView.ExpandGroupRow(-1);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Expands the first group again whenever a new source is bound.
        /// </summary>
        private void GridView_DataSourceChanged(object sender, EventArgs e)
        {
            ucGridTableView1.GridView.ExpandGroupRow(-1);
        }

        /// <summary>
        /// Each popup gets its choice list from the shared CashBond tables. The popup values start
        /// as "全部" in InitializeComponent, which means no filter.
        /// </summary>
        private void BindPopups()
        {
            pcXiPiaoLeiBie.SetData(CashBond.XipiaoleibieDataTable);
            pcZhaiQuanPingJi.SetData(CashBond.ZhaiquanpingjiDataTable);
            pcZhaiQuanLeiXing.SetData(CashBond.ZhaiquanleixingDataTable);
            pcZhuTiPingJi.SetData(CashBond.ZhutipingjiDataTable);
            pcBaoJiaJiGou.SetData(CashBond.BaojiajigouDataTable);
        }

        /// <summary>
        /// Every edit opens the security assistant for bonds. Clearing the text removes the code
        /// filter. Selection is reset so the caret stays at the end while typing.
        /// </summary>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            SecuAsstAPI.Show(buttonBondCode, this, this, SecuAsstBlockType.Bond);
            if (string.IsNullOrEmpty(buttonBondCode.Text))
            {
                FilterData(string.Empty);
            }
            buttonBondCode.SelectionLength = 0;
            buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }

        /// <summary>
        /// The change handler is detached while the text is set, so setting the code does not
        /// reopen the assistant. The grid is then filtered to the chosen code.
        /// </summary>
        public void SecurityCallBack(LanraVel.Security security)
        {
            buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
            buttonBondCode.Text = security.EmCode;
            buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
            FilterData(buttonBondCode.Text);
        }

        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                ServiceHelper.GetService<IApp>();
                SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Default);
            }
        }

        /// <summary>
        /// Opens the manual import dialog for bonds and takes SECURITYCODE from the first row of
        /// the chosen sector. The text is set with the change handler detached, as in
        /// SecurityCallBack. The dialog is disposed whether or not OK was pressed.
        /// </summary>
        private void buttonBondCode_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ImportByManual importForm = new ImportByManual();
            importForm.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.Bond;
            importForm.ShowInTaskbar = false;
            importForm.StartPosition = FormStartPosition.CenterScreen;
            if (importForm.ShowDialog() == DialogResult.OK && importForm.OImportByManualControl.CurrentSectorView != null)
            {
                DataTable table = importForm.OImportByManualControl.CurrentSectorView.ToTable();
                if (table != null && table.Rows.Count > 0)
                {
                    string securityCode = table.Rows[0]["SECURITYCODE"].ToString();
                    table.Rows[0]["SECURITYSHORTNAME"].ToString();
                    buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
                    buttonBondCode.Text = securityCode;
                    buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
                    FilterData(buttonBondCode.Text);
                }
            }
            importForm.Dispose();
        }

        /// <summary>
        /// Clearing the text raises EditValueChanged, whose empty-text branch removes the code
        /// filter.
        /// </summary>
        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            buttonBondCode.Text = string.Empty;
        }

        /// <summary>
        /// Filters on the first grid column using the field name emCode, so emCode must be column
        /// 0, which is also the column GridView_FocusedRowChanged reads. An empty code removes the
        /// filter.
        /// </summary>
        private void FilterData(string emCode)
        {
            if (string.IsNullOrEmpty(emCode))
            {
                ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[emCode] in ('" + emCode + "')");
            }
            // Tells the detail pane whether the filter left the grid with no rows.
            detailForCashBond.isNODataInMainGridView = ucGridTableView1.GridView.RowCount == 0;
        }

        /// <summary>
        /// Before the dialog opens, initiator and time are removed from `columns` when the hidden
        /// list shows they were added only to be hidden. This keeps them from appearing as user
        /// choices. The hidden list is then reset to its base value so names appended by
        /// GetColumnsANdBandsForCashBond do not pile up.
        /// </summary>
        private void btn_MoreIndicator_Click(object sender, EventArgs e)
        {
            string configPath = App.ConfigDir + "CashBond\\shuangbianbaojia.xml";
            if (HiddenNodeColumnName.Contains("initiator") && columns.ContainsKey("initiator"))
            {
                columns.Remove("initiator");
            }
            if (HiddenNodeColumnName.Contains("time") && columns.ContainsKey("time"))
            {
                columns.Remove("time");
            }
            HiddenNodeColumnName = "bondTypeCode,couponKind,assureWay,isCancel";
            MoreIndicatorForm indicatorForm = new MoreIndicatorForm(HiddenNodeColumnName, configPath);
            indicatorForm.SetGridViewColumns += new MoreIndicatorForm.SetGridViewColumnsDelegate(SetGridViewColumns);
            indicatorForm.ShowInTaskbar = false;
            indicatorForm.SelectColumns = columns;
            // The first dialog is kept after it closes. Later dialogs are seeded with its tree's
            // DataSource through DataSourceForRecord and are disposed after they close.
            if (_moreIndicatorForm == null)
            {
                indicatorForm.ShowDialog();
                _moreIndicatorForm = indicatorForm;
                return;
            }
            DataTable record = (DataTable)_moreIndicatorForm.checkTreeList.treeList.DataSource;
            indicatorForm.DataSourceForRecord = record;
            indicatorForm.ShowDialog();
            indicatorForm.Dispose();
        }

        /// <summary>
        /// Called with null once from the Load handler, and with a form from the indicator dialog's
        /// SetGridViewColumns event. The rebuild branch replaces all bands and columns in place,
        /// keeps the first sort, and ends by fetching again because the column list sent in the
        /// command has changed.
        /// </summary>
        private void SetGridViewColumns(MoreIndicatorForm moreIndicatorForm)
        {
            BandedGridView view = ucGridTableView1.GridView as BandedGridView;
            // First build: the grid is created from the dictionaries, the first band is pinned
            // left with the current time as its caption, hidden fields are hidden, and the
            // isCancel grouping is set up.
            if (view == null)
            {
                ucGridTableView1.CreateGridControl(columns, bands, null);
                view = ucGridTableView1.GridView as BandedGridView;
                view.Bands[0].Caption = timeCaption;
                view.Bands[0].Fixed = FixedStyle.Left;
                foreach (GridColumn column in view.Columns)
                {
                    if (HiddenNodeColumnName.Contains(column.FieldName))
                    {
                        column.Visible = false;
                    }
                }
                SetSortColumn(view);
                return;
            }
            // Replaces `columns` and `bands` with fresh dictionaries from the dialog's tree, so
            // isCancel can be added to them once below.
            if (moreIndicatorForm != null)
            {
                GetColumnsANdBandsForCashBond(moreIndicatorForm);
            }
            columns.Add("isCancel", "isCancel");
            bands.Add("isCancel", "参考指标");

            string sortFieldName = string.Empty;
            DevExpress.Data.ColumnSortOrder sortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            // Only the first sorted column is carried over. It is re-added after the columns are
            // rebuilt, as long as its field still exists.
            if (view.SortedColumns.Count > 0)
            {
                sortFieldName = view.SortedColumns[0].FieldName;
                sortOrder = view.SortedColumns[0].SortOrder;
            }
            view.Bands.Clear();
            view.Columns.Clear();

            // A throwaway grid is built from the dictionaries only to get the band and column
            // layout. Its columns are then copied one by one into the existing view, so the view
            // and its wired events stay in place.
            UCGridTableView template = new UCGridTableView();
            template.GridAllowSort = true;
            template.GridShowIndicator = true;
            template.GridColumnAutoWidth = false;
            template.GridColumnWidth = 120;
            template.GridShowIndicator = true;
            template.NeedSetHAlignmentString = RightAlignCaptions;
            template.CreateGridControl(columns, bands, null);
            BandedGridView templateView = template.GridView as BandedGridView;

            foreach (GridBand sourceBand in templateView.Bands)
            {
                GridBand band = view.Bands.AddBand(sourceBand.Caption);
                band.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                foreach (BandedGridColumn sourceColumn in sourceBand.Columns)
                {
                    BandedGridColumn column = new BandedGridColumn();
                    column.Caption = sourceColumn.Caption;
                    column.FieldName = sourceColumn.FieldName;
                    column.Name = sourceColumn.Name;
                    if (RightAlignCaptions.Contains(column.Caption))
                    {
                        column.AppearanceCell.Options.UseTextOptions = true;
                        column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                    }
                    column.OptionsColumn.FixedWidth = false;
                    column.AppearanceHeader.Options.UseTextOptions = true;
                    column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    column.Visible = true;
                    column.OwnerBand = band;
                    view.Columns.Add(column);
                    // When the copied isCancel column is met, sorting is reset to isCancel
                    // ascending and grouping is set on it alone, as SetSortColumn does on the
                    // first build.
                    if (column.FieldName == "isCancel")
                    {
                        column.SortMode = ColumnSortMode.Custom;
                        column.GroupInterval = ColumnGroupInterval.Value;
                        view.SortInfo.Clear();
                        view.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(column, DevExpress.Data.ColumnSortOrder.Ascending) });
                        view.ClearGrouping();
                        view.Columns["isCancel"].GroupIndex = 0;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sortFieldName))
            {
                view.SortInfo.Add(view.Columns[sortFieldName], sortOrder);
            }
            foreach (GridColumn column in view.Columns)
            {
                // Width is 12 pixels per caption character with a floor of 120. A 14-character
                // caption gives 168, and a 5-character caption gives 60, raised to 120.
                int captionWidth = column.Caption.Length * 12;
                column.Width = 120 > captionWidth ? 120 : captionWidth;
                if (HiddenNodeColumnName.Contains(column.FieldName))
                {
                    column.Visible = false;
                }
            }
            // The default first-band caption "报价基本信息" is swapped for the time caption. Any band
            // whose columns are all hidden is hidden too, so no empty band header shows.
            if (view.Bands.Count > 0)
            {
                if (view.Bands[0].Caption == "报价基本信息")
                {
                    view.Bands[0].Caption = timeCaption;
                }
                view.Bands[0].Fixed = FixedStyle.Left;
                for (int i = 0; i < view.Bands.Count; i++)
                {
                    string visibleFields = string.Empty;
                    foreach (GridColumn column in view.Bands[i].Columns)
                    {
                        if (HiddenNodeColumnName.Contains(column.FieldName))
                        {
                            column.Visible = false;
                        }
                        else
                        {
                            visibleFields += column.FieldName;
                        }
                    }
                    if (string.IsNullOrEmpty(visibleFields))
                    {
                        view.Bands[i].Visible = false;
                    }
                }
            }
            GetData();
        }

        /// <summary>
        /// If isCancel is not in `columns`, a grid column is created for it here with a count
        /// summary. Otherwise the existing column is switched to custom sort. Either way the view
        /// sorts and groups on isCancel ascending, so lower isCancel values group first.
        /// </summary>
        private void SetSortColumn(BandedGridView bandedGridView)
        {
            if (!columns.ContainsKey("isCancel"))
            {
                BandedGridColumn column = new BandedGridColumn();
                column.FieldName = "isCancel";
                column.SortMode = ColumnSortMode.Custom;
                column.GroupInterval = ColumnGroupInterval.Value;
                column.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
                column.SummaryItem.FieldName = "isCancel";
                column.SummaryItem.DisplayFormat = "{0}";
                bandedGridView.Columns.Add(column);
                bandedGridView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(column, DevExpress.Data.ColumnSortOrder.Ascending) });
            }
            else
            {
                foreach (BandedGridColumn column in bandedGridView.Columns)
                {
                    if (column.FieldName == "isCancel")
                    {
                        column.SortMode = ColumnSortMode.Custom;
                        column.GroupInterval = ColumnGroupInterval.Value;
                        bandedGridView.SortInfo.Clear();
                        bandedGridView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(column, DevExpress.Data.ColumnSortOrder.Ascending) });
                        break;
                    }
                }
            }
            // The group text for isCancel is rewritten in bandedGridView_CustomDrawGroupRow.
            bandedGridView.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(bandedGridView_CustomDrawGroupRow);
            // BeginSort and EndSort wrap the regrouping so it is applied in one pass. The finally
            // block makes sure EndSort runs even if setting GroupIndex throws.
            bandedGridView.BeginSort();
            try
            {
                bandedGridView.ClearGrouping();
                bandedGridView.Columns["isCancel"].GroupIndex = 0;
            }
            finally
            {
                bandedGridView.EndSort();
            }
        }

        /// <summary>
        /// Only group rows of a custom-sort column are handled. The raw isCancel group text for
        /// value 0 becomes "活动" and the text for value 1 becomes "已成交或撤单".
        /// </summary>
        private void bandedGridView_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridGroupRowInfo groupInfo = e.Info as GridGroupRowInfo;
            if (groupInfo == null)
            {
                return;
            }
            if (groupInfo.Column.SortMode != ColumnSortMode.Custom)
            {
                return;
            }
            if (groupInfo.GroupText.Contains("isCancel: [#image]0"))
            {
                groupInfo.GroupText = groupInfo.GroupText.Replace("isCancel: [#image]0", "活动");
            }
            else if (groupInfo.GroupText.Contains("isCancel: [#image]1"))
            {
                groupInfo.GroupText = groupInfo.GroupText.Replace("isCancel: [#image]1", "已成交或撤单");
            }
            // For the "活动" group, the first 21 characters of the row key are dropped and the rest
            // is parsed as the row count stored in huoDongCount. If parsing fails, TryParse leaves
            // 0.
            if (groupInfo.GroupText.Contains("活动"))
            {
                string rowKey = groupInfo.RowKey.ToString();
                rowKey = rowKey.Remove(0, 21);
                int count = 0;
                int.TryParse(rowKey, out count);
                huoDongCount = count;
            }
        }

        /// <summary>
        /// Rebuilds both dictionaries from the dialog's tree. It then makes sure bondRating,
        /// mainRating, initiator and time are always fetched, because the filters and the focus
        /// matching in UpdateData need them. A field the user did not pick is added and appended to
        /// the hidden list; a field the user did pick is removed from that list. For example,
        /// leaving time unpicked adds "报价时间" and appends ",time".
        /// </summary>
        private void GetColumnsANdBandsForCashBond(MoreIndicatorForm moreIndicatorForm)
        {
            bands = new Dictionary<string, string>();
            columns = new Dictionary<string, string>();
            moreIndicatorForm.checkTreeList.GetColumnsANdBandsForCashBond(out bands, out columns);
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
            if (!columns.ContainsKey("initiator"))
            {
                columns.Add("initiator", "报价机构");
                HiddenNodeColumnName += ",initiator";
            }
            else
            {
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",initiator", string.Empty);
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
            // Gives each added field a band, so each added field falls under one of the bands.
            if (!bands.ContainsKey("time"))
            {
                bands.Add("time", "报价基本信息");
            }
            if (!bands.ContainsKey("bondRating"))
            {
                bands.Add("bondRating", "参考指标");
            }
            if (!bands.ContainsKey("mainRating"))
            {
                bands.Add("mainRating", "参考指标");
            }
            if (!bands.ContainsKey("initiator"))
            {
                bands.Add("initiator", "买入信息");
            }
        }

        /// <summary>
        /// The new dialog is seeded from the last accepted one. Cancel discards it and changes
        /// nothing.
        /// </summary>
        private void btn_MoreFilter_Click(object sender, EventArgs e)
        {
            MoreFilterForm filterForm = new MoreFilterForm(_cashBondType);
            filterForm.ShowInTaskbar = false;
            filterForm.SetData(_moreFilterForm);
            DialogResult result = filterForm.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                filterForm.Dispose();
                return;
            }
            moreFilterString = string.Empty;
            // The extra filter is the plain concatenation of the dialog's five parts. It becomes
            // placeholder {1} of the command.
            moreFilterString = filterForm.Years + filterForm.Issures + filterForm.Dates + filterForm.Durations + filterForm.Trades;
            if (_moreFilterForm != null)
            {
                _moreFilterForm.Dispose();
            }
            _moreFilterForm = filterForm;
            // Ignore keeps the new filter text and dialog but neither sets isMoreFilter nor
            // refetches. Any other result switches to the active icon and fetches with the filter.
            if (result != DialogResult.Ignore)
            {
                btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(480, 16), new Size(16, 16));
                isMoreFilter = true;
                GetData();
            }
            // An empty filter text puts back the default icon, even after the active icon was set
            // just above.
            if (string.IsNullOrEmpty(moreFilterString))
            {
                btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(464, 16), new Size(16, 16));
            }
        }

        /// <summary>
        /// The guarantee combo re-applies all filters, not only its own.
        /// </summary>
        private void cmbDanBaoFangShi_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterDataForSelectData();
        }

        /// <summary>
        /// Clears isThreadContinueWork first, then disposes the owned forms, the hidden tree list
        /// and the child controls. The whole body is inside a try, so a failure anywhere, including
        /// in base.Dispose, is logged instead of thrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            isThreadContinueWork = false;
            try
            {
                if (detailForCashBond != null)
                {
                    detailForCashBond.Dispose();
                    detailForCashBond = null;
                }
                if (_moreFilterForm != null)
                {
                    _moreFilterForm.Dispose();
                    _moreFilterForm = null;
                }
                if (_moreIndicatorForm != null)
                {
                    _moreIndicatorForm.Dispose();
                    _moreIndicatorForm = null;
                }
                if (defaultCheckTreeList != null)
                {
                    defaultCheckTreeList.Dispose();
                    defaultCheckTreeList = null;
                }
                if (tArgs != null)
                {
                    tArgs = null;
                }
                if (bands != null)
                {
                    bands = null;
                }
                if (columns != null)
                {
                    columns = null;
                }
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                }
                if (buttonBondCode != null)
                {
                    buttonBondCode.Dispose();
                }
                if (btn_MoreFilter != null)
                {
                    btn_MoreFilter.Dispose();
                }
                if (btn_MoreIndicator != null)
                {
                    btn_MoreIndicator.Dispose();
                }
                if (pcZhaiQuanPingJi != null)
                {
                    pcZhaiQuanPingJi.Dispose();
                }
                if (labelControl3 != null)
                {
                    labelControl3.Dispose();
                }
                if (pcZhuTiPingJi != null)
                {
                    pcZhuTiPingJi.Dispose();
                }
                if (pcZhaiQuanLeiXing != null)
                {
                    pcZhaiQuanLeiXing.Dispose();
                }
                if (labelControl4 != null)
                {
                    labelControl4.Dispose();
                }
                if (labelControl6 != null)
                {
                    labelControl6.Dispose();
                }
                if (labelControl5 != null)
                {
                    labelControl5.Dispose();
                }
                if (labelControl2 != null)
                {
                    labelControl2.Dispose();
                }
                if (pcBaoJiaJiGou != null)
                {
                    pcBaoJiaJiGou.Dispose();
                }
                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                }
                if (splitContainerControl1 != null)
                {
                    splitContainerControl1.Dispose();
                }
                if (ucGridTableView1 != null)
                {
                    ucGridTableView1.Dispose();
                }
                if (cmbDanBaoFangShi != null)
                {
                    cmbDanBaoFangShi.Dispose();
                }
                if (labelControl7 != null)
                {
                    labelControl7.Dispose();
                }
                if (pcXiPiaoLeiBie != null)
                {
                    pcXiPiaoLeiBie.Dispose();
                }
                if (toolTipController1 != null)
                {
                    toolTipController1.Dispose();
                }
                // The designer container is disposed only on an explicit dispose.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Default);
            }
        }

        /// <summary>
        /// Designer layout: a 50-pixel top panel holds the filter controls. Below it, a vertical
        /// split puts the grid in Panel1, 302 pixels high, and the Load handler adds the detail
        /// pane to Panel2. Every popup starts at "全部", and the guarantee combo's item order matches
        /// the indices used in FilterDataForSelectData.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController1 = new ToolTipController(this.components);
            this.splitContainerControl1 = new SplitContainerControl();
            this.ucGridTableView1 = new UCGridTableView();
            this.panelControl1 = new PanelControl();
            this.pcXiPiaoLeiBie = new PopupControl();
            this.buttonBondCode = new ButtonEdit();
            this.btn_MoreFilter = new SimpleButton();
            this.btn_MoreIndicator = new SimpleButton();
            this.cmbDanBaoFangShi = new ComboBoxEdit();
            this.pcZhaiQuanPingJi = new PopupControl();
            this.labelControl3 = new LabelControl();
            this.pcZhuTiPingJi = new PopupControl();
            this.pcZhaiQuanLeiXing = new PopupControl();
            this.labelControl4 = new LabelControl();
            this.labelControl7 = new LabelControl();
            this.labelControl6 = new LabelControl();
            this.labelControl5 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.pcBaoJiaJiGou = new PopupControl();
            this.labelControl1 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBaoFangShi.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new Point(0, 50);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridTableView1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new Size(923, 514);
            this.splitContainerControl1.SplitterPosition = 302;
            this.splitContainerControl1.TabIndex = 3;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new Point(0, 0);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new Size(923, 302);
            this.ucGridTableView1.TabIndex = 0;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.pcXiPiaoLeiBie);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.btn_MoreFilter);
            this.panelControl1.Controls.Add(this.btn_MoreIndicator);
            this.panelControl1.Controls.Add(this.cmbDanBaoFangShi);
            this.panelControl1.Controls.Add(this.pcZhaiQuanPingJi);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.pcZhuTiPingJi);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.labelControl7);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.pcBaoJiaJiGou);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(923, 50);
            this.panelControl1.TabIndex = 2;
            // 
            // pcXiPiaoLeiBie
            // 
            this.pcXiPiaoLeiBie.DefaultText = null;
            this.pcXiPiaoLeiBie.Location = new Point(376, 3);
            this.pcXiPiaoLeiBie.Name = "pcXiPiaoLeiBie";
            this.pcXiPiaoLeiBie.Size = new Size(86, 20);
            this.pcXiPiaoLeiBie.TabIndex = 10;
            this.pcXiPiaoLeiBie.ValueString = "全部";
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new Point(520, 3);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Properties.Click += new EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Size = new Size(86, 20);
            this.buttonBondCode.TabIndex = 9;
            this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // btn_MoreFilter
            // 
            this.btn_MoreFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.btn_MoreFilter.Location = new Point(553, 27);
            this.btn_MoreFilter.Name = "btn_MoreFilter";
            this.btn_MoreFilter.Size = new Size(84, 21);
            this.btn_MoreFilter.TabIndex = 7;
            this.btn_MoreFilter.Text = "更多筛选";
            this.btn_MoreFilter.Click += new EventHandler(this.btn_MoreFilter_Click);
            // 
            // btn_MoreIndicator
            // 
            this.btn_MoreIndicator.Location = new Point(471, 27);
            this.btn_MoreIndicator.Name = "btn_MoreIndicator";
            this.btn_MoreIndicator.Size = new Size(64, 21);
            this.btn_MoreIndicator.TabIndex = 7;
            this.btn_MoreIndicator.Text = "更多指标";
            this.btn_MoreIndicator.Click += new EventHandler(this.btn_MoreIndicator_Click);
            // 
            // cmbDanBaoFangShi
            // 
            this.cmbDanBaoFangShi.EditValue = "全部";
            this.cmbDanBaoFangShi.Location = new Point(376, 28);
            this.cmbDanBaoFangShi.Name = "cmbDanBaoFangShi";
            this.cmbDanBaoFangShi.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cmbDanBaoFangShi.Properties.Items.AddRange(new object[] {
                "全部",
                "有担保",
                "无担保"});
            this.cmbDanBaoFangShi.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cmbDanBaoFangShi.Size = new Size(86, 20);
            this.cmbDanBaoFangShi.TabIndex = 6;
            this.cmbDanBaoFangShi.SelectedIndexChanged += new EventHandler(this.cmbDanBaoFangShi_SelectedIndexChanged);
            // 
            // pcZhaiQuanPingJi
            // 
            this.pcZhaiQuanPingJi.DefaultText = null;
            this.pcZhaiQuanPingJi.Location = new Point(55, 28);
            this.pcZhaiQuanPingJi.Name = "pcZhaiQuanPingJi";
            this.pcZhaiQuanPingJi.Size = new Size(103, 19);
            this.pcZhaiQuanPingJi.TabIndex = 5;
            this.pcZhaiQuanPingJi.ValueString = "全部";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(5, 30);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(48, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "债券评级";
            // 
            // pcZhuTiPingJi
            // 
            this.pcZhuTiPingJi.DefaultText = null;
            this.pcZhuTiPingJi.Location = new Point(215, 28);
            this.pcZhuTiPingJi.Name = "pcZhuTiPingJi";
            this.pcZhuTiPingJi.Size = new Size(103, 19);
            this.pcZhuTiPingJi.TabIndex = 3;
            this.pcZhuTiPingJi.ValueString = "全部";
            // 
            // pcZhaiQuanLeiXing
            // 
            this.pcZhaiQuanLeiXing.DefaultText = null;
            this.pcZhaiQuanLeiXing.Location = new Point(215, 3);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new Size(103, 19);
            this.pcZhaiQuanLeiXing.TabIndex = 3;
            this.pcZhaiQuanLeiXing.ValueString = "全部";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(165, 30);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(48, 13);
            this.labelControl4.TabIndex = 2;
            this.labelControl4.Text = "主体评级";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new Point(327, 30);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(48, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "担保方式";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new Point(471, 6);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(48, 13);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "债券代码";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new Point(327, 6);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new Size(48, 13);
            this.labelControl5.TabIndex = 2;
            this.labelControl5.Text = "息票类别";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(165, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(48, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "债券类型";
            // 
            // pcBaoJiaJiGou
            // 
            this.pcBaoJiaJiGou.DefaultText = null;
            this.pcBaoJiaJiGou.Location = new Point(56, 5);
            this.pcBaoJiaJiGou.Name = "pcBaoJiaJiGou";
            this.pcBaoJiaJiGou.Size = new Size(103, 19);
            this.pcBaoJiaJiGou.TabIndex = 1;
            this.pcBaoJiaJiGou.ValueString = "全部";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(5, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(48, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "报价机构";
            // 
            // ShuangBianBaoJia
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "ShuangBianBaoJia";
            this.Size = new Size(923, 564);
            this.Load += new EventHandler(this.ShuangBianBaoJia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBaoFangShi.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
