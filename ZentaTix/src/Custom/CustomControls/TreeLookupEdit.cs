/*
 * Fits an index tree inside the drop-down of a popup edit, so an index is picked from the tree and
 * its name shown in the box. The tree control is created with the instance, docked into the popup
 * container in the constructor, and its focus changes are handled here. On Load the box starts
 * with a fixed code and text, and the tree data is bound on a background thread. Focusing a
 * selectable node then updates AimIndexCode and the shown text together and closes the popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ZentaTix.Models;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Data;

namespace ZentaTix.Custom.CustomControls
{
    public partial class TreeLookupEdit:UserControl
    {
        private string aimIndexCode;

        /// <summary>
        /// 当前查询交易数据相关的指数代码
        /// </summary>
        public string AimIndexCode
        {
            get { return aimIndexCode; }
            set { aimIndexCode = value; }
        }

        private KeyValuePair<string, string> selectedIten;

        /// <summary>
        /// TreeList中选中指数的相关信息
        /// </summary>
        public KeyValuePair<string, string> SelectedIten
        {
            get { return selectedIten; }
            set { selectedIten = value; }
        }

        /// <summary>
        /// Created before the constructor body runs, so it already exists when it is docked into
        /// the popup and its treeList supplies focus events.
        /// </summary>
        private IndexTree blockTreeList1 = new IndexTree(false);

        public TreeLookupEdit()
        {
            InitializeComponent();
            //the inner blocktree,a extansion control wrapped by popupcontrolcontainer
            popupContainerControl1.BeginInit();
            // The tree is added between BeginInit/EndInit with layout suspended, so the container
            // lays out once after the docked tree is in place.
            popupContainerControl1.SuspendLayout();
            blockTreeList1.Dock = DockStyle.Fill;
            popupContainerControl1.Controls.Add(blockTreeList1);
            popupContainerControl1.EndInit();
            popupContainerControl1.ResumeLayout(false);

            this.blockTreeList1.treeList.FocusedNodeChanged += treeList_FocusedNodeChanged;
        }

        private void TreeLookupEdit_Load(object sender, EventArgs e)
        {
            // Initial code and text (上证指数, 000001) are set directly and do not come from the tree.
            AimIndexCode = "000001";
            popupContainerEdit1.EditValue = "上证指数";

            // The delegate's BeginInvoke runs the binding on a thread-pool thread, so Load returns
            // before the tree is filled; no callback or state object is passed.
            MethodInvoker bindTreeDataAction = blockTreeList1.AysncBindBlockTree;
            bindTreeDataAction.BeginInvoke(null, null);
        }

        /// <summary>
        /// 当TreeList获得焦点节点的时，popupeditContainer编辑器中的文本显示，获得指数编号
        /// </summary>
        public void treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            TreeListNode node = e.Node;
            // Only nodes whose Category reads "0" change the code and text and close the popup;
            // focusing any other node leaves all three as they were. Column 4 must hold a
            // ZentaTix.Models.Index and column 1 the name to show.
            if (node.GetValue("Category").ToString().Equals("0"))
            {
                AimIndexCode = ((node.GetValue(4) as ZentaTix.Models.Index).IndexCode);
                popupContainerEdit1.EditValue = node.GetValue(1).ToString();
                popupContainerEdit1.ClosePopup();
            }
        }
    }
}
