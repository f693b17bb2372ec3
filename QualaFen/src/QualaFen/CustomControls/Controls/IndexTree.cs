/*
 * A DevExpress tree control that lists indexes in a hierarchy built from ID and ParentID fields.
 * On Load it sets the view options and defines one hidden column per BindingType property, with
 * only the Name column shown. It then fetches the node list on a thread-pool thread and binds it
 * on the UI thread. Whether nodes carry check boxes depends on the flag held at Load time, and
 * SelectIndexs reads back the checked nodes. Focus changes in the inner tree list are passed on
 * through the control's own FocusedNodeChanged event.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TorroVan.BlockTreeList;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

using LanraVel;

using QualaFen.Models;
using QualaFen.Utility;

namespace QualaFen.CustomControls.Controls
{
    /// <summary>
    /// 指标树
    /// </summary>
    public class IndexTree : TreeListBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless something creates it, so the check avoids a null
            // dereference before the base class disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the control and the inherited filter bar at design size; InitProperty hides the
        /// filter bar later, at Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.filterForm1.Location = new System.Drawing.Point(0, 412);
            this.filterForm1.Size = new System.Drawing.Size(250, 27);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "IndexTree";
            this.Size = new System.Drawing.Size(250, 439);
            this.ResumeLayout(false);
        }

        #region 事件
        /// <summary>
        /// Backing delegate for the event below. Because the event is declared with new, it hides
        /// the base event, so handlers attach here and are raised only by
        /// treeList_FocusedNodeChanged.
        /// </summary>
        private event FocusedNodeChangedEventHandler FocusedNodeChangedEvent;
        /// <summary>
        /// 选择的指标改变事件
        /// </summary>
        public new event FocusedNodeChangedEventHandler FocusedNodeChanged
        {
            add
            {
                FocusedNodeChangedEvent += value;
            }
            remove
            {
                FocusedNodeChangedEvent -= value;
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// Read only by InitProperty at Load, so changing it after Load leaves the tree's check
        /// boxes and multi-select as they were until InitProperty runs again.
        /// </summary>
        private bool _canCheckMutiNode = true;
        /// <summary>
        /// 是否可以多选
        /// </summary>
        public bool CanCheckMutiNode
        {
            get
            {
                return _canCheckMutiNode;
            }
            set
            {
                _canCheckMutiNode = value;
            }
        }
        /// <summary>
        /// 选择的节点
        /// </summary>
        public IEnumerable<Index> SelectIndexs
        {
            get
            {
                // The operation walks every node and gathers those whose check box is ticked at
                // the moment the property is read.
                var getCkeckedOperation = new GetCheckedNodesOperation();
                treeList.NodesIterator.DoOperation(getCkeckedOperation);
                // Each checked node's Entity cell is cast with as, so a node holding something
                // other than an Index yields null; the projection runs lazily when the result is
                // enumerated.
                return (from node in getCkeckedOperation.CheckedNodes
                        select node.GetValue("Entity") as Index);
            }
        }
        private List<BindingType> eb;
        public List<BindingType> EmListDataSource
        {
            get { return eb; }
            set { eb = value; }
        }
        #endregion
        public IndexTree()
        {
            InitializeComponent();
            // Setup waits for Load so the handle and the inherited tree parts exist before columns
            // and binding are built.
            this.Load += new EventHandler(TreeListLoad);
            treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(treeList_FocusedNodeChanged);
        }

        private void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // The sender passed on is the inner tree list, not this control; with no subscriber
            // the change is simply dropped.
            if (FocusedNodeChangedEvent != null)
            {
                FocusedNodeChangedEvent(sender, e);
            }
        }

        public IndexTree(bool canCheckMutiNode)
            : this()
        {
            // Runs after the parameterless constructor and before Load, so InitProperty sees this
            // value.
            _canCheckMutiNode = canCheckMutiNode;
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        public override void InitControl()
        {
            base.InitControl();
        }

        public override void InitEvents()
        {
            base.InitEvents();
        }

        public override void InitProperty()
        {
            base.treeList.OptionsView.ShowIndicator = false;
            base.treeList.OptionsView.ShowColumns = false;
            base.treeList.OptionsMenu.EnableColumnMenu = false;
            base.treeList.OptionsMenu.EnableFooterMenu = false;
            // Multi-select and check boxes follow the same flag, so a single-choice tree has
            // neither.
            base.treeList.OptionsSelection.MultiSelect = _canCheckMutiNode;
            base.treeList.OptionsView.ShowCheckBoxes = _canCheckMutiNode;
            base.EmIsShowCheckedBox = _canCheckMutiNode;
            treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            treeList.Margin = new Padding(0, 0, 0, 0);
            base.EmIsShowFilterBar = false;
            base.EmFilterFormNoticeText = "";
            filterForm1.Visible = false;
        }

        /// <summary>
        /// The order matters: properties and events come first, then the columns from
        /// MappingEntity2Tree, because the data bound afterwards needs the ID, ParentID and Name
        /// columns in place.
        /// </summary>
        private void TreeListLoad(object sender, EventArgs e)
        {
            InitProperty();
            InitEvents();
            InitControl();
            MappingEntity2Tree();
            // The fetch runs on a thread-pool thread so loading doesn't block the UI; nothing
            // waits for its result.
            new MethodInvoker(this.AysncBindBlockTree).BeginInvoke(null, null);
        }

        private void AysncBindBlockTree()
        {
            // Called on the background thread; only the tree updates below are marshalled to the
            // UI thread.
            List<BindingType> source = BLL.GetIndexTreeSource();
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the binding on the UI thread without blocking the worker.
                this.BeginInvoke(new Action(delegate
                {
                    EmListDataSource = source;
                    treeList.BeginUpdate();
                    // Clearing the source first makes the tree rebind from scratch, even if the
                    // same list object was bound before.
                    treeList.DataSource = null;
                    treeList.DataSource = EmListDataSource;
                    treeList.EndUpdate();
                    StyleHelper.CollapseButFirst(treeList);
                }));
            }
            else
            {
                // Reached only when already on the UI thread; performs the same binding as the
                // queued branch.
                EmListDataSource = source;
                treeList.BeginUpdate();
                treeList.DataSource = null;
                treeList.DataSource = EmListDataSource;
                treeList.EndUpdate();
                StyleHelper.CollapseButFirst(treeList);
            }
        }

        /// <summary>
        /// 由实体映射到树列
        /// </summary>
        private void MappingEntity2Tree()
        {
            // Existing nodes and columns are cleared so the column set can be rebuilt from
            // BindingType each time.
            treeList.Nodes.Clear();
            treeList.Columns.Clear();
            EmKeyFieldName = "ID";
            EmDataMember = "Name";
            EmColumnCaption = "指标树";
            EmParentFieldName = "ParentID";
            EmKeyFieldCategory = "Category";
            try
            {
                treeList.Columns.Clear();
                Type varietyType = typeof(BindingType);
                // One column per public property of BindingType, each hidden and read-only, so
                // every field is available to the tree while only the caption column shows.
                foreach (var column in varietyType.GetProperties())
                {
                    string fulltypename = column.PropertyType.FullName;
                    var dataColumn = treeList.Columns.Add();
                    dataColumn.Name = column.Name;
                    dataColumn.FieldName = column.Name;
                    dataColumn.Caption = column.Name;
                    dataColumn.UnboundType = SwitchDataColumnType(fulltypename);
                    dataColumn.Visible = false;
                    dataColumn.OptionsColumn.AllowEdit = false;
                    dataColumn.OptionsColumn.AllowFocus = true;
                }



                // Only the Name column is shown; ID and ParentID drive the parent-child nesting.
                treeList.Columns[EmDataMember].Visible = true;
                treeList.KeyFieldName = EmKeyFieldName;
                treeList.ParentFieldName = base.EmParentFieldName;
            }
            catch (Exception e)
            {
                // A failure while building columns is shown in a message box and not rethrown, so
                // Load still goes on to bind the data.
                MessageBox.Show(e.Message);
            }
        }
    }
}
