/*
 * Draws a straight segment between two key points on the K-line chart, with optional 7x7 handles
 * at both ends. RecordPath stores the same segment in GPath, and MouseUp calls it after a drag so
 * the recorded path follows the moved points. MouseMove moves either the whole line or the
 * selected end point.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 画直线
    /// </summary>
    public class DrawLine:DrawObject
    {
        public DrawLine()
        {
            this.KeyPointsCount = 2;
            this.KeyPoints = new Point[this.KeyPointsCount];
            this.KeyPointIndexInKLine = new int[this.KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }

        public DrawLine(int x1, int y1, int x2, int y2, int pointIndex)
            :this()
        {
            this.StartPoint = new Point(x1, y1);
            KeyPoints[0] = this.StartPoint;
            KeyPoints[1]=new Point(x2,y2);
            // Both ends start with the bar index of the creating click, even though the two ends
            // can have different coordinates.
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);

            //绘制关键点
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    RectangleF r = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, r);
                }
            }

        }

        public override void RecordPath()
        {
            //生成绘图路径
            GPath.Reset();
            // The reset keeps only the current segment in the path.
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            base.RecordPath();
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            if (this.FlagSelected)
            {
                // The return keeps a whole-line drag from also moving a single point.
                this.MoveLine(LastPoint, this.LastPointIndexInKline, p, pIndex);
                return;
            }
            if (this.FlagKeyPointSelect)
            {
                this.MoveSpecifiedPoint(p, pIndex, this.SelectedPointIndex);
            }

        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            this.RecordPath();
        }
    }
}
