/*
 * Fits a least-squares line to the closing prices of the bars between the two key points and draws
 * it with two parallel lines that form a band. The upper line is offset by the highest high above
 * the fitted line and the lower line by the deepest low below it. DrawPath computes the geometry
 * on every paint. RecordPath repeats the same geometry into GPath and snaps both key points onto
 * the fitted line. MouseMove moves the figure or one key point and raises _flagMouseDown, which
 * adds vertical guide lines; MouseUp rebuilds the path and clears it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataCore;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 线性回归带
    /// </summary>
    public class DrawLinearHuiGuiDai : DrawObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawLinearHuiGuiDai()
        {
            // Each of the two key points stores a screen position and a bar index, and the two bar
            // indices set the span of bars fitted.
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
        public DrawLinearHuiGuiDai(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            // Both key points start on the same bar, so the first fit covers one bar, its slope is
            // zero and the band is flat until a point is dragged.
            StartPoint = new Point(x1, y1);

            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);

            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;

            // Set so that the vertical guide lines show while the figure is first being dragged
            // out.
            _flagMouseDown = true;
        }

        #region 重载函数

        /// <summary>
        /// 画图形
        /// </summary>
        /// <param name="graphics">脚本</param>
        public override void DrawPath(Graphics graphics)
        {
            // While dragging, a full-height vertical line marks each key point's X so the chosen
            // bar span is visible.
            if (_flagMouseDown)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume,
                                  KeyPoints[0].X,
                                  ParentList.ClientRectangle.Y,
                                  KeyPoints[0].X,
                                  ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);

                graphics.DrawLine(QuoteDrawService.PenVolume,
                                  KeyPoints[1].X,
                                  ParentList.ClientRectangle.Y,
                                  KeyPoints[1].X,
                                  ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
            }

            float beta1 = 0.0f;
            float beta2 = 0.0f;
            float beta = 0.0f;
            float Dpriceint = 0.0f;
            int indexMax = -1;
            int indexMin = -1;
          
            //计算Beta1,Beta2
            CalculateLineData(KeyPointIndexInKLine[0], KeyPointIndexInKLine[1], out beta1, out beta2);

            // The fitted line is always drawn from the left X to the right X, whichever key point
            // is on which side.
            float pointx1 = KeyPoints[0].X;
            float pointx2 = KeyPoints[1].X;

            // nVal is the bar count from the left end to the right end; the sign is flipped when
            // point 0 is on the right. Example: indices 30 and 20 with point 0 to the right give
            // nVal = 30 - 20 = 10.
            int nVal = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
            if (KeyPoints[0].X > KeyPoints[1].X)
            {
                pointx1 = KeyPoints[1].X;
                pointx2 = KeyPoints[0].X;
                nVal = KeyPointIndexInKLine[0] - KeyPointIndexInKLine[1];
            }

            // beta2 is the fitted close at the span's first bar, so it gives the left Y; the right
            // end adds nVal steps of slope beta1.
            float pointy1 = GetPosiYByPrice(beta2);
            float nPricey2 = beta2 + beta1 * nVal;
            float pointy2 = GetPosiYByPrice(nPricey2);

            graphics.DrawLine(QuoteDrawService.PenVolume, pointx1, pointy1, pointx2, pointy2);


            #region 计算最大最小值

            //计算最大最小值
            CalculateMaxAndMinData(KeyPointIndexInKLine[0], KeyPointIndexInKLine[1], beta1, beta2, out Dpriceint, out beta, out indexMin, out indexMax);

            
            // beta is the deepest low below the line and Dpriceint the highest high above it, both
            // at least 0. Example: left line price 10, deepest low 0.8 under, highest high 1.5
            // over, gives band ends 9.2 and 11.5 at the left.
            float dPricey1 = beta2 - beta;
            float dPricey2 = beta2 + Dpriceint;
            float pointy3 = GetPosiYByPrice(dPricey1);
            float pointy4 = GetPosiYByPrice(dPricey2);

            // Both band lines reuse slope beta1 over the same nVal, so they stay parallel to the
            // fitted line.
            float nPriceMin = dPricey1 + beta1 * nVal;
            float nPriceMax = dPricey2 + beta1 * nVal;
            float pointy5 = GetPosiYByPrice(nPriceMin);
            float pointy6 = GetPosiYByPrice(nPriceMax);
            
          
            graphics.DrawLine(QuoteDrawService.PenVolume, pointx1, pointy3, pointx2, pointy5);
            graphics.DrawLine(QuoteDrawService.PenVolume, pointx1, pointy4, pointx2, pointy6);
            #endregion

            //如果有选中，则绘制关键点
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // A 7×7 square offset by 4 pixels roughly centres the handle on the key point.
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
                // Shifts the whole figure by the offset from LastPoint, and keeps the guide lines
                // on while dragging.
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                _flagMouseDown = true;
                return;
            }
            //选中控制点
            if (FlagKeyPointSelect)
            {
                //改变关键点
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
                _flagMouseDown = true;
            }
        }
        
        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // The path is rebuilt before the flag is cleared, so the guide lines vanish on the
            // next paint.
            RecordPath();
            _flagMouseDown = false;
        }

        /// <summary>
        /// 重新计算路径
        /// </summary>
        public override void RecordPath()
        {
            // Cleared first so lines from earlier geometry do not pile up in the path.
            GPath.Reset();

            float beta1 = 0.0f;
            float beta2 = 0.0f;
            float beta = 0.0f;
            float Dpriceint = 0.0f;
            int indexMax = -1;
            int indexMin = -1;

            //计算Beta1,Beta2
            CalculateLineData(KeyPointIndexInKLine[0], KeyPointIndexInKLine[1], out beta1, out beta2);

            float pointx1 = KeyPoints[0].X;
            float pointx2 = KeyPoints[1].X;

            int nVal = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
            if (KeyPoints[0].X > KeyPoints[1].X)
            {
                pointx1 = KeyPoints[1].X;
                pointx2 = KeyPoints[0].X;
                nVal = KeyPointIndexInKLine[0] - KeyPointIndexInKLine[1];
            }

            float pointy1 = GetPosiYByPrice(beta2);
            float nPricey2 = beta2 + beta1 * nVal;
            float pointy2 = GetPosiYByPrice(nPricey2);

            GPath.AddLine(pointx1, pointy1, pointx2, pointy2);
            // Snaps each key point's Y onto the fitted line, truncated to whole pixels, so the
            // handles sit on the line.
            KeyPoints[0].Y = (int)pointy1;
            KeyPoints[1].Y = (int)pointy2;
            // When point 0 is the right-hand point, it takes the right end's Y and point 1 takes
            // the left end's Y.
            if (KeyPoints[0].X > KeyPoints[1].X)
            {
                KeyPoints[1].Y = (int)pointy1;
                KeyPoints[0].Y = (int)pointy2;
            }

            #region 计算最大最小值

            //计算最大最小值
            CalculateMaxAndMinData(KeyPointIndexInKLine[0], KeyPointIndexInKLine[1], beta1, beta2, out Dpriceint, out beta, out indexMin, out indexMax);


            float dPricey1 = beta2 - beta;
            float dPricey2 = beta2 + Dpriceint;
            float pointy3 = GetPosiYByPrice(dPricey1);
            float pointy4 = GetPosiYByPrice(dPricey2);

            float nPriceMin = dPricey1 + beta1 * nVal;
            float nPriceMax = dPricey2 + beta1 * nVal;
            float pointy5 = GetPosiYByPrice(nPriceMin);
            float pointy6 = GetPosiYByPrice(nPriceMax);

            GPath.AddLine(pointx1, pointy3, pointx2, pointy5);
            GPath.AddLine(pointx1, pointy4, pointx2, pointy6);
            #endregion

            // Called only after GPath holds all three lines.
            base.RecordPath();
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 计算Beta1和Beta2
        /// </summary>
        /// <param name="indexStart">开始的index</param>
        /// <param name="indexEnd">结束的index</param>
        /// <param name="beta1">输出的beta1</param>
        /// <param name="beta2">输出的beta2</param>
        private void CalculateLineData(int indexStart, int indexEnd, out float beta1, out float beta2)
        {
            beta1 = 0.0f;
            beta2 = 0.0f;
            float xValue = 0.0f, yValue = 0.0f;
            List<float> listX = new List<float>();
            List<float> listY = new List<float>();
            List<float> listXY = new List<float>();
            List<float> listXX = new List<float>();
            float sumXY = 0.0f;
            float sumXX = 0.0f;

            int kLineIndexStart = indexStart;
            int kLineIndexEnd = indexEnd;

            // Sorting the indices lets the loops run upward, so dragging right to left gives the
            // same fit.
            if (kLineIndexStart > kLineIndexEnd)
            {
                kLineIndexStart = indexEnd;
                kLineIndexEnd = indexStart;
            }

            // xValue is the mean of positions 1..n, where n is the bar count. Example: bars 5..7
            // give n = 3 and xValue = (7 - 5 + 2) / 2 = 2.
            xValue = (kLineIndexEnd - kLineIndexStart + 2) / 2.0f;
            float sum = 0.0f;
            for (int i = kLineIndexStart; i <= kLineIndexEnd; i++)
            {
                // Closes at indices 5..7 of 10, 12 and 14 give sum 36; with centred x values -1,
                // 0, 1 and centred y values -2, 0, 2, the slope is 4 / 2 = 2 and beta2 is 12 - 2 ×
                // 1 = 10.
                sum += ParentList.KLineList[i].Close;
            }

            // The divisor is at least 1 because the indices are sorted.
            yValue = sum / (kLineIndexEnd - kLineIndexStart + 1);

            // Least-squares slope from centred values; a one-bar span makes sumXX zero and the
            // slope is taken as zero.
            for (int i = 1; i <= kLineIndexEnd - kLineIndexStart + 1; i++)
            {

                float valTempX = i - xValue;
                listX.Add(valTempX);

                // Position i maps back to bar i + start - 1, so position 1 is the first bar of the
                // span.
                float valTempY = ParentList.KLineList[i + kLineIndexStart - 1].Close - yValue;
                listY.Add(valTempY);

                listXY.Add(valTempX * valTempY);
                listXX.Add(valTempX * valTempX);

                sumXY += valTempX * valTempY;
                sumXX += valTempX * valTempX;
            }
            beta1 = sumXX == 0 ? 0.0f : sumXY / sumXX;
            // Value at the first bar (x = 1), which callers treat as the price at the span's left end.
            beta2 = yValue - beta1 * (xValue - 1);

        }

        /// <summary>
        /// 计算最大最小值
        /// </summary>
        /// <param name="indexStart">开始</param>
        /// <param name="indexEnd">结束</param>
        /// <param name="beta1">值1</param>
        /// <param name="beta2">值2</param>
        /// <param name="maxPrice">最大价格</param>
        /// <param name="minPrice">最小价格</param>
        /// <param name="indexMax">最大索引</param>
        /// <param name="indexMin">最小索引</param>
        private void CalculateMaxAndMinData(int indexStart, int indexEnd, float beta1, float beta2, out float maxPrice, out float minPrice, out int indexMax, out int indexMin)
        {
            // maxPrice starts at 0 and only grows, so it is never negative even when every high is
            // under the line.
            maxPrice = 0.0f;
            minPrice = 0.0f;
            indexMax = 0;
            indexMin = 0;
            int nStart = indexStart;
            int nEnd = indexEnd;

            if (nStart > nEnd)
            {
                nStart = indexEnd;
                nEnd = indexStart;
            }

            for (int i = nStart; i <= nEnd; i++)
            {
                // The line's value at bar i is beta2 plus beta1 per bar from the start; this keeps
                // the largest amount a high rises above it.
                if (ParentList.KLineList[i].High - (beta1 * (i - nStart) + beta2) > maxPrice)
                {
                    maxPrice =ParentList.KLineList[i].High - (beta1 * (i - nStart) + beta2);
                    indexMax = i;
                }
                // The first bar seeds minPrice with how far its low sits under the line, clamped
                // to 0 when the low is above the line.
                if (i == nStart)
                {
                    minPrice = beta1 * (i - nStart) + beta2 - ParentList.KLineList[i].Low;
                    if (minPrice < 0)
                    {
                        minPrice = 0;
                    }
                    indexMin = i;
                }
                // Later bars replace the seed only when their low is deeper under the line.
                if ((beta1 * (i - nStart) + beta2) - ParentList.KLineList[i].Low > minPrice)
                {
                    minPrice = beta1 * (i - nStart) + beta2 - ParentList.KLineList[i].Low;
                    indexMin = i;
                }
            }
        }

        /// <summary>
        /// 鼠标是否按下，在为选中状态下
        /// </summary>
        private bool _flagMouseDown;
        #endregion
    }
}
