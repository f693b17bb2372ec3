/*
 * Shows the sell and buy order queues side by side, each with its own vertical scroll container.
 * The sell chart and its scroll bar take the left half, and the buy chart and its scroll bar take
 * the right half. A mouse wheel over a chart is passed to its scroll container. A position change
 * stores the first row index for that side and repaints. Incoming order queue packets reset the
 * scroll ranges and trigger a repaint on the parent control's thread. DrawBackground passes the
 * stored indices to the charts. The market decides whether DrawChart or DrawChart2 renders them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using DalsaVexDataCore;

namespace SolveZa.OrderQueue
{
    public sealed class OrderQueueContainer : QuoteControlBase
    {
        private readonly OrderQueueChart _sellOrder;
        private readonly OrderQueueChart _buyOrder;
        
        private readonly VScrollContainer _sellvScroll;
        private readonly VScrollContainer _buyvScroll;

        /// <summary>
        /// These are the first visible row per side. They are set only by the scroll handlers and
        /// by OnCodeChanged's reset, and DrawBackground reads them.
        /// </summary>
        private int _sellCurrentIndex = 0;
        private int _buyCurrentIndex = 0;
        
        /// <summary>
        /// Code is read here to build the charts. OnCodeChanged later passes any new code to them.
        /// </summary>
        public OrderQueueContainer ()
        {
            _sellOrder = new OrderQueueChart(Code, false);
            _buyOrder = new OrderQueueChart(Code, true);

            _sellvScroll = new VScrollContainer();
            _sellvScroll.SetScrollData(_buyOrder.VisibleRowCount - 1, _buyOrder.LayoutRowCount);
            _sellvScroll.PositionChanged += SellvScrollPositionChanged;

            _buyvScroll = new VScrollContainer();
            _buyvScroll.SetScrollData(_sellOrder.VisibleRowCount - 1, _sellOrder.LayoutRowCount);
            _buyvScroll.PositionChanged += BuyvScrollPositionChanged;

            _sellOrder.MouseWheelEvent += _sellOrder_MouseWheelEvent;
            _buyOrder.MouseWheelEvent += _buyOrder_MouseWheelEvent;

            Charts.Add(_buyOrder);
            Charts.Add(_sellOrder);
            Charts.Add(_buyvScroll);
            Charts.Add(_sellvScroll);
        }

        /// <summary>
        /// Returns whatever the scroll container reports for the wheel event.
        /// </summary>
        private bool _buyOrder_MouseWheelEvent(object sender, MouseEventArgs args)
        {
            return _buyvScroll.OnMouseWheel(sender, args);
        }

        private bool _sellOrder_MouseWheelEvent(object sender, MouseEventArgs args)
        {
            return _sellvScroll.OnMouseWheel(sender, args);
        }

        private void BuyvScrollPositionChanged(int pos)
        {
            _buyCurrentIndex = pos;
            InvalidateRegion(this);
        }

        private void SellvScrollPositionChanged(int pos)
        {
            _sellCurrentIndex = pos;
            InvalidateRegion(this);
        }

        /// <summary>
        /// The scroll bars start this far below the top of the client area.
        /// </summary>
        public int RowHeight
        {
            get { return base.RowHeight + 2; }
        }

        /// <summary>
        /// Both scroll positions go back to 0 so a new code starts at its first rows.
        /// </summary>
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            _buyOrder.Code = Code;
            _sellOrder.Code = Code;

            _buyvScroll.Position = 0;
            _sellvScroll.Position = 0;

            InvalidateRegion(this);
        }
        
        /// <summary>
        /// Requests order queue data for the current Code; the reply arrives through
        /// Cm_DoCMReceiveData.
        /// </summary>
        public override void SubscribeData()
        {
            var reqOrder = new ReqOrderQueueDataPacket();
            reqOrder.Code = Code;
            Cm.Request(reqOrder);
        }

        /// <summary>
        /// Example with X 0 and width 400: the sell chart spans 0 to 186, then its 12 px scroll
        /// bar. The buy chart starts at 200 and is 188 wide, and its scroll bar is at 388.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            _sellvScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width / 2 - 14, Convert.ToInt32(ClientRectangle.Y + RowHeight), 12, Convert.ToInt32(ClientRectangle.Height - RowHeight));
            _sellOrder.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width / 2 - 14, ClientRectangle.Height);

            _buyvScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12, Convert.ToInt32(ClientRectangle.Y + RowHeight), 12, Convert.ToInt32(ClientRectangle.Height - RowHeight));
            _buyOrder.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width / 2, ClientRectangle.Y, ClientRectangle.Width / 2 - 12, ClientRectangle.Height);
        }

        /// <summary>
        /// Only these two packet types are handled. The work is skipped until the parent's handle
        /// exists and the parent is a CtrlCommon.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResOrderQueueDataPacket
                || e.DataPacket is ResNOrderStockDetailLev2DataPacket)
            {
                if (ParentControl.IsHandleCreated && (ParentControl is CtrlCommon))
                {
                    var rd = Dc.GetOrderQueueData(Code, false);
                    // A scroll range is refreshed only when data exists for that side.
                    if (rd != null)
                    {
                        _sellvScroll.SetScrollData(_buyOrder.VisibleRowCount - 1, _buyOrder.LayoutRowCount);
                    }
                    var rs = Dc.GetOrderQueueData(Code, true);
                    if (rs != null)
                    {
                        _buyvScroll.SetScrollData(_sellOrder.VisibleRowCount - 1, _sellOrder.LayoutRowCount);
                    }

                    // Invoke runs InvalidateRegion on the thread that owns the parent control's
                    // handle and waits for it to finish.
                    var sd = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                    ((CtrlCommon)ParentControl).Invoke(sd, this);
                }
            }
        }

        /// <summary>
        /// The content area begins 2 pixels below the top of the client area.
        /// </summary>
        public int ContentY
        {
            get
            {
                return ClientRectangle.Y + 2;
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);

            // With Code 0 only the base background is drawn.
            if (Code == 0) return;

            // The listed markets use DrawChart. Every other market uses DrawChart2, with buy drawn
            // before sell.
            switch (Market)
            {
                case MarketType.Shenz:
                case MarketType.Shanghai:
                case MarketType.ShGz:
                case MarketType.ShangFu:
                case MarketType.ShangZheng:
                case MarketType.ShenZhen:
                case MarketType.ShenGzhai:
                case MarketType.ZhShGzhai:
                    _sellOrder.DrawChart(graphics, Dc.GetOrderQueueData(Code, true), _sellCurrentIndex, true, Code);
                    _buyOrder.DrawChart(graphics, Dc.GetOrderQueueData(Code, false), _buyCurrentIndex, false, Code);
                    break;
                default:
                    _buyOrder.DrawChart2(graphics, Dc.GetOrderQueueData(Code, false), _buyCurrentIndex, false, Code);
                    _sellOrder.DrawChart2(graphics, Dc.GetOrderQueueData(Code, true), _sellCurrentIndex, true, Code);
                    break;
            }

            // A vertical divider is drawn one pixel left of the horizontal centre.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.X + ClientRectangle.Width / 2 - 1, ClientRectangle.Y, ClientRectangle.X + ClientRectangle.Width / 2 - 1, ClientRectangle.Y + ClientRectangle.Height);
        }

        /// <summary>
        /// Wheel scrolling is handled by the charts' own wheel events, so this adds nothing to the
        /// base behaviour.
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return base.OnMouseWheel(sender, e);
        }
    }
}
