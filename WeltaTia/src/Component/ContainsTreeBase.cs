/*
 * Hosts a checkable indicator tree that lets the user pick indicators and append copies of them to
 * an IndicatorAdatper list. The constructor sets up columns and colours, then loads rows on a
 * background thread. The same reload runs on handle creation and whenever the client UI service
 * reports category or indicator changes, and binding is always marshalled back to the UI thread.
 * Adding collects fully checked leaf rows, skips duplicates, trims to Const.MaxIndicator and
 * raises events for the host. Check-state changes spread to children and parents on a worker
 * thread, and Invoke sets each child's state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using WeltaTia.Entity;
using WeltaTia.Tools;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using System.Threading;
using LanraVel;
namespace WeltaTia.Component
{
    /// <summary>
    /// Rows are told apart by the value at column index 3: "1" marks a category row and "0" an
    /// indicator row whose column index 4 holds the Indicator object.
    /// </summary>
    public class ContainsTreeBase : UserControl
    {
        //
        // 摘要:
        //     Initializes a new instance of the System.Windows.Forms.UserControl class.
        public ContainsTreeBase()
        {
            // Created before any handler can run, so OnAddIndicator always has a list to read even
            // if the host never assigns OIndicatorAdatper.
            this._oIndicatorAdatper = new IndicatorAdatper();
            InitializeComponent();

            // These subscriptions go to a process-wide singleton, so Dispose must remove them or
            // the service keeps this control reachable and keeps reloading it.
            DraviNix.ClientCallBack.GetInstance().UIService.ModCateGoryAllIsChange += new DraviNix.ClientUIService.ModCateGoryAllHandler(UIService_ModCateGoryAllIsChange);
            DraviNix.ClientCallBack.GetInstance().UIService.ModIndicatorBycategorycodeIsChange += new DraviNix.ClientUIService.ModIndicatorBycategorycodeHandler(UIService_ModIndicatorBycategorycodeIsChange);
            ConfigTreeHowToShow();
            InitDefaultUI();
            RegisterEvent();
            // The load runs off the UI thread; if it finishes before the handle exists, its result
            // is dropped and the HandleCreated reload binds the data instead.
            Thread getInitDataAndBindToTree=new Thread(new ThreadStart(GetIndicatorDataAndBindTree));
            getInitDataAndBindToTree.IsBackground = true;
            getInitDataAndBindToTree.Start();
            
        }

        void UIService_ModIndicatorBycategorycodeIsChange(bool b)
        {
            this.GetIndicatorDataAndBindTree();
        }

        void UIService_ModCateGoryAllIsChange(bool b)
        {
            this.GetIndicatorDataAndBindTree();
        }

        private void ContainsTreeBase_HandleCreated(object sender, EventArgs e)
        {
            // BeginInvoke queues the load on the UI thread; GetIndicatorDataAndBindTree then
            // queues the actual binding with a second BeginInvoke.
            BeginInvoke(new MyDelegate(this.GetIndicatorDataAndBindTree));
        }


        /// <summary>
        /// Callable from any thread: data is fetched on the caller's thread and only the binding is
        /// posted to the UI thread. Any exception, including one from loading, is swallowed, so a
        /// failed load leaves the previous tree in place.
        /// </summary>
        public void GetIndicatorDataAndBindTree()
        {
            try
            {
                DataTable dataSource = DataHelper.LoadIndexData();
                List<BindingType> lstIndicators = DataHelper.TransformToListNew(dataSource);
                // Without a live handle BeginInvoke would throw, so the loaded list is discarded
                // here rather than bound.
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    BeginInvoke(new BindDataToTreeListDelegate(BindDataToTreeList), new Object[] { lstIndicators });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Must run on the UI thread. After rebinding it strips empty categories, focuses the first
        /// remaining root and collapses everything, so each reload leaves the tree fully collapsed.
        /// </summary>
        public void BindDataToTreeList(List<BindingType> soure)
        {
            this.treeListBase.treeList.BeginUpdate();
            // Clearing first drops the old binding before the new list is attached, even when the
            // caller passes the list already bound.
            this.treeListBase.treeList.DataSource = null;
            this.treeListBase.treeList.DataSource = soure;
            this.treeListBase.treeList.EndUpdate();
            try
            {
                // Pruning errors are ignored, so a partly pruned tree is still focused and
                // collapsed.
                ClearEmptyNode(this.treeListBase.treeList.Nodes);
            }
            catch (Exception)
            {
               
            }
            TreeListNode fristNode = this.treeListBase.treeList.Nodes.FirstNode;
            if (fristNode != null)
            {
                this.treeListBase.treeList.FocusedNode = fristNode;
            }
            this.treeListBase.treeList.CollapseAll();
        }

        #region 清空为空节点
        delegate void BindDataToTreeListDelegate(System.Collections.Generic.List<BindingType> soure);

        /// <summary>
        /// Counts pruned category rows across all reloads; it is never reset or read here.
        /// </summary>
        private int emptyNodeCount = 0;

        /// <summary>
        /// Depth-first pruning: children are pruned before their parent is tested, so a category
        /// that only held empty categories is removed too. Indicator rows ("0") are never removed.
        /// </summary>
        private void ClearEmptyNode(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeListNode node = nodes[i];
                if (node[3].ToString() == "1")
                {
                    if (node.Nodes != null && node.Nodes.Count > 0)
                    {
                        ClearEmptyNode(node.Nodes);
                    }
                    if (node.Nodes != null
                        && node.Nodes.Count == 0)
                    {
                        emptyNodeCount++;
                        // RemoveAt shifts the next sibling into slot i, so i is stepped back. With
                        // [empty A, B], A goes at i=0, i becomes -1, and the loop increment checks
                        // B at 0.
                        nodes.RemoveAt(i);
                        i--;
                    }
                }
            } 
        }
        #endregion
        #region 初始化控件的UI
        /// <summary>
        /// Runs after ConfigTreeHowToShow, so the ShowCheckBoxes value set here is the later write.
        /// The focused cell starts grey and is switched between orange and grey by the focus
        /// handlers below.
        /// </summary>
        private void InitDefaultUI()
        {
            ////设置复选框可见
            this.treeListBase.treeList.OptionsView.ShowCheckBoxes = true;
            this.treeListBase.treeList.Appearance.FocusedCell.BackColor = Color.FromArgb(224, 225, 225);
            this.treeListBase.treeList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeListBase.treeList.Appearance.FocusedCell.ForeColor = Color.White;
            this.treeListBase.treeList.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeListBase.treeList.Appearance.FocusedRow.BackColor = Color.FromArgb(249, 107, 39);
            this.treeListBase.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListBase.treeList.Appearance.FocusedRow.ForeColor = Color.White;
            this.treeListBase.treeList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeListBase.treeList.Appearance.HideSelectionRow.BackColor = Color.FromArgb(224, 225, 225);
            this.treeListBase.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeListBase.treeList.LostFocus += new EventHandler(treeList1_LostFocus);
            this.treeListBase.treeList.GotFocus += new EventHandler(treeList1_GotFocus);

        }

        /// <summary>
        /// On focus, the focused cell takes the same orange as the focused row.
        /// </summary>
        void treeList1_GotFocus(object sender, EventArgs e)
        {
            treeListBase.treeList.Appearance.FocusedCell.BackColor = Color.FromArgb(249, 107, 39);
            treeListBase.treeList.Appearance.FocusedCell.Options.UseBackColor = true;
            treeListBase.treeList.Appearance.FocusedCell.ForeColor = Color.White;
            treeListBase.treeList.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        /// <summary>
        /// On losing focus, the cell returns to grey with black text, and the row left selected
        /// without focus also shows black text.
        /// </summary>
        void treeList1_LostFocus(object sender, EventArgs e)
        {
            treeListBase.treeList.Appearance.FocusedCell.BackColor = Color.FromArgb(224, 225, 225);
            treeListBase.treeList.Appearance.FocusedCell.Options.UseBackColor = true;
            treeListBase.treeList.Appearance.FocusedCell.ForeColor = Color.Black;
            treeListBase.treeList.Appearance.FocusedCell.Options.UseForeColor = true;
            treeListBase.treeList.Appearance.HideSelectionRow.ForeColor = Color.Black;
            treeListBase.treeList.Appearance.HideSelectionRow.Options.UseForeColor = true;

        }
        #endregion

        #region 注册事件
        /// <summary>
        /// Wires the tree mouse events, the four popup-menu items and the control's Load and
        /// HandleCreated events.
        /// </summary>
        public void RegisterEvent()
        {
            this.treeListBase.treeList.MouseClick += new MouseEventHandler(MouseRightClick);
            this.treeListBase.treeList.MouseDoubleClick += new MouseEventHandler(treeList_MouseDoubleClick);
            AddIndicator.ItemClick += new ItemClickEventHandler(AddIndicator_ItemClick);
            ExpandAll.ItemClick += new ItemClickEventHandler(ExpandAll_ItemClick);
            CollapseAll.ItemClick += new ItemClickEventHandler(CollapseAll_ItemClick);
            ExpandBranch.ItemClick += new ItemClickEventHandler(ExpandBranch_ItemClick);
            this.Load += new EventHandler(ContainsTreeBase_Load);
            this.HandleCreated += new EventHandler(ContainsTreeBase_HandleCreated);
        }

        void ContainsTreeBase_Load(object sender, EventArgs e)
        {
            treeListBase.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        void ExpandBranch_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Relies on the right-click handler leaving this item enabled only over a collapsed
            // category with children, so FocusedNode is set when it runs.
            this.treeListBase.treeList.FocusedNode.ExpandAll();
        }

        /// <summary>
        /// 树双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = treeListBase.treeList.CalcHitInfo(e.Location);
            if (hitInfo.HitInfoType == HitInfoType.Cell)
            {
                treeListBase.treeList.SetFocusedNode(hitInfo.Node);
                // Double-clicking an indicator row focuses it and then runs the same add as the
                // menu item, which takes whatever rows are currently checked.
                if (hitInfo.Node.GetValue(3).ToString() == "0")
                {
                    OnAddIndicator();
                }
            }

        }

        /// <summary>
        /// 树鼠标右键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseRightClick(object sender, MouseEventArgs e)
        {
            // Chooses which menu items are enabled from what lies under the cursor before showing
            // the menu.
            if (e.Button == MouseButtons.Right)
            {
                TreeListHitInfo treeListHitInfo = this.treeListBase.treeList.CalcHitInfo(e.Location);
                //判断鼠标判断点是否在treeList上
                if (treeListHitInfo.HitInfoType == HitInfoType.Cell)
                {
                    this.treeListBase.treeList.SetFocusedNode(treeListHitInfo.Node);
                    // Category row: adding is off. Expand Branch is on only when the category has
                    // children and is collapsed. Indicator row: adding is on and Expand Branch is
                    // off. ExpandAll and CollapseAll keep whatever state they already had.
                    if (treeListHitInfo.Node.GetValue(3).ToString() == "1")
                    {
                        this.AddIndicator.Enabled = false;
                        if (treeListHitInfo.Node.HasChildren)
                        {
                            if (treeListHitInfo.Node.Expanded)
                            {
                                this.ExpandBranch.Enabled = false;
                            }
                            else
                            {
                                this.ExpandBranch.Enabled = true;
                            }
                        }
                        else
                        { 
                            this.ExpandBranch.Enabled = false; 
                        }
                    }
                    else
                    {
                        this.AddIndicator.Enabled = true;
                        this.ExpandBranch.Enabled = false;
                    }
                    popupMenu.ShowPopup(System.Windows.Forms.Cursor.Position);//打开右键的菜单
                }//判断鼠标判断点是否在grid上，如果不是，则只展开或着收起
                else
                {
                    // Off a cell, only the whole-tree expand and collapse items are usable.
                    this.ExpandAll.Enabled = true;
                    this.CollapseAll.Enabled = true;
                    this.AddIndicator.Enabled = false;
                    this.ExpandBranch.Enabled = false;
                    popupMenu.ShowPopup(System.Windows.Forms.Cursor.Position);//打开右键的菜单
                }
            }
        }
        #endregion

        #region 配置树的显示方式
        /// <summary>
        /// 配置树的显示方式
        /// </summary>
        public void ConfigTreeHowToShow()
        {
            //设置过滤行显示的方式
            treeListBase.EmFilterFormNoticeText = "输入指标名称:";
            //是否显示过滤 为True 显示
            treeListBase.EmIsShowFilterBar = true;
            //是否在树形列表(TreeList) 中显示检验框
            treeListBase.EmIsShowCheckedBox = false;
            //注册树控件事件
            treeListBase.InitProperty();
            //初始化控件事件
            treeListBase.InitEvents();
            //初始化控件属性
            treeListBase.InitControl();
            // The four field names are assigned right before the empty checks below, so those
            // checks pass and the column setup always runs.
            treeListBase.EmKeyFieldName = "ID";
            treeListBase.EmDataMember = "Name";
            treeListBase.EmColumnCaption = "指标树";
            treeListBase.EmParentFieldName = "ParentID";
            treeListBase.EmKeyFieldCategory = "Category";
            //绑定过滤行 为TextEdit 设定其自动过滤
            treeListBase.InitFilterData();
            if (treeListBase.EmKeyFieldName == "")
            {
                return;
            }
            if (treeListBase.EmDataMember == "")
            {
                return;
            }
            if (treeListBase.EmParentFieldName == "")
            {
                return;
            }
            if (treeListBase.EmKeyFieldCategory == "")
            {
                return;
            }
            //为数控件绑定数据
            try
            {
                // Rebuilds every column from BindingType by reflection, one column per public
                // property, named after the property and hidden. The only visible column is the
                // one named by EmDataMember.
                this.treeListBase.treeList.Nodes.Clear();
                this.treeListBase.treeList.Columns.Clear();
                Type objType = typeof(BindingType);
                // Eight slots: a ninth public property on BindingType throws
                // IndexOutOfRangeException, which the catch rethrows.
                TreeListColumn[] dataColumn = new TreeListColumn[8];
                int i = 0;
                //动态绑定列名与绑定类的字段名
                foreach (System.Reflection.PropertyInfo p in objType.GetProperties())
                {
                    string typePath = p.PropertyType.FullName;
                    TreeListColumn _dataColumn = new TreeListColumn();
                    _dataColumn.Name = p.Name;
                    _dataColumn.FieldName = p.Name;
                    _dataColumn.Caption = p.Name;
                    // The column's UnboundType is derived by treeListBase from the property's full
                    // type name.
                    _dataColumn.UnboundType = treeListBase.SwitchDataColumnType(typePath);
                    //设置对应树表格的列名
                    _dataColumn.Visible = false;
                    dataColumn[i] = _dataColumn;
                    i++;
                }
                this.treeListBase.treeList.Columns.AddRange(dataColumn);
                this.treeListBase.treeList.KeyFieldName = treeListBase.EmKeyFieldName;
                this.treeListBase.treeList.ParentFieldName = treeListBase.EmParentFieldName;
                // Indexing by name throws if BindingType has no property named "Name".
                this.treeListBase.treeList.Columns[treeListBase.EmDataMember].Visible = true;
                this.treeListBase.treeList.Columns[treeListBase.EmDataMember].Visible = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region 增加指标事件
        /// <summary>
        /// 添加指标事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AddIndicator_ItemClick(Object sender, ItemClickEventArgs e)
        {
            OnAddIndicator();
        }
        /// <summary>
        /// 添加指标，选中的指标加入到指标适配器中
        /// </summary>
        public void OnAddIndicator()
        {
            // Reset before collecting, because IsHasTheSameIndicator sets it as a side effect of
            // the walk.
            IfAddTheSameIndictor = false;
            int count = OIndicatorAdatper.Indicators.Count;
            List<Indicator> lstIndicators = new List<Indicator>();
            GetSelectedIndicator(this.treeListBase.treeList.Nodes, ref lstIndicators);
            // Nothing new to add: a duplicate warning is shown when every checked indicator was
            // already present, and the method returns.
            if (lstIndicators.Count == 0)
            {
                if (IfAddTheSameIndictor)
                {
                    string message = "包含重复指标，自动忽略重复指标。";
                    if (message != string.Empty && EventShowMessage != null)
                    {
                        EventShowMessage(message);
                    }
                }
                return;
            }
            else
            {
                // The host can veto the whole add by returning true for the projected total. For
                // example, 3 existing plus 5 new asks about 8.
                if (EventIsOverLimitByIndiCount != null)
                {
                    if (EventIsOverLimitByIndiCount(lstIndicators.Count + count))
                    {
                        return;
                    }
                }
            }

            // Copies are appended in tree order, so any trim below drops the last-checked ones
            // first.
            foreach (Indicator ind in lstIndicators)
            {

                OIndicatorAdatper.Indicators.Add(ind);
            }
            {
                string message = string.Empty;
                if (IfAddTheSameIndictor)
                {
                    message = "包含重复指标，自动忽略重复指标。";
                }
                if (OIndicatorAdatper.Indicators.Count != count)
                {

                    // Enforces the hard cap after the host check. For example, with 3 existing, 5
                    // added and a limit of 6, RemoveRange(6, 2) drops the last two added.
                    if (OIndicatorAdatper.Indicators.Count > Const.MaxIndicator)
                    {
                        OIndicatorAdatper.Indicators.RemoveRange(Const.MaxIndicator, OIndicatorAdatper.Indicators.Count - Const.MaxIndicator);
                        message += "\n选定的指标数量超过" + Const.MaxIndicator + ",\n超过部分自动忽略。";
                    }
                    if (message != string.Empty && EventShowMessage != null)
                    {
                        EventShowMessage(message);
                    }
                    // Changed is set before EventAddIndicator fires, so handlers see the adapter
                    // already marked changed.
                    OIndicatorAdatper.Changed = true;
                    if (EventAddIndicator != null && OIndicatorAdatper.Indicators.Count != 0)
                    {
                        EventAddIndicator(this, new EventArgs());
                        if (EventCustomerConfigChanged != null)
                        {
                            EventCustomerConfigChanged();
                        }
                    }
                }
                else
                {
                    OIndicatorAdatper.Changed = false;

                    if (message != string.Empty && EventShowMessage != null)
                    {
                        EventShowMessage(message);
                    }
                }
            }
           
        }


        /// <summary>
        /// Recursive walk that appends a fresh copy of each fully checked indicator row not already
        /// in the adapter. It also resets every visited checked or indeterminate row to Unchecked,
        /// so checks are consumed by one add.
        /// </summary>
        private void GetSelectedIndicator(TreeListNodes nodes, ref List<Indicator> listIndicators)
        {
            // Nothing is collected unless the tree has a selected row, even when boxes are
            // checked.
            if (treeListBase.treeList.Selection.Count == 0)
            {
                return;
            }
            foreach (TreeListNode node in nodes)
            {
                // Indeterminate categories are descended into because some of their children are
                // checked.
                if (node.CheckState != CheckState.Unchecked)
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        if (node.GetValue(3).ToString() == "0")
                        {
                            //所绑定的对象
                            WeltaTia.Entity.Indicator myIndicator = (WeltaTia.Entity.Indicator)node.GetValue(4);
                            // A row whose column index 4 value is not an Indicator makes the cast
                            // throw; a null value is skipped.
                            if (myIndicator != null)
                            {
                                Indicator indicator = new Indicator();

                                indicator._CNName = myIndicator._CNName;
                                indicator.Code = myIndicator.Code;
                                indicator.DataSourceName = myIndicator.DataSourceName;
                                indicator.ENName = myIndicator.ENName;
                                // Each added copy takes its ID from Const.ID, not from the source
                                // indicator, skipping IDs the sheet's indicators already hold (a
                                // sheet from a template keeps the IDs it was saved with).
                                do
                                {
                                    indicator.ID = Const.ID.ToString();
                                } while (OIndicatorAdatper.Indicators.Exists(x => x.ID == indicator.ID));
                                indicator.IndexDescription = myIndicator.IndexDescription;
                                indicator.IndicatorType = myIndicator.IndicatorType;
                                indicator.parameter = myIndicator.parameter;
                                indicator.StaticName = myIndicator.StaticName;
                                // UnitType is taken from the unit text in this order, so a unit
                                // containing both "股" and "元" gets "2". A unit with none of the
                                // markers leaves UnitType unset.
                                string strUnit = myIndicator.GetUnit();
                                if (strUnit != null)
                                {
                                    indicator.Unit = strUnit;

                                    if (strUnit.Contains("股"))
                                    {
                                        indicator.UnitType = "2";
                                    }
                                    else if (strUnit.Contains("元"))
                                    {
                                        indicator.UnitType = "21";
                                    }
                                    else if (strUnit.Contains("%") || strUnit.Contains("‰"))
                                    {
                                        indicator.UnitType = "4";
                                    }
                                }
                                // Duplicates are tested only against the adapter's existing list,
                                // not against copies collected earlier in this walk.
                                if (!IsHasTheSameIndicator(OIndicatorAdatper.Indicators, indicator))
                                {
                                    listIndicators.Add(indicator);
                                }
                            }
                        }
                        else if (node.Nodes != null && node.Nodes.Count > 0)//树的非末级，是分类，通过递归搜探树的所有分支
                        {
                            GetSelectedIndicator(node.Nodes, ref listIndicators);
                        }
                    }
                    else if (node.Nodes != null && node.Nodes.Count > 0)//树的非末级，是分类，通过递归搜探树的所有分支
                    {
                        GetSelectedIndicator(node.Nodes, ref listIndicators);
                    }
                    // Runs after the row is handled, so a category's own check is cleared after
                    // its children are walked.
                    node.CheckState = CheckState.Unchecked;//清除绑定的选项 

                }
            }
        }
        /// <summary>
        /// Set by IsHasTheSameIndicator when any checked indicator was skipped as a duplicate; read
        /// by OnAddIndicator to add the duplicate notice.
        /// </summary>
        private bool IfAddTheSameIndictor = false;

        private bool IsHasTheSameIndicator(List<Indicator> indicators, Indicator ind)
        {

            foreach (Indicator ind1 in indicators)
            {
                // Two indicators count as the same only when both Code and ENName match; ID is
                // ignored, since every copy gets a new one.
                if (ind1.Code == ind.Code && ind1.ENName == ind.ENName)
                {
                    IfAddTheSameIndictor = true;
                    return true;
                }
            }
            return false;

        }
        #endregion

        #region 折叠全部
        private void CollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.treeListBase.treeList.CollapseAll();
        }

        private void ExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.treeListBase.treeList.ExpandAll();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 增加指标事件
        /// </summary>
        public event WeltaTia.Entity.DelegateEvent.AddIndicator EventAddIndicator;
        /// <summary>
        /// 定制变化
        /// </summary>
        public event WeltaTia.Entity.DelegateEvent.CustomerConfigChanged EventCustomerConfigChanged;

        private IndicatorAdatper _oIndicatorAdatper;

        /// <summary>
        /// Indicator适配器
        /// </summary>
        public IndicatorAdatper OIndicatorAdatper
        {
            get { return _oIndicatorAdatper; }
            set { _oIndicatorAdatper = value; }
        }
        /// <summary>
        /// 消息框显示事件
        /// </summary>
        public event WeltaTia.Entity.DelegateEvent.ShowMessage EventShowMessage;

        /// <summary>
        /// 根据指标个数显示消息框事件
        /// </summary>
        public event WeltaTia.Entity.DelegateEvent.IsOverColLimitByIndiCount EventIsOverLimitByIndiCount;
        #endregion

        #region 设定复选框选中和半选中
        /// <summary>
        /// Call counter for SetCheckedChildNodes, shared across recursion and reset by
        /// treeList_AfterCheckNode before each propagation.
        /// </summary>
        private int count = 0;

        /// <summary>
        /// 设置子节点的复选框状态
        /// </summary>
        /// <param name="treeListNode">当前节点</param>
        /// <param name="checkState">节点对应的复选框状态</param>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // Every 50th call sleeps 50 ms, spacing out the Invoke calls so a large branch does
            // not flood the UI thread in one burst.
            count++;
            if (count == 50)
            {
                count = 0;
                Thread.Sleep(50);
            }
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                // Each child's state is set through Invoke, which blocks this worker until the UI
                // thread applies it, then recursion continues into that child.
                this.treeListBase.treeList.Invoke(new MyDel(CheckNode), new object[] { treeListNode.Nodes[i], checkState });
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }

        private void CheckNode(TreeListNode treeListNode, CheckState checkState)
        {
            treeListNode.CheckState = checkState;
        }


        /// <summary>
        /// 父节点遍历设置复选框状态为半选
        /// </summary>
        /// <param name="treeListNode">当前节点</param>
        /// <param name="checkState">用户选中的复选框状态</param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // Walks up to the root. A parent takes checkState only if every child already equals
            // it; otherwise it becomes Indeterminate. With children [Checked, Unchecked] and
            // Checked, the loop breaks at the second child, and the grandparent then also sees a
            // mismatch.
            if (treeListNode.ParentNode == null)
                return;
            CheckState ckStaPar = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState strCur = treeListNode.ParentNode.Nodes[i].CheckState;
                if (checkState != strCur)
                {
                    ckStaPar = CheckState.Indeterminate;
                    break;
                }
                else
                    ckStaPar = checkState;
            }
            treeListNode.ParentNode.CheckState = ckStaPar;
            // The original checkState is passed up, not the parent's new state, so every ancestor
            // is compared against the user's choice.
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }

        /// <summary>
        /// 树形列表单击结点事件
        /// </summary>
        /// <param name="e"></param>
        private void treeList_AfterCheckNode(object sender, NodeEventArgs e)
        {

            // Resets the sleep counter and moves propagation off the UI thread.
            count = 0;
            Thread thread = new Thread(new ParameterizedThreadStart(CheckNode));
            thread.IsBackground = true;
            thread.Start(e);


        }
        /// <summary>
        /// 在非主UI线程更新界面 
        /// </summary>
        /// <param name="parm"></param>
        private void CheckNode(object parm)
        {
            // The handler is detached while children and parents are updated and reattached
            // afterwards.
            this.treeListBase.treeList.AfterCheckNode -= new NodeEventHandler(treeList_AfterCheckNode);
            NodeEventArgs e = (NodeEventArgs)parm;
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
            this.treeListBase.treeList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeList_AfterCheckNode);
        }
        delegate void MyDel(TreeListNode treeListNode, CheckState checkState);
        
        delegate void MyDelegate()
    ;
        #endregion

        /// <summary>
        /// Unhooks the singleton events, clears the bound list and disposes the menu items and tree
        /// before the designer container. Any failure in that part is logged and does not stop
        /// components and base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (DraviNix.ClientCallBack.GetInstance() != null && DraviNix.ClientCallBack.GetInstance().UIService != null)
                {
                    DraviNix.ClientCallBack.GetInstance().UIService.ModCateGoryAllIsChange -= new DraviNix.ClientUIService.ModCateGoryAllHandler(UIService_ModCateGoryAllIsChange);
                    DraviNix.ClientCallBack.GetInstance().UIService.ModIndicatorBycategorycodeIsChange -= new DraviNix.ClientUIService.ModIndicatorBycategorycodeHandler(UIService_ModIndicatorBycategorycodeIsChange);
                }
                // The as-cast yields null if DataSource holds something other than
                // List<BindingType>.
                if (treeListBase != null && treeListBase.treeList != null && treeListBase.treeList.DataSource != null)
                {
                    (treeListBase.treeList.DataSource as List<BindingType>).Clear();
                }
                if (barManager != null)
                {
                    barManager.Dispose();
                    barManager = null;
                }
                if (popupMenu != null)
                {
                    popupMenu.Dispose();
                    popupMenu = null;
                }
                if (AddIndicator != null)
                {
                    AddIndicator.Dispose();
                    AddIndicator = null;
                }
                if (ExpandAll != null)
                {
                    ExpandAll.Dispose();
                    ExpandAll = null;
                }
                if (CollapseAll != null)
                {
                    CollapseAll.Dispose();
                    CollapseAll = null;
                }
                if (ExpandBranch != null)
                {
                    ExpandBranch.Dispose();
                    ExpandBranch = null;
                }
                if (treeListBase != null)
                {
                    treeListBase.Dispose();
                    treeListBase = null;
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.NormalLog);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the popup menu in the order Add, Expand All, Collapse All, Expand Branch; a true
        /// flag starts a new group before that item. EmIsShowFilterBar is set false here but true
        /// later by ConfigTreeHowToShow, which runs after this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainsTreeBase));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.ExpandBranch = new DevExpress.XtraBars.BarButtonItem();
            this.AddIndicator = new DevExpress.XtraBars.BarButtonItem();
            this.ExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.CollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.treeListBase = new MyTreeListBase();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ExpandBranch,
            this.AddIndicator,
            this.ExpandAll,
            this.CollapseAll});
            this.barManager.MaxItemId = 4;
            // 
            // ExpandBranch
            // 
            this.ExpandBranch.Caption = "展开分支";
            // 
            // AddIndicator
            // 
            this.AddIndicator.Caption = "添加指标";
            // 
            // ExpandAll
            // 
            this.ExpandAll.Caption = "全部展开";
            // 
            // CollapseAll
            // 
            this.CollapseAll.Caption = "全部收缩";
            // 
            // treeListBase
            // 
            this.treeListBase.AutoSize = true;
            this.treeListBase.BackColor = System.Drawing.Color.Transparent;
            this.treeListBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListBase.EmIsShowCheckedBox = false;
            this.treeListBase.EmIsShowFilterBar = false;
            this.treeListBase.IsCustomDrawNode = true;
            this.treeListBase.Location = new System.Drawing.Point(0, 0);
            this.treeListBase.Margin = new System.Windows.Forms.Padding(0);
            this.treeListBase.Size = new System.Drawing.Size(236, 362);
            this.treeListBase.TabIndex = 0;
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.AddIndicator, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.ExpandAll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.CollapseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.ExpandBranch, true)});
            this.popupMenu.Manager = this.barManager;
            // 
            // ContainsTreeBase
            // 
            this.Controls.Add(this.treeListBase);
            this.Size = new System.Drawing.Size(236, 362);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem AddIndicator;
        private DevExpress.XtraBars.BarButtonItem ExpandAll;
        private DevExpress.XtraBars.BarButtonItem CollapseAll;
        private DevExpress.XtraBars.BarButtonItem ExpandBranch;
        /// <summary>
        /// Public so hosts can reach the inner tree; Dispose sets it to null.
        /// </summary>
        public MyTreeListBase treeListBase;
    }
}
