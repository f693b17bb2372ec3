using DevExpress.XtraTreeList;

namespace QualaFen.Utility
{
    /// <summary>
    /// 控件样式帮助类
    /// </summary>
    public static class StyleHelper
    {
        /// <summary>
        /// 折叠全部节点，只展开第一个根节点
        /// </summary>
        public static void CollapseButFirst(TreeList treeList)
        {
            treeList.CollapseAll();
            if (treeList.Nodes.Count > 0)
                treeList.Nodes[0].Expanded = true;
        }
    }
}
