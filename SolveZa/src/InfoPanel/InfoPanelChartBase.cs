/*
 * Lays out and paints an info panel as a grid of rows and columns described by an InfoPanelChart,
 * with an optional header strip at the top. The layout properties turn the chart's row count and
 * per-row margins into heights for the host, and ContentRectangle and HeadRectangle split the
 * client area between header and data. DrawBackground walks the rows in order, adding up margins
 * to place separator lines and cells, and fills each cell from a field lookup keyed by Code.
 * Subclasses set Chart and call DrawHead when they paint the header.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SolveZa.Base;
using SolveZa.Service;
using DalsaVexDataCore;
using LorreNor;

namespace SolveZa.InfoPanel
{
    internal abstract class InfoPanelChartBase : QuoteControlBase
    {
        #region Fields
        /// <summary>
        /// Decides whether a header strip is reserved at the top: it shifts and shrinks
        /// ContentRectangle, removes one row from VisibleDataRowCount and turns DrawHead into a
        /// no-op when false.
        /// </summary>
        private bool _hasHead;
        /// <summary>
        /// Row and column layout used by the layout properties and DrawBackground; while it is null
        /// those properties report zero or the base value and only the background fill is painted.
        /// </summary>
        private InfoPanelChart _chart;
        private string _chartName;
        /// <summary>
        /// Inset applied to both the left and right sides of ContentRectangle, so the content width
        /// shrinks by twice this value.
        /// </summary>
        private int _horizontalPadding;

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the header-enabled constructor and then sets ChartName to empty; only this
        /// path gives ChartName a non-null starting value.
        /// </summary>
        protected InfoPanelChartBase()
            : this(true)
        {
            _chartName = string.Empty;
        }

        protected InfoPanelChartBase(bool hasHead)
        {
            IsTabChart = false;
            // Default inset of 4 pixels on each side of the content area.
            HorizontalPadding = 4;
            _hasHead = hasHead;
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Empty hook that subclasses can override to start periodic work; the base class does
        /// nothing.
        /// </summary>
        public virtual void StartTimer()
        {
        }

        /// <summary>
        /// Empty hook paired with StartTimer for subclasses to stop that work.
        /// </summary>
        public virtual void StopTimer()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// 获取或设置图表名称
        /// </summary>
        public virtual string ChartName
        {
            get { return _chartName; }
            set { _chartName = value; }
        }

        /// <summary>
        /// 获取或设置图表结构
        /// </summary>
        public InfoPanelChart Chart
        {
            get { return _chart; }
            set { _chart = value; }
        }

        /// <summary>
        /// 获取或设置是否具有图标头
        /// </summary>
        protected bool HasHead
        {
            get { return _hasHead; }
            set { _hasHead = value; }
        }

        /// <summary>
        /// 获取窗口最小高度
        /// </summary>
        public override int LayoutMinHeight
        {
            get
            {
                // With no chart there are no rows, so the minimum height is zero rather than the
                // base value.
                if (Chart == null)
                {
                    return 0;
                }

                int chartMargin = 0;
                foreach (InfoPanelChartRow row in Chart.Rows)
                {
                    chartMargin += row.MarginTop;
                    chartMargin += row.MarginBottom;
                }

                // Each row gets MinRowHeight plus its own top and bottom margins; for example 3
                // rows at 20 with margins of 2 and 3 on each row give 60 + 15 = 75.
                return Chart.Rows.Count * MinRowHeight + chartMargin;
            }
        }

        /// <summary>
        /// 获取窗口最佳高度
        /// </summary>
        public override int LayoutDynamicHeight
        {
            get
            {
                if (Chart == null)
                {
                    // Unlike LayoutMinHeight, a missing chart falls back to the base class height
                    // instead of zero.
                    return base.LayoutDynamicHeight;
                }

                int chartMargin = 0;
                foreach (InfoPanelChartRow row in Chart.Rows)
                {
                    chartMargin += row.MarginTop;
                    chartMargin += row.MarginBottom;
                }

                // Same sum as LayoutMinHeight but with the full RowHeight per row.
                return Chart.Rows.Count * RowHeight + chartMargin;
            }
        }

        /// <summary>
        /// 获取窗口表格行数
        /// </summary>
        public override int LayoutRowCount
        {
            get
            {
                if (Chart == null)
                {
                    return 0;
                }

                return Chart.Rows.Count;
            }
        }

        /// <summary>
        /// 获取窗口期待的表格边缘宽度
        /// </summary>
        public override int LayoutChartMargin
        {
            get
            {
                if (Chart == null)
                {
                    return 0;
                }

                int chartMargin = 0;
                foreach (InfoPanelChartRow row in Chart.Rows)
                {
                    chartMargin += row.MarginTop;
                    chartMargin += row.MarginBottom;
                }

                // Total of every row's MarginTop and MarginBottom, the same sum used inside the
                // two height properties.
                return chartMargin;
            }
        }

        /// <summary>
        /// 获取窗口可见数据行数
        /// </summary>
        public override int VisibleDataRowCount
        {
            get
            {
                int result = base.VisibleDataRowCount;
                if (_hasHead)
                {
                    // One visible row is taken up by the header strip and does not hold data.
                    result -= 1;
                }

                // Clamped so that a panel too short to hold even the header reports zero rows,
                // never a negative count.
                if (result < 0)
                {
                    return 0;
                }

                return result;
            }
        }

        /// <summary>
        /// 获取窗口的每行动态高度
        /// </summary>
        public float RowDynamicHeight
        {
            get
            {
                // Spreads the content height evenly over the visible rows, for example 200 pixels
                // over 8 rows gives 25.0; the check avoids dividing by zero and falls back to the
                // fixed RowHeight.
                if (VisibleDataRowCount > 0)
                {
                    return (ContentRectangle.Height * 1.0f) / VisibleDataRowCount;
                }

                return RowHeight;
            }
        }

        /// <summary>
        /// 获取窗口表头矩形
        /// </summary>
        public virtual Rectangle HeadRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                // Full-width strip at the top of the client area, one MinRowHeight tall.
                return new Rectangle(r.X, ClientRectangle.Y, ClientRectangle.Width, MinRowHeight);
            }
        }

        /// <summary>
        /// 获取窗口内容矩形
        /// </summary>
        public virtual Rectangle ContentRectangle
        {
            get
            {
                Rectangle result;
                if (_hasHead)
                {
                    Rectangle r = ClientRectangle;
                    // Starts one pixel below the header and is inset by HorizontalPadding on both
                    // sides; for example a 200x300 client at the origin with padding 4,
                    // MinRowHeight 20 and RowHeight 22 gives (4, 21, 192, 277).
                    result = new Rectangle(r.X + HorizontalPadding, ClientRectangle.Y + MinRowHeight + 1,
                                           ClientRectangle.Width - 2 * HorizontalPadding,
                                           ClientRectangle.Height - RowHeight - 1);
                }
                else
                {
                    Rectangle r = ClientRectangle;
                    // Without a header the content keeps the full client height and only the
                    // horizontal inset is applied.
                    result = new Rectangle(r.X + HorizontalPadding, ClientRectangle.Y,
                                           ClientRectangle.Width - 2 * HorizontalPadding, ClientRectangle.Height);
                }

                return result;
            }
        }

        /// <summary>
        /// 获取或设置水平边距
        /// </summary>
        public int HorizontalPadding
        {
            get { return _horizontalPadding; }
            set { _horizontalPadding = value; }
        }

        /// <summary>
        /// 线程安全性进行检查
        /// </summary>
        public bool ThreadSafeCheck
        {
            get
            {
                // True only when the parent control exists, is not disposed and already has a
                // window handle, which WinForms needs before calls can be marshalled onto its
                // thread.
                if (ParentControl != null && !ParentControl.IsDisposed && ParentControl.IsHandleCreated)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// 请求数据
        /// </summary>
        public override void RequestData()
        {
            // A zero Code means there is nothing to load, so the base request is skipped entirely.
            if (Code == 0)
            {
                return;
            }

            base.RequestData();
        }

        /// <summary>
        /// 订阅数据
        /// </summary>
        public override void SubscribeData()
        {
            // Same zero-Code guard as RequestData, so no subscription is made either.
            if (Code == 0)
            {
                return;
            }

            base.SubscribeData();
        }

        #endregion

        #region Methods

        /// <summary>
        /// 窗口背景绘制
        /// </summary>
        /// <param name="graphics">图形对象</param>
        public override void DrawBackground(Graphics graphics)
        {
            // 填充背景
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            // The background fill above is always painted; rows and cells need a chart.
            if (Chart == null)
            {
                return;
            }

            // Running total of the margins of all rows above the current one plus the current
            // row's MarginTop; it pushes every following line and cell further down.
            int chartMargin = 0;

            int rowCount = Chart.Rows.Count;
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                InfoPanelChartRow row = Chart.Rows[rowIndex];

                // The previous row's bottom margin is added only once the loop moves on, so it
                // separates that row from this one.
                if ((rowIndex - 1) >= 0)
                {
                    chartMargin += Chart.Rows[rowIndex - 1].MarginBottom;
                }

                // 绘制分隔线
                if (row.TopLine)
                {

                    // The top separator is drawn before this row's MarginTop is added, so it sits
                    // above the margin gap; rows are placed by the fixed RowHeight, not
                    // RowDynamicHeight.
                    graphics.DrawLine(
                        (row.LineColor == LineColor.Common)
                            ? QuoteDrawService.PenMmdSpliterColor
                            : QuoteDrawService.PenQuoteInnerSpliterColor,
                        ContentRectangle.X, ContentRectangle.Y + (rowIndex) * RowHeight + chartMargin,
                        ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + (rowIndex) * RowHeight + chartMargin
                        );
                }

                // Adding MarginTop here places the bottom line and the cells below the gap; for
                // example with RowHeight 20, row 0 margins 2 and 3 and row 1 MarginTop 1, row 0
                // cells start at Y+2 and row 1 cells at Y+26.
                chartMargin += row.MarginTop;

                if (row.BottomLine)
                {

                    graphics.DrawLine(
                        (row.LineColor == LineColor.Common)
                            ? QuoteDrawService.PenMmdSpliterColor
                            : QuoteDrawService.PenQuoteInnerSpliterColor,
                        ContentRectangle.X, ContentRectangle.Y + (rowIndex) * RowHeight + chartMargin + RowHeight,
                        ContentRectangle.X + ContentRectangle.Width, ContentRectangle.Y + (rowIndex) * RowHeight + chartMargin + RowHeight
                        );
                }

                // Each column is drawn inside its own try block, so a failure in one cell is
                // logged and the remaining cells and rows still paint.
                foreach (InfoPanelChartColum table in row.Colums)
                {
                    try
                    {
                        // 计算单元格矩形
                        Rectangle valueBounds = new Rectangle(
                            Convert.ToInt32(ContentRectangle.X + table.X * ContentRectangle.Width + table.PaddingLeft),
                            ContentRectangle.Y + rowIndex * RowHeight + chartMargin,
                            Convert.ToInt32(table.Width * ContentRectangle.Width - table.PaddingLeft - table.PaddingRight),
                            RowHeight);

                        // Captions default to left alignment unless the column asks for Center or
                        // Far.
                        StringFormat captonFormat = QuoteDrawService.StringFormat_VCenter_HLeft;

                        if (table.CaptionAlgin == StringAlignment.Center)
                        {
                            captonFormat = QuoteDrawService.StringFormat_VCenter_HCenter;
                        }
                        else if (table.CaptionAlgin == StringAlignment.Far)
                        {
                            captonFormat = QuoteDrawService.StringFormat_VCenter_HRight;
                        }

                        // Values default to right alignment unless the column asks for Center or
                        // Near.
                        StringFormat valueFomat = QuoteDrawService.StringFormat_VCenter_HRight;
                        if (table.ValueAlign == StringAlignment.Center)
                        {
                            valueFomat = QuoteDrawService.StringFormat_VCenter_HCenter;
                        }
                        else if (table.ValueAlign == StringAlignment.Near)
                        {
                            valueFomat = QuoteDrawService.StringFormat_VCenter_HLeft;
                        }

                        // 画题目标题
                        if (string.IsNullOrEmpty(table.Caption) && string.IsNullOrEmpty(table.ValueField))
                        {
                            // A column with neither caption nor value field shows a right-aligned
                            // dash as a placeholder.
                            graphics.DrawString("─", QuoteFontManager.CurrentQuoteFont.Font9,
                                                QuoteDrawService.BrushColorNormal, valueBounds,
                                                QuoteDrawService.StringFormat_VCenter_HRight);
                        }
                        else if (!string.IsNullOrEmpty(table.Caption))
                        {
                            DrawTools.DrawChineseAndNumber(graphics, table.Caption, QuoteDrawService.BrushColorNormal, QuoteFontManager.CurrentQuoteFont.Font10,
                                                valueBounds, captonFormat);

                            // Marks are drawn only next to a caption, never for value-only cells.
                            if (table.MarkLocation != MarkLocation.None)
                            {
                                InfoPanelUtility.DrawMark(graphics, table.Caption, table.MarkValue, table.MarkLocation, valueBounds);
                            }
                        }

                        // Values are looked up only when a field is named and Code is nonzero; the
                        // caption and the value share the same cell rectangle and differ only in
                        // alignment.
                        if (!string.IsNullOrEmpty(table.ValueField) && Code != 0)
                        {
                            SolidBrush valueBrush = QuoteDrawService.BrushColorNormal;
                            string value = string.Empty;
                            // Fills both the display text and the brush colour for this field of
                            // the current Code.
                            ReadFieldInfo.GetFieldInfo(Code, table.ValueField, out value, out valueBrush);


                            if (table.ValueField.Equals("BondCBNet") ||
                                table.ValueField.Equals("BondCBYtm") ||
                                table.ValueField.Equals("BondCBDate"))
                            {
                                // These three bond fields show their value only when the user has
                                // that right; otherwise a lock character is drawn in the normal
                                // colour in place of the value.
                                if (SystemConfig.UserInfo.HaveDebtMemberRight)
                                {
                                    DrawTools.DrawChineseAndNumber(graphics, value, valueBrush,
                                                        QuoteFontManager.CurrentQuoteFont.Font10, new Rectangle(valueBounds.X, valueBounds.Y - 1,
                                                                                  valueBounds.Width,
                                                                                  valueBounds.Height), valueFomat);
                                }
                                else
                                {
                                    DrawTools.DrawChineseAndNumber(graphics, "锁", QuoteDrawService.BrushColorNormal,
                                                        QuoteFontManager.CurrentQuoteFont.Font10, new Rectangle(valueBounds.X - 1, valueBounds.Y - 1,
                                                                                  valueBounds.Width,
                                                                                  valueBounds.Height), valueFomat);
                                }
                            }
                            else if (!table.ValueField.Equals("Delta", StringComparison.CurrentCultureIgnoreCase) &&
                                table.ValueField.EndsWith("Delta") &&
                                     table.ValueField != "OptionDelta")
                            {
                                // A zero or dash value leaves these cells blank instead of
                                // printing a placeholder.
                                if (value != "0" && value != "─")
                                {
                                    graphics.DrawString(value, QuoteFontManager.CurrentQuoteFont.FontArial10, valueBrush,
                                                 new Rectangle(valueBounds.X + 2, valueBounds.Y - 1, valueBounds.Width,
                                                               valueBounds.Height), valueFomat);
                                }
                            }
                            else
                            {
                                // The dash placeholder is nudged one pixel further left than
                                // ordinary values; all values are raised one pixel.
                                if (value == "─")
                                {
                                    DrawTools.DrawChineseAndNumber(graphics, value, valueBrush,
                                                        QuoteFontManager.CurrentQuoteFont.Font10, new Rectangle(valueBounds.X - 1, valueBounds.Y - 1,
                                                                                  valueBounds.Width,
                                                                                  valueBounds.Height), valueFomat);
                                }
                                else
                                {
                                    DrawTools.DrawChineseAndNumber(graphics, value, valueBrush,
                                                        QuoteFontManager.CurrentQuoteFont.Font10, new Rectangle(valueBounds.X, valueBounds.Y - 1,
                                                                                  valueBounds.Width,
                                                                                  valueBounds.Height), valueFomat);
                                }

                            }
                        }
                    }
                    catch (Exception e1)
                    {
                        // Only the message is logged and the exception is swallowed, so painting
                        // carries on with the next cell.
                        LogUtilities.LogMessage(e1.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 绘制表格头
        /// </summary>
        /// <param name="graphics">GDI绘图对象</param>
        /// <param name="title">表格标题</param>
        protected void DrawHead(Graphics graphics, string title)
        {
            // Panels built without a header draw nothing here, even when a title is passed.
            if (!_hasHead)
            {
                return;
            }

            graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, HeadRectangle);
            Rectangle rect = new Rectangle(HeadRectangle.X, HeadRectangle.Y, HeadRectangle.Width, HeadRectangle.Height);
            // A 90 degree angle makes the gradient run top to bottom, from the theme's begin
            // colour to its end colour.
            LinearGradientBrush gradientBrush = new LinearGradientBrush(rect,
                                                                       ColorThemeManager.CurrentColorTheme.
                                                                           NewsTitleBackBeginColor,
                                                                       ColorThemeManager.CurrentColorTheme.
                                                                           NewsTitleBackEndColor, 90f);

            graphics.FillRectangle(gradientBrush, rect);
            // The brush is created on each call and disposed as soon as the fill is done to
            // release its GDI+ resources.
            gradientBrush.Dispose();
            // Highlight line along the top edge and a darker line along the bottom edge, both
            // drawn over the gradient fill.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelHighLight, HeadRectangle.X, HeadRectangle.Y,
                              HeadRectangle.X + HeadRectangle.Width, HeadRectangle.Y);
            graphics.DrawLine(QuoteDrawService.PenSelectedButtonDownLineColor, HeadRectangle.X,
                              HeadRectangle.Y + HeadRectangle.Height, HeadRectangle.X + HeadRectangle.Width,
                              HeadRectangle.Y + HeadRectangle.Height);
            // Title centred in the strip and shifted 2 pixels down.
            graphics.DrawString(title, QuoteFontManager.CurrentQuoteFont.Font10,
                                QuoteDrawService.BrushKlineButtonTextSelectColor,
                                new RectangleF(HeadRectangle.X, HeadRectangle.Y + 2, HeadRectangle.Width,
                                               HeadRectangle.Height), QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        /// <summary>
        /// Paints the same border, gradient and edge lines as the titled overload but leaves out
        /// the text, for callers that draw their own header content.
        /// </summary>
        protected void DrawHead(Graphics graphics)
        {
            if (!_hasHead)
            {
                return;
            }

            graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, HeadRectangle);
            Rectangle rect = new Rectangle(HeadRectangle.X, HeadRectangle.Y, HeadRectangle.Width, HeadRectangle.Height);
            LinearGradientBrush gradientBrush = new LinearGradientBrush(rect,
                                                                       ColorThemeManager.CurrentColorTheme.
                                                                           NewsTitleBackBeginColor,
                                                                       ColorThemeManager.CurrentColorTheme.
                                                                           NewsTitleBackEndColor, 90f);

            graphics.FillRectangle(gradientBrush, rect);
            gradientBrush.Dispose();
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelHighLight, HeadRectangle.X, HeadRectangle.Y,
                              HeadRectangle.X + HeadRectangle.Width, HeadRectangle.Y);
            graphics.DrawLine(QuoteDrawService.PenSelectedButtonDownLineColor, HeadRectangle.X,
                              HeadRectangle.Y + HeadRectangle.Height, HeadRectangle.X + HeadRectangle.Width,
                              HeadRectangle.Y + HeadRectangle.Height);
        }

        #endregion
    }
}
