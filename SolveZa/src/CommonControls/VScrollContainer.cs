/*
 * Lays out, paints and drives a vertical scroll bar made of an up arrow, a track, a thumb and a
 * down arrow. SetScrollData supplies page size and total, and SetThumbRect turns them and Position
 * into the thumb's pixel length and top. It also sets MaxPos to total minus page size. Position is
 * clamped to 0..MaxPos and raises PositionChanged only on a real change. Arrow, track and wheel
 * clicks step Position directly, while a thumb press or an arrow hold starts a 15 ms timer that
 * follows the pointer or repeats the step until mouse-up. Layout must run before the thumb math
 * means anything, because the thumb depends on the track height, which depends on the arrow size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SolveZa.Base;
using LorreNor;

namespace SolveZa.CommonControls
{

    /// <summary>
    /// All rectangles are built from Left, Top, Width, Height and ClientRectangle rather than from
    /// a zero origin, so the arrows, track and thumb sit in the same coordinates as the control's
    /// own bounds.
    /// </summary>
    public class VScrollContainer : QuoteControlBase
    {
        #region .制

        /// <summary>
        /// Signature of PositionChanged; pos is the new scroll unit, in the range 0..MaxPos.
        /// </summary>
        public delegate void PositionChangedHandle(int pos);

        /// <summary>
        /// Matches MouseMoveMaker(int, bool) so the drag timer can run it through the parent's
        /// Invoke; with plus false, distance is an absolute thumb top, and with plus true it is an
        /// offset added to the current thumb top.
        /// </summary>
        public delegate void SafeMouseMoveMaker(int distance, bool plus);//安全地拖动指针的委托类型

        /// <summary>
        /// Arrow, track and thumb rectangles, recomputed by SetArrowTriangle, SetBackgrondRect and
        /// SetThumbRect.
        /// </summary>
        private Rectangle rcUpArrow;
        private Rectangle rcDownArrow;
        private Rectangle rcTrack;
        private Rectangle rcThumb;

        /// <summary>
        /// lenThumb and yThumb are the thumb's pixel length and top; minPos is never assigned in
        /// this class, so it stays 0; maxPos is recomputed only in SetThumbRect.
        /// </summary>
        private int lenThumb, yThumb, minPos, maxPos, lastPos;

        /// <summary>
        /// Tell the timer which arrow to auto-repeat; they are set by an arrow press or the wheel
        /// and cleared at the next press or wheel event, not at mouse-up.
        /// </summary>
        private bool isUpActive, isDownActive;
        private bool isSetSize = true;
        private int MouseXBegin, MouseYBegin;
        /// <summary>
        /// Chooses the timer's mode: true follows the pointer to drag the thumb, false repeats the
        /// active arrow.
        /// </summary>
        private bool isMoveThumb = false;
        /// <summary>
        /// Hover flags that pick the hover gradient in DrawNewStyle; the mouse handlers keep at
        /// most one of them true.
        /// </summary>
        private bool _isUpArrowMouseOn, _isDownArrowMouseOn, _isThumbMouseOn;

        /// <summary>
        /// _position is in scroll units, not pixels; after SetScrollData, _total is never smaller
        /// than _pageSize.
        /// </summary>
        private int _position, _total, _pageSize;
        private Timer _mouseMoveTimer = new Timer();
        /// <summary>
        /// Last screen Y the drag timer acted on; 0 is treated as "not yet read" and is replaced by
        /// the current pointer Y.
        /// </summary>
        private int _yChangedBefore;
        private int _yChangedNow;
        /// <summary>
        /// Added to every thumb length and removed from the track span used for mapping, so the
        /// thumb is at least 15 px whenever the track is taller than 15 px.
        /// </summary>
        private int leastLength = 15;        //滚动槽的最小长度
        /// <summary>
        /// Timer ticks since an arrow press; auto-repeat starts once it reaches 10.
        /// </summary>
        private int mouseInArrowTime;        //上下箭头的鼠标的按下时间
        /// <summary>
        /// Offset from the thumb top to the point where the thumb was grabbed, kept so the thumb
        /// does not jump under the pointer while dragging.
        /// </summary>
        private int downdistance;            //鼠标是拖到滚动条块的distance
        private Color _colorTrack;
        private Color _colorThumb;
        private Color _colorFrame;
        private int _step;

        #endregion

        #region .性

        public Color ColorTrack
        {
            set { _colorTrack = value; }
            get { return _colorTrack; }
        }

        public Color ColorThumb
        {
            set { _colorThumb = value; }
            get { return _colorThumb; }
        }
        public Color ColorFrame
        {
            set { _colorFrame = value; }
            get { return _colorFrame; }
        }

        /// <summary>
        /// Setting clamps to minPos..maxPos. Example: with maxPos 80, setting 95 stores 80,
        /// repositions the thumb and raises PositionChanged(80), unless the position was already
        /// 80. Before SetScrollData has run, maxPos is 0, so every value clamps to 0.
        /// </summary>
        public int Position
        {
            get { return _position; }
            set
            {
                if(value > maxPos)
                {
                    value = maxPos;
                }
                else if(value < minPos)
                {
                    value = minPos;
                }
                // Only a real change updates the thumb and fires the event, so repeated clicks at
                // a limit raise nothing.
                if(_position != value && value <= maxPos && value >= minPos)
                {
                    _position = value;
                    SetThumbRect();
                    if(PositionChanged != null)
                    {
                        PositionChanged(_position);
                    }
                }
            }
        }

        /// <summary>
        /// 拖动一个单元，向左或向下滑动。移动箭头一次所走动的单元个数。
        /// </summary>
        public int Step
        {
            set { _step = value; }
            get { return _step; }
        }

        /// <summary>
        /// Equals _total - _pageSize as of the last SetThumbRect run that had a nonzero page size
        /// and total.
        /// </summary>
        public int MaxPos
        {
            get { return maxPos; }
        }

        public event PositionChangedHandle PositionChanged;
        #endregion

        #region .构造



        /// <summary>
        /// Takes its colours from the current theme, sets a step of one unit per arrow click and
        /// prepares the 15 ms timer used for dragging and arrow repeat.
        /// </summary>
        public VScrollContainer()
            : base()
        {
            rcUpArrow = new Rectangle();          //上下箭头按钮位置
            rcDownArrow = new Rectangle();

            rcTrack = new Rectangle();            //滚动槽位置
            rcThumb = new Rectangle();            //滚动条块的位置
            ColorTrack = ColorThemeManager.CurrentColorTheme.ColorBackGround;
            ColorThumb = ColorThemeManager.CurrentColorTheme.ColorBar;
            ColorFrame = ColorThemeManager.CurrentColorTheme.ColorBoard;
            Step = 1;     //默认滚动一个单元
            _mouseMoveTimer.Interval = 15;
            _mouseMoveTimer.Tick += new EventHandler(_mouseMoveTimer_Tick);
        }

        #endregion

        #region .绘制
        /// <summary>
        /// The order matters: arrow sizes feed the track height, and the track height feeds the
        /// thumb length and offset.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetArrowTriangle();    //设置箭头矩形
            SetBackgrondRect();    //设置矩形
            SetThumbRect();        //设置滚动块矩形
        }

        /// <summary>
        /// A page larger than the total is stored with the total raised to the page size, so MaxPos
        /// becomes 0. Example: page 30 with total 10 gives _total 30, which leaves nothing to
        /// scroll.
        /// </summary>
        public void SetScrollData(int pageSiza, int total)
        {
            _pageSize = pageSiza;
            if(pageSiza > total)
            {
                _total = pageSiza;
            }
            else
            {
                _total = total;
            }
            // Recomputes the thumb and MaxPos but does not clamp _position, so a Position beyond
            // the new MaxPos stays until it is next set.
            SetThumbRect();
        }

        /// <summary>
        /// Paints from back to front, with the slightly oversized fill first and the thumb last so
        /// that it lies over the track.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
            DrawBk(graphics);
            DrawTriangle(graphics);
            DrawThumb(graphics);
        }
        #endregion

        // 定时器
        private void _mouseMoveTimer_Tick(object sender, EventArgs e)
        {
            // Drag mode. The timer polls the screen pointer instead of relying on mouse-move
            // events, so the drag keeps going while the pointer is outside the control.
            if(isMoveThumb)
            {
                if(_yChangedBefore == 0)
                {
                    _yChangedBefore = Control.MousePosition.Y;
                }
                _yChangedNow = Control.MousePosition.Y;
                // No vertical movement since the last tick, so there is nothing to recompute or
                // repaint.
                if(_yChangedNow == _yChangedBefore)
                {
                    return;
                }
                // Screen Y of the control's top, obtained through the parent's PointToScreen; a
                // pointer above it plus one arrow height counts as pushing past the top.
                int top = this.ParentControl.PointToScreen(new Point(0, this.ClientRectangle.Top)).Y;
                if(_yChangedNow < top + this.rcUpArrow.Height)//上边界了
                {
                    if(rcThumb.Y > rcUpArrow.Bottom)
                    {
                        // Past the top edge, each 15 ms tick scrolls 4 units toward minPos.
                        // Example: Position 10 goes to 6, then 2, then 0.
                        int tmp = Position - 4;
                        if(tmp < minPos)
                        {
                            tmp = minPos;
                        }
                        Position = tmp;
                        // Pins the thumb flush under the up arrow once the minimum is reached,
                        // because pixel rounding in SetThumbRect may leave it short.
                        if(Position == minPos && rcThumb.Y != rcUpArrow.Bottom)
                        {
                            rcThumb.Y = rcUpArrow.Bottom;
                        }
                    }
                    // A CtrlCommon parent repaints only this control's region through its
                    // InvalidateRegion; any other UserControl parent is fully invalidated.
                    if(ParentControl is CtrlCommon)
                    {
                        SafeDrawChart tmpDraw = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                        ((CtrlCommon)ParentControl).Invoke(tmpDraw, new object[] { this });
                        return;
                    }
                    if(ParentControl is UserControl)
                    {
                        ParentControl.Invalidate();
                    }

                    return;
                }
                int bottom = this.ParentControl.PointToScreen(new Point(0, this.ClientRectangle.Bottom)).Y;
                // Mirror of the top-edge case: past the bottom, each tick adds 4 units and pins
                // the thumb against the down arrow once maxPos is reached.
                if(_yChangedNow > bottom - this.rcDownArrow.Height)//下边界了
                {
                    if(rcThumb.Y + rcThumb.Height <= rcDownArrow.Y)
                    {
                        int tmp = Position + 4;
                        if(tmp > maxPos)
                        {
                            tmp = maxPos;
                        }
                        Position = tmp;
                        if(Position == maxPos && rcThumb.Y != rcDownArrow.Top - lenThumb)
                        {
                            rcThumb.Y = rcDownArrow.Top - lenThumb;
                        }
                    }
                    if(ParentControl is CtrlCommon)
                    {
                        SafeDrawChart tmpDraw = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                        ((CtrlCommon)ParentControl).Invoke(tmpDraw, new object[] { this });
                        return;
                    }
                    if(ParentControl is UserControl)
                    {
                        ParentControl.Invalidate();
                    }
                    return;
                }

                // Converts the pointer's screen Y into the parent's coordinates and subtracts the
                // grab offset to get the new absolute thumb top. Example: ClientRectangle.Y 50
                // maps to screen 350, the pointer is at screen 400 and downdistance is 5, so the
                // thumb top becomes 50 + 400 - 350 - 5 = 95.
                SafeMouseMoveMaker mover = new SafeMouseMoveMaker(MouseMoveMaker);
                ParentControl.Invoke(mover, new object[] { ClientRectangle.Y + _yChangedNow - //新ClientRectangle.Y + 当前点点击下来的
                    ParentControl.PointToScreen(new Point(0, ClientRectangle.Top)).Y - //父窗口新ClientRectangle.Y 减去父窗口当前的ClientRectangle.Y
                    downdistance    //当前距离
                    , false });

                // Remember this Y so the next tick skips work unless the pointer has moved.
                _yChangedBefore = _yChangedNow;
            }
            else
            {
                // Arrow-hold mode. The first step was already taken in OnMouseDown; the next 9
                // ticks (about 135 ms) only count, and then every tick repeats one Step.
                mouseInArrowTime++;
                if(mouseInArrowTime >= 10)
                {
                    if(isUpActive)
                    {
                        if(Position == minPos)
                        {
                            return;
                        }
                        int tmp = Position - Step;
                        if(tmp < minPos)
                        {
                            tmp = minPos;
                        }
                        Position = tmp;
                        InvalidateRegion(this);
                    }
                    else if(isDownActive)
                    {
                        if(Position == maxPos)
                        {
                            return;
                        }
                        int tmp = Position + Step;
                        if(tmp > maxPos)
                        {
                            tmp = maxPos;
                        }
                        Position = tmp;
                        InvalidateRegion(this);
                    }
                    // Folds the counter back to 10 so it keeps counting within a small range while
                    // still staying in the repeating state.
                    if(mouseInArrowTime > 100)
                    {
                        mouseInArrowTime = 10;  //防止超界
                    }
                }
            }
        }

        #region .临时函数

        private void MouseMoveMaker(int distance)
        {
            MouseMoveMaker(distance, true);
        }

        /// <summary>
        /// Maps a thumb pixel top back to a scroll position. Beyond either end of the track, the
        /// position and the thumb snap to that limit. In between, the thumb follows the pixel value
        /// exactly while the position is derived from it. It then asks a CtrlCommon parent to
        /// repaint this control.
        /// </summary>
        private void MouseMoveMaker(int distance, bool plus)//很重要啊，容易引起效率低下的代码全靠这个函数！
        {
            // Zero means no change in relative mode; in absolute mode, a thumb top of 0 is ignored
            // as well.
            if(distance == 0)
            {
                return;
            }
            if(!plus)
            {
                yThumb = distance;
            }
            else
            {
                yThumb += distance;
            }
            lastPos = Position;
            // Snapping goes through the Position setter, so the event and SetThumbRect run at the
            // limits.
            if(yThumb < rcTrack.Top)
            {
                Position = minPos;
                if(rcThumb.Y != rcUpArrow.Bottom)
                {
                    rcThumb.Y = rcUpArrow.Bottom;
                }
            }
            else if(yThumb > (rcTrack.Bottom - rcThumb.Height))
            {
                Position = maxPos;
                if(rcThumb.Y != rcDownArrow.Top - lenThumb)
                {
                    rcThumb.Y = rcDownArrow.Top - lenThumb;
                }
            }
            else
            {
                // Mid-track, the thumb is placed directly at yThumb rather than through
                // SetThumbRect, so it tracks the pointer pixel for pixel.
                rcThumb.X = Left;
                rcThumb.Y = yThumb;
                rcThumb.Width = Width;
                rcThumb.Height = lenThumb;
                // Inverse of the mapping in SetThumbRect. Example: track height 100, total 100 and
                // the thumb 34 px below the up arrow give 34 * 100 / 85 = 40.
                int ypos = Convert.ToInt32((yThumb - (Top + rcUpArrow.Height)) * _total / (rcTrack.Height - leastLength));
                if(ypos >= maxPos)
                {
                    ypos = maxPos;
                    rcThumb.Y = rcDownArrow.Top - lenThumb;
                }
                if(ypos < minPos)
                {
                    ypos = minPos;
                    rcThumb.Y = rcUpArrow.Bottom;
                }
                // The event fires before _position is assigned, so a handler reading Position at
                // that moment still sees the old value.
                if(ypos != _position && PositionChanged != null)
                {
                    PositionChanged(ypos);
                }
                _position = ypos;
            }
            if(ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
            {
                SafeDrawChart tmpDraw = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ((CtrlCommon)ParentControl).Invoke(tmpDraw, new object[] { this });
            }
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseEnter(MouseEventArgs e)
        {
            // Hit-tests the parts in order thumb, up arrow, down arrow, so one hover flag at most
            // is set; the repaint shows the hover gradient at once.
            if(rcThumb.Contains(e.Location))
            {
                _isThumbMouseOn = true;
                _isDownArrowMouseOn = false;
                _isUpArrowMouseOn = false;
            }
            else if(rcUpArrow.Contains(e.Location))
            {
                _isUpArrowMouseOn = true;
                _isDownArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if(rcDownArrow.Contains(e.Location))
            {
                _isDownArrowMouseOn = true;
                _isThumbMouseOn = false;
                _isUpArrowMouseOn = false;
            }
            else
            {
                _isDownArrowMouseOn = false;
                _isUpArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            base.OnMouseEnter(e);
            InvalidateRegion(this);
        }

        /// <summary>
        /// 鼠标移出
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Leaving the control clears every hover highlight.
            _isDownArrowMouseOn = false;
            _isThumbMouseOn = false;
            _isUpArrowMouseOn = false;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        /// <summary>
        /// Same hit test as OnMouseEnter, rerun on every move; each move requests a repaint, even
        /// when no flag changed.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            if(rcThumb.Contains(e.Location))
            {
                _isThumbMouseOn = true;
                _isDownArrowMouseOn = false;
                _isUpArrowMouseOn = false;
            }
            else if(rcUpArrow.Contains(e.Location))
            {
                _isUpArrowMouseOn = true;
                _isDownArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if(rcDownArrow.Contains(e.Location))
            {
                _isDownArrowMouseOn = true;
                _isThumbMouseOn = false;
                _isUpArrowMouseOn = false;
            }
            else
            {
                _isDownArrowMouseOn = false;
                _isUpArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            base.OnMouseMove(sender, e);
            InvalidateRegion(this);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Arrow-repeat state from an earlier press or wheel event is cleared before deciding
            // what this press hits.
            isUpActive = false;
            isDownActive = false;
            bool invalidation = false;
            // A thumb press records the grab offset and the starting screen Y, then starts the
            // timer in drag mode; Position changes only as the pointer moves.
            if(rcThumb.Contains(e.X, e.Y))
            {
                MouseXBegin = e.X;                  //记下当前坐标，下次计算滚动条块的位置时，要计算这些数据
                MouseYBegin = e.Y;
                downdistance = e.Y - rcThumb.Top;   //下滚动条
                _yChangedBefore = System.Windows.Forms.Control.MousePosition.Y;
                isMoveThumb = true;
                _mouseMoveTimer.Start();           //开启时钟
            }
            else if(rcUpArrow.Contains(e.X, e.Y))
            {
                isMoveThumb = false;
                // At the minimum, the press does nothing and the timer is not started, so holding
                // the up arrow at the top never auto-repeats.
                if(Position > minPos)
                {
                    int tmp = Position - Step;
                    if(tmp < minPos)
                    {
                        tmp = minPos;
                    }
                    Position = tmp;
                    isUpActive = true;
                    invalidation = true;
                    _mouseMoveTimer.Start();
                }
            }
            else if(rcDownArrow.Contains(e.X, e.Y))
            {
                isMoveThumb = false;
                if(Position < maxPos)
                {
                    int tmp = Position + Step;
                    if(tmp > maxPos)
                    {
                        tmp = maxPos;
                    }
                    Position = tmp;
                    isDownActive = true;
                    invalidation = true;
                    _mouseMoveTimer.Start();
                }
            }
            else                             //处理页滚动功能
            {
                // The track areas above (rcLeftPage) and below (rcRightPage) the thumb page by
                // _pageSize. These clicks do not start the timer, so holding there does not
                // repeat.
                Rectangle rcLeftPage = new Rectangle(rcTrack.Left, rcTrack.Top, rcTrack.Width, rcThumb.Top - rcTrack.Top);
                Rectangle rcRightPage = new Rectangle(rcTrack.Left, rcThumb.Bottom, rcTrack.Width, rcTrack.Bottom - rcThumb.Bottom);

                if(rcLeftPage.Contains(e.X, e.Y))
                {
                    // Example: Position 40 with page 20 goes to 20, and Position 10 goes to -10,
                    // which is clamped to minPos 0.
                    int tmp = Position - _pageSize;
                    if(tmp > maxPos)
                    {
                        tmp = maxPos;
                    }
                    if(tmp < minPos)
                    {
                        tmp = minPos;
                    }
                    Position = tmp;
                    invalidation = true;
                }
                else if(rcRightPage.Contains(e.X, e.Y))
                {
                    int tmp = Position + _pageSize;
                    if(tmp > maxPos)
                    {
                        tmp = maxPos;
                    }
                    if(tmp < minPos)
                    {
                        tmp = minPos;
                    }
                    Position = tmp;
                    invalidation = true;
                }
            }
            if(invalidation)
            {
                InvalidateRegion(this);
            }
        }

        /// <summary>
        /// A positive Delta scrolls up by Step and anything else scrolls down; it always returns
        /// true, including at a limit where nothing moves.
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            isUpActive = false;
            isDownActive = false;
            if(e.Delta > 0)
            {
                if(Position > minPos)
                {
                    int tmp = Position - Step;
                    if(tmp < minPos)
                    {
                        tmp = minPos;
                    }
                    Position = tmp;
                    isUpActive = true;

                    InvalidateRegion(this);
                }
            }
            else
            {
                if(Position < maxPos)
                {
                    int tmp = Position + Step;
                    if(tmp > maxPos)
                    {
                        tmp = maxPos;
                    }
                    Position = tmp;
                    isDownActive = true;
                    InvalidateRegion(this);
                }
            }
            return true;
        }
        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Ends both timer modes and resets the arrow-hold count, so the next arrow press waits
            // the full delay before repeating.
            isSetSize = true;
            mouseInArrowTime = 0;
            _mouseMoveTimer.Stop();
        }
        //设置滚动条当前位置
        public void SetPostion(int position)
        {
            // Writes the position without clamping and without raising PositionChanged, so code
            // that calls it from its own PositionChanged handler is not called again.
            _position = position;
            SetThumbRect();
        }
        #endregion

        #region .绘制函数
        //设置滚动槽需要的区域矩形
        private void SetBackgrondRect()
        {
            // The track fills the height between the two arrows. Example: Height 200 with 16 px
            // arrows gives a 168 px track starting 16 px below Top.
            rcTrack.X = Left;
            rcTrack.Y = Top + rcUpArrow.Height;
            rcTrack.Width = Width;
            rcTrack.Height = Height - rcUpArrow.Height - rcDownArrow.Height;
        }

        //设置上下箭头需要的区域矩形		
        private void SetArrowTriangle()
        {
            // Each arrow is a square whose side is the control's width, placed at the top and at
            // the bottom.
            rcUpArrow.X = Left;
            rcUpArrow.Y = Top;
            rcUpArrow.Width = Width;                //宽度始终与矩形同
            rcUpArrow.Height = rcUpArrow.Width;     //矩形始终是正方形
            //记录下方箭头矩形的信息
            rcDownArrow.X = Left;
            rcDownArrow.Width = Width;
            rcDownArrow.Height = rcDownArrow.Width; //确保矩形箭头方向按钮也是正方形。不需要横向根据上方的高度
            rcDownArrow.Y = Bottom - rcDownArrow.Height;
        }

        //设置滚动块所需要的区块矩形
        private void SetThumbRect()
        {
            // With no total, the thumb fills the whole track and maxPos is left as it was.
            if(_total == 0)
            {
                yThumb = Top + rcUpArrow.Height;                //滚动条块的y坐标转移到上方按钮的下方
                lenThumb = rcTrack.Height; //滚动槽的高度      //滚动条块的长度等于总长度
            }
            else if(_pageSize != 0 && _total != 0)
            {
                // Keeps the page-to-total ratio at most 1, so the thumb never outgrows the track.
                if(_pageSize > _total)
                {
                    _pageSize = _total;
                }
                // Example: track 100, page 20 and total 100 give (100 - 15) * 20 / 100 + 15 = 32
                // px. A track of 15 px or less gives a zero-length thumb.
                lenThumb = rcTrack.Height - leastLength > 0 ? (rcTrack.Height - leastLength) * _pageSize / _total + leastLength : 0; //赋值滚动条块的长度（长度的比例等于页显示个数和总显示个数的比例）
                // Example: Position 40 with the same numbers puts the thumb 40 * 85 / 100 = 34 px
                // below the up arrow. When the track is too short, yThumb keeps its earlier value.
                yThumb = rcTrack.Height - leastLength > 0 ? Top + rcUpArrow.Height + Position * (rcTrack.Height - leastLength) / _total : yThumb;  //滚动条块的y坐标（坐标的比例等于等于当前位置和总长度的比例）

                if(yThumb < rcTrack.Top)
                {
                    yThumb = rcTrack.Top;
                }
                maxPos = _total - _pageSize;
                // Pins the thumb against the down arrow when rounding would push it past the
                // arrow, or when Position sits at a nonzero maximum, so the thumb always reaches
                // the end at the last page.
                if(yThumb > ClientRectangle.Bottom - rcDownArrow.Height - lenThumb || (Position == maxPos && maxPos != 0)) //如果开始底下，则赋值底下的数据   //不能用Rc的Height，因为滚动条目的位置正在拖动中
                {
                    yThumb = ClientRectangle.Bottom - rcDownArrow.Height - lenThumb;
                }

                //重新赋值，在这可以取消值超出的问题
                maxPos = _total - _pageSize;
            }
            // Commits the computed top and length into the rectangle that hit tests and painting
            // use.
            rcThumb.X = Left;               //矩形的左边界等于滚动槽的左边界
            rcThumb.Y = yThumb;             //矩形上边界
            rcThumb.Width = Width;          //矩形宽度等于滚动槽的宽度
            rcThumb.Height = lenThumb;      //矩形的高度等于滚动槽的高度
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        private void DrawBk(Graphics graphics)
        {
            // Outlines and then fills the whole client area; the pen is disposed here because it
            // is created on each call.
            Pen ColorPen = new Pen(ColorThemeManager.CurrentColorTheme.ColorBackGround);
            graphics.DrawRectangle(ColorPen, ClientRectangle);
            graphics.FillRectangle(QuoteDrawService.BrushBarBackGroundColor, ClientRectangle);
            ColorPen.Dispose();
        }

        /// <summary>
        /// //绘制上下箭头及其背景
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawTriangle(Graphics graphics)
        {
            // Skips arrow drawing until layout has given the arrows a size.
            if(rcUpArrow.Width == 0 || rcDownArrow.Height == 0)
            {
                return;
            }
            //绘制背景
            DrawNewStyle(graphics, rcUpArrow, _isUpArrowMouseOn);
            DrawNewStyle(graphics, rcDownArrow, _isDownArrowMouseOn);

            //准备点定义向上箭头
            Point[] pt1 = new Point[3];
            // Coordinates are offsets from each arrow's centre. Example: a 16 px up arrow at Top 0
            // gives a triangle (8,7), (6,9), (10,9) and a line from (7,10) to (11,10).
            Point[] ptTop = new Point[3];
            Point[] ptTopLine = new Point[2];
            //准备点定义向下箭头
            Point[] pt2 = new Point[3];
            Point[] ptDown = new Point[3];

            //光朝向上箭头的顶点
            ptTop[0].X = rcUpArrow.Left + rcUpArrow.Width / 2;
            ptTop[0].Y = rcUpArrow.Top + rcUpArrow.Width / 2 - 1;
            ptTop[1].X = rcUpArrow.Left + rcUpArrow.Width / 2 - 2;
            ptTop[1].Y = rcUpArrow.Top + rcUpArrow.Width / 2 + 1;
            ptTop[2].X = rcUpArrow.Left + rcUpArrow.Width / 2 + 2;
            ptTop[2].Y = rcUpArrow.Top + rcUpArrow.Width / 2 + 1;
            //绘制向上时，底边线的坐标
            ptTopLine[0].X = rcUpArrow.Left + rcUpArrow.Width / 2 - 1;
            ptTopLine[0].Y = rcUpArrow.Top + rcUpArrow.Width / 2 + 2;
            ptTopLine[1].X = rcUpArrow.Left + rcUpArrow.Width / 2 + 3;
            ptTopLine[1].Y = rcUpArrow.Top + rcUpArrow.Width / 2 + 2;

            //光朝向下箭头的顶点
            pt1[0].X = rcDownArrow.Left + rcDownArrow.Width / 2;
            // The down arrow's triangle has its apex below its base, measured up from the arrow's
            // bottom edge.
            pt1[0].Y = rcDownArrow.Bottom - rcDownArrow.Width / 2 + 1;
            pt1[1].X = rcDownArrow.Left + rcDownArrow.Width / 2 - 2;
            pt1[1].Y = rcDownArrow.Bottom - rcDownArrow.Width / 2 - 1;
            pt1[2].X = rcDownArrow.Left + rcDownArrow.Width / 2 + 2;
            pt1[2].Y = rcDownArrow.Bottom - rcDownArrow.Width / 2 - 1;
            //绘制向下时，顶边线的坐标
            ptDown[0].X = rcDownArrow.Left + rcDownArrow.Width / 2;
            ptDown[0].Y = rcDownArrow.Bottom - rcDownArrow.Width / 2 + 2;
            ptDown[1].X = rcDownArrow.Left + rcDownArrow.Width / 2;
            ptDown[1].Y = rcDownArrow.Bottom - rcDownArrow.Width / 2;
            ptDown[2].X = rcDownArrow.Left + rcDownArrow.Width / 2 - 1 + 3;
            ptDown[2].Y = rcDownArrow.Bottom - rcDownArrow.Width / 2;
            // Both branches draw the same shapes with the same brushes, so the active state does
            // not change how the arrows look.
            if(isUpActive)
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, ptTop);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, ptTop);
                graphics.DrawLine(QuoteDrawService.PenBarArrowDownColor, ptTopLine[0], ptTopLine[1]);
            }
            else
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, ptTop);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, ptTop);
                graphics.DrawLine(QuoteDrawService.PenBarArrowDownColor, ptTopLine[0], ptTopLine[1]);
            }
            if(isDownActive)
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowDownColor, ptDown);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowDownColor, ptDown);
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, pt1);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, pt1);
            }
            else
            {

                graphics.FillPolygon(QuoteDrawService.BrushBarArrowDownColor, ptDown);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowDownColor, ptDown);
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, pt1);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, pt1);
            }
        }

        //绘制滚动槽和按钮的效果
        private void DrawNewStyle(Graphics graphics, Rectangle rec, bool isMouseOn)
        {
            // The border is inset one pixel so it stays inside rec. The outer gradient fills 1 px
            // inside it, and an inner gradient fills 2 px inside when the part is taller than 5
            // px. Hover colours replace the normal ones when isMouseOn is true.
            Rectangle rcBound = new Rectangle(rec.X, rec.Y, rec.Width - 1, rec.Height - 1);
            graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, rcBound);

            if(isMouseOn)
            {
                Rectangle tmpRec1 = new Rectangle(rec.X + 1, rec.Y + 1, rec.Width - 2, rec.Height - 2);
                LinearGradientBrush gdLight = new LinearGradientBrush(tmpRec1,
                ColorThemeManager.CurrentColorTheme.BarHighLightMouseOnBeginColor,
                ColorThemeManager.CurrentColorTheme.BarHighLightMouseOnEndColor,
                LinearGradientMode.Horizontal);
                graphics.FillRectangle(gdLight, tmpRec1);
                gdLight.Dispose();

                if(rec.Height > 5)
                {
                    Rectangle tmpRec2 = new Rectangle(rec.X + 2, rec.Y + 2, rec.Width - 4, rec.Height - 4);
                    // The inner brush is built on the outer rectangle's bounds, so its gradient
                    // spans the wider area even though it fills only the inner one.
                    LinearGradientBrush gdDeep = new LinearGradientBrush(tmpRec1,
                     ColorThemeManager.CurrentColorTheme.BarMouseOnBeginColor,
                    ColorThemeManager.CurrentColorTheme.BarMouseOnEndColor,
                    LinearGradientMode.Horizontal);
                    graphics.FillRectangle(gdDeep, tmpRec2);
                    gdDeep.Dispose();
                }
            }
            else
            {
                Rectangle tmpRec1 = new Rectangle(rec.X + 1, rec.Y + 1, rec.Width - 2, rec.Height - 2);
                LinearGradientBrush gdLight = new LinearGradientBrush(tmpRec1,
                ColorThemeManager.CurrentColorTheme.BarHighLightBeginColor,
                ColorThemeManager.CurrentColorTheme.BarHighLightEndColor,
                LinearGradientMode.Horizontal);
                graphics.FillRectangle(gdLight, tmpRec1);
                gdLight.Dispose();

                if(rec.Height > 5)
                {
                    Rectangle tmpRec2 = new Rectangle(rec.X + 2, rec.Y + 2, rec.Width - 4, rec.Height - 4);
                    LinearGradientBrush gdDeep = new LinearGradientBrush(tmpRec1,
                        ColorThemeManager.CurrentColorTheme.BarBeginColor,
                        ColorThemeManager.CurrentColorTheme.BarEndColor,
                        LinearGradientMode.Horizontal);
                    graphics.FillRectangle(gdDeep, tmpRec2);
                    gdDeep.Dispose();

                }
            }
        }

        //绘制滚动条的效果
        private void DrawThumb(Graphics graphics)
        {
            // Too thin or not yet laid out to paint.
            if(rcThumb.Width == 0 || rcThumb.Height < 3)
            {
                return;
            }
            DrawNewStyle(graphics, rcThumb, _isThumbMouseOn);

            if(rcThumb.Height > 12)
            {
                // Grip lines are drawn only on thumbs taller than 12 px, centred on the thumb's
                // midpoint.
                int ycoord = rcThumb.Y + rcThumb.Height / 2;
                bool wid = (rcThumb.Width % 2 == 0);

                // Each grip line gets its own horizontal gradient running 7 px, from 4 px left of
                // the thumb centre to 3 px right of it.
                LinearGradientBrush lnBrush = new LinearGradientBrush(new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 2, ycoord - 3),
                    new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 9, ycoord - 3),
                    ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                    ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);

                // Lines start a quarter of the width in and run half the width, plus one pixel
                // when the width is odd. Example: width 15 starts at X + 3 and runs 8 px.
                graphics.FillRectangle(lnBrush, rcThumb.X + rcThumb.Width / 4, ycoord - 3, (wid ? rcThumb.Width / 2 : rcThumb.Width / 2 + 1), 1);//左边光线//右边光线
                lnBrush.Dispose();
                lnBrush = new LinearGradientBrush(new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 2, ycoord - 1),
                    new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 9, ycoord - 1),
                   ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                   ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(lnBrush, rcThumb.X + rcThumb.Width / 4, ycoord - 1, (wid ? rcThumb.Width / 2 : rcThumb.Width / 2 + 1), 1);//左边光线//右边光线
                lnBrush.Dispose();
                lnBrush = new LinearGradientBrush(new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 2, ycoord + 1),
                    new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 9, ycoord + 1),
                   ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                   ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(lnBrush, rcThumb.X + rcThumb.Width / 4, ycoord + 1, (wid ? rcThumb.Width / 2 : rcThumb.Width / 2 + 1), 1);//左边光线//右边光线
                lnBrush.Dispose();
                lnBrush = new LinearGradientBrush(new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 2, ycoord + 3),
                    new Point(rcThumb.Width / 2 - 6 + rcThumb.X + 9, ycoord + 3),
                    ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor,
                   ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(lnBrush, rcThumb.X + rcThumb.Width / 4, ycoord + 3, (wid ? rcThumb.Width / 2 : rcThumb.Width / 2 + 1), 1);//左边光线//右边光线
                lnBrush.Dispose();

                // A shadow line follows one pixel below each grip line (at -2, 0, +2 and +4 from
                // the centre), running from one pixel right of the grip start to 3 px inside the
                // right edge.
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, rcThumb.X + rcThumb.Width / 4 + 1, ycoord - 2, rcThumb.X + rcThumb.Width - 3, ycoord - 2);//右边阴影
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, rcThumb.X + rcThumb.Width / 4 + 1, ycoord, rcThumb.X + rcThumb.Width - 3, ycoord);//右边阴影
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, rcThumb.X + rcThumb.Width / 4 + 1, ycoord + 2, rcThumb.X + rcThumb.Width - 3, ycoord + 2);//右边阴影
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, rcThumb.X + rcThumb.Width / 4 + 1, ycoord + 4, rcThumb.X + rcThumb.Width - 3, ycoord + 4);//右边阴影
            }
        }
        #endregion

        /// <summary>
        /// Stops the timer before disposing it so that no tick runs afterwards, and drops every
        /// PositionChanged subscriber.
        /// </summary>
        public override void Dispose()
        {
            if(_mouseMoveTimer != null)
            {
                _mouseMoveTimer.Stop();
                _mouseMoveTimer.Dispose();
                _mouseMoveTimer = null;
            }
            PositionChanged = null;
            base.Dispose();
        }
    }
}
