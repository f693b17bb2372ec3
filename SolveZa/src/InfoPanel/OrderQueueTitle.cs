/*
 * Draws one header row for a bid or ask order queue: a label, the order price colored against the
 * previous close, and a close icon at the right edge. The icon rectangle is recomputed on each
 * resize and then shared by drawing, cursor switching and click hit-testing.
 */
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 委买/委卖标题项
    /// </summary>
    internal class OrderQueueTitle : QuoteControlBase
    {
        private float _price;
        private float _preclose;
        private bool _isBuy;

        /// <summary>
        /// Stays empty until the first size change, so no point hits the icon before then.
        /// </summary>
        private Rectangle _imgRect;


        public float Price { get { return _price; } set { _price = value; } }

        public float PreClose { get { return _preclose; } set { _preclose = value; } }

        public bool IsBuy { get { return _isBuy; } set { _isBuy = value; } }

        private string Title
        {
            get
            {
                return string.Format("委{0}", IsBuy ? "买" : "卖");
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            // The 9x9 icon sits 13 px from the right edge and is centered within RowHeight, not
            // the full height. For example, with width 200 and RowHeight 20, it lands at X+187,
            // Y+5.
            _imgRect = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 13, ClientRectangle.Y + (RowHeight - 10) / 2, 9, 9);
            base.OnSizeChanged(e);
        }

        public override void DrawBackground(Graphics graphics)
        {
            //背景
            graphics.FillRectangle(QuoteDrawService.BrushColorSame, ClientRectangle);

            //委买/委卖
            DrawTools.DrawSongFontText(graphics, Title, QuoteDrawService.BrushColorBackGround.Color,
                new Rectangle(ClientRectangle.X + 5, ClientRectangle.Y, ClientRectangle.Width - 5, RowHeight),
                QuoteDrawService.StringFormat_VCenter_HLeft, QuoteFontManager.CurrentQuoteFont.Font7);

            //显示该委托的价格
            int width = QuoteFontManager.Caculate_Dpi_PX(35);
            // Equal to PreClose gives the neutral color, above gives red and below gives green.
            // The price starts 35 DPI-scaled pixels in, past the label.
            DrawTools.DrawNumber(graphics, Price.ToString("F2"), Price.Equals(PreClose) ? QuoteDrawService.BrushColorSame.Color : (Price > PreClose ? Color.FromArgb(255, 40, 40) : Color.FromArgb(16, 142, 0)), new Rectangle(ClientRectangle.X + width, ClientRectangle.Y, ClientRectangle.Width - width, RowHeight),
                QuoteDrawService.StringFormat_VCenter_HLeft);

            graphics.DrawImage(Dc.ImgClose, _imgRect);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_imgRect.Contains(e.Location))
                ParentControl.Cursor = Cursors.Hand;
            else
                ParentControl.Cursor = Cursors.Default;
            base.OnMouseMove(sender, e);
        }

        public event System.EventHandler AfterCloseMouseClick;
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            // Raised only for clicks inside the icon that have subscribers. The base handler runs
            // either way.
            if (_imgRect.Contains(e.Location) && AfterCloseMouseClick != null) AfterCloseMouseClick(this,new System.EventArgs());
            base.OnMouseClick(sender, e);
        }
    }
}
