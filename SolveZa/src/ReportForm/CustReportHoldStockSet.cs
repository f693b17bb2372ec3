/*
 * Draws the placeholder shown when the watchlist report has no items: an add icon centred in the
 * area, with a message line under it. Mouse movement sets separate hover flags for the icon and
 * the message, switching the hand cursor on and off. The icon image and the message colour each
 * follow their own flag. A single left click while either flag is set opens the watchlist settings
 * page through _AppControlBase. MouseIsMoving is a standalone helper that reports movement only
 * past a 5-pixel threshold.
 */
using System;
using System.Drawing;
using LorreNor;
using System.Windows.Forms;
using SolveZa.Base;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 自选报表商品空时的设置界面
    /// </summary>
    internal class CustReportHoldStockSet : QuoteControlBase
    {
        /// <summary>
        /// 确定自选按钮区域
        /// </summary>
        private Rectangle _ButtonRec;
        /// <summary>
        /// 消息文本的区域
        /// </summary>
        private Rectangle _MsgRec;
        /// <summary>
        /// 按钮是否激活
        /// </summary>
        private bool _ButtonActive;
        /// <summary>
        /// 消息标签是否激活
        /// </summary>
        private bool _MsgStrActive;
        /// <summary>
        /// Msg标签高度
        /// </summary>
        private int _MsgHeight;
        /// <summary>
        /// 消息文字字体
        /// </summary>
        private Font _MsgFont = QuoteFontManager.CurrentQuoteFont.Font10;
        /// <summary>
        /// 消息文字
        /// </summary>
        private string _Msg = "暂无自选  点击添加";
        /// <summary>
        /// MsgWidth 宽度
        /// </summary>
        private int _MsgWidth = 0;
        /// <summary>
        /// 鼠标标记的当前位置
        /// </summary>
        private Point? _MouseTempLocation = null;

        /// <summary>
        /// 自选报表无商品时的设置界面
        /// </summary>
        public CustReportHoldStockSet()
            : base()
        {
        }

        /// <summary>
        /// 鼠标移动对象判断是否激活
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Each flag is set only on the transition into its rectangle, so moving within a
            // rectangle does not trigger repeated repaints.
            if (!_ButtonActive && _ButtonRec.Contains(e.Location))
            {
                this._ButtonActive = true;
                ParentControl.Cursor = Cursors.Hand;
                this.InvalidateRegion(this);
            }

            if (!_MsgStrActive && _MsgRec.Contains(e.Location))
            {
                this._MsgStrActive = true;
                ParentControl.Cursor = Cursors.Hand;
                this.InvalidateRegion(this);
            }

            if (this._ButtonActive || this._MsgStrActive)
            {
                // Both flags clear only when the pointer is outside both rectangles. Because a
                // scaled 20-pixel gap separates the icon from the message, ordinary movement
                // between them passes through the gap and clears both flags.
                if (!this._ButtonRec.Contains(e.Location) && !this._MsgRec.Contains(e.Location))
                {
                    this._ButtonActive = false;
                    this._MsgStrActive = false;
                    ParentControl.Cursor = Cursors.Default;
                    this.InvalidateRegion(this);
                }
            }
        }

        /// <summary>
        /// 鼠标离开
        /// </summary>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            // The reset and repaint happen only if something was highlighted.
            if (this._ButtonActive || this._MsgStrActive)
            {
                this._ButtonActive = false;
                this._MsgStrActive = false;
                ParentControl.Cursor = Cursors.Default;
                this.InvalidateRegion(this);
            }
        }

        /// <summary>
        /// 鼠标单击后进入自选设置页面
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Only a single left click counts; a press reporting Clicks = 2 is ignored.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // The hover flags from OnMouseMove decide the hit, rather than testing e.Location
                // against the rectangles again.
                if (this._ButtonActive || this._MsgStrActive)
                {
                    _AppControlBase.OpenPage("设置自选", "EM://BlockManager", true);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Rectangles are built from Left and Top, in the same coordinates used for e.Location.
            // Example with unscaled values: Left 0, Top 0, Width 400, Height 300 give the icon
            // (182, 115, 35, 35), whose bottom sits at the vertical centre (150). The message is
            // (125, 170, 150, 20), centred horizontally and 20 pixels below the icon.
            this._ButtonRec = new Rectangle(this.Left + this.Width / 2 - QuoteFontManager.Caculate_Dpi_PX(18), this.Top + this.Height / 2 - QuoteFontManager.Caculate_Dpi_PX(35), QuoteFontManager.Caculate_Dpi_PX(35), QuoteFontManager.Caculate_Dpi_PX(35));
            this._MsgRec = new Rectangle(this.Left + this.Width / 2 - QuoteFontManager.Caculate_Dpi_PX(75), _ButtonRec.Bottom + QuoteFontManager.Caculate_Dpi_PX(20), QuoteFontManager.Caculate_Dpi_PX(150), QuoteFontManager.Caculate_Dpi_PX(20));
            base.OnSizeChanged(e);
        }

        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            // Nothing is drawn while the control is inactive or has an empty client area.
            if (!Active || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                return;
            }
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
            if (_ButtonActive)
            {
                // The icon image follows only _ButtonActive, so hovering the message alone leaves
                // the plain image.
                graphics.DrawImage(Dc.ImgAdd_On, _ButtonRec);
            }
            else
            {
                graphics.DrawImage(Dc.ImgAdd, _ButtonRec);
            }
            if (_MsgStrActive)
            {
                graphics.DrawString(_Msg, _MsgFont, QuoteDrawService.BrushColorNewsSelected, _MsgRec, QuoteDrawService.StringFormat_VCenter_HCenter);
            }
            else
            {
                graphics.DrawString(_Msg, _MsgFont, QuoteDrawService.BrushColorNewsTextWhite, _MsgRec, QuoteDrawService.StringFormat_VCenter_HCenter);
            }
        }

        /// <summary>
        /// The first call always returns true. After that, it returns true only when the pointer
        /// has moved more than 5 pixels on either axis from the stored point.
        /// </summary>
        protected bool MouseIsMoving(MouseEventArgs e)
        {
            bool b = false;
            if (!_MouseTempLocation.HasValue)
            {
                b = true;
            }
            else
            {
                if ((Math.Abs(e.Location.X - _MouseTempLocation.Value.X) > 5)
                    ||
                    (Math.Abs(e.Location.Y - _MouseTempLocation.Value.Y) > 5))
                {
                    b = true;
                }
            }

            if (b)
            {
                // The stored point moves only when true is returned, so small steps add up against
                // a fixed anchor. Example: with the anchor at (100, 100), a move to (104, 103)
                // gives false. A later move to (106, 100) gives true and makes (106, 100) the new
                // anchor.
                _MouseTempLocation = e.Location;
            }

            return b;
        }
    }
}
