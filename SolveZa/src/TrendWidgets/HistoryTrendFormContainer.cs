/*
 * Shows one instrument's intraday trend for a chosen historical trade date and repaints it
 * whenever a matching data packet arrives. RequestData builds one request whose type depends on
 * whether that date is the current trade date, then records the code that incoming packets are
 * matched against. SetData is the main path. It loads the trend record for that code and date from
 * Dc into every trend chart. For past days it also overlays the previous close, high and low that
 * the parent CtrlHistoryTrendShow holds. DrawBackground then prints a header line of close,
 * change, high, low and volume from that record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SolveZa.Base;
using SolveZa.Controls;
using SolveZa.Service;

using EmQTCP;
using LorreNor;

namespace SolveZa.TrendWidgets
{
    /// <summary>
    /// 历史分时Form图容器
    /// </summary>
    public class HistoryTrendFormContainer:TrendContainer
    {
        /// <summary>
        /// 【c er】构造函数
        /// </summary>
        /// <param name="hPanelCount"></param>
        /// <param name="flagHasHTab"></param>
        /// <param name="marketType"></param>
        public HistoryTrendFormContainer(int hPanelCount, bool flagHasHTab, MarketType marketType)
            : base(hPanelCount, flagHasHTab, marketType)
        { 
        }
        #region 事件
    
         /// <summary>
         /// 【custom event handler】接收数据
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
        public override void Cm_DoCMReceiveData(object sender,CMRecvDataEventArgs e)
        {
            // Historical trend packets trigger a refresh whenever their code matches the requested
            // one, whatever the selected date.
            if (e.DataPacket is ResHisTrendDataPacket)
            {
                if ((e.DataPacket as ResHisTrendDataPacket).TrendData.Code == this.RequestCode)
                {
                    this.SetData();
                }
            }
            // Live trend, order-book and flow packets only matter when the selected date is the
            // current trade date. On a past day they are ignored, so they cannot overwrite the
            // historical view.
            if (((CtrlHistoryTrendShow)(this.ParentControl)).HistoryTradeDate == this.Dc.GetTradeDate(this.Code))
            {
                if ((e.DataPacket is ResStockTrendDataPacket && (e.DataPacket as ResStockTrendDataPacket).TrendData.Code == this.RequestCode)
                    ||
                    (e.DataPacket is ResTrendAskBidDataPacket && (e.DataPacket as ResTrendAskBidDataPacket).Code == this.RequestCode)
                    ||
                    (e.DataPacket is ResTrendInOutDiffDataPacket && (e.DataPacket as ResTrendInOutDiffDataPacket).Code == this.RequestCode)
                    )
                {
                    this.SetData();
                }
            }
            if (e.DataPacket is ResTrendOrgDataPacket && (e.DataPacket as ResTrendOrgDataPacket).TrendData.Code == this.RequestCode)
            {
                this.SetData();
            }
            // Any index-futures trend packet is checked for null trend data before its code is
            // read.
            if (e.DataPacket is ResIndexFuturesTrendDataPacket && (e.DataPacket as ResIndexFuturesTrendDataPacket).TrendData != null)
            {
                if ((e.DataPacket as ResIndexFuturesTrendDataPacket).TrendData.Code == this.RequestCode)
                {
                    this.SetData();
                }
            }
            // Detail packets from many markets also refresh the view. For the N-order Level-2
            // packet only its first code is compared, after a count check so an empty list is
            // skipped. For the index detail packet, any listed code can match.
            if ((e.DataPacket is ResStockDetailLev2DataPacket && (e.DataPacket as ResStockDetailLev2DataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResNOrderStockDetailLev2DataPacket && (e.DataPacket as ResNOrderStockDetailLev2DataPacket).Codes.Count>0 && (e.DataPacket as ResNOrderStockDetailLev2DataPacket).Codes[0] == this.RequestCode)
                        || (e.DataPacket is ResIndexFuturesDetailDataPacket && (e.DataPacket as ResIndexFuturesDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResHKDetail && (e.DataPacket as ResHKDetail).Code == this.RequestCode)
                        || (e.DataPacket is ResIndexDetailDataPacket && (e.DataPacket as ResIndexDetailDataPacket).Codes.Contains(this.RequestCode))
                        || (e.DataPacket is ResEmIndexDetailDataPacket && (e.DataPacket as ResEmIndexDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResShiborDetailDataPacket && (e.DataPacket as ResShiborDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResInterBankRepurchaseDetailDataPacket && (e.DataPacket as ResInterBankRepurchaseDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResRateSwapDetailDataPacket && (e.DataPacket as ResRateSwapDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResInterBankDetailDataPacket && (e.DataPacket as ResInterBankDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResCSIndexDetailDataPacket && (e.DataPacket as ResCSIndexDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResCSIIndexDetailDataPacket && (e.DataPacket as ResCSIIndexDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResCNIndexDetailDataPacket && (e.DataPacket as ResCNIndexDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResForexDetailDataPacket && (e.DataPacket as ResForexDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResUSStockNewDetailDataPacket && (e.DataPacket as ResUSStockNewDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResOSFuturesDetailDataPacket && (e.DataPacket as ResOSFuturesDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResGlobalIndexNewDetailDataPacket && (e.DataPacket as ResGlobalIndexNewDetailDataPacket).Code == this.RequestCode)
                        || (e.DataPacket is ResOSFuturesLMEDetailDataPacket && (e.DataPacket as ResOSFuturesLMEDetailDataPacket).Code == this.RequestCode))
            {
                this.SetData();
            }
        }

         /// <summary>
         /// 【m】重新定义数据请求
         /// </summary>
        public override void RequestData()
        {
            // RequestCode is the value the receive handler compares incoming packets against, so
            // it is moved to the newly requested Code here.
            Cm.Request(GetHistoryTrendDataRequest());
            RequestCode = Code;
        }
        
        
        #endregion
        /// <summary>
        /// 【m er】
        /// </summary>
        protected override void OnPanelSizeChanged()
        {
            // Base layout runs first so the panel rectangles read below are already recomputed.
            base.OnPanelSizeChanged();
            if (HasTopReRec)
            {
                // The top reserve strip is sized to the height of the current 10-point bold
                // Chinese font.
                TopReserveRectHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height);
            }
            // Charts are paired with panels by index. A chart beyond the last panel keeps its
            // previous rectangle.
            for (int i = 0; i < Charts.Count; i++)
            {
                if (i < HArrayPanels.Length)
                {
                    Charts[i].ClientRectangle = HArrayPanels[i];
                    Charts[i].SetChartRect();
                }
            }
            // The time axis takes a copy of ReserveRect, and only when X axes are shown.
            if (trendTime != null&&HasXAxes)
            {
                trendTime.ClientRectangle = new Rectangle(ReserveRect.X,ReserveRect.Y,ReserveRect.Width,ReserveRect.Height);
            }
        }

        /// <summary>
        /// 【m】绘制背景
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            //日期
            PointF _pointDate=PointF.Empty;



            //标题栏背景
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, trendPrice.PreYPriceHeight);

            // The header text starts at the price chart's left margin and sits 3 pixels below its
            // top edge.
            _pointDate.X=trendPrice.PreXWidth;
            _pointDate.Y = trendPrice.ClientRectangle.Y + 3;

            #region 没有数据情况
            //数据分时没有数据的时候不打任何数据
            if (trendPrice.DataCurrentDay == null || trendPrice.DataCurrentDay.MintDatas.Length <= 0)
            {//没有数据
                // With no record or no minute points, a placeholder row is drawn and the method
                // stops before any array is indexed.
                string strContent = "收盘:----  涨幅:----  最高:----  最低:----  成交量:----";
                graphics.DrawString(strContent, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, _pointDate);
                return;
            }
            #endregion
            int _posNumber = trendPrice.PreXWidth;
            string strValue = "";
            float _preClose = trendPrice.DataCurrentDay.PreClose;
            float _price = 0f;
            float _lastPrice = 0f;

            #region 价格计算
            // The close shown depends on how far the trend has reached. If LastPointIndex is
            // before the final minute slot, the price at that index is used. Otherwise the final
            // slot's price is used. For past days SetData sets LastPointIndex to the final slot,
            // so they always take the else branch.
            if (trendPrice.LastPointIndex < trendPrice.DataCurrentDay.MintDatas.Length - 1)
            {
                _lastPrice = trendPrice.DataCurrentDay.MintDatas[trendPrice.LastPointIndex].Price;
                if (_lastPrice.Equals(0f))
                {
                    // A zero price at the last point is replaced by scanning back to the nearest
                    // non-zero minute. If every earlier minute is zero, the close stays 0 and is
                    // printed as "----".
                    for (int i = trendPrice.LastPointIndex; i >= 0; i--)
                    {
                        _lastPrice = trendPrice.DataCurrentDay.MintDatas[i].Price;
                        if (!_lastPrice.Equals(0f))
                        {
                            break;
                        }
                    }
                }
                _price = _lastPrice;
            }
            else
            {
                // The final minute's price is used as it stands, with no zero fallback.
                _price = trendPrice.DataCurrentDay.MintDatas[trendPrice.DataCurrentDay.MintDatas.Length - 1].Price;
            }
            #endregion

            #region 提示框显示内容
            if (trendPrice.DataCurrentDay != null && trendPrice.DataCurrentDay.MintDatas.Length > 0)
            {
                #region 收盘
                strValue = "收盘:";
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, _pointDate);
                // Each label advances the x cursor by its measured width plus 2 pixels, and each
                // value by its width plus 4, so items flow left to right without overlap.
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width+2;
                if (_price.Equals(0f))
                {
                    strValue = "----";
                }
                else
                {
                    strValue = _price.ToString(PriceFormat);
                }
                _pointDate.X = _posNumber;
                SolidBrush _brush;
                // The colour comes from comparing with the previous close: above uses the up
                // brush, below uses the down brush, and equal or zero uses the neutral brush. The
                // change value below reuses this same brush.
                if (!_price.Equals(0f) && _price > _preClose)
                {
                    _brush = QuoteDrawService.BrushColorUp;
                }
                else if (!_price.Equals(0f) && _price < _preClose)
                {
                    _brush = QuoteDrawService.BrushColorDown;
                }
                else
                {
                    _brush = QuoteDrawService.BrushColorSame;
                }
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, _brush, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 4;
                #endregion

                #region 涨幅
                strValue = "涨幅:";
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 2;
                if (!_price.Equals(0f))
                {
                    // The change is a percentage of the previous close. For example, preClose 10
                    // and price 10.5 give (10.5-10)/10*100 = 5, printed as "5.00%".
                    float zhangfu = (_price - _preClose) / _preClose * 100;
                    strValue = zhangfu.ToString("F2") + "%";
                }
                else if (!_lastPrice.Equals(0f))
                {
                    strValue = ((_lastPrice - _preClose) / _preClose * 100).ToString("F2") + "%";
                }
                else
                {
                    strValue = "----";
                }
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, _brush, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 4;
                #endregion

                #region 最高
                strValue = "最高:";
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 2;

                // High and low are coloured against the previous close by the same rule,
                // independently of the close's colour.
                if (!trendPrice.DataCurrentDay.High.Equals(0f) && trendPrice.DataCurrentDay.High > _preClose)
                {
                    _brush = QuoteDrawService.BrushColorUp;
                }
                else if (!trendPrice.DataCurrentDay.High.Equals(0f) && trendPrice.DataCurrentDay.High < _preClose)
                {
                    _brush = QuoteDrawService.BrushColorDown;
                }
                else
                {
                    _brush = QuoteDrawService.BrushColorSame;
                }
                strValue = trendPrice.DataCurrentDay.High.ToString(PriceFormat);
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, _brush, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 4;
                #endregion

                #region  最低
                strValue = "最低:";
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 2;

                if (!trendPrice.DataCurrentDay.Low.Equals(0f) && trendPrice.DataCurrentDay.Low > _preClose)
                {
                    _brush = QuoteDrawService.BrushColorUp;
                }
                else if (!trendPrice.DataCurrentDay.Low.Equals(0f) && trendPrice.DataCurrentDay.Low < _preClose)
                {
                    _brush = QuoteDrawService.BrushColorDown;
                }
                else
                {
                    _brush = QuoteDrawService.BrushColorSame;
                }
                strValue = trendPrice.DataCurrentDay.Low.ToString(PriceFormat);
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, _brush, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 4;
                #endregion

                #region 成交量
                strValue = "成交量:";
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, _pointDate);
                _posNumber += TextRenderer.MeasureText(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 4;
                _brush = QuoteDrawService.BrushColorSame;
                long val;
                // The same index test as the price block picks the volume source. While the day is
                // still running, the live volume field from Dc is converted by market. Once the
                // last point is at the final slot, the parent control's Volume is used.
                if (trendPrice.LastPointIndex < trendPrice.DataCurrentDay.MintDatas.Length - 1)
                {
                    val = DrawTools.ConvertVolForDetailHand(Dc.GetFieldDataInt64(Code, FieldIndex.FIELD_INDEX_VOLUMN), Market);
                }
                else
                {
                    val = ((CtrlHistoryTrendShow)ParentControl).Volume;
                }
                // The volume is formatted through the price chart's number conversion before it is
                // drawn.
                strValue = trendPrice.NumberConvert(val);
                _pointDate.X = _posNumber;
                graphics.DrawString(strValue, QuoteFontManager.CurrentQuoteFont.FontArial9, _brush, _pointDate);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// 【m】绘制前景
        /// </summary>
        public override void DrawForeground(Graphics graphics)
        {
            // The Y-axis marks for price and volume are painted after the base foreground, so they
            // appear on top of it.
            base.DrawForeground(graphics);
            if (trendPrice != null)
            {
                trendPrice.PaintYMark(graphics);
            }
            if (this._trendVolume != null)
            {
                this._trendVolume.PaintYMark(graphics);
            }
        }

        #region 历史分时
        /// <summary>
        /// 【m】请求数据（重构父类）：断线重连和历史分时
        /// </summary>
        private List<DataPacket> GetHistoryTrendDataRequest()
        { 
            // Builds the request list for the selected date. lastPoint stays 0 unless trend data
            // for this code and date is already cached.
            List<DataPacket> list = new List<DataPacket>();
            int lastPoint = 0;
            //现存数据
            if (Dc.GetTrendData(Code, ((CtrlHistoryTrendShow)ParentControl).HistoryTradeDate) != null)
            {
                // A cached record supplies its RequestLastPoint, and SetData is called at once so
                // cached data shows before the response arrives.
                lastPoint = Dc.GetTrendData(Code, ((CtrlHistoryTrendShow)ParentControl).HistoryTradeDate).RequestLastPoint;
                SetData();
            }
            //当天数据，协议中有last
            if (((CtrlHistoryTrendShow)ParentControl).HistoryTradeDate == Dc.GetTradeDate(Code))
            {
                // For the current trade date, the first configured request type picks the packet,
                // and each packet carries lastPoint. Only these three types are handled.
                if (RequestTypes[0] == typeof(ReqTrendOrgDataPacket))
                {
                    ReqTrendOrgDataPacket req = new ReqTrendOrgDataPacket();
                    req.Code = Code;
                    req.Date = Dc.GetTradeDate(Code);
                    req.LastRequestPoint = lastPoint;
                    list.Add(req);
                }
                else if (RequestTypes[0] == typeof(ReqStockTrendDataPacket))
                {
                    ReqStockTrendDataPacket req = new ReqStockTrendDataPacket();
                    req.Code = Code;
                    req.Date = Dc.GetTradeDate(Code);
                    req.LastRequestPoint = lastPoint;
                    list.Add(req);
                }
                else if (RequestTypes[0] == typeof(ReqIndexFuturesTrendDataPacket))
                {
                    ReqIndexFuturesTrendDataPacket req = new ReqIndexFuturesTrendDataPacket();
                    req.Code = Code;
                    req.Date = Dc.GetTradeDate(Code);
                    // The index-futures request stores the last point as a short, so lastPoint is
                    // narrowed here.
                    req.LastRequestPoint = (short)lastPoint;
                    list.Add(req);
                }
            }
            else
            {
                //历史数据，协议中无last
                if (RequestTypes[8] == typeof(ReqHisTrendDataPacket))
                {
                    // For a past date, slot 8 of RequestTypes picks the packet. These requests
                    // carry only code and date, with no last point. If no type matches, the
                    // returned list is empty.
                    ReqHisTrendDataPacket req = new ReqHisTrendDataPacket();
                    req.Code = Code;
                    req.Date = ((CtrlHistoryTrendShow)ParentControl).HistoryTradeDate;
                    list.Add(req);
                }
                else if (RequestTypes[8] == typeof(ReqTrendOrgDataPacket))//商品历史分时
                {
                    ReqTrendOrgDataPacket req = new ReqTrendOrgDataPacket();
                    req.Code = Code;
                    req.Date = ((CtrlHistoryTrendShow)ParentControl).HistoryTradeDate;
                    list.Add(req);
                }
                else if (RequestTypes[8] == typeof(ReqTrendOrgHistoryDataPacket))//外盘期货历史分时
                {
                    ReqTrendOrgHistoryDataPacket req = new ReqTrendOrgHistoryDataPacket();
                    req.Code = Code;
                    req.Date = ((CtrlHistoryTrendShow)ParentControl).HistoryTradeDate;
                    list.Add(req);
                }
            }
            // The list holds at most one request.
            return list; ;
        }
        #endregion


        #region 类公用

        /// <summary>
        /// 【m】设置分时数据
        /// </summary>
        public void SetData()
        {
            // isToday decides whether the chart keeps the record's own previous close, high and
            // low, or takes them from the parent control.
            bool isToday = false;
            if (((CtrlHistoryTrendShow)(this.ParentControl)).HistoryTradeDate == this.Dc.GetTradeDate(this.Code))
            {
                isToday = true;
            }
            // Only charts derived from TrendChartBase receive data. Other chart kinds are left as
            // they are.
            foreach (QuoteChartBase obj in Charts)
            {
                if (obj is TrendChartBase)
                {
                    (obj as TrendChartBase).DataCurrentDay = Dc.GetTrendData(base.Code, ((CtrlHistoryTrendShow)(base.ParentControl)).HistoryTradeDate);
                    (obj as TrendChartBase).LastPointIndex = Dc.GetLastTrendPoint(Code);
                    // For a past day, the parent's previous close, high and low are written onto
                    // the record returned by Dc. LastPointIndex is set to the final minute so the
                    // whole day counts as complete. For example, 241 minute points give index 240.
                    if (!isToday && (obj as TrendChartBase).DataCurrentDay != null)
                    {
                        (obj as TrendChartBase).DataCurrentDay.PreClose = ((CtrlHistoryTrendShow)(base.ParentControl)).PreClose;
                        (obj as TrendChartBase).DataCurrentDay.High = ((CtrlHistoryTrendShow)(base.ParentControl)).High;
                        (obj as TrendChartBase).DataCurrentDay.Low = ((CtrlHistoryTrendShow)(base.ParentControl)).Low;
                        (obj as TrendChartBase).LastPointIndex = (short)((obj as TrendChartBase).DataCurrentDay.MintDatas.Length - 1);
                    }
                }
            }

            // The repaint goes through Control.Invoke, which runs InvalidateRegion on the thread
            // that owns the parent's handle. The handle check is needed because Invoke requires a
            // created handle.
            if (base.ParentControl is CtrlCommon && base.ParentControl.IsHandleCreated)
            {
                QuoteControlBase.SafeDrawChart safe = new QuoteControlBase.SafeDrawChart((base.ParentControl as CtrlCommon).InvalidateRegion);
                (base.ParentControl as CtrlCommon).Invoke(safe, this);
            }

        }
        /// <summary>
        /// 【m】清除分时数据
        /// </summary>
        public void ClearData()
        {
            // Reloads the trend charts from Dc in the same way as SetData.
            bool isToday = false;
            if (((CtrlHistoryTrendShow)(this.ParentControl)).HistoryTradeDate == this.Dc.GetTradeDate(this.Code))
            {
                isToday = true;
            }
            foreach (QuoteChartBase obj in Charts)
            {
                if (obj is TrendChartBase)
                {
                    (obj as TrendChartBase).DataCurrentDay = Dc.GetTrendData(base.Code, ((CtrlHistoryTrendShow)(base.ParentControl)).HistoryTradeDate);
                    (obj as TrendChartBase).LastPointIndex = Dc.GetLastTrendPoint(Code);
                    if (!isToday && (obj as TrendChartBase).DataCurrentDay != null)
                    {
                        (obj as TrendChartBase).DataCurrentDay.PreClose = ((CtrlHistoryTrendShow)(base.ParentControl)).PreClose;
                        (obj as TrendChartBase).DataCurrentDay.High = ((CtrlHistoryTrendShow)(base.ParentControl)).High;
                        (obj as TrendChartBase).DataCurrentDay.Low = ((CtrlHistoryTrendShow)(base.ParentControl)).Low;
                        (obj as TrendChartBase).LastPointIndex = (short)((obj as TrendChartBase).DataCurrentDay.MintDatas.Length - 1);
                    }
                }
            }
            // Unlike SetData, this repaints through the container's own InvalidateRegion on the
            // calling thread, without Invoke.
            this.InvalidateRegion(this);
        }

        #endregion
    }
}
