/*
 * A WinForms tree control that shows block categories from IBlockService in a DevExpress TreeList.
 * Each BindSysTreeList or BindUserTreeList overload does the same steps in order: clear the data
 * source, re-initialise properties and events, set the fixed key, parent and display field names,
 * and build one hidden column per BindingType property. It then loads a List<BindingType>
 * synchronously and hands it to BindSysTree, and records the call in lastM and eb1, ebs or eb2 so
 * that UIService_BlockTreeIsChange can replay it. UpdateMyBolckTree instead loads asynchronously:
 * it saves expand and focus state, tags a GUID in _dicGuidType, and lets RefreshBlockTree rebind
 * and restore that state. Check-box changes cascade through the tree and are mirrored into
 * publish-code caches. Clicks, Enter and selection are turned into element queries whose results
 * reach subscribers through the private delegate fields behind the public events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using TorroVan.Comm;
using TorroVan.Data;
using TorroVan.Utils;
using LanraVel;
using static TorroVan.Event.TreeListCustomEvent;

namespace TorroVan.BlockTreeList
{
    /// <summary>
    /// 板块树列表控件【该控件只能在SM1客户端中使用】
    /// </summary>
    public class BlockTreeList : TreeListBase
    {
        /// <summary>
        /// 最近一次用户的操作
        /// </summary>
        private string lastM = string.Empty;

        /// <summary>
        /// Category from the last single-category BindSysTreeList call; UIService_BlockTreeIsChange
        /// replays BindSysTreeList(eb1) when lastM is "BindSysTreeList1".
        /// </summary>
        private BlockTreeListCategory eb1;//BindSysTreeList(oCategory)
        /// <summary>
        /// Categories from the last params BindSysTreeList call; replayed as BindSysTreeList(ebs)
        /// when lastM is "BindSysTreeList2". The old-type overload stores the caller's own array,
        /// so later writes to that array change what a replay binds.
        /// </summary>
        private BlockTreeListCategory[] ebs;//BindSysTreeList(params oCategorys)
        /// <summary>
        /// Category from the last BindUserTreeList call; replayed as BindUserTreeList(eb2) when
        /// lastM is "BindUserTreeList".
        /// </summary>
        private BlockTreeListCategory eb2;//BindUserTreeList(oCategory)
        /// <summary>
        /// 是否显示当前登录用户的自定义树
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool EmOnlyShowUserBlock = false;


        /// <summary>
        /// 是否显示用户板块树根节点
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool EmShowUserBlockRoot;

        /// <summary>
        /// 是否只显示系统板块树
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool EmOnlyShowSysBlock;

        /// <summary>
        /// 当前点击的节点
        /// </summary>
        public TreeListNode CurrentClickNode;

        /// <summary>
        /// 树刷新标识
        /// </summary>
        private bool _isNeedRefresh = false;
        /// <summary>
        /// Plain wrapper over _isNeedRefresh. Setting it has no side effect in this class and does
        /// not start a reload by itself.
        /// </summary>
        public bool IsNeedRefresh
        {
            get { return _isNeedRefresh; }
            set { _isNeedRefresh = value; }
        }

        /// <summary>
        /// 一级节点展开，其余折叠
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool EmOneLevelNodeCollapse;//一级节点展开，其余折叠

        /// <summary>
        /// 第一个节点展开
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool EmFirstNodeCollapse;//第一个节点展开

        /// <summary>
        /// Serialises replacement of _lstBlockInfo and the rebind that follows, shared by every
        /// bind overload, UpdateMyBolckTree, RefreshBlockTree and LoadBlockTreeData. Dispose sets
        /// it to null, so none of those methods may run after disposal.
        /// </summary>
        private object objLock = new object();
        /// <summary>
        /// Guards writes to _isReloadBlockTree, the flag that the two UIService_ handlers poll for
        /// and then reset.
        /// </summary>
        private object objLockFlg = new object();
        /// <summary>
        /// 树控件是否刷新
        /// </summary>
        private bool _isRefresh = false;
        /// <summary>
        /// Inside this class only UIService_AllBlockTreeIsChange writes _isRefresh, and it only
        /// sets it to true. Resetting it is left to whoever uses this setter.
        /// </summary>
        public bool IsRefresh
        {
            get { return _isRefresh; }
            set { _isRefresh = value; }
        }

        /// <summary>
        /// 注册表分析的url数据集
        /// </summary>
        [System.ComponentModel.Bindable(false)]
        private Hashtable _analysisUrlParameters = null;
        /// <summary>
        /// Exposed as-is with no copying; Dispose clears the table and drops the reference.
        /// </summary>
        public Hashtable AnalysisUrlParameters
        {
            get { return _analysisUrlParameters; }
            set { _analysisUrlParameters = value; }
        }

        /// <summary>
        /// 标识给某一服务操作后，板块树是否能被刷新
        /// </summary>
        private bool _isReloadBlockTree;

        /// <summary>
        /// 板块树列表控件数据源集合
        /// </summary>
        private List<BindingType> _lstBlockInfo = null;
        /// <summary>
        /// After a bind this is the same list object the grid uses as DataSource. Each rebind nulls
        /// its entries and clears it before replacing it, so a caller holding an old reference
        /// finds it empty.
        /// </summary>
        public List<BindingType> LstBlockInfo
        {
            get { return _lstBlockInfo; }
            set { _lstBlockInfo = value; }
        }

        /// <summary>
        /// 选中板块树节点
        /// 用于指标QueryRow查询条件板块或者板块属性列表中多选操作使用
        /// </summary>
        private System.Data.DataTable _treeListDataCollection;
        /// <summary>
        /// Filled by the click query in GetSelectBlockData or by GetBlockElementsCallBack. It is
        /// reset to null before each query, so it stays null when a query fails or returns
        /// something that is not a DataTable. Dispose disposes this table.
        /// </summary>
        public System.Data.DataTable TreeListDataCollection
        {
            get { return _treeListDataCollection; }
            set { _treeListDataCollection = value; }
        }

        /// <summary>
        /// 选中节点板块ID【新增、删除、修改用于刷新上级板块树节点】
        /// </summary>
        private string _selectSectorID = "";
        /// <summary>
        /// Holds the ID of the row most recently clicked, or selected through TreeListItemSelected.
        /// It is set before the element query runs, so it changes even when that query fails.
        /// </summary>
        public string SelectSectorID
        {
            get { return _selectSectorID; }
            set { _selectSectorID = value; }
        }

        /// <summary>
        /// 板块服务
        /// </summary>
        private IBlockService _blockService = ServiceHelper.GetService<IBlockService>();

        /// <summary>
        /// 树节点上次选择节点id值
        /// </summary>
        private string _focusedNodeId = "";

        /// <summary>
        /// 板块分类
        /// </summary>
        private List<BlockTreeListCategory> _lstEBlockCategorys = new List<BlockTreeListCategory>();

        /// <summary>
        /// 板块树当前所有节点是否展开或合拢状态集合
        /// </summary>
        private IDictionary<string, bool> _dicNodeExpandStaus = new Dictionary<string, bool>();

        /// <summary>
        /// 箭头调用更新树
        /// </summary>
        private IDictionary<string, string> _dicGuidType = new Dictionary<string, string>();

        /// <summary>
        /// Lock object taken by DoWorkEventUpdateCheckNodes. Being public, outside code can share
        /// it to serialise with that handler.
        /// </summary>
        public Object Obj = new Object();

        /// <summary>
        /// Disposed in Dispose only when disposing is true and it is non-null. InitializeComponent
        /// below never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="BlockTreeList"/> class.
        /// </summary>
        public BlockTreeList()
        {
            // InitializeComponent already sets the border style of treeList. C# runs the base
            // constructor before this body, so treeList must exist by then.
            InitializeComponent();
            //多线程相关代码
            Control.CheckForIllegalCrossThreadCalls = false;

            lastM = string.Empty;// 最近一次用户的操作

            // Registers this instance with BlockTreeControlList. Dispose calls
            // RemoveControlToList, so only disposed controls leave that list.
            BlockTreeControlList.AddedControlToList(this);
        }

        /// <summary>
        /// Only defers to the base. Every bind overload calls it after InitProperty and InitEvents.
        /// </summary>
        public override void InitControl()
        {
            base.InitControl();
        }

        #region【私有变量】
        /// <summary>
        /// 树节点双击
        /// </summary>
        private TreeListDoubleClickEventHandle _treelistDoubleClick;

        /// <summary>
        /// 树列表右键菜单事件
        /// </summary>
        private TreeListMouseUpEventHandle _treelistMouseUp = null;

        /// <summary>
        /// 按下键盘上对应按键事件
        /// </summary>
        private TreeListKeyDownEventHandle _treelistKeyDown = null;

        /// <summary>
        /// 树列表单击
        /// </summary>
        private TreeListOnceClickEventHandle _treelistOnceClick = null;

        /// <summary>
        /// 节点选中改变事件
        /// </summary>
        private TreeAfterCheckNode _afterCheckNode = null;

        /// <summary>
        /// 板块TreelistNode选择获取的内容数据
        /// </summary>
        private TorroVan.Event.TreeListCustomEvent.GetBlockElementsHandle _getBlockElements = null;

        /// <summary>
        /// 【filterForm1_OnFilterItemSelected】做为过滤条件选择
        /// </summary>
        private TreeListFilterAfterSelectItemEventHandle _onTreeListFilterAfterSelectItem = null;

        #endregion 【私有变量】

        #region【事件注册】

        /// <summary>
        /// 树节点双击
        /// </summary>
        public event TreeListDoubleClickEventHandle OnTreeListDoubleClick
        {
            // In each of the seven events in this region, add and remove change a private delegate
            // field under lock(this). The raising code reads the fields directly and, except in
            // GetSelectBlockData, checks them for null first.
            add
            {
                lock (this)
                {
                    this._treelistDoubleClick += value;
                }
            }

            remove
            {
                lock (this)
                {
                    this._treelistDoubleClick -= value;
                }
            }
        }

        /// <summary>
        /// 树列表右键弹出菜单事件
        /// </summary>
        public event TreeListMouseUpEventHandle OnTreeListMouseUp
        {
            // Raised by treeList_MouseUp with the original sender and arguments; nothing else is
            // passed along.
            add
            {
                lock (this)
                {
                    this._treelistMouseUp += value;
                }
            }

            remove
            {
                lock (this)
                {
                    this._treelistMouseUp -= value;
                }
            }
        }

        /// <summary>
        /// 按下键盘上对应按键事件
        /// </summary>
        public event TreeListKeyDownEventHandle OnTreeListKeyDown
        {
            // Raised only for the Enter key, after TreeListItemSelected has started the element
            // query for the focused node.
            add
            {
                lock (this)
                {
                    this._treelistKeyDown += value;
                }
            }

            remove
            {
                lock (this)
                {
                    this._treelistKeyDown -= value;
                }
            }
        }

        /// <summary>
        /// 树列表单击
        /// </summary>
        public event TreeListOnceClickEventHandle OnTreeListOnceClick
        {
            // Raised from GetSelectBlockData with mouseType "one", after the elements have been
            // fetched. That happens only for a left or middle click on a cell whose row has
            // Category "0".
            add
            {
                lock (this)
                {
                    this._treelistOnceClick += value;
                }
            }

            remove
            {
                lock (this)
                {
                    this._treelistOnceClick -= value;
                }
            }
        }

        /// <summary>
        /// 树节点选择之后改变事件
        /// </summary>
        public event TreeAfterCheckNode OnTreeAfterCheckNode
        {
            // Raised with three nulls after a check-box cascade in SetTreeListAfterCheckNodeState,
            // and with the row of CurrentClickNode in DoWorkEventUpdateCheckNodes.
            add { lock (this) { this._afterCheckNode += value; } }
            remove { lock (this) { this._afterCheckNode -= value; } }
        }

        /// <summary>
        /// 板块TreelistNode选择获取的内容数据
        /// </summary>
        public event TorroVan.Event.TreeListCustomEvent.GetBlockElementsHandle OnGetBlockElements
        {
            // Receives the block code (SectorCategoryCode, PublishCode or "") and the raw result
            // object from GetBlockElementsCallBack.
            add { lock (this) { this._getBlockElements += value; } }
            remove { lock (this) { this._getBlockElements -= value; } }
        }

        /// <summary>
        /// 【filterForm1_OnFilterItemSelected】做为过滤条件选择
        /// </summary>
        public event TreeListFilterAfterSelectItemEventHandle OnTreeListItemSelected
        {
            // Raised by TreeListItemAfterSelected with the matching row, or with null when no row
            // matches.
            add { lock (this) { this._onTreeListFilterAfterSelectItem += value; } }
            remove { lock (this) { this._onTreeListFilterAfterSelectItem -= value; } }
        }
        #endregion【事件注册】

        #region【控件的一些基本方法以及属性数据集合方法】

        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitEvents()
        {
            // Every bind overload reaches this method, so ReleaseEvents runs before
            // base.InitEvents on each rebind.
            ReleaseEvents();
            base.InitEvents();
        }

        /// <summary>
        /// 控件刷新
        /// </summary>
        public void UpdateMyBolckTree()
        {
            // A no-op until a bind overload has filled _lstEBlockCategorys, because the reload
            // parameters come from that list.
            if (_lstEBlockCategorys == null || _lstEBlockCategorys.Count == 0)
            {
                return;
            }

            // The previous snapshot is dropped and a fresh one taken, so RefreshBlockTree restores
            // the expand and focus state from just before this reload.
            _dicNodeExpandStaus.Clear();
            _focusedNodeId = "";
            GetAllNodesExpandStatus();

            lock (objLock)
            {
                if (_lstBlockInfo != null)
                {
                    _lstBlockInfo.Clear();
                }
                // The GUID is tagged "UpdateMyBolckTree" in _dicGuidType. The service passes it
                // back to RefreshBlockTree, which uses the tag to pick the follow-up step; this is
                // the only place the dictionary gets entries.
                string guid = GUIDHelper.Instance.GetGuid().ToString();
                if (!_dicGuidType.ContainsKey(guid))
                {
                    _dicGuidType.Add(guid, "UpdateMyBolckTree");
                }
                //显示用户自定义树
                if (EmOnlyShowUserBlock && !EmOnlyShowSysBlock)
                {

                    // The user-only list is used only when EmOnlyShowUserBlock is true and
                    // EmOnlyShowSysBlock is false. For example, both flags true falls to the else
                    // branch and passes false for the user blocks.
                    _blockService.LoadUserListToTreeList(guid, RefreshBlockTree);
                }
                else
                {
                    // Asynchronous full load. The second argument, !EmOnlyShowSysBlock, asks for
                    // user blocks as well, and EmShowUserBlockRoot is passed through;
                    // RefreshBlockTree receives the result.
                    _blockService.LoadAllBlockTreeData(guid, !EmOnlyShowSysBlock, _lstEBlockCategorys, EmShowUserBlockRoot, RefreshBlockTree);
                }
            }
        }

        /// <summary>
        /// 刷新板块树
        /// </summary>
        /// <param name="objBlockTree"></param>
        /// <param name="guid"></param>
        void RefreshBlockTree(object objBlockTree, string guid)
        {
            string strType = "";
            // The tag is looked up and removed, so each registered GUID drives at most one rebind.
            // A callback with an unknown or already consumed GUID leaves strType empty and returns
            // without touching the tree.
            if (_dicGuidType.ContainsKey(guid))
            {
                strType = _dicGuidType[guid];
                _dicGuidType.Remove(guid);
            }
            if ("" == strType)
            {
                return;
            }

            lock (objLock)
            {
                int i = 0;
                // The old list may still be the grid's DataSource. Its entries are nulled and it
                // is cleared before the new list replaces it, and BindSysTree then rebinds
                // straight away.
                if (_lstBlockInfo != null)
                {
                    for (i = 0; i < _lstBlockInfo.Count; i++)
                    {
                        _lstBlockInfo[i] = null;
                    }
                    _lstBlockInfo.Clear();
                }
                // The cast uses as, so a result that is not a List<BindingType> leaves
                // _lstBlockInfo null, and BindSysTree binds null, giving an empty tree.
                _lstBlockInfo = objBlockTree as List<BindingType>;

                BindSysTree(_lstBlockInfo);
                // Each tag sets lastM, which UIService_BlockTreeIsChange reads to decide which
                // bind to replay.
                switch (strType)
                {
                    //BindBlockTree
                    case "UpdateMyBolckTree":
                        // Restores the expand and focus state captured in UpdateMyBolckTree. It
                        // must run after BindSysTree, which collapses everything and focuses the
                        // first root. The snapshot is then dropped.
                        SetAllNodesExpandStatus();
                        _dicNodeExpandStaus.Clear();
                        break;
                    case "BindSysTreeList1":
                        lastM = "BindSysTreeList1";
                        break;
                    case "BindSysTreeList2":
                        lastM = "BindSysTreeList2";
                        break;
                    case "BindUserTreeList":
                        lastM = "BindUserTreeList";
                        // For the user tree the first root is treated as selected, which starts an
                        // element query for it when its Category is "0".
                        if (treeList.Nodes.Count > 0)
                        {
                            TreeListItemSelected(treeList, treeList.Nodes[0]);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 板块树列表绑定
        /// </summary>
        public int BlockTreeListBind()
        {
            // Returns 0 without touching the grid when any of the four field names is empty,
            // returns 0 on any exception, and returns 1 after a full rebuild.
            if (EmKeyFieldName == "")
                return 0;
            if (EmDataMember == "")
                return 0;
            if (EmParentFieldName == "")
                return 0;
            if (EmKeyFieldCategory == "")
                return 0;
            // BeginUpdate is paired with EndUpdate in finally, so the grid resumes painting even
            // when column setup throws and the method returns 0.
            try
            {
                treeList.BeginUpdate();
                treeList.DataSource = null;
                treeList.Nodes.Clear();
                treeList.Columns.Clear();

                #region 绑定列头
                // One column per public BindingType property, each named and captioned after the
                // property and hidden. The unbound type comes from SwitchDataColumnType on the
                // property type's full name.
                Type t = typeof(BindingType);
                PropertyInfo[] pfiArray = t.GetProperties();
                TreeListColumn dataColumn = null;
                foreach (PropertyInfo pfi in pfiArray)
                {
                    string strTypeName = pfi.PropertyType.FullName;
                    dataColumn = treeList.Columns.Add();
                    dataColumn.Name = pfi.Name;
                    dataColumn.FieldName = pfi.Name;
                    dataColumn.Caption = pfi.Name;
                    dataColumn.UnboundType = SwitchDataColumnType(strTypeName);
                    dataColumn.Visible = false;
                }
                #endregion

                // Only the display column becomes visible. If no property is named EmDataMember,
                // this indexer throws and the method returns 0.
                treeList.Columns[EmDataMember].Visible = true;

                // Key and parent field names are set after the columns exist, and they must name
                // BindingType properties for the hierarchy to build.
                treeList.KeyFieldName = EmKeyFieldName;                 //KeyFieldName设置关健Key
                treeList.ParentFieldName = EmParentFieldName;           //ParentFieldName                
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                // 与开头的BeginUpdate配对，否则树不再重绘
                treeList.EndUpdate();
            }
            return 1;
        }

        /// <summary>
        /// 获取当前所有节点展开状态
        /// </summary>
        public void GetAllNodesExpandStatus()
        {
            // Records node.Expanded for every node, keyed by the string form of its "ID" value;
            // the first entry wins if an ID repeats. An exception, for example from a null ID, is
            // swallowed and leaves a partial snapshot.
            if (treeList == null || treeList.Nodes == null || treeList.Nodes.Count == 0)
            {
                return;
            }

            try
            {
                foreach (TreeListNode node in treeList.Nodes)
                {
                    string id = node.GetValue("ID").ToString();

                    if (!_dicNodeExpandStaus.ContainsKey(id))
                    {
                        _dicNodeExpandStaus.Add(id, node.Expanded);
                    }

                    // The recursion is depth-first, so children are recorded right after their
                    // parent.
                    GetNodeExpandStatus(node);
                }

                // The focused node's ID is saved so SetAllNodesExpandStatus and
                // SetNodeExpandStatus can focus the same node again after a rebind.
                TreeListNode focusedNode = treeList.FocusedNode;
                if (focusedNode != null)
                {
                    _focusedNodeId = focusedNode.GetValue("ID").ToString();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 递归获取当前节点子节点展开状态
        /// </summary>
        /// <param name="parentNode"></param>
        private void GetNodeExpandStatus(TreeListNode parentNode)
        {
            try
            {
                string id = "";

                // Same recording as the top level, for one subtree. Its own catch stops only the
                // current subtree, so sibling branches at higher levels are still recorded.
                foreach (TreeListNode node in parentNode.Nodes)
                {
                    id = node.GetValue("ID").ToString();

                    if (!_dicNodeExpandStaus.ContainsKey(id))
                    {
                        _dicNodeExpandStaus.Add(id, node.Expanded);
                    }

                    GetNodeExpandStatus(node);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置所有节点展开状态
        /// </summary>
        public void SetAllNodesExpandStatus()
        {
            // Restores each node's expand state by ID. Nodes missing from the snapshot are
            // collapsed: a block added since the snapshot appears closed.
            if (treeList == null || treeList.Nodes == null || treeList.Nodes.Count == 0)
            {
                return;
            }

            try
            {
                string id = "";

                foreach (TreeListNode node in treeList.Nodes)
                {
                    id = node.GetValue("ID").ToString();

                    if (_dicNodeExpandStaus.ContainsKey(id))
                    {
                        node.Expanded = _dicNodeExpandStaus[id];
                    }
                    else
                    {
                        node.Expanded = false;
                    }

                    // When the saved focused ID matches, the node is focused and scrolled into
                    // view; the match is made while walking the whole tree, not looked up
                    // directly.
                    if (!String.IsNullOrEmpty(_focusedNodeId) && id == _focusedNodeId)
                    {
                        treeList.SetFocusedNode(node);
                        treeList.MakeNodeVisible(node);
                    }

                    // Children are restored after the parent's own state is set.
                    SetNodeExpandStatus(node);//设置当前子节点的展开折叠状态
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 递归设置当前节点子节点展开状态
        /// </summary>
        /// <param name="parentNode"></param>
        private void SetNodeExpandStatus(TreeListNode parentNode)
        {
            // Same rules as SetAllNodesExpandStatus for one subtree. Here errors are logged, while
            // the top-level method discards them.
            try
            {
                string id = "";

                foreach (TreeListNode node in parentNode.Nodes)
                {
                    id = node.GetValue("ID").ToString();

                    if (_dicNodeExpandStaus.ContainsKey(id))
                    {
                        node.Expanded = _dicNodeExpandStaus[id];
                    }
                    else
                    {
                        node.Expanded = false;
                    }

                    if (!String.IsNullOrEmpty(_focusedNodeId) && id == _focusedNodeId)
                    {
                        treeList.SetFocusedNode(node);
                        treeList.MakeNodeVisible(node);
                    }

                    SetNodeExpandStatus(node);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 分析板块树列表绑定
        /// </summary>
        private void AnalysisTreeListBind()
        {
            // Performs the column rebuild of BlockTreeListBind without BeginUpdate, EndUpdate or a
            // DataSource reset, and logs errors instead of returning a code. The bind overloads
            // clear DataSource before calling it.
            if (EmKeyFieldName == "")
                return;
            if (EmDataMember == "")
                return;
            if (EmParentFieldName == "")
                return;
            if (EmKeyFieldCategory == "")
                return;
            try
            {
                // An empty field name returns before these clears, so the grid keeps its old
                // columns in that case.
                treeList.Nodes.Clear();
                treeList.Columns.Clear();

                #region 绑定列头
                Type t = typeof(BindingType);
                PropertyInfo[] pfiArray = t.GetProperties();
                TreeListColumn dataColumn = null;
                foreach (PropertyInfo pfi in pfiArray)
                {
                    string strTypeName = pfi.PropertyType.FullName;
                    dataColumn = treeList.Columns.Add();
                    dataColumn.Name = pfi.Name;
                    dataColumn.FieldName = pfi.Name;
                    dataColumn.Caption = pfi.Name;
                    dataColumn.UnboundType = SwitchDataColumnType(strTypeName);
                    dataColumn.Visible = false;
                }
                #endregion

                treeList.Columns[EmDataMember].Visible = true;

                treeList.KeyFieldName = EmKeyFieldName;                 //KeyFieldName设置关健Key
                treeList.ParentFieldName = EmParentFieldName;           //ParentFieldName                
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 绑定系统板块树 新板块类型
        /// </summary>
        /// <param name="oCategory"></param>
        /// <param name="isShowCheckedBox"></param>
        public void BindSysTreeList(EBlockCategory oCategory, bool isShowCheckedBox)
        {
            // The check-box flag must be set before the shared overload runs, because that
            // overload re-initialises the control.
            this.EmIsShowCheckedBox = isShowCheckedBox;
            this.BindSysTreeList(Utility.ConvertBlockTreeListCategory(oCategory));
        }

        /// <summary>
        /// 绑定系统板块树 旧板块类型
        /// </summary>
        /// <param name="oCategory"></param>
        /// <param name="isShowCheckedBox"></param>
        public void BindSysTreeList(BlockTreeListCategory oCategory, bool isShowCheckedBox)
        {
            // Same as the EBlockCategory variant, but without converting the category.
            this.EmIsShowCheckedBox = isShowCheckedBox;
            this.BindSysTreeList(oCategory);
        }

        /// <summary>
        /// 绑定系统板块树 新板块类型
        /// </summary>
        /// <param name="oCategory"></param>
        public void BindSysTreeList(EBlockCategory oCategory)
        {
            try
            {
                // DataSource is cleared first so the column rebuild in AnalysisTreeListBind works
                // on an unbound grid.
                treeList.DataSource = null;
                #region 初始化相关属性事件方法
                // Properties, events and control settings are re-initialised on every bind, in
                // this order.
                InitProperty();
                InitEvents();
                InitControl();
                #endregion

                #region 初始化属性
                // Fixed field names. AnalysisTreeListBind names its columns after BindingType
                // properties, so "Name" must exist there or the rebuild fails.
                EmKeyFieldName = "ID";
                EmDataMember = "Name";
                EmColumnCaption = "多选树";
                EmParentFieldName = "ParentID";
                EmKeyFieldCategory = "Category";
                #endregion

                // AnalysisTreeListBind relies on the field names set just above.
                AnalysisTreeListBind();
                InitFilterData();

                // The single category replaces any earlier selection. UpdateMyBolckTree later
                // reloads with this same list.
                _lstEBlockCategorys.Clear();
                _lstEBlockCategorys.Add(Utility.ConvertBlockTreeListCategory(oCategory));

                // The same old-list cleanup as RefreshBlockTree, done under objLock so it cannot
                // interleave with an asynchronous rebind.
                lock (objLock)
                {
                    int i = 0;
                    if (_lstBlockInfo != null)
                    {
                        for (i = 0; i < _lstBlockInfo.Count; i++)
                        {
                            _lstBlockInfo[i] = null;
                        }
                        _lstBlockInfo.Clear();
                    }

                    string strBlock = GUIDHelper.Instance.GetGuid().ToString();
                    // A synchronous load. The GUID is never registered in _dicGuidType, and the
                    // returned list is bound directly.
                    _lstBlockInfo = _blockService.SynLoadAllBlockTreeData(strBlock, !EmOnlyShowSysBlock, _lstEBlockCategorys, EmShowUserBlockRoot);
                    BindSysTree(_lstBlockInfo);
                    // eb1 is assigned after this block and only if nothing threw, so a failed bind
                    // leaves the previous eb1 for a later replay.
                    lastM = "BindSysTreeList1";
                }

                //记录最近一次操作
                eb1 = Utility.ConvertBlockTreeListCategory(oCategory);
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 绑定系统板块树 旧板块类型
        /// </summary>
        /// <param name="oCategory"></param>
        public void BindSysTreeList(BlockTreeListCategory oCategory)
        {
            // Same steps as the EBlockCategory overload, but the category is used as given without
            // conversion.
            try
            {
                treeList.DataSource = null;
                #region 初始化相关属性事件方法
                InitProperty();
                InitEvents();
                InitControl();
                #endregion

                #region 初始化属性
                EmKeyFieldName = "ID";
                EmDataMember = "Name";
                EmColumnCaption = "多选树";
                EmParentFieldName = "ParentID";
                EmKeyFieldCategory = "Category";
                #endregion

                AnalysisTreeListBind();
                InitFilterData();

                _lstEBlockCategorys.Clear();
                _lstEBlockCategorys.Add(oCategory);

                lock (objLock)
                {
                    int i = 0;
                    if (_lstBlockInfo != null)
                    {
                        for (i = 0; i < _lstBlockInfo.Count; i++)
                        {
                            _lstBlockInfo[i] = null;
                        }
                        _lstBlockInfo.Clear();
                    }

                    string strBlock = GUIDHelper.Instance.GetGuid().ToString();
                    _lstBlockInfo = _blockService.SynLoadAllBlockTreeData(strBlock, !EmOnlyShowSysBlock, _lstEBlockCategorys, EmShowUserBlockRoot);
                    BindSysTree(_lstBlockInfo);
                    lastM = "BindSysTreeList1";
                }

                //记录最近一次操作
                eb1 = oCategory;
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 绑定系统板块树 新板块类型
        /// </summary>
        /// <param name="oCategorys"></param>
        public void BindSysTreeList(params EBlockCategory[] oCategorys)
        {
            try
            {
                treeList.DataSource = null;
                #region 初始化相关属性事件方法
                InitProperty();
                InitEvents();
                InitControl();
                #endregion

                #region 初始化属性
                EmKeyFieldName = "ID";
                EmDataMember = "Name";
                EmColumnCaption = "多选树";
                EmParentFieldName = "ParentID";
                EmKeyFieldCategory = "Category";
                #endregion

                AnalysisTreeListBind();
                InitFilterData();

                _lstEBlockCategorys.Clear();
                // The converted categories are also copied into a separate array, which becomes
                // ebs. An empty call leaves both empty, and the service is asked for no
                // categories.
                BlockTreeListCategory[] bCategorys = new BlockTreeListCategory[oCategorys.Length];
                int jsa = 0;
                foreach (EBlockCategory ec in oCategorys)
                {
                    _lstEBlockCategorys.Add(Utility.ConvertBlockTreeListCategory(ec));
                    bCategorys[jsa++] = Utility.ConvertBlockTreeListCategory(ec);
                }
                lock (objLock)
                {
                    int i = 0;
                    if (_lstBlockInfo != null)
                    {
                        for (i = 0; i < _lstBlockInfo.Count; i++)
                        {
                            _lstBlockInfo[i] = null;
                        }
                        _lstBlockInfo.Clear();
                    }

                    string guid = GUIDHelper.Instance.GetGuid().ToString();
                    _lstBlockInfo = _blockService.SynLoadAllBlockTreeData(guid, !EmOnlyShowSysBlock, _lstEBlockCategorys, EmShowUserBlockRoot);
                    BindSysTree(_lstBlockInfo);
                    lastM = "BindSysTreeList2";
                    // Stored inside the lock together with lastM, so a replay sees a matching
                    // pair.
                    ebs = bCategorys;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 绑定系统板块树 旧板块类型
        /// </summary>
        /// <param name="oCategorys"></param>
        public void BindSysTreeList(params BlockTreeListCategory[] oCategorys)
        {
            try
            {
                treeList.DataSource = null;
                #region 初始化相关属性事件方法
                InitProperty();
                InitEvents();
                InitControl();
                #endregion

                #region 初始化属性
                EmKeyFieldName = "ID";
                EmDataMember = "Name";
                EmColumnCaption = "多选树";
                EmParentFieldName = "ParentID";
                EmKeyFieldCategory = "Category";
                #endregion

                AnalysisTreeListBind();
                InitFilterData();

                _lstEBlockCategorys.Clear();
                // The categories are used as given, without conversion.
                foreach (BlockTreeListCategory ec in oCategorys)
                {
                    _lstEBlockCategorys.Add(ec);
                }
                lock (objLock)
                {
                    int i = 0;
                    if (_lstBlockInfo != null)
                    {
                        for (i = 0; i < _lstBlockInfo.Count; i++)
                        {
                            _lstBlockInfo[i] = null;
                        }
                        _lstBlockInfo.Clear();
                    }

                    string guid = GUIDHelper.Instance.GetGuid().ToString();
                    _lstBlockInfo = _blockService.SynLoadAllBlockTreeData(guid, !EmOnlyShowSysBlock, _lstEBlockCategorys, EmShowUserBlockRoot);
                    BindSysTree(_lstBlockInfo);
                    lastM = "BindSysTreeList2";
                    // The caller's array is stored by reference.
                    ebs = oCategorys;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 绑定我的板块树 新板块类型
        /// </summary>
        /// <param name="oCategory"></param>
        public void BindUserTreeList(EBlockCategory oCategory)
        {
            try
            {
                treeList.DataSource = null;

                #region 初始化相关属性事件方法
                InitProperty();
                InitEvents();
                InitControl();
                #endregion

                #region 初始化属性
                EmKeyFieldName = "ID";
                EmDataMember = "Name";
                EmColumnCaption = "多选树";
                EmParentFieldName = "ParentID";
                EmKeyFieldCategory = "Category";
                #endregion

                AnalysisTreeListBind();

                InitFilterData();

                _lstEBlockCategorys.Clear();
                _lstEBlockCategorys.Add(Utility.ConvertBlockTreeListCategory(oCategory));

                lock (objLock)
                {
                    int i = 0;
                    if (_lstBlockInfo != null)
                    {
                        for (i = 0; i < _lstBlockInfo.Count; i++)
                        {
                            _lstBlockInfo[i] = null;
                        }
                        _lstBlockInfo.Clear();
                    }

                    string strBlock = GUIDHelper.Instance.GetGuid().ToString();
                    // The user list is loaded without the category list. _lstEBlockCategorys is
                    // still filled above so that UpdateMyBolckTree does not return early.
                    _lstBlockInfo = _blockService.SynLoadUserListToTreeList(strBlock);
                    BindSysTree(_lstBlockInfo);
                    // eb2 is then stored inside the same lock, so it matches the lastM value set
                    // here.
                    lastM = "BindUserTreeList";

                    //记录最近一次操作
                    eb2 = Utility.ConvertBlockTreeListCategory(oCategory);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 绑定我的板块树 旧板块类型
        /// </summary>
        /// <param name="oCategory"></param>
        public void BindUserTreeList(BlockTreeListCategory oCategory)
        {
            try
            {
                treeList.DataSource = null;

                #region 初始化相关属性事件方法
                InitProperty();
                InitEvents();
                InitControl();
                #endregion

                #region 初始化属性
                EmKeyFieldName = "ID";
                EmDataMember = "Name";
                EmColumnCaption = "多选树";
                EmParentFieldName = "ParentID";
                EmKeyFieldCategory = "Category";
                #endregion

                AnalysisTreeListBind();

                InitFilterData();

                _lstEBlockCategorys.Clear();
                _lstEBlockCategorys.Add(oCategory);

                lock (objLock)
                {
                    int i = 0;
                    if (_lstBlockInfo != null)
                    {
                        for (i = 0; i < _lstBlockInfo.Count; i++)
                        {
                            _lstBlockInfo[i] = null;
                        }
                        _lstBlockInfo.Clear();
                    }

                    string strBlock = GUIDHelper.Instance.GetGuid().ToString();
                    _lstBlockInfo = _blockService.SynLoadUserListToTreeList(strBlock);
                    BindSysTree(_lstBlockInfo);
                    lastM = "BindUserTreeList";

                    //记录最近一次操作
                    eb2 = oCategory;
                }

                //当设置过滤条件为未出现板块树时定位“自定义板块”板块
                IBlockService blockService = ServiceHelper.GetService<IBlockService>();
                // After binding, if the selected module's runtime type name is
                // "AlnoRa.QuoteViewLoader" and CurrentCustomBlockID is non-empty, the root whose
                // first-column value equals that ID is selected and every other root is
                // deselected. Only roots are compared. A null app throws, and the outer catch logs
                // it.
                IApp app = ServiceHelper.GetService<IApp>();
                if (app.SelectedModule != null)
                {
                    if (app.SelectedModule.GetType().ToString() == "AlnoRa.QuoteViewLoader" && blockService.CurrentCustomBlockID != null && blockService.CurrentCustomBlockID.Length > 0 && treeList.Nodes != null && treeList.Nodes.Count > 0)
                    {
                        foreach (TreeListNode node in treeList.Nodes)
                        {
                            // GetValue(0) reads the first column, which comes from the first
                            // property returned by reflection in AnalysisTreeListBind, not
                            // necessarily "ID".
                            if (node.GetValue(0).ToString() == blockService.CurrentCustomBlockID)
                            {
                                node.Selected = true;
                            }
                            else
                            {
                                node.Selected = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 绑定SM1-tree结构
        /// </summary>
        /// <param name="lstType"></param>
        public void BindSysTree(List<BindingType> lstType)
        {
            // Rebinds inside BeginUpdate and EndUpdate. ClearEntitys and ClearNodes run before the
            // new list is assigned.
            treeList.BeginUpdate();
            ClearEntitys(treeList);
            ClearNodes(treeList);
            treeList.DataSource = lstType;
            treeList.ExpandAll();
            // After ExpandAll and CollapseAll, every node starts collapsed before the flags below
            // choose what to open.
            treeList.CollapseAll();
            // EmOneLevelNodeCollapse expands every root. EmFirstNodeCollapse expands only the
            // first root, and only when the other flag is off; with both flags true, all roots are
            // expanded.
            if (EmOneLevelNodeCollapse == true)//一级节点展开，其余折叠
            {
                foreach (TreeListNode node in treeList.Nodes)
                {
                    node.Expanded = true;
                }
            }
            //当树刷新后焦点定位到第一个节点
            if (treeList.Nodes != null && treeList.Nodes.Count > 0)
            {
                // Focus always moves to the first root after a bind. RefreshBlockTree overrides
                // this through SetAllNodesExpandStatus when it has a saved focus.
                treeList.FocusedNode = treeList.Nodes.FirstNode;
                if (EmFirstNodeCollapse == true && EmOneLevelNodeCollapse == false)
                    treeList.Nodes[0].Expanded = true;
            }
            treeList.EndUpdate();
            treeList.Refresh();
        }

        /// <summary>
        /// 重新加载板块树
        /// </summary>
        /// <param name="type"></param>
        private void LoadBlockTreeData(object type)
        {
            // Reloads synchronously by tag. An unknown tag leaves _lstBlockInfo as the old list,
            // already emptied, so BindSysTree binds an empty tree.
            Guid guid = GUIDHelper.Instance.GetGuid();
            string strBlock = guid.ToString();

            lock (objLock)
            {
                int i = 0;
                if (_lstBlockInfo != null)
                {
                    for (i = 0; i < _lstBlockInfo.Count; i++)
                    {
                        _lstBlockInfo[i] = null;
                    }
                    _lstBlockInfo.Clear();
                }

                switch (type.ToString())
                {
                    case "BindSysTreeList1":
                        // Both system tags reload with the stored category list, flags and root
                        // option. The difference between them lies only in which bind lastM later
                        // replays.
                        _lstBlockInfo = _blockService.SynLoadAllBlockTreeData(strBlock, !EmOnlyShowSysBlock, _lstEBlockCategorys, EmShowUserBlockRoot);
                        lastM = "BindSysTreeList1";
                        break;
                    case "BindSysTreeList2":
                        lastM = "BindSysTreeList2";
                        _lstBlockInfo = _blockService.SynLoadAllBlockTreeData(strBlock, !EmOnlyShowSysBlock, _lstEBlockCategorys, EmShowUserBlockRoot);
                        break;
                    case "BindUserTreeList":
                        _lstBlockInfo = _blockService.SynLoadUserListToTreeList(strBlock);
                        lastM = "BindUserTreeList";
                        break;
                    default:
                        break;
                }

                BindSysTree(_lstBlockInfo);
            }
        }

        /// <summary>
        /// 增加一个板块节点
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="blockInfo"></param>
        /// <returns></returns>
        public bool AddBlock(string parentId, BindingType blockInfo)
        {
            // Appends the block as a child of the last root when EmShowUserBlockRoot is true and
            // roots exist; otherwise it becomes a new root. It returns true on success and false
            // on any exception.
            try
            {
                treeList.BeginUpdate();
                TreeListNode node = null;

                //实测修改为新增自定义板块成功后在自定义板块树加自定义板块
                if (EmShowUserBlockRoot == true && treeList != null && treeList.Nodes.Count > 0)
                {
                    node = treeList.AppendNode(blockInfo, treeList.Nodes[treeList.Nodes.Count - 1], null);//在板块树结尾增加新增自定义板块树
                }
                else
                {
                    node = treeList.AppendNode(blockInfo, null);//增加自定义板块节点的PID为null

                }
                // Cells are written one by one after the append, and Category is forced to "0",
                // which the click handlers require before they query elements.
                node.SetValue("ID", blockInfo.ID);
                node.SetValue("Name", blockInfo.Name);
                node.SetValue("Category", "0");
                node.SetValue("Entity", blockInfo.Entity);
                node.SetValue("QuotoTemplateType", blockInfo.QuotoTemplateType);
                treeList.EndUpdate();

                //只显示自定义树
                if(EmOnlyShowUserBlock==true)
                {
                    // In user-only mode the new block is also passed on as the selected filter
                    // item.
                    filterForm1_OnFilterItemSelected(treeList, blockInfo.ID);
                }
                return true;

            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// 删除一个板块节点
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="blockInfo"></param>
        /// <param name="isRefresh"></param>
        /// <returns></returns>
        public bool DeleteBlock(string parentId, BindingType blockInfo, bool isRefresh)
        {
            // Looks the block up only under the last root when EmShowUserBlockRoot is true,
            // otherwise across the whole tree, and returns false when it is not found.
            try
            {
                TreeListNode OldNode = null;
                if (EmShowUserBlockRoot == true && treeList != null && treeList.Nodes.Count > 0)
                {
                    OldNode = SearchSpecifyTreeListNode(treeList.Nodes[treeList.Nodes.Count - 1], blockInfo.ID);
                }
                else
                {
                    OldNode = SearchSpecifyTreeListNode(blockInfo.ID);
                }
                if (OldNode == null)
                {
                    return false;
                }
                TreeListNode selectNode = treeList.FocusedNode;
                string nodeIdFoucsed = "";
                if (selectNode != null)
                {
                    // The focused ID is read before deletion so the code can tell afterwards
                    // whether the deleted node had focus.
                    nodeIdFoucsed = selectNode.GetValue("ID").ToString();
                }
                treeList.BeginUpdate();
                treeList.DeleteNode(OldNode);
                treeList.EndUpdate();
                treeList.Refresh();
                // Focus is moved only when the tree still has nodes and the deleted block was the
                // focused one; otherwise it returns true at once.
                if (treeList.Nodes.Count == 0)
                    return true;

                if (blockInfo.ID != nodeIdFoucsed)
                    return true;

                //选中上一级板块
                TreeListNode MyBlock = null;
                // The node with ID "0.U" is searched for with the same scope rule as the deleted
                // block, and receives focus if found.
                if (EmShowUserBlockRoot == true && treeList != null && treeList.Nodes.Count > 0)
                {
                    MyBlock = SearchSpecifyTreeListNode(treeList.Nodes[treeList.Nodes.Count - 1], "0.U");
                }
                else
                {
                    MyBlock = SearchSpecifyTreeListNode("0.U");
                }
                if (MyBlock != null)
                {
                    treeList.FocusedNode = MyBlock;
                    treeList.SetFocusedNode(MyBlock);
                }
                // Member loading and the selection event run only on request, and only when a
                // "0.U" node received focus.
                if (isRefresh == true && MyBlock != null)
                {
                    TreeListItemSelected(treeList, MyBlock);
                    TreeListItemAfterSelected(treeList, MyBlock);
                }
                return true;
            }
            catch (Exception ex)
            {
            }
            return false;

        }

        /// <summary>
        /// 获取刷新树数据控件的当前节点
        /// </summary>
        private TreeListNode GetSelectedNode()
        {
            // Returns null when there is no grid, otherwise the focused node, which may itself be
            // null.
            if (treeList == null)
            {
                return null;
            }
            return treeList.FocusedNode;
        }

        /// <summary>
        /// 重命名板块名字
        /// </summary>
        /// <param name="blockInfo"></param>
        /// <returns></returns>
        public bool RenameBlock(BindingType blockInfo)
        {
            try
            {
                // Uses the same lookup scope as DeleteBlock. All five cells are rewritten, not
                // only Name, and Category is forced to "0".
                TreeListNode OldNode = null;
                if (EmShowUserBlockRoot == true && treeList != null && treeList.Nodes.Count > 0)
                {
                    OldNode = SearchSpecifyTreeListNode(treeList.Nodes[treeList.Nodes.Count - 1], blockInfo.ID);
                }
                else
                {
                    OldNode = SearchSpecifyTreeListNode(blockInfo.ID);
                }
                if (OldNode == null)
                {
                    return false;
                }
                OldNode.SetValue("ID", blockInfo.ID);
                OldNode.SetValue("Name", blockInfo.Name);
                OldNode.SetValue("Category", "0");
                OldNode.SetValue("Entity", blockInfo.Entity);
                OldNode.SetValue("QuotoTemplateType", blockInfo.QuotoTemplateType);
                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        #region treeList列表操作方法
        /// <summary>
        /// 获取书面当前选择的行记录【鼠标右键调用权限操作】
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        /// <returns></returns>
        private BindingType GetSelectedRows(object sender, MouseEventArgs eventArgs)
        {
            try
            {
                // Returns a row only when the pointer is over a cell, the button is not the right
                // one, and a key field is set.
                TreeListHitInfo hitInfo = treeList.CalcHitInfo(eventArgs.Location);
                if (hitInfo.HitInfoType != HitInfoType.Cell)
                {
                    return null;
                }

                //左键调用主从关系
                if (eventArgs.Button == MouseButtons.Right)
                {
                    return null;
                }

                if (EmKeyFieldName == "")
                    return null;

                List<BindingType> listBinding = null;
                if (treeList.DataSource != null)
                {
                    listBinding = treeList.DataSource as List<BindingType>;
                }
                // The row is found by matching the hit node's ID against the grid's DataSource
                // list, and the first match wins. Any exception is logged and gives null.
                List<BindingType> lstType = listBinding.FindAll(p => p.ID == hitInfo.Node.GetValue("ID").ToString());
                if (lstType.Count > 0)
                {
                    return lstType[0];
                }

                return null;
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
                return null;
            }
        }


        /// <summary>
        /// 根据板块IDs做为条件去查询对应的数据集
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">鼠标事件参数</param>
        /// <param name="dataRow">当前板块</param>
        /// <param name="mouseType">one单击，two双击</param>
        private void GetSelectBlockData(object sender, MouseEventArgs e, BindingType dataRow, string mouseType)
        {
            try
            {
                // The collection is cleared first, then filled by a synchronous query, so a
                // failure leaves it null.
                _treeListDataCollection = null;
                _selectSectorID = dataRow.ID;

                _treeListDataCollection = _blockService.SynGetBlockElementsByBindingType(dataRow);

                //双击客户端回调切换主从关系
                string str = "";
                // The block code depends on the entity's runtime type name: SectorCategory gives
                // SectorCategoryCode, BlockSectorEntity gives PublishCode, and any other type
                // gives "".
                if (dataRow.Entity.GetType().Name == "SectorCategory")
                {
                    str = ((SectorCategory)dataRow.Entity).SectorCategoryCode;
                }
                else if (dataRow.Entity.GetType().Name == "BlockSectorEntity")
                {
                    str = ((BlockSectorEntity)dataRow.Entity).PublishCode;
                }

                // Subscribers get the elements before the click delegate runs.
                GetBlockElementsCallBack(str, _treeListDataCollection);

                // The callers check that the matching delegate is non-null before passing "one" or
                // "two". Any other mouseType raises nothing.
                switch (mouseType)
                {
                    case "one":
                        _treelistOnceClick(sender, e, dataRow);
                        break;
                    case "two":
                        _treelistDoubleClick(sender, e, dataRow);
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Shared by the synchronous click path and the asynchronous TreeListItemSelected query. If
        /// data is not a DataTable the collection becomes null, but subscribers still get the raw
        /// object.
        /// </summary>
        private void GetBlockElementsCallBack(string blockCode, object data)
        {
            _treeListDataCollection = data as DataTable;

            if (_getBlockElements != null)
            {
                _getBlockElements(blockCode, data);
            }
        }
        #endregion

        #region 选择树节点复选框及支持树级联操作
        /// <summary>
        /// Clears the four check caches and unchecks the whole tree, then checks the first node
        /// whose column-4 BlockSectorEntity has this publish code. It returns that node, or null
        /// when none matches or an error is logged.
        /// </summary>
        public TreeListNode SetSpeicalNodeCheckState(string publishcode)
        {
            try
            {
                _checkedNodes.Clear();
                _lstPublishCodes.Clear();
                _checkedChildNodes.Clear();
                _lstChildPublishCodes.Clear();

                foreach (TreeListNode node in treeList.Nodes)
                {
                    CancelNodeChecked(node);
                }

                BlockSectorEntity bse = null;
                foreach (TreeListNode node in treeList.Nodes)
                {
                    // Column index 4 is the fifth reflected BindingType property. Roots whose
                    // value there is not a BlockSectorEntity go straight to the child search.
                    bse = node.GetValue(4) as BlockSectorEntity;
                    if (bse != null && bse.PublishCode == publishcode)
                    {
                        treeList.BeginUpdate();
                        // A root match checks its whole subtree, focuses it and collapses the
                        // tree. There is no parent to update at root level.
                        node.CheckState = CheckState.Checked;
                        SetCheckedChildNodes(node, CheckState.Checked);
                        treeList.SetFocusedNode(node);
                        treeList.CollapseAll();
                        treeList.EndUpdate();

                        if (!_lstPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstPublishCodes.Add(bse.PublishCode);
                        }
                        if (!_checkedNodes.Contains(bse.PublishCode))
                        {
                            _checkedNodes.Add(bse.PublishCode, bse);
                        }

                        // Only the matched node's code is added directly; GetCheckedChildNodes
                        // then records the checked leaves beneath it.
                        GetCheckedChildNodes();

                        return node;
                    }
                    else
                    {
                        // A nested match is checked by the recursive overload, which also updates
                        // the ancestors. Focus goes to the root that contains the match, not to
                        // the match itself.
                        TreeListNode childNode = SetSpeicalNodeCheckState(node, publishcode);
                        if (childNode != null)
                        {
                            treeList.SetFocusedNode(node);
                            treeList.CollapseAll();
                            GetCheckedChildNodes();

                            return childNode;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
            return null;
        }

        /// <summary>
        /// Clears the check state for a node and its whole subtree, depth-first.
        /// </summary>
        private void CancelNodeChecked(TreeListNode node)
        {
            node.CheckState = CheckState.Unchecked;
            if (node.Nodes != null)
            {
                foreach (TreeListNode nodeChild in node.Nodes)
                {
                    CancelNodeChecked(nodeChild);
                }
            }
        }

        /// <summary>
        /// Depth-first search under curnode. A child whose column 4 is not a BlockSectorEntity is
        /// skipped together with its subtree.
        /// </summary>
        private TreeListNode SetSpeicalNodeCheckState(TreeListNode curnode, string publishcode)
        {
            BlockSectorEntity bse = null;
            // Allows half-checked parents, so SetCheckedParentNodes can mark ancestors with mixed
            // children as Indeterminate.
            treeList.OptionsBehavior.AllowIndeterminateCheckState = true;
            TreeListNode tn = null;
            foreach (TreeListNode node in curnode.Nodes)
            {
                bse = node.GetValue(4) as BlockSectorEntity;
                if (bse != null)
                {
                    if (bse.PublishCode == publishcode)
                    {
                        treeList.BeginUpdate();
                        node.CheckState = CheckState.Checked;
                        SetCheckedChildNodes(node, CheckState.Checked);
                        // Parent states are updated from the matched node's new state.
                        SetCheckedParentNodes(node, node.CheckState);
                        treeList.EndUpdate();

                        if (!_lstPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstPublishCodes.Add(bse.PublishCode);
                        }
                        if (!_checkedNodes.Contains(bse.PublishCode))
                        {
                            _checkedNodes.Add(bse.PublishCode, bse);
                        }

                        return node;
                    }
                    else
                    {
                        tn = SetSpeicalNodeCheckState(node, publishcode);
                        if (tn != null)
                        {
                            return tn;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs after the user toggles a box. It pushes the state down to children and up to
        /// parents, rebuilds the code caches, then raises the after-check event with three nulls.
        /// </summary>
        private void SetTreeListAfterCheckNodeState(TreeListNode node)
        {
            if (node == null)
            {
                return;
            }
            treeList.OptionsBehavior.AllowIndeterminateCheckState = true;

            treeList.BeginUpdate();
            SetCheckedChildNodes(node, node.CheckState);//设置子节点状态
            SetCheckedParentNodes(node, node.CheckState);//设置父节点状态

            treeList.EndUpdate();
            treeList.Refresh();

            // Both cache passes run after EndUpdate, so they read the final, cascaded check
            // states.
            GetSelectCheckedNodes();
            GetCheckedChildNodes();

            if (_afterCheckNode != null)
            {
                _afterCheckNode(null, null, null);
            }
        }

        /// <summary>
        /// 获取所有选中叶子节点id
        /// </summary>
        /// <returns></returns>
        public List<string> GetCheckedNodeIds()
        {
            // A Checked node contributes only its own publish code, and its subtree is not
            // visited. An Indeterminate node is expanded into its children, and an Unchecked one
            // is skipped. For example, a half-checked root with a checked child A and an unchecked
            // child B gives [A].
            List<string> ids = new List<string>();
            string id = "";
            try
            {
                BlockSectorEntity bse = null;
                //CheckState.Indeterminate半选中
                foreach (TreeListNode node in treeList.Nodes)
                {
                    // A node whose column 4 is not a BlockSectorEntity throws here. The exception
                    // is logged and the codes gathered so far are returned.
                    bse = node.GetValue(4) as BlockSectorEntity;
                    id = bse.PublishCode;

                    if (node.CheckState == CheckState.Checked)
                    {
                        ids.Add(id);
                    }
                    else if (node.CheckState == CheckState.Indeterminate)
                    {
                        ids.AddRange(GetCheckedNodeIds(node).ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
            return ids;
        }

        /// <summary>
        /// Applies the same rule one level down; it has no catch, so errors rise to the public
        /// method.
        /// </summary>
        private List<string> GetCheckedNodeIds(TreeListNode parentNode)
        {
            List<string> ids = new List<string>();
            if (parentNode == null)
            {
                return ids;
            }
            string id = "";
            BlockSectorEntity bse = null;
            foreach (TreeListNode node in parentNode.Nodes)
            {
                bse = node.GetValue(4) as BlockSectorEntity;
                id = bse.PublishCode;
                if (node.CheckState == CheckState.Checked)
                {
                    ids.Add(id);
                }
                else if (node.CheckState == CheckState.Indeterminate)
                {
                    ids.AddRange(GetCheckedNodeIds(node).ToArray());
                }
            }
            return ids;
        }

        /// <summary>
        /// Brings _lstPublishCodes and _checkedNodes in line with the check states; checked leaves
        /// also go into _lstChildPublishCodes. Keys are added only when absent, so repeated passes
        /// do not duplicate them.
        /// </summary>
        public void GetSelectCheckedNodes()
        {
            try
            {
                BlockSectorEntity bse = null;
                foreach (TreeListNode parentNode in treeList.Nodes)
                {
                    bse = parentNode.GetValue(4) as BlockSectorEntity;
                    // A checked node's subtree is not visited, so cache entries for its
                    // descendants stay as they were.
                    if (parentNode.CheckState == CheckState.Checked)
                    {
                        if (!_lstPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstPublishCodes.Add(bse.PublishCode);
                        }
                        if (!_checkedNodes.Contains(bse.PublishCode))
                        {
                            _checkedNodes.Add(bse.PublishCode, bse);
                        }

                        if ((parentNode.Nodes == null || parentNode.Nodes.Count == 0) && !_lstChildPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstChildPublishCodes.Add(bse.PublishCode);
                        }
                    }
                    else if (parentNode.CheckState == CheckState.Indeterminate)
                    {
                        // A half-checked node is not checked, so its own code leaves the caches.
                        // Its descendants are updated one by one.
                        _lstPublishCodes.Remove(bse.PublishCode);
                        // Both branches that are not Checked then walk the children, so a check
                        // that has been undone is removed from the caches further down as well.
                        _checkedNodes.Remove(bse.PublishCode);
                        GetSelectCheckedNodes(parentNode);
                    }
                    else
                    {
                        if (_lstPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstPublishCodes.Remove(bse.PublishCode);
                        }
                        if (_checkedNodes.Contains(bse.PublishCode))
                        {
                            _checkedNodes.Remove(bse.PublishCode);
                        }
                        // An unchecked leaf also leaves the leaf list; unchecked non-leaves only
                        // lose their own codes.
                        if (parentNode.Nodes == null || parentNode.Nodes.Count == 0)
                        {
                            if (_lstChildPublishCodes.Contains(bse.PublishCode))
                            {
                                _lstChildPublishCodes.Remove(bse.PublishCode);
                            }
                        }
                        GetSelectCheckedNodes(parentNode);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Applies the same three-way rule to each child of parentNode, recursing only through
        /// half-checked and unchecked children.
        /// </summary>
        private void GetSelectCheckedNodes(TreeListNode parentNode)
        {
            if (parentNode == null)
            {
                return;
            }
            BlockSectorEntity bse = null;
            foreach (TreeListNode node in parentNode.Nodes)
            {
                bse = node.GetValue(4) as BlockSectorEntity;
                if (node.CheckState == CheckState.Checked)
                {
                    if (!_lstPublishCodes.Contains(bse.PublishCode))
                    {
                        _lstPublishCodes.Add(bse.PublishCode);
                    }
                    if (!_checkedNodes.Contains(bse.PublishCode))
                    {
                        _checkedNodes.Add(bse.PublishCode, bse);
                    }

                    if ((node.Nodes == null || node.Nodes.Count == 0) && !_lstChildPublishCodes.Contains(bse.PublishCode))
                    {
                        _lstChildPublishCodes.Add(bse.PublishCode);
                    }
                }
                else if (node.CheckState == CheckState.Indeterminate)
                {
                    _lstPublishCodes.Remove(bse.PublishCode);
                    _checkedNodes.Remove(bse.PublishCode);
                    GetSelectCheckedNodes(node);
                }
                else
                {
                    if (_lstPublishCodes.Contains(bse.PublishCode))
                    {
                        _lstPublishCodes.Remove(bse.PublishCode);
                    }
                    if (_checkedNodes.Contains(bse.PublishCode))
                    {
                        _checkedNodes.Remove(bse.PublishCode);
                    }
                    if (node.Nodes == null || node.Nodes.Count == 0)
                    {
                        if (_lstChildPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstChildPublishCodes.Remove(bse.PublishCode);
                        }
                    }
                    GetSelectCheckedNodes(node);
                }
            }
        }

        /// <summary>
        /// Keeps _checkedChildNodes and _lstChildPublishCodes limited to checked leaves. Unlike
        /// GetSelectCheckedNodes it visits every node; Indeterminate nodes and checked non-leaves
        /// leave the caches unchanged.
        /// </summary>
        public void GetCheckedChildNodes()
        {
            try
            {
                BlockSectorEntity bse = null;
                foreach (TreeListNode parentNode in treeList.Nodes)
                {
                    bse = parentNode.GetValue(4) as BlockSectorEntity;
                    // Unchecked nodes are removed whether or not they are leaves; removing a code
                    // that was never added has no effect.
                    if (parentNode.CheckState == CheckState.Unchecked)
                    {
                        if (_checkedChildNodes.Contains(bse.PublishCode))
                        {
                            _checkedChildNodes.Remove(bse.PublishCode);
                        }
                        if (_lstChildPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstChildPublishCodes.Remove(bse.PublishCode);
                        }
                    }
                    else if (parentNode.CheckState == CheckState.Checked)
                    {
                        if (parentNode.Nodes == null || parentNode.Nodes.Count == 0)
                        {
                            if (!_checkedChildNodes.Contains(bse.PublishCode))
                            {
                                _checkedChildNodes.Add(bse.PublishCode, bse);
                            }
                            if (!_lstChildPublishCodes.Contains(bse.PublishCode))
                            {
                                _lstChildPublishCodes.Add(bse.PublishCode);
                            }
                        }
                    }
                    GetCheckedChildNodes(parentNode);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Error);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Applies the same leaf rule to every descendant of parentNode, recursing into each child
        /// whatever its state.
        /// </summary>
        private void GetCheckedChildNodes(TreeListNode parentNode)
        {
            if (parentNode == null)
            {
                return;
            }

            BlockSectorEntity bse = null;
            foreach (TreeListNode node in parentNode.Nodes)
            {
                bse = node.GetValue(4) as BlockSectorEntity;
                if (node.CheckState == CheckState.Unchecked)
                {
                    if (_checkedChildNodes.Contains(bse.PublishCode))
                    {
                        _checkedChildNodes.Remove(bse.PublishCode);
                    }
                    if (_lstChildPublishCodes.Contains(bse.PublishCode))
                    {
                        _lstChildPublishCodes.Remove(bse.PublishCode);
                    }
                }
                else if (node.CheckState == CheckState.Checked)
                {
                    if (node.Nodes == null || node.Nodes.Count == 0)
                    {
                        if (!_checkedChildNodes.Contains(bse.PublishCode))
                        {
                            _checkedChildNodes.Add(bse.PublishCode, bse);
                        }
                        if (!_lstChildPublishCodes.Contains(bse.PublishCode))
                        {
                            _lstChildPublishCodes.Add(bse.PublishCode);
                        }
                    }
                }
                GetCheckedChildNodes(node);
            }
        }

        /// <summary>
        /// 查找指定节点对象 根节点递归查找
        /// </summary>
        /// <param name="nodeId"></param>
        public TreeListNode SearchSpecifyTreeListNode(string nodeId)
        {
            // Pre-order, depth-first search by the string form of "ID"; the first match wins, and
            // null means not found.
            string id;
            foreach (TreeListNode node in treeList.Nodes)
            {
                id = node.GetValue("ID").ToString();//EmKeyFieldName
                if (id == nodeId)
                    return node;
                TreeListNode tn = SearchSpecifyTreeListNode(node, nodeId);

                if (tn != null)
                {
                    return tn;
                }
            }
            return null;
        }

        /// <summary>
        /// 查找指定节点对象 当前子节点递归查找
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="nodeId"></param>
        private TreeListNode SearchSpecifyTreeListNode(TreeListNode parentNode, string nodeId)
        {
            // Searches only below parentNode; parentNode itself is never compared.
            string id = "";
            foreach (TreeListNode node in parentNode.Nodes)
            {
                id = node.GetValue("ID").ToString();
                if (nodeId == id)
                {
                    return node;
                }

                TreeListNode tn = SearchSpecifyTreeListNode(node, nodeId);
                if (tn != null)
                {
                    return tn;
                }
            }
            return null;
        }

        /// <summary>
        /// 启动DowoldEventUpdateCheckNodes事件监听
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DoWorkEventUpdateCheckNodes(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Has the DoWork signature, so it can run on a BackgroundWorker. It holds Obj and
            // reports the row for CurrentClickNode, a field this class never assigns.
            lock (Obj)
            {
                if (CurrentClickNode != null)
                {
                    BindingType dataRow = GetSelectedNodeRows(null, CurrentClickNode);
                    if (_afterCheckNode != null)
                    {
                        _afterCheckNode(null, null, dataRow);
                    }
                }
            }
        }

        /// <summary>
        /// 获取树节点id的实体对象
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Node"></param>
        /// <returns></returns>
        private BindingType GetSelectedNodeRows(object sender, TreeListNode Node)
        {
            // The ID lookup used by GetSelectedRows, without the hit test. The first matching row
            // wins.
            if (EmKeyFieldName == "")
                return null;

            List<BindingType> listBinding = null;
            if (treeList.DataSource != null)
            {
                listBinding = treeList.DataSource as List<BindingType>;
            }
            List<BindingType> lstType = listBinding.FindAll(p => p.ID == Node.GetValue("ID").ToString());
            if (lstType.Count > 0)
            {
                return lstType[0];
            }
            return null;
        }
        #endregion

        #region 绑定控件鼠标事件
        /// <summary>
        /// 树列表数据加载右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeList_MouseUp(object sender, MouseEventArgs e)
        {
            // Only forwards; any context menu comes from subscribers.
            if (_treelistMouseUp != null)
            {
                _treelistMouseUp(sender, e);
            }
        }

        /// <summary>
        /// 按下回车键触发刷新列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeList_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is handled: it queries elements for the focused node, then raises the key
            // event.
            if (e.KeyCode != Keys.Enter)
                return;

            TreeListItemSelected(treeList, treeList.FocusedNode);

            if (_treelistKeyDown != null)
            {
                _treelistKeyDown(sender, e);
            }
        }

        /// <summary>
        /// 鼠标双击数据表格赋值统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double clicks query and notify only for rows with Category "0" and only when a
            // handler is attached.
            BindingType dataRow = GetSelectedRows(sender, e);
            if (_treelistDoubleClick != null && dataRow != null && dataRow.Category == "0")
            {
                GetSelectBlockData(sender, e, dataRow, "two");
            }
        }

        /// <summary>
        /// 鼠标单击数据表格赋值统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeList_MouseClick(object sender, MouseEventArgs e)
        {
            // Same gate as the double click, but it raises the single-click delegate.
            BindingType dataRow = GetSelectedRows(sender, e);
            if (_treelistOnceClick != null && dataRow != null && dataRow.Category == "0")
            {
                GetSelectBlockData(sender, e, dataRow, "one");
            }
        }

        /// <summary>
        /// 树列表AfterCheckNode操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TreeListAfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // The cascade starts from the node whose box changed.
            SetTreeListAfterCheckNodeState(e.Node);
        }

        /// <summary>
        /// 当执行搜索指标代码操作后赋用到TreeListBindData登记表的对象集合
        /// </summary>
        /// <returns></returns>
        public override List<TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            // Returns a new empty list on each call.
            return new List<TreeListBindData>();
        }

        /// <summary>
        /// 做为切换树【选中项】主从关系
        /// </summary>
        /// <param name="treeList"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public override void TreeListItemAfterSelected(TreeList treeList, DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // Uses the treeList parameter, not the field. The handler is raised even when no row
            // matches, with null in that case.
            if (_onTreeListFilterAfterSelectItem != null)
            {
                BindingType dataRow = null;
                List<BindingType> listBinding = null;
                if (treeList.DataSource != null)
                {
                    listBinding = treeList.DataSource as List<BindingType>;
                }
                if (listBinding != null)
                {
                    List<BindingType> lstType = listBinding.FindAll(p => p.ID == node.GetValue("ID").ToString());
                    if (lstType.Count > 0)
                    {
                        dataRow = lstType[0];
                    }
                }
                _onTreeListFilterAfterSelectItem(treeList, dataRow);
            }
        }

        /// <summary>
        /// Returns quietly when DataSource is not a List&lt;BindingType&gt;. For a matched row it
        /// updates SelectSectorID and clears the collection, and only Category "0" rows start the
        /// asynchronous element query.
        /// </summary>
        public void TreeListItemSelected(TreeList treeList, DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            BindingType dataRow = null;
            List<BindingType> listBinding = null;
            if (treeList.DataSource != null)
            {
                listBinding = treeList.DataSource as List<BindingType>;
            }
            if (listBinding == null)
            {
                return;
            }
            List<BindingType> lstType = listBinding.FindAll(p => p.ID == node.GetValue("ID").ToString());
            if (lstType.Count > 0)
            {
                dataRow = lstType[0];
            }
            if (dataRow != null)
            {
                _treeListDataCollection = null;
                _selectSectorID = dataRow.ID;
                if (dataRow.Category == "0")
                {
                    // The result arrives in GetBlockElementsCallBack, which stores it and notifies
                    // subscribers.
                    _blockService.GetBlockElementsByBindingType(dataRow, GetBlockElementsCallBack);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 接收重新加载板块树成功消息操作
        /// </summary>
        private void _clientBlockService_reloadBlockTreeSuccess()
        {
            // Sets the flag that both UIService_ handlers wait for before they act.
            lock (objLockFlg)
            {
                _isReloadBlockTree = true;
            }
        }


        /// <summary>
        /// When a change is reported and lastM is set, the calling thread polls every 500 ms until
        /// _isReloadBlockTree is true, replays the last bind with its saved argument, clears lastM,
        /// and resets the flag.
        /// </summary>
        public void UIService_BlockTreeIsChange(bool blockTreeIsChange)
        {
            if (blockTreeIsChange && lastM != string.Empty)
            {
                while (!_isReloadBlockTree)
                {
                    System.Threading.Thread.Sleep(500);
                }

                // The replayed bind sets lastM again, but the branch then clears it, so a second
                // change notice with no new bind in between does nothing.
                switch (lastM)
                {
                    case "BindSysTreeList1":
                        BindSysTreeList(eb1);
                        lastM = string.Empty;
                        break;
                    case "BindSysTreeList2":
                        BindSysTreeList(ebs);
                        lastM = string.Empty;
                        break;
                    case "BindUserTreeList":
                        BindUserTreeList(eb2);
                        lastM = string.Empty;
                        break;
                    default:
                        break;
                }
                lock (objLockFlg)
                {
                    _isReloadBlockTree = false;
                }
            }
        }

        /// <summary>
        /// 接收系统保存板块树重新加载板块树
        /// </summary>
        /// <param name="blockTreeIsChange"></param>
        public void UIService_AllBlockTreeIsChange(bool blockTreeIsChange)
        {
            // Waits for the reload flag in the same way, then only sets _isRefresh, and only when
            // the tree is not user-only; it does not rebind. The flag is reset either way.
            if (blockTreeIsChange)
            {
                while (!_isReloadBlockTree)
                {
                    System.Threading.Thread.Sleep(500);
                }

                //控件在刷新板块树情况
                //GongJu_ManageBlockTreelist_File_ShowBlockTree-20110414，由于执行板块树重新显示（双击节点将常规板块树中状态为D账户假的板块被删除掉，重新加载板块树数据消息出错）
                //现更改客户端调用重新加载板块数据消息在控件IsReload为真后，再由控件在做板块树实际重新加载方法操作
                if (!EmOnlyShowUserBlock)
                {
                    _isRefresh = true;
                }
                lock (objLockFlg)
                {
                    _isReloadBlockTree = false;
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Drops state, removes this control from BlockTreeControlList and releases events. It
            // disposes the current element DataTable, which subscribers may still hold.
            try
            {
                lastM = null;
                objLock = null;
                _focusedNodeId = null;

                BlockTreeControlList.RemoveControlToList(this);
                ReleaseEvents();
                if (_analysisUrlParameters != null)
                {
                    _analysisUrlParameters.Clear();
                    _analysisUrlParameters = null;
                }

                if (_lstBlockInfo != null)
                {
                    for (int i = 0; i < _lstBlockInfo.Count; i++)
                    {
                        _lstBlockInfo[i] = null;
                    }
                    _lstBlockInfo.Clear();
                    _lstBlockInfo = null;
                }

                if (_lstEBlockCategorys != null)
                {
                    _lstEBlockCategorys.Clear();
                    _lstEBlockCategorys = null;
                }

                if (_dicNodeExpandStaus != null)
                {
                    _dicNodeExpandStaus.Clear();
                    _dicNodeExpandStaus = null;
                }

                if (_treeListDataCollection != null)
                {
                    _treeListDataCollection.Clear();
                    _treeListDataCollection.Dispose();
                    _treeListDataCollection = null;
                }

                if (_dicGuidType != null)
                {
                    _dicGuidType.Clear();
                    _dicGuidType = null;
                }

                // filterForm1 is disposed inside its own try, so a failure there is ignored
                // without reaching the outer log.
                try
                {
                    if (filterForm1 != null)
                    {
                        filterForm1.Dispose();
                        filterForm1 = null;
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.File);
            }

            // Runs outside the cleanup try, so components and base disposal happen even if the
            // cleanup above threw.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 控件自动生成的代码
        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BlockTreeList
            // 
            this.BorderStyle = BorderStyle.None;
            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion //控件自动生成的代码

        #region 使用委托方式
        //利用委托方式开线程做填充数据动作
        private delegate void BindSysTreeDelegate(List<BindingType> lstType);
        #endregion
    }
}
