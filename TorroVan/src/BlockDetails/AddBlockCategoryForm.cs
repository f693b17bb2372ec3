/*
 * Lets the user name a new user block category and pick an existing category node as its parent.
 * It then appends the result to the shared List and raises OnLeftTreeFlash so the caller can
 * redraw its tree. The caller assigns List, and may pass a preselected node, before the form
 * loads, because Load builds the popup tree from List's category entries and only then attaches
 * the double-click handler. A choice made by double-click or by the 选定 button sets
 * SelectedTreeNode, which OK turns into a BindingType whose ParentID is that node's ID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using TorroVan.BlockTreeList;
using static TorroVan.Event.TreeListCustomEvent;
using TorroVan.Utils;
using CyriTo;
using WellaNia.XtraEditors;
using LanraVel;

namespace TorroVan.BlockDetails
{
    public partial class AddBlockCategoryForm : EMBaseForm
    {

        /// <summary>
        /// Raised after a successful add and passed the whole List, so subscribers get the new
        /// entry together with the existing ones.
        /// </summary>
        public event TreeListReflash OnLeftTreeFlash;
        private IBlockService _blockService = ServiceHelper.GetService<IBlockService>();
        /// <summary>
        /// Parent chosen for the new category. It stays null until a Category "1" node is picked or
        /// handed to the constructor, and OK refuses to go on while it is null.
        /// </summary>
        private TreeListNode _selectedTreeNode;
        private List<BindingType> _list;
        public AddBlockCategoryForm()
        {
            InitializeComponent();
            InitUserTreeList();
        }

        /// <summary>
        /// Presets the parent, so OK can succeed without the popup ever being opened.
        /// </summary>
        public AddBlockCategoryForm(TreeListNode node)
        {
            InitializeComponent();
            this._selectedTreeNode = node;
            InitUserTreeList();
        }


        public TreeListNode SelectedTreeNode
        {
            get
            {
                return this._selectedTreeNode;
            }
            set
            {
                _selectedTreeNode = value;
            }
        }

        public List<BindingType> List
        {
            get
            {
                return this._list;
            }

            set
            {
                _list = value;
            }
        }

        private void InitEvent()
        {
            this.blockTreeList1.OnTreeListDoubleClick += new TreeListDoubleClickEventHandle(blockTreeList1_OnTreeListDoubleClick);


        }

        void blockTreeList1_OnTreeListDoubleClick(object sender, MouseEventArgs e, BindingType rows)
        {
            BlockTreeListChooseTreeNode();
        }

        /// <summary>
        /// 刷新左侧树
        /// </summary>
        private void ReflashLeftTreeList()
        {
            if (OnLeftTreeFlash != null)
            {
                this.OnLeftTreeFlash(this._list);
            }
        }


        private void BlockTreeListChooseTreeNode()
        {

            // Only the first selected node counts, and only when its Category is "1". Any other
            // selection leaves SelectedTreeNode unchanged and the popup open.
            if (blockTreeList1.treeList.Selection.Count > 0 && blockTreeList1.treeList.Selection[0]["Category"].ToString() == "1")
            {
                this.SelectedTreeNode = blockTreeList1.treeList.Selection[0];
                this.emDropDownButton.Text = blockTreeList1.treeList.Selection[0]["Name"].ToString();
                this.emPopupControlContainer1.HidePopup();

            }
        }



        private void EmSimpleButton1Click(object sender, EventArgs e)
        {
            BlockTreeListChooseTreeNode();
        }

        private void AddBlockCategoryLoad(object sender, EventArgs e)
        {
            // Binding runs at Load rather than in the constructor, so a List assigned after
            // construction is still used to fill the tree.
            BindToTreeList();
            InitEvent();
        }

        private void InitUserTreeList()
        {

        }


        /// <summary>
        /// 绑定板块树
        /// </summary>
        private void BindToTreeList()
        {
            blockTreeList1.EmOnlyShowUserBlock = true;
            blockTreeList1.EmOnlyShowSysBlock = false;

            blockTreeList1.EmFilterFormNoticeText = "请输入查找的板块名称：";
            blockTreeList1.EmIsShowFilterBar = false;
            blockTreeList1.EmIsShowCheckedBox = false;

            blockTreeList1.InitProperty();
            blockTreeList1.InitEvents();
            blockTreeList1.InitControl();

            // The column mappings are set after the three Init calls and before BlockTreeListBind.
            // They name the same fields that BtnOkClick fills on a BindingType: ID, Name, ParentID
            // and Category.
            blockTreeList1.EmKeyFieldName = "ID";
            blockTreeList1.EmDataMember = "Name";
            blockTreeList1.EmColumnCaption = "多选树";
            blockTreeList1.EmParentFieldName = "ParentID";
            blockTreeList1.EmKeyFieldCategory = "Category";
            blockTreeList1.BlockTreeListBind();
            // 可选的上级：List中的分类节点
            blockTreeList1.BindSysTree(_list == null ? null : _list.FindAll(b => b.Category == "1"));
        }






        private void EmPopupControlContainer1Popup(object sender, EventArgs e)
        {
            blockTreeList1.treeList.ExpandAll();
        }

        private void EmSimpleButton2Click(object sender, EventArgs e)
        {
            this.emPopupControlContainer1.HidePopup();
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            if (this.SelectedTreeNode == null)
            {
                MessageBox.Show("请选择所属板块分类。");
                return;
            }
            //得到板块code
            string sectorCategoryCode =this.SelectedTreeNode["ID"].ToString();
            //生成ID
            Guid id = new Guid();
            id = GUIDHelper.Instance.GetGuid();
            //得到板块分类名称
            string sectorCategoryName = this.emTextEdit1.Text.Trim().ToString();

            SectorCategory entiry = new SectorCategory();
            entiry.IsUser =1;
            entiry.SectorCategoryCode = sectorCategoryCode;
            entiry.SectorCategoryName = sectorCategoryName;
            entiry.SectorParentCategoryCode = sectorCategoryCode;
            BindingType bind = new BindingType();
            //大类板块
            bind.Category = "1";
            // The fresh GUID gets a ".U" suffix, so the key has the form "<guid>.U".
            bind.ID = id.ToString() + ".U";
            bind.Name = sectorCategoryName;
            // The new node hangs under the chosen parent; without one OK asks for it and adds
            // nothing.
            bind.ParentID = sectorCategoryCode;
            bind.Entity = entiry;
            // List must be non-null here. The entry is appended in place, so the caller's own list
            // instance already holds it when the refresh event fires.
            _list.Add(bind);
            ReflashLeftTreeList();
            MessageBox.Show("添加成功。");
          this.Close();
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
