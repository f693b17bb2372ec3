using System.Drawing;
using DalsaVexInd;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// MACD 柱（MACDLINE）：从 0 轴画起，正值涨色，负值跌色
    /// </summary>
    public class DrawMACDLine : DrawTrendLine
    {
        public override void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
            var points = GetCurrentPoints(quoteData);
            if (points.Count == 0)
                return;
            float zero = ParentChart.GetPositionByValue(0f);
            foreach (PointF p in points)
                graphics.DrawLine(p.Y <= zero ? QuoteDrawService.PenUp : QuoteDrawService.PenDownKLine, p.X, zero, p.X, p.Y);
        }
    }
}
