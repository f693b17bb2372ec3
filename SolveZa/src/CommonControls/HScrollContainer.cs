/*
 * Draws and drives a horizontal scrollbar inside a parent control: a square arrow button at each
 * end, a track between them, and a thumb that sits on one of _moveNum + 1 slots. SetScrollData
 * sets the slot count and OnSizeChanged lays out the rectangles, and both end in InitThumbRect,
 * which places and sizes the thumb from _thumbIndex. Arrow and track presses go through the Pos
 * setter to move one slot. A thumb drag runs a 15 ms timer that reads the screen cursor, moves the
 * thumb in pixels and converts the result back to a slot in ChangeXIndex. Both paths report to
 * PositionChanged subscribers, and DrawBackground paints the background, arrows and thumb in that
 * order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SolveZa.Base;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// Keeps two positions in step: the pixel rectangle rcThumb and the slot _thumbIndex in
    /// 0.._moveNum. Each slot is rcTrack.Width / (_moveNum + 2) pixels wide, and the thumb is about
    /// two slots wide.
    /// </summary>
    public class HScrollContainer : QuoteControlBase
    {
        #region 公共变量 

        /// <summary>
        /// 滚动条轨道颜色
        /// </summary>
        public Color ColorTrack;
        /// <summary>
        /// 滚动条滑块颜色
        /// </summary>
        public Color ColorThumb;

        /// <summary>
        /// 滚动条框线颜色
        /// </summary>
        public Color ColorFrame; 
        #endregion

        #region 私有变量

        #region 外部定义接口

        /// <summary>
        /// Holds only the last value assigned to Pos; it does not follow the thumb's slot.
        /// </summary>
        private int _pos;
        /// <summary>
        /// Writing 1 steps the thumb one slot right and writing -1 steps it one slot left, each
        /// only when it is not already at that end. Any other value is stored with no movement, and
        /// subscribers get -1 as the index for these single steps.
        /// </summary>
        public int Pos
        {
            get { return _pos; }
            set
            {
                _pos = value;
                if (_thumbIndex < _moveNum && value == 1)
                {
                    MoveToRight(true);
                    if (fx != null)
                    {
                        fx(true, -1);
                    }
                }
                else if (_thumbIndex > 0 && value == -1)
                {
                    MoveToRight(false);
                    if (fx != null)
                    {
                        fx(false, -1);
                    }
                }
            }
        }


        /// <summary>
        /// Custom accessors forward to the private fx delegate so the class can invoke it directly
        /// and clear it in Dispose.
        /// </summary>
        public event PositionChangedHandle PositionChanged
        {
            add { fx += value; }
            remove { fx -= value; }
        }

        /// <summary>
        /// Runs while a mouse button is held after OnMouseDown starts it; OnMouseUp and Dispose
        /// stop it.
        /// </summary>
        private Timer _mouseMoveTimer = new Timer();

        #endregion

        #region 数据显示对象

        ///左右箭头
        private Rectangle rcLeftArrow;
        private Rectangle rcRightArrow;
        /// <summary>
        /// 滑道矩形
        /// </summary>
        private Rectangle rcTrack;
        /// <summary>
        /// 滑块矩形
        /// </summary>
        private Rectangle rcThumb;
        /// <summary>
        /// Pressed state of each arrow, reset at the start of every OnMouseDown and read by
        /// DrawTriangle.
        /// </summary>
        private bool isLeftActive;
        private bool isRightActive;
        /// <summary>
        /// Set when a press lands on the thumb; the timer tick moves the thumb only while this is
        /// true.
        /// </summary>
        private bool isMoveThumb;

        /// <summary>
        /// Hover flags: at most one is true, chosen by hit-testing in OnMouseMove and OnMouseEnter,
        /// and passed to DrawNewStyle to pick the hover gradient.
        /// </summary>
        private bool _isLeftArrowMouseOn;
        private bool _isRightArrowMouseOn;
        private bool _isThumbMouseOn;

        /// <summary>
        /// 当前Thumb所处Track的位置
        /// </summary>
        private int _thumbIndex;

        /// <summary>
        /// 可移动的数量
        /// </summary>
        private int _moveNum;
        private int mouseInArrowTime;

        /// <summary>
        /// Backing delegate for PositionChanged; it is null when nobody subscribes, so every call
        /// site checks it first.
        /// </summary>
        private PositionChangedHandle fx;

        #endregion

        #region 位置计算

        /// <summary>
        /// Cursor X in screen coordinates at the previous and current tick; a 0 in _xChangedBefore
        /// is treated as not yet captured.
        /// </summary>
        private int _xChangedBefore;
        private int _xChangedNow;

        /// <summary>
        /// Pixel offset from the thumb's left edge to the point pressed, so dragging keeps that
        /// point under the cursor.
        /// </summary>
        private int downdistance;

        #endregion

        #endregion

        #region 构造函数

        public HScrollContainer()
            : base()
        {
            #region 初始化
            rcLeftArrow = new Rectangle();
            rcRightArrow = new Rectangle();
            rcTrack = new Rectangle();
            rcThumb = new Rectangle();
            #endregion 

            #region 初始值设定
            // Theme colors are copied once at construction; Color is a value type, so later theme
            // changes do not update these fields.
            ColorTrack = ColorThemeManager.CurrentColorTheme.ColorBackGround;
            ColorThumb = ColorThemeManager.CurrentColorTheme.ColorBar;
            ColorFrame = ColorThemeManager.CurrentColorTheme.ColorBoard;
            #endregion

            #region 光标移动定时器
            // 15 ms between ticks sets how often a drag is sampled and, together with the 30-pixel
            // nudge, how fast the thumb auto-scrolls at the ends.
            _mouseMoveTimer.Interval = 15;
            _mouseMoveTimer.Tick += _mouseMoveTimer_Tick;
            #endregion 
        }

        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            // Arrow and track rectangles must be laid out first, because InitThumbRect reads
            // rcTrack and rcRightArrow.
            base.OnSizeChanged(e);
            SetBackgrondRect();
            InitThumbRect();
        }
        /// <summary>
        /// Steps one slot in either direction and moves rcThumb to match, without notifying
        /// listeners; callers check the bounds before calling.
        /// </summary>
        private void MoveToRight(bool toRight)
        {
            if (toRight)
            {
                _thumbIndex++;

                // Landing on the last slot snaps to the right edge instead of adding a step,
                // because the integer step drops remainders: a track of 166 with _moveNum 4 gives
                // a step of 27 rather than 27.67.
                if (_thumbIndex == _moveNum)
                {
                    rcThumb.X = Right - rcRightArrow.Width - rcThumb.Width;
                }
                else
                {
                    rcThumb.X += rcTrack.Width / (_moveNum + 2);
                }
            }
            else
            {
                _thumbIndex--;

                // Likewise the first slot snaps exactly against the left arrow, so accumulated
                // rounding cannot leave a gap.
                if (_thumbIndex == 0)
                {
                    rcThumb.X = Left + rcLeftArrow.Width;
                }
                else
                {
                    rcThumb.X -= rcTrack.Width / (_moveNum + 2);
                }
            }
        }
        #region 界面显示相关的方法
        public override void DrawBackground(Graphics graphics)
        {
            // Order matters: background, then track and arrows, then the thumb last so it paints
            // over the track.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            DrawBk(graphics);
            DrawThumb(graphics);
        }
        #endregion

        #region 滑块鼠标拖动滑动
        /// <summary>
        /// 移动计时器定时到
        /// 更新滑块的位置
        /// </summary>
        /// <param name="sender">计时器</param>
        /// <param name="e">事件</param>
        private void _mouseMoveTimer_Tick(object sender, EventArgs e)
        {
            // Ticks also run after arrow presses, but they do nothing unless a thumb drag is in
            // progress.
            if (isMoveThumb)
            {
                if (0 == _xChangedBefore)
                {
                    _xChangedBefore = Control.MousePosition.X;
                }
                _xChangedNow = Control.MousePosition.X;
                #region 鼠标在滑道左侧

                // No cursor movement since the last recorded position means nothing to do. The
                // end-zone branches below never update _xChangedBefore, so once the cursor has
                // moved they keep firing on every tick.
                if (_xChangedNow == _xChangedBefore)
                {
                    return;
                }
                Control pc = ParentControl;
                // Converts the container's left edge to screen coordinates through the parent so
                // it can be compared with Control.MousePosition.
                int x = pc.PointToScreen(new Point(ClientRectangle.Left, 0)).X;
                // A cursor over the left arrow zone (its height, since the arrow is square, plus 2
                // pixels) auto-scrolls left by 30 pixels per tick.
                if (_xChangedNow <= x + rcLeftArrow.Height + 2)
                {
                    #region 当滑块没有滑到最左侧
                    // Stops nudging once the thumb is within 2 pixels of the left arrow;
                    // MouseMoveMaker clamps any overshoot.
                    if (rcThumb.X > rcLeftArrow.Width + 2)
                    {
                        MouseMoveMaker(-30);
                    }
                    #endregion
                }
                #endregion
                #region 鼠标在滑道右侧
                else
                {
                    x = ParentControl.PointToScreen(new Point(ClientRectangle.Right, 0)).X;
                    // The right arrow zone mirrors the left one, nudging +30 per tick while the
                    // thumb's right edge has not passed the right arrow.
                    if (_xChangedNow >= x - rcRightArrow.Width - 2)
                    {
                        #region 当滑块没有滑到最右侧
                        if (rcThumb.X + rcThumb.Width <= rcRightArrow.X)
                        {
                            MouseMoveMaker(+30);
                        }
                        #endregion
                    }
                    #endregion

                    #region 鼠标在滑道中间部分
                    else
                    {
                        // The middle zone places the thumb absolutely: the cursor converted to
                        // local X, minus downdistance. Example: container left at screen 500,
                        // ClientRectangle.X 0, cursor at 620 and a grab 10 pixels into the thumb
                        // give X = 110.
                        MouseMoveMaker(ClientRectangle.X + this._xChangedNow - this.ParentControl.PointToScreen(new Point(ClientRectangle.Left, 0)).X - downdistance, false);
                        // Recorded only here, so later ticks skip all work until the cursor moves
                        // again.
                        _xChangedBefore = _xChangedNow;
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// Maps a pixel X to the nearest slot by rounding. Listeners get the signed slot change.
        /// Example: a track 100 wide with _moveNum 4 gives 16.67 per slot, so an x 40 pixels right
        /// of the left arrow rounds to slot 2.
        /// </summary>
        private void ChangeXIndex(int x)
        {
            int changeindex = Math.Max(0, Math.Min(_moveNum, Convert.ToInt32((x - Left - rcLeftArrow.Width) / ((double)(rcTrack.Width) / (_moveNum + 2)))));
            // The slot is kept within 0.._moveNum, so the end nudges cannot overshoot.
            if (fx != null && changeindex <= _moveNum && _thumbIndex != changeindex)
            {
                fx(true, changeindex - _thumbIndex);
            }
            // Assigned after notifying so the delta is measured from the previous slot; it is
            // assigned even when there is no listener.
            _thumbIndex = changeindex;
        }

        #endregion

        #region 鼠标事件响应 

        /// <summary>
        /// Updates the hover flags only; unlike OnMouseEnter it does not request a repaint.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            #region 针对滚动条进行鼠标计算 
            // Arrows are tested before the thumb, so where the rectangles touch, the arrow wins.
            if (rcLeftArrow.Contains(e.Location))
            {
                _isLeftArrowMouseOn = true;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if (rcRightArrow.Contains(e.Location))
            {
                _isRightArrowMouseOn = true;
                _isLeftArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if (rcThumb.Contains(e.Location))
            {
                _isThumbMouseOn = true;
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
            }
            else
            {
                _isThumbMouseOn = false;
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
            }
            #endregion 
            base.OnMouseMove(sender, e);
        }

        /// <summary>
        /// 鼠标按下响应
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">鼠标事件</param>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            #region initialize 
            // Pressed-arrow flags are cleared on every press so that only the arrow just pressed
            // draws as active.
            isLeftActive = false;
            isRightActive = false;
            #endregion

            bool isok = false;
            // A thumb press begins a drag: the grab offset and the screen cursor X are captured
            // before the timer starts, because the tick relies on both.
            if (rcThumb.Contains(e.X, e.Y))
            {
                isMoveThumb = true;

                downdistance = e.X - (rcThumb.Left);
                _xChangedBefore = Control.MousePosition.X;
                _mouseMoveTimer.Start();
            }
            else if (rcLeftArrow.Contains(e.X, e.Y))
            {
                isMoveThumb = false;
                // When not yet on slot 0, Pos = -1 steps left and notifies listeners. On slot 0
                // the thumb may still sit away from the edge, so it is snapped to the start
                // without a notification.
                if (_thumbIndex > 0)
                {
                    Pos = -1;
                    isLeftActive = true;
                    isok = true;
                    if (_thumbIndex > 0)
                    {
                        _mouseMoveTimer.Start();
                    }
                }
                else if (rcThumb.X != Left + rcLeftArrow.Width)
                {
                    SetThumbRectToStart();
                    isLeftActive = true;
                    isok = true;
                }
            }
            else if (rcRightArrow.Contains(e.X, e.Y))
            {
                isMoveThumb = false;
                // Mirror of the left arrow: one slot right while below _moveNum, otherwise a snap
                // to the end.
                if (_thumbIndex < _moveNum)
                {
                    Pos = 1;
                    isRightActive = true;
                    isok = true;
                    if (_thumbIndex < _moveNum)
                    {
                        _mouseMoveTimer.Start();
                    }
                }
                else if (rcThumb.X != Right - rcRightArrow.Width - rcThumb.Width)
                {
                    SetThumbRectToEnd();
                    isRightActive = true;
                    isok = true;
                }
            }
            else
            {
                // A press on the bare track pages one slot toward the click: past the thumb's
                // right edge steps right, more than 2 pixels left of it steps left.
                if (e.X - rcThumb.X > rcThumb.Width)
                {
                    Pos = 1;
                }
                else if (e.X - rcThumb.X < 0 - 2)
                {
                    Pos = -1;
                }
                // Track presses always request a repaint even when no step happened; thumb presses
                // leave isok false and repaint only as the drag moves.
                isok = true;
            }
            if (isok)
            {
                InvalidateRegion(this);
            }
        }
        /// <summary>
        /// Same hit-test as OnMouseMove, followed by a repaint so the hover highlight appears at
        /// once.
        /// </summary>
        public override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (rcLeftArrow.Contains(e.Location))
            {
                _isLeftArrowMouseOn = true;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if (rcRightArrow.Contains(e.Location))
            {
                _isRightArrowMouseOn = true;
                _isLeftArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if (rcThumb.Contains(e.Location))
            {
                _isThumbMouseOn = true;
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
            }
            else
            {
                _isThumbMouseOn = false;
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
            }

            InvalidateRegion(this);
        }
        /// <summary>
        /// Clears every hover flag and repaints so no highlight remains after the cursor leaves.
        /// </summary>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            _isThumbMouseOn = false;
            _isLeftArrowMouseOn = false;
            _isRightArrowMouseOn = false;
            InvalidateRegion(this);
        }
        /// <summary>
        /// 鼠标弹起响应
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">鼠标参数</param>
        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            mouseInArrowTime = 0;
            // Stopping the timer ends both the drag sampling and any end-zone auto-scroll.
            if (_mouseMoveTimer.Enabled)
            {
                _mouseMoveTimer.Stop();
            }
        }
        /// <summary>
        /// Relative form: adds distance to the thumb's current X.
        /// </summary>
        private void MouseMoveMaker(int distance)
        {
            MouseMoveMaker(distance, true);
        }
        /// <summary>
        /// Moves the thumb by distance when plus is true, or to X = distance otherwise, then clamps
        /// it between the arrows, converts the result to a slot through ChangeXIndex and repaints.
        /// A distance of 0 returns early in both forms, so an absolute target of 0 is ignored as
        /// well.
        /// </summary>
        private void MouseMoveMaker(int distance, bool plus)
        {
            if (0 == distance)
            {
                return;
            }
            if (!plus)
            {
                rcThumb.X = distance;
            }
            else
            {
                rcThumb.X += distance;
            }

            #region 对滚动条中间部分的处理

            #region 滑块位置在左边界

            // Anything within a pixel of the left arrow counts as the start; the 5-pixel bias,
            // floored at 0, pulls the rounded slot down to 0.
            if (rcThumb.X < Left + rcLeftArrow.Width + 1)
            {
                rcThumb.X = Left + rcLeftArrow.Width;
                ChangeXIndex(rcThumb.X - 5 > 0 ? rcThumb.X - 5 : 0);
            }

            #endregion

            #region 滑块位置在右边界
            else if (rcThumb.X + rcThumb.Width > rcRightArrow.X - 1)
            {
                // Passing the right arrow's left edge snaps the thumb to the end; the +5 bias
                // pushes rounding up toward _moveNum, and ChangeXIndex clamps any excess.
                rcThumb.X = Right - rcRightArrow.Width - rcThumb.Width;
                ChangeXIndex(rcThumb.X + 5);
            }
            #endregion
            else
                ChangeXIndex(rcThumb.X);
            #endregion
            // The repaint goes through the parent's InvalidateRegion with Invoke, which needs the
            // parent's window handle; any other parent type gets no repaint from here.
            if (ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
            {
                SafeDrawChart sdc = ((CtrlCommon)ParentControl).InvalidateRegion;
                ((CtrlCommon)ParentControl).Invoke(sdc, this);
            }

        }
        #endregion

        #region 画图处理
        /// <summary>
        /// 设置背景相关组件的矩形大小
        /// </summary>
        private void SetBackgrondRect()
        {
            // Arrows are squares with side Height at each end, and the track fills the gap with a
            // 1-pixel inset on every side. Example: Width 200 and Height 16 give arrows of 16,
            // track X = Left + 17, width 166 and height 14.
            rcLeftArrow.X = Left;
            rcLeftArrow.Y = Top;
            rcLeftArrow.Height = Height;
            rcLeftArrow.Width = rcLeftArrow.Height;

            rcRightArrow.Y = Top;
            rcRightArrow.Height = Height;
            rcRightArrow.Width = rcRightArrow.Height;
            rcRightArrow.X = Right - rcRightArrow.Width;

            rcTrack.Y = Top + 1;
            rcTrack.X = Left + rcLeftArrow.Width + 1;
            rcTrack.Height = Height - 2;
            rcTrack.Width = Width - rcLeftArrow.Height - rcRightArrow.Height - 2;

        }

        /// <summary>
        /// 绘制左右箭头按钮
        /// </summary>
        /// <param name="graphics">绘制板</param>
        private void DrawTriangle(Graphics graphics)
        {
            // Zero-size arrows mean no layout has run yet, so nothing is drawn.
            if (0 == rcLeftArrow.Width || 0 == rcRightArrow.Height)
            {
                return;
            }
            // Button frames and fills come first so the glyphs below paint on top of them.
            DrawNewStyle(graphics, rcLeftArrow, _isLeftArrowMouseOn);
            DrawNewStyle(graphics, rcRightArrow, _isRightArrowMouseOn);

            Point[] rightdraw = new Point[3];
            Point[] leftdraw = new Point[3];
            Point[] leftdown = new Point[2];
            Point[] rightdown = new Point[3];
            // Glyph points are small fixed offsets from each button's center, so the arrows stay
            // centered at any height.
            leftdraw[0].X = (rcLeftArrow.Left + rcLeftArrow.Width / 2) - 1 - 1;
            leftdraw[0].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2;
            leftdraw[1].X = (rcLeftArrow.Left + rcLeftArrow.Width / 2) - 1 + 1;
            leftdraw[1].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 + 2;
            leftdraw[2].X = (rcLeftArrow.Left + rcLeftArrow.Width / 2) - 1 + 1;
            leftdraw[2].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 - 2;
            leftdown[0].X = (rcLeftArrow.Left + rcLeftArrow.Width / 2) - 1 + 2;
            leftdown[0].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 + 3;
            leftdown[1].X = (rcLeftArrow.Left + rcLeftArrow.Width / 2) - 1 + 2;
            leftdown[1].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 - 1;
            rightdraw[0].X = rcRightArrow.Right - rcRightArrow.Width / 2 + 1;
            rightdraw[0].Y = rcRightArrow.Top + rcRightArrow.Width / 2 - 1;
            rightdraw[1].X = rcRightArrow.Right - rcRightArrow.Width / 2 - 1;
            rightdraw[1].Y = rcRightArrow.Top + rcRightArrow.Width / 2 + 1;
            rightdraw[2].X = rcRightArrow.Right - rcRightArrow.Width / 2 - 1;
            rightdraw[2].Y = rcRightArrow.Top + rcRightArrow.Width / 2 - 3;
            rightdown[0].X = rcRightArrow.Right - rcRightArrow.Width / 2 + 2;
            rightdown[0].Y = rcRightArrow.Top + rcRightArrow.Width / 2;
            rightdown[1].X = rcRightArrow.Right - rcRightArrow.Width / 2;
            rightdown[1].Y = rcRightArrow.Top + rcRightArrow.Width / 2;
            rightdown[2].X = rcRightArrow.Right - rcRightArrow.Width / 2;
            rightdown[2].Y = rcRightArrow.Top + rcRightArrow.Width / 2 + 2;

            if (isLeftActive)
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, leftdraw);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, leftdraw);
                graphics.DrawLine(QuoteDrawService.PenBarArrowDownColor, leftdown[0], leftdown[1]);
            }
            else
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, leftdraw);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, leftdraw);
                graphics.DrawLine(QuoteDrawService.PenBarArrowDownColor, leftdown[0], leftdown[1]);
            }
            if (isRightActive)
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowDownColor, rightdown);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowDownColor, rightdown);
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, rightdraw);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, rightdraw);
            }
            else
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowDownColor, rightdown);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowDownColor, rightdown);
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, rightdraw);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, rightdraw);
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graphics">绘画图像</param>
        private void DrawBk(Graphics graphics)
        {
            // The pen is created from the current theme on every paint and disposed once the frame
            // is drawn.
            Pen backpen = new Pen(ColorThemeManager.CurrentColorTheme.ColorBackGround);
            graphics.DrawRectangle(backpen, ClientRectangle);
            //背景画刷上的内容绘制
            graphics.FillRectangle(QuoteDrawService.BrushBarBackGroundColor, ClientRectangle);
            backpen.Dispose();


            // Arrows are drawn after the fill so the background does not cover them.
            DrawTriangle(graphics);
        }
        /// <summary>
        /// 绘制滑块
        /// </summary>
        /// <param name="graphics">绘画图像</param>
        private void DrawThumb(Graphics graphics)
        {
            // Thumbs narrower than 3 pixels or with no height are skipped.
            if (rcThumb.Width < 3 || rcThumb.Height == 0)
            {
                return;
            }

            DrawNewStyle(graphics, rcThumb, _isThumbMouseOn);

            #region 滑块上的线间距处理

            // Grip lines need more than 12 pixels: four gradient lines at x-3, x-1, x+1 and x+3
            // around the center, each with a shadow line one pixel to its right.
            if (rcThumb.Width > 12)
            {
                int x = rcThumb.X + rcThumb.Width / 2;
                bool evenThumbHeight = (rcThumb.Height % 2) == 0;
                LinearGradientBrush lgb = new LinearGradientBrush(
                    new Point(x + 3, rcThumb.Y + rcThumb.Height / 4 - 1),
                    new Point(x + 3, rcThumb.Y + rcThumb.Height - 2),
                    ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                    ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                // Lines start a quarter of the way down and run half the height, one pixel longer
                // when the height is odd: height 16 gives Y+4 and 8 pixels, height 15 gives Y+3
                // and 8 pixels.
                graphics.FillRectangle(lgb, x + 3, rcThumb.Y + rcThumb.Height / 4, 1,
                                        evenThumbHeight
                                            ? rcThumb.Height / 2
                                            : (rcThumb.Height / 2 + 1));
                lgb = new LinearGradientBrush(
                    new Point(x + 1, rcThumb.Y + rcThumb.Height / 4 - 1),
                    new Point(x + 1, rcThumb.Y + rcThumb.Height - 2),
                    ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                    ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(lgb, x + 1, rcThumb.Y + rcThumb.Height / 4, 1,
                                        evenThumbHeight
                                            ? (rcThumb.Height / 2)
                                            : (rcThumb.Height / 2 + 1));
                lgb = new LinearGradientBrush(
                    new Point(x - 1, rcThumb.Y + rcThumb.Height / 4 - 1),
                    new Point(x - 1, rcThumb.Y + rcThumb.Height - 2),
                    ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                    ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(lgb, x - 1, rcThumb.Y + rcThumb.Height / 4, 1,
                                        evenThumbHeight
                                            ? (rcThumb.Height / 2)
                                            : (rcThumb.Height / 2 + 1));
                lgb = new LinearGradientBrush(
                    new Point(x - 3, rcThumb.Y + rcThumb.Height / 4 - 1),
                    new Point(x - 3, rcThumb.Y + rcThumb.Height - 2),
                    ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                    ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(lgb, x - 3, rcThumb.Y + rcThumb.Height / 4, 1,
                                        evenThumbHeight
                                            ? (rcThumb.Height / 2)
                                            : (rcThumb.Height / 2 + 1));
                // Shadow lines start one pixel lower than the gradient lines and end 3 pixels
                // above the bottom.
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, x + 4, rcThumb.Y + rcThumb.Height / 4 + 1,
                                  x + 4, rcThumb.Y + rcThumb.Height - 3);
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, x + 2, rcThumb.Y + rcThumb.Height / 4 + 1,
                                  x + 2, rcThumb.Y + rcThumb.Height - 3);
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, x, rcThumb.Y + rcThumb.Height / 4 + 1, x,
                                  rcThumb.Y + rcThumb.Height - 3);
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, x - 2, rcThumb.Y + rcThumb.Height / 4 + 1,
                                  x - 2, rcThumb.Y + rcThumb.Height - 3);
            }

            #endregion
        }

        /// <summary>
        /// Paints a bordered, vertically graded box used for both arrow buttons and the thumb;
        /// isMouseOn selects the hover palette.
        /// </summary>
        private void DrawNewStyle(Graphics graphics, Rectangle rec, bool isMouseOn)
        {
            #region initialize

            // Width and height are reduced by 1 because DrawRectangle includes the right and
            // bottom edge pixels.
            Rectangle outside = new Rectangle(rec.X, rec.Y, rec.Width - 1, rec.Height - 1);

            #endregion

            #region draw outer frame
            graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, outside);
            #endregion
            #region draw inner of the panel
            if (isMouseOn)
            {
                // The layer 1 pixel inside the frame gets the highlight gradient. A second layer 2
                // pixels inside, drawn only when wider than 4 pixels, gets the main gradient
                // spread over the first layer's bounds.
                Rectangle second = new Rectangle(rec.X + 1, rec.Y + 1, rec.Width - 2, rec.Height - 2);
                LinearGradientBrush lgb = new LinearGradientBrush(second,
                                                             ColorThemeManager.CurrentColorTheme.
                                                                 BarHighLightMouseOnBeginColor,
                                                             ColorThemeManager.CurrentColorTheme.
                                                                 BarHighLightMouseOnEndColor,
                                                             LinearGradientMode.Vertical);
                graphics.FillRectangle(lgb, second);
                lgb.Dispose();
                if (rec.Width > 4)
                {
                    Rectangle third = new Rectangle(rec.X + 2, rec.Y + 2, rec.Width - 4, rec.Height - 4);
                    lgb = new LinearGradientBrush(second,
                                                   ColorThemeManager.CurrentColorTheme.
                                                       BarMouseOnBeginColor,
                                                   ColorThemeManager.CurrentColorTheme.
                                                       BarMouseOnEndColor,
                                                   LinearGradientMode.Vertical);
                    graphics.FillRectangle(lgb, third);
                    lgb.Dispose();
                }
            }
            else
            {
                // Same layering as the hover branch, with the normal palette.
                Rectangle second = new Rectangle(rec.X + 1, rec.Y + 1, rec.Width - 2, rec.Height - 2);
                LinearGradientBrush lgb = new LinearGradientBrush(second,
                                                             ColorThemeManager.CurrentColorTheme.
                                                                 BarHighLightBeginColor,
                                                             ColorThemeManager.CurrentColorTheme.
                                                                 BarHighLightEndColor,
                                                             LinearGradientMode.Vertical);
                graphics.FillRectangle(lgb, second);
                lgb.Dispose();
                if (rec.Width > 4)
                {
                    Rectangle third = new Rectangle(rec.X + 2, rec.Y + 2, rec.Width - 4, rec.Height - 4);
                    lgb = new LinearGradientBrush(second,
                                                ColorThemeManager.CurrentColorTheme.
                                                    BarBeginColor,
                                                ColorThemeManager.CurrentColorTheme.
                                                    BarEndColor,
                                                LinearGradientMode.Vertical);
                    graphics.FillRectangle(lgb, third);
                    lgb.Dispose();
                }
            }
            #endregion
        }


        #endregion

        #region 滑块操作部分
        /// <summary>
        /// 移动滑块到最左侧
        /// </summary>
        /// <returns>是否移动到最左侧</returns>
        public bool SetThumbRectToStart()
        {
            // Resets both the slot and the pixel position; returns false if the thumb was already
            // at the left edge.
            int changedIndex = Left + rcLeftArrow.Width;
            if (rcThumb.X != changedIndex)
            {
                _thumbIndex = 0;
                rcThumb.X = changedIndex;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 移动滑块到最右侧
        /// </summary>
        /// <returns>是否移动到最右侧</returns>
        public bool SetThumbRectToEnd()
        {
            // Only rcThumb.X changes here; _thumbIndex keeps its value.
            int changedIndex = ClientRectangle.Right - rcRightArrow.Width - rcThumb.Width;
            if (rcThumb.X != changedIndex)
            {
                rcThumb.X = changedIndex;
                return true;
            }
            return false;
        }
        #endregion

        #region 显示数据计算
        private void InitThumbRect()
        {
            // An index outside 0.._moveNum leaves X where it was, and only the size is recomputed.
            if (_thumbIndex <= _moveNum && _thumbIndex >= 0)
            {
                // Multiplying before dividing keeps precision: track 166, _moveNum 4 and slot 3
                // give 498 / 6 = 83 pixels past the left arrow.
                rcThumb.X = Left + rcLeftArrow.Width + _thumbIndex * rcTrack.Width / (_moveNum + 2);
            }
            SetRcThumbWidth();
            rcThumb.Height = Height;
            rcThumb.Y = Top;
        }

        /// <summary>
        /// The thumb is two slot widths less 2 pixels. On the last slot, or when it would reach the
        /// right arrow, it stretches to the right arrow instead. Example: track 166 and _moveNum 4
        /// give 332 / 6 - 2 = 53; with _moveNum 0 the thumb fills the whole gap between the arrows.
        /// </summary>
        private void SetRcThumbWidth()
        {
            int thumbWidth = (rcTrack.Width) * 2 / (_moveNum + 2) - 2;
            if (_moveNum > _thumbIndex && rcThumb.X + thumbWidth < rcRightArrow.X)
            {
                rcThumb.Width = thumbWidth;
            }
            else
            {
                rcThumb.Width = rcRightArrow.X - rcThumb.X;
            }
        }

        /// <summary>
        /// Sets the number of steps and re-places the thumb. _thumbIndex is not clamped here, so it
        /// keeps its old slot when the count changes.
        /// </summary>
        public void SetScrollData(int numMove)
        {
            _moveNum = numMove;
            InitThumbRect();
        }
        #endregion

        public override void Dispose()
        {
            // Listeners are dropped first so nothing is notified during teardown; the timer is
            // stopped and unhooked before it is disposed.
            fx = null;
            if (_mouseMoveTimer.Enabled)
            {
                _mouseMoveTimer.Stop();
            }
            _mouseMoveTimer.Tick -= new EventHandler(_mouseMoveTimer_Tick);
            _mouseMoveTimer.Dispose();
            base.Dispose();
        }
        /// <summary>
        /// The bool is true for Pos steps to the right and for all drag changes, and false for Pos
        /// steps to the left; the int is -1 for Pos steps and the signed slot change for drags.
        /// </summary>
        public delegate void PositionChangedHandle(bool isLeft, int index);
    }
}
