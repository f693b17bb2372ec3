/*
 * Parallel-channel drawing tool built in two stages: first a segment between KeyPoints[0] and
 * KeyPoints[1], then a third point that sets the offset of a second, parallel segment. The first
 * MouseUp switches into third-point mode and places KeyPoints[2] on KeyPoints[1]. MouseMove then
 * drags only that point, and the next MouseUp leaves the mode and records the hit-test path.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    public class DrawParallelSegment : DrawObject
    {
        private PointF _fourthPoint;

        public DrawParallelSegment()
        {
            KeyPointsCount = 3;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = Cursors.Cross;
            FlagThirdPoint = false;
            FlagThirdPointIntialed = false;
        }

        public DrawParallelSegment(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            // Placeholder for the third point until the first MouseUp sets it.
            KeyPoints[2] = new Point(-1, -1);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);

            if (FlagThirdPointIntialed)
            {
                // The second segment is the first one shifted by KeyPoints[2] minus KeyPoints[1].
                // With points (0,0), (10,5) and (10,25) the offset is (0,20), so the second
                // segment runs from (10,25) to (0,20).
                float xAdd = KeyPoints[2].X - KeyPoints[1].X;
                float yAdd = KeyPoints[2].Y - KeyPoints[1].Y;
                _fourthPoint = new PointF(KeyPoints[0].X + xAdd, KeyPoints[0].Y + yAdd);
                graphics.DrawLine(QuoteDrawService.PenVolume,KeyPoints[2],_fourthPoint);
            }
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Handles appear only once the third point exists.
                    if(!FlagThirdPointIntialed)
                    {
                             break;
                    }
                    RectangleF rcLi = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4,
                                                    7f, 7f);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, rcLi);
                }
            }
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            //模拟画线
            if (FlagSelected && FlagThirdPoint == false)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }

            if (FlagKeyPointSelect && FlagThirdPoint == false) //判断控制点是否被选中
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
                return;
            }

            // In third-point mode, whole-line and handle dragging are bypassed and the pointer
            // moves KeyPoints[2] only.
            if (FlagThirdPoint)
            {
                MoveSpecifiedPoint(p,pIndex,2);
            }
        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            if (FlagThirdPointIntialed == false )//还没有进行第三个点的初始化操作
            {
                FlagThirdPoint = true;
                KeyPoints[2] = KeyPoints[1];
                FlagThirdPointIntialed = true;
                return;
            }
            if (FlagThirdPoint)
            {
                FlagThirdPoint = false;
                RecordPath();
                return;
            }

            RecordPath();
        }

        public override void RecordPath()
        {
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            // Uses the fourth point cached by the last DrawPath, so the path matches what was
            // drawn most recently.
            GPath.AddLine(KeyPoints[2], _fourthPoint);
            base.RecordPath();
        }
    }
}
