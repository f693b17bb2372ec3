using System.Drawing;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 报价页右侧分时、K 线小图尚未建立时占位的边框区域：只画背景和边框（分时区画下边线，K 线区画上边线）。
    /// </summary>
    public class MarginContainer : QuoteControlBase
    {
        public enum MarginStyle
        {
            MARGINTREND,
            MARGINKLINE,
        }

        public MarginStyle MarginContainerStyle;

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            int y = MarginContainerStyle == MarginStyle.MARGINTREND ? r.Bottom - 1 : r.Top;
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, r.Left, y, r.Right, y);
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, r.Left, r.Top, r.Left, r.Bottom);
        }
    }
}
