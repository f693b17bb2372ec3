/*
 * Draws a regression channel: a least-squares line through the closes of the bars between two key
 * points, plus two parallel lines offset by the farthest high and the farthest low. Each of the
 * three lines is also passed with its endpoints to DrawTrendLineByKeyPoints with the dashed pen
 * when drawn, and to AddTrendLinePathByKeyPoints when the path is built. RecordPath snaps the key
 * points onto the middle line. Unlike the regression band, the offsets use absolute distances from
 * the line. _flagMouseDown is on from a drag until MouseUp and adds vertical guide lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataCore;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 回归通道
    /// </summary>
    public class DrawRegressionChannel : DrawObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawRegressionChannel()
        {
            // The two key points' bar indices choose the bars used in the fit.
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
        public DrawRegressionChannel(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);

            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);

            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;

            // Guide lines show while the channel is first dragged out.
            _flagMouseDown = true;

        }

        #region 重载函数

        /// <summary>
        /// 画图形
        /// </summary>
        /// <param name="graphics">脚本</param>
        public override void DrawPath(Graphics graphics)
        {
            // Full-height vertical lines mark the two ends of the fitted span while dragging.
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

            float pointx1 = KeyPoints[0].X;
            float pointx2 = KeyPoints[1].X;

            // nVal is the bar count from the left end to the right end; it is negated when point 0
            // lies to the right, matching pointx1 and pointx2.
            int nVal = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
            if (KeyPoints[0].X > KeyPoints[1].X)
            {
                pointx1 = KeyPoints[1].X;
                pointx2 = KeyPoints[0].X;
                nVal = KeyPointIndexInKLine[0] - KeyPointIndexInKLine[1];
            }

            // beta2 is the fitted value at the span's first bar, so it is the left end's price.
            float pointy1 = GetPosiYByPrice(beta2);
            float nPricey2 = beta2 + beta1 * nVal;
            float pointy2 = GetPosiYByPrice(nPricey2);

            graphics.DrawLine(QuoteDrawService.PenVolume, pointx1, pointy1, pointx2, pointy2);//画中间线

            // Receives the same left and right endpoints as the solid middle line, drawn with the
            // dashed pen.
            DrawTrendLineByKeyPoints(graphics,
                                               new PointF(pointx1, pointy1),
                                               new PointF(pointx2, pointy2),
                                               QuoteDrawService.PenVolumeDash);

            #region 计算最大最小值

            //计算最大最小值
            CalculateMaxAndMinData(KeyPointIndexInKLine[0], KeyPointIndexInKLine[1], beta1, beta2, out Dpriceint, out beta, out indexMin, out indexMax);


            // Both offsets are absolute distances, so the lower line is beta below and the upper
            // line Dpriceint above. Example: line at 10 with offsets 0.8 and 1.5 gives 9.2 and
            // 11.5 at the left end.
            float dPricey1 = beta2 - beta;
            float dPricey2 = beta2 + Dpriceint;
            float pointy3 = GetPosiYByPrice(dPricey1);
            float pointy4 = GetPosiYByPrice(dPricey2);

            float nPriceMin = dPricey1 + beta1 * nVal;
            float nPriceMax = dPricey2 + beta1 * nVal;
            float pointy5 = GetPosiYByPrice(nPriceMin);
            float pointy6 = GetPosiYByPrice(nPriceMax);

            // Both outer lines use slope beta1, so they run parallel to the middle line.
            graphics.DrawLine(QuoteDrawService.PenVolume, pointx1, pointy3, pointx2, pointy5);
            graphics.DrawLine(QuoteDrawService.PenVolume, pointx1, pointy4, pointx2, pointy6);

            // Each outer line's endpoints also get the same dashed-pen call as the middle line.
            DrawTrendLineByKeyPoints(graphics,
                                               new PointF(pointx1, pointy3),
                                               new PointF(pointx2, pointy5),
                                               QuoteDrawService.PenVolumeDash);

            DrawTrendLineByKeyPoints(graphics,
                                               new PointF(pointx1, pointy4),
                                               new PointF(pointx2, pointy6),
                                               QuoteDrawService.PenVolumeDash);             

            #endregion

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
                MoveLine(LastPoint, LastPointIndexInKline, p,pIndex);
                // Keeps the guide lines on during a whole-figure drag.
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
            // The path is rebuilt from the final positions before the guide lines are switched
            // off.
            RecordPath();
            _flagMouseDown = false;
        }

        /// <summary>
        /// 重新计算路径
        /// </summary>
        public override void RecordPath()
        {
            // Reset so the rebuild does not add to the old geometry.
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
            // Moves the handles onto the middle line, truncated to whole pixels, and swaps them
            // when point 0 is the right-hand point.
            KeyPoints[0].Y = (int)pointy1;
            KeyPoints[1].Y = (int)pointy2;
            if (KeyPoints[0].X > KeyPoints[1].X)
            {
                KeyPoints[1].Y = (int)pointy1;
                KeyPoints[0].Y = (int)pointy2;
            }

            // The path receives the same extra call per line as DrawPath makes, so the drawing and
            // the path use the same endpoints.
            AddTrendLinePathByKeyPoints(GPath, new PointF(pointx1, pointy1), new PointF(pointx2, pointy2));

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

            AddTrendLinePathByKeyPoints(GPath, new PointF(pointx1, pointy3), new PointF(pointx2, pointy5));
            AddTrendLinePathByKeyPoints(GPath, new PointF(pointx1, pointy4), new PointF(pointx2, pointy6));

            #endregion

            // Runs after all six path additions.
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

            // Sorting the indices lets a right-to-left drag fit the same bars.
            int kLineIndexStart = indexStart;
            int kLineIndexEnd = indexEnd;

            if (kLineIndexStart > kLineIndexEnd)
            {
                kLineIndexStart = indexEnd;
                kLineIndexEnd = indexStart;
            }

            // xValue is the mean of positions 1..n. Example: closes 10, 12 and 14 give xValue 2,
            // mean 12, slope 4 / 2 = 2 and left value 10.
            xValue = (kLineIndexEnd - kLineIndexStart + 2) / 2.0f;
            float sum = 0.0f;
            for (int i = kLineIndexStart; i <= kLineIndexEnd; i++)
            {
                sum += ParentList.KLineList[i].Close;
            }

            yValue = sum / (kLineIndexEnd - kLineIndexStart + 1);

            for (int i = 1; i <= kLineIndexEnd - kLineIndexStart + 1; i++)
            {

                float valTempX = i - xValue;
                listX.Add(valTempX);

                // Position i is bar i + start - 1.
                float valTempY = ParentList.KLineList[i + kLineIndexStart - 1].Close - yValue;
                listY.Add(valTempY);

                listXY.Add(valTempX * valTempY);
                listXX.Add(valTempX * valTempX);

                sumXY += valTempX * valTempY;
                sumXX += valTempX * valTempX;
            }
            // A single-bar span makes sumXX zero, so the slope is taken as zero.
            beta1 = sumXX == 0.0f ? 0.0f : sumXY / sumXX;
            // Intercept at x = 1, the first bar, which the callers read as the price at the left end.
            beta2 = yValue - beta1 * (xValue - 1.0f);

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
            // Both distances start at 0 and only grow, so neither is negative.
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
                // The absolute value makes a high under the line count as well. Example: line
                // value 10 and high 9.5 give a distance of 0.5.
                if (Math.Abs(ParentList.KLineList[i].High - (beta1 * (i - nStart) + beta2)) > maxPrice)
                {
                    maxPrice = Math.Abs(ParentList.KLineList[i].High - (beta1 * (i - nStart) + beta2));
                    indexMax = i;
                }
                // The first bar seeds minPrice with its low's absolute distance from the line.
                if (i == nStart)
                {
                    minPrice = Math.Abs(beta1 * (i - nStart) + beta2 - ParentList.KLineList[i].Low);
                    indexMin = i;
                }
                // Any later bar whose low lies farther from the line, on either side, replaces the
                // seed.
                if (Math.Abs((beta1 * (i - nStart) + beta2) - ParentList.KLineList[i].Low) > minPrice)
                {
                    minPrice = Math.Abs(beta1 * (i - nStart) + beta2 - ParentList.KLineList[i].Low);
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
