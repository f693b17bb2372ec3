/*
 * Draws a ranking panel with a gradient title header, then two stacked lists of stock codes taken
 * from Dc.GetRankOrgData(BlockId), chosen by RankTypeTop and RankTypeBottom. OnSizeChanged lays
 * out _headRect and _contentRect; ViewCount, DynamicRowHeight and CalculateRowIndex all derive
 * from _contentRect, so drawing, hit testing and keyboard moves share one row grid.
 * CurrentRowIndex is the single selection state shared by painting, keys and mouse. Enter or a
 * double click maps the selected row back to its list and calls GotoPage with a quoteloader
 * address for that code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using System.Drawing.Drawing2D;
using DalsaVexDataCore;
using SolveZa.Service;

namespace SolveZa.FullView
{
    /// <summary>
    /// Panel listing a top half and a bottom half of ranked stocks, with keyboard and mouse
    /// selection.
    /// </summary>
    internal class StockRank : QuoteControlBase
    {
        /// <summary>
        /// Title strip one RowHeight tall across the top of the client area.
        /// </summary>
        private Rectangle _headRect;
        /// <summary>
        /// Area under the header, inset horizontally by HorizontalPadding; every row position, row
        /// count and hit test is computed from it.
        /// </summary>
        private Rectangle _contentRect;
        /// <summary>
        /// Key for Dc.GetRankOrgData; it is looked up again on every paint, Enter and double click,
        /// so a new value shows on the next repaint.
        /// </summary>
        private string _blockId;
        /// <summary>
        /// Selects the top list from RankData; RankType.ForUP shows the DifferRangeDetail field,
        /// any other type the DifferRange5MintDetail field.
        /// </summary>
        private RankType _rankTypeTop;
        /// <summary>
        /// Selects the bottom list; RankType.ForDown shows DifferRangeDetail, any other type
        /// DifferRange5MintDetail.
        /// </summary>
        private RankType _rankTypeBottom;
        private string _title;
        /// <summary>
        /// Row numbers are 1-based: 1..ViewCount are the top list, ViewCount+1..2*ViewCount the
        /// bottom list; 0 or less means no selection.
        /// </summary>
        private int _currentRowIndex;
        private int _horizontalPadding;
        private int _colIndex;

        public StockRank()
        {
            // Selection starts at 0, which the painting, Enter and double-click code all treat as
            // no selected row.
            ColIndex = -1;
            CurrentRowIndex = 0;
            // Padding is assigned before the rectangles below because _contentRect's inset and
            // width are computed from it.
            HorizontalPadding = 4;
            // The client area may still be empty here; OnSizeChanged rebuilds both rectangles with
            // real sizes.
            _headRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.RowHeight);
            _contentRect = new Rectangle(this.ClientRectangle.X + HorizontalPadding, this.ClientRectangle.Y + this.RowHeight, this.ClientRectangle.Width - 2 * HorizontalPadding, this.ClientRectangle.Height - this.RowHeight);
        }

        #region 内部属性

        public string BlockId
        {
            get
            {
                return _blockId;
            }
            set
            {
                _blockId = value;
            }
        }

        public RankType RankTypeTop
        {
            get
            {
                return _rankTypeTop;
            }
            set
            {
                _rankTypeTop = value;
            }
        }

        public RankType RankTypeBottom
        {
            get
            {
                return _rankTypeBottom;
            }
            set
            {
                _rankTypeBottom = value;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// The setter neither checks the range nor repaints; callers must keep it within
        /// 0..2*ViewCount and call InvalidateRegion themselves.
        /// </summary>
        public int CurrentRowIndex
        {
            get
            {
                return _currentRowIndex;
            }
            set
            {
                _currentRowIndex = value;
            }
        }

        /// <summary>
        /// Changing this does not move _contentRect until the next OnSizeChanged rebuilds it.
        /// </summary>
        public int HorizontalPadding
        {
            get
            {
                return _horizontalPadding;
            }
            set
            {
                _horizontalPadding = value;
            }
        }

        /// <summary>
        /// Rows per half: whole content rows that fit, split between two halves, capped at 5.
        /// Example: height 200, row 17 gives 200/17 = 11 rows, 5 per half.
        /// </summary>
        private int ViewCount
        {
            get
            {
                // Removing the remainder makes the division exact. Example: content height 100
                // with row height 17 leaves 15, so 85/17 = 5 rows and 5/2 = 2 per half; a content
                // area shorter than two rows gives 0.
                int leftHeight = _contentRect.Height % ContentRowHeight;
                int count = (_contentRect.Height - leftHeight) / ContentRowHeight / 2;
                // The cap keeps each half at five rows even when the panel is tall.
                if (count > 5)
                    count = 5;
                return count;
            }
        }

        /// <summary>
        /// Spreads the content height over all rows so the halves fill the panel, but never below
        /// the font row height. Example: height 200, 10 rows gives 20 px each.
        /// </summary>
        private int DynamicRowHeight
        {
            get
            {
                int rowHeight = 0;
                // With no visible rows the division is skipped and the font row height is used.
                if (ViewCount > 0)
                {
                    // Same exact-division step as ViewCount, but dividing by the total row count
                    // instead of the font height.
                    int leftHeight = _contentRect.Height % (ViewCount * 2);
                    rowHeight = (_contentRect.Height - leftHeight) / (ViewCount * 2);
                }

                // Keeps text from being clipped when the even spread would be smaller than the
                // font needs.
                if (rowHeight < ContentRowHeight)
                    rowHeight = ContentRowHeight;

                return rowHeight;
            }
        }

        /// <summary>
        /// Read from the current quote font on every access, so a font change alters ViewCount and
        /// DynamicRowHeight on the next layout computation.
        /// </summary>
        private int ContentRowHeight
        {
            get
            {
                // Font height rounded up plus one pixel of spacing.
                return (Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzCharFont12.Height)) + 1);
            }
        }

        public int ColIndex
        {
            get
            {
                return _colIndex;
            }
            set
            {
                _colIndex = value;
            }
        }

        #endregion

        /// <summary>
        /// Example: client 200x150 with RowHeight 20 and padding 4 gives a header of (1,0,198,20)
        /// and content of (4,20,192,130).
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The header is inset by one pixel on each side so its highlight lines stay inside the
            // border.
            _headRect = new Rectangle(this.ClientRectangle.X + 1, this.ClientRectangle.Y, this.ClientRectangle.Width - 2, this.RowHeight );
            _contentRect = new Rectangle(this.ClientRectangle.X + HorizontalPadding, this.ClientRectangle.Y + this.RowHeight, this.ClientRectangle.Width - 2 * HorizontalPadding, this.ClientRectangle.Height - this.RowHeight);
            base.OnSizeChanged(e);
        }

        public override void DrawBackground(Graphics graphics)
        {
            // The whole client area is filled first so rows and lines drawn afterwards are not
            // covered; header, divider and rows follow in that order.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            #region 标题栏绘制
            // A new gradient brush is built for each paint from the current theme colours and
            // disposed right after the header fill.
            LinearGradientBrush backBrush = new LinearGradientBrush(_headRect,
               ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor,
               ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, LinearGradientMode.Vertical);
            graphics.FillRectangle(backBrush, _headRect);
            backBrush.Dispose();

            // The title starts 4 px in from the header's left edge and is centred vertically, one
            // pixel low.
            graphics.DrawString(Title, QuoteFontManager.CurrentQuoteFont.Font9,
                QuoteDrawService.BrushColorHTabFontNormal, new PointF(_headRect.X + 4, _headRect.Y + _headRect.Height / 2 + 1),
                   QuoteDrawService.StringFormat_VCenter_HLeft);

            // The top and left highlight edges give the header a raised look.
            graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor,
               _headRect.Left, _headRect.Top, _headRect.Right - 1, _headRect.Top);
            graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor,
               _headRect.Left, _headRect.Top, _headRect.Left, _headRect.Bottom - 1);
            #endregion

            #region 区块绘制
            // Divider line at the bottom of the top half.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, _contentRect.X - HorizontalPadding,
                _contentRect.Y + DynamicRowHeight * ViewCount - 1,
                _contentRect.X + this.ClientRectangle.Width,
                _contentRect.Y + DynamicRowHeight * ViewCount - 1);

            // When no ranking record exists for BlockId, only the background, header and divider
            // are drawn.
            RankOrgDataRec rankData = Dc.GetRankOrgData(BlockId);
            if (rankData != null)
            {
                // value and brush are reused as out parameters for every field read in both
                // halves.
                string value = string.Empty;
                SolidBrush brush = QuoteDrawService.BrushColorNormal;
                // 画上半部
                List<int> listTop;
                if (rankData.RankData.TryGetValue(RankTypeTop, out listTop))
                {
                    // The loop stops at whichever is smaller, ViewCount or the list length, so a
                    // short list leaves the remaining rows blank.
                    for (int index = 0; (index < ViewCount && index < listTop.Count); index++)
                    {
                        // Each row has its own try, so a failure in one row is logged and the rows
                        // after it are still drawn.
                        try
                        {
                            // Example: content Y 20, row height 20, index 2 gives a row top of 20
                            // + 40 + 2 = 62.
                            Rectangle rect = new Rectangle(_contentRect.X, _contentRect.Y + index * DynamicRowHeight + 2,
                                _contentRect.Width, DynamicRowHeight);

                            // 绘制名称
                            graphics.DrawString(Dc.GetFieldDataString(listTop[index], FieldIndex.Name), QuoteFontManager.CurrentQuoteFont.Font12,
                                DrawTools.GetBrush(listTop[index], FieldIndex.Name), rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                            // Change is right-aligned over the full row width; price then uses two
                            // thirds of it so the two values sit in separate columns.
                            rect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);

                            // 绘制涨幅或者涨速
                            if (RankTypeTop == RankType.ForUP)
                            {
                                ReadFieldInfo.GetFieldInfo(listTop[index], "DifferRangeDetail",
                                    out value, out brush);
                                DrawTools.DrawChineseAndNumber(graphics, value, brush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                            }
                            else
                            {
                                ReadFieldInfo.GetFieldInfo(listTop[index], "DifferRange5MintDetail",
                                    out value, out brush); 
                                DrawTools.DrawChineseAndNumber(graphics, value, brush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                            }

                            // 绘制最新价
                            rect = new Rectangle(rect.X, rect.Y, rect.Width / 3 * 2, rect.Height);
                            // The price box uses two thirds of the width, truncated before
                            // doubling: a 192 px row gives 128 px, a 100 px row gives 66 px.
                            ReadFieldInfo.GetFieldInfo(listTop[index], "Now",
                                    out value, out brush);
                            DrawTools.DrawChineseAndNumber(graphics, value, brush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);


                            // 绘制选中行下划线
                            if ((index + 1) == CurrentRowIndex)
                            {
                                // The underline sits on the last pixel of the row; top rows match
                                // CurrentRowIndex as index + 1.
                                graphics.DrawLine(QuoteDrawService.PenSelectedOrangeColor, _contentRect.X, _contentRect.Y + (index + 1) * DynamicRowHeight - 1, _contentRect.X + _contentRect.Width, _contentRect.Y + (index + 1) * DynamicRowHeight - 1);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the exception message is logged; the row is simply left partly
                            // drawn.
                            LogUtilities.LogMessage(ex.Message);
                        }
                    }
                }

                // 画下半部
                List<int> listBottom;
                // The bottom list is drawn even when the top list is absent from RankData.
                if (rankData.RankData.TryGetValue(RankTypeBottom, out listBottom))
                {
                    for (int index = 0; (index < ViewCount && index < listBottom.Count); index++)
                    {
                        try
                        {
                            // Bottom rows start after the ViewCount top rows.
                            Rectangle rect = new Rectangle(_contentRect.X, _contentRect.Y + (index + ViewCount) * DynamicRowHeight + 2,
                                _contentRect.Width, DynamicRowHeight);

                            // 绘制名称
                            graphics.DrawString(Dc.GetFieldDataString(listBottom[index], FieldIndex.Name), QuoteFontManager.CurrentQuoteFont.Font12,
                                DrawTools.GetBrush(listBottom[index], FieldIndex.Name), rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                            rect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);

                            // 绘制涨幅或者涨速
                            if (RankTypeBottom == RankType.ForDown)
                            {
                                // Same field choice as the top half, keyed on ForDown instead of
                                // ForUP.
                                ReadFieldInfo.GetFieldInfo(listBottom[index], "DifferRangeDetail",
                                    out value, out brush);
                                DrawTools.DrawChineseAndNumber(graphics, value, brush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                            }
                            else
                            {
                                ReadFieldInfo.GetFieldInfo(listBottom[index], "DifferRange5MintDetail",
                                    out value, out brush);
                                DrawTools.DrawChineseAndNumber(graphics, value, brush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                            }

                            // 绘制最新价
                            rect = new Rectangle(rect.X, rect.Y, rect.Width / 3 * 2, rect.Height);
                            ReadFieldInfo.GetFieldInfo(listBottom[index], "Now",
                                    out value, out brush);
                            DrawTools.DrawChineseAndNumber(graphics, value, brush, QuoteFontManager.CurrentQuoteFont.Font12, rect, QuoteDrawService.StringFormat_VCenter_HRight);

                            // 绘制选中行下划线
                            if ((index + 1 + ViewCount) == CurrentRowIndex)
                            {
                                // Bottom rows are numbered after the top half, so with ViewCount 5
                                // the first bottom row underlines when CurrentRowIndex is 6.
                                graphics.DrawLine(QuoteDrawService.PenSelectedOrangeColor, _contentRect.X, 
                                    _contentRect.Y + (index + ViewCount + 1) * DynamicRowHeight - 1, 
                                    _contentRect.X + _contentRect.Width,
                                    _contentRect.Y + (index + ViewCount + 1) * DynamicRowHeight - 1);
                            }
                        }
                        catch (Exception ex)
                        {
                            // As in the top half, a failing row is logged and skipped.
                            LogUtilities.LogMessage(ex.Message);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns true for Up and Down always and for Return only when a row is selected; Right
        /// and all other keys return false. Example: ViewCount 5, row 1 with Up goes to row 10.
        /// </summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            bool handle = false;
            // Up and Down wrap around across both halves: below 1 goes to the last row, past the
            // last goes to row 1.
            int rowCount = ViewCount * 2;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    {
                        CurrentRowIndex--;
                        if (CurrentRowIndex < 1)
                        {
                            CurrentRowIndex = rowCount;
                        }
                        handle = true;
                        InvalidateRegion(this);
                        break;
                    }
                case Keys.Down:
                    {
                        CurrentRowIndex++;
                        if (CurrentRowIndex > rowCount)
                        {
                            CurrentRowIndex = 1;
                        }
                        handle = true;
                        InvalidateRegion(this);
                        break;
                    }
                case Keys.Return:
                    {
                        // Return still counts as handled when no record exists or the row is past
                        // the list end.
                        if (CurrentRowIndex > 0)
                        {
                            RankOrgDataRec rankData = Dc.GetRankOrgData(BlockId);
                            if (rankData != null)
                            {
                                // Maps the 1-based row onto the top or bottom list; rows past the
                                // end of the list are ignored.
                                if (CurrentRowIndex <= ViewCount)
                                {
                                    List<int> listTop;
                                    // The count check keeps a selected row beyond a short list
                                    // from indexing past its end.
                                    if (rankData.RankData.TryGetValue(RankTypeTop, out listTop) && CurrentRowIndex <= listTop.Count)
                                    {
                                        // The selected row's stock code is put into a quoteloader
                                        // address that opens that stock's trend view.
                                        string res = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", listTop[CurrentRowIndex - 1]);
                                        GotoPage(res);
                                    }
                                }
                                else
                                {
                                    List<int> listBottom;
                                    // Example: ViewCount 5 and row 7 needs at least 2 bottom items
                                    // and opens listBottom[1].
                                    if (rankData.RankData.TryGetValue(RankTypeBottom, out listBottom) && CurrentRowIndex - ViewCount <= listBottom.Count)
                                    {
                                        string res = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", listBottom[CurrentRowIndex - ViewCount - 1]);
                                        GotoPage(res);
                                    }
                                }
                            }
                            handle = true;
                        }
                        break;
                    }
                case Keys.Right:
                    {
                        break;
                    }
            }
            return handle;
        }

        /// <summary>
        /// Unlike a double click, a single click selects a row even over the header or with no data
        /// rows.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // A click anywhere selects a row; outside the content area the computation yields row
            // 1.
            base.OnMouseDown(sender, e);
            // 调整选中的位置
            CurrentRowIndex = CalculateRowIndex(e.X, e.Y);
            InvalidateRegion(this);
        }

        /// <summary>
        /// Shares the row-to-list mapping used by Enter.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double clicks outside the row area are ignored so the header cannot open a stock.
            if (!_contentRect.Contains(e.Location)) return;

            // The double click also moves the selection to the clicked row.
            CurrentRowIndex = CalculateRowIndex(e.X, e.Y);
            if (CurrentRowIndex > 0)
            {
                RankOrgDataRec rankData = Dc.GetRankOrgData(BlockId);
                if (rankData != null)
                {
                    if (CurrentRowIndex <= ViewCount)
                    {
                        List<int> listTop;
                        if (rankData.RankData.TryGetValue(RankTypeTop, out listTop) && CurrentRowIndex <= listTop.Count)
                        {
                            string res = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", listTop[CurrentRowIndex - 1]);
                            GotoPage(res);
                            // Stops after opening a top-list stock; the bottom branch cannot run
                            // anyway.
                            return;
                        }
                    }
                    else
                    {
                        List<int> listBottom;
                        if (rankData.RankData.TryGetValue(RankTypeBottom, out listBottom) && CurrentRowIndex - ViewCount <= listBottom.Count)
                        {
                            string res = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", listBottom[CurrentRowIndex - ViewCount - 1]);
                            GotoPage(res);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a 1-based row from a y position by stepping row heights; points above or below
        /// the rows give 1.
        /// </summary>
        private int CalculateRowIndex(int x, int y)
        {
            // Example: content Y 20, row height 20, y 65 gives offset 45, which passes 20 and 40
            // but not 60, so row 3; with ViewCount 0 the range is empty and 1 is returned.
            int row = 1;
            if (y > _contentRect.Y && y < ViewCount * DynamicRowHeight * 2 + _contentRect.Y)
            {
                while ((y - _contentRect.Y) > (row * DynamicRowHeight))
                {
                    row++;
                }
            }

            return row;
        }

        /// <summary>
        /// The class holds no disposable fields; the header brush is created and disposed within
        /// each DrawBackground call.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

    }
}
