/*
 * Shows a scrollable list of deal records for the current code: this class draws the header row,
 * IfTickDetail draws the rows, and a 12-pixel scroll container sits on the right. When the code
 * changes or a matching deal packet arrives, the list is reloaded from Dc and ResetVscrollCount
 * recomputes the scroll range and the start index. The scroll container's PositionChanged event
 * feeds back into _currentIndex and _isBottom. _isBottom keeps the view on the newest records
 * while the user stays at the end. The market picks one of two request packet types, and the
 * receive handler accepts only the matching response type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.InfoPanel
{
    internal class IfTickDetailContainer : InfoPanelChartBase
    {
        #region 私有成员

        /// <summary>
        /// 成交明细组件
        /// </summary>
        private IfTickDetail _tickDetail;

        /// <summary>
        /// 滚动条
        /// </summary>
        private SolveZa.CommonControls.VScrollContainer _vScroll;

        /// <summary>
        /// 数据
        /// </summary>
        private List<LorreNor.OneDealDataRec> _data;

        /// <summary>
        /// 当前起始索引
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// 总数据量
        /// </summary>
        private int _totalRecords;

        /// <summary>
        /// 是否贴近底部
        /// </summary>
        private bool _isBottom; // 默认贴近底部
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public IfTickDetailContainer()
        {
            #region 初始化子图
            _tickDetail = new IfTickDetail();
            _tickDetail.ParentControl = ParentControl;

            _vScroll = new SolveZa.CommonControls.VScrollContainer();
            // Scrolling by drag or wheel reaches the class only through this handler, which is the
            // only place _isBottom can become false.
            _vScroll.PositionChanged += new CommonControls.VScrollContainer.PositionChangedHandle(ScrollContainerPositionChanged);
            #endregion

            #region 添加子图
            this.Charts.Add(_tickDetail);
            this.Charts.Add(_vScroll);
            #endregion

            _data = new List<LorreNor.OneDealDataRec>(0);
            // Starting at the bottom makes the first load show the last page of records.
            _isBottom = true;
        }

        #endregion

        #region 私有函数
        private void ScrollContainerPositionChanged(int pos)
        {
            // _isBottom is true only when the position equals MaxPos, so any scroll upward stops
            // auto-follow until the user scrolls back to the end.
            _currentIndex = pos;
            _isBottom = (pos == _vScroll.MaxPos);
            this.InvalidateRegion(this);
        }
        #endregion

        #region 公共属性
        public override string ChartName
        {
            get { return "iftickdetailcontainer"; }
        }
        #endregion

        #region 公共函数：override
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            // The list is replaced first so ResetVscrollCount sizes the scroll bar for the new
            // code's records.
            _data = Dc.GetDealData(Code);
            ResetVscrollCount();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The rows area leaves 13 pixels on the right for the 12-pixel scroll bar plus a gap
            // and is one RowHeight shorter. The scroll bar starts below the header row. For
            // example, with a client rectangle of 200×300 and RowHeight 20, the bar sits at X+188,
            // Y+20 and measures 12×280.
            _tickDetail.ClientRectangle = new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y, this.ContentRectangle.Width - 13, this.ContentRectangle.Height - this.RowHeight);
            _vScroll.ClientRectangle = new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width - 12, this.ClientRectangle.Y + this.RowHeight, 12, this.ClientRectangle.Height - this.RowHeight);

            // A new height can change VisibleDataRowCount, so the scroll range and start index are
            // recomputed.
            ResetVscrollCount();

            this.InvalidateRegion(this);
        }

        public override List<LorreNor.DataPacket> AddSubscribePacket()
        {
            // Code 0 means no instrument is set, and null is returned rather than an empty list.
            if (Code == 0)
            {
                return null;
            }
            var packetList = new List<LorreNor.DataPacket>(0);
            switch (Market)
            {
                case LorreNor.MarketType.FuturesLME:
                case LorreNor.MarketType.FuturesShanghai:
                case LorreNor.MarketType.FuturesZhengzhou:
                case LorreNor.MarketType.FuturesDalian:
                case LorreNor.MarketType.FuturesZhongjin:
                case LorreNor.MarketType.FuturesShanghaiGold:
                case LorreNor.MarketType.FuturesShanghaiEnergy:
                case LorreNor.MarketType.ForeignFuturesCBOT:
                case LorreNor.MarketType.ForeignFuturesCNYMEX:
                case LorreNor.MarketType.ForeignFuturesNYMEX:
                case LorreNor.MarketType.ForeignFuturesCOMEX:
                case LorreNor.MarketType.ForeignFuturesEUREX:
                case LorreNor.MarketType.ForeignFuturesICE:
                case LorreNor.MarketType.ForeignFuturesLIFFE:
                case LorreNor.MarketType.ForeignFuturesLSE:
                case LorreNor.MarketType.ForeignFuturesAMEX:
                case LorreNor.MarketType.ForeignFuturesOTC:
                    // Every futures and foreign-futures market uses this request. The response
                    // check in Cm_DoCMReceiveData lists the same markets and must be kept in step
                    // with this one.
                    LorreNor.ReqOSFuturesLMEDealDataPacket packet = new LorreNor.ReqOSFuturesLMEDealDataPacket();
                    packet.Code = Code;
                    CurrentMsgId = packet.MsgId;
                    packetList.Add(packet);
                    break;
                default:
                    LorreNor.ReqDealSubscribeDataPacket packet1 = new LorreNor.ReqDealSubscribeDataPacket();
                    packet1.Code = Code;
                    packet1.Optional = 91500;
                    packet1.PushType = 1;
                    packetList.Add(packet1);
                    CurrentMsgId = packet1.MsgId;
                    break;
            }

            return packetList;
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            bool updateFlag = false;
            switch (Market)
            {
                case LorreNor.MarketType.FuturesLME:
                case LorreNor.MarketType.FuturesShanghai:
                case LorreNor.MarketType.FuturesZhengzhou:
                case LorreNor.MarketType.FuturesDalian:
                case LorreNor.MarketType.FuturesZhongjin:
                case LorreNor.MarketType.FuturesShanghaiGold:
                case LorreNor.MarketType.FuturesShanghaiEnergy:
                case LorreNor.MarketType.ForeignFuturesCBOT:
                case LorreNor.MarketType.ForeignFuturesCNYMEX:
                case LorreNor.MarketType.ForeignFuturesNYMEX:
                case LorreNor.MarketType.ForeignFuturesCOMEX:
                case LorreNor.MarketType.ForeignFuturesEUREX:
                case LorreNor.MarketType.ForeignFuturesICE:
                case LorreNor.MarketType.ForeignFuturesLIFFE:
                case LorreNor.MarketType.ForeignFuturesLSE:
                case LorreNor.MarketType.ForeignFuturesAMEX:
                case LorreNor.MarketType.ForeignFuturesOTC:
                    // A packet counts only if it is the response type paired with this market's
                    // request and carries the current code. All other packets are ignored.
                    updateFlag = (e.DataPacket is LorreNor.ResOSFuturesLMEDealDataPacket) && (((LorreNor.ResOSFuturesLMEDealDataPacket)e.DataPacket).OneStockDealDatas.Code == Code);
                    break;
                default:
                    updateFlag = (e.DataPacket is LorreNor.ResDealSubscribeDataPacket) && (((LorreNor.ResDealSubscribeDataPacket)e.DataPacket).OneStockDealDatas.Code == Code);
                    break;
            }

            // Invoke runs the delegate on the control's UI thread, so _data and the scroll state
            // are changed there rather than on the receiving thread. Repainting follows in a
            // second Invoke.
            if (updateFlag && ParentControl is SolveZa.Base.CtrlCommon)
            {
                this.ParentControl.Invoke(new MethodInvoker(delegate
                {
                    _data = Dc.GetDealData(Code);
                    ResetVscrollCount();
                }));
                SolveZa.Base.QuoteControlBase.SafeDrawChart invalidate = new Base.QuoteControlBase.SafeDrawChart(((SolveZa.Base.CtrlCommon)ParentControl).InvalidateRegion);
                this.ParentControl.Invoke(invalidate, new object[] { this });
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(LorreNor.QuoteDrawService.BrushColorBackGround, ClientRectangle);

            DrawHead(graphics);
            
            // partWidth excludes the scroll bar. The time and nature labels span the full width,
            // left and right. The price and 平 labels span 25% to 80% of the width, and 现 and 开
            // span 50% to 70%. For example, with partWidth 200, the price rectangle starts at X+50
            // and is 110 wide, and the 现/开 rectangle starts at X+100 and is 40 wide.
            float partWidth = ContentRectangle.Width - 13;
            graphics.DrawString("时间", LorreNor.QuoteFontManager.CurrentQuoteFont.Font10, LorreNor.QuoteDrawService.BrushColorName, new RectangleF(ContentRectangle.X, HeadRectangle.Y + 2, partWidth, HeadRectangle.Height), LorreNor.QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("性质", LorreNor.QuoteFontManager.CurrentQuoteFont.Font10, LorreNor.QuoteDrawService.BrushColorName, new RectangleF(ContentRectangle.X, HeadRectangle.Y + 2, partWidth, HeadRectangle.Height), LorreNor.QuoteDrawService.StringFormat_VCenter_HRight);

            RectangleF rect = new RectangleF(ContentRectangle.X + 0.25f * partWidth, HeadRectangle.Y + 2, partWidth * 0.55f, this.RowHeight);
            graphics.DrawString("价格", LorreNor.QuoteFontManager.CurrentQuoteFont.Font10, LorreNor.QuoteDrawService.BrushColorName, rect, LorreNor.QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("平", LorreNor.QuoteFontManager.CurrentQuoteFont.Font10, LorreNor.QuoteDrawService.BrushColorName, rect, LorreNor.QuoteDrawService.StringFormat_VCenter_HRight);

            rect = new RectangleF(ContentRectangle.X + 0.5f * partWidth, HeadRectangle.Y + 2, partWidth * 0.2f, this.RowHeight);
            graphics.DrawString("现", LorreNor.QuoteFontManager.CurrentQuoteFont.Font10, LorreNor.QuoteDrawService.BrushColorName, rect, LorreNor.QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString("开", LorreNor.QuoteFontManager.CurrentQuoteFont.Font10, LorreNor.QuoteDrawService.BrushColorName, rect, LorreNor.QuoteDrawService.StringFormat_VCenter_HRight);

            // Rows are drawn from _currentIndex, with at most VisibleDataRowCount of them.
            _tickDetail.DrawData(graphics, _data, _currentIndex, VisibleDataRowCount);

            // The scroll bar is drawn after the rows so that it appears over them.
            _vScroll.DrawBackground(graphics);
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel is delegated to the scroll container, whose resulting PositionChanged
            // updates the start index.
            return this._vScroll.OnMouseWheel(sender, e);
        }
        #endregion

        #region 公共函数：override之外
        /// <summary>
        /// With null data, the range equals the visible count, so there is nothing to scroll. With
        /// more records than rows, the start index jumps to the last page only when _isBottom is
        /// set; otherwise the user's position is kept. For example, with 50 records and 20 visible
        /// rows, the index becomes 30. With fewer records than rows, everything is shown from index
        /// 0.
        /// </summary>
        public void ResetVscrollCount()
        {
            if (_data == null)
            {
                _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
                return;
            }

            _totalRecords = _data.Count;
            _vScroll.SetScrollData(VisibleDataRowCount, _totalRecords);

            if (_totalRecords > VisibleDataRowCount)
            {
                if (_isBottom)
                {
                    _currentIndex = _totalRecords - VisibleDataRowCount;
                    _vScroll.SetPostion(_totalRecords - VisibleDataRowCount);
                }
            }
            else
            {
                // 没有滚动条，都显示出来。
                _currentIndex = 0;
                _vScroll.SetPostion(0);
            }
        }

        /// <summary>
        /// The children and data are set to null before base.Dispose, so the container must not be
        /// drawn, resized or fed data afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (_tickDetail != null)
            {
                _tickDetail.Dispose();
                _tickDetail = null;
            }
            if (_vScroll != null)
            {
                _vScroll.Dispose();
                _vScroll = null;
            }
            _data = null;

            base.Dispose();
        }
        #endregion
    }
}
