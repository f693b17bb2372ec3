using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>标签头位置</summary>
    public enum TabHeaderPosition
    {
        Top,
        Bottom,
        Left,
        Right,
    }

    /// <summary>标签头样式</summary>
    public enum TabHeaderStyle
    {
        Default,
        Standard,
        Stand,
        Flat,
        Fill,
        Line,
        TabLine,
        LineCapRound,
        Radio,
        Button,
        Tabbed,
        Text,
        Property,
        OffsetProportional,
        HamburgerStyle,
        NormalArrow,
        Splitter,
        Vertical,
        Style1,
        Ex,
    }

    /// <summary>点击位置的类型</summary>
    public enum HitTestResult
    {
        None,
        TabPage,
    }

    /// <summary>标签页切换事件参数</summary>
    public class EMTabPageChangedEventArgs : EventArgs
    {
        private readonly EMTabPage prevPage;
        private readonly EMTabPage tabPage;

        public EMTabPageChangedEventArgs(EMTabPage prevPage, EMTabPage tabPage)
        {
            this.prevPage = prevPage;
            this.tabPage = tabPage;
        }

        /// <summary>切换前的页</summary>
        public EMTabPage PrevPage
        {
            get { return prevPage; }
        }

        /// <summary>切换后的页</summary>
        public EMTabPage TabPage
        {
            get { return tabPage; }
        }
    }

    public delegate void EMTabPageChangedHandler(EMTabPageChangedEventArgs e);

    /// <summary>
    /// 标签页
    /// </summary>
    [ToolboxItem(false)]
    public class EMTabPage : Panel
    {
        private string title;
        private bool isDrawn = true;

        public EMTabPage()
        {
            this.BackColor = Color.White;
        }

        public EMTabPage(string text)
            : this()
        {
            this.Text = text;
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                EMTabControl owner = this.TabControl;
                if (owner != null)
                {
                    owner.Invalidate();
                }
            }
        }

        /// <summary>提示文字；未设置时同Text</summary>
        public string Title
        {
            get { return title ?? this.Text; }
            set { title = value; }
        }

        /// <summary>是否绘制标签头</summary>
        public bool IsDrawn
        {
            get { return isDrawn; }
            set { isDrawn = value; }
        }

        /// <summary>是否当前页</summary>
        public bool Selected
        {
            get
            {
                EMTabControl owner = this.TabControl;
                return owner != null && owner.SelectedTabPage == this;
            }
            set
            {
                // 还没加入标签控件时(设计器代码)不起作用：加入的第一页本就是当前页
                EMTabControl owner = this.TabControl;
                if (value && owner != null)
                {
                    owner.SelectedTabPage = this;
                }
            }
        }

        /// <summary>所在的标签控件</summary>
        public EMTabControl TabControl
        {
            get { return this.Parent as EMTabControl; }
        }

        /// <summary>点击标签头时能否切到该页(如"+"页只响应点击，不成为当前页)</summary>
        public new bool CanSelect { get; set; } = true;
    }

    /// <summary>
    /// 标签页集合
    /// </summary>
    public class EMTabPageCollection : Collection<EMTabPage>
    {
        private readonly EMTabControl owner;

        internal EMTabPageCollection(EMTabControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(EMTabPage[] pages)
        {
            foreach (EMTabPage page in pages)
            {
                Add(page);
            }
        }

        public EMTabPage[] ToArray()
        {
            List<EMTabPage> list = new List<EMTabPage>(this);
            return list.ToArray();
        }

        protected override void InsertItem(int index, EMTabPage item)
        {
            if (item == null || Contains(item))
            {
                return;
            }
            base.InsertItem(index, item);
            owner.PageAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            EMTabPage page = this[index];
            base.RemoveItem(index);
            owner.PageRemoved(page);
        }

        protected override void ClearItems()
        {
            EMTabPage[] pages = ToArray();
            base.ClearItems();
            foreach (EMTabPage page in pages)
            {
                owner.PageRemoved(page);
            }
        }

        protected override void SetItem(int index, EMTabPage item)
        {
            EMTabPage old = this[index];
            base.SetItem(index, item);
            owner.PageRemoved(old);
            owner.PageAdded(item);
        }
    }

    /// <summary>
    /// 标签控件：标签头自绘，内容区只显示当前页
    /// </summary>
    public class EMTabControl : UserControl, ISupportInitialize
    {
        private const int HeaderHeight = 24;
        private const int HeaderWidth = 100;
        private const int CloseSize = 12;
        private const int ArrowWidth = 16;

        private readonly EMTabPageCollection tabPages;
        private EMTabPage selectedTabPage;
        private TabHeaderPosition headerPosition = TabHeaderPosition.Top;
        private TabHeaderStyle tabHeaderStyle = TabHeaderStyle.Default;
        private bool showTabHeader = true;
        private bool showBorder = true;
        private bool alwaysShowClose;
        private bool alwaysShowMenuGlyph;
        private bool lockTabControl;
        private bool canZoom;
        private bool showToolTip = true;
        private Color newBackColor = Color.Empty;
        private bool adding;
        private readonly ToolTip toolTip = new ToolTip();
        private EMTabPage toolTipPage;
        private int firstTab; // 标签头放不下时从这一页画起(同 TabControl 单行时右端的左右箭头翻动)

        /// <summary>当前页改变</summary>
        public event EMTabPageChangedHandler TabPageSelectionChanged;
        /// <summary>点了标签上的关闭按钮(AlwaysShowClose)</summary>
        public event EMTabPageChangedHandler TabPageCloseButtonClick;

        public EMTabControl()
        {
            tabPages = new EMTabPageCollection(this);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
        }

        public EMTabPageCollection TabPages
        {
            get { return tabPages; }
        }

        public EMTabPage SelectedTabPage
        {
            get { return selectedTabPage; }
            set { Select(value); }
        }

        public int SelectedTabPageIndex
        {
            get { return selectedTabPage == null ? -1 : tabPages.IndexOf(selectedTabPage); }
            set { Select(value >= 0 && value < tabPages.Count ? tabPages[value] : null); }
        }

        public TabHeaderPosition HeaderPosition
        {
            get { return headerPosition; }
            set { headerPosition = value; LayoutPages(); }
        }

        public TabHeaderStyle TabHeaderStyle
        {
            get { return tabHeaderStyle; }
            set { tabHeaderStyle = value; Invalidate(); }
        }

        public bool ShowTabHeader
        {
            get { return showTabHeader; }
            set { showTabHeader = value; LayoutPages(); }
        }

        public bool ShowBorder
        {
            get { return showBorder; }
            set { showBorder = value; LayoutPages(); }
        }

        /// <summary>标签上显示关闭按钮</summary>
        public bool AlwaysShowClose
        {
            get { return alwaysShowClose; }
            set { alwaysShowClose = value; Invalidate(); }
        }

        public bool AlwaysShowMenuGlyph
        {
            get { return alwaysShowMenuGlyph; }
            set { alwaysShowMenuGlyph = value; }
        }

        /// <summary>锁定：不能用鼠标切换标签</summary>
        public bool LockTabControl
        {
            get { return lockTabControl; }
            set { lockTabControl = value; }
        }

        public bool CanZoom
        {
            get { return canZoom; }
            set { canZoom = value; }
        }

        public bool ShowToolTip
        {
            get { return showToolTip; }
            set { showToolTip = value; }
        }

        /// <summary>标签头背景色；Empty时用BackColor</summary>
        public Color NewBackColor
        {
            get { return newBackColor; }
            set { newBackColor = value; Invalidate(); }
        }

        /// <summary>加入一页，selected为true时切到该页</summary>
        public void AddTab(EMTabPage page, bool selected)
        {
            tabPages.Add(page);
            if (selected)
            {
                Select(page);
            }
        }

        public void RemoveTabPage(EMTabPage page)
        {
            tabPages.Remove(page);
        }

        /// <summary>点(控件坐标)所在标签头的页；不在标签头上为null</summary>
        public EMTabPage GetTabPageByPoint(Point point)
        {
            foreach (KeyValuePair<EMTabPage, Rectangle> pair in HeaderRects())
            {
                if (pair.Value.Contains(point))
                {
                    return pair.Key;
                }
            }
            return null;
        }

        /// <summary>点(控件坐标)是否在某页的标签头上</summary>
        public HitTestResult HitTest(Point point)
        {
            return GetTabPageByPoint(point) != null ? HitTestResult.TabPage : HitTestResult.None;
        }

        public void BeginInit()
        {
            this.SuspendLayout();
        }

        public void EndInit()
        {
            this.ResumeLayout(false);
            LayoutPages();
        }

        internal void PageAdded(EMTabPage page)
        {
            adding = true;
            try
            {
                if (page.Parent != this)
                {
                    // 先定好页的大小，页内模块加载时(Load)即是显示时的大小
                    page.Bounds = PageBounds;
                    this.Controls.Add(page);
                }
            }
            finally
            {
                adding = false;
            }
            page.Visible = false;
            if (selectedTabPage == null)
            {
                Select(page);
            }
            LayoutPages();
        }

        internal void PageRemoved(EMTabPage page)
        {
            adding = true;
            try
            {
                if (page.Parent == this)
                {
                    this.Controls.Remove(page);
                }
            }
            finally
            {
                adding = false;
            }
            if (selectedTabPage == page)
            {
                selectedTabPage = null;
                Select(tabPages.Count > 0 ? tabPages[0] : null);
            }
            ScrollToSelected();
            Invalidate();
        }

        /// <summary>设计器直接加到Controls的页也算入TabPages</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            EMTabPage page = e.Control as EMTabPage;
            if (!adding && page != null && !tabPages.Contains(page))
            {
                tabPages.Add(page);
            }
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new PageControls(this);
        }

        /// <summary>把页移到最前(Controls.SetChildIndex(page, 0)，如无标签头的财务纵比切换样式页)即切到该页</summary>
        private class PageControls : Control.ControlCollection
        {
            public PageControls(EMTabControl owner) : base(owner) { }

            public override void SetChildIndex(Control child, int newIndex)
            {
                base.SetChildIndex(child, newIndex);
                if (newIndex == 0 && child is EMTabPage)
                    ((EMTabControl)Owner).Select((EMTabPage)child);
            }
        }

        private void Select(EMTabPage page)
        {
            if (page == selectedTabPage || (page != null && !tabPages.Contains(page)))
            {
                return;
            }
            EMTabPage prev = selectedTabPage;
            selectedTabPage = page;
            if (page != null)
            {
                page.Visible = true;
                page.BringToFront();
            }
            if (prev != null)
            {
                prev.Visible = false;
            }
            LayoutPages();
            EMTabPageChangedHandler handler = TabPageSelectionChanged;
            if (handler != null)
            {
                handler(new EMTabPageChangedEventArgs(prev, page));
            }
        }

        private bool HeaderShown
        {
            get { return showTabHeader && tabPages.Count > 0; }
        }

        /// <summary>内容区</summary>
        private Rectangle PageBounds
        {
            get
            {
                Rectangle rect = this.ClientRectangle;
                if (HeaderShown)
                {
                    switch (headerPosition)
                    {
                        case TabHeaderPosition.Top:
                            rect = Rectangle.FromLTRB(rect.Left, rect.Top + HeaderHeight, rect.Right, rect.Bottom);
                            break;
                        case TabHeaderPosition.Bottom:
                            rect = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom - HeaderHeight);
                            break;
                        case TabHeaderPosition.Left:
                            rect = Rectangle.FromLTRB(rect.Left + HeaderWidth, rect.Top, rect.Right, rect.Bottom);
                            break;
                        case TabHeaderPosition.Right:
                            rect = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right - HeaderWidth, rect.Bottom);
                            break;
                    }
                }
                if (showBorder)
                {
                    rect.Inflate(-1, -1);
                }
                return rect;
            }
        }

        private void LayoutPages()
        {
            Rectangle bounds = PageBounds;
            foreach (EMTabPage page in tabPages)
            {
                page.Bounds = bounds;
            }
            ScrollToSelected();
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutPages();
        }

        /// <summary>各标签头的区域</summary>
        private List<KeyValuePair<EMTabPage, Rectangle>> HeaderRects()
        {
            List<KeyValuePair<EMTabPage, Rectangle>> rects = new List<KeyValuePair<EMTabPage, Rectangle>>();
            if (!HeaderShown)
            {
                return rects;
            }
            int offset = 0;
            bool horizontal = headerPosition == TabHeaderPosition.Top || headerPosition == TabHeaderPosition.Bottom;
            foreach (EMTabPage page in tabPages)
            {
                if (!page.IsDrawn || (horizontal && tabPages.IndexOf(page) < firstTab))
                {
                    continue;
                }
                Rectangle rect;
                if (headerPosition == TabHeaderPosition.Left || headerPosition == TabHeaderPosition.Right)
                {
                    int x = headerPosition == TabHeaderPosition.Left ? 0 : this.ClientSize.Width - HeaderWidth;
                    rect = new Rectangle(x, offset, HeaderWidth, HeaderHeight);
                    offset += HeaderHeight;
                }
                else
                {
                    int width = TextRenderer.MeasureText(page.Text ?? string.Empty, this.Font).Width + 16 + (alwaysShowClose ? CloseSize + 4 : 0);
                    int y = headerPosition == TabHeaderPosition.Top ? 0 : this.ClientSize.Height - HeaderHeight;
                    rect = new Rectangle(offset, y, width, HeaderHeight);
                    offset += width;
                }
                rects.Add(new KeyValuePair<EMTabPage, Rectangle>(page, rect));
            }
            return rects;
        }

        private static Rectangle CloseRect(Rectangle header)
        {
            return new Rectangle(header.Right - CloseSize - 4, header.Top + (header.Height - CloseSize) / 2, CloseSize, CloseSize);
        }

        /// <summary>标签头放不下(或已翻过)时右端的左、右箭头；放得下时为空</summary>
        private Rectangle[] ScrollArrows(List<KeyValuePair<EMTabPage, Rectangle>> rects)
        {
            if (headerPosition == TabHeaderPosition.Left || headerPosition == TabHeaderPosition.Right
                || (firstTab == 0 && (rects.Count == 0 || rects[rects.Count - 1].Value.Right <= this.ClientSize.Width)))
            {
                return new Rectangle[0];
            }
            int y = headerPosition == TabHeaderPosition.Top ? 0 : this.ClientSize.Height - HeaderHeight;
            return new Rectangle[] { new Rectangle(this.ClientSize.Width - 2 * ArrowWidth, y, ArrowWidth, HeaderHeight), new Rectangle(this.ClientSize.Width - ArrowWidth, y, ArrowWidth, HeaderHeight) };
        }

        /// <summary>翻到当前页的标签头整个看得见</summary>
        private void ScrollToSelected()
        {
            int index = tabPages.IndexOf(selectedTabPage);
            firstTab = Math.Max(0, Math.Min(firstTab, index));
            while (firstTab < index)
            {
                List<KeyValuePair<EMTabPage, Rectangle>> rects = HeaderRects();
                Rectangle[] arrows = ScrollArrows(rects);
                if (arrows.Length == 0 || rects.Find(p => p.Key == selectedTabPage).Value.Right <= arrows[0].Left)
                {
                    break;
                }
                firstTab++;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Color headerBack = newBackColor.IsEmpty ? Color.FromArgb(240, 240, 240) : newBackColor;
            if (HeaderShown)
            {
                Rectangle strip;
                switch (headerPosition)
                {
                    case TabHeaderPosition.Bottom:
                        strip = new Rectangle(0, this.ClientSize.Height - HeaderHeight, this.ClientSize.Width, HeaderHeight);
                        break;
                    case TabHeaderPosition.Left:
                        strip = new Rectangle(0, 0, HeaderWidth, this.ClientSize.Height);
                        break;
                    case TabHeaderPosition.Right:
                        strip = new Rectangle(this.ClientSize.Width - HeaderWidth, 0, HeaderWidth, this.ClientSize.Height);
                        break;
                    default:
                        strip = new Rectangle(0, 0, this.ClientSize.Width, HeaderHeight);
                        break;
                }
                using (SolidBrush brush = new SolidBrush(headerBack))
                {
                    g.FillRectangle(brush, strip);
                }
            }
            foreach (KeyValuePair<EMTabPage, Rectangle> pair in HeaderRects())
            {
                bool selected = pair.Key == selectedTabPage;
                Rectangle rect = pair.Value;
                if (selected)
                {
                    using (SolidBrush brush = new SolidBrush(Color.White))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    using (SolidBrush brush = new SolidBrush(EMColor.TableSelectedRowBackColor))
                    {
                        Rectangle mark = headerPosition == TabHeaderPosition.Bottom ? new Rectangle(rect.X, rect.Bottom - 2, rect.Width, 2) : new Rectangle(rect.X, rect.Y, rect.Width, 2);
                        g.FillRectangle(brush, mark);
                    }
                }
                g.DrawRectangle(Pens.Silver, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                Rectangle textRect = rect;
                if (alwaysShowClose)
                {
                    Rectangle close = CloseRect(rect);
                    textRect.Width -= CloseSize + 4;
                    g.DrawLine(Pens.DimGray, close.Left + 2, close.Top + 2, close.Right - 2, close.Bottom - 2);
                    g.DrawLine(Pens.DimGray, close.Left + 2, close.Bottom - 2, close.Right - 2, close.Top + 2);
                }
                TextRenderer.DrawText(g, pair.Key.Text, this.Font, textRect, selected ? Color.Black : Color.FromArgb(84, 84, 84),
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            }
            Rectangle[] scroll = ScrollArrows(HeaderRects());
            for (int i = 0; i < scroll.Length; i++)
            {
                Rectangle r = scroll[i];
                using (SolidBrush brush = new SolidBrush(headerBack))
                {
                    g.FillRectangle(brush, r);
                }
                int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, d = i == 0 ? -1 : 1;
                g.FillPolygon(Brushes.DimGray, new Point[] { new Point(cx - 3 * d, cy - 5), new Point(cx - 3 * d, cy + 5), new Point(cx + 3 * d, cy) });
            }
            if (showBorder)
            {
                Rectangle border = PageBounds;
                border.Inflate(1, 1);
                g.DrawRectangle(Pens.Silver, border.X, border.Y, border.Width - 1, border.Height - 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            List<KeyValuePair<EMTabPage, Rectangle>> rects = HeaderRects();
            Rectangle[] scroll = ScrollArrows(rects);
            if (scroll.Length > 0 && Rectangle.Union(scroll[0], scroll[1]).Contains(e.Location))
            {
                if (scroll[0].Contains(e.Location) ? firstTab > 0 : rects.Count > 1 && rects[rects.Count - 1].Value.Right > scroll[0].Left)
                {
                    firstTab += scroll[0].Contains(e.Location) ? -1 : 1;
                    Invalidate();
                }
                return;
            }
            foreach (KeyValuePair<EMTabPage, Rectangle> pair in rects)
            {
                if (!pair.Value.Contains(e.Location))
                {
                    continue;
                }
                if (alwaysShowClose && CloseRect(pair.Value).Contains(e.Location))
                {
                    EMTabPageChangedHandler handler = TabPageCloseButtonClick;
                    if (handler != null)
                    {
                        handler(new EMTabPageChangedEventArgs(selectedTabPage, pair.Key));
                    }
                }
                else if (!lockTabControl && pair.Key.CanSelect)
                {
                    Select(pair.Key);
                }
                return;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!showToolTip)
            {
                return;
            }
            EMTabPage hover = null;
            foreach (KeyValuePair<EMTabPage, Rectangle> pair in HeaderRects())
            {
                if (pair.Value.Contains(e.Location))
                {
                    hover = pair.Key;
                }
            }
            if (hover != toolTipPage)
            {
                toolTipPage = hover;
                toolTip.SetToolTip(this, hover == null ? null : hover.Title);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
