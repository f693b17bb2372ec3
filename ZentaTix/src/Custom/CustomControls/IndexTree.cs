/*
 * A DevExpress tree-list control that shows the index hierarchy returned by
 * BLL.GetIndexTreeSource. The constructor sets the display options and builds one hidden column
 * per BindingType property, leaving only Name visible, then links rows through ID and ParentID. On
 * Load it fetches the data on a thread-pool thread and binds it on the UI thread. Single selection
 * is the default; the bool constructor or CanCheckMutiNode switch multi-select and checkboxes on
 * together, and SelectIndexs maps the checked nodes back to their Entity values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ZentaTix.Custom.CustomControls
{
    using System.Windows;
    using DevExpress.XtraTreeList.Nodes;
    using TorroVan.BlockTreeList;
    using LanraVel;
    using ZentaTix.Models;
    using ZentaTix.Utility;

    public partial class IndexTree : TreeListBase
    {
        /// <summary>
        /// Defaults to false, so the InitProperty call in the parameterless constructor sets up
        /// single selection with no checkboxes.
        /// </summary>
        bool _canCheckMutiNode = false;

        /// <summary>
        /// 默认的构造
        /// </summary>
        public IndexTree()
            : base()
        {
            InitializeComponent();
            InitProperty();
            InitEvents();

            InitControl();

            // Columns and the key/parent mapping are fixed here at construction, while the rows
            // arrive later from IndexTree_Load.
            MappingEntity2Tree();

            StyleHelper.SetTreeList(this.treeList);

            this.Load += new EventHandler(IndexTree_Load);
        }

        /// <summary>
        /// 开启是否可以多节点选中
        /// </summary>
        /// <param name="canCheckMutiNode">True表示可以多个节点，False表示单节点</param>
        public IndexTree(bool canCheckMutiNode)
            : this()
        {
            // this() has already run InitProperty with false, so the three selection options are
            // applied again here with the value passed in.
            this._canCheckMutiNode = canCheckMutiNode;

            this.treeList.OptionsSelection.MultiSelect = this._canCheckMutiNode;
            this.treeList.OptionsView.ShowCheckBoxes = this._canCheckMutiNode;
            this.EmIsShowCheckedBox = this._canCheckMutiNode;
        }

        /// <summary>
        /// 是否可以选择多个节点
        /// </summary>
        public bool CanCheckMutiNode
        {
            get { return _canCheckMutiNode; }
            // Setting this stores the flag and applies it to the tree's multi-select and checkbox
            // options.
            set
            {
                _canCheckMutiNode = value;
                this.treeList.OptionsSelection.MultiSelect = this._canCheckMutiNode;
                this.treeList.OptionsView.ShowCheckBoxes = this._canCheckMutiNode;
                this.EmIsShowCheckedBox = this._canCheckMutiNode;
            }
        }

        /// <summary>
        /// 获取当前选中的节点，可能为空集合
        /// </summary>
        public IEnumerable<Index> SelectIndexs
        {
            get
            {
                GetCheckedNodesOperation operation = new GetCheckedNodesOperation();
                this.treeList.NodesIterator.DoOperation(operation);
                // Select is lazy. The checked nodes are collected when the property is read, but
                // the Entity lookup runs only when the caller enumerates. A node whose Entity is
                // not an Index yields null rather than throwing.
                return operation.CheckedNodes.Select(node => node.GetValue("Entity") as Index);
            }
        }

        #region IUserTree 成员
        /// <summary>
        /// 重写基类的属性
        /// </summary>
        public override void InitProperty()
        {
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsMenu.EnableColumnMenu = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;

            this.treeList.OptionsSelection.MultiSelect = this._canCheckMutiNode;
            this.treeList.OptionsView.ShowCheckBoxes = this._canCheckMutiNode;
            this.EmIsShowCheckedBox = this._canCheckMutiNode;

            this.treeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList.Margin = new Padding(0);

            //隐藏查询区域
            this.EmIsShowFilterBar = false;
            // Together with the two lines around it, this keeps the filter form hidden and gives
            // it no prompt text.
            this.EmFilterFormNoticeText = "";
            this.filterForm1.Visible = false;
        }
        List<BindingType> _emListDataSource;
        /// <summary> 
        /// 该控件的数据源
        /// </summary>
        public List<BindingType> EmListDataSource
        {
            get { return _emListDataSource; }
            set { _emListDataSource = value; }
        }
        #endregion


        /// <summary>
        /// 异步绑定数据源
        /// </summary>
        void IndexTree_Load(object sender, EventArgs e)
        {
            // The delegate's BeginInvoke runs AysncBindBlockTree on a thread-pool thread, so the
            // BLL fetch does not block the UI thread.
            new MethodInvoker(AysncBindBlockTree).BeginInvoke(null, null);
        }

        public void AysncBindBlockTree()
        {
           // The fetch runs on whatever thread called the method. Only the binding below is moved
           // to the UI thread.
           var source = BLL.GetIndexTreeSource();
           // When called from the Load handler's background thread, InvokeRequired is true and the
           // binding is posted with Control.BeginInvoke. A direct call from the UI thread takes
           // the else branch, which runs the same steps at once.
           if (this.InvokeRequired)
           {
               this.BeginInvoke(new Action(() =>
               {
                   EmListDataSource = source;
                   treeList.BeginUpdate();
                   // The DataSource is cleared and then reassigned inside BeginUpdate/EndUpdate,
                   // so the nodes are rebuilt from the new list with a single repaint.
                   treeList.DataSource = null;
                   treeList.DataSource = EmListDataSource;
                   treeList.EndUpdate();

                   StyleHelper.CollapseButFirst(treeList);
                   // Focus goes to the node at visible index 3, counted after
                   // StyleHelper.CollapseButFirst has run, so which node that is depends on what
                   // remains expanded.
                   treeList.FocusedNode = treeList.GetNodeByVisibleIndex(3);
               }));
           }
           else
           {
               EmListDataSource = source;
               treeList.BeginUpdate();
               treeList.DataSource = null;
               treeList.DataSource = EmListDataSource;
               treeList.EndUpdate();

               StyleHelper.CollapseButFirst(treeList);
               treeList.FocusedNode = treeList.GetNodeByVisibleIndex(3);
           }
        }
        /// <summary>
        /// 映射实体到控件用来显示
        /// </summary>
        void MappingEntity2Tree()
        {
            //清除控件默认值
            treeList.Nodes.Clear();
            treeList.Columns.Clear();

            // These names must match BindingType property names, because the columns below are
            // named after those properties and are looked up by these strings.
            this.EmKeyFieldName = "ID";
            this.EmDataMember = "Name";
            this.EmColumnCaption = "指标树";
            this.EmParentFieldName = "ParentID";
            this.EmKeyFieldCategory = "Category";

            try
            {
                this.treeList.Columns.Clear();
                // For each public property of BindingType, a hidden, non-editable column is added
                // with the same name. Its UnboundType comes from SwitchDataColumnType, given the
                // property type's full name, for example "System.String".
                var properties = typeof(BindingType).GetProperties();

                foreach (var p in properties)
                {
                    var tp = p.PropertyType.FullName;
                    var col = this.treeList.Columns.Add();
                    col.Name = p.Name;
                    col.FieldName = p.Name;
                    col.Caption = p.Name;
                    col.UnboundType = SwitchDataColumnType(tp);
                    col.Visible = false;
                    col.OptionsColumn.AllowEdit = false;
                    col.OptionsColumn.AllowFocus = true;
                }
                // Any exception in this block, including a failed lookup of the Name column, is
                // caught and ignored. The tree keeps whatever columns were added up to that point.
                this.treeList.Columns[this.EmDataMember].Visible = true;
                // With KeyFieldName and ParentFieldName set, the flat list becomes a hierarchy: a
                // row whose ParentID equals another row's ID is shown as that row's child.
                this.treeList.KeyFieldName = this.EmKeyFieldName;
                this.treeList.ParentFieldName = this.EmParentFieldName;

            }
            catch (Exception)
            {
            }
        }
    }
}
