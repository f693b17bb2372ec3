/*
 * Shows a scrollable list of price-status rows for the current security code, with a 9-pixel
 * vertical scroll bar beside it. Subscription asks for the price-status data of `Code`. When a
 * matching response arrives, the row count is reloaded from the data centre and the scroll range
 * is updated. The panel is then repainted through the parent control's UI thread. The scroll
 * position becomes the first row index passed to the chart's `DrawData`, which paints
 * `VisibleDataRowCount` rows from there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using EmQTCP;

namespace SolveZa.InfoPanel
{
    class FenJiaContainer : QuoteControlBase
    {
        /// <summary>
        /// Draws the rows; this panel only chooses which slice is shown and where.
        /// </summary>
        private FenJia _fenJiaChart;
        private VScrollContainer _vScroll;
        /// <summary>
        /// Number of price-status rows last read from the data centre. It is 0 until the first
        /// matching response.
        /// </summary>
        private int _totalDataCount;
        /// <summary>
        /// Index of the first visible row, driven only by the scroll bar.
        /// </summary>
        private int _currentIndex;

        public FenJiaContainer()
        {
            TotalDataCount = 0;
            CurrentIndex = 0;
            _fenJiaChart = new FenJia();
            _fenJiaChart.ParentControl = ParentControl;
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += VScrollPositionChanged;

            Charts.Add(_fenJiaChart);
            Charts.Add(_vScroll);
        }

        private int TotalDataCount
        {
            get
            {
                return _totalDataCount;
            }
            set
            {
                _totalDataCount = value;
            }
        }
        private int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                _currentIndex = value;
            }
        }

        /// <summary>
        /// The new scroll position becomes the first drawn row, and the whole panel is repainted.
        /// </summary>
        private void VScrollPositionChanged(int pos)
        {
            CurrentIndex = pos;
            InvalidateRegion(this);
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            // No subscription is made while no code is set.
            if (this.Code == 0)
                return null;
            var ssPacket = new ReqPriceStatusDataPacket();
            ssPacket.Code = this.Code;
            // Records the request id so responses can be tied to this control.
            CurrentMsgId = ssPacket.MsgId;
            return new List<DataPacket> { ssPacket };
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The chart takes the full height minus a 9-pixel strip on the right, which the scroll
            // bar fills; for a width of 200, the chart gets 191 and the bar starts at X+191.
            _fenJiaChart.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 9, ClientRectangle.Height);
            _vScroll.SetScrollData(VisibleDataRowCount, TotalDataCount);
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 9, ClientRectangle.Y, 9, ClientRectangle.Height);
            InvalidateRegion(this);
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Acts only on a price-status response for this control's own code, and only when the
            // parent window handle exists and can accept `Invoke`.
            if (e.DataPacket is ResPriceStatusDataPacket && ((ResPriceStatusDataPacket)(e.DataPacket)).PriceStatusData.Code == Code && ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
            {
                var data = Dc.GetPriceStatusData(Code);
                if (null != data)
                {
                    // The range is rebuilt from the row count whenever the data centre holds data
                    // for the code; if it holds none, the old count and range stay.
                    TotalDataCount = data.PriceStatusList.Count;
                    _vScroll.SetScrollData(VisibleDataRowCount, TotalDataCount);
                }

                // This runs on the receive thread, so the repaint is marshalled to the UI thread
                // through the parent.
                var invalidDelegate = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ParentControl.Invoke(invalidDelegate, new object[] { this });
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            // Painting order is background, then rows, then scroll bar, so the bar stays on top.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            _fenJiaChart.DrawData(graphics, CurrentIndex, VisibleDataRowCount);
            _vScroll.DrawBackground(graphics);
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return _vScroll.OnMouseWheel(sender, e);
        }

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            // A new code starts at the top. `TotalDataCount` still holds the previous code's count
            // until its first response arrives.
            _vScroll.SetPostion(0);
            _vScroll.SetScrollData(VisibleDataRowCount, TotalDataCount);
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click opens the full stock view of the fenjia type for the current code.
            string url = string.Format("EM://quoteloader?view=quotestockview&type=fenjia&code={0}", Code);
            GotoPage(url);
        }

        public override void Dispose()
        {
            if (_vScroll != null)
            {
                _vScroll.Dispose();
                // Fields are set to null after disposal so a second `Dispose` call skips them.
                _vScroll = null;
            }
            if (_fenJiaChart != null)
            {
                _fenJiaChart.Dispose();
                _fenJiaChart = null;
            }
            base.Dispose();
        }
    }
}
