/*
 * Drawing tool that builds a six-segment zigzag on a K-line chart from a single drag. The drag
 * sets the first two key points, and on release five more points are placed at equal bar steps,
 * alternating between the base height and peaks one and two times the dragged rise. Key points are
 * tracked both as pixels and as bar indexes in ParentList.KLineList. Until the first release only
 * the dragged segment is drawn; after it, all six segments are drawn and recorded into GPath
 * before base.RecordPath runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 堆积山形组合图。
    /// </summary>
    public class DrawMountainLine : DrawObject
    {
        public DrawMountainLine()
            : base()
        {
            FlagFirstPaint = true;
            // Seven key points, filled in by the second constructor and by MouseUp; FlagFirstPaint
            // stays true until the first release.
            KeyPointsCount = 7;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = Cursors.Cross;
        }

        /// <summary>
        /// Starts a shape at the press point: point 1 follows the drag, and the other five sit at
        /// the start until MouseUp spreads them out. Every bar index begins at pointIndex.
        /// </summary>
        public DrawMountainLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPoints[2] = StartPoint;
            KeyPoints[3] = StartPoint;
            KeyPoints[4] = StartPoint;
            KeyPoints[5] = StartPoint;
            KeyPoints[6] = StartPoint;

            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
            KeyPointIndexInKLine[2] = pointIndex;
            KeyPointIndexInKLine[3] = pointIndex;
            KeyPointIndexInKLine[4] = pointIndex;
            KeyPointIndexInKLine[5] = pointIndex;
            KeyPointIndexInKLine[6] = pointIndex;
        }



        public override void DrawPath(Graphics graphics)   //绘制路径
        {
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            // Before the first release only the dragged segment exists, so the other five are
            // skipped.
            if (!FlagFirstPaint)
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1], KeyPoints[2]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], KeyPoints[3]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[3], KeyPoints[4]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[4], KeyPoints[5]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[5], KeyPoints[6]);
            }
            //绘制关键点
            if (DrawKeyPoint)
            {
                RectangleF rect;
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Points at (-1, -1) get no handle; each handle is a 7x7 square around its
                    // point.
                    if (KeyPoints[i] != new Point(-1, -1))
                    {
                        rect = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, rect);
                    }
                }
            }
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            // Dragging the whole shape takes priority over dragging one key point; with neither
            // selected, the move is ignored.
            if (FlagSelected)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
            }
            else if (FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // The first release lays out the rest of the shape. Each following point is KlineNum
            // bars further on, clamped to the first and last bars.
            if (FlagFirstPaint)
            {
                float fTempLen = KeyPoints[1].X - KeyPoints[0].X;
                float fTempHeight = KeyPoints[1].Y - KeyPoints[0].Y;

                // KlineNum can be zero or negative. Example: point 0 on bar 10 at x 100, y 300 and
                // point 1 on bar 14 at x 140, y 250 give KlineNum 4, so points 2..6 go to bars 18,
                // 22, 26, 30 and 34. With only 30 bars, the last two both become bar 29.
                int KlineNum = KeyPointIndexInKLine[1] - KeyPointIndexInKLine[0];
                if (KeyPointIndexInKLine[1] + KlineNum >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[2] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[2] = Math.Max(0, KeyPointIndexInKLine[1] + KlineNum);
                }

                if (KeyPointIndexInKLine[1] + 2 * KlineNum >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[3] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[3] = Math.Max(0, KeyPointIndexInKLine[1] + 2 * KlineNum);
                }

                if (KeyPointIndexInKLine[1] + 3 * KlineNum >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[4] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[4] = Math.Max(0, KeyPointIndexInKLine[1] + 3 * KlineNum);
                }

                if (KeyPointIndexInKLine[1] + 4 * KlineNum >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[5] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[5] = Math.Max(0, KeyPointIndexInKLine[1] + 4 * KlineNum);
                }

                if (KeyPointIndexInKLine[1] + 5 * KlineNum >= ParentList.KLineList.Count)
                {
                    KeyPointIndexInKLine[6] = ParentList.KLineList.Count - 1;
                }
                else
                {
                    KeyPointIndexInKLine[6] = Math.Max(0, KeyPointIndexInKLine[1] + 5 * KlineNum);
                }


                // Pixels per bar, taken from the drag; a zero-bar drag gives 0, which stacks every
                // later point on point 1's x. In the example, 40 px / 4 bars = 10, so bar 29 sits
                // at 140 + 15*10 = 290.
                double fPerBar = KlineNum == 0 ? 0.0 : fTempLen * 1.0 / KlineNum;
                KeyPoints[2].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[2] - KeyPointIndexInKLine[1]) * fPerBar);
                // Y alternates: points 2, 4 and 6 return to point 0's height, point 3 rises by
                // twice the dragged height and point 5 by once. In the example they sit at 300,
                // 200, 300, 250 and 300.
                KeyPoints[2].Y = KeyPoints[0].Y;
                KeyPoints[3].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[3] - KeyPointIndexInKLine[1]) * fPerBar);
                KeyPoints[3].Y = (int)(KeyPoints[0].Y + 2.0f * fTempHeight);
                KeyPoints[4].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[4] - KeyPointIndexInKLine[1]) * fPerBar);
                KeyPoints[4].Y = KeyPoints[0].Y;
                KeyPoints[5].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[5] - KeyPointIndexInKLine[1]) * fPerBar);
                KeyPoints[5].Y = (int)(KeyPoints[0].Y + fTempHeight);
                KeyPoints[6].X = (int)(KeyPoints[1].X + (KeyPointIndexInKLine[6] - KeyPointIndexInKLine[1]) * fPerBar);
                KeyPoints[6].Y = KeyPoints[0].Y;

                GetTimeValueByIndex();
            }
            // Cleared on every release, so the layout above runs only once and later releases only
            // re-record the path.
            FlagFirstPaint = false;
            RecordPath();   
        }
        /// <summary>
        /// Rebuilds GPath from the current key points as six joined segments, so it must run after
        /// any key point changes; the base RecordPath then runs on the new path.
        /// </summary>
        public override void RecordPath()
        {
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            GPath.AddLine(KeyPoints[1], KeyPoints[2]);
            GPath.AddLine(KeyPoints[2], KeyPoints[3]);
            GPath.AddLine(KeyPoints[3], KeyPoints[4]);
            GPath.AddLine(KeyPoints[4], KeyPoints[5]);
            GPath.AddLine(KeyPoints[5], KeyPoints[6]);
            base.RecordPath();
        }
    }
}
