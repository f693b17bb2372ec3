using System.Collections.Generic;
using System.Drawing;
using DalsaVexInd;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 公式指标的线（LINE、DOTLINE、STICK）：输出序列的最后若干点对应当天已有的分钟
    /// </summary>
    public class DrawTrendLine : DrawBase
    {
        public override void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
            List<PointF> points = GetCurrentPoints(quoteData);
            if (points.Count == 0)
                return;
            Color color = quoteData.QuoteColor == Color.White || quoteData.QuoteColor.IsEmpty
                ? ColorList[ParentIndicator == null ? 0 : ParentIndicator.QuoteData.IndexOf(quoteData) % ColorList.Count]
                : quoteData.QuoteColor;
            using (Pen pen = new Pen(color))
            {
                if (quoteData.QuotePicType == PicType.DOTLINE)
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                if (quoteData.QuotePicType == PicType.STICK)
                {
                    float zero = ParentChart.GetPositionByValue(0f);
                    foreach (PointF p in points)
                        graphics.DrawLine(pen, p.X, zero, p.X, p.Y);
                }
                else if (points.Count == 1)
                    graphics.DrawLine(pen, points[0], points[0]);
                else
                    graphics.DrawLines(pen, points.ToArray());
            }
        }

        /// <summary>
        /// 当天各分钟的点：序列的最后 LastPointIndex+1 个值对应当天 0..LastPointIndex 分钟
        /// </summary>
        protected List<PointF> GetCurrentPoints(QuoteDataStru quoteData)
        {
            List<PointF> points = new List<PointF>();
            if (ParentChart == null || ParentContainer == null || quoteData == null || quoteData.QuoteDataList == null
                || ParentChart.DataArea.Height < 1 || ParentChart.LastPointIndex < 0 || ParentChart.MaxValue.Equals(ParentChart.MinValue))
                return points;
            List<float> data = quoteData.QuoteDataList;
            int count = System.Math.Min(ParentChart.LastPointIndex + 1, data.Count);
            float share = 1f / ParentContainer.DayCount;
            float left = ParentChart.DataArea.X + (1f - share) * ParentChart.ChartWidth * ParentChart.CountWidth
                + ParentContainer.TempCallAuction * ParentChart.ChartWidth * share;
            for (int j = 0; j < count; j++)
            {
                float value = data[data.Count - count + j];
                if (float.IsNaN(value) || float.IsInfinity(value))
                    continue;
                float x = j * 1f / (ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth
                    * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * share + left;
                points.Add(new PointF(x, ParentChart.GetPositionByValue(value)));
            }
            return points;
        }
    }
}
