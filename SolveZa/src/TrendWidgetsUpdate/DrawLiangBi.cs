/*
 * Plots ParentContainer.DataLiangBi as a polyline over the intraday chart in ParentChart. Nothing
 * is drawn when the drawing area has collapsed, the data is missing or empty, the chart maximum is
 * zero, or the market is in call auction. X positions place the points inside the last day's slot
 * of a multi-day chart, and Y positions come from ParentChart.GetPositionByData.
 */
using System;
using System.Drawing;
using DalsaVexInd;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    ///     量比实现类
    /// </summary>
    public class DrawLiangBi : DrawBase
    {
        #region DrawBase 成员

        /// <summary>
        ///     绘制图像
        /// </summary>
        /// <param name="graphics">绘图画笔</param>
        /// <param name="quoteData">行情数据</param>
        public override void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
            // A drawing area less than 1 pixel in either direction has nothing to draw into.
            if (ParentChart == null || ParentChart.DataArea.Height < 1 || ParentChart.DataArea.Width < 1)
                return;
            PaintData(graphics);
        }

        /// <summary>
        ///     处理值
        /// </summary>
        /// <param name="graphics">绘图画笔</param>
        private void PaintData(Graphics graphics)
        {
            if (ParentContainer == null || ParentChart == null || ParentContainer.DataLiangBi == null ||
                ParentContainer.DataLiangBi.Count == 0 || ParentChart.MaxValue.Equals(0f))
                return;
            float tempCallActionDistance = ParentContainer.TempCallAuction;
            // Fraction of the chart width taken by one day; for example DayCount 5 gives 0.2.
            float distance = (float)1 / ParentContainer.DayCount;
            // Starts the last day's slot after the first (1 - distance) share of the scaled width,
            // shifted right by the call-auction fraction of one day's width.
            float startX = ParentChart.DataArea.X + (1 - distance) * ParentChart.ChartWidth * ParentChart.CountWidth + tempCallActionDistance * ParentChart.ChartWidth * distance;
            MarketTime marketTime = TimeUtilities.GetMarketTime(ParentChart.Code);
            bool isCallAction = TimeUtilities.IsCallAuction(ParentChart.Code, Dc.GetTradeDate(ParentChart.Code), Dc.ServerDate, marketTime.LastTradeTime);
            // The line is hidden entirely while in call auction.
            if (isCallAction) return;
            PointF[] pt = new PointF[ParentChart.LastPointIndex + 1];
            for (int i = 0; i <= ParentChart.LastPointIndex; i++)
            {
                // Point i is placed at i / (DataCountOneDay - 1) across one day's width, including
                // the pre and post time counts, then offset by startX.
                float x = (i / (ParentChart.DataCountOneDay - 1f)) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * distance + startX;
                float y = ParentChart.GetPositionByData(i, ParentContainer.DataLiangBi);
                pt[i] = new PointF(x, y);
            }
            if (pt.Length == 1)
            {
                // A single point is drawn as a zero-length line, because Graphics.DrawLines needs
                // at least two points.
                graphics.DrawLine(QuoteDrawService.PenLiangbi, pt[0], pt[0]);
                return;
            }
            if (pt.Length > 1)
                graphics.DrawLines(QuoteDrawService.PenLiangbi, pt);
        }
        #endregion
    }
}
