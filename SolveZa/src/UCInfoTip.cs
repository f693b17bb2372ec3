/*
 * Draws a tip panel by hand: a bold title, an optional name line, a dashed separator and a body
 * text. Only the TipContent setter changes the control's size. It measures the body with the
 * current quote font and sets Height, so the panel grows with its content. Each OnPaint reads the
 * three strings again, so new values show on the next repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LorreNor;
namespace SolveZa
{
    public partial class UCInfoTip : UserControl
    {
        /// <summary>
        /// 标题
        /// </summary>
        private String _tipTitle;
        public String TipTitle
        {
            get { return _tipTitle; }
            set { _tipTitle = value; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        private String _tipContent;
        public String TipContent
        {
            get { return _tipContent; }
            set
            {
                _tipContent = value;
                // Null or empty content drops the height back to 100, the same as the constructor
                // default.
                if (!string.IsNullOrEmpty(_tipContent))
                {
                    Graphics g = this.CreateGraphics();
                    char[] splitChars = new char[1] { '\r' };
                    // CRLF pairs become a single CR so each line splits once; a lone LF is not a
                    // split point.
                    var arr = _tipContent.Replace("\r\n", "\r").Split(splitChars);
                    int height = 0;
                    foreach (var item in arr)
                    {
                        int width = TextRenderer.MeasureText(item, QuoteFontManager.CurrentQuoteFont.Font9).Width;
                        int height1 = Convert.ToInt32(g.MeasureString(item, QuoteFontManager.CurrentQuoteFont.Font9).Height);
                        int h = 0;
                        // A line narrower than 300 px takes one row. Otherwise it is counted as
                        // wrapped into 300 px rows, rounding up. For example, width 650 gives py
                        // 50 and n = 2 + 1 = 3 rows, while width 600 gives exactly 2.
                        if (width < 300)
                        {
                            h = height1;
                        }
                        else
                        {
                            int py = width % 300;
                            int n = (width - py) / 300 + (py > 0?1:0);
                            h = n * height1;
                        }
                        height += h;
                    }
                    // Adds 40 px for the area above the body, which starts at y 38.
                    height += 40;

                    // Caps the panel at 315 px; DrawString clips longer text to the body
                    // rectangle.
                    if (height > 315)
                        this.Height = 315;
                    else
                        this.Height = height;
                }
                else
                    this.Height = 100;
            }
        }


        private String _tipName;

        public String TipName
        {
            get { return _tipName; }
            set { _tipName = value; }
        }

        public UCInfoTip()
        {
            InitializeComponent();
            this.TipTitle = "文字标记（选中品种按Ctrl+Q修改）";
            this.DoubleBuffered = true;
            // A width of 310 leaves the body rectangle 300 px wide after its 5 px margins,
            // matching the wrap width used in TipContent.
            this.Width = 310;
            this.Height = 100;
       }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Brush brush = new SolidBrush(Color.FromArgb(214, 214, 214)))
            {
                g.FillRectangle(brush, this.ClientRectangle);              
            }

            #region 画标题
            //画标题
            Size sizeT = TextRenderer.MeasureText(this.TipTitle, QuoteFontManager.CurrentQuoteFont.Font9B);
            int width = sizeT.Width;
            int height = TextRenderer.MeasureText(this.TipTitle, QuoteFontManager.CurrentQuoteFont.Font9B).Height;

            g.DrawString(this.TipTitle, QuoteFontManager.CurrentQuoteFont.Font9B, QuoteDrawService.BrushColorBackGround, new Rectangle(5, 5, width, height));
            #endregion

            #region 画名称

            if (!string.IsNullOrEmpty(this.TipName))
            {
                g.DrawString(this.TipName, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorBackGround, new Point(5, 7 + height));
            }

            #region 画虚线
            Pen p = new Pen(QuoteDrawService.BrushColorNormal);
            p.DashStyle = DashStyle.Dash;
            p.Width = 1.5f;
            // The separator sits at a fixed y of 34, just above the body at 38, whatever the
            // title's measured height.
            g.DrawLine(p, new Point(2, 34), new Point(this.Width - 4, 34));

            if (p != null)
                p.Dispose();
            #endregion

            #region 内容
            if (!string.IsNullOrEmpty(this.TipContent))
            {

                Rectangle recHandicap = new Rectangle(5, 38, this.ClientRectangle.Width - 10, this.ClientRectangle.Height - 38);

                g.DrawString(this.TipContent, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorBackGround, recHandicap);

            }
            #endregion

            // Runs after the custom drawing, so any Paint handlers draw on top of it.
            base.OnPaint(e);
        }
        #endregion
    }
}
