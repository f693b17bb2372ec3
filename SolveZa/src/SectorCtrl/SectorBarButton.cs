/*
 * Models one sector bar button, which is a plain IDisposable object and not a control: it holds
 * the button's bound sector items, its drawing rectangles and a drop-down menu strip that is built
 * on first use. The constructor fills a dictionary of cloned MenuListItem objects keyed by sector
 * value. When a menu entry names only a reference, its items are first fetched from the data
 * center. ShowMenuBox builds the strip from those same bound objects, so a pick in any list
 * changes the one shared checked state. The checked item then drives SectorID, Text and
 * CurrentSector, and the pick is passed on through SectorSelected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LorreNor;
using DalsaVexDataCore;

namespace SolveZa.SectorCtrl
{
    /// <summary>
    /// 定义板块Menu按钮信息
    /// </summary>
    class SectorBarButton : IDisposable
    {
        public string _SectorName = string.Empty;
        /// <summary>
        /// Drives both the loading of bound items and the building of the strip, and supplies the
        /// default SectorID and the fallback SectorName.
        /// </summary>
        private SectorBarButtonDescription _SectorBarButtonDes = null;

        private MenuBoxStrip _MenuBoxStrip = null;
        /// <summary>
        /// Keyed by MenuValue, with one clone per distinct value; CurrentSector, the reset and
        /// every menu list read these same instances, so a checked flag set here is seen
        /// everywhere.
        /// </summary>
        private Dictionary<string, MenuListItem> _SectorBinded = null;
        private bool _isChecked = false;

        private Rectangle _textRectangle;
        private Rectangle _arrowRectangle;
        /// <summary>
        /// 该Button的操作事件
        /// </summary>
        public event SectorSelectedHandler SectorSelected;

        public SectorBarButton(SectorBarButtonDescription btnDes)
        {
            // Must exist before LoadMenuListItem runs, because that method writes into it.
            _SectorBinded = new Dictionary<string, MenuListItem>();
            
            this._SectorBarButtonDes = btnDes;
            this.Name = btnDes.Name;
            this.IsChecked = false;
            //初始化当前Button绑定的板块信息
            LoadMenuListItem();
           
            
        }

        /// <summary>
        /// Runs once from the constructor and binds every item of every menu entry. It then makes
        /// sure the description's own SectorID is bound, as a checked item when no list supplied
        /// it.
        /// </summary>
        private void LoadMenuListItem()
        {
            if (this._SectorBarButtonDes.SectorMenuBoxStripDes != null)
            {
                foreach (SectorMenuBoxItem m in this._SectorBarButtonDes.SectorMenuBoxStripDes.MenuBoxItemList)
                {
                    // Items are fetched only when the entry's list is empty and RefSector is set.
                    // The result is stored on the description's entry itself, so later buttons
                    // built from the same description reuse it without another fetch.
                    if (m.SectorList.Count == 0 && !string.IsNullOrEmpty(m.RefSector))
                    {
                        if (m.SectorList == null || m.SectorList.Count <= 0) //未加载过
                        {
                            Dictionary<string, string> secDict = null;
                            // If the block data or its lookup is null or empty, the entry's list
                            // stays empty and binds nothing.
                            BlockDataRec blockDataRec = DataCenterCore.CreateInstance().GetBlockData();
                            if (blockDataRec != null)
                            {
                                secDict = blockDataRec.GetBlockItems(m.RefSector.ToLower());
                            }
                            if (secDict != null && secDict.Count > 0)
                            {
                                // Each block item becomes an unchecked entry: the dictionary key
                                // is the sector value and the dictionary value is the shown text.
                                m.SectorList = new List<MenuListItem>();
                                foreach (KeyValuePair<string, string> kvp in secDict)
                                {
                                    MenuListItem mli = new MenuListItem();
                                    mli.MenuText = kvp.Value;
                                    mli.MenuValue = kvp.Key;
                                    mli.IsChecked = false;
                                    m.SectorList.Add(mli);
                                }
                            }
                        }
                    }
                    foreach (MenuListItem item in m.SectorList)
                    {
                        // The first occurrence of a value wins, so a sector listed under two menu
                        // entries is bound once and both lists later show the same object.
                        if (!_SectorBinded.ContainsKey(item.MenuValue))
                        {
                            // A clone is stored so that checking items on this button leaves the
                            // description's entries unchanged.
                            MenuListItem newItem = item.DeepClone();
                            _SectorBinded[newItem.MenuValue] = newItem; 
                        }
                    }
                }
            }

            // With no default sector, nothing is bound as checked here, and Text falls back to the
            // description's name.
            if (string.IsNullOrEmpty(this._SectorBarButtonDes.SectorID))
                return;
            // A default that some list already bound is left as cloned, and its checked flag is
            // not forced on.
            if (_SectorBinded.ContainsKey(this._SectorBarButtonDes.SectorID))
                return;

            // For example, a SectorID "X" found in no list is added with text SectorName and
            // checked, so CurrentSector returns it at once.
            _SectorBinded[this._SectorBarButtonDes.SectorID] = new MenuListItem();
            _SectorBinded[this._SectorBarButtonDes.SectorID].MenuText = this._SectorBarButtonDes.SectorName;
            _SectorBinded[this._SectorBarButtonDes.SectorID].MenuValue = this._SectorBarButtonDes.SectorID;
            _SectorBinded[this._SectorBarButtonDes.SectorID].IsChecked = true;
        }

        /// <summary>
        /// Builds the strip from the description entries in order. A ToolStripMenuItem entry gets a
        /// sub-menu that hosts one list box, and a ToolStripMenuBoxItem entry is placed directly on
        /// the strip. Entries of any other type are created but never added.
        /// </summary>
        private void InitMenuBoxStrip(SectorMenuBoxStripDescription menuBoxStripDes)
        {
            if (menuBoxStripDes != null && menuBoxStripDes.MenuBoxItemList.Count > 0)
            {
                this._MenuBoxStrip = new MenuBoxStrip();
                this._MenuBoxStrip.Name = menuBoxStripDes.Name;
                this._MenuBoxStrip.Renderer = new MenuBoxStripRenderer();
                this._MenuBoxStrip.ShowCheckMargin = false;
                this._MenuBoxStrip.ShowImageMargin = false;

                for (int i = 0; i < menuBoxStripDes.MenuBoxItemList.Count; i++)
                {
                    SectorMenuBoxItem item = menuBoxStripDes.MenuBoxItemList[i];

                    // Activator.CreateInstance needs the entry's type to have a public
                    // parameterless constructor.
                    ToolStripItem newItem = (ToolStripItem)Activator.CreateInstance(item.MenuBoxItemType);
                    if (newItem is ToolStripMenuItem)
                    {
                        ToolStripMenuItem menuItem = (ToolStripMenuItem)newItem;

                        newItem.Text = item.Text;
                        
                        ((ToolStripDropDownMenu)menuItem.DropDown).ShowCheckMargin = false;
                        ((ToolStripDropDownMenu)menuItem.DropDown).ShowImageMargin = false;
                        // Called after each layout of the sub-menu to trim its width; see
                        // ToolStripDropDownMenu_LayoutCompleted.
                        menuItem.DropDown.LayoutCompleted += new EventHandler(ToolStripDropDownMenu_LayoutCompleted);

                        ToolStripMenuBoxItem menuBoxItem = new ToolStripMenuBoxItem();
                        menuBoxItem.AutoSize = false;

                        List<MenuListItem> itemList = new List<MenuListItem>();
                        
                        foreach (MenuListItem mli in item.SectorList)
                        {
                            // Uses the bound instance, not the description's item, so checked
                            // state stays shared. A value that was not bound by LoadMenuListItem
                            // throws KeyNotFoundException.
                            itemList.Add(this._SectorBinded[mli.MenuValue]);
                        }
                        menuBoxItem.UCMenuList.MenuListItems = itemList;
                        menuBoxItem.UCMenuList.SectorSelected += new SectorSelectedHandler(UCMenuList_SectorSelected);

                        menuItem.DropDownItems.Add(menuBoxItem);
                        this._MenuBoxStrip.Items.Add(menuItem);
                    }
                    else if (newItem is ToolStripMenuBoxItem)
                    {
                        ToolStripMenuBoxItem item2 = (ToolStripMenuBoxItem)newItem;
                        item2.AutoSize = false;
                        List<MenuListItem> itemList = new List<MenuListItem>();
                        foreach (MenuListItem mli in item.SectorList)
                        {
                            itemList.Add(this._SectorBinded[mli.MenuValue]);
                        }
                        item2.UCMenuList.MenuListItems = itemList;
                        item2.UCMenuList.SectorSelected += new SectorSelectedHandler(UCMenuList_SectorSelected);

                        this._MenuBoxStrip.Items.Add(item2);
                    }
                }
            }
        }

        /// <summary>
        /// Shrinks a sub-menu that hosts a list box by 20 pixels, for example from 180 to 160 wide.
        /// The break keeps it to one shrink per layout pass.
        /// </summary>
        private void ToolStripDropDownMenu_LayoutCompleted(object sender, EventArgs e)
        {
            ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;
            foreach (object item in menu.Items)
            {
                if (item is ToolStripMenuBoxItem)
                {
                    menu.Size = new Size(menu.Size.Width - 20, menu.Size.Height);
                    break;
                }
            }
        }

        #region 板块选中事件
        /// <summary>
        /// Makes the picked sector the only checked item across every bound entry, which in turn
        /// updates CurrentSector, SectorID and Text. It then closes the strip and re-raises the
        /// pick with this button as sender.
        /// </summary>
        private void UCMenuList_SectorSelected(object sender, SectorSelectedEventArgs args)
        {
            foreach (MenuListItem item in this._SectorBinded.Values)
            {
                if (item.MenuValue == args.SectorID)
                {
                    item.IsChecked = true;
                }
                else
                {
                    item.IsChecked = false;
                }
            }
            // The strip is present here, since the lists raising this event were built inside it.
            this._MenuBoxStrip.Close();

            if (this.SectorSelected != null)
            {
                // New args are built so that handlers receive only the ID and name, sent from this
                // button and not from the inner list.
                SectorSelectedEventArgs args2 = new SectorSelectedEventArgs();
                args2.SectorID = args.SectorID;
                args2.SectorName = args.SectorName;
                this.SectorSelected(this, args2);
            }
        }
        #endregion

        #region 属性

        public string Name { get; set; }

        /// <summary>
        /// Empty when no bound item is checked, for example after a reset on a button that has no
        /// default SectorID.
        /// </summary>
        public string SectorID
        {
            get
            {
                if (this.CurrentSector != null)
                {
                    return this.CurrentSector.MenuValue;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Shows the checked sector's text, and falls back to the description's name when nothing
        /// is checked.
        /// </summary>
        public string Text
        {
            get
            {
                if (this.CurrentSector != null)
                {
                    return this.CurrentSector.MenuText;
                }
                return this._SectorBarButtonDes.SectorName;
            }
        }

        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }

            set
            {
                this._isChecked = value;
            }
        }
        /// <summary>
        /// 按钮文字绘图区域
        /// </summary>
        public Rectangle TextRectangle
        {
            get
            {
                return this._textRectangle;
            }

            set
            {
                this._textRectangle = value;
            }
        }
        /// <summary>
        /// 按钮箭头绘图区域
        /// </summary>
        public Rectangle ArrowRectangle
        {
            get
            {
                return this._arrowRectangle;
            }

            set
            {
                this._arrowRectangle = value;
            }
        }

        /// <summary>
        /// Spans the text and arrow areas plus 2 pixels, using the text area's position and height.
        /// For example, a text width of 40 and an arrow width of 10 give a button width of 52.
        /// </summary>
        public Rectangle ButtonRectangle
        {
            get
            {
                Rectangle tRect = this.TextRectangle;
                Point p = tRect.Location;

                return new Rectangle(p.X, this.TextRectangle.Location.Y, this.TextRectangle.Width + this.ArrowRectangle.Width + 2, this.TextRectangle.Height);
            }
        }

        public bool HasSubSectorItem
        {
            get
            {
                // True whenever a strip description exists, even one with no entries.
                return this._SectorBarButtonDes.SectorMenuBoxStripDes != null;
            }
        }

        /// <summary>
        /// Returns the first checked item in dictionary order, or null. The selection handler keeps
        /// at most one item checked.
        /// </summary>
        public MenuListItem CurrentSector
        {
            get
            {
                MenuListItem ret = null;
                foreach (MenuListItem item in this._SectorBinded.Values)
                {
                    if (item.IsChecked)
                    {
                        ret = item;
                        break;
                    }
                }
                return ret;
            }
        }
        
        /// <summary>
        /// 板块Button绑定数据集合文件
        /// </summary>
        public Dictionary<string, MenuListItem> SectorBinded
        {
            get
            {
                return this._SectorBinded;
            }
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// 显示Button对应的子菜单
        /// </summary>
        /// <param name="targ">目标Button的ToolStrip</param>
        /// <param name="position">菜单显示的位置</param>
        public void ShowMenuBox(Control targ, Point position)
        {
            // A description that exists but has no items leaves the strip null, and then no menu
            // is shown.
            if (this.HasSubSectorItem)
            {
                if (this._MenuBoxStrip == null)
                {
                    this.InitMenuBoxStrip(this._SectorBarButtonDes.SectorMenuBoxStripDes);
                }
                if (this._MenuBoxStrip != null)
                {
                    this._MenuBoxStrip.Show(targ, position);
                }
            }
        }
        /// <summary>
        /// 重置Button Check状态
        /// </summary>
        public void ResetSectorBarButtonStates()
        {
            // Each bound item is checked only if its value equals the description's SectorID, so
            // the button returns to its default sector, or to no sector when that ID is empty or
            // unbound.
            this.IsChecked = false;
            foreach (MenuListItem item in this._SectorBinded.Values)
            {
                item.IsChecked = item.MenuValue.Equals(this._SectorBarButtonDes.SectorID);
            }
        }
        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            // Dropping all handlers means a list that is still open can no longer reach the owner
            // after disposal.
            this.SectorSelected = null;
            if (this._MenuBoxStrip != null)
            {
                // A sub-menu item does not dispose its drop-down, so the drop-down and the list it
                // hosts are disposed here, on the UI thread.
                foreach (ToolStripItem item in this._MenuBoxStrip.Items)
                {
                    if (item is ToolStripMenuItem)
                        ((ToolStripMenuItem)item).DropDown.Dispose();
                }
                this._MenuBoxStrip.Dispose();
            }
        }

        #endregion
    }
}
