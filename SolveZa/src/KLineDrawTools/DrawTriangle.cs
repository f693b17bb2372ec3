/*
 * Draws a triangle in three stages: the first drag sets the edge from point 0 to point 1, the
 * first release starts placing point 2, and the next release fixes it. FlagThirdPoint is true
 * while point 2 follows the pointer. FlagThirdPointIntialed records that point 2 has been seeded,
 * and it also turns on the two closing edges and the handles.
 */
using LorreNor;
using System.Drawing;

namespace SolveZa.KLineDrawTools
{
    public class DrawTriangle : DrawObject
    {
        public DrawTriangle()
        {
            KeyPointsCount = 3;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
            FlagThirdPoint = false;
            FlagThirdPointIntialed = false;
        }

        public DrawTriangle(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            // Point 2 starts unplaced at (-1, -1), and its bar index stays at its default until a
            // move places it.
            KeyPoints[2] = new Point(-1, -1);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
            FlagThirdPoint = false;
        }

        public override void DrawPath(Graphics graphics)
        {
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            if (FlagThirdPointIntialed)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1], KeyPoints[2]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], KeyPoints[0]);
            }
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Handles for all three points appear only once point 2 has been seeded;
                    // before that, no handle is drawn.
                    if (FlagThirdPointIntialed)
                    {
                        RectangleF r1 = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, r1);
                    }
                }
            }
        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            if (FlagSelected && !FlagThirdPoint)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
            }
            else if (FlagKeyPointSelect && !FlagThirdPoint)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
            else if (FlagThirdPoint)
            {
                // While the third point is being placed, every move sends point 2 to the pointer,
                // and this takes priority over shape and handle drags.
                MoveSpecifiedPoint(p, pIndex, 2);
            }
        }

        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            if (!FlagThirdPointIntialed)
            {
                FlagThirdPoint = true;
                FlagThirdPointIntialed = true;
                // Seeding point 2 at point 1 keeps the closing edges from being drawn to (-1, -1)
                // before the pointer moves. GPath is not rebuilt on this release.
                KeyPoints[2] = KeyPoints[1];
            }
            else if (FlagThirdPoint)
            {
                // The second release ends placement and records the closed path. Later releases
                // only rebuild the path.
                FlagThirdPoint = false;
                RecordPath();
            }
            else
            {
                RecordPath();
            }
        }

        public override void RecordPath()
        {
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            GPath.AddLine(KeyPoints[1], KeyPoints[2]);
            GPath.AddLine(KeyPoints[2], KeyPoints[0]);
            base.RecordPath();
        }
    }
}
