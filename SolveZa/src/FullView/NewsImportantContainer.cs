/*
 * Shows a scrollable list of important news headlines, each with its publish time as HH:MM, and
 * opens the clicked headline's web content. A repeating 15-second timer calls RequestData, which
 * sends a request packet. When the matching response arrives, Cm_DoCMReceiveData reloads the list
 * from Dc, resets the scroll range and repaints on the parent control's thread. The scrollbar sets
 * _startIndex, the first record drawn. The mouse handlers keep _mouseIndex as a row offset within
 * the visible window, so every data lookup adds the two. Polling runs only between StartWorkThread
 * and StopWorkThread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;

using LorreNor;
using SolveZa.CommonControls;
using SolveZa.Base;
using EmQTCP;


namespace SolveZa.FullView
{
    class NewsImportantContainer : QuoteControlBase
    {
        /// <summary>
        /// Scrollbar 9 pixels wide along the right edge; its position becomes _startIndex.
        /// </summary>
        VScrollContainer _vScroll;

        /// <summary>
        /// Index in _data of the record drawn in the top row.
        /// </summary>
        int _startIndex;
        /// <summary>
        /// Count of _data as of the last ResetVscrollCount; drawing stops at this bound rather than
        /// at _data.Count.
        /// </summary>
        int _totalRecords;
        List<OneNews24HOrgDataRec> _data;

        /// <summary>
        /// Hovered row counted from the top visible row, not a data index; -1 means no title is
        /// under the pointer.
        /// </summary>
        int _mouseIndex = -1;

        System.Timers.Timer _requestTimer;

        /// <summary>
        /// True only while the timer callback runs RequestData, so that request is built from the
        /// cached list.
        /// </summary>
        bool _isTimerRequest = false;

        /// <summary>
        /// Whether the list is scrolled to the top; ResetVscrollCount pins the view to row 0 on new
        /// data only while this holds.
        /// </summary>
        bool _isOnTop = false;

        public NewsImportantContainer()
        {
            this._vScroll = new VScrollContainer();
            this._vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScroll_PositionChanged);
            this.Charts.Add(_vScroll);

            // Fires every 15000 ms, repeatedly, on a thread-pool thread rather than the UI thread;
            // it is not started here.
            this._requestTimer = new System.Timers.Timer(15 * 1000);
            this._requestTimer.AutoReset = true;
            this._requestTimer.Elapsed += new System.Timers.ElapsedEventHandler(RequestTimer_Elapsed);

            this._isOnTop = true;
        }

        /// <summary>
        /// Scrollbar callback: the new position is the first drawn record, and returning to 0 turns
        /// pinning to the top back on.
        /// </summary>
        void VScroll_PositionChanged(int pos)
        {
            this._startIndex = pos;
            this._isOnTop = pos == 0;
            this.InvalidateRegion(this);
        }
        /// <summary>
        /// The flag is raised only around this synchronous call, which is where RequestData reads
        /// it.
        /// </summary>
        void RequestTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this._isTimerRequest = true;
            this.RequestData();
            this._isTimerRequest = false;
        }

        /// <summary>
        /// Hides the base row height with 3 extra pixels; code in this class, including
        /// VisibleDataRowCount and hit testing, uses the taller value.
        /// </summary>
        public new int RowHeight
        {
            get { return base.RowHeight + 3; }
        }
        /// <summary>
        /// Number of whole rows that fit: with a height of 100 and RowHeight 23, 100 % 23 = 8 and
        /// (100 - 8) / 23 = 4; a non-positive height gives 0.
        /// </summary>
        public override int VisibleDataRowCount
        {
            get
            {
                if (this.ClientRectangle.Height <= 0)
                    return 0;
                int t_mod = this.ClientRectangle.Height % this.RowHeight;
                return (this.ClientRectangle.Height - t_mod) / this.RowHeight;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Docks the scrollbar 9 pixels wide at the right, one pixel shorter than the client
            // area, then recomputes the scroll range because the row count depends on height.
            this._vScroll.ClientRectangle = new Rectangle(this.ClientRectangle.Right - 9, this.ClientRectangle.Y,
               9, this.ClientRectangle.Height - 1);
            this.ResetVscrollCount();
            base.OnSizeChanged(e);
            this.InvalidateRegion(this);
        }

        #region IChart 成员

        /// <summary>
        /// A timer request copies the publish date and time of the record at index 0 of the cached
        /// list into the packet; other requests leave those fields unset. Either way at most 500
        /// records are requested.
        /// </summary>
        public override void RequestData()
        {
            ReqImportantNewsDataPacket packet = new ReqImportantNewsDataPacket();
            if (this._isTimerRequest)
            {
                List<OneNews24HOrgDataRec> lastData = this.Dc.GetImportantNewsOrgData();
                if (lastData != null && lastData.Count > 0)
                {
                    packet.LastDate = lastData[0].PublishDate;
                    packet.LastTime = lastData[0].PublishTime;
                }
            }
            packet.MaxCount = 500;
            this.Cm.Request(packet);

        }

        /// <summary>
        /// Only ResImportantNewsDataPacket responses are handled, and the list is reloaded from Dc
        /// rather than read from the packet. The parent checks guard Invoke, which needs a live
        /// handle, and the cast to CtrlCommon; Invoke runs the repaint on the parent's thread and
        /// blocks until it does.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResImportantNewsDataPacket)
            {
                if (this.ParentControl.IsHandleCreated && !this.ParentControl.IsDisposed && this.ParentControl is SolveZa.Base.CtrlCommon)
                {
                    this._data = Dc.GetImportantNewsOrgData();
                    this.ResetVscrollCount();
                    QuoteControlBase.SafeDrawChart control_safe = 
                    new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                    ParentControl.Invoke(control_safe, this);
                }
            }

        }

        /// <summary>
        /// Fills the background, then draws up to VisibleDataRowCount rows starting at _startIndex,
        /// using the selected brush for the hovered row; until the first response sets _data only
        /// the fill is drawn.
        /// </summary>
        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            graphics.FillRectangle(LorreNor.QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
         
            if (this._data != null)
            {
                for (int i = 0; i < this.VisibleDataRowCount; i++)
                {
                    // This return leaves the whole method, so the scrollbar below is drawn only
                    // when every visible row has a record.
                    if (i + this._startIndex >= this._totalRecords)
                        return;

                    // The title box starts 15 px in, after the bullet image at x+7, and ends 75 px
                    // short of the right edge to leave room for the time.
                    Rectangle alignRec = new Rectangle(this.ClientRectangle.X + 15, this.ClientRectangle.Y + i * RowHeight + 2, this.ClientRectangle.Width - 75, this.RowHeight);
                    graphics.DrawImage(Dc.StockItemDot, new Point(this.ClientRectangle.X + 7, this.ClientRectangle.Y + i * RowHeight + 8));
                    graphics.DrawString(_data[i + this._startIndex].Title
                        , LorreNor.QuoteFontManager.CurrentQuoteFont.Font10
                        , (this._mouseIndex == i ? LorreNor.QuoteDrawService.BrushColorNewsSelected : LorreNor.QuoteDrawService.BrushColorNewsTextWhite)
                        , alignRec
                        , LorreNor.QuoteDrawService.StringFormat_VCenter_HLeft);

                    // The time box spans nearly the full width, stopping 10 px short to clear the
                    // 9 px scrollbar, and is right-aligned.
                    alignRec = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + i * RowHeight + 2, this.ClientRectangle.Width - 10, this.RowHeight);
                    // PublishTime is read as an HHMMSS integer: 93045 / 10000 = 9 and 93045 %
                    // 10000 / 100 = 30, giving 09:30; the seconds are dropped.
                    string strRecordTime = string.Format("{0:D2}:{1:D2}",
                        this._data[i + this._startIndex].PublishTime / 10000, this._data[i + this._startIndex].PublishTime % 10000 / 100);
                    graphics.DrawString(strRecordTime
                        , LorreNor.QuoteFontManager.CurrentQuoteFont.Font10
                        , (this._mouseIndex == i ? LorreNor.QuoteDrawService.BrushColorNewsSelected : LorreNor.QuoteDrawService.BrushColorNewsTextWhite)
                        , alignRec
                        , LorreNor.QuoteDrawService.StringFormat_VCenter_HRight);
                }
                this._vScroll.DrawBackground(graphics);
            }    

        }

        /// <summary>
        /// The Enabled checks here and in StopWorkThread make repeated calls no-ops.
        /// </summary>
        public override void StartWorkThread()
        {
            if (this._requestTimer != null && !this._requestTimer.Enabled)
                this._requestTimer.Start();
        }

        public override void StopWorkThread()
        {
            if (this._requestTimer != null && this._requestTimer.Enabled)
                this._requestTimer.Stop();
        }
        #endregion

        #region 鼠标事件

        public override void OnMouseLeave(MouseEventArgs e)
        {
            this.ParentControl.Cursor = Cursors.Default;
            // Clearing the hover index removes the highlight and keeps a click from opening
            // anything.
            this._mouseIndex = -1;
            base.OnMouseLeave(e);
            this.InvalidateRegion(this);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // CalculateMouseIndex also sets the parent's cursor as a side effect.
            this._mouseIndex = this.CalculateMouseIndex(e.X, e.Y);
            base.OnMouseMove(sender, e);
            this.InvalidateRegion(this);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
           
                // Opens content only when a title is hovered, turning the visible-row offset into
                // a data index by adding _startIndex.
                if (this._mouseIndex >= 0 && this._data != null && this._mouseIndex + this._startIndex < this._data.Count)
                {
                    InfoPanelUtility.ShowWebContent(this._data[this._mouseIndex + this._startIndex].Title,
                    this._data[this._mouseIndex + this._startIndex].Url);
                }
        }

        /// <summary>
        /// Converts y to a visible row: with ClientRectangle.Y 0 and RowHeight 23, y = 50 gives (50
        /// - 4) / 23 = 2. Rows past the visible count clamp to the last one, and a row without a
        /// record returns -1. A hit also needs x within the title's measured text width from the
        /// left edge; it sets the hand cursor, and a miss restores the default.
        /// </summary>
        private int CalculateMouseIndex(int x, int y)
        {
            int t_index = 0;

            int t_mod = (y - this.ClientRectangle.Y) % this.RowHeight;
            t_index = (y - this.ClientRectangle.Y - t_mod) / this.RowHeight;

            if (t_index >= this.VisibleDataRowCount)
                t_index = this.VisibleDataRowCount - 1;
            if (this._data == null || t_index < 0 || t_index + this._startIndex >= this._data.Count)
                return -1;
            float strlen = TextRenderer.MeasureText(_data[t_index + this._startIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10).Width;
            if (x > ClientRectangle.X && x < ClientRectangle.X + strlen && y > ClientRectangle.Y && y < (ClientRectangle.Y + this.RowHeight * VisibleRowCount + 2))
            {
                
                this.ParentControl.Cursor = Cursors.Hand;
                return t_index;
            }
            else
            {
              
                this.ParentControl.Cursor = Cursors.Default;
                return -1;
            }
        }


        #endregion

        #region 滚动区内容处理
        /// <summary>
        /// Wheel input goes to the scrollbar, which reports back through PositionChanged.
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return this._vScroll.OnMouseWheel(sender, e);
        }

        /// <summary>
        /// Matches the scrollbar to the list size. If the list overflows the view, the position
        /// resets to 0 only when the user was at the top, so a scrolled reader keeps their place.
        /// If everything fits, it always resets to 0. Nothing happens before data arrives.
        /// </summary>
        public void ResetVscrollCount()
        {
            if (this._data == null)
                return;
            this._totalRecords = this._data.Count;
            this._vScroll.SetScrollData(this.VisibleDataRowCount, this._totalRecords);

            if (this._totalRecords > this.VisibleDataRowCount)
            {
                if (this._isOnTop)
                {
                    this._startIndex = 0;
                    this._vScroll.SetPostion(0);
                }
            }
            else
            {
                this._startIndex = 0;
                this._vScroll.SetPostion(0);
            }
        }
        #endregion

        /// <summary>
        /// Stops and disposes the timer so no further callbacks request data.
        /// </summary>
        public override void Dispose()
        {
            if (this._vScroll != null)
            {
                this._vScroll.Dispose();
                this._vScroll = null;
            }

            if (this._requestTimer.Enabled)
                this._requestTimer.Stop();
            this._requestTimer.Dispose();
            base.Dispose();
        }


    }
}
