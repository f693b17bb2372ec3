/*
 * Builds a vertical navigation menu from the NavigationManager entries, with a "more" link in a
 * bottom strip and a scrollbar that appears only when the items do not all fit. OnSizeChanged
 * works out how many items fit and clamps the scroll position, and DrawBackground paints the items
 * from _Postion onward, highlighting the checked one and the hovered one. Each mouse move runs the
 * hit tests, which record the hovered item. A single left click then checks that item and raises
 * NavigationItemCleck, or raises ShowMoreButtenCleck when the pointer is over the link. Drawing
 * and the item hit test both step one item height plus 1 px per item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// Pairs one Navigation with its state in this menu. Checked marks the selected entry, and a
    /// click leaves exactly one item checked.
    /// </summary>
    internal class NavigationItem
    {
        private Navigation _navigation;
        private Point _location;
        private Size _size;
        private bool _checked;

        public Navigation Navigation
        {
            get { return _navigation; }
            set { _navigation = value; }
        }

        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public Size Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        public NavigationItem(Navigation navigation)
        {
            Navigation = navigation;
        }

    }

    /// <summary>
    /// _NavigationItemMouseOn is written by the hit test and read by drawing and clicks. _Postion
    /// and _PageSize are written by resizing and scrolling and read by drawing and hit testing.
    /// </summary>
    internal class NavigationContainer : QuoteControlBase
    {
        /// <summary>
        /// 当前选择子目录
        /// </summary>
        private NavigationItem _navigationItemChecked;

        /// <summary>
        /// 当前选择子目录
        /// </summary>
        public NavigationItem NavigationItemChecked
        {
            // This setter does not touch any item's Checked flag. SetNavigationState updates both
            // together.
            get { return _navigationItemChecked; }
            set { _navigationItemChecked = value; }
        }

        /// <summary>
        /// 目录节点点击事件
        /// </summary>
        public event EventHandler NavigationItemCleck;
        
        /// <summary>
        /// 更多按钮点击事件
        /// </summary>
        public event EventHandler ShowMoreButtenCleck;
        
        /// <summary>
        /// 目录项的高度
        /// </summary>
        private readonly int _ItemHeight = QuoteFontManager.Caculate_Dpi_PX(34);

        /// <summary>
        /// 目录底部高度
        /// </summary>
        private readonly int _BottomHeight = QuoteFontManager.Caculate_Dpi_PX(50);

        /// <summary>
        /// 文字字体
        /// </summary>
        private Font Font = QuoteFontManager.CurrentQuoteFont.Font10;

        /// <summary>
        /// 目录项集合
        /// </summary>
        private List<NavigationItem> _NavigationItems;

        /// <summary>
        /// 鼠标所在的目录项
        /// </summary>
        private NavigationItem _NavigationItemMouseOn;

        /// <summary>
        /// 当前屏幕容纳的数量
        /// </summary>
        private int _PageSize;

        /// <summary>
        /// 滚动条组件
        /// </summary>
        private VScrollContainer _VScroll;

        /// <summary>
        /// 滚动条游标位置
        /// </summary>
        private int _Postion;

        /// <summary>
        /// 目录项构造函数
        /// </summary>
        public NavigationContainer()
        {
            // Wraps the DeepClone of each manager entry in its own item. A null list gives an
            // empty menu.
            List<Navigation> tempNavigations = NavigationManager.GetInstance().Navigations;
            if (tempNavigations != null)
            {
                _NavigationItems = new List<NavigationItem>(tempNavigations.Count);
                foreach (Navigation item in tempNavigations)
                {
                    _NavigationItems.Add(new NavigationItem(item.DeepClone()));
                }
            }
            else
            {
                _NavigationItems = new List<NavigationItem>(0);
            }
            _VScroll = new VScrollContainer();
            _VScroll.Step = 1;
            // Scrollbar positions are used directly as the index of the top visible item.
            _VScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(_VScroll_PositionChanged);
            // Starts out registered in Charts, and OnSizeChanged removes it when every item fits.
            // Membership in Charts is what the hit test and DrawVScroll check to decide whether
            // the scrollbar is shown.
            Charts.Add(_VScroll);
        }

        /// <summary>
        /// 显示缺省页面
        /// </summary>
        /// <returns></returns>
        public bool ShowDefaultContainer()
        {
            // Reads index 0, so the menu must have at least one item. Returns true when the first
            // item was not already the selection, even though the click path ignores it if its Url
            // is empty.
            if (NavigationItemChecked != this._NavigationItems[0])
            {
                // 显示缺省页面
                OnNavigationItemCleck(this._NavigationItems[0]);

                // 刷新界面
                this.InvalidateRegion(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 外部设定目录项选择，例如切换页面后，从缓存中重新显示
        /// </summary>
        /// <param name="navigationName"></param>
        public void SetNavigationState(string navigationName)
        {
            // Clears the selection first, so it stays null when no name matches. The match ignores
            // case, and this method sets state without raising NavigationItemCleck or repainting.
            this.NavigationItemChecked = null;
            foreach (NavigationItem item in _NavigationItems)
            {
                if (string.Equals(item.Navigation.Name, navigationName, StringComparison.OrdinalIgnoreCase))
                {
                    item.Checked = true;
                    this.NavigationItemChecked = item;
                }
                else
                {
                    item.Checked = false;
                }
            }
        }
        
        /// <summary>
        /// 提取目录对象
        /// </summary>
        /// <param name="navigationName"></param>
        /// <returns></returns>
        public NavigationItem FetchNavigationItem(string navigationName)
        {
            // Returns the first case-insensitive name match, or null when there is none.
            NavigationItem result = null;

            foreach (NavigationItem item in _NavigationItems)
            {
                if (string.Equals(item.Navigation.Name, navigationName, StringComparison.OrdinalIgnoreCase))
                {
                    result = item;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            
            // MouseInMoreButton runs only when the item hit test fails, and that failure has
            // already cleared _NavigationItemMouseOn.
            if (this.MouseInNavigationItem(e))
            {
                this.ParentControl.Cursor = Cursors.Hand;
            }
            else if (this.MouseInMoreButton(e))
            {
                this.ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                this.ParentControl.Cursor = Cursors.Default;
            }
            
            // Repaints on every move so the hover highlight follows the pointer.
            InvalidateRegion(this);
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Clears the hover and repaints only when an item was hovered.
            if (_NavigationItemMouseOn != null)
            {
                _NavigationItemMouseOn = null;
                this.InvalidateRegion(this);
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// 鼠标按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

			// 鼠标左键
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // Uses the item recorded by the last mouse move instead of hit-testing again.
                if (_NavigationItemMouseOn != null)
                {
                    OnNavigationItemCleck(_NavigationItemMouseOn);
                    this.InvalidateRegion(this);
                    return;
                }
                else if (this.MouseInMoreButton(e))
                {
                    OnShowMoreButtonCleck();
                }
            }
        }

        /// <summary>
        /// 绘制控件
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics)
        {
            // Draws nothing while inactive or at zero size. The order puts the background first,
            // then the items and the bottom link, and the scrollbar last, on top.
            if (!this.Active || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                return;
            }

            DrawBorderAndBackground(graphics);
            DrawNavigationMenu(graphics);
            DrawBottom(graphics);
            DrawVScroll(graphics);
        }

        /// <summary>
        /// 处理界面
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero size returns early, so _PageSize and the scrollbar keep their previous state.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }
            // 显示的最大数量
            int pageSize = (ClientRectangle.Height - _BottomHeight) / _ItemHeight;
            // When all items fit, the position resets and the scrollbar leaves Charts, which hides
            // it from drawing and from the item hit test. For example, height 400 with a 50 px
            // bottom strip and 34 px items gives 350 / 34 = 10 slots. This divides by the item
            // height alone, while drawing advances 1 px more per item.
            if (pageSize >= _NavigationItems.Count)
            {
                // 全部显示不需要滚动条
                _Postion = 0;
                _PageSize = _NavigationItems.Count;
                if (Charts.Contains(_VScroll))
                {
                    Charts.Remove(_VScroll);
                }
            }
            else if (pageSize != _PageSize)
            {
                // 容器大小发生变化，及时调整游标位置
                if ((_Postion + pageSize) > _NavigationItems.Count)
                {
                    // After the page size changes, move the top index back so the new page ends
                    // at the last item, never below 0.
                    _Postion = Math.Max(0, _NavigationItems.Count - pageSize);
                }
                // If the page size is unchanged, this block is skipped and the position is kept.
                // Otherwise, with 12 items, position 5 and a new page size of 10, the clamp above
                // moves the top to 2 so items 2 to 11 fill the page.
                _PageSize = pageSize;
                // 滚动条设定数据
                _VScroll.SetScrollData(_PageSize, _NavigationItems.Count);
                if (!Charts.Contains(_VScroll))
                {
                    Charts.Add(_VScroll);
                }
            }
            // The scrollbar is a 9 px strip on the right that ends above the bottom strip. Its
            // bounds are updated on every size change, even while it is hidden.
            _VScroll.ClientRectangle = new Rectangle(ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(9), ClientRectangle.Y, QuoteFontManager.Caculate_Dpi_PX(9), ClientRectangle.Height - _BottomHeight);
        }

        /// <summary>
        /// 滚动位置变化事件
        /// </summary>
        /// <param name="pos"></param>
        private void _VScroll_PositionChanged(int pos)
        {
            // Repaints only when the position actually changes.
            if (_Postion != pos)
            {
                _Postion = pos;
                InvalidateRegion(this);
            }
        }

        /// <summary>
        /// 目录项上的鼠标自动命中
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool MouseInNavigationItem(MouseEventArgs e)
        {
            // The item area leaves out the bottom strip, and also the scrollbar width while the
            // scrollbar is shown.
            Rectangle rectItemArea;
            if (Charts.Contains(_VScroll))
            {
                rectItemArea = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width - _VScroll.Width, ClientRectangle.Height - _BottomHeight);
            }
            else
            {
                rectItemArea = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height - _BottomHeight);
            }
            if (rectItemArea.Contains(e.Location))
            {
                // Row index from the y offset within the item area, using the same item height
                // plus 1 px spacing as drawing; adding _Postion maps it to the list.
                int index = (e.Y - ClientRectangle.Top - QuoteFontManager.Caculate_Dpi_PX(1)) / (_ItemHeight + QuoteFontManager.Caculate_Dpi_PX(1));
                // With 34 px items and 1 px spacing, a point 36 px below the top gives (36 - 1) /
                // 35 = 1, so the item at _Postion + 1. A point on the very top row gives -1 / 35,
                // which truncates to 0. Empty space below the last item counts as a miss.
                if ((_Postion + index) < _NavigationItems.Count)
                {
                    _NavigationItemMouseOn = _NavigationItems[_Postion + index];
                    return true;
                }
            }
            // A miss clears the hovered item, so a following click does nothing unless it lands on
            // the more link.
            _NavigationItemMouseOn = null;
            return false;
        }

        /// <summary>
        /// 更多键上的鼠标自动命中
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool MouseInMoreButton(MouseEventArgs e)
        {
            // The same rectangle DrawBottom uses for the link text: 20 px in from the left, 40 px
            // above the bottom, and 20 px tall.
            Rectangle rectItemArea = new Rectangle(ClientRectangle.X + QuoteFontManager.Caculate_Dpi_PX(20),
                        ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(40),
                        ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(20),
                        QuoteFontManager.Caculate_Dpi_PX(20));

            return rectItemArea.Contains(e.Location);
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawBorderAndBackground(Graphics graphics)
        {
            // 绘制背景色
            graphics.FillRectangle(QuoteDrawService.BrushNavigationBackground, ClientRectangle);
            // 绘制边框
            using (Pen penBodrder = new Pen(Color.FromArgb(38, 38, 38)))
            {
                graphics.DrawRectangle(penBodrder, ClientRectangle);
            }
        }
       
        /// <summary>
        /// 绘制目录
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawNavigationMenu(Graphics graphics)
        {
            // The first item starts 1 px below the top edge.
            Rectangle rectItem = new Rectangle(ClientRectangle.X, ClientRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(1), Width, _ItemHeight);
            
            // Draws at most _PageSize items from _Postion, stopping at the end of the list.
            for (int i = _Postion; i < (_PageSize + _Postion) && i < _NavigationItems.Count; i++)
            {
                NavigationItem item = _NavigationItems[i];
                // Checked takes precedence over hover, so the selected item keeps its gradient
                // while under the mouse.
                if (item.Checked)
                {
                    using (LinearGradientBrush brushBackButton = new LinearGradientBrush(rectItem,
                            Color.FromArgb(150, 30, 0), Color.FromArgb(220, 40, 0), LinearGradientMode.Vertical))
                    {
                        graphics.FillRectangle(brushBackButton, rectItem);
                    }

                    // 绘制阴影
                    using (Pen pen_line = new Pen(Color.FromArgb(150, 30, 0)))
                    {
                        graphics.DrawLine(pen_line, rectItem.Left, rectItem.Top, rectItem.Right - 1, rectItem.Top);
                    }

                    // The caption is drawn first in dark red, 1 px right and 1 px down, and then
                    // in white at the normal spot, which gives it a shadow.
                    using (SolidBrush brushValue = new SolidBrush(Color.FromArgb(138, 30, 0)))
                    {
                        Rectangle rect_value = new Rectangle(rectItem.Left + QuoteFontManager.Caculate_Dpi_PX(13),
                            rectItem.Top + QuoteFontManager.Caculate_Dpi_PX(1), rectItem.Width - QuoteFontManager.Caculate_Dpi_PX(12),
                            rectItem.Height);
                        graphics.DrawString(item.Navigation.Caption, Font, brushValue, rect_value,
                            QuoteDrawService.StringFormat_VCenter_HLeft);
                    }
                    using (SolidBrush brushValue = new SolidBrush(Color.FromArgb(255, 255, 255)))
                    {
                        Rectangle rect_value = new Rectangle(rectItem.Left + QuoteFontManager.Caculate_Dpi_PX(12),
                            rectItem.Top, rectItem.Width - QuoteFontManager.Caculate_Dpi_PX(12),
                            rectItem.Height);
                        graphics.DrawString(item.Navigation.Caption, Font, brushValue, rect_value,
                            QuoteDrawService.StringFormat_VCenter_HLeft);
                    }
                }
                else if (item == _NavigationItemMouseOn)
                {
                    // 绘制按键背景
                    using (SolidBrush brushBackMouseOn = new SolidBrush(Color.FromArgb(50, 50, 50)))
                    {
                        graphics.FillRectangle(brushBackMouseOn, rectItem);
                    }
                    using (SolidBrush brushValue = new SolidBrush(Color.FromArgb(255, 255, 255)))
                    {
                        Rectangle rect_value = new Rectangle(rectItem.Left + QuoteFontManager.Caculate_Dpi_PX(12),
                            rectItem.Top, rectItem.Width - QuoteFontManager.Caculate_Dpi_PX(12),
                            rectItem.Height);
                        graphics.DrawString(item.Navigation.Caption, Font, brushValue, rect_value,
                            QuoteDrawService.StringFormat_VCenter_HLeft);
                    }
                }
                else
                {
                    using (SolidBrush brushValue = new SolidBrush(Color.FromArgb(185, 185, 185)))
                    {
                        Rectangle rect_value = new Rectangle(rectItem.Left + QuoteFontManager.Caculate_Dpi_PX(12), rectItem.Top, 
                                        rectItem.Width - QuoteFontManager.Caculate_Dpi_PX(12),
                                        rectItem.Height);
                        graphics.DrawString(item.Navigation.Caption, Font, brushValue, rect_value,
                            QuoteDrawService.StringFormat_VCenter_HLeft);
                    }
                }
                //绘制分割线
                using (Pen pen_line = new Pen(Color.FromArgb(38, 38, 38)))
                {
                    // Separator line along the last pixel row of each item.
                    graphics.DrawLine(pen_line, rectItem.Left, rectItem.Bottom - QuoteFontManager.Caculate_Dpi_PX(1), rectItem.Right, rectItem.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                }

                // Each item advances by its height plus 1 px, matching the hit test.
                rectItem = new Rectangle(rectItem.X, rectItem.Y + _ItemHeight + QuoteFontManager.Caculate_Dpi_PX(1), Width, _ItemHeight);
            }
        }

        /// <summary>
        /// 绘制底部按键
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawBottom(Graphics graphics)
        {
            // The link rectangle matches MouseInMoreButton. The underline runs 22 px above the
            // bottom, from x + 18 to x + 65.
            Rectangle rectItem = new Rectangle(ClientRectangle.X + QuoteFontManager.Caculate_Dpi_PX(20),
                        ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(40),
                        ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(20),
                        QuoteFontManager.Caculate_Dpi_PX(20));
            using (SolidBrush brushValue = new SolidBrush(Color.FromArgb(185, 185, 185)))
            {
                using (Pen pen_line = new Pen(Color.FromArgb(185, 185, 185)))
                {
                    graphics.DrawString("更多>>", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushVTabTextNormalColor, rectItem);
                    graphics.DrawLine(pen_line, ClientRectangle.X + QuoteFontManager.Caculate_Dpi_PX(18),
                                                ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(22),
                                                ClientRectangle.Left + QuoteFontManager.Caculate_Dpi_PX(65),
                                                ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(22));
                }
            }
        }

        /// <summary>
        /// 滚动条
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawVScroll(Graphics graphics)
        {
            // The scrollbar is painted only while it is in Charts.
            if (Charts.Contains(this._VScroll))
            {
                this._VScroll.DrawBackground(graphics);
            }
        }

        /// <summary>
        /// 目录节点点击事件
        /// </summary>
        /// <param name="navigationItem"></param>
        private void OnNavigationItemCleck(NavigationItem navigationItem)
        {
            // A click on the already checked item, or on an item with an empty Url, changes
            // nothing and raises no event. Otherwise the clicked item becomes the only checked
            // one, and NavigationItemCleck receives that item, not the container, as sender.
            if (!navigationItem.Checked && !string.IsNullOrEmpty(navigationItem.Navigation.Url))
            {
                //当前选中目录项
                this.NavigationItemChecked = navigationItem;

                foreach (NavigationItem item in this._NavigationItems)
                {
                    // 避免根节点展开状态混乱
                    if (item == navigationItem)
                    {
                        item.Checked = true;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
                if (this.NavigationItemCleck != null)
                {
                    this.NavigationItemCleck(navigationItem, new EventArgs());
                }
            }
        }

        /// <summary>
        /// 更多按钮点击事件
        /// </summary>
        private void OnShowMoreButtonCleck()
        {
            if (this.ShowMoreButtenCleck != null)
            {
                // This event's sender is the container itself.
                this.ShowMoreButtenCleck(this, new EventArgs());
            }
        }

        public override void Dispose()
        {
            // Drops event subscribers and empties and nulls the item list, so the container cannot
            // be used after this call.
            this.NavigationItemCleck = null;
            this.ShowMoreButtenCleck = null;
            _NavigationItems.Clear();
            this._NavigationItems = null;
            if (!Charts.Contains(this._VScroll))
            {
                this._VScroll.Dispose();
            }
            base.Dispose();
        }
    }
}
