/*
 * Draws a chart tool of six key points joined by five segments, built the same way as the
 * eight-point tool. The user drags the first segment, and the first MouseUp derives points 2 to 5
 * from its pixel dx, pixel dy and bar distance. KeyPoints and KeyPointIndexInKLine are sized to
 * six in the parameterless constructor. FlagFirstPaint controls both the derivation and the
 * painting of the later segments. Once the flag is cleared, releases only rebuild GPath.
 */
using LorreNor;
using System;
using System.Drawing;

namespace SolveZa.KLineDrawTools
{
    public class DrawFivePointLine : DrawObject
    {
        public DrawFivePointLine()
        {
            FlagFirstPaint = true;
            KeyPointsCount = 6;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
        }

        public DrawFivePointLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            // Every point, point 1 included, starts at (x1, y1) and the given bar. x2 and y2 are
            // not used here.
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = StartPoint;
            KeyPoints[2] = StartPoint;
            KeyPoints[3] = StartPoint;
            KeyPoints[4] = StartPoint;
            KeyPoints[5] = StartPoint;
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
            KeyPointIndexInKLine[2] = pointIndex;
            KeyPointIndexInKLine[3] = pointIndex;
            KeyPointIndexInKLine[4] = pointIndex;
            KeyPointIndexInKLine[5] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            // Until the first release only segment 0 to 1 is painted, because the other four
            // segments would collapse onto the start point.
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            if (!FlagFirstPaint)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1], KeyPoints[2]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], KeyPoints[3]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[3], KeyPoints[4]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[4], KeyPoints[5]);
            }
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Points at (-1, -1) get no handle. Each handle is a 7 by 7 square offset 4 px
                    // up and 4 px left of its point.
                    if (KeyPoints[i] != new Point(-1, -1))
                    {
                        RectangleF r1 = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, r1);
                    }
                }
            }
        }

        public override void MouseMove(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            // Dragging the whole shape passes MoveLine the previous and current pointer position
            // and bar. Dragging a selected handle moves only that point.
            if (FlagSelected)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
            }
            else if (FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            if (FlagFirstPaint)
            {
                // slope_numerator is the pixel dx and slope_denominator the pixel dy from point 0
                // to point 1. dis_of_index is the bar distance, negative when point 1 sits on an
                // earlier bar.
                float slope_numerator = KeyPoints[1].X - KeyPoints[0].X;
                float slope_denominator = KeyPoints[1].Y - KeyPoints[0].Y;
                int dis_of_index = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];

                // Point k (2 to 5) sits (k - 1) steps past point 1 and is clamped to the last bar.
                // Example: with index 1 at 10, a step of 3 and 15 bars, point 2 gets 13 and points
                // 3 to 5 get 14.
                if (KeyPointIndexInKLine[1] + (dis_of_index) >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[2] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[2] = KeyPointIndexInKLine[1] + (dis_of_index);
                }

                if (KeyPointIndexInKLine[1] + (2 * dis_of_index) >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[3] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[3] = KeyPointIndexInKLine[1] + (2 * dis_of_index);
                }

                if (KeyPointIndexInKLine[1] + (3 * dis_of_index) >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[4] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[4] = KeyPointIndexInKLine[1] + (3 * dis_of_index);
                }

                if (KeyPointIndexInKLine[1] + (4 * dis_of_index) >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[5] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[5] = KeyPointIndexInKLine[1] + (4 * dis_of_index);
                }

                // A negative step, or an empty KLineList where Count - 1 is -1, can leave an index
                // below 0, so such indices are raised to the first bar.
                for (int i = 2; i < KeyPointsCount; i++)
                {
                    if (KeyPointIndexInKLine[i] < 0)
                    {
                        KeyPointIndexInKLine[i] = 0;
                    }
                }

                // X follows the first segment's pixels per bar, e.g. dx 40 over 4 bars is 10 px
                // per bar. If both points share one bar, dis_of_index is 0 and the step is taken
                // as 0 pixels per bar.
                float px_per_bar = dis_of_index == 0 ? 0f : slope_numerator * 1.0f / dis_of_index;
                KeyPoints[2].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[2] - KeyPointIndexInKLine[1]) * px_per_bar);
                // Each Y builds on the previous derived point's Y, which is already truncated, by
                // -dy/4, +2dy, -dy/2 and +dy in turn. Example with Y1 = 100 and dy = 40: 90, 170,
                // 150, 190.
                KeyPoints[2].Y = (int)(KeyPoints[1].Y - slope_denominator / 4.0f);
                KeyPoints[3].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[3] - KeyPointIndexInKLine[1]) * px_per_bar);
                KeyPoints[3].Y = (int)(KeyPoints[2].Y + 2 * slope_denominator);
                KeyPoints[4].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[4] - KeyPointIndexInKLine[1]) * px_per_bar);
                KeyPoints[4].Y = (int)(KeyPoints[3].Y - slope_denominator / 2.0f);
                KeyPoints[5].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[5] - KeyPointIndexInKLine[1]) * px_per_bar);
                KeyPoints[5].Y = (int)(KeyPoints[4].Y + slope_denominator);

                // This runs once the bar indices are final and clamped.
                GetTimeValueByIndex();
            }
            // Clearing the flag stops later releases from deriving points 2 to 5 again, which
            // would overwrite any handle moves.
            FlagFirstPaint = false;
            RecordPath();
        }

        public override void RecordPath()
        {
            // GPath is rebuilt from scratch with the five segments in point order before
            // base.RecordPath runs.
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            GPath.AddLine(KeyPoints[1], KeyPoints[2]);
            GPath.AddLine(KeyPoints[2], KeyPoints[3]);
            GPath.AddLine(KeyPoints[3], KeyPoints[4]);
            GPath.AddLine(KeyPoints[4], KeyPoints[5]);
            base.RecordPath();
        }
    }
}
