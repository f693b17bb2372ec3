using System;
using SolveZa.KLineComponent;
using LorreNor;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    //江恩角度线：从第一点出发，以两点连线为 1x1 线，按 1x8、1x4、1x3、1x2、1x1、2x1、3x1、4x1、8x1 的比例画射线。
    public class DrawGannAngleLine : DrawObject
    {
        private static readonly float[] Ratios = { 1f / 8, 1f / 4, 1f / 3, 1f / 2, 1f, 2f, 3f, 4f, 8f };
        private static readonly string[] Names = { "1x8", "1x4", "1x3", "1x2", "1x1", "2x1", "3x1", "4x1", "8x1" };

        /*******  构造函数  ********/
        public DrawGannAngleLine()
        {
            // Two key points: the origin and a point on the 1x1 line.
            this.KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }

        public DrawGannAngleLine(int x1, int y1, int x2, int y2, int pointIndex) : this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        /// <summary>
        /// 每条射线画到绘图区的边上：dx 方向与第二点相同，斜率为 1x1 线斜率乘比例
        /// </summary>
        private void ForEachRay(Action<PointF, PointF, string> ray)
        {
            Rectangle area = ParentList.ClientRectangle;
            float dx = KeyPoints[1].X - KeyPoints[0].X;
            float dy = KeyPoints[1].Y - KeyPoints[0].Y;
            if (dx.Equals(0f))
            {
                return;
            }
            PointF origin = new PointF(KeyPoints[0].X, KeyPoints[0].Y);
            float edgeX = dx > 0 ? area.Right : area.Left;
            for (int i = 0; i < Ratios.Length; i++)
            {
                float slope = dy / dx * Ratios[i];
                float x = edgeX;
                float y = origin.Y + slope * (x - origin.X);
                // 先到上下边时停在边上
                if (y < area.Top || y > area.Bottom)
                {
                    y = y < area.Top ? area.Top : area.Bottom;
                    x = origin.X + (y - origin.Y) / slope;
                }
                ray(origin, new PointF(x, y), Names[i]);
            }
        }

        /*******  绘制自身图形  ********/
        public override void DrawPath(Graphics graphics)
        {
            ForEachRay((from, to, name) =>
            {
                graphics.DrawLine(QuoteDrawService.PenVolume, from, to);
                graphics.DrawString(name, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, to.X - (to.X > from.X ? 24 : 0), to.Y - 12);
            });
            if (DrawKeyPoint == true)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    RectangleF keyPointRect = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, keyPointRect);
                }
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
        /// 返回近似于图形的Path（各条射线）
        /// </summary>
        public override void RecordPath()
        {
            GPath.Reset();
            ForEachRay((from, to, name) =>
            {
                GPath.StartFigure();
                GPath.AddLine(from, to);
            });
            base.RecordPath();
        }
    }
}
