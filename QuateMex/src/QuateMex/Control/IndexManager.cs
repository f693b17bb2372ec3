/*
 * Hosts the indicator management screen: a left column with two IndexTreeList panes (custom
 * indicators above, selectable indicators below) and an IndexManagerRight editor filling the rest.
 * A single click on a custom indicator deserializes its definition, loads it into the editor and
 * picks an editor status depending on whether its ID is listed in OcupiedIndicatorCodes. A double
 * click on a selectable indicator inserts a braced token into the editor's expression text and
 * records the indicator under that token. Editor events toggle the custom tree's enabled state and
 * row highlight. Deleting rewrites the local custom list and rebinds the tree.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;


using QuateMex.Domain;
using QuateMex.Window;
using QuateMex.Entity;
using QuateMex.Util;
using TorroVan.Event;
using QuateMex.Events;
using LanraVel;
using QuateMex.Data;
using static QuateMex.Entity.EventAndDelegate;
using CyriTo;

namespace QuateMex.Control
{
    /// <summary>
    /// Owns three child views that share one selection: _currentBingdingType here and
    /// currentBingdingType on the right pane are set together on a tree click, and the delete
    /// handler reads the local copy back.
    /// </summary>
    public class IndexManager : CyriTo.ControlBase
    {
        #region 变量定义

        /// <summary>
        /// Defaults to STOCK; both trees are bound with this field during Load, so it must be set
        /// through IndexType before the control loads to affect the initial trees.
        /// </summary>
        private QuateMex.Util.EnumIndicatorCategory indexType = EnumIndicatorCategory.STOCK;

        private IndexMainForm indexMainForm = null;

        /// <summary>
        /// 所属的指标主窗体
        /// </summary>
        public IndexMainForm IndexMainForm
        {
            get
            {
                return indexMainForm;
            }
            set
            {
                indexMainForm = value;
            }
        }

        /// <summary>
        /// 当前指标系统类型
        /// </summary>
        public QuateMex.Util.EnumIndicatorCategory IndexType
        {
            get
            {
                return indexType;
            }
            set
            {
                indexType = value;
                // Pushes the category to both trees and the editor but does not rebind, so trees
                // that are already loaded keep their contents until they are rebound.
                this.indexTreeList1.IndexType = value;
                this.indexTreeList2.IndexType = value;
                this.indexManagerRight1.IndexType = value;
            }
        }

        /// <summary>
        /// 已经被占用了的指标ID
        /// </summary>
        public List<string> OcupiedIndicatorCodes = new List<string>();

        /// <summary>
        /// 鼠标右键时间
        /// </summary>
        private MouseEventArgs eventArgs = null;

        /// <summary>
        /// 存储本地的自定义指标集合
        /// </summary>
        private List<BindingType> LocalCustomizedIndicator = null;

        /// <summary>
        /// 当前选中的对象
        /// </summary>
        private BindingType _currentBingdingType = null;

        public CyriTo.IApp App
        {
            // Resolved from the service locator on every access rather than cached.
            get { return CyriTo.ServiceHelper.GetService<CyriTo.IApp>(); }
        }

        #endregion

        #region 构造函数和事件处理
        public IndexManager()
        {
            InitializeComponent();
            // Starts in the saved state so the first click on a custom indicator does not prompt
            // to save.
            WinParameterSetUp.NewCreateIndexSaved = true;
        }

        private void BindIndexManager_Load(object sender, EventArgs e)
        {
            indexTreeList1.BindDefinTreeList(indexType);
            this.indexTreeList2.ShowMyIndicator = false; //指标管理界面不显示自定义指标子树
            indexTreeList2.BindToTreeList(indexType);

            // Handlers are attached only after both trees are bound, and the editor is put into
            // InitialStatus as the last step.
            this.indexManagerRight1.afterSaveIndicator += new QuateMex.Events.CommEvents.SaveIndexEvent(RefreshIndicatorTree);

            indexTreeList1.OnTreeListOnceClick += new TorroVan.Event.TreeListCustomEvent.TreeListOnceClickEventHandle(indexTreeList1_OnTreeListOnceClick);
            indexTreeList2.OnTreeListDoubleClick += new TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle(indexTreeList2_OnTreeListDoubleClick);
            indexTreeList2.OnTreeListMouseUp += new TorroVan.Event.TreeListCustomEvent.TreeListMouseUpEventHandle(indexTreeList2_OnTreeListMouseUp);

            this.indexManagerRight1.BardelindexButton.ItemClick += new ItemClickEventHandler(BardelindexButton_ItemClick);

            this.indexManagerRight1.eventAfterClickNewIndicatorButton += new delegateAfterClickNewIndicatorButton(indexManagerRight1_eventAfterClickNewIndicatorButton);

            this.indexManagerRight1.eventAfterEditCustmizedIndicator += new delegateAfterEditCustomizedIndicator(indexManagerRight1_eventAfterEditCustmizedIndicator);
            this.indexManagerRight1.eventAfterSaveCustmizedIndicator += new delegateAfterSaveCustomizedIndicator(indexManagerRight1_eventAfterSaveCustmizedIndicator);
            this.indexManagerRight1.eventAfterRevertCustomizedIndicator += new delegateAfterRevertCustomizedIndicator(indexManagerRight1_eventAfterRevertCustomizedIndicator);
            this.indexManagerRight1.eventAfterSelectCustomizedIndicator += new delegateAfterSelectCustomizedIndicator(indexManagerRight1_eventAfterSelectCustomizedIndicator);
            this.indexManagerRight1.eventAfterSelectAnOccupiedIndicator += new delegateAfterSelectAnOccupiedIndicator(indexManagerRight1_eventAfterSelectAnOccupiedIndicator);
            indexManagerRight1.SetControlStatus(QuateMex.Control.IndexManagerRight.ControlStatus.InitialStatus);

        }

        /// <summary>
        /// 删除了之前的指标之后的处理机制
        /// </summary>
        private void afterDeleteIndicator()
        {
            // Paints the focused, selected and unfocused-selection rows white, undoing the orange
            // highlight from indexManagerRight1_eventAfterSelectCustomizedIndicator, then drops
            // the current selection.
            this.indexTreeList1.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Refresh();

            _currentBingdingType = null;
        }

        /// <summary>
        /// 当点击“新建指标”按钮之后的处理机制
        /// </summary>
        private void indexManagerRight1_eventAfterClickNewIndicatorButton()
        {
            // Re-enables the custom tree, which is disabled while editing, and clears the
            // highlight and the selection so nothing from the tree stays selected for the new
            // indicator.
            this.indexTreeList1.Enabled = true;
            this.indexTreeList1.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Refresh();

            _currentBingdingType = null;
        }

        private void indexManagerRight1_eventAfterSelectAnOccupiedIndicator()
        {
        }

        /// <summary>
        /// 当选择编辑一个自定义指标之后的处理机制
        /// </summary>
        private void indexManagerRight1_eventAfterSelectCustomizedIndicator()
        {
            // Highlights the selected custom indicator in orange for all three row states, so it
            // stays visible even when the tree loses focus; the white resets in the other handlers
            // undo this.
            this.indexTreeList1.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.indexTreeList1.treeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(249, 107, 39);
        }

        /// <summary>
        /// 当指标编辑界面编辑界面的修改被还原之后的处理机制
        /// </summary>
        private void indexManagerRight1_eventAfterRevertCustomizedIndicator()
        {
            // Revert only re-enables the tree; the highlight and the current selection are kept.
            this.indexTreeList1.Enabled = true;
        }

        /// <summary>
        /// 当指标编辑界面编辑界面的修改被保存之后的处理机制
        /// </summary>
        private void indexManagerRight1_eventAfterSaveCustmizedIndicator()
        {
            // After a save, the tree is re-enabled, the highlight is reset to white and the
            // selection is cleared, so a later delete click with nothing selected falls back to
            // InitialStatus.
            this.indexTreeList1.Enabled = true;
            this.indexTreeList1.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.indexTreeList1.treeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.indexTreeList1.treeList.Refresh();

            _currentBingdingType = null;
        }

        /// <summary>
        /// 当“编辑指标”按钮按下之后的处理机制
        /// </summary>
        private void indexManagerRight1_eventAfterEditCustmizedIndicator()
        {
            // Locks the custom tree while an indicator is being edited; the revert, save and
            // new-indicator handlers unlock it.
            this.indexTreeList1.Enabled = false;
        }

        private void ReleaseEvents()
        {
            // Detaches handlers attached in BindIndexManager_Load; a fresh delegate instance
            // removes the earlier one because delegates compare equal by target and method. The
            // null checks let a second Dispose call skip fields already set to null.
            if (indexManagerRight1 != null)
            {
                this.indexManagerRight1.afterSaveIndicator -= new QuateMex.Events.CommEvents.SaveIndexEvent(RefreshIndicatorTree);

                // 删除指标
                this.indexManagerRight1.BardelindexButton.ItemClick -= new ItemClickEventHandler(BardelindexButton_ItemClick);
            }
            if (indexTreeList1 != null)
            {
                indexTreeList1.OnTreeListOnceClick -= new TorroVan.Event.TreeListCustomEvent.TreeListOnceClickEventHandle(indexTreeList1_OnTreeListOnceClick);
            }

            if (indexTreeList2 != null)
            {
                indexTreeList2.OnTreeListDoubleClick -= new TorroVan.Event.TreeListCustomEvent.TreeListDoubleClickEventHandle(indexTreeList2_OnTreeListDoubleClick);
                indexTreeList2.OnTreeListMouseUp -= new TorroVan.Event.TreeListCustomEvent.TreeListMouseUpEventHandle(indexTreeList2_OnTreeListMouseUp);
            }

        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 目的：将要修改的对象显示在自定义指标的输入区域
        /// </summary>
        /// <param name="ix"></param>
        private void ShowDefineIndex(DefineIndicator ix)
        {
            // Only forwards to the right pane, which shows the definition in its input area.
            indexManagerRight1.ShowCustomizedIndicator(ix);


        }

        public bool SaveCustomerIndex()
        {
            // Returns the right pane's save outcome; the click handler treats false as a reason to
            // keep the current indicator loaded.
            return indexManagerRight1.SaveCustomizedIndicator();
        }

        #endregion
        #region 自己处理部分的事件

        /// <summary>
        /// 树形菜单点击时的触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="bindingType"></param>
        private void indexTreeList1_OnTreeListOnceClick(object sender, MouseEventArgs e, BindingType bindingType)
        {
            // With an unsaved edit pending, an OK answer attempts the save and, if it fails,
            // returns before anything changes; any other answer discards the edit by marking the
            // state saved.
            if (!WinParameterSetUp.NewCreateIndexSaved)
            {
                if (App.ShowMessageBox("系统提示", "当前指标的编辑还未保存，是否保存?", CyriTo.MessageBoxButtonType.YESNO, CyriTo.MessageBoxFormType.Warning) == DialogResult.OK)
                {
                    if (!(this.indexManagerRight1.SaveCustomizedIndicator()))
                    {
                        return;
                    }
                }
                else
                {
                    WinParameterSetUp.NewCreateIndexSaved = true;
                }


            }
            // The token maps and the global edit state are reset before being rebuilt from the
            // clicked indicator's definition.
            indexManagerRight1.DicIndicatorsInExpress.Clear();
            indexManagerRight1.IndicatorsHadAppearedInExpress.Clear();
            WinParameterSetUp.HavedEditParam = true;
            WinParameterSetUp.DefindIndicaterParamForUpdated = null;//清空指标显示
            // The entity's string form is wrapped in brackets so it deserializes as a one-element
            // list, of which only element 0 is used.
            List<DefineIndicator> deflist = LanraVel.JSONHelper.DeserializeObject<List<DefineIndicator>>("[" + bindingType.Entity.ToString() + "]");
            if (deflist != null)
            {
                // The definition's IdList becomes the editor's list of indicators in the
                // expression, and the dictionary is rebuilt from it keyed by NO; if two entries
                // share a NO, the first one is kept.
                indexManagerRight1.IndicatorsHadAppearedInExpress = deflist[0].IdList;
                indexManagerRight1.ModifyCsmIndex = deflist[0];
                ShowDefineIndex(deflist[0]);
                foreach (Indicator ix in indexManagerRight1.IndicatorsHadAppearedInExpress)
                {
                    if (indexManagerRight1.DicIndicatorsInExpress.ContainsKey(ix.NO) == false)
                    {
                        indexManagerRight1.DicIndicatorsInExpress.Add(ix.NO, ix);
                    }
                }
            }

            _currentBingdingType = bindingType;
            indexManagerRight1.currentBingdingType = bindingType;

            // Linear scan of OcupiedIndicatorCodes for the selected ID; a match puts the editor
            // into AfterSelectAnOccupiedIndicator instead of AfterSelectAnIndicator.
            bool isIndexOccupied = false;
            foreach (string code in OcupiedIndicatorCodes)
            {
                if (code == _currentBingdingType.ID)
                {
                    isIndexOccupied = true;
                    break;
                }
            }
            if (isIndexOccupied)
            {
                indexManagerRight1.SetControlStatus(QuateMex.Control.IndexManagerRight.ControlStatus.AfterSelectAnOccupiedIndicator);
            }
            else
            {
                indexManagerRight1.SetControlStatus(QuateMex.Control.IndexManagerRight.ControlStatus.AfterSelectAnIndicator);
            }
        }


        //刷新一下指标树
        private void RefreshIndicatorTree()
        {
            // Only the custom-indicator tree is rebound; the owner form, when set, is flagged as
            // changed.
            indexTreeList1.BindDefinTreeList(indexType);
            //设置指标管理中左侧树的修改标志
            if (indexMainForm != null)
            {
                indexMainForm.HasChanged = true;
            }
        }

        private void indexTreeList2_OnTreeListMouseUp(object sender, MouseEventArgs e)
        {
            // Records every mouse-up. On a right click with no modifier keys while the tree is in
            // its regular state, the node under the pointer becomes focused if a cell was hit, so
            // a right click also selects.
            TreeList ctrl = sender as TreeList;
            eventArgs = e;
            if (e.Button == MouseButtons.Right
                && ((int)System.Windows.Forms.Control.ModifierKeys) == 0
                && ctrl.State == TreeListState.Regular)
            {
                TreeListHitInfo Info;
                Point defPoint = Cursor.Position;
                Point currPoint = new Point(defPoint.X, Cursor.Position.Y);
                Info = ctrl.CalcHitInfo(e.Location);
                if (Info.HitInfoType == HitInfoType.Cell)//如果右键点击了树节点
                {
                    ctrl.SetFocusedNode(Info.Node);//聚焦到右键点击的树节点上
                }
            }

        }

        /// <summary>
        /// 将可选指标指定到表达式编辑区里面去,创建或者编辑状态公用部分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="rows"></param>
        private void indexTreeList2_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            // Matches the exact runtime type name, so only entities whose type is exactly
            // Indicator are inserted and every other node is ignored.
            string type = rows.Entity.GetType().ToString();
            if (type.Equals("QuateMex.Entity.Indicator"))
            {
                Indicator selectedIndicator = (Indicator)((Indicator)rows.Entity).Clone();
                //防止选择的指标不是所在的指标系统 
                if (indexManagerRight1.IndicatorCategory == 1)
                {
                    if (selectedIndicator.CategoryCode.IndexOf("101") != 0)
                    {
                        return; //跳出该方法
                    }
                }
                else if (indexManagerRight1.IndicatorCategory == 2)
                {
                    if (selectedIndicator.CategoryCode.IndexOf("102") != 0)
                    {
                        return;
                    }
                }
                else if (indexManagerRight1.IndicatorCategory == 3)
                {
                    if (selectedIndicator.CategoryCode.IndexOf("103") != 0)
                    {
                        return;
                    }
                }
                //判断，现在已经出现的指标中，是否已经包括了当前要添加的指标，且已经出现为了多次
                string name = StringContainsKey.Analyticalexpression(selectedIndicator.IndicatorName, indexManagerRight1.memoExpresstion.Text.ToString());

                // Doubled braces are escapes in string.Format, so a name MA gives the token {MA};
                // the token is inserted at the caret and stored as the indicator's NO.
                string expTextInput = string.Format("{{{0}}}", name);
                string strWorldToAdded = string.Format("{0}", expTextInput);
                string retStr = indexManagerRight1.memoExpresstion.Text.ToString().Insert(indexManagerRight1.memoExpresstion.SelectionStart, strWorldToAdded);

                selectedIndicator.NO = expTextInput;

                // The list always grows, even when the token is already present, while the
                // dictionary keeps the first indicator registered for each token.
                indexManagerRight1.IndicatorsHadAppearedInExpress.Add(selectedIndicator);

                if (indexManagerRight1.DicIndicatorsInExpress.ContainsKey(expTextInput) == false)
                {
                    indexManagerRight1.DicIndicatorsInExpress.Add(expTextInput, selectedIndicator);
                }
                indexManagerRight1.memoExpresstion.Text = retStr;
                indexManagerRight1.memoExpresstion.SelectionStart = retStr.Length + 1;
            }
        }



        /// <summary>
        /// 删除一个本地自定义指标时的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BardelindexButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            #region 删除本地记录和从左侧树中删除相应的记录
            // The local custom list is reloaded on every click; with no selection, the editor is
            // reset and nothing is deleted.
            LocalCustomizedIndicator = LoadGenerIndxDefineData.LoadListToTreeList(indexType);
            if (_currentBingdingType == null)
            {
                indexManagerRight1.SetControlStatus(QuateMex.Control.IndexManagerRight.ControlStatus.InitialStatus);
                return;
            }
            else
            {
                if (App.ShowMessageBox("系统提示", "确认删除这个指标吗？", CyriTo.MessageBoxButtonType.YESNO, CyriTo.MessageBoxFormType.Question) == DialogResult.OK)
                {
                    // Removes the first entry with the selected ID; the break is required because
                    // changing a List during foreach makes the next enumerator step throw.
                    foreach (BindingType bindingType in LocalCustomizedIndicator)
                    {
                        if (bindingType.ID == (_currentBingdingType).ID)
                        {
                            LocalCustomizedIndicator.Remove(bindingType);
                            break;
                        }
                    }
                    // Editor handlers are detached while the shortened list is saved, the tree is
                    // rebound and the editor is reset to InitialStatus, and are reattached
                    // afterwards.
                    indexManagerRight1.RemoveEditHandler();
                    LoadGenerIndxDefineData.UpdateDefineIndexLoaclData(LocalCustomizedIndicator, indexType);
                    RefreshIndicatorTree();
                    indexManagerRight1.SetControlStatus(QuateMex.Control.IndexManagerRight.ControlStatus.InitialStatus);
                    indexManagerRight1.AddEditHandler();
                }
            }

            #endregion
        }

        #endregion

        #region 内存释放
        protected override void Dispose(bool disposing)
        {
            // Each child is disposed and set to null so a repeated call skips it; the empty catch
            // stops an exception from escaping before components and the base class are disposed.
            try
            {
                ReleaseEvents();
                if (panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                    this.panelControl1 = null;
                }
                if (this.indexManagerRight1 != null)
                {
                    this.indexManagerRight1.Dispose();
                    this.indexManagerRight1 = null;
                }

                if (this.dockPanel1_Container != null)
                {
                    this.dockPanel1_Container.Dispose();
                    this.dockPanel1_Container = null;
                }
                if (this.splitContainerControl1 != null)
                {
                    this.splitContainerControl1.Dispose();
                    this.splitContainerControl1 = null;
                }
                if (this.splitterControl2 != null)
                {
                    this.splitterControl2.Dispose();
                    this.splitterControl2 = null;
                }

                if (this.indexTreeList1 != null)
                {
                    this.indexTreeList1.Dispose();
                    this.indexTreeList1 = null;
                }
                if (this.grpUserDefine != null)
                {
                    this.grpUserDefine.Dispose();
                    this.grpUserDefine = null;
                }

                if (this.indexTreeList2 != null)
                {
                    this.indexTreeList2.Dispose();
                    this.indexTreeList2 = null;
                }
                if (this.grpOptional != null)
                {
                    this.grpOptional.Dispose();
                    this.grpOptional = null;
                }
            }
            catch { }


            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 
        /// <summary>
        /// Disposed only when Dispose is called with disposing true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private System.Windows.Forms.Panel panelControl1;
        private IndexManagerRight indexManagerRight1;
        private DevExpress.XtraEditors.GroupControl dockPanel1_Container;

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        /// <summary>
        /// Custom-indicator tree: a single click loads the indicator into the editor.
        /// </summary>
        private IndexTreeList indexTreeList1;
        private WellaNia.XtraBars.EMGroupControl grpUserDefine;
        /// <summary>
        /// Selectable-indicator tree: a double click inserts the indicator into the expression.
        /// </summary>
        private IndexTreeList indexTreeList2;
        private WellaNia.XtraBars.EMGroupControl grpOptional;

        /// <summary>
        /// The left GroupControl holds a vertical split with the custom tree on top and the
        /// selectable tree below; its width comes from App.TreeWidth, falling back to 280 if that
        /// lookup throws. Controls are added as editor, splitter, left group; WinForms docks the
        /// last-added control first, so the group takes the left edge, the 3-pixel splitter sits
        /// beside it and the editor fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexManager));
            this.dockPanel1_Container = new DevExpress.XtraEditors.GroupControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.indexTreeList1 = new QuateMex.Control.IndexTreeList();
            this.grpUserDefine = new WellaNia.XtraBars.EMGroupControl();
            this.indexTreeList2 = new QuateMex.Control.IndexTreeList();
            this.grpOptional = new WellaNia.XtraBars.EMGroupControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.panelControl1 = new System.Windows.Forms.Panel();
            this.indexManagerRight1 = new QuateMex.Control.IndexManagerRight();
            ((System.ComponentModel.ISupportInitialize)(this.dockPanel1_Container)).BeginInit();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpUserDefine)).BeginInit();
            this.grpUserDefine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptional)).BeginInit();
            this.grpOptional.SuspendLayout();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockPanel1_Container.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.dockPanel1_Container.Controls.Add(this.splitContainerControl1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(0, 23);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            try
            {
                IApp app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                this.dockPanel1_Container.Size = new System.Drawing.Size(app.TreeWidth, 713);
            }
            catch
            {
                this.dockPanel1_Container.Size = new System.Drawing.Size(280, 713);//如果我的电脑中没有运行dock不能读到缓存信息默认值也要大一些。
            }
            this.dockPanel1_Container.AppearanceCaption.ForeColor = Color.FromArgb(158, 161, 174);
            this.dockPanel1_Container.AppearanceCaption.Font = new Font(this.dockPanel1_Container.AppearanceCaption.Font.FontFamily, this.dockPanel1_Container.AppearanceCaption.Font.Size, FontStyle.Bold);
            this.dockPanel1_Container.TabIndex = 0;
            this.dockPanel1_Container.Text = "指标管理";
            // 
            // indexManagerRight1
            // 
            this.indexManagerRight1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexManagerRight1.GridParameter = ((QuateMex.Domain.GridParameterObjs)(resources.GetObject("indexManagerRight1.GridParameter")));
            this.indexManagerRight1.Location = new System.Drawing.Point(10, 2);
            this.indexManagerRight1.ModifyCsmIndex = null;
            this.indexManagerRight1.Name = "indexManagerRight1";
            this.indexManagerRight1.Size = new System.Drawing.Size(this.Width, 704);
            this.indexManagerRight1.TabIndex = 0;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Size = new System.Drawing.Size(this.App.TreeWidth, 681);
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.grpUserDefine);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.grpOptional);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.SplitterPosition = 300;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // indexTreeList1
            // 
            // 
            this.grpUserDefine.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.grpUserDefine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpUserDefine.Location = new System.Drawing.Point(0, 0);
            this.grpUserDefine.Size = new System.Drawing.Size(this.App.TreeWidth, 300);
            this.grpUserDefine.Name = "grpUserDefine";
            this.grpUserDefine.Text = "自定义指标";
            grpUserDefine.Controls.Add(indexTreeList1);
            this.indexTreeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexTreeList1.Name = "indexTreeList1";
            this.indexTreeList1.filterForm1.DefaultNullText = "输入拼音查找指标：";
            this.indexTreeList1.filterForm1.FilterText = "输入拼音查找指标：";
            //
            // grpOptional
            //
            this.grpOptional.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.grpOptional.Controls.Add(indexTreeList2);
            grpOptional.Dock = DockStyle.Fill;
            this.grpOptional.Location = new System.Drawing.Point(0, 0);
            this.grpOptional.Size = new System.Drawing.Size(this.App.TreeWidth, 447);
            this.grpOptional.Name = "grpOptional";
            this.grpOptional.TabIndex = 2;
            this.grpOptional.Text = "可选指标";
            // 
            // indexTreeList2
            // 
            this.indexTreeList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indexTreeList2.Name = "indexTreeList2";
            this.indexTreeList2.filterForm1.DefaultNullText = "输入拼音查找模板：";
            this.indexTreeList2.filterForm1.FilterText = "输入拼音查找模板：";
            //
            // splitterControl2
            //
            this.splitterControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.splitterControl2.Width = 3;
            this.splitterControl2.BackColor = EMColor.ControlBackColor;
            // 
            // IndexManager
            // 
            this.Controls.Add(indexManagerRight1);

            this.Controls.Add(splitterControl2);
            this.Controls.Add(dockPanel1_Container);

            this.Name = "IndexManager";
            this.Load += new System.EventHandler(this.BindIndexManager_Load);
            this.Size = new System.Drawing.Size(1074, 708);
            ((System.ComponentModel.ISupportInitialize)(this.dockPanel1_Container)).EndInit();
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpUserDefine)).EndInit();
            this.grpUserDefine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpOptional)).EndInit();
            this.grpOptional.ResumeLayout(false);
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
