/*
 * Draws a small owner-painted toggle button inside a quote control and reports clicks on it.
 * HideCondition only sets the label to 展开 or 收起. DrawBackground then picks down-pointing or
 * up-pointing arrows by comparing the label text, so setting StrText directly also changes the
 * arrows. Moving the mouse in or out flips a hover flag that switches the text and arrow brush,
 * and each mouse handler asks for a repaint of its own region. A press inside the rectangle raises
 * HideButtonClick, but nothing in the class flips HideCondition, so the label changes only if the
 * handler sets it.
 */
using System;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using System.Windows.Forms;


namespace SolveZa.SectorCtrl
{
    public class ButtonArrowsContainer : QuoteControlBase
    {
        public delegate void HideButtonClickHandler(object sender, MouseEventArgs e);
        private bool _hideCondition;
        /// <summary>
        /// Hover flag: set on enter, cleared on leave and after a handled click. In the hide style
        /// it picks the highlight brush over the normal text brush.
        /// </summary>
        private bool mouseIn;
        private Font _font;
        private BUTTONSTYLE _style;
        private string _strText;
        public string StrText
        {
            get
            {
                return _strText;
            }
            set
            {
                _strText = value;
            }
        }
        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
            }
        }
        public BUTTONSTYLE Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
            }
        }
        public event HideButtonClickHandler HideButtonClick;
        /// <summary>
        /// The flag itself is not read when drawing; only the text it writes decides which arrows
        /// appear.
        /// </summary>
        public bool HideCondition
        {
            get
            {
                return this._hideCondition;
            }
            set
            {
                this._hideCondition = value;
                if (value)
                {
                    this.StrText = "展开";
                    return;
                }
                this.StrText = "收起";
            }
        }
        private Color borderColor = Color.FromArgb(77, 77, 77);
        private Color textColor = Color.FromArgb(178, 178, 178);
        /// <summary>
        /// The font is taken once from the current quote font set; later font changes reach this
        /// button only if Font is assigned again.
        /// </summary>
        public ButtonArrowsContainer()
        {
            this.HideCondition = false;
            this.Style = ButtonArrowsContainer.BUTTONSTYLE.FUNCTION_HIDE;
            this.StrText = "收起";
            this.Font = QuoteFontManager.CurrentQuoteFont.Font9;
        }
        public override void DrawBackground(Graphics graphics)
        {
            // An empty rectangle draws nothing, which also keeps the shrunken text rectangle below
            // from getting negative sizes.
            if (this.ClientRectangle.Height == 0 || this.ClientRectangle.Width == 0)
            {
                return;
            }
            switch (this.Style)
            {
                case ButtonArrowsContainer.BUTTONSTYLE.FUNCTION_HIDE:
                    {
                        // Clears the whole cell, one pixel past the right and bottom edges, before
                        // the text and arrows are painted over it.
                        graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width + 1, this.ClientRectangle.Height + 1));
                        SolidBrush brush = null;
                        if (this.mouseIn)
                        {
                            brush = QuoteDrawService.BrushColorNewsSelected;
                        }
                        else
                        {
                            brush = QuoteDrawService.BrushCommonTextColor;
                        }
                        // The text box is moved 2 px down and cut 6 px on the right, keeping the
                        // centred label off the arrows, which sit between Right-11 and Right-5.
                        graphics.DrawString(this.StrText, this.Font, brush, new RectangleF((float)this.ClientRectangle.X, (float)(this.ClientRectangle.Y + 2), (float)(this.ClientRectangle.Width - 6), (float)(this.ClientRectangle.Height - 1)), QuoteDrawService.StringFormat_VCenter_HCenter);
                        // The arrow shape follows the label text, not HideCondition.
                        if (this.StrText.Equals("收起"))
                        {
                            // Two stacked down-pointing triangles; e.g. Y 0, Height 20 and Right
                            // 100 give (90,8),(92,11),(95,8) and then (90,12),(92,15),(95,12).
                            Point[] array = new Point[3];
                            array[0].X = this.ClientRectangle.Right - 10;
                            array[0].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 - 2;
                            array[1].X = this.ClientRectangle.Right - 8;
                            array[1].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 1;
                            array[2].X = this.ClientRectangle.Right - 5;
                            array[2].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 - 2;
                            graphics.FillPolygon(brush, array);
                            array[0].X = this.ClientRectangle.Right - 10;
                            array[0].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 2;
                            array[1].X = this.ClientRectangle.Right - 8;
                            array[1].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 5;
                            array[2].X = this.ClientRectangle.Right - 5;
                            array[2].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 2;
                            graphics.FillPolygon(brush, array);
                        }
                        else
                        {
                            // Two stacked up-pointing triangles, one pixel further left; with the
                            // same numbers: (89,11),(92,7),(95,11) and (89,15),(92,11),(95,15).
                            Point[] array2 = new Point[3];
                            array2[0].X = this.ClientRectangle.Right - 11;
                            array2[0].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 1;
                            array2[1].X = this.ClientRectangle.Right - 8;
                            array2[1].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 - 3;
                            array2[2].X = this.ClientRectangle.Right - 5;
                            array2[2].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 1;
                            graphics.FillPolygon(brush, array2);
                            array2[0].X = this.ClientRectangle.Right - 11;
                            array2[0].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 5;
                            array2[1].X = this.ClientRectangle.Right - 8;
                            array2[1].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 1;
                            array2[2].X = this.ClientRectangle.Right - 5;
                            array2[2].Y = this.ClientRectangle.Y + this.ClientRectangle.Height / 2 + 5;
                            graphics.FillPolygon(brush, array2);
                        }
                        graphics.DrawRectangle(QuoteDrawService.PenCommonButtonUpHighLightColor, this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);
                        return;
                    }
                // Plain-text style: no background fill, arrows, border or hover colour, just the
                // label centred in one fixed brush.
                case ButtonArrowsContainer.BUTTONSTYLE.FUNCTION_NORMALTEXT:
                    {
                        graphics.DrawString(this.StrText, this.Font, QuoteDrawService.BrushNewsTitleTextColor, this.ClientRectangle, QuoteDrawService.StringFormat_VCenter_HCenter);
                        return;
                    }
                default:
                    return;
            }
        }
        /// <summary>
        /// Sets the parent's cursor to a hand and repaints on every move; with no parent nothing
        /// happens beyond the base call.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (this.ParentControl != null)
            {
                this.ParentControl.Cursor = Cursors.Hand;
                base.InvalidateRegion(this);
            }
        }
        public override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.mouseIn = true;
            base.InvalidateRegion(this);
        }
        public override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.mouseIn = false;
            base.InvalidateRegion(this);
        }
        /// <summary>
        /// The event fires only when a handler is attached and the press lies inside
        /// ClientRectangle. Hover is cleared after the handler returns so the repaint shows the
        /// normal brush, and the repaint runs even for presses outside.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (this.HideButtonClick != null && this.ClientRectangle.Contains(e.Location))
            {
                this.HideButtonClick(this, e);
                this.mouseIn = false;
            }
            base.InvalidateRegion(this);
        }
        /// <summary>
        /// Only repaints; the base OnCodeChanged is not called.
        /// </summary>
        protected override void OnCodeChanged()
        {
            base.InvalidateRegion(this);
        }
        /// <summary>
        /// Drops all subscribers and the font reference before the base cleanup; the font itself is
        /// not disposed here.
        /// </summary>
        public override void Dispose()
        {
            this.HideButtonClick = null;
            this.Font = null;
            base.Dispose();
        }
        public enum BUTTONSTYLE
        {
            FUNCTION_HIDE,
            FUNCTION_NORMALTEXT
        }
    }
}
