/*
 * Draws the crosshair lines over a K-line panel. SetChartRect must run first: it stores the client
 * rectangle minus the Y-axis column in Cross_Area, full height with no title offset. DrawCross
 * then draws a gray horizontal line at y and a vertical line at x across that area.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SolveZa.KLineComponent
{
    class KLineCross : KLineBase
    {
        /// <summary>
        /// 将此区域修正为游标画线区域
        /// </summary>
        /// <param name="rect">需要修正的区域</param>
        /// <returns>修正之后的区域</returns>
        private Rectangle AdjustCrossRect(Rectangle rect)
        {
            KLineContainer parent = (KLineContainer)ParentControl;
            // Unlike AdjustDataRect, there is no 2-pixel margin and no title offset, so the
            // crosshair covers the whole panel left of the axis.
            return new Rectangle(rect.X, rect.Y, rect.Width - parent.CoordinateWidth, rect.Height );
        }

        /// <summary>
        /// 根据父容器设置组件的位置
        /// </summary>
        /// <returns>返回组件的矩形</returns>
        public System.Drawing.Rectangle SetChartRect()
        {
            Cross_Area = AdjustCrossRect(ClientRectangle);
            return Cross_Area;
        }

        /// <summary>
        /// 显示十字光标
        /// </summary>
        /// <param name="graph">画笔</param>
        public void DrawCross(Graphics graph, float x, float y)
        {
            DrawDetail(graph, x, y);
        }

        /// <summary>
        /// 显示十字光标的纵横线
        /// </summary>
        /// <param name="graph">画笔</param>
        private void DrawDetail(Graphics graph, float x, float y)
        {
            // The pen is created and disposed on each draw; both lines span Cross_Area from edge
            // to edge.
            using (Pen pen = new Pen(Color.Gray, 1))
            {
                graph.DrawLine(pen, Cross_Area.X, y, Cross_Area.X + Cross_Area.Width, y);
                graph.DrawLine(pen, x, Cross_Area.Y, x, Cross_Area.Y + Cross_Area.Height);
            }
        }
    }
}
