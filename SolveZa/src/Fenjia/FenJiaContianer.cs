/*
 * Shows the price-status data for one security (the value in `Code`) through a `FenJiaPainter`,
 * with a vertical scroll container kept in step with the painter's `Pos`. `SubscribeData` sends a
 * push request and remembers its `MsgId`. `Cm_DoCMReceiveData` accepts only replies with that id,
 * reloads the painter through `SetChartData`, and asks the parent control to repaint on its own
 * thread. A code change resets scrolling to the top and reloads the data. Arrow keys, the mouse
 * wheel and scroll-bar moves all end up changing `painter.Pos` and `Vscroll` together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Service;
using SolveZa.TrendWidgetsUpdate;
using LorreNor;
using EmQTCP;

namespace SolveZa.Fenjia
{
    public class FenJiaContianer : QuoteControlBase
    {
        /// <summary>
        /// Owns the layout and drawing of the data; this control only feeds it data, sizes and the
        /// scroll offset.
        /// </summary>
        private FenJiaPainter painter;
        private VScrollContainer Vscroll;

        public FenJiaContianer()
            : base()
        {
            painter = new FenJiaPainter();
            painter.ParentContainer = this;

            Vscroll = new VScrollContainer();
            // Starts at -1 before any data; `SetChartData` clamps it to 0 with `Math.Max`.
            Vscroll.Position = -1;
            Vscroll.PositionChanged += new VScrollContainer.PositionChangedHandle(OnPositionChanged);

            Charts.Add(Vscroll);
        }

        public override void SubscribeData()
        {
            // With `Code` 0 no request is sent, and `CurrentMsgId` keeps its earlier value.
            if (Code == 0)
            {
                return;
            }

            //排队总数
            ReqPriceStatusDataPacket stokPacket = new ReqPriceStatusDataPacket();
            stokPacket.Code = Code;
            stokPacket.IsPush = true; 
            Cm.Request(stokPacket);
            // Stored so `Cm_DoCMReceiveData` can drop replies that belong to other requests.
            CurrentMsgId = stokPacket.MsgId;
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if ((e.DataPacket is ResPriceStatusDataPacket) && (e.DataPacket.MsgId == CurrentMsgId))
            {
                SetChartData();

                if (ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
                {
                    // `Invoke` needs a created window handle, hence the `IsHandleCreated` check;
                    // it runs `InvalidateRegion` on the parent's thread and waits for it.
                    SafeDrawChart loSafeDrawContainer = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                    ParentControl.Invoke(loSafeDrawContainer, this);
                }
            }
        }

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            painter.StrFormat = SecurityAttribute.GetPriceAccuracy(Code);
            // The scroll bar is reset before `SetChartData`, because that method copies its
            // position into `painter.Pos`.
            Vscroll.SetPostion(0);
            painter.Pos = 0;
            SetChartData();
            InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            SetChartRect();
            InvalidateRegion(this);
        }

        public override void SetChartData()
        {
            // Pos follows the scroll bar, so pushed updates keep the current scroll position.
            painter.Pos = Math.Max(Vscroll.Position, 0);
            painter.PriceData = Dc.GetPriceStatusData(Code);

            painter.StockName = Dc.GetFieldDataString(Code, FieldIndex.CnName);
            painter.PreClose = Dc.GetFieldDataSingle(Code, FieldIndex.PreClosePrice);

            painter.PriceDataUsing = painter.ConvertToPriceDataUsing();
			if (painter.PriceDataUsing != null)
			{
				// Passes the number of cells visible at once (`RowsCount` times `WidthTotalCount`)
				// and the number of entries. For example, 10 rows of 3 give 30 visible cells out
				// of 100 entries.
				Vscroll.SetScrollData(painter.RowsCount * painter.WidthTotalCount, painter.PriceDataUsing.Count);
			}
        }

        public override  void SetChartRect()
        {
            painter.ClientRectangle = ClientRectangle;
            // The scroll bar is a strip `VScrollToolWidth` wide at the right edge, starting below
            // the first title row.
            Vscroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - painter.VScrollToolWidth,
                                                    ClientRectangle.Y + painter.FirstTitleHeight,
                                                    painter.VScrollToolWidth,
                                                    ClientRectangle.Height - painter.FirstTitleHeight);
            // Rows and widths are recomputed before `SetScrollData`, so the visible count matches
            // the new size.
            painter.CalculateHeightAndWidth();

			if (painter.PriceDataUsing != null)
			{
				Vscroll.SetScrollData(painter.RowsCount * painter.WidthTotalCount, painter.PriceDataUsing.Count);
			}
        }

        public override void  DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            painter.PaintFanJia(graphics);
        }

        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Moving up stops at 0, so `Pos` never goes negative.
                    if (painter.Pos > 0)
                    {
                        SetPosByKeyDown(-1);
                    }
                    break;

                case Keys.Down:
                    // Moving down stops once the last page is full. With 100 entries and 30
                    // visible, `Pos` stops at 70.
                    if (painter.PriceDataUsing != null
                        && painter.Pos < painter.PriceDataUsing.Count - painter.RowsCount * painter.WidthTotalCount)
                    {
                        SetPosByKeyDown(1);
                    }
                    break;
            }

            InvalidateRegion(this);
            return false;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            Vscroll.OnMouseWheel(sender, e);
            return true;
        }

        private void OnPositionChanged(int pos)
        {
            // Reads `Vscroll.Position` directly; the `pos` argument is not used.
            painter.Pos = Vscroll.Position;
            InvalidateRegion(this);
        }

        private void SetPosByKeyDown(int step)
        {
            painter.Pos += step;
            // Mirrors the key step onto the scroll bar, so both stay at the same offset.
            Vscroll.SetPostion(painter.Pos);
        }

        public override void Dispose()
        {
            painter = null;
            if (Vscroll != null)
            {
                Vscroll.Dispose();
            }
            base.Dispose();
        }
    }
}
