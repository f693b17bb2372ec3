/*
 * Shows a scrolling, clickable list of 24-hour news headlines, each with a fixed tag, a title and
 * a publish time. Rows come from the Dc cache, and requests go out through Cm on a repeating
 * 15-second timer. Each matching response marks its item ids as "new", reloads the rows from Dc,
 * resizes the scroll bar (capped at 1000 rows) and repaints. A one-shot 2-second timer then clears
 * the new-item highlight. Both timers raise events on a thread-pool thread, so repaints are
 * marshalled through the parent CtrlCommon with Invoke. Mouse handlers track the hovered row,
 * change the cursor over headline text, and open the clicked item.
 */
using System;
using System.Collections.Generic;
using DalsaVexInd;
using System.Drawing;
using SolveZa.Base;
using LorreNor;
using EmQTCP;
using SolveZa.CommonControls;
using System.Windows.Forms;
using System.Timers;


namespace SolveZa.NewsReport
{
    /// <summary>
    /// 24小时新闻列表的主控件
    /// </summary>
    internal sealed class News24Container : QuoteControlBase
    {
        // 滚动条
        private readonly VScrollContainer _vScroll;
        // 自动申请数据的时间控件
        private readonly System.Timers.Timer _timer;
        // 重算标题背景的时间控件
        private readonly System.Timers.Timer _refreshBgTimer;

        // 当前首行的index
        private int _currentIndex;
        // 新闻栏目列表
        private List<OneNews24HOrgDataRec> _items;
        // 是否为定时申请
        private bool _isTimerRequest;
        // 私有的新出现的标题的id列表
        private List<string> _newItemsId;


        #region 构造和资源释放

        /// <summary>
        /// Row index relative to the first visible row that the mouse is over, or -1 for none;
        /// drawing and clicking both read it.
        /// </summary>
        private int _mouseCurrentIndex = -1;
        /// <summary>
        /// Ensures the cursor is reset to Default only once after leaving a headline, rather than
        /// on every mouse move.
        /// </summary>
        private bool _firsttimeleave = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        public News24Container()
        {
            _vScroll = new VScrollContainer();
            NewItemsId = new List<string>();
            _items = Dc.GetNews24HOrgData();
            // Starts with a placeholder total of 20 until real data arrives and Cm_DoCMReceiveData
            // or OnSizeChanged resets the range.
            _vScroll.SetScrollData(VisibleDataRowCount, 20);
            _vScroll.PositionChanged += VScrollPositionChanged;
            Charts.Add(_vScroll);

            // Repeats every 15 seconds (AutoReset) for the life of the control.
            _timer = new System.Timers.Timer(15000);
            _timer.AutoReset = true;
            _timer.Elapsed += TimerElapsed;
            _timer.Start();

            _refreshBgTimer = new System.Timers.Timer(2000);
            // One-shot: it is restarted after each data arrival, so the highlight is cleared 2
            // seconds after the latest response.
            _refreshBgTimer.AutoReset = false;
            _refreshBgTimer.Elapsed += RefreshBgTimerElapsed;
        }

        /// <summary>
        /// 定时重算的时间控件的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefreshBgTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Clearing the ids removes the dark-blue highlight; the repaint is invoked on the UI
            // thread because this runs on a timer thread.
            NewItemsId.Clear();
            SafeDrawChart sd = ((CtrlCommon)this.ParentControl).InvalidateRegion;
            ((CtrlCommon)this.ParentControl).Invoke(sd, this);
        }

        /// <summary>
        /// 定时申请的时间控件的回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The flag is true only for the duration of this call, so RequestData can tell a timed
            // refresh from other callers.
            _isTimerRequest = true;
            RequestData();
            _isTimerRequest = false;
        }


        /// <summary>
        /// 滚动条位置改变的回调
        /// </summary>
        /// <param name="pos">目前位置</param>
        private void VScrollPositionChanged(int pos) {
            // Rows shift under the mouse when scrolling, so the hover is dropped until the next
            // mouse move.
            _mouseCurrentIndex = -1;
            _currentIndex = pos;
            InvalidateRegion(this);
        }


        /// <summary>
        /// 标题行高度
        /// </summary>
        public int RowHeight {
            get {
                // Font height plus one pixel, rounded up; for example a height of 16.2 gives
                // ceil(17.2) = 18.
                return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzChsFont12.Height + 1f));
            }
        }


        /// <summary>
        /// 可见行数
        /// </summary>
        public override int VisibleRowCount {
            get {
                // Floor division of the height by RowHeight; for example 250 px with 18 px rows
                // gives fmod 16 and (250 - 16) / 18 = 13 rows.
                int fmod = ClientRectangle.Height % RowHeight;
                return (ClientRectangle.Height - fmod) / RowHeight;
            }

        }

        /// <summary>
        /// 标题宽度
        /// </summary>
        private float TitleWidth {
            get {
                // Measured on each access with a new Graphics from the parent, so layout follows
                // the current font.
                using (Graphics g = ParentControl.CreateGraphics()) {
                    return g.MeasureString("[24小时滚动资讯]", QuoteFontManager.CurrentQuoteFont.Font12).Width;
                }
            }
        }

        /// <summary>
        /// 时间宽度
        /// </summary>
        private float TimeWidth {
            get {
                using (Graphics g = ParentControl.CreateGraphics()) {
                    // The sample string is only a width template for the widest "yyyy-MM-dd HH:mm"
                    // text.
                    return g.MeasureString("2012-02-02 02:02", QuoteFontManager.CurrentQuoteFont.Font12).Width;
                }
            }
        }

        #endregion



        #region 数据通讯相关

        /// <summary>
        /// 获取数据，默认申请500条，定时申请时从最新一条的时间开始
        /// </summary>
        public override void RequestData() {
            ReqNews24HOrgDataPacket req = new ReqNews24HOrgDataPacket();
            // On a timed request with cached items, the first item's date and time are sent as the
            // starting point for incremental data.
            if (_isTimerRequest && _items.Count != 0) {
                req.LastDate = _items[0].PublishDate;
                req.LastTime = _items[0].PublishTime;
            }
            req.MaxCount = 500;
            Cm.Request(req);
            // Responses whose MsgId differs from this value are ignored in Cm_DoCMReceiveData.
            CurrentMsgId = req.MsgId;
        }


        /// <summary>
        /// 私有的新出现的标题的id列表
        /// </summary>
        private List<string> NewItemsId
        {
            get { return _newItemsId; }
            set { _newItemsId = value; }
        }


        /// <summary>
        /// 重载收到数据处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">封装好的数据</param>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e) {
            if (e.DataPacket is ResNews24HOrgDataPacket && ParentControl.IsHandleCreated &&
                    ParentControl is CtrlCommon && e.DataPacket.MsgId == CurrentMsgId) {
                // Every id in the response is treated as new and highlighted until the 2-second
                // timer clears the list.
                NewItemsId.Clear();
                foreach (OneNews24HOrgDataRec o in ((ResNews24HOrgDataPacket)e.DataPacket).News24HData) {
                    NewItemsId.Add(o.InfoCode);
                }

                // Rows are reloaded from the Dc cache, not taken from the packet, so the display
                // shows the full cached list.
                _items = Dc.GetNews24HOrgData();
                if (_items.Count == 0) {
                    // With no data, the total equals the page size, leaving nothing to scroll.
                    _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
                } else {
                    // The scroll range is capped at 1000 rows even if the cache holds more.
                    _vScroll.SetScrollData(VisibleDataRowCount, _items.Count > 1000 ? 1000 : _items.Count);
                }

                SafeDrawChart sd = ((CtrlCommon)this.ParentControl).InvalidateRegion;
                ((CtrlCommon)this.ParentControl).Invoke(sd, this);

                _refreshBgTimer.Start();
            }
        }

        #endregion



        #region 绘图



        /// <summary>
        /// 控件尺寸改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e) {
            // Reserves a 12-pixel strip on the right edge for the scroll bar.
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12, ClientRectangle.Y, 12, ClientRectangle.Height);
            // Copies the reference once so the count check and the SetScrollData call see the same
            // list even if a response replaces _items meanwhile.
            List<OneNews24HOrgDataRec> items = _items;
            if (items.Count == 0) {
                _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
            } else {
                _vScroll.SetScrollData(VisibleDataRowCount, items.Count > 1000 ? 1000 : items.Count);
            }
        }

        /// <summary>
        /// 重载绘图方法
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics) {
            try {
                base.DrawBackground(graphics);

                if (_items.Count > 0) {
                    for (int i = 0; i < VisibleDataRowCount; i++) {
                        // Stops at the end of the visible page, at the end of the data, or after
                        // 500 rows.
                        if (i >= _items.Count || i + _currentIndex >= _items.Count || i >= 500)
                            return;
                        // Items received in the latest response get a dark-blue row background.
                        if (NewItemsId.Contains(_items[i + _currentIndex].InfoCode)) {
                            graphics.FillRectangle(QuoteDrawService.BrushDarkBlueBackground, new RectangleF(ClientRectangle.X, ClientRectangle.Y + 4 + RowHeight * i, ClientRectangle.Width, RowHeight));
                        }
                        RectangleF rect = new RectangleF(ClientRectangle.X + 70, ClientRectangle.Y + 4 + RowHeight * i, TitleWidth, RowHeight);
                        // The hovered row uses the underlined font and the selected brush, items
                        // already opened use the viewed brush, and all others use the normal
                        // brush; the same choice is repeated for all three columns.
                        graphics.DrawString("[24小时滚动资讯]", i == _mouseCurrentIndex ? QuoteFontManager.CurrentQuoteFont.Font12U : QuoteFontManager.CurrentQuoteFont.Font12, (i == _mouseCurrentIndex) ? QuoteDrawService.BrushColorNewsSelected : (_items[i + _currentIndex].HasShown) ? QuoteDrawService.BrushColorNewsViewed : QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

                        // The headline column fills the width left between the tag column and the
                        // time column.
                        rect = new RectangleF(ClientRectangle.X + 155 + TitleWidth, ClientRectangle.Y + 4 + RowHeight * i, ClientRectangle.Width - 237 - TitleWidth - TimeWidth, RowHeight);
                        graphics.DrawString(_items[i + _currentIndex].Title, i == _mouseCurrentIndex ? QuoteFontManager.CurrentQuoteFont.Font12U : QuoteFontManager.CurrentQuoteFont.Font12, (i == _mouseCurrentIndex) ? QuoteDrawService.BrushColorNewsSelected : (_items[i + _currentIndex].HasShown) ? QuoteDrawService.BrushColorNewsViewed : QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);

                        rect = new RectangleF(ClientRectangle.Width - 82 - TimeWidth, ClientRectangle.Y + 4 + RowHeight * i, TimeWidth, RowHeight);
                        string date = _items[i + _currentIndex].PublishDate.ToString();
                        // PublishTime is split as hhmmss digits; for example 93512 gives hour 9
                        // and (93512 - 90000) / 100 = 35, shown as "09:35".
                        int hour = _items[i + _currentIndex].PublishTime / 10000;
                        int sec = (_items[i + _currentIndex].PublishTime - hour * 10000) / 100;
                        // PublishDate is split into 4, 2 and 2 digits, so it must have at least 8
                        // digits or Substring throws, and the catch below ends the whole paint.
                        string time = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " " + hour.ToString("D2") + ":" + sec.ToString("D2");
                        graphics.DrawString(time, i == _mouseCurrentIndex ? QuoteFontManager.CurrentQuoteFont.Font12U : QuoteFontManager.CurrentQuoteFont.Font12, (i == _mouseCurrentIndex) ? QuoteDrawService.BrushColorNewsSelected : (_items[i + _currentIndex].HasShown) ? QuoteDrawService.BrushColorNewsViewed : QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                    }
                }
            } catch (Exception ex) {
                // Any exception ends drawing for this paint and is only logged.
                LogUtilities.LogMessage(ex.Message);
            }

        }

        #endregion

        #region 鼠标交互相关

        /// <summary>
        /// 重载鼠标移动响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(object sender, MouseEventArgs e) {
            base.OnMouseMove(sender, e);
            // The hovered row is recomputed on every move and the control repainted so the
            // underline follows the mouse.
            _mouseCurrentIndex = CalculateMouseIndex(e.X, e.Y);
            InvalidateRegion(this);
        }

        /// <summary>
        /// 重载鼠标滚动响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>处理或未处理</returns>
        public override bool OnMouseWheel(object sender, MouseEventArgs e) {
            _vScroll.OnMouseWheel(sender, e);
            // Always reports the wheel as handled after the scroll bar processes it.
            return true;
        }

        /// <summary>
        /// 重载鼠标点击响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseClick(object sender, MouseEventArgs e) {
            base.OnMouseClick(sender, e);
            if (_mouseCurrentIndex >= 0 && _mouseCurrentIndex + _currentIndex < _items.Count) {
                // Marking HasShown makes the row draw with the viewed brush on the next repaint.
                _items[_mouseCurrentIndex + _currentIndex].HasShown = true;
                InfoPanelUtility.ShowWebContent(_items[_mouseCurrentIndex + _currentIndex].Title, _items[_mouseCurrentIndex + _currentIndex].Url);
            }
        }

        /// <summary>
        /// 鼠标移动的时候，计算鼠标当前位置对应的行数, 是否在标题栏范围内
        /// </summary>
        /// <param name="x">x坐标</param>
        /// <param name="y">y坐标</param>
        /// <returns>对应的行数</returns>
        public int CalculateMouseIndex(int x, int y) {
            int iIndex = 0;
            int tt1;
            int rw = RowHeight;
            // Row from y after the 4-pixel top offset; for example an offset of 40 with 18 px rows
            // gives remainder 4 and (40 - 4) / 18 = row 2.
            tt1 = (y - 4 - ClientRectangle.Y) % rw;
            if (tt1 == 0) {
                iIndex = (y - 4 - ClientRectangle.Y) / rw;
            } else {
                iIndex = (y - 4 - ClientRectangle.Y - tt1) / rw;
            }
            // Positions above the list or past the last item are not a row; the cursor is reset
            // and -1 is returned.
            if (iIndex < 0 || iIndex + _currentIndex >= _items.Count) {
                if (_firsttimeleave) {
                    ParentControl.Cursor = Cursors.Default;
                    _firsttimeleave = false;
                }
                return -1;
            }
            float height;
            using (Graphics g = ParentControl.CreateGraphics()) {
                // Measured with Font10, so the clickable width is the title's width in that font.
                height = g.MeasureString(_items[iIndex + _currentIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10).Width;
            }
            // Only the span of the headline text counts as a hit, and only inside the whole
            // visible rows.
            if (x > ClientRectangle.X + 155 + TitleWidth && x < ClientRectangle.X + 155 + TitleWidth + height && y > ClientRectangle.Y && y < ClientRectangle.Y + rw * VisibleRowCount) {
                _firsttimeleave = true;
                ParentControl.Cursor = Cursors.Hand;
            } else {
                iIndex = -1;
                if (_firsttimeleave) {
                    ParentControl.Cursor = Cursors.Default;
                    _firsttimeleave = false;
                }
            }
            return iIndex;
        }


        /// <summary>
        /// 鼠标离开响应
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseLeave(MouseEventArgs e) {
            // Clearing the hover before repainting removes the underline once the mouse has left.
            _mouseCurrentIndex = -1;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        #endregion

    }
}
