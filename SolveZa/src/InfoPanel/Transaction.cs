/*
 * Lists short-line strategy events as rows of time, security name and event type, coloured by
 * event type, with a 9-pixel scroll bar on the right. The list is subscribed as a push feed. On
 * each response it is reloaded from the data centre and the view scrolls to the newest rows. A
 * click stores the clicked screen row, which is highlighted when painting. A double-click adds the
 * scroll offset to that row to find the data entry and opens its trend view. The scroll position
 * `_currentIndex` is the first data index drawn, and `_mouseCurrentIndex` is a row on screen, not
 * a data index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using EmQTCP;
using DalsaVexDataCore;

namespace SolveZa.InfoPanel
{
    class Transaction : InfoPanelChartBase
    {
        /// <summary>
        /// Shared list of events read from the data centre; it is replaced, not edited, on each
        /// push.
        /// </summary>
        private VScrollContainer _vScroll;
        private List<OneShortLineDataRec> _data;

        /// <summary>
        /// Data index of the first row shown.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Screen row picked by the last click; -1 means none.
        /// </summary>
        private int _mouseCurrentIndex=-1;

        public Transaction()
            : base(false)
        {
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += VScrollPositionChanged;
            Charts.Add(_vScroll);
            _data = new List<OneShortLineDataRec>();

        }

        /// <summary>
        /// Scrolling changes only the first data index; the highlighted screen row stays where it
        /// was.
        /// </summary>
        void VScrollPositionChanged(int pos)
        {
            _currentIndex = pos;
            InvalidateRegion(this);
        }

        public override string ChartName
        {
            get { return "transaction"; }
        }
        
        int ContentWidth
        {
            get
            {
                // The 9 pixels reserved for the scroll bar are left out of the text width.
                return Width - 9; 
            }
        }

        protected int ItemHeight
        {
            // Row height is the font height rounded up, so rows never overlap.
            get { return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzChsFont8.Height)); }
        }

        public override int VisibleDataRowCount
        {
            get
            {
                // Only whole rows count; for a content height of 100 and an item height of 17, mod
                // is 15 and rows are 85/17 = 5.
                var mod = ContentRectangle.Height % ItemHeight;
                var rows = (ContentRectangle.Height - mod) / this.ItemHeight;
                // Guards a negative content height, which can occur when the panel is smaller than
                // its margins.
                if (rows < 0)
                    rows = 0;
                return rows;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 9, ClientRectangle.Y, 9, ClientRectangle.Height);
            // A resize changes the visible row count, so the scroll range is rebuilt and the view
            // jumps to the newest rows.
            ResetVscrollCount();
            InvalidateRegion(this);
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            if (this.Code == 0)
                return null;
            var ssPacket = new ReqShortLineStrategyDataPacket();
            // `IsPush` is 1, so updates keep coming after the first reply; `Count` is 0.
            ssPacket.IsPush = 1;
            ssPacket.Count = 0;
            CurrentMsgId = ssPacket.MsgId;
            return new List<DataPacket> { ssPacket };
        }

        /// <summary>
        /// The list is re-read from the data centre on every push, and the view jumps to the newest
        /// rows. The list refresh and repainting are marshalled to the UI thread with Invoke because
        /// this runs on the receive thread.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Any short-line response triggers a reload, whatever the current `Code` is.
            // `ThreadSafeCheck` must also pass.
            if (ThreadSafeCheck && e.DataPacket is ResShortLineStragedytDataPacket && ParentControl is CtrlCommon)
            {
                this.ParentControl.Invoke((MethodInvoker)delegate
                {
                    _data = Dc.GetShortLineData(Dc.UserShortLineTypes);
                    if (_data != null)
                    {
                        ResetVscrollCount();
                    }
                });
                // The repaint goes out in a second `Invoke`, after the reload above has finished.
                var invalidDelegate = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                this.ParentControl.Invoke(invalidDelegate, new object[] { this });
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            _vScroll.DrawBackground(graphics);

            // The background and scroll bar are still painted when there is no code or no list.
            if (Code == 0 || _data == null)
                return;
            var maxCount = _data.Count;
            // Draws from `_currentIndex` until the list ends or the visible rows are full,
            // whichever comes first; `shownCount` is the screen row.
            for (int i = _currentIndex, shownCount = 0; i < maxCount && shownCount < this.VisibleDataRowCount; i++, shownCount++)
            {
                //画选中的背景
                if (shownCount == _mouseCurrentIndex)
                {
                    // The highlight is placed by screen row, not by data entry, so it stays on the
                    // same on-screen row while scrolling.
                    var rect = ContentRectangle;
                    var selectRect =
                        new RectangleF(
                            new PointF(rect.X, ContentRectangle.Y + shownCount*ItemHeight),
                            new SizeF(ContentRectangle.Width - 9, ItemHeight));
                    graphics.FillRectangle(QuoteDrawService.BrushDarkBlueBackground, selectRect);
                }


                // `Time` packs hours, minutes and seconds as HHMMSS; 93005 gives hour 9, minute
                // (93005-90000)/100 = 30, second 93005-90000-3000 = 5, shown as 09:30:05.
                var hour = _data[i].Time / 10000;
                var mimute = (_data[i].Time - 10000 * hour) / 100;
                var second = _data[i].Time - 10000 * hour - 100 * mimute;
                // Text is centred vertically in its row and pushed 2 pixels down: row centre = top
                // + (shownCount+1)*ItemHeight - ItemHeight/2.
                graphics.DrawString(
                    string.Format("{0:D2}:{1:D2}:{2:D2}", hour, mimute, second),
                    QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.GetShortLineBrush(_data[i].SlType),
                    new Point(ContentRectangle.X, ContentRectangle.Y + (shownCount + 1)*ItemHeight - ItemHeight/2 + 2),
                    QuoteDrawService.StringFormat_VCenter_HLeft);
                // Name and type columns start at 35% and 70% of the content width. Both are drawn
                // only when a name is found, so a row with no name shows just the time.
                var name = Dc.GetFieldDataString(_data[i].Code, FieldIndex.CODE_NAME);
                if (!string.IsNullOrEmpty(name))
                {
                    graphics.DrawString(
                        name,
                        QuoteFontManager.CurrentQuoteFont.Font8,
                        QuoteDrawService.GetShortLineBrush(_data[i].SlType),
                        new PointF(ContentRectangle.X + 0.35f * ContentWidth,
                                      ContentRectangle.Y + (shownCount + 1) * ItemHeight - ItemHeight / 2 + 2),
                        QuoteDrawService.StringFormat_VCenter_HLeft);
                    graphics.DrawString(
                        EnumUtility.GetShortLineTypeString(_data[i].SlType),
                        QuoteFontManager.CurrentQuoteFont.Font8,
                        QuoteDrawService.GetShortLineBrush(_data[i].SlType),
                        new PointF(ContentRectangle.X + 0.7f*ContentWidth,
                                      ContentRectangle.Y + (shownCount + 1)*ItemHeight - ItemHeight/2 + 2),
                        QuoteDrawService.StringFormat_VCenter_HLeft);
                }

            }
        }

        public int CalculateMouseIndex(int x, int y)
        {
            var index = -1;
            // Clicks outside the content area, including on the scroll-bar strip, return -1.
            if (x <= ContentRectangle.X) return index;
            if (x >= (ContentRectangle.X+ContentWidth)) return index;

            if (y <= ContentRectangle.Y) return index;

            if (y >= (ContentRectangle.Y + ContentRectangle.Height)) return index;
            {
                //在区域内,可以计算出来
                index = (y - ContentRectangle.Y)/ItemHeight;
                return index;
            }
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            // Every click replaces the selection, and a click outside the list clears it to -1.
            _mouseCurrentIndex = CalculateMouseIndex(e.X, e.Y);
            InvalidateRegion(this);
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(sender, e);
            if (_mouseCurrentIndex >= 0)
            {
                // The screen row is turned into a data index by adding the scroll offset. The
                // result is checked against the list length before the entry's code is used.
                if(_data != null && _mouseCurrentIndex+_currentIndex<_data.Count)
                {
                    // Opens the trend view for the picked entry's code.
                    var url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}",
                    _data[_currentIndex + _mouseCurrentIndex].Code);
                    GotoPage(url);
                }
            }
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return _vScroll.OnMouseWheel(sender, e);
        }

        /// <summary>
        /// Sets the scroll range and then moves to the last page; with 50 entries and 5 visible
        /// rows, `_currentIndex` becomes 45 and rows 45–49 show.
        /// </summary>
        public void ResetVscrollCount()
        {
            if (_data == null) return;
            var maxCount =_data.Count;
            _vScroll.SetScrollData(VisibleDataRowCount, maxCount);
            if (maxCount > VisibleDataRowCount)
            {
                _currentIndex = maxCount - VisibleDataRowCount;
                _vScroll.SetPostion(maxCount - VisibleDataRowCount);
             }
            else
            {
                // When every entry fits on one page, drawing starts at the top.
                _currentIndex = 0;
                _vScroll.SetPostion(0);
            }
        }

        public override void Dispose()
        {
            // The references are dropped before the base class is disposed.
            _vScroll = null;
            _data = null;
            base.Dispose();
        }
    }
}
