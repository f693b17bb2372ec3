/*
 * Shows a live list of short-line records in three side-by-side column groups under a header row,
 * with a 15-pixel scrollbar on the right. SubscribeData asks for pushed data. Each reply is read
 * from Dc on the receiving thread, then handed to the UI thread, which swaps the list, resets the
 * scroll range and repaints. The scrollbar's position becomes _currentIndex, the first list entry
 * drawn, and records fill each column group top to bottom before moving on to the next. A click
 * stores a (row, column group) selection, which the wheel moves and a double-click turns into a
 * list index to open the stock's trend view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using SolveZa.CommonControls;
using SolveZa.Base;
using EmQTCP;
using System.Windows.Forms;

namespace SolveZa.Transactions
{
    public sealed class TransactionContainer : QuoteControlBase
    {
        private VScrollContainer _vScroll;
        private List<OneShortLineDataRec> _data;
        /// <summary>
        /// Index of the first entry on screen, written only by the scrollbar's PositionChanged
        /// handler.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Selected row among the page's data rows, 0-based below the header; -1 means none.
        /// </summary>
        private int _mouseIndex = -1;
        /// <summary>
        /// Selected column group, 0 to 2; -1 when the click was on the scrollbar strip.
        /// </summary>
        private int _mousePosition = -1;

        public TransactionContainer()
        {
            _vScroll = new VScrollContainer();
            // Starting range only; OnSizeChanged and each data reply set it again from the real
            // row count.
            _vScroll.SetScrollData(VisibleRowCount, 20);
            _vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScrollPositionChanged);
            Charts.Add(_vScroll);
            _data = new List<OneShortLineDataRec>();
        }

        void VScrollPositionChanged(int pos)
        {
            _currentIndex = pos;
            InvalidateRegion(this);
        }
        /// <summary>
        /// Rounded up from the SzChsFont8B height plus 2; e.g. 12.3 gives 15. It is read afresh
        /// each time, so it follows font changes.
        /// </summary>
        public int RowHeight
        {
            get
            {
                return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzChsFont8B.Height + 2f));
            }
        }
        /// <summary>
        /// The top row holds the column headers, so one fewer row carries data.
        /// </summary>
        public int VisibleDataRowCount
        {
            get
            {
                return VisibleRowCount -1;
            }
        }
        /// <summary>
        /// Width left of the 15-pixel scrollbar, split into three groups; e.g. width 615 gives 200,
        /// and each group has four quarter-width cells.
        /// </summary>
        float ColumeWidth
        {
            get
            {
                return (this.ClientRectangle.Width-15) /3f;
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // The scrollbar starts below the header row and fills the rest of the height, so it
            // lines up with the data rows.
            _vScroll.ClientRectangle = new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width - 15, Convert.ToInt32(this.ClientRectangle.Y + RowHeight),15, Convert.ToInt32(this.ClientRectangle.Height - RowHeight));
            // A page is all three groups' rows, matching the slice DrawBackground takes.
            _vScroll.SetScrollData(3 * VisibleDataRowCount, _data.Count);
            InvalidateRegion(this);
        }
        protected override void OnCodeChanged()
        {
            // Drawing is skipped entirely while Code is 0, so a code change needs a repaint to
            // show or hide the grid.
            base.OnCodeChanged();
            InvalidateRegion(this);
        }
        public override void SubscribeData()
        {
            // Asks for pushed updates with IsPush 1 and Count 0; replies arrive in
            // Cm_DoCMReceiveData.
            ReqShortLineStrategyDataPacket packet = new ReqShortLineStrategyDataPacket();
            packet.IsPush = 1;
            packet.Count = 0;
            Cm.Request(packet);
        }
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Control.Invoke needs a created window handle, which the condition checks. The list
            // is read here on the receiving thread, and both Invoke calls block until the UI
            // thread runs them, so the new list is in place before the repaint.
            if (e.DataPacket is ResShortLineStragedytDataPacket && ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
            {
                List<OneShortLineDataRec> data = Dc.GetShortLineData(Dc.UserShortLineTypes);
                ((CtrlCommon)ParentControl).Invoke(new Action<List<OneShortLineDataRec>>(ApplyShortLineData), new object[] { data });
                // Binds the parent's InvalidateRegion to the SafeDrawChart delegate type so it can
                // go through Invoke.
                SafeDrawChart sdc = ((CtrlCommon)ParentControl).InvalidateRegion;
                ((CtrlCommon)ParentControl).Invoke(sdc, new object[] { this });
            }
        }
        private void ApplyShortLineData(List<OneShortLineDataRec> data)
        {
            _data = data;
            // A page is three full columns, so the last position reaches the list's end;
            // e.g. 100 entries with 20 data rows give positions 0 to 40.
            _vScroll.SetScrollData(3 * VisibleDataRowCount, _data.Count);
            // Jumps to the last page; with fewer entries than a page the value is negative.
            _vScroll.Position = _data.Count - 3 * VisibleDataRowCount;
        }
        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            base.DrawBackground(graphics);
            if (this.Code != 0)
            {
                graphics.DrawString("时间", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("股票名称", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 0.25f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("即时状态", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 0.5f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("数值", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 0.75f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);

                graphics.DrawString("时间", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("股票名称", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 1.25f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("即时状态", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 1.5f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("数值", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 1.75f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);

                graphics.DrawString("时间", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 2.0f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("股票名称", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 2.25f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("即时状态", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 2.5f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString("数值", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSame, new RectangleF(this.ClientRectangle.X + ColumeWidth * 2.75f, this.ClientRectangle.Y, ColumeWidth * 0.25f, RowHeight), QuoteDrawService.StringFormat_VCenter_HCenter);
                // If the list fits in one page it is drawn whole from index 0 and the scroll
                // position is ignored.
                if (_data.Count <= 3 * (VisibleRowCount - 1))
                {
                    DrawData(graphics, _data);
                }
                else
                {
                    // Clamps the start so the slice never passes the end; e.g. 100 entries, 20
                    // data rows and _currentIndex 50 draw entries 40 to 99.
                    DrawData(graphics, _data.GetRange(Math.Min(_currentIndex, _data.Count - 3 * VisibleDataRowCount), 3 * VisibleDataRowCount));
                }
                
            }
        }
        /// <summary>
        /// Lays entries out column-major: with 20 data rows, i 0 to 19 fill group 0 and i 20 starts
        /// row 0 of group 1. Row positions add one for the header, and the selection fill is
        /// painted before the texts so they stay on top.
        /// </summary>
        void DrawData(Graphics graphics, List<OneShortLineDataRec> todrawData)
        {
            int TotalColume = 0;
            RectangleF dstRect;
            int TotalColumeRow = 0;
            for (int i = 0; i < todrawData.Count; i++)
            {
                if (TotalColumeRow == _mouseIndex && TotalColume == _mousePosition)
                {
                    switch (_mousePosition)
                    {
                        case 0:
                            Rectangle dst1 = new Rectangle(this.ClientRectangle.X, Convert.ToInt32(this.ClientRectangle.Y + (TotalColumeRow + 1) * RowHeight), Convert.ToInt32(ColumeWidth), Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorBlue, dst1);
                            graphics.DrawRectangle(QuoteDrawService.PenFrameDash, dst1);
                            break;
                        case 1:
                            Rectangle dst2 = new Rectangle(this.ClientRectangle.X + Convert.ToInt32(ColumeWidth), Convert.ToInt32(this.ClientRectangle.Y + (TotalColumeRow + 1) * RowHeight), Convert.ToInt32(ColumeWidth), Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorBlue, dst2);
                            graphics.DrawRectangle(QuoteDrawService.PenFrameDash, dst2);
                            break;
                        case 2:
                            Rectangle dst3 = new Rectangle(this.ClientRectangle.X + 2 * Convert.ToInt32(ColumeWidth), Convert.ToInt32(this.ClientRectangle.Y + (TotalColumeRow + 1) * RowHeight), Convert.ToInt32(ColumeWidth), Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorBlue, dst3);
                            graphics.DrawRectangle(QuoteDrawService.PenFrameDash, dst3);
                            break;
                    }
                    
                }
                //时间
                dstRect = new RectangleF(this.ClientRectangle.X + TotalColume * ColumeWidth, this.ClientRectangle.Y + (TotalColumeRow + 1) * RowHeight, ColumeWidth * 0.25f, RowHeight);
                // Time is an HHMMSS integer; e.g. 93512 gives hour 9, minute 35, second 12, shown
                // as 09:35:12.
                int hour = todrawData[i].Time / 10000;
                int min = (todrawData[i].Time - 10000 * hour) / 100;
                int sec = todrawData[i].Time - 10000 * hour - 100 * min;
                // Only the time is centred; the other three cells use the default top-left
                // alignment.
                graphics.DrawString(string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.GetShortLineBrush(todrawData[i].SlType), dstRect, QuoteDrawService.StringFormat_VCenter_HCenter);
                //股票名称
                dstRect = new RectangleF(this.ClientRectangle.X + TotalColume * ColumeWidth + ColumeWidth * 0.25f, this.ClientRectangle.Y + (TotalColumeRow + 1) * RowHeight, ColumeWidth * 0.25f, RowHeight);
                graphics.DrawString(Dc.GetFieldDataString(todrawData[i].Code, FieldIndex.Name), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.GetShortLineBrush(todrawData[i].SlType), dstRect);
                //即时状态
                dstRect = new RectangleF(this.ClientRectangle.X + TotalColume * ColumeWidth + ColumeWidth * 0.5f, this.ClientRectangle.Y + (TotalColumeRow + 1) * RowHeight, ColumeWidth * 0.25f, RowHeight);
                graphics.DrawString(EnumUtility.GetShortLineTypeString(todrawData[i].SlType), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.GetShortLineBrush(todrawData[i].SlType), dstRect);
                //数值
                dstRect = new RectangleF(this.ClientRectangle.X + TotalColume * ColumeWidth + ColumeWidth * 0.75f, this.ClientRectangle.Y + (TotalColumeRow + 1) * RowHeight, ColumeWidth * 0.25f, RowHeight);
                graphics.DrawString(todrawData[i].Content, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.GetShortLineBrush(todrawData[i].SlType), dstRect);
                // After the last row of a group, restart at row 0 in the next group.
                if ((i + 1) % VisibleDataRowCount == 0)
                {
                    TotalColumeRow = 0;
                    TotalColume++;
                }
                else
                    TotalColumeRow++;

            }
        }



        /// <summary>
        /// Both indices are stored even when they are -1, so a click on the header or below the
        /// data clears the row selection; the repaint happens only for a valid row.
        /// </summary>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            var key = CalculateMouseIndex(e.X, e.Y);
            _mouseIndex = key.Key;
            _mousePosition = key.Value;
            if (_mouseIndex >= 0)
            {
                InvalidateRegion(this);
            }
        }

        /// <summary>
        /// The wheel moves the selected row one step. Once it reaches row 0 or would pass the last
        /// data row it is held there and the wheel goes on to the scrollbar, so the list scrolls
        /// under a fixed selection. E.g. with 21 visible rows, wheeling down from row 19 goes to
        /// 20, back to 19, then scrolls; with no selection, wheeling down selects row 0. It always
        /// reports the wheel as handled.
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0 && _mouseIndex >0 )
            {
                _mouseIndex--;
            }
            if (e.Delta < 0 && _mouseIndex < this.VisibleRowCount - 1)
            {
                _mouseIndex++;
            }
            if (_mouseIndex > this.VisibleRowCount-2 || _mouseIndex==0)
            {
                if (_mouseIndex > 0)
                    _mouseIndex--;
                if (_mouseIndex == 0)
                    InvalidateRegion(this);
                _vScroll.OnMouseWheel(sender,e);
            }
            else
            {
                InvalidateRegion(this);
            }
            return true;
           
        }

     
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(sender, e);
            // Same column-major mapping as DrawData; e.g. _currentIndex 40, group 1, row 3 and 20
            // data rows give 40+20+3 = 63.
            int itemIndex = _currentIndex + _mousePosition * VisibleDataRowCount + _mouseIndex;
            if (_mouseIndex >= 0 && _mousePosition >= 0 && itemIndex < _data.Count)
            {
                string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", _data[itemIndex].Code);
                GotoPage(url);
            }
        }
        KeyValuePair<int, int> CalculateMouseIndex(int x, int y)
        {
            // Integer division, minus one for the header; e.g. RowHeight 15 and y 50 below the top
            // give row 2. The range check counts from _currentIndex with the row alone.
            int result = Convert.ToInt32((y - this.ClientRectangle.Y) / RowHeight) - 1;
            if (result < 0 || result + _currentIndex >= _data.Count)
                result = -1;
            // Group from integer division by a third of the width left of the scrollbar; e.g.
            // width 615 and x 450 from the left edge give 450/200 = 2, and x in the scrollbar
            // strip gives -1.
            int result2 = Convert.ToInt32(x - this.ClientRectangle.X) / ((ClientRectangle.Width - 15) / 3);
            if (x > this.ClientRectangle.X + this.ClientRectangle.Width - 15)
                result2 = -1;
            return new KeyValuePair<int, int>(result, result2);

        }


    }
}
