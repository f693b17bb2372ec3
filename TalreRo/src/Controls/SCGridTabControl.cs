/*
 * Hosts a tab control whose pages are built from an array of TabGrid settings, each page holding a
 * grid, a band grid, a pair of linked grids or a chart, with an optional filter bar on top.
 * Messages reaching the control (filters, native row selections, filter tables, tab-page tables,
 * statistics, row-to-column tables and sequence numbers) are passed on to the pages. A page whose
 * DataState is 1 handles a message at once. Any other page is marked 2, and the control keeps the
 * latest message of that kind in its public fields until the page is selected, when the message is
 * replayed. Chart pages build their chart lazily on first selection. Visibility changes are worked
 * out by each page but applied on the UI thread by the control.
 */
using System;
using System.Collections.Generic;
using CyriTo;
using TalreRo.BaseControls;
using TalreRo.SpecialCommon;
using TalreRo.SpecialControls;
using TalreRo.SpecialEntity;
using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Delegate;
using Control = System.Windows.Forms.Control;
using DockStyle = System.Windows.Forms.DockStyle;
using TalreRo.SpecialEntity.Interface;
using System.Threading;
using Size = System.Drawing.Size;
using TalreRo.SpecialAttribute;
using System.ComponentModel;
using System.Drawing;

namespace TalreRo.Controls
{
    /// <summary>
    /// Tab control that owns the pages built from TabGrids and routes every message interface it
    /// implements. Each interface method either forwards the message to the pages or holds it for
    /// pages that are not yet live.
    /// </summary>
    [SpecialAttribute.TabGrid]
    public class SCGridTabControl : BaseControls.ExpTabControl, IRecFilter, IRecNative, IPosition, IMainForm, IRecFilterTable, IRecTabPageTable, IRecStaticticsParams, ISpecailRequestId, IRecRowToCol
    {
        /// <summary>
        /// Created only by the container constructor, and only on MAC; the default constructor
        /// leaves it null. Here it is only emptied and its controls disposed, in Dispose.
        /// </summary>
        public Queue<SCGridTabPage> QueueGridTabPage;
        private IForm _mainForm;
        /// <summary>
        /// Shared constants object copied from the main form. Pages copy it too, and
        /// InitMACChartControl locks on its LockMacChartControl, so it must be set before any chart
        /// page is built.
        /// </summary>
        public CommonContant CommonContant;
        private SpecialEntity.Entity.TabGrid[] _tabGrids;
        /// <summary>
        /// Set by ReceiveNative and cleared by the next selection change that lands on a visible
        /// page, which then reassigns SelectedTabPage to that page.
        /// </summary>
        private bool _blnShow;
        /// <summary>
        /// Pages in TabGrids order; every fan-out loop walks this list. After InitCommon, TabPages
        /// holds the same pages.
        /// </summary>
        private List<SCGridTabPage> scGridTabPages;
        /// <summary>
        /// Becomes true once InitCommon meets either a non-chart page or a visible chart page that
        /// it builds eagerly; chart pages after that wait for their first selection.
        /// </summary>
        private bool _blnInitFirstComplete;
        /// <summary>
        /// Held filter for deferred pages. Each kind of pending message has one object field and
        /// one flag, shared by all pages: a later message overwrites an earlier one, and a flag
        /// stays set after a replay until Reset clears it.
        /// </summary>
        public object ReceiveFilterObj;
        public object RecFilterTableObj;
        public object ReceiveNativeObj;
        public object ReceiveNativeSender;
        public bool BlnReceiveFilter;
        public bool BlnReceiveNative;
        public bool BlnReceiveFilterTable;
        public bool BlnRecTabPageFilter;
        public bool BlnRowToColFilterTable;
        public object RecTabPageFilterObj;
        public string RecTabPageFilterString;
        /// <summary>
        /// Held row-to-column table; Dispose hands it to CommonService.DisposeDataTable.
        /// </summary>
        public DataTable RecRowToColFilterTableObj;
        public SpecialEntity.Entity.GridColumn[] RecRowToColFilterTableGridColumns;
        /// <summary>
        /// Stored and returned through XmlX, XmlY, XmlWidth and XmlHeight; no layout code in this
        /// class reads them.
        /// </summary>
        private double _xmlX;
        private double _xmlY;
        private double _xmlWidth;
        private double _xmlHeight;
        /// <summary>
        /// Handlers of this control's Completed event. The pages' Completed events are wired to
        /// SCGridTabControlBindTableCompleted, not to this.
        /// </summary>
        private BindCompleted _completed;
        /// <summary>
        /// Request sequence number; its setter pushes the value down to the pages.
        /// </summary>
        private int _squenceNumber;
        private IContainer components;

        public event BindCompleted Completed
        {
            add { _completed += value; }
            remove { _completed -= value; }
        }

        /// <summary>
        /// Used when no designer container is given. Unlike the container constructor it never
        /// creates QueueGridTabPage, whatever the platform type. Both constructors hook the
        /// selection and resize handlers that lazy chart building and chart resizing depend on.
        /// </summary>
        public SCGridTabControl()
        {
            scGridTabPages = new List<SCGridTabPage>();
            InitializeComponent();
            BackColor = CommonService.SetBackColor();
            ShowBorder = false;
            QueueGridTabPage = null;
            TabPageSelectionChanged += new EMTabPageChangedHandler(SCGridTabControlTabPageSelectionChanged);
            SizeChanged += new EventHandler(SCGridTabControlSizeChanged);
        }

        /// <summary>
        /// Keeps chart controls fitted to the tab control. A height of 10 or less is skipped, so
        /// the MAC chart never gets a zero or negative height. Example: at Height 400 the MAC chart
        /// gets 390. The loop casts every page, so TabPages must only hold SCGridTabPage instances.
        /// </summary>
        void SCGridTabControlSizeChanged(object sender, EventArgs e)
        {
            if (Height > 10)
            {
                foreach (SCGridTabPage scGridTabPage in TabPages)
                {
                    if (scGridTabPage.EMChartControl2 != null)
                    {
                        scGridTabPage.EMChartControl2.Height = Height - 10;
                    }
                    if (scGridTabPage.EMChartControl1 != null)
                    {
                        // Docking to None and back to Fill makes the layout engine refit the
                        // non-MAC chart to its page.
                        scGridTabPage.EMChartControl1.Dock = DockStyle.None;
                        scGridTabPage.EMChartControl1.Dock = DockStyle.Fill;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public SCGridTabControl(IContainer container)
        {
            // Registers with the designer container so the container disposes this control; on MAC
            // it also creates the page queue.
            scGridTabPages = new List<SCGridTabPage>();
            container.Add(this);
            InitializeComponent();
            BackColor = CommonService.SetBackColor();
            ShowBorder = false;
            if (CommonService.TypeName == CommonService.SpeicalType.MAC)
            {
                QueueGridTabPage = new Queue<SCGridTabPage>();
            }
            TabPageSelectionChanged += new EMTabPageChangedHandler(SCGridTabControlTabPageSelectionChanged);
            SizeChanged += new EventHandler(SCGridTabControlSizeChanged);
        }

        /// <summary>
        /// 主窗体
        /// </summary>
        public IForm MainForm
        {
            get
            {
                return _mainForm;
            }
            set
            {
                _mainForm = value;

                // A null form keeps the previous CommonContant. MainForm must be set before
                // TabGrids, because InitCommon dereferences it without a null check.
                if (value != null)
                {
                    CommonContant = value.CommonContant;
                }                
            }
        }

        /// <summary>
        /// 获取并设置TabGrid属性
        /// </summary>
        public SpecialEntity.Entity.TabGrid[] TabGrids
        {
            get
            {
                return _tabGrids;
            }

            set
            {
                _tabGrids = value;
                // Null only stores null and leaves the existing pages in place.
                if (value == null)
                {
                    return;
                }
                // Reset clears every held message and page marker before InitCommon rebuilds the
                // pages, so nothing held for old pages is replayed to new ones.
                Reset();
                InitCommon(value);
                BringToFront();
            }
        }

        /// <summary>
        /// Returns the control to its freshly built state: every held message and flag, the
        /// sequence number and the lazy-init markers. It also resets the pages currently in
        /// TabPages, which InitCommon then replaces and disposes.
        /// </summary>
        private void Reset()
        {
            _blnShow = false;
            scGridTabPages.Clear();
            _blnInitFirstComplete = false;
            ReceiveFilterObj = null;
            RecFilterTableObj = null;
            ReceiveNativeObj = null;
            ReceiveNativeSender = null;
            BlnReceiveFilter = false;
            BlnReceiveNative = false;
            BlnReceiveFilterTable = false;
            BlnRecTabPageFilter = false;
            BlnRowToColFilterTable = false;
            RecTabPageFilterObj = null;
            RecTabPageFilterString = null;
            RecRowToColFilterTableObj = null;
            RecRowToColFilterTableGridColumns = null;
            _squenceNumber = 0;
            foreach (SCGridTabPage scGridTabPage in TabPages)
            {
                scGridTabPage.Reset();
            }
        }

        /// <summary>
        /// 选项卡切换事生
        /// </summary>
        /// <param name="e">选项卡信息对象，包括当前选项卡及之前选项卡的对象信息</param>
        void SCGridTabControlTabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // Runs on each tab switch and does three jobs in order: build a chart page on its
            // first showing, reselect the page after a native message, and replay held messages to
            // a deferred page. Building must come first, because the page's message methods
            // forward to the chart controls created here.
            SCGridTabPage item = (SCGridTabPage)e.TabPage;
            // A page with no parent is ignored; its DataState is left as it is, so held messages
            // wait for a later selection.
            if (item.Parent == null)
            {
                return;
            }
            // BlnInitComp marks pages already built, so the chart and filter bar are created and
            // added once per page until Reset clears the mark.
            if (!item.BlnInitComp)
            {
                item.InitMACChartControl();

                // On MAC only the MACChartControl is used. Otherwise the chart goes in first and
                // its filter control after it.
                if (item.EMChartControl2 != null)
                {
                    item.Controls.Add(item.EMChartControl2);
                }
                else if (item.EMChartControl1 != null)
                {
                    item.Controls.Add(item.EMChartControl1);
                    if (item.UserControl != null)
                    {
                        item.Controls.Add(item.UserControl);
                    }
                }


                item.BlnInitComp = true;
            }
            // _blnShow is cleared before the assignment so that, if setting SelectedTabPage raises
            // this handler again, this branch does not run a second time.
            if (_blnShow && item.Visible)
            {
                _blnShow = false;

                SelectedTabPage = item;
            }

            // DataState 2 means messages arrived while the page was deferred. Each held message
            // whose flag is set is replayed in this order: filter, filter table, native, tab-page
            // table, row-to-column table. Because the held objects are shared, the page gets the
            // latest message of each kind, not every one it missed. Either way the page leaves
            // with DataState 1, so later messages reach it directly.
            if (item.DataState == 2)
            {
                if (BlnReceiveFilter)
                {
                    item.ReceiveFilter(ReceiveFilterObj);
                }
                if (BlnReceiveFilterTable)
                {
                    item.RecFilterTable(RecFilterTableObj);
                }
                if (BlnReceiveNative)
                {
                    item.ReceiveNative(ReceiveNativeSender, ReceiveNativeObj, null);
                }
                if (BlnRecTabPageFilter)
                {
                    item.RecTabPageFilter(RecTabPageFilterObj, RecTabPageFilterString);
                }
                if (BlnRowToColFilterTable)
                {
                    item.RecRowToColFilterTable(RecRowToColFilterTableObj, RecRowToColFilterTableGridColumns);
                }
                item.DataState = 1;
            }
            else
            {
                item.DataState = 1;
            }
            // Refreshes the non-MAC chart's checked items after any building or replay above.
            if (item.EMChartControl1 != null)
            {
                item.EMChartControl1.RefreshCheckedItems(null, null);
            }
        }

        /// <summary>
        /// Builds one page per TabGrid entry and swaps them into TabPages. It sizes the array and
        /// reads settings from the _tabGrids field but tests TabType on the tabGrids argument, so
        /// both must be the same array, as the TabGrids setter passes them. MainForm must be
        /// non-null.
        /// </summary>
        public void InitCommon(SpecialEntity.Entity.TabGrid[] tabGrids)
        {
            SCGridTabPage[] tabPages = new SCGridTabPage[_tabGrids.Length];
            MainForm.SCGridTabPages.Clear();
            scGridTabPages.Clear();

            for (int i = 0; i < _tabGrids.Length; i++)
            {
                // On MAC a chart page is created without a back reference to this control and is
                // also registered in MainForm.SCGridTabPages; every other page gets this control
                // as owner.
                if (CommonService.TypeName == CommonService.SpeicalType.MAC && tabGrids[i].TabType == TABTYPE.CHART)
                {
                    SCGridTabPage scGridTabPage = null;
                    scGridTabPage = new SCGridTabPage();
                    scGridTabPages.Add(scGridTabPage);

                    scGridTabPage.BlnInitComp = false;
                    tabPages[i] = scGridTabPage;
                    if (MainForm != null)
                    {
                        MainForm.SCGridTabPages.Add(scGridTabPage);
                    }
                }
                else
                {
                    tabPages[i] = new SCGridTabPage(this);
                    scGridTabPages.Add(tabPages[i]);
                }
                // Form and CommonContant are assigned before TabGrid because the TabGrid setter
                // hands Form to the filter bar and grid it creates. Visible is set after TabGrid,
                // whose setter hides the page, so the configured visibility is the one that stays.
                tabPages[i].Form = MainForm;
                tabPages[i].CommonContant = MainForm.CommonContant;
                tabPages[i].TabGrid = _tabGrids[i];
                tabPages[i].Visible = _tabGrids[i].BlnVisible;



                // Eager chart building. Example: for [hidden CHART, visible CHART, GRID] the
                // second chart is built here; for [GRID, visible CHART] the grid sets the marker
                // at index 0, so the chart waits for its first selection.
                if (_tabGrids[i].TabType == TABTYPE.CHART)
                {
                    if (!_blnInitFirstComplete && _tabGrids[i].BlnVisible)
                    {
                        tabPages[i].InitMACChartControl(true);

                        if (tabPages[i].EMChartControl2 != null)
                        {
                            tabPages[i].Controls.Add(tabPages[i].EMChartControl2);
                        }
                        else if (tabPages[i].EMChartControl1 != null)
                        {
                            tabPages[i].Controls.Add(tabPages[i].EMChartControl1);
                            if (tabPages[i].UserControl != null)
                            {
                                tabPages[i].Controls.Add(tabPages[i].UserControl);
                            }
                        }
                        _blnInitFirstComplete = true;
                        tabPages[i].BlnInitComp = true;
                    }
                }
                else
                {
                    _blnInitFirstComplete = true;
                }
                // Every page's bind-completed event goes to SCGridTabControlBindTableCompleted,
                // which spreads the bound table to all pages.
                tabPages[i].Completed += new BindCompleted(SCGridTabControlBindTableCompleted);
            }

            // The current pages are copied out before TabPages.Clear so they can still be disposed
            // once the new pages are in place.
            List<Control> controls = new List<Control>();

            foreach (Control control in TabPages)
            {
                controls.Add(control);
            }

            TabPages.Clear();

            TabPages.AddRange(scGridTabPages.ToArray());
            // On MAC the first page whose TabGrid is visible is selected; on other platforms the
            // selection is left to the tab control.
            if (CommonService.TypeName == CommonService.SpeicalType.MAC)
            {
                for (int i = 0; i < TabPages.Count; i++)
                {
                    SCGridTabPage scGridTabPage = (SCGridTabPage)TabPages[i];
                    if (scGridTabPage.TabGrid.BlnVisible)
                    {
                        SelectedTabPage = scGridTabPage;
                        break;
                    }
                }
            }

            // EndInit runs after the new pages are added and before the old ones are disposed.
            EndInit();

            foreach (var scGridTabPage in controls)
            {
                CommonService.DisposeControl(scGridTabPage);
            }
            controls.Clear();
        }
        /// <summary>
        /// Handles a page's finished data binding by passing the bound table and source name to
        /// every page, the sender included, as a tab-page table. Live pages get it now; other pages
        /// are marked 2 and the table is held for replay. Returns null on every path.
        /// </summary>
        private DataTable SCGridTabControlBindTableCompleted(object sender, DataTable source, string sourcename, string statictcsname, bool isgroup, bool Isend)
        {
            foreach (SCGridTabPage scGridTabPage in scGridTabPages)
            {
                // An SCGridTabPage always converts to IRecTabPageTable, so this test only skips
                // null list entries.
                IRecTabPageTable irecTabPageTable = scGridTabPage;
                if (irecTabPageTable == null)
                {
                    continue;
                }
                if (scGridTabPage.DataState == 1)
                {
                    scGridTabPage.RecTabPageFilter(source, sourcename);
                }
                else
                {
                    scGridTabPage.DataState = 2;
                    RecTabPageFilterObj = source;
                    RecTabPageFilterString = sourcename;
                    BlnRecTabPageFilter = true;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取并设置该选项卡控件的X坐标
        /// </summary>
        public double XmlX
        {
            get
            {
                return _xmlX;
            }
            set
            {
                _xmlX = value;
            }
        }
        /// <summary>
        /// 获取并设置该选项卡控件的Y坐标
        /// </summary>
        public double XmlY
        {
            get
            {
                return _xmlY;
            }
            set
            {
                _xmlY = value;
            }
        }
        /// <summary>
        /// 获取并设置该选项卡控件的Width值
        /// </summary>
        public double XmlWidth
        {
            get
            {
                return _xmlWidth;
            }
            set
            {
                _xmlWidth = value;
            }
        }
        /// <summary>
        /// 获取并设置该选项卡控件的Height值
        /// </summary>
        public double XmlHeight
        {
            get
            {
                return _xmlHeight;
            }
            set
            {
                _xmlHeight = value;
            }
        }

        /// <summary>
        /// 事件接收过滤条件,通知子控件
        /// </summary>
        /// <param name="obj">过滤条件对象</param>
        public object ReceiveFilter(object obj)
        {
            // ReceiveFilter(obj, false) delivers the filter to live pages and holds it for
            // deferred ones.
            return ReceiveFilter(obj, false);
        }

        /// <summary>
        /// 事件接收过滤条件,通知子控件
        /// </summary>
        /// <param name="obj">过滤条件对象</param>
        /// <param name="isFirst">是否是第一次接收</param>
        public object ReceiveFilter(object obj, bool isFirst)
        {
            // Works in two passes. First the TabKey of every ComboxItem tag is collected and used
            // on the UI thread to show or hide pages; then the filter itself is delivered to live
            // pages or held for deferred ones. Input that is not a FilterMode list yields an empty
            // key list, which leaves visibility alone.
            List<FilterMode> filterModes = obj as List<FilterMode>;
            List<string> tabkeys = new List<string>();
            if (filterModes != null)
            {

                foreach (FilterMode filterMode in filterModes)
                {
                    if (filterMode.Tag != null && filterMode.Tag is ComboxItem)
                    {
                        if (!string.IsNullOrEmpty(((ComboxItem)filterMode.Tag).TabKey))
                        {
                            tabkeys.Add(((ComboxItem)filterMode.Tag).TabKey);
                        }
                    }
                }
            }

            // From a worker thread the call waits for the window handle, polling every 10 ms and
            // logging each wait, then runs the visibility refresh through Invoke, which blocks
            // until the UI thread has finished it. If the control is disposed while waiting, the
            // refresh is skipped, but delivery below still runs.
            if (InvokeRequired)
            {
                while (true)
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        RefreshForReceiveFilter d = RefreshForReceiveFilter;

                        Invoke(d, new object[] { tabkeys });
                        break;
                    }
                    if (IsDisposed)
                    {
                        break;
                    }
                    CommonService.Log("线程休眠10MS再刷新UI");
                    Thread.Sleep(10);
                }
            }
            else
            {
                RefreshForReceiveFilter(tabkeys);
            }


            foreach (SCGridTabPage scGridTabPage in scGridTabPages)
            {
                // ReceiveNative takes the same per-page lock, so the two do not interleave their
                // deliver-or-hold step on one page.
                lock (scGridTabPage.lockObj)
                {
                    if (scGridTabPage.DataState == 1)
                    {
                        scGridTabPage.ReceiveFilter(obj);
                    }
                    else
                    {
                        scGridTabPage.DataState = 2;

                        ReceiveFilterObj = obj;

                        BlnReceiveFilter = true;
                    }
                }

            }

            return null;
        }

        /// <summary>
        /// Shows only pages whose ShowTabKey is among tabkeys; pages without a ShowTabKey are
        /// shown. Example: tabkeys [A] with pages keyed A, B and none leaves A and the unkeyed page
        /// visible and hides B. A null or empty list changes no page. LockTabControl is held while
        /// pages change.
        /// </summary>
        public void RefreshForReceiveFilter(List<string> tabkeys)
        {
            if (tabkeys != null && tabkeys.Count > 0)
            {
                EMTabPage selectedTabPage = SelectedTabPage;
                SuspendLayout();
                LockTabControl = true;
                foreach (SCGridTabPage scGridTabPage in scGridTabPages)
                {
                    if (!string.IsNullOrEmpty(scGridTabPage.TabGrid.ShowTabKey))
                    {
                        bool blnSuccess = false;
                        foreach (string tabkey in tabkeys)
                        {
                            if (tabkey == scGridTabPage.TabGrid.ShowTabKey)
                            {
                                blnSuccess = true;
                                break;
                            }
                        }
                        if (!blnSuccess)
                        {
                            scGridTabPage.Visible = false;
                        }
                        else if (!scGridTabPage.Visible)
                        {
                            scGridTabPage.Visible = true;
                        }
                    }
                    else if (!scGridTabPage.Visible)
                    {
                        scGridTabPage.Visible = true;
                    }                  
                }
                // If the update left no selection or a hidden one, the page selected before the
                // update is restored by its TabIndex when it is still visible; otherwise the first
                // visible page in configuration order is selected.
                if (SelectedTabPageIndex == -1 || !SelectedTabPage.Visible)
                {
                    if (selectedTabPage != null && selectedTabPage.Visible)
                    {
                        SelectedTabPageIndex = selectedTabPage.TabIndex;
                    }
                    else
                    {
                        foreach (SCGridTabPage scGridTabPage in scGridTabPages)
                        {
                            if (scGridTabPage.Visible)
                            {
                                SelectedTabPage = scGridTabPage;
                                break;
                            }
                        }
                    }
                }
                LockTabControl = false;
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// 通知控件筛选数据
        /// </summary>
        /// <param name="objTable">通知对象</param>
        public void RecFilterTable(object objTable)
        {
            // Same deliver-or-hold pattern as ReceiveFilter, but without taking the page locks and
            // without any visibility change.
            foreach (SCGridTabPage scGridTabPage in scGridTabPages)
            {
                if (scGridTabPage.DataState == 1)
                {
                    scGridTabPage.RecFilterTable(objTable);
                }
                else
                {
                    scGridTabPage.DataState = 2;

                    RecFilterTableObj = objTable;

                    BlnReceiveFilterTable = true;
                }
            }
        }

        /// <summary>
        /// 接受过滤条件，控制选项卡的显示和隐藏
        /// </summary>
        /// <param name="obj">过滤条件对象</param>
        public void RecTabPageFilter(object obj)
        {
            RecTabPageFilter(obj, null);
        }

        public void RecTabPageFilter(object obj, string sourcename)
        {
            // Only visible pages receive the tab-page table here, and nothing is held for hidden
            // or deferred pages, unlike the tables spread by SCGridTabControlBindTableCompleted.
            foreach (EMTabPage emTab in scGridTabPages)
            {
                //有导航菜单的第一个选项卡(为宏观对象)
                SCGridTabPage page = emTab as SCGridTabPage;
                if (page != null && page.Visible) 
                {
                    page.RecTabPageFilter(obj, sourcename); 
                }
            }
        }

        /// <summary>
        /// 事件接收过滤条件,通知子控件
        /// </summary>
        /// <param name="sender">来源对象</param>
        /// <param name="obj">过滤条件对象</param>
        /// <param name="code">加载代码</param>
        public object ReceiveNative(object sender, object obj, List<FilterMode> code)
        {
            // Makes the next selection change reselect the page it lands on.
            _blnShow = true;

            // While handling the message, a page records a wanted visibility change in
            // BlnChangeVisible. A deferred page only takes that step when replayed on selection,
            // so a change it records then is applied by the next ReceiveNative.
            foreach (SCGridTabPage scGridTabPage in scGridTabPages)
            {
                lock (scGridTabPage.lockObj)
                {
                    if (scGridTabPage.DataState == 1)
                    {
                        scGridTabPage.ReceiveNative(sender, obj, null);
                    }
                    else
                    {
                        scGridTabPage.DataState = 2;

                        ReceiveNativeObj = obj;
                        ReceiveNativeSender = sender;
                        BlnReceiveNative = true;
                    }
                }
            }

            // Unlike ReceiveFilter, the visibility refresh here runs after delivery, because it
            // reads the flags the pages set while handling the message.
            if (InvokeRequired)
            {
                while (true)
                {
                    if (IsHandleCreated && !IsDisposed)
                    {
                        RefreshForm d = RefreshTabPage;
                        Invoke(d);
                        break;
                    }
                    if (IsDisposed)
                    {
                        break;
                    }
                    CommonService.Log("线程休眠10MS再刷新UI");
                    Thread.Sleep(10);
                }
            }
            else
            {
                RefreshTabPage();
            }
            return null;
        }

        /// <summary>
        /// BlnChangeVisible means the page's visibility differs from the wanted one, so flipping
        /// Visible applies it. The flag is cleared before the flip, so each request is applied
        /// once.
        /// </summary>
        private void RefreshTabPage()
        {
            SuspendLayout();
            foreach (SCGridTabPage scGridTabPage in scGridTabPages)
            {
                if (scGridTabPage.BlnChangeVisible)
                {
                    scGridTabPage.SuspendLayout();
                    scGridTabPage.BlnChangeVisible = false;
                    scGridTabPage.Visible = !scGridTabPage.Visible;
                    scGridTabPage.ResumeLayout(false);
                }
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// 此方法绑定统计数据
        /// </summary>
        /// <param name="dataTable">数据源,统计信息对象</param>
        /// <param name="sourcenname">统计数据源名称</param>
        /// <param name="staticticsname">统计项名称信息</param>
        /// <param name="isgroup">是否是分组数据</param>
        public void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup)
        {
            // Statistics go to every page at once, live or deferred; nothing is held for replay.
            foreach (EMTabPage emTab in scGridTabPages)
            {   //有导航菜单的第一个选项卡(为宏观对象)
                SCGridTabPage page = emTab as SCGridTabPage;
                if (page != null)
                {
                    page.RecStatictics(dataTable, sourcenname, staticticsname, isgroup); 
                }

            }
        }

        /// <summary>
        /// 请求服务的序列号
        /// </summary>
        public int SquenceNumber
        {
            get
            {
                return _squenceNumber;
            }

            set
            {
                // The number is pushed to each page, which passes it to its own child controls. A
                // MAC chart built later takes the page's current number in InitMACChartControl.
                _squenceNumber = value;
                foreach (Control scGridTabPage in scGridTabPages)
                {
                    ISpecailRequestId iSpecailRequestId = scGridTabPage as ISpecailRequestId;

                    if (iSpecailRequestId != null)
                    {
                        iSpecailRequestId.SquenceNumber = value;
                    }
                }
            }
        }

        public void RecRowToColFilterTable(DataTable dt, SpecialEntity.Entity.GridColumn[] columns)
        {
            // Deliver-or-hold, like RecFilterTable; a live page passes the table on only to a
            // non-MAC chart.
            foreach (SCGridTabPage scGridTabPage in scGridTabPages)
            {
                if (scGridTabPage.DataState == 1)
                {
                    scGridTabPage.RecRowToColFilterTable(dt, columns);
                }
                else
                {
                    scGridTabPage.DataState = 2;

                    RecRowToColFilterTableObj = dt;
                    RecRowToColFilterTableGridColumns = columns;
                    BlnRowToColFilterTable = true;

                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases child controls, the designer container, the MAC page queue, all pages and
            // the held row-to-column table, then drops the references. Any exception is logged and
            // not rethrown.
            try
            {
                foreach (var c in Controls)
                {
                    ((Control)c).Dispose();
                }
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }
                if (QueueGridTabPage != null)
                {
                    foreach (Control control in QueueGridTabPage)
                    {
                        CommonService.DisposeControl(control);
                    }
                    QueueGridTabPage.Clear();
                    QueueGridTabPage = null;
                }

                this._mainForm = null;
                this._tabGrids = null;
                if (scGridTabPages != null)
                {
                    foreach (Control control in scGridTabPages)
                    {
                        CommonService.DisposeControl(control);
                    }
                    scGridTabPages.Clear();
                    scGridTabPages = null;
                }
                if (RecRowToColFilterTableObj != null)
                {
                    CommonService.DisposeDataTable(RecRowToColFilterTableObj);
                }
                RecRowToColFilterTableGridColumns = null;
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Creates the designer container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BackColor = CommonService.SetBackColor();
        }
        #endregion
        
        /// <summary>
        /// 选项卡控件(服务于SCOptTab总控件)
        /// </summary>
        public class SCGridTabPage : EMTabPage, IRecFilter, IRecNative, IRecFilterTable, IRecTabPageTable, IRecStaticticsParams, ISpecailRequestId, IRecRowToCol
        {
            /// <summary>
            /// Page shared with the owner through its public fields. CommonContant comes from the
            /// Form setter or from InitCommon, and must be set before InitMACChartControl, which
            /// locks on it.
            /// </summary>
            public CommonContant CommonContant;
            /// <summary>
            /// Raised by GridViewBindTableCompleted when the page's grid finishes binding; the
            /// owner subscribes to it in InitCommon.
            /// </summary>
            public event BindCompleted Completed;
            private int squenceNumber;

            /// <summary>
            /// 请求服务的序列号
            /// </summary>
            public int SquenceNumber
            {
                get
                {
                    return squenceNumber;
                }
                // Only direct child controls that implement ISpecailRequestId get the number;
                // controls nested deeper are reached only if those children pass it on.
                set
                {
                    squenceNumber = value;
                    foreach (Control control in Controls)
                    {
                        ISpecailRequestId iSpecailRequestId = control as ISpecailRequestId;
                        if (iSpecailRequestId != null)
                        {
                            iSpecailRequestId.SquenceNumber = value;
                        }
                    }
                }
            }

            /// <summary>
            /// Set by RefreshTabpageForVisible when the page's visibility should flip; the owner's
            /// RefreshTabPage flips Visible and clears the flag.
            /// </summary>
            public bool BlnChangeVisible;//是否切换了Visible状态

            /// <summary>
            /// True once the chart and filter bar are built and added; tested by the owner's
            /// selection handler and cleared by Reset.
            /// </summary>
            public bool BlnInitComp;//已经初始化了吗?

            /// <summary>
            /// Owner, null for MAC chart pages, which use the parameterless constructor.
            /// ReceiveFilter passes it to the filter bar's GetParameters.
            /// </summary>
            public SCGridTabControl SCGridTabControl;

            private SpecialEntity.Entity.TabGrid _tabGrid;

            /// <summary>
            /// 0: not ready (a new chart page, or after Reset); 1: live, messages are handled at
            /// once; 2: the owner is holding messages for replay. It becomes 1 at the end of the
            /// TabGrid setter for non-chart pages and on selection.
            /// </summary>
            public int DataState;

            private IForm _form;

            /// <summary>
            /// Grid for GRID and BANDGRID pages, null otherwise; whether it exists decides how
            /// filters and native rows are routed.
            /// </summary>
            private IGridControl gridView;

            /// <summary>
            /// Chart used off MAC. EMChartControl2 below is the MAC chart; InitMACChartControl
            /// creates only the one that matches the platform type.
            /// </summary>
            public EMChartControl EMChartControl1;

            public MACChartControl EMChartControl2;

            /// <summary>
            /// Main content control of the page (grid, two-grid control or chart). RecTabPageFilter
            /// and RecStatictics reach it only through the interfaces it implements.
            /// </summary>
            private Control control;

            /// <summary>
            /// Optional filter bar docked at the top, created when the TabGrid has FilterMode
            /// entries.
            /// </summary>
            public IUserControl UserControl;

            /// <summary>
            /// Used for MAC chart pages, so SCGridTabControl stays null.
            /// </summary>
            public SCGridTabPage()
            {
                BackColor = CommonService.SetBackColor();
                Disposed += new EventHandler(SCGridTabPage_Disposed);
            }

            /// <summary>
            /// Disposes the grid, both charts and the content control and drops the other
            /// references. The filter bar reference is only dropped, not disposed here.
            /// </summary>
            void SCGridTabPage_Disposed(object sender, EventArgs e)
            {
                this.SCGridTabControl = null;
                TabGrid = null;
                lockObj = null;
                _form = null;
                if (gridView != null)
                {
                    gridView.Dispose();
                    gridView = null;
                }
                if (EMChartControl1 != null)
                {
                    EMChartControl1.Dispose();
                    EMChartControl1 = null;
                }
                if (EMChartControl2 != null)
                {
                    EMChartControl2.Dispose();
                    EMChartControl2 = null;
                }
                if (control != null)
                {
                    control.Dispose();
                    control = null;
                }
                if (UserControl != null)
                {
                    UserControl = null;
                }
            }

            /// <summary>
            /// Used for every page except MAC chart pages; keeps the owner reference.
            /// </summary>
            public SCGridTabPage(SCGridTabControl sCGridTabControl)
            {
                BackColor = CommonService.SetBackColor();
                this.SCGridTabControl = sCGridTabControl;
                Disposed += new EventHandler(SCGridTabPage_Disposed);
            }
            /// <summary>
            /// 保证只能接收一个TabPage属性
            /// </summary>
            public SpecialEntity.Entity.TabGrid TabGrid
            {
                get
                {
                    return _tabGrid;
                }

                set
                {
                    // Builds the page content from its configuration; null is ignored. Form must
                    // be set first, since the filter bar and grid take it here. GRID and BANDGRID
                    // pages get a grid, plus a filter bar when FilterMode has entries; TWOGRIDBOND
                    // gets a two-grid control; CHART pages return early. The page is hidden, so
                    // the caller must set Visible afterwards.
                    if (value == null)
                    {
                        return;
                    }
                    SuspendLayout();
                    _tabGrid = value;
                    Text = value.TabName;
                    Visible = false;
                    if (value.TabType == TABTYPE.GRID)
                    {
                        if (value.FilterMode != null && value.FilterMode.Length > 0)
                        {
                            UserControl = new IUserControl();

                            UserControl.MainForm = Form;
                            UserControl.BindControls = value.FilterMode;

                            UserControl.InitFilterControls();
                            UserControl.InitComboxData();
                        }

                        gridView = new SCGridGontrol();

                        control = gridView;

                    }
                    else if (value.TabType == TABTYPE.BANDGRID)
                    {
                        if (value.FilterMode != null && value.FilterMode.Length > 0)
                        {
                            UserControl = new IUserControl();

                            UserControl.MainForm = Form;
                            UserControl.BindControls = value.FilterMode;

                            UserControl.InitFilterControls();
                            UserControl.InitComboxData();
                        }
                        gridView = new SCBandGridControl();

                        control = gridView;

                    }
                    else if (value.TabType == TABTYPE.CHART)
                    {
                        // Chart pages stop here. Their chart is built later by
                        // InitMACChartControl, and DataState stays 0, which keeps them deferred
                        // until first shown.
                        ResumeLayout(false);

                        return;
                    }
                    else if (value.TabType == TABTYPE.TWOGRIDBOND)
                    {
                        // The two-grid control takes the whole configuration and Form, and is
                        // added to the page at once.
                        SCTwoGridSControl control1 = new SCTwoGridSControl();

                        control1.SetGridState(value, Form);

                        control = control1;

                        Controls.Add(control);
                    }


                    // A shown filter bar is docked to the top at height 25 and the content starts
                    // at y 25; without one the content starts at the origin. LayoutlHelper.IsShow
                    // decides whether the bar is shown.
                    if (UserControl != null)
                    {
                        if (LayoutlHelper.IsShow(UserControl))
                        {
                            UserControl.Location = new Point(0, 0);
                            UserControl.Size = new Size(Width, 25);
                            UserControl.Dock = DockStyle.Top;
                            Controls.Add(UserControl);

                            control.Location = new Point(0, 25);
                        }
                        else
                        {
                            control.Location = new Point(0, 0);
                        }
                    }
                    else
                    {
                        control.Location = new Point(0, 0);
                    }

                    control.Dock = DockStyle.Fill;

                    //表格相关属性
                    #region tabletype is grid

                    if (gridView != null)
                    {
                        // Form is passed only when present; the Form setter updates the grid if
                        // Form is assigned after TabGrid.
                        if (Form != null)
                        {
                            gridView.MainForm = Form;
                        }
                        gridView.DataSourceName = value.DataSourceName;
                        gridView.GridColumns = value.GridColumns;
                        gridView.FilterRespond = value.FilterRespond;
                        gridView.NativeRespond = value.NativeRespond;
                        gridView.NeedToGroup = value.NeedToGroup;
                        gridView.BlnOverCaption = value.BlnOverCaption;
                        gridView.NeedToSendNativeMsg = value.NeedToSendNativeMsg;
                        gridView.NeedToInitSendNativeMsg = value.NeedToInitSendNativeMsg;
                        gridView.NeedToSendStatic = value.NeedToSendStatic;
                        gridView.NeedToSendTable = value.NeedToSendTable;
                        gridView.Block = value.Block;
                        gridView.BlockColumnName = value.BlockColumnName;

                        gridView.BlnRemoteFilterBlock = value.BlnRemoteFilterBlock;
                        gridView.BlnRemoteFilterForComp = value.BlnRemoteFilterForComp;
                        gridView.FundRemoteCode = value.FundRemoteCode;
                        gridView.RptRequestConnString = value.RptRequestConnString;
                        gridView.BlnClientChineseOrder = value.BlnClientChineseOrder;
                        gridView.StatisticsEngName = value.StatisticsEngName;
                        gridView.ColumnsAsc = value.ColumnsAsc;
                        // The grid's bind-completed event is re-raised as this page's Completed,
                        // which the owner listens to.
                        gridView.Completed += new BindCompleted(GridViewBindTableCompleted);
                        this.Controls.Add(gridView);
                    }
                    #endregion

                    //特征集的相关属性
                    #region tabletype is chart


                    //公共属性
                    if (this.UserControl != null) 
                    {
                        this.Controls.Add(this.UserControl);
                    }

                    // Content height leaves 10 pixels plus the filter bar height. Example: a
                    // 300-high page with a 25-high bar gives 265.
                    if (control != null)
                    {
                        control.Dock = DockStyle.Fill;
                        control.Width = this.Width;

                        if (this.UserControl != null)
                        {
                            control.Height = this.Height - 10 - this.UserControl.Height;
                        }
                        else
                        {
                            control.Height = this.Height - 10;
                        }



                        // This block only runs when a MAC chart already exists on the page, since
                        // CHART configurations returned above; that chart then takes the new
                        // settings and becomes the content control.
                        if (EMChartControl2 != null)
                        {
                            EMChartControl2.SuspendLayout();
                            EMChartControl2.ShowSideBar = value.ShowSideBar;
                            EMChartControl2.ChartStyle = value.ChartStyle;
                            EMChartControl2.ShowSimpleCombox = value.ShowSimpleCombox;
                            EMChartControl2.RecSourceType = value.RecSourceType;
                            EMChartControl2.DataSourceAdaptor = value.dataSourceAdaptor;
                            EMChartControl2.ShowTitle = value.ShowTitle;
                            EMChartControl2.ShowSideTitle = value.ShowSideTitle;
                            EMChartControl2.Angle = value.Angle;
                            EMChartControl2.FormatString = value.FormatString;
                            EMChartControl2.IsGroup = value.IsGroup;
                            EMChartControl2.IsReplace = value.IsReplace;
                            EMChartControl2.IsResponseFilter = value.IsResponseFilter;
                            EMChartControl2.IsResponseNative = value.NativeRespond;
                            EMChartControl2.ShowDateControl = value.ShowDateControl;
                            EMChartControl2.BlnShowCanSelectedChartType = value.BlnShowCanSelectedChartType;
                            EMChartControl2.DatePart = value.DatePart;
                            EMChartControl2.GridSpacing = value.GridSpacing;
                            EMChartControl2.BlnAtuoRange = value.BlnAtuoRange;
                            EMChartControl2.BlnAtuoRight = value.BlnAtuoRight;
                            EMChartControl2.BlnMultyCheck = value.BlnMultyCheck;
                            EMChartControl2.BlnRowToColumn = value.BlnRowToColumn;
                            EMChartControl2.StrExpressionOfCaption = value.StrExpressionOfCaption;
                            EMChartControl2.LegendPosition = value.LegendPosition;
                            EMChartControl2.BlnGrouByRowToColumn = value.BlnGrouByRowToColumn;

                            control = EMChartControl2;
                            EMChartControl2.ResumeLayout(false);
                            if (Form != null)
                            {
                                EMChartControl2.MainForm = Form;
                            }
                        }
                        else if (EMChartControl1 != null)
                        {
                            if (Form != null)
                            {
                                EMChartControl1.MainForm = Form;
                            }
                        }
                    }




                    #endregion

                    ResumeLayout(false);
                    if (value.TabType != TABTYPE.CHART)
                    {
                        DataState = 1;
                    }
                }
            }

            /// <summary>
            /// 初始化图表控件
            /// </summary>
            public void InitMACChartControl()
            {
                // Target of the InitTabTabGrid delegate when a page must build its chart on the UI
                // thread.
                InitMACChartControl(true);
            }

            /// <summary>
            /// 初始化图表控件
            /// </summary>
            /// <param name="chache">是否初始化缓存控件(只有初始化了缓存控件，才能查取到历史数据缓存信息，主要是用来填充控件属性的，设置为false主要是用于加载其他数据使用)</param>
            public void InitMACChartControl(bool chache)
            {
                // Builds or refreshes the chart of a chart page; other pages return. On MAC every
                // call reuses or creates the MAC chart, clears its checked items and series, and
                // reapplies all settings and the sequence number before Restore. Off MAC the chart
                // and filter bar are created only on the first call.
                if (TabGrid == null)
                {
                    return;
                }

                if (TabGrid.TabType != TABTYPE.CHART)
                {
                    return;
                }


                // The shared lock lets only one page build or refresh a chart at a time among
                // pages using the same CommonContant.
                lock (CommonContant.LockMacChartControl)
                {
                    if (CommonService.TypeName == CommonService.SpeicalType.MAC)
                    {
                        if (EMChartControl2 == null)
                        {
                            EMChartControl2 = new MACChartControl();
                        }

                        EMChartControl2.MainForm = Form;
                        // Clearing the multi-check list and series first means the settings and
                        // Restore start from an empty chart on each call.
                        EMChartControl2.CheckedListBox_MultyNorm.Items.Clear();

                        if (EMChartControl2.ChartControl1.SeriesInfos != null)
                        {
                            EMChartControl2.ChartControl1.SeriesInfos.Clear();
                        }

                        EMChartControl2.SuspendLayout();
                        EMChartControl2.ShowSideBar = TabGrid.ShowSideBar;
                        EMChartControl2.ChartStyle = TabGrid.ChartStyle;
                        EMChartControl2.ShowSimpleCombox = TabGrid.ShowSimpleCombox;
                        EMChartControl2.RecSourceType = TabGrid.RecSourceType;
                        EMChartControl2.DataSourceAdaptor = TabGrid.dataSourceAdaptor;
                        EMChartControl2.ShowTitle = TabGrid.ShowTitle;
                        EMChartControl2.ShowSideTitle = TabGrid.ShowSideTitle;
                        EMChartControl2.Angle = TabGrid.Angle;
                        EMChartControl2.FormatString = TabGrid.FormatString;
                        EMChartControl2.IsGroup = TabGrid.IsGroup;
                        EMChartControl2.IsReplace = TabGrid.IsReplace;
                        EMChartControl2.IsResponseFilter = TabGrid.IsResponseFilter;
                        EMChartControl2.IsResponseNative = TabGrid.NativeRespond;
                        EMChartControl2.ReportDataType = TabGrid.ReportDataType;
                        EMChartControl2.ShowDateControl = TabGrid.ShowDateControl;
                        EMChartControl2.BlnShowCanSelectedChartType = TabGrid.BlnShowCanSelectedChartType;
                        EMChartControl2.DatePart = TabGrid.DatePart;
                        EMChartControl2.GridSpacing = TabGrid.GridSpacing;
                        EMChartControl2.BlnAtuoRange = TabGrid.BlnAtuoRange;
                        EMChartControl2.BlnAtuoRight = TabGrid.BlnAtuoRight;
                        EMChartControl2.BlnMultyCheck = TabGrid.BlnMultyCheck;
                        EMChartControl2.BlnRowToColumn = TabGrid.BlnRowToColumn;
                        EMChartControl2.StrExpressionOfCaption = TabGrid.StrExpressionOfCaption;
                        EMChartControl2.LegendPosition = TabGrid.LegendPosition;
                        EMChartControl2.BlnGrouByRowToColumn = TabGrid.BlnGrouByRowToColumn;

                        control = EMChartControl2;
                        EMChartControl2.Location = new Point(0, 0);
                        // Docking to None and back to Fill makes the layout engine refit the chart
                        // to the page.
                        EMChartControl2.Dock = DockStyle.None;
                        EMChartControl2.Dock = DockStyle.Fill;
                        EMChartControl2.SquenceNumber = SquenceNumber;
                        EMChartControl2.BlnAtuoLine = TabGrid.BlnAtuoLine;
                        EMChartControl2.Restore();//恢复相关选项信息
                        EMChartControl2.ResumeLayout(false);

                    }
                    else if (EMChartControl1 == null && CommonService.TypeName != CommonService.SpeicalType.MAC)
                    {
                        //有自定界面
                        if (TabGrid.FilterMode != null && TabGrid.FilterMode.Length > 0)
                        {
                            UserControl = new IUserControl();

                            UserControl.MainForm = Form;
                            UserControl.BindControls = TabGrid.FilterMode;

                            UserControl.InitFilterControls();
                            UserControl.InitComboxData();
                        }
                        // The non-MAC chart takes some settings the MAC chart does not (auto hide,
                        // data count, destination, sum, other caption, dynamic loading) and lacks
                        // ReportDataType, BlnAtuoRight and BlnAtuoLine.
                        EMChartControl1 = new EMChartControl();

                        EMChartControl1.SuspendLayout();

                        EMChartControl1.ShowSideBar = TabGrid.ShowSideBar;
                        EMChartControl1.ChartStyle = TabGrid.ChartStyle;
                        EMChartControl1.ShowSimpleCombox = TabGrid.ShowSimpleCombox;
                        EMChartControl1.RecSourceType = TabGrid.RecSourceType;
                        EMChartControl1.DataSourceAdaptor = TabGrid.dataSourceAdaptor;
                        EMChartControl1.ShowTitle = TabGrid.ShowTitle;
                        EMChartControl1.ShowSideTitle = TabGrid.ShowSideTitle;
                        EMChartControl1.Angle = TabGrid.Angle;
                        EMChartControl1.FormatString = TabGrid.FormatString;
                        EMChartControl1.IsGroup = TabGrid.IsGroup;
                        EMChartControl1.IsReplace = TabGrid.IsReplace;
                        EMChartControl1.IsResponseFilter = TabGrid.IsResponseFilter;
                        EMChartControl1.IsResponseNative = TabGrid.NativeRespond;
                        EMChartControl1.ShowDateControl = TabGrid.ShowDateControl;
                        EMChartControl1.BlnShowCanSelectedChartType = TabGrid.BlnShowCanSelectedChartType;
                        EMChartControl1.DatePart = TabGrid.DatePart;
                        EMChartControl1.GridSpacing = TabGrid.GridSpacing;
                        EMChartControl1.BlnAtuoRange = TabGrid.BlnAtuoRange;
                        EMChartControl1.BlnMultyCheck = TabGrid.BlnMultyCheck;
                        EMChartControl1.BlnRowToColumn = TabGrid.BlnRowToColumn;
                        EMChartControl1.StrExpressionOfCaption = TabGrid.StrExpressionOfCaption;
                        EMChartControl1.LegendPosition = TabGrid.LegendPosition;
                        EMChartControl1.BlnGrouByRowToColumn = TabGrid.BlnGrouByRowToColumn;
                               
                        EMChartControl1.MainForm = Form;
                        EMChartControl1.BlnAtuoHide = TabGrid.BlnAtuoHide;
                        EMChartControl1.DataCount = TabGrid.DataCount;
                        EMChartControl1.BlnDest = TabGrid.BlnDest;
                        EMChartControl1.BlnSum = TabGrid.BlnSum;
                        EMChartControl1.OtherCaption = TabGrid.OtherCaption;
                        EMChartControl1.BlnDynamic = TabGrid.BlnDynamic;//大类统计客户要动态加载,MAC上不用动态加载
                        EMChartControl1.ResumeLayout(false);
                        control = EMChartControl1;
                        // With a filter bar, the chart is added here and placed below the 25-high
                        // bar, and the bar is added after it. Without one, adding the chart to the
                        // page is left to the caller, as InitCommon and the owner's selection
                        // handler do.
                        if (UserControl != null)
                        {
                            UserControl.Location = new Point(0, 0);
                            UserControl.Size = new Size(Width, 25);
                            UserControl.Dock = DockStyle.Top;
                            Controls.Add(control);

                            control.Location = new Point(0, 25);
                        }
                        else
                        {
                            control.Location = new Point(0, 0);
                        }
                        control.Dock = DockStyle.Fill;

                        if (UserControl != null && control != null)
                        {
                            control.Dock = DockStyle.Fill;
                            control.Width = this.Width;
                            if (UserControl != null)
                            {
                                control.Height = this.Height - 10 - this.UserControl.Height;
                            }
                            else
                            {
                                control.Height = this.Height - 10;
                            }
                            this.Controls.Add(this.UserControl);
                            if (EMChartControl1 != null)
                            {
                                if (Form != null)
                                {
                                    EMChartControl1.MainForm = Form;
                                }
                            }
                        }
                        ResumeLayout(false);
                    }

                }
            }

            /// <summary>
            /// 属性保证只能接收一个MainForm属性
            /// </summary>
            public IForm Form
            {
                get
                {
                    return _form;
                }
                set
                {
                    // Also updates an existing grid's MainForm, but not the filter bar's.
                    _form = value;
                    if (gridView != null)
                    {
                        gridView.MainForm = value;
                    }
                    if (value != null)
                    {
                        // Copying CommonContant here gives the page the lock object
                        // InitMACChartControl needs.
                        CommonContant = value.CommonContant;
                    }
                }
            }

            /// <summary>
            /// Held by the owner around each page's deliver-or-hold step in ReceiveFilter and
            /// ReceiveNative.
            /// </summary>
            public object lockObj = new object();

            public object ObjLock = new object();

            /// <summary>
            /// 操作数据表格
            /// </summary>
            /// <param name="sender">来源对象</param>
            /// <param name="source">数据表格</param>
            /// <param name="sourcename">数据源名称</param>
            /// <param name="statictcsname">统计项目名称</param>
            /// <param name="isgroup">是否是分组数据</param>
            /// <returns></returns>
            private DataTable GridViewBindTableCompleted(object sender, DataTable source, string sourcename, string statictcsname, bool isgroup, bool issend)
            {
                // Re-raises the grid's completion with this page as sender; whatever table the
                // handlers return is discarded and null is returned.
                if (Completed != null)
                {
                    Completed(this, source, sourcename, statictcsname, isgroup, issend);
                }
                return null;
            }        

            public object ReceiveFilter(object obj)
            {
                return ReceiveFilter(obj, false);
            }

            /// <summary>
            /// 事件接收过滤条件,通知子控件
            /// </summary>
            /// <param name="obj">过滤条件对象</param>
            /// <param name="isFirst">是否是第一次接收</param>
            /// <returns></returns>
            public object ReceiveFilter(object obj, bool isFirst)
            {
                // Pages configured not to respond to filters ignore them entirely, including the
                // chart build below.
                if (!TabGrid.FilterRespond)
                {
                    return null;
                }

                // On MAC a chart page may get a filter before it was ever shown, so the chart is
                // built first on the UI thread, waiting for the handle as the owner does. For
                // non-chart pages InitMACChartControl returns at once.
                if (CommonService.TypeName == CommonService.SpeicalType.MAC && EMChartControl2 == null)
                {
                    if (InvokeRequired)
                    {
                        while (true)
                        {
                            if (IsHandleCreated && !IsDisposed)
                            {
                                InitTabTabGrid d = InitMACChartControl;
                                Invoke(d);
                                break;
                            }
                            if (IsDisposed)
                            {
                                break;
                            }
                            CommonService.Log("线程休眠10MS再刷新UI");
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        InitMACChartControl();
                    }
                }

                //根据是否具有页面过滤控件进行创建类与赋值
                List<FilterMode> filterMode = obj as List<FilterMode>;
                // Grid without a filter bar: every filter is cloned and retargeted before it
                // reaches the grid. A ComboxItem tag with SubStatistics1 is cloned with
                // TabPageStatistics set to it; one with SourceColumnName is cloned with Key set to
                // it. Example: tag Key K, SourceColumnName C gives a clone with Key C. Cloning
                // leaves the caller's objects, which every page receives, unchanged.
                if (gridView != null && UserControl == null)
                {
                    List<FilterMode> lsFilterModes = new List<FilterMode>();
                    if (filterMode != null)
                    {
                        foreach (FilterMode filter in filterMode)
                        {
                            FilterMode cloneObj = (FilterMode)filter.Clone();

                            if (cloneObj.Tag != null && cloneObj.Tag is ComboxItem)
                            {
                                ComboxItem comboxItem = cloneObj.Tag as ComboxItem;
                                if (!string.IsNullOrEmpty(comboxItem.SubStatistics1))
                                {
                                    comboxItem = comboxItem.Clone() as ComboxItem;
                                    if (comboxItem != null)
                                    {
                                        comboxItem.TabPageStatistics = comboxItem.SubStatistics1;
                                        cloneObj.Tag = comboxItem;
                                    }
                                }
                                if (comboxItem != null && !string.IsNullOrEmpty(comboxItem.SourceColumnName))
                                {
                                    comboxItem = comboxItem.Clone() as ComboxItem;
                                    if (comboxItem != null)
                                    {
                                        comboxItem.Key = comboxItem.SourceColumnName;
                                        cloneObj.Tag = comboxItem;
                                    }

                                }
                            }

                            lsFilterModes.Add(cloneObj);
                        }
                    }
                    return gridView.ReceiveFilter(lsFilterModes, false);
                }
                //有自定义控件
                else if (UserControl != null)
                {
                    // With a filter bar, the bar's own parameters are read; one configured data
                    // source name uses the overload that also takes the incoming filters and the
                    // owner.
                    List<FilterMode> parameters = null;
                    if (TabGrid.dataSourceAdaptor != null && TabGrid.dataSourceAdaptor.DataSourceName == "MSPE_SCJYZJQST")
                    {
                        parameters = UserControl.GetParameters(filterMode, this.SCGridTabControl);
                    }
                    else
                    {
                        parameters = UserControl.GetParameters();
                    }
                    if (gridView != null)
                    {
                        List<FilterMode> lsFilterModes = new List<FilterMode>();
                        // The incoming filters come first, then the bar's parameters, all cloned
                        // and retargeted as above. If obj is not a FilterMode list the grid gets
                        // an empty list.
                        if (filterMode != null)
                        {
                            List<FilterMode> sourceModes = new List<FilterMode>(filterMode);
                            if (parameters != null)
                            {
                                sourceModes.AddRange(parameters);
                            }
                            foreach (FilterMode filter in sourceModes)
                            {
                                FilterMode cloneObj = (FilterMode)filter.Clone();

                                if (cloneObj.Tag != null && cloneObj.Tag is ComboxItem)
                                {
                                    ComboxItem comboxItem = cloneObj.Tag as ComboxItem;
                                    if (!string.IsNullOrEmpty(comboxItem.SubStatistics1))
                                    {
                                        comboxItem = comboxItem.Clone() as ComboxItem;
                                        if (comboxItem != null)
                                        {
                                            comboxItem.TabPageStatistics = comboxItem.SubStatistics1;
                                            cloneObj.Tag = comboxItem;
                                        }
                                    }
                                    if (comboxItem != null && !string.IsNullOrEmpty(comboxItem.SourceColumnName))
                                    {
                                        comboxItem = comboxItem.Clone() as ComboxItem;
                                        if (comboxItem != null)
                                        {
                                            comboxItem.Key = comboxItem.SourceColumnName;
                                            cloneObj.Tag = comboxItem;
                                        }
                                    }
                                }

                                lsFilterModes.Add(cloneObj);
                            }
                        }

                        return gridView.ReceiveFilter(lsFilterModes, false);
                    }
                    else
                    {
                        // Chart with a filter bar: the bar's parameters go to FilterModes and the
                        // raw obj to ReceiveFilter.
                        if (EMChartControl1 != null)
                        {
                            EMChartControl1.FilterModes = parameters;
                            EMChartControl1.ReceiveFilter(obj, false);
                        }
                        else if (EMChartControl2 != null)
                        {
                            EMChartControl2.FilterModes = parameters;
                            EMChartControl2.ReceiveFilter(obj, false);
                        }
                    }



                }
                else
                {
                    // No grid and no bar: the raw filter goes to whichever chart exists. A
                    // two-grid page has neither chart, so it passes through here and is served
                    // below.
                    if (EMChartControl1 != null)
                    {
                        EMChartControl1.ReceiveFilter(obj, false);
                    }
                    else if (EMChartControl2 != null)
                    {
                        EMChartControl2.ReceiveFilter(obj, false);
                    }
                }

                //双表格
                if (TabGrid.TabType == TABTYPE.TWOGRIDBOND)
                {
                    // Two-grid pages pass the raw filter on to their SCTwoGridSControl.
                    SCTwoGridSControl control1 = control as SCTwoGridSControl;
                    if (control1 != null)
                    {
                        control1.ReceiveFilter(obj, false);
                    }
                }

                return null;
            }

            /// <summary>
            /// 响应过滤事件(页面联动)
            /// </summary>
            /// <param name="sender">来源对象</param>
            /// <param name="obj">数据行</param>
            /// <param name="code">加载代码</param>
            public object ReceiveNative(object sender, object obj, List<FilterMode> code)
            {
                // Builds a missing MAC chart first, as ReceiveFilter does, but without checking
                // FilterRespond.
                if (CommonService.TypeName == CommonService.SpeicalType.MAC && EMChartControl2 == null)
                {
                    if (InvokeRequired)
                    {
                        while (true)
                        {
                            if (IsHandleCreated && !IsDisposed)
                            {
                                InitTabTabGrid d = InitMACChartControl;
                                Invoke(d);
                                break;
                            }
                            if (IsDisposed)
                            {
                                break;
                            }
                            CommonService.Log("线程休眠10MS再刷新UI");
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        InitMACChartControl();
                    }
                }
                // A non-DataRow[] argument makes dataRows null. A null or empty array is treated
                // like a missing first row.
                DataRow[] dataRows = obj as DataRow[];
                //所有宏观窗体扩展（整个选项卡）都没有回传--所有宏观窗口展示的选项卡一样
                if (!TabGrid.NativeRespond && !string.IsNullOrEmpty(TabGrid.ShowTabValue))
                {
                    //获取主教表(基准表)的数据是否和需要显示选项卡的数据对应
                    if (dataRows != null && dataRows.Length > 0 && dataRows[0] != null && !string.IsNullOrEmpty(TabGrid.ShowTabKey))
                    {
                        //包含条件,且基准表的值与显示条件的值不匹配
                        if (dataRows[0].Table.Columns.Contains(TabGrid.ShowTabKey) && dataRows[0][TabGrid.ShowTabKey].ToString() != TabGrid.ShowTabValue)
                        {
                            // Pages that do not respond to native rows but have a ShowTabValue
                            // only decide their visibility. Example: ShowTabKey Type, ShowTabValue
                            // 1 and a first row whose Type is 2 marks a visible page to hide. A
                            // matching value, or a row without that column, changes nothing; no
                            // rows at all mark a hidden page to show. The rows are never passed
                            // on.
                            RefreshTabpage(base.Visible, false);
                            return null;
                        }
                        return null;
                    }
                    RefreshTabpage(!base.Visible, true);
                    return null;
                }

                // Responding pages with a ShowTabValue: a mismatching first row marks the page to
                // hide and stops here; any other non-null rows mark it to show and are then
                // forwarded.
                if (dataRows != null && !string.IsNullOrEmpty(TabGrid.ShowTabValue))
                {
                    if (dataRows.Length > 0 && dataRows[0] != null && !string.IsNullOrEmpty(TabGrid.ShowTabKey))
                    {
                        if (dataRows[0].Table.Columns.Contains(TabGrid.ShowTabKey) && dataRows[0][TabGrid.ShowTabKey].ToString() != TabGrid.ShowTabValue)
                        {
                            RefreshTabpage(base.Visible, false);
                            return null;
                        }
                    }
                    RefreshTabpage(!base.Visible, true);

                }

                //如果有自定义布局空间
                if (UserControl != null)
                {
                    // A filter bar's parameters replace the code argument.
                    code = UserControl.GetParameters();
                }

                // The grid gets the rows as DataRow[] (null if obj was something else); a chart
                // gets the raw obj, with code as its FilterModes.
                if (gridView != null)
                {
                    gridView.ReceiveNative(sender, dataRows, code);

                    return null;
                }
                else if (EMChartControl1 != null)
                {
                    EMChartControl1.FilterModes = code;
                    EMChartControl1.ReceiveNative(sender, obj, code);
                }
                else if (EMChartControl2 != null)
                {
                    EMChartControl2.FilterModes = code;
                    EMChartControl2.ReceiveNative(sender, obj, code);
                }
                return null;

            }

            /// <summary>
            /// option窗体界面联动刷新
            /// </summary>
            /// <param name="condition">控制条件</param>
            /// <param name="value">值</param>
            private void RefreshTabpage(bool condition, bool value)
            {
                // The caller's condition already says whether a change is needed, such as Visible
                // for a hide request; only then is the flag set.
                if (condition)
                {
                    RefreshTabpageForVisible(value);
                }
            }

            /// <summary>
            /// option窗体界面联动刷新
            /// </summary>
            /// <param name="value">值</param>
            public void RefreshTabpageForVisible(bool value)
            {
                // Only a real difference sets the flag. It is not cleared here; the owner's
                // RefreshTabPage clears it after flipping Visible.
                if (base.Visible != value) 
                {
                    BlnChangeVisible = true;
                }
            }

            /// <summary>
            /// 通知表格对象
            /// </summary>
            /// <param name="objTable">通知对象</param>
            public void RecFilterTable(object objTable)
            {
                // Builds a missing MAC chart, then passes the table to the chart; grid and
                // two-grid pages do nothing with it.
                if (CommonService.TypeName == CommonService.SpeicalType.MAC && EMChartControl2 == null)
                {
                    if (InvokeRequired)
                    {
                        while (true)
                        {
                            if (IsHandleCreated && !IsDisposed)
                            {
                                InitTabTabGrid d = InitMACChartControl;
                                Invoke(d);
                                break;
                            }
                            if (IsDisposed)
                            {
                                break;
                            }
                            CommonService.Log("线程休眠10MS再刷新UI");
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                    else
                    {
                        InitMACChartControl();
                    }
                }
                if (EMChartControl1 != null)
                {
                    EMChartControl1.RecFilterTable(objTable);
                }
                else if (EMChartControl2 != null)
                {
                    EMChartControl2.RecFilterTable(objTable);
                }
            }

            /// <summary>
            /// 接受过滤条件，控制选项卡的显示和隐藏
            /// </summary>
            /// <param name="obj">过滤条件对象</param>
            public void RecTabPageFilter(object obj)
            {//obj为基准表，option窗表界面选项卡显隐控制，（需要显示的选项卡）
                // Goes through the two-argument overload, which tests the content control again,
                // with no source name.
                IRecTabPageTable iRecTabPageTable = control as IRecTabPageTable;
                if (iRecTabPageTable != null)
                {
                    RecTabPageFilter(obj, null);
                }
            }

            /// <summary>
            /// 接受过滤条件，控制选项卡的显示和隐藏
            /// </summary>
            /// <param name="obj">过滤条件对象</param>
            ///  <param name="sourcename">基准表名称</param> 
            public void RecTabPageFilter(object obj, string sourcename)
            {
                // Only a content control that implements IRecTabPageTable gets the table.
                IRecTabPageTable iRecTabPageTable = control as IRecTabPageTable;
                if (iRecTabPageTable != null)
                {
                    iRecTabPageTable.RecTabPageFilter(obj, sourcename);
                }
            }

            /// <summary>
            /// 此方法绑定统计数据
            /// </summary>
            /// <param name="dataTable">数据源,统计信息对象</param>
            /// <param name="sourcenname">统计数据源名称</param>
            /// <param name="staticticsname">统计项名称信息</param>
            /// <param name="isgroup">是否是分组数据</param>
            public void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup)
            {
                // Only a content control that implements IRecStaticticsParams gets the statistics.
                IRecStaticticsParams iRecStaticticsParams = control as IRecStaticticsParams;
                if (iRecStaticticsParams != null)
                {
                    iRecStaticticsParams.RecStatictics(dataTable, sourcenname, staticticsname, isgroup);
                }
            }

            public void RecRowToColFilterTable(DataTable dt, SpecialEntity.Entity.GridColumn[] columns)
            {
                // Only the non-MAC chart takes row-to-column tables; other content ignores them.
                if (EMChartControl1 != null)
                {
                    EMChartControl1.RecRowToColFilterTable(dt, columns);
                }
            }

            /// <summary>
            /// 重置方法
            /// </summary>
            public void Reset()
            {
                // Returns the page to its deferred, unbuilt state: DataState 0 makes the owner
                // hold the next message, and BlnInitComp false makes the next selection build the
                // chart again. The MAC chart's own Reset runs too.
                squenceNumber = 0;
                BlnChangeVisible = false;
                BlnInitComp = false;
                DataState = 0;
                if (CommonService.TypeName == CommonService.SpeicalType.MAC && EMChartControl2 != null)
                {
                    EMChartControl2.Reset();
                }
            }
        }
    }
}
