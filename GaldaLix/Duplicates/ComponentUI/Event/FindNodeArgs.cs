using System;
using System.Windows.Forms;


namespace GaldaLix.ComponentUI.Event
{
    /// <summary>
    /// 查找指定节点事件参数
    /// </summary>
    public class FindNodeArgs : EventArgs
    {
        /// <summary>
        /// 待选中指标的索引
        /// </summary>
        int index;

        /// <summary>
        /// 返回选中的指标节点
        /// </summary>
        TreeNode targetNode;

        /// <summary>
        /// 待选中指标的索引
        /// </summary>
        public int Index
        {
            // The index is stored unchecked; range checking is up to the handler.
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// 返回目标节点
        /// </summary>
        public TreeNode TargeNode
        {
            // The node may be null, for example before a handler has found the target.
            get { return targetNode; }
            set { targetNode = value; }
        }

        /// <summary>
        ///  构造函数
        /// </summary>
        /// <param name="_index"></param>
        /// <param name="_node"></param>
        public FindNodeArgs(int _index, TreeNode _node)
        {
            Index = _index;
            // The setters are public, so handlers can report back the found node through the same
            // args.
            TargeNode = _node;
        }
    }
}
