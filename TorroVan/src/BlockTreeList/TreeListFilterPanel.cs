/*
 * Draws a scrollable list of filter rows, each built from up to three text segments, on a
 * custom-painted panel with its own vertical scrollbar. The visible window is the half-open index
 * range [_startPos, _endPos): draw() recomputes it from the selected index, while
 * RepaintFilterItems redraws it as it stands. Presses on the arrows, track or thumb shift that
 * window through UpMoveThumb, DownMoveThumb or MouseMoveMaker, which set Position (placing the
 * thumb via SetThumbRect) and repaint. A 15 ms timer repeats arrow scrolling and follows thumb
 * drags. Clicks map the pointer's Y to a row, mark it with SelectRow and raise MouseClickSelect or
 * MouseDoubleClickSelect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TorroVan.Data;
using System.Drawing.Imaging;
using TorroVan.Comm;

namespace TorroVan.BlockTreeList
{
    /// <summary>
    /// 板块选择面板
    /// </summary>
    public class TreeListFilterPanel : Panel
    {
        /// <summary>
        /// 自定义代理
        /// </summary>
        /// <param name="pos"></param>
        public delegate void PositionChangedHandle(int pos);

        #region  Draw

        #region  Field

        //字体
        private Font FNormal = new Font("宋体", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        //画笔颜色		
        private Color CMatch = Color.FromArgb(255, 51, 0);
        /// <summary>
        /// Text colour of rows that are not selected; segments flagged IsMatchWord use CMatch
        /// instead, in any row.
        /// </summary>
        private Color CNormal = Color.FromArgb(0, 0, 0);
        //前景选择的背景画笔		 
        private Color CSelectBack = Color.FromArgb(249, 107, 39);
        /// <summary>
        /// Text colour of the selected row, drawn over a CSelectBack fill.
        /// </summary>
        private Color CSelectFore = Color.White;		
        //控件边框和背景
        private Color ColorFormBorder = Color.FromArgb(122, 122, 122);
        /// <summary>
        /// Fills the interior inside the one-pixel border drawn by DrawFormBackGround.
        /// </summary>
        private Color ColorFormBack = Color.FromArgb(214, 214, 214);      
        //拼音字符出现点		
        private float VerticalStartPosition = 6;

        /// <summary>
        /// X at which the first segment of every row starts; each later segment starts at the
        /// measured end of the one before it.
        /// </summary>
        public float HorizontalStartPosition = 5;

        /// <summary>
        /// Row height in pixels, shared by drawing (GetRecordLocation) and hit-testing
        /// (GetRecordIndex), so the two stay aligned: with _startPos 10, a click at Y 60 gives
        /// 60/25 = 2, which is index 12.
        /// </summary>
        private int _height = 25;
        private Point _movePoint = Point.Empty;
        /// <summary>
        /// Cleared by every PaintStock call and released in Dispose(bool).
        /// </summary>
        private List<string> _lstInfos = new List<string>();
        /// <summary>
        /// 缓冲区
        /// </summary>
        static readonly object obj = new object();
        #endregion

        #region Draw Settings
        /// <summary>
        /// DrawTrackBk uses this colour for both the outline and the fill of the track.
        /// </summary>
        private Color _colorTrack = Color.FromArgb(242, 242, 242);
        /// <summary>
        /// 滚动滑道颜色
        /// </summary>
        public Color ColorTrack
        {
            set { _colorTrack = value; }
            get { return _colorTrack; }
        }

        private Color _colorThumb = Color.FromArgb(222, 222, 222);
        /// <summary>
        /// 滚动滑块颜色
        /// </summary>
        public Color ColorThumb
        {
            set { _colorThumb = value; }
            get { return _colorThumb; }
        }

        private Color _colorFrame = Color.FromArgb(120, 0, 0);
        /// <summary>
        /// 外边框颜色
        /// </summary>
        public Color ColorFrame
        {
            set { _colorFrame = value; }
            get { return _colorFrame; }
        }

        /// <summary>
        /// 滚动步数
        /// </summary>
        public int Step
        {
            // Rows moved by one arrow press, one wheel notch or one timer repeat.
            set { _step = value; }
            get { return _step; }
        }
        private int _step = 1;

        /// <summary>
        /// 页面大小
        /// </summary>
        public int PageSize
        {
            // Rows visible at once; the scrollbar is laid out only when the list has more entries
            // than this, and track clicks page by this amount.
            get { return _pageSize; }
            set { _pageSize = value; }
        }
        private int _pageSize = 8;

        /// <summary>
        /// -1 means no thumb position. ClearFormSetting resets it to -1 on every draw so that the
        /// setter runs again.
        /// </summary>
        private int _position = -1;
        /// <summary>
        /// 当前位置
        /// </summary>
        public int Position
        {
            set
            {
                // The thumb is recomputed and PositionChanged raised only when the value actually
                // changes.
                if (_position != value)
                {
                    _position = value;
                    // SetThumbRect reads _startPos and _endPos, so callers set Position before
                    // shifting the window; the thumb is placed against the old window.
                    SetThumbRect();
                    if (PositionChanged != null)
                        PositionChanged(_position);
                }
            }
            get { return _position; }
        }

        //画边框的笔
        Color PenBarBoulderColor = Color.FromArgb(157, 157, 157);
        //实体开始颜色
        Color BarHighLightBeginColor = Color.FromArgb(215, 215, 215);
        /// <summary>
        /// End colour of the outer gradient that DrawNewStyle fills one pixel inside its outline.
        /// </summary>
        Color BarHighLightEndColor = Color.FromArgb(199, 199, 199);
        //实体色
        Color BarBeginColor = Color.FromArgb(215, 215, 215);
        /// <summary>
        /// End colour of the inner gradient that DrawNewStyle fills two pixels inside its outline.
        /// </summary>
        Color BarEndColor = Color.FromArgb(199, 199, 199);
        //上下箭头的颜色
        Color BarArrowUpColor = Color.FromArgb(115, 115, 115);
        Color BarArrowDownColor = Color.FromArgb(149, 149, 149);
        //划线颜色
        Color BarThreeLineColor1 = Color.FromArgb(149, 149, 149);
        /// <summary>
        /// The light grip lines fall on the rows between the three dark ones and start one pixel
        /// further right.
        /// </summary>
        Color BarThreeLineColor2 = Color.FromArgb(233, 233, 233);
        /// <summary>
        /// 上下箭头的高度
        /// </summary>
        public int ArrowLength = 16;
        //线宽
        private int LineWidth = 1;
        //滑块最小值
        private int ThumbMinLength = 15;


        /// <summary>
        /// 选择的开始坐标
        /// </summary>
        public int StartPos
        {
            get { return _startPos; }
            set { _startPos = value; }
        }
        /// <summary>
        /// First visible index, inclusive. It is -1 before the first draw and after ClearForm,
        /// which makes draw derive the window from the selection.
        /// </summary>
        private int _startPos = -1;

        /// <summary>
        /// 选择的结束坐标
        /// </summary>
        public int EndPos
        {
            get { return _endPos; }
            set { _endPos = value; }
        }
        /// <summary>
        /// Visible end index, exclusive; a full page has _endPos - _startPos equal to _pageSize.
        /// </summary>
        private int _endPos = -1;

        /// <summary>
        /// 判断是否滑动了滚动条
        /// </summary>
        public bool IsChangeThumb
        {
            //设为true就会重新设置开始坐标，也就不会跳到最后选择的股票了
            get { return _isChangeThumb; }
            set { _isChangeThumb = value; }
        }
        /// <summary>
        /// Set true by scroll gestures and false by each draw and by any mouse press that misses
        /// the scrollbar.
        /// </summary>
        private bool _isChangeThumb = true;

        #endregion

        

        /// <summary>
        /// Raised after a row click and also after clicks that follow a scrollbar press, in which
        /// case the selection is left alone.
        /// </summary>
        public event MouseEventHandler MouseClickSelect;

        /// <summary>
        /// Raised only for a double click on an existing row, after SelectedIndex has been set to
        /// that row.
        /// </summary>
        public event MouseEventHandler MouseDoubleClickSelect;

        /// <summary>
        /// Receives the new Position each time the setter changes it.
        /// </summary>
        public event PositionChangedHandle PositionChanged;

        #endregion

        #region Private Variable
        /// <summary>
        /// Application-wide buffered graphics context from which MyBuffer allocates its off-screen
        /// buffer.
        /// </summary>
        private BufferedGraphicsContext currentContext = BufferedGraphicsManager.Current;
        private GraphicsPath gp = new GraphicsPath();
        /// <summary>
        /// Interval and Tick handler are set up in draw; a press on the thumb or an arrow starts it
        /// and OnMouseUp stops it, so MouseMoveTimer_Tick runs only while the button is held.
        /// </summary>
        private Timer _mouseMoveTimer = new Timer();
        /// <summary>
        /// False after a press on a scrollbar part. The click that follows then skips row
        /// selection, and any double click is ignored.
        /// </summary>
        private bool _isClickFilterItem = true;
        private IContainer components;
        #endregion

        #region Property

        /// <summary>
        /// Rows to draw; draw reads each entry's IsSelect flag. Setting this does not repaint.
        /// </summary>
        public List<TreeListFilterDrawData> Seclist
        {
            get { return _seclist; }
            set { _seclist = value; }
        }
        private List<TreeListFilterDrawData> _seclist = new List<TreeListFilterDrawData>();

        /// <summary>
        /// Setting this only stores the index; it neither updates IsSelect flags nor repaints,
        /// unlike SelectRow.
        /// </summary>
        public int SelectedIndex
        {
            get { return _oldSelectIndex; }
            set { _oldSelectIndex = value; }
        }
        /// <summary>
        /// -1 means no row is selected.
        /// </summary>
        private int _oldSelectIndex = -1;

        /// <summary>
        /// Layout width used instead of the panel's own Width: the border, the row fill width and
        /// the scrollbar's X position all derive from it.
        /// </summary>
        public int ControlWidth
        {
            get { return _controlWidth; }
            set { _controlWidth = value; }
        }
        private int _controlWidth = Const.ImageMaxWidth;

        #endregion

        #region  Instructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public TreeListFilterPanel()
        {
            // Designer setup; afterwards the control paints itself through double-buffered
            // UserPaint.
            InitializeComponent();
            //使用双缓冲的绘制方式
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
        #endregion
        #region 函数重写

        /// <summary>
        /// 重新绘制控件背景
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws straight onto the Graphics supplied by WinForms rather than into MyBuffer.
            draw(e.Graphics);
        }

        //鼠标单击事件
        protected override void OnMouseClick(MouseEventArgs e)
        {            
            //非自动提示单击，调用相应的鼠标单击事件            
            if (!_isClickFilterItem)
            {
                // The click ends a scrollbar press: forward it without changing the selection.
                if (MouseClickSelect != null)
                {
                    MouseClickSelect(this, e);
                }
                return;
            }
            // Taking focus lets later wheel messages reach OnMouseWheel.
            Focus();
            // Only Y is used, so any X, including the scrollbar column, maps to a row;
            // _isClickFilterItem keeps scrollbar presses out of this path.
            int selectIndex = GetRecordIndex(e.Location);
            // Rejects clicks below the last row and any negative index.
            if (selectIndex < 0 || selectIndex >= _seclist.Count)
            {
                return;
            }
            if (_seclist != null && _seclist.Count > selectIndex)
            {
                // SelectRow flips the IsSelect flags and repaints through PaintStock.
                SelectRow(selectIndex);
            }

            if (MouseClickSelect != null)
            {
                MouseClickSelect(this, e);
            }
        }

        //鼠标双击事件
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // A double click after a scrollbar press is ignored.
            if (!_isClickFilterItem)
            {
                return;
            }
            Focus();
            int selectIndex = GetRecordIndex(e.Location);
            if (selectIndex < 0 || selectIndex >= _seclist.Count)
            {
                return;
            }
            if (_seclist == null || _seclist.Count < selectIndex)
            {
                return;
            }
            // With no subscriber, SelectedIndex is not updated either.
            if (MouseDoubleClickSelect == null)
            {
                return;
            }

            // Only the stored index changes here; the single click that precedes a double click
            // has already run SelectRow for the same row.
            _oldSelectIndex = selectIndex;
            MouseDoubleClickSelect(this, e);
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Arrow highlight flags are cleared on every press; only a press on an arrow sets one
            // again.
            _isUpActive = false;
            _isDownActive = false;
            bool repaint = false;
            //更改是否重新生成自动提示列表，置为false
            _isClickFilterItem = true;
            // Assume a press in the row area until a scrollbar part is hit below.
            _isChangeThumb = false;

            // Hit-test order is thumb, then up arrow, then down arrow, then the track above or
            // below the thumb.
            if (_rcThumb.Contains(e.X, e.Y))
            {
                _MouseXBegin = e.X;
                _MouseYBegin = e.Y;

                // Offset of the grab point inside the thumb. The drag subtracts it so the thumb
                // keeps its offset under the pointer: pressing 5 px below the thumb top with the
                // pointer at client Y 100 puts the thumb top at 95.
                _downLeftdistance = e.Y - _rcThumb.Top;
                // Screen-space baseline; the timer compares Control.MousePosition.Y against it to
                // detect motion.
                _yChangedBefore = Control.MousePosition.Y;
                _isMoveThumb = true;

                // The timer keeps following the pointer until OnMouseUp stops it.
                _mouseMoveTimer.Start();
                _isClickFilterItem = false;
                _isChangeThumb = true;
            }

            else if (_rcUpArrow.Contains(e.X, e.Y))
            {
                _isMoveThumb = false;
                _isClickFilterItem = false;
                _isChangeThumb = true;

                // Scrolls one Step at once; MouseMoveTimer_Tick repeats it after the button has
                // been held for 10 ticks.
                UpMoveThumb(Step);

                // Tells MouseMoveTimer_Tick which direction to repeat.
                _isUpActive = true;
                repaint = true;

                _mouseMoveTimer.Start();
            }

            else if (_rcDownArrow.Contains(e.X, e.Y))
            {
                _isMoveThumb = false;
                _isClickFilterItem = false;
                _isChangeThumb = true;

                // Scrolls one Step at once; held presses repeat through the timer.
                DownMoveThumb(Step);

                _isDownActive = true;
                repaint = true;
                _mouseMoveTimer.Start();
            }
            else
            {
                // Parts of the track above and below the thumb; a press in either pages by
                // _pageSize.
                Rectangle slideUpArrow = new Rectangle(_rcTrack.Left, _rcTrack.Top, _rcTrack.Width, _rcThumb.Top - _rcTrack.Top);
                Rectangle slideDownArrow = new Rectangle(_rcTrack.Left, _rcThumb.Bottom, _rcTrack.Width, _rcTrack.Bottom - _rcThumb.Bottom);
                if (slideUpArrow.Contains(e.X, e.Y))
                {
                    //向上翻整页
                    _isClickFilterItem = false;
                    _isChangeThumb = true;

                    //如果当前已经是第0个了，那么后边的操作就不会有了，主要是为了防止显示的最后一个是当前股票，而滚动条还没有置为最下，结果还可以点击滚动条上面的区间
                    if (_startPos > 0)
                    {
                        // Paging up: with _startPos 20 and _pageSize 8, Position becomes 12 and
                        // the window [12,20); with _startPos 5, Position becomes 0 and the window
                        // [0,8).
                        int temp = 0;
                        if (_startPos > _pageSize)
                        {
                            temp = _startPos - _pageSize;
                        }
                        // Set before the window moves, as in UpMoveThumb, so the thumb is placed
                        // from the old window.
                        Position = temp;
                        if (_startPos > _pageSize)
                        {
                            _startPos -= _pageSize;
                            _endPos -= _pageSize;
                        }
                        else
                        {
                            _startPos = 0;
                            _endPos = _pageSize;
                        }

                        repaint = true;
                    }
                }
                else if (slideDownArrow.Contains(e.X, e.Y))
                {
                    //向下翻整页
                    _isClickFilterItem = false;
                    _isChangeThumb = true;

                    //如果当前已经到底了，那么就不需要往下滚了，后边的都不用执行了
                    if (_endPos < _totalCount)
                    {
                        // Paging down with _pageSize 8 and 30 rows: _endPos 16 gives Position 23
                        // and window [16,24); _endPos 26 gives Position 30 and window [22,30).
                        int temp = _totalCount;
                        if (_endPos + _pageSize < _totalCount)
                        {
                            temp = _endPos + _pageSize - 1;
                        }

                        Position = temp;
                        if (_endPos + _pageSize < _totalCount)
                        {
                            _startPos += _pageSize;
                            _endPos += _pageSize;
                        }
                        else
                        {
                            _startPos = _totalCount - _pageSize;
                            _endPos = _totalCount;
                        }

                        repaint = true;
                    }
                }
                else if (_rcTrack.Contains(e.X, e.Y))
                {
                    // A press on the track outside both paging areas only marks the press as a
                    // scrollbar press.
                    _isClickFilterItem = false;
                }
            }
            if (repaint)
            {
                // Repaints once the state above is settled; the arrow paths have also repainted
                // inside UpMoveThumb or DownMoveThumb.
                RepaintFilterItems();
            }
        }

        //鼠标滚动事件
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            TrackMouseWheel(e);
        }

        /// <summary>
        /// 响应鼠标滚动事件，本来想让这个变成公共的，方便外部调用来实现鼠标滚动的，但是要接收参数MouseWheel,这个参数又是protected的
        /// </summary>
        /// <param name="e"></param>
        public void TrackMouseWheel(MouseEventArgs e)
        {
            // Only the sign of Delta counts: any positive value moves one Step up, and zero or
            // negative moves one Step down, so a Delta of 240 still moves one Step.
            _isUpActive = false;
            _isDownActive = false;
            _isChangeThumb = true;
            if (e.Delta > 0)
            {
                UpMoveThumb(Step);
                _isUpActive = true;
            }
            else
            {
                DownMoveThumb(Step);
                _isDownActive = true;
            }
        }

        //鼠标弹起事件
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends a drag and resets the hold counter, so the next arrow hold waits another 10
            // ticks before repeating.
            _isMoveThumb = false;
            _mouseInArrowTime = 0;
            _mouseMoveTimer.Stop();
        }

        //画内容页时
        private void panelContent_Paint(object sender, PaintEventArgs e)
        {
            // Draws the same content as OnPaint onto the sender's Graphics.
            draw(e.Graphics);
        }

        //鼠标点击事件
        private void panelContent_MouseClick(object sender, MouseEventArgs e)
        {
            // Unlike OnMouseClick, this bounds the index by _pageSize rather than by the list
            // count and does not check _isClickFilterItem.
            int selectIndex = GetRecordIndex(e.Location);

            // Rejects any index of _pageSize or more.
            if (selectIndex < 0 || selectIndex >= _pageSize)
            {
                return;
            }
            if (_seclist != null && _seclist.Count > selectIndex)
            {
                SelectRow(selectIndex);
            }

            if (MouseClickSelect != null)
            {
                MouseClickSelect(sender, e);
            }
        }

        //鼠标双击事件
        private void panelContent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same checks as panelContent_MouseClick, then records the index and raises the
            // double-click event.
            int selectIndex = GetRecordIndex(e.Location);
            if (selectIndex < 0 || selectIndex >= _pageSize)
            {
                return;
            }
            if (_seclist == null || _seclist.Count < selectIndex)
            {
                return;
            }
            if (MouseDoubleClickSelect == null)
            {
                return;
            }

            _oldSelectIndex = selectIndex;
            MouseDoubleClickSelect(sender, e);
        }

        #endregion

        #region  Draw Methods

        /// <summary>
        /// 获取画笔
        /// </summary>
        /// <param name="color">颜色</param>
        /// <param name="width">宽度</param>
        /// <param name="dashStyle">画笔类型</param>
        /// <returns></returns>
        public Pen GetPen(Color color, int width, DashStyle dashStyle)
        {
            // Returns one shared Pen, changed on every call. Callers use it before the next GetPen
            // call and never dispose it; the class's Dispose releases it.
            if (pen == null)
                pen = new Pen(color);
            pen.Color = color;
            pen.Width = width;
            pen.DashStyle = dashStyle;
            return pen;
        }

        /// <summary>
        /// 获取画刷
        /// </summary>
        /// <param name="color">颜色</param>
        /// <returns></returns>
        public SolidBrush GetBrush(Color color)
        {
            // Returns one shared SolidBrush, recoloured on every call; it has the same ownership
            // rules as GetPen.
            if (brush == null)
                brush = new SolidBrush(color);
            else
                brush.Color = color;
            return brush;
        }

        
       /// <summary>
       /// Every get disposes the previous buffer and its target Graphics and allocates a new one
       /// the size of the panel, so callers fetch it once per paint and keep it under the obj lock.
       /// </summary>
       public BufferedGraphics MyBuffer
        {
            get
            {
                // C# locks are re-entrant, so PaintStock and RepaintFilterItems can call this
                // while already holding obj.
                lock (obj)
                {
                    if (this != null)
                    {
                        if (myBuffer != null)
                        {
                            myBuffer.Dispose();
                            myBuffer = null;
                        }
                        if (bufferTarget != null)
                        {
                            bufferTarget.Dispose();
                            bufferTarget = null;
                        }
                        // Recorded so the buffer covers the panel's current Size, which may differ
                        // from ControlWidth.
                        bufferSize = this.Size;
                        if (myBuffer == null)
                        {
                            // Graphics for the control's screen surface; Render copies the buffer
                            // onto it.
                            bufferTarget = this.CreateGraphics();
                            myBuffer = currentContext.Allocate(bufferTarget, new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));
                        }
                    }
                    return myBuffer;
                }
            }
        }

        /// <summary>
        /// Hides Component.Dispose() to release the buffer, the shared pen and brush and the path
        /// before the base cleanup.
        /// </summary>
        public new void Dispose()
        {
            lock (obj)
            {
                //释放缓冲区
                if (myBuffer != null)
                    myBuffer.Dispose();
                myBuffer = null;
                if (bufferTarget != null)
                {
                    bufferTarget.Dispose();
                    bufferTarget = null;
                }
            }
            if (brush != null)
            {
                brush.Dispose();
                brush = null;
            }
            if (pen != null)
            {
                pen.Dispose();
                pen = null;
            }
            if (gp != null)
            {
                gp.Dispose();
                gp = null;
            }
            // True when called from Dispose(bool). Skipping base.Dispose there breaks the loop
            // Dispose() → base.Dispose() → Dispose(bool) → Dispose().
            if (!_inBaseDispose)
            {
                base.Dispose();
            }
        }


        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="g">绘制参数</param>
        private void draw(Graphics g)
        {
            // A full draw clears the scrolled flag before rebuilding the layout.
            _isChangeThumb = false;
            if (_seclist == null)
            {
                return;
            }
            // Refreshed only here; the scroll helpers rely on this value between draws.
            _totalCount = _seclist.Count;
            DrawFormBackGround(g);
            //清除数据
            ClearFormSetting();

            //绘制列表数据
            int curWidth = _controlWidth - 2 * LineWidth;

            //要绘制项的开始结束坐标
            int startRecordIndex = 0;
            // Branches below pick the window; if none applies, both ends stay 0 and no rows are
            // drawn.
            int endRecordIndex = 0;
            
            // Keep the current window when no row is selected or the selected row is already
            // visible inside it, so repainting does not scroll.
            if (_startPos != -1 && _endPos != -1 && (_oldSelectIndex < 0 || (_oldSelectIndex >= _startPos && _oldSelectIndex < _endPos)))
            {
                startRecordIndex = _startPos;
                endRecordIndex = _endPos;
            }
            else if (_startPos == -1 && _endPos == -1)
            {
                // First draw after ClearForm: the window ends at the selection when it lies past
                // the first page. Selection 12 with _pageSize 8 gives [5,13); the end is then
                // clamped to the row count.
                if (_oldSelectIndex >= _pageSize)
                {
                    startRecordIndex = _oldSelectIndex - _pageSize + 1;
                }

                endRecordIndex = startRecordIndex + _pageSize;
                if (endRecordIndex > _totalCount)
                {
                    endRecordIndex = _totalCount;
                }
            }
            else if (_oldSelectIndex < _startPos)
            {
                // Selection above the window: it becomes the top row, so selection 3 with window
                // [10,18) gives [3,11). The end is not clamped here.
                startRecordIndex = _oldSelectIndex;
                endRecordIndex = _oldSelectIndex + _pageSize;    
            }
            else if (_oldSelectIndex >= _endPos && _endPos != -1)
            {
                // Selection at or past the window end: it becomes the bottom row, so selection 20
                // gives [13,21).
                startRecordIndex = _oldSelectIndex - _pageSize + 1;
                endRecordIndex = _oldSelectIndex + 1;
            }

            //如果数据个数大于pageSize，那么就需要滚动条
            if (_seclist.Count > _pageSize)
            {
                // Reserves the scrollbar column: with ControlWidth 200 the row width goes from 198
                // to 183.
                curWidth -= ArrowLength - LineWidth;

                //上下箭头区域
                _rcUpArrow = new Rectangle(_controlWidth - ArrowLength, LineWidth, ArrowLength, ArrowLength);
                // Down arrow sits at the bottom edge, inside the one-pixel border.
                _rcDownArrow = new Rectangle(_controlWidth - ArrowLength, this.Height - ArrowLength - LineWidth, ArrowLength, ArrowLength);
                // Track lies between the arrows, two pixels narrower than them: with Height 225 it
                // starts at Y 17 and is 225 - 32 - 2 = 191 high.
                _rcTrack = new Rectangle(_controlWidth - ArrowLength, LineWidth + ArrowLength, ArrowLength - 2 * LineWidth, this.Height - 2 * ArrowLength - 2 * LineWidth);

                //修改滚动条的位置，要加1，主要是考虑TotalCount等于0的时候，会直接定位到最后的一个过滤项的问题
                if (_totalCount > 0)
                {
                    // ClearFormSetting reset _position to -1, so this assignment always reaches
                    // SetThumbRect; _startPos and _endPos still hold the previous window at this
                    // point.
                    if (_oldSelectIndex > -1)
                    {
                        Position = _oldSelectIndex;
                    }
                    else
                    {
                        Position = 0;
                    }
                }

                //绘制滚动条区域
                DrawTrackBk(g);
                // Drawn after the track background so that the thumb lies on top of it.
                DrawThumb(g);
                DrawUpDownArrow(g);

                _mouseMoveTimer.Interval = 15;
                // Stays off until a press on the thumb or an arrow starts it.
                _mouseMoveTimer.Enabled = false;
                // ClearFormSetting detached this handler earlier in the same draw, so repeated
                // draws keep a single subscription.
                _mouseMoveTimer.Tick += new EventHandler(MouseMoveTimer_Tick);//设置类型匹配的方法。
            }
            //绘制过滤项
            _startPos = startRecordIndex;
            // Stored for hit-testing, RepaintFilterItems and the scroll helpers.
            _endPos = endRecordIndex;

            DrawFilterItems(g, startRecordIndex, endRecordIndex, curWidth); 
        }

        /// <summary>
        /// 画过滤条记录
        /// </summary>
        /// <param name="g">绘图控件</param>
        /// <param name="startIndex">开始</param>
        /// <param name="endIndex">结束</param>
        /// <param name="width">宽度</param>
        private void DrawFilterItems(Graphics g, int startIndex, int endIndex, int width)
        {
            TreeListFilterDrawData drawData = null;

            // Y starts at VerticalStartPosition and advances one row height per row, so each row's
            // text sits 5 px below the top of its row fill.
            float y = VerticalStartPosition, x = HorizontalStartPosition;

            // The window has not been set.
            if (startIndex < 0)
            {
                return;
            }
            // A window that reaches past the list draws nothing, for example after the list has
            // shrunk.
            if (_seclist.Count < endIndex)
            {
                return;
            }
            for (int i = startIndex; i < endIndex; i++)
            {
                drawData = _seclist[i];
                // A null entry stops the drawing of all later rows.
                if (drawData == null)
                {
                    return;
                }
                
                //字体颜色
                Color recordTextColor = CNormal;

                PointF pt = GetRecordLocation(i);

                if (drawData.IsSelect)
                {
                    //当前选择的股祟     
                    recordTextColor = CSelectFore;
                    // The fill spans the row width passed in, which already excludes the scrollbar
                    // column.
                    g.FillRectangle(GetBrush(CSelectBack), pt.X, pt.Y, width, _height);
                }
                else
                {
                    // A fully transparent fill leaves the background unchanged.
                    g.FillRectangle(GetBrush(Color.Transparent), pt.X, pt.Y, width, _height);
                }

                x = HorizontalStartPosition;
                //绘制过滤条记录
                //简拼汉字
                x = DrawString(g, drawData.PreData, recordTextColor, x, y);
                //中文名称亦或继续是简拼
                x = DrawString(g, drawData.MiddleData, recordTextColor, x, y);
                //带有当前头标或者其他股祟不在这里，那么绘制头标和
                x = DrawString(g, drawData.PostData, recordTextColor, x, y);

                y += _height;
            }
        }

        /// <summary>
        /// 绘制通用信息
        /// </summary>
        /// <param name="g">绘制句柄</param>
        private void DrawFormBackGround(Graphics g)
        {
            // Draws four one-pixel border lines around a ControlWidth × Height rectangle, then
            // fills the inside.
            try
            {
                g.DrawLine(GetPen(ColorFormBorder, LineWidth, DashStyle.Solid), new Point(0, 0), new Point(0, this.Height - LineWidth));
                g.DrawLine(GetPen(ColorFormBorder, LineWidth, DashStyle.Solid), new Point(0, 0), new Point(_controlWidth - LineWidth, 0));
                g.DrawLine(GetPen(ColorFormBorder, LineWidth, DashStyle.Solid), new Point(_controlWidth - LineWidth, 0), new Point(_controlWidth - LineWidth, this.Height - LineWidth));
                g.DrawLine(GetPen(ColorFormBorder, LineWidth, DashStyle.Solid), new Point(0, this.Height - LineWidth), new Point(_controlWidth - LineWidth, this.Height - LineWidth));
                g.FillRectangle(GetBrush(ColorFormBack), LineWidth, LineWidth, _controlWidth - 2 * LineWidth, this.Height - 2 * LineWidth);

            }
            catch (Exception)
            {
                // If any drawing call throws, the whole surface is cleared to BackColor instead.
                g.Clear(this.BackColor);
            }
        }

        /// <summary>
        /// 清楚设置数据
        /// </summary>
        private void ClearFormSetting()
        {
            //去掉垂直滚动条的事件
            _mouseMoveTimer.Tick -= new EventHandler(MouseMoveTimer_Tick);

            // Resets the arrow highlights and the thumb position before the layout is rebuilt.
            _isUpActive = false;
            _isDownActive = false;
            _position = -1;

            // Empty rectangles keep hit tests from matching and make DrawThumb and DrawUpDownArrow
            // return early when the list fits on one page.
            _rcUpArrow = new Rectangle();
            _rcDownArrow = new Rectangle();
            _rcTrack = new Rectangle();
            _rcThumb = new Rectangle();
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearForm()
        {
            // Clearing the window makes the next draw take the first-draw branch and derive the
            // window from the selection.
            _startPos = -1;
            _endPos = -1;
        }
        /// <summary>
        /// 输出数据
        /// </summary>
        /// <param name="g">绘制参数</param>
        /// <param name="data">数据</param>
        /// <param name="fontColor">颜色</param>
        /// <param name="startPosition">开始X坐标</param>
        /// <param name="yPosition">Y坐标</param>
        /// <returns></returns>
        private float DrawString(Graphics g, TreeListFilterSingleData data, Color fontColor, float startPosition, float yPosition)
        {
            // A null or empty segment adds no width and returns the X unchanged.
            if (data != null && !"".Equals(data.StrValue))
            {
                //正常情况下
                if (data.IsMatchWord)
                {
                    // Matched segments use CMatch even in the selected row.
                    g.DrawString(data.StrValue, FNormal, GetBrush(CMatch), new PointF(startPosition, yPosition));
                }
                else
                {
                    g.DrawString(data.StrValue, FNormal, GetBrush(fontColor), new PointF(startPosition, yPosition));
                }

                // Typographic measurement leaves out the default padding, so the next segment
                // starts right after this one.
                SizeF size = g.MeasureString(data.StrValue, FNormal, this.Size, StringFormat.GenericTypographic);
                startPosition += size.Width;
            }
            return startPosition;
        }
        #endregion


        /// <summary>
        /// 输出股祟列表
        /// </summary>
        /// <param name="lstValue">股祟列表</param>
        public void PaintStock(List<TreeListFilterDrawData> lstValue)
        {
            // A null list is ignored and the previous list stays in place.
            if (lstValue == null)
                return;
            _lstInfos.Clear();
            // Keeps the caller's list by reference; later IsSelect changes and Dispose(bool) act
            // on that same list.
            _seclist = lstValue;
            lock (obj)
            {
                BufferedGraphics myBuffer = MyBuffer;
                Graphics g = myBuffer.Graphics;
                // Full draw, including recomputing the window from the selection.
                draw(g);

                //输出到绘图卡
                myBuffer.Render();
            }
        }

        /// <summary>
        /// 重新绘制过滤项
        /// </summary>
        private void RepaintFilterItems()
        {
            // Redraws with the current window and thumb rectangle as they stand, unlike draw,
            // which resets _position and the scrollbar rectangles.
            lock (obj)
            {
                BufferedGraphics myBuffer = MyBuffer;
                Graphics g = myBuffer.Graphics;
                this.DrawFormBackGround(g);

                int curWidth = _controlWidth - 2 * LineWidth;
                // The scrollbar is drawn only when the list is longer than one page, matching the
                // layout in draw.
                if (_seclist != null && _seclist.Count > _pageSize)
                {
                    curWidth -= ArrowLength - LineWidth;

                    this.DrawTrackBk(g);
                    this.DrawThumb(g);
                    this.DrawUpDownArrow(g);
                }
                this.DrawFilterItems(g, _startPos, _endPos, curWidth);

                // Copies the off-screen buffer onto the control's surface.
                myBuffer.Render();
            }
        }

        /// <summary>
        /// 选择行，更改鼠标前移后行的背景颜色，不填充背景，从继承考虑，用override...
        /// </summary>
        /// <param name="index">当前行</param>
        public void SelectRow(int index)
        {
            if (_seclist == null || _seclist.Count == 0)
            {
                return;
            }
            // Reselecting the current row does nothing and does not repaint.
            if (_oldSelectIndex == index)
            {
                return;
            }
            // The old row's flag is cleared only when its index is still inside the list.
            if (_oldSelectIndex != -1 && _seclist.Count > _oldSelectIndex)
            {
                _seclist[_oldSelectIndex].IsSelect = false;
            }
            if (index != -1 && _seclist.Count > index)
            {
                _seclist[index].IsSelect = true;
            }
            _oldSelectIndex = index;
            // An index of -1 clears the selection without repainting.
            if (index < 0)
            {
                return;
            }
            // The full draw may move the window so that the new row is visible.
            PaintStock(_seclist);
        }

        /// <summary>
        /// 当前过滤项的位置
        /// </summary>
        /// <param name="selectIndex">选择的索引号</param>
        /// <returns></returns>
        private PointF GetRecordLocation(int selectIndex)
        {
            // X 1 sits just inside the border; Y is relative to the window, so index 12 with
            // _startPos 10 gives Y 51.
            return new PointF(1, (selectIndex - _startPos) * _height + 1);
        }

        /// <summary>
        /// 根据鼠标的位置取得当前过滤项的位置
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private int GetRecordIndex(Point p)
        {
            // Integer division: Y values 0 to 24 map to _startPos, 25 to 49 to _startPos + 1, and
            // so on.
            return p.Y / _height + _startPos;
        }


        #region 绘制滚动条
        //绘制滑块区域      
        private void DrawTrackBk(Graphics graphics)
        {
            graphics.DrawRectangle(GetPen(ColorTrack, LineWidth, DashStyle.Solid), _rcTrack);
            graphics.FillRectangle(GetBrush(ColorTrack), _rcTrack);
        }

        //绘制滑块
        private void DrawThumb(Graphics graphics)
        {
            // Draws no thumb when it is empty or under 3 px high.
            if (_rcThumb.Width == 0 || _rcThumb.Height < 3)
            {
                return;
            }
            DrawNewStyle(graphics, _rcThumb);
            //绘制滚动条的三道横线
            if (_rcThumb.Height > 12)
            {
                // Grip: three dark lines at the middle row and 2 px above and below it, then three
                // light lines at -1, +1 and +3. They span about the centre of the thumb, so a
                // thumb 16 wide at X 0 gets dark lines from X 5 to 10.
                int midHiegth = _rcThumb.Y + _rcThumb.Height / 2;

                graphics.DrawLine(GetPen(BarThreeLineColor1, LineWidth, DashStyle.Solid), _rcThumb.Width / 2 - 6 + _rcThumb.X + 3, midHiegth - 2,
                    _rcThumb.Width / 2 - 6 + _rcThumb.X + 8, midHiegth - 2);
                graphics.DrawLine(GetPen(BarThreeLineColor1, LineWidth, DashStyle.Solid), _rcThumb.Width / 2 - 6 + _rcThumb.X + 3, midHiegth,
                    _rcThumb.Width / 2 - 6 + _rcThumb.X + 8, midHiegth); ;
                graphics.DrawLine(GetPen(BarThreeLineColor1, LineWidth, DashStyle.Solid), _rcThumb.Width / 2 - 6 + _rcThumb.X + 3, midHiegth + 2,
                    _rcThumb.Width / 2 - 6 + _rcThumb.X + 8, midHiegth + 2);

                graphics.DrawLine(GetPen(BarThreeLineColor2, LineWidth, DashStyle.Solid), _rcThumb.Width / 2 - 6 + _rcThumb.X + 4, midHiegth - 1,
                    _rcThumb.Width / 2 - 6 + _rcThumb.X + 9, midHiegth - 1);
                graphics.DrawLine(GetPen(BarThreeLineColor2, LineWidth, DashStyle.Solid), _rcThumb.Width / 2 - 6 + _rcThumb.X + 4, midHiegth + 1,
                    _rcThumb.Width / 2 - 6 + _rcThumb.X + 9, midHiegth + 1);
                graphics.DrawLine(GetPen(BarThreeLineColor2, LineWidth, DashStyle.Solid), _rcThumb.Width / 2 - 6 + _rcThumb.X + 4, midHiegth + 3,
                    _rcThumb.Width / 2 - 6 + _rcThumb.X + 9, midHiegth + 3);
            }
        }

        //绘制上下箭头
        private void DrawUpDownArrow(Graphics graphics)
        {
            // Empty arrow rectangles mean the list fits on one page, so no arrows are drawn.
            if (_rcUpArrow.Width == 0 || _rcDownArrow.Height == 0)
            {
                return;
            }
            DrawNewStyle(graphics, _rcUpArrow);
            DrawNewStyle(graphics, _rcDownArrow);

            // arrStepNext is drawn in the up-arrow box and arrStepForward in the down-arrow box.
            Point[] arrStepForward = new Point[3]; //前移按钮
            Point[] arrStepNext = new Point[3]; //后移按钮			


            Point[] arrStepThreeLine1 = new Point[2]; //线
            Point[] arrStepThreeLine2 = new Point[3]; //线

            // Upward triangle around cx = Left + Width/2: tip at (cx-1, Top+W/2-2) and base from
            // cx-3 to cx+1 two pixels lower. Width also serves as the vertical offset because the
            // arrow boxes are square.
            arrStepNext[0].X = _rcUpArrow.Left + _rcUpArrow.Width / 2 - 1;
            arrStepNext[1].X = _rcUpArrow.Left + _rcUpArrow.Width / 2 - 3;
            arrStepNext[2].X = _rcUpArrow.Left + _rcUpArrow.Width / 2 + 1;

            arrStepNext[0].Y = _rcUpArrow.Top + _rcUpArrow.Width / 2 - 2;
            arrStepNext[1].Y = _rcUpArrow.Top + _rcUpArrow.Width / 2;
            arrStepNext[2].Y = _rcUpArrow.Top + _rcUpArrow.Width / 2;

            arrStepThreeLine1[0].X = _rcUpArrow.Left + _rcUpArrow.Width / 2 - 2;
            arrStepThreeLine1[1].X = _rcUpArrow.Left + _rcUpArrow.Width / 2 + 2;
            arrStepThreeLine1[0].Y = _rcUpArrow.Top + _rcUpArrow.Width / 2 + 1;
            arrStepThreeLine1[1].Y = _rcUpArrow.Top + _rcUpArrow.Width / 2 + 1;

            // Downward triangle: tip at Bottom - W/2 + 1 and base two pixels above it.
            arrStepForward[0].X = _rcDownArrow.Left + _rcDownArrow.Width / 2 - 1;
            arrStepForward[1].X = _rcDownArrow.Left + _rcDownArrow.Width / 2 - 3;
            arrStepForward[2].X = _rcDownArrow.Left + _rcDownArrow.Width / 2 + 1;

            arrStepForward[0].Y = _rcDownArrow.Bottom - _rcDownArrow.Width / 2 + 1;
            arrStepForward[1].Y = _rcDownArrow.Bottom - _rcDownArrow.Width / 2 - 1;
            arrStepForward[2].Y = _rcDownArrow.Bottom - _rcDownArrow.Width / 2 - 1;

            arrStepThreeLine2[0].X = _rcDownArrow.Left + _rcDownArrow.Width / 2 - 0;
            arrStepThreeLine2[1].X = _rcDownArrow.Left + _rcDownArrow.Width / 2 - 0;
            arrStepThreeLine2[2].X = _rcDownArrow.Left + _rcDownArrow.Width / 2 + 2;

            arrStepThreeLine2[0].Y = _rcDownArrow.Bottom - _rcDownArrow.Width / 2 + 2;
            arrStepThreeLine2[1].Y = _rcDownArrow.Bottom - _rcDownArrow.Width / 2 + 0;
            arrStepThreeLine2[2].Y = _rcDownArrow.Bottom - _rcDownArrow.Width / 2 + 0;

            //绘制前进后退按钮
            if (_isUpActive)
            {
                graphics.FillPolygon(GetBrush(BarArrowUpColor), arrStepNext);
                graphics.DrawPolygon(GetPen(BarArrowUpColor, LineWidth, DashStyle.Solid), arrStepNext);
            }
            else
            {
                graphics.FillPolygon(GetBrush(BarArrowUpColor), arrStepNext);
                graphics.DrawPolygon(GetPen(BarArrowUpColor, LineWidth, DashStyle.Solid), arrStepNext);
            }
            if (_isDownActive)
            {
                graphics.FillPolygon(GetBrush(BarArrowUpColor), arrStepForward);
                graphics.DrawPolygon(GetPen(BarArrowUpColor, LineWidth, DashStyle.Solid), arrStepForward);
            }
            else
            {
                graphics.FillPolygon(GetBrush(BarArrowUpColor), arrStepForward);
                graphics.DrawPolygon(GetPen(BarArrowUpColor, LineWidth, DashStyle.Solid), arrStepForward);
            }

        }

        //绘画矩形
        private void DrawNewStyle(Graphics graphics, Rectangle rec)
        {
            // DrawRectangle covers Width+1 pixels, so shrinking by one keeps the outline inside
            // rec.
            Rectangle rect = new Rectangle(rec.X, rec.Y, rec.Width - LineWidth, rec.Height - LineWidth);
            graphics.DrawRectangle(GetPen(PenBarBoulderColor, LineWidth, DashStyle.Solid), rect);
            rect = new Rectangle(rec.X + LineWidth, rec.Y + LineWidth, rec.Width - 2 * LineWidth, rec.Height - 2 * LineWidth);
            LinearGradientBrush linegarentBrush;
            // An angle of 0 makes the gradient run left to right; each brush is disposed when its
            // using block ends.
            using (linegarentBrush = new LinearGradientBrush(rect, BarHighLightBeginColor, BarHighLightEndColor, 0.0f))
            {
                graphics.FillRectangle(linegarentBrush, rect);

                // Boxes 5 px high or less get only the outer gradient, with no inner fill or
                // highlight line.
                if (rec.Height > 5)
                {
                    rect = new Rectangle(rec.X + 2 * LineWidth, rec.Y + 2 * LineWidth, rec.Width - 4 * LineWidth, rec.Height - 4 * LineWidth);
                    using (linegarentBrush = new LinearGradientBrush(rect, BarBeginColor, BarEndColor, 0.0f))
                    {
                        graphics.FillRectangle(linegarentBrush, rect);
                        // Vertical highlight line along the left edge of the inner fill.
                        graphics.DrawLine(GetPen(BarBeginColor, LineWidth, DashStyle.Solid), rec.Left + 2 * LineWidth, rec.Top + 2 * LineWidth, rec.Left + 2 * LineWidth, rec.Bottom - 3 * LineWidth);
                    }
                }
            }
        }
        //设置滚动条滑块尺寸

        private void SetThumbRect()
        {
            // With no rows the thumb fills the whole track.
            if (_totalCount == 0)
            {
                _yThumb = _rcTrack.Y;
                _lenThumb = _rcTrack.Height;
            }
            else if (_pageSize != 0 && _totalCount != 0)
            {

                // Number of scroll steps: 40 rows with a page of 8 give 32.
                int distance = _totalCount - _pageSize;
                // With track height 191, a page of 8 and 40 rows: 191*8/40 = 38; anything shorter
                // is raised to ThumbMinLength.
                _lenThumb = _rcTrack.Height * _pageSize / _totalCount; //滑块长度：滑道长度 * 翻页大小 / 总数
                if (_lenThumb < ThumbMinLength)
                {
                    _lenThumb = ThumbMinLength;
                }

                // With track top 17, height 191 and length 38, Position 16 gives 17 + 16*153/32 =
                // 93. Position 23 at or past _endPos uses 23-8+1 = 16 and also gives 93. Inside
                // the window _yThumb keeps its previous value.
                if (Position <= _startPos)
                {
                    _yThumb = _rcTrack.Top + Position * (_rcTrack.Height - _lenThumb) / distance;
                }
                else if (Position >= _endPos)
                {
                    //* 第一项Y坐标： 滑道上端 + 当前位置 * （滑道长度 - 滑块长度） / 间隔数
                    _yThumb = _rcTrack.Top + (Position - _pageSize + 1) * (_rcTrack.Height - _lenThumb) / (distance);
                }

                // Keeps the thumb from rising above the track.
                if (_yThumb < _rcTrack.Top)
                {
                    _yThumb = _rcTrack.Top;
                }
            }

            _rcThumb.X = _rcTrack.X;
            _rcThumb.Y = _yThumb;
            _rcThumb.Width = _rcTrack.Width + 2;
            //要加2是为了将_rcThumb左右边都超出一个像素，保证全部覆盖，没有缝，否则会出现白缝
            _rcThumb.Height = _lenThumb;
        }

        //向上移动滚动块
        private void UpMoveThumb(int step)
        {
            // At the top nothing moves. Otherwise, with _startPos 3 and step 4, Position becomes 0
            // and the window snaps to [0,_pageSize).
            if (_startPos > 0)
            {
                int temp = 0;
                if (_startPos > step)
                {
                    temp = _startPos - step;
                }
                // Set before the window moves, so the thumb is placed from the old window.
                Position = temp;
                if (_startPos > step)
                {
                    _startPos -= step;
                    _endPos -= step;
                }
                else
                {
                    _startPos = 0;
                    _endPos = _pageSize;
                }

                RepaintFilterItems();
            }
        }

        //向下移动滚动块
        private void DownMoveThumb(int step)
        {
            //如果当前已经到底了，那么就不需要往下滚了，后边的都不用执行了
            if (_endPos < _totalCount)
            {
                // With window [8,16), 30 rows and step 1, Position becomes 16 and the window
                // [9,17); with _endPos 29 and step 4, Position becomes 30 and the window [22,30).
                int temp = _totalCount;
                if (_endPos + step < _totalCount)
                {
                    temp = _endPos + step - 1;
                }

                Position = temp;

                if (_endPos + step < _totalCount)
                {
                    _startPos += step;
                    _endPos += step;
                }
                else
                {
                    // Near the end the window snaps to the last full page.
                    _startPos = _totalCount - _pageSize;
                    _endPos = _totalCount;
                }

                RepaintFilterItems();
            }
        }
        #endregion
      

        #region 滚动条处理
        //过滤项总数
        private int _totalCount;
        //是否移动滚动块
        private bool _isMoveThumb;
        //滚动块尺寸
        private Rectangle _rcUpArrow;
        /// <summary>
        /// Scrollbar rectangles in client coordinates, set by draw, SetThumbRect and thumb drags,
        /// and emptied by ClearFormSetting.
        /// </summary>
        private Rectangle _rcDownArrow;
        private Rectangle _rcTrack;
        private Rectangle _rcThumb;
        //滚动条的长度
        private int _lenThumb;
        //滚动块的起始坐标
        private int _yThumb;
        //鼠标是否位于上箭头的上边
        private bool _isUpActive;
        //鼠标是否位于下箭头的上边
        private bool _isDownActive;
        /// <summary>
        /// Client point of the last press on the thumb.
        /// </summary>
        private int _MouseXBegin;
        private int _MouseYBegin;

        /// <summary>
        /// Current off-screen buffer and the screen Graphics it renders to, replaced on each
        /// MyBuffer read.
        /// </summary>
        private BufferedGraphics myBuffer;
        private Graphics bufferTarget;
        /// <summary>
        /// Set by Dispose(bool) so the public Dispose() skips base.Dispose().
        /// </summary>
        private bool _inBaseDispose;
        private Size bufferSize;

        /// <summary>
        /// Shared drawing objects, created on first use by GetPen and GetBrush.
        /// </summary>
        private Pen pen;
        private SolidBrush brush;
        private int _downLeftdistance;
        /// <summary>
        /// Screen Y at the last handled drag step and at the current tick.
        /// </summary>
        private int _yChangedBefore;
        private int _yChangedNow;
        //时间鼠标停留在上下箭头上的时间
        private int _mouseInArrowTime;

        //选定b时，t标在上下箭^上停留的rg，闪烁更快
        public void MouseMoveTimer_Tick(object sender, EventArgs e)
        {
            // A tick either follows a thumb drag or repeats a held arrow press.
            if (_isMoveThumb)
            {
                // 0 is treated as an unset baseline and replaced by the current pointer Y.
                if (_yChangedBefore == 0)
                {
                    _yChangedBefore = Control.MousePosition.Y;
                }

                _yChangedNow = Control.MousePosition.Y;

                // The pointer has not moved since the last step, so there is nothing to do.
                if (_yChangedNow == _yChangedBefore)
                {
                    return;
                }
                else
                {
                    //落点在上下箭头区域就加速滚动，否则就直接计算到哪个坐标上去
                    int RectangleTopX = 0;
                    int RectangleTopY;
                    Rectangle rc = this.ClientRectangle;
                    // Screen Y of the panel top. A pointer dragged above top + arrow height
                    // scrolls up 4 rows per tick while the thumb is below the up arrow.
                    Point RectangleTopClient = this.PointToScreen(new Point(RectangleTopX, rc.Top));
                    RectangleTopY = RectangleTopClient.Y;

                    if (_yChangedNow < RectangleTopY + _rcUpArrow.Height)
                    {
                        if (_rcThumb.Y > _rcUpArrow.Bottom)
                        {
                            UpMoveThumb(4);
                            //上移滚动块
                            if (Position == _startPos)
                            {
                                // At the top the thumb is pinned just below the up arrow.
                                if (_rcThumb.Y != _rcUpArrow.Bottom)
                                {
                                    _rcThumb.Y = _rcUpArrow.Bottom;
                                }
                            }
                        }
                        RepaintFilterItems();
                        return;
                    }

                    int RectangleBottomX = 0;
                    int RectangleBottomY;
                    rc = this.ClientRectangle;
                    // Screen Y of the panel bottom. A pointer dragged into the bottom arrow zone
                    // scrolls down 4 rows per tick while the thumb is above the down arrow.
                    Point RectangleBottomClient = this.PointToScreen(new Point(RectangleBottomX, rc.Bottom));
                    RectangleBottomY = RectangleBottomClient.Y;
                    //每次移动四个
                    if (_yChangedNow > RectangleBottomY - _rcDownArrow.Height)
                    {
                        if (_rcThumb.Y + _rcThumb.Height <= _rcDownArrow.Y)
                        {
                            DownMoveThumb(4);
                            //下移滚动块
                            if (Position == _endPos)
                            {
                                // At the end the thumb is pinned just above the down arrow.
                                if (_rcThumb.Y != _rcDownArrow.Top - _lenThumb)
                                {
                                    _rcThumb.Y = _rcDownArrow.Top - _lenThumb;
                                }

                            }
                        }
                        RepaintFilterItems();
                        return;
                    }
                    //移动滚动块
                    int differenceMouseY = this.ClientRectangle.Y + _yChangedNow - this.PointToScreen(new
                        Point(0, this.ClientRectangle.Top)).Y;

                    // Converts the pointer to client Y and subtracts the grab offset to get an
                    // absolute thumb top: panel top at screen 300, pointer at 400 and offset 5
                    // give 95.
                    MouseMoveMaker(differenceMouseY - _downLeftdistance, false);
                    // The baseline moves only after a step has been applied.
                    _yChangedBefore = _yChangedNow;
                }
                return;
            }

            // Counts 15 ms ticks while an arrow is held; repeating starts at 10 ticks, about 150
            // ms, and then happens on every tick.
            _mouseInArrowTime++;
            //选定时，fet标在上下箭^上停留的rg，闪烁更快
            if (_mouseInArrowTime >= 10)
            {
                if (_isUpActive)
                {
                    //上移滚动条,如果当前已经在最上边了就不往上滚动了，处理拖着滚动块滚动，如果已经到顶了，再往上拖滚动块放手， 当前项
                    //就会发生变化的问题
                    if (Position == 0)
                    {
                        // Already at the top; a held up-arrow does nothing more.
                        return;
                    }
                    UpMoveThumb(Step);
                }
                //向下滚动条
                //如果当前已经滚到最底下了，不需要往下滚了
                else if (_isDownActive)
                {
                    // Already at the bottom; a held down-arrow does nothing more.
                    if (Position == _totalCount)
                    {
                        return;
                    }

                    DownMoveThumb(Step);
                }
                //将时间计时器初始化，防止时间无限增大，查过100，那么就将其置为10
                if (_mouseInArrowTime > 100)
                {
                    // Resetting to 10 keeps the counter bounded and repeating continues without a
                    // new delay.
                    _mouseInArrowTime = 10;
                }
            }
        }

        /// <summary>
        /// 鼠标移动滑块
        /// </summary>
        /// <param name="distance">移动距离</param>
        /// <param name="plus">是否为增量，如果是返回始点坐标</param>
        private void MouseMoveMaker(int distance, bool plus)
        {
            // A distance of 0 is ignored, whether absolute or relative.
            if (distance == 0)
            {
                return;
            }

            if (!plus)
            {
                _yThumb = distance;
            }
            else
            {
                _yThumb += distance;
            }

            // Dragged above the track: show the first page.
            if (_yThumb < _rcTrack.Top)
            {
                Position = 0;
                _startPos = 0;
                _endPos = _pageSize;
                if (_rcThumb.Y != _rcUpArrow.Bottom)
                {
                    _rcThumb.Y = _rcUpArrow.Bottom;
                }
            }
            else if (_yThumb > _rcTrack.Bottom - _rcThumb.Height)//距离底部打距离为 _rcThumb.Height
            {
                // Dragged past the lowest thumb position: show the last page.
                Position = _totalCount;
                _startPos = _totalCount - _pageSize;

                _endPos = _totalCount;
                if (_rcThumb.Y != _rcDownArrow.Top - _lenThumb)
                {
                    _rcThumb.Y = _rcDownArrow.Top - _lenThumb;
                }
            }
            //否则需要检测始点落点位置，翻页显示
            else
            {
                _rcThumb.X = _rcTrack.X;
                _rcThumb.Y = _yThumb;
                _rcThumb.Width = _rcTrack.Width + 2;
                //要加2是为了将_rcThumb左右边都超出一个像素，保证全部覆盖，没有缝，否则会出现白缝
                _rcThumb.Height = _lenThumb;

                // Maps the thumb top to a start index: with 40 rows, a page of 8, track top 17,
                // height 191 and length 38, a thumb top of 93 gives 76*32/153 = 15, so the window
                // is [15,23).
                int beginOffset = _totalCount - _pageSize;
                int virtualStartPos = (_yThumb - _rcTrack.Top) * beginOffset / (_rcTrack.Height - _lenThumb);

                //如果虽然没有到最底下，但是可以显示的话，让滚动条直接指向最下边
                if (virtualStartPos + _pageSize > _totalCount)
                {
                    // A start too close to the end snaps to the last full page.
                    _startPos = _totalCount - _pageSize;
                    _endPos = _totalCount;
                }
                else
                {
                    _startPos = virtualStartPos;
                    _endPos = virtualStartPos + _pageSize;
                }

                // Written directly, bypassing the setter, so SetThumbRect does not move the
                // dragged thumb and PositionChanged is not raised.
                _position = virtualStartPos;
            }
            
            RepaintFilterItems();
        }
        #endregion


        #region Form Generated Code
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                #region 显式地调用Dispose方法，防止用户忘记调用Dispose方法，造成的资源浪费

                // Set before calling Dispose() so that it does not call base.Dispose() again.
                _inBaseDispose = true;
                // Calls the public Dispose() declared above, which releases the buffer and the
                // drawing objects.
                Dispose();//释放资源：绘图控件

                #region 释放资源：_lstInfos
                if (_lstInfos != null)
                {
                    for (int i = 0; i < _lstInfos.Count; i++)
                    {
                        _lstInfos[i] = null;
                    }
                    _lstInfos.Clear();
                    _lstInfos = null;
                }
                #endregion

                #region 释放资源：_seclist
                // _seclist is the list passed to PaintStock or Seclist, so the caller's own list
                // is emptied here.
                if (_seclist != null)
                {
                    for (int i = 0; i < _seclist.Count; i++)
                    {
                        _seclist[i] = null;
                    }
                    _seclist.Clear();
                    _seclist = null;
                }
                #endregion


                #endregion

                //如果disposing为true，则说明是用户调用Dispose方法来释放资源的。调用的时候Dispose释放资源。
                //如果disposing为false,则说明是由运行库中的Finalize函数自动调用的，这时，说明这个对象并不需要‘马上’释放资源，
                //则不需要再Dispose方法中操作，在这里，仅需一些清理工作即可。
                if (disposing && (components != null))
                {
                    components.Dispose();
                    // The timer is stopped and disposed only inside this branch.
                    if (_mouseMoveTimer != null)
                    {
                        _mouseMoveTimer.Stop();
                        _mouseMoveTimer.Dispose();
                        _mouseMoveTimer = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Cleanup errors are logged and not rethrown, so base.Dispose still runs.
                LanraVel.LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Debug);
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            #region Form Generated Code
            // 
            // TreeListFilterPanel
            //
            this.AutoScroll = true;
            this.Name = "TreeListFilterPanel";
            this.ResumeLayout(false);
            #endregion
        }
        #endregion


        #endregion
    }
}
