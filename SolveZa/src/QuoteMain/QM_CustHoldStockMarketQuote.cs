/*
 * Runs a watchlist screen: a quote grid at top left, a trend chart above a small K-line chart on
 * the right, a caller-supplied tab bar under the grid, and two news lists at the bottom. The
 * constructor builds every child in InitContainers and adds them to Charts, which RequestData
 * later walks. A nonzero selection in the grid drives both charts through SetCode and is kept in
 * _codeSelect. While an arrow or page key is held, a flag changes how the charts are set, and on
 * key-up the charts' data is requested once. Two splitter bars toggle the right charts and the
 * bottom news; each toggle recomputes SetClientRectangle and repaints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using SolveZa.ReportForm;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.KlineTinyComponent;
using SolveZa.TrendWidgets;
using LorreNor;
using SolveZa.NewsReport;
using static SolveZa.Controls.CtrlQuoteStock;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 工具条-自选股页签表格+走势图+新闻
    /// </summary>
    internal class QM_CustHoldStockMarketQuote : QuoteControlBase
    {
        /// <summary>
        /// 表格
        /// </summary>
        private MarketQuoteReportContainer _ReportContainer;

        /// <summary>
        /// 复位按钮：返回初始排序
        /// </summary>
        private ImageButtonContainer _InitCustOrderBtn;
        /// <summary>
        /// Text shown by _Tip in OnMouseMove while the cursor is over the reset-order button.
        /// </summary>
        private string _TipStr = "返回初始排序\r\n将自选股的排列顺序恢复成您设置的顺序";

        /// <summary>
        /// 走势图
        /// </summary>
        private QuoteControlBase mTrendStockContainer;

        /// <summary>
        /// K线图
        /// </summary>
        private TinyKlineContainerConstructor kLineStockContainer;

        /// <summary>
        /// 左下新闻
        /// </summary>
        private NewsListViewWithTitleContainer newsListViewLeft;

        /// <summary>
        /// 右下新闻
        /// </summary>
        private NewsListViewWithTitleContainer newsListViewRight;

        /// <summary>
        /// HTAB
        /// </summary>
        private HTabContainerNew _HTabUserBlockContainer;

        /// <summary>
        /// VSplit(走势图K线等)
        /// </summary>
        private VSplitControlBase _VSplitControlBase;

        /// <summary>
        /// HSplit(下半部分表格新闻等)
        /// </summary>
        private HSplitControlBase _HSplitControlBase;

        /// <summary>
        /// True from the first Up/Down/PageUp/PageDown press until its key-up; while set,
        /// _ReportContainer_CodeSelectChanged passes false as the second SetCode argument, and
        /// OnKeyUp then calls RequestData and SubscribeData on both charts.
        /// </summary>
        private bool _KeyDown = false;
        /// <summary>
        /// Control that was current when the held key first went down; OnKeyUp reloads the charts
        /// only when this is the grid.
        /// </summary>
        private QuoteControlBase _ControlBaseKeyDownOn = null;

        /// <summary>
        /// Created in the constructor after InitContainers and released in Dispose.
        /// </summary>
        private ToolTip _Tip;

        /// <summary>
        /// Last nonzero code reported by the grid, stored even while the chart panel is hidden, so
        /// that reopening the panel can load the charts; 0 means nothing has been selected yet.
        /// </summary>
        private int _codeSelect;

        /// <summary>
        /// 获取或设置选中的一行
        /// </summary>
        public int SelectedCode
        {
            // Reads and writes go straight to the grid; this class keeps no copy of its own.
            get { return _ReportContainer.SelectedCode; }
            set
            {
                _ReportContainer.SelectedCode = value;
            }
        }

        /// <summary>
        /// 序号份排序  -1：倒序排序  1：正序排序   0：未排序  
        /// </summary>
        public int SerialNumber
        {
            // Read only here; SetSerialNumber changes it on the grid.
            get {
                return _ReportContainer.SerialNumber;
            }
        }

        /// <summary>
        /// 排序的列名
        /// </summary>
        public string SortColumnName
        {
            get { return _ReportContainer.SortColumnName; }
        }

        /// <summary>
        /// 排序类型
        /// </summary>
        public string SortType
        {
            get { return _ReportContainer.SortType; ; }
        }

        /// <summary>
        /// Raised from _ReportContainer_CodeSelectChanged after the charts are updated, and never
        /// for code 0.
        /// </summary>
        public event CodeSelectChangedHandler CodeSelectChanged;

        /// <summary>
        /// 多只股票资讯
        /// </summary>
        public event EventHandler MultiStock;

        /// <summary>
        /// 自选股表格+走势图+新闻
        /// </summary>
        public QM_CustHoldStockMarketQuote(HTabContainerNew htabUserStockContainer)
        {
            // The tab container comes from the caller and is added to Charts before InitContainers
            // adds the other children, so it comes first in the list that RequestData walks.
            _HTabUserBlockContainer = htabUserStockContainer;
            Charts.Add(_HTabUserBlockContainer);

            // Must run before SetClientRectangle or any handler is used, because they dereference
            // every child field without null checks.
            InitContainers();

            _Tip = new ToolTip();
        }

        public void ActiveHTabUserBlockBar()
        {
            _HTabUserBlockContainer.Active = true;
        }

        private void InitContainers()
        {
            // The reset button is added to the grid's Charts rather than this control's, but
            // SetClientRectangle places it at this control's own top-left corner, offset by 1
            // pixel.
            _InitCustOrderBtn = new ImageButtonContainer("btnInitCustOrder");
            _InitCustOrderBtn.BtnImageCommon = Dc.InitCustBlockOrderImg;
            _InitCustOrderBtn.BtnImageEnabled = Dc.InitCustBlockOrderImg;
            _InitCustOrderBtn.BtnImageMouseOn = Dc.InitCustBlockOrder_MouseOnImg;
            _InitCustOrderBtn.Click += _InitCustOrderBtn_Click;

            // The grid raises the selection and multi-stock events that this class forwards; its
            // first-packet event is wired to a handler that does nothing.
            _ReportContainer = new MarketQuoteReportContainer(MarketType.MarketSelf, ReportConfigDefines.Rep_MarketQuote, true, true);
            _ReportContainer.CodeSelectChanged += _ReportContainer_CodeSelectChanged;
            _ReportContainer.MultiStock += _ReportContainer_MultiStock;
            _ReportContainer.GetTheFirstDataPacketAndAfterDoOrder += QuoteReportContainerGetTheFirstDataPacket;

            // The SerialNumber column is hidden in the grid, though the serial sort state is still
            // read and set through SerialNumber and SetSerialNumber.
            List<string> l_NoShowColumns = new List<string>(1);
            l_NoShowColumns.Add("SerialNumber");
            _ReportContainer.HideGridTitle(l_NoShowColumns);

            _ReportContainer.Charts.Add(_InitCustOrderBtn);

            // The factory result is treated as a TrendContainer so that its border and
            // double-click jump can be set; the other calls only need QuoteControlBase.
            mTrendStockContainer = TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(MarketType.MarketSelf, 2, true, true, true, false, false, false, true, false);
            (mTrendStockContainer as TrendContainer).HasBorder = true;
            (mTrendStockContainer as TrendContainer).HasFullBorder = false;
            (mTrendStockContainer as TrendContainer).JumpAfterDoubleClick = true;

            // The K-line uses the same 2 as the trend factory call and shows both axes and a
            // title.
            kLineStockContainer = new TinyKlineContainerConstructor(2);
            kLineStockContainer.HasCoordinateX = true;
            kLineStockContainer.HasTitle = true;
            kLineStockContainer.HasCoordinateY = true;
            kLineStockContainer.HideLastData = true;

            // Left list shows news and warning messages, right list shows notices and research;
            // both use the same three columns and follow the sector given to SetBlockID.
            NewsListColumn[] l_LeftNewColumns = {
                NewsListColumn.DateTime, NewsListColumn.StockNameWithInfoType, NewsListColumn.Title };
            newsListViewLeft = new NewsListViewWithTitleContainer("新闻、提醒", true, false, l_LeftNewColumns);
            newsListViewLeft.InfoMineTypes = new List<InfoMineOrg>();
            newsListViewLeft.InfoMineTypes.Add(InfoMineOrg.News);
            newsListViewLeft.InfoMineTypes.Add(InfoMineOrg.WarnMsg);

            NewsListColumn[] l_RightNewColumns = {
                NewsListColumn.DateTime, NewsListColumn.StockNameWithInfoType, NewsListColumn.Title };
            newsListViewRight = new NewsListViewWithTitleContainer("公告、研报", true, false, l_RightNewColumns);
            newsListViewRight.InfoMineTypes = new List<InfoMineOrg>();
            newsListViewRight.InfoMineTypes.Add(InfoMineOrg.Notice);
            newsListViewRight.InfoMineTypes.Add(InfoMineOrg.Research);

            // Both panels start open (Full and Show), which selects the first layout in
            // SetClientRectangle.
            _VSplitControlBase = new VSplitControlBase();
            _VSplitControlBase.StatusBuySell = BuySellPanleStatus.Full;
            _VSplitControlBase.MouseDown += _VSplitControlBase_MouseDown;

            _HSplitControlBase = new HSplitControlBase();
            _HSplitControlBase.StatusInfoBottom = InfoBottomStatus.Show;
            _HSplitControlBase.MouseDown += _HSplitControlBase_MouseDown;

            // Everything except the reset button goes into this control's Charts; RequestData
            // filters this list by type.
            Charts.Add(_ReportContainer);
            Charts.Add(mTrendStockContainer);
            Charts.Add(kLineStockContainer);
            Charts.Add(newsListViewLeft);
            Charts.Add(newsListViewRight);
            Charts.Add(_VSplitControlBase);
            Charts.Add(_HSplitControlBase);
        }

        /// <summary>
        /// Passes the grid's event on with the grid's own sender and arguments.
        /// </summary>
        private void _ReportContainer_MultiStock(object sender, EventArgs e)
        {
            if (MultiStock != null)
            {
                MultiStock(sender, e);
            }
        }

        /// <summary>
        /// Toggles the chart panel. Only when it reopens (Hide to Full) are the charts reloaded
        /// with _codeSelect, because selections made while it was hidden skipped SetCode. The
        /// layout is recomputed before SetCode, so the charts already have their new size when the
        /// code arrives.
        /// </summary>
        void _VSplitControlBase_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            bool executejump = false;
            if (_VSplitControlBase.StatusBuySell == BuySellPanleStatus.Full)
            {
                _VSplitControlBase.StatusBuySell = BuySellPanleStatus.Hide;
            }
            else
            {
                _VSplitControlBase.StatusBuySell = BuySellPanleStatus.Full;
                executejump = true;
            }
            this.SetClientRectangle();

            // A _codeSelect of 0 means no stock has been picked yet, so the reopened charts are
            // left empty.
            if (executejump && _codeSelect != 0)
            {
                this.mTrendStockContainer.SetCode(_codeSelect, true);
                this.kLineStockContainer.SetCode(_codeSelect, true);
            }

            InvalidateAll();
        }

        /// <summary>
        /// Toggles the bottom news area; unlike the chart splitter, this requests no new data.
        /// </summary>
        void _HSplitControlBase_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_HSplitControlBase.StatusInfoBottom == InfoBottomStatus.Show)
            {
                _HSplitControlBase.StatusInfoBottom = InfoBottomStatus.Hide;
            }
            else
            {
                _HSplitControlBase.StatusInfoBottom = InfoBottomStatus.Show;
            }
            this.SetClientRectangle();

            InvalidateAll();
        }

        private void _InitCustOrderBtn_Click(object sender, EventArgs e)
        {
            // The grid decides what the customer order is; this button only triggers it.
            _ReportContainer.UseCustomerOrder();
        }

        private void QuoteReportContainerGetTheFirstDataPacket(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 联动
        /// </summary>
        private void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            // Code 0 is ignored fully: charts, _codeSelect and subscribers are left as they were.
            if (codeSelect == 0)
            {
                return;
            }

            // With the chart panel hidden the charts are not touched, but the code is still stored
            // below so that _VSplitControlBase_MouseDown can catch up.
            if (_VSplitControlBase.StatusBuySell == BuySellPanleStatus.Full)
            {
                // During held-key navigation false is passed, and OnKeyUp does the data request
                // for the code that is finally selected.
                this.mTrendStockContainer.SetCode(codeSelect,!_KeyDown);
                this.kLineStockContainer.SetCode(codeSelect,!_KeyDown);
            }
            this._codeSelect = codeSelect;

            if (this.CodeSelectChanged != null)
            {
                this.CodeSelectChanged(codeSelect);
            }
        }

        #region public function

        /// <summary>
        /// 设置下属告诉表格板块ID
        /// </summary>
        public void SetBlockID(string sectorid)
        {
            // 清空
            this.mTrendStockContainer.SetCode(0);
            // Both charts are cleared with code 0 before the sector changes; _codeSelect is left
            // as it was.
            this.kLineStockContainer.SetCode(0);
            this.newsListViewLeft.SetBlockID(sectorid, true, true);
            this.newsListViewRight.SetBlockID(sectorid, true, true);

            // An unchanged sector id refreshes the grid's element cache; a new id is assigned to
            // SectorID.
            if (_ReportContainer.SectorID == sectorid)
            {
                _ReportContainer.RefreshSectorElementCache();
            }
            else
            {
                _ReportContainer.SectorID = sectorid;
            }
        }

        /// <summary>
        /// 设置表格排序信息
        /// </summary>
        public void SetGridSortInfo(string _SortColumn, SortMode _SortMode)
        {
            // This and the next two methods only pass sort state to or from the grid.
            _ReportContainer.SetGridSortInfo(_SortColumn, _SortMode);
        }

        /// <summary>
        /// 设置序号排序
        /// </summary>
        /// <param name="serialNumber"></param>
        public void SetSerialNumber(int serialNumber)
        {
            _ReportContainer.SetSerialNumber(serialNumber);
        }

        /// <summary>
        /// 获取表格排序信息
        /// </summary>
        public void GetGridSortInfo(out FieldIndex _MS_SortFieldIndex, out SortMode _MS_SortMode)
        {
            _ReportContainer.GetGridSortInfo(out _MS_SortFieldIndex, out _MS_SortMode);
        }

        #endregion

        #region key up 排序

        /// <summary>
        /// Only the first press of a held key is recorded; repeated key-down events keep the flag
        /// set and do not overwrite _ControlBaseKeyDownOn. The key is always passed on to the base.
        /// </summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up
                    || e.KeyCode == System.Windows.Forms.Keys.Down
                    || e.KeyCode == System.Windows.Forms.Keys.PageUp
                    || e.KeyCode == System.Windows.Forms.Keys.PageDown
                )
            {
                if (!_KeyDown)
                {
                    _KeyDown = true;
                    _ControlBaseKeyDownOn = CurrentControlBase;
                }
            }
            return base.OnKeyDown(sender, e);
        }

        /// <summary>
        /// 当表格获取焦点并且按下键盘上下键的时候，用户可以按照自己的方式查看自己想要查看的股票。
        /// </summary>
        public override bool OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up
                    || e.KeyCode == System.Windows.Forms.Keys.Down
                    || e.KeyCode == System.Windows.Forms.Keys.PageUp
                    || e.KeyCode == System.Windows.Forms.Keys.PageDown
                )
            {
                // A key-up with no recorded press does nothing here; otherwise the flag is cleared
                // even when the press began outside the grid.
                if (_KeyDown)
                {
                    _KeyDown = false;
                    // Reference comparison: charts are reloaded only if the grid was the current
                    // control when the key went down.
                    if (_ControlBaseKeyDownOn == _ReportContainer)
                    {
                        this.mTrendStockContainer.RequestData();
                        this.mTrendStockContainer.SubscribeData();
                        this.kLineStockContainer.RequestData();
                        this.kLineStockContainer.SubscribeData();
                    }
                }
            }
            return base.OnKeyUp(sender, e);
        }
        #endregion

        #region 布局

        /// <summary>
        /// The layout is rebuilt before repainting, so children are drawn at their new positions.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
            InvalidateAll();
        }

        private void SetClientRectangle()
        {
            // At zero width or height every child keeps its previous rectangle.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }

            // The button is always placed at (1,1) from the corner, 31 by 18 scaled pixels, over
            // the grid's top-left corner.
            _InitCustOrderBtn.ClientRectangle = new Rectangle(
                ClientRectangle.X + QuoteFontManager.Caculate_Dpi_PX(1),
                ClientRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(1),
                QuoteFontManager.Caculate_Dpi_PX(31),
                QuoteFontManager.Caculate_Dpi_PX(18));
            // Four layouts, chosen by the bottom-news and chart-panel flags. Only this first
            // branch leaves 1-pixel gaps between parts. Example at 900x600, origin 0,0, with
            // Caculate_Dpi_PX returning its argument: grid 600x400; splitter x 601 to 606; trend x
            // 607, width 293, height 200; K-line y 201, height 199; tab y 401 to 421; splitter y
            // 422 to 427; left news y 428, width 450, height 172; right news x 451, width 449.
            if (_HSplitControlBase.StatusInfoBottom == InfoBottomStatus.Show)
            {
                if (_VSplitControlBase.StatusBuySell == BuySellPanleStatus.Full)
                {
                    // Width/3*2 divides first, so 100 gives 66 and 101 also gives 66; the
                    // remainder goes to the right-hand charts.
                    _ReportContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width / 3 * 2, ClientRectangle.Height / 3 * 2);
                    _VSplitControlBase.ClientRectangle = new Rectangle(
                        this._ReportContainer.Right + QuoteFontManager.Caculate_Dpi_PX(1),
                        this._ReportContainer.Top,
                        QuoteFontManager.Caculate_Dpi_PX(5),
                        this._ReportContainer.Height);
                    mTrendStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right + QuoteFontManager.Caculate_Dpi_PX(1),
                        this._ReportContainer.Top,
                        this.ClientRectangle.Right - this._VSplitControlBase.Right - QuoteFontManager.Caculate_Dpi_PX(1),
                        this._ReportContainer.Height / 2);
                    kLineStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right + QuoteFontManager.Caculate_Dpi_PX(1),
                        this.mTrendStockContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                        mTrendStockContainer.Width,
                        this._ReportContainer.Bottom - this.mTrendStockContainer.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                    _HTabUserBlockContainer.ClientRectangle = new Rectangle(
                        this.ClientRectangle.X,
                        this._ReportContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                        this.ClientRectangle.Width,
                        QuoteFontManager.Caculate_Dpi_PX(20));
                    _HSplitControlBase.ClientRectangle = new Rectangle(
                        this.ClientRectangle.X,
                        this._HTabUserBlockContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                        this.ClientRectangle.Width,
                        QuoteFontManager.Caculate_Dpi_PX(5));
                    newsListViewLeft.ClientRectangle = new Rectangle(
                        ClientRectangle.X, this._HSplitControlBase.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                        ClientRectangle.Width / 2,
                        ClientRectangle.Bottom - this._HSplitControlBase.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                    newsListViewRight.ClientRectangle = new Rectangle(
                        this.newsListViewLeft.Right + QuoteFontManager.Caculate_Dpi_PX(1),
                        this.newsListViewLeft.Top,
                        this.ClientRectangle.Right - this.newsListViewLeft.Right - QuoteFontManager.Caculate_Dpi_PX(1),
                        this.newsListViewLeft.Height);
                }
                else
                {
                    // With the chart panel hidden, the grid takes the full width less the 5-pixel
                    // splitter, and both charts get zero size at the splitter's right edge.
                    _ReportContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(5), ClientRectangle.Height / 3 * 2);
                    _VSplitControlBase.ClientRectangle = new Rectangle(
                         this._ReportContainer.Right,
                        this._ReportContainer.Top,
                        QuoteFontManager.Caculate_Dpi_PX(5),
                        this._ReportContainer.Height);
                    mTrendStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right,
                        this._ReportContainer.Top,
                        0,0);
                    kLineStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right,
                        this.mTrendStockContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                        0, 0);
                    _HTabUserBlockContainer.ClientRectangle = new Rectangle(ClientRectangle.X, this._ReportContainer.Bottom, ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(20));
                    _HSplitControlBase.ClientRectangle = new Rectangle(
                    ClientRectangle.X,
                    this._HTabUserBlockContainer.Bottom,
                    ClientRectangle.Width,
                    QuoteFontManager.Caculate_Dpi_PX(5));
                    newsListViewLeft.ClientRectangle = new Rectangle(ClientRectangle.X, this._HSplitControlBase.Bottom, ClientRectangle.Width / 2, ClientRectangle.Bottom - this._HSplitControlBase.Bottom);
                    newsListViewRight.ClientRectangle = new Rectangle(this.newsListViewLeft.Right, this.newsListViewLeft.Top, this.ClientRectangle.Right - this.newsListViewLeft.Right, this.newsListViewLeft.Height);
                }
            }
            else
            {
                // With the bottom news hidden, the grid takes the height less 25, exactly the
                // 20-pixel tab plus the 5-pixel splitter, so at height 600 the grid ends at 575,
                // the tab at 595 and the splitter at 600.
                if (_VSplitControlBase.StatusBuySell == BuySellPanleStatus.Full)
                {
                    _ReportContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width / 3 * 2, ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(25));

                    _VSplitControlBase.ClientRectangle = new Rectangle(
                        this._ReportContainer.Right,
                        this._ReportContainer.Top,
                        QuoteFontManager.Caculate_Dpi_PX(5),
                        this._ReportContainer.Height);

                    // Trend takes half the grid height, and the K-line takes the rest below a
                    // 1-pixel gap.
                    mTrendStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right,
                        this._ReportContainer.Top,
                        this.ClientRectangle.Right - this._VSplitControlBase.Right,
                        this._ReportContainer.Height/2);

                    kLineStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right,
                        this.mTrendStockContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                        mTrendStockContainer.Width,
                        this._ReportContainer.Bottom - this.mTrendStockContainer.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));

                    _HTabUserBlockContainer.ClientRectangle = new Rectangle(

                    ClientRectangle.X,
                    this._ReportContainer.Bottom,
                    ClientRectangle.Width,
                    QuoteFontManager.Caculate_Dpi_PX(20));

                    
                    _HSplitControlBase.ClientRectangle = new Rectangle(
                    ClientRectangle.X,
                    this._HTabUserBlockContainer.Bottom,
                    ClientRectangle.Width,
                    QuoteFontManager.Caculate_Dpi_PX(5));

                    // The news lists get zero size; they are not removed from Charts.
                    newsListViewLeft.ClientRectangle = new Rectangle(
                        this.ClientRectangle.X, 
                        this._HSplitControlBase.Bottom,
                        0,0);
                    newsListViewRight.ClientRectangle = new Rectangle(
                        this.newsListViewLeft.Right, 
                        this.newsListViewLeft.Top, 
                        0,0);
                }
                else
                {
                    // Both panels hidden: only the grid, tab and splitter bars get visible area.
                    _ReportContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 
                        ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(5), 
                        ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(25));
                    _VSplitControlBase.ClientRectangle = new Rectangle(
                        this._ReportContainer.Right,
                        this._ReportContainer.Top,
                        QuoteFontManager.Caculate_Dpi_PX(5),
                        this._ReportContainer.Height);
                     mTrendStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right,
                        this._ReportContainer.Top,
                        0,0);
                     kLineStockContainer.ClientRectangle = new Rectangle(
                        this._VSplitControlBase.Right,
                        this.mTrendStockContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                        0, 0);
                    _HTabUserBlockContainer.ClientRectangle = new Rectangle(ClientRectangle.X, this._ReportContainer.Bottom, ClientRectangle.Width, 
                        QuoteFontManager.Caculate_Dpi_PX(20));
                    _HSplitControlBase.ClientRectangle = new Rectangle(
                    ClientRectangle.X,
                    this._HTabUserBlockContainer.Bottom,
                    ClientRectangle.Width,
                    QuoteFontManager.Caculate_Dpi_PX(5));
                   newsListViewLeft.ClientRectangle = new Rectangle(
                       ClientRectangle.X, this._HSplitControlBase.Bottom, 
                       0,0);
                   newsListViewRight.ClientRectangle = new Rectangle(
                       this.newsListViewLeft.Right, 
                       this.newsListViewLeft.Top, 
                       0,0);
                }
            }
        }

        #endregion

        #region event

        /// <summary>
        /// Both this method and ExportDataToExcel work on the grid alone.
        /// </summary>
        public void OpenSetGridColumnForm()
        {
            _ReportContainer.OpenSetGridColumnForm();
        }

        public void ExportDataToExcel()
        {
            _ReportContainer.ExportDataToExcel();
        }

        /// <summary>
        /// Last cursor position relative to ParentControl; a move to the same point exits early, so
        /// the tooltip is not shown again.
        /// </summary>
        private Point pointBefore;

        /// <summary>
        /// 鼠标移动
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            Point curPoint;
            // The cursor is read from the screen and converted to ParentControl coordinates for
            // placing the tooltip, while the hit test below uses e.Location.
            Point pTemp = Control.MousePosition;
            curPoint = new Point(pTemp.X - ParentControl.PointToScreen(new Point(0, 0)).X, Control.MousePosition.Y - ParentControl.PointToScreen(new Point(0, 0)).Y);
            if (pointBefore == curPoint)
            {
                return;
            }
            if (this._InitCustOrderBtn != null && _InitCustOrderBtn.ClientRectangle.Contains(e.Location))
            {
                // The tooltip appears 5 scaled pixels right of and below the cursor.
                _Tip.Show(_TipStr, this.ParentControl, curPoint.X + QuoteFontManager.Caculate_Dpi_PX(5), curPoint.Y + QuoteFontManager.Caculate_Dpi_PX(5));
            }
            else
            {
                _Tip.Hide(this.ParentControl);
            }
            pointBefore = curPoint;
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // The tooltip is hidden only when it is active, and the base handler runs afterwards
            // in either case.
            if (_Tip.Active)
            {
                _Tip.Hide(this.ParentControl);
            }
            base.OnMouseLeave(e);
        }
        #endregion

        #region 释放资源

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // Subscribers are cleared first, so no events reach outside handlers while the
            // children are released in base.Dispose.
            CodeSelectChanged = null;
            MultiStock = null;
            _Tip.Dispose();
            base.Dispose();
        }

        #endregion

        /// <summary>
        /// 请求数据
        /// </summary>
        public override void RequestData()
        {
            foreach (QuoteChartBase chartBase in Charts)
            {
                // News lists are skipped here; any other child that is a QuoteControlBase requests
                // its own data.
                if (chartBase is QuoteControlBase && !(chartBase is NewsListViewWithTitleContainer))
                {// 订阅本界面下所属控件数据
                    ((QuoteControlBase)chartBase).RequestData();
                }
            }
            // After the children, this control sends its own request packet.
            Cm.Request(AddRequestPacket());
        }

        /// <summary>
        /// 自选股->获取订单
        /// </summary>
        public void RefreshCustHoldStock() {
            // Without a customer order on the grid, nothing is refreshed.
            if (this._ReportContainer.CustomerOrder)
            {// 当前已经获取了订单，重新请求并按照订单排序
                _ReportContainer.RefreshSectorElementCache();
            }
        }
    }
}
