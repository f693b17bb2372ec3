/*
 * Shows a scrolling list of 24-hour news headlines, with a tag column, a title column and a
 * publish date-time column. A one-minute timer calls RequestData, which sends a request stamped
 * with a message id. Cm_DoCMReceiveData accepts only the reply with that id, reloads the full list
 * from Dc, and updates the scroll bar and the repaint. The scroll position, hover row and click
 * handling all share _SerialNumber (the first visible index) and _CurrentRowIndex (the absolute
 * index of the hovered row). A 2.5-second one-shot timer clears the new-item code list after each
 * batch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using LorreNor;
using SolveZa.CommonControls;
using SolveZa.Base;
using EmQTCP;

namespace SolveZa.NewsReport
{
    internal class NewsList24HourViewContainer : QuoteControlBase
    {
        /// <summary>
        /// Upper bound on the rows shown and scrolled, however many records Dc returns.
        /// </summary>
        private ushort _NewsListMaxCount = 1000;

        /// <summary>
        /// Index in _NewsSet of the first visible row. It is set by the scroll bar and reset to 0
        /// on new data while _isOnTop is set.
        /// </summary>
        private int _SerialNumber = 0;
        /// <summary>
        /// Number of whole rows that fit in _ListViewDataRegion, computed in OnSizeChanged.
        /// </summary>
        private int _PageSize = 0;
        private int _NewsCount = 0;
        /// <summary>
        /// Absolute index in _NewsSet of the hovered title, or -1 when no title is under the
        /// pointer.
        /// </summary>
        private int _CurrentRowIndex = -1;

        /// <summary>
        /// Row height is the 12-point Chinese font height plus 1, rounded up to whole pixels.
        /// </summary>
        private int _NewsRowHeight = Convert.ToInt32(Math.Ceiling((double)(QuoteFontManager.CurrentQuoteFont.SzChsFont12.Height + 1f)));
        private Font _Font = QuoteFontManager.CurrentQuoteFont.Font12;
        private int _News24HourStrWidth = 0;
        private int _NewsDateTimeWidth = 0;
        private int _NewsTitleWidth = 0;
        private Rectangle _ListViewDataRegion;
        private VScrollContainer _VScroll;
        private bool _Requesting = false;
        /// <summary>
        /// Deep copy of the record at the top visible row after the last reply. Its date and time
        /// are sent with the next request.
        /// </summary>
        private OneNews24HOrgDataRec _CurrentLastestNews;
        private List<OneNews24HOrgDataRec> _NewsSet;
        /// <summary>
        /// InfoCodes of the records in the latest reply. They are cleared again when the refresh
        /// timer fires.
        /// </summary>
        private List<string> _NewsIncrement;

        private System.Timers.Timer _RequestNewsListTimer = null;
        private System.Timers.Timer _RefreshNewsListViewTimer = null;

        /// <summary>
        /// 是否停留在列表顶部
        /// </summary>
        private bool _isOnTop;

        public NewsList24HourViewContainer()
            : base()
        {
            _NewsSet = new List<OneNews24HOrgDataRec>(); ;
            _NewsIncrement = new List<string>();
            // Fixed tag and date columns get 50 px of padding each. The title column takes
            // whatever width is left.
            _News24HourStrWidth = TextRenderer.MeasureText("[24小时滚动资讯]", _Font).Width + 50; ;
            _NewsDateTimeWidth = TextRenderer.MeasureText("YYYY-MM-DD HH:MM", _Font).Width + 50;

            _VScroll = new VScrollContainer();
            _VScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScrollPositionChanged);
            Charts.Add(_VScroll);

            //申请1分钟定时器
            _RequestNewsListTimer = new System.Timers.Timer();
            // Request timer starts at once and repeats every minute for the control's lifetime.
            _RequestNewsListTimer.Interval = 60 * 1000;
            _RequestNewsListTimer.Elapsed += new ElapsedEventHandler(_RequestNewsListTimer_Elapsed);
            _RequestNewsListTimer.Start();
            //申请2.5S定时器用于刷新列表
            _RefreshNewsListViewTimer = new System.Timers.Timer();
            // Refresh timer is not started here. Cm_DoCMReceiveData starts it after a batch
            // arrives, and it stops itself after one tick.
            _RefreshNewsListViewTimer.Interval = 2.5 * 1000;
            _RefreshNewsListViewTimer.Elapsed += new ElapsedEventHandler(_RefreshNewsListViewTimer_Elapsed);
            _isOnTop = true;
        }

        /// <summary>
        /// 处理滚动条位置改变的变化
        /// </summary>
        /// <param name="pos"></param>
        private void VScrollPositionChanged(int pos)
        {
            // Scroll position maps directly to the first visible index.
            _SerialNumber = pos;
            // Only position 0 counts as "on top". Any scroll away stops new data from snapping the
            // list back to the first row.
            _isOnTop = (pos == 0);
            this.InvalidateRegion(this);
        }

        private void DrawSingleNews(Graphics graphics, OneNews24HOrgDataRec newsInfo, int rowIndex)
        {
            int x = _ListViewDataRegion.X;
            // The 2 px offset puts the first row slightly below the region's top edge.
            int y = rowIndex * _NewsRowHeight + _ListViewDataRegion.Y + 2;

            Font font = QuoteFontManager.CurrentQuoteFont.Font12;
            // Hover adds an underline. The comparison uses the absolute index, so the effect stays
            // on the correct record while scrolling.
            if (rowIndex + _SerialNumber == _CurrentRowIndex)
            {
                font = QuoteFontManager.CurrentQuoteFont.Font12U;
            }

            Brush brush = QuoteDrawService.BrushColorNormal;
            if (rowIndex + _SerialNumber == _CurrentRowIndex)
            {
                brush = QuoteDrawService.BrushColorNewsSelected;
            }
            // The viewed brush is applied last, so an opened item keeps the viewed colour even
            // while hovered.
            if (newsInfo.HasShown)
            {
                brush = QuoteDrawService.BrushColorNewsViewed;
            }

            graphics.DrawString("[24小时滚动资讯]", font, brush, new RectangleF(x, y, _News24HourStrWidth, _NewsRowHeight), QuoteDrawService.StringFormat_VCenter_HLeft);
            graphics.DrawString(newsInfo.Title, font, brush, new RectangleF(x + _News24HourStrWidth, y, _NewsTitleWidth, _NewsRowHeight), QuoteDrawService.StringFormat_VCenter_HLeft);
            // The date is padded to 8 digits and split 4/2/2. The time is padded to 6 digits, so
            // 93000 becomes 093000 and shows as 09:30; seconds are dropped.
            string date = newsInfo.PublishDate.ToString("D8");
            string time = newsInfo.PublishTime.ToString("D6");
            graphics.DrawString(String.Format("{0}-{1}-{2} {3}:{4}", date.Substring(0, 4), date.Substring(4, 2), date.Substring(6, 2), time.Substring(0, 2), time.Substring(2, 2)), font, brush, new RectangleF(x + _News24HourStrWidth + _NewsTitleWidth, y, _NewsDateTimeWidth, _NewsRowHeight), QuoteDrawService.StringFormat_VCenter_HLeft);
        }

        private void _RequestNewsListTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.RequestData();
        }

        /// <summary>
        /// Runs on a timer thread, so the repaint is marshalled to the parent control's thread
        /// through Invoke.
        /// </summary>
        void _RefreshNewsListViewTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this._NewsIncrement.Clear();
            QuoteControlBase.SafeDrawChart safeDrawChart = new QuoteControlBase.SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
            this.ParentControl.Invoke(safeDrawChart, this);
            // Stopping here makes the timer fire once per batch. The next reply with new items
            // restarts it.
            this._RefreshNewsListViewTimer.Stop();
        }

        void DoRefresh()
        {
            _NewsIncrement.Clear();
            QuoteControlBase.SafeDrawChart safeDrawChart = new QuoteControlBase.SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
            this.ParentControl.Invoke(safeDrawChart, this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Leaves a 50 px left margin and a 12 px strip on the right for the scroll bar.
            _ListViewDataRegion = new Rectangle(ClientRectangle.X + 50, ClientRectangle.Y, ClientRectangle.Width - 50 - 12, ClientRectangle.Height);
            _NewsTitleWidth = _ListViewDataRegion.Width - _News24HourStrWidth - _NewsDateTimeWidth;
            _VScroll.ClientRectangle = new Rectangle(_ListViewDataRegion.Right, _ListViewDataRegion.Top, 12, _ListViewDataRegion.Height);
            // Integer division drops a partial last row: a height of 205 with 20 px rows gives 10
            // rows.
            _PageSize = _ListViewDataRegion.Height / _NewsRowHeight;
            this.InvalidateRegion(this);
        }

        public override void RequestData()
        {
            // No request is sent while one is marked in progress or while a CtrlCommon parent is
            // inactive. Such a timer tick is simply lost until the next minute.
            if (_Requesting || (this.ParentControl is CtrlCommon && !((CtrlCommon)this.ParentControl).Active))
            {
                return;
            }
            _Requesting = true;
            ReqNews24HOrgDataPacket packet = new ReqNews24HOrgDataPacket();
            // Before the first reply there is no stored record, so the request goes out without
            // LastDate/LastTime.
            if (_CurrentLastestNews != null)
            {
                packet.LastDate = _CurrentLastestNews.PublishDate;
                packet.LastTime = _CurrentLastestNews.PublishTime;
            }
            packet.MaxCount = 500;
            Cm.Request(packet);
            // The reply handler matches on this id, so replies to earlier requests are ignored.
            this.CurrentMsgId = packet.MsgId;
            _Requesting = false;
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // All four checks must hold. The handle check keeps Invoke from running before the
            // parent window exists.
            if ((e.DataPacket is ResNews24HOrgDataPacket) && this.ParentControl.IsHandleCreated && (this.ParentControl is CtrlCommon) && e.DataPacket.MsgId == CurrentMsgId)
            {

                _NewsIncrement.Clear();
                foreach (OneNews24HOrgDataRec rec in ((ResNews24HOrgDataPacket)e.DataPacket).News24HData)
                {
                    _NewsIncrement.Add(rec.InfoCode);
                }
                // An empty reply changes nothing: the list, the scroll bar and the stored latest
                // record all stay as they were.
                if (_NewsIncrement.Count > 0)
                {
                    // Replaces the whole list with Dc's current data rather than merging in the
                    // reply's records.
                    _NewsSet = Dc.GetNews24HOrgData();
                    if (_isOnTop)
                    {
                        _SerialNumber = 0;
                    }
                    // The record at the top visible row is stored and becomes the reference for
                    // the next request. When _isOnTop is set, this is index 0.
                    _CurrentLastestNews = _NewsSet[_SerialNumber].DeepCopy();
                    // The count is capped: with 1200 records Dc holds, only the first 1000 are
                    // drawn and scrollable.
                    _NewsCount = _NewsSet.Count>_NewsListMaxCount?_NewsListMaxCount:_NewsSet.Count;
                    _VScroll.SetScrollData(_PageSize, _NewsCount);
                    _VScroll.SetPostion(_SerialNumber);

                    QuoteControlBase.SafeDrawChart safeDrawChart = new QuoteControlBase.SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
                    this.ParentControl.Invoke(safeDrawChart, this);

                    // Always true at this point, since the enclosing branch needs a non-empty
                    // _NewsIncrement.
                    if (_NewsIncrement.Count > 0)
                    {
                        if (!_RefreshNewsListViewTimer.Enabled)
                        {
                            _RefreshNewsListViewTimer.Start();
                        }
                    }
                }
            }
        }

        public sealed override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            if (_NewsCount == 0)
            {
                return;
            }

            // Draws a full page unless the list ends sooner. With _SerialNumber 95, _PageSize 10
            // and _NewsCount 100, it draws 5 rows.
            int DrawNewsCount = _SerialNumber + _PageSize <= _NewsCount ? _PageSize : _NewsCount - _SerialNumber;

            int rowIndex = 0;
            for (int i = _SerialNumber; i < _SerialNumber + DrawNewsCount; i++)
            {
                OneNews24HOrgDataRec newsInfo = _NewsSet[i];
                this.DrawSingleNews(graphics, newsInfo, rowIndex);
                rowIndex++;
            }
        }

        public sealed override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // A pointer above the data region clears any hover state.
            if (e.Y < _ListViewDataRegion.Y)
            {
                if (this.ParentControl.Cursor == Cursors.Hand)
                {
                    this.ParentControl.Cursor = Cursors.Default;
                    _CurrentRowIndex = -1;
                    this.InvalidateRegion(this);
                }
                return;
            }
            // Converts the pointer's Y into a page-relative row. A Y 45 px below the region top
            // with 20 px rows gives row 2.
            int rowIndex = (e.Y - _ListViewDataRegion.Y) / _NewsRowHeight;
            // Rows past the end of the data or past the last whole row are not hoverable.
            if (_SerialNumber + rowIndex >= _NewsCount || rowIndex >= _PageSize)
            {
                if (this.ParentControl.Cursor == Cursors.Hand)
                {
                    this.ParentControl.Cursor = Cursors.Default;
                    _CurrentRowIndex = -1;
                    this.InvalidateRegion(this);
                }
                return;
            }
            else
            {
                // Only the measured width of the actual title text is clickable, not the whole
                // title column.
                int titleWidth = TextRenderer.MeasureText(_NewsSet[_SerialNumber + rowIndex].Title, _Font).Width;
                if (e.X >= _ListViewDataRegion.X + _News24HourStrWidth && e.X <= _ListViewDataRegion.X + _News24HourStrWidth + titleWidth)
                {
                    this.ParentControl.Cursor = Cursors.Hand;
                    // Stores the absolute index (first visible plus page row) so OnMouseDown can
                    // open the correct record.
                    _CurrentRowIndex = _SerialNumber + rowIndex;
                    this.InvalidateRegion(this);
                    return;
                }
                else
                {
                    if (this.ParentControl.Cursor == Cursors.Hand)
                    {
                        this.ParentControl.Cursor = Cursors.Default;
                        _CurrentRowIndex = -1;
                        this.InvalidateRegion(this);
                        return;
                    }
                }
            }
        }

        public sealed override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            if (_CurrentRowIndex >= 0)
            {
                // Marking the record HasShown makes DrawSingleNews paint it with the viewed brush
                // from now on.
                _NewsSet[_CurrentRowIndex].HasShown = true;
                InfoPanelUtility.ShowWebContent(_NewsSet[_CurrentRowIndex].Title, _NewsSet[_CurrentRowIndex].Url);
            }
       }

        public sealed override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (_CurrentRowIndex >= 0)
            {
                _CurrentRowIndex = -1;
                this.InvalidateRegion(this);
            }
        }

        public sealed override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
           // All wheel input goes to the scroll bar, which reports back through
           // VScrollPositionChanged. The method then returns true.
           _VScroll.OnMouseWheel(sender, e);
            return true;
        }

        public sealed override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            return base.OnKeyDown(sender, e);
        }

        public override void Dispose()
        {
            // Both timers are stopped and unhooked before disposal, so no Elapsed handler runs
            // against a disposed control.
            if (_RequestNewsListTimer.Enabled)
            {
                _RequestNewsListTimer.Stop();
            }
            _RequestNewsListTimer.Elapsed -= new ElapsedEventHandler(_RequestNewsListTimer_Elapsed);
            _RequestNewsListTimer.Dispose();
            if (_RefreshNewsListViewTimer.Enabled)
            {
                _RefreshNewsListViewTimer.Stop();
            }
            _RefreshNewsListViewTimer.Elapsed -= new ElapsedEventHandler(_RefreshNewsListViewTimer_Elapsed);
            _RefreshNewsListViewTimer.Dispose();
            base.Dispose();
        }

    }
}
