/*
 * Places an up-arrow image on the K-line chart as a drawing object with a single key point.
 * DrawPath centres the image on that point, and RecordPath stores a rectangle of the same size and
 * position in GPath, so the recorded path matches what is painted. A drag moves either the whole
 * object or the selected key point, and MouseUp rebuilds the path afterwards.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 方向指向上
    /// </summary>
    public class DrawArrowUp:DrawObject
    {
        private Image UpArrow;

        public DrawArrowUp()
        {
            // The image's Width and Height size both the drawn arrow and the recorded rectangle.
            this.UpArrow = DalsaVexDataCore.DataCenterCore.CreateInstance().Up;
            this.KeyPointsCount = 1;
            this.KeyPoints = new Point[this.KeyPointsCount];
            this.KeyPointIndexInKLine = new int[this.KeyPointsCount];
            this.MouseCursor = Cursors.Cross;
        }

        public DrawArrowUp(int x1, int y1, int pointIndex)
            : this()
        {
            this.StartPoint = new Point(x1, y1);
            KeyPoints[0] = this.StartPoint;
            KeyPointIndexInKLine[0] = pointIndex;
        }

        public override void DrawPath(Graphics graphics)
        {
            // Subtracting half the width and half the height centres the arrow on the key point; a
            // 16x16 image at (100, 50) is drawn from (92, 42).
            graphics.DrawImage(this.UpArrow, KeyPoints[0].X-this.UpArrow.Width/2f, KeyPoints[0].Y-this.UpArrow.Height/2f, UpArrow.Width, UpArrow.Height);

            //绘制关键点
            if (DrawKeyPoint)
            {
                graphics.DrawRectangle(QuoteDrawService.PenSame,
                    KeyPoints[0].X - this.UpArrow.Width / 2f,
                    KeyPoints[0].Y - this.UpArrow.Height / 2f,
                    UpArrow.Width, UpArrow.Height);
            }
        }

        public override void RecordPath()
        {
            //存储线段路径
            GPath.Reset();
            GPath.AddRectangle(new RectangleF(KeyPoints[0].X - this.UpArrow.Width / 2f,
                KeyPoints[0].Y - this.UpArrow.Height / 2f,
                UpArrow.Width, UpArrow.Height));
            base.RecordPath();
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            if (this.FlagSelected)
            {
                // Moving the whole object takes precedence, and the return keeps the key-point
                // branch from also running.
                this.MoveLine(LastPoint,this.LastPointIndexInKline, p, pIndex);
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

        public override void Dispose()
        {
            this.UpArrow = null;
            base.Dispose();
        }
    }
}
