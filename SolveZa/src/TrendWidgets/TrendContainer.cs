/*
 * Hosts a trend display made of three charts (price, volume and a time axis) and keeps them fed
 * with quote data. Setting a code reinitialises the charts and starts a 3-second timer that
 * re-sends the trend requests, plus red/green requests for the two index codes looked up at
 * construction. A market change selects the request packet types, and the detail entry among them
 * decides which push subscription is sent. Incoming packets are matched against RequestCode, the
 * code of the last request round; a match makes every sized chart reload its data before a
 * repaint, which is either marshalled to the parent control's thread or deferred when invalidation
 * is concentrated. Each background paint first equalises the charts' left and right margins and
 * row layout, then lets the base class draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.Controls;
using System.Timers;
using EmQTCP;

namespace SolveZa.TrendWidgets
{
    /// <summary>
    /// Charts holds, in this order, the price, volume and time charts; OnPanelSizeChanged hands out
    /// HArrayPanels by the same index, so the order of the Charts.Add calls decides which panel
    /// each chart gets.
    /// </summary>
    public class TrendContainer : SolveZa.Base.SplitControlBase
    {
        /// <summary>
        /// Internal codes of the two index securities, resolved in the constructor; they stay 0
        /// when the lookup fails, and because a Code of 0 is never requested, no red/green request
        /// goes out in that case.
        /// </summary>
        private int shIndex = 0;
        private int szIndex = 0;
        /// <summary>
        /// Raises Elapsed on a thread-pool thread every 3000 ms, since no SynchronizingObject is
        /// set; OnCodeChanged and StartWorkThread start it, StopWorkThread and Dispose stop it.
        /// </summary>
        private System.Timers.Timer indexGreenRedTimer;

        /// <summary>
        /// Filled in OnMarketChanged from SameMarketValue for the current market, and set to 0 when
        /// the market has no entry.
        /// </summary>
        private byte _marketTypeValue;
        /// <summary>
        /// Push request built by CreateSubDataPacket; it is only replaced when a detail type
        /// matches, so with no match the previously built packet is kept.
        /// </summary>
        private DataPacket _dataSubReq;
        /// <summary>
        /// Red/green data for the current code; cleared on every code change and reloaded from Dc
        /// when a ResRedGreenDataPacket for RequestCode arrives.
        /// </summary>
        public OneDayRedGreenDataRec RedGreenData = null;

        /// <summary>
        /// Only takes effect while HasAction is false and Code is non-zero; see OnMouseDoubleClick.
        /// </summary>
        public bool JumpAfterDoubleClick = false;
        /// <summary>
        /// DrawBackground draws a border only when this is true; HasFullBorder then picks between a
        /// full rectangle and just the right and bottom edges.
        /// </summary>
        public bool HasBorder = false;

        public bool IsCallAuction;//以昨收作为参考值来显示集合竞价阶段的数据
        public float TempCallAuction;

        /// <summary>
        /// Price chart, created with false and also the source of the main trend request packet in
        /// RequestData and the timer callback.
        /// </summary>
        public TrendPrice trendPrice;
        /// <summary>
        /// Volume chart; besides normal drawing, DrawForeground paints its Y marks before the base
        /// foreground pass.
        /// </summary>
        protected TrendVolume _trendVolume;
        /// <summary>
        /// Time-axis chart; when HasXAxes is set it is placed in ReserveRect instead of a split
        /// panel.
        /// </summary>
        protected TrendXTime trendTime;

        /// <summary>
        /// Set by OnMarketChanged; while it is null, RequestData, SubscribeData and the timer
        /// callback return at once, and entry 2 selects the push request type in
        /// CreateSubDataPacket.
        /// </summary>
        public Type[] RequestTypes = null;//header,basic,detail

        #region public Property
        private bool _hasStockName = true;
        public bool HasStockName
        {
            get { return _hasStockName; }
            set { _hasStockName = value; }
        }

        private bool _hasXAxes = false;
        public bool HasXAxes
        {
            get { return _hasXAxes; }
            set { _hasXAxes = value; }
        }

        /// <summary>
        /// Copied onto trendPrice by SetAttributes at the start of each DrawBackground, so a change
        /// shows at the next repaint.
        /// </summary>
        private bool _hasTitle = false;
        public bool HasTitle
        {
            get { return _hasTitle; }
            set { _hasTitle = value; }
        }
        /// <summary>
        /// Only read when HasBorder is true.
        /// </summary>
        public bool HasFullBorder = true;

        /// <summary>
        /// 是否有头指标栏
        /// </summary>
        private bool _hasTopReRec = false;
        /// <summary>
        /// When true, OnPanelSizeChanged reserves a top strip one pixel taller than the
        /// SzChsFont10B height and recomputes the panel sizes.
        /// </summary>
        public bool HasTopReRec
        {
            get { return _hasTopReRec; }
            set { _hasTopReRec = value; }
        }

        /// <summary>
        /// 标志是否有资讯
        /// </summary>
        private bool _hasNewsFlag = false;
        public bool HasNewsFlag
        {
            get { return _hasNewsFlag; }
            set { _hasNewsFlag = value; }
        }

        /// <summary>
        /// 是否有动画
        /// </summary>
        private bool _hasAction = false;
        public bool HasAction
        {
            get { return _hasAction; }
            set { _hasAction = value; }
        }

        private bool _flagSubscribeData = false;
        /// <summary>
        /// SubscribeData sends the push request only while this is true; requests via RequestData
        /// do not depend on it.
        /// </summary>
        public bool FlagSubscribeData
        {
            get { return _flagSubscribeData; }
            set { _flagSubscribeData = value; }
        }

        private bool _flagHasHTab;
        public bool FlagHasHTab//OrGridTable
        {
            get { return _flagHasHTab; }
            set { _flagHasHTab = value; }
        }

        private int _requestCode;
        /// <summary>
        /// Code whose replies Cm_DoCMReceiveData accepts; it is set to Code at the end of each
        /// request round.
        /// </summary>
        protected int RequestCode
        {
            get { return _requestCode; }
            set { _requestCode = value; }
        }

        private string _priceFormat;
        /// <summary>
        /// Set in OnCodeChanged from SecurityAttribute.GetPriceAccuracy for the new code.
        /// </summary>
        public string PriceFormat
        {
            get { return _priceFormat; }
            set { _priceFormat = value; }
        }

        #endregion

        /// <summary>
        /// Builds the three charts with the given market, sets the number of split panels, and
        /// prepares the timer and the summer-time handler; the timer is not started here.
        /// </summary>
        public TrendContainer(int hPanelCount, bool flagHasHTab,MarketType marketType)
        {
            // TryGetValue sets the out value to 0 when the code is absent, so a missing index
            // leaves the field at 0.
            LorreNor.DetailData.EmCodeToUnicode.TryGetValue("000001.SH", out shIndex);
            LorreNor.DetailData.EmCodeToUnicode.TryGetValue("399001.SZ", out szIndex);
            Market = marketType;
            this.HNumPanels = hPanelCount;
            trendPrice = new TrendPrice(false);
            trendPrice.Market = marketType;
            trendPrice.ParentControl = this;

            _trendVolume = new TrendVolume();
            _trendVolume.Market = marketType;
            _trendVolume.ParentControl = this;

            trendTime = new TrendXTime();
            trendTime.Market = marketType;
            trendTime.ParentControl = this;

            Charts.Add(trendPrice);
            Charts.Add(_trendVolume);
            Charts.Add(trendTime);

            FlagHasHTab = flagHasHTab;
            // The bottom reserve strip is one pixel shorter than the SzChsFont10B height; the top
            // strip in OnPanelSizeChanged is one pixel taller.
            ReserveRectHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height)-1;

            IsSaveImg = true;

            // Created stopped; it only begins firing once OnCodeChanged or StartWorkThread starts
            // it.
            indexGreenRedTimer = new System.Timers.Timer();
            indexGreenRedTimer.Interval = 3000;
            indexGreenRedTimer.Elapsed += new ElapsedEventHandler(RedGreenTimerElapsed);

            // Assigning null from outside means SummerTimeChangeEvent is a delegate field;
            // clearing it drops every handler registered before this point, including those of
            // other containers, before this instance adds ContainerIntial.
            if (TimeUtilities.SummerTimeChangeEvent != null)
            {
                TimeUtilities.SummerTimeChangeEvent = null;
            }
            TimeUtilities.SummerTimeChangeEvent += new TimeUtilities.SummerTimeEventHandler(ContainerIntial);
        }


        /// <summary>
        /// Each if-block below is checked independently, so one packet can run SetData more than
        /// once; for example, an ask/bid or in/out-diff packet for RequestCode matches three of the
        /// blocks.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool flag = false;

            // Stock trend packets are matched by TrendData.Code; a packet with null TrendData is
            // skipped rather than dereferenced.
            if ((e.DataPacket is ResStockTrendDataPacket && (e.DataPacket as ResStockTrendDataPacket).TrendData != null && (e.DataPacket as ResStockTrendDataPacket).TrendData.Code == RequestCode)    //当前返回包是分笔分时以及没有分笔
                || ((e.DataPacket is ResTrendAskBidDataPacket) && (e.DataPacket as ResTrendAskBidDataPacket).Code == RequestCode)
                || ((e.DataPacket is ResTrendInOutDiffDataPacket) && (e.DataPacket as ResTrendInOutDiffDataPacket).Code == RequestCode))
            {
                SetData();
                flag = true;
            }

            // Red/green replies only refresh RedGreenData from Dc; they do not reload chart data,
            // but they still trigger a repaint.
            if (e.DataPacket is ResRedGreenDataPacket && (e.DataPacket as ResRedGreenDataPacket).Code == RequestCode)
            {
                SetIndexGreenRedData();
                flag = true;
            }

            // Original trend packets are matched by date rather than code: they pass when their
            // trade date equals the current trade date of Code.
            if ((e.DataPacket is ResTrendOrgDataPacket && (e.DataPacket as ResTrendOrgDataPacket).TrendData.Date == Dc.GetTradeDate(Code))
                || ((e.DataPacket is ResTrendAskBidDataPacket) && (e.DataPacket as ResTrendAskBidDataPacket).Code == RequestCode)
                || ((e.DataPacket is ResTrendInOutDiffDataPacket) && (e.DataPacket as ResTrendInOutDiffDataPacket).Code == RequestCode))
            {
                SetData();
                flag = true;
            }

            if ((e.DataPacket is ResIndexFuturesTrendDataPacket && (e.DataPacket as ResIndexFuturesTrendDataPacket).TrendData != null && (e.DataPacket as ResIndexFuturesTrendDataPacket).TrendData.Code == RequestCode)
                || ((e.DataPacket is ResTrendAskBidDataPacket) && (e.DataPacket as ResTrendAskBidDataPacket).Code == RequestCode)
                || ((e.DataPacket is ResTrendInOutDiffDataPacket) && (e.DataPacket as ResTrendInOutDiffDataPacket).Code == RequestCode))
            {
                SetData();
                flag = true;
            }

            // Detail packets for every market are matched by code; the multi-code Lev2 packet only
            // counts its first code, guarded by Count > 0, the index packet matches if RequestCode
            // is anywhere in its list, and a heartbeat packet always matches.
            if (e.DataPacket is ResStockDetailLev2DataPacket && (e.DataPacket as ResStockDetailLev2DataPacket).Code == RequestCode
                || (e.DataPacket is ResNOrderStockDetailLev2DataPacket && (e.DataPacket as ResNOrderStockDetailLev2DataPacket).Codes.Count > 0 && (e.DataPacket as ResNOrderStockDetailLev2DataPacket).Codes[0] == RequestCode)
                || (e.DataPacket is ResIndexFuturesDetailDataPacket && (e.DataPacket as ResIndexFuturesDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResHKDetail && (e.DataPacket as ResHKDetail).Code == RequestCode)
                || (e.DataPacket is ResIndexDetailDataPacket && (e.DataPacket as ResIndexDetailDataPacket).Codes.Contains(RequestCode))
                || (e.DataPacket is ResEmIndexDetailDataPacket && (e.DataPacket as ResEmIndexDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResShiborDetailDataPacket && (e.DataPacket as ResShiborDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResInterBankRepurchaseDetailDataPacket && (e.DataPacket as ResInterBankRepurchaseDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResRateSwapDetailDataPacket && (e.DataPacket as ResRateSwapDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResInterBankDetailDataPacket && (e.DataPacket as ResInterBankDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResCSIndexDetailDataPacket && (e.DataPacket as ResCSIndexDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResCSIIndexDetailDataPacket && (e.DataPacket as ResCSIIndexDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResCNIndexDetailDataPacket && (e.DataPacket as ResCNIndexDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResForexDetailDataPacket && (e.DataPacket as ResForexDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResUSStockNewDetailDataPacket && (e.DataPacket as ResUSStockNewDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResOSFuturesDetailDataPacket && (e.DataPacket as ResOSFuturesDetailDataPacket).Code == RequestCode)
                || (e.DataPacket is ResDomesticFuturesDataPacket && (e.DataPacket as ResDomesticFuturesDataPacket).Code == _requestCode)
                || (e.DataPacket is ResGlobalIndexNewDetailDataPacket && (e.DataPacket as ResGlobalIndexNewDetailDataPacket).Code == _requestCode)
                || (e.DataPacket is ResHeartOrgDataPacket))
            {
                SetData();
                flag = true;
            }

            // A trade-date packet starts a new request round but does not set flag, so on its own
            // it causes no repaint.
            if (e.DataPacket is ResMarketTradeDateDataPacket)
            {
                this.RequestData();
            }
            {
                if (flag)
                {
                    // In concentrated mode the repaint is only flagged through InvalidateOrNot,
                    // leaving it to a later pass; otherwise it is pushed to the UI thread now.
                    if (this.ConcentrateInvalidateFlag)
                    {
                        this.InvalidateOrNot = true;
                    }
                    else
                    {
                        SafeInvalidate(this);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads data only for trend charts with positive width and height; a zero-sized chart is
        /// skipped and gets data only from a later packet that arrives after it has a size.
        /// </summary>
        private void SetData()
        {
            foreach (QuoteChartBase charts in Charts)
            {
                if (charts is TrendChartBase)
                {
                    if ((charts as TrendChartBase).ClientRectangle.Width > 0)
                    {
                        if ((charts as TrendChartBase).ClientRectangle.Height > 0)
                        {
                            (charts as TrendChartBase).SetChartData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoke blocks the calling (receive) thread until InvalidateRegion has run on the
        /// parent's UI thread; nothing happens if the parent is not a CtrlCommon or its handle does
        /// not exist yet.
        /// </summary>
        private void SafeInvalidate(object obj)
        {
            if (this.ParentControl is CtrlCommon)
            {
                if (this.ParentControl.IsHandleCreated)
                {
                    QuoteControlBase.SafeDrawChart sdc = new QuoteControlBase.SafeDrawChart((this.ParentControl as CtrlCommon).InvalidateRegion);
                    (this.ParentControl as CtrlCommon).Invoke(sdc, new object[] { obj });
                }
            }
        }

        /// <summary>
        /// Needs a non-zero Code, RequestTypes set by a market change, and FlagSubscribeData before
        /// a push request is sent.
        /// </summary>
        public override void SubscribeData()
        {
            if (Code == 0 || RequestTypes == null) return;

            if (FlagSubscribeData)
            {
                DataSubscribe();
            }
        }

        public override void CancelSubscribeData()
        {
            // With no code there is nothing to cancel, so the base cancellation is skipped.
            if (Code == 0) return;

            base.CancelSubscribeData();
        }

        /// <summary>
        /// Sends the price chart's trend request, then the index red/green and trend requests, and
        /// only afterwards records Code as RequestCode for reply matching.
        /// </summary>
        public override void RequestData()
        {
            if (Code == 0 || RequestTypes == null) return;
            Cm.Request(trendPrice.AddRequestPacket());
            RequestIndexData();
            RequestCode = Code;
        }

        /// <summary>
        /// Lays out the charts after a resize; it does nothing until the container has a parent
        /// control.
        /// </summary>
        protected override void OnPanelSizeChanged()
        {
            if (this.ParentControl == null)
            {
                return;
            }
            if (HasTopReRec)
            {
                TopReserveRectHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height) + 1;
                SetPanelSize();
            }

            // Chart i gets panel i only when such a panel exists; for example, with two panels the
            // price chart gets panel 0, volume panel 1, and the time chart keeps its old rectangle
            // unless HasXAxes moves it.
            for (int i = 0; i < Charts.Count; i++)
            {
                if (i < HArrayPanels.Length)
                {
                    Charts[i].ClientRectangle = HArrayPanels[i];
                    Charts[i].SetChartRect();
                }
            }

            // The time chart takes the whole reserve strip; SetChartRect is not called for it
            // here.
            if (trendTime != null && HasXAxes)
            {
                trendTime.ClientRectangle = new Rectangle(ReserveRect.X, ReserveRect.Y, ReserveRect.Width, ReserveRect.Height);
            }
            InvalidateRegion(this);
        }

        /// <summary>
        /// Mouse moves are ignored by this container.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Mouse presses are ignored by this container.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Opens the stock's trend page through GotoPage only when HasAction is false,
        /// JumpAfterDoubleClick is true and a code is set.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.HasAction == false)
            {
                if (JumpAfterDoubleClick)
                {
                    if (Code != 0)
                    {
                        String stockUrl = string.Format(@"EM://quoteloader?view=quotestockview&type=trend&code={0}", Code);
                        GotoPage(stockUrl);
                    }
                }
            }
        }

        /// <summary>
        /// Resets state for the new code: red/green data is dropped, the refresh timer is started,
        /// the price format and market are taken from the code, and sized trend charts are
        /// reinitialised and reloaded.
        /// </summary>
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            RedGreenData = null;
            // Starting only when not already enabled avoids restarting the 3-second interval on
            // each code change.
            if (!indexGreenRedTimer.Enabled)
            {
                indexGreenRedTimer.Start();
            }
            this.PriceFormat = SecurityAttribute.GetPriceAccuracy(this.Code);
            // Market is derived from the code here, after the base handling, so RequestTypes can
            // follow the new security's market.
            Market = Dc.GetMarketType(Code);
            {
                // Initial is called before SetChartData so that each chart reloads into freshly
                // reset state.
                foreach (QuoteChartBase chartBase in Charts)
                {
                    if (chartBase is TrendChartBase)
                    {
                        if ((chartBase as TrendChartBase).ClientRectangle.Width > 0)
                        {
                            if ((chartBase as TrendChartBase).ClientRectangle.Height > 0)
                            {
                                (chartBase as TrendChartBase).Initial();
                                (chartBase as TrendChartBase).SetChartData();
                            }
                        }

                    }
                }
            }

            // Repaints right away only when the container is set to invalidate on size or code
            // changes; otherwise the next data packet repaints it.
            if (this.InvalidateWhenSizeOrCodeChange)
            {
                InvalidateRegion(this);
            }

        }

        protected override void OnMarketChanged()
        {
            base.OnMarketChanged();
            // Chooses the header, basic and detail packet types for the market; SubscribeData and
            // CreateSubDataPacket read this array.
            this.RequestTypes = LorreNor.SecurityAttribute.GetResAndReqDataPacketByMarket(Market);
            if (!SecurityAttribute.SameMarketValue.TryGetValue(this.Market,out _marketTypeValue))
            {
                _marketTypeValue = 0;
            }
            // Only charts that already have a size receive the new market; unsized charts keep the
            // one set in the constructor.
            foreach (QuoteChartBase chartBase in Charts)
            {
                if (chartBase is TrendChartBase)
                {
                    if ((chartBase as TrendChartBase).ClientRectangle.Width > 0)
                    {
                        if ((chartBase as TrendChartBase).ClientRectangle.Height > 0)
                        {
                            chartBase.Market = Market;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inactive containers draw nothing, and the layout steps below are skipped as well.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            if (!Active) return;
            graphics.DrawRectangle(QuoteDrawService.PenBackground, ClientRectangle);
            // The title flag is copied before the widths are measured, so the price chart's layout
            // reflects the current HasTitle.
            SetAttributes();

            // Margins are equalised first, then each chart computes its rows from the adjusted
            // size, and only then does the base class draw.
            JudgePreAndSufWidth();
            JudgeIsPostBackAndCalculate();

            base.DrawBackground(graphics);

            if (HasBorder)
            {
                if (!HasFullBorder)
                {
                    // The partial border is only the right edge and the bottom edge of
                    // ClientRectangle.
                    graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.X + ClientRectangle.Width, ClientRectangle.Y, ClientRectangle.X + ClientRectangle.Width, ClientRectangle.Y + ClientRectangle.Height);
                    graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.X, ClientRectangle.Y + ClientRectangle.Height, ClientRectangle.X + ClientRectangle.Width, ClientRectangle.Y + ClientRectangle.Height);
                }
                else
                {
                    graphics.DrawRectangle(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
                }
            }
            if (ContainerSelected)
            {
                // The selection frame is drawn 1 pixel inside the bounds so it does not cover the
                // outer border line.
                graphics.DrawRectangle(QuoteDrawService.PenMultiSelectedBorderColor, ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
            }
        }

        public override void DrawForeground(Graphics graphics)
        {
            //成交量需要绘制在遮罩层的上层
            if (_trendVolume != null)
            {
                _trendVolume.PaintYMark(graphics);
            }
            base.DrawForeground(graphics);
        }

        /// <summary>
        /// Runs on a summer-time change and reinitialises every trend chart regardless of its size;
        /// no data is reloaded here.
        /// </summary>
        private void ContainerIntial()
        {
            foreach (QuoteChartBase chartBase in Charts)
            {
                if (chartBase is TrendChartBase)
                {
                    (chartBase as TrendChartBase).Initial();
                }
            }
        }

        private void SetAttributes()
        {
            trendPrice.HasTitle = HasTitle;
        }

        /// <summary>
        /// Calls InvalidateRegion directly on the caller's thread, unlike SafeInvalidate, which
        /// marshals through the parent control.
        /// </summary>
        public void InvokeInvalidate()
        {
            InvalidateRegion(this);
        }

        /// <summary>
        /// Sets the same left and right margins on every trend chart, sized or not; for sized
        /// charts JudgePreAndSufWidth replaces them at the next DrawBackground.
        /// </summary>
        public void SetPreSufWidth(int pre, int suf)
        {
            foreach (QuoteChartBase chartBase in Charts)
            {
                if (chartBase is TrendChartBase)
                {
                    (chartBase as TrendChartBase).PreXWidth = pre;
                    (chartBase as TrendChartBase).SufXWidth = suf;
                }
            }
        }

        /// <summary>
        /// 创建分笔委托以便于数据取回后的推送
        /// </summary>
        private void CreateSubDataPacket()
        {
            // RequestTypes[2] is the detail packet type; the first matching type builds a
            // single-code push request for Code and returns.
            if (RequestTypes[2] == typeof(ReqStockDetailLev2DataPacket))
            {
                _dataSubReq = new ReqStockDetailLev2DataPacket();
                (_dataSubReq as ReqStockDetailLev2DataPacket).Code = Code;
                return;
            }

            // The index detail request carries a list, which is left holding only the current
            // Code.
            if (RequestTypes[2] == typeof(ReqIndexDetailDataPacket))
            {
                _dataSubReq = new ReqIndexDetailDataPacket();
                if ((_dataSubReq as ReqIndexDetailDataPacket).CodeList == null)
                {
                    (_dataSubReq as ReqIndexDetailDataPacket).CodeList = new List<int>();
                }
                (_dataSubReq as ReqIndexDetailDataPacket).CodeList.Clear();
                (_dataSubReq as ReqIndexDetailDataPacket).CodeList.Add(Code);

                return;
            }
            if (RequestTypes[2] == typeof(ReqIndexFuturesDetailDataPacket))
            {
                _dataSubReq = new ReqIndexFuturesDetailDataPacket();
                (_dataSubReq as ReqIndexFuturesDetailDataPacket).Code = Code;
                return;
            }

            if (RequestTypes[2] == typeof(ReqHKDetail))
            {
                _dataSubReq = new ReqHKDetail();
                (_dataSubReq as ReqHKDetail).Code = Code;
                return;
            }

            if (RequestTypes[2] == typeof(ReqEmIndexDetailDataPacket))
            {
                _dataSubReq = new ReqEmIndexDetailDataPacket();
                (_dataSubReq as ReqEmIndexDetailDataPacket).Code = Code;
                return;
            }

            if (RequestTypes[2] == typeof(ReqShiborDetailDataPacket))
            {
                _dataSubReq = new ReqShiborDetailDataPacket();
                (_dataSubReq as ReqShiborDetailDataPacket).Code = Code;
                return;
            }

            if (RequestTypes[2] == typeof(ReqInterBankRepurchaseDetailDataPacket))
            {
                _dataSubReq = new ReqInterBankRepurchaseDetailDataPacket();
                (_dataSubReq as ReqInterBankRepurchaseDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqRateSwapDetailDataPacket))
            {
                _dataSubReq = new ReqRateSwapDetailDataPacket();
                (_dataSubReq as ReqRateSwapDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqInterBankDetailDataPacket))
            {
                _dataSubReq = new ReqInterBankDetailDataPacket();
                (_dataSubReq as ReqInterBankDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqCSIndexDetailDataPacket))
            {
                _dataSubReq = new ReqCSIndexDetailDataPacket();
                (_dataSubReq as ReqCSIndexDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqCSIIndexDetailDataPacket))
            {
                _dataSubReq = new ReqCSIIndexDetailDataPacket();
                (_dataSubReq as ReqCSIIndexDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqCNIndexDetailDataPacket))
            {
                _dataSubReq = new ReqCNIndexDetailDataPacket();
                (_dataSubReq as ReqCNIndexDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqForexDetailDataPacket))
            {
                _dataSubReq = new ReqForexDetailDataPacket();
                (_dataSubReq as ReqForexDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqUSStockNewDetailDataPacket))
            {
                _dataSubReq = new ReqUSStockNewDetailDataPacket();
                (_dataSubReq as ReqUSStockNewDetailDataPacket).Code = Code;
                return;
            }

            if (RequestTypes[2] == typeof(ReqOSFuturesDetailDataPacket))
            {
                _dataSubReq = new ReqOSFuturesDetailDataPacket();
                (_dataSubReq as ReqOSFuturesDetailDataPacket).Code = Code;
                return;
            }

            if (RequestTypes[2] == typeof(ReqOSFuturesLMEDetailDataPacket))
            {
                _dataSubReq = new ReqOSFuturesLMEDetailDataPacket();
                (_dataSubReq as ReqOSFuturesLMEDetailDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqDomesticFuturesDataPacket))
            {
                _dataSubReq = new ReqDomesticFuturesDataPacket();
                (_dataSubReq as ReqDomesticFuturesDataPacket).Code = Code;
                return;
            }
            if (RequestTypes[2] == typeof(ReqGlobalIndexNewDetailDataPacket))
            {
                _dataSubReq = new ReqGlobalIndexNewDetailDataPacket();
                (_dataSubReq as ReqGlobalIndexNewDetailDataPacket).Code = Code;
                return;
            }
        }

        /// <summary>
        /// Builds the push request, registers it in PushDataPacketList, marks it IsPush and sends
        /// it; it returns without sending when no request has ever been built.
        /// </summary>
        private void DataSubscribe()
        {
            CreateSubDataPacket();
            if (_dataSubReq == null)
                return;
            PushDataPacketList.Add(_dataSubReq);
            _dataSubReq.IsPush = true;
            Cm.Request(_dataSubReq);
        }

        /// <summary>
        /// Makes all sized trend charts share the same margins so their x positions line up.
        /// Example: a price chart needing 52 pixels on the left and a volume chart needing 40 both
        /// end up with 52.
        /// </summary>
        private void JudgePreAndSufWidth()
        {
            int maxPreWidth = 0;
            int maxSufWidth = 0;
            // GetYArr runs first so that each chart's PreXWidth and SufXWidth reflect its current
            // Y labels before the maximum is taken.
            foreach (QuoteChartBase chartBase in Charts)
            {
                if (chartBase is TrendChartBase)
                {
                    if ((chartBase as TrendChartBase).ClientRectangle.Width > 0)
                    {
                        if ((chartBase as TrendChartBase).ClientRectangle.Height > 0)
                        {
                            (chartBase as TrendChartBase).GetYArr();
                            if ((chartBase as TrendChartBase).PreXWidth > maxPreWidth)
                                maxPreWidth = (chartBase as TrendChartBase).PreXWidth;
                            if ((chartBase as TrendChartBase).SufXWidth > maxSufWidth)
                                maxSufWidth = (chartBase as TrendChartBase).SufXWidth;
                        }
                    }

                }
            }

            // A second pass is needed because the maximum is known only after every chart has been
            // measured.
            foreach (QuoteChartBase chartBase in Charts)
            {
                if (chartBase is TrendChartBase)
                {
                    if ((chartBase as TrendChartBase).ClientRectangle.Width > 0)
                    {
                        if ((chartBase as TrendChartBase).ClientRectangle.Height > 0)
                        {
                            (chartBase as TrendChartBase).PreXWidth = maxPreWidth;
                            (chartBase as TrendChartBase).SufXWidth = maxSufWidth;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets each sized trend chart compute its row count and row height, after the margins have
        /// been settled.
        /// </summary>
        private void JudgeIsPostBackAndCalculate()
        {
            foreach (QuoteChartBase chartBase in Charts)
            {
                if (chartBase is TrendChartBase)
                {
                    if ((chartBase as TrendChartBase).ClientRectangle.Width > 0)
                    {
                        if ((chartBase as TrendChartBase).ClientRectangle.Height > 0)
                        {
                            (chartBase as TrendChartBase).GetRowsCountAndRowsHeigth();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects extra requests for the two index codes and sends them as one batch; for any
        /// other code the list stays empty and an empty batch is passed to Cm.Request.
        /// </summary>
        private void RequestIndexData()
        {
            List<DataPacket> dp = new List<DataPacket>();
            int lastPoint = 0;
            // The trend request continues from the cached data's RequestLastPoint, or from 0 when
            // nothing is cached for the code.
            if (Dc.GetTrendData(this.Code) != null)
            {
                lastPoint = Dc.GetTrendData(this.Code).RequestLastPoint;
            }
            // Red/green data and an extra trend request are only requested for the two index
            // codes, both dated with the code's current trade date.
            if (this.Code == shIndex || this.Code == szIndex)
            {
                ReqRedGreenDataPacket stockGreenRedRequest = new ReqRedGreenDataPacket();
                stockGreenRedRequest.Code = Code;
                stockGreenRedRequest.Date = Dc.GetTradeDate(Code);
                dp.Add(stockGreenRedRequest);

                ReqStockTrendDataPacket rqrt = new ReqStockTrendDataPacket();
                rqrt.Code = this.Code;
                rqrt.Date = Dc.GetTradeDate(Code);
                rqrt.LastRequestPoint = lastPoint;
                rqrt.TrendFlag = 2;
                dp.Add(rqrt);
            }
            //多头请求
            Cm.Request(dp);
        }

        /// <summary>
        /// Repeats the RequestData round on the timer thread every 3 seconds, with the same guards
        /// against a missing code or missing request types.
        /// </summary>
        private void RedGreenTimerElapsed(object sender, EventArgs e)
        {
            if (Code == 0 || RequestTypes == null) return;
            Cm.Request(trendPrice.AddRequestPacket());
            RequestIndexData();
            RequestCode = Code;
        }

        /// <summary>
        /// Replaces RedGreenData with Dc's current value for the code, which may be null.
        /// </summary>
        private void SetIndexGreenRedData()
        {
            if (RedGreenData != null)
            {
                RedGreenData = null;
            }
            RedGreenData = Dc.GetRedGreen(this.Code);
            
        }
        /// <summary>
        /// Handlers are dropped in Dispose.
        /// </summary>
        public event Trend_KLine_ExpandRectangle OnExpand;

        /// <summary>
        /// Resumes the refresh timer alongside the base work thread, unless it is already running.
        /// </summary>
        public override void StartWorkThread()
        {
            if (!indexGreenRedTimer.Enabled)
            {
                indexGreenRedTimer.Start();
            }
            base.StartWorkThread();
        }

        /// <summary>
        /// Stops the refresh timer before the base work thread so no further request rounds are
        /// sent.
        /// </summary>
        public override void StopWorkThread()
        {
            if (indexGreenRedTimer.Enabled)
            {
                indexGreenRedTimer.Stop();
            }
            base.StopWorkThread();
        }

        /// <summary>
        /// Clears OnExpand, stops and disposes the timer, and detaches from the summer-time
        /// delegate before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            OnExpand = null;
            if (indexGreenRedTimer.Enabled)
            {
                indexGreenRedTimer.Stop();
            }
            // Removing a newly built delegate works because delegates with the same target and
            // method compare equal.
            indexGreenRedTimer.Elapsed -= new ElapsedEventHandler(RedGreenTimerElapsed);
            indexGreenRedTimer.Dispose();
            TimeUtilities.SummerTimeChangeEvent -= new TimeUtilities.SummerTimeEventHandler(ContainerIntial);
            base.Dispose();
        }

    }
}
