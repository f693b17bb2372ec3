/*
 * Builds and paints a scrollable news list for one or more security codes. Records are gathered
 * per code and per info type from the Dc cache, merged and sorted, then drawn by NewsReportChart
 * as a date, a type tag and a title on each row. Codes are set directly or by a block id that is
 * resolved by callback; code-list changes rebuild the list from cache. RequestData runs on a
 * one-minute timer and, when asked, after code changes, and the matching response handler rebuilds
 * the list on the UI thread. The scroll offset and hovered row are shared by the scroll callback,
 * the mouse handlers and the drawing code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using System.Drawing.Drawing2D;
using SolveZa.SectorCtrl;
using SolveZa;
using SolveZa.Service;
using DalsaVexDataIO;

namespace SolveZa.NewsReport
{
    /// <summary>
    /// 新闻容器
    /// </summary>
    internal sealed class NewsReportContainer : QuoteControlBase
    {
        /// <summary>
        /// 刷新资讯计时器
        /// </summary>
        private Timer _NewsRefreshTimer;

        /// <summary>
        /// 请求数据标志位
        /// </summary>
        private bool _RequestFlag = false;

        /// <summary>
        /// Scroll bar to the right of the rows; its position becomes _currentIndex.
        /// </summary>
        private readonly VScrollContainer _vScroll;
        private readonly NewsReportChart _reportChart;
        private readonly ButtonArrowsContainer _morebutContainer;
        public ButtonArrowsContainer ButContainer;
        /// <summary>
        /// Index in _items of the first visible row, set from the scroll position and reset to 0
        /// whenever the codes change.
        /// </summary>
        private int _currentIndex;
        private List<OneInfoMineOrgDataRec> _items;
        public int MoreButnDiatanceToRight;
        /// <summary>
        /// Hovered row counted from the top visible row, not from the start of _items; -1 means no
        /// row is hovered.
        /// </summary>
        private int _mouseCurrentIndex = -1;
        private List<int> _codes;
        /// <summary>
        /// Remembers the caller's request wish while a block id is being resolved, so RecBlockSet
        /// can send the request after the codes arrive.
        /// </summary>
        private bool _isRequest = false;
        private StringFormat _titleLocation = QuoteDrawService.StringFormat_VCenter_HCenter;
        /// <summary>
        /// Latest block id asked for; RecBlockSet compares against it to drop replies for an
        /// earlier block.
        /// </summary>
        private string _blockId = string.Empty;
        private bool _hasHideButton;

        public bool HasHideButton
        {
            get { return _hasHideButton; }
            set { _hasHideButton = value; }
        }

        /// <summary>
        /// Timer is the Windows Forms timer, so Tick and the periodic RequestData run on the UI
        /// thread.
        /// </summary>
        public NewsReportContainer()
        {
            if (_NewsRefreshTimer == null)
                _NewsRefreshTimer = new Timer();
            // 60000 ms, so the news is re-requested once a minute while the timer runs.
            _NewsRefreshTimer.Interval = 60000;
            _NewsRefreshTimer.Tick += new EventHandler(_NewsRefreshTimer_Tick);
            _NewsRefreshTimer.Start();
            _codes = new List<int>();
            HasHideButton = false;
            IsDrawData = true;
            IsDrawSplitLine = false;
            _reportChart = new NewsReportChart();
            _items = new List<OneInfoMineOrgDataRec>();
            InfoType = new List<InfoMineOrg>();
            // Charts order sets the order in which DrawBackground paints the child backgrounds and
            // where OnSizeChanged looks for them.
            Charts.Add(_reportChart);
            _reportChart.Data = _items;
            _vScroll = new VScrollContainer();
            _vScroll.SetScrollData(VisibleDataRowCount, 30);
            _vScroll.PositionChanged += VScrollPositionChanged;
            Charts.Add(_vScroll);
            _morebutContainer = new ButtonArrowsContainer();
            _morebutContainer.StrText = "更多>>";
            _morebutContainer.Style = ButtonArrowsContainer.BUTTONSTYLE.FUNCTION_NORMALTEXT;
            _morebutContainer.ParentControl = ParentControl;
            _morebutContainer.HideButtonClick += MorebutContainerHideButtonClick;
            Charts.Add(_morebutContainer);
            ButContainer = new ButtonArrowsContainer();
            Charts.Add(ButContainer);
        }



        /// <summary>
        /// 资讯刷新事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NewsRefreshTimer_Tick(object sender, EventArgs e)
        {
            RequestData();
        }


        /// <summary>
        /// Info types to request and to take from the cache; with an empty list no packets are
        /// built and no records are collected.
        /// </summary>
        public List<InfoMineOrg> InfoType { get; set; }


        private void VScrollPositionChanged(int pos)
        {
            // The row under the mouse now shows a different item, so the hover is cleared until
            // the next mouse move.
            _mouseCurrentIndex = -1;
            _currentIndex = pos;
            InvalidateRegion(this);
        }

        public string Title { get; set; }

        public StringFormat TitleLocation
        {
            get { return _titleLocation; }
            set { _titleLocation = value; }
        }

        public bool IsDrawData { get; set; }

        public bool IsDrawSplitLine { get; set; }

        /// <summary>
        /// Reading Codes has a side effect: a nonzero base Code is appended if absent. For example,
        /// _codes [5, 7] with Code 3 becomes [5, 7, 3]; because SetCode(List) keeps the caller's
        /// list by reference, that list is changed as well.
        /// </summary>
        public List<int> Codes
        {
            get
            {
                if (Code != 0 && !_codes.Contains(Code))
                    _codes.Add(Code);
                return _codes;
            }
        }

        public void SetCode(int code)
        {
            SetCode(code, false);
        }

        /// <summary>
        /// Clearing first means the next read of Codes yields only the new single Code.
        /// </summary>
        public override void SetCode(int code, bool isRequest)
        {
            _codes.Clear();
            base.SetCode(code, isRequest);
        }

        public void SetCode(List<int> codes)
        {
            SetCode(codes, false);
        }

        public void SetCode(List<int> codes, bool isRequest)
        {
            // The caller's list is kept by reference, not copied.
            _codes = codes;
            OnCodeChanged();
            if (isRequest)
            {
                RequestData();
            }
        }

        public void SetBlockId(string blockid)
        {
            SetBlockId(blockid, false);
        }

        public void SetBlockId(string blockid, bool isRequest)
        {
            _isRequest = isRequest;
            _blockId = blockid;
            // Resolution is asynchronous; the codes only change when RecBlockSet is called back.
            Dc.GetBlockStockListOrg(blockid, RecBlockSet);
        }

        private void RecBlockSet(string block, List<int> blockStocks)
        {
            // Replies for any block other than the latest requested one are ignored.
            if (_blockId == block)
            {
                // Copied, so later changes to the cached block list do not alter _codes.
                _codes = new List<int>(blockStocks);
                OnCodeChanged();
                if (_isRequest)
                {
                    _isRequest = false;
                    RequestData();
                }
            }
        }

        public override void RequestData()
        {
            // Nothing is requested without codes or while the control is inactive.
            if (Codes.Count == 0 || !Active)
                return;
            if (_RequestFlag)
                return;
            // The flag is raised only for the duration of Cm.Request, so a RequestData call made
            // while that call runs returns at once.
            _RequestFlag = true;
            var packets = new List<DataPacket>();
            foreach (InfoMineOrg type in InfoType)
            {
                ReqVersionedInfoDataPacket packet = VersionRequestPacketFactory.GetVersionRequestPacket(type);
                // Every packet shares the same Codes list instance; each asks for up to 30 records
                // of its type.
                packet.CodeList = Codes;
                packet.InfoOrg = type;
                packet.RecsCount= 30;
                packets.Add(packet);
            }
            Cm.Request(packets);
            _RequestFlag = false;
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Only versioned info responses are handled, and only when the parent handle exists
            // and the parent is a CtrlCommon; the rebuild is marshalled onto the UI thread.
            if ((e.DataPacket as ResVersionedInfoDataPacket) != null && ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
            {
                ParentControl.Invoke((MethodInvoker)delegate
                {
                // Rebuilds from the Dc cache rather than from the packet, merging all codes and
                // types and skipping records whose InfoCode is already present. This dedup is by
                // InfoCode, unlike the equality check in OnCodeChanged.
                _items.Clear();
                foreach (int code in Codes)
                {
                    Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> infoOrgRecs = Dc.GetInfoMineOrg(code);
                    if (infoOrgRecs != null)
                    {
                        foreach (InfoMineOrg type in InfoType)
                        {
                            List<OneInfoMineOrgDataRec> list;
                            if (infoOrgRecs.TryGetValue(type, out list))
                            {
                                foreach (OneInfoMineOrgDataRec item in list)
                                {
                                    bool isAdd = true;
                                    foreach (OneInfoMineOrgDataRec record in _items)
                                    {
                                        if (record.InfoCode == item.InfoCode)
                                        {
                                            isAdd = false;
                                            break;
                                        }
                                    }
                                    if (isAdd)
                                        _items.Add(item);
                                }
                            }
                        }
                    }
                }
                // Order comes from the record type's own comparison.
                _items.Sort();
                // The scroll range is capped at 30 entries; for example, 45 merged records give a
                // range of 30.
                _vScroll.SetScrollData(VisibleDataRowCount, _items.Count > 30 ? 30 : _items.Count);
                _reportChart.Data = _items;
                var safeDrawChart = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                // Called inside the UI-thread delegate, so this Invoke runs the repaint
                // synchronously.
                ParentControl.Invoke(safeDrawChart, this);
                });
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (Charts.Contains(_vScroll))
            {
                // The top RowHeight pixels are left for the title bar, and a 12-pixel strip on the
                // right goes to the scroll bar. With X=0, Y=0, W=300, H=200 and RowHeight 20, the
                // scroll bar is (288,20,12,180) and the chart is (0,20,288,180).
                _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12, Convert.ToInt32(ClientRectangle.Y + RowHeight), 12, Convert.ToInt32(ClientRectangle.Height - RowHeight));
                // Unlike the data handlers, this uses the full item count with no cap of 30.
                _vScroll.SetScrollData(VisibleDataRowCount, _items.Count);
                _reportChart.ClientRectangle = new Rectangle(ClientRectangle.X, Convert.ToInt32(ClientRectangle.Y + RowHeight), ClientRectangle.Width - 12, Convert.ToInt32(ClientRectangle.Height - RowHeight));
            }
            if (Charts.Contains(_morebutContainer))
            {
                // Width is the measured caption plus 10 pixels padding; the button sits
                // MoreButnDiatanceToRight pixels in from the right edge.
                int width = TextRenderer.MeasureText(_morebutContainer.StrText, _morebutContainer.Font).Width + 10;
                _morebutContainer.ClientRectangle = new Rectangle(ClientRectangle.Right - MoreButnDiatanceToRight - width, ClientRectangle.Top + 1, width, RowHeight);
            }
            if (HasHideButton && Charts.Contains(ButContainer))
            {
                // ButContainer is only laid out when HasHideButton is set; otherwise it keeps its
                // previous rectangle.
                ButContainer.ClientRectangle = new Rectangle(ClientRectangle.Right - MoreButnDiatanceToRight - 1, ClientRectangle.Top + 1, MoreButnDiatanceToRight, 15);
            }
            InvalidateRegion(this);
        }

        public void HideReportChart()
        {
            // Removing them from Charts stops their backgrounds being drawn and skips their layout
            // in OnSizeChanged.
            Charts.Remove(_reportChart);
            Charts.Remove(_vScroll);
        }

        public void ShowReportChart()
        {
            // Re-added at the end of Charts, so they now paint after the buttons.
            Charts.Add(_reportChart);
            Charts.Add(_vScroll);
        }

        /// <summary>
        /// Rebuilds the list from cache for the current codes and types, dedups by equality, and
        /// scrolls back to the top. The cast below requires ParentControl to be a CtrlCommon,
        /// otherwise it throws InvalidCastException.
        /// </summary>
        protected override void OnCodeChanged()
        {
            _items.Clear();
            base.OnCodeChanged();
            _currentIndex = 0;
            _mouseCurrentIndex = -1;
            foreach (int code in Codes)
            {
                Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> infoOrgRecs = Dc.GetInfoMineOrg(code);
                if (infoOrgRecs != null)
                {
                    foreach (InfoMineOrg type in InfoType)
                    {
                        List<OneInfoMineOrgDataRec> list;
                        if (infoOrgRecs.TryGetValue(type, out list))
                        {
                            foreach (OneInfoMineOrgDataRec item in list)
                            {
                                if (!_items.Contains(item))
                                    _items.Add(item);
                            }
                        }
                    }
                }
            }
            _items.Sort();
            _vScroll.SetScrollData(VisibleDataRowCount, _items.Count>30 ? 30 : _items.Count);
            _reportChart.Data = _items;
            _vScroll.SetPostion(0);
            var safeDrawChart = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
            ParentControl.Invoke(safeDrawChart, this);
        }

        /// <summary>
        /// One visible row is taken by the title bar, so data rows are one fewer.
        /// </summary>
        public override int VisibleDataRowCount
        {
            get { return VisibleRowCount - 1; }
        }


        public override void DrawBackground(Graphics graphics)
        {
            try
            {
                if (this.Width == 0 || this.Height == 0) return;
                var rect = new RectangleF(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, RowHeight);
                // 90 degrees makes the gradient run from the begin colour at the top to the end
                // colour at the bottom of the title bar.
                var lgbackground = new LinearGradientBrush(rect, ColorThemeManager.CurrentColorTheme.NewsTitleBackBeginColor, ColorThemeManager.CurrentColorTheme.NewsTitleBackEndColor, 90.0f);
                graphics.FillRectangle(lgbackground, rect);
                lgbackground.Dispose();
                graphics.DrawLine(QuoteDrawService.PenNewsTitleBackUpLightColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Top);
                if (IsDrawSplitLine)
                {
                    graphics.DrawLine(QuoteDrawService.PenNewsTitleSplitColor, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Top + RowHeight - 1);
                }
                var titleRectangle = new RectangleF(ClientRectangle.X, ClientRectangle.Y + 2, ClientRectangle.Width, RowHeight - 1);
                graphics.DrawString(Title, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushNewsTitleTextColor, titleRectangle, TitleLocation);
                foreach (QuoteChartBase chart in Charts)
                {
                    chart.DrawBackground(graphics);
                }
                // Rows are drawn after all child backgrounds, starting at the scroll offset, with
                // the hovered row highlighted.
                if (IsDrawData)
                    _reportChart.DrawData(graphics, _currentIndex, VisibleDataRowCount, _mouseCurrentIndex);
            }
            catch (Exception ex)
            {
                // Drawing errors are logged and swallowed so that one bad paint does not break the
                // control.
                LogUtilities.LogMessage(ex.Message);
            }
        }               

        /// <summary>
        /// Underlying numeric values of the info types as strings; types with values 1 and 4 give
        /// ["1","4"], joined below as "1|4".
        /// </summary>
        private string[] InfoTypeString
        {
            get
            {
                string[] types = new string[InfoType.Count];
                for (int i = 0; i < InfoType.Count; i++)
                    types[i] = ((int)InfoType[i]).ToString();
                return types;
            }
        }

        private void MorebutContainerHideButtonClick(object sender, MouseEventArgs e)
        {
            // Does nothing when no news is shown or there are no codes.
            if (_items.Count == 0 || Codes.Count == 0)
                return;
            // The URL takes the first code and a title read from the main business field of the
            // base Code, which can differ from Codes[0]; false is formatted as "False".
            string url = string.Format("EM://quoteloader?view=news24view&code={0}&is24hour={1}&title={2}&infotype={3}", Codes[0], false, Dc.GetFieldDataString(Code, FieldIndex.F_MAINBUSINESS), string.Join("|", InfoTypeString));
            GotoPage(url);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // Recomputes the hover on every move, which also switches the cursor, and repaints.
            _mouseCurrentIndex = CalculateMouseIndex(e.X, e.Y);
            InvalidateRegion(this);
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel scrolling is delegated to the scroll bar, whose PositionChanged updates
            // _currentIndex; true is returned for every wheel event.
            _vScroll.OnMouseWheel(sender, e);
            return true;
        }

        public  override void OnMouseClick(object sender, MouseEventArgs e)
        {
            // The hovered row offset plus the scroll start gives the item index; the whole list is
            // passed along with the chosen record.
            if (_mouseCurrentIndex >= 0 && _mouseCurrentIndex + _currentIndex < _items.Count)
            {
                InfoMineTools.ShowNewsWebContent(_items[_mouseCurrentIndex + _currentIndex],_items);
            }
        }

        /// <summary>
        /// Returns the hovered visible row or -1, and sets the hand or default cursor as a side
        /// effect. The offset below the title bar and a 2-pixel margin is divided by RowHeight.
        /// With RowHeight 20, Y 0 and y=65, the offset is 43 and mod is 3, so (43-3)/20 gives row
        /// 2.
        /// </summary>
        public int CalculateMouseIndex(int x, int y)
        {
            int currentIndex = 0;
            var mod = (y - RowHeight - ClientRectangle.Y - 2) % RowHeight;
            if (mod == 0)
                currentIndex = (y - RowHeight - ClientRectangle.Y - 2) / RowHeight;
            else
                currentIndex = (y - RowHeight - ClientRectangle.Y - mod - 2) / RowHeight;
            // Rows outside the loaded items miss; the cursor is reset only once per exit, tracked
            // by firsttimeleave.
            if (currentIndex < 0 || currentIndex + _currentIndex >= _items.Count)
            {
                if (firsttimeleave)
                {
                    ParentControl.Cursor = Cursors.Default;
                    firsttimeleave = false;
                }
                return -1;
            }
            SizeF size;
            using (Graphics g = ParentControl.CreateGraphics())
                size = g.MeasureString(_items[currentIndex + _currentIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10);
            // A hit needs x inside the title span, taken as starting 80 pixels from the left and
            // as wide as the title measured in Font10, and y inside the data rows below the title
            // bar.
            if (x > ClientRectangle.X + 80)
                if (x < ClientRectangle.X + 80 + size.Width)
                    if (y > ClientRectangle.Y + RowHeight + 2)
                        if (y < ClientRectangle.Y + 2 + RowHeight * VisibleRowCount)
                        {
                            firsttimeleave = true;
                            ParentControl.Cursor = Cursors.Hand;
                            return currentIndex;
                        }
            currentIndex = -1;
            if (firsttimeleave)
            {
                ParentControl.Cursor = Cursors.Default;
                firsttimeleave = false;
            }
            return currentIndex;
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Clears the hover so no title stays underlined after the pointer leaves.
            _mouseCurrentIndex = -1;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        public override void Dispose()
        {
            if (_NewsRefreshTimer.Enabled)
                _NewsRefreshTimer.Stop();
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in the constructor.
            _NewsRefreshTimer.Tick -= new EventHandler(_NewsRefreshTimer_Tick);
            _NewsRefreshTimer.Dispose();
            base.Dispose();
        }
        
        /// <summary>
        /// True while the cursor may still be the hand and needs one reset to default; it starts
        /// true so the first miss resets the cursor.
        /// </summary>
        private bool firsttimeleave = true;
    }

    /// <summary>
    /// Draws only the rows; it has no background of its own, and the caller provides the scroll
    /// start, row count and hovered row.
    /// </summary>
    class NewsReportChart : QuoteChartBase
    {
        private InfoMine _infoType;

        private List<OneInfoMineOrgDataRec> _data;

        public InfoMine InfoType
        {
            get { return _infoType; }
            set { _infoType = value; }
        }

        public List<OneInfoMineOrgDataRec> Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public void DrawData(Graphics graphics, int startindex, int viewCount, int currentindex)
        {
            RectangleF rect;
            float leftwidth = 0f;
            if (Data != null && Data.Count > 0)
            {
                for (int i = 0; i < viewCount; i++)
                {
                    // Stops once the rows run past the end of Data.
                    if (i >= Data.Count || i + startindex >= Data.Count)
                        return;
                    // Only the last four decimal digits of PublishDate are shown, split into two
                    // two-digit fields; for example, ...1207 becomes "12-07".
                    string drawStr = string.Format("{0}-{1}", (Data[i + startindex].PublishDate % 10000 / 100).ToString("D2"), (Data[i + startindex].PublishDate % 10000 % 100).ToString("D2"));
                    float x = ClientRectangle.X, y = ClientRectangle.Y + RowHeight * i + 2, width = graphics.MeasureString(drawStr, QuoteFontManager.CurrentQuoteFont.Font10).Width, height = RowHeight;
                    leftwidth = width;
                    rect = new RectangleF(x, y, width, height);
                    graphics.DrawString(drawStr, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
                    // The type tag is placed right after the measured date width, and leftwidth
                    // accumulates both widths so the title starts after them.
                    drawStr = "[" + EnumUtility.GetInfoMineString(Data[i + startindex].InfoType) + "]";
                    x = ClientRectangle.X + leftwidth;
                    width = graphics.MeasureString(drawStr, QuoteFontManager.CurrentQuoteFont.Font10).Width;
                    leftwidth += width;
                    rect = new RectangleF(x, y, width, height);
                    graphics.DrawString(drawStr, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
                    x = ClientRectangle.X + leftwidth;
                    // The title gets the rest of the row width and is drawn underlined in the
                    // selected brush when this row is the hovered one.
                    width = ClientRectangle.Width - leftwidth;
                    rect = new RectangleF(x, y, width, height);
                    graphics.DrawString(Data[i + startindex].Title, i == currentindex ? QuoteFontManager.CurrentQuoteFont.Font10U : QuoteFontManager.CurrentQuoteFont.Font10, i == currentindex ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
            }
        }
    }
}
