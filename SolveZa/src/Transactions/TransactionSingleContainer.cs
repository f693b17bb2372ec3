/*
 * Shows a scrollable list of short-line strategy records, made of a vertical scroll bar and a
 * TransactionSingleChart that both sit in Charts. When a ResShortLineStragedytDataPacket arrives,
 * the list is reloaded and the scroll range is reset so the view jumps to the last page. A repaint
 * is then run on the parent control's thread. CurrentIndex is the first visible record and
 * _mouseCurrentIndex is the clicked row within the visible page. Together they pick the record
 * whose quote page a double-click opens.
 */
using System;
using System.Collections.Generic;

using LorreNor;
using EmQTCP;
using SolveZa.CommonControls;
using SolveZa.Base;

namespace SolveZa.Transactions
{
    public sealed class TransactionSingleContainer : QuoteControlBase
    {
        private VScrollContainer _vScroll;
        private TransactionSingleChart _chart;

        /// <summary>
        /// Records handed to the chart; a null lookup result is replaced by an empty list, so
        /// reloads leave it non-null.
        /// </summary>
        private List<OneShortLineDataRec> _data;

        /// <summary>
        /// Kept equal to _data.Count after each reload and used as the scroll bar's total range.
        /// </summary>
        private int _totalDataCount;
        /// <summary>
        /// 总数据量
        /// </summary>
        private int TotalDataCount
        {
            get { return _totalDataCount; }
            set { _totalDataCount = value; }
        }

        /// <summary>
        /// Index into _data of the first visible row; changed by scrolling and reset on every
        /// reload.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// 当前是那条数据
        /// </summary>
        private int CurrentIndex
        {
            get { return _currentIndex; }
            set { _currentIndex = value; }
        }

        /// <summary>
        /// Row offset of the last click counted from the first visible row, or -1 when the click
        /// fell outside the list area; passed to DrawData on every paint.
        /// </summary>
        private int _mouseCurrentIndex = -1;



        /// <summary>
        /// Subscribing to PositionChanged is what keeps CurrentIndex in step with the scroll bar.
        /// </summary>
        public TransactionSingleContainer()
        {
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScrollPositionChanged);
            Charts.Add(_vScroll);

            _chart = new TransactionSingleChart();
            Charts.Add(_chart);

            _data = new List<OneShortLineDataRec>();
        }

        private void VScrollPositionChanged(int pos)
        {
            CurrentIndex = pos;
            InvalidateRegion(this);
        }


        /// <summary>
        /// Registers a push request with Count 0 and IsPush 1 and remembers its MsgId as
        /// CurrentMsgId.
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            ReqShortLineStrategyDataPacket reqPacket = new ReqShortLineStrategyDataPacket();
            reqPacket.Count = 0;
            reqPacket.IsPush = 1;
            (PushDataPacketList).Add(reqPacket);

            CurrentMsgId = reqPacket.MsgId;
            return PushDataPacketList;
        }



        /// <summary>
        /// 计算数据区域能显示几行
        /// </summary>
        public override int VisibleDataRowCount
        {
            get
            {
                // Rows are Font8.Height + 2 pixels tall below a 7-pixel top margin; the remainder
                // is removed so only whole rows count, e.g. height 207 and row height 14 give 200
                // % 14 = 4 and (200 - 4) / 14 = 14 rows.
                int i = (ClientRectangle.Height - 7) % (QuoteFontManager.CurrentQuoteFont.Font8.Height+2);
                return ((ClientRectangle.Height - 7 - i) / (QuoteFontManager.CurrentQuoteFont.Font8.Height+2));
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The chart is inset 7 pixels on the left and top and leaves 21 pixels on the right,
            // which covers the 12-pixel scroll bar at the right edge.
            _chart.ClientRectangle = new System.Drawing.Rectangle(ClientRectangle.X + 7, ClientRectangle.Y + 7, ClientRectangle.Width - 14 - 7, ClientRectangle.Height - 7);

            // The visible row count depends on the height, so the scroll range is reset on each
            // resize.
            _vScroll.SetScrollData(VisibleDataRowCount, TotalDataCount);
            _vScroll.ClientRectangle = new System.Drawing.Rectangle(ClientRectangle.X + ClientRectangle.Width - 12, ClientRectangle.Y, 12, ClientRectangle.Height);

            this.InvalidateRegion(this);
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResShortLineStragedytDataPacket)
            {
                // Control.Invoke needs a created handle, so the reload and repaint only happen
                // once the parent's handle exists and it is a CtrlCommon whose InvalidateRegion
                // can be called.
                if (this.ParentControl.IsHandleCreated && (this.ParentControl) is CtrlCommon)
                {
                    _data = Dc.GetShortLineData(Dc.UserShortLineTypes) ?? new List<OneShortLineDataRec>();
                    if (_data != null)
                    {
                        ResetVscrollCount();

                    }

                    SafeDrawChart safeDrawForm = new SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);

                    // Invoke runs the parent's InvalidateRegion on the thread that owns the
                    // parent's handle, passing this control as the region to redraw.
                    this.ParentControl.Invoke(safeDrawForm, new object[] { this});
                }
            }
        }

        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            _vScroll.DrawBackground(graphics);

            _chart.DrawData(_data, graphics,CurrentIndex, VisibleDataRowCount,_mouseCurrentIndex);

        }


        /// <summary>
        /// 根据鼠标的X，Y值，计算出当前鼠标 是需要我们显示数据表中的第几行
        /// </summary>
        public int CalculateMouseIndex(int x, int y)
        {
            // Integer row from the y offset below the 7-pixel margin, e.g. y 40 above
            // ClientRectangle.Y with rows of 14 gives (40 - 7) / 14 = 2; it may exceed the rows
            // holding data, which the double-click checks.
            int index = Convert.ToInt32((y - ClientRectangle.Y - 7) / (QuoteFontManager.CurrentQuoteFont.Font8.Height + 2));


            // The rightmost 14 pixels are excluded so clicks over the scroll bar area give -1 and
            // the default cursor.
            if (x > ClientRectangle.X && x < ClientRectangle.X + ClientRectangle.Width - 14 && y > ClientRectangle.Y
    && y < ClientRectangle.Y + ClientRectangle.Height)
            {

                ParentControl.Cursor = System.Windows.Forms.Cursors.Hand;

            }
            else
            {
                index = -1;
                ParentControl.Cursor = System.Windows.Forms.Cursors.Default;
            }

            return index;
        }

        public override void OnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            _mouseCurrentIndex = CalculateMouseIndex(e.X, e.Y);
            InvalidateRegion(this);
        }

        public override void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDoubleClick(sender, e);
            // The row comes from the click that precedes the double-click; -1 means that click
            // missed the list.
            if (_mouseCurrentIndex < 0)
                return;


            // The absolute record is CurrentIndex plus the clicked row, and it is used only if it
            // lies inside _data; its Code is put into a quote page address that GotoPage opens.
            if (_mouseCurrentIndex + CurrentIndex < _data.Count)
            {
                string ptr = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}",
                              _data[CurrentIndex + _mouseCurrentIndex].Code);
                this.GotoPage(ptr);
            }

        }


        public override bool OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            return _vScroll.OnMouseWheel(sender, e);
        }


        /// <summary>
        /// When there are more records than VisibleRowCount, the first visible index becomes the
        /// total minus the visible rows, so the last page shows, e.g. 50 records and 14 rows give
        /// CurrentIndex 36 showing records 36 to 49; otherwise the view starts at 0.
        /// </summary>
        public void ResetVscrollCount()
        {
            this.TotalDataCount = _data.Count;
            _vScroll.SetScrollData(VisibleDataRowCount, TotalDataCount);

            if (TotalDataCount > VisibleRowCount)
            {
                CurrentIndex = TotalDataCount - VisibleDataRowCount;
                _vScroll.SetPostion(TotalDataCount - VisibleDataRowCount);
            }
            else
            {
                CurrentIndex = 0;
                _vScroll.SetPostion(0);
            }
        }

        /// <summary>
        /// Reloads _data itself and then applies the same scroll reset as ResetVscrollCount; it
        /// requests no repaint.
        /// </summary>
        public void ResetData()
        {
            _data = Dc.GetShortLineData(Dc.UserShortLineTypes) ?? new List<OneShortLineDataRec>();
            this.TotalDataCount = _data.Count;
            _vScroll.SetScrollData(VisibleDataRowCount, TotalDataCount);

            if (TotalDataCount > VisibleRowCount)
            {
                CurrentIndex = TotalDataCount - VisibleDataRowCount;
                _vScroll.SetPostion(TotalDataCount - VisibleDataRowCount);
            }
            else
            {
                CurrentIndex = 0;
                _vScroll.SetPostion(0);
            }
        }

    }
}
