/*
 * Draws and drives a horizontal scrollbar for a grid whose columns may be frozen, hidden or
 * grouped under parent columns, and turns the thumb position into a column index.
 * SetColumnMessage, Move and SetMoveNum read the shared column list to find how many non-frozen
 * columns are already scrolled off and how many more steps would reveal the rest. The track is
 * then split into that step count plus two equal slots, and the thumb is two slots wide. Arrow
 * presses, arrow repeats and track clicks set Pos, which steps the index by one through
 * MoveToRight, while a 15 ms timer samples thumb drags and maps them to a slot in ChangeXIndex.
 * Index changes are reported through PositionChanged, and drag repaints go through the parent
 * control.
 */
using LorreNor;
using SolveZa.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// 横向滚动条控件
    /// </summary>
    public class HScrollContainer1 : QuoteControlBase
    {
        #region 定义
        /// <summary>
        /// For the event arguments, leftorright is true for a rightward step and for every change
        /// that comes from ChangeXIndex. index is -1 for a single step; otherwise it is the thumb
        /// index plus the frozen column count.
        /// </summary>
        public delegate void PositionChangedHandle(bool leftorright, int index);

        //委托事件
        public event PositionChangedHandle PositionChanged;

        //上一次位置
        private int _pos = 0;

        //左箭头矩形
        private Rectangle rcLeftArrow = new Rectangle();
        //右箭头
        private Rectangle rcRightArrow = new Rectangle();
        //滚动条
        private Rectangle rcTrack = new Rectangle();
        //滑块
        private Rectangle rcThumb = new Rectangle();

        //左箭头是否被选中
        private bool isLeftActive = false;
        /// <summary>
        /// Set when a right arrow press moves or snaps the thumb. Like isLeftActive, it is cleared
        /// only on the next mouse down, and the timer reads it to repeat steps.
        /// </summary>
        private bool isRightActive = false;
        //是否移动滑块
        private bool isMoveThumb = false;
        //鼠标在滑块上移动
        private bool _isLeftArrowMouseOn = false;
        /// <summary>
        /// OnMouseEnter and OnMouseMove keep at most one of these three hover flags true, and
        /// DrawNewStyle uses them to pick the hover gradient.
        /// </summary>
        private bool _isRightArrowMouseOn = false;
        private bool _isThumbMouseOn = false;

        /// <summary>
        /// Holds the caller's list itself, not a copy, so SetThumbRectBack changes Display on the
        /// caller's own column objects.
        /// </summary>
        private List<GridColumn> _columnList = new List<GridColumn>();
        /// <summary>
        /// Screen X of the cursor at the last drag sample that was applied; 0 means no sample yet.
        /// It is left unchanged while the cursor sits in either edge zone, so edge scrolling keeps
        /// firing as long as the cursor differs from it.
        /// </summary>
        private int _xChangedBefore = 0;
        /// <summary>
        /// Screen X of the cursor at the current tick.
        /// </summary>
        private int _xChangedNow = 0;

        //滑块的Index。
        private int _thumbIndex = 0;
        //移动的次数，也就是滑块要移动的次数
        private int _moveNum = 0;
        /// <summary>
        /// Number of top-level columns marked Frozen; thumb indices exclude them and
        /// PositionChanged adds them back.
        /// </summary>
        private int _frozenNum = 0;

        //鼠标按下后的累计时间
        private int mouseInArrowTime = 0;

        /// <summary>
        /// Distance from the thumb's left edge to the press point, so the dragged thumb keeps the
        /// same grab offset under the cursor.
        /// </summary>
        private int downdistance = 0;

        /// <summary>
        /// Gets or sets a value indicating the bar background color of dropdown.
        /// </summary>
        private Color _colorTrack;

        /// <summary>
        /// Gets or sets a value indicating the color of thumb.
        /// </summary>
        private Color _colorThumb;

        /// <summary>
        /// Gets or sets a value indicating the color of frame.
        /// </summary>
        private Color _colorFrame;
        #endregion

        #region 属性
        /// <summary>
        /// Gets or sets a value indicating the bar background color of dropdown.
        /// </summary>
        public Color ColorTrack
        {
            get
            {
                return _colorTrack;
            }

            set
            {
                _colorTrack = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the Sets or gets the color of thumb.
        /// </summary>
        public Color ColorThumb
        {
            get
            {
                return _colorThumb;
            }

            set
            {
                _colorThumb = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the color of frame.
        /// </summary>
        public Color ColorFrame
        {
            get
            {
                return _colorFrame;
            }

            set
            {
                _colorFrame = value;
            }
        }

        /// <summary>
        /// 获得或设置上一次的位置
        /// </summary>
        public int Pos
        {
            get
            {
                return _pos;
            }

            // Only 1 and -1 act, and only when a step is left in that direction: the thumb moves
            // one slot and PositionChanged gets index -1. Any other value, or a step past an end,
            // is just stored, so setting the same value twice steps twice.
            set
            {
                _pos = value;

                if (_thumbIndex < _moveNum && value == 1)
                {
                    MoveToRight(true);
                    if (PositionChanged != null)
                    {
                        this.PositionChanged(true, -1);
                    }
                }
                else if (_thumbIndex > 0 && value == -1)
                {
                    MoveToRight(false);
                    if (PositionChanged != null)
                    {
                        this.PositionChanged(false, -1);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// One timer serves two modes: while isMoveThumb is set it samples the drag, otherwise it
        /// repeats arrow steps. It is started in OnMouseDown and stopped in OnMouseUp and Dispose.
        /// </summary>
        private System.Windows.Forms.Timer _mouseMoveTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// 构造函数
        /// </summary>
        public HScrollContainer1()
        {
            // Colours are read from the current theme once, here; a later theme change does not
            // update them.
            ColorTrack = ColorThemeManager.CurrentColorTheme.ColorBackGround;
            ColorThumb = ColorThemeManager.CurrentColorTheme.ColorBar;
            ColorFrame = ColorThemeManager.CurrentColorTheme.ColorBoard;
            _mouseMoveTimer.Interval = 15;
            _mouseMoveTimer.Tick += _mouseMoveTimer_Tick;
        }

        /// <summary>
        /// Setting this only stores the step count; the thumb is not moved or resized, and the next
        /// Move recomputes the count from the columns.
        /// </summary>
        public int MoveNum
        {
            get
            {
                return _moveNum;
            }

            set
            {
                _moveNum = value;                
            }
        }

        /// <summary>
        /// The drag branch converts the cursor to a thumb X on each tick. The arrow branch waits 10
        /// ticks, about 150 ms at 15 ms, and then repeats one step per tick.
        /// </summary>
        private void _mouseMoveTimer_Tick(object sender, EventArgs e)
        {
            if (isMoveThumb)
            {
                // A stored 0 counts as not yet sampled, so the current cursor position becomes the
                // baseline.
                if (_xChangedBefore==0)
                {
                    _xChangedBefore = Control.MousePosition.X;
                }
                _xChangedNow = Control.MousePosition.X;
                // No movement since the last applied sample, so there is nothing to do.
                if (_xChangedNow == _xChangedBefore)
                {
                    return;
                }

                // Cursor within one arrow width plus 2 px of the control's left edge on screen:
                // the thumb scrolls 30 px left per tick until it reaches the track start.
                if (_xChangedNow <= ParentControl.PointToScreen(new Point(ClientRectangle.Left, 0)).X + rcLeftArrow.Height + 2)
                {
                    if (rcThumb.X > rcLeftArrow.Width + 2)
                        MouseMoveMaker(-30);
                }
                else if (_xChangedNow >= ParentControl.PointToScreen(new Point(ClientRectangle.Right, 0)).X - rcRightArrow.Width - 2)
                {
                    // The right edge zone works the same way, stepping 30 px right while the
                    // thumb's right edge has not passed the right arrow.
                    if (rcThumb.X + rcThumb.Width <= rcRightArrow.X)
                        MouseMoveMaker(30);
                }
                else
                {
                    // Otherwise the thumb is placed absolutely. Its X is the cursor's offset from
                    // the parent's screen point for ClientRectangle.Left, plus ClientRectangle.X,
                    // minus the grab offset.
                    MouseMoveMaker(
                        (ClientRectangle.X + _xChangedNow - ParentControl.PointToScreen(new Point(ClientRectangle.Left, 0)).X) - downdistance,
                        false);

                    // Only this absolute path records the sample, which is what lets the edge
                    // zones repeat.
                    _xChangedBefore = _xChangedNow;
                }
            }
            else
            {
                // Counts ticks since the arrow press.
                mouseInArrowTime++;
                if (mouseInArrowTime >= 10)
                {
                    // Repeating stops once the index reaches either end.
                    if (_thumbIndex >= _moveNum || _thumbIndex <= 0)
                        return;
                    if (isLeftActive)
                    {
                        Pos = -1;
                    }
                    else if (isRightActive)
                    {
                        Pos = 1;
                    }

                    // Past 100 the counter is pulled back to 10, so it stays in the repeat range
                    // and never grows without bound.
                    if (mouseInArrowTime > 100)
                    {
                        mouseInArrowTime = 10;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a thumb X to the nearest slot. The offset past the left arrow is divided by the
        /// slot width rcTrack.Width / (_moveNum + 2), rounded half to even by Convert.ToInt32, and
        /// clamped to 0.._moveNum. Example: Left 0, arrow 16, track 200 and _moveNum 8 give slots
        /// of 20, so x 76 yields (76 - 16) / 20 = 3. The event fires only when the index changes,
        /// and the index is stored even when there are no subscribers.
        /// </summary>
        private void ChangeXIndex(int x)
        {
            int index = Math.Max(0, Math.Min(_moveNum, Convert.ToInt32((x - Left - rcLeftArrow.Width) / (1.0 * rcTrack.Width / (_moveNum + 2)))));
            if (PositionChanged != null)
            {
                if (index <= _moveNum && _thumbIndex != index)
                {
                    this.PositionChanged(true, index + _frozenNum);
                }
            }
            _thumbIndex = index;
        }

        /// <summary>
        /// Relative form, used by the edge scrolling.
        /// </summary>
        private void MouseMoveMaker(int distance)
        {
            MouseMoveMaker(distance, true);
        }

        /// <summary>
        /// Moves the thumb by distance (plus) or to X = distance (not plus), clamps it between the
        /// arrows, updates the index through ChangeXIndex and asks the parent to repaint. A
        /// distance of 0 does nothing in either mode, so an absolute move to X 0 is ignored.
        /// </summary>
        private void MouseMoveMaker(int distance, bool plus)
        {
            if (distance == 0)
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
            // When clamped at the start, the index is computed from 5 px left of the thumb (not
            // below 0). That makes the offset negative, so it clamps to 0.
            if (rcThumb.X < Left + rcLeftArrow.Width + 1)
            {
                rcThumb.X = Left + rcLeftArrow.Width;
                ChangeXIndex(rcThumb.X - 5 > 0 ? rcThumb.X - 5 : 0);
            }
            else if (rcThumb.X + rcThumb.Width > rcRightArrow.X - 1)
            {
                // When clamped at the end, the index is computed from 5 px further right, nudging
                // the rounding toward the last slot.
                rcThumb.X = Right - rcRightArrow.Width - rcThumb.Width;
                ChangeXIndex(rcThumb.X + 5);
            }
            else
            {
                ChangeXIndex(rcThumb.X);
            }

            // The repaint goes through the parent's InvalidateRegion via Invoke. It happens only
            // when the parent is a CtrlCommon whose handle exists; otherwise no repaint is
            // requested here.
            if (ParentControl is CtrlCommon && ParentControl.IsHandleCreated)
            {
                //安全刷新
                SafeDrawChart instance = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ((CtrlCommon)ParentControl).Invoke(instance, new object[] { this });
            }
        }

        //size
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Order matters: Move and InitThumbRect use the arrow and track rectangles, so these
            // must be rebuilt from the new size first.
            SetBackgrondRect();
            InitThumbRect(this._columnList);
        }

        /// <summary>
        /// Fills one pixel past the client rectangle on the right and bottom, then draws the track
        /// and arrows. The thumb is drawn last so it sits on top.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
            DrawBk(graphics);
            DrawThumb(graphics);
        }

        /// <summary>
        /// Hit-tests the thumb first, then the arrows, then the bare track, and returns at the
        /// first hit. A press on the thumb starts a drag, a press on an arrow steps once and starts
        /// the timer for repeats, and a press on the track steps one slot toward the click without
        /// repeating.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            isLeftActive = false;
            isRightActive = false;
            if (rcThumb.Contains(e.X, e.Y))
            {
                isMoveThumb = true;
                // Grab offset and screen baseline for the timer-driven drag.
                downdistance = e.X - rcThumb.Left;
                _xChangedBefore = Control.MousePosition.X;
                _mouseMoveTimer.Start();
                return;
            }
            //左箭头。
            if (rcLeftArrow.Contains(e.X, e.Y))
            {
                isMoveThumb = false;
                // At index 0 with the thumb not flush at the start, the press only snaps the thumb
                // back; the index is not changed and PositionChanged is not raised.
                if (_thumbIndex > 0)
                {
                    Pos = -1;
                    isLeftActive = true;
                    if (_thumbIndex > 0)
                    {
                        _mouseMoveTimer.Start();
                    }
                }
                else
                {
                    if (rcThumb.X != Left + rcLeftArrow.Width)
                    {
                        SetThumbRectToStart();
                        isLeftActive = true;
                    }
                }
                return;
            }
            //右箭头
            if (rcRightArrow.Contains(e.X, e.Y))
            {
                isMoveThumb = false;
                // Mirror of the left arrow, checked against _moveNum.
                if (_thumbIndex < _moveNum)
                {
                    Pos = 1;
                    isRightActive = true;
                    if (_thumbIndex < _moveNum)
                    {
                        _mouseMoveTimer.Start();
                    }
                }
                else
                {
                    if (rcThumb.X != Right - rcRightArrow.Width - rcThumb.Width)
                    {
                        SetThumbRectToEnd();
                        isRightActive = true;
                    }
                }
                return;
            }
            //鼠标点击的方法
            if (e.X - rcThumb.X > rcThumb.Width)
            {
                // Track click right of the thumb: one step right.
                Pos = 1;
                return;
            }
            // A click more than 2 px left of the thumb steps one left; clicks within 2 px to its
            // left do nothing.
            if (e.X - rcThumb.X < -2)
            {
                Pos = -1;
            }
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Ends both drag sampling and arrow repeat; isMoveThumb and the arrow flags stay set
            // until the next press.
            mouseInArrowTime = 0;
            _mouseMoveTimer.Stop();
        }

        public override void OnMouseEnter(MouseEventArgs e)
        {
            // Uses the same hit-test order as OnMouseMove, then repaints so the hover state shows
            // at once.
            if (rcLeftArrow.Contains(e.Location))
            {
                _isLeftArrowMouseOn = true;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if (rcRightArrow.Contains(e.Location))
            {
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = true;
                _isThumbMouseOn = false;
            }
            else if (rcThumb.Contains(e.Location))
            {
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = true;
            }
            else
            {
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            base.OnMouseEnter(e);
            InvalidateRegion(this);
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            _isLeftArrowMouseOn = false;
            _isRightArrowMouseOn = false;
            _isThumbMouseOn = false;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Only updates the hover flags; unlike OnMouseEnter, it requests no repaint itself.
            if (rcLeftArrow.Contains(e.Location))
            {
                _isLeftArrowMouseOn = true;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            else if (rcRightArrow.Contains(e.Location))
            {
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = true;
                _isThumbMouseOn = false;
            }
            else if (rcThumb.Contains(e.Location))
            {
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = true;
            }
            else
            {
                _isLeftArrowMouseOn = false;
                _isRightArrowMouseOn = false;
                _isThumbMouseOn = false;
            }
            base.OnMouseMove(sender, e);
        }

        private int GetGridWidth(List<GridColumn> cl)
        {
            // Sums ColumnWidth of top-level columns that are frozen or displayed; sub-columns are
            // not added separately.
            int gridWidth = 0;
            for (int i = 0; i < cl.Count; i++)
            {
                if (cl[i].Frozen || cl[i].Display)
                {
                    gridWidth += cl[i].ColumnWidth;
                }
            }
            return gridWidth;
        }

        /// <summary>
        /// 设置各种参数
        /// </summary>
        /// <param name="cl"></param>
        public void SetColumnMessage(List<GridColumn> cl)
        {
            // Keeps the reference and recounts frozen columns. Call it before Move, so offsets
            // exclude the right number of frozen columns.
            _columnList = cl;
            _frozenNum = 0;
            //计算冻结数量
            for (int i = 0; i < cl.Count; i++)
            {
                if (cl[i].Frozen)
                {
                    _frozenNum++;
                }
            }
        }

        public void Move()
        {            
            // Order matters here. SetMoveNum runs first so the slot width uses the new step count,
            // then the index comes from the first visible column, and the width is set last
            // because it depends on both X and index.
            SetMoveNum();
            int firstIndex = GetFirstDisplayIndex()[0];
            _thumbIndex = firstIndex - _frozenNum;
            // An index outside 0.._moveNum leaves the thumb X where it was.
            if (_thumbIndex <= _moveNum && _thumbIndex >= 0)
            {
                rcThumb.X = Left + rcLeftArrow.Width + _thumbIndex * rcTrack.Width / (_moveNum + 2);
            }
            SetRcThumbWidth();
        }

        private void SetRcThumbWidth()
        {
            // The thumb spans two slots minus 2 px; track 200 and _moveNum 8 give 200 * 2 / 10 - 2
            // = 38. At the last index, or when that width would reach the right arrow, it
            // stretches to the right arrow's X instead.
            int move = rcTrack.Width * 2 / (_moveNum + 2) - 2;
            if (_moveNum <= _thumbIndex || (rcThumb.X + move) >= rcRightArrow.X)
            {
                rcThumb.Width = rcRightArrow.X - rcThumb.X;
            }
            else
            {
                rcThumb.Width = move;
            }
        }

        /// <summary>
        /// 返回的是第一个显示的项的Index，要减去FrozenNum，迁少forzen的，再取得索引
        /// </summary>
        /// <returns></returns>
        private int[] GetFirstDisplayIndex()
        {
            // Walks the top-level columns, counting frozen ones and hidden ones and expanding
            // parents into their sub-columns, until it reaches the first displayed column. It
            // returns that flat count and the top-level index where it stopped, or Count if
            // nothing is displayed. Example: frozen A, frozen B, hidden C, then parent D with
            // hidden d1 and shown d2 gives { 4, 3 }.
            int firstGridIndex = 0;
            int listIndex = 0;

            //计算起始索引。
            for (listIndex = 0; listIndex < _columnList.Count; listIndex++)
            {
                // Frozen columns count once each and are never expanded or checked for Display.
                if (_columnList[listIndex].Frozen)
                {
                    firstGridIndex++;
                    continue;
                }

                if (!_columnList[listIndex].ContainSubColumns && _columnList[listIndex].Display)
                {
                    break;
                }
                else if (_columnList[listIndex].ContainSubColumns)
                {
                    // For a parent column, its own Display flag is not consulted. Each hidden
                    // sub-column before the first shown one adds one, and if all are hidden the
                    // walk moves on to the next column.
                    int j = 0;
                    //当前列是父列
                    for (j = 0; j < _columnList[listIndex].SubColumns.Count; j++)
                    {
                        if (_columnList[listIndex].SubColumns[j].Display)
                        {
                            break;
                        }
                        firstGridIndex++;
                    }
                    if (j != _columnList[listIndex].SubColumns.Count)
                    {
                        break;
                    }
                }
                else
                {
                    firstGridIndex++;
                }
            }

            return new int[] { firstGridIndex, listIndex };
        }

        private void SetMoveNum()
        {
            // Starts from the steps already scrolled (first visible index minus frozen). From the
            // first visible column it adds one step per column, or per displayed sub-column, until
            // the added width less 5 px covers total width minus client width. Example: total 900,
            // client 600, plain columns of 100: after 300 the sum less 5 is 295 < 300; 400 gives
            // 395, so 4 steps are added. An overflow of -5 or less adds nothing, and if the list
            // runs out it returns with the steps counted so far.
            int gridWidth = 0;
            int[] firstIndex = GetFirstDisplayIndex();
            _moveNum = firstIndex[0] - _frozenNum;
            int listIndex = firstIndex[1];
            int currentgridwidth = GetGridWidth(_columnList);
            while (gridWidth - 5 < currentgridwidth - ClientRectangle.Width)
            {
                if (listIndex >= _columnList.Count)
                {
                    return;
                }
                if (!_columnList[listIndex].ContainSubColumns)
                {
                    gridWidth += _columnList[listIndex].ColumnWidth;
                    _moveNum++;
                    listIndex += 1;
                }
                else
                {
                    int j;
                    // Sub-columns are added one by one, and the walk stops mid-parent once the
                    // overflow is covered; hidden ones add nothing.
                    for (j = 0; j < _columnList[listIndex].SubColumns.Count; j++)
                    {
                        if (_columnList[listIndex].SubColumns[j].Display)
                        {
                            gridWidth += _columnList[listIndex].SubColumns[j].ColumnWidth;
                            _moveNum++;
                            if (gridWidth - 5 >= currentgridwidth - ClientRectangle.Width)
                            {
                                break;
                            }
                        }
                    }
                    if (gridWidth - 5 >= currentgridwidth - ClientRectangle.Width)
                    {
                        break;
                    }
                    listIndex += 1;
                }
            }
        }


        /// <summary>
        /// 初始化滑块矩形
        /// </summary>
        /// <param name="cl"></param>
        private void InitThumbRect(List<GridColumn> cl)
        {
            // A null list does nothing. Otherwise the columns are re-read, the thumb is placed and
            // sized, and it is made the full control height.
            if (cl != null)
            {
                SetColumnMessage(cl);
                Move();
                rcThumb.Height = this.Height;
                rcThumb.Y = this.Top;
            }
        }

        public void SetThumbRectBack(List<GridColumn> cl)
        {
            // Scrolls back to the start. It sets Display on every leading column up to the first
            // non-frozen, displayed column without sub-columns, and on all sub-columns of parents
            // passed on the way, frozen columns included. Move then recomputes the thumb.
            SetColumnMessage(cl);
            //释放指标删除功能
            for (int i = 0; i < _columnList.Count; i++)
            {
                if (!_columnList[i].Frozen)
                {
                    if (_columnList[i].Display)
                    {
                        if (!_columnList[i].ContainSubColumns)
                        {
                            break;
                        }
                    }
                }

                _columnList[i].Display = true;
                if (_columnList[i].ContainSubColumns)
                {
                    for (int j = 0; j < _columnList[i].SubColumns.Count; j++)
                    {
                        _columnList[i].SubColumns[j].Display = true;
                    }
                }
            }

            Move();
        }

        public bool SetThumbRectToStart()
        {
            // Moves only the rectangle; _thumbIndex and PositionChanged are untouched. Returns
            // whether X changed.
            int xx = this.Left + rcLeftArrow.Width;
            if (rcThumb.X != xx)
            {
                rcThumb.X = xx;
                return true;
            }

            return false;
        }

        public bool SetThumbRectToEnd()
        {
            // Works like SetThumbRectToStart for the end position; the target is measured from
            // ClientRectangle.Right.
            int p = ClientRectangle.Right - rcRightArrow.Width - rcThumb.Width;
            if (rcThumb.X != p)
            {
                rcThumb.X = p;
                return true;
            }
            return false;
        }

        private void MoveToRight(bool toRight)
        {
            // Steps the index by one without bounds checks, so callers check first, as the Pos
            // setter does. Reaching 0 or _moveNum snaps to the exact end position, absorbing the
            // remainder of the integer slot width. For example, track 205 with _moveNum 8 gives
            // slots of 20, leaving 5 px that only the snap covers.
            if (toRight)
            {
                _thumbIndex++;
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

        private void SetBackgrondRect()
        {
            // The arrows are squares as tall as the control at each end, and the track fills the
            // gap with a 1 px inset on every side. Example: Width 300 and Height 16 give 16 x 16
            // arrows and a track at Left + 17, 266 wide and 14 tall.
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

        private void DrawTriangle(Graphics graphics)
        {
            // Nothing to draw before the first layout, while the arrow rectangles are still empty.
            if (rcLeftArrow.Width == 0 || rcRightArrow.Height == 0)
            {
                return;
            }
            DrawNewStyle(graphics, rcLeftArrow, _isLeftArrowMouseOn);
            DrawNewStyle(graphics, rcRightArrow, _isRightArrowMouseOn);

            // Points are offset from the centre of each arrow square; Width / 2 is also used for
            // Y, which holds because the arrows are square.
            Point[] PointR = new Point[3];
            Point[] PointL = new Point[3];
            Point[] PointPL = new Point[2];
            Point[] PointPR = new Point[3];
            PointL[0].X = rcLeftArrow.Left + rcLeftArrow.Width / 2 - 1 - 1;
            PointL[0].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2;
            PointL[1].X = rcLeftArrow.Left + rcLeftArrow.Width / 2 - 1 + 1;
            PointL[1].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 + 2;
            PointL[2].X = rcLeftArrow.Left + rcLeftArrow.Width / 2 - 1 + 1;
            PointL[2].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 - 2;
            PointPL[0].X = rcLeftArrow.Left + rcLeftArrow.Width / 2 - 1 + 2;
            PointPL[0].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 + 3;
            PointPL[1].X = rcLeftArrow.Left + rcLeftArrow.Width / 2 - 1 + 2;
            PointPL[1].Y = rcLeftArrow.Top + rcLeftArrow.Width / 2 - 1;

            PointR[0].X = rcRightArrow.Right - rcRightArrow.Width / 2 + 1;
            PointR[0].Y = rcRightArrow.Top + rcRightArrow.Width / 2 - 1;
            PointR[1].X = rcRightArrow.Right - rcRightArrow.Width / 2 - 1;
            PointR[1].Y = rcRightArrow.Top + rcRightArrow.Width / 2 + 1;
            PointR[2].X = rcRightArrow.Right - rcRightArrow.Width / 2 - 1;
            PointR[2].Y = rcRightArrow.Top + rcRightArrow.Width / 2 - 3;
            PointPR[0].X = rcRightArrow.Right - rcRightArrow.Width / 2 + 2;
            PointPR[0].Y = rcRightArrow.Top + rcRightArrow.Width / 2;
            PointPR[1].X = rcRightArrow.Right - rcRightArrow.Width / 2;
            PointPR[1].Y = rcRightArrow.Top + rcRightArrow.Width / 2;
            PointPR[2].X = rcRightArrow.Right - rcRightArrow.Width / 2;
            PointPR[2].Y = rcRightArrow.Top + rcRightArrow.Width / 2 + 2;
            // The left arrow is a filled and outlined triangle plus a one-pixel line beside it.
            if (isLeftActive)
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, PointL);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, PointL);
                graphics.DrawLine(QuoteDrawService.PenBarArrowDownColor, PointPL[0], PointPL[1]);
            }
            else
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, PointL);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, PointL);
                graphics.DrawLine(QuoteDrawService.PenBarArrowDownColor, PointPL[0], PointPL[1]);
            }
            // The right arrow is two filled and outlined polygons, with the PointR triangle drawn
            // over PointPR.
            if (isRightActive)
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowDownColor, PointPR);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowDownColor, PointPR);
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, PointR);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, PointR);
            }
            else
            {
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowDownColor, PointPR);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowDownColor, PointPR);
                graphics.FillPolygon(QuoteDrawService.BrushBarArrowUpColor, PointR);
                graphics.DrawPolygon(QuoteDrawService.PenBarArrowUpColor, PointR);
            }
        }

        private void DrawBk(Graphics graphics)
        {
            // Draws an outline in the theme background colour, fills the same rectangle with the
            // bar background, then draws the arrow buttons.
            Pen pen = new Pen(ColorThemeManager.CurrentColorTheme.ColorBackGround);
            graphics.DrawRectangle(pen, this.ClientRectangle);
            graphics.FillRectangle(QuoteDrawService.BrushBarBackGroundColor, ClientRectangle);
            pen.Dispose();
            DrawTriangle(graphics);
        }

        private void DrawNewStyle(Graphics graphics, Rectangle rec, bool isMouseOn)
        {
            // Draws a button face in three layers. First an outline shrunk by 1 px, because
            // DrawRectangle covers one extra pixel to the right and below. Then a gradient inset 1
            // px, and, when the face is wider than 4 px, a second gradient inset 2 px whose brush
            // still spans the 1 px inset, so both layers share one gradient range. isMouseOn picks
            // the mouse-on colour pairs.
            Rectangle rec2;
            Rectangle rec3;
            rec2 = new Rectangle(rec.X, rec.Y, rec.Width - 1, rec.Height - 1);
            graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, rec2);
            if (isMouseOn)
            {
                rec3 = new Rectangle(rec.X + 1, rec.Y + 1, rec.Width - 2, rec.Height - 2);
                LinearGradientBrush brush = new LinearGradientBrush(rec3, ColorThemeManager.CurrentColorTheme.BarHighLightMouseOnBeginColor, ColorThemeManager.CurrentColorTheme.BarHighLightMouseOnEndColor, LinearGradientMode.Vertical);
                graphics.FillRectangle(brush, rec3);
                brush.Dispose();
                if (rec.Width > 4)
                {
                    Rectangle rec4 = new Rectangle(rec.X + 2, rec.Y + 2, rec.Width - 4, rec.Height - 4);
                    brush = new LinearGradientBrush(rec3, ColorThemeManager.CurrentColorTheme.BarMouseOnBeginColor, ColorThemeManager.CurrentColorTheme.BarMouseOnEndColor, LinearGradientMode.Vertical);
                    graphics.FillRectangle(brush, rec4);
                    brush.Dispose();
                }
            }
            else
            {
                rec3 = new Rectangle(rec.X + 1, rec.Y + 1, rec.Width - 2, rec.Height - 2);
                LinearGradientBrush brush = new LinearGradientBrush(rec3, ColorThemeManager.CurrentColorTheme.BarHighLightBeginColor, ColorThemeManager.CurrentColorTheme.BarHighLightEndColor, LinearGradientMode.Vertical);
                graphics.FillRectangle(brush, rec3);
                brush.Dispose();
                if (rec.Width > 4)
                {
                    Rectangle rec5 = new Rectangle(rec.X + 2, rec.Y + 2, rec.Width - 4, rec.Height - 4);
                    brush = new LinearGradientBrush(rec3, ColorThemeManager.CurrentColorTheme.BarBeginColor, ColorThemeManager.CurrentColorTheme.BarEndColor, LinearGradientMode.Vertical);
                    graphics.FillRectangle(brush, rec5);
                    brush.Dispose();
                }
            }
        }

        private void DrawThumb(Graphics graphics)
        {
            // Too narrow to draw, or not yet sized.
            if (this.rcThumb.Width < 3 || this.rcThumb.Height == 0)
            {
                return;
            }

            DrawNewStyle(graphics, rcThumb, _isThumbMouseOn);

            // The grip is four 1 px gradient bars at centre offsets +3, +1, -1 and -3. Each starts
            // a quarter of the way down and runs half the height (one pixel more on odd heights),
            // with a shadow line one pixel to its right. A height of 16 gives bars from Y + 4, 8
            // px tall.
            if (rcThumb.Width > 12)
            {
                int leftx = rcThumb.X + rcThumb.Width / 2;
                bool isEven = rcThumb.Height % 2 == 0;
                LinearGradientBrush brush1 = new LinearGradientBrush(new Point(leftx + 3, rcThumb.Y + rcThumb.Height / 4 - 1),
                    new Point(leftx + 3, rcThumb.Y + rcThumb.Height - 2), ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor, ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(brush1, leftx + 3, rcThumb.Y + rcThumb.Height / 4, 1, isEven ? rcThumb.Height / 2 : rcThumb.Height / 2 + 1);
                brush1 = new LinearGradientBrush(new Point(leftx + 1, rcThumb.Y + rcThumb.Height / 4 - 1),
                   new Point(leftx + 1, rcThumb.Y + rcThumb.Height - 2), ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor, ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(brush1, leftx + 1, rcThumb.Y + rcThumb.Height / 4, 1, isEven ? rcThumb.Height / 2 : rcThumb.Height / 2 + 1);
                brush1 = new LinearGradientBrush(new Point(leftx - 1, rcThumb.Y + rcThumb.Height / 4 - 1),
                    new Point(leftx - 1, rcThumb.Y + rcThumb.Height - 2), ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor, ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(brush1, leftx  - 1, rcThumb.Y + rcThumb.Height / 4, 1, isEven ? rcThumb.Height / 2 : rcThumb.Height / 2 + 1);
                brush1 = new LinearGradientBrush(new Point(leftx - 3, rcThumb.Y + rcThumb.Height / 4 - 1),
                  new Point(leftx - 3, rcThumb.Y + rcThumb.Height - 2), ColorThemeManager.CurrentColorTheme.BarThreeLineBeginColor, ColorThemeManager.CurrentColorTheme.BarThreeLineEndColor);
                graphics.FillRectangle(brush1, leftx  - 3, rcThumb.Y + rcThumb.Height / 4, 1, isEven ? rcThumb.Height / 2 : rcThumb.Height / 2 + 1);
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, leftx + 4, rcThumb.Y + rcThumb.Height / 4 + 1, leftx + 4, rcThumb.Y + rcThumb.Height - 3);
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, leftx + 2, rcThumb.Y + rcThumb.Height / 4 + 1, leftx + 2, rcThumb.Y + rcThumb.Height - 3);
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, leftx , rcThumb.Y + rcThumb.Height / 4 + 1, leftx, rcThumb.Y + rcThumb.Height - 3);
                graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, leftx - 2, rcThumb.Y + rcThumb.Height / 4 + 1, leftx - 2, rcThumb.Y + rcThumb.Height - 3);
            }
        }

        public override void Dispose()
        {
            // Drops subscribers, then stops, unhooks and releases the timer before base cleanup,
            // so the tick handler no longer runs.
            this.PositionChanged = null;
            if (_mouseMoveTimer.Enabled)
            {
                _mouseMoveTimer.Stop();
            }
            _mouseMoveTimer.Tick -= _mouseMoveTimer_Tick;
            _mouseMoveTimer.Dispose();
            base.Dispose();
        }
    }
}
