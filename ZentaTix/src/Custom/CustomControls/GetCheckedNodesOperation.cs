using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace ZentaTix.Custom.CustomControls
{
    /// <summary>
    /// Implements the operation to calculate an array of checked nodes in a specific subtree.
    /// </summary>
    public class GetCheckedNodesOperation : TreeListOperation
    {
        /// <summary>
        /// The array being calculated.
        /// </summary>
        public List<TreeListNode> CheckedNodes = new List<TreeListNode>();

        public GetCheckedNodesOperation()
		{

		}

        /// <summary>
        /// Only nodes whose column 5 reads "0" count. Without checkboxes, the first selected node
        /// replaces the whole list whichever node is visited (ticks left from the checkbox mode
        /// count no more), and an empty selection throws.
        /// </summary>
        public override void Execute(TreeListNode node)
		{
            if(node.GetValue(5).ToString().Equals("0"))
            {
                // 如果Checkboxes属性为True，那么代表Checked状态；否则代表Selected状态
                if (node.TreeList.OptionsView.ShowCheckBoxes && node.CheckState == CheckState.Checked)
                    CheckedNodes.Add(node);
                else if (!node.TreeList.OptionsView.ShowCheckBoxes)
                {
                    TreeListNode tempNode = (TreeListNode)node.TreeList.Selection[0];
                    CheckedNodes.Clear();
                    CheckedNodes.Add(tempNode);
                }
            }
		}
    }
}
