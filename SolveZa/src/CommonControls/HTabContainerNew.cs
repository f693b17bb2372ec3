/*
 * Draws a horizontal strip of tab items and command buttons inside a QuoteControlBase.
 * SetTabCaption appends the caller's items to ListTabButtonContainer, numbers and sizes them, and
 * adds them to Charts. OnSizeChanged runs SetClientRec, which lays the items out left to right.
 * When they don't all fit, SetClientRec drops trailing items from Charts and shows a "more" button
 * whose context menu lists the dropped ones. OnMouseDown routes left clicks to the arrow button,
 * the more menu, the add button or the clicked item, which raises ButtonClick or changes the
 * active tab. Charts membership decides what is drawn and what the more menu offers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using SolveZa.SectorCtrl;
using SolveZa.Base;
using LorreNor;


namespace SolveZa.CommonControls
{
    public class HTabContainerNew : QuoteControlBase
    {
        #region fields
        /// <summary>
        /// Selects one of the three background branches in DrawBackground. NORMAL has the same
        /// value as TAB_NORMALSTYLE, so both pick the same branch.
        /// </summary>
        public enum TABNEWSTYLE
        {
            TAB_CERTAINSTYLE,
            TAB_NORMALSTYLE,
            TAB_WithBottomLine,
            NORMAL = TAB_NORMALSTYLE,
        }
        /// <summary>
        /// Holds the index that was active before the last ActiveIndex change and is passed as the
        /// first argument to ActiveChangeHandle; -1 means no earlier tab.
        /// </summary>
        private int _preActiveIndex;
        /// <summary>
        /// 默认的条目的宽度
        /// </summary>
        private int _tabItemWidth;
        /// <summary>
        /// 当前的活动条目：索引
        /// </summary>
        private int _activeIndex;
        /// <summary>
        /// 菜单
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip _menu;
        /// <summary>
        /// Backing delegate for ActiveChangedHandle. It is called with (previous index, new index),
        /// and only when ActiveIndex actually changes value.
        /// </summary>
        private ActiveChanged ActiveChangeHandle;
        public ButtonArrowsContainer HiddenButton;
        /// <summary>
        /// Not part of ListTabButtonContainer. SetClientRec adds it to Charts only while some items
        /// are hidden, and clicking it opens _menu with those items.
        /// </summary>
        private HButtonItemContainer _MoreButton;
        /// <summary>
        /// Kept out of ListTabButtonContainer. HasAddButton adds it to or removes it from Charts,
        /// and SetClientRec places it right after the more button or after the last item.
        /// </summary>
        private HButtonItemContainer _AddButton;
        private List<HButtonItemContainerBase> _listTabButtonContainer;
        /// <summary>
        /// Padding added to the measured text width when SetTabCaption sizes an item that has no
        /// triangle.
        /// </summary>
        private int _besidesTextWith;
        private Color _normalBorderColor;
        private Color _normalBackColor;
        private bool _hasDownLine;
        private TABNEWSTYLE _tabButtonStyle;
        private bool _drawTheLastSpliter;
        private bool _drawTheBottomSpliter;
        /// <summary>
        /// Makes SetClientRec reserve 47 pixels on the right and lets OnSizeChanged and OnMouseDown
        /// position and hit-test HiddenButton. HiddenButton stays in Charts whatever this flag
        /// says.
        /// </summary>
        private bool _hasHideButton;
        private bool _hasAddButton;
        #endregion

        #region member
        public TABNEWSTYLE TabButtonStyle
        {
            get { return _tabButtonStyle; }
            set { _tabButtonStyle = value; }
        }

        /// <summary>
        /// 是否在最右侧画分隔符
        /// </summary>
        public bool DrawTheLastSpliter
        {
            set { _drawTheLastSpliter = value; }
            get { return _drawTheLastSpliter; }
        }

        /// <summary>
        /// 是否在底部画一条分割线
        /// </summary>
        public bool DrawTheBottomSpliter
        {
            get { return _drawTheBottomSpliter; }
            set { _drawTheBottomSpliter = value; }
        }

        /// <summary>
        /// 是否含有上下箭头
        /// </summary>
        public bool HasHideButton
        {
            set { _hasHideButton = value; }
            get { return _hasHideButton; }
        }

        /// <summary>
        /// 是否含有更多按钮
        /// </summary>
        public bool HasMoreButton
        {
            set { _hasMoreButton = value; }
            get { return _hasMoreButton; }
        }

        /// <summary>
        /// 是否含加号
        /// </summary>
        public bool HasAddButton
        {
            // Keeps _AddButton's Charts membership in step with the flag, and the Contains checks
            // stop it being added twice. The parent is copied only when ParentControl is already
            // set; otherwise ReAddButton copies it later from the first item. Layout is not rerun
            // here, so the 25-pixel reservation takes effect on the next OnSizeChanged.
            set {
                _hasAddButton = value;
                if (_hasAddButton)
                {
                    if (!this.Charts.Contains(_AddButton))
                    {
                        this.Charts.Add(_AddButton);
                        if (this.ParentControl != null)
                        {
                            _AddButton.ParentControl = this.ParentControl;
                        }
                    }
                }
                else
                {
                    if (this.Charts.Contains(_AddButton))
                    {
                        this.Charts.Remove(_AddButton);
                    }
                }
            }
            get { return _hasAddButton; }
        }

        /// <summary>
        /// 获取或设置条目的宽度
        /// </summary>
        public int TabItemWidth
        {
            get { return _tabItemWidth; }
            // Re-applies the existing items through SetTabCaption with isReset true and
            // changeWidthBySelf false, so each item gets exactly the new width. The array copy
            // matters because the reset clears the list before the items are re-added.
            set
            {
                _tabItemWidth = value;
                if (this.ListTabButtonContainer != null && this.ListTabButtonContainer.Count > 0)
                {
                    HButtonItemContainerBase[] buttonsArry = this.ListTabButtonContainer.ToArray();
                    SetTabCaption(buttonsArry, true, false);
                }
            }
        }

        public event ActiveChanged ActiveChangedHandle
        {
            // Lock-free subscribe: it rebuilds the combined delegate and retries whenever another
            // thread swapped ActiveChangeHandle between the read and the CompareExchange, so no
            // subscription is lost.
            add
            {
                ActiveChanged tmpEventHandler;
                ActiveChanged originalEventHandler;
                do
                {
                    originalEventHandler = this.ActiveChangeHandle;
                    tmpEventHandler = (ActiveChanged)System.Delegate.Combine(originalEventHandler, value);
                }
                while (originalEventHandler != System.Threading.Interlocked.CompareExchange(ref this.ActiveChangeHandle, tmpEventHandler, originalEventHandler));
            }
            // Same retry loop as add, using Delegate.Remove, so a concurrent add or remove is
            // never overwritten.
            remove
            {
                ActiveChanged tmpEventHandler;
                ActiveChanged originalEventHandler;
                do
                {
                    originalEventHandler = this.ActiveChangeHandle;
                    tmpEventHandler = (ActiveChanged)System.Delegate.Remove(originalEventHandler, value);
                }
                while (originalEventHandler != System.Threading.Interlocked.CompareExchange(ref this.ActiveChangeHandle, tmpEventHandler, originalEventHandler));
            }
        }

        /// <summary>
        /// 获取或设置选中的条目
        /// </summary>
        public int ActiveIndex
        {
            get { return this._activeIndex; }
            // For a non-negative value on a non-empty list, only an HButtonItemTabContainer item
            // can become active; any other item type leaves everything unchanged. The value must
            // be below Count, because the list is indexed directly. Events fire only when the
            // index really changes: setting 2 while 2 is active just re-marks it Selected and
            // repaints. A negative value clears the selection to -1 without raising events. A
            // non-negative value on an empty list does nothing.
            set
            {
                if (this.ListTabButtonContainer.Count > 0 && value >= 0)
                {
                    if (this.ListTabButtonContainer[value] is HButtonItemTabContainer)
                    {
                        // The old index must be saved before it is overwritten, so that
                        // ActiveChangeHandle receives both the old and the new index.
                        _preActiveIndex = _activeIndex;
                        _activeIndex = value;
                        //设置为普通状态
                        this.SetTabToNormal();
                        ((HButtonItemTabContainer)(this.ListTabButtonContainer[_activeIndex])).Selected = true;
                        this.InvalidateRegion(this);
                        if (_activeIndex != _preActiveIndex)
                        {
                            if (ActiveChangeHandle != null)
                            {
                                this.ActiveChangeHandle(_preActiveIndex, _activeIndex);

                            }
                            // TabButtonClick is raised with the newly active item as sender and
                            // null event args, after ActiveChangeHandle.
                            if (this.TabButtonClick != null)
                            {
                                this.TabButtonClick(this.ListTabButtonContainer[_activeIndex], null);
                            }
                        }
                    }
                }
                else if (value < 0)
                {
                    _activeIndex = -1;
                    this.SetTabToNormal();
                    this.InvalidateRegion(this);
                }
            }
        }
        public event EventHandler TabButtonClick;

        public event EventHandler<MouseEventArgs> ButtonClick;

        public event HideButtonClickHandler HideButtonClick;

        public event EventHandler AddButtonClick;

        public List<HButtonItemContainerBase> ListTabButtonContainer
        {
            get { return _listTabButtonContainer; }
            set { _listTabButtonContainer = value; }
        }

        public int BesidesTextWith
        {
            set { _besidesTextWith = value; }
            get { return _besidesTextWith; }
        }

        public Color NormalBorderColor
        {
            get { return _normalBorderColor; }
            set { _normalBorderColor = value; }
        }

        public Color NormalBackColor
        {
            get { return _normalBackColor; }
            set { _normalBackColor = value; }
        }

        public bool HasDownLine
        {
            get { return _hasDownLine; }
            set { _hasDownLine = value; }
        }
        #endregion

        #region private
        /// <summary>
        /// Defaults to true, so items that don't fit go behind the more button. When it is false,
        /// SetClientRec lays out every item even past the right edge.
        /// </summary>
        private bool _hasMoreButton = true;

        /// <summary>
        /// Builds the more and add buttons with fixed captions and styles. HiddenButton is created
        /// and always put in Charts, while _AddButton enters Charts only through HasAddButton.
        /// Items start at 82 pixels wide with 15 pixels of text padding, and no tab is active (-1).
        /// </summary>
        public HTabContainerNew()
            : base()
        {
            _MoreButton = new HButtonItemContainer();
            _MoreButton.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_NORMALSTYLE;
            _MoreButton.Text = "更多";
            _MoreButton.DrawBackSpliterLine = true;
            _AddButton = new HButtonItemContainer();
            _AddButton.TabButtonStyle = HButtonItemContainerBase.TABBUTTONSTYLE.TS_NORMALSTYLE;
            _AddButton.Text = "┼";
            _AddButton.Width = 25;
            _AddButton.DrawBackSpliterLine = true;
            this.DrawTheLastSpliter = false;
            this.HasDownLine = false;
            this.DrawTheBottomSpliter = false;
            this.HasHideButton = false;

            // An empty list rather than null lets the Count checks in ActiveIndex, SetClientRec
            // and DrawBackground work before any SetTabCaption call.
            this.ListTabButtonContainer = new List<HButtonItemContainerBase>(0);
            _tabItemWidth = 82;
            _activeIndex = -1;
            _preActiveIndex = -1;
            this.BesidesTextWith = 15;
            this.TabButtonStyle = TABNEWSTYLE.TAB_NORMALSTYLE;
            this.NormalBorderColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
            this.NormalBackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;  
            
            this.HiddenButton = new ButtonArrowsContainer();            
            this.HiddenButton.HideButtonClick += new ButtonArrowsContainer.HideButtonClickHandler(butContainer_HideButtonClick);            
            this.Charts.Add(HiddenButton);

            this._menu = new ContextMenuStrip();
        }

        protected override void OnCodeChanged()
        {
            this.InvalidateRegion(this);
        }

        public void SetMoreButtonStyle(HButtonItemContainerBase.TABBUTTONSTYLE style)
        {
            this._MoreButton.TabButtonStyle = style;
        }

        /// <summary>
        /// Forwards the arrow container's click with its original sender and mouse args, and only
        /// when someone has subscribed.
        /// </summary>
        void butContainer_HideButtonClick(object sender, MouseEventArgs e)
        {
            if (this.HideButtonClick != null)
            {
                HideButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Repaints and raises ButtonClick only when a subscriber exists; with no subscriber, the
        /// click causes no repaint.
        /// </summary>
        void OnButtonClick(HButtonItemContainer sender, MouseEventArgs e)
        {
            if (ButtonClick != null)
            {
                this.InvalidateRegion(this);
                ButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Like OnButtonClick, but it passes fresh empty EventArgs and does nothing without a
        /// subscriber.
        /// </summary>
        void OnAddButtonClick(HButtonItemContainer sender)
        {
            if (AddButtonClick != null)
            {
                this.InvalidateRegion(this);
                AddButtonClick(sender, new EventArgs());
            }
        }

        /// <summary>
        /// Compares each item's Text with the caption using case-sensitive string equality and
        /// stops at the first match. It returns false when the list is null or empty.
        /// </summary>
        public bool IsContainTab(string capion)
        {
            bool bResult = false;
            if (this.ListTabButtonContainer != null)
            {
                foreach (HButtonItemContainerBase tabButtonContainer in this.ListTabButtonContainer)
                {
                    if (tabButtonContainer.Text == capion)
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// 移除某个
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // A negative or out-of-range index is ignored. Neither _activeIndex nor the layout is
            // adjusted here; RefreshButtonSize reruns the layout.
            if (this.ListTabButtonContainer != null
                && index >= 0
                && index < this.ListTabButtonContainer.Count)
            {
                // The item before the removed one loses its separator. Items after it are
                // renumbered, so Index keeps matching the list position for those items.
                this.Charts.Remove(this.ListTabButtonContainer[index]);
                if (index > 0)
                {
                    this.ListTabButtonContainer[index - 1].DrawBackSpliterLine = false;
                }
                this.ListTabButtonContainer.RemoveAt(index);
                for (int i = index; i < this.ListTabButtonContainer.Count; ++i)
                {
                    this.ListTabButtonContainer[i].Index = i;
                }
            }
        }

        /// <summary>
        /// 设置标签控件
        /// </summary>
        /// <param name="captions"></param>
        public void SetTabCaption(HButtonItemContainerBase[] captions)
        {
            // Replaces all current items and sizes each one from its own text.
            SetTabCaption(captions, true, true);
        }
        /// <summary>
        /// With isReset, the old items leave both Charts and the list; otherwise the new ones are
        /// appended and their Index numbering continues from the current Count. With
        /// changeWidthBySelf, the width is the measured text plus 28 if HasTriangle, else plus
        /// BesidesTextWith, plus 7 for HButtonItemTabCustHoldStockContainer. Example: text 40 wide,
        /// no triangle, padding 15 gives 55, or 62 for the hold-stock type. Without
        /// changeWidthBySelf, each item gets TabItemWidth.
        /// </summary>
        public void SetTabCaption(HButtonItemContainerBase[] captions, bool isReset, bool changeWidthBySelf)
        {
            if (isReset)
            {
                if (this.ListTabButtonContainer.Count != 0)
                {
                    foreach (HButtonItemContainerBase item in this.ListTabButtonContainer)
                    {
                        if (this.Charts.Contains(item))
                        {
                            this.Charts.Remove(item);
                        }
                    }
                    this.ListTabButtonContainer.Clear();
                }
            }

            if (captions != null && captions.Length != 0)
            {
                int index = this.ListTabButtonContainer.Count;
                if (this.ListTabButtonContainer.Count > 0)
                {
                    // When appending after existing items, the current last item gets a separator
                    // so that it divides it from the first new one.
                    this.ListTabButtonContainer[this.ListTabButtonContainer.Count - 1].DrawBackSpliterLine = true;
                }
                this.ListTabButtonContainer.AddRange(captions);
                foreach (HButtonItemContainerBase toAddBtn in captions)
                {
                    string captionText = toAddBtn.Text;
                    int realWidth = this._tabItemWidth;
                    if (changeWidthBySelf)
                    {
                        if (toAddBtn.HasTriangle)
                        {
                            Size textRealSize = TextRenderer.MeasureText(captionText, toAddBtn.TextFont);
                            realWidth = textRealSize.Width + 28;
                        }
                        else
                        {
                            realWidth = TextRenderer.MeasureText(captionText, toAddBtn.TextFont).Width + BesidesTextWith;
                        }
                        if (toAddBtn is HButtonItemTabCustHoldStockContainer)
                        {
                            realWidth += 7;
                        }
                    }
                    //控件初始化
                    toAddBtn.Index = index;
                    toAddBtn.Width = realWidth;
                    index++;
                    // Items take this control's current ParentControl, which is null if it has not
                    // been set yet.
                    toAddBtn.ParentControl = this.ParentControl;
                    this.Charts.Add(toAddBtn);
                }
                this._MoreButton.ParentControl = this.ParentControl;
            }

            // An out-of-range active index becomes 0, even when the list is empty. Only the field
            // changes: no Selected flag is set and no event is raised.
            if (_activeIndex >= this.ListTabButtonContainer.Count || _activeIndex < 0)
            {
                _activeIndex = 0;
            }
            // Gives the add button the first item's parent, style and colours.
            ReAddButton();
            #region  更新被影响的控件区域
            // Reruns the layout through OnSizeChanged, which returns early while the control has
            // zero width or height.
            this.OnSizeChanged(null);
            #endregion
        }

        /// <summary>
        /// Copies the first item's parent, style and colours onto the more button so that it
        /// matches the tabs. SetClientRec calls this only at the moment the more button is added to
        /// Charts.
        /// </summary>
        private void ReSetMoreButton()
        {
            if (this.ListTabButtonContainer.Count > 0)
            {
                this._MoreButton.ParentControl = this.ListTabButtonContainer[0].ParentControl;
                this._MoreButton.TabButtonStyle = this.ListTabButtonContainer[0].TabButtonStyle;
                this._MoreButton.NormalBorderColor = this.ListTabButtonContainer[0].NormalBorderColor;
                this._MoreButton.NormalBackColor = this.ListTabButtonContainer[0].NormalBackColor;
                this._MoreButton.NormalTextColor = this.ListTabButtonContainer[0].NormalTextColor;
            }
        }

        private void ReAddButton()
        {
            if (this.ListTabButtonContainer.Count > 0)
            {
                _AddButton.ParentControl = this.ListTabButtonContainer[0].ParentControl;
                _AddButton.TabButtonStyle = this.ListTabButtonContainer[0].TabButtonStyle;
                _AddButton.NormalBorderColor = this.ListTabButtonContainer[0].NormalBorderColor;
                _AddButton.NormalBackColor = this.ListTabButtonContainer[0].NormalBackColor;
                _AddButton.NormalTextColor = this.ListTabButtonContainer[0].NormalTextColor;
            }
        }

        /// <summary>
        /// Lays the items out in two passes inside the width left after the arrow (47) and add (25)
        /// reservations.
        /// </summary>
        private void SetClientRec()
        {
            //limit
            int allWidth = this.ClientRectangle.Width;
            if (_hasHideButton)
            {
                allWidth -= 47;
            }
            if (_hasAddButton)
            {
                allWidth -= 25;
            }
            // preWidth is the running right edge of the first pass; mostLeftIndex and TempPreWidth
            // remember the last item that fit and its right edge.
            int preWidth = 0;
            int mostLeftIndex = -1;
            int TempPreWidth = 0;
            for (int i = 0; i < this.ListTabButtonContainer.Count; ++i)
            {
                preWidth += this.ListTabButtonContainer[i].Width;
                // An item fits only while the running total is strictly below allWidth. Because
                // the total only grows, every item after the first one that fails also fails,
                // unless HasMoreButton is false, in which case all items are placed.
                if (preWidth < allWidth || this.HasMoreButton == false)
                {
                    if (!this.Charts.Contains(this.ListTabButtonContainer[i]))
                    {
                        this.Charts.Add(this.ListTabButtonContainer[i]);
                    }
                    // Places the item at its left edge, which is the running total minus its own
                    // width.
                    this.ListTabButtonContainer[i].ClientRectangle = new Rectangle(ClientRectangle.X + preWidth - this.ListTabButtonContainer[i].Width, ClientRectangle.Y, this.ListTabButtonContainer[i].Width, ClientRectangle.Height);

                    mostLeftIndex = i;
                    TempPreWidth = preWidth;
                }
                else
                {
                    if (this.Charts.Contains(this.ListTabButtonContainer[i]))
                    {
                        this.Charts.Remove(this.ListTabButtonContainer[i]);
                    }
                }
            }

            // Runs when some items were hidden. It reserves 50 pixels for the more button and
            // removes visible items from the right until the button fits. Example: allWidth 230
            // and items 100 wide: two fit (200), 200+50=250 is too wide, so item 1 is removed
            // (150), and the more button then sits at X+100 to X+150.
            if (-1 != mostLeftIndex && mostLeftIndex != this.ListTabButtonContainer.Count - 1)
            {
                _MoreButton.Width = 50;
                TempPreWidth += _MoreButton.Width;
                for (int i = mostLeftIndex; i >= 0; --i)
                {
                    if (TempPreWidth < allWidth)
                    {
                        if (!this.Charts.Contains(_MoreButton))
                        {
                            ReSetMoreButton();
                            this.Charts.Add(_MoreButton);
                        }
                        _MoreButton.ClientRectangle = new Rectangle(ClientRectangle.X + TempPreWidth -
                            _MoreButton.Width, ClientRectangle.Y, _MoreButton.Width, ClientRectangle.Height);
                    }
                    else
                    {
                        if (this.Charts.Contains(this.ListTabButtonContainer[i]))
                        {
                            this.Charts.Remove(this.ListTabButtonContainer[i]);
                        }
                        TempPreWidth -= this.ListTabButtonContainer[i].Width;
                    }
                }
            }
            else if (-1 != mostLeftIndex && this.Charts.Contains(_MoreButton))
            {
                this.Charts.Remove(_MoreButton);
            }

            // The add button goes right of the more button when that is shown; otherwise it goes
            // after the last list item's rectangle.
            if (_hasAddButton)
            {
                if (this.Charts.Contains(_MoreButton))
                {
                    _AddButton.ClientRectangle = new Rectangle(_MoreButton.Right,
                        _MoreButton.Top, 25, ClientRectangle.Height);
                }
                else if (ListTabButtonContainer.Count > 0)
                {
                    HButtonItemContainerBase mostRightButton = ListTabButtonContainer[ListTabButtonContainer.Count - 1];
                    _AddButton.ClientRectangle = new Rectangle(mostRightButton.Right,
                        mostRightButton.Top, 25, ClientRectangle.Height);
                }
            }

        }

        /// <summary>
        /// Public way to rerun the layout when item widths or flags change, since HasAddButton and
        /// RemoveAt do not rerun it themselves.
        /// </summary>
        public void RefreshButtonSize()
        {
            this.OnSizeChanged(null);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero-sized control is skipped, so no rectangles are computed from an empty client
            // area.
            if ((this.ClientRectangle.Height <= 0) || (this.ClientRectangle.Width <= 0))
            {
                return;
            }
            this.SetClientRec();
            if (this.HasHideButton && this.Charts.Contains(this.HiddenButton))
            {
                // Pins HiddenButton to the top-right corner, 47 units from the right edge, which
                // matches the 47 pixels SetClientRec held back.
                this.HiddenButton.ClientRectangle = new Rectangle(this.ClientRectangle.Right - LorreNor.QuoteFontManager.Caculate_Dpi_PX(47),
                    this.ClientRectangle.Top + LorreNor.QuoteFontManager.Caculate_Dpi_PX(1), LorreNor.QuoteFontManager.Caculate_Dpi_PX(45), LorreNor.QuoteFontManager.Caculate_Dpi_PX(15));
            }
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// Paints in layers: the theme background, then the style-specific background, then every
        /// chart in Charts, then the active item again, then the optional lines.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }
            // Filling one pixel wider and taller also covers the right and bottom edge pixels.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
            switch (TabButtonStyle)
            {
                case TABNEWSTYLE.TAB_CERTAINSTYLE:
                    // A 90-degree angle makes the gradient run top to bottom. Top and bottom lines
                    // are added, and the fill stops one pixel short of the bottom to leave room
                    // for the lower line.
                    LinearGradientBrush backColorBrush = new LinearGradientBrush(ClientRectangle, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor,
                        ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90f);
                    Rectangle backRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height - 1);
                    graphics.FillRectangle(backColorBrush, backRect);
                    backColorBrush.Dispose();
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Top);
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
                    break;
                case TABNEWSTYLE.TAB_NORMALSTYLE:
                    SolidBrush backBrush = new SolidBrush(this.NormalBackColor);
                    Pen lineColor = new Pen(ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter);
                    graphics.FillRectangle(backBrush, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
                    graphics.DrawRectangle(lineColor, ClientRectangle);
                    backBrush.Dispose();
                    lineColor.Dispose();
                    break;
                case TABNEWSTYLE.TAB_WithBottomLine:
                    SolidBrush backColor = new SolidBrush(this.NormalBackColor);
                    Pen colorLine = new Pen(ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter);
                    graphics.FillRectangle(backColor, ClientRectangle);
                    graphics.DrawLine(colorLine, ClientRectangle.X, ClientRectangle.Y + ClientRectangle.Height - 1,
                        ClientRectangle.X + ClientRectangle.Width, ClientRectangle.Y + ClientRectangle.Height - 1);
                    backColor.Dispose();
                    colorLine.Dispose();
                    break;
            }

            foreach (SolveZa.Base.QuoteChartBase c in this.Charts)
            {
                c.DrawBackground(graphics);
            }
            // The active item is drawn a second time, after all the others, so its background ends
            // on top. It is skipped when the active item is hidden behind the more button.
            if (ListTabButtonContainer.Count > _activeIndex
                && _activeIndex >= 0
                && this.Charts.Contains(ListTabButtonContainer[_activeIndex]))
            {
                ListTabButtonContainer[_activeIndex].DrawBackground(graphics);
            }
            if (this.HasDownLine)
            {
                graphics.DrawLine(LorreNor.QuoteDrawService.PenCommonButtonDownLineColor, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
            }

            if (this.DrawTheBottomSpliter)
            {
                graphics.DrawLine(new Pen(Color.Black), ClientRectangle.Left, ClientRectangle.Bottom, ClientRectangle.Right, ClientRectangle.Bottom);
            }
            if (this.DrawTheLastSpliter)
            {
                graphics.DrawLine(Pens.Black, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1);
            }
        }

        /// <summary>
        /// Clears Selected on every tab-type item; other item types are not touched.
        /// </summary>
        private void SetTabToNormal()
        {
            foreach (HButtonItemContainerBase item in this.ListTabButtonContainer)
            {
                if (item is HButtonItemTabContainer)
                {
                    if (((HButtonItemTabContainer)item).Selected)
                    {
                        ((HButtonItemTabContainer)item).Selected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the left button only, and returns at once while the parent's cursor is the
        /// default one. The checks run in order (arrows, more, add, items), and the first hit
        /// handles the click.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.ParentControl != null && this.ParentControl.Cursor == Cursors.Default)
                {
                    return;
                }

                #region 是否点击了箭头按钮
                if ((this.HasHideButton && this.Charts.Contains(HiddenButton)) &&
                    HiddenButton.ClientRectangle.Contains(e.Location))
                {
                    HiddenButton.OnMouseDown(sender, e);
                    return;
                }
                #endregion

                #region 是否更多按钮
                if (this.Charts.Contains(_MoreButton))
                {
                    if (_MoreButton.ClientRectangle.Contains(e.Location))
                    {
                        // Rebuilds the menu on every click from the items that are not currently
                        // in Charts. Each menu entry carries the item's Index in Tag and is shown
                        // at the screen mouse position.
                        _menu.Items.Clear();
                        foreach (HButtonItemContainerBase p in ListTabButtonContainer)
                        {
                            if (!this.Charts.Contains(p))
                            {
                                ToolStripMenuItem item = new ToolStripMenuItem(p.Text);
                                item.Tag = p.Index;
                                item.Click += new EventHandler(tempMenu_Click);
                                _menu.Items.Add(item);
                            }
                        }
                        _menu.Show(Control.MousePosition);
                        return;
                    }
                }
                #endregion

                #region 是否按钮
                if (this.Charts.Contains(_AddButton))
                {
                    if (_AddButton.ClientRectangle.Contains(e.Location))
                    {
                        OnAddButtonClick(_AddButton);
                        return;
                    }
                }
                #endregion

                // An enabled HButtonItemContainer raises ButtonClick. Otherwise, an item that is
                // not HButtonItemTabContainer ends the search with no action. Plain tabs go
                // through ActiveIndex, so their events fire.
                foreach (HButtonItemContainerBase p in ListTabButtonContainer)
                {
                    if (p.ClientRectangle.Contains(e.Location))
                    {
                        if (p is HButtonItemContainer && (p as HButtonItemContainer).Enable)
                        {
                            OnButtonClick((HButtonItemContainer)p, e);
                            break;
                        }
                        if (!(p is HButtonItemTabContainer))
                        {
                            break;
                        }
                        if (p is HButtonItemTabCustHoldStockContainer)
                        {
                            //标签控件
                            HButtonItemTabCustHoldStockContainer pp = (HButtonItemTabCustHoldStockContainer)p;

                            // Clicking the text area of a hold-stock tab selects it through
                            // SetIndexOnly, which raises no ActiveChangeHandle or TabButtonClick,
                            // and then calls DoActive. Clicking its arrow area opens its own menu
                            // instead.
                            if (pp.TextRectangle.Contains(e.Location))
                            {
                                this.SetIndexOnly(p.Index);
                                pp.DoActive();
                            }
                            else if (pp.ArrowRectangle.Contains(e.Location))
                            {
                                pp.ShowMenu(this, e);
                            }
                        }
                        else
                        {
                            this.ActiveIndex = p.Index;
                        }
                        // After a tab item is handled, the parent cursor is set back to Default,
                        // so further clicks are ignored until the cursor changes again.
                        if (this.ParentControl != null)
                        {
                            this.ParentControl.Cursor = Cursors.Default;
                        }
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Looks up the item through the Index stored in Tag and repeats the direct-click
        /// behaviour. An enabled button gets ButtonClick with synthetic left-click args at (0,0); a
        /// tab goes through ActiveIndex. Exceptions thrown while handling the click are discarded.
        /// </summary>
        private void tempMenu_Click(object sender, EventArgs e)
        {
            try
            {
                int index = (int)(sender as ToolStripMenuItem).Tag;
                HButtonItemContainerBase p = ListTabButtonContainer[index];
                if (p is HButtonItemContainer && (p as HButtonItemContainer).Enable)
                {
                    OnButtonClick((HButtonItemContainer)p, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
                }
                else if (p is HButtonItemTabContainer)
                {
                    this.ActiveIndex = p.Index;
                }
            }
            catch { }
        }

        /// <summary>
        /// Like the ActiveIndex setter but silent: it does not update _preActiveIndex or raise
        /// events. Out-of-range indexes and non-tab items are ignored, yet the control still
        /// repaints.
        /// </summary>
        public void SetIndexOnly(int index)
        {
            if (index >= 0 && index < this.ListTabButtonContainer.Count)
            {
                if (this.ListTabButtonContainer[index] is HButtonItemTabContainer)
                {
                    _activeIndex = index;
                    this.SetTabToNormal();
                    ((HButtonItemTabContainer)this.ListTabButtonContainer[index]).Selected = true;
                }
            }
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// Sums the widths of every list item, hidden ones included. The more and add buttons are
        /// not counted.
        /// </summary>
        public int GetAllColumnWith()
        {
            int result = 0;
            for (int i = 0; i < this.ListTabButtonContainer.Count; ++i)
            {
                result += this.ListTabButtonContainer[i].Width;
            }
            return result;
        }
        /// <summary>
        /// 设置按钮使能状态（外部调用）
        /// </summary>
        /// <param name="btnName"></param>
        /// <param name="enableState"></param>
        public void SetButtonEnableState(string btnName, bool enableState)
        {
            foreach (HButtonItemContainerBase button in this.ListTabButtonContainer)
            {
                if ((button is HButtonItemContainer) && button.Name.Equals(btnName, StringComparison.OrdinalIgnoreCase))
                {
                    (button as HButtonItemContainer).Enable = enableState;
                    button.NormalTextColor = enableState ? ColorThemeManager.CurrentColorTheme.CommonTextColor : Color.Gray;
                }
            }
        }
        /// <summary>
        /// Detaches all subscribers first so that no event fires during teardown. It then disposes
        /// the menu, the items, the more button and the arrows, and sets ListTabButtonContainer to
        /// null.
        /// </summary>
        public override void Dispose()
        {
            this.ActiveChangeHandle = null;
            this.TabButtonClick = null;
            this.ButtonClick = null;
            this.HideButtonClick = null;
            this.AddButtonClick = null;
            if (_menu != null)
            {
                _menu.Dispose();
            }
            if (ListTabButtonContainer != null)
            {
                foreach (HButtonItemContainerBase p in ListTabButtonContainer)
                {
                    if (p != null)
                    {
                        p.Dispose();
                    }
                }
                this.ListTabButtonContainer.Clear();
                this.ListTabButtonContainer = null;
            }
            if (_MoreButton != null)
            {
                _MoreButton.Dispose();
            }
            if (HiddenButton != null)
            {
                HiddenButton.Dispose();
            }
            base.Dispose();
        }
        #endregion
    }
}
