/*
 * Draws a vertical splitter strip as two stacked gradient halves with a small triangle at the seam
 * between them, and passes mouse presses on through its own MouseDown event. OnSizeChanged
 * rebuilds the halves, the four gradient brushes and the triangle points from the current size.
 * DrawBackground picks the normal or active brush pair from the hover flag that OnMouseEnter and
 * OnMouseLeave set, and picks which triangle to fill from StatusBuySell. Hover changes and
 * OnCodeChanged invalidate the control so that it repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.Controls;

namespace SolveZa.Base
{
    /// <summary>
    /// 垂直分离条基类
    /// </summary>
    public class VSplitControlBase : QuoteControlBase
    {
        /// <summary>
        /// 渐变画刷
        /// </summary>
        private LinearGradientBrush _brushUpNormal;
        /// <summary>
        /// Each pair fades from the low colour at the outer edge to the high colour at the seam, so
        /// the brightest row is the middle; the active pair uses the theme's active colours.
        /// </summary>
        private LinearGradientBrush _brushDownNormal;
        private LinearGradientBrush _brushUpActive;
        private LinearGradientBrush _brushDownActive;

        /// <summary>
        /// Both halves are placed at Left and Top, not at the origin of ClientRectangle.
        /// </summary>
        private Rectangle _rcUp;
        private Rectangle _rcDown;

        /// <summary>
        /// 折叠按钮区域的两个三角形Point数组
        /// </summary>
        private Point[] _ptLeft;
        /// <summary>
        /// Three points per triangle; the arrays are created once and OnSizeChanged overwrites
        /// their elements in place.
        /// </summary>
        private Point[] _ptRight;

        /// <summary>
        /// 当前是否处于活动状态
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        public event DelegateMouseDown MouseDown;

        /// <summary>
        /// Until OnSizeChanged runs, every point stays at (0,0), but DrawBackground returns before
        /// filling any polygon while the brushes are null.
        /// </summary>
        public VSplitControlBase()
        {
            //活动状态
            _isActive = false;

            //折叠按钮
            _ptLeft = new Point[]
            {
                new Point(0,0),
                new Point(0,0),
                new Point(0,0),
            };
            _ptRight = new Point[]
            {
                new Point(0,0),
                new Point(0,0),
                new Point(0,0),
            };
        }

        /// <summary>
        /// Rectangles, brushes and arrow points all depend on the size, so they are rebuilt here.
        /// Until this has run, DrawBackground fills only the background, because the brushes are
        /// null until then.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            //分割区域
            _rcUp = new Rectangle(Left, Top, Width, Height / 2);
            // The lower half starts one row above the upper half's exclusive Bottom, so the two
            // overlap by a row; for Height 101 the upper half is 50 high, and the lower half is 51
            // high and starts at Top+49.
            _rcDown = new Rectangle(Left, _rcUp.Bottom - 1, Width, Height - _rcUp.Height);

            //释放GDI资源
            if (_brushUpNormal != null) _brushUpNormal.Dispose();
            if (_brushDownNormal != null) _brushDownNormal.Dispose();
            if (_brushUpActive != null) _brushUpActive.Dispose();
            if (_brushDownActive != null) _brushDownActive.Dispose();

            //重新创建GDI资源
            _brushUpNormal = new LinearGradientBrush(
             new Point(_rcUp.Left, _rcUp.Top),
             new Point(_rcUp.Left, Math.Max(_rcUp.Bottom, _rcUp.Top + 1)),
              ColorThemeManager.CurrentColorTheme.SplitColorLowNormal,
              ColorThemeManager.CurrentColorTheme.SplitColorHighNormal);

            // For the upper brushes, Math.Max keeps the two gradient points at least a pixel apart
            // when the upper half has zero height (Height 0 or 1). Here, starting one pixel above
            // the lower half does the same, because the end point is then at least one pixel below
            // the start.
            _brushDownNormal = new LinearGradientBrush(
                new Point(_rcDown.Left, _rcDown.Top - 1),
                new Point(_rcDown.Left, _rcDown.Bottom),
                ColorThemeManager.CurrentColorTheme.SplitColorHighNormal, 
                ColorThemeManager.CurrentColorTheme.SplitColorLowNormal);

            _brushUpActive = new LinearGradientBrush(
                new Point(_rcUp.Left, _rcUp.Top),
                new Point(_rcUp.Left, Math.Max(_rcUp.Bottom, _rcUp.Top + 1)),
                ColorThemeManager.CurrentColorTheme.SplitColorLowActive, 
                ColorThemeManager.CurrentColorTheme.SplitColorHighActive);
            _brushDownActive = new LinearGradientBrush(
                new Point(_rcDown.Left, _rcDown.Top - 1),
                new Point(_rcDown.Left, _rcDown.Bottom),
                ColorThemeManager.CurrentColorTheme.SplitColorHighActive,
                ColorThemeManager.CurrentColorTheme.SplitColorLowActive);

            //折叠按钮
            _ptLeft[0].X = _rcUp.Left - 1;
            // _ptLeft has its tip one pixel left of the upper half's left edge, on the seam. Its
            // base is on the right edge, spanning 4 pixels above and below the seam, so the
            // triangle points left.
            _ptLeft[0].Y = _rcUp.Bottom;

            _ptLeft[1].X = _rcUp.Right;
            _ptLeft[1].Y = _rcUp.Bottom - 4;

            _ptLeft[2].X = _rcUp.Right;
            _ptLeft[2].Y = _rcUp.Bottom + 4;

            // _ptRight mirrors it, with its base one pixel inside the left edge and its tip on the
            // right edge at the seam, so the triangle points right.
            _ptRight[0].X = _rcUp.Left + 1;
            _ptRight[0].Y = _rcUp.Bottom - 4;

            _ptRight[1].X = _rcUp.Left + 1;
            _ptRight[1].Y = _rcUp.Bottom + 4;

            _ptRight[2].X = _rcUp.Right;
            _ptRight[2].Y = _rcUp.Bottom;
        }

        public override void DrawBackground(Graphics graphics)
        {
            //填充背景色
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            if (_brushUpNormal == null)
            {
                return;
            }

            if (_isActive == false)
            {
                //非活动状态的渐变颜色
                graphics.FillRectangle(_brushUpNormal, _rcUp);
                graphics.FillRectangle(_brushDownNormal, _rcDown);

                //根据折叠状态输出不同的箭头方向
                switch (StatusBuySell)
                {
                    // Full and Half show the right-pointing triangle and Hide the left-pointing
                    // one; any other value draws no triangle.
                    case CtrlQuoteStock.BuySellPanleStatus.Full:
                    case CtrlQuoteStock.BuySellPanleStatus.Half:
                        graphics.FillPolygon(QuoteDrawService.BrushSplitArrowNormal, _ptRight);
                        break;
                    case CtrlQuoteStock.BuySellPanleStatus.Hide:
                        graphics.FillPolygon(QuoteDrawService.BrushSplitArrowNormal, _ptLeft);
                        break;
                }
            }
            else
            {
                //活动状态的渐变颜色
                graphics.FillRectangle(_brushUpActive, _rcUp);
                graphics.FillRectangle(_brushDownActive, _rcDown);

                //根据折叠状态输出不同的箭头方向
                switch (StatusBuySell)
                {
                    case CtrlQuoteStock.BuySellPanleStatus.Full:
                    case CtrlQuoteStock.BuySellPanleStatus.Half:
                        graphics.FillPolygon(QuoteDrawService.BrushColorSplitArrowActive, _ptRight);
                        break;
                    case CtrlQuoteStock.BuySellPanleStatus.Hide:
                        graphics.FillPolygon(QuoteDrawService.BrushColorSplitArrowActive, _ptLeft);
                        break;
                }
            }
        }
        /// <summary>
        /// Without a ParentControl neither the cursor nor the hover flag changes, so the strip
        /// keeps its normal colours.
        /// </summary>
        public override void OnMouseEnter(MouseEventArgs e)
        {
            if (ParentControl != null)
            {
                //鼠标变手
                ParentControl.Cursor = Cursors.Hand;

                _isActive = true;
                InvalidateRegion(this);
            }
        }


        public override void OnMouseLeave(MouseEventArgs e)
        {
            if (ParentControl != null)
            {
                //鼠标恢复默认
                ParentControl.Cursor = Cursors.Default;

                _isActive = false;
                InvalidateRegion(this);
            }
        }


        /// <summary>
        /// The press is forwarded with this control as sender; with no subscribers it has no
        /// effect.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (MouseDown != null)
            {
                MouseDown(this, e);
            }
        }

        /// <summary>
        /// Only requests a repaint; no rectangles, brushes or points are rebuilt.
        /// </summary>
        protected override void OnCodeChanged()
        {
            InvalidateRegion(this);
        }

        public override void Dispose()
        {
            // Clearing the event drops every subscriber reference before the base cleanup runs.
            MouseDown = null;

            base.Dispose();
        }

        /// <summary>
        /// The signature matches OnMouseDown's parameters, so the event arguments pass straight
        /// through unchanged.
        /// </summary>
        public delegate void DelegateMouseDown(object sender, MouseEventArgs e);
    }
}
