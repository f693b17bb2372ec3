/*
 * Shows a scrollable list of news-flash headlines, each with its publish time, and opens a
 * headline's web content when it is clicked. A repeating 15-second timer is started and stopped
 * through StartWorkThread and StopWorkThread, and each tick calls RequestData. On those timer
 * calls the request carries the date and time of the item at index 0 of the list held by Dc. When
 * a response arrives, the list is read again from Dc, the scroll range is recomputed and a repaint
 * is marshalled to the parent control's thread. _startIndex, set by the scroll bar, and
 * _mouseIndex, set by mouse moves, decide which rows are drawn and which one is highlighted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;

namespace SolveZa.FullView
{
    internal class NewsFlashContainer : QuoteControlBase
    {
        #region --Fields--

        /// <summary>
        /// Scroll bar drawn in a 9-pixel strip at the right edge; its position becomes _startIndex,
        /// the data index of the first drawn row.
        /// </summary>
        private VScrollContainer _vScroll;

        /// <summary>
        /// _mouseIndex is a visible row number (0 is the top drawn row), not a data index, and -1
        /// means no row is under the mouse; add _startIndex to get the data index. _totalRecords is
        /// the data count taken at the last ResetVscrollCount.
        /// </summary>
        private int _mouseIndex = -1, _startIndex, _totalRecords;

        private List<OneNews24HOrgDataRec> _data;

        private System.Timers.Timer _requestTimer;
        /// <summary>
        /// Other callers of RequestData leave this false, so their packets carry no last date or
        /// time.
        /// </summary>
        private bool _isTimerRequest = false;//是否为定时器发起的请求
        /// <summary>
        /// True while the list is scrolled to the top; ResetVscrollCount then keeps it at the top
        /// when new data arrives, and leaves the position alone once the user has scrolled down.
        /// </summary>
        private bool _isOnTop;

        #endregion

        #region --Constructor--

        public NewsFlashContainer()
        {
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += VScroll_PositionChanged;
            Charts.Add(_vScroll);

            // Interval is 15000 ms and AutoReset makes it fire repeatedly; with no
            // SynchronizingObject set, Elapsed runs on a thread-pool thread, not the UI thread.
            _requestTimer = new System.Timers.Timer(15000);
            _requestTimer.AutoReset = true;
            _requestTimer.Elapsed += new System.Timers.ElapsedEventHandler(RequestTimer_Elapsed);


            // Starts true so the first data load shows rows from index 0.
            _isOnTop = true;
        }

        #endregion

        #region --Events--
        //滚动条值发生变化
        private void VScroll_PositionChanged(int pos)
        {
            // The scroll position is used directly as the data index of the first drawn row.
            _startIndex = pos;
            _isOnTop = pos == 0;

            InvalidateRegion(this);
        }

        private void RequestTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _isTimerRequest = true;
            RequestData();
            _isTimerRequest = false;
        }
        #endregion

        #region --Public Methods & Properties--

        /// <summary>
        /// Hides the base RowHeight with 3 extra pixels of spacing; every use of RowHeight inside
        /// this class gets the taller value.
        /// </summary>
        public int RowHeight
        {
            get
            {
                return base.RowHeight + 3;
            }
        }

        //可见条数
        public override int VisibleDataRowCount
        {
            get
            {
                int visibleCount;
                // A zero or negative height gives 0 rows, so the draw loop and the scroll range
                // have nothing to show.
                if (ClientRectangle.Height <= 0)
                {
                    visibleCount = 0;
                }
                else
                {
                    // Only whole rows count: with a height of 200 and RowHeight 23, 200 % 23 = 16
                    // pixels are dropped and (200 - 16) / 23 = 8 rows fit.
                    int rowHeight = ClientRectangle.Height % RowHeight;
                    visibleCount = (ClientRectangle.Height - rowHeight) / RowHeight;

                }

                return visibleCount;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The scroll bar takes the rightmost 9 pixels and is one pixel shorter than the
            // control.
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.Right - 9, ClientRectangle.Y, 9, ClientRectangle.Height - 1);

            // Row capacity depends on height, so the scroll range is recomputed before the base
            // handling and the repaint.
            ResetVscrollCount();
            base.OnSizeChanged(e);

            InvalidateRegion(this);
        }

        /// <summary>
        /// 面板控件的数据请求入口  ==发送请求
        /// </summary>
        public override void RequestData()
        {

            // On a timer call this also replaces _data with Dc's list from the timer thread,
            // before any response arrives.
            ReqNewsFlashDataPacket packet = new ReqNewsFlashDataPacket();

            //判断是否为定时请求
            if (_isTimerRequest)
            {
                //取得已经有的数据
                _data = Dc.GetNewsFlashOrgData();

               //若DC中有数据，记录最新一条快讯的发布时间
                if (_data != null && _data.Count > 0)
                {
                    packet.LastDate = _data[0].PublishDate;
                    packet.LastTime = _data[0].PublishTime;
                }
            }



            packet.MaxCount = 500;//最新新闻数量限制



             
            Cm.Request(packet);



        }
        //接收到返回的数据
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Handles only news-flash responses, and only while the parent has a live window
            // handle, because the Invoke below needs one.
            if (e.DataPacket is ResNewsFlashDataPacket
                && ParentControl.IsHandleCreated
                && !ParentControl.IsDisposed
                && ParentControl is CtrlCommon)
            {
                // The list comes from Dc rather than from the packet, so what is drawn is whatever
                // Dc holds after the response.
                _data = Dc.GetNewsFlashOrgData();

                ResetVscrollCount();
                SafeDrawChart sdMethod = ((CtrlCommon)ParentControl).InvalidateRegion;
                // Invoke runs the parent's InvalidateRegion on the parent's UI thread and waits
                // for it, since this callback may arrive on another thread.
                ParentControl.Invoke(sdMethod, new object[] { this });
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            //为了重绘更快速，主动定义背景
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            if (_data != null)
            {
                // Screen row i shows data item i + _startIndex; the loop stops once that index
                // reaches _totalRecords.
                for (int i = 0; i < VisibleDataRowCount; i++)
                {
                    if (i + _startIndex >= _totalRecords)
                    {
                        return;
                    }

                    

                    // Title and time share one row: the title is left-aligned in a rectangle that
                    // ends 75 pixels short of the right edge, and the time is right-aligned 10
                    // pixels in from it.
                    Rectangle titleRect = new Rectangle(ClientRectangle.X+15, ClientRectangle.Y + i * RowHeight + 2, ClientRectangle.Width-75, RowHeight);
                    graphics.DrawImage(Dc.StockItemDot, new Point(ClientRectangle.X+7, ClientRectangle.Y + i * RowHeight+8));

                    // The row under the mouse (_mouseIndex == i) uses the selected brush for both
                    // title and time.
                    graphics.DrawString(_data[i + _startIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10, _mouseIndex == i ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNewsTextWhite, titleRect, QuoteDrawService.StringFormat_VCenter_HLeft);

                    Rectangle publishRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y + i * RowHeight + 2, ClientRectangle.Width - 10, RowHeight);
                    // PublishTime is read as an HHMMSS integer: 93015 / 10000 = 9 and 93015 %
                    // 10000 / 100 = 30 give "09:30"; seconds are dropped.
                    string publishText = string.Format("{0:D2}:{1:D2}", _data[i + _startIndex].PublishTime / 10000, _data[i + _startIndex].PublishTime % 10000 / 100);
                    graphics.DrawString(publishText, QuoteFontManager.CurrentQuoteFont.Font10, _mouseIndex == i ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNewsTextWhite, publishRect, QuoteDrawService.StringFormat_VCenter_HRight);
                }

                _vScroll.DrawBackground(graphics);
            }
        }

        public override void StartWorkThread()
        {
            // Start and Stop are guarded by Enabled, so repeated calls change nothing.
            if ((_requestTimer != null) && !_requestTimer.Enabled)
            {
                _requestTimer.Start();
            }
        }

        public override void StopWorkThread()
        {
            if ((_requestTimer != null) && _requestTimer.Enabled)
            {
                _requestTimer.Stop();
            }
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            ParentControl.Cursor = Cursors.Default;
            // Clearing the index removes the highlight, and a click that follows opens nothing.
            _mouseIndex = -1;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Hit-testing also sets the cursor as a side effect.
            _mouseIndex = CalculateMouseIndex(e.X, e.Y);
            base.OnMouseMove(sender, e);
            InvalidateRegion(this);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            // Uses the row found by the last mouse move, checked again against the current data
            // count, since the list may have been replaced after that move.
            if (_mouseIndex >= 0 && _data != null && (_mouseIndex + _startIndex) < _data.Count)
            {
                InfoPanelUtility.ShowWebContent(_data[_mouseIndex + _startIndex].Title, _data[_mouseIndex + _startIndex].Url);
            }
        }

        /// <summary>
        /// 计算当前鼠标所在的行
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int CalculateMouseIndex(int x, int y)
        {
            int index = 0;

            int rowHeight = (y - ClientRectangle.Y) % RowHeight;

            // Row from y: with RowHeight 23 and y 50 pixels below the top, 50 % 23 = 4 and (50 -
            // 4) / 23 = 2, which is the third visible row.
            index = (y - ClientRectangle.Y - rowHeight) / RowHeight;

            // A y below the last whole row is clamped to the last visible row.
            if(index>= VisibleDataRowCount)
            {
                index = VisibleDataRowCount - 1;
            }
            if (index < 0 || _data == null || (index + _startIndex) >= _data.Count)
            {
                return -1;
            }

            float width = 0;
            // Only the width of the title text counts, measured from the control's left edge, so
            // clicking blank space to the right of a short title hits nothing.
            width = TextRenderer.MeasureText(_data[index + _startIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10).Width;

            //在区域上
            if (x > ClientRectangle.X)
            {
                if (x < ClientRectangle.X + width)
                {
                    if (y > ClientRectangle.Y)
                    {
                        if (y < (ClientRectangle.Y + RowHeight * VisibleRowCount+2))
                        {
                            ParentControl.Cursor = Cursors.Hand;
                            return index;
                        }
                    }
                }
            }

            ParentControl.Cursor = Cursors.Default;
            return -1;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel input goes to the scroll bar, whose PositionChanged updates _startIndex and
            // repaints.
            return _vScroll.OnMouseWheel(sender, e);
        }

        //滚动
        public void ResetVscrollCount()
        {
            //必须先设置VisibleData和TotalData
            if (_data != null)
            {
                // _totalRecords is refreshed only here, so drawing uses the count from the last
                // reset even if _data has been replaced since; nothing changes while _data is
                // null.
                _totalRecords = _data.Count;
                //根据各种数量设置滚动条
                _vScroll.SetScrollData(VisibleDataRowCount, _totalRecords);

                //如果新闻总数不足显示数量，则滚动到顶部
                if (_totalRecords > VisibleDataRowCount)
                {
                    // With more rows than fit, the position goes back to 0 only when the list was
                    // already at the top; a user who has scrolled down keeps _startIndex.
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
        }

        public override void Dispose()
        {
            // _vScroll is set to null after disposal; the timer is stopped and then disposed
            // before the base cleanup.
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

        #endregion
    }
}
