/*
 * Provides two TreeList node operations that the DevExpress tree list applies to each node in turn
 * through Execute. GetCheckedNodesOperation gathers checked leaf nodes into a public list.
 * SetCheckedNodesOperation sets each parent node's check state from its children's isDefaultCheck
 * flags, not from the children's own check states.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;

namespace LorreLio.PopWindows
{
    public class GetCheckedNodesOperation : TreeListOperation
    {
        /// <summary>
        /// The list is never cleared, so reusing one instance over several passes adds up the
        /// results; use a new instance for a fresh list.
        /// </summary>
        public List<TreeListNode> CheckedNodes = new List<TreeListNode>();
        public override void Execute(TreeListNode node)
        {
            // 只有当节点是叶子节点，并且节点是选中状态时才会入List
            if (!node.HasChildren && node.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                CheckedNodes.Add(node);
            }
        }
    }

    public class SetCheckedNodesOperation : TreeListOperation
    {
        /// <summary>
        /// Each child's "Entity" cell is cast to Fundindicator and its isDefaultCheck is read, so
        /// every child of a parent must hold a Fundindicator there.
        /// </summary>
        public override void Execute(TreeListNode node)
        {
            // 只有当节点不是叶子节点时，才循环统计下面子节点选中与否
            if (node.HasChildren)
            {
                // True once any child has isDefaultCheck false; the loop stops at the first such
                // child.
                bool existCanNotOperateChecked = false;
                foreach (TreeListNode tln in node.Nodes)
                {
                    var ind = tln["Entity"] as Fundindicator;
                    if (!ind.isDefaultCheck)
                    {
                        existCanNotOperateChecked = true;
                        break;
                    }
                }
                // True once any child has isDefaultCheck true, found by a second scan of the same
                // children.
                bool existCanOperateChecked = false;
                foreach (TreeListNode tln in node.Nodes)
                {
                    var ind = tln["Entity"] as Fundindicator;
                    if (ind.isDefaultCheck)
                    {
                        existCanOperateChecked = true;
                        break;
                    }
                }
                // Children flagged {true, false} give Indeterminate, {false, false} give
                // Unchecked, and {true, true} reach Checked.
                if (existCanNotOperateChecked)
                {
                    if(existCanOperateChecked)
                    {
                        node.CheckState = System.Windows.Forms.CheckState.Indeterminate;
                        return;
                    }
                    node.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    return;
                }
                node.CheckState = System.Windows.Forms.CheckState.Checked;
            }
        }
    }
}
