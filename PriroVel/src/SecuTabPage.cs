using System.Drawing;
using System.Windows.Forms;

namespace PriroVel
{
    /// <summary>
    /// TabControlRe的一个页签头：画标题和边框；第一个子控件是页签内容(TabControlRe.Add把它移到内容区)
    /// </summary>
    public class SecuTabPage : Panel
    {
        private bool _isSelect;
        private Color _tabBorderColor = Color.Empty;

        /// <summary>
        /// 页签标题字体
        /// </summary>
        private Font FTitle = new Font("SimSun", 12f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));

        public SecuTabPage(string text, Control content)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.Text = text;
            this.Controls.Add(content);
        }

        /// <summary>
        /// 是否为选中的页签(选中时标题加粗、下边不画线)
        /// </summary>
        public bool isSelect
        {
            get { return _isSelect; }
            set { _isSelect = value; this.Invalidate(); }
        }

        /// <summary>
        /// 页签边框颜色
        /// </summary>
        public Color TabBorderColor
        {
            get { return _tabBorderColor; }
            set { _tabBorderColor = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Pen pen = new Pen(_tabBorderColor.IsEmpty ? Color.Gray : _tabBorderColor))
            {
                g.DrawLine(pen, 0, 0, Width - 1, 0);
                g.DrawLine(pen, Width - 1, 0, Width - 1, Height - 1);
                if (!_isSelect)
                {
                    g.DrawLine(pen, 0, Height - 1, Width - 1, Height - 1);
                }
            }
            using (Font font = new Font(FTitle, _isSelect ? FontStyle.Bold : FontStyle.Regular))
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(Text, font, brush, new RectangleF(0, 0, Width, Height), format);
            }
        }
    }
}
