/*
 * Shows a scrollable list of news titles, each with a bullet dot and an HH:MM publish time on the
 * right, and opens a title's web content when it is clicked. A 15-second timer, started and
 * stopped through StartWorkThread and StopWorkThread, calls RequestData. When the matching
 * response arrives, the list is re-read from Dc, the scroll range is reset and a redraw is sent to
 * the parent control's UI thread. _isOnTop records whether the view sits at row 0; if so, each
 * refresh jumps back to the top, and once the user scrolls away the position is kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using System.Timers;
using EmQTCP;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Service;
using DalsaVexDataCore;
using DalsaVexDataIO;

namespace SolveZa.FullView
{
    /// <summary>
    /// 24H资讯。
    /// </summary>
    class News24HContainer : QuoteControlBase
    {
        /// <summary>
        /// 滚动条
        /// </summary>
        private VScrollContainer _vScroll;
        
        /// <summary>
        /// 起始位置。
        /// </summary>
        private int _startIndex;

        /// <summary>
        /// 总数据量。
        /// </summary>
        private int _totalRecords;

        /// <summary>
        /// 最新数据集。
        /// </summary>
        private List<OneNews24HOrgDataRec> _data;

        /// <summary>
        /// 定时更新数据的定时器。
        /// </summary>
        private System.Timers.Timer _requestTimer;

        /// <summary>
        /// 是否由定时下载请求
        /// </summary>
        private bool _isTimerRequest;

        /// <summary>
        /// 调整当前资讯绘制模式是跟随模式还是 滚动模式。如果当前是跟随模式，当有新资讯时，自动跟随第一行数显示最新资讯
        /// </summary>
        private bool _isOnTop;

        /// <summary>
        /// 鼠标所在行。
        /// </summary>
        private int _mouseIndex = -1;

        public News24HContainer()
        {
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScroll_PositionChanged);
            Charts.Add(_vScroll);


            // Interval is 15000 ms and AutoReset makes it repeat; the timer stays stopped until
            // StartWorkThread is called.
            _requestTimer = new System.Timers.Timer(15000);
            _requestTimer.AutoReset = true;
            _requestTimer.Elapsed += new ElapsedEventHandler(RequestTimer_Elapsed);
            // Starts in following mode so the first data set is shown from row 0.
            _isOnTop = true;
        }

        private void VScroll_PositionChanged(int pos)
        {
            // Position 0 turns following mode back on; any other position freezes the view, so
            // ResetVscrollCount keeps it on later refreshes.
            _startIndex = pos;
            _isOnTop = pos == 0 ? true : false;
            this.InvalidateRegion(this);
        }

        private void RequestTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, not the UI thread. The flag is set only around
            // this call so that RequestData adds the last-record date and time for timer requests
            // alone; a direct call sends a request without them.
            _isTimerRequest = true;
            RequestData();
            _isTimerRequest = false;
        }

        /// <summary>
        /// 行高。
        /// </summary>
        public new int RowHeight
        {
            // Adds 3 px of spacing to the base row height. It is declared with new, so code
            // reaching RowHeight through the base type still gets the base value, while the layout
            // and hit testing in this class use the taller one.
            get { return base.RowHeight + 3; }
        }

        /// <summary>
        /// 可视区行数。
        /// </summary>
        public override int VisibleDataRowCount
        {
            get
            {
                if (ClientRectangle.Height <= 0)
                {
                    return 0;
                }

                // Counts only whole rows: a height of 100 with RowHeight 23 leaves remainder 8,
                // giving (100 - 8) / 23 = 4 rows.
                int remainder = ClientRectangle.Height % RowHeight;

                return (ClientRectangle.Height - remainder) / RowHeight;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Docks a 9-px-wide scroll bar to the right edge, one pixel shorter than the control.
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.Right - 9, ClientRectangle.Y, 9, ClientRectangle.Height - 1);
            // The visible row count depends on the height, so the scroll range is recomputed
            // before the redraw.
            ResetVscrollCount();
            base.OnSizeChanged(e);
            this.InvalidateRegion(this);
        }

        public override void RequestData()
        {
            ReqNews24HOrgDataPacket reqPacket = new ReqNews24HOrgDataPacket();

            // For timer requests the cache in Dc is read first, and the publish date and time of
            // its first record go into the request; with an empty cache they stay unset.
            if (_isTimerRequest)
            {
                _data = Dc.GetNews24HOrgData();
                if (_data != null && _data.Count > 0)
                {
                    reqPacket.LastDate = _data[0].PublishDate;
                    reqPacket.LastTime = _data[0].PublishTime;
                }
            }

            // Caps the response at 500 records.
            reqPacket.MaxCount = 500;

            Cm.Request(reqPacket);
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Other packet types are ignored. The list is taken from Dc, not from the packet, and
            // the redraw only proceeds while the parent has a live handle and is a CtrlCommon.
            if (e.DataPacket is ResNews24HOrgDataPacket)
            {
                if (ParentControl.IsHandleCreated && !ParentControl.IsDisposed && ParentControl is SolveZa.Base.CtrlCommon)
                {
                    _data = Dc.GetNews24HOrgData();

                    ResetVscrollCount();

                    QuoteControlBase.SafeDrawChart refreshChart = ((SolveZa.Base.CtrlCommon)ParentControl).InvalidateRegion;
                    // Invoke runs InvalidateRegion on the parent's UI thread and blocks this
                    // receive thread until it returns.
                    ParentControl.Invoke(refreshChart, this);
                }
            }
        }

        /// <summary>
        /// 绘制资讯列表。
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            // Only the background is drawn until the first data arrives.
            if (_data != null)
            {
                for (int i = 0; i < VisibleDataRowCount; i++)
                {
                    // Stops once the view runs past the last record: with 3 records, _startIndex 0
                    // and 10 visible rows, only rows 0 to 2 are drawn.
                    if (_startIndex + i >= _totalRecords)
                    {
                        return;
                    }

                    // The title area starts 15 px in, after the bullet dot at 7 px, and ends 75 px
                    // short of the right edge to leave room for the time.
                    Rectangle rect = new Rectangle(ClientRectangle.X + 15, ClientRectangle.Y + i * RowHeight + 2,
                        ClientRectangle.Width - 75, RowHeight);


                    graphics.DrawImage(Dc.StockItemDot, new Point(ClientRectangle.X + 7, ClientRectangle.Y + i * RowHeight + 8));
                    // _mouseIndex is a visible-row index, so it is compared with i rather than
                    // with the record index.
                    graphics.DrawString(_data[i + _startIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10, _mouseIndex == i ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNewsTextWhite,
                        rect, QuoteDrawService.StringFormat_VCenter_HLeft);

                    rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y + i * RowHeight + 2,
                        ClientRectangle.Width - 10, RowHeight);

                    // PublishTime is read as an HHMMSS integer: 93015 gives 93015 / 10000 = 9 and
                    // (93015 % 10000) / 100 = 30, shown as 09:30; seconds are dropped.
                    string str = string.Format("{0:D2}:{1:D2}", _data[i + _startIndex].PublishTime / 10000, (_data[i + _startIndex].PublishTime % 10000) / 100);

                    // The time is right-aligned 10 px from the right edge, which clears the 9-px
                    // scroll bar.
                    graphics.DrawString(str, QuoteFontManager.CurrentQuoteFont.Font10, _mouseIndex == i ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNewsTextWhite,
                        rect, QuoteDrawService.StringFormat_VCenter_HRight);
                }

                _vScroll.DrawBackground(graphics);
            }
        }

        /// <summary>
        /// 开始工作线程。
        /// </summary>
        public override void StartWorkThread()
        {
            // Only a stopped timer is started; the first timed request then comes one interval
            // later, not at once.
            if (_requestTimer != null && !_requestTimer.Enabled)
            {
                _requestTimer.Start();
            }
        }

        /// <summary>
        /// 停止工作线程。
        /// </summary>
        public override void StopWorkThread()
        {
            if (_requestTimer != null && _requestTimer.Enabled)
            {
                _requestTimer.Stop();
            }
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Clears the hand cursor and the hover row so no row stays highlighted after the
            // pointer leaves.
            this.ParentControl.Cursor = Cursors.Default;
            _mouseIndex = -1;
            base.OnMouseLeave(e);
            this.InvalidateRegion(this);

        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // CalculateMouseIndex also sets the parent's cursor, so the cursor shape follows the
            // hovered title on every move.
            _mouseIndex = CalculateMouseIndex(e.X, e.Y);
            base.OnMouseMove(sender, e);

            this.InvalidateRegion(this);
        }


        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            // A click acts on the row last found by OnMouseMove; -1 means the pointer is not over
            // a title.
            if (_mouseIndex >= 0 && _mouseIndex + _startIndex <= _data.Count)
            {
                InfoPanelUtility.ShowWebContent(_data[_mouseIndex + _startIndex].Title, _data[_mouseIndex + _startIndex].Url);
            }
        }



        private int CalculateMouseIndex(int x, int y)
        {
            int index = 0;
            // Floor-divides the offset from the top: an offset of 50 with RowHeight 23 gives mod 4
            // and row (50 - 4) / 23 = 2.
            int mod = (y - ClientRectangle.Y) % RowHeight;
            index = (y - ClientRectangle.Y - mod) / RowHeight;
            // Points below the last whole row map onto that row.
            if (index >= VisibleDataRowCount)
            {
                index = VisibleDataRowCount - 1;
            }

            // Returns -1 above the list, before any data arrives, or on a row past the last
            // record.
            if (index < 0 || _data == null || index + _startIndex >= _data.Count)
            {
                return -1;
            }

            // Only the measured width of the title text counts as a hit, so the blank part of a
            // row and the time column do not.
            int factWidth = TextRenderer.MeasureText(_data[index + _startIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10).Width;
            if (x > ClientRectangle.X && x < ClientRectangle.X + factWidth)
            {
                if (y > ClientRectangle.Y && y < ClientRectangle.Y + RowHeight * VisibleRowCount + 2)
                {
                    // The cursor is changed here as a side effect, so callers need not set it.
                    ParentControl.Cursor = Cursors.Hand;
                    return index;
                }
            }

            ParentControl.Cursor = Cursors.Default;
            return -1;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel scrolling goes to the scroll bar, which reports the new position back through
            // VScroll_PositionChanged.
            return _vScroll.OnMouseWheel(sender, e);
        }

        /// <summary>
        /// 重新设置滚动条。
        /// </summary>
        public void ResetVscrollCount()
        {
            if (_data == null)
            {
                return;
            }

            _totalRecords = _data.Count;
            _vScroll.SetScrollData(VisibleDataRowCount, _totalRecords);

            // With more records than rows, the position is forced back to 0 only in following
            // mode: with 30 records, 10 rows and the view scrolled to 12, it stays at 12. When
            // everything fits, the view always returns to 0.
            if (_totalRecords > VisibleDataRowCount)
            {
                if (_isOnTop)
                {
                    _startIndex = 0;
                    _vScroll.SetPostion(0);
                }
            }
            else
            {
                _startIndex = 0;
                _vScroll.SetPostion(0);
            }
        }

        public override void Dispose()
        {
            if (_vScroll != null)
            {
                _vScroll.Dispose();
                _vScroll = null;
            }

            if (_requestTimer.Enabled)
            {
                _requestTimer.Stop();
            }
            _requestTimer.Dispose();

            base.Dispose();
        }
    }
}
