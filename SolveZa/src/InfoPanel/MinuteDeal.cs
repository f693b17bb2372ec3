/*
 * Shows a running list of recent trades for one security code: the time, the price coloured
 * against a reference price with an up or down arrow, the volume, and in some markets the trade
 * count. AddSubscribePacket builds the subscription request, and OnSizeChanged sends it whenever
 * the panel grows taller. Cm_DoCMReceiveData takes pushed packets for the current code, stores how
 * many trades arrived in NewDataCount, redraws on the UI thread and starts a one-shot timer. When
 * the timer fires it sets NewDataCount back to zero and redraws, so the newly arrived rows stay
 * highlighted for about 1.2 seconds. DrawBackground reads the stored trades from Dc and lays out
 * the last VisibleDataRowCount of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using LorreNor;
using SolveZa.Base;
using SolveZa.Controls;
using SolveZa.Service;
using EmQTCP;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 分时成交面板控件
    /// </summary>
    internal class MinuteDeal : InfoPanelChartBase
    {
        /// <summary>
        /// 重绘数据定时器
        /// </summary>
        private Timer _refreshTimer;
        
        /// <summary>
        /// 是否正在绘制数据
        /// </summary>
        private bool _isDrawing;

        /// <summary>
        /// Backing field for NewDataCount: the number of trailing rows drawn with the dark blue
        /// highlight. The receive handler sets it and the timer resets it to 0.
        /// </summary>
        private int _newDataCount;

        /// <summary>
        /// Tallest height so far at which a subscription was requested. It starts at 0, so the
        /// first resize to any positive height sends a request.
        /// </summary>
        private int _preHeight;

        public MinuteDeal()
            : base(false)
        {
            // One-shot timer (AutoReset false): each StartTimer gives at most one Elapsed, 1200 ms
            // later, and no repeats.
            _refreshTimer = new Timer(1200) { AutoReset = false };
            _refreshTimer.Elapsed += RefreshTimerElapsed;
        }
        /// <summary>
        /// 1.2秒后强制绘制一次分时成交数据
        /// </summary>
        private void RefreshTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a timer thread, not the UI thread. _isDrawing is set by StartTimer
            // and cleared by StopTimer, so a StopTimer before the 1.2 s elapse cancels the
            // highlight reset.
            if (Active && _isDrawing)
            {
                // Clearing the count removes the new-row highlight on the next paint. This happens
                // even when the redraw below is skipped, so the highlight then lasts until some
                // other repaint.
                NewDataCount = 0;
                // The redraw is only sent when ThreadSafeCheck holds and the parent is a
                // CtrlCommon. Otherwise _isDrawing stays true.
                if (ThreadSafeCheck && ParentControl is CtrlCommon)
                {
                    // Cleared before the redraw is queued, so a later elapse without a fresh
                    // StartTimer does nothing.
                    _isDrawing = false;
                    QuoteControlBase.SafeDrawChart safeDrawChart = ((CtrlCommon)ParentControl).InvalidateRegion;
                    // Control.Invoke moves InvalidateRegion onto the thread that owns the parent
                    // control's handle, because the timer thread may not touch the control
                    // directly.
                    ParentControl.Invoke(safeDrawChart, this);
                }
            }
        }

        /// <summary>
        /// 开始定时绘制数据
        /// </summary>
        public override void StartTimer()
        {
            // The flag is set before the timer starts so that RefreshTimerElapsed finds it set
            // when it fires.
            _isDrawing = true;
            if (_refreshTimer != null)
            {
                // The null check covers calls made after Dispose, which sets the timer to null.
                _refreshTimer.Start();
            }
        }

        /// <summary>
        /// 停止定时绘制数据
        /// </summary>
        public override void StopTimer()
        {
            _isDrawing = false;
            if (_refreshTimer != null)
            {
                _refreshTimer.Stop();
            }
        }

        /// <summary>
        /// 图表名
        /// </summary>
        public override string ChartName
        {
            get
            {
                // Fixed identifier string for this chart, returned unchanged.
                return "fenshichengjiao";
            }
        }

        /// <summary>
        /// 行情市场改变
        /// </summary>
        protected override void OnMarketChanged()
        {
            // Decides whether DrawBackground draws the heading strip. Only the listed markets get
            // a head; every other market, including the first-level counterparts such as SHSEK,
            // gets none.
            switch (Market)
            {
                case MarketType.SHSEK2:
                case MarketType.SHSEB2:
                case MarketType.SZSEK2:
                case MarketType.SZSEB2:
                case MarketType.HGT2:
                case MarketType.SGT2:
                case MarketType.JYS2:
                case MarketType.ZQSB2:
                case MarketType.HKEX2:
                case MarketType.HKINDEX2:
                case MarketType.USSTOCK2:
                case MarketType.USINDEX2:
                case MarketType.SHSEF2:
                case MarketType.SZSEF2:
                case MarketType.SHSEO2:
                case MarketType.QH2:
                case MarketType.GJ2:
                case MarketType.ZJS:
                case MarketType.ZJS2:
                    HasHead = true;
                    break;
                default:
                    HasHead = false;
                    break;
            }
            // HasHead is assigned before the base handler runs, so the base handler already sees
            // the new value.
            base.OnMarketChanged();
        }

        /// <summary>
        /// 大小改变处理
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            // Requests are sent only once the parent CtrlCommon reports its instance as created.
            // Before that point no data should be sent or received.
            if (ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).IsInstanceCreated)//防止创建句柄前发送与接收数据
            {
               // A request is sent only when the panel gets taller than any earlier height. For
               // heights 300 → 250 → 320, requests go out at 300 and at 320 but not at 250,
               // because a shrink shows fewer rows and needs no new data.
               if (Height > _preHeight)//只有控制变大情况下继续加载，否则由于定时器频繁推送成交数据，容易导致崩溃
               {
                   this._preHeight = Height;
                   // The packet list is rebuilt so that its row count matches the
                   // VisibleDataRowCount for the new height.
                   Cm.Request(AddSubscribePacket());
               }
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// 实例化分时成交推送数据包
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            // With no code selected there is nothing to subscribe to. Callers receive null, not an
            // empty list.
            if (Code == 0)
            {
                return null;
            }
            List<DataPacket> packets = new List<DataPacket>();
            //分市场
            switch (Market)
            {
                // Stock, fund, bond, Stock Connect, Hong Kong and NEEQ markets use the deal-push
                // subscription. Every other market falls to the default branch and uses the
                // overseas futures / LME deal request.
                case MarketType.SHALev1: case MarketType.SHALev2: case MarketType.SZALev1: case MarketType.SZALev2: case MarketType.SHFundLev1: case MarketType.SZFundLev1: // 沪深A股、场内基金（行情层的市场名）
                case MarketType.SHSEK:
                case MarketType.SHSEK2:
                case MarketType.SHSEB:
                case MarketType.SHSEB2:
                case MarketType.SZSEK:
                case MarketType.SZSEK2:
                case MarketType.SZSEB:
                case MarketType.SZSEB2:
                case MarketType.ZQST:
                case MarketType.ZQHK:
                case MarketType.HGT:
                case MarketType.HGT2:
                case MarketType.SGT:
                case MarketType.SGT2:
                case MarketType.JYS:
                case MarketType.JYS2:
                case MarketType.ZQSB:
                case MarketType.ZQSB2:
                case MarketType.HKEX:
                case MarketType.HKEX2:
                case MarketType.HKINDEX:
                case MarketType.HKINDEX2:
                case MarketType.NEEQ:
                case MarketType.NEEQ2:
                    ReqDealSubscribeDataPacket sDealPacket = new ReqDealSubscribeDataPacket();
                    // Asks for as many trades as the panel can show rows, which is why
                    // OnSizeChanged re-requests as the panel grows.
                    sDealPacket.Optional = VisibleDataRowCount;
                    sDealPacket.PushType = 2;
                    sDealPacket.Code = Code;
                    packets.Add(sDealPacket);
                    // The message id is recorded only for the push subscription. The
                    // default-branch request leaves CurrentMsgId unchanged.
                    CurrentMsgId = sDealPacket.MsgId;
                    break;
                default:
                    // This request sets a Count and a Code but no PushType.
                    ReqOSFuturesLMEDealDataPacket packetLMEOSFutureDeal = new ReqOSFuturesLMEDealDataPacket();
                    packetLMEOSFutureDeal.Count = VisibleDataRowCount;
                    packetLMEOSFutureDeal.Code = Code;
                    packets.Add(packetLMEOSFutureDeal);
                    break;
            }
            return packets;
        }

        /// <summary>
        /// 取消推送订阅数据
        /// </summary>
        public override void CancelSubscribeData()
        {
            // Each packet is flagged as no longer pushing, and the whole list is sent once, so
            // that the server drops the pushes.
            foreach (ReqDealSubscribeDataPacket packet in PushDataPacketList)
            {
                packet.IsPush = false;
            }
            Cm.Request(PushDataPacketList);
            // The list is emptied only after the request has been handed to Cm, so a second call
            // sends an empty list.
            PushDataPacketList.Clear();
        }

        /// <summary>
        /// 响应链接管理器返回的数据处理函数
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Stays false unless the packet type matches the market group and its code equals this
            // panel's Code. This lets pushes for other codes or chart types pass through without a
            // redraw.
            bool receiveFlag = false;
            switch (Market)
            {
                // The market groups here must match the ones in AddSubscribePacket, so that the
                // response type checked corresponds to the request type sent.
                case MarketType.SHALev1: case MarketType.SHALev2: case MarketType.SZALev1: case MarketType.SZALev2: case MarketType.SHFundLev1: case MarketType.SZFundLev1: // 沪深A股、场内基金（行情层的市场名）
                case MarketType.SHSEK:
                case MarketType.SHSEK2:
                case MarketType.SHSEB:
                case MarketType.SHSEB2:
                case MarketType.SZSEK:
                case MarketType.SZSEK2:
                case MarketType.SZSEB:
                case MarketType.SZSEB2:
                case MarketType.ZQST:
                case MarketType.ZQHK:
                case MarketType.HGT:
                case MarketType.HGT2:
                case MarketType.SGT:
                case MarketType.SGT2:
                case MarketType.JYS:
                case MarketType.JYS2:
                case MarketType.ZQSB:
                case MarketType.ZQSB2:
                case MarketType.HKEX:
                case MarketType.HKEX2:
                case MarketType.HKINDEX:
                case MarketType.HKINDEX2:
                case MarketType.NEEQ:
                case MarketType.NEEQ2:
                    receiveFlag = (e.DataPacket is ResDealSubscribeDataPacket && ((ResDealSubscribeDataPacket)e.DataPacket).OneStockDealDatas.Code == Code);
                    if (receiveFlag)
                    {
                        // The highlight count is the size of this push batch, not the total
                        // stored. A batch of 3 trades highlights the last 3 rows.
                        NewDataCount = ((ResDealSubscribeDataPacket)e.DataPacket).OneStockDealDatas.DealDatas.Count;
                    }
                    break;
                default:
                    receiveFlag = (e.DataPacket is ResOSFuturesLMEDealDataPacket && ((ResOSFuturesLMEDealDataPacket)e.DataPacket).OneStockDealDatas.Code == Code);
                    if (receiveFlag)
                    {
                        NewDataCount = ((ResOSFuturesLMEDealDataPacket)e.DataPacket).OneStockDealDatas.DealDatas.Count;
                    }
                    break;
            }

            // Control.Invoke needs a created window handle, so packets that arrive before the
            // handle exists are skipped.
            if (receiveFlag && ParentControl.IsHandleCreated)
            {
                if (ParentControl is CtrlCommon)
                {
                    QuoteControlBase.SafeDrawChart safeDrawChart = ((CtrlCommon)ParentControl).InvalidateRegion;
                    ParentControl.Invoke(safeDrawChart, this);
                    // The highlight reset is scheduled only after the redraw has been queued. A
                    // new batch therefore gets a fresh 1.2 s window, and the redraw shows the new
                    // highlight first.
                    StartTimer();
                }
            }
        }

        /// <summary>
        /// 新增数据行数
        /// </summary>
        public int NewDataCount
        {
            // Written by the receive handler and by the timer callback and read during painting.
            // No lock is taken here.
            get { return _newDataCount; }
            set { _newDataCount = value; }
        }

        /// <summary>
        /// 价格显示格式
        /// </summary>
        private string PriceFormateString
        {
            get
            {
                // Numeric format string for the price decimals of the current code. It is spliced
                // into a composite format such as "{0:F2}".
                return SecurityAttribute.GetPriceAccuracy(Code);
            }
        }

        /// <summary>
        /// 绘制表格背景
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            // Inactive panels paint nothing at all, not even the background.
            if (!Active)
            {
                return;
            }
            // The background is filled over the whole client rectangle before the head and rows
            // are drawn on top, so no rows from the previous paint remain.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            if (HasHead)
            {
                DrawHead(graphics, "分时成交");
            }
            if (Code != 0)
            {
                float divider = DrawTools.GetVolumeDivideNumByMarket(Market);
                SolidBrush brush = QuoteDrawService.BrushColorNormal;
                // The trades come from the shared data cache Dc rather than from the packet, so
                // the panel paints whatever Dc holds for this code.
                List<OneDealDataRec> data = Dc.GetDealData(Code);
                if (data != null && data.Count > 0)
                {
                    // i is the screen row and j the data index. With 50 trades and 20 visible
                    // rows, j runs from 30 to 49 while i runs from 0 to 19. With fewer trades than
                    // rows, j starts at 0 and the lower rows stay empty.
                    for (int i = 0, j = (data.Count - VisibleDataRowCount < 0 ? 0 : (data.Count - VisibleDataRowCount)); j < data.Count; i++, j++)
                    {
                        // The reference price for colouring is the previous close, re-read for
                        // every row.
                        float preclose = Dc.GetFieldDataSingle(Code, FieldIndex.SINGLE_PRECLOSE);
                        switch (Market)
                        {
                            case MarketType.SHSEF:
                            case MarketType.SZSEF:
                            case MarketType.SHSEO:
                            case MarketType.QH:
                            case MarketType.GJ:
                            case MarketType.SHSEF2:
                            case MarketType.SZSEF2:
                            case MarketType.SHSEO2:
                            case MarketType.QH2:
                            case MarketType.GJ2:
                            case MarketType.ZJS:
                            case MarketType.ZJS2:
                                // Futures, options and the other listed derivative markets colour
                                // prices against the settlement price rather than the previous
                                // close.
                                preclose = Dc.GetFieldDataSingle(Code, FieldIndex.SINGLE_SETTPRICE);
                                break;
                        }
                        // The time column takes the left quarter of the panel width. Each row's
                        // top is ContentRectangle.Y plus i row heights.
                        RectangleF rectTime = new RectangleF(new PointF(ContentRectangle.X, ContentRectangle.Y + i * RowDynamicHeight), new SizeF(0.25f * Width, RowDynamicHeight));
                        // A row is highlighted when it is among the last NewDataCount trades. With
                        // 50 trades and NewDataCount 3, indices 47 to 49 are highlighted.
                        if (j >= data.Count - NewDataCount)
                        {
                            graphics.FillRectangle(QuoteDrawService.BrushDarkBlueBackground, new RectangleF(rectTime.X, rectTime.Y, ContentRectangle.Width, RowDynamicHeight));
                        }
                        // A dashed separator marks a change of minute between consecutive trades.
                        // Because it compares with data[j-1], the first visible row can also get
                        // one when the trade before the window was in another minute.
                        if ((j > 0) && data[j].Mint != data[j - 1].Mint)
                        {
                            // The separator is skipped at the top edge of the first row, where it
                            // would double the content border.
                            if (Convert.ToInt32(rectTime.Y) != ContentRectangle.Y)
                            {
                                graphics.DrawLine(QuoteDrawService.PenQuoteBorderDashColor, rectTime.X, rectTime.Y, rectTime.X + ContentRectangle.Width, rectTime.Y);
                            }
                        }
                        // Hours and minutes are zero-padded to two digits, so 9 and 5 give
                        // "09:05".
                        DrawTools.DrawNumber(graphics, data[j].Hour.ToString("D2") + ":" + data[j].Mint.ToString("D2"), QuoteDrawService.BrushColorNormal.Color, rectTime, QuoteDrawService.StringFormat_VCenter_HLeft);
                        switch (Market)
                        {
                            case MarketType.SHALev1: case MarketType.SHALev2: case MarketType.SZALev1: case MarketType.SZALev2:
                            case MarketType.SHSEK:
                            case MarketType.SZSEK:
                            case MarketType.HGT:
                            case MarketType.JYS:
                            case MarketType.HKEX:
                            case MarketType.USSTOCK:
                            case MarketType.FOREX:
                            case MarketType.GOLD:
                                // Up, down or unchanged colour is chosen against the reference
                                // price, not against the previous trade.
                                if (data[j].Price > preclose)
                                {
                                    brush = QuoteDrawService.BrushColorUp;
                                }
                                else if (data[j].Price < preclose)
                                {
                                    brush = QuoteDrawService.BrushColorDown;
                                }
                                else
                                {
                                    brush = QuoteDrawService.BrushColorSame;
                                }
                                // In this layout the price fills the left 65% of the row, minus 2
                                // px, right-aligned over the time text. Volume takes the remaining
                                // 35%.
                                RectangleF recttime = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * RowDynamicHeight, ContentRectangle.Width * 0.65f - 2, RowDynamicHeight);
                                string strTime = string.Format("{0:" + PriceFormateString + "}", data[j].Price);
                                DrawTools.DrawNumber(graphics, strTime, brush.Color, recttime, QuoteDrawService.StringFormat_VCenter_HRight);
                                // The arrow compares with the previous stored trade. It is drawn 3
                                // px right of the price cell and 4 px down, and no arrow appears
                                // when the price is unchanged or for the first record.
                                if (j - 1 >= 0)
                                {
                                    // NearestNeighbor with a half-pixel offset draws the small
                                    // arrow bitmaps without smoothing. Both settings are restored
                                    // to Bilinear/Default straight after, so later drawing is not
                                    // affected.
                                    graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                                    graphics.PixelOffsetMode = PixelOffsetMode.Half;
                                    if (data[j].Price > data[j - 1].Price)
                                    {
                                        graphics.DrawImage(Dc.PriceUpImg, new RectangleF(recttime.X + recttime.Width + 3, recttime.Y + 4, Dc.PriceUpImg.Width, Dc.PriceUpImg.Height));
                                    }
                                    else if (data[j].Price < data[j - 1].Price)
                                    {
                                        graphics.DrawImage(Dc.PriceDownImg, new RectangleF(recttime.X + recttime.Width + 3, recttime.Y + 4, Dc.PriceDownImg.Width, Dc.PriceDownImg.Height));
                                    }
                                    graphics.InterpolationMode = InterpolationMode.Bilinear;
                                    graphics.PixelOffsetMode = PixelOffsetMode.Default;
                                }
                                // Trades with Flag 4 show no volume. Flag 1 is coloured down, and
                                // every other flag value is coloured up.
                                if (data[j].Flag != 4)
                                {
                                    switch (data[j].Flag)
                                    {
                                        case 1:
                                            brush = QuoteDrawService.BrushColorDown;
                                            break;
                                        default:
                                            brush = QuoteDrawService.BrushColorUp;
                                            break;
                                    }
                                    recttime = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + i * RowDynamicHeight, ContentRectangle.Width * 0.35f, RowDynamicHeight);
                                    // The volume is divided by the market-dependent divisor and
                                    // shown without decimals. Volume 12345 with divisor 100 shows
                                    // "123".
                                    DrawTools.DrawNumber(graphics, (data[j].Volume / divider).ToString("F0"), brush.Color, recttime, QuoteDrawService.StringFormat_VCenter_HRight);
                                }
                                break;
                            //采用同一种处理方式
                            case MarketType.SHSEF:
                            case MarketType.SZSEF:
                            case MarketType.SHSEO:
                            case MarketType.QH:
                            case MarketType.GJ:
                            case MarketType.SHSEF2:
                            case MarketType.SZSEF2:
                            case MarketType.SHSEO2:
                            case MarketType.QH2:
                            case MarketType.GJ2:
                            case MarketType.ZJS:
                            case MarketType.ZJS2:
                                // These markets share DrawData, which uses the same 65/35 layout
                                // as the branch above, with preclose already replaced by the
                                // settlement price.
                                DrawData(graphics, data, j, preclose, i, divider);
                                break;
                            default:
                                if (data[j].Price > preclose)
                                {
                                    brush = QuoteDrawService.BrushColorUp;
                                }
                                else if (data[j].Price < preclose)
                                {
                                    brush = QuoteDrawService.BrushColorDown;
                                }
                                else
                                {
                                    brush = QuoteDrawService.BrushColorSame;
                                }
                                // recttime and strTime were declared in an earlier case section.
                                // Switch sections share one scope, so this section assigns them
                                // again rather than declaring them.
                                recttime = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * RowDynamicHeight, ContentRectangle.Width / 2f - 2, RowDynamicHeight);
                                strTime = string.Format("{0:" + PriceFormateString + "}", data[j].Price);
                                DrawTools.DrawNumber(graphics, strTime, brush.Color, recttime, QuoteDrawService.StringFormat_VCenter_HRight);
                                if (j - 1 >= 0)
                                {
                                    graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                                    graphics.PixelOffsetMode = PixelOffsetMode.Half;
                                    if (data[j].Price > data[j - 1].Price)
                                    {
                                        graphics.DrawImage(Dc.PriceUpImg, new RectangleF(recttime.X + recttime.Width + 3, recttime.Y + 4, Dc.PriceUpImg.Width, Dc.PriceUpImg.Height));
                                    }
                                    else if (data[j].Price < data[j - 1].Price)
                                    {
                                        graphics.DrawImage(Dc.PriceDownImg, new RectangleF(recttime.X + recttime.Width + 3, recttime.Y + 4, Dc.PriceDownImg.Width, Dc.PriceDownImg.Height));
                                    }
                                    graphics.InterpolationMode = InterpolationMode.Bilinear;
                                    graphics.PixelOffsetMode = PixelOffsetMode.Default;
                                }
                                if (data[j].Flag != 4)
                                {
                                    switch (data[j].Flag)
                                    {
                                        case 1:
                                            brush = QuoteDrawService.BrushColorDown;
                                            break;
                                        default:
                                            brush = QuoteDrawService.BrushColorUp;
                                            break;
                                    }
                                    recttime = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.5f, ContentRectangle.Y + i * RowDynamicHeight, ContentRectangle.Width * 0.3f, RowDynamicHeight);
                                    DrawTools.DrawNumber(graphics, (data[j].Volume / divider).ToString("F0"), brush.Color, recttime, QuoteDrawService.StringFormat_VCenter_HRight);
                                    // The trade count is always drawn in the unchanged colour,
                                    // whatever the direction of the trade.
                                    brush = QuoteDrawService.BrushColorSame;
                                    recttime = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.8f, ContentRectangle.Y + i * RowDynamicHeight, ContentRectangle.Width * 0.2f, RowDynamicHeight);
                                    DrawTools.DrawNumber(graphics, data[j].TradeNum.ToString(), brush.Color, recttime, QuoteDrawService.StringFormat_VCenter_HRight);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 绘制数据现价(保留小数位)和成交量
        /// </summary>
        /// <param name="graphics">画布</param>
        /// <param name="data">数据</param>
        /// <param name="j">索引位</param>
        /// <param name="preclose">昨日收盘价</param>
        /// <param name="i">索引位</param>
        /// <param name="divider">成交量除数</param>
        private void DrawData(Graphics graphics, List<OneDealDataRec> data, int j, float preclose, int i, float divider)
        {
            // Does the same work as the first market branch of DrawBackground for one row. i
            // selects the screen row and j the data record, and j-1 must be a valid index whenever
            // j > 0.
            SolidBrush brush;//画刷，用于处理涨跌时的数据显示字体颜色
            if (data[j].Price > preclose)
            {
                brush = QuoteDrawService.BrushColorUp;
            }
            else if (data[j].Price < preclose)
            {
                brush = QuoteDrawService.BrushColorDown;
            }
            else
            {
                brush = QuoteDrawService.BrushColorSame;
            }
            // The price cell spans the left 65% minus 2 px. The arrow is placed just past its
            // right edge.
            RectangleF recttime = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * RowDynamicHeight, ContentRectangle.Width * 0.65f - 2, RowDynamicHeight);
            string strTime = string.Format("{0:" + PriceFormateString + "}", data[j].Price);
            DrawTools.DrawNumber(graphics, strTime, brush.Color, recttime, QuoteDrawService.StringFormat_VCenter_HRight);
            if (j - 1 >= 0)
            {
                // The arrow bitmaps are drawn unsmoothed, and the Graphics modes are restored
                // before returning.
                graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                graphics.PixelOffsetMode = PixelOffsetMode.Half;
                if (data[j].Price > data[j - 1].Price)
                {
                    graphics.DrawImage(Dc.PriceUpImg, new RectangleF(recttime.X + recttime.Width + 3, recttime.Y + 4, Dc.PriceUpImg.Width, Dc.PriceUpImg.Height));
                }
                else if (data[j].Price < data[j - 1].Price)
                {
                    graphics.DrawImage(Dc.PriceDownImg, new RectangleF(recttime.X + recttime.Width + 3, recttime.Y + 4, Dc.PriceDownImg.Width, Dc.PriceDownImg.Height));
                }
                graphics.InterpolationMode = InterpolationMode.Bilinear;
                graphics.PixelOffsetMode = PixelOffsetMode.Default;
            }
            // Flag 4 hides the volume. Flag 1 is drawn in the down colour and every other flag in
            // the up colour.
            if (data[j].Flag != 4)
            {
                switch (data[j].Flag)
                {
                    case 1:
                        brush = QuoteDrawService.BrushColorDown;
                        break;
                    default:
                        brush = QuoteDrawService.BrushColorUp;
                        break;
                }
                recttime = new RectangleF(ContentRectangle.X + ContentRectangle.Width * 0.65f, ContentRectangle.Y + i * RowDynamicHeight, ContentRectangle.Width * 0.35f, RowDynamicHeight);
                DrawTools.DrawNumber(graphics, (data[j].Volume / divider).ToString("F0"), brush.Color, recttime, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }

        /// <summary>
        /// 双击事件处理
        /// </summary>
        public override void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double-click switches a CtrlQuoteStock parent to its "fenshi" view. Any other
            // parent type ignores the double-click.
            if (ParentControl is CtrlQuoteStock)
            {
                (ParentControl as CtrlQuoteStock).CurrentControlBaseChangedStockId("fenshi", null);
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // The timer is disposed and set to null, so later StartTimer or StopTimer calls skip
            // it through their null checks.
            if (_refreshTimer != null)
            {
                _refreshTimer.Dispose();
                _refreshTimer = null;
            }
            base.Dispose();
        }
    }
}
