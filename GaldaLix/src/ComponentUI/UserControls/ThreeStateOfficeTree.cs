using System.Windows.Forms;

namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 三态勾选树：勾选节点时其下级一同勾选，下级全部勾选时上级随之勾选
    /// </summary>
    public class ThreeStateOfficeTree : TreeView
    {
        public enum TriStateStyles
        {
            Standard,
            ActionCategoryTriState
        }

        private bool updating;

        public ThreeStateOfficeTree() : this(true)
        {
        }

        public ThreeStateOfficeTree(bool isShowCheckBox)
        {
            IsShowCheckBox1 = isShowCheckBox;
        }

        public TriStateStyles TriStateStyleProperty { get; set; }

        /// <summary>
        /// 是否显示勾选框
        /// </summary>
        public bool IsShowCheckBox1
        {
            get { return CheckBoxes; }
            set { CheckBoxes = value; }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (!updating && e.Node != null)
            {
                updating = true;
                try
                {
                    SetChildren(e.Node.Nodes, e.Node.Checked);
                    for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                    {
                        bool all = true;
                        foreach (TreeNode child in parent.Nodes)
                        {
                            all &= child.Checked;
                        }
                        parent.Checked = all;
                    }
                }
                finally
                {
                    updating = false;
                }
            }
            base.OnAfterCheck(e);
        }

        private static void SetChildren(TreeNodeCollection nodes, bool check)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = check;
                SetChildren(node.Nodes, check);
            }
        }
    }
}
