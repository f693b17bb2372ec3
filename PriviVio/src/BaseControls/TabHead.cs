using System.Drawing;
using System.Windows.Forms;

namespace PriviVio.BaseControls
{
    /// <summary>
    /// 表格上方的标题条：左边标题(TabContent)，右边说明(ExpainContent)
    /// </summary>
    public class TabHead : UserControl
    {
        private string tabContent;
        private string expainContent;

        public TabHead()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.FromArgb(227, 229, 232);
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string TabContent
        {
            get { return tabContent; }
            set { tabContent = value; this.Invalidate(); }
        }

        /// <summary>
        /// 说明文字
        /// </summary>
        public string ExpainContent
        {
            get { return expainContent; }
            set { expainContent = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font bold = new Font(this.Font, FontStyle.Bold))
            {
                string title = tabContent ?? string.Empty;
                int titleWidth = (int)e.Graphics.MeasureString(title, bold).Width + 10;
                TextRenderer.DrawText(e.Graphics, title, bold, new Rectangle(4, 0, titleWidth, this.Height), Color.Black,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                TextRenderer.DrawText(e.Graphics, expainContent ?? string.Empty, this.Font,
                    new Rectangle(titleWidth + 8, 0, this.Width - titleWidth - 8, this.Height), Color.DimGray,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
