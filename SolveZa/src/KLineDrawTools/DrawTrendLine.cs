/*
 * Draws a two-point trend line on a K-line chart and keeps a matching GraphicsPath in GPath.
 * DrawPath draws the straight segment between the two key points, then calls the base
 * DrawTrendLineByKeyPoints once from each end, and adds small handle squares when DrawKeyPoint is
 * set. RecordPath rebuilds GPath from the same three calls, so any change to the drawn geometry
 * must be made in both methods. Mouse moves either drag the whole line or one key point, and
 * mouse-up refreshes the path.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools {
    /// <summary>
    ///     趋势线
    /// </summary>
    public class DrawTrendLine : DrawObject {
        /// <summary>
        /// Both arrays are sized from KeyPointsCount (2), so they exist before the second
        /// constructor or any mouse handler writes into them.
        /// </summary>
        public DrawTrendLine() {
            KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = Cursors.Cross;
        }

        public DrawTrendLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this() {
            StartPoint = new Point(x1, y1);
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            // Both ends start on the same bar index even though the second point can have
            // different pixel coordinates.
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        public override void DrawPath(Graphics graphics) {
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            DrawTrendLineByKeyPoints(graphics, KeyPoints[0], KeyPoints[1], QuoteDrawService.PenVolume);
            // Called again with the points swapped so the base helper works from the other end as
            // well.
            DrawTrendLineByKeyPoints(graphics, KeyPoints[1], KeyPoints[0], QuoteDrawService.PenVolume);
            
            if (DrawKeyPoint) {
                for (int i = 0; i < KeyPointsCount; i++) {
                    // A 7x7 square offset by 4 pixels, so each handle sits roughly centred on its
                    // key point.
                    RectangleF r = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, r);
                }
            }
        }

        public override void MouseMove(MouseEventArgs e, Point p, int pIndex) {
            // Dragging the whole line takes priority, and a single key point is moved only when
            // the line itself is not selected.
            if (FlagSelected) MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
            else if (FlagKeyPointSelect) MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
        }

        public override void MouseUp(MouseEventArgs e, Point p, int pIndex) {
            // Rebuilds the path once, at the end of a drag, so GPath matches the final position.
            RecordPath();
        }

        public override void RecordPath() {
            // Reset first so stale segments from the previous position do not stay in the path.
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            AddTrendLinePathByKeyPoints(GPath, KeyPoints[0], KeyPoints[1]);
            AddTrendLinePathByKeyPoints(GPath, KeyPoints[1], KeyPoints[0]);
            base.RecordPath();
        }
    }
}
