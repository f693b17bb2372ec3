using System;
using System.Drawing;
using LorreNor;
using DalsaVexInd;
using SolveZa.Service;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 成交量柱：每根 K 线一根柱，从坐标底部画到该值；收盘不低于开盘为红，否则为绿
    /// </summary>
    public class DrawVolumeLine : DrawBase
    {
        public override void DrawQuote(Graphics graphics)
        {
            ParentContainer = (KLineContainer)(ParentControl.ParentControl);
            if (ParentContainer.CurrentIndex < 0 || DrawData == null)
            {
                return;
            }
            double range = ParentControl.AllMaxQuota - ParentControl.AllMinQuota;
            if (range <= 0)
            {
                return;
            }
            int width = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            float bottom = ParentControl.DataArea.Y + ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight;
            double perUnit = (ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) / range;
            for (int j = ParentContainer.CurrentIndex; j < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; j++)
            {
                if (j >= DrawData.QuoteDataList.Count || j >= ParentContainer.KData.Count)
                {
                    break;
                }
                float data = DrawData.QuoteDataList[j];
                if (float.IsNaN(data) || float.IsInfinity(data))
                {
                    continue;
                }
                // 值与纵坐标一样换算成手
                data = DrawTools.ConvertVolForKlineHand(data, ParentContainer.Market, ParentContainer.KLineCycle);
                float top = Convert.ToSingle(bottom - (data - ParentControl.AllMinQuota) * perUnit);
                float x = ParentControl.DataArea.X + (j - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f;
                OneKLineDataRec bar = ParentContainer.KData[j];
                Brush brush = bar.Close >= bar.Open ? QuoteDrawService.BrushColorUp : QuoteDrawService.BrushColorDown;
                graphics.FillRectangle(brush, x, Math.Min(top, bottom), Math.Max(1, width), Math.Abs(bottom - top));
            }
        }
    }
}
