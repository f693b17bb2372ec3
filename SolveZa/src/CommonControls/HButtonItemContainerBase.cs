/*
 * Draws a button-like item straight into a supplied Graphics in one of two looks, chosen by
 * TabButtonStyle. Every property only stores a value, which DrawBackground reads at the next
 * paint, so setting one does not repaint anything by itself. The themed style layers a vertical
 * gradient, a top highlight, the caption (text, text with a drop-down triangle, or an image) and
 * optional splitter lines. The flat style fills with NormalBackColor, outlines with
 * NormalBorderColor and centres the text. Subclasses inherit the defaults set in the constructor
 * and the cursor reset on mouse leave.
 */
namespace SolveZa.CommonControls
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using SolveZa.Base;
    using LorreNor;

    public abstract class HButtonItemContainerBase : QuoteControlBase
    {
        /// <summary>
        /// TS_CERTAINSTYLE selects the themed gradient look, the only one that uses the triangle,
        /// the image and the splitter lines; TS_NORMALSTYLE selects the flat fill-and-border look.
        /// </summary>
        public enum TABBUTTONSTYLE
        {
            TS_CERTAINSTYLE = 0x0,
            TS_NORMALSTYLE = 0x1,
        }

        #region Field

        /// <summary>
        /// Only in TS_CERTAINSTYLE: when true, TabImageCommon is drawn in place of the text, and
        /// HasTriangle is then ignored.
        /// </summary>
        private bool _IsPicTab;
        private Image _TabImageCommon;
        private Image _TabImageSelected;

        private TABBUTTONSTYLE _TabButtonStyle;

        /// <summary>
        /// These border and back colours are read only by the TS_NORMALSTYLE branch; the text
        /// colour is used by both styles.
        /// </summary>
        private Color _NormalBorderColor;
        private Color _NormalBackColor;
        private Color _NormalTextColor;

        private Font _TextFont;

        private string _Text;

        private string _Name;

        private int _Index;

        /// <summary>
        /// When true, an 18 px strip at the right edge is reserved for the triangle and the text is
        /// right-aligned against that strip instead of centred.
        /// </summary>
        private bool _HasTriangle;

        /// <summary>
        /// Back splitter lines go on the two rightmost pixel columns and fore splitter lines on the
        /// two leftmost; by default only the back ones are drawn.
        /// </summary>
        private bool _DrawBackSpliterLine;
        private bool _DrawForeSpliterLine;

        #endregion

        #region Property

        public bool IsPicTab
        {
            get
            {
                return this._IsPicTab;
            }
            set
            {
                this._IsPicTab = value;
            }
        }

        public Image TabImageCommon
        {
            get
            {
                return this._TabImageCommon;
            }
            set
            {
                this._TabImageCommon = value;
            }
        }

        public Image TabImageSelected
        {
            get
            {
                return this._TabImageSelected;
            }
            set
            {
                this._TabImageSelected = value;
            }
        }

        public TABBUTTONSTYLE TabButtonStyle
        {
            get
            {
                return this._TabButtonStyle;
            }
            set
            {
                this._TabButtonStyle = value;
            }
        }

        public Color NormalBorderColor
        {
            get
            {
                return this._NormalBorderColor;
            }
            set
            {
                this._NormalBorderColor = value;
            }
        }

        public Color NormalBackColor
        {
            get
            {
                return this._NormalBackColor;
            }
            set
            {
                this._NormalBackColor = value;
            }
        }

        public Color NormalTextColor
        {
            get
            {
                return this._NormalTextColor;
            }
            set
            {
                this._NormalTextColor = value;
            }
        }

        public Font TextFont
        {
            get
            {
                return this._TextFont;
            }
            set
            {
                this._TextFont = value;
            }
        }

        public string Text
        {
            get
            {
                return this._Text;
            }
            set
            {
                this._Text = value;
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        public bool HasTriangle
        {
            get
            {
                return this._HasTriangle;
            }
            set
            {
                this._HasTriangle = value;
            }
        }

        public int Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                this._Index = value;
            }
        }

        public bool DrawBackSpliterLine
        {
            get
            {
                return this._DrawBackSpliterLine;
            }
            set
            {
                this._DrawBackSpliterLine = value;
            }
        }

        public bool DrawForeSpliterLine
        {
            get
            {
                return this._DrawForeSpliterLine;
            }
            set
            {
                this._DrawForeSpliterLine = value;
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// Theme colour and font are read once here, so a later theme change reaches this item only
        /// if the properties are assigned again.
        /// </summary>
        public HButtonItemContainerBase()
        {
            this.TabButtonStyle = TABBUTTONSTYLE.TS_CERTAINSTYLE;

            this.NormalBorderColor = Color.Gray;
            this.NormalBackColor = Color.Purple;
            this.NormalTextColor = ColorThemeManager.CurrentColorTheme.CommonTextColor;

            this.TextFont = QuoteFontManager.CurrentQuoteFont.Font9;
            this.Text = "默认";
            this.Name = "";

            this.HasTriangle = false;

            this.Index = -1;

            this.DrawBackSpliterLine = true;
            this.DrawForeSpliterLine = false;

            this.IsPicTab = false;
        }

        #endregion

        #region 重写成员

        /// <summary>
        /// The text brush is created before the switch and disposed after it, so it is released in
        /// both branches; a style value outside the two cases draws nothing.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            SolidBrush brushNormalColor = new SolidBrush(this.NormalTextColor);
            LinearGradientBrush linearGradientBrush;
            Rectangle rect1, rect2, rectShow, rectTriangle;
            Point[] pTriangle;
            SolidBrush brushBkgColor;
            Pen penBorderColor;
            Rectangle rectFore;

            switch (this.TabButtonStyle)
            {
                case TABBUTTONSTYLE.TS_CERTAINSTYLE:
                    // An angle of 90 makes the gradient run vertically, from the begin colour at
                    // the top to the end colour at the bottom.
                    linearGradientBrush = new LinearGradientBrush(this.ClientRectangle, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor, ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90f);
                    // The fill stops one row short of the bottom, which is left for the down line
                    // drawn last.
                    rect1 = new Rectangle(ClientRectangle.X, this.ClientRectangle.Y, ClientRectangle.Width, this.ClientRectangle.Height - 1);
                    graphics.FillRectangle(linearGradientBrush, rect1);
                    linearGradientBrush.Dispose();

                    graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Top);

                    // The text area starts 1 px below the highlight row and is 2 px narrower,
                    // keeping the caption off the back splitter columns.
                    rect2 = new Rectangle(ClientRectangle.Left, ClientRectangle.Top + 1, ClientRectangle.Width - 2, ClientRectangle.Height);
                    if (!IsPicTab)
                    {
                        if (!HasTriangle)
                        {
                            graphics.DrawString(Text, TextFont, brushNormalColor, rect2, QuoteDrawService.StringFormat_VCenter_HCenter);
                        }
                        else
                        {
                            // The caption is right-aligned so it ends where the 18 px triangle
                            // strip begins.
                            rectShow = new Rectangle(rect2.X, rect2.Y, rect2.Width - 18, rect2.Height);
                            graphics.DrawString(Text, TextFont, brushNormalColor, rectShow, QuoteDrawService.StringFormat_VCenter_HRight);

                            rectTriangle = new Rectangle(rect2.Right - 18, rect2.Y, 18, rect2.Height);
                            pTriangle = new Point[3];
                            // The points form a downward triangle 7 px wide and 4 px tall around
                            // the vertical middle; with a strip height of 20 they fall at y+8,
                            // y+12 and y+8, and at x+2, x+5 and x+9.
                            pTriangle[0].X = rectTriangle.X + 2;
                            pTriangle[0].Y = rectTriangle.Y + rectTriangle.Height / 2 - 2;
                            pTriangle[1].X = rectTriangle.X + 5;
                            pTriangle[1].Y = rectTriangle.Y + rectTriangle.Height / 2 + 2;
                            pTriangle[2].X = rectTriangle.X + 9;
                            pTriangle[2].Y = rectTriangle.Y + rectTriangle.Height / 2 - 2;

                            graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleNormalColor, pTriangle);
                        }
                    }
                    else
                    {
                        if (TabImageCommon != null)
                        {
                            // The image is fixed at 18x14 and centred horizontally, 2 px below the
                            // top; with a width of 100 it starts at X+41. Nothing is drawn when no
                            // image is set.
                            graphics.DrawImage(TabImageCommon, new Rectangle(ClientRectangle.X + ClientRectangle.Width / 2 - 9, ClientRectangle.Y + 2, 18, 14));
                        }
                    }

                    if (DrawForeSpliterLine)
                    {
                        // Two adjacent columns in two pens form a two-tone ridge on the left edge.
                        graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Left, ClientRectangle.Bottom - 1);
                        graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, ClientRectangle.Left + 1, ClientRectangle.Top, ClientRectangle.Left + 1, ClientRectangle.Bottom - 1);
                    }

                    if (DrawBackSpliterLine)
                    {
                        // Right-2 and Right-1 are used because Right is one past the last pixel,
                        // so both columns stay inside the client area.
                        graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, ClientRectangle.Right - 2, ClientRectangle.Top, ClientRectangle.Right - 2, ClientRectangle.Bottom - 1);
                        graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
                    }

                    // Drawn last so the bottom line sits on top of the ends of the splitter lines.
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
                    break;
                case TABBUTTONSTYLE.TS_NORMALSTYLE:
                    brushBkgColor = new SolidBrush(this.NormalBackColor);
                    penBorderColor = new Pen(this.NormalBorderColor);
                    graphics.FillRectangle(brushBkgColor, ClientRectangle);
                    graphics.DrawRectangle(penBorderColor, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);

                    // The text rectangle is moved 2 px down but not shortened, which nudges the
                    // centred text slightly below the true middle.
                    rectFore = new Rectangle(ClientRectangle.Left, ClientRectangle.Top + 2, ClientRectangle.Width, ClientRectangle.Height);
                    graphics.DrawString(this.Text, this.TextFont, brushNormalColor, rectFore, QuoteDrawService.StringFormat_VCenter_HCenter);

                    brushBkgColor.Dispose();
                    penBorderColor.Dispose();
                    break;
            }
            brushNormalColor.Dispose();
        }
        #endregion

        #region 事件
        /// <summary>
        /// Restores the parent's cursor, which subclasses may have changed while hovering; the null
        /// check covers an item that has no parent yet.
        /// </summary>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.ParentControl != null)
            {
                this.ParentControl.Cursor = Cursors.Default;
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Only clears the references; the images and the font are not disposed here, and the
        /// default font object comes from QuoteFontManager.
        /// </summary>
        public override void Dispose()
        {
            this.TabImageCommon = null;
            this.TabImageSelected = null;
            this.TextFont = null;
            base.Dispose();
        }
        #endregion
    }
}
