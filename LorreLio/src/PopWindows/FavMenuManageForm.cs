/*
 * Dialog for managing favourite menu folders. On Load a MenuTreeList is docked into the panel, and
 * the add, rename and delete buttons act on it through FavCMD or inline cell editing. After a
 * successful add or delete, the tree is rebound from Commons.DicMenuList. The public
 * isModifiedMenu flag is raised whenever an edit is made or attempted, so it can be read after the
 * dialog closes.
 */
using System;
using System.Web;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using CyriTo;
using TorroVan.BlockTreeList;
using LanraVel;
using LorreLio.Models;
using LorreLio.BLL;

namespace LorreLio.PopWindows
{
    public partial class FavMenuManageForm : EMBaseForm
    {
        /// <summary>
        /// 数据是否发生过变化
        /// </summary>
        public volatile bool isModifiedMenu = false;
        public FavMenuManageForm()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string newFlodName;
            using (var frm = new AddMenuForm())
            {
                if (frm.ShowDialog()==DialogResult.OK)
                {
                    newFlodName = frm.NewFolderName;
                    FavMenu menu;
                    if (FavCMD.TryAddMenu(newFlodName, out menu))
                    {
                        tree.ReBindTree(Commons.DicMenuList);
                    }
                    // Set as soon as the name dialog returns OK, even when TryAddMenu fails.
                    isModifiedMenu = true;
                }
            }
        }
        /// <summary>
        /// Created along with the form, but placed into panelControl1 and wired to the focus-change
        /// handler only in the Load handler.
        /// </summary>
        MenuTreeList tree = new MenuTreeList();
        private void FavMenuManageForm_Load(object sender, EventArgs e)
        {
            tree.Dock = DockStyle.Fill;
            tree.TreeNodeChange += tree_TreeNodeChange;
            this.panelControl1.Controls.Add(tree);

        }

        private void tree_TreeNodeChange(object sender, FocusedNodeChangedEventArgs e)
        {
            // Node Ids 0 and 1 leave delete and rename disabled; Id 2 and above enable both.
            bool enabled = e.Node.Id>1;//默认文件夹不可修改及删除
            btnDel.Enabled = enabled;
            btnRename.Enabled = enabled;
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            try
            {
                // Column 1 is editable only for the length of this call. The finally block locks
                // it again once ShowEditor returns and marks the data modified whether or not
                // anything changed.
                tree.treeList.Columns[1].OptionsColumn.AllowEdit = true;
                tree.treeList.ShowEditor();
            }
            finally
            {
                tree.treeList.Columns[1].OptionsColumn.AllowEdit = false;
                isModifiedMenu = true;
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (DialogResult.Cancel == Commons.Show("确定要删除该目录吗？", "删除提示:", MessageBoxButtonType.OKCancel, MessageBoxFormType.InformationInfo))
            {
                return;
            }
            // Acts on the node selected in the tree; the tree is rebound and the flag raised only
            // when TryDeleteMenu succeeds.
            var selectMenu=tree.GetSelectMenu();
            FavMenu meun;
            if (FavCMD.TryDeleteMenu(selectMenu.id, out meun))
            {
                tree.ReBindTree(Commons.DicMenuList);
                isModifiedMenu = true;
            }
        }
    }
}
