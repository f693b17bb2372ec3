/*
 * Draws a chart tool of nine key points joined by eight segments: the user drags only the first
 * segment, and on release the other seven points are derived from it. Each point has both a pixel
 * position in KeyPoints and a bar index in KeyPointIndexInKLine. Both arrays are sized by
 * KeyPointsCount in the parameterless constructor, which the other constructor chains to. While
 * FlagFirstPaint is true, only the first segment is painted. The first MouseUp computes the
 * derived points once, clears the flag and rebuilds GPath through RecordPath. Later drags go
 * through MouseMove to the base helpers that move the whole shape or one point.
 */
using LorreNor;
using System;
using System.Drawing;

namespace SolveZa.KLineDrawTools
{
    public class DrawEightPointLine : DrawObject
    {
        public DrawEightPointLine()
        {
            // FlagFirstPaint stays true until the first MouseUp, and that release is the only time
            // the derived points are computed.
            FlagFirstPaint = true;
            KeyPointsCount = 9;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
        }

        public DrawEightPointLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            // All nine points and bar indices start at the press position and bar, except point 1,
            // which takes (x2, y2). Points 2 to 8 sit on the start point until MouseUp replaces
            // them.
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPoints[2] = StartPoint;
            KeyPoints[3] = StartPoint;
            KeyPoints[4] = StartPoint;
            KeyPoints[5] = StartPoint;
            KeyPoints[6] = StartPoint;
            KeyPoints[7] = StartPoint;
            KeyPoints[8] = StartPoint;
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
            KeyPointIndexInKLine[2] = pointIndex;
            KeyPointIndexInKLine[3] = pointIndex;
            KeyPointIndexInKLine[4] = pointIndex;
            KeyPointIndexInKLine[5] = pointIndex;
            KeyPointIndexInKLine[6] = pointIndex;
            KeyPointIndexInKLine[7] = pointIndex;
            KeyPointIndexInKLine[8] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            // The first segment is drawn in every state. The other seven appear only after MouseUp
            // has derived their points, since until then they all sit on the start point.
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            if (!FlagFirstPaint)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1], KeyPoints[2]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], KeyPoints[3]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[3], KeyPoints[4]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[4], KeyPoints[5]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[5], KeyPoints[6]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[6], KeyPoints[7]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[7], KeyPoints[8]);
            }
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // A point at (-1, -1) counts as unplaced and gets no handle. Each handle is a
                    // 7 by 7 square whose top-left corner is 4 px up and 4 px left of the point.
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
            if (FlagSelected)
            {
                // Dragging the whole shape passes MoveLine the previous pointer position and bar
                // together with the new ones.
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
            }
            else if (FlagKeyPointSelect)
            {
                // Otherwise only the handle numbered SelectedPointIndex is moved to the pointer's
                // position and bar.
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }

        public override void MouseUp(System.Windows.Forms.MouseEventArgs e, Point p, int pIndex)
        {
            if (FlagFirstPaint)
            {
                // Despite the names, slope_numerator is the pixel dx and slope_denominator the
                // pixel dy of segment 0 to 1. dis_of_index is that segment's length in bars, and
                // it is negative when point 1 sits on an earlier bar than point 0.
                float slope_numerator = KeyPoints[1].X - KeyPoints[0].X;
                float slope_denominator = KeyPoints[1].Y - KeyPoints[0].Y;
                int dis_of_index = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];

                // Point k (2 to 8) is placed (k - 1) steps of dis_of_index past point 1 and
                // clamped to the last bar. Example: with index 1 at 10, a step of 4 and 20 bars,
                // points 2 and 3 get 14 and 18, and points 4 to 8 all get 19.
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

                if (KeyPointIndexInKLine[1] + (5 * dis_of_index) >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[6] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[6] = KeyPointIndexInKLine[1] + (5 * dis_of_index);
                }

                if (KeyPointIndexInKLine[1] + (6 * dis_of_index) >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[7] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[7] = KeyPointIndexInKLine[1] + (6 * dis_of_index);
                }

                if (KeyPointIndexInKLine[1] + (7 * dis_of_index) >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[8] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[8] = KeyPointIndexInKLine[1] + (7 * dis_of_index);
                }

                // The upper clamp cannot catch a negative step running past the first bar, so any
                // index below 0 is raised to 0 here. An empty KLineList also yields Count - 1 =
                // -1, which ends up here too.
                for (int i = 2; i < KeyPointsCount; i++)
                {
                    if (KeyPointIndexInKLine[i] < 0)
                    {
                        KeyPointIndexInKLine[i] = 0;
                    }
                }
                // Forcing the step to 1 only keeps the divisions below from using a zero divisor.
                // The bar indices were already set with the real step.
                if (dis_of_index == 0)
                {
                    dis_of_index = 1;
                }

                // X uses the first segment's pixel-per-bar rate, so clamped points land on the x
                // of the first or last bar. When step is 0, the derived points keep the x of point 1.
                KeyPoints[2].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[2] - KeyPointIndexInKLine[1]) * (slope_numerator * 1.0f / dis_of_index));
                // Each Y builds on the previous derived point's Y, which is already truncated to
                // int. The offsets alternate in direction as multiples of dy: -1/3, +2, -3/2, +2,
                // -9/8, +9/16, -9/8. Example with Y1 = 100 and dy = 48: 84, 180, 108, 204, 150,
                // 177, 123.
                KeyPoints[2].Y = (int)(KeyPoints[1].Y - slope_denominator / 3.0f);
                KeyPoints[3].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[3] - KeyPointIndexInKLine[1]) * (slope_numerator * 1.0f / dis_of_index));
                KeyPoints[3].Y = (int)(KeyPoints[2].Y + 2 * slope_denominator);
                KeyPoints[4].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[4] - KeyPointIndexInKLine[1]) * (slope_numerator * 1.0f / dis_of_index));
                KeyPoints[4].Y = (int)(KeyPoints[3].Y - slope_denominator * 3.0f / 2.0f);
                KeyPoints[5].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[5] - KeyPointIndexInKLine[1]) * (slope_numerator * 1.0f / dis_of_index));
                KeyPoints[5].Y = (int)(KeyPoints[4].Y + 2 * slope_denominator);
                KeyPoints[6].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[6] - KeyPointIndexInKLine[1]) * (slope_numerator * 1.0f / dis_of_index));
                KeyPoints[6].Y = (int)(KeyPoints[5].Y - 9.0f * slope_denominator / 8.0f);
                KeyPoints[7].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[7] - KeyPointIndexInKLine[1]) * (slope_numerator * 1.0f / dis_of_index));
                KeyPoints[7].Y = (int)(KeyPoints[6].Y + 9.0f * slope_denominator / 16.0f);
                KeyPoints[8].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[8] - KeyPointIndexInKLine[1]) * (slope_numerator * 1.0f / dis_of_index));
                KeyPoints[8].Y = (int)(KeyPoints[7].Y - 9.0f * slope_denominator / 8.0f);

                // This runs after every derived bar index is final and clamped.
                GetTimeValueByIndex();
            }
            // Clearing the flag here means later releases, after moving the shape or a handle,
            // skip the derivation and only rebuild GPath.
            FlagFirstPaint = false;
            RecordPath();
        }

        public override void RecordPath()
        {
            // GPath is cleared and refilled with the eight segments in point order so that it
            // matches the current points. base.RecordPath runs last, after the segments are in
            // place.
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            GPath.AddLine(KeyPoints[1], KeyPoints[2]);
            GPath.AddLine(KeyPoints[2], KeyPoints[3]);
            GPath.AddLine(KeyPoints[3], KeyPoints[4]);
            GPath.AddLine(KeyPoints[4], KeyPoints[5]);
            GPath.AddLine(KeyPoints[5], KeyPoints[6]);
            GPath.AddLine(KeyPoints[6], KeyPoints[7]);
            GPath.AddLine(KeyPoints[7], KeyPoints[8]);
            base.RecordPath();
        }
    }
}
