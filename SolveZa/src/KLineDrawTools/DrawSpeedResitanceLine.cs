/*
 * Draws a speed-resistance fan. The two key points span a rectangle and a diagonal. Three rays run
 * from point 0 to points on the vertical through point 1, at one, two and three quarters of the
 * height between the points. The rectangle and ray targets are computed in DrawSelectedPartOfImage
 * during drawing, and in RecordSelectedPartPath when GPath is rebuilt. The two use the same
 * arithmetic and share the fields below.
 */
using System.Drawing;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 
    /// </summary>
    public class DrawSpeedResitanceLine : DrawObject
    {
        /// <summary>
        /// Top-left corner and positive size of the rectangle, whichever way the two key points are
        /// arranged.
        /// </summary>
        private float _startX;
        private float _startY;
        private float _widthRec;
        private float _heightRec;

        /// <summary>
        /// The three ray targets; each call of either helper rebuilds this array.
        /// </summary>
        private PointF[] _pointArr;
        /// <summary>
        /// 
        /// </summary>
        public DrawSpeedResitanceLine()
        {
            KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = System.Windows.Forms.Cursors.Cross;
        }

        public DrawSpeedResitanceLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawPath(Graphics graphics)
        {
            // The rectangle, diagonal and target points are only recomputed here while key points
            // are shown; otherwise the rays use the targets from the last RecordPath.
            if (DrawKeyPoint)
            {
                for(int i = 0; i < KeyPointsCount; i++)
                {
                    RectangleF rectangleF = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, rectangleF);
                }
                DrawSelectedPartOfImage(graphics);
            }

            // One ray per target, all starting at point 0.
            for (int i = 0; i < _pointArr.Length; i++)
            {
                DrawTrendLineByKeyPoints(graphics, KeyPoints[0], _pointArr[i], QuoteDrawService.PenVolume);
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
            // Moving the whole fan takes priority over dragging a single key point.
            if (FlagSelected)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
                return;
            }
            if (FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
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
            RecordPath();
        }

        public override void RecordPath()
        {
            GPath.Reset();
            // This must run before the loop because it refreshes _pointArr from the current key
            // points.
            RecordSelectedPartPath(GPath);
            for (int i = 0; i < _pointArr.Length; i++)
            {
                AddTrendLinePathByKeyPoints(GPath, KeyPoints[0], _pointArr[i]);
            }

            base.RecordPath();
        }

        private void DrawSelectedPartOfImage(Graphics graphics)
        {
            _pointArr = new PointF[3];
            // Quarter of the vertical distance between the points: with Y values 100 and 180,
            // yPart is 20 and the targets sit at Y 120, 140 and 160.
            float yPart = (KeyPoints[1].Y - KeyPoints[0].Y) / 4f;
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            // The four branches cover every arrangement of the two points and always give a
            // non-negative width and height. For P0(100,200) and P1(40,120), the third branch
            // gives start (40,120), width 60 and height 80.
            if (KeyPoints[0].X <= KeyPoints[1].X && KeyPoints[0].Y <= KeyPoints[1].Y)
            {
                _startX = KeyPoints[0].X;
                _startY = KeyPoints[0].Y;
                _widthRec = KeyPoints[1].X - KeyPoints[0].X;
                _heightRec = KeyPoints[1].Y - KeyPoints[0].Y;
            }
            else if (KeyPoints[0].X <= KeyPoints[1].X && KeyPoints[0].Y > KeyPoints[1].Y)
            {
                _widthRec = KeyPoints[1].X - KeyPoints[0].X;
                _heightRec = KeyPoints[0].Y - KeyPoints[1].Y;
                _startX = KeyPoints[0].X;
                _startY = KeyPoints[1].Y;
            }
            else if (KeyPoints[0].X > KeyPoints[1].X && KeyPoints[0].Y > KeyPoints[1].Y)
            {
                _startX = KeyPoints[1].X;
                _startY = KeyPoints[1].Y;
                _widthRec = KeyPoints[0].X - KeyPoints[1].X;
                _heightRec = KeyPoints[0].Y - KeyPoints[1].Y;
            }
            else if (KeyPoints[0].X > KeyPoints[1].X && KeyPoints[0].Y <= KeyPoints[1].Y)
            {
                _widthRec = KeyPoints[0].X - KeyPoints[1].X;
                _heightRec = KeyPoints[1].Y - KeyPoints[0].Y;
                _startX = KeyPoints[1].X;
                _startY = KeyPoints[0].Y;
            }

            for (int i = 0; i < _pointArr.Length; i++)
            {
                // Targets share point 1's X and step from point 0's Y toward point 1's Y; when
                // yPart is negative they step upward.
                _pointArr[i].Y = KeyPoints[0].Y + yPart * (i + 1);
                _pointArr[i].X = KeyPoints[1].X;
            }

            graphics.DrawRectangle(QuoteDrawService.PenVolume, _startX, _startY, _widthRec, _heightRec);

        }

        /// <summary>
        /// Repeats the arithmetic of DrawSelectedPartOfImage but adds the diagonal and rectangle to
        /// the path instead of painting them, so hit testing matches the drawn shape.
        /// </summary>
        private void RecordSelectedPartPath(System.Drawing.Drawing2D.GraphicsPath path)
        {
            _pointArr = new PointF[3];
            float yPart = (KeyPoints[1].Y - KeyPoints[0].Y) / 4f;
            path.AddLine(KeyPoints[0], KeyPoints[1]);
            if (KeyPoints[0].X <= KeyPoints[1].X && KeyPoints[0].Y <= KeyPoints[1].Y)
            {
                _startX = KeyPoints[0].X;
                _startY = KeyPoints[0].Y;
                _widthRec = KeyPoints[1].X - KeyPoints[0].X;
                _heightRec = KeyPoints[1].Y - KeyPoints[0].Y;
            }
            else if (KeyPoints[0].X <= KeyPoints[1].X && KeyPoints[0].Y > KeyPoints[1].Y)
            {
                _widthRec = KeyPoints[1].X - KeyPoints[0].X;
                _heightRec = KeyPoints[0].Y - KeyPoints[1].Y;
                _startX = KeyPoints[0].X;
                _startY = KeyPoints[1].Y;
            }
            else if (KeyPoints[0].X > KeyPoints[1].X && KeyPoints[0].Y > KeyPoints[1].Y)
            {
                _startX = KeyPoints[1].X;
                _startY = KeyPoints[1].Y;
                _widthRec = KeyPoints[0].X - KeyPoints[1].X;
                _heightRec = KeyPoints[0].Y - KeyPoints[1].Y;
            }
            else if (KeyPoints[0].X > KeyPoints[1].X && KeyPoints[0].Y <= KeyPoints[1].Y)
            {
                _widthRec = KeyPoints[0].X - KeyPoints[1].X;
                _heightRec = KeyPoints[1].Y - KeyPoints[0].Y;
                _startX = KeyPoints[1].X;
                _startY = KeyPoints[0].Y;
            }

            for (int i = 0; i < _pointArr.Length; i++)
            {
                _pointArr[i].Y = KeyPoints[0].Y + yPart * (i + 1);
                _pointArr[i].X = KeyPoints[1].X;
            }

            // The rectangle goes into the path as well, so clicking its edges can select the tool.
            path.AddRectangle(new RectangleF(_startX, _startY, _widthRec, _heightRec));
        }
    }
}
