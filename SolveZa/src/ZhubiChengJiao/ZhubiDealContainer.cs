/*
 * Shows the tick-by-tick trades for the current Code in a paged grid with a vertical scroll bar.
 * RequestData sends one tick request and remembers its MsgId; each matching ResTickDataPacket
 * makes the control run SetChartData and then InvalidateRegion on the parent control's thread.
 * SetChartData reads the name, tick list and previous close from Dc and chooses the scroll
 * position. The page size is WidthTotalCount * RowsCount, and the last page starts at Count minus
 * that. Painter.Pos and _VScroll's position are kept in step, and _bottomFlag, _isFirstDraw and
 * _isBottom decide whether new ticks pull the view to the last page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ZhubiChengJiao;
using EmQTCP;

namespace SolveZa.ZhubiChengJiao
{
    class ZhubiDealContainer : QuoteControlBase
    {
        #region 对象
        /// <summary>
        /// Index of the first tick shown; -1 means no position has been chosen since construction
        /// or the last code change.
        /// </summary>
        private VScrollContainer _VScroll;
        private ZhubiDealPainter Painter;
        #endregion

        #region 变量
        /// <summary>
        /// Per instance, so each panel keeps its own value of this flag and _isFirstDraw; one panel
        /// scrolling does not change what another does on its next data update.
        /// </summary>
        private bool _bottomFlag = false;
        /// <summary>
        /// Set when the first data fit on one page at position 0, so that the first update which
        /// overflows the page can jump to the end once.
        /// </summary>
        private bool _isFirstDraw = false;
        /// <summary>
        /// True when the scroll position equals the scroll bar's MaxPos; it starts true so that new
        /// data may move the view to the end.
        /// </summary>
        private bool _isBottom = false;
        #endregion

        #region 构造函数
        public ZhubiDealContainer()
        {
            Painter = new ZhubiDealPainter();
            Painter.ParentContainer = this;
            _VScroll = new VScrollContainer();
            // SetChartData checks for this -1 to choose the starting position.
            _VScroll.Position = -1;
            _VScroll.PositionChanged += OnPositionChanged;
            Charts.Add(_VScroll);
            _isBottom = true;
        }
        #endregion

        #region 重载函数
        /// <summary>
        /// 画背景。
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // The painter draws first, then the scroll data is refreshed and the bar is drawn over
            // it.
            Painter.Paint(graphics);
            InitialVScrollValue();
            _VScroll.DrawBackground(graphics);
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Only replies to the latest request pass; packets carrying an older MsgId are
            // ignored.
            if (e.DataPacket is ResTickDataPacket && e.DataPacket.MsgId == CurrentMsgId)
            {
                if (ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
                {
                    // The data is set before the invalidation call so the repaint sees the new
                    // ticks; both calls are marshalled through Invoke and skipped until the
                    // parent's handle exists.
                    SafeDraw funcSetChartData = SetChartData;
                    ((CtrlCommon)ParentControl).Invoke(funcSetChartData);
                }

                if (ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
                {
                    SafeDrawChart th0 = ((CtrlCommon)ParentControl).InvalidateRegion;
                    ((CtrlCommon)ParentControl).Invoke(th0, this);
                }
            }
        }

        public override void RequestData()
        {
            // Code 0 sends nothing and leaves CurrentMsgId unchanged.
            if (Code == 0)
                return;

            List<DataPacket> pkts = AddRequestPacket();
            Cm.Request(pkts);

            // pkts[0] is the single tick packet built by AddRequestPacket; its MsgId is the filter
            // used in Cm_DoCMReceiveData.
            CurrentMsgId = pkts[0].MsgId;
        }

        public override List<DataPacket> AddRequestPacket()
        {
            List<DataPacket> pkts = new List<DataPacket>();
            ReqTickDataPacket tickPacket = new ReqTickDataPacket();
            tickPacket.Code = Code;
            tickPacket.IsPush = true;
            tickPacket.Num = 0;
            tickPacket.Flag = ReqTickFlag.TypeTradeNoLast;
            pkts.Add(tickPacket);

            return pkts;
        }

        /// <summary>
        /// 响应 Code 改变的函数。
        /// </summary>
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            Painter.StrFormat = SecurityAttribute.GetPriceAccuracy(Code);
            // Resetting both positions to -1 makes the next SetChartData pick a fresh start for
            // the new code.
            Painter.Pos = -1;
            _VScroll.SetPostion(Painter.Pos);
            // 请求的时候会设置数据，重绘
            SetChartData();
            InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The page size depends on the area, so the layout and scroll data are recomputed
            // before redrawing.
            SetChartRect();
            InvalidateRegion(this);
        }

        /// <summary>
        /// 处理鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            _VScroll.OnMouseWheel(sender, e);

            //记录滚动条在最底端的情况
            if (Painter.TickDealDatas != null && _VScroll.Position == Painter.TickDealDatas.Count - (Painter.WidthTotalCount * Painter.RowsCount))
            {
                _bottomFlag = true;
            }
            else
            {
                _bottomFlag = false;
            }
            return true;
        }

        /// <summary>
        /// 键盘按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // At the top the key is reported as not handled.
                    if (Painter.Pos > 0)
                    {
                        SetPosByKeyDown(-1);
                        InvalidateRegion(this);
                        return true;
                    }
                    return false;
                case Keys.Down:
                    // Down is allowed only while Pos is before the last page start.
                    if (Painter.TickDealDatas != null && Painter.Pos < Painter.TickDealDatas.Count - Painter.RowsCount * Painter.WidthTotalCount)
                    {
                        SetPosByKeyDown(1);
                        InvalidateRegion(this);
                        return true;
                    }
                    return false;
                case Keys.PageUp:
                    // PageUp and PageDown step by one whole page, e.g. 60 ticks with 20 rows and 3
                    // columns.
                    SetPosByKeyDown(Painter.RowsCount * Painter.WidthTotalCount * (-1));
                    InvalidateRegion(this);
                    return true;
                case Keys.PageDown:
                    SetPosByKeyDown(Painter.RowsCount * Painter.WidthTotalCount);
                    InvalidateRegion(this);
                    return true;
                default:
                    return false;
            }
        }

        public override bool OnKeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // PageUp and PageDown key-ups are reported as handled so the base does not process
                // them; other keys go to the base.
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
                default:
                    return base.OnKeyUp(sender, e);
            }
        }

        /// <summary>
        /// 响应处理Mouse Move事件函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // A mouse move re-checks whether the view sits on the last page, which also covers
            // drags on the scroll bar.
            if (Painter.TickDealDatas != null && _VScroll.Position == Painter.TickDealDatas.Count - (Painter.WidthTotalCount * Painter.RowsCount))
            {
                _bottomFlag = true;
                return;
            }

            _bottomFlag = false;
        }

        /// <summary>
        /// 从数据中心中获取逐笔成交数据。
        /// </summary>
        public override void SetChartData()
        {
            Painter.StockName = Dc.GetFieldDataString(Code, FieldIndex.STOCKNAME);
            Painter.TickDealDatas = Dc.GetTickData(Code);
            // With no data or a negative page size, the method leaves PreClose, the scroll bar and
            // the position unchanged.
            if (Painter.TickDealDatas == null || Painter.WidthTotalCount * Painter.RowsCount < 0)
            {
                return;
            }

            Painter.PreClose = Dc.GetFieldDataSingle(Code, FieldIndex.PRECLOSE);

            _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount, Painter.TickDealDatas.Count);
            //刚初始化的时候
            if (_VScroll.Position == -1)
            {
                //数据够大小，滚动至底部
                if (Painter.TickDealDatas.Count > Painter.WidthTotalCount * Painter.RowsCount)
                {
                    _VScroll.Position = Painter.TickDealDatas.Count - (Painter.WidthTotalCount * Painter.RowsCount);
                    _bottomFlag = true;
                }
                else
                {
                    _VScroll.Position = 0;
                    _isFirstDraw = true;
                    _bottomFlag = false;
                }
            }
            if (Painter.TickDealDatas.Count > Painter.WidthTotalCount * Painter.RowsCount)
            {
                //BUG#16016--第一次打开逐笔成交未停留在最新数据上
                if ((!_bottomFlag && _isFirstDraw && _VScroll.Position == 0) || _bottomFlag)
                {
                    _isFirstDraw = false;
                    if (_isBottom)
                    {
                        _VScroll.Position = Painter.TickDealDatas.Count - (Painter.WidthTotalCount * Painter.RowsCount);
                        _bottomFlag = true;
                    }
                }
            }
        }

        public override void SetChartRect()
        {
            base.SetChartRect();
            // The painter's area is inset by one pixel on the left.
            Painter.ClientRectangle = new Rectangle(ClientRectangle.X + 1
                                                    , ClientRectangle.Y
                                                    , ClientRectangle.Width - 1
                                                    , ClientRectangle.Height);
            // This must run before the scroll bar is placed, because the bar uses ScrollToolWidth,
            // TitileHeight and the new page counts.
            Painter.CalculateWidthAndCount();
            // The bar sits on the right edge, below the title row, and spans the rest of the
            // height.
            _VScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - Painter.ScrollToolWidth
                                                     , ClientRectangle.Y + Painter.TitileHeight
                                                     , Painter.ScrollToolWidth
                                                     , Painter.ClientRectangle.Height - Painter.TitileHeight);
            // The scroll data is refreshed only once ticks have been loaded.
            if (Painter.TickDealDatas != null)
            {
                _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount, Painter.TickDealDatas.Count);
            }
        }
        #endregion

        #region 析构函数
        public override void Dispose()
        {
            Painter = null;
            // The handler is removed before the reference is dropped, so the bar no longer calls
            // back into this panel.
            _VScroll.PositionChanged -= this.OnPositionChanged;
            _VScroll = null;
            base.Dispose();
        }
        #endregion

        #region 内部功能函数
        /// <summary>
        /// 初始化_VScroll的值
        /// </summary>
        private void InitialVScrollValue()
        {
            int totalLength = 0;
            if (Painter.TickDealDatas != null)
            {
                // With no tick list the total is 0, so the bar is sized for an empty list.
                totalLength = Painter.TickDealDatas.Count;
            }
            _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount, totalLength);
        }

        private void OnPositionChanged(int pos)
        {
            // This is the only place that sets _isBottom; it compares against the bar's MaxPos
            // rather than the tick count.
            Painter.Pos = pos;
            _isBottom = pos == _VScroll.MaxPos;
            // Here the bottom test uses the last page start (Count - rows*columns), as OnMouseWheel
            // and SetChartData do.
            if (Painter.TickDealDatas != null && Painter.Pos == Painter.TickDealDatas.Count - (Painter.WidthTotalCount * Painter.RowsCount))
            {
                _bottomFlag = true;
            }
            else
            {
                _bottomFlag = false;
            }
            InvalidateRegion(this);
        }

        private void SetPosByKeyDown(int step)
        {
            // Painter.Pos moves first and is then pushed to the scroll bar. The bottom test that
            // follows uses Painter.Pos after the step.
            Painter.Pos += step;
            _VScroll.SetPostion(Painter.Pos);

            if (Painter.TickDealDatas != null && Painter.Pos == Painter.TickDealDatas.Count - (Painter.WidthTotalCount * Painter.RowsCount))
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
