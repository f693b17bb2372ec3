using System;
using SolveZa.KLineComponent;
using LorreNor;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    //斐波那契周期线：从选定的 K 线起，在相隔 1、2、3、5、8、13、21…… 根 K 线处画竖线。
    public class DrawFibonacciPeriod : DrawObject
    {
        /*******  构造函数  ********/
        public DrawFibonacciPeriod()
        {
            // One key point: the bar the sequence starts from.
            this.KeyPointsCount = 1;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }

        public DrawFibonacciPeriod(int x, int y, int pointIndex) : this()
        {
            StartPoint = new Point(x, y);
            KeyPoints[0] = StartPoint;
            KeyPointIndexInKLine[0] = pointIndex;
        }

        /// <summary>
        /// 依次给出各条线离起点的 K 线根数（1、2、3、5、8……），到窗口内最后一根为止
        /// </summary>
        private void ForEachLine(Action<float, int> line)
        {
            this.ParentContainer = (KLineContainer)ParentList.ParentControl.ParentControl;
            int lastIndex = this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + ParentContainer.CurrentOffset - 1;
            float step = ParentContainer.BarWidth * 1.5f;
            int a = 1, b = 2;
            line(KeyPoints[0].X + step, 1);
            while (step > 0 && KeyPointIndexInKLine[0] + b <= lastIndex)
            {
                line(KeyPoints[0].X + step * b, b);
                int next = a + b;
                a = b;
                b = next;
            }
        }

        /*******  绘制自身图形  ********/
        public override void DrawPath(Graphics graphics)
        {
            Rectangle area = ParentList.ClientRectangle;
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0].X, area.Y, KeyPoints[0].X, area.Bottom);
            graphics.DrawString("0", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[0].X + 1, area.Y + 1);
            ForEachLine((x, n) =>
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, x, area.Y, x, area.Bottom);
                graphics.DrawString(n.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, x + 1, area.Y + 1);
            });
            if (DrawKeyPoint == true)
            {
                RectangleF keyPointRect = new RectangleF(KeyPoints[0].X - 4, KeyPoints[0].Y - 4, 7, 7);
                graphics.FillRectangle(QuoteDrawService.BrushColorSame, keyPointRect);
            }
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            if (this.FlagSelected == true)
            {
                MoveLine(this.LastPoint, this.LastPointIndexInKline, p, pIndex);
            }
            else if (this.FlagKeyPointSelect == true)
            {
                this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
            }
        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            RecordPath();
        }

        /// <summary>
        /// 返回近似于图形的Path（与所画的竖线相同）
        /// </summary>
        public override void RecordPath()
        {
            GPath.Reset();
            Rectangle area = ParentList.ClientRectangle;
            GPath.AddLine(KeyPoints[0].X, area.Y, KeyPoints[0].X, area.Bottom);
            ForEachLine((x, n) =>
            {
                GPath.StartFigure();
                GPath.AddLine(x, area.Y, x, area.Bottom);
            });
            base.RecordPath();
        }
    }
}
