/*
 * Shows a tree of MacroIndicator entries in the inherited DevExpress TreeList, with a right-click
 * menu, and passes the indicators the user selects to delegates that the host assigns. A host sets
 * _currTreeType and then calls AsyncInitialBindTree. Cached data is read on a thread-pool thread,
 * and the UI thread then sets the columns, binds the rows, resets expansion, locates NodesInfo and
 * runs the optional extract callback. Child rows are fetched lazily through
 * DataTransformer.GetTreeLeafNodeData when a Flag "1" node is expanded or double-clicked, and are
 * appended on the UI thread. Selected leaf indicators reach the host as clones through
 * Indicator2Grid, OtherIndicators2Grid or AddIndicator2CustomTree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using ZalroVo.BLL;
using ZalroVo.Entity;
using ZalroVo.Model;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Delegates;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.PopupWindow;
using System.ComponentModel;
using ZalroVo.Utility;
using System.Drawing;


namespace ZalroVo.Uctrol
{
    /// <summary>
    /// 基于宏观模块工具栏列表
    /// </summary>
    public class MacroIndustryList : TorroVan.BlockTreeList.TreeListBase
    {
        /// <summary>
        /// Owns barManager1 and popupMenu1, which InitializeComponent creates with this container;
        /// Dispose disposes it only when disposing is true.
        /// </summary>
        private IContainer components;
        #region winform designer var

        private DevExpress.XtraBars.BarManager barManager1;
        public DevExpress.XtraBars.BarButtonItem barButtonItemAddNewIndictor;
        public DevExpress.XtraBars.BarButtonItem barButtonItemExtractData;
        public DevExpress.XtraBars.BarButtonItem barButtonItemFindIndicator;
        public DevExpress.XtraBars.BarButtonItem barButtonItemCollose;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAddToCustom;//更多菜单中增加该菜单项，
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        public DevExpress.XtraBars.PopupMenu popupMenu1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// Node whose children were last requested by AppendChildNodes; AppendNodes uses it only in
        /// its log message when a fetch returns nothing.
        /// </summary>
        private TreeListNode _currentOperatedNode;
        #endregion

        #region internal vars
        /// <summary>
        /// 当前左侧树的状态，以辨明是绑定指标树还是专题树
        /// 调用后必须将其配置为成输入状态
        /// </summary>
        public MacroDataType _currTreeType;
        /// <summary>
        /// 往已有表格中增加指标的闭包
        /// </summary>
        public BindIndicator2Grid Indicator2Grid;  
      
        /// <summary>
        /// 增加指标到自定义树中
        /// </summary>
        public AddIndicator2CustomTree AddIndicator2CustomTree;

        /// <summary>
        /// 绑定外部指标到表格中，不绑定到专题树中
        /// </summary>
        public BindIndicator2Grid OtherIndicators2Grid;

        /// <summary>
        /// 提取数据
        /// </summary>
        public MethodInvoker ExtratIndicatorsData;

        /// <summary>
        /// 指标查找
        /// </summary>
        public MethodInvoker SelectIndexShow;

        /// <summary>
        /// 专题模板音乐节特有的，其他模块不要引用
        /// </summary>
        public object[] NodesInfo;
        
        /// <summary>
        /// 数据加载后，是否应该弹出数据提取界面
        /// </summary>
        public bool IsExtrateData = false;

        /// <summary>
        /// 控件是否加载
        /// </summary>
        public bool Isformloaded = false;

        /// <summary>
        /// When true, popupMenu1_BeforePopup removes the extract and add-to-custom entries from the
        /// menu before it first opens.
        /// </summary>
        internal bool IsIndicatorsCiteWindowParent = false;
        #endregion



        #region Properties

        /// <summary>
        /// Replaced by DirectBindTree on every bind, and by GetSelectedRows from
        /// treeList.DataSource on each double-click lookup, so it always refers to the list the
        /// tree is bound to.
        /// </summary>
        List<DetailBindingType> _dataSource = null;
        public List<DetailBindingType> DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }
        #endregion

        /// <summary>
        /// InitProperty assigns false to this field again during InitControls, whatever value a
        /// host set before the control loaded.
        /// </summary>
        [DefaultValue(false)]
        public bool EmOnlyShowUserBlock;

        private static object thisLock = new object();
       
        #region Overrid
        /// <summary>
        /// Releases the designer-created bar items one by one and then the container, logging any
        /// exception instead of rethrowing it. _dataSource is the same list instance the tree was
        /// bound to, so Clear empties that list for every holder of the reference.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_dataSource != null && _dataSource.Count > 0)
                {
                    _dataSource.Clear();
                }

                if (barManager1 != null)
                {
                    barManager1.Dispose();
                }


                if (barDockControlTop != null)
                {
                    barDockControlTop.Dispose();
                }

                if (barDockControlBottom != null)
                {
                    barDockControlBottom.Dispose();
                }

                if (barDockControlLeft != null)
                {
                    barDockControlLeft.Dispose();
                }

                if (barDockControlRight != null)
                {
                    barDockControlRight.Dispose();
                }

                if (barButtonItemAddNewIndictor != null)
                {
                    barButtonItemAddNewIndictor.Dispose();
                }


                if (barButtonItemExtractData != null)
                {
                    barButtonItemExtractData.Dispose();
                }

                if (barButtonItemFindIndicator != null)
                {
                    barButtonItemFindIndicator.Dispose();
                }

                if (barButtonItemCollose != null)
                {
                    barButtonItemCollose.Dispose();
                }

                if (barButtonItemAddToCustom != null)
                {
                    barButtonItemAddToCustom.Dispose();
                }

                if (repositoryItemTextEdit1 != null)
                {
                    repositoryItemTextEdit1.Dispose();
                }

                if (popupMenu1 != null)
                {
                    popupMenu1.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                Logger.Write("Control Throw an error:{0}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace);
            }
        }

        /// <summary>
        /// Designer-generated layout. The order of the popupMenu1 links (add, extract, find, reset,
        /// add-to-custom) and of barManager1.Items is relied on by index in popupMenu1_BeforePopup.
        /// A true second argument to LinkPersistInfo starts a new menu group before that entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemAddNewIndictor = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExtractData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFindIndicator = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCollose = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAddToCustom = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemAddNewIndictor,
            this.barButtonItemExtractData,
            this.barButtonItemFindIndicator,
            this.barButtonItemCollose,barButtonItemAddToCustom});
            this.barManager1.MaxItemId = 80;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(277, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 352);
            this.barDockControlBottom.Size = new System.Drawing.Size(277, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 352);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(277, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 352);
            // 
            // barButtonItemAddNewIndictor
            // 
            this.barButtonItemAddNewIndictor.Caption = "增加指标";
            this.barButtonItemAddNewIndictor.Id = 76;
            this.barButtonItemAddNewIndictor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAddNewIndictor_ItemClick);
            // 
            // barButtonItemExtractData
            // 
            this.barButtonItemExtractData.Caption = "提取数据";
            this.barButtonItemExtractData.Id = 77;
            this.barButtonItemExtractData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExtractData_ItemClick);
            // 
            // barButtonItemFindIndicator
            // 
            this.barButtonItemFindIndicator.Caption = "指标查找";
            this.barButtonItemFindIndicator.Id = 78;
            this.barButtonItemFindIndicator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemFindIndicator_ItemClick);
            //
            //barButtonItemAddToCustom
            //
            this.barButtonItemAddToCustom.Caption = "添加到我的指标";
            this.barButtonItemAddToCustom.Id = 78;
            this.barButtonItemAddToCustom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAddToCustom_ItemClick);
            // 
            // barButtonItemCollose
            // 
            this.barButtonItemCollose.Caption = "恢复默认";
            this.barButtonItemCollose.Id = 79;
            this.barButtonItemCollose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCollose_ItemClick);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAddNewIndictor),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExtractData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemFindIndicator),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCollose, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAddToCustom, true)
            });
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu1_BeforePopup);
            //
            // MacroIndustryList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Size = new System.Drawing.Size(330, 588);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.SetChildIndex(this.barDockControlTop, 0);
            this.Controls.SetChildIndex(this.barDockControlBottom, 0);
            this.Controls.SetChildIndex(this.barDockControlRight, 0);
            this.Controls.SetChildIndex(this.barDockControlLeft, 0);
            this.Controls.SetChildIndex(this.filterForm1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion



        #region Events And Constructor
        /// <summary>
        /// Raised from treeList.MouseDown; the constructor subscribes tlIndicators_MouseDown first,
        /// so the selection and menu-state logic runs before any handler a host adds.
        /// </summary>
        public event MouseEventHandler OnTreeMouseDown;

        /// <summary>
        /// Wires the handlers only; the menu, tree options and icons are set up later by
        /// InitControls, which the Load handler posts to the UI thread.
        /// </summary>
        public MacroIndustryList()
        {
            InitializeComponent();
            this.Load += new EventHandler(MacroIndustryList_Load);
            treeList.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(TreeListBeforeExpand);
            this.treeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList_MouseDown);
            this.OnTreeMouseDown += new System.Windows.Forms.MouseEventHandler(tlIndicators_MouseDown);
        }

        private void InitControls()
        {
            //自定义指标树的右键菜单指向该控件上下文菜单
            barManager1.SetPopupContextMenu(this, popupMenu1);
            // InitProperty is overridden below; InitEvents and InitControl come from the base tree
            // control.
            this.InitProperty();
            this.InitEvents();
            //树中窗体对象
            this.InitControl();
            BarButtonItem[] barButtons = new BarButtonItem[] 
            { this.barButtonItemAddNewIndictor, this.barButtonItemExtractData, this.barButtonItemFindIndicator, this.barButtonItemCollose
                ,this.barButtonItemAddToCustom};
            // Each point goes to CommonHelper.GetImage with icon2.png and is paired by index with
            // barButtons, so both arrays must stay the same length and in the same order.
            Point[] s = new Point[] { new Point(16 * 32, 0), new Point(16, 0), new Point(27 * 16, 16), new Point(28 * 16, 16), new Point(61*16, 16) };
            for (int barButtonCount = 0; barButtonCount < barButtons.Length; barButtonCount++)
            {
                Image b =  CommonHelper.GetImage(@"icon2.png", s[barButtonCount], ConstValues.ImgSize);
                barButtons[barButtonCount].Glyph = b;
            }
        }

        private void barButtonItemAddNewIndictor_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Returns at once; the selection is read and passed to Indicator2Grid later, on the UI
            // thread.
            this.AsyncAddIndicators();  //所有菜单的增加按钮通过异步调用修改UI界面
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// 异步增加指标到表中（因为菜单项中已经有了对应功能的按钮）
        /// </summary>
        public void AsyncAddIndicators()
        {
            // Nothing is added if Indicator2Grid is null when IndicatorGridUIUpdate runs.
            AsyncDo(this.IndicatorGridUIUpdate);
        }

        ///异步调用UI方法，免锁定UI界面
        static void AsyncDo(MethodInvoker method)
        {
            // Delegate BeginInvoke runs the method on a thread-pool thread. Its IAsyncResult is
            // discarded, so the caller gets no completion signal and no exception from the method.
            method.BeginInvoke(null, null);
        }
        
        ///调用前必须将指标表配置成需要的 MacroDataType 状态
        void IndicatorGridUIUpdate()
        {
            // treeList.Selection is read inside the delegate posted below, so it is read on the
            // UI thread and not on the thread-pool thread started by AsyncDo.
            //强制信号在自己的线程中执行操作
            if (this.InvokeRequired && Indicator2Grid != null)
            {
                // The lambda runs on the UI thread after the message queue reaches it, so the
                // selection it reads is the selection at that moment, not at the time of the
                // click.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // Yields only selected nodes whose Category is "0", as clones with TableName
                    // set.
                    IEnumerable<MacroIndicator> selectNodes = GetSelectIndicatorsFromTree();
                    Indicator2Grid.Invoke(selectNodes);
                }));    //注意此处不能在用this.Invoke，否则会阻塞invoke调用者的线程
            }
        }

        ///调用前必须将指标表配置成需要的 MacroDataType 状态
        public void AsyncInitialBindTree()
        {
            // TreeUIUpdate runs on a pool thread while SetTreeNodeImages runs right away on the
            // calling thread, so the image settings can be applied before the new data is bound.
            AsyncDo(this.TreeUIUpdate);
            SetTreeNodeImages();
        }
        ///调用前必须将指标表配置成需要的 MacroDataType 状态
        void TreeUIUpdate()
        {
            List<DetailBindingType> source = null;
            // ShowTree is reached only when the cache lookup for _currTreeType returns true;
            // otherwise the tree keeps its previous contents.
            if (CacheContainer.TryParseLocalData2Cache(_currTreeType, out source))
            {
               ShowTree(source);
            }
        }

        ///调用前必须将指标表配置成需要的 MacroDataType 状态
        void ShowTree(List<DetailBindingType> source)
        {
            ///不应该在此争对各个树的情况写个if..else..来判断增加哪些字段，应该根据字段映射于树列名的键值来循环添加列
            this.BeginInvoke(new MethodInvoker(() =>
            {
                // The order matters: the columns and key fields must exist before binding, and
                // binding must come before the collapse reset and the NodesInfo lookup, which
                // search the bound nodes.
                SetColumns();                                     
                DirectBindTree(source);
                SetExpandAfterBound();
                if (NodesInfo != null)
                {
                    // NodesInfo is read as [0] = indicator ID and [1] = parent ID by the object[]
                    // overload, which then pushes that node to OtherIndicators2Grid.
                    this.LocateNodeAdd2Tempalte(_currTreeType, NodesInfo);
                }
                if (IsExtrateData)
                {
                    if (this.ExtratIndicatorsData != null)
                    {
                        // Runs only when the host set IsExtrateData before binding, and after
                        // NodesInfo has been located, so the located indicator is already in the
                        // grid.
                        this.ExtratIndicatorsData.Invoke();
                    }
                }
            }));
        }
       
        /// <returns>树中选中的指标节点</returns>
        List<MacroIndicator> GetSelectIndicatorsFromTree()
        {
            // Reads treeList.Selection directly and so must run on the UI thread; the double-click
            // handler calls it through delegate BeginInvoke instead.
            List<MacroIndicator> selectNodes = new List<MacroIndicator>();
            TreeListMultiSelection selections = treeList.Selection;
            int selectionCount = selections.Count;
            for (int i = 0; i < selectionCount; i++)
            {
                TreeListNode node = selections[i];
                // Only Category "0" nodes are taken; folder rows, and rows that SetChildrenNodes
                // marks as Category "1", are skipped.
                if (node.GetValue("Category").ToString() == "0")
                {
                    MacroIndicator tempMacroIndex = node.GetValue("Entity") as MacroIndicator;
                    // The copy handed out is taken before Formulas is cleared on the tree's own
                    // entity below, so later formula edits on the copy do not touch the object
                    // behind the node.
                    MacroIndicator macoIndex = tempMacroIndex.Clone() as MacroIndicator;
                    if (macoIndex == null)
                    {
                        selectNodes.Add(macoIndex);
                        continue;
                    }
                    ///HACK:如果该指标被映射为一个专题的情况下，应该弹出一份指标的副本对象，以方便以后的指标公式编辑，而源对象依然映射UI的值
                    string parentNodeName = node.ParentNode != null ? node.ParentNode.GetValue("Name") as string : node.GetValue("Name") as string;
                    tempMacroIndex.TableName = parentNodeName;
                    macoIndex.TableName = parentNodeName;
                    selectNodes.Add(macoIndex);
                    tempMacroIndex.Formulas = null;
                    tempMacroIndex = null;
                }
            }
            return selectNodes;
        }


        private void barButtonItemExtractData_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Unlike the add-indicator button, this runs synchronously on the UI thread and sends
            // the selection to OtherIndicators2Grid before the extract callback runs.
            var q = GetSelectIndicatorsFromTree();
            if (this.OtherIndicators2Grid != null)
            {
                this.OtherIndicators2Grid.Invoke(q);
            }
            if (this.ExtratIndicatorsData != null)
            {
                this.ExtratIndicatorsData.Invoke();
            }
        }

        void barButtonItemFindIndicator_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.SelectIndexShow != null)
            {
                this.SelectIndexShow.Invoke();
            }
        }

        void barButtonItemAddToCustom_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Even an empty list is passed when no Category "0" node is selected.
            List<MacroIndicator> selectedIndicators = GetSelectIndicatorsFromTree();
            if (this.AddIndicator2CustomTree != null)
            {
                this.AddIndicator2CustomTree.Invoke(selectedIndicators);
            }
        }

        private void barButtonItemCollose_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The "恢复默认" item rebuilds the same collapsed state that ShowTree applies after
            // binding.
            SetExpandAfterBound();
        }
        

        public void SetExpandAfterBound()
        {
            // Collapses everything and moves focus to the first node. When the DicExpand2Sec entry
            // for the current tree type is true, each root is then passed to
            // StyleHelper.CollapseSecLevel. The dictionary indexer throws KeyNotFoundException if
            // _currTreeType has no entry.
            treeList.CollapseAll();
            treeList.MoveFirst();
            if (MongoDBConstant.DicExpand2Sec[_currTreeType])
            {
                foreach (TreeListNode node in treeList.Nodes)
                {
                    StyleHelper.CollapseSecLevel(node);
                }
            }
        }
        #endregion 
        #region Event For Controls
        ///内部事件
        public void TreeListBeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            try
            {
                ///HACK:为配合逻辑，根节点同样应该赋予category属性，否则，将不会达到预想的效果
                object nodeIsRoot = e.Node["Entity"];
                // Rows without an Entity value, or whose Entity is not a MacroIndicator, expand
                // with the children they already have and trigger no lazy load.
                if (nodeIsRoot == null)
                {
                    return;
                }

                MacroIndicator macroIndex = nodeIsRoot as MacroIndicator;
                if (macroIndex == null)
                {
                    return;
                }

                // Runs before the lazy load, so children already present that have Category "1"
                // get expand buttons even though their own rows are not loaded yet.
                SetChildrenNodes(e.Node);
                //避免重复增加节点
                if (e.Node.Nodes.Count == 0 && macroIndex != null && macroIndex.Flag == "1")
                {
                    // HasChildren keeps the expand button visible while the fetch is in flight.
                    e.Node.HasChildren = true;
                    AppendChildNodes(e.Node);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                // The exception is rethrown after logging, so it also reaches the TreeList's
                // expand handling.
                throw;
            }
        }
        
        void SetChildrenNodes(TreeListNode parentNode)
        {
            if (parentNode.Nodes.Count > 0)
            {
                foreach (TreeListNode node in parentNode.Nodes)
                {
                    var tag = node["Category"];
                    if (tag != null)
                    {
                        // Category "1" is treated as a node that can load children, so it is shown
                        // as expandable before its rows exist.
                        if (node["Category"].ToString() == "1")
                        {
                            node.HasChildren = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 因为继承自Blocktree控件的原因,树表的双击事件有自己私有的行为
        /// </summary>
        public override void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Double-clicks outside any node, or anything GetSelectedRows rejects (non-cell
                // hits, right button, no key field), do nothing.
                TreeListNode clickedNode = treeList.CalcHitInfo(e.Location).Node;

                if (clickedNode == null) return;

                DetailBindingType dt = GetSelectedRows(sender, e);
                if (dt == null) return;
                // Limits the selection to the clicked node, so the code below sends exactly that
                // indicator to the grid.
                this.treeList.Selection.Clear();
                this.treeList.Selection.Add(clickedNode);

                // Any exception in this handler, including from a row whose Entity is not a
                // MacroIndicator, is logged and not rethrown.
                MacroIndicator macroIndex = dt.Entity as MacroIndicator;
                ///设置数据格式

                macroIndex.ResverNo = dt.DataFormate;

                //发生双击事件的节点,是在叶子节点还是父节点上

                bool macroIndexNoNull = (macroIndex != null && macroIndex.Flag == "1");
                // FirstNode is null until children are appended, so a Flag "1" node loads its
                // children only on its first double-click.
                bool nodeIsLeaf = clickedNode.FirstNode == null;

                if (macroIndexNoNull)
                {
                    if (nodeIsLeaf)
                    {
                        // Loads the children of the focused node, which may differ from the
                        // clicked node if the click did not move the focus.
                        AppendChildNodes(treeList.FocusedNode);
                    }
                }
                //是第二级节点（DataFormate指标格式）
                if (!macroIndexNoNull)
                {
                    // Any row not flagged "1" counts as an indicator row: the selection is read on
                    // a pool thread, and Indicator2Grid is invoked on the UI thread only if that
                    // read returns a non-empty list.
                    FuncGetSelectIndicatorsFromTree del = this.GetSelectIndicatorsFromTree;
                    del.BeginInvoke(new AsyncCallback((async) =>
                    {
                        AsyncResult ar = (AsyncResult)async;
                        FuncGetSelectIndicatorsFromTree del2 = (FuncGetSelectIndicatorsFromTree)ar.AsyncDelegate;
                        List<MacroIndicator> selectedIndicators = del2.EndInvoke(async);
                        if (selectedIndicators != null && selectedIndicators.Count > 0)
                        {
                            // Control.BeginInvoke with a delegate and an argument array calls
                            // Indicator2Grid on the UI thread; a null Indicator2Grid makes the
                            // call throw inside the callback instead.
                            this.BeginInvoke(this.Indicator2Grid, new object[] { selectedIndicators });
                        }
                    }), null);
                }
            }
            catch (Exception ex) 
            { 
                Logger.Write(ex); 
            }
        }

        private void AppendChildNodes(TreeListNode parentNode)
        {
            // Set before the null checks, so this field still changes when the method returns
            // early.
            this._currentOperatedNode = parentNode;
            ///HACK:为配合逻辑，根节点同样应该赋予category属性，否则，将不会达到预想的效果
            if (parentNode == null)
            {
                return;
            }

            // The DetailBindingType behind the node is what marks it as loadable; nodes without a
            // bound record, or with a non-MacroIndicator entity, get no children.
            DetailBindingType bindingType = treeList.GetDataRecordByNode(parentNode) as DetailBindingType;
            if (bindingType == null)
            {
                return;
            }

            MacroIndicator id = bindingType.Entity as MacroIndicator;
            if (id == null)
            {
                ///方法BeforeExpand中有提到：应该获取在树中传递的放置在实体中的信息ID值
                return;
            }
            
            Func<TreeListNode, MacroDataType, List<DetailBindingType>> del = DataTransformer.GetTreeLeafNodeData;
            // The fetch runs on a pool thread with the node and tree type captured at this moment.
            // The callback also runs off the UI thread, so it posts AppendNodes back through
            // BeginInvoke.
            del.BeginInvoke(_currentOperatedNode, _currTreeType, new AsyncCallback((async) =>
            {
                try
                {
                    AsyncResult ar = (AsyncResult)async;
                    Func<TreeListNode, MacroDataType, List<DetailBindingType>> del2 = (Func<TreeListNode, MacroDataType, List<DetailBindingType>>)ar.AsyncDelegate;
                    List<DetailBindingType> bindingTypes = del2.EndInvoke(async);
                    // A null or empty result appends nothing, and any exception in the callback is
                    // discarded, so the node simply stays without children.
                    if (bindingTypes != null && bindingTypes.Count > 0)
                    {
                        this.BeginInvoke(new FuncAppendNodes(AppendNodes), new object[] { bindingTypes, parentNode });
                    }
                }
                catch { }
            }), null);
        }

        void AppendNodes(List<DetailBindingType> bindingTypes, TreeListNode node)
        {
            // This check makes appending idempotent: a second result for a node that already has
            // children, for example from a double-click and an expand together, is dropped.
            if (node.Nodes.Count != 0)
            {
                return;
            }
            if (bindingTypes.Count == 0)
            {
                Logger.Write("获取的子节点失败(parentNode='{0}')!!!", this._currentOperatedNode);
                return;
            }
            try
            {
                this.treeList.BeginUnboundLoad();
                {
                    foreach (DetailBindingType item in bindingTypes)
                    {
                        // AppendNode adds the record, and each field is also written into its
                        // column by name, so the key, parent, category and entity lookups
                        // elsewhere find the values.
                        TreeListNode newnode = treeList.AppendNode(item, node);
                        newnode.SetValue("Category", item.Category);
                        newnode.SetValue("CategoryCode", item.CategoryCode);
                        newnode.SetValue("Entity", item.Entity);
                        newnode.SetValue("ID", item.ID);
                        newnode.SetValue("ParentID", item.ParentID);
                        newnode.SetValue("Name", item.Name);
                        newnode.SetValue("DataSource", item.DataSource);
                        newnode.SetValue("EndDate", item.EndDate);
                        newnode.SetValue("StartDate", item.StartDate);
                        newnode.SetValue("ImgIndex", item.ImgIndex);
                        newnode.SetValue("MacroID", item.MacroID);
                        newnode.SetValue("QuotoTemplateType", item.QuotoTemplateType);
                        newnode.SetValue("Region", item.Region);
                        newnode.SetValue("Unit", item.Unit);
                        newnode.SetValue("UpdateFrequency", item.UpdateFrequency);
                        newnode.SetValue("DataFormate", item.DataFormate);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw;
            }
            finally
            {
                // Runs even after an exception, so the focus goes back to the parent and the
                // unbound load started above is always ended.
                treeList.FocusedNode = node;
                treeList.EndUnboundLoad();
            }
        }
        #endregion

        #region Controls Settings
       
        /// <summary>
        /// Called once from InitControls. MultiSelect is on, but tlIndicators_MouseDown replaces
        /// the selection on a plain left click, so Shift or Ctrl is needed to select several rows.
        /// </summary>
        public override void InitProperty()
        {
            this.treeList.OptionsView.ShowColumns = true;
            this.treeList.OptionsView.ShowIndentAsRowStyle = false;
            //多行选择
            this.treeList.OptionsSelection.MultiSelect = true;
            this.treeList.OptionsSelection.InvertSelection = false;
            //设置选中的行和单元格设置
            this.treeList.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            //禁止显示右键菜单
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;

            this.treeList.OptionsBehavior.AutoMoveRowFocus = true;
            //TreeList控件的行背景颜色设置
            this.treeList.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.treeList.Appearance.SelectedRow.BackColor = EMColor.TableSelectedRowBackColor;
            //有水平滚动条
            this.treeList.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            //设置树列表控件上边距为0
            this.treeList.Margin = new System.Windows.Forms.Padding(0);

            //树插件控件配置
            this.EmFilterFormNoticeText = "请输入查找的指标名称:";
            this.EmIsShowFilterBar = false;
            this.EmIsShowCheckedBox = false;
            this.EmOnlyShowUserBlock = false;//是否只显示个人使用模块
            //解决指标查找的输入法问题
            this.filterForm1.textEdit1.ImeMode = ImeMode.On;
        }

        /// <summary>
        /// Resolves the clicked cell to its DetailBindingType by matching the node's ID value
        /// against the bound list; it returns null for non-cell hits, right-button clicks, an empty
        /// key field name, or no match.
        /// </summary>
        public DetailBindingType GetSelectedRows(object sender, MouseEventArgs eventArgs)
        {
            
                TreeListHitInfo hitInfo = treeList.CalcHitInfo(eventArgs.Location);
                if (hitInfo.HitInfoType != HitInfoType.Cell) return null;

                //按鼠标右键,将忽略其菜单项的双击动作
                if (eventArgs.Button == MouseButtons.Right) return null;

                if (this.EmKeyFieldName == "") return null;

                if (treeList.DataSource != null)
                {
                    // A DataSource that is not a List<DetailBindingType> sets _dataSource to null
                    // here, and the method then returns null.
                    _dataSource = treeList.DataSource as List<DetailBindingType>;
                }

                if (_dataSource != null)
                {
                    // Takes the first record with that ID, so with duplicate IDs the earlier
                    // record in the list wins.
                    List<DetailBindingType> dts = _dataSource.Where(p => p.ID == hitInfo.Node.GetValue("ID").ToString()).ToList();
                    if(dts.Count > 0)
                    {
                        return dts[0];
                    }
                    else
                    {
                        return null;
                    }
                }

            
            return null;
        }

        /// <summary>
        /// 将数据源绑定到树
        /// </summary>
        ///调用前必须将指标表配置成需要的 MacroDataType 状态
        private void DirectBindTree(List<DetailBindingType> data)
        {
            // A null list is logged and ignored, and the tree keeps its previous binding.
            if (data == null)
            {
                Logger.Write("The tree data source is empty.");
                return;
            }

            try
            {
                treeList.BeginUnboundLoad();
                _dataSource = data;
                // 重置数据集合
                treeList.DataSource = null;
                treeList.DataSource = _dataSource;
            }

            catch (Exception ex)
            {
                Logger.Write(ex);
            }
            finally
            {
                treeList.EndUnboundLoad();
            }
        }


        /// <summary>
        /// 在主树中新增并选定一个节点，此时应及时将要显示的指标数据更新，并默认增加它
        /// </summary>
        public void LocateNodeAdd2Tempalte(MacroDataType macroType, DataRow row)
        {
            // STR_MACROCODE is the node ID and STR_PARENTCODE its parent. A node that is not in
            // the tree is loaded on demand only when STR_FLAG is "0".
            TreeListNode n1 = treeList.FindNodeByFieldValue("ID", row["STR_MACROCODE"]);
            if (n1 == null && row["STR_FLAG"].ToString() == "0")
            {
                if (TryAppendChildNode2Tree(row["STR_PARENTCODE"].ToString(), macroType))
                {
                    n1 = treeList.FindNodeByFieldValue("ID", row["STR_MACROCODE"]);
                }
            }
            if (n1 != null)
            {
                treeList.SetFocusedNode(n1); //隐含了ExpandParentNode方法（检测一级兄丁）
                // int.Parse throws if STR_FLAG is not an integer. With Flag 0 the node becomes the
                // only selection and is sent to OtherIndicators2Grid; any other flag only moves
                // the focus.
                int Flag = int.Parse(row["STR_FLAG"].ToString());
                if (Flag == 0)
                {
                    treeList.Selection.Clear();
                    treeList.Selection.Add(n1);
                    AddIndicators();//只有紧急添加节点时才做
                }
            }
        }
        //取收藏指标
        public void LocateNodeAdd2Tempalte(MacroDataType macroType, object[] row)
        {
            // Same as the DataRow overload but with no flag: row[0] is the ID and row[1] the
            // parent ID, and a found node is always selected and sent to the grid.
            TreeListNode n1 = treeList.FindNodeByFieldValue("ID", row[0]);
            if (n1 == null)
            {
                if (TryAppendChildNode2Tree(row[1].ToString(), macroType))
                {
                    n1 = treeList.FindNodeByFieldValue("ID", row[0]);
                }
            }
            if (n1 != null)
            {
                treeList.SetFocusedNode(n1); //隐含了ExpandParentNode方法（检测一级兄丁）
                treeList.Selection.Clear();
                treeList.Selection.Add(n1);
                AddIndicators();//只有紧急添加节点时才做
            }
        }

        /// <summary>
        /// Runs synchronously, so the selection it reads is the one set just before the call.
        /// </summary>
        private void AddIndicators()
        {
            IEnumerable<MacroIndicator> q = GetSelectIndicatorsFromTree();
            if (this.OtherIndicators2Grid != null)
            {
                this.OtherIndicators2Grid.Invoke(q);
            }
        }

        /// <summary>
        /// 当节点不存在时，若能从数据库中找出，则返回true
        /// </summary>
        bool TryAppendChildNode2Tree(string parentID, MacroDataType treeType)
        {
            // Unlike AppendChildNodes, this fetches on the calling thread and appends right away,
            // so the caller can search for the new node as soon as it returns.
            bool succeeded = false;
            TreeListNode parentNode = treeList.FindNodeByFieldValue("ID", parentID);
            List<DetailBindingType> dts = DataTransformer.GetTreeLeafNodeData(parentNode, treeType);
            if (dts.Count > 0)
            {
                this.AppendNodes(dts, parentNode);
                succeeded = true;
            }
            return succeeded;
        }

        private void SetColumns()
        {    
            try
            {
                treeList.BeginUpdate();
                treeList.Columns.Clear();
                // These base-control settings must match the DetailBindingType fields: ID is the
                // key, ParentID builds the hierarchy and Category tells the node kinds apart.
                this.EmKeyFieldName = "ID";
                this.EmDataMember = "Name";   //不同客户端需求：树头部的显示内容可能不会相同
                this.EmColumnCaption = "指标树";
                this.EmParentFieldName = "ParentID";
                this.EmKeyFieldCategory = "Category"; //节点类别字段名称（指标名称、频度、...）                   

                treeList.KeyFieldName = this.EmKeyFieldName;
                treeList.ParentFieldName = this.EmParentFieldName;
                treeList.OptionsView.AutoWidth = false;
                ///所有树的字段定义合并成一个闭合表，根据需要可自定义现实的字段名称(与实体属性的映射关系)
               
                ///处理数层的列
                TreeListColumn column = null;
                // One column is made per entry of DicIndicatorTreeColumnsSetting, in the
                // dictionary's enumeration order. With eight slots, a ninth entry throws
                // IndexOutOfRangeException; with no entries, columns[0] is null and the width line
                // throws.
                TreeListColumn[] columns = new TreeListColumn[8];//{零时列，第二列列名}
                int count = 0;
                foreach (KeyValuePair<string, string> item in ControlsConstant.DicIndicatorTreeColumnsSetting)
                {
                    column = new TreeListColumn();
                    column.Width = 150;
                    column.Name = item.Key;
                    column.FieldName = item.Key;
                    column.Caption = item.Value;
                    column.UnboundType = UnboundColumnType.String;
                    column.OptionsColumn.AllowEdit = false;
                    column.OptionsColumn.AllowMove = false;
                    column.OptionsColumn.AllowSort = false;
                    column.OptionsColumn.AllowSize = true;
                    column.OptionsColumn.AllowFocus = true;
                    column.Visible = true;
                    column.VisibleIndex = count;
                    columns[count] = column;
                    count++;
                }
                // The first column, which holds the tree lines, is widened to 500 while the rest
                // stay at 150.
                columns[0].Width = 500;
                treeList.Columns.AddRange(columns);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw;
            }
            finally
            {
                treeList.EndUpdate();
            }
        }
        
        private void tlIndicators_MouseDown(object sender, MouseEventArgs e)
        {
            
            // Stays true for right clicks off a cell, so the menu items are enabled in that case.
            bool notCategory = true;
            if (e.Button == MouseButtons.Right)
            {

                TreeListHitInfo hitInfo = treeList.CalcHitInfo(new Point(e.X, e.Y));

                //右键激活右键菜单
                bool HitInfoInfoItem = hitInfo.HitInfoType == HitInfoType.Cell;
                if (HitInfoInfoItem)
                {
                    //鼠标所在行是没有选中的情况下更改当前稍微的选中区域
                    if (!treeList.Selection.Contains(hitInfo.Node))
                    {
                        // Right-clicking an unselected row focuses it, while right-clicking inside
                        // an existing selection keeps the whole selection for the menu actions.
                        treeList.FocusedNode = hitInfo.Node;
                    }

                    //右键菜单是否可能有效，只需查找非叶子节点（如果有，则无效）
                    foreach (TreeListNode item in treeList.Selection)
                    {
                        // Any selected node with children disables the add, extract and
                        // add-to-custom items.
                        if (item.HasChildren)
                        {
                            notCategory = false;
                            break;
                        }
                    }
                    if (notCategory)
                    {
                        MacroIndicator macroIndex = hitInfo.Node.GetValue("Entity") as MacroIndicator;
                        if (macroIndex != null)
                        {
                            // When no selected node has children, the hit row's entity must also
                            // have Flag "0" for the items to stay enabled.
                            notCategory = macroIndex.Flag == "0";
                        }
                    }
                }

                barButtonItemAddNewIndictor.Enabled = notCategory;
                barButtonItemExtractData.Enabled = notCategory;
                barButtonItemAddToCustom.Enabled = notCategory;
            }

            //选中单节点的情况下点击组合键，可进行多节点选择（经由CalcHitInfo方法激活了 MultiSelect = true  特性）
            else if (e.Button == MouseButtons.Left && e.Clicks == 1 && Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != Keys.Control)
            {
                {
                    TreeListHitInfo hitInfo = this.treeList.CalcHitInfo(new Point(e.X, e.Y));
                    bool HitInfoInfoItem = hitInfo.HitInfoType == HitInfoType.Cell;

                    //鼠标单击事件
                    if (HitInfoInfoItem)
                    {
                        if (Control.ModifierKeys == Keys.Control)
                        {
                            hitInfo.Node.Selected = !hitInfo.Node.Selected;
                        }
                        else
                        {
                            ///只允许默认选中同级项，不能跨级（因为是根据类型来绘指标值的）
                            this.treeList.Selection.Clear();
                            hitInfo.Node.Selected = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置图片标记
        /// </summary>
        private void SetTreeNodeImages()
        {
            // Rate and Future trees get no select images and no image-click handler.
            if (_currTreeType == MacroDataType.Rate || _currTreeType == MacroDataType.Future)
            {
                return;
            }
            try
            {
                treeList.BeginUnboundLoad();
                DevExpress.Utils.ImageCollection a = new DevExpress.Utils.ImageCollection();
                // The handler is added each time this runs, so every call adds one more
                // subscription.
                treeList.SelectImageClick += new DevExpress.XtraTreeList.NodeClickEventHandler(treeList_SelectImageClick);
                treeList.SelectImageList = a;
                // One 12×12 image is added at index 0. Each node's ImgIndex field picks its image,
                // so only rows whose ImgIndex is 0 can show it.
                a.ImageSize = new System.Drawing.Size(12, 12);
                a.AddImage(ConstValues.SysMarkImg);
                treeList.ImageIndexFieldName = "ImgIndex";
                treeList.TreeLevelWidth = 0;
            }
            finally
            {
                treeList.EndUnboundLoad();
            }
        }

        void treeList_SelectImageClick(object sender, EventArgs e)
        {
            // Reads the focused node, since clicking the select image focuses that row first.
            var n = treeList.FocusedNode["Entity"];
            if (n == null)
            {
                return;
            }
            MacroIndicator macroIndex = n as MacroIndicator;
            if (macroIndex == null)
            {
                return;
            }
            string desc = macroIndex.Desc;
            if (string.IsNullOrEmpty(desc))
            {
                return;
            }
            // A new SysMark dialog is created for each click and disposed when it closes; it opens
            // modally over this control and shows the indicator's Desc text.
            using (EMBaseForm sm = new SysMark(desc))//如果放在类成员中有些异常
            {
                sm.ShowDialog(this);
            }
        }
        #endregion

        private void treeList_MouseDown(object sender, MouseEventArgs e)
        {
            // Relays treeList mouse-downs to this control's own event, so the selection logic and
            // any host handlers see clicks made on the inner tree.
            if (this.OnTreeMouseDown != null)
            {
                this.OnTreeMouseDown(sender, e);
            }
        }

        private void MacroIndustryList_Load(object sender, EventArgs e)
        {
            this.Isformloaded = true;
            // Posting InitControls lets the Load handler finish first, so the menu, options and
            // icons are set up on the next pass of the message loop.
            this.BeginInvoke(new MethodInvoker(InitControls));
        }

        private void popupMenu1_BeforePopup(object sender, CancelEventArgs e)
        {
            if (this.IsIndicatorsCiteWindowParent)
            {
                // With five links this runs once; after the removals only three links are left, so
                // later popups skip it.
                if (this.popupMenu1.LinksPersistInfo.Count > 4)
                {
                    // Index 4 is removed before index 1 so that the higher index still points at
                    // the add-to-custom entry; removing index 1 first would shift it down to 3.
                    this.popupMenu1.LinksPersistInfo.RemoveAt(4);
                    this.popupMenu1.LinksPersistInfo.RemoveAt(1);
                    // barManager1.Items uses the same order as the menu links, so indices 4 and 1
                    // remove the add-to-custom and extract items themselves.
                    barManager1.Items.RemoveAt(4);
                    barManager1.Items.RemoveAt(1);

                }
            }
        }
    }
}
