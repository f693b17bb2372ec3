/*
 * Draws a parallel line tool: a line through two key points, and a second line through a third
 * point kept parallel to the first. A fourth point is computed from the other three. Placement
 * works in stages driven by MouseUp. The first release starts placing the third point, and
 * MouseMove then drags it. The next release ends placement and records the path.
 */
using System.Drawing;
using SolveZa.Base;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 平行线
    /// </summary>
    public class DrawParallelLine : DrawObject
    {
        /// <summary>
        /// Written by DrawPath and read by RecordPath, so the recorded second line uses the
        /// position from the latest draw.
        /// </summary>
        private PointF _fourthPoint;
        /// <summary>
        /// 
        /// </summary>
        public DrawParallelLine()
        {
            KeyPointsCount = 3;         //平行线有三个关键点
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
            FlagThirdPoint = false;
            FlagThirdPointIntialed = false;
        }

        public DrawParallelLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            // Point 2 holds (-1, -1) until the first mouse-up copies point 1 into it. Its K-line
            // index is left at the array's default of 0.
            KeyPoints[2] = new Point(-1, -1);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawPath(Graphics graphics)
        {
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            // Called with the two points in both orders, so the trend-line helper acts on each
            // end.
            DrawTrendLineByKeyPoints(graphics, KeyPoints[0], KeyPoints[1], QuoteDrawService.PenVolume);
            DrawTrendLineByKeyPoints(graphics, KeyPoints[1], KeyPoints[0], QuoteDrawService.PenVolume);
            if (FlagThirdPointIntialed)
            {
                // The fourth point shifts point 0 by the offset from point 1 to point 2. With
                // P0(10,10), P1(50,30) and P2(50,60), the offset is (0,30) and the fourth point is
                // (10,40).
                float diffX = KeyPoints[2].X - KeyPoints[1].X;
                float diffY = KeyPoints[2].Y - KeyPoints[1].Y;
                _fourthPoint = new PointF(KeyPoints[0].X + diffX, KeyPoints[0].Y + diffY);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], _fourthPoint);
                DrawTrendLineByKeyPoints(graphics, KeyPoints[2], _fourthPoint, QuoteDrawService.PenVolume);
                DrawTrendLineByKeyPoints(graphics, _fourthPoint, KeyPoints[2], QuoteDrawService.PenVolume);
            }

            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Handles appear only after the third point exists; before that, none of the
                    // three points shows a square.
                    if (FlagThirdPointIntialed)
                    {
                        RectangleF rectangleF1 = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, rectangleF1);
                    }

                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p"></param>
        /// <param name="pIndex"></param>
        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            // While the third point is being placed, selection drags are ignored and the mouse
            // moves point 2.
            if (FlagSelected && !FlagThirdPoint)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }
            else if (FlagKeyPointSelect && !FlagThirdPoint)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
                return;
            }

            if (FlagThirdPoint)
            {
                MoveSpecifiedPoint(p, pIndex, 2);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="p"></param>
        /// <param name="pIndex"></param>
        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            // The first release after creation starts third-point placement, seeding point 2 at
            // point 1 so the second line starts on top of the first.
            if (!FlagThirdPointIntialed)
            {
                FlagThirdPoint = true;
                KeyPoints[2] = KeyPoints[1];
                FlagThirdPointIntialed = true;
            }
            else if (FlagThirdPoint)
            {
                // The release that ends third-point placement records the finished path for hit
                // testing.
                FlagThirdPoint = false;
                RecordPath();
            }
            else
            {
                // Releases after placement, such as the end of a move, also record the path again.
                RecordPath();
            }
        }

        public override void RecordPath()
        {
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            AddTrendLinePathByKeyPoints(GPath, KeyPoints[0], KeyPoints[1]);
            AddTrendLinePathByKeyPoints(GPath, KeyPoints[1], KeyPoints[0]);

            // Relies on _fourthPoint from the last DrawPath, because this method does not compute
            // it.
            GPath.AddLine(KeyPoints[2], _fourthPoint);
            AddTrendLinePathByKeyPoints(GPath, KeyPoints[2], _fourthPoint);
            AddTrendLinePathByKeyPoints(GPath, _fourthPoint, KeyPoints[2]);

            base.RecordPath();
        }
    }
}
