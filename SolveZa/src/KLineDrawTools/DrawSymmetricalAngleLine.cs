/*
 * Draws a symmetrical angle figure from two key points. It strokes a diagonal from the start point
 * to the end point, a vertical line from the start point to the end point's height, and the
 * diagonal mirrored across that vertical. The angle between the diagonal and the vertical is
 * printed in degrees beside the start point. RecordPath rebuilds GPath from the same three
 * segments, and MouseUp calls it after each drag so the path follows the key points.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using SolveZa.KLineComponent;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 对称角线
    /// 两个关键点
    /// </summary>
    public class DrawSymmetricalAngleLine : DrawObject
    {
        /// <summary>
        /// 构造函数 
        /// </summary>
        public DrawSymmetricalAngleLine()
        {
            // Both arrays below are sized from KeyPointsCount, so the count has to be set before
            // they are allocated.
            KeyPointsCount = 2;
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine = new int[KeyPointsCount];
            MouseCursor = Cursors.Cross;
        }

        /// <summary>
        /// 点击时切换到该对象时
        /// </summary>
        /// <param name="x1">初始x坐标</param>
        /// <param name="y1">开始y坐标</param>
        /// <param name="x2">结束x坐标</param>
        /// <param name="y2">结束y坐标</param>
        public DrawSymmetricalAngleLine(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            // Both key points get the clicked bar index; GraphicsList.GetDrawObject places the
            // second point only one pixel right of and below the first.
            StartPoint = new Point(x1, y1);//base.StartPoint
            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;
        }

        /// <summary>
        /// 绘画
        /// </summary>
        public override void DrawPath(Graphics graphics)
        {
            //画对角线
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);

            //画垂线
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0].X, KeyPoints[0].Y, KeyPoints[0].X, KeyPoints[1].Y);

            //画对称线
            float horizonX = KeyPoints[1].X - KeyPoints[0].X;
            // The end point's X is reflected across the vertical through the start point. Example:
            // start (100,200) and end (130,170) give horizonX 30 and a mirrored end at (70,170).
            PointF FinishPointF = new PointF(KeyPoints[0].X - horizonX, KeyPoints[1].Y);
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], FinishPointF);

            //计算角度
            float XPosi = KeyPoints[1].X - KeyPoints[0].X;
            float YPosi = KeyPoints[1].Y - KeyPoints[0].Y;
            // dx/dy is the tangent of the angle measured from the vertical line. Example: dx 30
            // and dy -30 give tan -1, Atan -45°, absolute value 45, shown as "45.00". With float
            // division a dy of 0 gives infinity and the label reads 90.00; dx and dy both 0 give
            // NaN.
            float tan = XPosi/YPosi;
            double tan1 = Math.Abs(Math.Atan(Convert.ToDouble(tan)) / Math.PI * 180);
            // The text height is how far the label is lifted when it goes above the start point.
            int adjDown = TextRenderer.MeasureText(tan1.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9).Height;

            // Screen Y grows downward, so when the end is at or above the start, the label is
            // lifted one text height above the start point; otherwise its top sits at the start
            // point.
            if (KeyPoints[1].Y <= KeyPoints[0].Y)
            {
                graphics.DrawString(tan1.ToString("F2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[0].X, KeyPoints[0].Y - adjDown);
            }
            else
            {
                graphics.DrawString(tan1.ToString("F2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, KeyPoints[0].X, KeyPoints[0].Y);
            }
            

            #region KeyPoint
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Each handle is a 7x7 square from X-4 to X+3, roughly centred on its key
                    // point.
                    RectangleF f = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                    graphics.FillRectangle(QuoteDrawService.BrushColorSame, f);
                }
            }
            #endregion
        }

        /// <summary>
        /// 当鼠标移动时
        /// </summary>
        public override void MouseMove(MouseEventArgs e, Point p,int pIndex)
        {
            // For a whole-object drag, LastPoint and its bar index, recorded by
            // GraphicsList.JudgeLineSelected on the hit, go to MoveLine; otherwise
            // MoveSpecifiedPoint gets the key point at SelectedPointIndex.
            if (this.FlagSelected)
            {
                MoveLine(LastPoint, LastPointIndexInKline, p, pIndex);
            }
            else if (this.FlagKeyPointSelect)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
            }
        }
        /// <summary>
        /// 鼠标弹起
        /// </summary>
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            RecordPath();
        }
        /// <summary>
        /// 生成路径
        /// </summary>
        public override void RecordPath()
        {
            // The path is cleared and rebuilt from the current key points with the same geometry
            // as DrawPath, so it stays in step with what is drawn after a move.
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);

            //画垂线
            GPath.AddLine(KeyPoints[0].X, KeyPoints[0].Y, KeyPoints[0].X, KeyPoints[1].Y);

            float horizonX = KeyPoints[1].X - KeyPoints[0].X;
            PointF FinishPointF = new PointF(KeyPoints[0].X - horizonX, KeyPoints[1].Y);
            GPath.AddLine(KeyPoints[0], FinishPointF);
            // The base call comes last, once GPath holds all three segments.
            base.RecordPath();
        }
    }
}
