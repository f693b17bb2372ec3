/*
 * Lays out a stock-index-futures screen and keeps its panels in step. The left half stacks an
 * index list, a futures list, a title strip and a stock list; the right half holds an index chart,
 * a futures chart and a tabbed news area, all registered in Charts. Choosing an index sets the
 * index chart and, while _KeyDown is false, uses that index's relation record to retarget the
 * futures list, the stock list and the news area. Choosing a future only sets the futures chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using SolveZa.Base;
using SolveZa.CommonControls;
using LorreNor;
using DalsaVexDataIO;
using SolveZa.ReportForm;
using SolveZa.Service;
using DalsaVexDataCore;

namespace SolveZa.QuoteMain
{
    public class QM_StockIndexFutureMainView : QM_BaseMainView
    {
        #region 字段

        /// <summary>标题区域</summary>
        Rectangle _TitleRec;

        /// <summary>指数报价</summary>
        CodeListMarketQuoteReportContainer _IndexMarketQuote;

        /// <summary>期货报价</summary>
        MarketQuoteReportContainer _FutureMarketQuote;

        /// <summary>股票报价</summary>
        MarketQuoteReportContainer _StockMarketQuote;

        /// <summary>指数走势上面（代码为指数代码）</summary>
        KLineAndTrendContainer _IndexKLineAndTrend;

        /// <summary>期货走势（下面）（代码为期货）</summary>
        KLineAndTrendContainer _FutureKLineAndTrend;

        /// <summary>标签页</summary>
        QM_StockIndexFutureMainViewNewContainer _NewsContainer;

        /// <summary>表示上方按键按下</summary>
        private bool _KeyDown = false;
        /// <summary>左上角按下的QuoteControlBase</summary>
        private SolveZa.Base.QuoteControlBase _ControlBaseKeyDownOn = null;

        #endregion

        #region 构造
        /// <summary>
        /// Builds the six child controls, wires the two selection handlers and adds all six to
        /// Charts. When index relation data is available, it fills the index list with the
        /// dictionary keys as codes. No positions are set here; SetClientRectangle assigns them
        /// from OnSizeChanged.
        /// </summary>
        public QM_StockIndexFutureMainView()
        {
            _IndexMarketQuote = new CodeListMarketQuoteReportContainer(MarketType.MarketType_All, ReportConfigDefines.ST_Index, "MarketQuote_StockIndexFutureMain", true, true);
            _IndexMarketQuote.SetMenuHelperStrip(SolveZa.Service.MenuHelper.Model_1);
            _IndexMarketQuote.CodeSelectChanged += new SolveZa.ReportForm.CodeSelectChangedHandler(_IndexMarketQuote_CodeSelectChanged);
            _IndexMarketQuote.SetFieldIndexList(ReportFormRequestFieldMananger.ReqBlockMonitReportFields);

            _FutureMarketQuote = new MarketQuoteReportContainer(MarketType.MarketType_All, ReportConfigDefines.ST_IndexFutures, "MarketQuote_StockIndexFutureMain", true, true);
            _FutureMarketQuote.CodeSelectChanged += new SolveZa.ReportForm.CodeSelectChangedHandler(_FutureMarketQuote_CodeSelectChanged);

            _StockMarketQuote = new MarketQuoteReportContainer(MarketType.MarketType_All, ReportConfigDefines.ST_AStock, ReportConfigDefines.Rep_MarketQuote, true, true);

            _IndexKLineAndTrend = new KLineAndTrendContainer(true, true);
            _FutureKLineAndTrend = new KLineAndTrendContainer(true, true);
            _NewsContainer = new QM_StockIndexFutureMainViewNewContainer();

            this.Charts.Add(_IndexMarketQuote);
            this.Charts.Add(_FutureMarketQuote);
            this.Charts.Add(_StockMarketQuote);
            this.Charts.Add(_IndexKLineAndTrend);
            this.Charts.Add(_FutureKLineAndTrend);
            this.Charts.Add(_NewsContainer);


            // If TryGetIndexStaticInfo fails or yields null, the index list gets no sector
            // elements and no selection is made.
            Dictionary<int, CFERelation> dic;
            if (Dc.TryGetIndexStaticInfo(out dic) && dic != null)
            {
                List<int> codeList = new List<int>(dic.Keys);
                _IndexMarketQuote.SetReportSectorElement(codeList);
                _IndexMarketQuote.SelectedCode = 0; //默认点开选中的第一个          
            }
        }

        /// <summary>
        /// Ignores code 0. Otherwise it points the index chart at the chosen index, passing
        /// !_KeyDown as SetCode's second argument. Unless _KeyDown is set, it then reads the
        /// index's relation record to get the futures sector, the stock sector and the futures
        /// code.
        /// </summary>
        void _IndexMarketQuote_CodeSelectChanged(int codeSelect)
        {
            if (codeSelect == 0)
                return;

            _IndexKLineAndTrend.SetCode(codeSelect, !_KeyDown);

            if (!_KeyDown)
            {
                CFERelation pubCode = Dc.GetCFERelationInfo(codeSelect);
                if (pubCode != null)
                {
                    string futurePubCode = pubCode.FuturePubCode.ToString();
                    string stockPubCode = pubCode.StockPubCode.ToString();
                    int futureCode = (int)pubCode.FutureCode;
                    // A sector is replaced only when it differs from the current one, so
                    // reselecting an index with the same futures sector keeps the list's serial
                    // number, selection and chart. On a change, the serial number goes back to 0,
                    // the selection is reset and the futures chart is cleared with code 0, because
                    // the old selection belongs to the old sector.
                    if (!string.IsNullOrEmpty(futurePubCode) && _FutureMarketQuote.SectorID != futurePubCode)
                    {
                        _FutureMarketQuote.SectorID = futurePubCode;
                        _FutureMarketQuote.SetSerialNumber(0);
                        _FutureMarketQuote.SelectedCode = 0;
                        _FutureKLineAndTrend.SetCode(0, false);
                        // Data is requested and subscribed only while the parent is a CtrlCommon
                        // that is Active. Otherwise the new sector is set but nothing is
                        // requested.
                        if (ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active)
                        {
                            _FutureMarketQuote.RequestData();
                            _FutureMarketQuote.SubscribeData();
                        }
                    }
                    // The stock list follows the same rule. No chart is tied to it, so only the
                    // list itself is reset.
                    if (!string.IsNullOrEmpty(stockPubCode) && _StockMarketQuote.SectorID != stockPubCode)
                    {
                        _StockMarketQuote.SectorID = stockPubCode;
                        _StockMarketQuote.SetSerialNumber(0);
                        _StockMarketQuote.SelectedCode = 0;
                        if (ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active)
                        {
                            _StockMarketQuote.RequestData();
                            _StockMarketQuote.SubscribeData();
                        }
                    }
                    // The news area is keyed by the futures code (FutureCode cast to int), not the
                    // index code, and is reloaded only when that code changes.
                    if (_NewsContainer.Code != futureCode)
                    {
                        _NewsContainer.SetCode(futureCode);
                        if (ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active)
                        {
                            _NewsContainer.RequestData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Code 0 is ignored. Any other future selection retargets only the lower chart and leaves
        /// the other panels alone.
        /// </summary>
        void _FutureMarketQuote_CodeSelectChanged(int codeSelect)
        {
            if (codeSelect == 0)
                return;
            _FutureKLineAndTrend.SetCode(codeSelect, !_KeyDown);
        }

        #endregion

        #region 渲染
        /// <summary>
        /// Runs base handling first, then recomputes the layout, then invalidates everything, so
        /// the repaint uses the new rectangles.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
            InvalidateAll();
        }

        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            // The title is drawn into _TitleRec, which stays an empty rectangle until
            // SetClientRectangle has run.
            base.DrawBackground(graphics);
            //标题
            DrawTitle(_TitleRec, "指数成分", graphics);
        }


        private void SetClientRectangle()
        {
            var clientRect = ClientRectangle;
            // A zero width or height leaves every child at its previous bounds instead of
            // assigning zero-size rectangles.
            if (clientRect.Width == 0 || clientRect.Height == 0)
            {
                return;
            }
            // Worked example with Left=0, Top=0 and a size of 1200x900. The left column is 600
            // wide. The index list covers 0–300 and the futures list 300–600. The title strip
            // starts at 600 with a DPI-scaled height of 20, and the stock list fills from the
            // title's bottom to Bottom. Positions are built from Left and Top, so they share the
            // coordinates of this control's own bounds.
            var quoteContainerWidth = Width / 2;
            var quoteContainerHeight = Height / 3; //单个报价的容器高度
            _IndexMarketQuote.ClientRectangle = new Rectangle(Left, Top, quoteContainerWidth, quoteContainerHeight);
            _FutureMarketQuote.ClientRectangle = new Rectangle(Left, _IndexMarketQuote.Bottom, quoteContainerWidth, quoteContainerHeight);
            _TitleRec = new Rectangle(Left, _FutureMarketQuote.Bottom, quoteContainerWidth, QuoteFontManager.Caculate_Dpi_PX(20));
            _StockMarketQuote.ClientRectangle = new Rectangle(Left, _TitleRec.Bottom, quoteContainerWidth, Bottom - _TitleRec.Bottom);

            // The right column takes the remaining width (1200 − 600 = 600 in the example). The
            // two charts line up with the index and futures lists. The news area starts level with
            // the title strip and runs to Bottom, covering the title and stock-list height
            // together.
            _IndexKLineAndTrend.ClientRectangle = new Rectangle(_IndexMarketQuote.Right, _IndexMarketQuote.Top, Right - _IndexMarketQuote.Right, _IndexMarketQuote.Height);
            _FutureKLineAndTrend.ClientRectangle = new Rectangle(_FutureMarketQuote.Right, _FutureMarketQuote.Top, _IndexKLineAndTrend.Width, _FutureMarketQuote.Height);
            _NewsContainer.ClientRectangle = new Rectangle(_TitleRec.Right, _TitleRec.Top, _IndexKLineAndTrend.Width, Bottom - _FutureMarketQuote.Bottom);

        }
        #endregion
    }

    #region 新闻容器

    /// <summary>
    /// 菜单右侧的容器
    /// </summary>
    public class QM_StockIndexFutureMainViewNewContainer : QuoteControlBase
    {
        #region 字段
        /// <summary>
        /// HTab_ActiveChangedHandle maps a tab index to an id through _hTabData, so the captions
        /// must stay in the same order as _hTabData.
        /// </summary>
        private HTabContainerNew _hTab;/*- 头部Title -*/
        private List<TabData> _hTabData;
        /// <summary>
        /// The container currently shown below the tab strip; tab switches keep only this cached
        /// container in Charts.
        /// </summary>
        private SolveZa.Base.QuoteControlBase _currentControl;
        /// <summary>用来各类Container</summary>
        private Dictionary<string, SolveZa.Base.QuoteControlBase> _containerControls;
        #endregion
        #region .ctor
        /// <summary>
        /// Builds a two-tab strip with tab 0 active and prebuilds the "research" list, so content
        /// is shown before any tab switch. The "remind" content is created on its first activation.
        /// </summary>
        public QM_StockIndexFutureMainViewNewContainer()
        {
            _containerControls = new Dictionary<string, Base.QuoteControlBase>(0);
            _hTabData = new List<TabData>(2) 
            {
                new TabData{ Id ="research",Index=0, Name="期指研究"},
                new TabData{ Id ="remind",Index=0, Name="分红提示"}
            };

            HButtonItemContainerBase[] tabCaptions = new HButtonItemContainerBase[2]
            {
                new SolveZa.CommonControls.HButtonItemTabContainer{Text="期指研究",DrawBackSpliterLine=true},
                new SolveZa.CommonControls.HButtonItemTabContainer{Text="分红提示",DrawBackSpliterLine=false}
            };

            _hTab = new CommonControls.HTabContainerNew();
            _hTab.TabButtonStyle = CommonControls.HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            _hTab.SetTabCaption(tabCaptions);
            _hTab.ActiveIndex = 0;
            _hTab.ActiveChangedHandle += new CommonControls.ActiveChanged(this.HTab_ActiveChangedHandle);

            _containerControls = new Dictionary<string, Base.QuoteControlBase>();



            this.Charts.Add(_hTab);

            this.InitDefaultNewContainer();
        }

        /// <summary>
        /// Registers the default list both in Charts and in the cache under "research", so
        /// returning to tab 0 reuses it instead of building another.
        /// </summary>
        private void InitDefaultNewContainer()
        {
            SolveZa.NewsReport.InfoListContainer defaultInfoList = new NewsReport.InfoListContainer(string.Empty, InfoMineOrg.paper);
            this.Charts.Add(defaultInfoList);
            _currentControl = defaultInfoList;
            _containerControls["research"] = defaultInfoList;

        }
        #endregion

        #region 方法
        /// <summary>
        /// Finds the new tab's container by id, creating and caching it on first use with this
        /// control's ParentControl; an id matching no case leaves _currentControl null. The old
        /// tab's container is unsubscribed, has its work thread stopped and is removed from Charts,
        /// but stays cached. The new one is added, sized below the tabs, given this control's Code,
        /// then requested, subscribed and started.
        /// </summary>
        private void HTab_ActiveChangedHandle(int old, int active)
        {
            string id = _hTabData[active].Id;
            if (!_containerControls.TryGetValue(id, out _currentControl))
            {
                switch (id)
                {
                    case "research":
                        {
                            _currentControl = new NewsReport.InfoListContainer(string.Empty, InfoMineOrg.paper);
                            _currentControl.ParentControl = this.ParentControl;
                            _containerControls.Add("research", _currentControl);
                            break;
                        }
                    case "remind":
                        {
                            _currentControl = new NewsReport.InfoListContainer(string.Empty, InfoMineOrg.paper_div);
                            _currentControl.ParentControl = this.ParentControl;
                            _containerControls.Add("remind", _currentControl);
                            break;
                        }
                }
            }
            // Only a container still in Charts is torn down, so an old container that is already
            // removed is left alone.
            string oldId = _hTabData[old].Id;
            SolveZa.Base.QuoteControlBase tempContainer;
            if (_containerControls.TryGetValue(oldId, out tempContainer) && this.Charts.Contains(tempContainer))
            {
                tempContainer.CancelSubscribeData();
                tempContainer.StopWorkThread();
                this.Charts.Remove(tempContainer);
            }

            // If the same tab is reported as both old and active, it is removed above and re-added
            // here, which restarts its request, subscription and work thread.
            if (_currentControl != null && !this.Charts.Contains(_currentControl))
            {
                this.Charts.Add(_currentControl);
                _currentControl.ClientRectangle = new Rectangle(this.Left, this._hTab.Bottom, this.Width, this.Bottom - this._hTab.Bottom);
                _currentControl.SetCode(this.Code);

                _currentControl.RequestData();
                _currentControl.SubscribeData();
                _currentControl.StartWorkThread();
            }
            this.InvalidateRegion(this);
        }
        #endregion

        #region 属性

        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            // The tab strip sits one pixel below the top with a DPI-scaled height of 19, and the
            // current content fills from the strip's bottom to Bottom. Cached containers outside
            // Charts get new bounds only when they are next shown.
            this._hTab.ClientRectangle = new Rectangle(this.Left, this.Top + 1, this.Width, QuoteFontManager.Caculate_Dpi_PX(19));
            if (_currentControl != null)
            {
                _currentControl.ClientRectangle = new Rectangle(this.Left, this._hTab.Bottom, this.Width, this.Bottom - this._hTab.Bottom);
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Disposes every cached container, including those not currently in Charts, before base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            if (this._hTab != null)
            {
                this._hTab.Dispose();
                this._hTab = null;
            }
            if (this._hTabData != null)
            {
                this._hTabData.Clear();
                this._hTabData = null;
            }
            if (this._containerControls != null)
            {
                foreach (SolveZa.Base.QuoteControlBase item in this._containerControls.Values)
                {
                    item.Dispose();
                }
                this._containerControls.Clear();
                this._containerControls = null;
            }
            base.Dispose();
        }
    }

    #endregion

    #region K线 分时合体的不能合成的东西
    /// <summary>
    /// 页签包含的2个走势图
    /// </summary>
    public class CS_TrendContainer : QuoteControlBase
    {

        List<TabData> _hTabData; //tab数据
        HTabContainerNew _hTab;  // tab容器
        SolveZa.TrendWidgets.TrendContainer _TrendWidget; // 盘口走势 
        /// <summary>
        /// Code of the instrument shown in the trend widget, parsed from the active tab's Id.
        /// </summary>
        int _Code;

        /// <summary>
        /// 页签包含的2个走势图
        /// </summary>
        public CS_TrendContainer(List<TabData> tabData, int activeIndex)
        {
            _hTabData = new List<TabData>(tabData);
            // Throws when the list is empty or activeIndex is outside 0..Count−1. For example, two
            // tabs with activeIndex 2 fail.
            if (tabData == null || tabData.Count == 0 || tabData.Count <= activeIndex || activeIndex < 0)
            {
                throw new Exception("不能构建HTabContainer");
            }

            HButtonItemContainerBase[] tabCaptions = new HButtonItemContainerBase[tabData.Count];
            for (int i = 0; i < tabData.Count; i++)
            {
                HButtonItemTabContainer newItem = new HButtonItemTabContainer();
                newItem.Text = tabData[i].Name;
                newItem.Name = tabData[i].Id;
                if (i == activeIndex)
                {
                    newItem.Selected = true;
                    // The active tab's Id must parse as an integer code. Convert.ToInt32 throws
                    // otherwise, whereas the change handler falls back to 0.
                    _Code = Convert.ToInt32(tabData[i].Id);
                }
                // Only the last caption omits the splitter line.
                if (i == tabData.Count - 1)
                {
                    newItem.DrawBackSpliterLine = false;
                }
                tabCaptions[i] = newItem;
            }
            _hTab = new CommonControls.HTabContainerNew();
            _hTab.TabButtonStyle = CommonControls.HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            _hTab.SetTabCaption(tabCaptions);
            _hTab.ActiveIndex = activeIndex;
            _hTab.ActiveChangedHandle += new CommonControls.ActiveChanged(this._hTab_ActiveChangedHandle);


            // One trend widget serves every tab; a tab switch only calls SetCode on it.
            _TrendWidget = TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(MarketType.SHALev2, 2, true, true, true, false, false, false, true, false);
            _TrendWidget.JumpAfterDoubleClick = true;   //双击打开K线图 
            _TrendWidget.HasBorder = false;
            _TrendWidget.HasFullBorder = false;
            _TrendWidget.SetCode(_Code);


            // 加入Charts            
            this.Charts.Add(_hTab);
            this.Charts.Add(_TrendWidget);
        }

        /// <summary>
        /// A non-numeric Id yields code 0. The second SetCode argument is true only while the
        /// parent is a CtrlCommon that is Active.
        /// </summary>
        void _hTab_ActiveChangedHandle(int old, int active)
        {
            int temp = 0;
            int.TryParse(_hTabData[active].Id, out temp);
            _Code = temp;
            _TrendWidget.SetCode(_Code, ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
        }


        protected override void OnSizeChanged(EventArgs e)
        {
            // The tab strip takes one RowHeight row at the top and the widget fills the rest. For
            // example, a height of 300 with RowHeight 20 gives a widget starting at Y+20 with a
            // height of 280.
            this._hTab.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.RowHeight);
            if (this._TrendWidget != null)
            {
                _TrendWidget.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + this.RowHeight, this.ClientRectangle.Width, this.ClientRectangle.Height - this.RowHeight);
            }
            base.OnSizeChanged(e);
        }

    }
    #endregion

}
