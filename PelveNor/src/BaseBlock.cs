/*
 * Shows a check-box tree of blocks in a dialog and keeps dicCheckedNodeList, keyed by each node's
 * "ID" cell text, in step with the nodes that end up fully checked. The constructor builds the
 * tree control and stores the IDs to preselect. On Load, a worker thread hands the binding back to
 * the UI thread through Invoke, and after binding the preselected IDs are checked. Each check
 * change runs ChildNodeCheckState to push the state down a branch, then ParentNodeCheckState to
 * recompute every ancestor, which becomes Indeterminate when its children differ. OK and Cancel
 * only set DialogResult, and callers read CheckedNodeList afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using TorroVan.BlockTreeList;
using LanraVel;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

namespace PelveNor
{
    public class BaseBlock : EMBaseForm
    {
        private BlockTreeList blockTreeList;
        private SplitContainer splitContainer1;
        public delegate void ShowDetailFormDelegate();
        /// <summary>
        /// Maps a node's "ID" text to its node. ContainsKey guards keep one entry per ID, and an
        /// ancestor is removed as soon as it is no longer Checked, Indeterminate included.
        /// </summary>
        private Dictionary<string, TreeListNode> dicCheckedNodeList = new Dictionary<string, TreeListNode>();
        /// <summary>
        /// Returns the live dictionary itself, so a caller sees later check changes and can alter
        /// it.
        /// </summary>
        public Dictionary<string, TreeListNode> CheckedNodeList
        {
            get { return dicCheckedNodeList; }
        }

        /// <summary>
        /// Holds the IDs to check once the tree is bound. The constructor replaces this empty list
        /// with its argument, and SetChecked reads it only after Load.
        /// </summary>
        private List<string> selectedIdList = new List<string>();

        public BaseBlock(List<string> selectedId)
        {
            // InitializeComponent must run first, because IniBlockTreeList adds the tree into
            // splitContainer1.Panel1, which InitializeComponent creates.
            InitializeComponent();
            IniBlockTreeList();
            
            selectedIdList = selectedId;
        }

        private void BaseBlock_Load(object sender, EventArgs e)
        {
            // The thread does no work of its own: AddBlockThread immediately Invokes back onto the
            // UI thread, so all binding happens there while the worker waits.
            Thread m_ThreadNew = new Thread(new ThreadStart(AddBlockThread));
            m_ThreadNew.Start();
        }

        /// <summary>
        /// 选中树节点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList1_AfterCheckNode(object sender, NodeEventArgs e)
        {
            if (e.Node == null)
                return;

            // A check that lands on Indeterminate is treated as Checked, so the whole branch below
            // gets checked rather than left mixed. Children are updated before parents because
            // ParentNodeCheckState compares sibling states.
            if (e.Node.CheckState == CheckState.Indeterminate)
            {
                e.Node.CheckState = CheckState.Checked;
            }
            //选择子节点
            ChildNodeCheckState(e.Node);

            //选择父节点
            ParentNodeCheckState(e.Node);
        }
        /// <summary>
        /// 操作父节点
        /// </summary>
        /// <param name="node"></param>
        private void ParentNodeCheckState(TreeListNode node)
        {
            //如果没有父节点，则返回
            if (node.ParentNode == null)
            {
                return;
            }
            //设置默认状态为假
            Boolean parentCheckState = false;
            //遍历本节点的兄弟节点，获取选中状态，如果正好相反，则设置父节点状态为特殊状态，否则为父节点设置选中状态
            foreach (TreeListNode childNode in node.ParentNode.Nodes)
            {
                // The loop includes the node itself, which always matches. Any sibling in a
                // different state makes the parent Indeterminate; for example, one child Checked
                // and one Unchecked gives Indeterminate, while all Unchecked makes the parent
                // Unchecked.
                if (childNode.CheckState != node.CheckState)
                {
                    parentCheckState = true;

                    break;
                }
            }

            if (parentCheckState)
            {
                node.ParentNode.CheckState = CheckState.Indeterminate;
            }
            else
            {
                node.ParentNode.CheckState = node.CheckState;
            }

            // The parent's entry follows its new state: only Checked keeps it in the dictionary,
            // and Remove on a missing key does nothing.
            string parentID = node.ParentNode.GetValue("ID").ToString();
            if (node.ParentNode.CheckState == CheckState.Checked)
            {
                if (!dicCheckedNodeList.ContainsKey(parentID))
                    dicCheckedNodeList.Add(parentID, node.ParentNode);
            }
            else
            {
                dicCheckedNodeList.Remove(parentID);
            }

            // Recursing from the parent recomputes each ancestor up to a root, comparing each one
            // with its own siblings at that level.
            ParentNodeCheckState(node.ParentNode);
        }

        /// <summary>
        /// 操作子节点
        /// </summary>
        /// <param name="node"></param>
        private void ChildNodeCheckState(TreeListNode node)
        {
            string blockID;
            // A leaf in Indeterminate state changes nothing in the dictionary.
            if (!node.HasChildren)
            {
                if (node.CheckState == CheckState.Unchecked)
                {
                    blockID = node.GetValue("ID").ToString();
                    if (dicCheckedNodeList.ContainsKey(blockID))
                    {
                        dicCheckedNodeList.Remove(blockID);
                    }
                }
                else if (node.CheckState == CheckState.Checked)
                {
                    blockID = node.GetValue("ID").ToString();
                    if (!dicCheckedNodeList.ContainsKey(blockID))
                    {
                        dicCheckedNodeList.Add(blockID, node);
                    }
                }
            }
            else
            {
                // A parent node is added when it is checked and missing; it is removed
                // only when it was already present and is no longer checked.
                if (node.CheckState == CheckState.Checked && !dicCheckedNodeList.ContainsKey(node.GetValue("ID").ToString()))
                {
                    dicCheckedNodeList.Add(node.GetValue("ID").ToString(), node);
                }
                else
                {
                    if (!node.Checked)
                        dicCheckedNodeList.Remove(node.GetValue("ID").ToString());
                }

                foreach (TreeListNode childNode in node.Nodes)
                {
                    // Each child takes the parent's state before its own entry is updated, and the
                    // recursive call then carries that state to the child's descendants. The
                    // ContainsKey guards keep the repeated leaf update from adding an entry twice.
                    childNode.CheckState = node.CheckState;
                    blockID = childNode.GetValue("ID").ToString();

                    if (childNode.CheckState == CheckState.Checked)
                    {
                        if (!dicCheckedNodeList.ContainsKey(blockID))
                        {
                            dicCheckedNodeList.Add(blockID, childNode);
                        }
                    }
                    else
                    {
                        if (dicCheckedNodeList.ContainsKey(blockID))
                        {
                            dicCheckedNodeList.Remove(blockID);
                        }
                    }

                    ChildNodeCheckState(childNode);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #region 加数据

        /// <summary>
        /// 树加数据
        /// </summary>
        private void AddBlockThread()
        {
            // The category is boxed into the object argument that AddDataForControl takes and is
            // cast back in AddBlockTreeData.
            blockTreeList.Invoke(new AddDataForControl(AddBlockTreeData), EBlockCategory.SysBlockTree);
        }


        private delegate void AddDataForControl(object obj);
        private void AddBlockTreeData(object obj)
        {
            blockTreeList.BindSysTreeList((EBlockCategory)obj);
            
            blockTreeList.treeList.OptionsView.ShowCheckBoxes = true;
            blockTreeList.treeList.OptionsBehavior.AllowIndeterminateCheckState = true;

            // Preselection must follow binding, because it walks the nodes BindSysTreeList has
            // just created.
            SetCheckedNode(blockTreeList.treeList.Nodes);
        }

        #region 初始化TreeList

        private void IniBlockTreeList()
        {
            blockTreeList = new BlockTreeList();
            blockTreeList.EmShowUserBlockRoot = true;
            blockTreeList.treeList.OptionsView.ShowCheckBoxes = true;
            blockTreeList.treeList.OptionsBehavior.AllowIndeterminateCheckState = true;

            // Every change reported by AfterCheckNode goes through this handler, which keeps
            // dicCheckedNodeList and the ancestor states in step.
            blockTreeList.treeList.AfterCheckNode += new NodeEventHandler(treeList1_AfterCheckNode);
            blockTreeList.Dock = DockStyle.Fill;
            splitContainer1.Panel1.Controls.Add(blockTreeList);
        }

        private void SetCheckedNode(TreeListNodes roots)
        {
            foreach (TreeListNode root in roots)
            {
                SetChecked(root);
            }
        }

        /// <summary>
        /// Walks one subtree depth first. A node is checked and recorded only if its own ID is in
        /// selectedIdList, so SetChecked itself checks no unlisted descendant.
        /// </summary>
        private void SetChecked(TreeListNode node)
        {
            string blockID = node.GetValue("ID").ToString();
            if (selectedIdList.Contains(blockID))
            {
                node.Checked = true;
                if (!dicCheckedNodeList.ContainsKey(blockID))
                    dicCheckedNodeList.Add(blockID, node);
            }

            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    SetChecked(childNode);
                }
            }
            // Runs after the children are visited. For a parent P with listed children A and B:
            // after A, B is still Unchecked, so P is Indeterminate; after B, both are Checked, so
            // P becomes Checked and is added. With only A listed, P stays Indeterminate.
            ParentNodeCheckState(node);
        }

        #endregion

        /// <summary>
        /// The bottom panel is fixed and the splitter cannot move, so resizing the form only
        /// changes the tree area above the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.blockTreeList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.btnOk);
            this.splitContainer1.Size = new System.Drawing.Size(276, 328);
            this.splitContainer1.SplitterDistance = 295;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.IsSplitterFixed = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(99, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(189, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // baseBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(276, 328);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "baseBlock";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择基准板块";
            this.Load += new System.EventHandler(this.BaseBlock_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
