/*
 * Handles the user template tree and the grid context menu for the data browser's sheets.
 * Templates are kept as an index of AnalysisModuleModel entries in EMAnalysisModules.xml under the
 * user folder and mirrored in userModuleTree1.AnalysisModuleList. Delete and rename change that
 * list, write it back, then call UserModuleManager.BindUserModule. Double-clicking a template
 * opens or reuses a sheet through AddNewTabpage. The grid menu is built once by initAnalysisMenu.
 * Each of its items acts on whatever SelectedPageControl is at click time, so these handlers
 * depend on LoadModuleTree and InitRightMenu having run in LoadMethodInvoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using DevExpress.XtraBars;
using TorroVan.BlockTreeList;
using QuateMex.Entity;
using PelveNor.BaseControl;
using System.IO;
using System.Xml.Serialization;
using CyriTo;
using DevExpress.XtraEditors;
using PelveNor.StartService;
using TorroVan.Comm;
using LordeRex.Entity;
using WellaNia.XtraMessageBox;
using DevExpress.XtraGrid.Columns;
using PelveNor.Comm;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Nodes;

namespace PelveNor
{
    /// <summary>
    /// 数据浏览器的主窗体
    /// </summary>
    partial class AnalysisMainForm
    {
        #region 添加指标监听

        /// <summary>
        /// 关闭界面，使得如果调用指标修改界面修改指标则改变修改界面
        /// </summary>
        public void ReBindUserModuleTree()
        {
            // Reload the template list from disk and rebind so the tree shows changes made
            // elsewhere. Failures are logged, not raised.
            try
            {
                LoadAnalysisModuleFile();
                // BindSysTreeList works from the list the previous line may have replaced. If
                // userModuleTree1 does not exist yet, this call throws and the catch below logs it
                // as a warning.
                userModuleTree1.BindSysTreeList();
            }
            catch (Exception e)
            {
                LogWriter.Write("数据浏览器：", e.Message + Environment.NewLine + e.StackTrace, LogScope.警告);
            }
        }
        #endregion

        #region 浏览器使用模板

        #region menu
        /// <summary>
        /// 右键菜单点击
        /// </summary>
        private void userModuleTree1_OnTreeListPopupMenu(object sender, EventArgs e)
        {
            // userModuleRightMenu is null until InitRightMenu builds it. A popup request before
            // then is ignored.
            if (userModuleRightMenu != null)
            {
                // The menu opens at the current screen cursor position, not at a point taken from
                // the event.
                userModuleRightMenu.ShowPopup(Control.MousePosition);
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        public void LoadAnalysisModuleFile()
        {
            // Creates the AnalysisModule folder if needed. When EMAnalysisModules.xml is absent,
            // the existing list is left unchanged.
            try
            {
                string dir = System.IO.Path.Combine(Authentication.UserInfoDir, "AnalysisModule");
                // The file path repeats the folder name, so the index always sits inside dir.
                // Creating dir first means a later WriteXml to this path has a folder to write
                // into.
                string filePath = System.IO.Path.Combine(Authentication.UserInfoDir, "AnalysisModule\\EMAnalysisModules.xml");
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                if (File.Exists(filePath))
                {
                    // GetFromXml's result replaces the whole list. If the read throws, the
                    // previous list stays and only a warning is logged.
                    userModuleTree1.AnalysisModuleList = AnalysisModuleXmlHandle.GetFromXml(filePath);
                }
            }
            catch (Exception e)
            {
                LogWriter.Write("数据浏览器：", e.Message + Environment.NewLine + e.StackTrace, LogScope.警告);
            }
        }

        void deleteUserModule_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only a single selected row acts. No selection, or several rows, does nothing.
            if (userModuleTree1.treeList.Selection != null && userModuleTree1.treeList.Selection.Count == 1)
            {
                // Templates are matched by root node column 0 against model.Path; only the first
                // match is removed.
                TreeListNode node = userModuleTree1.treeList.Selection[0].RootNode;
                // If no model's Path matches, tempModel stays null and no file is deleted. The
                // index is still written back below from the freshly reloaded list.
                AnalysisModuleModel tempModel = null;
                // Reload first so the removal and the rewrite below start from the file's current
                // contents.
                LoadAnalysisModuleFile();
                // The loop breaks right after the match, and the list entry is removed only after
                // the loop, so the list is never changed while it is being enumerated.
                foreach (AnalysisModuleModel model in userModuleTree1.AnalysisModuleList)
                {
                    if (model.Path == node.GetDisplayText(0))
                    {
                        // The tree node goes at once, while its model leaves AnalysisModuleList
                        // just after the loop.
                        userModuleTree1.treeList.Nodes.Remove(node);
                        tempModel = model;
                        break;
                    }
                }
                if (tempModel != null)
                {
                    userModuleTree1.AnalysisModuleList.Remove(tempModel);
                    // The template's own file is deleted along with its entry, then the index is
                    // written back and other windows rebind.
                    string templePath = System.IO.Path.Combine(Authentication.UserInfoDir, "AnalysisModule\\" + tempModel.Path);
                    // For a Path of "x.xml", this resolves to AnalysisModule\x.xml under the user
                    // folder. A file that is already gone is skipped without error.
                    if (File.Exists(templePath))
                    {
                        File.Delete(templePath);
                    }
                }
                string filePath = System.IO.Path.Combine(Authentication.UserInfoDir, "AnalysisModule\\EMAnalysisModules.xml");
                // This write is not inside a try, unlike LoadAnalysisModuleFile. A failure here
                // leaves the tree node removed but the index file unchanged.
                AnalysisModuleXmlHandle.WriteXml(filePath, userModuleTree1.AnalysisModuleList);
                // Called only after the index is saved, so it runs against the updated file.
                UserModuleManager.BindUserModule();
            }
        }

        void renameUserModule_ItemClick(object sender, ItemClickEventArgs e)
        {
            RenameModuleForm renameForm = new RenameModuleForm();
            // The node's column 1 holds the display name. Names of other templates of this
            // browser's index type are collected so a rename cannot duplicate them.
            TreeListNode node = userModuleTree1.treeList.Selection[0].RootNode;
            // The dialog opens prefilled with the node's current name, which is also the key used
            // to find tempModel below.
            renameForm.NameText = node.GetDisplayText(1);
            AnalysisModuleModel tempModel = null;
            foreach (AnalysisModuleModel model in userModuleTree1.AnalysisModuleList)
            {
                // tempModel is the template of this index type whose name matches the node; it
                // stays null when none matches.
                if (model.IndicatorType == AnalysisStartService.GetIndexType(Parameters["modType"].ToString()))
                {
                    // With templates A, B and C of this type and the node showing B, the names A
                    // and C are barred and B's model becomes tempModel. If two templates share the
                    // node's name, the last one met wins.
                    if (model.Name != renameForm.NameText)
                        renameForm.AddCanNotName(model.Name);
                    else
                        tempModel = model;
                }
            }
            // The dialog is modal, so the code below runs only after it closes.
            renameForm.ShowDialog();
            // tempModel is the same object held in AnalysisModuleList, so renaming it changes the
            // list written next. Unlike delete, the list is not reloaded from disk first.
            if (DialogResult.OK == renameForm.DialogResult && tempModel != null)
            {//修改模型
                tempModel.Name = renameForm.NameText;
                string filePath = System.IO.Path.Combine(Authentication.UserInfoDir, "AnalysisModule\\EMAnalysisModules.xml");
                AnalysisModuleXmlHandle.WriteXml(filePath, userModuleTree1.AnalysisModuleList);
                UserModuleManager.BindUserModule();
            }
        }
        #endregion

        /// <summary>
        /// 加载浏览器的浏览器
        /// </summary>
        void userModuleTree1_OnTreeListDoubleClick(object sender, EventArgs e)
        {
            BindingType rows = null;
            rows = sender as BindingType;
            // A node whose sender is not a BindingType, or whose entity is not a template, is
            // ignored.
            if (rows == null) return;
            AnalysisModuleModel model = rows.Entity as AnalysisModuleModel;
            if (model == null) return;

            EMTabPage tabPage = null;
            // Same tab rule as system templates: new tab unless the current page is an unused
            // "Sheet" page.
            if (emXtraTabControl3.TabPages.Count == 1 || emXtraTabControl3.SelectedTabPage.Text.IndexOf("Sheet") == -1)
            {
                // AddNewTabpage already makes the new sheet's control the SelectedPageControl. The
                // next line therefore loads into the new sheet, or into the reused "Sheet" page
                // when no tab was added.
                tabPage = AddNewTabpage("", -1);
            }
            SelectedPageControl.UserModuleTreeDoubleClick(model);
            if (tabPage != null)
            {
                // The tab is selected only after the template is loaded. The selection-changed
                // handler then resolves the same control through MainPageControl.
                emXtraTabControl3.SelectedTabPage = tabPage;
            }
            SelectedPageControl.SelectPageTitle = model.Name;
            if (emXtraTabControl3.SelectedTabPage != null)
            {
                // Renaming the tab drops "Sheet" from its text. The next template double-click on
                // this page therefore opens a new tab instead of overwriting it.
                emXtraTabControl3.SelectedTabPage.Text = model.Name;
            }
        }
        #endregion

        #region 模板加载  右键菜单
        /// <summary>
        /// Builds the shared grid context menu once. Every item forwards to whichever sheet is
        /// selected when it is clicked. The second argument of ItemLinks.Add starts a new group.
        /// </summary>
        private void initAnalysisMenu()
        {
            // The menu is tied to the barManager created in InitializeComponent. Calling this
            // method again would replace the menu and its items.
            pmuGridMenu = new PopupMenu(barManager);

            pmuGridMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(pmuGridMenu_BeforePopup);

            // This submenu starts empty and only serves as the drop-down of the watch-list button.
            // Its items come from pmuGridMenu_BeforePopup.
            subUserBlockMenu = new PopupMenu(barManager);

            BarButtonItem btnSelectAll = new BarButtonItem();
            BarButtonItem btnUnselectAll = new BarButtonItem();
            BarButtonItem btnWeedUp = new BarButtonItem();
            BarButtonItem btnWeedDown = new BarButtonItem();

            BarButtonItem btnCreateNewUserBlock = new BarButtonItem();
            BarButtonItem btnDeleteSelectItem = new BarButtonItem();
            BarButtonItem btnDeleteUnSelectedItem = new BarButtonItem();
            BarButtonItem btnQuoteDetail = new BarButtonItem();
            BarButtonItem btnStockDetail = new BarButtonItem();

            BarButtonItem btnAddIntoCurrentUserBlock = new BarButtonItem();
            this.btnModifyParameter1 = new BarButtonItem();
            this.btnMoreModifyParams1 = new BarButtonItem();
            this.btnDelIndicator = new BarButtonItem();

            // Menu order is: indicator parameters and delete; then save-as-block, watch list,
            // details and quote; then the select and weed-out group; then the deletion group; and
            // last Excel export.
            this.btnMoreModifyParams1.Caption = "修改参数";
            this.btnMoreModifyParams1.Id = 9;
            this.btnMoreModifyParams1.Name = "btnMoreModifyParams1";
            // Icons are 16×16 cells cut from a strip at the given offset; for example Point(256,0)
            // is the 17th cell of the first row.
            this.btnMoreModifyParams1.Glyph = AnalysisStartService.GetIcon("btnModifyPara", new Point(256, 0), new Size(16, 16));
            // The click forwards to the selected sheet's handler of the same name through
            // btnMoreModifyParams1_ItemClick below.
            this.btnMoreModifyParams1.ItemClick += new ItemClickEventHandler(btnMoreModifyParams1_ItemClick);
            pmuGridMenu.ItemLinks.Add(btnMoreModifyParams1);

            this.btnDelIndicator.Caption = "删除指标";
            this.btnDelIndicator.Id = 7;
            this.btnDelIndicator.Name = "btnDelIndicator";
            // Point(128,0) is the 9th 16-pixel cell of the strip's first row.
            this.btnDelIndicator.Glyph = AnalysisStartService.GetIcon("btnDelIndicator", new Point(128, 0), new Size(16, 16));
            this.btnDelIndicator.ItemClick += new ItemClickEventHandler(btnDelIndicator_ItemClick);
            pmuGridMenu.ItemLinks.Add(btnDelIndicator);


            BarButtonItem btnExportAll = new BarButtonItem();
            btnCreateNewUserBlock.Caption = "存为板块";
            btnCreateNewUserBlock.CategoryGuid = new Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnCreateNewUserBlock.Id = 10;
            btnCreateNewUserBlock.Name = "btnSaveIntoUserBlock";
            // Point(608,16) is the 39th cell (608 / 16 = 38, counting from zero) of the second
            // row, since y 16 starts the second row.
            btnCreateNewUserBlock.Glyph = AnalysisStartService.GetIcon("btnCreateNewUserBlock", new Point(608, 16), new Size(16, 16));
            btnCreateNewUserBlock.ItemClick += new ItemClickEventHandler(btnCreateNewUserBlock_ItemClick);

            pmuGridMenu.ItemLinks.Add(btnCreateNewUserBlock, true);//view2保存指标和模板的菜单


            btnAddIntoCurrentUserBlock.Caption = "加入自选股";
            btnAddIntoCurrentUserBlock.DropDownEnabled = true;
            // With DropDownEnabled and the DropDown style, this button opens subUserBlockMenu. No
            // ItemClick is wired on the button itself, so only the submenu entries add stocks.
            btnAddIntoCurrentUserBlock.ButtonStyle = BarButtonStyle.DropDown;
            // The watch-list submenu is rebuilt before each popup, so the items here stay empty.
            btnAddIntoCurrentUserBlock.DropDownControl = this.subUserBlockMenu;
            btnAddIntoCurrentUserBlock.CategoryGuid = new Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnAddIntoCurrentUserBlock.Id = 10;
            btnAddIntoCurrentUserBlock.Name = "btnAddIntoCurrentUserBlock";
            btnAddIntoCurrentUserBlock.Glyph = AnalysisStartService.GetIcon("btnAddIntoCurrentUserBlock", new Point(624, 16), new Size(16, 16));

            pmuGridMenu.ItemLinks.Add(btnAddIntoCurrentUserBlock);


            btnStockDetail.Caption = "深度资料(F9)";
            btnStockDetail.CategoryGuid = new Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnStockDetail.Id = 11;
            btnStockDetail.Name = "btnQuoteDetail";
            btnStockDetail.Glyph = AnalysisStartService.GetIcon("btnStockDetail", new Point(656, 16), new Size(16, 16));
            // The menu calls ShowFocusStockDetails, while the F9 key in ProcessGlobeCmdKey calls
            // ShowFirstSelectedStockDetails.
            btnStockDetail.ItemClick += new ItemClickEventHandler(btnStockDetail_ItemClick);
            pmuGridMenu.ItemLinks.Add(btnStockDetail);

            btnQuoteDetail.Caption = "行情走势(F5)";
            btnQuoteDetail.CategoryGuid = new Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnQuoteDetail.Id = 11;
            btnQuoteDetail.Name = "btnQuoteDetail";
            btnQuoteDetail.Glyph = AnalysisStartService.GetIcon("btnQuoteDetail", new Point(640, 16), new Size(16, 16));
            // Likewise, the F5 key calls ShowFirstSelectedStockQuote, while this item calls
            // ShowFocusStockQuote.
            btnQuoteDetail.ItemClick += new ItemClickEventHandler(btnQuoteDetail_ItemClick);
            pmuGridMenu.ItemLinks.Add(btnQuoteDetail);

            btnSelectAll.Caption = "全部选中";
            btnSelectAll.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnSelectAll.Id = 3;
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Glyph = AnalysisStartService.GetIcon("btnSelectAll", new Point(496, 16), new Size(16, 16));
            btnSelectAll.ItemClick += new ItemClickEventHandler(btnSelectAll_ItemClick);


            // Passing true starts the row-selection group with a separator.
            pmuGridMenu.ItemLinks.Add(btnSelectAll, true);

            btnUnselectAll.Caption = "全部反选";
            btnUnselectAll.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnUnselectAll.Id = 4;
            btnUnselectAll.Name = "btnUnselectAll";
            btnUnselectAll.Glyph = AnalysisStartService.GetIcon("btnUnselectAll", new Point(512, 16), new Size(16, 16));
            btnUnselectAll.ItemClick += new ItemClickEventHandler(btnUnselectAll_ItemClick);

            pmuGridMenu.ItemLinks.Add(btnUnselectAll);

            btnWeedUp.Caption = "向上剔除";
            btnWeedUp.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnWeedUp.Id = 5;
            btnWeedUp.Name = "btnWeedUp";
            btnWeedUp.Glyph = AnalysisStartService.GetIcon("btnWeedUp", new Point(544, 16), new Size(16, 16));
            btnWeedUp.ItemClick += new ItemClickEventHandler(btnWeedUp_ItemClick);

            pmuGridMenu.ItemLinks.Add(btnWeedUp);

            btnWeedDown.Caption = "向下剔除";
            btnWeedDown.CategoryGuid = new Guid("e6dad673-61c4-4970-82e1-0764781c7994");
            btnWeedDown.Id = 6;
            btnWeedDown.Name = "btnWeedDown";
            btnWeedDown.Glyph = AnalysisStartService.GetIcon("btnWeedDown", new Point(528, 16), new Size(16, 16));
            btnWeedDown.ItemClick += new ItemClickEventHandler(btnWeedDown_ItemClick);

            pmuGridMenu.ItemLinks.Add(btnWeedDown);

            btnDeleteSelectItem.Caption = "删除选中行";
            btnDeleteSelectItem.CategoryGuid = new Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnDeleteSelectItem.Id = 7;
            btnDeleteSelectItem.Name = "btnDeleteSelectItem";
            btnDeleteSelectItem.Glyph = AnalysisStartService.GetIcon("btnDeleteSelectItem", new Point(560, 16), new Size(16, 16));
            btnDeleteSelectItem.ItemClick += new ItemClickEventHandler(btnDeleteSelectItem_ItemClick);
            // The deletion group starts here: selected rows, unselected rows, and clear all.
            pmuGridMenu.ItemLinks.Add(btnDeleteSelectItem, true);

            btnDeleteUnSelectedItem.Caption = "删除未选行";
            btnDeleteUnSelectedItem.CategoryGuid = new Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnDeleteUnSelectedItem.Id = 8;
            btnDeleteUnSelectedItem.Name = "btnDeleteUnSelectedItem";
            btnDeleteUnSelectedItem.Glyph = AnalysisStartService.GetIcon("btnDeleteUnSelectedItem", new Point(576, 16), new Size(16, 16));
            btnDeleteUnSelectedItem.ItemClick += new ItemClickEventHandler(btnDeleteUnSelectedItem_ItemClick);
            pmuGridMenu.ItemLinks.Add(btnDeleteUnSelectedItem);

            BarButtonItem btnClearAllItem = new BarButtonItem();
            btnClearAllItem.Caption = "清空所有记录";
            btnClearAllItem.CategoryGuid = new Guid("ebfd9f60-a906-4c2b-af6b-1ecb1462914f");
            btnClearAllItem.Id = 9;
            btnClearAllItem.Name = "btnClearAllItem";
            btnClearAllItem.Glyph = AnalysisStartService.GetIcon("btnClearAllItem", new Point(272, 0), new Size(16, 16));
            btnClearAllItem.ItemClick += new ItemClickEventHandler(btnClearAllItem_ItemClick);
            pmuGridMenu.ItemLinks.Add(btnClearAllItem);

            btnExportAll.Caption = "Excel导出";
            btnExportAll.CategoryGuid = new Guid("870e3747-c359-44ce-8817-e66e53dee538");
            btnExportAll.Id = 23;
            btnExportAll.Name = "btnExportAll";
            btnExportAll.Glyph = AnalysisStartService.GetIcon("btnExportExcel", new Point(0, 0), new Size(16, 16));
            btnExportAll.ItemClick += new ItemClickEventHandler(btnExportAll_ItemClick);

            // Export sits alone in the last group.
            pmuGridMenu.ItemLinks.Add(btnExportAll, true);
        }


        private void pmuGridMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Watch lists are re-read on every popup so newly created ones appear. Each item's
            // Name carries the BlockId used when adding stocks.
            subUserBlockMenu.BeginUpdate();
            // Clearing first keeps repeated popups from stacking duplicate entries.
            subUserBlockMenu.ItemLinks.Clear();
            List<UserBlockData> blockData = _blockService.GetUserBlocks("");
            // On a null list this returns before EndUpdate, leaving the submenu cleared.
            if (blockData == null) return;
            BarButtonItem buttonItem = null;
            foreach (UserBlockData ubd in blockData)
            {
                // Fresh items are created on every popup, one per watch list returned, in the
                // service's order.
                buttonItem = new BarButtonItem();
                buttonItem.Caption = ubd.BlockName;
                buttonItem.Name = ubd.BlockId;
                buttonItem.ItemClick += new ItemClickEventHandler(buttonItem_ItemClick);
                subUserBlockMenu.ItemLinks.Add(buttonItem);
            }
            // EndUpdate pairs with BeginUpdate above and is reached only when the service returned
            // a list.
            subUserBlockMenu.EndUpdate();
        }
        #endregion

        #region 处理浏览器

        #region 处理菜单
        #region 深度数据
        void btnStockDetail_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
            {
                // Each menu handler re-checks SelectedPageControl, because it is null after a
                // sheet is closed and the plus tab is selected.
                SelectedPageControl.ShowFocusStockDetails();
            }
        }
        #endregion


        void btnQuoteDetail_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
            {
                SelectedPageControl.ShowFocusStockQuote();
            }
        }
        /// <summary>
        /// item.Name is the target watch-list BlockId set in pmuGridMenu_BeforePopup.
        /// </summary>
        void buttonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // e.Item is the clicked submenu entry. Its Name carries the BlockId, so no separate
            // lookup is needed.
            BarButtonItem item = e.Item as BarButtonItem;
            if (SelectedPageControl != null && item != null)
            {
                SelectedPageControl.AddSelectedStock2UserBlock(item.Name);
            }
        }

        void btnAddIntoExistUserBlock_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
            {
                SelectedPageControl.AddSelectedStock2UserBlock("xxxx");
            }
        }

        void btnCreateNewUserBlock_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Saving the sheet's rows as a new block is left entirely to the selected sheet.
            if (SelectedPageControl != null) SelectedPageControl.CreateNewUserBlock();
        }

        void btnDelIndicator_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Deletes the selected indicator on the current sheet. With no sheet selected, nothing
            // happens.
            if (SelectedPageControl != null)
                SelectedPageControl.DelecteSelectedIndex();
        }
        void btnMoreModifyParams1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The original sender and args are passed through, so the sheet's handler sees the
            // clicked item as if it had been wired directly.
            if (SelectedPageControl != null)
                SelectedPageControl.btnMoreModifyParams1_ItemClick(sender, e);
        }
        void btnModifyParameter1_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
                SelectedPageControl.btnModifyParameter1_ItemClick(sender, e);
        }
        /// <summary>
        /// The header parameter event shows the same grid menu, and only while a sheet is selected.
        /// </summary>
        void newAnalysis_ShowHeaderParamEvent()
        {
            if (SelectedPageControl != null)
            {
                this.pmuGridMenu.ShowPopup(Control.MousePosition);
            }
        }

        void newAnalysis_ShowHeaderMenuEvent()
        {
            // Unlike the header parameter event, this shows the menu without checking for a sheet.
            // Every item's handler guards against a null SelectedPageControl, so clicks with no
            // sheet selected do nothing.
            this.pmuGridMenu.ShowPopup(Control.MousePosition);
        }

        void newAnalysis_ShowGridMenuEvent()
        {
            // Same rule as the header menu: the popup always opens, and the per-item null checks
            // decide whether anything runs.
            this.pmuGridMenu.ShowPopup(Control.MousePosition);
        }

        void btnExportAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export works on the selected sheet's grid, so switching tabs before clicking exports
            // a different sheet.
            if (SelectedPageControl != null)
                SelectedPageControl.btnExportAll_ItemClick(sender, e);
        }

        void btnClearAllItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clearing affects only the selected sheet. Other sheets in MainPageControl keep their
            // rows.
            if (SelectedPageControl != null)
                SelectedPageControl.btnClearAllItem_ItemClick(sender, e);
        }

        void btnDeleteUnSelectedItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same forwarding pattern: sender and args are passed through, and the click is a
            // no-op without a sheet.
            if (SelectedPageControl != null)
                SelectedPageControl.btnDeleteUnSelectedItem_ItemClick(sender, e);
        }

        void btnDeleteSelectItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
                SelectedPageControl.btnDeleteSelectItem_ItemClick(sender, e);
        }

        void btnWeedDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
                SelectedPageControl.btnWeedDown_ItemClick(sender, e);
        }

        void btnWeedUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
            {
                // Weeding up and weeding down are both decided inside the sheet. This form only
                // routes the click.
                SelectedPageControl.btnWeedUp_ItemClick(sender, e);
            }
        }

        void btnUnselectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
            {
                // Selection changes are forwarded with the original args, like the other grid menu
                // items.
                SelectedPageControl.btnUnselectAll_ItemClick(sender, e);
            }
        }

        void btnSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (SelectedPageControl != null)
            {
                // Select-all, the last menu item, follows the same null check so it does nothing
                // when no sheet is selected.
                SelectedPageControl.btnSelectAll_ItemClick(sender, e);
            }
        }
        #endregion


        #endregion
    }
}
