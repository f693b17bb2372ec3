/*
 * Draws one tab button of a button strip, switching to a selected look when Selected is true and
 * otherwise leaving all drawing to the base class. DrawBackground reads the colour properties set
 * in the constructor, plus TabButtonStyle, Index, IsPicTab, HasTriangle and DrawBackSpliterLine,
 * to pick between two selected looks. The bevelled look paints a gradient, shadowed text or an
 * image, an optional drop-down triangle and one-pixel edge lines. OnMouseMove uses Selected and
 * DrawBackSpliterLine to set the parent control's cursor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
namespace SolveZa.CommonControls
{
    public class HButtonItemTabContainer : HButtonItemContainerBase
    {
        /// <summary>
        /// Only this flag switches DrawBackground and OnMouseMove between the base look and the
        /// selected look.
        /// </summary>
        protected bool _selected;                   //是否是选中的tab按钮
        protected Color _selectedTextColor;         //选中时文本的颜色
        protected Color _selectedBorderColor;       //选中时边框的颜色
        protected Color _selectedBackColor;         //选中时背景的颜色

        /// <summary>
        /// 选中状态下，边框颜色
        /// </summary>
        public Color SelectedBorderColor
        {
            set { this._selectedBorderColor = value; }
            get { return this._selectedBorderColor; }
        }

        /// <summary>
        /// 选中状态下，背景颜色
        /// </summary>
        public Color SelectedBackColor
        {
            set { this._selectedBackColor = value; }
            get { return this._selectedBackColor; }
        }

        /// <summary>
        /// 选中状态下，文本颜色
        /// </summary>
        public Color SelectedTextColor
        {
            set { this._selectedTextColor = value; }
            get { return this._selectedTextColor; }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Selected
        {
            set { this._selected = value; }
            get { return this._selected; }
        }

        /// <summary>
        /// These defaults only feed the TS_NORMALSTYLE branch; the TS_CERTAINSTYLE branch takes its
        /// colours from the theme and from QuoteDrawService.
        /// </summary>
        public HButtonItemTabContainer()
        {
            this.SelectedBorderColor = Color.White;
            this.SelectedBackColor = Color.Gray;
            this.SelectedTextColor = Color.Red;
            this.Selected = false;
        }
        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            // An unselected tab is drawn entirely by the base class, so nothing below applies to
            // it.
            if (!this.Selected)
            {
                base.DrawBackground(graphics);
                return;
            }
            // This fill runs before the style switch, so it is what stays visible for any style
            // the switch does not handle.
            graphics.FillRectangle(QuoteDrawService.BrushColorBigBuyOrder, ClientRectangle);
            switch (this.TabButtonStyle)
            {
                case TABBUTTONSTYLE.TS_CERTAINSTYLE:
                    {
                        SolidBrush brush = new SolidBrush(Color.White);
                        // The 90 degree angle runs the gradient from top to bottom, from the begin
                        // colour to the end colour.
                        LinearGradientBrush lGradientBrush = new LinearGradientBrush(this.ClientRectangle, ColorThemeManager.CurrentColorTheme.SelectedButtonBeginColor, ColorThemeManager.CurrentColorTheme.SelectedButtonEndColor, 90f);
                        // One pixel shorter than the client area, which leaves the bottom row for
                        // the line drawn there at the end of this branch.
                        Rectangle swapRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height - 1);
                        graphics.FillRectangle(lGradientBrush, swapRect);
                        lGradientBrush.Dispose();

                        Rectangle strRect = new Rectangle(ClientRectangle.Left, ClientRectangle.Top + 1, ClientRectangle.Width - 2, ClientRectangle.Height);
                        if (!this.IsPicTab)
                        {
                            if (!this.HasTriangle)
                            {
                                // The shadow copy sits one pixel right and one pixel lower than
                                // the main text, and the white text is drawn over it to give an
                                // embossed look.
                                Rectangle shadowShowRect = new Rectangle(ClientRectangle.Left + 1, ClientRectangle.Top + 2, ClientRectangle.Width - 2, ClientRectangle.Height);
                                graphics.DrawString(this.Text, this.TextFont, QuoteDrawService.BrushSelectedTextShadowColor, shadowShowRect, QuoteDrawService.StringFormat_VCenter_HCenter);
                                graphics.DrawString(this.Text, this.TextFont, brush, strRect, QuoteDrawService.StringFormat_VCenter_HCenter);
                            }
                            else
                            {
                                // With a triangle, the text is right-aligned inside the width
                                // minus 18 pixels, so it ends just left of the 18-pixel strip that
                                // holds the triangle.
                                Rectangle textRect = new Rectangle(strRect.X, strRect.Y, strRect.Width - 18, strRect.Height);
                                Rectangle shadowRect = new Rectangle(strRect.X + 1, strRect.Y + 1, strRect.Width - 18, strRect.Height);
                                graphics.DrawString(this.Text, this.TextFont, QuoteDrawService.BrushSelectedTextShadowColor, shadowRect, QuoteDrawService.StringFormat_VCenter_HRight);
                                graphics.DrawString(this.Text, this.TextFont, brush, textRect, QuoteDrawService.StringFormat_VCenter_HRight);
                                Rectangle swapRect2 = new Rectangle(strRect.Right - 18, strRect.Y, 18, strRect.Height);
                                // The same array is filled twice, first for a shadow triangle and
                                // then for the main triangle one pixel up and left; each middle
                                // point lies below the other two, so the triangle points downward.
                                Point[] points = new Point[3];
                                points[0].X = swapRect2.X + 3;
                                points[0].Y = swapRect2.Y + swapRect2.Height / 2 - 1;
                                points[1].X = swapRect2.X + 6;
                                points[1].Y = swapRect2.Y + swapRect2.Height / 2 + 3;
                                points[2].X = swapRect2.X + 10;
                                points[2].Y = swapRect2.Y + swapRect2.Height / 2 - 1;
                                graphics.FillPolygon(QuoteDrawService.BrushSelectedTextShadowColor, points);
                                // Example: with swapRect2.Y = 1 and Height = 20 the midline is 11,
                                // so the main triangle is (X+2, 9), (X+5, 13), (X+9, 9).
                                points[0].X = swapRect2.X + 2;
                                points[0].Y = swapRect2.Y + swapRect2.Height / 2 - 2;
                                points[1].X = swapRect2.X + 5;
                                points[1].Y = swapRect2.Y + swapRect2.Height / 2 + 2;
                                points[2].X = swapRect2.X + 9;
                                points[2].Y = swapRect2.Y + swapRect2.Height / 2 - 2;
                                graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleSelectedColor, points);
                            }
                        }
                        else if (this.TabImageSelected != null)
                        {
                            // An 18 by 14 image is centred horizontally, since Width / 2 - 9 puts
                            // half of its 18 pixels on each side of the centre, and is placed 2
                            // pixels below the top.
                            graphics.DrawImage(this.TabImageSelected, new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width / 2 - 9, this.ClientRectangle.Y + 2, 18, 14));
                        }

                        // Every tab except the first draws its left edge one pixel outside its own
                        // rectangle; the first tab keeps it inside at Left.
                        if (Index != 0)
                        {
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, ClientRectangle.Left - 1, ClientRectangle.Top, ClientRectangle.Left - 1, ClientRectangle.Bottom - 2);
                        }
                        else
                        {
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Left, ClientRectangle.Bottom - 2);
                        }
                        // When the splitter is drawn, the right edge moves to Right - 3 so that
                        // the columns Right - 2 and Right - 1 stay free for the two splitter
                        // colours.
                        graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, this.DrawBackSpliterLine ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Top, this.DrawBackSpliterLine ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Bottom - 2);
                        if (Index != 0)
                        {
                            // The top highlight spans the same columns as the two side lines, so
                            // it meets them at both corners.
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor, ClientRectangle.Left - 1, ClientRectangle.Top, this.DrawBackSpliterLine ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Top);
                        }
                        else
                        {
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor, ClientRectangle.Left, ClientRectangle.Top, this.DrawBackSpliterLine ? ClientRectangle.Right - 3 : ClientRectangle.Right - 1, ClientRectangle.Top);
                        }
                        if (this.DrawBackSpliterLine)
                        {
                            graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, ClientRectangle.Right - 2, ClientRectangle.Top, ClientRectangle.Right - 2, ClientRectangle.Bottom - 2);
                            graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Bottom - 2);
                        }
                        // The bottom line fills the row kept free by the shorter gradient
                        // rectangle.
                        graphics.DrawLine(QuoteDrawService.PenSelectedButtonDownLineColor, Index != 0 ? ClientRectangle.Left - 1 : ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
                        brush.Dispose();
                        break;
                    }
                case TABBUTTONSTYLE.TS_NORMALSTYLE:
                    // This style uses the three Selected* colour properties: it fills the
                    // background, draws a border and draws centred text 2 pixels lower.
                    SolidBrush TextBrush = new SolidBrush(this.SelectedTextColor);
                    SolidBrush backBrush = new SolidBrush(this.SelectedBackColor);
                    Pen borderPen = new Pen(this.SelectedBorderColor);
                    graphics.FillRectangle(backBrush, this.ClientRectangle);
                    graphics.DrawRectangle(borderPen, this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    Rectangle strDrawRect = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top + 2, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    graphics.DrawString(this.Text, this.TextFont, TextBrush, strDrawRect, QuoteDrawService.StringFormat_VCenter_HCenter);
                    backBrush.Dispose();
                    borderPen.Dispose();
                    break;
                default:
                    break;
            }

        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (this.ParentControl != null)
            {
                // && binds tighter than ||, so the cursor is Default over the last pixel column
                // when a splitter is drawn, or anywhere on a selected tab. For example, on an
                // unselected tab with Right = 100 and a splitter, X = 99 gives Default and X = 50
                // gives Hand.
                if (e.Location.X >= ClientRectangle.Right - 1 && DrawBackSpliterLine || this.Selected)
                    this.ParentControl.Cursor = Cursors.Default;
                else
                    this.ParentControl.Cursor = Cursors.Hand;
            }
        }
    }

}
