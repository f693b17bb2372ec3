/*
 * Draws a price-range ruler between two key points. A horizontal line is drawn at each point's
 * height across the X span between them, with a dashed vertical line at the midpoint. Text beside
 * the midpoint gives the price change from point 0 to point 1 and that change as a percentage of
 * point 0's price. MouseMove moves the ruler or one point. MouseUp rebuilds GPath from the same
 * lines, without the text.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 區間標尺
    /// </summary>
    public class DrawRangeRuler : DrawObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawRangeRuler()
        {
            // Point 0 is the reference price and point 1 the compared price.
            KeyPointsCount = 2;

            //关键点定义
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];

            MouseCursor = Cursors.Cross;

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="x1">关键点1的X轴位置</param>
        /// <param name="y1">关键点1的Y轴位置</param>
        /// <param name="x2">关键点2的X轴位置</param>
        /// <param name="y2">关键点2的Y轴位置</param>
        /// <param name="pointIndex">对应的K线点</param>
        public DrawRangeRuler(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            // Both points start on the same bar, so the ruler begins with zero width until point 1
            // is dragged.
            StartPoint = new Point(x1, y1);

            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);

            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        #region 重载函数

        /// <summary>
        /// 画图形
        /// </summary>
        /// <param name="graphics">脚本</param>
        public override void DrawPath(Graphics graphics)
        {

            // Each horizontal line runs from one point's X to the other's at that point's own Y,
            // so both lines cover the same X span.
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0].X, KeyPoints[0].Y, KeyPoints[1].X, KeyPoints[0].Y);
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1].X, KeyPoints[1].Y, KeyPoints[0].X, KeyPoints[1].Y);

            // da is the X midway between the two points, and it works for either drag direction
            // because dax keeps its sign.
            float dax = KeyPoints[1].X - KeyPoints[0].X;
            float da = KeyPoints[0].X + dax / 2;
            graphics.DrawLine(QuoteDrawService.PenVolumeDash, da, KeyPoints[0].Y, da, KeyPoints[1].Y);

            // Screen Y values are converted back to prices, so the labels follow the chart's price
            // scale.
            double  dPrice1 = GetPriceByPosiY(KeyPoints[0].Y);
            double  dPrice2 = GetPriceByPosiY(KeyPoints[1].Y);
            double  dPriceInt = dPrice2 - dPrice1;
            // Labels are placed by direction. Example: prices 10 and 11 give "1.00" at point 1's
            // height and "10.00%" one text line above point 0. A fall swaps the heights.
            if (dPriceInt >= 0)
            {
                graphics.DrawString(dPriceInt.ToString("F2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, da, KeyPoints[1].Y);
                // The percentage is computed in double, so a zero price at point 0 prints infinity
                // or NaN instead of throwing.
                graphics.DrawString((dPriceInt / dPrice1 * 100).ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, da, KeyPoints[0].Y - QuoteFontManager.CurrentQuoteFont.SzCharFont9.Height);
            }
            else
            {
                graphics.DrawString(dPriceInt.ToString("F2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, da, KeyPoints[0].Y);
                graphics.DrawString((dPriceInt / dPrice1 * 100).ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, da, KeyPoints[1].Y - QuoteFontManager.CurrentQuoteFont.SzCharFont9.Height);
            }          
            
            //如果有选中，则绘制关键点
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    RectangleF dfg = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, dfg);
                }
            }
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="e">事件参数</param>
        /// <param name="p">当前的坐标位置</param>
        /// <param name="pIndex"></param>
        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            //选中对象
            if (FlagSelected)
            {
                // Moves the whole ruler by the offset since LastPoint.
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }
            //选中控制点
            if (FlagKeyPointSelect)
            {
                //改变关键点
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // Unlike the regression tools, there is no drag flag to clear here.
            RecordPath();
        }

        /// <summary>
        /// 重新计算路径
        /// </summary>
        public override void RecordPath()
        {
            // The path holds only the three lines, so the labels are not part of it.
            GPath.Reset();
            GPath.AddLine(KeyPoints[0].X, KeyPoints[0].Y, KeyPoints[1].X, KeyPoints[0].Y);
            GPath.AddLine(KeyPoints[1].X, KeyPoints[1].Y, KeyPoints[0].X, KeyPoints[1].Y);

            float dax  = KeyPoints[1].X - KeyPoints[0].X;
            float da = KeyPoints[0].X + dax/2;
            GPath.AddLine(da, KeyPoints[0].Y, da, KeyPoints[1].Y);
            base.RecordPath();
        }

        #endregion
    }
}
