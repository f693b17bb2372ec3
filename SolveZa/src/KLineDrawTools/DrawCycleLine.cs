/*
 * Draws a cycle-line tool on the K-line chart: two user-placed key points fix a bar-index interval
 * K, and vertical lines repeat at that spacing across the chart. DrawPath draws full-height lines
 * at both key points, labelled 0 and K, then keeps stepping by the same pixel and index gap,
 * labelling 2K, 3K and so on. It stops once the bar index falls below 0 or beyond the container's
 * last bar (CurrentIndex + CurrentNumber + CurrentOffset - 1). RecordPath builds the hit-test path
 * from the same lines, and MouseUp rebuilds it after each drag. Both drawing methods fetch the
 * owning KLineContainer through ParentList's parent chain, so they need that chain to end in a
 * KLineContainer.
 */
using System;
using SolveZa.KLineComponent;
using LorreNor;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    //周期线是利用固定的时间参数值，在主图上划出等周期的竖线的工具。
    public class DrawCycleLine : DrawObject
    {
        /*******  构造函数  ********/
        public DrawCycleLine()
        {
            this.KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }

        /// <summary>
        /// Both key points start on the same bar index, so no repeated lines are drawn until the
        /// second point is moved to another bar.
        /// </summary>
        public DrawCycleLine(int x1, int y1, int x2, int y2, int pointIndex):this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);

            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }


        /*******  绘制自身图形  ********/
        public override void DrawPath(System.Drawing.Graphics graphics)
        {
            this.ParentContainer = (KLineContainer)ParentList.ParentControl.ParentControl;

            float gap = KeyPoints[1].X - KeyPoints[0].X;
            int indexGap = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
            int K = Math.Abs(indexGap);
            // Repeats need both a nonzero pixel gap and a nonzero index gap. With an index gap of
            // 0 the loop's bar index would never leave range.
            bool flag = !gap.Equals(0f) && !indexGap.Equals(0);

            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0].X, ParentList.ClientRectangle.Y, KeyPoints[0].X, ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
            graphics.DrawString("0", LorreNor.QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[0].X + 1, ParentList.ClientRectangle.Y + 1);
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1].X, ParentList.ClientRectangle.Y, KeyPoints[1].X, ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
            graphics.DrawString(K.ToString(), LorreNor.QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[1].X + 1, ParentList.ClientRectangle.Y + 1);
            float tempX = KeyPoints[1].X;

            int time = 2;
            string timeStr = "";
            // Example: key points at bars 10 and 15 with x = 100 and 140 give a gap of 40 and K =
            // 5. The next line is at x = 180, labelled 10, for bar 20. It keeps going while the
            // bar stays within range. A second point left of the first makes both gaps negative,
            // so the lines run leftwards and stop below bar 0.
            while (flag)
            {
                tempX += gap;
                timeStr = (time * K).ToString();
                if (KeyPointIndexInKLine[0] + time * indexGap < 0 ||
                    KeyPointIndexInKLine[0] + time * indexGap > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + ParentContainer.CurrentOffset - 1 ||
                    KeyPointIndexInKLine[1] + (time - 1) * indexGap < 0 ||
                    KeyPointIndexInKLine[1] + (time - 1) * indexGap > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + ParentContainer.CurrentOffset - 1
                    )
                {
                    flag = false;
                }
                else
                {
                    graphics.DrawLine(QuoteDrawService.PenVolume, tempX, ParentList.ClientRectangle.Y, tempX, ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
                    graphics.DrawString(timeStr, LorreNor.QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, tempX + 1, ParentList.ClientRectangle.Y + 1);
                    time++;
                }
            }

            if (DrawKeyPoint == true)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Selection handles are small filled squares centred on each key point, shown
                    // only when DrawKeyPoint is set.
                    RectangleF keyPointRect = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, keyPointRect);
                }
            }

        }


        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            // A selected line moves as a whole from the last recorded point. Otherwise a selected
            // key point moves alone, which changes the interval.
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
        /// 返回近似于图形的Path，该Path务必略大于图形本身
        /// </summary>
        public override void RecordPath()
        {
            this.ParentContainer = (KLineContainer)ParentList.ParentControl.ParentControl;

            // The path is cleared and rebuilt with the same stop rule as DrawPath, so hit testing
            // matches the lines that are drawn.
            GPath.Reset();

            float gap = KeyPoints[1].X - KeyPoints[0].X;
            int indexGap = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
            bool flag = !gap.Equals(0f) && !indexGap.Equals(0);

            GPath.AddLine(KeyPoints[0].X, ParentList.ClientRectangle.Y, KeyPoints[0].X, ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
            GPath.AddLine(KeyPoints[1].X, ParentList.ClientRectangle.Y, KeyPoints[1].X, ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);

            float tempX = KeyPoints[1].X;
            int time = 2;
            while (flag)
            {
                tempX += gap;
                if (KeyPointIndexInKLine[0] + time * indexGap < 0 ||
                    KeyPointIndexInKLine[0] + time * indexGap > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + ParentContainer.CurrentOffset - 1 ||
                    KeyPointIndexInKLine[1] + (time - 1) * indexGap < 0 ||
                    KeyPointIndexInKLine[1] + (time - 1) * indexGap > this.ParentContainer.CurrentIndex + this.ParentContainer.CurrentNumber + ParentContainer.CurrentOffset - 1
                    )
                {
                    flag = false;
                }
                else
                {
                    GPath.AddLine(tempX, ParentList.ClientRectangle.Y, tempX, ParentList.ClientRectangle.Y + ParentList.ClientRectangle.Height);
                    time++;
                }
            }
            base.RecordPath();
        }
    }
}
