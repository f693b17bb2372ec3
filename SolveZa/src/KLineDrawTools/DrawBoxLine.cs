/*
 * Draws a price box over the K-line bars between two key points. It scans the bars between the two
 * bar indexes for the highest high, the lowest low and the average close. It frames that range
 * with four lines and a dashed average line, then labels it with the bar count, the average price,
 * the high-low spread and that spread as a percentage of the low. RecordPath repeats the same
 * index ordering and price scan, so the recorded GPath follows the painted box. A drag moves
 * either the whole box or one key point, and MouseUp rebuilds the path.
 */
using System.Drawing;
using LorreNor;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 绘制顶底直线
    /// </summary>
    public class DrawBoxLine:DrawObject
    {
        public DrawBoxLine()
        {
            this.KeyPointsCount = 2;
            this.KeyPoints = new Point[this.KeyPointsCount];
            this.KeyPointIndexInKLine = new int[this.KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }

        public DrawBoxLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            this.StartPoint = new Point(x1, y1);
            KeyPoints[0] = this.StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            // Both key points start on the same bar index, so a new box covers one bar until a
            // point is moved.
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            //计算当前框选范围的行情指标（最高价，最低价，平均价）
            int maxIndex = this.KeyPointIndexInKLine[1];
            int minIndex = this.KeyPointIndexInKLine[0];
            float rightX = this.KeyPoints[1].X;
            float leftX = this.KeyPoints[0].X;
            // The key points may be in either order; the swap makes minIndex the earlier bar and
            // leftX its x, so indexes 30 and 12 give a scan from bar 12 to bar 30.
            if (KeyPointIndexInKLine[0] > KeyPointIndexInKLine[1])
            {
                maxIndex = KeyPointIndexInKLine[0];
                minIndex = KeyPointIndexInKLine[1];
                rightX = this.KeyPoints[0].X;
                leftX = this.KeyPoints[1].X;
            }

            float averPrice = 0;
            float maxValue = 0;
            float minValue = 0;
            this.CalculatePrice(minIndex, maxIndex, out averPrice, out maxValue, out minValue);

            // The horizontal edges sit at the y of the high and of the low, each shifted by one
            // pixel, and the dashed line sits at the y of the average close.
            float maxPointY = base.GetPosiYByPrice(maxValue);
            float minPointY = base.GetPosiYByPrice(minValue);
            float averPointY = base.GetPosiYByPrice(averPrice);

            graphics.DrawLine(QuoteDrawService.PenVolume, leftX, minPointY - 1, leftX, maxPointY + 1);
            graphics.DrawLine(QuoteDrawService.PenVolume, leftX, minPointY - 1, rightX, minPointY - 1);
            graphics.DrawLine(QuoteDrawService.PenVolume, rightX, minPointY - 1, rightX, maxPointY + 1);
            graphics.DrawLine(QuoteDrawService.PenVolume, leftX, maxPointY + 1, rightX, maxPointY + 1);
            graphics.DrawLine(QuoteDrawService.PenVolumeDash, leftX, averPointY, rightX, averPointY);

            //绘制计算的字符串
            string kNum = "K线数:" + (maxIndex - minIndex+1).ToString();
            // The bar count is inclusive, so indexes 12 to 30 give 19. Each label's measured width
            // sizes the background rectangle painted behind it.
            int kNumLength = TextRenderer.MeasureText(kNum, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            string averPricePer = "均价:" + averPrice.ToString(this.ParentList.ParentContainer.PriceFormat);
            int averPricePerLength =
                TextRenderer.MeasureText(averPricePer, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            string maxMinMargin = (maxValue-minValue).ToString(this.ParentList.ParentContainer.PriceFormat);
            int maxMinMarginLegth = TextRenderer.MeasureText(maxMinMargin, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            // The spread is expressed as a percentage of the low; a high of 11 and a low of 10
            // give 10.00%.
            string maxMinMarginPer = ((maxValue - minValue) * 100 / minValue).ToString("F2") + "%";
            int maxMinMarginPerLength = TextRenderer.MeasureText(maxMinMarginPer, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            // The font height serves as the height of each label background and as the offset that
            // places the spread label one line above minPointY.
            float lineHeight = QuoteFontManager.CurrentQuoteFont.FontArial9.Height;

            //在左上角画k线数量
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, leftX + 1, maxPointY + 2,
                kNumLength, lineHeight);

            // Each label is painted in two steps: a background-coloured rectangle covers whatever
            // lies beneath, and then the text is drawn in the volume brush.
            graphics.DrawString(kNum,
                QuoteFontManager.CurrentQuoteFont.FontArial9,
                QuoteDrawService.BrushColorKlineTrendVolume, leftX + 1, maxPointY + 1);

            //在左下角绘制均价
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, leftX + 1, averPointY + 1,
                averPricePerLength, lineHeight);
            graphics.DrawString(averPricePer,
                QuoteFontManager.CurrentQuoteFont.FontArial9,
                QuoteDrawService.BrushColorKlineTrendVolume, leftX + 1, averPointY + 1);

            //在上侧中侧绘制差值
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rightX + 1,
                minPointY - lineHeight - 1, maxMinMarginLegth, lineHeight);
            // The spread label's text starts at rightX, while its background starts one pixel to
            // the right.
            graphics.DrawString(maxMinMargin,
                QuoteFontManager.CurrentQuoteFont.FontArial9,
                QuoteDrawService.BrushColorKlineTrendVolume, rightX, minPointY - lineHeight - 1);

            //在下侧绘制百分比值
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rightX + 1,
                maxPointY + 1, maxMinMarginPerLength, lineHeight);
            graphics.DrawString(maxMinMarginPer,
                QuoteFontManager.CurrentQuoteFont.FontArial9,
                QuoteDrawService.BrushColorKlineTrendVolume, rightX, maxPointY + 1);

            //绘制关键点
            if (DrawKeyPoint)
            {
                // Key-point handles are 7x7 squares that start 4 pixels up and to the left of each
                // point.
                for (int i = 0; i < this.KeyPointsCount; i++)
                {
                    RectangleF r = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, r);
                }
            }
        }

        public override void RecordPath()
        {
            // The path is rebuilt from scratch on each call, so the old box is cleared first.
            GPath.Reset();
            int maxIndex = this.KeyPointIndexInKLine[1];
            int minIndex = this.KeyPointIndexInKLine[0];
            float rightX = this.KeyPoints[1].X;
            float leftX = this.KeyPoints[0].X;
            // This ordering matches the one in DrawPath; if the two differ, the recorded path no
            // longer follows the painted box.
            if (KeyPointIndexInKLine[0] > KeyPointIndexInKLine[1])
            {
                maxIndex = KeyPointIndexInKLine[0];
                minIndex = KeyPointIndexInKLine[1];
                rightX = this.KeyPoints[0].X;
                leftX = this.KeyPoints[1].X;
            }
            float averPrice = 0;
            float maxValue = 0;
            float minValue = 0;
            this.CalculatePrice(minIndex, maxIndex, out averPrice, out maxValue, out minValue);

            float maxPointY = base.GetPosiYByPrice(maxValue);
            float minPointY = base.GetPosiYByPrice(minValue);
            float averPointY = base.GetPosiYByPrice(averPrice);

            GPath.AddLine(leftX, minPointY - 1, leftX, maxPointY + 1);
            GPath.AddLine(leftX, minPointY - 1, rightX, minPointY - 1);
            GPath.AddLine(rightX, minPointY - 1, rightX, maxPointY + 1);
            GPath.AddLine(leftX, maxPointY + 1, rightX, maxPointY + 1);
            // The average line is added as well, so the path holds all five drawn lines.
            GPath.AddLine(leftX, averPointY, rightX, averPointY);

            base.RecordPath();

        }

        /// <summary>
        /// Scans bars minIndex through maxIndex, inclusive, in ParentList.KLineList. maxValue
        /// starts at 0 and rises with each higher High. minValue is seeded from the first bar's
        /// Low, so its starting 0 is never kept. The average close is rounded to the container's
        /// PriceFormat by formatting it and parsing it back; closes of 10, 11 and 12 give 11.
        /// </summary>
        private void CalculatePrice(int minIndex, int maxIndex, out float averPrice, out float maxValue, out float minValue)
        {
            float priceTotal = 0;
            maxValue = 0;
            minValue = 0;
            for (int i = minIndex; i <= maxIndex; i++)
            {
                priceTotal += this.ParentList.KLineList[i].Close;
                if (this.ParentList.KLineList[i].High > maxValue)
                {
                    maxValue = this.ParentList.KLineList[i].High;
                }
                if (i == minIndex)
                {
                    minValue = this.ParentList.KLineList[i].Low;
                }
                else
                {
                    if (this.ParentList.KLineList[i].Low < minValue)
                    {
                        minValue = this.ParentList.KLineList[i].Low;
                    }
                }
            }
            averPrice = float.Parse((priceTotal / (maxIndex - minIndex + 1)).ToString(this.ParentList.ParentContainer.PriceFormat));
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            if (this.FlagSelected)
            {
                // Dragging a selected box moves it by the offset from LastPoint; otherwise only
                // the selected key point follows the mouse.
                this.MoveLine(LastPoint, this.LastPointIndexInKline, p, pIndex);
                return;
            }
            if (this.FlagKeyPointSelect)
            {
                this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
            }

        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // Rebuilding the path after a drag recomputes the price range for the bars the box now
            // spans.
            this.RecordPath();
        }
    }
}
