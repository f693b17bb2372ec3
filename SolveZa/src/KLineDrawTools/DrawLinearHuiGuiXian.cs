/*
 * Fits a least-squares line to the closing prices of the bars between two key points and draws it
 * across them. CalculateLineData returns a slope and an intercept for a time step that counts bars
 * from 1 at the earlier index. DrawPath and RecordPath turn the fitted prices at both ends into y
 * positions. While a drag is under way, _flagMouseDown adds two full-height vertical lines at the
 * key points' x positions. MouseUp rebuilds the path, which moves the key points' y onto the
 * fitted line, and then clears the flag.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 线性回归线
    /// </summary>
    public class DrawLinearHuiGuiXian : DrawObject
    {
        /// <summary>
        /// Orders the indexes and averages the closes into Ybar. It then sums (t - tbar)(close -
        /// Ybar) and (t - tbar)^2 over t = 1..n, where tbar = (n + 1) / 2. beta1 is the ratio of
        /// the two sums, or 0 when the denominator is 0 (a single bar), and beta2 = Ybar - beta1 *
        /// tbar, so the fitted price at step t is beta2 + beta1 * t. For closes of 10, 12 and 14: n
        /// = 3, tbar = 2, Ybar = 12, beta1 = 4 / 2 = 2 and beta2 = 8.
        /// </summary>
        private void CalculateLineData(int indexStart, int indexEnd, out float beta1, out float beta2)
        {
            beta1 = 0;
            beta2 = 0;
            float t = 0;//时间因子
            float Ybar = 0;//均价
            List<float> payment = new List<float>();
            List<float> tList = new List<float>();
            List<float> priceList = new List<float>();
            List<float> yList = new List<float>();
            float fenzi = 0;
            float fenmu = 0;
            int IndexStart = indexStart;
            int IndexEnd = indexEnd;
            if (IndexStart > IndexEnd)
            {
                IndexStart = indexEnd;
                IndexEnd = indexStart;
            }
            // (IndexEnd - IndexStart + 2) / 2 equals (n + 1) / 2, the mean of the steps 1..n.
            t = (IndexEnd - IndexStart + 2) / 2f;

            //求均价
            float priceTotal = 0.0f;
            for (int i = IndexStart; i <= IndexEnd; ++i)
            {
                priceTotal += this.ParentList.KLineList[i].Close;
            }
            Ybar = priceTotal / ((IndexEnd - IndexStart + 1));

            for (int i = 1; i <= IndexEnd - IndexStart + 1; ++i)
            {
                float tempT = i - t;

                tList.Add(tempT);
                // Step i maps to bar IndexStart + i - 1, so step 1 is the earlier bar.
                float tempC = this.ParentList.KLineList[i + IndexStart - 1].Close - Ybar;

                priceList.Add(tempC);
                yList.Add(tempT * tempC);
                payment.Add(tempT * tempT);

                fenzi += (tempT * tempC);
                fenmu += (tempT * tempT);
            }

            beta1 = fenmu == 0 ? 0 : fenzi / fenmu;
            beta2 = Ybar - beta1 * t;

        }

        public DrawLinearHuiGuiXian()
        {
            this.KeyPointsCount = 2;
            this.KeyPoints = new Point[this.KeyPointsCount];
            this.KeyPointIndexInKLine = new int[this.KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }

        public DrawLinearHuiGuiXian(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            this.StartPoint = new Point(x1, y1);
            KeyPoints[0] = this.StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
            // A newly created line starts in the dragging state, so the vertical guides show until
            // the first MouseUp.
            _flagMouseDown = true;
        }

        private bool _flagMouseDown;

        public override void DrawPath(Graphics graphics)
        {
            if (_flagMouseDown)
            {
                // The guides span the full height of the parent's client rectangle.
                graphics.DrawLine(QuoteDrawService.PenVolume,
                    this.KeyPoints[0].X,
                    this.ParentList.ClientRectangle.Y,
                    this.KeyPoints[0].X,
                    this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);

                graphics.DrawLine(QuoteDrawService.PenVolume,
                    this.KeyPoints[1].X,
                    this.ParentList.ClientRectangle.Y,
                    this.KeyPoints[1].X,
                    this.ParentList.ClientRectangle.Y + this.ParentList.ClientRectangle.Height);
            }

            //求解出斜率和截距
            float beta1 = 0;
            float beta2 = 0;

            this.CalculateLineData(this.KeyPointIndexInKLine[0], this.KeyPointIndexInKLine[1], out beta1, out beta2);

            //求解点的横纵坐标 y=beta2+beta1*t
            float startX = this.KeyPoints[0].X;
            float endX = this.KeyPoints[1].X;
            int timeFactor = this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0];
            // The left-to-right order of the x positions decides which point is the start, and
            // timeFactor is the index span taken in that order.
            if (this.KeyPoints[0].X > this.KeyPoints[1].X)
            {
                startX = this.KeyPoints[1].X;
                endX = this.KeyPoints[0].X;
                timeFactor = this.KeyPointIndexInKLine[0] - this.KeyPointIndexInKLine[1];
            }
            // In the example with closes of 10, 12 and 14, startPrice = 8 + 2 = 10 and, with a
            // timeFactor of 2, endPrice = 8 + 2 * 3 = 14.
            float startPrice = beta2 + beta1;
            // The start uses the fitted price at step 1, and the end adds timeFactor slopes to it.
            float endPrice = beta2 + beta1 * (timeFactor + 1);
            float startPointY = base.GetPosiYByPrice(startPrice);
            float endPointY = base.GetPosiYByPrice(endPrice);
            graphics.DrawLine(QuoteDrawService.PenVolume, startX, startPointY, endX, endPointY);

            //绘制关键点
            if (DrawKeyPoint)
            {
                for (int i = 0; i < this.KeyPointsCount; i++)
                {
                    RectangleF r = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, r);
                }
            }
        }

        public override void RecordPath()
        {
            GPath.Reset();

            //求解出斜率和截距
            float beta1 = 0;
            float beta2 = 0;

            this.CalculateLineData(this.KeyPointIndexInKLine[0], this.KeyPointIndexInKLine[1], out beta1, out beta2);

            //求解点的横纵坐标 y=beta2+beta1*t
            float startX = this.KeyPoints[0].X;
            float endX = this.KeyPoints[1].X;
            int timeFactor = this.KeyPointIndexInKLine[1] - this.KeyPointIndexInKLine[0];
            if (this.KeyPoints[0].X > this.KeyPoints[1].X)
            {
                startX = this.KeyPoints[1].X;
                endX = this.KeyPoints[0].X;
                timeFactor = this.KeyPointIndexInKLine[0] - this.KeyPointIndexInKLine[1];
            }

            float startPrice = beta2 + beta1;
            float endPrice = beta2 + beta1 * (timeFactor + 1);
            float startPointY = base.GetPosiYByPrice(startPrice);
            float endPointY = base.GetPosiYByPrice(endPrice);
            GPath.AddLine(startX, startPointY, endX, endPointY);
            // The key points are moved onto the fitted line so their handles sit on it; if point 0
            // is on the right, the two y values are swapped to match.
            this.KeyPoints[0].Y = (int)startPointY;
            this.KeyPoints[1].Y = (int)endPointY;
            if (this.KeyPoints[0].X > this.KeyPoints[1].X)
            {
                this.KeyPoints[1].Y = (int)startPointY;
                this.KeyPoints[0].Y = (int)endPointY;
            }
            base.RecordPath();

        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            if (this.FlagSelected)
            {
                this.MoveLine(LastPoint, this.LastPointIndexInKline, p, pIndex);
                // Either kind of drag turns the vertical guides on.
                _flagMouseDown = true;
                return;
            }
            if (this.FlagKeyPointSelect)
            {
                this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
                _flagMouseDown = true;
            }

        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            this.RecordPath();
            // Clearing the flag hides the vertical guides once the drag ends.
            _flagMouseDown = false;
        }
    }
}
