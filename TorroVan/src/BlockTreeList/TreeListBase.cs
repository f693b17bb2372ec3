using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using LanraVel;
using TorroVan.Event;

namespace TorroVan.BlockTreeList
{
    /// <summary>
    /// 树形列表基类：树(treeList)和其下的搜索框(filterForm1)，板块树、指标树等都从它派生。
    /// </summary>
    public class TreeListBase : UserControl
    {
        #region 构造器之前的公共属性

        private DataTable _emDataSource;//树状列表绑定使用的DataTable
        private object _emFilterDataSource;
        private string _emKeyFieldName;
        private string _emDataMember;
        private string _emColumnCaption;
        private string _emParentFieldName;
        private string _emKeyFieldCategory;
        private string _emFilterFormNoticeText;
        private bool _emIsShowFilterBar;
        private bool _emIsShowCheckedBox;
        private bool _isCustomDrawNode = true;
        private Font _boldFont;

        /// <summary>
        /// 选中(全选)节点：发布代码 -> BlockSectorEntity
        /// </summary>
        protected Hashtable _checkedNodes = new Hashtable();

        /// <summary>
        /// 选中(全选)节点的发布代码
        /// </summary>
        protected List<string> _lstPublishCodes = new List<string>();

        /// <summary>
        /// 选中的叶子节点：发布代码 -> BlockSectorEntity
        /// </summary>
        protected Hashtable _checkedChildNodes = new Hashtable();

        /// <summary>
        /// 选中的叶子节点的发布代码
        /// </summary>
        protected List<string> _lstChildPublishCodes = new List<string>();

        /// <summary>选中的叶子节点 / 其发布代码</summary>
        public Hashtable CheckedChildNodes { get { return _checkedChildNodes; } }
        public List<string> LstChildPublishCodes { get { return _lstChildPublishCodes; } }

        #endregion

        private IContainer components = null;
        public FilterForm filterForm1;
        public WellaNia.XtraTreeList.EMTreeList treeList;

        /// <summary>
        /// 控件句柄建好之后
        /// </summary>
        public event EventHandler TreeListBaseHandleCreated;

        #region 构造函数
        public TreeListBase()
        {
            InitializeComponent();
        }
        #endregion

        #region 设计期所有属性

        /// <summary>
        /// 要绑定的数据DataTable.
        /// </summary>
        public DataTable EmDataSource
        {
            get { return _emDataSource; }
            set { _emDataSource = value; }
        }

        /// <summary>
        /// 搜索框要绑定的数据源.
        /// </summary>
        public object EmFilterDataSource
        {
            get { return _emFilterDataSource; }
            set { _emFilterDataSource = value; }
        }

        /// <summary>
        /// 关键字字段名.
        /// </summary>
        public string EmKeyFieldName
        {
            get { return _emKeyFieldName; }
            set { _emKeyFieldName = value; }
        }

        /// <summary>
        /// 数据显示字段名.
        /// </summary>
        public string EmDataMember
        {
            get { return _emDataMember; }
            set { _emDataMember = value; }
        }

        /// <summary>
        /// 列名标题.
        /// </summary>
        public string EmColumnCaption
        {
            get { return _emColumnCaption; }
            set { _emColumnCaption = value; }
        }

        /// <summary>
        /// 上层关键字字段名.
        /// </summary>
        public string EmParentFieldName
        {
            get { return _emParentFieldName; }
            set { _emParentFieldName = value; }
        }

        /// <summary>
        /// 分类字段名(区分分类节点和板块节点).
        /// </summary>
        public string EmKeyFieldCategory
        {
            get { return _emKeyFieldCategory; }
            set { _emKeyFieldCategory = value; }
        }

        /// <summary>
        /// 搜索框提示文本.
        /// </summary>
        public string EmFilterFormNoticeText
        {
            get { return _emFilterFormNoticeText; }
            set { _emFilterFormNoticeText = value; }
        }

        /// <summary>
        /// 是否显示搜索框.
        /// </summary>
        [DefaultValue(false)]
        public bool EmIsShowFilterBar
        {
            get { return _emIsShowFilterBar; }
            set { _emIsShowFilterBar = value; }
        }

        /// <summary>
        /// 是否显示复选框.
        /// </summary>
        [DefaultValue(false)]
        public bool EmIsShowCheckedBox
        {
            get { return _emIsShowCheckedBox; }
            set { _emIsShowCheckedBox = value; }
        }

        /// <summary>
        /// 是否自绘节点(分类节点粗体)
        /// </summary>
        [DefaultValue(true)]
        public bool IsCustomDrawNode
        {
            get { return _isCustomDrawNode; }
            set { _isCustomDrawNode = value; }
        }
        #endregion

        #region 初始化

        /// <summary>
        /// 初始化属性的值.
        /// </summary>
        public virtual void InitProperty()
        {
        }

        /// <summary>
        /// 按属性初始化树和搜索框(调用之后再改属性不再生效).
        /// </summary>
        public virtual void InitControl()
        {
            treeList.OptionsView.ShowCheckBoxes = EmIsShowCheckedBox;
            treeList.OptionsBehavior.AllowIndeterminateCheckState = false;
            filterForm1.Visible = EmIsShowFilterBar;
            filterForm1.FilterText = EmFilterFormNoticeText;
            filterForm1.DefaultNullText = EmFilterFormNoticeText;
        }

        /// <summary>
        /// 挂上搜索框事件(先ReleaseEvents，免得重复挂).
        /// </summary>
        public virtual void InitEvents()
        {
            filterForm1.OnTreeListDataSearched += new TreeListCustomEvent.TreeListGetBindDataEventHandle(filterForm1_OnTreeListDataSearched);
            filterForm1.OnFilterItemSelected += new TreeListCustomEvent.TreeListFilterSelectItemEventHandle(filterForm1_OnFilterItemSelected);
        }

        /// <summary>
        /// 取下搜索框事件.
        /// </summary>
        public virtual void ReleaseEvents()
        {
            if (filterForm1 == null)
            {
                return;
            }
            filterForm1.OnTreeListDataSearched -= new TreeListCustomEvent.TreeListGetBindDataEventHandle(filterForm1_OnTreeListDataSearched);
            filterForm1.OnFilterItemSelected -= new TreeListCustomEvent.TreeListFilterSelectItemEventHandle(filterForm1_OnFilterItemSelected);
        }

        /// <summary>
        /// 给搜索弹出框备好固定的可搜索数据(未给时搜索框每次输入经OnTreeListDataSearched取树的数据).
        /// </summary>
        public virtual void InitFilterData()
        {
            filterForm1.TreeFilterForm.LstBindingType = EmFilterDataSource as List<TreeListBindData>;
        }

        #endregion

        #region 搜索框

        /// <summary>
        /// 搜索时取树的可搜索数据(派生类按自己的数据给出).
        /// </summary>
        public virtual List<TreeListBindData> filterForm1_OnTreeListDataSearched()
        {
            List<TreeListBindData> result = new List<TreeListBindData>();
            foreach (TreeListNode node in GetAllNodes(treeList.Nodes))
            {
                TreeListBindData data = new TreeListBindData();
                data.Id = Convert.ToString(node.GetValue(EmKeyFieldName ?? "ID"));
                data.Name = Convert.ToString(node.GetValue(EmDataMember ?? "Name"));
                data.Key = data.Name;
                result.Add(data);
            }
            return result;
        }

        /// <summary>
        /// 搜索弹出框选中一项：定位到该ID的节点并通知TreeListItemAfterSelected.
        /// </summary>
        public void filterForm1_OnFilterItemSelected(object sender, string id)
        {
            foreach (TreeListNode node in GetAllNodes(treeList.Nodes))
            {
                if (Convert.ToString(node.GetValue(EmKeyFieldName ?? "ID")) == id)
                {
                    ExpandedNode(node.ParentNode);
                    treeList.SetFocusedNode(node);
                    treeList.MakeNodeVisible(node);
                    TreeListItemAfterSelected(treeList, node);
                    return;
                }
            }
        }

        /// <summary>
        /// 搜索定位到节点之后.
        /// </summary>
        public virtual void TreeListItemAfterSelected(TreeList treeList, TreeListNode node)
        {
        }

        #endregion

        #region 选中时子级与父级节点的状态

        /// <summary>
        /// 设置选择节点的子节点状态(所有后代取同一状态)
        /// </summary>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                treeListNode.Nodes[i].CheckState = checkState;
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }

        /// <summary>
        /// 设置选择节点的父节点状态：兄弟节点都是同一状态时父节点取该状态，否则半选
        /// </summary>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            if (treeListNode.ParentNode == null)
                return;
            CheckState state = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState currentstate = treeListNode.ParentNode.Nodes[i].CheckState;
                if (!checkState.Equals(currentstate))
                {
                    state = CheckState.Indeterminate;
                    break;
                }
                state = checkState;
            }
            treeListNode.ParentNode.CheckState = state;
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }
        #endregion

        #region 其他

        /// <summary>
        /// 将DataTable的列类型转换为树形列表列类型
        /// </summary>
        public UnboundColumnType SwitchDataColumnType(string dataColumnType)
        {
            switch (dataColumnType.ToUpper())
            {
                case "SYSTEM.INT32":
                    return UnboundColumnType.Integer;//整型
                case "SYSTEM.BOOLEAN":
                    return UnboundColumnType.Boolean;//布尔型
                case "SYSTEM.DECIMAL":
                    return UnboundColumnType.Decimal;//十进制数
                case "SYSTEM.DATETIME":
                    return UnboundColumnType.DateTime;//日期类型
                case "SYSTEM.OBJECT":
                    return UnboundColumnType.Object;//对象类型
                default:
                    return UnboundColumnType.String;//字符串类型
            }
        }

        /// <summary>
        /// 重新绑定前放开旧的数据源(节点上的实体)
        /// </summary>
        protected void ClearEntitys(TreeList tree)
        {
            tree.DataSource = null;
        }

        /// <summary>
        /// 重新绑定前清空节点
        /// </summary>
        protected void ClearNodes(TreeList tree)
        {
            tree.Nodes.Clear();
        }

        /// <summary>
        /// 展开节点及其所有上级
        /// </summary>
        internal void ExpandedNode(TreeListNode node)
        {
            if (node != null) node.Expanded = true;
            if (node != null && node.ParentNode != null) ExpandedNode(node.ParentNode);
        }

        /// <summary>
        /// 深度优先列出所有节点
        /// </summary>
        protected static List<TreeListNode> GetAllNodes(TreeListNodes nodes)
        {
            List<TreeListNode> all = new List<TreeListNode>();
            foreach (TreeListNode node in nodes)
            {
                all.Add(node);
                all.AddRange(GetAllNodes(node.Nodes));
            }
            return all;
        }
        #endregion

        #region 树形列表操作事件处理

        /// <summary>
        /// 点复选框只在选中/不选中之间切换(半选只由子级推算)
        /// </summary>
        public virtual void TreeListBeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            e.State = e.PrevState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
        }

        /// <summary>
        /// 复选框改变之后：子级取同一状态，父级按兄弟节点重算
        /// </summary>
        public virtual void TreeListAfterCheckNode(object sender, NodeEventArgs e)
        {
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }

        /// <summary>
        /// 分类节点(Category为"1")粗体(粗体字只建一次，不在每次绘制时新建)
        /// </summary>
        public virtual void TreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (!IsCustomDrawNode || string.IsNullOrEmpty(EmKeyFieldCategory) || Convert.ToString(e.Node.GetValue(EmKeyFieldCategory)) != "1")
            {
                return;
            }
            Font font = e.Appearance.Font;
            if (_boldFont == null || _boldFont.Name != font.Name || _boldFont.Size != font.Size)
            {
                _boldFont = new Font(font, FontStyle.Bold);
            }
            e.Appearance.Font = _boldFont;
        }

        public virtual void treeList_MouseClick(object sender, MouseEventArgs e)
        {
        }

        public virtual void treeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        public virtual void treeList_MouseUp(object sender, MouseEventArgs e)
        {
        }

        public virtual void treeList_KeyDown(object sender, KeyEventArgs e)
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (TreeListBaseHandleCreated != null)
            {
                TreeListBaseHandleCreated(this, e);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing && _boldFont != null)
            {
                _boldFont.Dispose();
                _boldFont = null;
            }
        }

        private void InitializeComponent()
        {
            this.filterForm1 = new FilterForm();
            this.treeList = new WellaNia.XtraTreeList.EMTreeList();
            ((ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // filterForm1
            // 
            this.filterForm1.Dock = DockStyle.Bottom;
            this.filterForm1.Location = new Point(0, 340);
            this.filterForm1.Name = "filterForm1";
            this.filterForm1.Size = new Size(244, 22);
            this.filterForm1.TabIndex = 1;
            // 
            // treeList
            // 
            this.treeList.Dock = DockStyle.Fill;
            this.treeList.EMName = null;
            this.treeList.Location = new Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.Editable = false;
            this.treeList.OptionsBehavior.PopulateServiceColumns = true;
            this.treeList.OptionsPrint.AutoWidth = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.Size = new Size(244, 340);
            this.treeList.TabIndex = 2;
            this.treeList.BeforeCheckNode += new CheckNodeEventHandler(this.TreeListBeforeCheckNode);
            this.treeList.AfterCheckNode += new NodeEventHandler(this.TreeListAfterCheckNode);
            this.treeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(this.TreeListCustomDrawNodeCell);
            this.treeList.MouseClick += new MouseEventHandler(this.treeList_MouseClick);
            this.treeList.MouseDoubleClick += new MouseEventHandler(this.treeList_MouseDoubleClick);
            this.treeList.MouseUp += new MouseEventHandler(this.treeList_MouseUp);
            this.treeList.KeyDown += new KeyEventHandler(this.treeList_KeyDown);
            this.treeList.Appearance.FocusedRow.BackColor = EMColor.TreeSelectedRowBackColor;
            this.treeList.Appearance.FocusedRow.ForeColor = EMColor.TreeSelectedRowForeColor;
            this.treeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeList.Appearance.HideSelectionRow.BackColor = EMColor.TreeHideSelectionRowBackColor;
            this.treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            // 
            // TreeListBase
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.filterForm1);
            this.DoubleBuffered = true;
            this.Name = "TreeListBase";
            this.Size = new Size(244, 362);
            ((ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
