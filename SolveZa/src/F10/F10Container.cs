/*
 * Shows a security's F10 text under a tab strip of two rows of eight cells next to a name cell,
 * with the selected tab's lines listed below and scrolled by a VScrollContainer. OnMarketChanged
 * fills the tab captions. The selected tab is kept in _mouseIndex as a 1-based number and changed
 * by clicks (through CalculateMouseIndex) or by the Left and Right keys. Text comes from the
 * record returned by Dc.GetF10Data for the current Code and is split into lines in _content.
 * RequestData also sends a ReqF10DataPacket through Cm.Request, and Cm_DoCMReceiveData reads the
 * record again when a ResF10DataPacket arrives. DrawBackground draws the lines from the scroll
 * offset _currentColumIndex, which VscrollPositionChanged keeps in step with the bar.
 */
#region 命名空间导入
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Service;
using EmQTCP;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace SolveZa.F10
{
    /// <summary>
    /// F10容器
    /// </summary>
    public class F10Container : QuoteControlBase
    {
        #region 全局变量
        /// <summary>
        /// Lines of the selected tab's text, split on CRLF. It is null before anything is loaded
        /// and an empty array right after a tab click, and DrawContent blanks the text area in both
        /// cases. A one-element array holding the no-data line means there is no text for the tab.
        /// </summary>
        private string[] _content;
        /// <summary>
        /// Index into _content of the first line drawn; it is set only from the scroll bar's
        /// position in VscrollPositionChanged.
        /// </summary>
        private int _currentColumIndex;
        /// <summary>
        /// Selected tab as a 1-based number: 1 to 8 are the top row and 9 to 16 the bottom row,
        /// matching captions[index - 1] and the F10Field sent in requests. Drawing reads it through
        /// MouseIndex, which clamps it; RequestData and the key handlers use the raw field.
        /// </summary>
        private int _mouseIndex = 1;
        protected VScrollContainer _vscroll;
        /// <summary>
        /// Tab labels for the current market, filled by OnMarketChanged with 0, 7, 9 or 16 entries;
        /// tabs beyond its count are drawn as empty cells.
        /// </summary>
        private List<string> captions = new List<string> { };
        #endregion

        #region 初始化
        /// <summary>
        /// F10容器
        /// </summary>
        public F10Container()
        {
            // The scroll bar is wired before it is added to Charts, so every position change
            // updates _currentColumIndex and repaints; its bounds are set later in OnSizeChanged.
            _vscroll = new VScrollContainer();
            _vscroll.PositionChanged += VscrollPositionChanged;
            Charts.Add(_vscroll);
        }


        #endregion

        #region 属性
        /// <summary>
        /// 标签单元格宽度
        /// </summary>
        private int ItemWidth
        {
            // The divisor 9.4 covers the name cell (1.4 widths) plus eight tabs per row. Example:
            // a 942-pixel client gives (942 - 2) / 9.4 = 100, so the name cell is 140 wide and the
            // row ends at 940.
            get { return Convert.ToInt32((ClientRectangle.Width - 2) / 9.4); }
        }

        /// <summary>
        /// 获取高度
        /// </summary>
        /// <returns></returns>
        protected int RowHeight
        {
            // The row height is 18 scaled by QuoteFontManager.Caculate_Dpi_PX; the tab rows, the
            // text lines, the hit test and the scroll bar bounds all use it.
            get { return QuoteFontManager.Caculate_Dpi_PX(18); }
        }

        /// <summary>
        /// 可视行的数量
        /// </summary>
        public int VisibleRowCount { get { return (ClientRectangle.Height - 18 - (ClientRectangle.Height - 18) % RowHeight) / RowHeight - 2; } }
        #endregion

        #region 事件
        /// <summary>
        /// 滚动条移动代理
        /// </summary>
        /// <param name="pos"></param>
        private void VscrollPositionChanged(int pos)
        {
            // The scroll position is taken directly as the first line to draw; DrawContent checks
            // it against the bounds of _content.
            _currentColumIndex = pos;
            InvalidateRegion(this);
        }
        #endregion

        #region 方法

        /// <summary>
        /// Returns _mouseIndex clamped to the range of captions and writes the clamped value back.
        /// Example: with 9 captions a stored 12 becomes 9; with no captions any value above 0
        /// becomes 0; a stored 0 becomes 1 once captions exist.
        /// </summary>
        private int MouseIndex
        {
            get
            {
                if (_mouseIndex > captions.Count)
                {
                    _mouseIndex = captions.Count;
                }
                else if (_mouseIndex == 0 && captions.Count > 0)
                {
                    _mouseIndex = 1;
                }

                return _mouseIndex;
            }
        }


        /// <summary>
        /// Switches tabs on a click in the strip. A click outside the strip, or on the tab already
        /// selected, does nothing. Otherwise the old text is cleared so the area paints blank. The
        /// new index is stored before RequestData, so both the request and any text already in the
        /// record use the new tab. The view then returns to the first line.
        /// </summary>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            int newIndex = CalculateMouseIndex(e.X, e.Y);
            if (newIndex == -1 || newIndex == MouseIndex)
                return;
            // An empty array rather than null marks the tab as waiting for text; DrawContent
            // blanks the area until RequestData or a reply fills it.
            _content = new string[0];
            _mouseIndex = newIndex;
            RequestData();
            // When the view is scrolled, resetting Position to 0 relies on the PositionChanged
            // handler subscribed in the constructor to repaint; at the top, InvalidateRegion is
            // called directly instead.
            if (_currentColumIndex != 0)
            {
                _vscroll.Position = 0;
            }
            else
            {
                InvalidateRegion(this);
            }
        }

        /// <summary>
        /// Draws only the base background while Code is 0; otherwise it draws the tab strip first
        /// and then the text lines in the area below it.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            if (Code == 0)
                return;
            DrawTable(graphics);
            DrawContent(graphics);
        }

        /// <summary>
        /// The name cell is 1.4 widths wide and two rows (2 * RowHeight + 2) high, and holds the
        /// value of Dc.GetFieldDataString(Code, FieldIndex.GPMC). Each loop pass adds the previous
        /// cell's width to intX before drawing, so the first tab starts right after the name cell.
        /// </summary>
        private void DrawTable(Graphics graphics)
        {
            int intX = ClientRectangle.X;
            int intY = ClientRectangle.Y;
            int width = Convert.ToInt32(ItemWidth * 1.4);
            int height = RowHeight * 2 + 2;
            Rectangle t10CodeRect = new Rectangle(intX, intY + 4, width, height);
            graphics.DrawRectangle(QuoteDrawService.PenColorF10Border, intX, intY, width, height);
            graphics.DrawString(Dc.GetFieldDataString(Code, FieldIndex.GPMC), QuoteFontManager.CurrentQuoteFont.Font20, QuoteDrawService.BrushColorF10NormalText,
               t10CodeRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            for (int iIndex = 1; iIndex < 9; iIndex++)
            {
                intX += width;
                width = ItemWidth;
                height = RowHeight + 1;
                var rect = new Rectangle(intX, intY + 1, width, height);
                graphics.DrawRectangle(QuoteDrawService.PenColorF10Border, intX, intY, width, height);

                if (iIndex == MouseIndex)
                {
                    // The fill is inset by one pixel so the cell's border stays visible; the
                    // caption colour also marks the selection.
                    graphics.FillRectangle(QuoteDrawService.BrushColorF10SelectedBack, intX + 1, intY + 1, width - 1, height - 1);
                }

                // Cells past the end of captions keep only their border.
                if (captions.Count > iIndex - 1)
                {
                    if (iIndex == MouseIndex)
                    {
                        DrawTools.DrawSongFontText(graphics, captions[iIndex - 1], QuoteDrawService.BrushColorF10SelectedText.Color, rect,
                QuoteDrawService.StringFormat_VCenter_HCenter, QuoteFontManager.CurrentQuoteFont.Font12);
                    }
                    else
                    {
                        DrawTools.DrawSongFontText(graphics, captions[iIndex - 1], QuoteDrawService.BrushColorF10NormalText.Color, rect,
               QuoteDrawService.StringFormat_VCenter_HCenter, QuoteFontManager.CurrentQuoteFont.Font12);
                    }
                }

            }
            // Second row: x and width are reset so its first tab also starts after the name cell,
            // and y moves down by one tab height of RowHeight + 1.
            intX = ClientRectangle.X;
            intY = ClientRectangle.Y + RowHeight + 1;
            width = Convert.ToInt32(ItemWidth * 1.4f);
            // Numbers 9 to 16 continue the count, so captions[8] to captions[15] appear on this
            // row.
            for (int iIndex = 9; iIndex < 17; iIndex++)
            {
                intX += width;
                width = ItemWidth;
                height = RowHeight + 1;
                var rect = new Rectangle(intX, intY + 1, width, height);
                graphics.DrawRectangle(QuoteDrawService.PenColorF10Border, intX, intY, width, height);

                if ((iIndex) == MouseIndex)
                {
                    graphics.FillRectangle(QuoteDrawService.BrushColorF10SelectedBack, intX + 1, intY + 1, width - 1, height - 1);

                }

                if (captions.Count > iIndex - 1)
                {
                    if (iIndex == MouseIndex)
                    {
                        DrawTools.DrawSongFontText(graphics, captions[iIndex - 1], QuoteDrawService.BrushColorF10SelectedText.Color, rect,
                QuoteDrawService.StringFormat_VCenter_HCenter, QuoteFontManager.CurrentQuoteFont.Font12);
                    }
                    else
                    {
                        DrawTools.DrawSongFontText(graphics, captions[iIndex - 1], QuoteDrawService.BrushColorF10NormalText.Color, rect,
               QuoteDrawService.StringFormat_VCenter_HCenter, QuoteFontManager.CurrentQuoteFont.Font12);
                    }
                }

            }
        }

        /// <summary>
        /// Draws one line per RowHeight, starting just below the tab rows at y + 2 * RowHeight + 4.
        /// The text box spans from x + 85 to x + Width - 12, which is the left edge of the scroll
        /// bar placed in OnSizeChanged.
        /// </summary>
        private void DrawContent(Graphics graphics)
        {
            if (_content != null && _content.Length > 0)
            {
                // VisibleRowCount is floor((Height - 18) / RowHeight) - 2. With Height 218 and
                // RowHeight 18 that is 11 - 2 = 9. Small heights give zero or less, so no line is
                // drawn.
                for (int i = 0; i < VisibleRowCount; i++)
                {
                    if (i + _currentColumIndex >= _content.Length || i + _currentColumIndex < 0)
                    {
                        return;
                    }
                    RectangleF t10Rect = new RectangleF(ClientRectangle.X + 85,
                               ClientRectangle.Y + RowHeight * 2 + 4 + i * RowHeight, ClientRectangle.Width - 97, RowHeight);
                    DrawTools.DrawSongFontText(graphics, _content[i + _currentColumIndex], QuoteDrawService.BrushColorF10NormalText.Color, t10Rect,
                    QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font12);
                }
            }
            else
            {
                // With no text, the whole area below the tabs down to the bottom is filled with
                // the background brush, erasing the previous tab's lines.
                RectangleF t10Rect = new RectangleF(ClientRectangle.X + 85, ClientRectangle.Y + RowHeight * 2 + 4, ClientRectangle.Width - 97,
                      ClientRectangle.Height - RowHeight * 2 - 4);
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, t10Rect);
            }
        }

        /// <summary>
        /// Maps a point to a 1-based tab number, or -1 outside the strip, which starts after the
        /// name cell and is 2 * RowHeight high; all the bounds are strict. Example with X = Y = 0,
        /// ItemWidth 100 and RowHeight 18: point (390, 25) gives offsetX 250, so column 2, and
        /// offsetY 25, so row 1; the index is 1 * 8 + 2 + 1 = 11. The result can exceed
        /// captions.Count.
        /// </summary>
        private int CalculateMouseIndex(int x, int y)
        {
            int mouseIndex = -1;
            if (x > ClientRectangle.X + ItemWidth * 1.4f
                && x < (ClientRectangle.X + ClientRectangle.Width)
               && y > ClientRectangle.Y
               && y < ClientRectangle.Y + 2 * RowHeight)
            {
                float offsetX = x - (ClientRectangle.X + ItemWidth * 1.4f);
                int itemX = Convert.ToInt32(Math.Floor(offsetX / ItemWidth));
                float offsetY = y - ClientRectangle.Y;
                int itemY = Convert.ToInt32(Math.Floor(offsetY / RowHeight));
                mouseIndex = itemY * 8 + itemX + 1;
            }
            return mouseIndex;
        }

        /// <summary>
        /// Does nothing while Code is 0. If the record already has text for the selected tab, the
        /// text is shown at once and its Date and Time are copied into the packet. The packet is
        /// sent with Code and the tab number in either case, and a later ResF10DataPacket is
        /// handled in Cm_DoCMReceiveData.
        /// </summary>
        public override void RequestData()
        {
            if (Code == 0)
                return;
            ReqF10DataPacket pack = new ReqF10DataPacket();
            F10DataRec data = Dc.GetF10Data(Code);
            F10Field f10Field;
            if (data != null && data.F10FieldData.TryGetValue(_mouseIndex, out f10Field))
            {
                pack.Date = f10Field.Date;
                pack.Time = f10Field.Time;
                // Splitting only on CRLF keeps blank lines as empty entries; the resulting line
                // count sets the scroll range against the visible rows.
                _content = f10Field.Context.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                _vscroll.SetScrollData(VisibleRowCount, _content.Length);
            }
            pack.Code = Code;
            // The raw _mouseIndex, not the clamped MouseIndex, is sent, cast to a byte.
            pack.F10Field = (byte)_mouseIndex;
            Cm.Request(pack);
        }

        /// <summary>
        /// Reacts only to a ResF10DataPacket, and only once the parent's handle exists and the
        /// parent is a CtrlCommon. The packet itself is not read: the record for the current Code
        /// and tab is read again and gives either the text lines or the no-data line.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResF10DataPacket && ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
            {
                F10DataRec data = Dc.GetF10Data(Code);
                if (data != null)
                {
                    F10Field f10Field;
                    if (data.F10FieldData.TryGetValue(_mouseIndex, out f10Field))
                    {
                        _content = f10Field.Context.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                        _vscroll.SetScrollData(VisibleRowCount, _content.Length);
                    }
                    else
                        _content = new[] { "暂无数据" };
                }
                else
                    _content = new[] { "暂无数据" };
                // CtrlCommon.InvalidateRegion is bound to a SafeDrawChart delegate so
                // Control.Invoke can run it on the thread that owns the parent's handle; Invoke
                // waits for it to finish.
                SafeDrawChart d = ((CtrlCommon)ParentControl).InvalidateRegion;
                ParentControl.Invoke(d, new object[] { this });
            }
        }

        /// <summary>
        /// Keeps a 12 pixel scroll bar on the right edge, below the two tab rows. This assumes
        /// ParentControl is a CtrlCommon; the repaint is skipped until its handle exists.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Example with X = Y = 0, Width 942, Height 300 and RowHeight 18: the bar sits at x
            // 930, y 38, is 12 wide and 300 - 36 - 3 = 261 high, lining up with the right edge of
            // DrawContent's text box.
            _vscroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12, ClientRectangle.Y + 2 * RowHeight + 2, 12, ClientRectangle.Height - 2 * RowHeight - 3);
            // Control.Invoke cannot run before the handle exists, so the repaint is skipped until
            // then.
            if (ParentControl.IsHandleCreated)
            {
                SafeDrawChart d = ((CtrlCommon)ParentControl).InvalidateRegion;
                ParentControl.Invoke(d, new object[] { this });
            }
        }

        /// <summary>
        /// Chooses the tab captions for the new market: sixteen for the stock, page/TDX and fund
        /// groups, seven for Report, nine for the bond group, and none for any other market. The
        /// selected tab is left unchanged and MouseIndex clamps it on its next read; no data is
        /// requested here.
        /// </summary>
        protected override void OnMarketChanged()
        {
            base.OnMarketChanged();
            switch (Market)
            {
                case MarketType.SHALev1:
                case MarketType.SZALev1:
                case MarketType.SHBLev1:
                case MarketType.SZBLev1:
                case MarketType.Sme:
                case MarketType.Gem:
                case MarketType.ShangHai:
                case MarketType.ShenZhen:
                case MarketType.GeGu:
                case MarketType.Gme:
                    // Each branch clears the list first, so no caption from the previous market
                    // remains.
                    captions.Clear();
                    captions.Add("最新动态");
                    captions.Add("公司概况");
                    captions.Add("股本结构");
                    captions.Add("相关报道");
                    captions.Add("公司公告");
                    captions.Add("股改大事");
                    captions.Add("财务分析");
                    captions.Add("重要事项");
                    captions.Add("持股情况");
                    captions.Add("历年分配");
                    captions.Add("分析评论");
                    captions.Add("行业分析");
                    captions.Add("经营分析");
                    captions.Add("高管介绍");
                    captions.Add("机构持股");
                    captions.Add("关联个股");
                    break;
                case MarketType.Page:
                case MarketType.TDX:
                    captions.Clear();
                    captions.Add("今日提示");
                    captions.Add("公告快递");
                    captions.Add("标题新闻");
                    captions.Add("基金净值");
                    captions.Add("新股发行");
                    captions.Add("增发配股");
                    captions.Add("首发审核");
                    captions.Add("新股分析");
                    captions.Add("业绩预告");
                    captions.Add("三板行情");
                    captions.Add("强弱排行");
                    captions.Add("海外股市");
                    captions.Add("盘中分析");
                    captions.Add("发行上市");
                    captions.Add("上市资格");
                    captions.Add("投资日历");
                    break;
                case MarketType.Report:
                    captions.Clear();
                    captions.Add("指数信息");
                    captions.Add("成分股");
                    captions.Add("历史成分");
                    captions.Add("样本股");
                    captions.Add("指数评论");
                    captions.Add("股本排行");
                    captions.Add("业绩排行");
                    break;
                case MarketType.HangJiaShengA:
                case MarketType.HangJiaShengB:
                case MarketType.SH_GuoZhai:
                case MarketType.SZ_GuoZhai:
                case MarketType.SH_QiZhai:
                case MarketType.SZ_QiZhai:
                case MarketType.SH_ZhuanZhai:
                case MarketType.SZ_ZhuanZhai:
                case MarketType.SH_HuiGou:
                case MarketType.SZ_HuiGou:
                case MarketType.SH_GongSiZhai:
                case MarketType.SZ_GongSiZhai:
                    captions.Clear();
                    captions.Add("最新动态");
                    captions.Add("债券概况");
                    captions.Add("债券回购");
                    captions.Add("回购折算");
                    captions.Add("公司公告");
                    captions.Add("折算比例");
                    captions.Add("应付利息");
                    captions.Add("债券知识");
                    captions.Add("付息情况");
                    break;
                case MarketType.SZ_JiJin:
                case MarketType.SH_JiJin:
                case MarketType.SZ_ETF500:
                case MarketType.SH_ETF500:
                    captions.Clear();
                    captions.Add("最新动态");
                    captions.Add("基金概况");
                    captions.Add("基金份额");
                    captions.Add("基金评论");
                    captions.Add("基金公告");
                    captions.Add("净值变化");
                    captions.Add("财务分析");
                    captions.Add("重要事项");
                    captions.Add("持股情况");
                    captions.Add("历年分配");
                    captions.Add("投资组合");
                    captions.Add("行业分析");
                    captions.Add("经营分析");
                    captions.Add("高管介绍");
                    captions.Add("持仓变化");
                    captions.Add("关联基金");
                    break;
                // These markets fall through to default and get no captions, so the strip shows
                // empty cells and MouseIndex reads as 0.
                case MarketType.SZ_ZhuangAi:
                case MarketType.SH_ZhuangAi:
                case MarketType.SH_LOF:
                case MarketType.SZ_LOF:
                default:
                    captions.Clear();
                    break;
            }
        }

        /// <summary>
        /// Shows cached text for the same tab of the new security without sending a request. If the
        /// security has a record but no entry for this tab, a no-data line is shown.
        /// </summary>
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            F10DataRec data = Dc.GetF10Data(Code);
            if (data != null)
            {
                F10Field f10Field;
                if (data.F10FieldData.TryGetValue(_mouseIndex, out f10Field))
                {
                    _content = f10Field.Context.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    _vscroll.SetScrollData(VisibleRowCount, _content.Length);
                }
                else
                {
                    _content = new[] { "暂无数据" };
                    // The scroll range is set to a single line in a single visible row to match
                    // the one no-data line.
                    _vscroll.SetScrollData(1, 1);
                }
            }
            else
            {
                _content = new[] { "暂无数据" };
                _vscroll.SetScrollData(1, 1);
            }
            InvalidateRegion(this);

        }
        #endregion

        #region 键盘鼠标响应
        /// <summary>
        /// 鼠标滚轮响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel handling is left to the scroll bar, and its result is returned; a position
            // change comes back through VscrollPositionChanged.
            return _vscroll.OnMouseWheel(sender, e);
        }

        /// <summary>
        /// 热键按下响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            // Left and Right cycle the tabs, PageUp and PageDown (Prior and Next) move by
            // VisibleDataRowCount - 3 lines, and Up and Down move by one line. These keys return
            // true as handled; any other key goes to the base class.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    LeftRightChange(true);
                    return true;
                case Keys.Right:
                    LeftRightChange(false);
                    return true;
                case Keys.Prior:
                    _vscroll.Position -= VisibleDataRowCount - 3;
                    return true;
                case Keys.Up:
                    _vscroll.Position -= 1;
                    return true;
                case Keys.Next:
                    _vscroll.Position += VisibleDataRowCount - 3;
                    return true;
                case Keys.Down:
                    _vscroll.Position += 1;
                    return true;
            }
            return base.OnKeyDown(sender, e);
        }
        /// <summary>
        /// 键盘松开响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnKeyUp(object sender, KeyEventArgs e)
        {
            // Every key release, handled here or not, calls RequestData for the current tab, so
            // each Left or Right step is followed by one request. It returns true for every key.
            RequestData();
            return true;
        }
        /// <summary>
        /// Moves the selection by one tab with wrap-around and shows whatever text the record
        /// already holds for that tab. Example with 16 captions: Right from 16 gives 17, which
        /// wraps to 1, and Left from 1 gives 0, which wraps to 16. No request is sent here; OnKeyUp
        /// sends it.
        /// </summary>
        private void LeftRightChange(bool isLeft)
        {
            if (isLeft)
            {
                _mouseIndex--;
                if (_mouseIndex == 0)
                {
                    _mouseIndex = captions.Count;
                }
            }
            else
            {
                _mouseIndex++;
                if (_mouseIndex == captions.Count + 1)
                {
                    _mouseIndex = 1;
                }
            }
            F10DataRec data = Dc.GetF10Data(Code);
            if (data != null)
            {
                F10Field f10Field;
                if (data.F10FieldData.TryGetValue(_mouseIndex, out f10Field))
                {
                    _content = f10Field.Context.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    _vscroll.SetScrollData(VisibleRowCount, _content.Length);
                }
                else
                    _content = new[] { "暂无数据" };
            }
            else
                _content = new[] { "暂无数据" };
            // Returns to the first line of the new tab's text; the repaint below runs in every
            // case.
            if (_currentColumIndex != 0)
            {
                _vscroll.Position = 0;
            }
            InvalidateRegion(this);
        }
        #endregion
    }
}
