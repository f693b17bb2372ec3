/*
 * Lays out a top banner as two charts side by side: a StockName block pinned to the right edge,
 * sized by its own TotalWidth, and a TopMenu filling the rest on the left. Layout is redone when
 * the banner's size changes or when the name block reports a new width. Market changes go to both
 * charts. The banner is repainted on code changes and on real-time data, and a border line is
 * drawn along its bottom edge.
 */
using System;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using System.Windows.Forms;

namespace SolveZa.TopBanner
{
    public class TopBannerContainer : QuoteControlBase
    {
        private StockName _stockName;
        private TopMenu _menu;

        public TopBannerContainer()
        {
            _stockName = new StockName();
            // The name's width depends on its content, so a change in it must move the menu's
            // boundary too.
            _stockName.TotalWidthChanged += new EventHandler(_stockName_TotalWidthChanged);

            _menu = new TopMenu();

            this.Charts.Add(_stockName);
            this.Charts.Add(_menu);
        }

        void _stockName_TotalWidthChanged(object sender, EventArgs e)
        {
            LayOut();
        }

        /// <summary>
        /// For example, with X = 0, a width of 800 and a TotalWidth of 200, the name gets x 601 and
        /// width 200 and the menu gets x 0 and width 600. Both are one pixel shorter than the
        /// banner, so they do not cover the bottom line.
        /// </summary>
        private void LayOut()
        {
            if (_stockName != null)
            {
                _stockName.ClientRectangle = new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width - _stockName.TotalWidth + 1, this.ClientRectangle.Y, _stockName.TotalWidth, this.ClientRectangle.Height - 1);
                if (_menu != null)
                {
                    _menu.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - _stockName.TotalWidth, this.ClientRectangle.Height - 1);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.LayOut();
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // Draws the border at Y plus Height, along the banner's bottom edge.
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, 
                this.ClientRectangle.X, this.ClientRectangle.Y + this.ClientRectangle.Height, 
                this.ClientRectangle.X + this.ClientRectangle.Width, this.ClientRectangle.Y + this.ClientRectangle.Height);
        }

        protected override void OnMarketChanged()
        {
            base.OnMarketChanged();
            // The page sets the banner's Market directly; the name and the menu lay out by it.
            _stockName.Market = this.Market;
            _menu.Market = this.Market;
        }

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            // The whole banner is invalidated, so both the name and the menu repaint for the new
            // code.
            this.InvalidateRegion(this);
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            base.Cm_DoCMReceiveData(sender, e);
            // Price and change come with the page's real-time packets, so the banner is repainted with them.
            if (Code != 0 && e.DataPacket is RealTimeDataPacket)
            {
                // No repaint is triggered while Code is 0.
                this.InvalidateRegion(this);
            }
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return base.OnMouseWheel(sender, e);
        }
    }
}
