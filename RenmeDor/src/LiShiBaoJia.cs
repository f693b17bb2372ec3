/*
 * Shows one of three bond history reports in a banded grid: quotes, daily market history or
 * intraday market history, chosen by the CashBondType passed to the constructor. On load it reads
 * the indicator template and builds the grid. The quote view builds from the columns and bands
 * dictionaries; the market views build from a fixed header string. It then sets default dates and
 * sends an asynchronous report command made from a per-type template, the date range, the selected
 * field list and the more-filter string. Results come back through BindData, are marshalled to the
 * UI thread, bound, and then filtered in the grid by the popups, the guarantee combo and the bond
 * code. The indicator dialog rebuilds the quote grid and requeries, and the more-filter dialog
 * changes the command's filter text and requeries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DraviNix;
using CyriTo;
using LanraVel;
using PriroVel;
using PriroVel.Data;
using TorroVan.BlockDetails;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using RenmeDor.Properties;

namespace RenmeDor
{
    //历史报价，历史日内，历史行情界面整合
    public class LiShiBaoJia : DevExpress.XtraEditors.XtraUserControl,ISecurityCallBack
    {
        /// <summary>
        /// Kept after the first close so the next dialog can be given the earlier choices through
        /// SetData.
        /// </summary>
        private MoreFilterForm _moreFilterForm;
        /// <summary>
        /// Set only after the first indicator dialog; its tree list's data source seeds every later
        /// dialog.
        /// </summary>
        private MoreIndicatorForm _moreIndicatorForm;

        /// <summary>
        /// Chooses the header, the query command, the filter columns, the export file and the
        /// tooltip behaviour. Fixed for the control's lifetime.
        /// </summary>
        private CashBondType _cashBondType;//当前支持3种类型，历史报价，历史日内，历史行情
        
        /// <summary>
        /// Set after a more-filter dialog closes with anything other than Ignore.
        /// </summary>
        private bool isMoreFilter = false;//是否点击了更多筛选
        //债券类型,息票类别，评级等，检索条件的拼合
        private string moreFilterString = string.Empty;

        //20141203 重新整理列标题
        //20150116 修改列标题，修改宽度
        //历史行情和日内行情没有报价机构
        private string lishibaojiaHeader = "^Column0|债券代码,Column1|债券简称,Column2|剩余年限,Column3|报价日期,Column4|报价时间,Column5|报价方,@@empty^Column6|速度,Column7|券面总额(万元),Column11|净价,Column13|收益率,买入信息^Column14|净价差额,Column15|收益率差(BP),买卖价差^Column17|速度,Column18|券面总额(万元),Column22|净价,Column24|收益率,卖出信息^Column25|日期,Column26|净价,Column27|全价,Column28|收益率(%),最近成交^Column29|票面利率/参考利率(%),Column30|债券评级,Column31|主体评级,Column32|债券类型,Column33|息票类别,Column34|担保方式,参考指标"; 

        /// <summary>
        /// The ColumnN numbers fix the indices used by FilterForLishiHangQing: 18 bond rating, 19
        /// main rating, 20 bond type, 21 coupon kind, 22 guarantee. That method needs at least 23
        /// columns. Renumbering here breaks those filters.
        /// </summary>
        private string lishihangqingHeader = "^Column0|债券代码,Column1|债券简称,Column2|剩余年限,Column3|成交日期,@@隐藏^Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,Column17|票面利率/参考利率(%),Column18|债券评级,Column19|主体评级,Column20|债券类型,Column21|息票类别,Column22|担保方式,参考指标";


        /// <summary>
        /// The ColumnN numbers fix the names used by FilterDataForRiNeiHangQing: Column13 to
        /// Column17 are bond rating, main rating, bond type, coupon kind and guarantee. That method
        /// needs at least 18 columns.
        /// </summary>
        private string lishirineiHeader = "^Column0|债券代码,Column1|债券简称,Column2|剩余年限,Column3|成交日期,Column4|时间,@@隐藏^Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|票面利率/参考利率(%),Column13|债券评级,Column14|主体评级,Column15|债券类型,Column16|息票类别,Column17|担保方式,参考指标";
        /// <summary>
        /// Field names that are fetched but hidden. Matching is a substring test, so a field whose
        /// name is contained in this string is also hidden. GetColumnsANdBandsForCashBond appends
        /// ",bondRating", ",mainRating" or ",initiator" here, and btn_MoreIndicator_Click resets it
        /// to this base value.
        /// </summary>
        private string HiddenNodeColumnName = "bondTypeCode,couponKind,assureWay";
        /// <summary>
        /// Captions hidden in the two market-history views. The test is caption containment within
        /// this string, so any caption that is a substring of it is hidden too.
        /// </summary>
        private string HiddenNodeColumnCaption = "债券类型,息票类别,担保方式";

        /// <summary>
        /// Format template from GetCMD. QueryData fills its placeholders, whose order differs
        /// between the quote and market-history templates.
        /// </summary>
        private string _cmd = string.Empty;
        //接受更多指标选择中的数据
        public CheckTreeList defaultCheckTreeList = new CheckTreeList();

        //新显示的列
        public Dictionary<string, string> bands = new Dictionary<string, string>();
        /// <summary>
        /// Field name to caption. The key order becomes the "columns=" list sent with a quote
        /// query, and the same dictionary drives grid creation.
        /// </summary>
        public Dictionary<string, string> columns = new Dictionary<string, string>();
        /// <summary>
        /// Chosen by SetControlsOnUIAndHeader. Only the two market-history views build their grid
        /// from it in Load; the quote view builds from the columns and bands dictionaries instead.
        /// </summary>
        private string header = string.Empty;
        /// <summary>
        /// Built once in Load and reused for every hint shown over a locked column.
        /// </summary>
        DevExpress.Utils.ToolTipControllerShowEventArgs tArgs = new DevExpress.Utils.ToolTipControllerShowEventArgs();

        /// <summary>
        /// cashBondType must be set before SetControlsOnUIAndHeader runs, because that call picks
        /// the header and layout from it.
        /// </summary>
        public LiShiBaoJia(CashBondType cashBondType)
        {
            // Must come first, because SetControlsOnUIAndHeader moves and hides designer-created
            // controls and AddIcon sets glyphs on the toolbar buttons, all of which are null
            // before this call.
            InitializeComponent();

            _cashBondType = cashBondType;

            this.Dock = DockStyle.Fill;

            SetControlsOnUIAndHeader();
        }

        public IApp App
        {
            // Resolved through the service helper on every access rather than cached. Load and
            // btn_MoreIndicator_Click use its ConfigDir to find the indicator template file.
            get { return ServiceHelper.GetService<IApp>(); }
        }
        /// <summary>
        /// Comma-joined keys of columns, e.g. "emCode,bondRating". Returns an empty string when
        /// there are no columns.
        /// </summary>
        string SelectColumNames
        { 
            get 
            {
                var sb = new StringBuilder();
                // Keys are appended in the dictionary's enumeration order, and that order becomes
                // the field order sent in the "columns=" part of a quote query.
                foreach (var key in columns.Keys)
                {
                    sb.Append(key);
                    sb.Append(',');
                }
                // Every key is followed by a comma, so for keys emCode and bondRating the builder
                // holds "emCode,bondRating," and TrimEnd returns "emCode,bondRating".
                return sb.ToString().TrimEnd(','); 
            } 
        }
        /// <summary>
        /// Only the two market-history types call SetControl. The quote view keeps the
        /// quoting-institution filter and the layout from InitializeComponent.
        /// </summary>
        void SetControlsOnUIAndHeader()
        {
            // Runs for every report type before the switch, so all three views get the same
            // toolbar and more-filter icons.
            AddIcon();
            switch (this._cashBondType)
            {
                case CashBondType.LiShHangQing:
                    this.header = this.lishihangqingHeader;
                    SetControl();
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    this.header = this.lishirineiHeader;
                    SetControl();
                    break;
                // Covers the quote type and any other value, leaving the quoting-institution
                // filter in place.
                default:
                    this.header = this.lishibaojiaHeader;
                    break;
            }
        }
        /// <summary>
        /// Hides the quoting-institution filter and moves the remaining filters left into the freed
        /// slots, using the first-row controls as X anchors. The more-indicator button is hidden
        /// because these views use a fixed header.
        /// </summary>
        void SetControl()
        {
            //历史行情和日内行情没有报价机构
            this.lblbaojiajigou.Visible = false;
            // BindPopups never gives this popup data for the market types either, so it stays
            // hidden and unused in those views.
            this.pcBaoJiaJiGou.Visible = false;

            //位置发生改变
            this.lblpingjijiping.Location = new System.Drawing.Point(this.labelControl8.Location.X, this.lblpingjijiping.Location.Y);
            // With the designer positions, the rating label moves from X 149 to labelControl8's X
            // 5, and the popup moves from 199 to dateEditStart's X 55. Only X changes; each
            // control keeps its second-row Y.
            this.pcZhaiQuanPingJi.Location = new System.Drawing.Point(this.dateEditStart.Location.X, this.pcZhaiQuanPingJi.Location.Y);

            this.lblzhutipingji.Location = new System.Drawing.Point(this.labelControl9.Location.X, this.lblzhutipingji.Location.Y);
            // The main-rating label moves to labelControl9's X 149 and its popup to dateEditEnd's
            // X 199, taking the slots the bond-rating pair left.
            this.pcZhuTiPingJi.Location = new System.Drawing.Point(this.dateEditEnd.Location.X, this.pcZhuTiPingJi.Location.Y);

            this.lbldanbaofangshi.Location = new System.Drawing.Point(this.labelControl1.Location.X, this.lbldanbaofangshi.Location.Y);
            // The guarantee label moves to labelControl1's X 293 and the combo to
            // pcZhaiQuanLeiXing's X 343.
            this.cmbDanBaoFangShi.Location = new System.Drawing.Point(this.pcZhaiQuanLeiXing.Location.X, this.cmbDanBaoFangShi.Location.Y);

            // The more-filter button moves to labelControl2's X 437, which fills the gap left by
            // the hidden more-indicator button.
            this.btn_MoreFilter.Location = new System.Drawing.Point(this.labelControl2.Location.X, this.btn_MoreFilter.Location.Y);

            this.btn_MoreIndicator.Visible = false;
        }

        /// <summary>
        /// 控制UI在查询到数据后是否可用，防止数据未显示完成进行筛选
        /// </summary>
        /// <param name="isEnable"></param>
        void SetControlsEnable(bool isEnable)
        {
            // Every direct child of the filter panel is switched, including the popups, date
            // editors, bond-code editor and both panel buttons. The toolbar buttons are not panel
            // children, so they are switched separately below.
            for (int i = 0; i < this.panelControl1.Controls.Count; i++)
            {
                this.panelControl1.Controls[i].Enabled = isEnable;
            }
            this.btn_GetData.Enabled = isEnable;
            this.btn_Export.Enabled = isEnable;
        }

        /// <summary>
        /// Each glyph is a 16x16 cut from one sprite sheet. The point is the tile's top-left, e.g.
        /// (16,0) for Get Data and (464,16) for the plain more-filter icon.
        /// </summary>
        void AddIcon()
        {
            this.btn_GetData.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(16, 0), new Size(16, 16));
            this.btn_Export.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
            this.btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(464, 16), new Size(16, 16));

        }

        /// <summary>
        /// Replaces both dictionaries with the selection held by the hidden default tree list, the
        /// same read Load performs after the template is loaded.
        /// </summary>
        void GetDefaultColumnsAndBands()
        {
            defaultCheckTreeList.GetColumnsANdBandsForCashBond(out this.bands, out this.columns);
        }

        //这样设计是为了保证签名验签中的columnName和Column中的字母顺序相同
        void GetColumnsANdBandsForCashBond(MoreIndicatorForm moreIndicatorForm)
        {
            this.bands = new Dictionary<string, string>();
            this.columns = new Dictionary<string, string>();

            //万得的指标在上海其他机构的指标中
            //银行与机构指标
            moreIndicatorForm.checkTreeList.GetColumnsANdBandsForCashBond(out this.bands, out this.columns);

            //增加债券评级和主体评价以及报价机构
            if (!columns.ContainsKey("bondRating"))
            {
                // A field the user did not choose is still fetched, because
                // FilterDataForLiShiBaoJia filters on the bondRating column by name. Adding it to
                // the hidden list keeps the column out of view.
                columns.Add("bondRating", "债券评级");//次级*的债券评级里面存在*，对于xml节点的xpath很头疼
                HiddenNodeColumnName = HiddenNodeColumnName + ",bondRating";
            }
            else
            {
                // The user picked this field, so it is removed from the hidden list and becomes
                // visible.
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",bondRating", string.Empty);
            }
            // Forced for the same reason as bondRating: the quote filters look up the mainRating
            // column by name.
            if (!columns.ContainsKey("mainRating"))
            {
                columns.Add("mainRating", "主体评级");
                HiddenNodeColumnName = HiddenNodeColumnName + ",mainRating";
            }
            else
            {
                // Removes the token if a previous pass appended it. For example,
                // "bondTypeCode,couponKind,assureWay,mainRating" becomes
                // "bondTypeCode,couponKind,assureWay".
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",mainRating", string.Empty);
            }
            //20141126 由于历史行情部分指标为空，所以这里加上报价机构，不包含也不隐藏机构。
            //这样隐藏指标的失效，所以当为历史行情和日内行情时，这边直接去除HiddenNodeColumnName
            if (!columns.ContainsKey("initiator"))
            {
                // The institution field is forced in the same way and hidden unless the user chose
                // it. btn_MoreIndicator_Click drops it from columns again before the next dialog
                // when it was only forced.
                columns.Add("initiator", "报价机构");
                HiddenNodeColumnName = HiddenNodeColumnName + ",initiator";
            }
            else
            {
                HiddenNodeColumnName = HiddenNodeColumnName.Replace(",initiator", string.Empty);
            }
            // A forced field still needs an owning band for grid creation. The ratings go under
            // the reference band and the institution under the bid band.
            if(!bands.ContainsKey("bondRating"))
            {
                bands.Add("bondRating", "参考指标");
            }
            if(!bands.ContainsKey("mainRating"))
            {
                bands.Add("mainRating", "参考指标");
            }
            //如果为历史报价，中债参考指标为空加入报价机构的bands
            if (!bands.ContainsKey("initiator"))
            { 
                bands.Add("initiator", "买入信息");
            }
        }
        #region 界面初始化
        /// <summary>
        /// The order matters here. Popup handlers are wired first. Then the indicator template is
        /// loaded. The grid is built before the date-sort loop and the first query, because both
        /// need the grid's columns to exist.
        /// </summary>
        private void LiShiBaoJia_Load(object sender, EventArgs e)
        {
            // The hint body shown over locked columns. The title, beak, rounded corners of radius
            // 7, left-bottom placement and small hand icon are all fixed here.
            string tooltip = "请与中国债券信息网联系购买，取得浏览该数据的授权！";
            tArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            tArgs.Title = "提示";
            tArgs.ToolTip = tooltip;
            tArgs.ShowBeak = true;
            tArgs.Rounded = true;
            tArgs.RoundRadius = 7;
            tArgs.ToolTipLocation = DevExpress.Utils.ToolTipLocation.LeftBottom;
            tArgs.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
            tArgs.IconType = DevExpress.Utils.ToolTipIconType.Hand;
            tArgs.IconSize = DevExpress.Utils.ToolTipIconSize.Small;

            // Paints the filter panel a light gray (RGB 235, 236, 239) behind the popups and
            // editors.
            this.panelControl1.Appearance.BackColor = Color.FromArgb(235, 236, 239);

            // Each popup's PopupClosed delegate takes no parameters, so the parameterless
            // FilterDataBySelectedData can be attached directly. Closing any popup refilters the
            // rows already bound.
            this.pcBaoJiaJiGou.PopupClosed += FilterDataBySelectedData;
            this.pcXiPiaoLeiBie.PopupClosed += FilterDataBySelectedData;
            this.pcZhaiQuanLeiXing.PopupClosed += FilterDataBySelectedData;
            this.pcZhaiQuanPingJi.PopupClosed += FilterDataBySelectedData;
            this.pcZhuTiPingJi.PopupClosed += FilterDataBySelectedData;

            // Added as a child before its data is set. It is hidden once the template is applied
            // and only stores the default indicator choices read into bands and columns.
            this.Controls.Add(this.defaultCheckTreeList);
            // If the template file is missing or unreadable, the error is swallowed. bands and
            // columns then stay as they were and the quote grid is built from them.
            try
            {
                DataSet ds = new DataSet();

                // ConfigDir is joined by plain concatenation, so it must already end with a path
                // separator for the template path to resolve.
                ds.ReadXml(App.ConfigDir + "CashBond\\lishibaojia.xml");

                //加载用户选择的指标，设定显示正常的列和隐藏的列
                this.defaultCheckTreeList.SetDataForCashBond(ds.Tables[0]);
                this.defaultCheckTreeList.Visible = false;

                // Runs for every type, but only the quote view builds its grid from these
                // dictionaries.
                this.defaultCheckTreeList.GetColumnsANdBandsForCashBond(out this.bands, out this.columns);
            }
            catch (Exception)
            {
            }
            // Dates are set before their change handlers are attached, so the defaults (end =
            // yesterday, start = 8 days ago) are not clamped at startup.
            BindPopups();
            // Run on 2015-03-10, end becomes 2015-03-09 and start becomes 2015-03-02. Both values
            // include the current time of day.
            this.dateEditEnd.DateTime = System.DateTime.Now.AddDays(-1);
            dateEditStart.DateTime = System.DateTime.Now.AddDays(-1 * 8);
            this.dateEditEnd.DateTimeChanged += dateEditEnd_DateTimeChanged;
            this.dateEditStart.DateTimeChanged += dateEditStart_DateTimeChanged;
            // These settings are applied before the grid view is created below, so the view
            // created in the switch uses them.
            this.ucGridTableView1.GridAllowSort = true;
            this.ucGridTableView1.GridShowIndicator = true;
            this.ucGridTableView1.GridColumnAutoWidth = false;
            // 120 is also the minimum width SetGridViewColumns gives each column when it rebuilds
            // the quote grid.
            this.ucGridTableView1.GridColumnWidth = 120;
            this.ucGridTableView1.GridShowIndicator = true;
            this.ucGridTableView1.GridShowIndicatorWidth = 60;
            // SetGridViewColumns tests each caption against this string with Contains to decide
            // right alignment. A short caption such as "净价" matches because it appears inside
            // longer entries like "最新净价".
            this.ucGridTableView1.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";

            #region 根据界面布局动态绑定grid控件数据

            // The quote view builds its banded grid from the columns dictionary. The two
            // market-history views use the fixed header string, then hide bands and helper
            // columns.
            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    // The designer leaves GridView null, so this call takes the first-build path
                    // of SetGridViewColumns, which returns without querying. The query runs at the
                    // end of Load.
                    SetGridViewColumns(null);
                    break;
                case CashBondType.LiShHangQing:
                    // Builds a banded view from the fixed header string. The '^' and '@@' markers
                    // and the trailing band caption of each group are interpreted inside
                    // UCGridTableView.
                    ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, header, null);
                    // Must follow grid creation, because it hides columns by walking the view's
                    // column collection.
                    HidenBandAndColumns();
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, header, null);
                    HidenBandAndColumns();
                    break;
            }

            #endregion

            // The view only exists after the grid is created above, so every view event is
            // attached here rather than in the designer.
            this.ucGridTableView1.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            this.ucGridTableView1.GridView.KeyDown += GridView_KeyDown;
            this.ucGridTableView1.GridView.KeyUp += GridView_KeyUp;
            this.ucGridTableView1.GridView.CustomDrawCell += GridView_CustomDrawCell;
            this.ucGridTableView1.GridView.MouseMove += GridView_MouseMove;
            this.ucGridTableView1.GridView.MouseLeave += GridView_MouseLeave;

            #region 设定时间显示格式
            // Every column whose caption contains a date or time word is added as a descending
            // sort key. The newest rows come first, with date before time in column order.
            for (int i = 0; i < this.ucGridTableView1.GridView.Columns.Count; i++)
            {
                if (this.ucGridTableView1.GridView.Columns[i].Caption.Contains("日期") || this.ucGridTableView1.GridView.Columns[i].Caption.Contains("时间"))
                {
                    this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns[i], DevExpress.Data.ColumnSortOrder.Descending);
                }
            }
            #endregion
            GetCMD();

            #region 第一次记载默认数据
            QueryData();
            #endregion
        }
        #endregion
        /// <summary>
        /// Clears a locked-column hint when the pointer leaves the grid.
        /// </summary>
        void GridView_MouseLeave(object sender, EventArgs e)
        {
            toolTipController1.HideHint();
        }
        /// <summary>
        /// Only non-members viewing the quote type get the hint. It appears only over data cells of
        /// columns captioned with "中债"; anywhere else it is hidden.
        /// </summary>
        void GridView_MouseMove(object sender, MouseEventArgs e)
        {
            // Members never see the hint; the check is repeated on every mouse move.
            if (Authentication.IsDebtMember)
            {
                return;
            }
            // The hint is limited to the quote view, although CustomDrawCell locks "中债" columns in
            // every view.
            if (this._cashBondType != CashBondType.LiShiBaoJia)
            {
                return;
            }
            // Hit-testing uses the move event's coordinates, so a header, the row indicator or the
            // empty area below the rows yield InRow false.
            GridHitInfo downHitInfo = ucGridTableView1.GridView.CalcHitInfo(new Point(e.X, e.Y));
            if (downHitInfo == null || downHitInfo.Column == null || !downHitInfo.InRow)
            {
                toolTipController1.HideHint();
                return;
            }
            // Uses the same caption substring test as the lock drawing in GridView_CustomDrawCell,
            // so the hint appears exactly over cells drawn locked.
            if (downHitInfo.Column.Caption.Contains("中债"))
            {
                toolTipController1.ShowHint(tArgs);
            }
            else
            {
                toolTipController1.HideHint();
            }
        }
        /// <summary>
        /// Display only; cell values are untouched. The order of checks matters: locked columns
        /// first, then empty cells, then dates, then times, then numbers.
        /// </summary>
        void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Unlike the hint, this lock applies whatever the report type is.
            if (e.Column.Caption.Contains("中债") && !Authentication.IsDebtMember)
            {
                Image im = Resources.lockImage;
                // Centres the 16x16 lock. For example, bounds X=100, width=120 and image width 16
                // give 100+60-8=152.
                int ImLeft = e.Bounds.X + e.Bounds.Width / 2 - im.Size.Width / 2;
                // Vertical centring works the same way: bounds Y 40, height 20 and image height 16
                // give 40 + 2 = 42.
                int ImTop = e.Bounds.Y + (e.Bounds.Height - im.Size.Height) / 2;
                // The text is cleared and the cell background painted before the icon is drawn.
                // Handled stops the grid from drawing the value over it.
                e.DisplayText = string.Empty;               
                e.Appearance.FillRectangle(e.Cache, e.Bounds);
                e.Graphics.DrawImage(im, ImLeft, ImTop, 16, 16);                
                e.Handled = true;
                return;
            }
            // Null or empty cells show "--" before any parsing is tried.
            if (e.CellValue == null || e.CellValue.ToString() == string.Empty)
            {
                // Applies to every column, including dates and numbers, before any parse is tried.
                e.DisplayText = "--";
                return;
            }

            if (e.Column.Caption.Contains("日期"))
            {
                DateTime dt = DateTime.MinValue;
                // Parsed with the current culture. Text that fails to parse keeps the grid's
                // default display text.
                if (DateTime.TryParse(e.CellValue.ToString(), out dt))
                {
                    // Dates falling in year 2079 are shown as "--" instead of the date.
                    if (dt.Year == 2079)
                    {
                        e.DisplayText = "--";
                        return;
                    }
                    // For example, "2015-03-09 00:00:00" shows as "2015-03-09".
                    e.DisplayText = dt.ToString("yyyy-MM-dd");
                }
                return;
            }
            // Checked after the date branch, so a caption containing both words is formatted as a
            // date.
            if (e.Column.Caption.Contains("时间"))
            {
                DateTime dt = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out dt))
                {
                    // For example, "2015-03-09 14:05:30" shows as "14:05:30". A time-only string
                    // parses against today's date and still shows just the time.
                    e.DisplayText = dt.ToString("HH:mm:ss");
                }
                return;
            }

            double d = 0;
            // Numeric cells get four decimals, e.g. 3.5 shows as "3.5000".
            if (Double.TryParse(e.CellValue.ToString(), out d))
            {
                // N4 also adds the culture's group separators, so 12345.6 shows as "12,345.6000"
                // in a culture that groups with commas.
                e.DisplayText = d.ToString("N4");
            }
            // Compared against the raw text. These run after the N4 formatting, so a max-value
            // cell ends as "--" rather than a huge number.
            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == Double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
        }

        /// <summary>
        /// Rewrites the text in compact yyyyMMdd form when focus leaves the editor.
        /// </summary>
        void dateEditStart_Leave(object sender, EventArgs e)
        {
            // For example, a value of 2015-03-09 is rewritten as "20150309", the same form
            // QueryData sends.
            this.dateEditStart.Text = this.dateEditStart.DateTime.ToString("yyyyMMdd");
        }

        void dateEditEnd_Leave(object sender, EventArgs e)
        {
            this.dateEditEnd.Text = this.dateEditEnd.DateTime.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 38/40 are the Up/Down arrow keys. The row-change handler is detached while an arrow is
        /// held and reattached on release. It is then called once for the final focused row, so
        /// holding a key does not fire it for every row passed.
        /// </summary>
        void GridView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                this.ucGridTableView1.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            }
            // Runs on every key release, not only on arrows. It passes 0 as the previous row
            // handle and the view's current focused row as the new one.
            DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e1 = new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, this.ucGridTableView1.GridView.FocusedRowHandle);
            GridView_FocusedRowChanged(sender, e1);

        }

        void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Removal with a new delegate instance works because delegates compare equal by
                // target and method. Auto-repeated KeyDown events only repeat a removal that no
                // longer matches anything.
                this.ucGridTableView1.GridView.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            }
        }

        /// <summary>
        /// Keeps start &lt;= end and the span at most two months by pushing end forward. For
        /// example, end 2015-03-31 and a new start of 2015-01-10 gives end 2015-03-10.
        /// </summary>
        void dateEditStart_DateTimeChanged(object sender, EventArgs e)
        {
            DateTime leftDate = DateTime.MinValue;
            DateTime rightDate = this.dateEditEnd.DateTime;
            leftDate = rightDate.AddMonths(-2);
            if (this.dateEditStart.DateTime > this.dateEditEnd.DateTime)
            {
                // Assigning start re-enters this handler with start equal to end, which then
                // passes both checks.
                this.dateEditStart.DateTime = this.dateEditEnd.DateTime;
            }
            if (this.dateEditStart.DateTime < leftDate)
            {
                // Setting end re-enters dateEditEnd_DateTimeChanged. If the new end is today or
                // later it is reset to yesterday, and that change runs the span check again, which
                // may pull start forward.
                this.dateEditEnd.DateTime = this.dateEditStart.DateTime.AddMonths(2);
            }

        }

        /// <summary>
        /// End must stay before now; otherwise it becomes yesterday. If end moves before start,
        /// start moves to two months before end. If the span exceeds two months, start is pulled
        /// up, e.g. end 2015-03-31 gives start 2015-01-31. Each assignment re-enters the date
        /// handlers.
        /// </summary>
        void dateEditEnd_DateTimeChanged(object sender, EventArgs e)
        {
            DateTime leftDate = DateTime.MinValue;
            DateTime rightDate = this.dateEditEnd.DateTime;
            leftDate = rightDate.AddMonths(-2);
            // The comparison includes the time of day, so a value of today at 00:00 is earlier
            // than DateTime.Now and is accepted.
            if (this.dateEditEnd.DateTime >= DateTime.Now)
            {
                this.dateEditEnd.DateTime = DateTime.Now.AddDays(-1);
                return;
            }
            if (this.dateEditEnd.DateTime < this.dateEditStart.DateTime)
            {
                // For example, end 2015-01-15 with start 2015-02-01 moves start to 2014-11-15.
                // That assignment re-enters the start handler.
                this.dateEditStart.DateTime = this.dateEditEnd.DateTime.AddMonths(-2);
                return;
            }
            if (this.dateEditStart.DateTime < leftDate)
            {
                // AddMonths clamps to the month's last day, so end 2015-04-30 gives start
                // 2015-02-28.
                this.dateEditStart.DateTime = this.dateEditEnd.DateTime.AddMonths(-2);
            }
        }

        private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        #region 查询数据
        /// <summary>
        /// The controls are locked before the command is built. An empty command returns without
        /// sending anything.
        /// </summary>
        private void QueryData()
        {
            //目前存在此查询可用但是界面卡死现象,原因是用户触发查询了多次，也就是说mousdownd相应了多次，应该在触发查询之后暂时不允许用户触发查询button使用。
            SetControlsEnable(false);
            string cmd = string.Empty;
            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    // The quote template takes the columns list as {2} and the filter string as
                    // {3}. The market templates take the filter as {2}.
                    cmd = string.Format(_cmd, dateEditStart.DateTime.ToString("yyyyMMdd"),
                        dateEditEnd.DateTime.ToString("yyyyMMdd"),
                        SelectColumNames,
                        moreFilterString);
                    break;
                case CashBondType.LiShHangQing:
                    // The market templates have no columns placeholder, so indicator choices do
                    // not change these queries. The filter is placed right after the end date with
                    // no separator, so a non-empty filter must begin with its own space.
                    cmd = string.Format(_cmd, this.dateEditStart.DateTime.ToString("yyyyMMdd"), this.dateEditEnd.DateTime.ToString("yyyyMMdd"), moreFilterString);                    
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    cmd = string.Format(_cmd, this.dateEditStart.DateTime.ToString("yyyyMMdd"), this.dateEditEnd.DateTime.ToString("yyyyMMdd"), moreFilterString);                    
                    break;
                default:
                    break;
            }
            if (string.IsNullOrEmpty(cmd))
            {
                return;
            }
            // With an empty filter, the quote template leaves two spaces between the end date and
            // "columns=". This collapses them into one space.
            cmd = cmd.Replace("  ", " ");
            // Each query is logged with a prefix naming its report type, and each result is logged
            // again in UpdateBindData.
            if(this._cashBondType==CashBondType.LiShHangQing)
            {
                LogWriter.Write("银行间现券", "历史行情查询：" + cmd, LogScope.总是写入);
            }
            else if (this._cashBondType == CashBondType.LiShiBaoJia)
            {
                LogWriter.Write("银行间现券", "历史报价查询：" + cmd, LogScope.总是写入);
            }
            else
            {
                LogWriter.Write("银行间现券", "历史日内查询：" + cmd, LogScope.总是写入);
            }
            // The result arrives through BindData, which may run off the UI thread.
            ZenraBex.Requestor.AsyncBindDataSource<DataTable>(cmd, BindData, "Bond");
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="dtSource"></param>
        void BindData(DataTable dtSource)
        {
            // Marshals onto the UI thread with a synchronous Invoke. When the handle is missing or
            // the control is disposed, the result is not bound.
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                // UpdateDataSource is the delegate type whose single DataTable argument is passed
                // through the object array to UpdateBindData.
                UpdateDataSource ud = new UpdateDataSource(UpdateBindData);
                this.Invoke(ud, new object[] { dtSource });
            }
            else
            { 
                // The log text joins both flags without a separator, for example "FalseTrue" for a
                // disposed control with no handle.
                bool hascreate = this.IsHandleCreated;
                LogWriter.Write("银行间现券", "返回数据未绑定：" + hascreate.ToString() + this.IsDisposed.ToString(), LogScope.总是写入);
                
            }
        }
        void UpdateBindData(DataTable dtSource)
        {
            // Logs receipt before anything is bound, so the log shows a result even when the table
            // is empty.
            if (_cashBondType == CashBondType.LiShHangQing)
            {
                LogWriter.Write("银行间现券", "历史行情返回绑定数据", LogScope.总是写入);
            }
            else if (_cashBondType == CashBondType.LiShiBaoJia)
            {
                LogWriter.Write("银行间现券", "历史报价返回绑定数据", LogScope.总是写入);
            }
            else
            {
                LogWriter.Write("银行间现券", "历史日内行情返回绑定数据", LogScope.总是写入);
            }
            // Re-enabled before the empty check, so an empty result still unlocks the UI.
            SetControlsEnable(true);
            if (dtSource == null || dtSource.Rows.Count == 0)
            {
                if (_cashBondType == CashBondType.LiShHangQing)
                {
                    LogWriter.Write("银行间现券", "历史行情返回绑定数据为空", LogScope.总是写入);
                }
                else if (_cashBondType == CashBondType.LiShiBaoJia)
                {
                    LogWriter.Write("银行间现券", "历史报价返回绑定数据为空", LogScope.总是写入);
                }
                else
                {
                    LogWriter.Write("银行间现券", "历史日内行情返回绑定数据为空", LogScope.总是写入);
                }
                // Binds the empty or null source so the previous rows are cleared from the grid.
                this.ucGridTableView1.GridControl.DataSource = dtSource;
                this.ucGridTableView1.GridControl.RefreshDataSource();
                return;
            }
            // A table that has rows but no columns is not bound, and the filters below then run
            // against whatever the grid already holds.
            if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
            {
                this.ucGridTableView1.GridControl.DataSource = dtSource;
                this.ucGridTableView1.GridControl.RefreshDataSource();
            }
            // Column filters are re-applied after every rebind, followed by the bond-code filter.
            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    FilterDataForLiShiBaoJia();
                    break;
                case CashBondType.LiShHangQing:
                    FilterForLishiHangQing();
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    FilterDataForRiNeiHangQing();
                    break;                  
            }
            // The bond-code filter from the editor text is applied last; empty text clears it.
            FilterData(this.buttonBondCode.Text);
        }
        #endregion

        #region 公用 过滤函数
        /// <summary>
        /// 根据界面上选择的内容进行过滤
        /// </summary>
        void FilterDataBySelectedData()
        {
            // Also the popup-closed handler, so each popup selection refilters the rows already
            // loaded without a new query.
            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    FilterDataForLiShiBaoJia();
                    break;
                case CashBondType.LiShHangQing:
                    FilterForLishiHangQing();
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    FilterDataForRiNeiHangQing();
                    break;   
            }
        }
        /// <summary>
        /// Filters by field name, so the columns must exist in the grid. They are the forced fields
        /// from GetColumnsANdBandsForCashBond plus the base hidden fields. "全部" clears a filter.
        /// Otherwise ValueString is placed as the list inside "in (...)" and must already be a
        /// quoted, comma-separated list.
        /// </summary>
        void FilterDataForLiShiBaoJia()
        {
            #region 票面类别
            // The designer's default ValueString for every popup is "全部", which clears the filter
            // at startup.
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                // ValueString is inserted between the parentheses as is. For example, a value of
                // 'x','y' gives "[couponKind] in ('x','y')".
                ucGridTableView1.GridGetColumns()["couponKind"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[couponKind] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            #endregion

            #region 债券评级
            if (this.pcZhaiQuanPingJi.ValueString == "全部")
            {
                // The bondRating column always exists in the quote grid, because
                // GetColumnsANdBandsForCashBond forces it in when it was not chosen.
                this.ucGridTableView1.GridGetColumns()["bondRating"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["bondRating"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[bondRating] in (" + this.pcZhaiQuanPingJi.ValueString + ")");
            }
            #endregion

            #region 债券类型
            //bondTypeCode
            if (this.pcZhaiQuanLeiXing.ValueString == "全部")
            {
                // bondTypeCode, couponKind and assureWay are the base hidden fields. They are
                // filtered here even though they are never shown.
                ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["bondTypeCode"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[bondTypeCode] in (" + this.pcZhaiQuanLeiXing.ValueString + ")");
            }
            #endregion

            #region 主体评级
            if (this.pcZhuTiPingJi.ValueString == "全部")
            {
                // mainRating is forced in the same way as bondRating, so this lookup by name
                // always finds a column in the quote grid.
                this.ucGridTableView1.GridGetColumns()["mainRating"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["mainRating"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[mainRating] in (" + this.pcZhuTiPingJi.ValueString + ")");
            }
            #endregion

            #region 担保方式
            // Guarantee index 1 (有担保) matches '1' and index 2 (无担保) matches '0'. Any other index
            // leaves the current filter unchanged.
            if (this.cmbDanBaoFangShi.SelectedIndex == 0)
            {
                // The combo's designer items are "全部", "有担保" and "无担保", so index 0 is the
                // clear-filter choice.
                this.ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 1)
            {
                this.ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[assureWay] in ('1')");
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 2)
            {
                this.ucGridTableView1.GridGetColumns()["assureWay"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[assureWay] in ('0')");
            }
            #endregion
        }
        /// <summary>
        /// Returns before the grid holds every column from Column0 to Column17, so filtering never
        /// targets a column that does not exist.
        /// </summary>
        void FilterDataForRiNeiHangQing()
        {
            if (this.ucGridTableView1.GridGetColumns().Count < 18)
            {
                return;
            }
            #region 票面类别
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                // Column16 is the coupon-kind column in the intraday header.
                ucGridTableView1.GridGetColumns()["Column16"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()["Column16"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column16] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            #endregion

            #region 债券评级
            if (this.pcZhaiQuanPingJi.ValueString == "全部")
            {
                // Column13 is the bond-rating column in the intraday header.
                this.ucGridTableView1.GridGetColumns()["Column13"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["Column13"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column13] in (" + this.pcZhaiQuanPingJi.ValueString + ")");
            }
            #endregion

            #region 债券类型
            //bondTypeCode
            if (this.pcZhaiQuanLeiXing.ValueString == "全部")
            {
                // Uses index 15 here but filters on [Column15]. This relies on the columns staying
                // in header order.
                ucGridTableView1.GridGetColumns()[15].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[15].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column15] in (" + this.pcZhaiQuanLeiXing.ValueString + ")");
            }
            #endregion

            #region 主体评级
            if (this.pcZhuTiPingJi.ValueString == "全部")
            {
                // Column14 is the main-rating column in the intraday header.
                this.ucGridTableView1.GridGetColumns()["Column14"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["Column14"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column14] in (" + this.pcZhuTiPingJi.ValueString + ")");
            }
            #endregion

            #region 担保方式
            if (this.cmbDanBaoFangShi.SelectedIndex == 0)
            {
                // Column17 is the guarantee column in the intraday header. It is filtered while
                // hidden by HidenBandAndColumns.
                this.ucGridTableView1.GridGetColumns()["Column17"].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 1)
            {
                this.ucGridTableView1.GridGetColumns()["Column17"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column17] in ('1')");
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 2)
            {
                this.ucGridTableView1.GridGetColumns()["Column17"].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column17] in ('0')");
            }
            #endregion
        }
        /// <summary>
        /// Indices 18 to 22 follow header order; fewer than 23 columns means the grid is not fully
        /// built yet.
        /// </summary>
        void FilterForLishiHangQing()
        {
            if (this.ucGridTableView1.GridGetColumns().Count < 23)
            {
                return;
            }
            #region 票面类别
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                // Positional lookups here line up with the ColumnN names only because the header
                // creates columns in order from Column0 to Column22.
                ucGridTableView1.GridGetColumns()[21].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[21].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column21] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            #endregion

            #region 债券评级
            if (this.pcZhaiQuanPingJi.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()[18].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()[18].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column18] in (" + this.pcZhaiQuanPingJi.ValueString + ")");
            }
            #endregion

            #region 债券类型
            //bondTypeCode
            if (this.pcZhaiQuanLeiXing.ValueString == "全部")
            {
                ucGridTableView1.GridGetColumns()[20].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                ucGridTableView1.GridGetColumns()[20].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column20] in (" + this.pcZhaiQuanLeiXing.ValueString + ")");
            }
            #endregion

            #region 主体评级
            if (this.pcZhuTiPingJi.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()[19].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()[19].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column19] in (" + this.pcZhuTiPingJi.ValueString + ")");
            }
            #endregion

            #region 担保方式
            if (this.cmbDanBaoFangShi.SelectedIndex == 0)
            {
                // The guarantee column is hidden by caption but still filtered, because hidden
                // grid columns keep their filter.
                this.ucGridTableView1.GridGetColumns()[22].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 1)
            {
                this.ucGridTableView1.GridGetColumns()[22].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column22] in ('1')");
            }
            else if (this.cmbDanBaoFangShi.SelectedIndex == 2)
            {
                this.ucGridTableView1.GridGetColumns()[22].FilterInfo =
                    new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column22] in ('0')");
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// 绑定票面类别，债券评级，债券类型，主体评级，报价机构的pop弹出控件
        /// </summary>
        void BindPopups()
        {
            // The four shared popups get their item tables from the static CashBond tables on
            // every load, whatever the report type.
            this.pcXiPiaoLeiBie.SetData(CashBond.XipiaoleibieDataTable);
            this.pcZhaiQuanPingJi.SetData(CashBond.ZhaiquanpingjiDataTable);
            this.pcZhaiQuanLeiXing.SetData(CashBond.ZhaiquanleixingDataTable);
            this.pcZhuTiPingJi.SetData(CashBond.ZhutipingjiDataTable);
            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    // Only the quote view fills the institution popup, since SetControl hides it
                    // for the market views.
                    this.pcBaoJiaJiGou.SetData(CashBond.BaojiajigouDataTable);
                    break;
                case CashBondType.LiShHangQing:
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 当显示 历史行情和日内 行情时，隐藏带Band名称的列
        /// </summary>
        void HidenBandAndColumns()
        {
            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    break;
                case CashBondType.LiShHangQing:
                case CashBondType.LishiRiNeiHangQing:
                    // The view was created with the banded style in Load, so this cast gives the
                    // banded view.
                    var gridView1 = this.ucGridTableView1.GridView as BandedGridView;
                    // Band headers are hidden, so the market grids show a single header row,
                    // matching the single-row export in GetTableHtml.
                    gridView1.OptionsView.ShowBands = false;

                    foreach (GridColumn column in gridView1.Columns)
                    {
                        // The column's caption is looked up inside the hidden-caption string, so
                        // "债券类型", "息票类别" and "担保方式" are hidden and stay available to the filters.
                        if (this.HiddenNodeColumnCaption.Contains(column.Caption))
                        {
                            column.Visible = false;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Must run before QueryData. An unrecognised type leaves _cmd empty, and QueryData then
        /// sends nothing.
        /// </summary>
        void GetCMD()
        {
            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    // The filter comes before the field list. For example, start 20150302, end
                    // 20150309, no filter and fields "emCode,bondRating" give "rpt name=BidHistory
                    // startDate=20150302 endDate=20150309  columns=emCode,bondRating" before
                    // QueryData collapses the double space.
                    this._cmd = "rpt name=BidHistory startDate={0} endDate={1} {3} columns={2}";
                    break;
                case CashBondType.LiShHangQing:
                    // The two market reports share one report name and differ only in type=0 for
                    // the daily view and type=1 for the intraday view.
                    this._cmd = "rpt name=BondMarketHistory type=0 startDate={0} endDate={1}{2}";
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    this._cmd = "rpt name=BondMarketHistory type=1 startDate={0} endDate={1}{2}";
                    break;

                default:
                    break;
            }
        }
        #region 操作按钮：查询 导出
        /// <summary>
        /// Clears the grid before requerying so old rows are not shown alongside the locked
        /// controls.
        /// </summary>
        private void btn_GetData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            this.ucGridTableView1.GridRefreshDataSource(null);
            QueryData();
        }
        private void btn_Export_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The quote export passes a two-row header (bands, then columns). The market exports
            // pass a single column row, matching what GetTableHtml builds.
            string bd = GetTableHtml();
            string filename = string.Empty;

            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    // Each type has its own base file name, passed through ReName before it is
                    // used.
                    filename = "历史报价.xls";
                    // ReName may alter the name; the result also becomes the view's Name.
                    filename = CommonHelper.ReName(filename);
                    ucGridTableView1.GridView.Name = filename;
                    ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridTableView1.GridView, bd, 2, filename);
                    break;
                case CashBondType.LiShHangQing:
                    filename = "历史行情.xls";
                    filename = CommonHelper.ReName(filename);                    
                    ucGridTableView1.GridView.Name = filename;
                    ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridTableView1.GridView, bd,1,filename);
                    break;
                case CashBondType.LishiRiNeiHangQing:
                    filename = "历史日内行情.xls";
                    filename = CommonHelper.ReName(filename);                    
                    ucGridTableView1.GridView.Name = filename;
                    ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridTableView1.GridView, bd, 1, filename);
                    break;
            }  
        }
        /// <summary>
        /// One &lt;td&gt; per visible band with colspan set to the band's visible column count. A
        /// second row lists only the visible column captions.
        /// </summary>
        private string GetHtml(BandedGridView bandedGridView1)
        {
            string td = string.Empty;
            StringBuilder headerBand = new StringBuilder();
            StringBuilder headerColumns = new StringBuilder();
            //Band非隐藏的宽度
            headerBand.Append("<tr>");
            //Column非隐藏的宽度
            headerColumns.Append("<tr>");

            //Band非隐藏的宽度数填写
            for (int i = 0; i < bandedGridView1.Bands.Count; i++)
            {
                int visibleCount = 0;
                foreach (BandedGridColumn item in bandedGridView1.Bands[i].Columns)
                {
                    if (item.Visible)
                    {
                        visibleCount++;
                    }
                }
                // Hidden bands and bands with no visible columns are skipped, so colspan is never
                // 0. For example, a band of three columns with one hidden gives colspan='2' and
                // two captions in the second row.
                if (!bandedGridView1.Bands[i].Visible || visibleCount == 0)
                {
                    continue;
                }
                headerBand.AppendFormat("<td colspan='{0}'>", visibleCount);
                headerBand.Append(bandedGridView1.Bands[i].Caption);
                headerBand.Append("</td>");

                // Captions are emitted band by band, so the second row lines up under the band
                // cells of the first.
                if (bandedGridView1.Bands[i].Columns.Count > 0)
                {
                    foreach (BandedGridColumn item in bandedGridView1.Bands[i].Columns)
                    {
                        if (item.Visible)
                        {
                            headerColumns.Append("<td>");
                            headerColumns.Append(item.Caption);
                            headerColumns.Append("</td>");
                        }
                    }
                }
            }
            headerBand.Append("</tr>");
            headerColumns.Append("</tr>");

            // Both rows go into a single table, the two-row header passed for the quote export.
            td = "<table>" + headerBand.ToString() + headerColumns.ToString() + "</table>";
            return td;
        }
        /// <summary>
        /// Market-history grids have no visible bands, so only visible column captions are emitted.
        /// </summary>
        private string GetTableHtml()
        {
            string td = string.Empty;
            BandedGridView bandedGridView1 = this.ucGridTableView1.GridView as BandedGridView;

            switch (this._cashBondType)
            {
                case CashBondType.LiShiBaoJia:
                    #region 历史报价
                    td = GetHtml(bandedGridView1);
                    #endregion
                    break;
                case CashBondType.LiShHangQing:
                case CashBondType.LishiRiNeiHangQing:
                    #region 历史行情和日内行情
                    StringBuilder headerBand1 = new StringBuilder();
                    headerBand1.Append("<tr>");

                    // Captions follow the order of the view's Columns collection, and hidden
                    // columns are skipped.
                    foreach (BandedGridColumn item in bandedGridView1.Columns)
                    {
                        if (item.Visible)
                        {
                            headerBand1.Append("<td>");
                            headerBand1.Append(item.Caption);
                            headerBand1.Append("</td>");
                        }
                    }
                    headerBand1.Append("</tr>");
                    td = "<table>" + headerBand1.ToString() + "</table>";
                    #endregion
                    break;
                default:
                    break;
            }
            return td;
        }
        #endregion
        #region 界面 过滤按钮：债券代码筛选，添加至更多指标，更多筛选
        /// <summary>
        /// Filters on column 0 with an exact "in" match on one code. The quote grid's first field
        /// is emCode; the fixed-header grids use Column0. An empty code clears the filter.
        /// </summary>
        private void FilterData(String emCode)
        {
            // Clearing uses column index 0 for every type, the same column the code filter is set
            // on.
            if (string.IsNullOrEmpty(emCode))
            {
                this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                switch (this._cashBondType)
                {
                    case CashBondType.LiShiBaoJia:
                        // The code goes between single quotes as is, giving for example "[emCode]
                        // in ('123')".
                        this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[emCode] in ('" + emCode + "')");
                        break;
                    default:
                        this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(ColumnFilterType.Value, null, "[Column0] in ('" + emCode + "')");
                        break;
                }
                   
            }
        }
        /// <summary>
        /// Each edit opens the security assistant. Clearing the text also clears the code filter.
        /// The caret is then moved to the end.
        /// </summary>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            // The security assistant is shown on every text change, with this control as the
            // callback target for the chosen security.
            SecuAsstAPI.Show(buttonBondCode, this.buttonBondCode.Parent, this, SecuAsstBlockType.SecurityAssistantBlock_CashBond);
            if (string.IsNullOrEmpty(this.buttonBondCode.Text))
            {
                FilterData(string.Empty);
            }
            // Moves the caret to the end after each change, so typing continues after the current
            // text.
            this.buttonBondCode.SelectionLength = 0;
            this.buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }
        /// <summary>
        /// The change handler is detached while the chosen code is written, so the assistant is not
        /// reopened. The filter is then applied directly.
        /// </summary>
        public void SecurityCallBack(Security security)
        {
            // Without the detach, writing Text would raise EditValueChanged and open the assistant
            // again.
            this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
            FilterData(this.buttonBondCode.Text);
        }
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IApp app = ServiceHelper.GetService<IApp>();
                // Key presses are forwarded to the security assistant. Any exception is logged
                // under the bond-quote log category, and the key handling goes on.
                PriroVel.SecuAsstAPI.KeyDownEvent(this.buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.总是写入);
            }
        }
        /// <summary>
        /// Only the first row of the manual selection is used. The handler is detached while
        /// writing, as in SecurityCallBack.
        /// </summary>
        private void buttonBondCode_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Opens the manual import dialog in custom-selection mode. Only an OK result is acted
            // on.
            ImportByManual importByManualForm =
            new ImportByManual { OImportByManualControl = { OEBlockCategoryCode = EBlockCategory.CustomSelection } };
            importByManualForm.ShowInTaskbar = false;
            importByManualForm.StartPosition = FormStartPosition.CenterScreen;
            if (importByManualForm.ShowDialog() == DialogResult.OK)
            {
                if (importByManualForm.OImportByManualControl.CurrentSectorView == null)
                    return;
                DataTable dataTable = importByManualForm.OImportByManualControl.CurrentSectorView.ToTable();
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Only the SECURITYCODE of the first row goes into the code editor and filter.
                    string code = dataTable.Rows[0]["SECURITYCODE"].ToString();
                    string name = dataTable.Rows[0]["SECURITYSHORTNAME"].ToString();
                    this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
                    this.buttonBondCode.Text = code;
                    this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
                    FilterData(this.buttonBondCode.Text);
                }
            }
            importByManualForm.Dispose();
        }
        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            // Clearing the text raises EditValueChanged, which clears the code filter and opens
            // the assistant.
            this.buttonBondCode.Text = string.Empty;
        }
        #endregion
        #region 更多指标，选择相应的指标显示报表形式
        /// <summary>
        /// The institution field is dropped from columns when it was only forced, and the hidden
        /// list is reset, before the dialog sees the current selection.
        /// GetColumnsANdBandsForCashBond can then re-add forced fields cleanly.
        /// </summary>
        private void btn_MoreIndicator_Click(object sender, EventArgs e)
        {
            //此为指标的模板文件
            string filePath = App.ConfigDir + "CashBond\\lishibaojia.xml";
             //没有选择显示银行机构，但当更多指标重新选择以后，指标要增加银行机构
            //如果为非换行的Grid，上交所用户点击更多指标，点开时没有显示银行机构，点击应用以后，查询。这里简单处理
            //做了简单处理，先给出，然后这里进行隐藏。如果不隐藏，程序运行会出现问题。
            if (this.HiddenNodeColumnName.Contains("initiator") && this.columns.ContainsKey("initiator"))
            {
                this.columns.Remove("initiator");
            }
            this.HiddenNodeColumnName = "bondTypeCode,couponKind,assureWay";
            // The dialog receives the reset hidden list and the template path from which it builds
            // its indicator tree.
            MoreIndicatorForm moreIndicatorForm = new MoreIndicatorForm(HiddenNodeColumnName, filePath);
            // The dialog's SetGridViewColumns event is handled by the rebuild method of the same
            // name, which receives the dialog itself.
            moreIndicatorForm.SetGridViewColumns += SetGridViewColumns;
            moreIndicatorForm.ShowInTaskbar = false;
            moreIndicatorForm.SelectColumns = columns;
            // The first dialog is kept. Later dialogs start from its tree-list data rather than
            // from the template.
            if (this._moreIndicatorForm == null)
            {
                // The first dialog is kept, not disposed, so that its tree list's data can seed
                // later dialogs.
                moreIndicatorForm.ShowDialog();
                this._moreIndicatorForm = moreIndicatorForm;//一次实例化的编辑窗口
            }
            else
            {
                // Later dialogs are given the first dialog's tree-list table as their record, then
                // disposed when they close.
                DataTable dtIndicator = (DataTable)this._moreIndicatorForm.checkTreeList.treeList.DataSource;
                moreIndicatorForm.DataSourceForRecord = dtIndicator;
                moreIndicatorForm.ShowDialog();
                moreIndicatorForm.Dispose();
            }
        }
        #region 创建报表
        /// <summary>
        /// The first call builds the grid from columns and bands, pins band 0 left, hides helper
        /// fields and returns without querying. Later calls clear the view and copy bands and
        /// columns from a scratch grid built from the same dictionaries, so the existing view keeps
        /// its events and settings. They then requery.
        /// </summary>
        private void SetGridViewColumns(MoreIndicatorForm moreIndicatorForm)   
        {
            BandedGridView bandedGridView1 = null;

            // The designer leaves GridView null, so the first call, from Load, takes this branch.
            if (this.ucGridTableView1.GridView as BandedGridView == null)
            {
                //为了防止报表显示有值和显示列没有指标不匹配，列宽也赋值120. 
                ucGridTableView1.CreateGridControl(this.columns, this.bands, null);
                bandedGridView1 = ucGridTableView1.GridView as BandedGridView;

                // The first band's caption is blanked and the band is pinned left, so it stays in
                // view during horizontal scrolling.
                bandedGridView1.Bands[0].Caption = string.Empty;
                bandedGridView1.Bands[0].Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
                foreach (GridColumn column in bandedGridView1.Columns)
                {
                    // The FieldName is looked up inside the hidden-name string, so any field whose
                    // name is part of that string is hidden too.
                    if (this.HiddenNodeColumnName.Contains(column.FieldName))
                    {
                        column.Visible = false;
                    }
                }
                // No query here; Load queries after the grid exists.
                return;
            }
            #region 一次再次实例化报表，保证之前设置的更多指标与Column、Bands的拼合

            // A null dialog keeps the current columns and bands.
            if (moreIndicatorForm != null)
            {
                // Rebuilds columns, bands and the hidden list from the dialog's tree list, forcing
                // the rating and institution fields back in.
                GetColumnsANdBandsForCashBond(moreIndicatorForm);
            }
            #endregion
            //清除所有的Bands和Columns
            bandedGridView1 = ucGridTableView1.GridView as BandedGridView;
            // Both collections of the existing view are emptied, so the view keeps its event
            // handlers and then receives copies.
            bandedGridView1.Bands.Clear();
            bandedGridView1.Columns.Clear();
            //在创建新的视图，目的为了Band的颜色最新，并避免Bands和Columns数量的少一个的原因
            UCGridTableView ucGridTableView2 = new UCGridTableView();
            ucGridTableView2.GridAllowSort = true;
            ucGridTableView2.GridShowIndicator = true;
            ucGridTableView2.GridColumnAutoWidth = false;
            ucGridTableView2.GridColumnWidth = 120;
            ucGridTableView2.GridShowIndicator = true;
            ucGridTableView2.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
            // The scratch grid is built from the same dictionaries as the first build, so band
            // membership matches it exactly.
            ucGridTableView2.CreateGridControl(this.columns, this.bands, null);
            BandedGridView bandedGridView2 = ucGridTableView2.GridView as BandedGridView;
            #region 新增Bands和Columns的宽度
            foreach (GridBand band in bandedGridView2.Bands)
            {
                BandedGridColumn bandedGridColumnNew;
                // Each band is added with the scratch band's caption; header text is centred.
                GridBand bandNew = bandedGridView1.Bands.AddBand(band.Caption);
                bandNew.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;//Header加宽，默认列宽为50有些指标Header显示不出来也不会加大

                foreach (BandedGridColumn column in band.Columns)
                {
                    bandedGridColumnNew = new BandedGridColumn();
                    bandedGridColumnNew.Caption = column.Caption;
                    bandedGridColumnNew.FieldName = column.FieldName;
                    // Name and FieldName are copied, so the new column binds to the same data
                    // field as the scratch one.
                    bandedGridColumnNew.Name = column.Name;
                    // Right-aligns cells whose caption appears in the alignment string. This is a
                    // substring test.
                    if (this.ucGridTableView1.NeedSetHAlignmentString.Contains(bandedGridColumnNew.Caption))
                    {
                        bandedGridColumnNew.AppearanceCell.Options.UseTextOptions = true;
                        bandedGridColumnNew.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;                        
                    }
                    // Columns are not fixed width, which lets the caption-based widths below
                    // apply.
                    bandedGridColumnNew.OptionsColumn.FixedWidth = false;//设置固定宽度，防止列自动分配占满屏幕
                    bandedGridColumnNew.AppearanceHeader.Options.UseTextOptions = true;
                    bandedGridColumnNew.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;//Header加宽，默认列宽为50有些指标Header显示不出来也不会加大
                    bandedGridColumnNew.Visible = true;

                    // OwnerBand must be set before the column is added so that it lands under its
                    // copied band.
                    bandedGridColumnNew.OwnerBand = bandNew;
                    bandedGridView1.Columns.Add(bandedGridColumnNew);
                }
            }
            // A band whose columns are all hidden is itself hidden, so no empty band header
            // remains.
            if (bandedGridView1.Bands.Count > 0)
            {
                // As in the first build, the first band is pinned to the left.
                bandedGridView1.Bands[0].Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
                for (int i = 0; i < bandedGridView1.Bands.Count; i++)
                {
                    string visibleStr = string.Empty;
                    foreach (GridColumn column in bandedGridView1.Bands[i].Columns)
                    {
                        if (this.HiddenNodeColumnName.Contains(column.FieldName))
                        {
                            column.Visible = false;
                        }
                        else
                        {
                            // Only tested for emptiness, to tell whether a band has at least one
                            // visible column.
                            visibleStr = visibleStr + column.FieldName;
                        }

                    }
                    if (string.IsNullOrEmpty(visibleStr))
                    {
                        bandedGridView1.Bands[i].Visible = false;
                    }
                }
            }
            //设定列宽为标题实际长度（防止列表太长不显示），最小为120
            foreach (GridColumn column in bandedGridView1.Columns)
            {
                // 12 px per caption character with a 120 px floor. For example, a 13-character
                // caption gives 156 and a 4-character caption gives 120.
                int width = column.Caption.Length * 12;
                column.Width = width > 120 ? width : 120;
            }
            #endregion
            //重新库查询
            QueryData();
        }
        #endregion
        #endregion
        #region 更多筛选，筛选条件的实现
        /// <summary>
        /// 当票面类别，债券评级，债券类型，主体评级，报价机构，担保方式发生变化时显示用户选择的结果
        /// </summary>
        private void cmbDanBaoFangShi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guarantee combo refilters bound rows the same way a popup close does, without a
            // new query.
            FilterDataBySelectedData();
        }


        /// <summary>
        /// The filter string is rebuilt from the dialog even when it returns Ignore, but only a
        /// non-Ignore result swaps the icon and requeries. An empty filter string restores the
        /// plain icon afterwards.
        /// </summary>
        private void btn_MoreFilter_Click(object sender, EventArgs e)
        {
            // A new dialog is built each time and seeded from the previous one through SetData; on
            // the first use that argument is null.
            MoreFilterForm dataFilter = new MoreFilterForm(_cashBondType);
            dataFilter.ShowInTaskbar = false;

            dataFilter.SetData(this._moreFilterForm);
            DialogResult dr = dataFilter.ShowDialog();
            // Cancel keeps the previous filter string, icon and stored dialog unchanged.
            if (dr == DialogResult.Cancel)
            {
                dataFilter.Dispose();
                return;
            }
            this.moreFilterString = string.Empty;
            // Five dialog parts are joined in a fixed order: years, issuers, dates, durations and
            // trades.
            this.moreFilterString = dataFilter.Years + dataFilter.Issures + dataFilter.Dates + dataFilter.Durations + dataFilter.Trades;
            if (this._moreFilterForm != null)
            {
                // The previous dialog is disposed only after the new one has been seeded from it
                // and closed.
                this._moreFilterForm.Dispose();
            }
            this._moreFilterForm = dataFilter;
            if (dr != DialogResult.Ignore)
            {
                // The tile at (480,16) marks an active more-filter; (464,16) is the plain icon
                // restored below.
                this.btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(480, 16), new Size(16, 16));

                this.isMoreFilter = true;
                // The template is rebuilt before querying, so QueryData formats the new filter
                // string into a fresh command.
                GetCMD();
                QueryData();
            }
            //设置成功以后，当再次查询条件清空，则按钮图标还原
            if (string.IsNullOrEmpty(this.moreFilterString))
            {
                this.btn_MoreFilter.Image = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(464, 16), new Size(16, 16));
            }
        }
        #endregion

        #region
     
        /// <summary>
        /// Each owned form, list and control is disposed once and the owned references are cleared.
        /// Any exception during disposal is logged rather than rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Both dialogs are disposed and cleared, so a second Dispose call skips them.
                if(this._moreFilterForm!=null)
                {
                    this._moreFilterForm.Dispose();
                    this._moreFilterForm = null;
                }
                if (this._moreIndicatorForm != null)
                {
                    this._moreIndicatorForm.Dispose();
                    this._moreIndicatorForm = null;
                }
                if (this.defaultCheckTreeList != null)
                {
                    this.defaultCheckTreeList.Dispose();
                    this.defaultCheckTreeList = null;
                }
                
                if (this.bands != null)
                {
                    // The dictionaries are only dereferenced; nothing in them needs disposing.
                    this.bands = null;
                }
                if (this.columns != null)
                {
                    this.columns = null;
                }

                // Designer controls are disposed explicitly whatever the value of disposing,
                // before the base class disposes the control tree.
                if (this.barManager1 != null)
                {
                    this.barManager1.Dispose();
                }
                if (this.bar1 != null)
                {
                    this.bar1.Dispose();
                }
                if (this.btn_GetData != null)
                {
                    this.btn_GetData.Dispose();
                }
                if (this.btn_Export != null)
                {
                    this.btn_Export.Dispose();
                }
                if (this.panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                }
               
                if (this.buttonBondCode != null)
                {
                    this.buttonBondCode.Dispose();
                }
              
                if (this.btn_MoreFilter != null)
                {
                    this.btn_MoreFilter.Dispose();
                }
                if (this.btn_MoreIndicator != null)
                {
                    this.btn_MoreIndicator.Dispose();
                }
                if (this.pcZhaiQuanPingJi != null)
                {
                    this.pcZhaiQuanPingJi.Dispose();
                }

                if (this.labelControl8 != null)
                {
                    this.labelControl8.Dispose();
                }
                if (this.labelControl5 != null)
                {
                    this.labelControl5.Dispose();
                }
                if (this.lblpingjijiping != null)
                {
                    this.lblpingjijiping.Dispose();
                }

                if (this.pcZhuTiPingJi != null)
                {
                    this.pcZhuTiPingJi.Dispose();
                }

                if (this.labelControl9 != null)
                {
                    this.labelControl9.Dispose();
                }
                if (this.lblzhutipingji != null)
                {
                    this.lblzhutipingji.Dispose();
                }

                if (this.pcXiPiaoLeiBie != null)
                {
                    this.pcXiPiaoLeiBie.Dispose();
                }

                if (this.labelControl6 != null)
                {
                    this.labelControl6.Dispose();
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

                if (this.dateEditEnd != null)
                {
                    this.dateEditEnd.Dispose();
                }
                if (this.dateEditStart != null)
                {
                    this.dateEditStart.Dispose();
                }

                if (this.pcBaoJiaJiGou != null)
                {
                    this.pcBaoJiaJiGou.Dispose();
                }
                if (this.lblbaojiajigou != null)
                {
                    this.lblbaojiajigou.Dispose();
                }
                if (this.ucGridTableView1 != null)
                {
                    this.ucGridTableView1.Dispose();
                }
                if (this.cmbDanBaoFangShi != null)
                {
                    this.cmbDanBaoFangShi.Dispose();
                }
                if (this.lbldanbaofangshi != null)
                {
                    this.lbldanbaofangshi.Dispose();
                }
                if (this.toolTipController1 != null)
                {
                    this.toolTipController1.Dispose();
                }
                // The container is disposed only on the disposing path; it owns barManager1 and
                // toolTipController1.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Any exception is written to the bond log with its message and stack trace, and
                // Dispose then returns normally.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.总是写入);
            }
        }
        #endregion

        #region 组件设计代码

        /// <summary>
        /// Owns the components created with it, barManager1 and toolTipController1, and is disposed
        /// with them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts bar1, which holds the two toolbar buttons. Its Form is this control, and
        /// customisation is turned off.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btn_GetData;
        private DevExpress.XtraBars.BarButtonItem btn_Export;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.SimpleButton btn_MoreFilter;
        private DevExpress.XtraEditors.SimpleButton btn_MoreIndicator;
        /// <summary>
        /// Like the other PopupControl fields, it starts with ValueString "全部", so no filter
        /// applies until a selection is made.
        /// </summary>
        private PopupControl pcZhaiQuanPingJi;
        /// <summary>
        /// Labelled "起始日期" in the first row. SetControl uses its X as an anchor for the moved
        /// bond-rating label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelControl8;
        /// <summary>
        /// Labelled "债券评级" at (5, 6) in the panel; SetControl does not move it.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl lblpingjijiping;
        private PopupControl pcZhuTiPingJi;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl lblzhutipingji;
        private PopupControl pcXiPiaoLeiBie;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private PopupControl pcZhaiQuanLeiXing;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// The editors' mask and edit format are yyyy-MM-dd. QueryData always sends yyyyMMdd,
        /// whatever text is shown.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEditEnd;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private PopupControl pcBaoJiaJiGou;
        private DevExpress.XtraEditors.LabelControl lblbaojiajigou;
        /// <summary>
        /// Docked to fill below the panel. Its GridControl and GridView start null and are created
        /// in Load.
        /// </summary>
        private UCGridTableView ucGridTableView1;
        /// <summary>
        /// Its items, in order, are "全部", "有担保" and "无担保"; the filters rely on those indices 0, 1
        /// and 2.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cmbDanBaoFangShi;
        private DevExpress.XtraEditors.LabelControl lbldanbaofangshi;
        /// <summary>
        /// Shows the locked-column hint with the tArgs built in Load.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;
        /// <summary>
        /// Dock controls that the bar manager uses to lay out bar1 along the control's top edge.
        /// </summary>
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btn_GetData = new DevExpress.XtraBars.BarButtonItem();
            this.btn_Export = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cmbDanBaoFangShi = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbldanbaofangshi = new DevExpress.XtraEditors.LabelControl();
            this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.btn_MoreFilter = new DevExpress.XtraEditors.SimpleButton();
            this.btn_MoreIndicator = new DevExpress.XtraEditors.SimpleButton();
            this.pcBaoJiaJiGou = new RenmeDor.PopupControl();
            this.pcZhaiQuanPingJi = new RenmeDor.PopupControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.lblbaojiajigou = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.lblpingjijiping = new DevExpress.XtraEditors.LabelControl();
            this.pcZhuTiPingJi = new RenmeDor.PopupControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.lblzhutipingji = new DevExpress.XtraEditors.LabelControl();
            this.pcXiPiaoLeiBie = new RenmeDor.PopupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.pcZhaiQuanLeiXing = new RenmeDor.PopupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.ucGridTableView1 = new RenmeDor.UCGridTableView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBaoFangShi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btn_GetData,
            this.btn_Export});
            this.barManager1.MaxItemId = 2;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btn_GetData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btn_Export)});
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // btn_GetData
            // 
            this.btn_GetData.Caption = "提取数据";
            this.btn_GetData.Id = 0;
            this.btn_GetData.Name = "btn_GetData";
            this.btn_GetData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btn_GetData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_GetData_ItemClick);
            // 
            // btn_Export
            // 
            this.btn_Export.Caption = "导出到Excel";
            this.btn_Export.Id = 1;
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btn_Export.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_Export_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1040, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 557);
            this.barDockControlBottom.Size = new System.Drawing.Size(1040, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 526);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1040, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 526);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.cmbDanBaoFangShi);
            this.panelControl1.Controls.Add(this.lbldanbaofangshi);
            this.panelControl1.Controls.Add(this.dateEditEnd);
            this.panelControl1.Controls.Add(this.dateEditStart);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.btn_MoreFilter);
            this.panelControl1.Controls.Add(this.btn_MoreIndicator);
            this.panelControl1.Controls.Add(this.pcBaoJiaJiGou);
            this.panelControl1.Controls.Add(this.pcZhaiQuanPingJi);
            this.panelControl1.Controls.Add(this.labelControl8);
            this.panelControl1.Controls.Add(this.lblbaojiajigou);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.lblpingjijiping);
            this.panelControl1.Controls.Add(this.pcZhuTiPingJi);
            this.panelControl1.Controls.Add(this.labelControl9);
            this.panelControl1.Controls.Add(this.lblzhutipingji);
            this.panelControl1.Controls.Add(this.pcXiPiaoLeiBie);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 31);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1040, 50);
            this.panelControl1.TabIndex = 4;
            // 
            // cmbDanBaoFangShi
            // 
            this.cmbDanBaoFangShi.EditValue = "全部";
            this.cmbDanBaoFangShi.Location = new System.Drawing.Point(487, 28);
            this.cmbDanBaoFangShi.Name = "cmbDanBaoFangShi";
            this.cmbDanBaoFangShi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDanBaoFangShi.Properties.Items.AddRange(new object[] {
            "全部",
            "有担保",
            "无担保"});
            this.cmbDanBaoFangShi.Size = new System.Drawing.Size(86, 20);
            this.cmbDanBaoFangShi.TabIndex = 12;
            this.cmbDanBaoFangShi.SelectedIndexChanged += new System.EventHandler(this.cmbDanBaoFangShi_SelectedIndexChanged);
            // 
            // lbldanbaofangshi
            // 
            this.lbldanbaofangshi.Location = new System.Drawing.Point(437, 30);
            this.lbldanbaofangshi.Name = "lbldanbaofangshi";
            this.lbldanbaofangshi.Size = new System.Drawing.Size(48, 13);
            this.lbldanbaofangshi.TabIndex = 11;
            this.lbldanbaofangshi.Text = "担保方式";
            // 
            // dateEditEnd
            // 
            this.dateEditEnd.EditValue = null;
            this.dateEditEnd.Location = new System.Drawing.Point(199, 3);
            this.dateEditEnd.Name = "dateEditEnd";
            this.dateEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEditEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditEnd.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEditEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditEnd.Size = new System.Drawing.Size(86, 20);
            this.dateEditEnd.TabIndex = 10;
            // 
            // dateEditStart
            // 
            this.dateEditStart.EditValue = null;
            this.dateEditStart.Location = new System.Drawing.Point(55, 3);
            this.dateEditStart.MenuManager = this.barManager1;
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEditStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditStart.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEditStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditStart.Size = new System.Drawing.Size(86, 20);
            this.dateEditStart.TabIndex = 10;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(631, 3);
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
            this.btn_MoreFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleRight;
            this.btn_MoreFilter.Location = new System.Drawing.Point(654, 27);
            this.btn_MoreFilter.Name = "btn_MoreFilter";
            this.btn_MoreFilter.Size = new System.Drawing.Size(84, 21);
            this.btn_MoreFilter.TabIndex = 7;
            this.btn_MoreFilter.Text = "更多筛选";
            this.btn_MoreFilter.Click += new System.EventHandler(this.btn_MoreFilter_Click);
            // 
            // btn_MoreIndicator
            // 
            this.btn_MoreIndicator.Location = new System.Drawing.Point(581, 27);
            this.btn_MoreIndicator.Name = "btn_MoreIndicator";
            this.btn_MoreIndicator.Size = new System.Drawing.Size(64, 21);
            this.btn_MoreIndicator.TabIndex = 7;
            this.btn_MoreIndicator.Text = "更多指标";
            this.btn_MoreIndicator.Click += new System.EventHandler(this.btn_MoreIndicator_Click);
            // 
            // pcBaoJiaJiGou
            // 
            this.pcBaoJiaJiGou.DefaultText = null;
            this.pcBaoJiaJiGou.Location = new System.Drawing.Point(55, 28);
            this.pcBaoJiaJiGou.Name = "pcBaoJiaJiGou";
            this.pcBaoJiaJiGou.Size = new System.Drawing.Size(86, 20);
            this.pcBaoJiaJiGou.TabIndex = 5;
            this.pcBaoJiaJiGou.ValueString = "全部";
            // 
            // pcZhaiQuanPingJi
            // 
            this.pcZhaiQuanPingJi.DefaultText = null;
            this.pcZhaiQuanPingJi.Location = new System.Drawing.Point(199, 28);
            this.pcZhaiQuanPingJi.Name = "pcZhaiQuanPingJi";
            this.pcZhaiQuanPingJi.Size = new System.Drawing.Size(86, 20);
            this.pcZhaiQuanPingJi.TabIndex = 5;
            this.pcZhaiQuanPingJi.ValueString = "全部";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(5, 5);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 13);
            this.labelControl8.TabIndex = 4;
            this.labelControl8.Text = "起始日期";
            // 
            // lblbaojiajigou
            // 
            this.lblbaojiajigou.Location = new System.Drawing.Point(5, 30);
            this.lblbaojiajigou.Name = "lblbaojiajigou";
            this.lblbaojiajigou.Size = new System.Drawing.Size(48, 13);
            this.lblbaojiajigou.TabIndex = 4;
            this.lblbaojiajigou.Text = "报价机构";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(5, 6);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 13);
            this.labelControl5.TabIndex = 4;
            this.labelControl5.Text = "债券评级";
            // 
            // lblpingjijiping
            // 
            this.lblpingjijiping.Location = new System.Drawing.Point(149, 30);
            this.lblpingjijiping.Name = "lblpingjijiping";
            this.lblpingjijiping.Size = new System.Drawing.Size(48, 13);
            this.lblpingjijiping.TabIndex = 4;
            this.lblpingjijiping.Text = "债券评级";
            // 
            // pcZhuTiPingJi
            // 
            this.pcZhuTiPingJi.DefaultText = null;
            this.pcZhuTiPingJi.Location = new System.Drawing.Point(343, 28);
            this.pcZhuTiPingJi.Name = "pcZhuTiPingJi";
            this.pcZhuTiPingJi.Size = new System.Drawing.Size(86, 20);
            this.pcZhuTiPingJi.TabIndex = 3;
            this.pcZhuTiPingJi.ValueString = "全部";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(149, 5);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(48, 13);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "截至日期";
            // 
            // lblzhutipingji
            // 
            this.lblzhutipingji.Location = new System.Drawing.Point(293, 30);
            this.lblzhutipingji.Name = "lblzhutipingji";
            this.lblzhutipingji.Size = new System.Drawing.Size(48, 13);
            this.lblzhutipingji.TabIndex = 2;
            this.lblzhutipingji.Text = "主体评级";
            // 
            // pcXiPiaoLeiBie
            // 
            this.pcXiPiaoLeiBie.DefaultText = null;
            this.pcXiPiaoLeiBie.Location = new System.Drawing.Point(487, 3);
            this.pcXiPiaoLeiBie.Name = "pcXiPiaoLeiBie";
            this.pcXiPiaoLeiBie.Size = new System.Drawing.Size(86, 20);
            this.pcXiPiaoLeiBie.TabIndex = 3;
            this.pcXiPiaoLeiBie.ValueString = "全部";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(581, 5);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "债券代码";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(437, 5);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "息票类别";
            // 
            // pcZhaiQuanLeiXing
            // 
            this.pcZhaiQuanLeiXing.DefaultText = null;
            this.pcZhaiQuanLeiXing.Location = new System.Drawing.Point(343, 3);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new System.Drawing.Size(86, 20);
            this.pcZhaiQuanLeiXing.TabIndex = 1;
            this.pcZhaiQuanLeiXing.ValueString = "全部";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(293, 5);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "债券类型";
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new System.Drawing.Point(0, 81);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new System.Drawing.Size(1040, 476);
            this.ucGridTableView1.TabIndex = 9;
            // 
            // LiShiBaoJia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucGridTableView1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LiShiBaoJia";
            this.Size = new System.Drawing.Size(1040, 557);
            this.Load += new System.EventHandler(this.LiShiBaoJia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDanBaoFangShi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
