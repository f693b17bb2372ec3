/*
 * Draws a parallelogram from three key points: points 0 and 1 form the first side, and point 2
 * sets the second side. The fourth corner is point 0 shifted by the vector from point 1 to point
 * 2. Creation takes two mouse releases. The first release starts placement of point 2 and returns
 * early, and MouseMove then drags point 2 until the second release records the path. After that,
 * releases just rebuild GPath.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 菱形类
    /// </summary>
    public class DrawRhomboid : DrawObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DrawRhomboid()
        {
            // The three key points are the first side's two ends and the far corner; the fourth
            // corner is derived.
            KeyPointsCount = 3;

            //关键点定义
            KeyPoints = new Point[KeyPointsCount];
            KeyPointIndexInKLine= new int[KeyPointsCount];

            MouseCursor = Cursors.Cross;

            // FlagThirdPoint is on only while point 2 is being placed; FlagThirdPointIntialed
            // stays on once that phase has begun.
            FlagThirdPoint = false;
            FlagThirdPointIntialed = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="x1">关键点1的X轴位置</param>
        /// <param name="y1">关键点1的Y轴位置</param>
        /// <param name="x2">关键点2的X轴位置</param>
        /// <param name="y2">关键点2的Y轴位置</param>
        /// <param name="pointIndex">对应的K线点</param>
        public DrawRhomboid(int x1, int y1, int x2, int y2, int pointIndex)
            : this()
        {
            StartPoint = new Point(x1, y1);

            KeyPoints[0] = StartPoint;
            KeyPoints[1] = new Point(x2, y2);
            // (-1, -1) fills point 2 until the first mouse release copies point 1 into it.
            KeyPoints[2] = new Point(-1, -1);

            KeyPointIndexInKLine[0] = pointIndex;
            KeyPointIndexInKLine[1] = pointIndex;

        }

        #region 重载函数

        /// <summary>
        /// 画图形
        /// </summary>
        /// <param name="graphics">脚本</param>
        public override void DrawPath(Graphics graphics)
        {
            // Before point 2 exists, only the first side is drawn.
            graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], KeyPoints[1]);
            if (FlagThirdPointIntialed)
            {
                float nValuea = KeyPoints[2].X - KeyPoints[1].X;
                float nValueb = KeyPoints[2].Y - KeyPoints[1].Y;

                // Example: points (0,0), (10,0) and (15,8) give offset (5,8) and fourth corner
                // (5,8).
                _fourthPoint = new PointF(KeyPoints[0].X + nValuea, KeyPoints[0].Y + nValueb);

                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[1], KeyPoints[2]);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[2], _fourthPoint);
                graphics.DrawLine(QuoteDrawService.PenVolume, KeyPoints[0], _fourthPoint);
            }

            //如果有选中，则绘制关键点
            if (DrawKeyPoint)
            {
                for (int i = 0; i < KeyPointsCount; i++)
                {
                    // Handles appear only after the first release, so none show while the first
                    // side is dragged out.
                    if (FlagThirdPointIntialed)
                    {
                        RectangleF dfg = new RectangleF(KeyPoints[i].X - 4, KeyPoints[i].Y - 4, 7, 7);
                        graphics.FillRectangle(QuoteDrawService.BrushColorSame, dfg);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="e">事件参数</param>
        /// <param name="p">当前的坐标位置</param>
        /// <param name="pIndex"></param>
        public override void MouseMove(MouseEventArgs e, Point p, int pIndex)
        {
            //选中对象且未选中控制点
            if (FlagSelected && FlagThirdPoint == false)
            {
                // Whole-figure moves and handle drags are blocked while point 2 is still being
                // placed.
                MoveLine(LastPoint, LastPointIndexInKline, p,pIndex);
                return;
            }

            //选中控制点
            if (FlagKeyPointSelect && FlagThirdPoint == false)
            {
                MoveSpecifiedPoint(p, pIndex, SelectedPointIndex);
                return;
            }

            if (FlagThirdPoint)
            {
                // Every mouse move during placement drives point 2, whatever handle was selected.
                MoveSpecifiedPoint(p, pIndex, 2);
            }
        }

        /// <summary>
        /// 鼠标抬起事件
        /// </summary>
        public override void MouseUp(MouseEventArgs e, Point p, int pIndex)
        {
            // The first release begins placement of point 2 from point 1's position and returns
            // before any path is recorded.
            if (FlagThirdPointIntialed == false)
            {
                FlagThirdPoint = true;
                KeyPoints[2] = KeyPoints[1];
                FlagThirdPointIntialed = true;
                return;
            }
            // The second release ends placement and records the finished figure.
            if (FlagThirdPoint)
            {
                FlagThirdPoint = false;
                RecordPath();
                return;
            }
            RecordPath();
        }

        /// <summary>
        /// 重新计算路径
        /// </summary>
        public override void RecordPath()
        {
            // _fourthPoint is updated only in DrawPath, so this uses the corner from the latest
            // paint.
            GPath.Reset();
            GPath.AddLine(KeyPoints[0], KeyPoints[1]);
            GPath.AddLine(KeyPoints[1], KeyPoints[2]);
            // The four lines trace the closed outline: 0→1, 1→2, 2→fourth, and 0→fourth.
            GPath.AddLine(KeyPoints[2], _fourthPoint);
            GPath.AddLine(KeyPoints[0], _fourthPoint);
            base.RecordPath();
        }

        #endregion
        /// <summary>
        /// 4点位置
        /// </summary>
        private PointF _fourthPoint;
    }
}
