/*
 * Draws each visible value of a series as a vertical bar from the zero level to the value, using
 * the up pen for positive values and the down-line pen otherwise. The bars are also collected in
 * the shared QuoteDataStruPath. DrawQuote resets that path, calls CalculateIndexDistince and then
 * draws. At the end the path is widened by a 3-pixel pen and stored as QuoteDataStruRegion, or the
 * region is set to null when no bar was drawn.
 */
using System;
using System.Drawing;
using LorreNor;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 画指标中的柱型
    /// </summary>
    public class DrawMACDLine : DrawBase
    {
        public DrawMACDLine()
        {
        }

        public override void DrawQuote( Graphics graphics)
        {
            // The reset must come first so the region built at the end holds only the bars of this
            // pass.
            DrawData.QuoteDataStruPath.Reset();
            CalculateIndexDistince();
            this.DrawMacdLine(graphics);
        }

        /// <summary>
        /// 画MACD线（红绿线）
        /// </summary>
        /// <param name="graph">绘图类实例</param>
        private void DrawMacdLine(Graphics graph)
        {
            ParentContainer = (KLineContainer)ParentControl.ParentControl;
            //当前索引小于0时或最高值等于最低值时不继续
            if (ParentContainer.CurrentIndex < 0 || ParentControl.AllMaxQuota.Equals(ParentControl.AllMinQuota))
            {
                return;
            }

            int barwidthAdj = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);

            double diffValue = ParentControl.AllMaxQuota - ParentControl.AllMinQuota;
            double unitPixValue = 0.0;     //单位价格对应的像素

            if (!diffValue.Equals(0.0))
            {
                // Pixels per value unit over the usable height. Example: height 110,
                // SufDivideRightHeight 10 and range -5..5 give 100 / 10 = 10.
                unitPixValue = (ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) / diffValue;
            }

            float maxY = ParentControl.DataArea.Y + ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight;
            // Value v maps to maxY - (v - AllMinQuota) * unitPixValue, so v = 0 lands here.
            // Example: maxY 200, min -5, unit 10 gives zeroY 150.
            float zeroY = System.Convert.ToSingle(maxY + ParentControl.AllMinQuota * unitPixValue);

            PointF tempZero = PointF.Empty;
            PointF tempMacd = PointF.Empty;

            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                // Indexes past the end of the list and infinite values are skipped, which leaves a
                // gap in the bars.
                if (DrawData.QuoteDataList.Count <= i || float.IsInfinity(DrawData.QuoteDataList[i]))
                {
                    continue;
                }

                bool isdrawSelectPt = false;

                //是否能选点的标记控制
                if (SelectedIndexDistince == 0 || (i - ParentContainer.CurrentIndex + 1) % SelectedIndexDistince != 0)
                {
                    isdrawSelectPt = false;
                }
                else
                {
                    isdrawSelectPt = true;
                }

                // Each bar slot is 1.5 * BarWidth wide. Example: X 0, third visible bar (offset
                // 2), BarWidth 4, barwidthAdj 4 gives floor(12 + 5 + 2) = 19.
                int x = System.Convert.ToInt32(Math.Floor(ParentControl.DataArea.X + (i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f
                                                + 1.25 * ParentContainer.BarWidth + 0.5 * barwidthAdj));

                float tempZeroY = System.Convert.ToSingle(maxY - (DrawData.QuoteDataList[i] - ParentControl.AllMinQuota) * unitPixValue);

                tempZero.X = x;
                tempZero.Y = zeroY;
                tempMacd.X = x;
                tempMacd.Y = tempZeroY;

                // A value of exactly zero uses the down pen.
                if (DrawData.QuoteDataList[i] > 0)
                {
                    graph.DrawLine(QuoteDrawService.PenUp, tempZero, tempMacd);
                }
                else
                {
                    graph.DrawLine(QuoteDrawService.PenDownKLine, tempZero, tempMacd);
                }

                DrawData.QuoteDataStruPath.AddLine(tempZero, tempMacd);

                // Draws a 7x7 marker at the bar's far end, but only while this series is flagged
                // as selected.
                if (isdrawSelectPt && DrawData.FlagQuoteDataSelected)
                {
                    graph.FillRectangle(QuoteDrawService.BrushColorSame, tempMacd.X - 4, tempMacd.Y - 4, 7, 7);
                }
            }

            if (DrawData.QuoteDataStruPath.PointCount > 0)
            {
                // A path made only of lines encloses no area, so widening it with a 3-pixel pen
                // gives the region some thickness.
                using (Pen p = new Pen(Color.Yellow, 3))
                {
                    DrawData.QuoteDataStruPath.Widen(p);
                    DrawData.QuoteDataStruRegion = new Region(DrawData.QuoteDataStruPath);
                }
            }
            else
            {
                DrawData.QuoteDataStruRegion = null;
            }
        }
    }
}
