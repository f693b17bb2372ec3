/*
 * Builds WinForms context menus for a security list and routes their clicks to page navigation,
 * user-block edits, stock tagging and events raised to the owner. Callers set the current security
 * code and block id through SetCode, SetBlock or the menu factory methods. Every click handler
 * reads those fields at click time, so one helper serves whichever row was set last.
 * GetReportFormMenu builds one of three layouts and disposes the menu it built before, while the
 * add-to-block and tag submenus are filled from the shared DataCenterCore instance each time they
 * open. Navigation goes through the selected module's own GotoPage method when it has one,
 * otherwise through IApp.OpenPage, and Dispose releases the menus, the block-owner window and all
 * event subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using CyriTo;
using LorreNor;
using DalsaVexDataCore;
using DalsaVexDataIO;

namespace SolveZa.Service
{
    //右键菜单
    public class MenuHelper : IDisposable 
    {
        /// <summary>
        /// Layout keys for GetReportFormMenu, matched by string equality; Model_Default and any
        /// value that matches neither other key, null included, select the full layout.
        /// </summary>
        public static string Model_1 = "model_1";
        public static string Model_Default = "model_Default";
        public static string Model_Simple = "model_Simple";

        /// <summary>
        /// Source for user blocks, field lookups, stored tags and adding or removing securities;
        /// used by the dropdown and click handlers.
        /// </summary>
        DataCenterCore _dc = DataCenterCore.CreateInstance();
        /// <summary>
        /// Security code every handler acts on; 0 means none is set, and tempMenu_Click then adds
        /// nothing.
        /// </summary>
        private int _code;
        /// <summary>
        /// ReportFormMenu_Opening uses this to decide whether the remove and settings items show,
        /// and RemoveUserSecurity removes the security from this block.
        /// </summary>
        private string _blockId = string.Empty;
        private IApp _appBase;
        /// <summary>
        /// Cached by GetAddUserSecurityMenu_Old and disposed in Dispose.
        /// </summary>
        ToolStripMenuItem _userSecurityMenu;
        /// <summary>
        /// Owned by this helper: replaced and disposed on each GetReportFormMenu call, and disposed
        /// again in Dispose.
        /// </summary>
        ContextMenuStrip _reportFormMenu;
        /// <summary>
        /// A single block-owner window, reused while it is open and recreated once it has been
        /// disposed.
        /// </summary>
        frmBlockOwner _blockForm;

        /// <summary>
        /// Raised after any tag change (numbered, text or delete) so the owner can refresh; the
        /// sender is the clicked menu item.
        /// </summary>
        public event EventHandler OnTagStockCompleted;
        public event EventHandler ExpertAllData;
        public event EventHandler StockSearch;
        public event EventHandler MultiStock;

        public MenuHelper() 
        {
            // Resolved once here; GotoPage, the page-opening handlers and BlockOwners all depend
            // on it.
            _appBase = ServiceHelper.GetService<IApp>();
        }

        private void GotoPage(string url) 
        {
            GotoPage(url, true);
        }

        /// <summary>
        /// Looks up a public instance method GotoPage(string, bool) on the runtime type of the
        /// selected module and calls it, passing isStackPush through. When the module has no such
        /// method, the url is opened as a new page with an empty title. SelectedModule must be set
        /// when a click arrives.
        /// </summary>
        private void GotoPage(string url, bool isStackPush)
        {
            MethodInfo method = _appBase.SelectedModule.GetType().GetMethod("GotoPage", new Type[] { typeof(string), typeof(bool) });
            if (method != null)
            {
                method.Invoke(_appBase.SelectedModule, new object[] { url, isStackPush });
            }
            else 
            {
                _appBase.OpenPage("", url, true);
            }
        }

        /// <summary>
        /// Handlers read the code when they are clicked, so set it before the menu is shown.
        /// </summary>
        public void SetCode(int code) 
        {
            _code = code;
        }

        public void SetBlock(string blockid) 
        {
            _blockId = blockid;
        }

        /// <summary>
        /// Returns a new add-to-block item on each call. The placeholder child gives the item a
        /// submenu, so opening it runs item_DropDownOpening, which replaces the placeholder with
        /// the current user blocks.
        /// </summary>
        public ToolStripMenuItem GetAddUserSecurityMenu(int code) 
        {
            _code = code;
            //加入自选股
            var prefMenu = new ToolStripMenuItem("加入自选股");
            prefMenu.DropDownItems.Add("Temp");
            prefMenu.DropDownOpening += item_DropDownOpening;
            return prefMenu;
        }


        /// <summary>
        /// Builds the item only on the first call and returns the cached one afterwards. The choice
        /// between the remove and add forms, made from _blockId on that first call, therefore stays
        /// fixed, and only _code is updated later.
        /// </summary>
        public ToolStripMenuItem GetAddUserSecurityMenu_Old(int code) 
        {
            _code = code;
            if (_userSecurityMenu == null) 
            {
                //从自选股删除
                bool isCustomerBlock = DataCenterCore.IsCustomerBlock(_blockId);
                if (isCustomerBlock)
                {
                    _userSecurityMenu = new ToolStripMenuItem("从自选股删除", null, RemoveUserSecurity);
                }
                else 
                {
                    _userSecurityMenu = new ToolStripMenuItem("加入自选股");
                    _userSecurityMenu.DropDownItems.Add("Temp");
                    _userSecurityMenu.DropDownOpening += new EventHandler(item_DropDownOpening);
                }
                
            }
            return _userSecurityMenu;
        }

        /// <summary>
        /// Rebuilds the submenu on every opening: it clears the submenu, then adds one child per
        /// user block, showing the value and keeping the key in Tag for tempMenu_Click. With no
        /// user blocks the submenu ends up empty.
        /// </summary>
        void item_DropDownOpening(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            ToolStripMenuItem primode = (ToolStripMenuItem)sender;
            var prefList = _dc.UserBlock;
            primode.DropDownItems.Clear();
            foreach (KeyValuePair<string, string> model in prefList)
            {
                //加入自选股
                ToolStripMenuItem tempMenu = new ToolStripMenuItem(model.Value);
                tempMenu.Tag = model.Key;
                tempMenu.Click += new EventHandler(tempMenu_Click);
                primode.DropDownItems.Add(tempMenu);
            }
        }

        /// <summary>
        /// Adds the current security to the block whose key the clicked child holds in Tag; it does
        /// nothing when _code is 0.
        /// </summary>
        private void tempMenu_Click(object sender, EventArgs e)
        {
            if (sender == null) 
            {
                return;
            }
            if (_code == 0) 
            {
                return;
            }
            _dc.AddUserSecurity((sender as ToolStripMenuItem).Tag.ToString(), _code);
        }

        /// <summary>
        /// Removes the current security from _blockId, the block set by SetBlock.
        /// </summary>
        private void RemoveUserSecurity(object sender, EventArgs e) 
        {
            _dc.DeleteUserSecurity(_blockId, _code);
        }

        /// <summary>
        /// Returns the context menu for a security list and records code as the current security.
        /// The helper owns the menu: a later call disposes the one returned earlier, so callers
        /// must not keep using the old one.
        /// </summary>
        public ContextMenuStrip GetReportFormMenu(int code, string model) 
        {
            _code = code;
            if (_reportFormMenu != null)
            {
                _reportFormMenu.Dispose();
                _reportFormMenu = null;
            }
            _reportFormMenu = new ContextMenuStrip();

            // Model_1 layout: quote, trend, remove, add submenu, settings, separator, tag submenu,
            // export. The remove item at index 2 and the settings item at index 4 are toggled by
            // ReportFormMenu_Opening, so inserting items before them breaks that handler.
            if (model == Model_1)
            {
                _reportFormMenu = new ContextMenuStrip();
                _reportFormMenu.Items.Add("实时行情", null, ViewRealQuote);
                _reportFormMenu.Items.Add("历史走势", null, ViewTrend);
                _reportFormMenu.Items.Add("从自选股删除", null, RemoveUserSecurity);
                //加入自选股
                var prefMenu = new ToolStripMenuItem("加入自选股");
                prefMenu.DropDownItems.Add("Temp");
                prefMenu.DropDownOpening += new EventHandler(item_DropDownOpening);

                _reportFormMenu.Items.Add(prefMenu);
                //设置自选股
                _reportFormMenu.Items.Add("设置自选股", null, SetCustStock);
                ToolStripSeparator seperator = new ToolStripSeparator();
                _reportFormMenu.Items.Add(seperator);

                // The tag submenu holds the text item first, then nine numbered items tagged S1 to
                // S9, then the delete item last. Each child's Tag carries its StockTag, which
                // TagStockNum unboxes and TagStockDropDownOpening compares.
                ToolStripMenuItem stockMenu = new ToolStripMenuItem("标记股票");

                ToolStripMenuItem tsm10 = new ToolStripMenuItem("标记文本");
                tsm10.Tag = StockTag.S10;
                tsm10.Click += new EventHandler(TagStockText);

                ToolStripMenuItem tsm1 = new ToolStripMenuItem("标记①");
                tsm1.Tag = StockTag.S1;
                tsm1.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm2 = new ToolStripMenuItem("标记②");
                tsm2.Tag = StockTag.S2;
                tsm2.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm3 = new ToolStripMenuItem("标记③");
                tsm3.Tag = StockTag.S3;
                tsm3.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm4 = new ToolStripMenuItem("标记④");
                tsm4.Tag = StockTag.S4;
                tsm4.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm5 = new ToolStripMenuItem("标记⑤");
                tsm5.Tag = StockTag.S5;
                tsm5.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm6 = new ToolStripMenuItem("标记⑥");
                tsm6.Tag = StockTag.S6;
                tsm6.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm7 = new ToolStripMenuItem("标记⑦");
                tsm7.Tag = StockTag.S7;
                tsm7.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm8 = new ToolStripMenuItem("标记⑧");
                tsm8.Tag = StockTag.S8;
                tsm8.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm9 = new ToolStripMenuItem("标记⑨");
                tsm9.Tag = StockTag.S9;
                tsm9.Click += new EventHandler(TagStockNum);

                stockMenu.DropDownItems.Add(tsm10);
                stockMenu.DropDownItems.Add(tsm1);
                stockMenu.DropDownItems.Add(tsm2);
                stockMenu.DropDownItems.Add(tsm3);
                stockMenu.DropDownItems.Add(tsm4);
                stockMenu.DropDownItems.Add(tsm5);
                stockMenu.DropDownItems.Add(tsm6);
                stockMenu.DropDownItems.Add(tsm7);
                stockMenu.DropDownItems.Add(tsm8);
                stockMenu.DropDownItems.Add(tsm9);
                // Added last and without a Tag, so TagStockDropDownOpening skips it when matching
                // and reaches it through the last index.
                stockMenu.DropDownItems.Add("删除标记", null, TagStockDelete);
                stockMenu.DropDownOpening += new EventHandler(TagStockDropDownOpening);
                _reportFormMenu.Items.Add(stockMenu);

                ToolStripMenuItem resLoadMenu = new ToolStripMenuItem("导出数据", null, ExportAllData);
                _reportFormMenu.Items.Add(resLoadMenu);
                // Hides or shows items 2 and 4 each time the menu opens, depending on whether
                // _blockId is a customer block.
                _reportFormMenu.Opening += new System.ComponentModel.CancelEventHandler(ReportFormMenu_Opening);
            }
            else if (model == Model_Simple)
            {
                // Simple layout: it has no remove, settings, tag or F10 items and no Opening
                // handler, so nothing is hidden by block type.
                _reportFormMenu = new ContextMenuStrip();
                _reportFormMenu.Items.Add("实时行情", null, ViewRealQuote);
                _reportFormMenu.Items.Add("历史走势", null, ViewTrend);
                var prefMenu = new ToolStripMenuItem("加入自选股");
                prefMenu.DropDownItems.Add("Temp");
                prefMenu.DropDownOpening += new EventHandler(item_DropDownOpening);

                _reportFormMenu.Items.Add(prefMenu);
                _reportFormMenu.Items.Add("深度资料F9", null, ViewF9Info);

                ToolStripMenuItem resLoadMenu = new ToolStripMenuItem("导出数据", null, ExportAllData);
                _reportFormMenu.Items.Add(resLoadMenu);
            }
            else
            {
                // Full layout for any other model. Indexes 2 and 4 again hold the remove and
                // settings items that ReportFormMenu_Opening toggles, and the F9, F10, tag,
                // export, multi-stock and block-owner items follow.
                _reportFormMenu = new ContextMenuStrip();
                _reportFormMenu.Items.Add("实时行情", null, ViewRealQuote);
                _reportFormMenu.Items.Add("历史走势", null, ViewTrend);
                _reportFormMenu.Items.Add("从自选股删除", null, RemoveUserSecurity);
                //加入自选股
                var prefMenu = new ToolStripMenuItem("加入自选股");
                prefMenu.DropDownItems.Add("Temp");
                prefMenu.DropDownOpening += new EventHandler(item_DropDownOpening);

                _reportFormMenu.Items.Add(prefMenu);
                //设置自选股
                _reportFormMenu.Items.Add("设置自选股", null, SetCustStock);
                ToolStripSeparator seperator = new ToolStripSeparator();
                _reportFormMenu.Items.Add(seperator);
                _reportFormMenu.Items.Add("深度资料F9", null, ViewF9Info);
                _reportFormMenu.Items.Add("基本资料F10", null, ViewF10Info);

                ToolStripMenuItem stockMenu = new ToolStripMenuItem("标记股票");

                ToolStripMenuItem tsm10 = new ToolStripMenuItem("标记文本");
                tsm10.Tag = StockTag.S10;
                tsm10.Click += new EventHandler(TagStockText);

                ToolStripMenuItem tsm1 = new ToolStripMenuItem("标记①");
                tsm1.Tag = StockTag.S1;
                tsm1.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm2 = new ToolStripMenuItem("标记②");
                tsm2.Tag = StockTag.S2;
                tsm2.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm3 = new ToolStripMenuItem("标记③");
                tsm3.Tag = StockTag.S3;
                tsm3.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm4 = new ToolStripMenuItem("标记④");
                tsm4.Tag = StockTag.S4;
                tsm4.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm5 = new ToolStripMenuItem("标记⑤");
                tsm5.Tag = StockTag.S5;
                tsm5.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm6 = new ToolStripMenuItem("标记⑥");
                tsm6.Tag = StockTag.S6;
                tsm6.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm7 = new ToolStripMenuItem("标记⑦");
                tsm7.Tag = StockTag.S7;
                tsm7.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm8 = new ToolStripMenuItem("标记⑧");
                tsm8.Tag = StockTag.S8;
                tsm8.Click += new EventHandler(TagStockNum);

                ToolStripMenuItem tsm9 = new ToolStripMenuItem("标记⑨");
                tsm9.Tag = StockTag.S9;
                tsm9.Click += new EventHandler(TagStockNum);

                stockMenu.DropDownItems.Add(tsm10);
                stockMenu.DropDownItems.Add(tsm1);
                stockMenu.DropDownItems.Add(tsm2);
                stockMenu.DropDownItems.Add(tsm3);
                stockMenu.DropDownItems.Add(tsm4);
                stockMenu.DropDownItems.Add(tsm5);
                stockMenu.DropDownItems.Add(tsm6);
                stockMenu.DropDownItems.Add(tsm7);
                stockMenu.DropDownItems.Add(tsm8);
                stockMenu.DropDownItems.Add(tsm9);
                stockMenu.DropDownItems.Add("删除标记", null, TagStockDelete);
                stockMenu.DropDownOpening += new EventHandler(TagStockDropDownOpening);
                _reportFormMenu.Items.Add(stockMenu);

                ToolStripMenuItem resLoadMenu = new ToolStripMenuItem("导出数据", null, ExportAllData);
                _reportFormMenu.Items.Add(resLoadMenu);
                ToolStripSeparator seperator1 = new ToolStripSeparator();
                _reportFormMenu.Items.Add(seperator1);
                _reportFormMenu.Items.Add("多股同列", null, MultStock);
                _reportFormMenu.Items.Add("所属板块", null, BlockOwners);
                _reportFormMenu.Opening += new System.ComponentModel.CancelEventHandler(ReportFormMenu_Opening);
            }
            return _reportFormMenu;
        }

        /// <summary>
        /// Shows the remove-from-block and block-settings items only when _blockId is a customer
        /// block, since removal acts on that block. It reads _blockId at opening time, so SetBlock
        /// can change the outcome between openings.
        /// </summary>
        void ReportFormMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DataCenterCore.IsCustomerBlock(_blockId))
            {
                _reportFormMenu.Items[2].Visible = true;
                _reportFormMenu.Items[4].Visible = true;
            }
            else 
            {
                _reportFormMenu.Items[2].Visible = false;
                _reportFormMenu.Items[4].Visible = false;
            }
            
        }

        private void SetCustStock(object sender, EventArgs e)
        {
            // Opens the block manager page through OpenPage directly instead of GotoPage.
            _appBase.OpenPage("设置自选", "EM://BlockManager", true);
        }

        /// <summary>
        /// Appends the code to a quote-loader url as decimal text and navigates with stack push on.
        /// For example, code 12 gives "...&amp;type=trend&amp;code=12".
        /// </summary>
        private void ViewRealQuote(object sender, EventArgs e)
        {
            string url = "EM://quoteloader?view=quotestockview&type=trend&code=" + _code;
            GotoPage(url);
        }

        /// <summary>
        /// Uses the same url as ViewRealQuote but with type=kline.
        /// </summary>
        private void ViewTrend(object sender, EventArgs e)
        {
            string url = "EM://quoteloader?view=quotestockview&type=kline&code=" + _code;
            GotoPage(url);
        }

        /// <summary>
        /// F9Uitlity.GetPath returns the url and fills in the title; if the url is null or empty,
        /// nothing opens. This path opens the page through OpenPage with false as the last
        /// argument, not through GotoPage.
        /// </summary>
        private void ViewF9Info(object sender, EventArgs e)
        {
            string title = string.Empty;
            string furl = LorreNor.F9Uitlity.GetPath(_code, out title);
            if (!string.IsNullOrEmpty(furl)) 
            {
                _appBase.OpenPage(title, furl, false);
            }
        }
        
        private void ViewF10Info(object sender, EventArgs e)
        {
            string url = "EM://quoteloader?view=quotestockview&type=f10&code=" + _code;
            GotoPage(url);
        }

        /// <summary>
        /// Forwards the click to ExpertAllData subscribers with the menu item as sender; with no
        /// subscriber nothing happens.
        /// </summary>
        private void ExportAllData(object sender, EventArgs e)
        {
            if (ExpertAllData != null) 
            {
                ExpertAllData(sender, e);
            }
        }

        /// <summary>
        /// Forwards the click to MultiStock subscribers in the same way.
        /// </summary>
        private void MultStock(object sender, EventArgs e)
        {
            if (MultiStock != null) 
            {
                MultiStock(sender, e);
            }
        }

        /// <summary>
        /// Opens one block-owner window for the current security, centred using the working-area
        /// size only. For example, a 1920×1040 working area and a 400×300 form give a location of
        /// (760, 370). The title uses the name and code only when both are non-empty. If the window
        /// is already open, only its code is updated, so its title stays as set for the first
        /// security.
        /// </summary>
        private void BlockOwners(object sender, EventArgs e)
        {
            if (_blockForm == null || _blockForm.IsDisposed)
            {
                _blockForm = new frmBlockOwner();
                var screenSize = Screen.GetWorkingArea(_appBase.MainForm).Size;
                _blockForm.Location = new System.Drawing.Point(screenSize.Width / 2 - _blockForm.Width / 2, screenSize.Height / 2 - _blockForm.Height / 2);
                string stockCode = _dc.GetFieldDataString(_code, FieldIndex.STOCK_CODE);
                string stockName = _dc.GetFieldDataString(_code, FieldIndex.STOCK_NAME);
                if (!string.IsNullOrEmpty(stockCode) && !string.IsNullOrEmpty(stockName))
                {
                    _blockForm.Text = string.Format("{0}({1})所属板块", stockName, stockCode);
                }
                _blockForm.SetCode(_code);
                _blockForm.Show(_appBase.MainForm);
            }
            else 
            {
                _blockForm.SetCode(_code);
            }
        }

        /// <summary>
        /// Raises StockSearch with this helper as sender and null event args.
        /// </summary>
        private void Search(Object sender, EventArgs e)
        {
            if (StockSearch != null) 
            {
                StockSearch(this, null);
            }
        }

        #region
        /// <summary>
        /// Runs when the tag submenu opens. It unchecks every child, reads the stored tag as an
        /// int, casts it to StockTag, then checks each child whose Tag equals that value. The last
        /// child, the delete item, is enabled only if some child matched.
        /// </summary>
        private void TagStockDropDownOpening(object sender, EventArgs e)
        {
            ToolStripMenuItem stock = sender as ToolStripMenuItem;
            if (stock == null)
            {
                return;
            }
            foreach (ToolStripMenuItem item in stock.DropDownItems)
            {
                item.Checked = false;
            }
            bool isTag = false;
            int tag = _dc.GetFieldDataInt32(_code, FieldIndex.STOCK_TAG);
            StockTag stockTag = (StockTag)tag;
            foreach (ToolStripMenuItem item in stock.DropDownItems)
            {
                if (item.Tag != null && stockTag == (StockTag)item.Tag)
                {
                    item.Checked = true;
                    isTag = true;
                }
            }
            stock.DropDownItems[stock.DropDownItems.Count - 1].Enabled = isTag;
        }
        #endregion
        
        /// <summary>
        /// Shows the tag-text dialog modally for the current security, with its name as the caption
        /// and its stored tag text preloaded. After the dialog closes it is disposed, and
        /// OnTagStockCompleted fires whatever the user chose.
        /// </summary>
        private void TagStockText(object sender, EventArgs e) 
        {
            frmStockTagText form = new frmStockTagText();
            form.SetCode(_code);
            form.Text = _dc.GetFieldDataString(_code, FieldIndex.STOCK_NAME);//设置名称
            form.SetTagContent(_dc.GetFieldDataString(_code, FieldIndex.STOCK_TAGTEXT));
            form.ShowDialog();

            form.Dispose();
            form = null;

            if (OnTagStockCompleted != null) 
            {
                OnTagStockCompleted(sender, e);
            }
        }

        /// <summary>
        /// Stores the clicked item's StockTag with empty text; OnTagStockCompleted fires even when
        /// the sender is not a menu item.
        /// </summary>
        private void TagStockNum(object sender, EventArgs e) 
        {
            ToolStripMenuItem stock = sender as ToolStripMenuItem;
            if (stock != null)
            {
                StockTag tag = (StockTag)stock.Tag;
                _dc.SetStockTag(_code, tag, string.Empty);
            }
            if (OnTagStockCompleted != null)
            {
                OnTagStockCompleted(sender, e);
            }
        }

        /// <summary>
        /// Deletes the stored tag for the current security, then notifies subscribers.
        /// </summary>
        private void TagStockDelete(object sender, EventArgs e)
        {
            _dc.DeletStockTag(_code);
            if (OnTagStockCompleted != null)
            {
                OnTagStockCompleted(sender, e);
            }
        }

        /// <summary>
        /// Clears the four events first so that no subscriber is called afterwards, then disposes
        /// the block-owner window and both menus; the fields keep their references.
        /// </summary>
        public void Dispose()
        {
            ExpertAllData = null;
            StockSearch = null;
            OnTagStockCompleted = null;
            MultiStock = null;
            if (_blockForm != null) 
            {
                _blockForm.Dispose();
            }
            if (_userSecurityMenu != null) 
            {
                _userSecurityMenu.Dispose();
            }
            if (_reportFormMenu != null) 
            {
                _reportFormMenu.Dispose();
            }
        }
    }
}
