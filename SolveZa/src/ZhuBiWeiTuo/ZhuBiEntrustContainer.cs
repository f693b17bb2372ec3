/*
 * Shows a scrollable list of per-trade order detail for the current Code, fed by a push
 * subscription. Data arrives in Cm_DoCMReceiveData, is loaded into Painter by SetChartData on the
 * UI thread, and Painter paints it. One page holds WidthTotalCount * RowsCount entries, and the
 * scroll bar position, Painter.Pos and the flags _bottomFlag and _isBottom are kept in step by the
 * scroll, key and mouse handlers. When the view is on the last page, SetChartData moves it forward
 * as new rows arrive, so the newest trades stay visible.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using EmQTCP;

namespace SolveZa.ZhuBiWeiTuo
{
    public class ZhuBiEntrustContainer : QuoteControlBase
    {
        private VScrollContainer _VScroll;
        /// <summary>
        /// Does the painting and holds the layout metrics; its Pos is the index of the first entry
        /// shown.
        /// </summary>
        private ZhubiEntrustPainter Painter;
        /// <summary>
        /// Per instance, so each container keeps its own "pinned to the newest rows" state.
        /// </summary>
        private bool _bottomFlag;
        /// <summary>
        /// Set when the first data fits on one page, so the view can jump to the last page once the
        /// data grows past a page.
        /// </summary>
        private bool _isFirstDraw;
        /// <summary>
        /// True while the scroll bar is at MaxPos; SetChartData only auto-scrolls when it is set,
        /// and it starts true so a new container follows the newest rows.
        /// </summary>
        private bool _isBottom;

        public ZhuBiEntrustContainer()
        {
            Painter = new ZhubiEntrustPainter();
            Painter.ParentContainer = this;
            _VScroll = new VScrollContainer();
            // -1 means "not positioned yet"; SetChartData then picks the initial position.
            _VScroll.Position = -1;
            _VScroll.PositionChanged += OnPositionChanged;
            Charts.Add(_VScroll);
            _isBottom = true;
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // Painter paints first, then the scroll range is refreshed from the current data
            // before the scroll bar draws itself.
            Painter.Paint(graphics);
            InitialVScrollValue();
            _VScroll.DrawBackground(graphics);
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResOrderDetailDataPacket &&
                e.DataPacket.MsgId == CurrentMsgId)
            {
                if (ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
                {
                    // The data is loaded on the UI thread before the repaint below is invoked, so
                    // the paint sees the new rows.
                    SafeDraw sd = SetChartData;
                    ((CtrlCommon)this.ParentControl).Invoke(sd);
                }

                if (ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
                {
                    SafeDrawChart sd = ((CtrlCommon)this.ParentControl).InvalidateRegion;
                    ((CtrlCommon)this.ParentControl).Invoke(sd, this);
                }
            }
        }

        public override void SubscribeData()
        {
            // A Code of 0 means no security is set, so nothing is subscribed.
            if (Code == 0) return;
            List<DataPacket> packets = AddSubscribePacket();
            Cm.Request(packets);
            // Only responses carrying this MsgId are handled in Cm_DoCMReceiveData.
            CurrentMsgId = packets[0].MsgId;
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            List<DataPacket> packets = new List<DataPacket>();
            ReqOrderDetailDataPacket req = new ReqOrderDetailDataPacket();
            req.Code = Code;
            // A push request, so updates keep arriving for this Code after the first response.
            req.IsPush = true;
            req.Num = 0;
            req.Flag = ReqTickFlag.TypeTradeNoLast;
            packets.Add(req);
            return packets;
        }

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            Painter.StrFormat = SecurityAttribute.GetPriceAccuracy(Code);
            // Resetting to -1 makes SetChartData choose a fresh starting position for the new
            // code.
            Painter.Pos = -1;
            _VScroll.SetPostion(Painter.Pos);
            SetChartData();
            InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetChartRect();
            InvalidateRegion(this);
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            _VScroll.OnMouseWheel(sender, e);
            // The view counts as pinned only when the position is exactly the last page start; for
            // example 120 entries with a 40-entry page gives 80.
            if (Painter.OrderDealDatas != null &&
                _VScroll.Position == Painter.OrderDealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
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
                    // Up moves one entry back, but only when not already at the top.
                    if (Painter.Pos > 0)
                    {
                        SetPosByKeyDown(-1);
                        InvalidateRegion(this);
                        return true;
                    }
                    return false;

                case Keys.Down:
                    // Down moves one entry forward, but only while Pos is below the last page
                    // start.
                    if (Painter.OrderDealDatas != null &&
                        Painter.Pos < Painter.OrderDealDatas.Count - Painter.RowsCount * Painter.WidthTotalCount)
                    {
                        SetPosByKeyDown(1);
                        InvalidateRegion(this);
                        return true;
                    }
                    return false;

                case Keys.Next:
                    // Page Down and Page Up move by one full page and always report the key as
                    // handled.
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

        public override bool OnKeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // 屏蔽grid控件的处理，防止滚动滚动条
                case Keys.Next:
                // Also swallows the key-up of these keys so the base grid does not scroll a second
                // time.
                case Keys.Prior:
                    return true;
            }
            return base.OnKeyUp(sender, e);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // Re-checks the pinned state on each mouse move, so a drag of the scroll bar is picked
            // up too.
            if (Painter.OrderDealDatas != null &&
                _VScroll.Position == Painter.OrderDealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
            {
                _bottomFlag = true;
                return;
            }
            _bottomFlag = false;
        }

        public override void SetChartData()
        {
            Painter.StockName = Dc.GetFieldDataString(Code, FieldIndex.EM_STOCK_NAME_INDEX);
            Painter.OrderDealDatas = Dc.GetOrderDetailData(Code);
            // Stops with no data loaded, leaving the scroll range and position unchanged.
            if (Painter.OrderDealDatas == null || Painter.WidthTotalCount * Painter.RowsCount < 0)
                return;
            Painter.PreClose = Dc.GetFieldDataSingle(Code, FieldIndex.EM_PREPRICE_INDEX);
            _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount,Painter.OrderDealDatas.Count);
            if (_VScroll.Position == -1)
            {
                // On the first load, data longer than a page starts at the last page and pinned;
                // otherwise it starts at the top with _isFirstDraw set.
                if (Painter.OrderDealDatas.Count > Painter.WidthTotalCount * Painter.RowsCount)
                {
                    _VScroll.Position = Painter.OrderDealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount;
                    _bottomFlag = true;
                }
                else
                {
                    _VScroll.Position = 0;
                    _isFirstDraw = true;
                    _bottomFlag = false;
                }
            }
            if (Painter.OrderDealDatas.Count > Painter.WidthTotalCount * Painter.RowsCount)
            {
                // For example, with a 40-entry page, data growing from 30 to 45 while at position
                // 0 after the first draw, and _isBottom set, moves the position to 5.
                if ((!_bottomFlag && _isFirstDraw && _VScroll.Position == 0) || _bottomFlag)
                {
                    _isFirstDraw = false;
                    if (_isBottom)
                    {
                        _VScroll.Position = Painter.OrderDealDatas.Count - Painter.WidthTotalCount*Painter.RowsCount;
                        _bottomFlag = true;
                    }
                }
            }
        }

        public override void SetChartRect()
        {
            base.SetChartRect();
            // Inset by one pixel on the left, while keeping the full height.
            Painter.ClientRectangle = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y, ClientRectangle.Width - 1,
                                                    ClientRectangle.Height);
            Painter.CalculateWidthAndCount();
            // The scroll bar sits along the right edge, below the title area, with the width
            // Painter reports.
            _VScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - Painter.ScrollToolWidth,
                                                     ClientRectangle.Y + Painter.TitileHeight,
                                                     Painter.ScrollToolWidth,
                                                     Painter.ClientRectangle.Height - Painter.TitileHeight);
            if (Painter.OrderDealDatas != null)
            {
                _VScroll.SetScrollData(Painter.WidthTotalCount*Painter.RowsCount, Painter.OrderDealDatas.Count);
            }
        }

        public override void Dispose()
        {
            // 图表资源
            Painter = null;
            // Unhooked before the scroll bar reference is dropped, so the handler no longer points
            // at this container.
            _VScroll.PositionChanged -= OnPositionChanged;
            _VScroll = null;
            base.Dispose();
        }

        private void InitialVScrollValue()
        {
            // With no data the total is 0, giving an empty scroll range.
            int count = 0;
            if (Painter.OrderDealDatas != null)
            {
                count = Painter.OrderDealDatas.Count;
            }
            _VScroll.SetScrollData(Painter.WidthTotalCount * Painter.RowsCount,count);
        }

        private void OnPositionChanged(int pos)
        {
            Painter.Pos = pos;
            // _isBottom follows the scroll bar's own maximum, while _bottomFlag below is derived
            // from the data count and page size.
            if (pos == _VScroll.MaxPos)
            {
                _isBottom = true;
            }
            else
            {
                _isBottom = false;
            }
            if (Painter.OrderDealDatas != null && Painter.Pos == Painter.OrderDealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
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
            // Moves Painter.Pos first and then pushes it to the scroll bar, so both hold the same
            // position before the pinned state is recomputed.
            Painter.Pos += step;
            _VScroll.SetPostion(Painter.Pos);
            if (Painter.OrderDealDatas != null && Painter.Pos == Painter.OrderDealDatas.Count - Painter.WidthTotalCount * Painter.RowsCount)
            {
                _bottomFlag = true;
            }
            else
            {
                _bottomFlag = false;
            }
        }
    }
}
