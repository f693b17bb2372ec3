/*
 * Hosts a two-page tab control, a tree of candidate indicators and a tree of saved schemes, and
 * re-raises events from those inner controls as its own public events. Construction only builds
 * the layout. Once the window handle exists, DelayLoad is queued onto the message loop to finish
 * placing the scheme tree and to subscribe to the shared user-data sync object. When that object
 * reports the matching response, LoadTemplates is queued back onto the UI thread, reads the
 * templates for the category chosen by ModType and binds them to the scheme tree. InitIndexTree
 * must be called separately to fill the indicator tree, and Dispose removes the sync subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxreBex.Utils.Delegate;
using QuateMex.Control;
using DraviNix;
using QuateMex.Entity;
using IxreBex.Utils;
using LanraVel;
using IxreBex.Domain;
using QuateMex.Util;
using TorroVan.Event;

namespace IxreBex.SecuFilter.Uctrol
{
    public partial class ucIndexesTabPage : XtraUserControl
    {
        #region 委托定义
        /// <summary>
        /// Backing fields for the custom events below; each stays null until a handler is added,
        /// and every private forwarding method checks for null before invoking.
        /// </summary>
        private TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle _selectedNodeMouseDoubleClickHandler = null;

        //我的指标指标的批量修改参数，设置事件
        private SelectedIndexesItemHandler _multipleAddModifyParameters = null;

        //批量指标事件
        private SelectedIndexesItemHandler _multipleIndexHandler = null;

        //我的方案双击事件
        private ProgramNodeDoubleHandler _pargromNodeMouseDoubleClickHandler = null;

        //设置我的方案事件
        private EventHandler _myIndexesSetupEventHandler = null;

        //我的方案节点删除事件
        private EventHandler _pargromDaleteClickHandler = null;

        //我的方案节点修改方案名事件
        private EventHandler _pargromModifyNameHandler = null;

        //设置自定义指标事件
        private EventHandler _customIndexesSetupEventHandler = null;

        //自定义指标双击事件
        private CsmIndexesDoubleClickHandler _csmIndexesDoubleClickHandler = null;
        #endregion

        #region 属性定义
        /// <summary>
        /// Module type that LoadTemplates passes to GetIndexType; it is separate from the "modType"
        /// entry in IndexUrlParameters, which only InitIndexTree reads.
        /// </summary>
        private string modType;

        /// <summary>
        /// URL参数值
        /// </summary>
        private Hashtable _indexUrlParameters = new Hashtable();
        /// <summary>
        /// URL参数值
        /// </summary>
        public Hashtable IndexUrlParameters
        {
            get { return _indexUrlParameters; }
            // The setter accepts null; InitIndexTree treats a null table like an empty one and
            // falls back to all categories.
            set { _indexUrlParameters = value; }
        }

        public string ModType
        {
            get { return modType; }
            set { modType = value; }
        }
        #endregion

        public ucIndexesTabPage()
        {
            try
            {
                InitializeComponent();
                // Work that needs the handle is deferred to the HandleCreated handler, because
                // BeginInvoke throws while the control has no handle.
                this.HandleCreated += new EventHandler(ucIndexesTabPage_HandleCreated);
            }
            catch (Exception)
            {
                throw;
            }
        }
        void ucIndexesTabPage_HandleCreated(object sender, EventArgs e)
        {
            // BeginInvoke posts DelayLoad to the message loop, so it runs after handle creation
            // has finished rather than inside it; the cast gives the method group the concrete
            // delegate type BeginInvoke needs.
            BeginInvoke((DelayLoadHandle)DelayLoad);
        }

        private void DelayLoad()
        {
            // tvPargrom is created by InitializeComponent but only added to its page here; layout
            // is suspended so location, size and docking are applied in one pass.
            this.pageMyProgram.SuspendLayout();
            this.tvPargrom.Location = new System.Drawing.Point(0, 0);
            this.tvPargrom.Size = new System.Drawing.Size(321, 333);
            this.tvPargrom.PargromDeleteClick += new EventHandler(tvPargrom_PargromDeleteClick);
            this.tvPargrom.PargromModifyNameClick += new EventHandler(tvPargrom_PargromModifyNameClick);
            this.tvPargrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvPargrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pageMyProgram.Controls.Add(tvPargrom);
            this.pageMyProgram.ResumeLayout(false);

            // This subscription is what lets DisplayReceivedMessage reload the schemes; Dispose
            // removes the same handler.
            ClientUserDataSync sync = DraviNix.ClientCallBack.GetInstance().UserDataSync;
            sync.UserDataSyncCompleted += new ClientUserDataSync.UserDataSyncCompletedHandler(DisplayReceivedMessage);
        }

        /// <summary>
        /// Called by the sync object, possibly off the UI thread; only the response equal to
        /// "IxreBexService" triggers a reload.
        /// </summary>
        private void DisplayReceivedMessage(string response)
        {
            if (response == "IxreBexService")
            {
                RefreshTemplate f = new RefreshTemplate(LoadTemplates);
                // Without a handle the reload is dropped, not queued, so a notification that
                // arrives before the handle exists or after it is destroyed has no effect.
                if (IsHandleCreated)
                {
                    BeginInvoke(f);
                }
            }
        }

        /// <summary>
        /// Exists only to give DelayLoad a delegate type for BeginInvoke.
        /// </summary>
        delegate void DelayLoadHandle();
        /// <summary>
        /// Delegate type that DisplayReceivedMessage wraps LoadTemplates in before marshalling it
        /// onto the UI thread.
        /// </summary>
        public delegate void RefreshTemplate();

        /// <summary>
        /// Maps ModType to a category (for example "fund" gives FUND, while null or an unknown
        /// value gives All), turns each non-null template into a ProgramObj with Id as its code and
        /// CaseName as its name, and binds the list to the scheme tree. If FilesHelper returns null
        /// the tree keeps its current contents; an empty list is still bound, which empties the
        /// tree.
        /// </summary>
        public void LoadTemplates()
        {
            List<CaseDefineObj> caseDefineList = FilesHelper.GetAllTemplatesByModule(GetIndexType(modType));
            List<ProgramObj> proList = new List<ProgramObj>();
            if (caseDefineList != null)
            {
                ProgramObj cP = null;
                foreach (CaseDefineObj o in caseDefineList)
                {
                    if (o != null)
                    {
                        cP = new ProgramObj();
                        cP.ProgramCode = o.Id;
                        cP.ProgramName = o.CaseName;
                        proList.Add(cP);
                    }
                }
                this.ProgramList = proList;
            }
        }

        public ucUserPargrom TvPargrom
        {
            get
            {
                return tvPargrom;
            }
        }

        /// <summary>
        /// 设置标签页的焦点
        /// </summary>
        /// <param name="tpname"></param>
        public void SetTabPageAction(string tpname)
        {
            // Matching is by exact, case-sensitive Name, and the designer code names only
            // pageMyProgram ("xtpMyProgram"). With no match the selection stays as it was; if
            // several pages match, the last one wins.
            foreach (CyriTo.EMTabPage page in this.tabControl.TabPages)
            {
                if (page.Name.Equals(tpname))
                {
                    this.tabControl.SelectedTabPage = page;
                }
            }
        }

        #region 已选指标事件
        /// <summary>
        /// Passes sender and args through unchanged to subscribers of MultipleIndexHandler.
        /// </summary>
        private void tvSelectedIndexes_MultipleIndexHandler(object sender, MultipleIndexEventArgs args)
        {
            if (_multipleIndexHandler != null)
            {
                _multipleIndexHandler(sender, args);
            }
        }
        #endregion

        #region 已加载和即将登陆的事件
        public void DataSourceBinding()
        {
        }
        #endregion

        #region 属性
        [System.ComponentModel.Category("显示")]
        [System.ComponentModel.Description("是否显示我的方案")]
        public bool ShowXtpMyProgram
        {
            get
            {
                // Visibility means membership in TabPages. Hiding only removes the page from the
                // control, so the field still holds it and Dispose still disposes it.
                return this.tabControl.TabPages.Contains(this.pageMyProgram);
            }
            set
            {
                // Both branches check membership first, so setting the same value twice leaves the
                // tab list unchanged, and showing appends the page at the end.
                if (!value)
                {
                    if (this.tabControl.TabPages.Contains(this.pageMyProgram))
                    {
                        this.tabControl.TabPages.Remove(this.pageMyProgram);
                    }
                }
                else
                {
                    if (!this.tabControl.TabPages.Contains(this.pageMyProgram))
                    {
                        this.tabControl.TabPages.Add(this.pageMyProgram);
                    }
                }
            }
        }

        [System.ComponentModel.Category("显示")]
        [System.ComponentModel.Description("是否显示自定义指标")]
        public bool ShowXtpCustomIndexesPage
        {
            get
            {
                return this.tabControl.TabPages.Contains(this.pageObject);
            }
            set
            {
                if (!value)
                {
                    if (this.tabControl.TabPages.Contains(this.pageObject))
                    {
                        this.tabControl.TabPages.Remove(this.pageObject);
                    }
                }
                else
                {
                    // The custom page is inserted before My Program: if My Program is shown, it is
                    // removed, the new page is appended, and My Program is appended again. With
                    // all three pages shown, the order is indicator, custom, My Program.
                    if (!this.tabControl.TabPages.Contains(this.pageObject))
                    {
                        bool hasMyProgram = this.tabControl.TabPages.Contains(this.pageMyProgram);
                        if (hasMyProgram)
                        {
                            this.tabControl.TabPages.Remove(this.pageMyProgram);
                        }
                        this.tabControl.TabPages.Add(this.pageObject);
                        if (hasMyProgram)
                        {
                            this.tabControl.TabPages.Add(this.pageMyProgram);
                        }
                    }
                }
            }
        }
        #endregion

        public List<ProgramObj> ProgramList
        {
            set
            {
                // A null list is ignored and the tree keeps what it shows. There is no getter, so
                // the bound list cannot be read back through this property.
                if (value != null)
                {
                    this.tvPargrom.BindProgramTreeList(value);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string SelectedProgarmName
        {
            get
            {
                return string.Empty;
            }
        }
        #region 事件
        /// <summary>
        /// 我的指标双击事件
        /// </summary>
        [System.ComponentModel.Description("我的指标双击时发生"), System.ComponentModel.Category("自定义事件")]
        public event TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle SelectedNodeMouseDoubleClick
        {
            add
            {
                // Delegate.Combine and Remove with an as-cast behave like the += and -= used by
                // the other events; removing a handler that was never added leaves the field
                // unchanged.
                _selectedNodeMouseDoubleClickHandler = Delegate.Combine(_selectedNodeMouseDoubleClickHandler, value) as TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle;
            }
            remove
            {
                _selectedNodeMouseDoubleClickHandler = Delegate.Remove(_selectedNodeMouseDoubleClickHandler, value) as TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle;
            }
        }

        /// <summary>
        /// 指标的批量修改参数，设置事件
        /// </summary>
        [System.ComponentModel.Description("添加批量修改参数"), System.ComponentModel.Category("自定义事件")]
        public event SelectedIndexesItemHandler MultipleAddModifyParameters
        {
            add
            {
                _multipleAddModifyParameters += value;
            }
            remove
            {
                _multipleAddModifyParameters -= value;
            }
        }

        /// <summary>
        /// 批量指标的双击事件
        /// </summary>
        [System.ComponentModel.Description("多指标选择事件"), System.ComponentModel.Category("自定义事件")]
        public event SelectedIndexesItemHandler MultipleIndexHandler
        {
            add
            {
                _multipleIndexHandler += value;
            }
            remove
            {
                _multipleIndexHandler -= value;
            }
        }

        /// <summary>
        /// 方案树节点的双击事件
        /// </summary>
        [System.ComponentModel.Description("双击方案时发生"), System.ComponentModel.Category("自定义事件")]
        public event ProgramNodeDoubleHandler PargromNodeMouseDoubleClick
        {
            add
            {
                _pargromNodeMouseDoubleClickHandler += value;
            }
            remove
            {
                _pargromNodeMouseDoubleClickHandler -= value;
            }
        }

        /// <summary>
        /// 设置我的指标事件
        /// </summary>
        [System.ComponentModel.Description("设置我的指标事件"), System.ComponentModel.Category("自定义事件")]
        public event EventHandler MyIndexesSetupClick
        {
            add
            {
                _myIndexesSetupEventHandler += value;
            }
            remove
            {
                _myIndexesSetupEventHandler -= value;
            }
        }

        /// <summary>
        /// 我的方案节点删除事件
        /// </summary>
        [System.ComponentModel.Description("删除选中的方案"), System.ComponentModel.Category("自定义事件")]
        public event EventHandler PargromDeleteClick
        {
            add
            {
                _pargromDaleteClickHandler += value;
            }
            remove
            {
                _pargromDaleteClickHandler -= value;
            }
        }

        /// <summary>
        /// 我的方案节点修改方案名事件
        /// </summary>
        [System.ComponentModel.Category("自定义事件"), System.ComponentModel.Description("修改方案名称")]
        public event EventHandler PargromModifyNameClick
        {
            add
            {
                _pargromModifyNameHandler += value;
            }
            remove
            {
                _pargromModifyNameHandler -= value;
            }
        }

        /// <summary>
        /// 设置自定义指标事件
        /// </summary>
        [System.ComponentModel.Category("自定义事件"), System.ComponentModel.Description("设置自定义指标事件")]
        public event EventHandler CustomIndexesSetupClick
        {
            add
            {
                _customIndexesSetupEventHandler += value;
            }
            remove
            {
                _customIndexesSetupEventHandler -= value;
            }
        }

        /// <summary>
        /// 自定义指标双击事件
        /// </summary>
        [System.ComponentModel.Category("自定义事件"), System.ComponentModel.Description("自定义指标双击事件")]
        public event CsmIndexesDoubleClickHandler CsmIndexesDoubleClickEvent
        {
            add
            {
                _csmIndexesDoubleClickHandler += value;
            }
            remove
            {
                _csmIndexesDoubleClickHandler -= value;
            }
        }
        #endregion

        /// <summary>
        /// Subscribers receive the scheme tree's own sender, not this control.
        /// </summary>
        private void tvPargrom_PargromDeleteClick(object sender, EventArgs e)
        {
            if (_pargromDaleteClickHandler != null)
            {
                _pargromDaleteClickHandler(sender, e);
            }
        }

        private void xtcIndex_TabPageSelectionChanged(CyriTo.EMTabPageChangedEventArgs e)
        {
            // The page is matched by the Name "xtpMyProgram" set in the designer code, so renaming
            // that page stops the rebinding. The scheme tree rebinds its data every time that tab
            // becomes selected.
            if (e.TabPage.Name == "xtpMyProgram")
            {
                this.tvPargrom.SetDataSourceBinding();
            }
        }

        private void tvSelectedIndexes_MyIndexesSetupClick(object sender, EventArgs e)
        {
            if (_myIndexesSetupEventHandler != null)
            {
                _myIndexesSetupEventHandler(sender, e);
            }
        }

        private void tvPargrom_PargromNodeMouseDoubleClick(string programCode)
        {
            if (_pargromNodeMouseDoubleClickHandler != null)
            {
                _pargromNodeMouseDoubleClickHandler(programCode);
            }
        }

        private void tvPargrom_PargromModifyNameClick(object sender, EventArgs e)
        {
            if (_pargromModifyNameHandler != null)
            {
                _pargromModifyNameHandler(sender, e);
            }
        }

        private void idtCsmIndexes_CSMIndexMouseDoubleEvent(CsmIndexObj csmIndexObj)
        {
            if (_csmIndexesDoubleClickHandler != null)
            {
                _csmIndexesDoubleClickHandler(csmIndexObj);
            }
        }

        private void tvSelectedIndexes_MultipleAddModifyParameters(object sender, MultipleIndexEventArgs args)
        {
            if (_multipleAddModifyParameters != null)
            {
                _multipleAddModifyParameters(sender, args);
            }
        }

        #region 待选指标
        /// <summary>
        /// Fills the indicator tree for one category and starts forwarding its double-clicks to
        /// SelectedNodeMouseDoubleClick. A non-empty IndexUrlParameters must hold a "modType" key,
        /// whose string picks the category; a null or empty table binds All. The local modType
        /// shadows the field and leaves ModType untouched. Each call adds another subscription, so
        /// after two calls one double-click raises the event twice.
        /// </summary>
        public void InitIndexTree()
        {
            IndicatorTreeList.ShowMyIndicator = true;
            if (IndexUrlParameters != null && IndexUrlParameters.Count > 0)
            {
                string modType = IndexUrlParameters["modType"].ToString();
                IndicatorTreeList.BindToTreeList(GetIndexType(modType));
            }
            else
            {
                IndicatorTreeList.BindToTreeList(GetIndexType(string.Empty));
            }
            IndicatorTreeList.OnTreeListDoubleClick += new TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle(indexTreeList1_OnTreeListDoubleClick);
        }

        private void indexTreeList1_OnTreeListDoubleClick(object sender, MouseEventArgs e, LanraVel.BindingType rows)
        {
            if (_selectedNodeMouseDoubleClickHandler != null)
            {
                _selectedNodeMouseDoubleClickHandler(sender, e, rows);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match: "stock", "bond" and "fund" map to their categories, while
        /// "Stock", an empty string or null all fall through to All.
        /// </summary>
        public EnumIndicatorCategory GetIndexType(string modType)
        {
            switch (modType)
            {
                case "stock":
                    return EnumIndicatorCategory.STOCK;
                case "bond":
                    return EnumIndicatorCategory.BOND;
                case "fund":
                    return EnumIndicatorCategory.FUND;
            }
            return EnumIndicatorCategory.All;
        }
        #endregion

        /// <summary>
        /// Child disposal and sync unsubscription run inside a try whose failures are only logged,
        /// so components and base.Dispose still run. Removing a freshly built delegate works
        /// because delegates with the same target and method compare equal, and it stops the shared
        /// sync object from holding a reference to this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (tabControl != null) tabControl.Dispose();
                if (pageIndicator != null) pageIndicator.Dispose();
                if (pageObject != null) pageObject.Dispose();
                if (pageMyProgram != null) pageMyProgram.Dispose();
                if (tvPargrom != null) tvPargrom.Dispose();
                if (IndicatorTreeList != null) IndicatorTreeList.Dispose();
                ClientUserDataSync sync = DraviNix.ClientCallBack.GetInstance().UserDataSync;
                sync.UserDataSyncCompleted -= new ClientUserDataSync.UserDataSyncCompletedHandler(DisplayReceivedMessage);
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：条件选股dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Client);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
