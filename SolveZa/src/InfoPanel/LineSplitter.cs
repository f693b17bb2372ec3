using System.Drawing;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 信息面板里两块部件之间的分隔线：布局里名为 LineSplitter 的一格，高度固定，画一条横线
    /// </summary>
    class LineSplitter : QuoteControlBase
    {
        public override int LayoutMinHeight
        {
            get { return QuoteFontManager.Caculate_Dpi_PX(5); }
        }

        public override int LayoutDynamicHeight
        {
            get { return LayoutMinHeight; }
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            int y = ClientRectangle.Y + ClientRectangle.Height / 2;
            graphics.DrawLine(QuoteDrawService.PenBarBorderColor, ClientRectangle.X, y, ClientRectangle.Right, y);
        }
    }
}
