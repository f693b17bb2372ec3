/*
 * Draws a one-row strip of clickable tabs inside a quote chart host, and turns mouse clicks into
 * an active-index change, a caption callback or a scroll step. SetTabCaption fills the caption
 * list and a parallel width list, then runs OnSizeChanged to work out how many tabs fit and
 * whether left and right scroll arrows are needed. Each paint in DrawBackground sets the visible
 * count and the full-show flag, draws the visible tabs with DrawNormal, overlays the active tab
 * with DrawActive, then draws the arrows and any child charts. OnMouseClick hit-tests with
 * ClickListItem and falls back to ClickTriangle; both read the window start and visible count left
 * by the last paint, and the click then requests a repaint. TabStyle picks the look: a gradient
 * button bar, or framed rectangles whose highlight can also come from a per-caption selection map.
 */
using LorreNor;
using SolveZa.Base;
using SolveZa.SectorCtrl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// Html页面风格的控件，类似于Html中Table的tr
    /// </summary>
    public class HTabContainer : QuoteControlBase
    {
        /// <summary>
        /// Holds the index that was active before the latest ActiveIndex assignment. It starts at
        /// -2 so it cannot equal any real index.
        /// </summary>
        private int PreActiveIndex;

        public enum TABSTYLE
        {
            TS_BUTTON,        //普通的按钮风格
            TS_NORMALBUTTON   //矩形框风格
        }
        
        bool _drawTheBottomSpliter = false;
        /// <summary>
        /// When true, DrawBackground adds a black horizontal line one pixel below the client bottom
        /// edge, after the tabs and arrows are drawn.
        /// </summary>
        public bool DrawTheBottomSpliter
        {
            get { return _drawTheBottomSpliter; }
            set { _drawTheBottomSpliter = value; }
        }
        private int _tabItemWidth;    //显示Item的宽
        /// <summary>
        /// Receives the previous index and the new index. It is raised only when an ActiveIndex
        /// assignment changes the value.
        /// </summary>
        public delegate void ActiveChanged(int old,int active);
        private ActiveChanged ActiveChangedHandler;       //活动焦点的变化事件
        private List<string> _listTabString;              //标签文本
        
        private bool _isShowArrow;                        //是否显示箭头
        private bool _isFullShow;                         //能否全部显示
        private Rectangle _leftRect;                      //后箭头区域
        private Rectangle _rightRect;                     //前箭头区域
        /// <summary>
        /// Index of the first caption drawn after the left arrow. Only ClickTriangle changes it,
        /// and OnSizeChanged resets it to 0 whenever every tab is shown.
        /// </summary>
        private int _startIndex;
        /// <summary>
        /// Index of the highlighted tab. ActiveIndex, SetIndexOnly and the clamp in SetTabCaption
        /// write it, and DrawActive draws it only when it falls inside the visible window.
        /// </summary>
        private int _activeIndex;
        /// <summary>
        /// Number of tabs that fit, counted from _startIndex. OnSizeChanged and DrawNormal set it,
        /// and it equals the caption count when arrows are not in use.
        /// </summary>
        private int _numMax;
        /// <summary>
        /// Visible tab count fixed by DrawBackground on each paint. The hit tests in OnMouseMove,
        /// ClickListItem and the arrow methods walk exactly this many tabs.
        /// </summary>
        private int _numShowTab;
        /// <summary>
        /// The arrow methods set these flags to record whether the left or right arrow can still
        /// scroll the window.
        /// </summary>
        private bool _isLeftActive;
        private bool _isRightActive;
        /// <summary>
        /// Child chart that the constructor adds to Charts, so DrawBackground always paints it.
        /// Only its placement depends on HasHideButton.
        /// </summary>
        public ButtonArrowsContainer butContainer;
        bool _hasHideButton;
        /// <summary>
        /// When true, OnSizeChanged places butContainer as a 44 x 15 box near the top-right corner;
        /// when false it keeps whatever rectangle it already has.
        /// </summary>
        public bool HasHideButton
        {
            get { return _hasHideButton; }
            set { _hasHideButton = value; }
        }
        private Color _bkCtrlColor;
        private Color _bkColorNormal;
        /// <summary>
        /// Used by DrawActive for the fill right of the last tab, and by DrawNormal for the top
        /// line over the covered area, when CoverBackGround is on.
        /// </summary>
        public Color BKCtrlColor
        {
            get { return _bkCtrlColor; }
            set { _bkCtrlColor = value; }
        }
        /// <summary>
        /// Fill color for unselected tabs in the TS_NORMALBUTTON style only; the button style uses
        /// theme gradients instead.
        /// </summary>
        public Color BkColorNormal
        {
            get { return this._bkColorNormal; }
            set { this._bkColorNormal = value; }
        }
        private Color _bkColorSelect;
        /// <summary>
        /// Fill color in the TS_NORMALBUTTON style, both for the active tab and for captions marked
        /// true in ShownAsSelectedItems.
        /// </summary>
        public Color BkColorSelect
        {
            get { return this._bkColorSelect; }
            set { this._bkColorSelect = value; }
        }

        private Font _fontCaption;
        /// <summary>
        /// Used both to measure captions in SetTabCaption and to draw them. Assigning a new font
        /// does not remeasure widths that were already stored.
        /// </summary>
        public Font FontCaption
        {
            get { return this._fontCaption; }
            set { this._fontCaption = value; }
        }
        private Color _fontColorNormal;
        /// <summary>
        /// Caption color for tabs that are not highlighted, in both styles.
        /// </summary>
        public Color FontColorNormal
        {
            get { return this._fontColorNormal; }
            set { this._fontColorNormal = value; }
        }
        private Color _fontColorSelect;
        /// <summary>
        /// Caption color for the active tab and for captions marked in ShownAsSelectedItems.
        /// </summary>
        public Color FontColorSelect
        {
            get { return this._fontColorSelect; }
            set { this._fontColorSelect = value; }
        }
        private Color _frameColor;
        /// <summary>
        /// Outline color of each tab rectangle in the TS_NORMALBUTTON style.
        /// </summary>
        public Color FrameColor
        {
            get { return this._frameColor; }
            set { this._frameColor = value; }
        }
        private Color _arrowColor;
        public Color ArrowColor
        {
            get { return this._arrowColor; }
            set { this._arrowColor = value; }
        }
        TABSTYLE _tabStyle;     //这个栏的风格

        /// <summary>
        /// Fixed width given to each tab when widths are not measured from the text.
        /// </summary>
        public int TabItemWidth
        {
            get { return _tabItemWidth; }
            // Setting the width rebuilds every tab with isReset true and changeWidthBySelf false.
            // All tabs then get the new fixed width, measured widths are lost, and every
            // ShownAsSelectedItems entry goes back to false.
            set { _tabItemWidth = value;
            if (_listTabString != null && _listTabString.Count > 0)
            {
                string[] strings = _listTabString.ToArray();
                SetTabCaption(strings,true,false);
            }
            }
        }

        /// <summary>
        /// 索引
        /// </summary>
        public int ActiveIndex
        {
            get { return _activeIndex; }
            // No range check is done here: any value is stored, and DrawActive simply skips an
            // index outside the visible window. PreActiveIndex is updated on every assignment, the
            // event fires only on a real change, and a repaint is always requested.
            set { PreActiveIndex = _activeIndex;
            _activeIndex = value;
            if (_activeIndex != PreActiveIndex && ActiveChangedHandler != null)
            {
                ActiveChangedHandler(PreActiveIndex, _activeIndex);
            }
             InvalidateRegion(this);}
        }

        /// <summary>
        /// Chooses the drawing branch in DrawNormal and DrawActive. It also decides whether hit
        /// tests trim the 3-pixel separator at each tab's right edge.
        /// </summary>
        public TABSTYLE TabStyle
        {
            get { return _tabStyle; }
            set { _tabStyle = value; }
        }
        /// <summary>
        /// 活动的Index改变时引发的事件
        /// </summary>
        public event ActiveChanged ActiveChangedHandle
        {
            // Reads the current delegate, builds the combined one, and installs it only if the
            // field still holds the value read. If another thread changed the field in between,
            // the loop retries with the new value, so concurrent subscriptions are not lost.
            add
            {
                ActiveChanged tempHandler;
                ActiveChanged tempHandler2;
                tempHandler = ActiveChangedHandler;
                do
                {
                    tempHandler2 = tempHandler;
                    ActiveChanged handler = (ActiveChanged)Delegate.Combine(tempHandler2, value);
                    tempHandler = Interlocked.CompareExchange<ActiveChanged>(ref ActiveChangedHandler, handler, tempHandler2);

                }
                while (tempHandler != tempHandler2);
            }
            // Mirrors the add accessor: it removes the handler from a snapshot and retries until
            // CompareExchange confirms the field did not change meanwhile.
            remove
            {
                ActiveChanged tempHandler;
                ActiveChanged tempHandler2;
                tempHandler = ActiveChangedHandler;
                do
                {
                    tempHandler2=tempHandler;
                    ActiveChanged handler =(ActiveChanged)Delegate.Remove(tempHandler2, value);
                    tempHandler = Interlocked.CompareExchange<ActiveChanged>(ref ActiveChangedHandler, handler, tempHandler2);
                }
                while (tempHandler != tempHandler2);
            }
        }

        /// <summary>
        /// Returns the live caption list, not a copy. tabWidthList and ShownAsSelectedItems are
        /// kept index- and key-aligned only by SetTabCaption, so editing the list through this
        /// getter leaves them out of step.
        /// </summary>
        public List<string> ListTabString
        {
            get { return _listTabString; }
            private set { }
        }

        bool _showArrowWhentooLong;
        /// <summary>
        /// When false, every tab is drawn from the left edge even if it runs past the right edge,
        /// and no scroll arrows appear.
        /// </summary>
        public bool ShowArrowWhentooLong
        {
            get { return _showArrowWhentooLong; }
            set { _showArrowWhentooLong = value; }
        }

       bool _showBound;
        /// <summary>
        /// Outlines the whole strip, but only in the TS_NORMALBUTTON style.
        /// </summary>
        public bool ShowBound
        {
            get { return _showBound; }
            set { _showBound = value; }
        }

       Dictionary<string, bool> _shownAsSelectedItems;
        /// <summary>
        /// Keyed by caption text. SetTabCaption adds a false entry per caption and a reset clears
        /// the map. In the TS_NORMALBUTTON style, a caption whose entry is true is drawn with the
        /// selected colors.
        /// </summary>
        public Dictionary<string, bool> ShownAsSelectedItems
        {
            get { return _shownAsSelectedItems; }
            set { _shownAsSelectedItems = value; }
        }

        bool _onlyOneSelected;
        /// <summary>
        /// In the TS_NORMALBUTTON style, DrawActive highlights the active tab only when this is
        /// true. Otherwise highlighting comes only from ShownAsSelectedItems.
        /// </summary>
        public bool OnlyOneSelected
        {
            get { return _onlyOneSelected; }
            set { _onlyOneSelected = value; }
        }

        int _besidesTextWith;
        /// <summary>
        /// Padding added to the measured text width for captions without the down-arrow marker,
        /// used only when widths are measured.
        /// </summary>
        public int BesidesTextWith
        {
            get { return _besidesTextWith; }
            set { _besidesTextWith = value; }
        }
        
        bool _coverBackGround;
        /// <summary>
        /// Button style only: fills the space to the right of the last tab when all tabs fit, or
        /// when the last caption is the active one.
        /// </summary>
        public bool CoverBackGround
        {
            get { return _coverBackGround; }
            set { _coverBackGround = value; }
        }

        /// <summary>
        /// Pixel width of each caption, index-aligned with _listTabString. Layout, drawing and hit
        /// testing all sum these entries to find tab edges.
        /// </summary>
        private List<int> tabWidthList = new List<int>();

        public HTabContainer()
        {
            this.HasHideButton = false;
            this.ShowArrowWhentooLong = false;
            _isFullShow = true;
            this.ShowBound = true;
            this._listTabString = new List<string>();
            this.ShownAsSelectedItems = new Dictionary<string, bool>();
            this.TabStyle = TABSTYLE.TS_BUTTON;
            // Theme colors are read once here. Color is a value type, so a later theme change
            // reaches this control only if these properties are set again.
            this.BKCtrlColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
            this.BkColorNormal = ColorThemeManager.CurrentColorTheme.ColorHTabItemNormalBk;
            this.BkColorSelect = ColorThemeManager.CurrentColorTheme.ColorHTabItemSelectBk;
            this.FontColorNormal = ColorThemeManager.CurrentColorTheme.ColorHTabFontNormal;
            this.FontColorSelect = ColorThemeManager.CurrentColorTheme.ColorHTabFontSelect;
            this.FrameColor = ColorThemeManager.CurrentColorTheme.ColorBoard;
            this.ArrowColor = ColorThemeManager.CurrentColorTheme.ColorArrow;

            // Default fixed tab width, used whenever SetTabCaption is called with
            // changeWidthBySelf false.
            _tabItemWidth = 82;
            _activeIndex = 0;
            PreActiveIndex= -2;
            _leftRect = new Rectangle();
            _rightRect = new Rectangle();
            this.FontCaption = QuoteFontManager.CurrentQuoteFont.Font9;
            _startIndex = 0;
            this.BesidesTextWith = 15;
            this.OnlyOneSelected = true;
            this.CoverBackGround = false;
            // butContainer is added to Charts unconditionally, so the child-chart loop in
            // DrawBackground draws it whether or not HasHideButton is set.
            this.butContainer = new ButtonArrowsContainer();
            base.Charts.Add(butContainer);
        }

        /// <summary>
        /// Appends the captions without clearing existing ones and measures each width from its
        /// text.
        /// </summary>
        public void SetTabCaption(string[] captions)
        {
            SetTabCaption(captions, false, true);
        }

        /// <summary>
        /// With isReset true the existing tabs are dropped first; otherwise the new captions go
        /// after them. With changeWidthBySelf false each new tab gets the fixed _tabItemWidth.
        /// </summary>
        public void SetTabCaption(string[] captions, bool isReset, bool changeWidthBySelf)
        {
            // The clear runs only when tabs already exist, so resetting an empty strip does
            // nothing extra.
            if (isReset&&this._listTabString.Count!=0)
            {
                this._listTabString.Clear();
                tabWidthList.Clear();
                this.ShownAsSelectedItems.Clear();
            }

            if (captions != null && captions.Length > 0)
            {
                this._listTabString.AddRange(captions);

                foreach (string str in captions)
                {
                    string temp = str;
                    // Starts from the fixed width, which is kept when widths are not measured.
                    int tempwidth = _tabItemWidth;
                    if (changeWidthBySelf)
                    {
                        // A caption containing the down-arrow marker is measured without it, plus
                        // 28 pixels for the arrow area. For example, a 40-pixel text gives a
                        // 68-pixel tab, of which drawing reserves the last 18 pixels for the small
                        // triangle.
                        if (temp.Contains("▼"))
                        {
                            temp = temp.Replace("▼", "");
                            Size size=TextRenderer.MeasureText(temp, FontCaption);
                            tempwidth = size.Width + 16 + 12;
                        }
                        else
                        {
                            // A plain caption gets its measured width plus BesidesTextWith; with
                            // the default 15, a 40-pixel text gives a 55-pixel tab.
                            tempwidth = (TextRenderer.MeasureText(temp, FontCaption)).Width + BesidesTextWith;
                        }
                    }
                    
                    tabWidthList.Add(tempwidth);
                    // Dictionary.Add throws ArgumentException on a repeated key, so a caption may
                    // not repeat one in the same call. When not resetting, it may not repeat one
                    // already present either.
                    this.ShownAsSelectedItems.Add(str, false);
                }
            }

            // Writes the field directly, so no ActiveChanged event fires. For example, with 3
            // captions and an active index of 5, the index becomes 0; on an empty list it also
            // becomes 0.
            if (_activeIndex >= _listTabString.Count||_activeIndex<0)
            {
                _activeIndex = 0;
            }        

            // Recomputes the layout immediately even though the size did not change. No repaint is
            // requested here.
            OnSizeChanged(null);          
            
        }

       

        /// <summary>
        /// 从start开始能显示的数量
        /// </summary>
        /// <param name="start"></param>
        /// <returns></returns>
        private int GetMaxNum(int start)
        {
            // Two passes. The first checks whether all tabs from start fit in the full width; if
            // not, the second counts how many fit once two square arrows of side Height are set
            // aside. For example, width 200, height 40 and five 50-pixel tabs: the first pass
            // stops at index 4, and the second pass, limited to 121, stops when tab 2 pushes the
            // sum to 150, so 2 is returned.
            int width = 0;
            int num = start - 1;
            // Adds widths while the running sum is at most the client width, stopping at the tab
            // that crosses it or past the last tab.
            while (width < this.ClientRectangle.Width + 1)
            {
                num++;
                if (num >= this.tabWidthList.Count)
                {
                    break;
                }
                width += this.tabWidthList[num];
            }
            // When the first pass ran out of tabs from start 0, num equals the tab count and the
            // arrow pass is skipped; three 50-pixel tabs in width 200 give 3.
            num -= start;
            if (num != (this.tabWidthList.Count))
            {
                width = 0;
                num = start - 1;
                // The tab whose width pushes the sum past the reduced limit is not counted in the
                // result.
                while (width < (this.ClientRectangle.Width + 1) - (2 * this.ClientRectangle.Height))
                {
                    ++num;
                    if (num >= this.tabWidthList.Count)
                    {
                        break;
                    }
                    width += this.tabWidthList[num];
                }
            }
            return (num - start);
        }

        #region InitSizeChanged
        /// <summary>
        /// Lays out the strip from the current size. With zero width or height, or no tabs, it
        /// returns and leaves the previous layout as it was.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if(ClientRectangle.Height==0||ClientRectangle.Width==0||tabWidthList.Count==0)
            {
                return;
            }

            // _numMax here is counted from index 0, the full-row view; DrawNormal recounts it from
            // the current start on each paint.
            _numMax = GetMaxNum(0);

            // Arrows appear only when enabled and not every tab fits. Otherwise all tabs are
            // treated as shown and scrolling is reset to the first tab.
            if (ShowArrowWhentooLong&&_numMax < _listTabString.Count)
            {
                _isShowArrow = true;
            }
            else
            {
                _numMax = _listTabString.Count;
                _isShowArrow = false;
                _startIndex = 0;
            }

            // Both arrow areas are squares with side equal to the client height, one at each end;
            // tabs start at _leftRect.Right.
            _leftRect.Y = ClientRectangle.Top;
            _leftRect.X = ClientRectangle.Left;
            _leftRect.Height = ClientRectangle.Height;
            _leftRect.Width = ClientRectangle.Height;
            
            _rightRect.Y = ClientRectangle.Top;
            _rightRect.Height = _rightRect.Width = ClientRectangle.Height;
            _rightRect.X = ClientRectangle.Right - _rightRect.Width;

            // Collapsing the arrows to zero width makes tabs start at the left edge. The strict
            // Left < x < Right tests in the hit methods can then never match an arrow.
            if (!_isShowArrow)
            {
                _leftRect.Width = 0;
                _rightRect.Width = 0;
                _rightRect.X = ClientRectangle.Right;
            }

            if (HasHideButton&&Charts.Contains(butContainer))
            {
                butContainer.ClientRectangle = new Rectangle(ClientRectangle.Right - 46, ClientRectangle.Top, 44, 15);
            }
        }
        #endregion

        #region DrawBackground DrawBackground
        /// <summary>
        /// The order matters: plain tabs first, then the active overlay, then the arrows drawn over
        /// both ends, then child charts on top.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            if (Width == 0 || Height == 0 || tabWidthList.Count == 0)
            {
                return;
            }

            // _numMax here is the value left by OnSizeChanged or the previous DrawNormal, since
            // DrawNormal recomputes it afterward. The resulting _numShowTab and _isFullShow drive
            // every hit test until the next paint.
            if (_numMax < _listTabString.Count)
            {
                _isFullShow = false;
                _numShowTab = _numMax;
            }
            else
            {
                _isFullShow = true;
                _numShowTab = _listTabString.Count;
            }

            DrawNormal(graphics);

            // DrawActive also returns early when the active index lies outside the visible window.
            if (_activeIndex >= 0)
            {
                DrawActive(graphics, _activeIndex);
            }

            if (_isShowArrow)
            {
                DrawTriangle(graphics);
            }

            if (DrawTheBottomSpliter)
            {
                graphics.DrawLine(new Pen(Color.Black), this.ClientRectangle.Left, this.ClientRectangle.Bottom + 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom + 1);
            }

            foreach (QuoteChartBase chart in Charts)
            {
                GraphicsState gs = graphics.Save();
                try
                {
                    // The clip is one pixel wider and taller than the child's rectangle, so a
                    // border the child draws at its Right and Bottom coordinates is not cut off.
                    graphics.SetClip(new Rectangle(chart.ClientRectangle.X, chart.ClientRectangle.Y, chart.ClientRectangle.Width + 1, chart.ClientRectangle.Height + 1));
                    chart.DrawBackground(graphics);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
                finally
                {
                    graphics.Restore(gs);
                }
            }
        }
      
        #endregion

       
        #region OnMouseMove OnMouseMove
        /// <summary>
        /// Only sets the cursor. The hand cursor shows over the tab area, except over the currently
        /// active tab, and over the button container.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            int activeIndex = -1;
            // Walks tab widths from index 0 starting at the left arrow's right edge.
            int curX = _leftRect.Right;
           
            for (int i = 0; i < _numShowTab; i++)
            {
                int rightX = curX + tabWidthList[i];

                if (TabStyle == TABSTYLE.TS_BUTTON)
                {

                    // In the button style the last 3 pixels of each tab are its separator lines
                    // and do not count as a hit. With arrows hidden and 80-pixel tabs, tab 0
                    // matches 0 < x ≤ 77.
                    rightX = curX + tabWidthList[i] - 3;
                }

                if (curX < e.X && rightX >= e.X)
                {
                    activeIndex = i;
                    break;
                }

                curX = curX + tabWidthList[i];

            }

            // The tab area here is measured from the client left edge with the widths of all
            // captions, not just the visible ones.
            if (e.X < this.ClientRectangle.X + GetAllColumnWith() && activeIndex != ActiveIndex)
            {
                ParentControl.Cursor = Cursors.Hand;
            }
            else if (butContainer.ClientRectangle.Contains(e.Location))
            {
                ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                ParentControl.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region OnMouseDown OnMouseDown
        /// <summary>
        /// Only the left button acts. A click on a tab is handled first, and the arrows are tried
        /// only when no tab was hit.
        /// </summary>
        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (ParentControl != null)
                {
                    ParentControl.Cursor = Cursors.Default;
                }
                // ClickTriangle's return value is ignored here; the repaint below runs after every
                // left click, so a scroll step becomes visible.
                if (!ClickListItem(e.X, e.Y))
                {
                    ClickTriangle(e.X, e.Y);
                }
                InvalidateRegion(this);
            }
        }
      
        #endregion

        #region 供外界调用的方法

        /// <summary>
        /// Changes the highlighted tab without raising ActiveChanged, without updating
        /// PreActiveIndex and without a repaint; out-of-range indexes are ignored.
        /// </summary>
        public void SetIndexOnly(int index)
        {
            if (index >= 0 && index < this._listTabString.Count)
            {
                this._activeIndex = index;
            }
        }

        #endregion

        #region 机构方法

        /// <summary>
        /// Returns the summed width of all captions, visible or not; OnMouseMove uses it to bound
        /// the hand-cursor area.
        /// </summary>
        public int GetAllColumnWith()
        {
            int tempWith = 0;
            if (TabStyle == TABSTYLE.TS_BUTTON
                ||TabStyle==TABSTYLE.TS_NORMALBUTTON)
            {
                for (int i = 0; i < _listTabString.Count; i++)
                {
                    tempWith += tabWidthList[i];
                }
            }
            else
            {
                tempWith = _listTabString.Count * _tabItemWidth;
            }
            return tempWith;
        }

        #endregion

        #region 绘制一般项目(Button或者矩形)
        /// <summary>
        /// 绘制一般项目(Button或者矩形)
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawNormal(Graphics graphics)
        {
            // Plain captions in the button style use this brush. The TS_NORMALBUTTON style makes
            // its own brush for each tab.
            SolidBrush normalBrushText = new SolidBrush(this.FontColorNormal);         //头尾的显示文字的颜色

            if (_listTabString.Count == 0)
            {
                return;
            }

            // Drawing begins at the first visible caption, placed right after the left arrow area.
            int index = _startIndex;
            int curX = _leftRect.Right;

            // The count is redone from the current start, so after a scroll step the window holds
            // however many tabs fit from there.
            if (ShowArrowWhentooLong)
            {
                _numMax = GetMaxNum(_startIndex);
            }
            else
            {
                _numMax = _listTabString.Count;
            }
            switch (this.TabStyle)
            {
              
                case TABSTYLE.TS_BUTTON:
                    // The whole strip gets a vertical gradient, one pixel short of the bottom,
                    // before any tab is drawn.
                    LinearGradientBrush backRectangleBrush = new LinearGradientBrush(ClientRectangle, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor, ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90F);

                    Rectangle drawRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height - 1);

                    graphics.FillRectangle(backRectangleBrush, drawRect);
                    backRectangleBrush.Dispose();

                    graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Top);

                    for (int i = 0; i < _numMax; i++)
                    {

                        // Each tab spans its stored width at the running x position, which the
                        // loop then advances.
                        Rectangle tempRect = new Rectangle(curX, this.ClientRectangle.Top, tabWidthList[index], ClientRectangle.Height);
                        curX += tabWidthList[index];
                       
                        if (index < _listTabString.Count)
                        {
                            Rectangle stringRect = new Rectangle(tempRect.Left, tempRect.Top + 1, tempRect.Width - 2, tempRect.Height);
                           
                            // Captions with the down-arrow marker draw their text right-aligned,
                            // 18 pixels short of the tab's end. A small downward triangle is
                            // filled in those last 18 pixels, centered vertically.
                            if (!_listTabString[index].Contains("▼"))
                            {
                                graphics.DrawString(_listTabString[index], FontCaption, normalBrushText, stringRect, QuoteDrawService.StringFormat_VCenter_HCenter);
                            }
                            else
                            {
                                Rectangle textRect = new Rectangle(stringRect.X, stringRect.Y, stringRect.Width - 18, stringRect.Height);
                                graphics.DrawString(_listTabString[index].Replace("▼", ""), FontCaption, normalBrushText, textRect, QuoteDrawService.StringFormat_VCenter_HRight);
                                Rectangle triRect = new Rectangle(stringRect.Right - 18, stringRect.Y, 18, stringRect.Height);
                                Point[] pt = new Point[3];
                                pt[0].X = triRect.X + 2;
                                pt[0].Y = triRect.Y + (triRect.Height / 2) - 2;
                                pt[1].X = triRect.X + 5;
                                pt[1].Y = triRect.Y + (triRect.Height / 2) + 2;
                                pt[2].X = triRect.X + 9;
                                pt[2].Y = triRect.Y + (triRect.Height / 2) - 2;
                                graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleNormalColor, pt);
                            }
                           
                            // Two separator lines sit in the last two pixels of each tab, and only
                            // when the tab ends inside the client area. This is why hit tests in
                            // the button style give up 3 pixels at the right.
                            if (tempRect.Right < ClientRectangle.Right)
                            {
                                graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, tempRect.Right - 2, tempRect.Top, tempRect.Right - 2, tempRect.Bottom - 1);
                                graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, tempRect.Right - 1, tempRect.Top, tempRect.Right - 1, tempRect.Bottom - 1);
                            }
                            index++;
                        }
                    }
                    
                    // When every tab fits, the space from 2 pixels before the last tab's end to
                    // the right edge is filled black, covering its separator, and the top edge
                    // there is redrawn in BKCtrlColor.
                    if (CoverBackGround)
                    {
                        if (_isFullShow)
                        {
                            if (ClientRectangle.Width - curX + 2 + ClientRectangle.X > 0)
                            {
                                SolidBrush brush = new SolidBrush(Color.Black);
                                Rectangle rect = new Rectangle(curX - 2, this.ClientRectangle.Top, ClientRectangle.Width - curX + 2 + ClientRectangle.X, ClientRectangle.Height);

                                graphics.FillRectangle(brush, rect);
                                brush.Dispose();

                                Pen borderPen = new Pen(BKCtrlColor);
                                graphics.DrawLine(borderPen, curX - 2, this.ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Top);
                                borderPen.Dispose();
                            }
                        }
                    }

                    // The bottom line is drawn after the tabs so it stays visible along the whole
                    // strip.
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right, ClientRectangle.Bottom - 1);
                    break;
                case TABSTYLE.TS_NORMALBUTTON:
                    // The rectangle style paints a flat background and then draws each tab as a
                    // filled, framed box.
                    graphics.FillRectangle( QuoteDrawService.BrushColorBackGround,this.ClientRectangle);
                    if (ShowBound)
                    {
                        graphics.DrawRectangle(QuoteDrawService.PenNormalTabButtonBounderColor, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                    }
                    
                    for (int i = 0; i < _numMax; i++)
                    {
                        Rectangle tempRect = new Rectangle(curX, ClientRectangle.Top, tabWidthList[index], ClientRectangle.Height);
                        curX += tabWidthList[index];
                        
                        if (index < _listTabString.Count)
                        {
                            Color tempBkColor = this.BkColorNormal;
                            Color tempTextColor = this.FontColorNormal;

                            // A tab uses the selected colors only when its caption is in the map
                            // and marked true; captions not in the map use the normal colors.
                            if (ShownAsSelectedItems.ContainsKey(_listTabString[index]))
                            {
                                if (ShownAsSelectedItems[_listTabString[index]])
                                {
                                    tempBkColor = BkColorSelect;
                                    tempTextColor = FontColorSelect;
                                }
                            }
                            SolidBrush normalTextBrush = new SolidBrush(tempTextColor);
                            SolidBrush tempBackBrush = new SolidBrush(tempBkColor);
                            Pen tempFrameColor = new Pen(FrameColor);
                            graphics.FillRectangle(tempBackBrush, tempRect);
                            graphics.DrawRectangle(tempFrameColor, tempRect.X, tempRect.Y, tempRect.Width, tempRect.Height - 1);
                            tempBackBrush.Dispose();
                            tempFrameColor.Dispose();

                            // Text is shifted down 2 pixels inside the tab box.
                            Rectangle stringRect = new Rectangle(tempRect.Left, tempRect.Top + 2, tempRect.Width, tempRect.Height - 1);
                            graphics.DrawString(_listTabString[index], FontCaption, normalTextBrush, stringRect, QuoteDrawService.StringFormat_VCenter_HCenter);

                            normalTextBrush.Dispose();

                            index++;
                        }
                    }
                  
                   
                    break;
            }
            
            normalBrushText.Dispose();
        }
       
        #endregion

        #region 绘制被选择项目(Button或者矩形)
        /// <summary>
        /// 绘制被选择项目(Button或者矩形)
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="index"></param>
        private void DrawActive(Graphics graphics, int index)
        {
            // Nothing is drawn unless the index lies in the visible window. For example, with
            // _startIndex 2 and _numMax 3, only indexes 2 to 4 are drawn.
            if (index < _startIndex || (index - _startIndex) >= _numMax || _listTabString.Count == 0)
            {
                return;
            }

            SolidBrush activeBrushText = new SolidBrush(this.FontColorSelect);
            // The x position is found by summing widths from the window start, the same way
            // DrawNormal placed the tab, so the overlay lines up with it.
            int curX = _leftRect.Right;
          
            for (int i = _startIndex; i < index; i++)
            {
                curX += tabWidthList[i];
            }

            Rectangle tempRect = new Rectangle(curX, this.ClientRectangle.Top, tabWidthList[index], ClientRectangle.Height);

            switch (TabStyle)
            {
                
                case TABSTYLE.TS_BUTTON:

                    if (index >= 0 && index < _listTabString.Count)
                    {
                        // The gradient brush spans only this tab's rectangle, so the selected
                        // shading starts and ends at the tab.
                        Brush backRectangleBrush = new LinearGradientBrush(tempRect, ColorThemeManager.CurrentColorTheme.SelectedButtonBeginColor, ColorThemeManager.CurrentColorTheme.SelectedButtonEndColor, 90F);

                        // Every tab except the first starts one pixel further left to cover the
                        // previous tab's separator. The first tab has no room to its left, so it
                        // starts flush; the width is reduced by 2 to leave its own separator area.
                        Rectangle backRectangle = new Rectangle(_activeIndex == 0 ? curX : curX - 1, this.ClientRectangle.Top, tabWidthList[index] - 2, ClientRectangle.Height - 1);
                       
                        graphics.FillRectangle(backRectangleBrush, backRectangle);
                        backRectangleBrush.Dispose();

                        Rectangle stringRect = new Rectangle(tempRect.Left, tempRect.Top+1, tempRect.Width-2, tempRect.Height);
                        
                        if (!_listTabString[index].Contains("▼"))
                        {
                            // A copy of the text in the shadow color is drawn one pixel right and
                            // down, then the real text is drawn over it.
                            Rectangle shadowRect = new Rectangle(tempRect.Left+1, tempRect.Top + 2, tempRect.Width - 2, tempRect.Height);
                            graphics.DrawString(_listTabString[index], FontCaption, QuoteDrawService.BrushSelectedTextShadowColor, shadowRect, QuoteDrawService.StringFormat_VCenter_HCenter);
                            graphics.DrawString(_listTabString[index], FontCaption, activeBrushText, stringRect, QuoteDrawService.StringFormat_VCenter_HCenter); 
                        }
                        else
                        {
                            Rectangle textRect = new Rectangle(stringRect.X, stringRect.Y, stringRect.Width - 18, stringRect.Height);
                            // The marker caption follows DrawNormal's layout: right-aligned text
                            // in the width minus 18, with its shadow offset by one pixel.
                            Rectangle shadowRect = new Rectangle(stringRect.X+1, stringRect.Y +1, stringRect.Width - 18, stringRect.Height);
                            graphics.DrawString(_listTabString[index].Replace("▼", ""), FontCaption, QuoteDrawService.BrushSelectedTextShadowColor, shadowRect, QuoteDrawService.StringFormat_VCenter_HRight);
                            graphics.DrawString(_listTabString[index].Replace("▼", ""), FontCaption, activeBrushText, textRect, QuoteDrawService.StringFormat_VCenter_HRight);    
                            Rectangle triRect = new Rectangle(stringRect.Right - 18, stringRect.Y, 18, stringRect.Height);
                            Point[] shapePts = new Point[3];
                            shapePts[0].X = triRect.X + 3;
                            shapePts[0].Y = triRect.Y + (triRect.Height / 2) - 1;
                            shapePts[1].X = triRect.X + 6;
                            shapePts[1].Y = triRect.Y + (triRect.Height / 2) + 3;
                            shapePts[2].X = triRect.X + 10;
                            shapePts[2].Y = triRect.Y + (triRect.Height / 2) - 1;
                            // The triangle shadow is the same shape as the real triangle moved one
                            // pixel right and down; the real triangle uses DrawNormal's points.
                            graphics.FillPolygon(QuoteDrawService.BrushSelectedTextShadowColor, shapePts);                        
                            shapePts[0].X = triRect.X + 2;
                            shapePts[0].Y = triRect.Y + (triRect.Height / 2) - 2;
                            shapePts[1].X = triRect.X + 5;
                            shapePts[1].Y = triRect.Y + (triRect.Height / 2) + 2;
                            shapePts[2].X = triRect.X + 9;
                            shapePts[2].Y = triRect.Y + (triRect.Height / 2) - 2;
                            graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleSelectedColor, shapePts);                        
                        }

                        // The left side line goes one pixel outside the tab, except on the first
                        // tab, where there is no pixel to its left.
                        if (_activeIndex != 0)//0位置不够摆放
                        {
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, tempRect.Left - 1, tempRect.Top, tempRect.Left - 1, tempRect.Bottom - 2);
                        }
                        else
                        {
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, tempRect.Left, tempRect.Top, tempRect.Left, tempRect.Bottom - 2);
                        }
                       
                        // The right side line sits just inside the two separator pixels.
                        graphics.DrawLine(QuoteDrawService.PenSelectedButtonSideColor, tempRect.Right - 3, tempRect.Top, tempRect.Right - 3, tempRect.Bottom - 2);

                        if (_activeIndex != 0)
                        {
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor, tempRect.Left - 1, tempRect.Top, tempRect.Right - 3, tempRect.Top);
                        }
                        else
                        {
                            graphics.DrawLine(QuoteDrawService.PenSelectedButtonUpHighLightColor, tempRect.Left, tempRect.Top, tempRect.Right - 3, tempRect.Top);
                        }
                        
                        // The separator lines are redrawn after every active tab except the last
                        // caption.
                        if (index != _listTabString.Count - 1)
                        {
                            graphics.DrawLine(QuoteDrawService.PenButtonSplitColor1, tempRect.Right - 2, tempRect.Top, tempRect.Right - 2, tempRect.Bottom - 2);
                            graphics.DrawLine(QuoteDrawService.PenButtonSplitColor2, tempRect.Right - 1, tempRect.Top, tempRect.Right - 1, tempRect.Bottom - 2);
                        }
                        // When the last caption is active, the area from 2 pixels before its end
                        // to the right edge is filled with BKCtrlColor.
                        if (CoverBackGround)
                        {
                            if ((index == _listTabString.Count - 1))
                            {
                                SolidBrush brush = new SolidBrush(this.BKCtrlColor);
                                Rectangle rect = new Rectangle((tempRect.Right -2), this.ClientRectangle.Top, ClientRectangle.Right - tempRect.Right +2, ClientRectangle.Height);
                                graphics.FillRectangle(brush, rect);
                                brush.Dispose();

                            }
                        }
                        
                        graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right, ClientRectangle.Bottom - 1);

                    }

                    break;
                case TABSTYLE.TS_NORMALBUTTON:
                    // With OnlyOneSelected false this style draws no overlay for the active tab.
                    if (OnlyOneSelected)
                    {
                        if (index >= 0 && index < _listTabString.Count)
                        {
                            SolidBrush tempBackBrush = new SolidBrush(this.BkColorSelect);
                            graphics.FillRectangle(tempBackBrush, tempRect);
                            tempBackBrush.Dispose();
                            Pen tempFrameColor = new Pen(FrameColor);
                            graphics.DrawRectangle(tempFrameColor, tempRect.X, tempRect.Y, tempRect.Width, tempRect.Height - 1);
                            tempFrameColor.Dispose();
                            Rectangle stringRect = new Rectangle(tempRect.Left, tempRect.Top + 2, tempRect.Width, tempRect.Height - 1);
                            graphics.DrawString(_listTabString[index], FontCaption, activeBrushText, stringRect, QuoteDrawService.StringFormat_VCenter_HCenter);
                        }
                    }
                    break;
            }
            
        }

        /// <summary>
        /// Paints both arrow areas, but OnSizeChanged gives them zero width when arrows are hidden.
        /// </summary>
        private void DrawTriangle(Graphics graphics)
        {
            try
            {
                Pen borderPen = QuoteDrawService.PenBoard;
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, _leftRect);
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, _rightRect);
                PointF[] leftPts = new PointF[3];
                // The left triangle points left: its tip is 7 pixels in and vertically centered,
                // and its base is 7 pixels from the right edge, spanning from 5 below the top to 5
                // above the bottom. For a 20 x 20 area the tip is at (7, 10) and the base is at x
                // 13 from y 5 to y 15.
                leftPts[0] = new PointF(_leftRect.Left + 7, Convert.ToSingle(_leftRect.Top + 0.5 * _leftRect.Height));
                leftPts[1] = new PointF(_leftRect.Right - 7, _leftRect.Top + 5);
                leftPts[2] = new PointF(_leftRect.Right - 7, _leftRect.Bottom - 5);
                PointF[] rightPts = new PointF[3];
                // The right triangle mirrors the left one, with its base 7 pixels in from the left
                // edge and its tip 7 pixels from the right edge.
                rightPts[0] = new PointF(_rightRect.Left + 7, _rightRect.Top + 5);
                rightPts[1] = new PointF(_rightRect.Left + 7, _rightRect.Bottom - 5);
                rightPts[2] = new PointF(_rightRect.Right - 7, _rightRect.Top + Convert.ToSingle(0.5 * _rightRect.Height));
                graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleNormalColor, leftPts);
                graphics.FillPolygon(QuoteDrawService.BrushButtonTriangleNormalColor, rightPts);
                // After the fill, each triangle is outlined with a pen made from the theme color;
                // that pen is disposed here.
                borderPen = new Pen(ColorThemeManager.CurrentColorTheme.ButtonTriangleNormalColor);
                graphics.DrawPolygon(borderPen, leftPts);
                graphics.DrawPolygon(borderPen, rightPts);

                borderPen.Dispose();

                // Each arrow area gets a border in the tab-button border color.
                graphics.DrawRectangle(QuoteDrawService.PenNormalTabButtonBounderColor, _leftRect.X, _leftRect.Y, _leftRect.Width, _leftRect.Height - 1);
                graphics.DrawRectangle(QuoteDrawService.PenNormalTabButtonBounderColor, _rightRect.X, _rightRect.Y, (_rightRect.Width - 1), _rightRect.Height - 1);
            }
            catch (Exception)
            {
                // A drawing failure is logged with a fixed message, and the rest of the paint goes
                // on.
                LogUtilities.LogMessage("HTab DrawTriangle Error");
            }
        }
        #endregion

        #region CheckMouseInTriangle 是否在箭头里
        /// <summary>
        /// 是否在箭头里
        /// </summary>
        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
        public void CheckMouseInTriangle(int mouseX, int mouseY)
        {
            // When every tab fits there is nothing to scroll, so neither flag changes.
            if (_isFullShow)
            {
                return;
            }

            // Both flags are cleared first, so at most one is set after the call.
            _isLeftActive = false;
            _isRightActive = false;

            if ((ClientRectangle.Top < mouseY) && (mouseY < ClientRectangle.Bottom))
            {
                // The left arrow counts only if the window has been scrolled; the right arrow only
                // if captions remain past the visible ones.
                if (0 < _startIndex
                    && _leftRect.Left < mouseX && mouseX < _leftRect.Right)
                {
                    _isLeftActive = true;
                    return;
                }
                else if (_startIndex + _numShowTab < _listTabString.Count
                    && _rightRect.Left < mouseX && mouseX < _rightRect.Right)
                {
                    _isRightActive = true;
                }
            }
        }

        #endregion

        #region ClickArrow

        /// <summary>
        /// Receives the caption text of the tab whose arrow area was clicked.
        /// </summary>
        public delegate void ClickArrow(string tabname);
        /// <summary>
        /// Raised by ClickListItem when a click lands in the 18-pixel arrow area of a caption
        /// containing the down-arrow marker.
        /// </summary>
        public event ClickArrow ClickArrowHandler;

        #endregion
        #region ClickListItem 点击某一项
        /// <summary>
        /// 点击某一项
        /// </summary>
        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
        /// <returns></returns>
        public bool ClickListItem(int mouseX, int mouseY)
        {
            // Only the band between the arrow areas is tested. With arrows hidden this is the
            // whole width, because the areas collapse onto the two edges.
            if ((_leftRect.Right < mouseX) && (mouseX < _rightRect.Left))
            {
                if ((ClientRectangle.Top < mouseY) && (mouseY < ClientRectangle.Bottom))
                {
                    int curX = _leftRect.Right;
                    int i = _startIndex;

                    // Walks the visible tabs from the window start, using the count fixed by the
                    // last paint.
                    for (int n = 0; n < _numShowTab; n++)
                    {
                        int columRight = curX + tabWidthList[i];

                        if (TabStyle==TABSTYLE.TS_BUTTON)
                        {
                            // The button style excludes the 3 separator pixels. A click there
                            // matches no tab, so the method returns false and ClickTriangle is
                            // tried.
                            columRight = curX + tabWidthList[i] - 3;
                        }

                        if ((curX < mouseX) && (columRight >= mouseX))
                        {
                           
                            // A plain caption becomes active. The ActiveIndex setter raises
                            // ActiveChanged only if the index differs, but it always requests a
                            // repaint.
                            if (!_listTabString[i].Contains("▼"))
                            {
                                ActiveIndex = i;
                            }
                            else
                            {
                                // For a marker caption, the last 18 pixels of the hit area raise
                                // ClickArrowHandler and the rest selects the tab. For example, a
                                // button tab starting at x 100 with width 80 has its hit area end
                                // at 177: x 101 to 159 selects, and x 160 to 177 raises the
                                // callback.
                                if (curX < mouseX && (columRight - 18) >= mouseX)
                                {
                                    ActiveIndex = i;
                                }
                                else if (mouseX > (columRight - 18) && mouseX <= columRight)
                                {
                                    if (ClickArrowHandler != null)
                                    {
                                        ClickArrowHandler(_listTabString[i]);
                                    }
                                }
                            }
                            // True means a tab region was hit, even when the click only raised the
                            // callback or reselected the same tab, so OnMouseClick skips the
                            // arrows.
                            return true;
                        }

                        // The next tab starts at this tab's full width, separator included.
                        curX += tabWidthList[i];
                        i = i + 1;
                    }
                }
            }

            return false;
        }
        #endregion

        #region ClickTriangle 点击箭头
        /// <summary>
        /// 点击箭头
        /// </summary>
        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
        /// <returns></returns>
        public bool ClickTriangle(int mouseX, int mouseY)
        {
            // The window start moves by one per click, and a flag records whether the arrow can
            // scroll further.
            if ((ClientRectangle.Top < mouseY) && (mouseY < ClientRectangle.Bottom))
            {
                if ((_leftRect.Left < mouseX) && (mouseX < _leftRect.Right))
                {
                    // The decrement happens only when scrolling is possible. From start 2 it
                    // becomes 1 and the flag is set; from 1 it becomes 0 and the flag is cleared.
                    if (!_isFullShow && 0 < _startIndex && --_startIndex != 0)
                    {
                        _isLeftActive = true;
                    }
                    else
                    {
                        _isLeftActive = false;
                    }
                    return true;
                }
                if ((_rightRect.Left < mouseX) && (mouseX < _rightRect.Right))
                {
                    // The increment happens only when captions remain past the window. With 10
                    // captions, start 6 and 3 visible, 9 < 10 allows the step to 7; then 10 < 10
                    // fails, so the flag is cleared at the end.
                    if (!_isFullShow && (_startIndex + _numShowTab) < _listTabString.Count
                        && ++_startIndex + _numShowTab < _listTabString.Count)
                    {
                        _isRightActive = true;
                    }
                    else
                    {
                        _isRightActive = false;
                    }
                    // Returns true for any click inside an arrow area, even when no scroll
                    // happened.
                    return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// The minimum height reported is the current client height, so it follows whatever height
        /// the control has been given.
        /// </summary>
        public override int LayoutMinHeight
        {
            get
            {
                return this.ClientRectangle.Height;
            }
        }

        /// <summary>
        /// Dropping the ActiveChanged subscribers first means this control no longer holds
        /// references to them after disposal.
        /// </summary>
        public override void Dispose()
        {
            this.ActiveChangedHandler = null;
            base.Dispose();
        }
    }
}
