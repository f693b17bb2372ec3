/*
 * Box tool that normalises two dragged corners into a top-left point plus width and height, then
 * draws the rectangle with three labels. The labels show the K-line count at one left corner, the
 * price change at a right corner and the percent change at the other right corner. DrawPath caches
 * the normalised box in fields, and RecordPath builds the four edges of the hit-test path from
 * those cached values, so it reflects the last paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    public class DrawRectangle : DrawObject
    {
        /// <summary>
        /// Normalised box from the last DrawPath; after that call the width and height are at least
        /// 1.
        /// </summary>
        private float _startX;
        private float _startY;
        private float _widthRec;
        private float _heightRec;

        public DrawRectangle()
        {
            KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = Cursors.Cross;
        }

        public DrawRectangle(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            PointF arialP1 = new PointF(0f, 0f);
            PointF arialP2 = new PointF(0f, 0f);
            PointF arialP3 = new PointF(0f, 0f);

            // Each branch picks the smaller X and smaller Y as the corner and the absolute
            // differences as the size. For example, from (50,80) to (20,30) it gives start
            // (20,30), width 30 and height 50.
            if (KeyPoints[0].X <= KeyPoints[1].X && KeyPoints[0].Y <= KeyPoints[1].Y)//起始点位于矩形左上方
            {
                _startX = KeyPoints[0].X;
                _startY = KeyPoints[0].Y;
                _widthRec = KeyPoints[1].X - KeyPoints[0].X;
                _heightRec = KeyPoints[1].Y - KeyPoints[0].Y;
                arialP1 = new PointF(_startX, _startY);
                arialP3 = new PointF(_startX + _widthRec, _startY);
                arialP2 = new PointF(_startX + _widthRec, _startY + _heightRec);
            }
            else if (KeyPoints[0].X <= KeyPoints[1].X && KeyPoints[0].Y > KeyPoints[1].Y)//起始点位于矩形左下方
            {
                _widthRec = KeyPoints[1].X - KeyPoints[0].X;
                _heightRec = KeyPoints[0].Y - KeyPoints[1].Y;
                _startX = KeyPoints[0].X;
                _startY = KeyPoints[1].Y;
                // With the start point below, the count label moves to 15 pixels above the
                // bottom-left corner, the percent label to the bottom-right and the price label to
                // the top-right. The count and percent labels therefore stay on the start point's
                // row.
                arialP1 = new PointF(_startX, _startY + _heightRec - 15f);
                arialP3 = new PointF(_startX + _widthRec, _startY + _heightRec);
                arialP2 = new PointF(_startX + _widthRec, _startY);
            }
            else if (KeyPoints[0].X > KeyPoints[1].X && KeyPoints[0].Y > KeyPoints[1].Y)//起始点位于矩形右下方
            {
                _startX = KeyPoints[1].X;
                _startY = KeyPoints[1].Y;
                _widthRec = KeyPoints[0].X - KeyPoints[1].X;
                _heightRec = KeyPoints[0].Y - KeyPoints[1].Y;
                arialP1 = new PointF(_startX, _startY + _heightRec - 15f);
                arialP3 = new PointF(_startX + _widthRec, _startY + _heightRec);
                arialP2 = new PointF(_startX + _widthRec, _startY);
            }
            else if (KeyPoints[0].X > KeyPoints[1].X && KeyPoints[0].Y <= KeyPoints[1].Y)//起始点位于矩形右上方
            {
                _widthRec = KeyPoints[0].X - KeyPoints[1].X;
                _heightRec = KeyPoints[1].Y - KeyPoints[0].Y;
                _startX = KeyPoints[1].X;
                _startY = KeyPoints[0].Y;
                arialP1 = new PointF(_startX, _startY);
                arialP3 = new PointF(_startX + _widthRec, _startY);
                arialP2 = new PointF(_startX + _widthRec, _startY + _heightRec);
            }
            // A zero width or height is raised to 1 so the outline and recorded path keep some
            // extent, as when both corners share a row.
            if (_widthRec.Equals(0f))
            {
                _widthRec = 1f;
            }
            if (_heightRec.Equals(0f))
            {
                _heightRec = 1f;
            }

            graphics.DrawRectangle(QuoteDrawService.PenVolume, _startX, _startY, _widthRec, _heightRec);
            RectangleF rcArialStat = new RectangleF(arialP1.X + 1, arialP1.Y + 1, 70, 10);
            // The count includes both ends: key points on K-line indices 12 and 20 give 9.
            string strTip = "K线数：" + (Math.Abs(KeyPointIndexInKLine[0] - KeyPointIndexInKLine[1]) + 1).ToString();
            // Each label is drawn over a rectangle filled with the background brush, so chart
            // lines under it are covered.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rcArialStat);
            graphics.DrawString(strTip, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, arialP1);

            RectangleF rcArialStat2 = new RectangleF(arialP2.X + 1, arialP2.Y + 1, 50f, 15f);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rcArialStat2);
            // Price change from the first value to the second, formatted with the price accuracy
            // looked up for the container's code.
            string strTip2 = (ArrTimeAndValue[1].Price - ArrTimeAndValue[0].Price).ToString(SecurityAttribute.GetPriceAccuracy(ParentList.ParentContainer.Code));
            graphics.DrawString(strTip2, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, rcArialStat2);

            RectangleF rcArialStat3 = new RectangleF(arialP3.X + 1, arialP3.Y + 1, 50f, 15f);
            // The percent change is measured against the start price. For a
            // move from 10 to 12, (12-10)*100/10 shows 20.00%. A start price of 0 divides by zero
            // here.
            string strTip3 = ((ArrTimeAndValue[1].Price - ArrTimeAndValue[0].Price) * 100 / ArrTimeAndValue[0].Price).ToString("F2") + "%";
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rcArialStat3);
            graphics.DrawString(strTip3, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, rcArialStat3);

            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    RectangleF rcLi = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4,
                        7f, 7f);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, rcLi);
                }
            }
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            // Dragging the whole box takes priority over moving a single handle.
            if (FlagSelected == true)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }

            if (FlagKeyPointSelect == true) //判断控制点是否被选中
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            RecordPath();
        }

        public override void RecordPath()
        {
            // Reads the cached box rather than KeyPoints, so it needs DrawPath to have run since
            // the key points last changed.
            GPath.Reset();
            GPath.AddLine(new PointF(_startX, _startY), new PointF(_startX + _widthRec, _startY));
            GPath.AddLine(new PointF(_startX + _widthRec, _startY), new PointF(_startX + _widthRec, _startY + _heightRec));
            GPath.AddLine(new PointF(_startX, _startY + _heightRec), new PointF(_startX + _widthRec, _startY + _heightRec));
            GPath.AddLine(new PointF(_startX, _startY), new PointF(_startX, _startY + _heightRec));
            base.RecordPath();
        }
    }
}
