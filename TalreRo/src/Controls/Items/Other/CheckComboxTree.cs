/*
 * Shows ComboxItem records as a checkable tree and collects the checked leaf records. Assigning
 * Items marshals the call to CommonContant.Control's thread, binds the array, builds the hierarchy
 * from ID and PID, and applies default checks taken from the DefaultChecked field; OnLoad applies
 * them again. Checking a node pushes its state down to all descendants and recomputes each
 * ancestor as checked, unchecked or indeterminate; in radio mode every other node is unchecked
 * first. GetCheckedNodes fills the public ListedCheckedNodeId list with the checked records that
 * have no children.
 */
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Entity;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;

namespace TalreRo.Controls.Items.Other
{
    /// <summary>
    /// 树形下拉复选
    /// </summary>
    public class CheckComboxTree : XtraUserControl, SpecialEntity.IComboxItems
    {
        /// <summary>
        ///  必须的变量
        /// </summary>
        private IContainer components = null;

        private DevExpress.XtraEditors.PanelControl panelControl1;
        public DevExpress.XtraTreeList.TreeList tvCombox;
        /// <summary>
        /// Text is the only column left visible after InitCommon; the others carry ComboxItem
        /// fields used for lookups, keys and parent links.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn Text;
        private DevExpress.XtraTreeList.Columns.TreeListColumn SourceName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Value;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn PID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Statistics;
        private DevExpress.XtraTreeList.Columns.TreeListColumn SourceColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Key;

        /// <summary>
        ///  树形下拉复选
        /// </summary>
        public List<ComboxItem> ListedCheckedNodeId = new List<ComboxItem>();

        /// <summary>
        /// 树形下拉复选
        /// </summary>
        public CheckComboxTree()
        {
            InitializeComponent();
            // InitCommon runs after the designer setup, adding one hidden column for each public
            // ComboxItem property and setting the key and parent fields before any data is bound.
            InitCommon();
        }
        /// <summary>
        /// 条件
        /// </summary>
        private SpecialEntity.Entity.FilterMode _filterMode;
        /// <summary>
        /// 条件
        /// </summary>
        public SpecialEntity.Entity.FilterMode FilterMode
        {
            get { return _filterMode; }
            set { _filterMode = value; }
        }
        /// <summary>
        /// 是否单选
        /// </summary>
        private bool _isRadio;

        /// <summary>
        /// 是否是单选
        /// </summary>
        public bool IsRadio
        {
            get { return _isRadio; }
            set { _isRadio = value; }
        }
        /// <summary>
        /// 是否可选择隐藏
        /// </summary>
        private bool _canHideState;
        /// <summary>
        /// 是否可选择隐藏
        /// </summary>
        public bool CanHideState
        {
            get { return _canHideState; }
            set { _canHideState = value; }
        }
        /// <summary>
        /// 判断是否整个集合初始化完成
        /// </summary>
        private bool _blnReady;
        /// <summary>
        /// 判断是否整个集合初始化完成
        /// </summary>
        public bool BlnReady
        {
            get { return _blnReady; }
            set { _blnReady = value; }
        }

        /// <summary>
        /// 用于处理数据源已经绑定后的同步事件
        /// </summary>
        public event EventHandler SysEventHandler;

        /// <summary>
        /// 绑定下拉选择项
        /// </summary>
        private SpecialEntity.Entity.ComboxItem[] comboxItemList;
        #region Implementation of IComboxItems
        /// <summary>
        /// 绑定下拉选择项
        /// </summary>
        public SpecialEntity.Entity.ComboxItem[] Items
        {
            get { return comboxItemList; }
            // The setter does not store the value itself: it runs RefreshData through
            // CommonContant.Control.Invoke, which runs on that control's thread and returns only
            // after the tree has been rebound.
            set { CommonContant.Control.Invoke(new Action<SpecialEntity.Entity.ComboxItem[]>(RefreshData), new object[] { value }); }
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="value">数据源</param>
        private void RefreshData(SpecialEntity.Entity.ComboxItem[] value)
        {
            comboxItemList = value;
            // Rebinding recreates the nodes, so the expansion and the default check states are
            // applied again straight after the data source changes.
            tvCombox.DataSource = comboxItemList;
            tvCombox.ExpandAll();
            InitCommonCheckState();
        }
        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception while disposing is logged through CommonService.Log and swallowed; an
            // exception part way through skips the remaining steps in the try block.
            try
            {
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                }
                if (tvCombox != null)
                {
                    tvCombox.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                SpecialCommon.CommonService.Log(ex);
            }
            
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.tvCombox = new DevExpress.XtraTreeList.TreeList();
            this.Text = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.SourceName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.PID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Statistics = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.SourceColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Key = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvCombox)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.tvCombox);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(205, 297);
            this.panelControl1.TabIndex = 0;
            // 
            // tvCombox
            // 
            this.tvCombox.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tvCombox.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.SourceName,
            this.Value,
            this.ID,
            this.PID,
            this.Statistics,
            this.SourceColumnName,
            this.Key,
            this.Text});
            this.tvCombox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCombox.Location = new System.Drawing.Point(0, 0);
            this.tvCombox.Name = "tvCombox";
            this.tvCombox.OptionsBehavior.Editable = false;
            this.tvCombox.OptionsBehavior.PopulateServiceColumns = true;
            this.tvCombox.OptionsPrint.AutoWidth = false;
            this.tvCombox.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tvCombox.OptionsView.ShowColumns = false;
            this.tvCombox.OptionsView.ShowHorzLines = false;
            this.tvCombox.OptionsView.ShowIndentAsRowStyle = true;
            this.tvCombox.OptionsView.ShowIndicator = false;
            this.tvCombox.OptionsView.ShowVertLines = false;
            this.tvCombox.OptionsView.ShowCheckBoxes = true;
            this.tvCombox.Size = new System.Drawing.Size(205, 297);
            this.tvCombox.TabIndex = 0;
            this.tvCombox.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.tvCombox_AfterCheckNode);
            // 
            // Text
            // 
            this.Text.FieldName = "Text";
            this.Text.ImageAlignment = System.Drawing.StringAlignment.Far;
            this.Text.MinWidth = 32;
            this.Text.Name = "Text";
            this.Text.OptionsColumn.AllowEdit = false;
            this.Text.Visible = true;
            this.Text.VisibleIndex = 0;
            this.Text.Width = 91;
            // 
            // SourceName
            // 
            this.SourceName.Caption = "SourceName";
            this.SourceName.FieldName = "SourceName";
            this.SourceName.Name = "SourceName";
            // 
            // Value
            // 
            this.Value.Caption = "Value";
            this.Value.FieldName = "Value";
            this.Value.Name = "Value";
            // 
            // ID
            // 
            this.ID.Caption = "ID";
            this.ID.FieldName = "ID";
            this.ID.Name = "ID";
            // 
            // PID
            // 
            this.PID.Caption = "PID";
            this.PID.FieldName = "PID";
            this.PID.Name = "PID";
            // 
            // Statistics
            // 
            this.Statistics.Caption = "Statistics";
            this.Statistics.FieldName = "Statistics";
            this.Statistics.Name = "Statistics";
            // 
            // SourceColumnName
            // 
            this.SourceColumnName.Caption = "SourceColumnName";
            this.SourceColumnName.FieldName = "SourceColumnName";
            this.SourceColumnName.Name = "SourceColumnName";
            // 
            // Key
            // 
            this.Key.Caption = "Key";
            this.Key.FieldName = "Key";
            this.Key.Name = "Key";
            // 
            // CheckComboxTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Name = "CheckComboxTree";
            this.Size = new System.Drawing.Size(205, 297);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tvCombox)).EndInit();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// 启动同步处理事件
        /// </summary>
        public void StartHandler()
        {
            // Raises SysEventHandler with null event args; nothing happens when no handler is
            // attached.
            if (SysEventHandler != null)
            {
                SysEventHandler(this, null);
            }
        }
        /// <summary>
        /// OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Default checks are applied again on load as well as after each rebind in
            // RefreshData.
            InitCommonCheckState();

        }
        /// <summary>
        /// 最外层结点
        /// </summary>
        public void InitCommonCheckState()
        {
            // BeginUpdate and EndUpdate batch the recursive check changes, so the tree is redrawn
            // once at the end rather than for each node.
            tvCombox.BeginUpdate();
            foreach (TreeListNode n in tvCombox.Nodes)
            {
                SetNodeCheckState(n);
            }
            tvCombox.TopVisibleNodeIndex = 0;
            // With more than two root nodes, everything is collapsed and only the first two roots
            // are expanded; with two or fewer, the full expansion from RefreshData's ExpandAll is
            // kept.
            if (tvCombox.Nodes.Count > 2)
            {
                tvCombox.CollapseAll();
                tvCombox.Nodes[0].Expanded = true;
                tvCombox.Nodes[1].Expanded = true;
            }
            tvCombox.EndUpdate();
            tvCombox.Refresh();
        }

        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="n">结点</param>
        public void SetNodeCheckState(TreeListNode n)
        {
            var value = n.GetValue("DefaultChecked");
            // A node is checked by default when its DefaultChecked value is the string "1". Its
            // state is pushed to its descendants and ancestors before its children are visited, so
            // a later default on a child or a sibling can recompute an ancestor set earlier.
            if (value != null && ((string)value == "1" ))
            {
                n.CheckState = CheckState.Checked;
                SetCheckedChildNodes(n, CheckState.Checked);
                SetCheckedParentNodes(n, CheckState.Checked);
            }
            foreach (TreeListNode treeListNode in n.Nodes)
            {
                SetNodeCheckState(treeListNode);
            }
        }
        /// <summary>
        /// 总体初始化
        /// </summary>
        public void InitCommon()
        {
            // Each column is named after its property and hidden; its unbound type comes from
            // SwitchDataColumnType using the property type's full name.
            var entityType = typeof(ComboxItem);
            foreach (var info in entityType.GetProperties())
            {
                var propertyName = info.PropertyType.FullName;
                var dataColumnType = propertyName;
                var column = tvCombox.Columns.Add();
                column.Name = info.Name;
                column.FieldName = info.Name;
                column.Caption = info.Name;
                column.UnboundType = SwitchDataColumnType(dataColumnType);
                column.Visible = false;
            }
            tvCombox.Columns["Text"].Visible = true;
            // ID and PID drive the hierarchy: a record whose PID equals another record's ID is
            // shown as that record's child.
            tvCombox.KeyFieldName = "ID";
            tvCombox.ParentFieldName = "PID";
        }
        /// <summary>
        /// 转化数据类型
        /// </summary>
        /// <param name="dataColumnType">数据类型</param>
        public UnboundColumnType SwitchDataColumnType(string dataColumnType)
        {
            // Maps a type's full name, ignoring case, to an unbound column type: Int32, Boolean,
            // Decimal and DateTime map to their counterparts, Object maps to Bound, and anything
            // else, such as System.String or a nullable type's full name, maps to String.
            switch (dataColumnType.ToUpper())
            {
                case "SYSTEM.INT32":
                    return UnboundColumnType.Integer;
                case "SYSTEM.BOOLEAN":
                    return UnboundColumnType.Boolean;
                case "SYSTEM.DECIMAL":
                    return UnboundColumnType.Decimal;
                case "SYSTEM.DATETIME":
                    return UnboundColumnType.DateTime;
                case "SYSTEM.OBJECT":
                    return UnboundColumnType.Bound;
                default:
                    return UnboundColumnType.String;
            }
        }
        /// <summary>
        /// 树状控件选择事件
        /// </summary>
        private void tvCombox_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // In radio mode a node that becomes checked first unchecks every other checked node in
            // the whole tree; unchecking a node leaves the others alone.
            if (IsRadio && e.Node.Checked)
            {
                for (int i = 0; i < tvCombox.Nodes.Count; i++)
                {
                    UnCheckOther(tvCombox.Nodes[i], e.Node);
                }
            }
            // The node's new state is copied to every descendant before the ancestors are
            // recomputed from their children.
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        /// <summary>
        /// 取消其他的结点选择状态
        /// </summary>
        /// <param name="parentnode">父结点</param>
        /// <param name="currentNode">当前结点</param>
        public void UnCheckOther(TreeListNode parentnode, TreeListNode currentNode)
        {
            // Walks the subtree depth first, unchecking each checked node other than currentNode,
            // and always continues into the children.
            if (parentnode.Checked && parentnode != currentNode)
            {
                parentnode.Checked = false;
            }
            for (int i = 0; i < parentnode.Nodes.Count; i++)
            {
                UnCheckOther(parentnode.Nodes[i], currentNode);
            }
        }

        /// <summary>
        /// 设置子点
        /// </summary>
        /// <param name="treeListNode">当前节点</param>
        /// <param name="checkState">结点选择状态</param>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                // Every descendant, at any depth, receives the same state, including Indeterminate
                // if that is what is passed in.
                treeListNode.Nodes[i].CheckState = checkState;
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }
        /// <summary>
        /// 设置父点
        /// </summary>
        /// <param name="treeListNode">树状结点</param>
        /// <param name="checkState">结点选择状态</param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // Stops at a root. Otherwise the parent takes checkState when all its children, this
            // node included, have that state, and becomes Indeterminate as soon as one differs.
            // For example, if two of three children are Checked, checking the third makes the
            // parent Checked, while unchecking one of three Checked children makes it
            // Indeterminate.
            if (treeListNode.ParentNode == null)  return;

            var parentChecked = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                var v = treeListNode.ParentNode.Nodes[i].CheckState;
                if (checkState != v)
                {
                    parentChecked = CheckState.Indeterminate;
                    break;
                }
                parentChecked = checkState;
            }

            treeListNode.ParentNode.CheckState = parentChecked;
            // The original checkState is passed upward, so an Indeterminate parent also makes each
            // higher ancestor Indeterminate.
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }

        /// <summary>
        /// 获取选中的结点
        /// </summary>
        public void GetCheckedNodes()
        {
            // The list is rebuilt on each call. Only checked nodes without children are collected,
            // so a checked parent contributes its leaves rather than itself, and a record already
            // in the list is skipped.
            ListedCheckedNodeId.Clear();
            if (tvCombox.Nodes.Count > 0)
            {
                foreach (TreeListNode parentNode in tvCombox.Nodes)
                {
                    if (parentNode.CheckState == CheckState.Checked)
                    {
                        var combox = tvCombox.GetDataRecordByNode(parentNode) as ComboxItem;
                        if (combox != null && (!ListedCheckedNodeId.Contains(combox) && parentNode.Nodes.Count == 0))
                            ListedCheckedNodeId.Add(combox);
                    }
                    // Children are visited whether or not the root is checked, because a partly
                    // checked root can still have checked leaves below it.
                    GetCheckedNodeId(parentNode);
                }
            }
        }

        /// <summary>
        /// 获取选中的结点
        /// </summary>
        /// <param name="parentNode">结点</param>
        private void GetCheckedNodeId(TreeListNode parentNode)
        {
            // Recursion ends at leaves; checked leaves are added in tree order, depth first, below
            // the roots handled by GetCheckedNodes.
            if (parentNode.Nodes.Count == 0) return;
             foreach (TreeListNode node in parentNode.Nodes)
               {
                     if (node.CheckState == CheckState.Checked)
                     {
                         var combox = tvCombox.GetDataRecordByNode(node) as ComboxItem;
                         if (combox != null && (!ListedCheckedNodeId.Contains(combox) && node.Nodes.Count == 0))
                             ListedCheckedNodeId.Add(combox);
                     }
                    GetCheckedNodeId(node);
                }
        }

        #endregion
    }

}
