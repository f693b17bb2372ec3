/*
 * Draws a line tool with four key points joined into three segments; the user drags out only the
 * first segment, and the other two points are derived from it. While FlagFirstPaint is set, only
 * the first segment is painted and no handles appear. On the first MouseUp, points 2 and 3 are
 * placed on the K-line index grid and FlagFirstPaint is cleared. Every MouseUp then rebuilds GPath
 * from the three segments.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LorreNor;

namespace SolveZa
{
    namespace KLineDrawTools
    {
        public class DrawThreePointLine : DrawObject
        {

            public DrawThreePointLine()
            {
                FlagFirstPaint = true;
                KeyPointsCount = 4;
                KeyPoints = new Point[KeyPointsCount];
                KeyPointIndexInKLine = new int[KeyPointsCount];
                MouseCursor = Cursors.Cross;
            }

            /// <summary>
            /// Points 2 and 3 start at the start point and keep that position until the first
            /// MouseUp computes them.
            /// </summary>
            public DrawThreePointLine(int x1, int y1, int x2, int y2, int pointIndex)
                :this()
            {
                StartPoint = new Point(x1, y1);
                KeyPoints[0] = StartPoint;
                KeyPoints[1] = new Point(x2, y2);
                KeyPoints[2] = StartPoint;
                KeyPoints[3] = StartPoint;
                KeyPointIndexInKLine[0] = pointIndex;
                KeyPointIndexInKLine[1] = pointIndex;
                KeyPointIndexInKLine[2] = pointIndex;
                KeyPointIndexInKLine[3] = pointIndex;
            }

            public override void DrawPath(Graphics graphics)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
                // The second and third segments are skipped during the first drag because points 2
                // and 3 are not yet computed.
                if (!FlagFirstPaint)
                {
                    graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1], KeyPoints[2]);
                    graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], KeyPoints[3]);
                }
                if (DrawKeyPoint == true)
                {
                    for (int i = 0; i < KeyPointsCount; i++)
                    {
                        // Handles for all four points appear only after the first release.
                        if (FlagFirstPaint == false)
                        {
                            var rect = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                            graphics.FillRectangle(QuoteDrawService.BrushColorSame, rect);
                        }
                    }// end for
                }
            }// end function

            /// <summary>
            /// A whole-object drag takes precedence over moving one key point.
            /// </summary>
            public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
            {
                if (FlagSelected)
                {
                    MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                    return;
                }
                if (FlagKeyPointSelect)
                {
                    MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
                    return;
                }
                return;
            }// end function

            public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
            {
                // Indices step forward by the first segment's bar span. Example: indices 10 and 20
                // give a span of 10, so point 2 gets index 30 and point 3 gets index 40. With only
                // 35 bars, point 3 gets 34. A span that leads below index 0 is raised to 0.
                if (FlagFirstPaint)
                {
                    float xRes, yRes;
                    int kLineRes;
                    xRes = KeyPoints[1].X - KeyPoints[0].X;
                    yRes = KeyPoints[1].Y - KeyPoints[0].Y;
                    kLineRes = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
                    // The upper bound is checked first; the lower bound applies only in the else
                    // branch.
                    if (KeyPointIndexInKLine[1] + kLineRes >= ParentList.KLineList.Count)
                    {
                        KeyPointIndexInKLine[2] = ParentList.KLineList.Count - 1;
                    }
                    else
                    {
                        KeyPointIndexInKLine[2] = Math.Max(0, KeyPointIndexInKLine[1] + kLineRes);
                    }
                    if (KeyPointIndexInKLine[1] + 2 * kLineRes >= ParentList.KLineList.Count)
                    {
                        KeyPointIndexInKLine[3] = ParentList.KLineList.Count - 1;
                    }
                    else
                    {
                        KeyPointIndexInKLine[3] = Math.Max(0, KeyPointIndexInKLine[1] + 2 * kLineRes);
                    }
                    // X is scaled at xRes/kLineRes pixels per bar. For example, 100 px over 10
                    // bars with an index gap of 10 gives X1 + 100. A zero span keeps X at X1.
                    KeyPoints[2].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[2] - KeyPointIndexInKLine[1]) * (kLineRes == 0 ? 0f : xRes * 1f / kLineRes));
                    // Point 2 moves back by a third of the first segment's rise. Point 3 then
                    // moves the full rise from there. For example, Y0 300 and Y1 150 give point 2
                    // at Y 200 and point 3 at Y 50.
                    KeyPoints[2].Y = (int)(KeyPoints[1].Y - yRes / 3);
                    KeyPoints[3].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[3] - KeyPointIndexInKLine[1]) * (kLineRes == 0 ? 0f : xRes * 1f / kLineRes));
                    KeyPoints[3].Y = (int)(KeyPoints[1].Y - yRes / 3 + yRes);
                    // This is called only after indices 2 and 3 are assigned, so it sees the new
                    // values.
                    GetTimeValueByIndex();
                }
                // Clearing the flag stops later releases from recomputing the derived points, so a
                // moved point keeps its position.
                FlagFirstPaint = false;
                RecordPath();
            }// end function

            /// <summary>
            /// The path holds all three segments, matching what DrawPath paints after the first
            /// release.
            /// </summary>
            public override void RecordPath()
            {
                GPath.Reset();
                GPath.AddLine(KeyPoints[0], KeyPoints[1]);
                GPath.AddLine(KeyPoints[1], KeyPoints[2]);
                GPath.AddLine(KeyPoints[2], KeyPoints[3]);
                base.RecordPath();
                return;
            }// end function
        }// end of class DrawThreePointLine
    }// end of namespace KLineDrawTools
}// end of namespace SolveZa
