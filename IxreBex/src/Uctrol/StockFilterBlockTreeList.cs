/*
 * Block tree control for filtering that binds a system block tree chosen by the "modType" entry of
 * BlockUrlParameters. For a stock, fund or bond category it checks one preset node and expands
 * every ancestor of that node, then invokes SetDefaultSelectNode. With no parameters it binds
 * EBlockCategory.None and does not invoke the callback. The Load handler runs InitProperty, which
 * turns on check boxes, sets the search prompt text and sets EmOnlyShowUserBlock to false.
 */
using System;
using System.Collections;
using LanraVel;
using TorroVan.BlockTreeList;
namespace IxreBex.Uctrol
{
    public partial class StockFilterBlockTreeList : BlockTreeList
    {
        public delegate void SetDefaultSelectNodeDelegate();

        /// <summary>
        /// Optional callback, invoked only at the end of InitBlockTree when parameters were
        /// present.
        /// </summary>
        public SetDefaultSelectNodeDelegate SetDefaultSelectNode;

        /// <summary>
        /// Filled by the caller; InitBlockTree reads only its "modType" entry.
        /// </summary>
        private Hashtable _blockUrlParameters = new Hashtable();

        public StockFilterBlockTreeList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 选中的叶子板块(发布代码 -> BlockSectorEntity)，随勾选更新
        /// </summary>
        public Hashtable CheckedChildNodes
        {
            get { return _checkedChildNodes; }
        }

        public Hashtable BlockUrlParameters
        {
            get { return _blockUrlParameters; }
            set { _blockUrlParameters = value; }
        }

        public override void InitProperty()
        {
            base.EmFilterFormNoticeText = "请输入查找的名称/代码:";
            this.EmIsShowCheckedBox = true;
            EmOnlyShowUserBlock = false;
        }

        private void SpecialBlockTreeList_Load(object sender, EventArgs e)
        {
            this.InitProperty();
        }

        public void InitBlockTree()
        {
            if (BlockUrlParameters != null && BlockUrlParameters.Count > 0)
            {
                // A table without a "modType" entry makes ToString throw here.
                string modType = BlockUrlParameters["modType"].ToString();
                // Parsing ignores case, so "stock" and "STOCK" both succeed; a value matching no
                // EBlockCategory name throws ArgumentException.
                EBlockCategory blockCategory = (EBlockCategory)Enum.Parse(typeof(EBlockCategory), modType.ToUpper(), true);
                // A category without a case binds nothing, but SetDefaultSelectNode is still
                // invoked below.
                switch (blockCategory)
                {
                    //股票
                    case EBlockCategory.Stock:
                    case EBlockCategory.STOCK: // "stock" parses to STOCK, the first of the two spellings
                        // 股票板块、筛选板块、板块属性在板块树分类中同为STOCK
                        this.BindSysTreeList(
                            TorroVan.Comm.BlockTreeListCategory.STOCK);
                        // A null result means the node was not found and skips the expansion;
                        // otherwise each parent up to the root is expanded so the checked node is
                        // visible.
                        DevExpress.XtraTreeList.Nodes.TreeListNode tnode = this.SetSpeicalNodeCheckState("001004");
                        if (tnode != null)
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode pnode = tnode.ParentNode;
                            while (pnode != null)
                            {
                                pnode.Expanded = true;
                                pnode = pnode.ParentNode;
                            }
                        }
                        break;

                    //基金
                    case EBlockCategory.Fund:
                        this.BindSysTreeList(
                            blockCategory);
                        tnode = this.SetSpeicalNodeCheckState("617001");
                        if (tnode != null)
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode pnode = tnode.ParentNode;
                            while (pnode != null)
                            {
                                pnode.Expanded = true;
                                pnode = pnode.ParentNode;
                            }
                        }
                        break;

                    //债券
                    case EBlockCategory.Bond:
                        // Bonds bind two categories into one tree, unlike the stock and fund
                        // branches.
                        this.BindSysTreeList(
                            blockCategory,
                            EBlockCategory.BondFilter);
                        tnode = this.SetSpeicalNodeCheckState("507013");
                        if (tnode != null)
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode pnode = tnode.ParentNode;
                            while (pnode != null)
                            {
                                pnode.Expanded = true;
                                pnode = pnode.ParentNode;
                            }
                        }
                        break;
                }

                // Runs after binding so the callback can pick a node from the tree just built.
                if (SetDefaultSelectNode != null)
                    SetDefaultSelectNode();
            }
            else
            {
                // Without parameters the tree is bound with no category and no node is checked.
                this.BindSysTreeList(EBlockCategory.None);
            }
        }
    }
}
