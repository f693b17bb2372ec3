/*
 * Bond detail panel that shows, for the code in CurrentEmCode, a left-side tab strip of market and
 * quote grids chosen by the CashBondType given to the constructor, and for most types a last tab
 * that callers fill through CalculateResult. On Load a type-specific builder adds the pages and
 * fills two dictionaries keyed by the 1-based tab index: one holds the grid header layout, the
 * other a report command whose {0}, {1} and {2} take the code and a one-month date range. Each
 * page's grid is its Controls[0]; the first page's grid and, for most types, the last page's grid
 * are built at Load, and the others on first selection. Tab selection and QueryData send
 * asynchronous requests through Requestor. Replies return through BindData, which moves to the UI
 * thread and lets UpdateDataSource bind only if the target grid is still the shared
 * _selectedUCGridTableView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraTreeList;
using CyriTo;
using LanraVel;
using LorreNor;
using SolveZa;
using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 头寸组合控件
    /// </summary>
    public class ComprenhensDetail : ThreadQueryClass
    {
        /// <summary>
        /// 今日报价明细
        /// </summary>
        private const string JinRiBaoJiaMingXi = "今日报价明细";

        /// <summary>
        /// 最新行情
        /// </summary>
        private const string ZuiXinHangQing = "最新行情";

        /// <summary>
        /// 日内行情 
        /// </summary>
        private const string RiNeiHangQing = "日内行情";

        /// <summary>
        /// 近一月历史报价
        /// </summary>
        private const string JinYiYueLiShiBaoJia = "近一月历史报价";

        /// <summary>
        /// 近一月日行情
        /// </summary>
        private const string JinYiYueRiHangQing = "近一月日行情";

        /// <summary>
        /// 近一月日内行情
        /// </summary>
        private const string JinYiYueRiNeiHangQing = "近一月日内行情";

        /// <summary>
        /// 今日成交明细
        /// </summary>
        private const string JinRiChengJiaoMingXi = "今日成交明细";

        /// <summary>
        /// 近一月成交明细
        /// </summary>
        private const string JinYiYueChengjiaoMingXi = "近一月成交明细";

        /// <summary>
        /// Designer container; it is released only when Dispose is called with disposing true.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Tab strip whose selected index plus one is the key into both _headersDic and _cmdsDic,
        /// so page order and dictionary keys must stay aligned.
        /// </summary>
        private EMTabControl xtraTabControl1;

        /// <summary>
        /// Designer placeholder page; the constructor removes it from TabPages, but Dispose still
        /// releases it explicitly.
        /// </summary>
        private EMTabPage xtraTabPage1;

        /// <summary>
        /// Second designer placeholder, handled the same way as xtraTabPage1.
        /// </summary>
        private EMTabPage xtraTabPage2;

        /// <summary>
        /// 头寸类型
        /// </summary>
        private CashBondType _cashBondType;

        /// <summary>
        /// 映射命令集合
        /// </summary>
        private Dictionary<int, string> _cmdsDic = new Dictionary<int, string>();

        /// <summary>
        /// 映射表头集合
        /// </summary>
        private Dictionary<int, string> _headersDic = new Dictionary<int, string>();

        /// <summary>
        /// 当前表格
        /// </summary>
        private UCGridTableView _selectedUCGridTableView;

        /// <summary>
        /// 上次查询的债券代码
        /// </summary>
        public string HistroyEmCode = string.Empty;

        /// <summary>
        /// 当前表格建设初始化事件
        /// </summary>
        public AddEventdelegate AddEvent;

        /// <summary>
        /// 记录当前债券代码
        /// </summary>
        public string CurrentEmCode = string.Empty;

        /// <summary>
        /// Releases the current grid, empties and drops both lookup dictionaries, and disposes the
        /// tab control and the designer pages before the container and the base class. Any
        /// exception is caught and written to LogWriter at Error scope instead of propagating. If
        /// one step throws, the steps after it, including base.Dispose, do not run.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            try
            {
                // Setting the field to null means a reply that arrives later no longer matches it
                // in BindData's identity check.
                if ( _selectedUCGridTableView != null )
                {
                    _selectedUCGridTableView.Dispose();
                    _selectedUCGridTableView = null;
                }

                if ( _cmdsDic != null )
                {
                    _cmdsDic.Clear();
                    _cmdsDic = null;
                }

                if ( _headersDic != null )
                {
                    _headersDic.Clear();
                    _headersDic = null;
                }

                if ( xtraTabControl1 != null )
                {
                    xtraTabControl1.Dispose();
                }

                // The constructor already took the designer pages out of TabPages, so they are
                // disposed here one by one.
                if ( xtraTabPage1 != null )
                {
                    xtraTabPage1.Dispose();
                }

                if ( xtraTabPage2 != null )
                {
                    xtraTabPage2.Dispose();
                }

                // The standard dispose pattern: the container is released only on an explicit
                // dispose.
                if ( disposing && ( components != null ) )
                {
                    components.Dispose();
                }

                base.Dispose( disposing );
            }
            catch ( Exception ex )
            {
                // Logged under the 债券 category with the message and stack trace; the exception is
                // not rethrown.
                LogWriter.Write( "债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error );
            }
        }

        /// <summary>
        /// Designer setup: a full-size tab control with its headers on the left, two placeholder
        /// pages, and the Load handler that builds the real pages. The constructor removes the
        /// placeholders right after this method runs.
        /// </summary>
        private void InitializeComponent()
        {
            xtraTabControl1 = new EMTabControl();
            xtraTabPage1 = new EMTabPage();
            xtraTabPage2 = new EMTabPage();
            ( ( ISupportInitialize )( xtraTabControl1 ) ).BeginInit();
            xtraTabControl1.SuspendLayout();
            SuspendLayout();
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.AlwaysShowClose = false;
            xtraTabControl1.AlwaysShowMenuGlyph = false;
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Font = new System.Drawing.Font( "Tahoma", 8.25F );
            xtraTabControl1.HeaderPosition = TabHeaderPosition.Left;
            xtraTabControl1.Location = new System.Drawing.Point( 0, 0 );
            xtraTabControl1.LockTabControl = false;
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
            xtraTabControl1.SelectedTabPageIndex = 0;
            xtraTabControl1.ShowBorder = false;
            xtraTabControl1.Size = new System.Drawing.Size( 634, 447 );
            xtraTabControl1.TabHeaderStyle = TabHeaderStyle.TabLine;
            xtraTabControl1.TabIndex = 0;
            xtraTabControl1.TabPages.AddRange( new[]
                {
                    xtraTabPage1, xtraTabPage2
                }
            );
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Anchor =
                ( ( AnchorStyles )
                  ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                      | AnchorStyles.Left )
                    | AnchorStyles.Right ) );
            xtraTabPage1.IsDrawn = true;
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Selected = true;
            xtraTabPage1.Size = new System.Drawing.Size( 634, 427 );
            xtraTabPage1.TabIndex = 0;
            xtraTabPage1.Text = "xtraTabPage1";
            xtraTabPage1.Title = "xtraTabPage1";
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Anchor =
                ( ( AnchorStyles )
                  ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                      | AnchorStyles.Left )
                    | AnchorStyles.Right ) );
            xtraTabPage2.IsDrawn = true;
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Size = new System.Drawing.Size( 634, 427 );
            xtraTabPage2.TabIndex = 1;
            xtraTabPage2.Text = "xtraTabPage2";
            xtraTabPage2.Title = "xtraTabPage2";

            //
            // ComprenhensDetail
            // 
            Appearance.BackColor = System.Drawing.Color.FromArgb( 214, 214, 214 );
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF( 7F, 14F );
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add( xtraTabControl1 );
            Name = "ComprenhensDetail";
            Size = new System.Drawing.Size( 634, 447 );
            Load += new System.EventHandler( this.ComprenhensDetail_Load );
            ( ( ISupportInitialize )( xtraTabControl1 ) ).EndInit();
            xtraTabControl1.ResumeLayout( false );
            ResumeLayout( false );
        }

        /// <summary>
        /// 初始化头寸控件
        /// </summary>
        /// <param name="cashBondType"></param>
        public ComprenhensDetail( CashBondType cashBondType )
        {
            // Must run first because it creates xtraTabControl1, which the constructor then
            // empties; the pages actually shown are added later in Load, according to
            // _cashBondType.
            InitializeComponent();
            _cashBondType = cashBondType;
            Dock = DockStyle.Fill;
            // With the designer pages gone, tab index i maps to dictionary key i+1 for the pages
            // the builders add.
            xtraTabControl1.TabPages.Clear();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshData()
        {
            // Tab index 0 maps to key 1, matching the builders' keys. For example, on a
            // Zhiyashihuigou panel, 今日成交明细 (index 1) gives key 2 and the RepoMarketDetail command
            // with type=9. The selected page must already hold its grid as Controls[0]; Load or
            // the selection handler adds it.
            int type = xtraTabControl1.SelectedTabPageIndex + 1;
            var cmd = string.Empty;
            _cmdsDic.TryGetValue( type, out cmd );

            // Trial-result tabs register a null command, and an empty code leaves nothing to ask
            // for; in both cases the method ends without a request and the grid keeps what it
            // shows.
            if ( string.IsNullOrEmpty( cmd ) || string.IsNullOrEmpty( CurrentEmCode ) )
            {
                return;
            }

            // Both dates come from the local clock and are formatted as yyyyMMdd. Only commands
            // with {1} and {2} use them; string.Format ignores the extra arguments for the others.
            var startDate = DateTime.Now.AddMonths( -1 ).ToString( "yyyyMMdd" );
            var endDate = DateTime.Now.ToString( "yyyyMMdd" );
            cmd = string.Format( cmd, CurrentEmCode, startDate, endDate );
            // Captures the target grid before the async call. BindData binds the reply only while
            // this grid is still the one in this field, so a reply for a tab left meanwhile is dropped.
            _selectedUCGridTableView = xtraTabControl1.SelectedTabPage.Controls[ 0 ] as UCGridTableView;
            var target = _selectedUCGridTableView;

            // The request runs asynchronously on the "Bond" channel. The callback captures target,
            // so BindData compares the grid the request was made for with whichever grid is
            // current when the reply arrives.
            Requestor.AsyncBindDataSource<DataTable>( cmd, dt => BindData( target, dt ), "Bond" );
        }

        /// <summary>
        /// Binds a caller-supplied table to the grid on the last tab. For the types that have a
        /// 试算结果比较 page, that page's command is null, so this is the only path that fills it. The
        /// last page must already hold a grid; otherwise the cast yields null or Controls[0]
        /// throws.
        /// </summary>
        public void CalculateResult( DataTable dtSource )
        {
            var view = xtraTabControl1.TabPages[ xtraTabControl1.TabPages.Count - 1 ].Controls[ 0 ] as UCGridTableView;
            view.GridControl.DataSource = dtSource;
            view.GridControl.RefreshDataSource();
        }

        /// <summary>
        /// Returns the same last-tab grid as CalculateResult, but gives null instead of failing
        /// when the tab control is gone, has no pages, or the last page has no grid yet. When
        /// AddEvent fires, the grid is already attached, so a subscriber can read it here.
        /// </summary>
        public UCGridTableView CalculateResultView
        {
            get
            {
                if ( xtraTabControl1 == null || xtraTabControl1.TabPages.Count == 0 ||
                     xtraTabControl1.TabPages[ xtraTabControl1.TabPages.Count - 1 ].Controls.Count == 0 )
                {
                    return null;
                }
                return xtraTabControl1.TabPages[ xtraTabControl1.TabPages.Count - 1 ].Controls[ 0 ] as UCGridTableView;
            }
        }

        /// <summary>
        /// Both dictionaries are emptied first because the Chiyoushouyi and Maiduanshihuigou
        /// builders add keys without clearing _cmdsDic, and Dictionary.Add throws on a duplicate
        /// key.
        /// </summary>
        private void ComprenhensDetail_Load( object sender, EventArgs e )
        {
            _cmdsDic.Clear();

            _headersDic.Clear();
            switch ( _cashBondType )
            {
                // The three Zhonghefenxi types share one builder; only their key-7 trial header
                // differs.
                case CashBondType.ZhonghefenxiGuxizhai:
                case CashBondType.ZhonghefenxiFuxizhai:
                case CashBondType.ZhonghefenxiHanQiQuanzhai:
                    AddControlForZhonghefenxiAndCMD();
                    break;
                case CashBondType.Chiyoushouyi:
                    AddControlForChiyoushouyiAndCMD();
                    break;
                case CashBondType.Zhiyashihuigou:
                    AddControlForZhiyashihuigouAndCMD();
                    break;
                // Both Maiduanshihuigou types share one builder; only the danquan type gets the
                // 试算结果比较 page.
                case CashBondType.Maiduanshihuigoudanquan:
                case CashBondType.Maiduanshihuigouduoquan:
                    AddControlForMaiduanshihuigouAndCMD();
                    break;
                case CashBondType.Chaijiefenxi:
                    AddControlForChaijiefenxiAndCMD();
                    break;
            }
            UCGridTableView view = null;
            // Builds the first page's grid eagerly, so a table is visible before any selection
            // change; its header comes from key 1. The caption checks below read the selected
            // page: 今日行情 appends the date and fixes the width at 120, and 今日成交明细 appends the date
            // only.
            if ( xtraTabControl1.TabPages.Count > 0 &&
                 xtraTabControl1.TabPages[ 0 ].Controls.Count == 0 )
            {
                view = new UCGridTableView();
                view.GridAllowSort = true;
                view.GridShowIndicator = true;
                // The same caption list is given to every grid this class creates: here, on the
                // last tab, and in the selection handler.
                view.NeedSetHAlignmentString =
                    "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
                view.Dock = DockStyle.Fill;
                view.GridColumnAutoWidth = true;
                var header = string.Empty;
                _headersDic.TryGetValue( 1, out header );
                // Same-day tabs get today's date, formatted yyyy-MM-dd, appended to the end of the
                // header string before the grid is created.
                if ( xtraTabControl1.SelectedTabPage.Text == "今日行情" )
                {
                    var dd = DateTime.Now.ToString( "yyyy-MM-dd" );
                    header += dd;
                }

                if ( xtraTabControl1.SelectedTabPage.Text == JinRiChengJiaoMingXi )
                {
                    var dd = DateTime.Now.ToString( "yyyy-MM-dd" );
                    header += dd;
                }
                // Wide tables turn auto width off and give every column a width of 120.
                if ( xtraTabControl1.SelectedTabPage.Text == "今日行情" || xtraTabControl1.SelectedTabPage.Text == JinYiYueRiHangQing )
                {
                    view.GridColumnAutoWidth = false;

                    view.GridColumnWidth = 120;
                }
                // This path always creates a banded view, whatever the type.
                view.CreateGridControl( GridShowStyle.BandGridView, header );
                view.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                xtraTabControl1.TabPages[ 0 ].Controls.Add( view );
                // The CustomDrawCell hook supplies the -- placeholders and the number, date and
                // time display rules in GridView_CustomDrawCell.
                view.GridView.CustomDrawCell += GridView_CustomDrawCell;

                // 排序
                SetSortColumns( view, xtraTabControl1.TabPages[ 0 ].Text );
            }

            // For Maiduanshihuigouduoquan the last page is 近一月日行情, not a trial page, so it is
            // built on first selection like the middle pages.
            if ( _cashBondType != CashBondType.Maiduanshihuigouduoquan )
            {
                //如果是买断式回购，最后一个tabpage切换时再去绑定
                //添加gridtableview控件，设计好表头
                if ( xtraTabControl1.TabPages.Count > 0 && xtraTabControl1.TabPages[ xtraTabControl1.TabPages.Count - 1 ].Controls.Count == 0 )
                {
                    // Prebuilds the last page's grid, the one that CalculateResult and
                    // CalculateResultView reach. The Controls.Count check skips it if the page
                    // already holds a grid.
                    view = new UCGridTableView();
                    view.GridAllowSort = true;
                    view.GridShowIndicator = true;
                    view.Dock = DockStyle.Fill;
                    view.GridColumnAutoWidth = true;
                    // The second assignment overrides the first, so this grid uses fixed columns
                    // of width 120, with multi-select enabled.
                    view.GridColumnAutoWidth = false;
                    view.GridColumnWidth = 120;
                    view.NeedSetHAlignmentString =
                        "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
                    view.GridMultiSelect = true;
                    view.GridShowIndicator = true;
                    var header = string.Empty;

                    // The key equals the page count, which is the last page's 1-based index: 7 for
                    // the Zhonghefenxi and Chiyoushouyi types, 4 for Zhiyashihuigou and
                    // Maiduanshihuigoudanquan, and 3 for Chaijiefenxi.
                    this._headersDic.TryGetValue( xtraTabControl1.TabPages.Count, out header );
                    // A banded grid for the types whose trial header contains ^ groups; the
                    // Zhonghefenxi and Chaijiefenxi trial headers have none, so they get a plain
                    // grid.
                    if ( _cashBondType == CashBondType.Chiyoushouyi ||
                          _cashBondType == CashBondType.Maiduanshihuigoudanquan ||
                          _cashBondType == CashBondType.Zhiyashihuigou )
                    {
                        view.CreateGridControl( GridShowStyle.BandGridView, header );
                    }
                    else
                    {
                        view.CreateGridControl( GridShowStyle.GridView, header );
                    }

                    view.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                    xtraTabControl1.TabPages[ xtraTabControl1.TabPages.Count - 1 ].Controls.Add( view );
                    view.GridView.CustomDrawCell += GridView_CustomDrawCell;
                    // AddEvent fires only when this block has just attached a new last-tab grid,
                    // so at that moment CalculateResultView returns it rather than null.
                    if ( AddEvent != null )
                    {
                        AddEvent();
                    }
                }
            }
            // The handler is hooked only after the first and last grids exist; from then on it
            // builds the remaining pages' grids as they are visited.
            xtraTabControl1.TabPageSelectionChanged += xtraTabControl1_TabPageSelectionChanged;

            // Returns the panel to the first page, whose grid was built above.
            xtraTabControl1.SelectedTabPage = xtraTabControl1.TabPages[ 0 ];
            // ImmediatelyServer holds a single CurrentQuery, so loading this panel replaces
            // whatever query target was registered before it.
            ImmediatelyServer.CurrentQuery = this;
        }

        /// <summary>
        /// 需要刷新数据
        /// </summary>
        public override void QueryData()
        {
            // Only the three same-day captions trigger a refresh here; history and trial tabs fall
            // through and do nothing. RefreshData touches controls, so it goes through a blocking
            // Invoke onto the UI thread, and it is skipped while no window handle exists.
            var caption = xtraTabControl1.SelectedTabPage.Text;
            switch ( caption )
            {
                case JinRiBaoJiaMingXi:
                case "今日行情":
                case JinRiChengJiaoMingXi:

                    if ( IsHandleCreated )
                    {
                        Invoke( new QueryDataDelegate( RefreshData ) );
                    }
                    break;
            }
        }

        /// <summary>
        /// 设置排序
        /// </summary>
        /// <param name="view"></param>
        /// <param name="caption"></param>
        private void SetSortColumns( UCGridTableView view, string caption )
        {
            // Puts the newest rows first with descending sorts chosen by tab caption. 最新行情, and
            // captions not listed such as 今日行情 and 试算结果比较, get no sort.
            switch ( caption )
            {
                case JinRiBaoJiaMingXi:
                    for ( int i = 0; i < view.GridView.Columns.Count; i++ )
                    {
                        var str = view.GridView.Columns[ i ].FieldName;
                    }
                    // Sorts by the field named time, which both the quote headers and the
                    // DoubleBid command's column list define.
                    view.GridView.SortInfo.Add( view.GridView.Columns[ "time" ], DevExpress.Data.ColumnSortOrder.Descending );

                    break;
                case ZuiXinHangQing:
                    break;
                case JinRiChengJiaoMingXi:
                    // Finds the first column captioned 时间 or 日期; if none matches, timeIndex stays
                    // 0 and the first column is used. With the Zhonghefenxi key-3 header, the
                    // Column3 entry captioned 时间 is chosen.
                    int timeIndex = 0;
                    for ( int i = 0; i < view.GridView.Columns.Count; i++ )
                    {
                        if ( view.GridView.Columns[ i ].Caption == "时间" || view.GridView.Columns[ i ].Caption == "日期" )
                        {
                            timeIndex = i;
                            break;
                        }
                    }
                    view.GridView.SortInfo.Add( view.GridView.Columns[ timeIndex ], DevExpress.Data.ColumnSortOrder.Descending );
                    break;
                // Two sort keys: date first, then time within each date.
                case JinYiYueLiShiBaoJia:

                    view.GridView.SortInfo.Add( view.GridView.Columns[ "date" ], DevExpress.Data.ColumnSortOrder.Descending );
                    view.GridView.SortInfo.Add( view.GridView.Columns[ "time" ], DevExpress.Data.ColumnSortOrder.Descending );
                    break;
                case JinYiYueRiHangQing:
                    // Same search as for 今日成交明细, but any caption containing 日期 matches, such as
                    // 成交日期 or 交易日期.
                    timeIndex = 0;
                    for ( int i = 0; i < view.GridView.Columns.Count; i++ )
                    {
                        if ( view.GridView.Columns[ i ].Caption == "时间" || view.GridView.Columns[ i ].Caption.Contains( "日期" ) )
                        {
                            timeIndex = i;
                            break;
                        }
                    }
                    view.GridView.SortInfo.Add( view.GridView.Columns[ timeIndex ], DevExpress.Data.ColumnSortOrder.Descending );
                    break;
                case JinYiYueRiNeiHangQing:
                    // Sorts by Column3 and then Column4, which the key-6 header captions 成交日期 and
                    // 时间.
                    view.GridView.SortInfo.Add( view.GridView.Columns[ "Column3" ], DevExpress.Data.ColumnSortOrder.Descending );
                    view.GridView.SortInfo.Add( view.GridView.Columns[ "Column4" ], DevExpress.Data.ColumnSortOrder.Descending );
                    break;
            }
        }

        /// <summary>
        /// 添加表单、时间
        /// </summary>
        private void AddControlForZhonghefenxiAndCMD()
        {
            // Resets the tabs and both dictionaries, then adds seven pages whose order fixes the
            // keys 1 to 7 used below.
            xtraTabControl1.TabPages.Clear();
            _cmdsDic.Clear();
            _headersDic.Clear();
            #region 添加tabpage

            var jinRiBaoJia = new EMTabPage( JinRiBaoJiaMingXi );
            var jinRiHangQing = new EMTabPage( "今日行情" );
            var jinRiChengJiao = new EMTabPage( JinRiChengJiaoMingXi );

            var jinYiYueLiShiBaoJia = new EMTabPage( JinYiYueLiShiBaoJia );
            var jinYiYueRiHangQing = new EMTabPage( JinYiYueRiHangQing );
            var jinYiYueRiNeiHangQing = new EMTabPage( JinYiYueRiNeiHangQing );
            var shishizhanbiao = new EMTabPage( "试算结果比较" );
            xtraTabControl1.TabPages.AddRange(
                 new[]
				{
					jinRiBaoJia, jinRiHangQing, jinRiChengJiao, jinYiYueLiShiBaoJia, jinYiYueRiHangQing, jinYiYueRiNeiHangQing,
					shishizhanbiao
				}

             );

            #endregion

            #region 添加表头+排序

            // Header entries are written field|caption. The field part must match the column names
            // in the table returned by the command with the same key, as command 1's columns list
            // shows for this header.
            _headersDic.Add( 1,
                             "^emCode|债券代码,time|报价时间,今日报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^,sellInitiator|报价方,sellSpeed|速度,sellAmount|面额(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出" );
            _headersDic.Add( 2,
                             "^Column0|债券代码,Column1|债券简称,Column3|最新净价,Column4|最新收益率,Column5|成交量(万元),Column6|净价涨跌幅(%),Column7|收益率涨跌幅(%),Column8|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率," );
            _headersDic.Add( 3,
                             "^Column0|债券代码,Column1|债券简称,Column3|时间,Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率," );
            _headersDic.Add( 4,
                             "^emCode|债券代码,date|报价日期,time|报价时间,历史报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^sellInitiator|报价方,sellSpeed|速度,sellAmount|面总(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出" );
            _headersDic.Add( 5,
                             "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,empty" );
            _headersDic.Add( 6,
                             "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|时间,Column5|成交净价,Column6|成交收益率,Column7|累计成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,empty" );
            // Only the trial header under key 7 depends on the type, and each of the three
            // Zhonghefenxi types matches exactly one branch.
            if ( CashBondType.ZhonghefenxiGuxizhai == _cashBondType )
            {
                _headersDic.Add( 7,
                                 "Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率,Column13|修正久期,Column14|麦考利久期,Column15|凸性,Column18|基点价值,Column21|付息频率,Column22|票面利率,Column16|起息日期,Column17|到期日期" );
            }
            else if ( CashBondType.ZhonghefenxiFuxizhai == _cashBondType )
            {
                _headersDic.Add( 7,
                                 "Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率(%),Column13|市场利差(%),Column14|有效利差(%),Column15|基础久期,Column16|利差久期,Column17|一年内久期,Column18|利差凸性,Column19|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期" );
            }
            if ( CashBondType.ZhonghefenxiHanQiQuanzhai == _cashBondType )            
            {
                _headersDic.Add( 7,
                                 "Column2|结算日期,Column3|代码,Column4|简称,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column5|到期年限,Column12|收益率,Column13|行权到期年限,Column14|赎回/回售收益率,Column15|有效久期,Column16|有效凸性,Column18|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期" );
            }

            #endregion

            #region 添加上述表头的查询语句

            // Commands 1 to 3 take only the code, and 4 to 6 also take the one-month range. Key 7
            // is null, so neither RefreshData nor the selection handler queries the trial page.
            _cmdsDic.Add( 1,
                          "rpt name=DoubleBid emCode={0} columns=emCode,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm" );
            _cmdsDic.Add( 2, "rpt name=BondMarket emCode={0}" );
            _cmdsDic.Add( 3, "rpt name=BondMarketDetail emCode={0}" );
            _cmdsDic.Add( 4,
                          "rpt name=BidHistory emCode={0} startDate={1} endDate={2} columns=emCode,date,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm" );
            _cmdsDic.Add( 5, "rpt name=BondMarketHistory emCode={0} startDate={1} endDate={2}" );
            // The same report as key 5 with type=1 added, for the 近一月日内行情 page.
            _cmdsDic.Add( 6, "rpt name=BondMarketHistory type=1 emCode={0} startDate={1} endDate={2}" );
            _cmdsDic.Add( 7, null );

            #endregion
        }

        /// <summary>
        /// 添加表单、时间
        /// </summary>
        private void AddControlForChiyoushouyiAndCMD()
        {
            // Same seven pages and commands as the Zhonghefenxi builder, with a trial header of
            // 持有期 yield and profit columns. It clears the tabs and headers but not _cmdsDic, so
            // Load must empty that first.
            xtraTabControl1.TabPages.Clear();
            _headersDic.Clear();
            #region 添加tabpage

            var jinRiBaoJia = new EMTabPage( JinRiBaoJiaMingXi );
            var jinRiHangQing = new EMTabPage( "今日行情" );
            var jinRiChengJiao = new EMTabPage( JinRiChengJiaoMingXi );
            var jinYiYueLiShiBaoJia = new EMTabPage( JinYiYueLiShiBaoJia );
            var jinYiYueRiHangQing = new EMTabPage( JinYiYueRiHangQing );
            var jinYiYueRiNeiHangQing = new EMTabPage( JinYiYueRiNeiHangQing );
            var shishizhanbiao = new EMTabPage( "试算结果比较" );
            xtraTabControl1.TabPages.AddRange(
                 new[]
                     {
                         jinRiBaoJia, jinRiHangQing, jinRiChengJiao, jinYiYueLiShiBaoJia, jinYiYueRiHangQing,
                         jinYiYueRiNeiHangQing, shishizhanbiao
                     }

             );

            #endregion

            #region 添加表头+排序

            _headersDic.Add( 1,
                             "^emCode|债券代码,time|报价时间,今日报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^,sellInitiator|报价方,sellSpeed|速度,sellAmount|面额(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出" );
            _headersDic.Add( 2,
                             "^Column0|债券代码,Column1|债券简称,Column3|最新净价,Column4|最新收益率,Column5|成交量(万元),Column6|净价涨跌幅(%),Column7|收益率涨跌幅(%),Column8|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率," );

            _headersDic.Add( 3,
                             "^Column0|债券代码,Column1|债券简称,Column3|时间,Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率," );

            _headersDic.Add( 4,
                             "^emCode|债券代码,date|报价日期,time|报价时间,历史报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^sellInitiator|报价方,sellSpeed|速度,sellAmount|面总(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出" );
            _headersDic.Add( 5,
                             "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,empty" );
            _headersDic.Add( 6,
                             "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|时间,Column5|成交净价,Column6|成交收益率,Column7|累计成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,empty" );
            // Unlike the Zhonghefenxi trial headers, this one contains ^-separated groups, which
            // is why Load gives this type a banded grid on the last page.
            _headersDic.Add( 7,
                             "Column1|债券代码,Column2|债券简称,Column3|交易面额(万元),Column4|资金成本, ^Column5|结算日期,Column6|净价,Column7|全价,Column8|结算金额,买入^Column9|结算日期,Column10|净价,Column11|全价,Column12|结算金额,卖出^Column13|持有期收益率,Column14|复利年收益率,Column15|单利年收益率,不计资金成本^Column16|持有期收益率,Column17|复利年收益率,Column18|单利年收益率,扣除资金成本^Column19|资本利得(税后),Column20|利息收入(税后),Column21|再投资收益(税后),Column22|收益合计,Column23|扣除成本后收益,持有期损益(元)" );

            #endregion

            #region 添加上述表头的查询语句

            _cmdsDic.Add( 1,
                          "rpt name=DoubleBid emCode={0} columns=emCode,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm" );
            _cmdsDic.Add( 2, "rpt name=BondMarket emCode={0}" );
            _cmdsDic.Add( 3, "rpt name=BondMarketDetail emCode={0}" );
            _cmdsDic.Add( 4,
                          "rpt name=BidHistory emCode={0} startDate={1} endDate={2} columns=emCode,date,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm" );
            _cmdsDic.Add( 5, "rpt name=BondMarketHistory emCode={0} startDate={1} endDate={2}" );
            _cmdsDic.Add( 6, "rpt name=BondMarketHistory type=1 emCode={0} startDate={1} endDate={2}" );
            _cmdsDic.Add( 7, null );

            #endregion
        }

        /// <summary>
        /// Adds three pages, plus the trial page only for the danquan type; the trial page object
        /// is created either way. Nothing is cleared here, so Load must have emptied both
        /// dictionaries, or Add throws on key 1.
        /// </summary>
        private void AddControlForMaiduanshihuigouAndCMD()
        {
            xtraTabControl1.TabPages.Clear();

            var jinRiHangQing = new EMTabPage( "今日行情" );
            var jinRiChengJiao = new EMTabPage( JinRiChengJiaoMingXi );
            var jinYiYueRiHangQing = new EMTabPage( JinYiYueRiHangQing );
            var shishizhanbiao = new EMTabPage( "试算结果比较" );
            xtraTabControl1.TabPages.AddRange(
                new EMTabPage[]
					{
						 jinRiHangQing,  jinRiChengJiao, jinYiYueRiHangQing
					}
             );
            _headersDic.Add( 1, "^Column0|交易品种,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty" );

            _headersDic.Add( 2,
                             "^Column0|交易品种,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty" );
            _headersDic.Add( 3,
                             "^Column0|交易品种,Column1|交易日期,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty" );
            // Each command ends in type=10, built by concatenation. The Zhiyashihuigou builder
            // uses the same three reports with type=9.
            _cmdsDic.Add( 1, "rpt name=RepoMarket emCode={0} type=" + 10 );
            _cmdsDic.Add( 2, "rpt name=RepoMarketDetail emCode={0} type=" + 10 );
            _cmdsDic.Add( 3, "rpt name=IboRepoHistory emCode={0} startDate={1} endDate={2} type=" + 10 );
            // Key 4 and its null command exist only together with the trial page, so the key count
            // matches the page count: 4 for danquan and 3 for duoquan.
            if ( _cashBondType == CashBondType.Maiduanshihuigoudanquan )
            {
                _headersDic.Add( 4,
                                 "Column2|回购简称,Column3|回购期限(天),Column4|回购券面额(万元),Column5|回购利率(%),Column6|抵押券, ^Column7|首次交易日期,Column111|清算速度,Column8|净价,Column9|全价,Column10|收益率,首次交易^Column12|到期交易日期,Column112|清算速度,Column13|净价,Column14|全价,Column15|收益率,到期交易^Column17|首次成交金额,Column18|到期还款金额,Columna19|回购利息,Column20|总损益,正回购^Column21|首次成交金额,col2|到期还款金额,col3|回购利息,col4|总损益,逆回购" );
                _cmdsDic.Add( 4, null );
                xtraTabControl1.TabPages.Add( shishizhanbiao );
            }
        }

        /// <summary>
        /// Four pages including the trial page, the same reports as the Maiduanshihuigou builder
        /// with type=9, and a key-4 trial header with ^ groups. It relies on Load having cleared
        /// both dictionaries.
        /// </summary>
        private void AddControlForZhiyashihuigouAndCMD()
        {
            xtraTabControl1.TabPages.Clear();

            var jinRiHangQing = new EMTabPage( "今日行情" );
            var jinRiChengJiao = new EMTabPage( JinRiChengJiaoMingXi );
            var jinYiYueRiHangQing = new EMTabPage( JinYiYueRiHangQing );
            var shishizhanbiao = new EMTabPage( "试算结果比较" );
            xtraTabControl1.TabPages.AddRange(
                new[]
					{
						jinRiHangQing, jinRiChengJiao , jinYiYueRiHangQing, shishizhanbiao
					} );

            _headersDic.Add( 1, "^Column0|交易品种,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty" );

            _headersDic.Add( 2,
                             "^Column0|交易品种,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty" );
            _headersDic.Add( 3,
                             "^Column0|交易品种,Column1|交易日期,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty" );
            _headersDic.Add( 4,
                             "Column2|回购简称,Column3|回购期限(天),Column4|回购券面额(万元),Column5|资金占用天数(天),Column6|最新回购利率(%),Column7|回购利率(%),Column8|清算速度,Column9|抵押券,Column10|折算比例, ^Column12|交易日,Column13|结算日,Column14|应计利息,Column15|结算金额(元),Column11|首次结算方式,首次交易^Column17|结算日,Column18|应计利息,Columna19|结算金额(元),Column111|到期结算方式,到期交易^Column20|首次成交金额(元),Column21|到期还款金额(元),Column22|回购利息(元),Column23|总损益(元),正回购方^Column24|首次成交金额(元),Column25|到期还款金额(元),Column26|回购利息(元),Column27|总损益(元),逆回购方" );
            _cmdsDic.Add( 1, "rpt name=RepoMarket emCode={0} type=" + 9 );
            _cmdsDic.Add( 2, "rpt name=RepoMarketDetail emCode={0} type=" + 9 );
            _cmdsDic.Add( 3, "rpt name=IboRepoHistory emCode={0} startDate={1} endDate={2} type=" + 9 );
            _cmdsDic.Add( 4, null );
        }

        /// <summary>
        /// Three pages: 今日成交明细, 近一月日行情 and the trial page. Command 2 uses IboRepoHistory without a
        /// type suffix, and key 3 is null for the trial page.
        /// </summary>
        private void AddControlForChaijiefenxiAndCMD()
        {
            xtraTabControl1.TabPages.Clear();

            var jinRiChengJiao = new EMTabPage( JinRiChengJiaoMingXi );
            var jinYiYueRiHangQing = new EMTabPage( JinYiYueRiHangQing );
            var shishizhanbiao = new EMTabPage( "试算结果比较" );
            xtraTabControl1.TabPages.AddRange(
                new[]
                    {
                        jinRiChengJiao, jinYiYueRiHangQing, shishizhanbiao
                    }
            );
            _headersDic.Add( 1, "^Column0|拆借代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty" );

            _headersDic.Add( 2,
                             "^Column0|拆借代码,Column1|日期,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|收盘利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty" );
            _headersDic.Add( 3,
                             "Column2|拆借代码,Column3|清算速度,Column4|交易日期,Column5|结算日期,Column6|拆借期限(天),Column7|资金占用天数,Column8|到期交易日,Column9|最新拆借利率,Column10|到期结算日,Column11|拆借利率(%),Column12|期初金额(万元),Column13|期末金额(万元)" );
            _cmdsDic.Add( 1, "rpt name=IboMarketDetail emCode={0}" );
            _cmdsDic.Add( 2, "rpt name=IboRepoHistory emCode={0} startDate={1} endDate={2}" );
            _cmdsDic.Add( 3, null );
        }

        /// <summary>
        /// 判断是否新债券
        /// </summary>
        /// <returns></returns>
        private bool IsNeedRefresh()
        {
            bool isNeed = false;
            if ( string.IsNullOrEmpty( HistroyEmCode ) )
            {
                isNeed = true;
            }
            else if ( HistroyEmCode != CurrentEmCode )
            {
                isNeed = true;
            }
            return isNeed;
        }

        /// <summary>
        /// Runs on every tab change. It builds the page's grid on the first visit, points
        /// _selectedUCGridTableView at it, queries when IsNeedRefresh allows, and then resumes or
        /// suspends the background refresh depending on whether the tab shows same-day data.
        /// </summary>
        private void xtraTabControl1_TabPageSelectionChanged( EMTabPageChangedEventArgs e )
        {
            if ( xtraTabControl1.SelectedTabPage == null )
            {
                return;
            }

            // The lazy build mirrors Load's first-page block, except that the header is keyed by
            // the selected index plus one.
            if ( xtraTabControl1.SelectedTabPage.Controls.Count == 0 )
            {
                //添加gridtableview控件，设计好表头
                var view = new UCGridTableView();
                view.GridAllowSort = true;
                view.GridShowIndicator = true;
                view.NeedSetHAlignmentString =
                    "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
                view.Dock = DockStyle.Fill;
                view.GridColumnAutoWidth = true;
                var header = string.Empty;
                _headersDic.TryGetValue( xtraTabControl1.SelectedTabPageIndex + 1, out header );
                if ( xtraTabControl1.SelectedTabPage.Text == "今日行情" )
                {
                    var dd = DateTime.Now.ToString( "yyyy-MM-dd" );
                    header += dd;
                }

                if ( xtraTabControl1.SelectedTabPage.Text == JinRiChengJiaoMingXi )
                {
                    var dd = DateTime.Now.ToString( "yyyy-MM-dd" );
                    header += dd;
                }
                if ( xtraTabControl1.SelectedTabPage.Text == "今日行情" || xtraTabControl1.SelectedTabPage.Text == JinYiYueRiHangQing )
                {
                    view.GridColumnAutoWidth = false;

                    view.GridColumnWidth = 120;
                }

                view.CreateGridControl( GridShowStyle.BandGridView, header );
                view.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                view.GridView.CustomDrawCell += GridView_CustomDrawCell;
                // Headers carrying the empty marker are shown without band rows; the cast relies
                // on the banded style requested just above.
                if ( header.Contains( "empty" ) )
                {
                    var base2 = view.GridView as BandedGridView;
                    base2.OptionsView.ShowBands = false;
                }
                xtraTabControl1.SelectedTabPage.Controls.Add( view );

                //排序
                SetSortColumns( view, xtraTabControl1.SelectedTabPage.Text );
            }
            // Points data binding at the newly shown tab's grid, even when no query follows; a reply
            // still pending for the previous tab is then dropped by BindData.
            _selectedUCGridTableView = xtraTabControl1.SelectedTabPage.Controls[ 0 ] as UCGridTableView;

            //判断是否更新数据
            if ( IsNeedRefresh() )
            {
                var cmdType = xtraTabControl1.SelectedTabPageIndex + 1;
                var cmd = string.Empty;
                _cmdsDic.TryGetValue( cmdType, out cmd );

                // Same command build as RefreshData. A null trial command or an empty code ends
                // the handler here, before the thread step below, so the background refresh stays
                // in whatever state it was in.
                if ( string.IsNullOrEmpty( cmd ) || string.IsNullOrEmpty( CurrentEmCode ) )
                {
                    return;
                }

                var startDate = DateTime.Now.AddMonths( -1 ).ToString( "yyyyMMdd" );
                var endDate = DateTime.Now.ToString( "yyyyMMdd" );
                cmd = string.Format( cmd, CurrentEmCode, startDate, endDate );
                _selectedUCGridTableView = xtraTabControl1.SelectedTabPage.Controls[ 0 ] as UCGridTableView;
                var target = _selectedUCGridTableView;

                Requestor.AsyncBindDataSource<DataTable>( cmd, dt => BindData( target, dt ), "Bond" );
            }
            // ResumeThread and SuspendThread come from ThreadQueryClass; these are the same three
            // captions that QueryData acts on.
            if ( xtraTabControl1.SelectedTabPage.Text == "今日行情" || xtraTabControl1.SelectedTabPage.Text == JinRiBaoJiaMingXi || xtraTabControl1.SelectedTabPage.Text == JinRiChengJiaoMingXi )
            {
                ResumeThread();
            }
            else
            {
                SuspendThread();
            }
        }

        /// <summary>
        /// Changes only the display text; the bound values stay as they are. Null or empty cells
        /// show --.
        /// </summary>
        private void GridView_CustomDrawCell( object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e )
        {
            if ( e.CellValue == null || e.CellValue.ToString() == string.Empty )
            {
                e.DisplayText = "--";
                return;
            }
            // Captions containing (手) or (天) keep the raw text, so counts and day numbers are not
            // given four decimals.
            if ( e.Column.Caption.Contains( "(手)" ) || e.Column.Caption.Contains( "(天)" ) )
            {
                return;
            }
            double value2 = 0;
            // Any text that parses as a number is shown with N4. For example, 3.5 becomes 3.5000,
            // and 1234.5 becomes 1,234.5000 in a culture that groups with commas.
            if ( double.TryParse( e.CellValue.ToString(), out value2 ) )
            {
                e.DisplayText = value2.ToString( "N4" );
            }

            // Cells whose text equals the float or double maximum show --, which replaces the N4
            // text set above.
            if ( e.CellValue.ToString() == float.MaxValue.ToString() )
            {
                e.DisplayText = "--";
            }
            if ( e.CellValue.ToString() == double.MaxValue.ToString() )
            {
                e.DisplayText = "--";
            }

            // Date captions are tested before time captions, so a caption containing both is shown
            // as a date. A parsed year of 2079 shows --; other dates become yyyy-MM-dd, and
            // unparsable text keeps whatever was set above.
            if ( e.Column.Caption.Contains( "日期" ) )
            {
                var value = DateTime.MinValue;
                if ( DateTime.TryParse( e.CellValue.ToString(), out value ) )
                {
                    if ( value.Year == 2079 )
                    {
                        e.DisplayText = "--";
                        return;
                    }
                    e.DisplayText = value.ToString( "yyyy-MM-dd" );
                }
            }
            else if ( e.Column.Caption.Contains( "时间" ) )
            {
                // Time captions show only HH:mm:ss; text that does not parse keeps the earlier
                // display text.
                var value = DateTime.MinValue;
                if ( DateTime.TryParse( e.CellValue.ToString(), out value ) )
                {
                    e.DisplayText = value.ToString( "HH:mm:ss" );
                }
            }
        }

        /// <summary>
        /// Requestor's reply callback; it may run off the UI thread, which is why the work goes
        /// through Invoke.
        /// </summary>
        private void BindData( UCGridTableView target, DataTable dtSource )
        {
            // UpdateDataSource reads _selectedUCGridTableView itself, so this identity check is
            // what ties each reply to the grid it was requested for.
            var invoke = new UpdateDataSource( UpdateDataSource );
            // Invoke blocks the calling thread until the grid has been updated on the UI thread.
            // A reply whose grid is no longer the current one (the tab was switched) is dropped.
            Invoke( new MethodInvoker( () => { if ( target == _selectedUCGridTableView ) invoke( dtSource ); } ) );
        }

        /// <summary>
        /// 更新数据源
        /// </summary>
        /// <param name="dtSource"></param>
        private void UpdateDataSource( DataTable dtSource )
        {
            // Runs on the UI thread through BindData; with no current grid there is nowhere to
            // bind.
            if ( _selectedUCGridTableView == null )
            {
                return;
            }

            // A null reply binds an empty table, which clears the rows on screen.
            if ( dtSource == null )
            {
                var source = new DataTable();
                _selectedUCGridTableView.GridControl.DataSource = source;
                _selectedUCGridTableView.GridControl.RefreshDataSource();
                return;
            }

            if ( _selectedUCGridTableView.GridControl != null )
            {
                //这个表是多表头，最下下面加上了类似源和终端的那行字，不显示
                if ( xtraTabControl1.SelectedTabPage.Text == "今日行情" || xtraTabControl1.SelectedTabPage.Text == JinRiChengJiaoMingXi || xtraTabControl1.SelectedTabPage.Text == JinRiBaoJiaMingXi )
                {
                    // On the three same-day tabs, the reply's last row is a trailer. Its first
                    // cell becomes the first band's caption when the view is banded, and the row
                    // is removed before binding. For example, a 21-row reply shows 20 rows, with
                    // the 21st row's first value as the band title.
                    if ( dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0 )
                    {
                        var str = dtSource.Rows[ dtSource.Rows.Count - 1 ][ 0 ].ToString();
                        var view2 = _selectedUCGridTableView.GridView as BandedGridView;
                        if ( view2 != null && view2.Bands.Count > 0 )
                        {
                            view2.Bands[ 0 ].Caption = str;
                        }
                    }
                    if ( dtSource.Rows.Count > 0 )
                    {
                        dtSource.Rows.RemoveAt( dtSource.Rows.Count - 1 );
                    }
                }

                #region 记录当前焦点行

                // Before rebinding, saves the focused row's key: the time field on 今日报价明细 and
                // Column3 on 今日成交明细. Other tabs save no key, and their focus is not restored.
                var filedName = string.Empty;
                DataRow row = null;
                var value = string.Empty;
                var caption = xtraTabControl1.SelectedTabPage.Text;
                switch ( caption )
                {
                    case JinRiBaoJiaMingXi:
                        filedName = "time";
                        row = _selectedUCGridTableView.GridView.GetDataRow( _selectedUCGridTableView.GridView.FocusedRowHandle );
                        if ( row != null )
                        {
                            value = row[ filedName ].ToString();
                        }
                        break;
                    case JinRiChengJiaoMingXi:
                        filedName = "Column3";
                        row = _selectedUCGridTableView.GridView.GetDataRow( _selectedUCGridTableView.GridView.FocusedRowHandle );
                        if ( row != null )
                        {
                            value = row[ filedName ].ToString();
                        }
                        break;
                }
                #endregion

                // Replacing the data source resets the rows, and the loop below puts the focus
                // back.
                _selectedUCGridTableView.GridControl.DataSource = dtSource;
                _selectedUCGridTableView.GridControl.RefreshDataSource();
                switch ( caption )
                {
                    case JinRiBaoJiaMingXi:
                    case JinRiChengJiaoMingXi:
                        // Walks row handles from 0 and focuses the first row whose key text equals
                        // the saved value; if none matches, focus stays where the rebind left it.
                        // If no row was focused before, the saved value is empty, so the first row
                        // with an empty key gets focus.
                        for ( int i = 0;
                             i < _selectedUCGridTableView.GridView.RowCount;
                             i++ )
                        {
                            var row2 =
                                _selectedUCGridTableView.GridView.GetDataRow( i );
                            if ( row2 != null &&
                                 row2[ filedName ] != null &&
                                 row2[ filedName ].ToString() == value )
                            {
                                _selectedUCGridTableView.GridView.FocusedRowHandle = i;
                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 当前表格建设事件
        /// </summary>
        public delegate void AddEventdelegate();
    }
}
