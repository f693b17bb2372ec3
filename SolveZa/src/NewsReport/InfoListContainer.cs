/*
 * Shows a scrollable list of news or announcement entries for the current code: each row has a
 * MM-DD date, a bracketed type tag and the title, below an optional title band. Items always come
 * from the `Dc.GetStockInfo` cache. `RequestData` sends a version request through `Cm`, and a
 * matching `ResVersionedInfoDataPacket` makes `Cm_DoCMReceiveData` reload the cache, reset the
 * scroll range and redraw through the parent. That reply also starts a five-minute timer that
 * calls `RequestData` again. `_currentIndex` is shared by scrolling, drawing and mouse handling.
 * `DrawData` rebuilds the hit rectangles in `_rows` on each draw, `OnMouseMove` turns them into a
 * hover row, and `OnMouseClick` opens that item.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Service;
using EmQTCP;
using Timer = System.Timers.Timer;

#endregion

namespace SolveZa.NewsReport
{
    /// <summary>
    ///     新闻信息显示界面
    /// </summary>
    public sealed class InfoListContainer : QuoteControlBase
    {
        /// <summary>
        /// Scroll bar registered in `Charts`; its position becomes `_currentIndex` through
        /// `VScroll_PositionChanged`.
        /// </summary>
        private SolveZa.CommonControls.VScrollContainer _vScroll;
        private System.Timers.Timer _refreshDataTimer;
        /// <summary>
        /// Index in `Data` of the first row on screen; every row index used in drawing and clicking
        /// is offset by it.
        /// </summary>
        private int _currentIndex; //指定数据对象中的起始item
        /// <summary>
        /// Hover row as an offset from `_currentIndex`, not an index into `Data`; -1 means no row
        /// is hovered.
        /// </summary>
        private int _currentMouseIndex = -1; //鼠标当前焦点item

        /// <summary>
        /// Replaced as a whole on each reload from the cache and may be null when the cache has
        /// nothing.
        /// </summary>
        private List<OneInfoMineOrgDataRec> _data; //新闻数据集合
        private string _title; //公告标题栏
        /// <summary>
        /// Title-text rectangles of the rows currently drawn, with their absolute `Data` indexes,
        /// used for mouse hit tests.
        /// </summary>
        private List<InfoItem> _rows; //行数据
        private InfoMineOrg _infoType; //类型
        /// <summary>
        /// True while the list is scrolled to the first item; a data reload jumps back to the top
        /// only when this is set.
        /// </summary>
        private bool _isOnTop;
        /// <summary>
        /// When false, `RequestData` sends nothing and the refresh timer never starts; set through
        /// `SetTitle`.
        /// </summary>
        private bool _isRequest = true; //是否请求

        public InfoListContainer(string title, InfoMineOrg info)
        {
            _title = title;
            _infoType = info;

            // The scroll range starts at one page and is reset once data arrives.
            _rows = new List<InfoItem>(0);
            _vScroll = new SolveZa.CommonControls.VScrollContainer();
            _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
            this._vScroll.PositionChanged += new CommonControls.VScrollContainer.PositionChangedHandle(this.VScroll_PositionChanged);

            // Refreshes every 5 minutes; the timer only starts after the first matching reply and
            // fires on a thread-pool thread.
            _refreshDataTimer = new Timer(5*60*1000);
            _refreshDataTimer.AutoReset = true;
            _refreshDataTimer.Elapsed += RefreshDataTimer_Elapsed;

            _data = new List<OneInfoMineOrgDataRec>(0);
            Charts.Add(_vScroll);

            //说明是否回顶
            _isOnTop = true;
        }

        /// <summary>
        ///     获取新闻类型
        /// </summary>
        public InfoMineOrg InfoType
        {
            get { return _infoType; }
        }

        /// <summary>
        ///     获取标题
        /// </summary>
        public string Title
        {
            get { return _title; }
        }

        /// <summary>
        ///     获取数据集合
        /// </summary>
        public List<OneInfoMineOrgDataRec> Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Rows left for data: for example, a base count of 10 leaves 9 when a title is set and 10
        /// when it is empty.
        /// </summary>
        public override int VisibleDataRowCount
        {
            get
            {
                //如果标题不为空，那么标题占用一个数据行
                return string.IsNullOrEmpty(_title) ? base.VisibleDataRowCount : base.VisibleDataRowCount - 1;
            }
        }

        private List<InfoItem> Rows
        {
            get { return _rows; }
        }


        /// <summary>
        ///     滚动条位置发生变化
        /// </summary>
        private void VScroll_PositionChanged(int pos)
        {
            // Scrolling clears the hover row because the rows under the mouse have moved.
            _currentMouseIndex = -1; //当鼠标发生滚动的时候，取消鼠标的控制角色
            _currentIndex = pos;
            //说明是否回顶
            _isOnTop = pos == 0;

            // Redraws with the new start row; the hover row was just cleared, so no row is
            // underlined.
            InvalidateRegion(this);
        }

        private void RefreshDataTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread; the request goes out through `Cm`, and the reply
            // handler marshals the redraw.
            RequestData();
        }

        /// <summary>
        /// Shows cached items for the new code right away, reset to the top; no network request is
        /// sent from here.
        /// </summary>
        protected override void OnCodeChanged()
        {
            if (_rows != null)
            {
                _rows.Clear();
            }


            // May return null or an empty list; both cases fall to a one-page scroll range.
            _data = Dc.GetStockInfo(Code, InfoType);
            if (Data != null && Data.Count > 0)
            {
                // With data the scroll range is the item count; otherwise it is one page, so there
                // is nothing to scroll.
                _vScroll.SetScrollData(VisibleDataRowCount, Data.Count);
            }
            else
            {
                _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
            }

            // The start index and scroll position are reset together so drawing and the scroll bar
            // agree.
            _currentIndex = 0;
            _vScroll.SetPostion(0);
            InvalidateRegion(this);
        }


        /// <summary>
        /// Places the 12-pixel scroll bar and recomputes the scroll range, because the visible row
        /// count used for the page size can change with the size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (string.IsNullOrEmpty(_title))
            {
                // The 12-pixel scroll bar sits at the right edge and starts below the title row
                // when there is a title.
                _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12,
                    ClientRectangle.Y, 12, ClientRectangle.Height);
                // Both branches reload the cache in the same way; they differ only in the scroll
                // bar's top edge and height.
                _data = Dc.GetStockInfo(Code, InfoType);
                if (_data != null && _data.Count > 0)
                {
                    _vScroll.SetScrollData(VisibleDataRowCount, _data.Count);
                }
                else
                {
                    _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
                }
            }
            else
            {
                _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12,
                    ClientRectangle.Y + RowHeight, 12, ClientRectangle.Height - RowHeight);
                _data = Dc.GetStockInfo(Code, InfoType);
                if (_data != null && _data.Count > 0)
                {
                    _vScroll.SetScrollData(VisibleDataRowCount, _data.Count);
                }
                else
                {
                    _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
                }
            }
           
        }


        /// <summary>
        ///     设置数据请求的状态和名称
        /// </summary>
        /// <param name="title"></param>
        /// <param name="isRequest"></param>
        public void SetTitle(string title, bool isRequest)
        {
            // Only stores the values: the scroll bar rectangle and range are recomputed on the
            // next size change or data reload, not here.
            _title = title;
            _isRequest = isRequest;
        }

        /// <summary>
        ///     重新锁定数据
        /// </summary>
        public override void RequestData()
        {
            //是否请求数据，用来区分页面是否显示标题
            if (!_isRequest)
            {
                return;
            }
            // The packet type and contents come from the factory for this control's info type.
            var reqVersionPacket = VersionRequestPacketFactory.GetVersionRequestPacket(InfoType);
            // Asks only for the current code's version; the reply triggers a cache reload in
            // Cm_DoCMReceiveData.
            reqVersionPacket.CodeList = new List<int>(1) {Code};
            Cm.Request(reqVersionPacket);
        }

        /// <summary>
        /// Replies can arrive for any code, so only a version reply whose `Data` has this control's
        /// `Code` as a key is handled.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool isMatch = false;
            ResVersionedInfoDataPacket responsePacket = e.DataPacket as ResVersionedInfoDataPacket;
            if (responsePacket != null && responsePacket.Data.ContainsKey(Code))
                isMatch = true;
           
            // Replies for other codes are ignored, and the redraw is invoked only once the parent
            // handle exists, since Invoke needs one.
            if (isMatch && ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
            {
                _data = Dc.GetStockInfo(Code, InfoType);
                if (Data != null && Data.Count > 0)
                {
                    _vScroll.SetScrollData(VisibleDataRowCount, Data.Count);
                }
                else
                {
                    _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
                }

                //如果不回顶，那么说明鼠标滚动也不允许更改起始的POS
                if (this._isOnTop)
                {
                    // When not at the top, `_currentIndex` is kept, so the view stays put. For
                    // example, a list scrolled to item 20 still starts at item 20 after new data
                    // arrives.
                    _currentIndex = 0;
                    _vScroll.SetPostion(0);
                }
                SafeDrawChart safeDraw = ((CtrlCommon) ParentControl).InvalidateRegion;
                // Invoke is required because replies and timer ticks arrive off the UI thread.
                ParentControl.Invoke(safeDraw, new object[] {this});

                // The first handled reply starts the timer; later replies find it enabled and
                // leave the schedule unchanged.
                if (!_refreshDataTimer.Enabled)
                {
                    _refreshDataTimer.Start();
                }
            }
        }


        /// <summary>
        /// Paint order: background, then the gradient title band, then the rows, then the scroll
        /// bar on top.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            if (!string.IsNullOrEmpty(_title))
            {
                var titleRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, RowHeight);
                var brushTitleBack = new LinearGradientBrush(titleRect,
                    ColorThemeManager.CurrentColorTheme.NewsTitleBackBeginColor,
                    ColorThemeManager.CurrentColorTheme.NewsTitleBackEndColor, 90f);
                graphics.FillRectangle(brushTitleBack, titleRect);
                // The gradient brush is created per draw for the current theme colours and
                // disposed right after use.
                brushTitleBack.Dispose();

                graphics.DrawLine(QuoteDrawService.PenNewsTitleBackUpLightColor,
                    ClientRectangle.Left, ClientRectangle.Top,
                    ClientRectangle.Right, ClientRectangle.Top);

                // The title text rectangle is shifted 2 px down and shortened by 1 px, centred
                // both ways.
                var titleRect1 = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 2, ClientRectangle.Width,
                    RowHeight - 1);
                graphics.DrawString(Title, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushNewsTitleTextColor,
                    titleRect1, QuoteDrawService.StringFormat_VCenter_HCenter);
            }

            DrawData(graphics, _currentIndex, VisibleDataRowCount, _currentMouseIndex);

            _vScroll.DrawBackground(graphics);
        }


        /// <summary>
        ///     界面显示
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="startindex"></param>
        /// <param name="viewCount">显示行数</param>
        /// <param name="currentindex">鼠标焦点行</param>
        private void DrawData(Graphics graphics, int startindex, int viewCount, int currentindex)
        {
            // With no data, nothing is drawn and `_rows` keeps its previous entries.
            if (Data != null && Data.Count > 0)
            {
                // The hit rectangles are rebuilt on every draw so mouse tests always match what is
                // on screen.
                Rows.Clear();
                for (var i = 0; i < viewCount; i++)
                {
                    // Stops when the next item is past the end, so the last page can be short. For
                    // example, 25 items starting at 20 with 9 visible rows draw items 20 to 24,
                    // then return at i = 5.
                    if (i >= Data.Count || i + startindex >= Data.Count)
                    {
                        return;
                    }
                    // Takes month and day from the last four digits of `PublishDate`: for example,
                    // 20230507 gives 0507, and 0507 / 100 = 5 and 0507 % 100 = 7, shown as
                    // "05-07".
                    var datetime = string.Format("{0}-{1}",
                        (Data[i + startindex].PublishDate%10000/100).ToString("D2"),
                        ((Data[i + startindex].PublishDate % 10000) % 100).ToString("D2"));

                
                    var x = ClientRectangle.X;
                    // Rows start one row lower when a title is shown; the 2 px is a top inset.
                    var y = string.IsNullOrEmpty(_title) ? ClientRectangle.Y + RowHeight*i + 2 : ClientRectangle.Y + RowHeight + RowHeight*i + 2;

                    var size =
                        TextRenderer.MeasureText("MM-DD", QuoteFontManager.CurrentQuoteFont.Font10);
                    var width = Convert.ToInt32(size.Width);
                    // The date column width comes from the sample "MM-DD" text scaled for DPI, so
                    // every row lines up.
                    var padding = QuoteFontManager.Caculate_Dpi_PX(width);
                    var height = RowHeight;
                    var drawRect = new Rectangle(x, y, padding, height);
                    graphics.DrawString(datetime, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal,
                        drawRect, QuoteDrawService.StringFormat_VCenter_HCenter);

                    // The `datetime` variable is reused to hold the bracketed type tag, which is
                    // "[]" for types with an empty tag.
                    datetime = string.Format("[{0}]", GetInfoTypeString(InfoType));
                    x = ClientRectangle.X + padding;
                    width = Convert.ToInt32(TextRenderer.MeasureText(datetime, QuoteFontManager.CurrentQuoteFont.Font10).Width);
                    // `padding` accumulates the left offset of the next column: date column width
                    // plus tag width, so the title starts after both.
                    padding += width;
                    drawRect = new Rectangle(x, y, width, height);
                    graphics.DrawString(datetime, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal,
                        drawRect, QuoteDrawService.StringFormat_VCenter_HCenter);


                    x = ClientRectangle.X + padding;
                    // The title width is measured with `Graphics.MeasureString`, so the clickable
                    // rectangle fits the title text itself.
                    width = Convert.ToInt32(graphics.MeasureString(Data[i + startindex].Title,
                        QuoteFontManager.CurrentQuoteFont.Font10).Width);
                    drawRect = new Rectangle(x, y, width, height);
                    // The hovered row is compared by its on-screen position `i` and drawn with the
                    // underlined font and the selected brush.
                    graphics.DrawString(Data[i + startindex].Title,
                        i == currentindex
                            ? QuoteFontManager.CurrentQuoteFont.Font10U
                            : QuoteFontManager.CurrentQuoteFont.Font10,
                        i == currentindex
                            ? QuoteDrawService.BrushColorNewsSelected
                            : QuoteDrawService.BrushColorNewsTextWhite, drawRect,
                        QuoteDrawService.StringFormat_VCenter_HLeft);

                    // Stores the absolute `Data` index with the title rectangle, so only the title
                    // text is clickable.
                    var item = new InfoItem(i + startindex, drawRect);
                    Rows.Add(item);
                }
            }
        }

        /// <summary>
        ///     鼠标移动
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            bool current = false;
            // All rows are checked; if several rectangles contained the point, the last match
            // would set the hover row.
            foreach (InfoItem item in Rows)
            {
                if (item.TitleRect.Contains(e.Location))
                {
                    // Stored relative to the first visible row, to match DrawData's comparison.
                    _currentMouseIndex = item.RowIndex - _currentIndex;
                    current = true;
                }
            }

            if (current)
            {
                ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                ParentControl.Cursor = Cursors.Default;
                _currentMouseIndex = -1;
            }
            // Redraws on every move, so the underline follows the mouse.
            InvalidateRegion(this);
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            // The bound check is needed because Data can be replaced by a shorter list between
            // hover and click.
            if (_currentMouseIndex >= 0 && _currentMouseIndex+_currentIndex<Data.Count)
            {
                // Opens the clicked item and passes the whole list along with it.
                InfoMineTools.ShowNewsWebContent(Data[_currentMouseIndex + _currentIndex],Data);
            }
         
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Cleared before the base call so the redraw shows no underlined row.
            _currentMouseIndex = -1;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel input is passed straight to the scroll bar, and its result is returned.
            return _vScroll.OnMouseWheel(sender, e);
        }


        /// <summary>
        /// Stops the refresh timer, then disposes it; setting the field to null makes a second
        /// `Dispose` skip this block.
        /// </summary>
        public override void Dispose()
        {
            if (_refreshDataTimer != null)
            {
                _refreshDataTimer.Stop();
                // The handler is detached before disposal so a tick that is already queued cannot
                // request on a disposed control.
                _refreshDataTimer.Elapsed -= RefreshDataTimer_Elapsed;
                _refreshDataTimer.Dispose();
                _refreshDataTimer = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Maps the info type to the tag shown in brackets; any type not given text here, including
        /// the `default` branch, yields an empty string.
        /// </summary>
        private string GetInfoTypeString(InfoMineOrg info)
        {
            switch (info)
            {
                case InfoMineOrg.REPORT_THESISINDEX:
                case InfoMineOrg.REPORT_THESIS:
                    return "研报";
                case InfoMineOrg.REPORT_BULLETIN:
                case InfoMineOrg.REPORT_BULLETININDEX:
                    return "公告";
                case InfoMineOrg.REPORT_NEWS:
                case InfoMineOrg.REPORT_NEWSINDEX:
                    return "新闻";
                case InfoMineOrg.REPORT_NEWS_STOCK:
                case InfoMineOrg.REPORT_ANALYSIS_STOCK:
                case InfoMineOrg.REPORT_COMPANY_SHAREHOLDER:
                case InfoMineOrg.REPORT_COMPANY_ANALYSIS:
                case InfoMineOrg.REPORT_NOTICE_STOCK:
                    // Per-stock and company types show an empty tag, so only "[]" appears.
                    return string.Empty;
                case InfoMineOrg.REPORT_UNDEFINE:
                case InfoMineOrg.REPORT_ALL:
                case InfoMineOrg.REPORT_OPINION:
                case InfoMineOrg.REPORT_Picture:
                    break;
                case InfoMineOrg.RATING_STOCKERRORALERT:
                case InfoMineOrg.RATING_FORECASTALERT:
                    return "提醒";
                default:
                    break;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// One drawn row: its absolute index in `Data` and the rectangle of its title text.
    /// </summary>
    internal class InfoItem
    {
        private int _rowindex;
        private Rectangle _rect;

        /// <summary>
        /// Leaves the index at 0 and the rectangle empty.
        /// </summary>
        public InfoItem()
        {
        }

        public InfoItem(int index, Rectangle rect)
        {
            _rowindex = index;
            _rect = rect;
        }

        public int RowIndex
        {
            get { return _rowindex; }
        }

        public Rectangle TitleRect
        {
            get { return _rect; }
        }
    }
}
