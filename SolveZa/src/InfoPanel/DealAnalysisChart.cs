/*
 * Draws a two-sided bar chart of buy and sell amounts in four size classes. Callers fill the
 * four-element BuyVolume and SellVolume arrays, and DrawBackground does the painting. It takes a
 * common scale from MaxVolume, draws a dashed grid with magnitude labels, then draws one column
 * per class. Buy bars rise above a zero line in the middle of the plot and sell bars hang below
 * it. Each bar is filled with a horizontal gradient brush built from the blends prepared in the
 * constructor. The last brush of each side stays in a property so that Dispose can release it.
 */
using System;
using System.Drawing;
using LorreNor;

namespace SolveZa.InfoPanel
{
    class DealAnalysisChart : SolveZa.Base.QuoteChartBase
    {
        //买入，增加色阶，比背景浅一号色阶
        private System.Drawing.Drawing2D.ColorBlend _buyBlend;
        private Color[] _buyColors;
        //卖出，增加色阶，比背景浅一号色阶
        System.Drawing.Drawing2D.ColorBlend _sellBlend;
        private Color[] _sellColors;

        /// <summary>
        /// Holds the most recent buy-bar brush. DrawBackground replaces it once per bar drawn, and
        /// Dispose releases whichever brush is left at the end.
        /// </summary>
        private System.Drawing.Drawing2D.LinearGradientBrush _buyBrush;
        private System.Drawing.Drawing2D.LinearGradientBrush BuyBrush
        {
            get { return _buyBrush; }
            set { _buyBrush = value; }
        }
        private System.Drawing.Drawing2D.LinearGradientBrush _sellBrush;
        private System.Drawing.Drawing2D.LinearGradientBrush SellBrush
        {
            get { return _sellBrush; }
            set { _sellBrush = value; }
        }

        /// <summary>
        /// Allocates four zeroed slots per side so the chart can draw before any data arrives;
        /// MaxVolume is then 0 and the bars are skipped. It also builds three-stop blends for the
        /// bars: dark at the left edge, full red or green at the centre, and darker again at the
        /// right. This gives each 14-pixel bar a shaded look.
        /// </summary>
        public DealAnalysisChart()
        {
            _buyVolume = new double[4];
            _sellVolume = new double[4];

            _buyColors = new Color[] { 
                Color.FromArgb(80, 0, 0), 
                Color.FromArgb(255, 0, 0),
                Color.FromArgb(50, 0, 0) };
            _buyBlend = new System.Drawing.Drawing2D.ColorBlend();
            // Positions must have as many entries as Colors, start at 0 and end at 1. Otherwise
            // assigning the blend to a brush's InterpolationColors throws.
            _buyBlend.Positions = new float[] { 0f, 0.5f, 1f };
            _buyBlend.Colors = _buyColors;

            _sellColors = new Color[] { 
                Color.FromArgb(0, 69, 0), 
                Color.FromArgb(0, 255, 0), 
                Color.FromArgb(0, 52, 0) };
            _sellBlend = new System.Drawing.Drawing2D.ColorBlend();
            _sellBlend.Colors = _sellColors;
            _sellBlend.Positions = new float[] { 0f, 0.5f, 1f };
        }

        /// <summary>
        /// DrawBackground reads indexes 0 to 3 directly, in both this array and SellVolume. A
        /// replacement array must therefore have at least four elements.
        /// </summary>
        private double[] _buyVolume;
        /// <summary>
        /// 4个数组元素分别对应小中大超大买入成交额
        /// </summary>
        public double[] BuyVolume
        {
            get { return _buyVolume; }
            set { _buyVolume = value; }
        }
        private double[] _sellVolume;
        /// <summary>
        /// 4个数组元素分别对应小中大超大卖出成交额
        /// </summary>
        public double[] SellVolume
        {
            get { return _sellVolume; }
            set { _sellVolume = value; }
        }
        /// <summary>
        /// 最大绘图成交额
        /// </summary>
        private int MaxVolume
        {
            // Takes the largest value across both arrays. The search starts from 0, so negative
            // values never raise the scale. The result gets 10% headroom so the tallest bar stops
            // short of the outer grid line; for example, a largest value of 500 gives 550.
            // Convert.ToInt32 rounds to the nearest integer, and the property is recomputed on
            // every read.
            get
            {
                double v = 0;
                foreach (double vol in BuyVolume)
                {
                    if (vol > v)
                        v = vol;
                }
                foreach (double vol in SellVolume)
                {
                    if (vol > v)
                        v = vol;
                }
                return Convert.ToInt32(v * 1.1);
            }
        }
        /// <summary>
        /// 行高
        /// </summary>
        public int RowHeight
        {
            // One text row: the 8-point Chinese font's height plus 2 pixels, rounded up. It spaces
            // the unit label, the bar value labels, the plot offset and the legend rows.
            get { return Convert.ToInt32(Math.Ceiling(QuoteFontManager.CurrentQuoteFont.SzChsFont8.Height + 2)); }
        }

        /// <summary>
        /// The vertical layout runs from the top: the unit label row, then the plot from one
        /// RowHeight down for drawHeight pixels, then the class captions, then two legend rows at
        /// the bottom edge.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
            graphics.DrawString("单位(万元)", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp, this.ClientRectangle.X + 5, this.ClientRectangle.Y);

            // Reserves five rows for text; the zero line lies at the plot's midpoint. With Height
            // 200 and RowHeight 16, drawHeight is 120 and the plot spans Y+16 to Y+136, so zero is
            // at Y+76.
            float drawHeight = this.ClientRectangle.Height - 5 * RowHeight;//除去表格描述部分高
            // Width of MaxVolume printed as text. The vertical axis and every grid line start this
            // far right, so the axis labels fit to their left.
            float intervalWidth= graphics.MeasureString(MaxVolume.ToString(), QuoteFontManager.CurrentQuoteFont.Font8).Width;
            #region 为防止背景更换，用这种硬编码

            #region 纵向坐标
            // Five dashed lines sit at 0, 1/4, 1/2, 3/4 and the full plot height, each labelled at
            // its top edge. The labels are magnitudes: the outer lines show MaxVolume, the quarter
            // lines show MaxVolume/2 by integer division (551 gives 275), and the middle shows 0,
            // because buy grows up and sell grows down from there.
            graphics.DrawString(MaxVolume.ToString(), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp, this.ClientRectangle.X, this.ClientRectangle.Y + RowHeight);
            graphics.DrawLine(QuoteDrawService.PenFrameDashRed, this.ClientRectangle.X + intervalWidth, this.ClientRectangle.Y + RowHeight, this.ClientRectangle.X + intervalWidth, this.ClientRectangle.Y + RowHeight + drawHeight);
            graphics.DrawLine(QuoteDrawService.PenFrameDashRed, this.ClientRectangle.X + intervalWidth, this.ClientRectangle.Y + RowHeight, this.ClientRectangle.X + this.ClientRectangle.Width - 10, this.ClientRectangle.Y + RowHeight);

            graphics.DrawString((MaxVolume / 2).ToString(), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp, this.ClientRectangle.X, this.ClientRectangle.Y + RowHeight + drawHeight * 0.25f);
            graphics.DrawLine(QuoteDrawService.PenFrameDashRed, this.ClientRectangle.X + intervalWidth, this.ClientRectangle.Y + RowHeight + drawHeight * 0.25f, this.ClientRectangle.X + this.ClientRectangle.Width - 10, this.ClientRectangle.Y + RowHeight + drawHeight * 0.25f);

            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp, this.ClientRectangle.X, this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f);
            graphics.DrawLine(QuoteDrawService.PenFrameDashRed, this.ClientRectangle.X + intervalWidth, this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f, this.ClientRectangle.X + this.ClientRectangle.Width - 10, this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f);

            graphics.DrawString((MaxVolume / 2).ToString(), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp, this.ClientRectangle.X, this.ClientRectangle.Y + RowHeight + drawHeight * 0.75f);
            graphics.DrawLine(QuoteDrawService.PenFrameDashRed, this.ClientRectangle.X + intervalWidth, this.ClientRectangle.Y + RowHeight + drawHeight * 0.75f, this.ClientRectangle.X + this.ClientRectangle.Width - 10, this.ClientRectangle.Y + RowHeight + drawHeight * 0.75f);

            graphics.DrawString(MaxVolume.ToString(), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp, this.ClientRectangle.X, this.ClientRectangle.Y + RowHeight + drawHeight);
            graphics.DrawLine(QuoteDrawService.PenFrameDashRed, this.ClientRectangle.X + intervalWidth, this.ClientRectangle.Y + RowHeight + drawHeight, this.ClientRectangle.X + this.ClientRectangle.Width - 10, this.ClientRectangle.Y + RowHeight + drawHeight);
            #endregion 

            // Splits the width right of the axis, less a 10-pixel right margin, into four equal
            // columns. Each bar is 14 pixels wide and is centred in its column by the -7 offset.
            // The columns go left to right as index 3, 2, 1, 0. Example: Width 300 and
            // intervalWidth 20 give columns of 67.5, so the first bar starts at X+46.75.
            float intervalSpace = (this.ClientRectangle.Width - 10 - intervalWidth) * 0.25f;
            #region 绘制四组条形图
            //超大
            #region 超大买入
            float drawX = this.ClientRectangle.X + intervalWidth + intervalSpace * 0.5f - 7;
            float drawY = 0;
            float heigh = 0;
            // When every value is 0 or negative, MaxVolume is 0. The bars, value labels and class
            // captions are then skipped to avoid dividing by zero, while the grid and legend are
            // still drawn.
            if (this.MaxVolume != 0)
            {
                // A buy bar's top is the zero line raised by value/MaxVolume of half the plot
                // height. Example: drawHeight 120, BuyVolume[3] 275 and MaxVolume 550 give a
                // height of 30, so the bar runs from 30 pixels above zero down to zero.
                drawY = Convert.ToSingle(this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f - (BuyVolume[3] / this.MaxVolume) * drawHeight * 0.5);
                heigh = Convert.ToSingle((BuyVolume[3] / this.MaxVolume) * drawHeight * 0.5);

                // A LinearGradientBrush cannot be built on a zero-height rectangle. Zero or
                // negative values therefore draw no bar, but they still get a value label.
                if (heigh > 0)
                {

                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    // The start and end colours are both the theme's up colour, but the buy blend
                    // replaces them on the next line, so the bar shows the constructor's red
                    // gradient. Each bar assigns a new brush to BuyBrush.
                    this.BuyBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.BuyBrush.InterpolationColors = _buyBlend;
                    graphics.FillRectangle(this.BuyBrush as Brush, rect);
                }

                // The value label sits one row above the bar's top and is rounded to a whole
                // number by F0.
                graphics.DrawString(BuyVolume[3].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorPurple, drawX, drawY - RowHeight);
            #endregion

                #region 超大卖出
                // Sell bars start at the zero line and grow downward on the same scale. Their
                // label is placed just below the bar's bottom edge.
                drawY = this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f;
                heigh = Convert.ToSingle((SellVolume[3] / this.MaxVolume) * drawHeight * 0.5);

                if (heigh > 0)
                {
                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    this.SellBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.SellBrush.InterpolationColors = _sellBlend;
                    graphics.FillRectangle(this.SellBrush as Brush, rect);
                }

                graphics.DrawString(SellVolume[3].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorPurple, drawX, drawY + heigh);
                //画说明
                graphics.DrawString("超大", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorPurple, drawX, this.ClientRectangle.Y + RowHeight + drawHeight + 2);
                #endregion

                //大单
                #region 大买入
                drawX = this.ClientRectangle.X + intervalWidth + intervalSpace + intervalSpace * 0.5f - 7;
                // Same steps as the first column, shifted one column right and using index 2. It
                // uses a different text brush, so each class has its own label colour.
                drawY = Convert.ToSingle(this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f - (BuyVolume[2] / this.MaxVolume) * drawHeight * 0.5);
                heigh = Convert.ToSingle((BuyVolume[2] / this.MaxVolume) * drawHeight * 0.5);

                if (heigh > 0)
                {
                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    this.BuyBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.BuyBrush.InterpolationColors = _buyBlend;
                    graphics.FillRectangle(this.BuyBrush as Brush, rect);
                }

                graphics.DrawString(BuyVolume[2].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorVolumn, drawX, drawY - RowHeight);
                #endregion

                #region 大卖出
                drawY = this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f;
                heigh = Convert.ToSingle((SellVolume[2] / this.MaxVolume) * drawHeight * 0.5);

                if (heigh > 0)
                {
                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    this.SellBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.SellBrush.InterpolationColors = _sellBlend;
                    graphics.FillRectangle(this.SellBrush as Brush, rect);
                }

                graphics.DrawString(SellVolume[2].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorVolumn, drawX, drawY + heigh);
                //画说明
                graphics.DrawString("大单", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorVolumn, drawX, this.ClientRectangle.Y + RowHeight + drawHeight + 2);
                #endregion 

                //中单
                #region 中买入
                drawX = this.ClientRectangle.X + intervalWidth + intervalSpace * 2 + intervalSpace * 0.5f - 7;
                drawY = Convert.ToSingle(this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f - (BuyVolume[1] / this.MaxVolume) * drawHeight * 0.5);
                heigh = Convert.ToSingle((BuyVolume[1] / this.MaxVolume) * drawHeight * 0.5);

                if (heigh > 0)
                {
                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    this.BuyBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.BuyBrush.InterpolationColors = _buyBlend;
                    graphics.FillRectangle(this.BuyBrush as Brush, rect);
                }

                graphics.DrawString(BuyVolume[1].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSkyBlue, drawX, drawY - RowHeight);
                #endregion

                #region 中卖出
                drawY = this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f;
                heigh = Convert.ToSingle((SellVolume[1] / this.MaxVolume) * drawHeight * 0.5);

                if (heigh > 0)
                {
                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    this.SellBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.SellBrush.InterpolationColors = _sellBlend;
                    graphics.FillRectangle(this.SellBrush as Brush, rect);
                }

                graphics.DrawString(SellVolume[1].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSkyBlue, drawX, drawY + heigh);
                //画说明
                graphics.DrawString("中单", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorSkyBlue, drawX, this.ClientRectangle.Y + RowHeight + drawHeight + 2);
                #endregion 

                //小单
                #region 小买入
                drawX = this.ClientRectangle.X + intervalWidth + intervalSpace * 3 + intervalSpace * 0.5f - 7;
                // Index 0 is drawn in the rightmost column, which completes the
                // largest-to-smallest order from left to right.
                drawY = Convert.ToSingle(this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f - (BuyVolume[0] / this.MaxVolume) * drawHeight * 0.5);
                heigh = Convert.ToSingle((BuyVolume[0] / this.MaxVolume) * drawHeight * 0.5);

                if (heigh > 0)
                {
                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    this.BuyBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, LorreNor.ColorThemeManager.CurrentColorTheme.ColorUp, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.BuyBrush.InterpolationColors = _buyBlend;
                    graphics.FillRectangle(this.BuyBrush as Brush, rect);
                }

                graphics.DrawString(BuyVolume[0].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorNormal, drawX, drawY - RowHeight);
                #endregion

                #region 小卖出
                drawY = this.ClientRectangle.Y + RowHeight + drawHeight * 0.5f;
                heigh = Convert.ToSingle((SellVolume[0] / this.MaxVolume) * drawHeight * 0.5);

                if (heigh > 0)
                {
                    RectangleF rect = new RectangleF(drawX, drawY, 14, heigh);
                    this.SellBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, LorreNor.ColorThemeManager.CurrentColorTheme.ColorDown, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    this.SellBrush.InterpolationColors = _sellBlend;
                    graphics.FillRectangle(this.SellBrush as Brush, rect);
                }

                graphics.DrawString(SellVolume[0].ToString("F0"), QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorNormal, drawX, drawY + heigh);
                //画说明
                graphics.DrawString("小单", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorNormal, drawX, this.ClientRectangle.Y + RowHeight + drawHeight + 2);
                #endregion 
            }
            #endregion

            //说明
            graphics.DrawString("红色", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorUp, this.ClientRectangle.X , this.ClientRectangle.Y + this.ClientRectangle.Height - 2 * RowHeight-2);
            // The explanatory text starts right after the coloured word, using that word's
            // measured width, on the second-to-last row. The green pair below uses the last row.
            graphics.DrawString("表示买入成交额", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorNormal, this.ClientRectangle.X + 
                graphics.MeasureString("红色", QuoteFontManager.CurrentQuoteFont.Font8).Width, 
                this.ClientRectangle.Y + this.ClientRectangle.Height - 2 * RowHeight-2);

            graphics.DrawString("绿色", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorDown, this.ClientRectangle.X , this.ClientRectangle.Y + this.ClientRectangle.Height - RowHeight);
            graphics.DrawString("表示卖出成交额", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorNormal, this.ClientRectangle.X +
                graphics.MeasureString("绿色", QuoteFontManager.CurrentQuoteFont.Font8).Width, 
                this.ClientRectangle.Y + this.ClientRectangle.Height - RowHeight);
            #endregion

        }

        /// <summary>
        /// Disposes only the brushes still held in BuyBrush and SellBrush, clears the blend and
        /// colour references, and then calls the base Dispose. Because the blends are null
        /// afterwards, the chart is not meant to be drawn again.
        /// </summary>
        public override void Dispose()
        {
            _buyBlend = null;
            _sellBlend = null;
            _buyColors = null;
            _sellColors = null;
            if (this.BuyBrush != null)
            {
                this.BuyBrush.Dispose();
                this.BuyBrush = null;
            }
            if (this.SellBrush != null)
            {
                this.SellBrush.Dispose();
                this.SellBrush = null;
            }
            base.Dispose();
        }
    }
}
