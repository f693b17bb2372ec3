/*
 * Draws a clickable horizontal splitter bar made of two halves, with a small triangle on the
 * centre line that points down when StatusInfoBottom is Show and up otherwise. Each half's
 * gradient runs from the Low colour at its outer edge to the High colour at the centre.
 * OnSizeChanged rebuilds the halves, the four gradient brushes and both triangles. DrawBackground
 * only paints what OnSizeChanged prepared, so before the first size change only the plain
 * background appears. Mouse enter and leave switch between the normal and active brush sets, and a
 * press is passed on through the MouseDown event.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Controls;
namespace SolveZa.Base
{
    /// <summary>
    /// 报价系统全屏资讯分割布局控件
    /// </summary>
    public class HSplitControlBase : QuoteControlBase
    {
        #region 字段
        /// <summary>
        /// 该控件是否是当前激活的控件
        /// </summary>
        bool _isActive;

        /// <summary>
        /// 左侧Brush
        /// </summary>
        LinearGradientBrush _brushLeftNormal;
        /// <summary>
        /// 右侧Brush
        /// </summary>
        LinearGradientBrush _brushRightNormal;
        /// <summary>
        /// 左侧Brush
        /// </summary>
        LinearGradientBrush _brushLeftActive;
        /// <summary>
        /// 右侧Brush
        /// </summary>
        LinearGradientBrush _brushRightActive;



        /// <summary>
        /// 左侧矩形区域
        /// </summary>
        Rectangle _rcLeft;
        /// <summary>
        /// 右侧矩形区域
        /// </summary>
        Rectangle _rcRight;
        /// <summary>
        /// Vertices of the upward arrow: the apex is on the centre line near the top and the 8 px
        /// base is on the bottom edge.
        /// </summary>
        Point[] _ptUp;
        /// <summary>
        /// Vertices of the downward arrow: the 8 px base is just below the top edge and the apex is
        /// on the bottom edge at the centre line.
        /// </summary>
        Point[] _ptDown;
        #endregion
        public HSplitControlBase()
        {
            _isActive = false;
            // Both arrays start as zero points so they exist before the first size change;
            // DrawBackground does not reach them until the brushes are built.
            _ptUp = new Point[3] { new Point(0, 0), new Point(0, 0), new Point(0, 0) };
            _ptDown = new Point[3] { new Point(0, 0), new Point(0, 0), new Point(0, 0) };
        }

        #region 重绘
        protected override void OnSizeChanged(EventArgs e)
        {

            // The bar is cut at Width / 2 and built from Left and Top, so with an odd width the
            // right half ends one pixel short. Example: Left 0, Top 0, Width 200, Height 10 gives
            // left (0,0,100,10) and right (100,0,100,10).
            _rcLeft = new Rectangle(Left, Top, Width / 2, Height);
            _rcRight = new Rectangle(_rcLeft.Right, Top, Width / 2, Height);
            // Every resize creates four new GDI+ brushes, so the previous ones are disposed before
            // they are replaced.
            if (_brushLeftNormal != null)
            {
                _brushLeftNormal.Dispose();
            }
            if (_brushRightNormal != null)
            {
                _brushRightNormal.Dispose();
            }
            if (_brushLeftActive != null)
            {
                _brushLeftActive.Dispose();
            }
            if (_brushRightActive != null)
            {
                _brushRightActive.Dispose();
            }
            // A gradient's two points must differ, so the end is pushed to at least Left + 1 when
            // the half has zero width (Width below 2). The right brush mirrors this one, with its
            // High colour at the centre.
            _brushLeftNormal = new LinearGradientBrush(new Point(_rcLeft.Left, _rcLeft.Top), new Point(Math.Max(_rcLeft.Right, _rcLeft.Left + 1), _rcRight.Top), ColorThemeManager.CurrentColorTheme.SplitColorLowNormal, ColorThemeManager.CurrentColorTheme.SplitColorHighNormal);
            // Starting one pixel left of the right half keeps the two points apart even when that
            // half has zero width.
            _brushRightNormal = new LinearGradientBrush(new Point(_rcRight.Left - 1, _rcRight.Top), new Point(_rcRight.Right, _rcRight.Top), ColorThemeManager.CurrentColorTheme.SplitColorHighNormal, ColorThemeManager.CurrentColorTheme.SplitColorLowNormal);

            // The active brushes use the same geometry with the Active colour pair, so hovering
            // swaps brushes but not shapes.
            _brushLeftActive = new LinearGradientBrush(new Point(_rcLeft.Left, _rcLeft.Top), new Point(Math.Max(_rcLeft.Right, _rcLeft.Left + 1), _rcRight.Top), ColorThemeManager.CurrentColorTheme.SplitColorLowActive, ColorThemeManager.CurrentColorTheme.SplitColorHighActive);
            _brushRightActive = new LinearGradientBrush(new Point(_rcRight.Left - 1, _rcRight.Top), new Point(_rcRight.Right, _rcRight.Top), ColorThemeManager.CurrentColorTheme.SplitColorHighActive, ColorThemeManager.CurrentColorTheme.SplitColorLowActive);

            // With the example above, the down arrow is (96,1), (104,1), (100,10).
            _ptDown[0].X = _rcLeft.Right - 4;
            _ptDown[0].Y = _rcLeft.Top + 1;
            _ptDown[1].X = _rcLeft.Right + 4;
            _ptDown[1].Y = _rcLeft.Top + 1;
            _ptDown[2].X = _rcLeft.Right;
            _ptDown[2].Y = _rcLeft.Bottom;
            // The up arrow reverses this: the apex is at (Right, Top + 1) and the base runs from
            // Right - 4 to Right + 4 on the bottom edge.
            _ptUp[0].X = _rcLeft.Right;
            _ptUp[0].Y = _rcLeft.Top + 1;
            _ptUp[1].X = _rcLeft.Right - 4;
            _ptUp[1].Y = _rcLeft.Bottom;
            _ptUp[2].X = _rcLeft.Right + 4;
            _ptUp[2].Y = _rcLeft.Bottom;
        }

        public override void DrawBackground(Graphics graphics)
        {
            // The whole client area is cleared first, so a background is still painted when the
            // method returns early below.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            // The brushes are null until the first OnSizeChanged. Checking one brush is enough
            // because all four are created together.
            if (_brushLeftNormal == null)
            {
                return;
            }
            if (!_isActive)
            {
                graphics.FillRectangle(_brushLeftNormal, _rcLeft);
                graphics.FillRectangle(_brushRightNormal, _rcRight);
                // The arrow points down while StatusInfoBottom is Show and up for any other value.
                if (StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
                {
                    graphics.FillPolygon(QuoteDrawService.BrushSplitArrowNormal, _ptDown);
                }
                else
                {
                    graphics.FillPolygon(QuoteDrawService.BrushSplitArrowNormal, _ptUp);
                }
            }
            else
            {
                graphics.FillRectangle(_brushLeftActive, _rcLeft);
                graphics.FillRectangle(_brushRightActive, _rcRight);
                if (StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
                {
                    graphics.FillPolygon(QuoteDrawService.BrushColorSplitArrowActive, _ptDown);
                }
                else
                {
                    graphics.FillPolygon(QuoteDrawService.BrushColorSplitArrowActive, _ptUp);
                }
            }
        }
        /// <summary>
        /// MouseDown is this class's own event. OnMouseDown raises it with this control as the
        /// sender instead of the original sender.
        /// </summary>
        public delegate void DelegateMouseDown(object sender, System.Windows.Forms.MouseEventArgs e);
        /// <summary>
        /// 鼠标按下事件，用于通知UI层切换到最大化显示或恢复正常显示
        /// </summary>
        public event DelegateMouseDown MouseDown = null;
        #endregion
        #region 响应用户操作
        /// <summary>
        /// Hover state changes only when a parent control exists; without one, the cursor and
        /// highlight stay as they were.
        /// </summary>
        public override void OnMouseEnter(MouseEventArgs e)
        {
            if (ParentControl != null)
            {
                ParentControl.Cursor = Cursors.Hand;
                _isActive = true;
                InvalidateRegion(this);
            }
        }
        public override void OnMouseLeave(MouseEventArgs e)
        {
            if (ParentControl != null)
            {
                ParentControl.Cursor = Cursors.Default;
                _isActive = false;
                InvalidateRegion(this);
            }
        }
        /// <summary>
        /// A press does nothing else here, so with no subscribers the click has no effect.
        /// </summary>
        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (MouseDown != null)
            {
                MouseDown(this, e);
            }
        }
        #endregion

        /// <summary>
        /// A new code changes no geometry, so only a repaint is requested.
        /// </summary>
        protected override void OnCodeChanged()
        {
            InvalidateRegion(this);
        }
        public override void Dispose()
        {
            // Subscribers are dropped before base disposal so that the event no longer references
            // them.
            MouseDown = null;
            base.Dispose();
        }
    }
}
