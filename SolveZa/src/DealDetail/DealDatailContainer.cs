/*
 * Shows the trade-by-trade deal list for one security, with a vertical scrollbar, and keeps it
 * pinned to the newest page while the user stays at the bottom. RequestData sends a one-off
 * snapshot request for the current code and remembers that code. SubscribeData sends a push
 * subscription chosen by market. Matching packets from Cm_DoCMReceiveData are marshalled to the UI
 * thread, where SetChartData pulls the rows from Dc into Painter and repositions the scrollbar.
 * Painter.Pos, _VScroll.Position and the two bottom flags are kept in step by the scroll, key and
 * mouse handlers, which all use the same test for the last page: record count minus one page of
 * WidthTotalCount × RowsCount cells.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using EmQTCP;
using SolveZa.CommonControls;

namespace SolveZa.DealDetail
{
    //成交明细容器
    public class DealDatailContainer : QuoteControlBase
    {
        #region 成员变量

        /// <summary>
        /// Child scrollbar chart whose Position is the index of the first visible record. The value
        /// -1 means not yet positioned, and SetChartData treats it as a first load.
        /// </summary>
        private VScrollContainer _VScroll;
        DealDetailPainter Painter;
        /// <summary>
        /// Per instance, so each container keeps its own "scrolled to the last page" flag and
        /// first-draw flag.
        /// </summary>
        private bool _bottomFlag;
        /// <summary>
        /// Set when the first load fits on one page at position 0, so that the first time the data
        /// grows past one page SetChartData may still jump to the bottom once.
        /// </summary>
        private bool _isFirstDraw;
        /// <summary>
        /// The code that RequestData last sent a request for. Packets carrying any other code are
        /// ignored on receipt.
        /// </summary>
        private int RequestCode;
        /// <summary>
        /// Set only by OnPositionChanged to whether the position equals the scrollbar's MaxPos. It
        /// gates the auto-follow jump in SetChartData and starts true, so a fresh view follows new
        /// data.
        /// </summary>
        private bool _isBottom;
        /// <summary>
        /// Markets that get a fourth column (笔数) in OnMarketChanged.
        /// </summary>
        public List<MarketType> level2Type;
        #endregion

        #region 构造函数
        public DealDatailContainer()
            : base()
        {
            Painter = new DealDetailPainter();
            Painter.ParentContainer = this;

            _VScroll = new VScrollContainer();
            // -1 makes the next SetChartData choose the start position itself.
            _VScroll.Position = -1;
            // Removed again in Dispose before the scrollbar is dropped.
            _VScroll.PositionChanged += OnPositionChanged;
            this.Charts.Add(_VScroll);

            level2Type = new List<MarketType>(6);
            level2Type.Add(MarketType.SZL2);
            level2Type.Add(MarketType.HOCBOND);
            level2Type.Add(MarketType.OSFuturesLme);
            level2Type.Add(MarketType.OSFuturesExchangeMetals);
            level2Type.Add(MarketType.SZNonTransactionCloseType);
            level2Type.Add(MarketType.BeiJingTransactionCloseType);

            _isBottom = true;
        }

        #endregion
        #region 事件

        //绘制
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            Painter.Paint(graphics);

            // The scroll range is rebuilt from the current record count on every paint, so rows
            // that arrived since the last update are reflected before the scrollbar is drawn. A
            // null list gives a count of 0.
            InitialVScrollValue();
            _VScroll.DrawBackground(graphics);
        }

        //数据通信
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Only deal packets whose code equals RequestCode are handled. The rows are loaded
            // first and the region is repainted second, both through Control.Invoke, so they run
            // on the UI thread and the receiving thread waits for each one. Nothing happens if the
            // parent is not a CtrlCommon or has no window handle yet.
            if (((e.DataPacket is ResDealSubscribeDataPacket) && ((e.DataPacket as ResDealSubscribeDataPacket).OneStockDealDatas.Code == this.RequestCode))
                || ((e.DataPacket is ResDealRequestDataPacket) && ((e.DataPacket as ResDealRequestDataPacket).OneStockDealDatas.Code == this.RequestCode)
                || ((e.DataPacket is ResDealRequestDataPacket) && ((e.DataPacket as ResDealRequestDataPacket).OneStockDealDatas.Code == this.RequestCode)
                || ((e.DataPacket is ResOSFuturesLMEDealDataPacket) && ((e.DataPacket as ResOSFuturesLMEDealDataPacket).OneStockDealDatas.Code == this.RequestCode)))))
            {
                if ((ParentControl is CtrlCommon) && ParentControl.IsHandleCreated)
                {
                    SafeDraw sdr = new SafeDraw(SetChartData);
                    ((CtrlCommon)ParentControl).Invoke(sdr);
                }

                if ((ParentControl is CtrlCommon) && ParentControl.IsHandleCreated)
                {
                    SafeDrawChart cb = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                    ((CtrlCommon)ParentControl).Invoke(cb, new object[] { this });
                }
            }
        }

        //数据请求
        public override void RequestData()
        {
            // Code 0 stands for no security selected: nothing is sent and RequestCode keeps its
            // old value.
            if (this.Code == 0)
            {
                return;
            }

            List<DataPacket> requestPacket = AddRequestPacket();

            Cm.Request(requestPacket);
            // Recorded so that Cm_DoCMReceiveData accepts responses for this code only.
            RequestCode = this.Code;
        }

        //添加请求数据包
        public override List<DataPacket> AddRequestPacket()
        {
            List<DataPacket> subscribePacket = new List<DataPacket>();
            MarketType market = Market;
            // A single snapshot request carrying the code and the trade date that Dc reports for
            // it.
            ReqDealRequestDataPacket rddrdp = new ReqDealRequestDataPacket();
            rddrdp.Code = this.Code;
            rddrdp.Date = Dc.GetTradeDate(this.Code);
            subscribePacket.Add(rddrdp);
            return subscribePacket;
        }

        //数据订阅
        public override void SubscribeData()
        {
            if (this.Code == 0)
            {
                return;
            }
            Cm.Request(AddSubscribePacket());
        }

        //添加订阅数据包
        public override List<DataPacket> AddSubscribePacket()
        {
            List<DataPacket> subscribePacket = new List<DataPacket>();
            // The packet depends on the market. WHOLEA and DQ get a time-based push starting at
            // the open of the market's first trend session. The listed overseas and futures
            // markets get an LME-style deal packet. WHTE, SZOption, QH, the two index markets and
            // any unlisted market get an empty list.
            switch (Market)
            {
                case MarketType.WHOLEA://沪深A
                case MarketType.DQ://大取
                    {
                        ReqDealSubscribeDataPacket dealthsp = new ReqDealSubscribeDataPacket();
                        dealthsp.Code = this.Code;
                        dealthsp.PushType = (int)SubscribeType.Time;
                        // Takes the first session from the market's time table, so that table must
                        // have at least one entry.
                        dealthsp.Optional = TimeUtilities.GetMarketTime(Market).TrendTimeList[0].Open;
                        subscribePacket.Add(dealthsp);
                    }
                    break;
                case MarketType.LME://伦敦金属期货交易所
                case MarketType.COMEXBase://美国COMEX有色金属现货
                case MarketType.OSFuturesExchange://美国期货
                case MarketType.OSFuturesExchangeOil://美国原油期货
                case MarketType.OSFuturesExchangeCattle://美国牲畜期货
                case MarketType.OSFuturesExchangeGrain://美国谷物期货
                case MarketType.OSFuturesExchangeSoft://美国软商品期货
                case MarketType.NYMEXBase://纽约商品期货交易所
                case MarketType.WTIBase://WTI原油现货
                case MarketType.IPE://欧线原油期货
                case MarketType.IPEBase://欧线原油现货
                case MarketType.WorldSpotUnit://亚盘现货单位
                case MarketType.OSDTransaction:
                case MarketType.OSIndexTransaction:
                case MarketType.JPXG://日经交易所
                case MarketType.JPX://日经交易所
                case MarketType.OSDPreciousMetalFutures:
                case MarketType.OSDMajorMarketIndexofFuturesinChina:
                case MarketType.OSIMajorMarketIndexofFuturesinChina:
                case MarketType.OSTN:
                case MarketType.WorldIndex://世界指数
                case MarketType.HONGKONGFuturesExchange://香港期货交易所
                case MarketType.SZNH://深圳能化
                case MarketType.OtherCloseType://其他报价方式
                    {
                        ReqOSFuturesLMEDealDataPacket rdopdp = new ReqOSFuturesLMEDealDataPacket();
                        rdopdp.Code = this.Code;
                        rdopdp.Date = Dc.GetTradeDate(this.Code);
                        rdopdp.Count = 0;
                        subscribePacket.Add(rdopdp);
                    }
                    break;
                case MarketType.WHTE://外汇 添加订阅
                    break;
                case MarketType.SZOption://期权 无成交明细
                    break;
                case MarketType.QH://期货 添加订阅
                    break;
                case MarketType.GQZSSH://上海A股指数
                    break;
                case MarketType.GQZSSZ://深圳A股指数
                    break;
            }
            return subscribePacket;
        }
        #endregion
        #region 常用方法
        /// <summary>
        /// A new code resets the price format and sets Pos and the scrollbar to -1. SetChartData
        /// then treats the new code as a first load and lands on the last page when the rows exceed
        /// one page.
        /// </summary>
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            Painter.StrFormat = SecurityAttribute.GetPriceAccuracy(this.Code);
            Painter.Pos = -1;
            _VScroll.SetPostion(Painter.Pos);

            SetChartData();
            InvalidateRegion(this);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            SetChartRect();
            InvalidateRegion(this);
        }

        protected override void OnMarketChanged()
        {
            base.OnMarketChanged();

            // Fields and FieldCount are changed together, so the painter's column count always
            // matches the header list.
            if (level2Type.Contains(Market))
            {
                Painter.Fields = new string[] { "时间", "成交价", "手数", "笔数" };
            }
            else
            {
                Painter.Fields = new string[] { "时间", "成交价", "手数" };
            }
            Painter.FieldCount = Painter.Fields.Length;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            _VScroll.OnMouseWheel(sender, e);

            // Example: 250 records with 10 rows × 2 columns gives a page of 20, so only position
            // 230 counts as the bottom.
            if (Painter.DealDatas != null && _VScroll.Position == Painter.DealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
            {
                _bottomFlag = true;
            }
            else
            {
                _bottomFlag = false;
            }
            return true;
        }

        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Up stops at the first record.
                    if (Painter.Pos <= 0)
                    {
                        break;
                    }
                    SetPosByKeyDown(-1);
                    InvalidateRegion(this);
                    return true;
                case Keys.Down:
                    // Down stops once the last page starts at Pos (230 in the example above), and
                    // does nothing while there is no data.
                    if (Painter.DealDatas == null || Painter.Pos >= Painter.DealDatas.Count - Painter.RowsCount * Painter.WidthTotalCount)
                    {
                        break;
                    }

                    SetPosByKeyDown(1);
                    InvalidateRegion(this);
                    return true;
                case Keys.Next:
                    // Page Down and Page Up move by one full page of cells, for example 10 rows ×
                    // 2 columns = 20 records. These two keys do no bounds check here.
                    SetPosByKeyDown(Painter.RowsCount * Painter.WidthTotalCount);
                    InvalidateRegion(this);
                    return true;
                case Keys.Prior:
                    SetPosByKeyDown(Painter.RowsCount * Painter.WidthTotalCount * -1);
                    InvalidateRegion(this);
                    return true;

            }
            return false;
        }

        //屏蔽上下翻页按键事件
        public override bool OnKeyUp(System.Object sender, KeyEventArgs e)
        {
            // Page Up and Page Down are reported as handled on key-up as well, so the base class
            // never sees them. Every other key falls through to the base handler.
            switch (e.KeyCode)
            {
                case Keys.Prior:
                case Keys.Next:
                    return true;
                default:
                    return base.OnKeyUp(sender, e);
            }
        }

        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Mouse buttons go only to the scrollbar; the base handler is not called.
            _VScroll.OnMouseDown(sender, e);
        }

        public override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _VScroll.OnMouseUp(sender, e);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            // Runs the same last-page test as the wheel handler after the base handling, so the
            // flag follows any position change made while the mouse moves.
            if (Painter.DealDatas != null && _VScroll.Position == Painter.DealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
            {
                _bottomFlag = true;
            }
            else
            {
                _bottomFlag = false;
            }
            return;
        }

        public override void SetChartData()
        {
            // Reloads the name and rows from Dc on every update, then picks the reference price
            // and adjusts the scroll position.
            Painter.StockName = Dc.GetFieldDataString(this.Code, FieldIndex.CNName);//股票名称
            Painter.DealDatas = this.Dc.GetDealData(this.Code);

            // With no rows the method returns before any scrollbar change, so the previous range
            // and position stay as they were.
            if (Painter.DealDatas == null || Painter.WidthTotalCount * Painter.RowsCount < 0)
            {
                //空数据
                return;
            }

            // The listed markets compare prices against the previous close (YClosePrice). Every
            // other market uses the previous settlement price (PreCPrice).
            switch (Market)
            {
                case MarketType.HQ: //沪A
                case MarketType.LME:
                case MarketType.COMEXBase:
                case MarketType.OSFuturesExchange:
                case MarketType.OSFuturesExchangeOil:
                case MarketType.OSFuturesExchangeCattle:
                case MarketType.OSFuturesExchangeGrain:
                case MarketType.OSFuturesExchangeSoft:
                case MarketType.NYMEXBase:
                case MarketType.WHTE:

                case MarketType.OSDTransaction://日本实时期货
                case MarketType.OSIndexTransaction:
                case MarketType.OSDPreciousMetalFutures://贵金属期货

                case MarketType.OSDMajorMarketIndexofFuturesinChina:
                case MarketType.OSIMajorMarketIndexofFuturesinChina://外盘期指
                case MarketType.OSTN://海外股票
                case MarketType.WorldIndex:
                case MarketType.HONGKONGFuturesExchange:
                    {
                        Painter.PreClose = Dc.GetFieldDataSingle(Code, FieldIndex.YClosePrice); //昨收
                    }
                    break;
                default:
                    {
                        Painter.PreClose = Dc.GetFieldDataSingle(Code, FieldIndex.PreCPrice); //昨结
                    }
                    break;
            }

            _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount, Painter.DealDatas.Count);
            // First load example with a page of 20: 250 rows puts the position at 230 and marks
            // the bottom, while 15 rows puts it at 0 and marks a first draw instead.
            if (_VScroll.Position == -1)
            {
                if (Painter.DealDatas.Count > Painter.WidthTotalCount * Painter.RowsCount)
                {
                    _VScroll.Position = Painter.DealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount;

                    _bottomFlag = true;
                }
                else
                {
                    _VScroll.Position = 0;
                    _isFirstDraw = true;

                    _bottomFlag = false;
                }
            }

            // Auto-follow only applies once the rows exceed one page, and only when the view was
            // at the bottom or is still on a first draw at 0. It moves the view to the new last
            // page only if _isBottom holds. Example: at 230 of 250, growth to 260 moves the view
            // to 240. _isFirstDraw is cleared even when _isBottom blocks the move.
            if (Painter.DealDatas.Count > Painter.WidthTotalCount * Painter.RowsCount)
            {
                if ((!_bottomFlag && _isFirstDraw && _VScroll.Position == 0) || _bottomFlag == true)
                {
                    _isFirstDraw = false;
                    if (_isBottom)
                    {
                        _VScroll.Position = Painter.DealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount;
                        _bottomFlag = true;
                    }
                }
            }
        }

        public override void SetChartRect()
        {
            base.SetChartRect();
            // The painter is inset 1 px on the left and must compute its rows and columns before
            // the scrollbar is placed. The scrollbar sits at the right edge below the title, and
            // its page size is reapplied from the new layout.
            Painter.ClientRectangle = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height);
            Painter.CalculateWidthAndCount();
            _VScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - Painter.ScrollToolWidth, ClientRectangle.Y + Painter.TitileHeight, Painter.ScrollToolWidth, Painter.ClientRectangle.Height - Painter.TitileHeight);
            if (Painter.DealDatas != null)
            {
                _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount, Painter.DealDatas.Count);
            }
        }

        public override void Dispose()
        {
            // Unsubscribes before dropping the scrollbar so it no longer calls back into this
            // container.
            _VScroll.PositionChanged -= OnPositionChanged;
            _VScroll = null;
            this.Painter = null;
            base.Dispose();
        }

        #endregion
        #region 私有方法
        void InitialVScrollValue()
        {
            int count = 0;
            if (Painter.DealDatas != null)
            {
                count = Painter.DealDatas.Count;
            }
            _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount, count);
        }

        void OnPositionChanged(int pos)
        {
            Painter.Pos = pos;
            // Two separate notions of bottom are kept: _isBottom compares against the scrollbar's
            // MaxPos, while _bottomFlag uses the record count minus one page.
            _isBottom = pos == _VScroll.MaxPos;

            // The bottom check here uses count minus one page, the same as the check in the mouse
            // handlers.
            if (Painter.DealDatas != null && Painter.Pos == Painter.DealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
            {
                _bottomFlag = true;
            }
            else
            {
                _bottomFlag = false;
            }

            InvalidateRegion(this);
        }
        void SetPosByKeyDown(int step)
        {
            // The painter's position moves first and is then pushed to the scrollbar. Afterwards
            // the bottom flag is recomputed with the shared last-page test.
            Painter.Pos += step;
            _VScroll.SetPostion(Painter.Pos);
            if (Painter.DealDatas != null && Painter.Pos == Painter.DealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
            {
                _bottomFlag = true;
            }
            else
            {
                _bottomFlag = false;
            }
        }
        #endregion
    }
}
