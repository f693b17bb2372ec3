using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.Controls
{
    /// <summary>
    /// 拖动左侧板块树边界时跟着鼠标走的竖线（报价页把它放在视图上，拖动时显示，松开后隐藏）
    /// </summary>
    public class CtrlBoundLine : UserControl
    {
        public CtrlBoundLine()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Pen pen = new Pen(ColorThemeManager.CurrentColorTheme.CommonTextColor, Width))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                e.Graphics.DrawLine(pen, Width / 2f, 0, Width / 2f, Height);
            }
        }
    }
}
