using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using LorreNor;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// 收起/展开右侧面板的窄箭头条(画在容器里的 CtrlHideArrow)。单击发 HideArrowButtonClick，
    /// HideCondition 由调用方在处理中翻转。
    /// </summary>
    public class HideArrowContainer : QuoteControlBase
    {
        public enum DIRECTIONSTYLE
        {
            DS_LEFT = 0,
            DS_RIGHT = 1
        }

        public delegate void HideArrowButtonClickHandler(object sender, MouseEventArgs e);

        public event HideArrowButtonClickHandler HideArrowButtonClick;

        /// <summary>
        /// 箭头方向；已收起时画反方向
        /// </summary>
        public DIRECTIONSTYLE DirectionStyle { get; set; }

        /// <summary>
        /// true: 面板已收起
        /// </summary>
        public bool HideCondition { get; set; }

        public override void DrawBackground(Graphics graphics)
        {
            Rectangle rc = ClientRectangle;
            if (rc.Width <= 0 || rc.Height <= 0)
            {
                return;
            }
            graphics.FillRectangle(QuoteDrawService.BrushHideButtonBackGroundColor, rc);
            bool pointLeft = (DirectionStyle == DIRECTIONSTYLE.DS_LEFT) != HideCondition;
            int cx = rc.X + rc.Width / 2;
            int cy = rc.Y + rc.Height / 2;
            int tip = pointLeft ? cx - 2 : cx + 2;
            int tail = pointLeft ? cx + 2 : cx - 2;
            Point[] arrow = new Point[] { new Point(tip, cy - 1), new Point(tail, cy - 5), new Point(tail, cy + 4), new Point(tip, cy) };
            graphics.FillPolygon(QuoteDrawService.BrushColorArrow, arrow);
            graphics.DrawLine(QuoteDrawService.PenHideButtonHighLightColor1, rc.X, rc.Y, rc.X, rc.Bottom);
            graphics.DrawLine(QuoteDrawService.PenHideButtonHighLightColor3, rc.Right - 1, rc.Y, rc.Right - 1, rc.Bottom);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (HideArrowButtonClick != null)
            {
                HideArrowButtonClick(this, e);
            }
            InvalidateRegion(this);
        }
    }
}
