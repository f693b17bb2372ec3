using System.Drawing;
using DalsaVexInd;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 变色线（COLORLINE）：每段按走向着色，向上涨色，向下跌色，持平为线本身的颜色
    /// </summary>
    public class Draw3D : DrawTrendLine
    {
        public override void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
            var points = GetCurrentPoints(quoteData);
            using (Pen flat = new Pen(quoteData == null || quoteData.QuoteColor.IsEmpty ? ColorList[0] : quoteData.QuoteColor))
            {
                for (int i = 1; i < points.Count; i++)
                {
                    Pen pen = points[i].Y < points[i - 1].Y ? QuoteDrawService.PenUp
                        : (points[i].Y > points[i - 1].Y ? QuoteDrawService.PenDownKLine : flat);
                    graphics.DrawLine(pen, points[i - 1], points[i]);
                }
            }
        }
    }
}
