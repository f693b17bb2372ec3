/*
 * Hosts an analysis workspace: block, indicator and module trees plus a search box on the left,
 * and on the right a tab control whose pages each hold an AnalysisMainControl, tracked by page
 * Name in MainPageControl. Startup runs in stages: the constructor wires lifecycle events, Load
 * adds the first sheet, and a queued LoadMethodInvoke then builds the trees, menus, search and
 * data bindings. Tree double-clicks and security picks are forwarded to SelectedPageControl, the
 * page that AddNewTabpage, tab selection and tab closing keep current. Block members come back
 * asynchronously, are marshalled onto the UI thread, and are either merged into the current page
 * or loaded into a new page, depending on addBlockInCurTabPage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Data;
using System.Windows.Forms;


using CyriTo;
using LanraVel;
using TorroVan.Comm;
using TorroVan.BlockTreeList;
using TorroVan.Event;
using PelveNor.BaseControl;
using LordeRex.Entity;
using PriroVel;
using PriroVel.Data;
using PelveNor.StartService;
using QuateMex.Entity;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using WellaNia.XtraMessageBox;
using PelveNor.Comm;

namespace PelveNor
{
    public partial class AnalysisMainForm : ControlBase, ISecurityCallBack
    {
        /// <summary>
        /// Filled from base.Parameters in FrmMainLoadIn; the keys read are "code", "modType" and
        /// "subType". LoadBlockDetails swaps in a new table holding only modType "All" when no
        /// modType is present.
        /// </summary>
        private System.Collections.Hashtable analysisUrlParameters;
        /// <summary>
        /// Taken from the "code" parameter and handed to AnalysisMainTree.LocatedNodeId in
        /// InitAnalysisTreeData.
        /// </summary>
        private string locatedIndicateCode;

        /// <summary>
        /// Maps EMTabPage.Name to that page's control. It is created lazily by AddNewTabpage,
        /// entries are removed whenever a tab closes, and the plus tab never has an entry.
        /// </summary>
        private Dictionary<string, AnalysisMainControl> _mainPageControl = null;
        /// <summary>
        /// Target of every indicator, block, module and security action. AddNewTabpage points it at
        /// the new page before that page is selected, and closeSheet_ItemClick can leave it null.
        /// </summary>
        private AnalysisMainControl _selectedPageControl;
        /// <summary>
        /// Holds the tab's Name, not its visible Text, as set in
        /// emXtraTabControl3_TabPageSelectionChanged.
        /// </summary>
        private string _selectedPageTitle;
        /// <summary>
        /// True until LoadMethodInvoke runs. While it is true, AddNewTabpage reuses the prebuilt
        /// page from AnalysisStartService and defers loading of the module file and statistics
        /// panel to LoadMethodInvoke.
        /// </summary>
        private bool isFirstAnalysis = true;

        #region 旧数据结构
        /// <summary>
        /// 根据PublishCode存储板块BlockSectorEntity,保证从板块TreeList双击时，板块下的指标空时 
        /// 可以传递“板块成份数据” 给 FrameBinding
        /// </summary>
        IDictionary<string, BlockSectorEntity> DicBlockSectorEntity = new Dictionary<string, BlockSectorEntity>();
        /// <summary>
        /// Built in InitRightMenu with close-current, close-others and close-all items, and shown
        /// on a right-click over any tab except the plus tab.
        /// </summary>
        PopupMenu tabPageRightMenu;
        /// <summary>
        /// Holds the rename and delete items created in InitRightMenu.
        /// </summary>
        PopupMenu userModuleRightMenu;

        /// <summary>
        /// Created in LoadModuleTree and placed on emModuleTabPage (the index control's second
        /// page).
        /// </summary>
        EMAnalysisModuleTree emModuleTree;
        /// <summary>
        /// Created in LoadModuleTree and placed on UserModuleTabPage. InitEvents subscribes to it,
        /// so LoadModuleTree has to run first, as LoadMethodInvoke does.
        /// </summary>
        UserModuleTree userModuleTree1;
        /// <summary>
        /// Mirrors ceBlockAddType.Checked. When true, block members are merged into the current
        /// page instead of opening or renaming a page.
        /// </summary>
        private bool addBlockInCurTabPage = false;
        #endregion

        /// <summary>
        /// Recomputed from modType in FrmMainLoadIn and passed to every search popup, which limits
        /// the securities offered.
        /// </summary>
        private SecuAsstBlockType secuAssBlockType = SecuAsstBlockType.All;
        private IBlockService _blockService = ServiceHelper.GetService<IBlockService>();

        #region menu
        /// <summary>
        /// Disposed together with the other popup menus in Dispose.
        /// </summary>
        PopupMenu pmuGridMenu;
        PopupMenu subUserBlockMenu;

        PopupMenu pmuHeaderParam;
        PopupMenu pmuHeaderMenu;
        private BarButtonItem btnModifyParameter1;
        private BarButtonItem btnMoreModifyParams1;
        private BarButtonItem btnDelIndicator;
        #endregion

        /// <summary>
        /// Call order matters: InitializeComponent creates the controls that the handlers below
        /// attach to. Most other initialization waits for LoadMethodInvoke, which Load queues.
        /// </summary>
        public AnalysisMainForm()
        {
            InitializeComponent();
            // Hands this form's App component to the AppGetter singleton when one exists.
            InitComm();
            this.LoadIn += new EventHandler(FrmMainLoadIn);
            // Keeps SelectedPageControl matched to whichever tab the user selects.
            emXtraTabControl3.TabPageSelectionChanged += new EMTabPageChangedHandler(emXtraTabControl3_TabPageSelectionChanged);
            // Asks SystemGCHelper to flush memory once the form has been disposed.
            this.Disposed += new EventHandler(AnalysisMainForm_Disposed);
        }

        private void AnalysisMainForm_Disposed(object sender, EventArgs e)
        {
            SystemGCHelper.FlushMemory();
        }

        #region property
        public Hashtable AnalysisUrlParameters
        {
            get { return analysisUrlParameters; }
            set { analysisUrlParameters = value; }
        }

        public string LocatedIndicateCode
        {
            get { return locatedIndicateCode; }
            set { locatedIndicateCode = value; }
        }

        /// <summary>
        /// Keyed by tab page Name, either "SheetN" or "UnDefaultSheet" plus a GUID, as assigned in
        /// AddNewTabpage.
        /// </summary>
        public Dictionary<string, AnalysisMainControl> MainPageControl
        {
            get { return _mainPageControl; }
            set { _mainPageControl = value; }
        }

        public AnalysisMainControl SelectedPageControl
        {
            get { return _selectedPageControl; }
            set { _selectedPageControl = value; }
        }

        public string SelectedPageTitle
        {
            get { return _selectedPageTitle; }
            set { _selectedPageTitle = value; }
        }

        /// <summary>
        /// May return the plus tab or null; callers compare the result against tpPlus before
        /// treating it as a sheet.
        /// </summary>
        public EMTabPage SelectedTabPage
        {
            get { return emXtraTabControl3.SelectedTabPage; }
        }


        #endregion

        #region 板块选中  显示

        /// <summary>
        /// 添加板块TreeList的数据
        /// 主要是为了传递MemberCount
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="rows"></param>
        private void CurrentBlockTreeList_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            // Rows with Category "1" are ignored, the same test
            // analysisBlockTree_OnTreeListDoubleClick uses to skip template rows.
            if (rows.Category == "1")
            {
                return;
            }
            // Caches the block entity under its PublishCode, keeping the first entity seen for
            // each code. OnGetBlockElements looks the entity up by the code it receives and
            // discards the members if nothing is cached.
            BlockSectorEntity entity = rows.Entity as BlockSectorEntity;
            if (!DicBlockSectorEntity.ContainsKey(entity.PublishCode))
                DicBlockSectorEntity.Add(entity.PublishCode, entity);
        }

        /// <summary>
        /// 加载指标，模板  TreeList中选择指标后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void analysisBlockTree_OnTreeListDoubleClick(object sender, EventArgs e)
        {
            // Tooltips stay off while the click is handled, and the finally block turns them back
            // on even after the early return for templates.
            AnalysisMainTree.CanShowToolTip = false;
            try
            {
                LanraVel.BindingType rows = null;
                AnalysisMainTree.HideToolTip();
                if (sender != null)
                {
                    // The event's sender is the clicked row's BindingType, not the tree control.
                    rows = sender as LanraVel.BindingType;
                    ///如果点击的是模版 直接返回
                    if (rows.Category == "1")
                    {
                        return;
                    }

                    // A row holding an Indicator is sent straight to the current page. Any other
                    // entity is treated as a JSON-serialized user-defined indicator and handled by
                    // ShowMyIndicator.
                    Indicator indicator = rows.Entity as Indicator;
                    if (indicator != null)
                    {
                        if (SelectedPageControl != null)
                        {
                            // Passes true here. The replay of carried-over indicators in
                            // OnGetBlockElements passes false.
                            SelectedPageControl.TreeListDoubleClick(indicator, true);
                        }
                        else
                        {
                            App.ShowMessageBox("提示", "请选择板块!", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                        }
                    }
                    else
                    {
                        ShowMyIndicator(rows);
                    }
                }
            }
            finally
            {
                AnalysisMainTree.CanShowToolTip = true;
            }
        }

        #endregion

        #region 加载 显示数据
        private void FrmMainLoadIn(object sender, EventArgs e)
        {
            // Takes a reference to the host's parameter table, then derives the search scope from
            // its modType.
            AnalysisUrlParameters = base.Parameters;
            secuAssBlockType = this.GetSecuAsstBlockType();

            // A "code" parameter names the indicator node that InitAnalysisTreeData later locates
            // in the tree.
            if (AnalysisUrlParameters.ContainsKey("code"))
            {
                locatedIndicateCode = AnalysisUrlParameters["code"].ToString();
            }
        }

        public void InitComm()
        {
            if (AppGetter.Instance != null)
            {
                AppGetter.Instance.AppComponent = App;
            }
        }


        /// <summary>
        /// init AnalysisTree parameter
        /// </summary>
        public void InitAnalysisTree()
        {
            AnalysisMainTree.AnalysisUrlParameters = AnalysisUrlParameters;
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        public void InitEvents()
        {
            // Registers the tree handlers. It must run after LoadModuleTree, because
            // userModuleTree1 is still null before that.
            AnalysisMainTree.OnTreeListDoubleClick += new EventHandler(analysisBlockTree_OnTreeListDoubleClick);
            CurrentBlockTreeList.OnTreeListDoubleClick += new TreeListCustomEvent.TreeListDoubleClickEventHandle(CurrentBlockTreeList_OnTreeListDoubleClick);
            // Block members arrive through this event, possibly off the UI thread. The handler
            // forwards them with BeginInvoke.
            CurrentBlockTreeList.OnGetBlockElements += new TreeListCustomEvent.GetBlockElementsHandle(CurrentBlockTreeList_OnGetBlockElements);

            userModuleTree1.OnTreeListDoubleClick += new EventHandler(userModuleTree1_OnTreeListDoubleClick);
            userModuleTree1.OnTreeListPopupMenu += new EventHandler(userModuleTree1_OnTreeListPopupMenu);
        }

        /// <summary>
        /// F9 and F5 return true, consuming the key, even when no page is selected. All other keys
        /// go to the base handler.
        /// </summary>
        public override bool ProcessGlobeCmdKey(Keys key)
        {
            if (key == Keys.F9)
            {
                if (SelectedPageControl != null)
                    SelectedPageControl.ShowFirstSelectedStockDetails();
                return true;
            }

            if (key == Keys.F5)
            {
                if (SelectedPageControl != null)
                    SelectedPageControl.ShowFirstSelectedStockQuote();
                return true;
            }
            return base.ProcessGlobeCmdKey(key);
        }

        /// <summary>
        /// CurrentBlockTreeList 的 OnGetBlockElements 事件处理
        /// 设置标题，加载GRID数据 【获取板块成份数据的异步方法】
        /// </summary>
        /// <param name="blockCode"></param>
        /// <param name="dtElemets"></param>
        private void OnGetBlockElements(string blockCode, object dtElemets)
        {
            // Drops stale results: when the user has moved to another block before its members
            // arrive, the earlier response is ignored.
            if (CurrentBlockTreeList.SelectSectorID != blockCode) return;
            DataTable selectedElements = dtElemets as DataTable;
            BlockSectorEntity blockEntity = null;
            if (DicBlockSectorEntity.ContainsKey(blockCode))
                blockEntity = DicBlockSectorEntity[blockCode];
            // Without an entity cached by a block-tree double-click there is no name to title the
            // page with, so nothing is shown.
            if (blockEntity == null) return;
            try
            {
                // A real sheet is selected when there is more than just the plus tab and the
                // selection is not the plus tab. Otherwise the last branch opens a new page for
                // the block.
                if (emXtraTabControl3.TabPages.Count > 1 && emXtraTabControl3.SelectedTabPage != null && emXtraTabControl3.SelectedTabPage != tpPlus)
                {
                    if (addBlockInCurTabPage == true)//在当前tab上叠加板块
                    {
                        if (selectedElements != null)
                        {
                            try
                            {
                                // Works on a copy, so rows appended below and the Dispose at the
                                // end of the method never touch the table the tree list passed in.
                                selectedElements = selectedElements.Copy();

                                // An empty grid simply takes the block's members, and the tab is
                                // retitled with the block name.
                                if (SelectedPageControl.GridBindingSource.Rows.Count == 0)
                                {
                                    SelectedPageControl.BlockTreeDoubleClick(selectedElements, blockEntity);
                                    emXtraTabControl3.SelectedTabPage.Text = blockEntity.PublishName;
                                }
                                else
                                {
                                    // Collects the security codes (column 0) already on the grid,
                                    // so each member is added only once.
                                    List<string> addedRows = new List<string>();
                                    DataTable dataSource = SelectedPageControl.GridBindingSource.Copy();
                                    for (int i = 0; i < dataSource.Rows.Count; i++)
                                    {
                                        addedRows.Add(dataSource.Rows[i][0].ToString());
                                    }

                                    bool canAdd = false;
                                    // Appends each unseen code with its name (column 1) and "True"
                                    // in column 2. Example: grid holds A and B, block holds B and
                                    // C; only C is appended, and canAdd becomes true.
                                    for (int j = 0; j < selectedElements.Rows.Count; j++)
                                    {
                                        string code = selectedElements.Rows[j][0].ToString();
                                        if (!addedRows.Contains(code))
                                        {
                                            string name = selectedElements.Rows[j][1].ToString();
                                            DataRow addRow = dataSource.NewRow();
                                            addRow[0] = code;
                                            addRow[1] = name;
                                            addRow[2] = "True";
                                            dataSource.Rows.Add(addRow);
                                            canAdd = true;
                                        }
                                    }
                                    addedRows.Clear();

                                    // The grid is rebound and refreshed only when at least one row
                                    // was added. The old table is disposed before the merged copy
                                    // replaces it.
                                    if (canAdd)
                                    {
                                        SelectedPageControl.GridBindingSource.Dispose();
                                        SelectedPageControl.GridBindingSource = dataSource;
                                        SelectedPageControl.MainGrid.DataSource = SelectedPageControl.GridBindingSource;

                                        SelectedPageControl.AsyncReflashAccountData();
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                LogWriter.Write("数据浏览器", ex.Message, LogScope.异常);
                                LogWriter.Write("数据浏览器", ex.StackTrace, LogScope.异常);
                            }
                        }
                    }
                    else
                    {
                        // er is a newly opened page for the block. er1 is an untouched "Sheet1"
                        // page that is removed once er is shown.
                        EMTabPage er = null;
                        EMTabPage er1 = null;
                        List<Indicator> indicators = null;

                        if (emXtraTabControl3.SelectedTabPage.Text != null)
                        {
                            // For a tab whose title lacks "Sheet" and differs from the block name,
                            // the indicators on the current page are captured and a new page named
                            // after the block is opened. A tab already titled with this block name
                            // is reused as is.
                            if (emXtraTabControl3.SelectedTabPage.Text.IndexOf("Sheet") == -1)
                            {
                                if (emXtraTabControl3.SelectedTabPage.Text != blockEntity.PublishName)
                                {

                                    if (SelectedPageControl != null)
                                    {
                                        indicators = SelectedPageControl.GetIndicators();
                                    }

                                    // New pages are inserted just before the last tab. The plus
                                    // tab therefore stays last, and index 0 is the oldest
                                    // remaining sheet.
                                    EMTabPage eri = emXtraTabControl3.TabPages[0];
                                    AnalysisMainControl c = eri.Controls[0] as AnalysisMainControl;
                                    // A first page still titled "Sheet1" with no blocks is an
                                    // unused placeholder, so it is marked for removal.
                                    int blocks = c.GetBlockCount();
                                    if (eri.Text == "Sheet1" && blocks == 0)
                                    {
                                        er1 = eri;
                                    }

                                    // AddNewTabpage has already repointed SelectedPageControl at
                                    // the new page, although the old tab stays selected. The
                                    // loading below therefore goes into er.
                                    er = AddNewTabpage(blockEntity.PublishName, -1);
                                }
                            }
                        }

                        // For a "Sheet" tab: if it starts with "Sheet" and the first page is an
                        // empty "Sheet1", the block moves to a new page and carries the indicators
                        // along. Otherwise the current sheet is just renamed after the block.
                        // Example: with only an empty Sheet1 and block X, page X is created,
                        // Sheet1's indicators are replayed on it, and Sheet1 is removed.
                        if (emXtraTabControl3.SelectedTabPage.Text.IndexOf("Sheet") != -1)
                        {
                            EMTabPage eri = emXtraTabControl3.TabPages[0];
                            AnalysisMainControl c = eri.Controls[0] as AnalysisMainControl;
                            int blocks = c.GetBlockCount();
                            if (emXtraTabControl3.SelectedTabPage.Text.IndexOf("Sheet") == 0 && eri.Text == "Sheet1" && blocks == 0)
                            {
                                if (emXtraTabControl3.SelectedTabPage.Text != blockEntity.PublishName)
                                {

                                    if (SelectedPageControl != null)
                                    {
                                        indicators = SelectedPageControl.GetIndicators();
                                    }
                                }

                                er1 = eri;
                                er = AddNewTabpage(blockEntity.PublishName, -1);
                            }
                            else
                            {
                                emXtraTabControl3.SelectedTabPage.Text = blockEntity.PublishName;
                            }
                        }

                        // A missing member table is replaced by an empty one with the two expected
                        // columns, so the block still binds and the page shows no securities.
                        if (selectedElements == null)
                        {
                            selectedElements = new DataTable();
                            selectedElements.Columns.Add("SECURITYCODE");
                            selectedElements.Columns.Add("SECURITYSHORTNAME");

                        }
                        if (selectedElements != null)
                        {
                            selectedElements = selectedElements.Copy();
                            SelectedPageControl.BlockTreeDoubleClick(selectedElements, blockEntity);
                            // NowBlocks is reset to just this block, because this path replaces
                            // the page's content rather than merging.
                            SelectedPageControl.NowBlocks.Clear();
                            SelectedPageControl.NowBlocks.Add(blockEntity.PublishName);
                        }

                        // Re-adds the indicators captured from the previous page, so the new block
                        // page shows the same columns.
                        if (indicators != null && indicators.Count > 0)
                        {
                            for (int i = 0; i < indicators.Count; i++)
                            {
                                SelectedPageControl.TreeListDoubleClick(indicators[i], false);
                            }
                        }

                        if (er != null)
                        {
                            // Selecting er raises the selection-changed handler, which looks the
                            // page up in MainPageControl. The placeholder is then dropped from
                            // both the dictionary and the tab control.
                            emXtraTabControl3.SelectedTabPage = er;

                            if (er1 != null)
                            {
                                er1.Visible = false;
                                MainPageControl.Remove(er1.Name);
                                emXtraTabControl3.TabPages.Remove(er1);
                            }
                        }
                    }
                }
                else
                {
                    // Reached when only the plus tab exists or no sheet is selected. The block
                    // always gets its own new page in that case.
                    EMTabPage er = AddNewTabpage(blockEntity.PublishName, -1);
                    if (selectedElements != null)
                    {
                        selectedElements = selectedElements.Copy();
                        SelectedPageControl.BlockTreeDoubleClick(selectedElements, blockEntity);
                        SelectedPageControl.NowBlocks.Clear();
                        SelectedPageControl.NowBlocks.Add(blockEntity.PublishName);
                    }

                    if (er != null)
                    {
                        emXtraTabControl3.SelectedTabPage = er;
                    }

                    emXtraTabControl3.SelectedTabPage.Text = blockEntity.PublishName;
                    SelectedPageControl.SelectPageTitle = blockEntity.PublishName;
                }

                // Every path ends with the page's title set to the block name; SelectedPageControl
                // is null-checked here first.
                if (SelectedPageControl != null)
                {
                    SelectedPageControl.SelectPageTitle = blockEntity.PublishName;
                }

                // The local copy, or the empty table built above, is disposed after binding.
                if (selectedElements != null)
                {
                    selectedElements.Dispose();
                }
            }
            finally
            {
            }
        }

        private delegate void OnGetBlockElementsDelegate(string blockCode, object dtElemets);
        /// <summary>
        /// 处理异步方法 设置可用状态 和 gridViewControl绑定
        /// </summary>
        /// <param name="blockCode">publishCode</param>
        /// <param name="dtElemets">DataTable</param>
        private void CurrentBlockTreeList_OnGetBlockElements(string blockCode, object dtElemets)
        {
            // BeginInvoke needs a window handle, so results that arrive before the handle exists
            // or after disposal are dropped. Queuing the call keeps control access on the UI
            // thread.
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(new OnGetBlockElementsDelegate(OnGetBlockElements), new object[] { blockCode, dtElemets });
            }
        }

        /// <summary>
        /// Strips every column except SECURITYCODE, SECURITYSHORTNAME and ISCHECKED from the given
        /// table in place.
        /// </summary>
        private void BindingBlockToGrid(DataTable dataTable)
        {
            if (dataTable != null)
            {
                // Columns to drop are collected first and removed in a second loop, because
                // removing from Columns while enumerating it throws.
                List<DataColumn> deleteCols = new List<DataColumn>();
                bool hasCheckBox = false;
                foreach (DataColumn dc in dataTable.Columns)
                {
                    if (dc.ColumnName != "SECURITYCODE" &&
                        dc.ColumnName != "SECURITYSHORTNAME" &&
                        dc.ColumnName != "ISCHECKED")
                    {
                        deleteCols.Add(dc);
                    }

                    if (dc.ColumnName == "hasCheckBox")
                    {
                        hasCheckBox = true;
                    }
                }
                foreach (DataColumn dc in deleteCols)
                {
                    dataTable.Columns.Remove(dc);
                }

                if (!hasCheckBox)
                {
                    DataColumn dc = new DataColumn("ISCHECKED", typeof(bool));
                    dc.DefaultValue = true;
                }

            }
        }
        #endregion

        #region 动态添加显示 tab页
        /// <summary>
        /// Creates a page with its own AnalysisMainControl, gives it a unique Name, inserts it
        /// before the last tab, registers it and makes it the SelectedPageControl. It does not
        /// select the tab; callers do that with the returned page, and get null when anything
        /// throws.
        /// </summary>
        private EMTabPage AddNewTabpage(string pageCaption, int pos)
        {
            try
            {
                EMTabPage er = null;
                // The first page comes ready-made from AnalysisStartService. Later pages are built
                // here, hidden, with a freshly prepared control filling them.
                if (isFirstAnalysis)
                {
                    er = AnalysisStartService.GetAnalysisTabPage();
                }
                else
                {
                    er = new EMTabPage();
                    er.Visible = false;
                    AnalysisMainControl itemAnalysisMainControl = new AnalysisMainControl();
                    itemAnalysisMainControl.InitForQueue();
                    itemAnalysisMainControl.Dock = DockStyle.Fill;
                    er.Controls.Add(itemAnalysisMainControl);
                }

                // Every page is expected to hold its AnalysisMainControl as Controls[0]; other
                // methods read it the same way.
                AnalysisMainControl i = er.Controls[0] as AnalysisMainControl;

                // The next sheet number is one more than the highest "SheetN" page Name. Example:
                // Sheet1 and Sheet3 give Sheet4. Renaming a tab's Text leaves its Name, so renamed
                // sheets still count, and "UnDefaultSheet" names never match StartsWith("Sheet").
                int count = 1;
                for (int j = 0; j < emXtraTabControl3.TabPages.Count; j++)
                {
                    if (emXtraTabControl3.TabPages[j].Name.StartsWith("Sheet"))
                    {
                        int nt = Convert.ToInt32(emXtraTabControl3.TabPages[j].Name.Replace("Sheet", ""));
                        if (nt >= count)
                        {
                            count = nt + 1;
                        }
                    }
                }

                // An empty caption gives a numbered sheet. A caption gives a GUID-based Name, so
                // two pages for the same block never collide in MainPageControl.
                if (pageCaption == "")
                {
                    er.Name = "Sheet" + (count);
                }
                else
                {
                    er.Name = "UnDefaultSheet" + Guid.NewGuid().ToString();
                }

                er.Text = pageCaption == "" ? "Sheet" + (count) : pageCaption;

                // The new page becomes the target of later actions at once. Block and module loads
                // in callers depend on this.
                SelectedPageControl = i;
                SelectedPageControl.AnalysisMainForm = this;
                if (MainPageControl == null) MainPageControl = new Dictionary<string, AnalysisMainControl>();

                // With pos -1 the page goes just before the last tab. Example: with only the plus
                // tab, Count is 1 and pos 0, so the page lands first and the plus tab moves to
                // index 1.
                if (pos == -1)
                {
                    pos = emXtraTabControl3.TabPages.Count - 1;
                    if (pos < 0)
                        pos = 0;
                }
                emXtraTabControl3.TabPages.Insert(pos, er);
                // Add throws on a duplicate Name. Any exception here is logged by the catch and
                // null is returned.
                MainPageControl.Add(er.Name, SelectedPageControl);
                SelectedPageControl.SelectPageTitle = pageCaption == "" ? "Sheet" + (count) : pageCaption;

                //右键菜单响应
                SelectedPageControl.ShowGridMenuEvent += new AnalysisMainControl.ShowGridMenuEventHandler(newAnalysis_ShowGridMenuEvent);
                // Each page's menu and new-sheet requests are routed back to this form's handlers.
                SelectedPageControl.ShowHeaderMenuEvent += new AnalysisMainControl.ShowHeaderMenuEventHandler(newAnalysis_ShowHeaderMenuEvent);
                SelectedPageControl.ShowHeaderParamEvent += new AnalysisMainControl.ShowHeaderParamEventHandler(newAnalysis_ShowHeaderParamEvent);
                SelectedPageControl.CreateNewSheetHandler += new EventHandler(SelectedPageControl_CreateNewSheetHandler);

                SelectedPageControl.AnalysisUrlParameters = AnalysisUrlParameters;
                // Only pages made after startup load the module file and statistics panel here.
                // LoadMethodInvoke does it for the first page.
                if (!isFirstAnalysis)
                {
                    SelectedPageControl.LoadAnalysisModuleFile();
                    SelectedPageControl.LoadStaticticsPanel();
                }

                return er;
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据浏览器", ex.Message, LogScope.异常);
                LogWriter.Write("数据浏览器", ex.StackTrace, LogScope.异常);
            }
            return null;
        }

        /// <summary>
        /// Lets a page request a new numbered sheet, which is then selected.
        /// </summary>
        void SelectedPageControl_CreateNewSheetHandler(object sender, EventArgs e)
        {
            EMTabPage er = AddNewTabpage("", -1);
            if (er != null)
            {
                emXtraTabControl3.SelectedTabPage = er;
            }
        }
        #endregion

        #region 右键菜单
        /// <summary>
        /// Builds the tab and user-module popup menus on the form's bar manager and hooks tab
        /// clicks for menu and plus-tab handling.
        /// </summary>
        public void InitRightMenu()
        {
            tabPageRightMenu = new PopupMenu(this.barManager);
            this.emXtraTabControl3.MouseClick += new MouseEventHandler(emXtraTabControl3_MouseClick);

            BarButtonItem TabPageCloseSheet = new BarButtonItem(this.barManager, "关闭标签页");
            TabPageCloseSheet.ItemClick += new ItemClickEventHandler(closeSheet_ItemClick);
            tabPageRightMenu.AddItem(TabPageCloseSheet);

            BarButtonItem TabPageCloseOtherSheet = new BarButtonItem(this.barManager, "关闭其他标签页");
            TabPageCloseOtherSheet.ItemClick += new ItemClickEventHandler(closeOtherSheet_ItemClick);
            tabPageRightMenu.AddItem(TabPageCloseOtherSheet);

            BarButtonItem TabPageCloseAllSheet = new BarButtonItem(this.barManager, "关闭所有标签页");
            TabPageCloseAllSheet.ItemClick += new ItemClickEventHandler(closeAllSheet_ItemClick);
            tabPageRightMenu.AddItem(TabPageCloseAllSheet);

            userModuleRightMenu = new PopupMenu(this.barManager);
            BarButtonItem TabPageRenameModule = new BarButtonItem(this.barManager, "修改名称");
            TabPageRenameModule.ItemClick += new ItemClickEventHandler(renameUserModule_ItemClick);
            userModuleRightMenu.AddItem(TabPageRenameModule);

            BarButtonItem TabPageDeleteModule = new BarButtonItem(this.barManager, "删除");
            TabPageDeleteModule.ItemClick += new ItemClickEventHandler(deleteUserModule_ItemClick);
            userModuleRightMenu.AddItem(TabPageDeleteModule);
        }

        void emXtraTabControl3_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // Ignores deselection events, a page named "tpPlus", and pages without an entry, so
            // SelectedPageControl stays unchanged in those cases.
            if (e.TabPage.Selected)
            {
                if (e.TabPage.Name == "tpPlus")
                {
                }
                else
                {
                    if (MainPageControl.ContainsKey(e.TabPage.Name))
                    {
                        if (MainPageControl[e.TabPage.Name] != null)
                        {
                            SelectedPageControl = MainPageControl[e.TabPage.Name];
                            SelectedPageTitle = e.TabPage.Name;
                        }
                    }
                }
            }
        }
        #endregion

        #region 板块指标 数据加载
        /// <summary>
        /// 加载数据
        /// </summary>
        private void InitAnalysisTreeData()
        {
            // Binds the indicator tree by modType, and by subType when one is present. With no
            // modType it binds with an empty type. The located node is set afterwards.
            if (AnalysisUrlParameters != null && AnalysisUrlParameters["modType"] != null)
            {
                if (AnalysisUrlParameters["subType"] != null)
                {
                    AnalysisMainTree.BindSysTreeList(AnalysisUrlParameters["modType"].ToString(), AnalysisUrlParameters["subType"].ToString());
                }
                else
                {
                    AnalysisMainTree.BindSysTreeList(AnalysisUrlParameters["modType"].ToString());
                }
            }
            else
                AnalysisMainTree.BindSysTreeList("");

            AnalysisMainTree.LocatedNodeId = locatedIndicateCode;
        }



        private void InitBlockTreeData()
        {
            // When the shared block tree is not loaded yet, a WinForms timer polls every 10 ms on
            // the UI thread. LoadBlockDetails then runs once, and the timer stops.
            if (AppBaseServices.BlockTreeIsLoaded)
            {
                LoadBlockDetails();
            }
            else
            {
                System.Windows.Forms.Timer blockTreeTimer = new System.Windows.Forms.Timer();
                blockTreeTimer.Interval = 10;
                blockTreeTimer.Tick += new EventHandler(blockTreeTimer_Tick);
                blockTreeTimer.Start();
            }
        }

        /// <summary>
        /// Maps modType, and for funds subType, to block categories. A modType not listed here
        /// binds nothing.
        /// </summary>
        private void LoadBlockDetails()
        {
            if (AnalysisUrlParameters != null && AnalysisUrlParameters["modType"] != null)
            {
                // Set before every modType-based binding below; the "All" fallback leaves it as it
                // is.
                CurrentBlockTreeList.EmFirstNodeCollapse = true;
                switch (AnalysisUrlParameters["modType"].ToString())
                {
                    case "StockBrowser":
                        CurrentBlockTreeList.BindSysTreeList(
                            TorroVan.Comm.BlockTreeListCategory.INDICATOR,
                            TorroVan.Comm.BlockTreeListCategory.STOCK,
                            TorroVan.Comm.BlockTreeListCategory.BLOCK);
                        break;
                    case "BondBrowser":
                        CurrentBlockTreeList.BindSysTreeList(EBlockCategory.BK_Bond);
                        break;
                    case "FundBrowser":
                        // Known fund subtypes pick one category. An unknown subtype, or none at
                        // all, falls back to funds plus ETFs.
                        if (AnalysisUrlParameters["subType"] != null)
                        {
                            switch (AnalysisUrlParameters["subType"].ToString())
                            {
                                case "BankFinancial":
                                    CurrentBlockTreeList.BindSysTreeList(TorroVan.Comm.BlockTreeListCategory.BANKFINANCIAL);
                                    break;
                                case "BrokerageFinancial":
                                    CurrentBlockTreeList.BindSysTreeList(TorroVan.Comm.BlockTreeListCategory.MANAGEMONEY);
                                    break;
                                case "InsuranceFinancial":
                                    CurrentBlockTreeList.BindSysTreeList(TorroVan.Comm.BlockTreeListCategory.ENDOWMENTINSURANCE);
                                    break;
                                case "SunshinePrivate":
                                    CurrentBlockTreeList.BindSysTreeList(TorroVan.Comm.BlockTreeListCategory.SUNSHINE);
                                    break;
                                case "TrustFinancial":
                                    CurrentBlockTreeList.BindSysTreeList(TorroVan.Comm.BlockTreeListCategory.TRUSTPRODUCT);
                                    break;
                                default:
                                    CurrentBlockTreeList.BindSysTreeList(EBlockCategory.BK_Fund, EBlockCategory.BK_ETF);
                                    break;
                            }
                        }
                        else
                        {
                            CurrentBlockTreeList.BindSysTreeList(EBlockCategory.BK_Fund, EBlockCategory.BK_ETF);
                        }
                        break;
                    case "FutureBrowser":
                        CurrentBlockTreeList.BindSysTreeList(EBlockCategory.BK_Futures);
                        break;
                    case "IndexBrowser":
                        CurrentBlockTreeList.BindSysTreeList(TorroVan.Comm.BlockTreeListCategory.INDICATOR);
                        break;
                }
            }
            else
            {
                // Replaces the parameter table with a new one. Pages that already received the old
                // table keep it, and only pages created later see modType "All".
                AnalysisUrlParameters = new System.Collections.Hashtable();
                AnalysisUrlParameters["modType"] = "All";
                CurrentBlockTreeList.BindSysTreeList(EBlockCategory.BK_ALL);
            }
        }

        private void blockTreeTimer_Tick(object sender, EventArgs e)
        {
            if (AppBaseServices.BlockTreeIsLoaded)
            {
                // The timer is stopped only after a successful load, so the block tree binds
                // exactly once.
                LoadBlockDetails();
                (sender as System.Windows.Forms.Timer).Stop();
            }
        }

        public DataTable GetResultTable(bool flag)
        {
            // Needs a selected page, since it calls straight into SelectedPageControl.
            return SelectedPageControl.GetResultTable(flag);
        }
        #endregion

        #region 板块Tab点击响应
        /// <summary>
        /// 添加加号功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void emXtraTabControl3_MouseClick(object sender, MouseEventArgs e)
        {

            // The page under the cursor may be null over empty strip space. A right single-click
            // there still opens the tab menu, as long as the hit is not the plus tab.
            EMTabPage tabPage = emXtraTabControl3.GetTabPageByPoint(e.Location);
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1)
            {
                if (tabPage != tpPlus)
                {
                    tabPageRightMenu.ShowPopup(Control.MousePosition);
                }
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks == 1)
            {
                // A left single-click on the plus tab opens and selects a new numbered sheet.
                if (tabPage == tpPlus)
                {
                    EMTabPage er = AddNewTabpage("", -1);
                    if (er != null)
                    {
                        emXtraTabControl3.SelectedTabPage = er;
                    }

                }
            }
        }

        #endregion

        #region 修改指标对话框事件
        /// <summary>
        /// Both dialog handlers assume the button's direct parent is the EMBaseForm. They set its
        /// DialogResult before closing it.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            ((sender as Control).Parent as EMBaseForm).DialogResult = DialogResult.Cancel;
            ((sender as Control).Parent as EMBaseForm).Close();
        }

        private void submitButton_Click(object sender, EventArgs e)
        {
            ((sender as Control).Parent as EMBaseForm).DialogResult = DialogResult.OK;
            ((sender as Control).Parent as EMBaseForm).Close();
        }
        #endregion

        #region 右键菜单事件
        private void closeSheet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (emXtraTabControl3.SelectedTabPage != null)
            {
                // The dictionary entry is removed first, then the tab. The control then selects
                // another page, whose control becomes current unless it is the plus tab.
                MainPageControl.Remove(emXtraTabControl3.SelectedTabPage.Name);
                emXtraTabControl3.RemoveTabPage(emXtraTabControl3.SelectedTabPage);
                SelectedPageControl = null;
                if (emXtraTabControl3.SelectedTabPage != null && emXtraTabControl3.SelectedTabPage != this.tpPlus)
                {
                    SelectedPageControl = emXtraTabControl3.SelectedTabPage.Controls[0] as AnalysisMainControl;
                }
                // When only the plus tab is left, a fresh numbered sheet is created, so the
                // workspace always has a page to load into.
                if (emXtraTabControl3.TabPages.Count == 1)
                {
                    EMTabPage er = AddNewTabpage("", -1);
                    if (er != null)
                    {
                        emXtraTabControl3.SelectedTabPage = er;
                    }
                }
            }

            emXtraTabControl3.Invalidate();
        }

        private void closeAllSheet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (emXtraTabControl3.SelectedTabPage != null && emXtraTabControl3.TabPages.Count > 1)
            {
                // Pages are collected before removal, so removing them does not shift the indexes
                // being iterated.
                List<EMTabPage> delTabPages = new List<EMTabPage>();
                for (int i = 0; i < emXtraTabControl3.TabPages.Count; i++)
                {
                    if (emXtraTabControl3.TabPages[i] != this.tpPlus)
                    {
                        delTabPages.Add(emXtraTabControl3.TabPages[i]);
                    }
                }
                for (int i = 0; i < delTabPages.Count; i++)
                {
                    EMTabPage TabsOldPage = delTabPages[i];
                    MainPageControl.Remove(TabsOldPage.Name);
                    emXtraTabControl3.TabPages.Remove(TabsOldPage);
                }
                // Once the sheets are gone only the plus tab remains, so a new Sheet is always
                // added and selected here.
                if (emXtraTabControl3.TabPages.Count == 1)
                {
                    EMTabPage er = AddNewTabpage("", -1);
                    if (er != null)
                    {
                        emXtraTabControl3.SelectedTabPage = er;
                    }
                }
            }
            emXtraTabControl3.Invalidate();
        }

        private void closeOtherSheet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Keeps the selected page and the plus tab and removes every other page with its
            // dictionary entry.
            if (emXtraTabControl3.SelectedTabPage != null && emXtraTabControl3.TabPages.Count > 1)
            {
                List<EMTabPage> delTabPages = new List<EMTabPage>();
                for (int i = 0; i < emXtraTabControl3.TabPages.Count; i++)
                {
                    if (emXtraTabControl3.TabPages[i] != emXtraTabControl3.SelectedTabPage
                        && emXtraTabControl3.TabPages[i] != this.tpPlus)
                    {
                        delTabPages.Add(emXtraTabControl3.TabPages[i]);
                    }
                }
                for (int i = 0; i < delTabPages.Count; i++)
                {
                    EMTabPage TabsOldPage = delTabPages[i];
                    MainPageControl.Remove(TabsOldPage.Name);
                    emXtraTabControl3.TabPages.Remove(TabsOldPage);
                }
            }
            emXtraTabControl3.Invalidate();
        }
        #endregion

        #region 左右选择
        private void ceBlockAddType_CheckedChanged(object sender, EventArgs e)
        {
            addBlockInCurTabPage = this.ceBlockAddType.Checked;
        }
        #endregion

        private void AnalysisMainForm_Load(object sender, EventArgs e)
        {
            // Creates and selects the first page, reusing the prebuilt one because isFirstAnalysis
            // is still true. The rest of startup is queued with BeginInvoke, so it runs after Load
            // returns.
            EMTabPage er = AddNewTabpage("", -1);
            if (er != null)
            {
                emXtraTabControl3.SelectedTabPage = er;
            }
            this.BeginInvoke(new LoadMethodDelegate(LoadMethodInvoke));
        }

        #region 证券检索
        private void InitSecuAsst()
        {
            // Typing opens the search popup, and keys are forwarded to it.
            this.txtSecurityCode.TextChanged += new EventHandler(txtSecurityCode_TextChanged);
            this.txtSecurityCode.KeyDown += new KeyEventHandler(txtSecurityCode_KeyDown);
        }

        private void txtSecurityCode_KeyDown(object sender, KeyEventArgs e)
        {
            SecuAsstAPI.KeyDownEvent(txtSecurityCode, e);
        }

        /// <summary>
        /// 根据浏览器类型获取检索的证券范围
        /// </summary>
        public SecuAsstBlockType GetSecuAsstBlockType()
        {
            // Maps modType to a search scope. No parameters, no modType, or an unlisted value
            // gives All.
            if (AnalysisUrlParameters != null && AnalysisUrlParameters["modType"] != null)
            {
                switch (AnalysisUrlParameters["modType"].ToString())
                {
                    case "IndexBrowser":
                        return SecuAsstBlockType.Index;
                    case "StockBrowser":
                        return SecuAsstBlockType.Stock;
                    case "BondBrowser":
                        return SecuAsstBlockType.Bond;
                    case "FundBrowser":
                        return SecuAsstBlockType.Fund;
                    case "FutureBrowser":
                        return SecuAsstBlockType.Future;
                }
            }
            return SecuAsstBlockType.All;
        }

        private void txtSecurityCode_TextChanged(object sender, EventArgs e)
        {
            // Each text change shows the popup, scoped by secuAssBlockType and anchored to
            // panelControl2.
            SecuAsstAPI.Show(txtSecurityCode, panelControl2, this, secuAssBlockType);
        }

        public void SecurityCallBack(Security security)
        {
            // The handler is detached while the box is cleared, so clearing does not reopen the
            // popup. It is attached again afterwards.
            this.txtSecurityCode.TextChanged -= new EventHandler(txtSecurityCode_TextChanged);
            this.txtSecurityCode.Text = string.Empty;
            if (SelectedPageControl != null)
            {
                SelectedPageControl.AddSecurityCode(security.EmCode, security.Chinese, security.UserDefine, security.StrTypeCode);
            }
            this.txtSecurityCode.TextChanged += new EventHandler(txtSecurityCode_TextChanged);
        }
        #endregion

        #region 模板树
        /// <summary>
        /// Builds the system and user module trees and adds them to their tabs. The system tree's
        /// index type follows modType.
        /// </summary>
        private void LoadModuleTree()
        {
            emModuleTree = new EMAnalysisModuleTree();
            emModuleTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            emModuleTree.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            emModuleTree.EmIsShowFilterBar = true;
            emModuleTree.Location = new Point(0, 0);
            emModuleTree.Name = "emModuleTree";
            emModuleTree.Dock = DockStyle.Fill;
            // Without a modType this uses "All", the same default LoadBlockDetails applies later.
            emModuleTree.IndexType = AnalysisStartService.GetIndexType((AnalysisUrlParameters != null && AnalysisUrlParameters["modType"] != null) ? AnalysisUrlParameters["modType"].ToString() : "All");
            // The system module tree binds its data immediately.
            emModuleTree.BindSysTreeList();
            emModuleTabPage.Controls.Add(emModuleTree);
            emModuleTree.OnTreeListDoubleClick += new EventHandler(emModuleTree_OnTreeListDoubleClick);

            userModuleTree1 = new UserModuleTree();
            // The user tree receives the parameters last, after it has been placed on its tab.
            userModuleTree1.AnalysisModuleList = null;
            userModuleTree1.AnalysisUrlParameters = null;
            userModuleTree1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            userModuleTree1.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            userModuleTree1.EmIsShowFilterBar = true;
            userModuleTree1.Location = new Point(0, 0);
            userModuleTree1.Name = "userModuleTree1";
            userModuleTree1.Dock = DockStyle.Fill;
            UserModuleTabPage.Controls.Add(userModuleTree1);
            userModuleTree1.AnalysisUrlParameters = base.Parameters;
        }

        /// <summary>
        /// 系统模板双击加载
        /// </summary>
        void emModuleTree_OnTreeListDoubleClick(object sender, EventArgs e)
        {
            BindingType rows = null;
            rows = sender as BindingType;
            // Only rows carrying an AnalysisModuleModel are handled; anything else returns
            // quietly.
            if (rows == null) return;
            AnalysisModuleModel model = rows.Entity as AnalysisModuleModel;
            if (model == null) return;

            EMTabPage tabPage = null;
            // Opens a new sheet when only the plus tab exists or the current title lacks "Sheet".
            // Otherwise the module loads into the current sheet. Because AddNewTabpage repoints
            // SelectedPageControl, the next line targets the new page.
            if (emXtraTabControl3.TabPages.Count == 1 || emXtraTabControl3.SelectedTabPage.Text.IndexOf("Sheet") == -1)
            {
                tabPage = AddNewTabpage("", -1);
            }
            SelectedPageControl.EMAnalysisModuleTreeDoubleClick(model);
            if (tabPage != null)
            {
                emXtraTabControl3.SelectedTabPage = tabPage;
            }
            // The page title and the tab text both take the module's name.
            SelectedPageControl.SelectPageTitle = model.Name;
            if (emXtraTabControl3.SelectedTabPage != null)
            {
                emXtraTabControl3.SelectedTabPage.Text = model.Name;
            }
        }
        #endregion

        private delegate void LoadMethodDelegate();

        /// <summary>
        /// 窗体加载后的初始化
        /// </summary>
        public void LoadMethodInvoke()
        {
            // The first page skipped module-file and statistics loading in AddNewTabpage, so that
            // is done here, once, and the flag is cleared.
            if (isFirstAnalysis)
            {
                isFirstAnalysis = false;
                SelectedPageControl.AnalysisUrlParameters = AnalysisUrlParameters;
                SelectedPageControl.LoadAnalysisModuleFile();
                SelectedPageControl.LoadStaticticsPanel();
            }
            // LoadModuleTree must come before InitEvents and the filter text settings below,
            // because it creates userModuleTree1.
            InitAnalysisTree();
            LoadModuleTree();
            InitSecuAsst();
            InitEvents();
            InitRightMenu();
            AnalysisMainTree.StartShowTip();
            initAnalysisMenu();
            InitAnalysisTreeData();
            InitBlockTreeData();
            // Registers this form with UserModuleManager.
            UserModuleManager.AddAnalysis(this);
            // Sets both the empty-state text and the current filter text of each tree's pinyin
            // filter box.
            AnalysisMainTree.filterForm1.DefaultNullText = "输入拼音查找指标：";
            emModuleTree.filterForm1.DefaultNullText = "输入拼音查找模板：";
            userModuleTree1.filterForm1.DefaultNullText = "输入拼音查找模板：";
            AnalysisMainTree.filterForm1.FilterText = "输入拼音查找指标：";
            emModuleTree.filterForm1.FilterText = "输入拼音查找模板：";
            userModuleTree1.filterForm1.FilterText = "输入拼音查找模板：";
            AnalysisStartService.CreateControls();
        }

        /// <summary>
        /// 加载自定义指标
        /// </summary>
        private void ShowMyIndicator(BindingType rows)
        {
            // The entity's string form is parsed as a JSON DefineIndicator and copied into a new
            // Indicator. When parsing yields null, nothing happens.
            if (rows.Entity != null)
            {
                DefineIndicator define = JSONHelper.DeserializeObject<DefineIndicator>(rows.Entity.ToString());
                if (define != null)
                {
                    if (SelectedPageControl != null)
                    {
                        Indicator indicator = new Indicator();
                        indicator.CopyFromDefine(define);
                        // Added with the same flag that directly clicked indicators use.
                        SelectedPageControl.TreeListDoubleClick(indicator, true);
                    }
                    else
                    {
                        App.ShowMessageBox("提示", "请选择板块!", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                    }
                }
            }
        }
    }
}
