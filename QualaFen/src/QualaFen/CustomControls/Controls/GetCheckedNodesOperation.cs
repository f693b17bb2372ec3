using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using QualaFen.Models;

namespace QualaFen.CustomControls.Controls
{
    /// <summary>
    /// 取选中的指数节点（有复选框时取勾选的，否则取选择的）
    /// </summary>
    public class GetCheckedNodesOperation : TreeListOperation
    {
        public List<TreeListNode> CheckedNodes = new List<TreeListNode>();

        public override void Execute(TreeListNode node)
        {
            if (!(node.GetValue("Entity") is Index))
                return;
            bool picked = node.TreeList.OptionsView.ShowCheckBoxes ? node.CheckState == CheckState.Checked : node.Selected;
            if (picked)
                CheckedNodes.Add(node);
        }
    }
}
