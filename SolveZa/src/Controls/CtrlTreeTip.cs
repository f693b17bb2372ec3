using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.Controls
{
    /// <summary>
    /// 报价页左侧板块树上方的标题条：写"板块"，下边一条分隔线
    /// </summary>
    public class CtrlTreeTip : UserControl
    {
        public CtrlTreeTip()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Text = "板块";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            Font font = QuoteFontManager.CurrentQuoteFont.Font8;
            using (Brush brush = new SolidBrush(ColorThemeManager.CurrentColorTheme.CommonTextColor))
            using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                e.Graphics.DrawString(Text, font, brush, new RectangleF(4, 0, Width - 4, Height), format);
            }
            e.Graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, 0, Height - 1, Width, Height - 1);
        }
    }
}
