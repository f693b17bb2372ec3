/*
 * Shows a scrollable list of news titles with their dates for one key and news type, and
 * re-requests it every 15 seconds once the work thread is started. RequestData sends a request
 * packet built once in the constructor. When a response packet arrives, Cm_DoCMReceiveData reloads
 * _data from Dc, resets the scroll range and has the parent repaint on the thread that owns its
 * handle. The scrollbar position sets _startIndex, which drawing, hit testing and clicks all add
 * to a visible row number to reach _data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using LorreNor;
using SolveZa.Service;
using SolveZa.Base;
using SolveZa.CommonControls;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 新闻列表
    /// </summary>
    public class QM_IndexFutureMainView_NewsList : QuoteControlBase
    {
        #region private fields

        #region ====== public / protected / internal fields ======

        private VScrollContainer _vScroll = null;
        /// <summary>
        /// Index in _data of the first visible row. It is set by the scrollbar and put back to 0
        /// whenever the scroll range is recomputed.
        /// </summary>
        private int _startIndex;
        /// <summary>
        /// Count of _data at the last ResetVscrollCount. Drawing stops at this count, not at the
        /// current list size.
        /// </summary>
        private int _totalRecords;
        private List<OneInfoMineOrgDataRec> _data;
        /// <summary>
        /// Visible row under the mouse, not a data index, or -1 for none. Drawing highlights this
        /// row, and a click adds _startIndex to it.
        /// </summary>
        private int _mouseIndex = -1;
        private System.Timers.Timer _requestTimer;
        /// <summary>
        /// True only while a timer-triggered RequestData call is running.
        /// </summary>
        private bool _isTimerRequest;

        #endregion ====== public / protected / internal fields End ======

        private ReqInfoOrgByIdsDataPacket _RequestPacket;

        #endregion private fields End

        #region public properties

        private string  newsKey;                // 新闻key
        private InfoMineOrg newsType;           // 新闻类型

        #endregion public properties End

        #region constructor and destruct

        public QM_IndexFutureMainView_NewsList(InfoMineOrg type, string key)
        {
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScroll_PositionChanged);
            Charts.Add(_vScroll);

            this.newsType = type;
            this.newsKey = key;

            // 构造的同时添加数据请求
            this._RequestPacket = new ReqInfoOrgByIdsDataPacket(type, key, ReportType.新闻);
            // Caps the response at 50 records.
            this._RequestPacket.MaxCount = 50;

            // Fires every 15000 ms, repeating, but only after StartWorkThread starts it.
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
            _requestTimer = new System.Timers.Timer(15000);
            _requestTimer.AutoReset = true;
            _requestTimer.Elapsed += new ElapsedEventHandler(RequestTimer_Elapsed);
        }

        #endregion constructor and destruct End

        #region private method

        private void VScroll_PositionChanged(int pos)
        {
            this._startIndex = pos;

            InvalidateRegion(this);
        }

        private void RequestTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this._isTimerRequest = true;
            this.RequestData();
            this._isTimerRequest = false;
        }

        /// <summary>
        /// Rows are 3 px taller than the base row height. Every layout calculation in this class
        /// uses this value.
        /// </summary>
        public new int RowHeight
        {
            get { return base.RowHeight + 3; }
        }

        public override int VisibleDataRowCount
        {
            // Number of whole rows that fit. Taking away the remainder makes this plain integer
            // division: height 100 with RowHeight 23 gives (100 - 8) / 23 = 4.
            get { return ClientRectangle.Height > 0 ? (ClientRectangle.Height - ((ClientRectangle.Height) % RowHeight)) / RowHeight : 0; }
        }

        #endregion

        #region public method

        #region ====== public / protected / internal fields ======

        protected override void OnSizeChanged(EventArgs e)
        {
            // The scrollbar takes a DPI-scaled 12 px strip along the right edge.
            _vScroll.ClientRectangle = new Rectangle(Right - QuoteFontManager.Caculate_Dpi_PX(12), Top, QuoteFontManager.Caculate_Dpi_PX(12), Height);

            // Recomputes the scroll range for the new visible row count, which also scrolls back
            // to the top.
            ResetVscrollCount();

            base.OnSizeChanged(e);

            InvalidateRegion(this);
        }

        public override void RequestData()
        {
            if (ParentControl != null)
            {
                // A request goes out only while the parent is an active CtrlCommon. Timer ticks
                // while the parent is inactive send nothing.
                if ((ParentControl is CtrlCommon) && ((CtrlCommon)ParentControl).Active)
                {
                    Cm.Request(_RequestPacket);
                }
            }
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Any ResInfoOrgByIdsDataPacket causes a reload. The rows are then read from Dc by
            // newsKey, not taken from the packet.
            if ((e.DataPacket is ResInfoOrgByIdsDataPacket) && ParentControl.IsHandleCreated && !ParentControl.IsDisposed)
            {
                if (ParentControl is CtrlCommon)
                {
                    // Only these two news types load data. For any other type _data keeps its
                    // previous value.
                    if (newsType == InfoMineOrg.公司资讯)
                    {
                        // 公司资讯
                        _data = Dc.GetBondDashboardNews(newsKey);
                    }
                    else if (newsType == InfoMineOrg.研究报告)
                    {
                        _data = Dc.GetBondDashboardNewsReport(newsKey);
                    }

                    ResetVscrollCount();

                    // Invoke runs the parent's InvalidateRegion on the thread that owns the
                    // parent's handle, and only once that handle exists.
                    SafeDrawChart safeDrawChart = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                    if (ParentControl != null && ParentControl.IsHandleCreated)
                    {
                        ParentControl.Invoke(safeDrawChart, this);
                    }
                }
            }
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            if (_data != null)
            {
                // Paints at most one screen of rows, starting at _startIndex.
                for (int i = 0; i < VisibleDataRowCount; i++)
                {
                    if (i + _startIndex >= _totalRecords)
                    {
                        return;
                    }

                    // The title box starts 15 px in, which leaves room for the dot drawn at x + 7.
                    // It ends 75 px before the right edge, where the date is right-aligned.
                    Rectangle rect = new Rectangle(ClientRectangle.X + 15, ClientRectangle.Y + (i * (RowHeight)) + 2, ClientRectangle.Width - 75, RowHeight);

                    graphics.DrawImage(Dc.StockItemDot, new Point(ClientRectangle.X + 7, ClientRectangle.Y + (i * (RowHeight)) + 8));
                    graphics.DrawString(_data[i + _startIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10,
                        (_mouseIndex == i) ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNewsTextWhite,
                        rect, QuoteDrawService.StringFormat_VCenter_HLeft);

                    rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y + (i * (RowHeight)) + 2, ClientRectangle.Width - 10, RowHeight);
                    // Fallback label used when PublishDate does not have 8 characters.
                    string dateStr = "00-00";
                    string PublishDate = _data[i + _startIndex].PublishDate.ToString();
                    // For an 8-character value, characters 5-6 and 7-8 form the label: 12345678
                    // becomes "56-78".
                    if (PublishDate.Length == 8)
                    {
                        dateStr = string.Format("{0}-{1}", PublishDate.Substring(4, 2), PublishDate.Substring(6, 2));
                    }

                    graphics.DrawString(dateStr, QuoteFontManager.CurrentQuoteFont.Font10,
                        (_mouseIndex == i) ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNewsTextWhite,
                        rect, QuoteDrawService.StringFormat_VCenter_HRight);
                }

                _vScroll.DrawBackground(graphics);
            }
        }

        public override void StartWorkThread()
        {
            // Starting twice has no further effect. The first tick comes 15 seconds after the
            // start.
            if (_requestTimer != null && !_requestTimer.Enabled)
            {
                _requestTimer.Start();
            }
        }

        public override void StopWorkThread()
        {
            if (_requestTimer != null && _requestTimer.Enabled)
            {
                _requestTimer.Stop();
            }
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            ParentControl.Cursor = Cursors.Default;
            this._mouseIndex = -1;

            base.OnMouseLeave(e);

            InvalidateRegion(this);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // CalculateMouseIndex gives the hover row and also sets the cursor shape as a side
            // effect.
            this._mouseIndex = CalculateMouseIndex(e.X, e.Y);

            base.OnMouseMove(sender, e);

            InvalidateRegion(this);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            // 数据数量少于选中行时避免越界
            if (_mouseIndex >= 0 && _mouseIndex + _startIndex < _data.Count)
            {
                // 查看资讯
                OneInfoMineOrgDataRec infoRec = _data[_mouseIndex + _startIndex];
                // Passes the whole list along with the clicked record.
                InfoMineTools.ShowNewsWebContent(infoRec, _data);
            }
        }

        /// <summary>
        /// Maps a point to a visible row: the y offset minus its remainder, divided by RowHeight.
        /// An offset of 50 with RowHeight 23 gives row 2, and rows past the screen are clamped to
        /// the last visible one. A row with no data returns -1 and leaves the cursor unchanged.
        /// Otherwise x must fall within the measured width of that row's title: a hit sets the hand
        /// cursor and returns the row, and a miss sets the default cursor and returns -1.
        /// </summary>
        private int CalculateMouseIndex(int x, int y)
        {
            int i = 0;
            int mod = (y - ClientRectangle.Y) % RowHeight;
            i = (y - ClientRectangle.Y - mod) / RowHeight;

            if (i >= VisibleDataRowCount)
            {
                i = VisibleDataRowCount - 1;
            }

            if (i < 0 || _data == null || i + _startIndex >= _data.Count)
            {
                return -1;
            }

            // 按标题文字宽度判断鼠标位置
            float width = TextRenderer.MeasureText(_data[i + _startIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10).Width;
            if (x > ClientRectangle.X && x < ClientRectangle.X + width && y > ClientRectangle.Y && y < ClientRectangle.Y + RowHeight * VisibleRowCount + 2)
            {
                ParentControl.Cursor = Cursors.Hand;

                return i; 
            }

            ParentControl.Cursor = Cursors.Default;

            return -1;
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel handling is left to the scrollbar. Position changes come back through
            // VScroll_PositionChanged.
            return _vScroll.OnMouseWheel(sender, e);
        }

        /// <summary>
        /// Does nothing until data has arrived. Both branches scroll back to the first record, so
        /// every reload, including each timed one, and every resize shows the top of the list.
        /// </summary>
        public void ResetVscrollCount()
        {
            if (_data == null)
            {
                return;
            }

            _totalRecords = _data.Count;
            _vScroll.SetScrollData(VisibleDataRowCount, _totalRecords);

            if (_totalRecords > VisibleDataRowCount)
            {
                _startIndex = 0;
                _vScroll.SetPostion(0);
            }
            else
            {
                _startIndex = 0;
                _vScroll.SetPostion(0);
            }
        }

        #endregion

        #endregion

        public override void Dispose()
        {
            if (this._vScroll != null)
            {
                this._vScroll.Dispose();
                this._vScroll = null;
            }

            // Stops the timer and then releases it, so no further timed requests fire.
            if (this._requestTimer.Enabled)
            {
                this._requestTimer.Stop();
            }
            this._requestTimer.Dispose();
            
            base.Dispose();
        }
    }
}
