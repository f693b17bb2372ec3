using System.Collections.Generic;

/// <summary>
/// 利用二叉树存放表达式
/// </summary>
namespace ScalableExpress
{
    /// <summary>
    /// One node of the expression tree. value holds the operator or operand mark and exp holds the
    /// text this node was built from.
    /// </summary>
    public class ExpTreeNode
    {
        /// <summary>
        /// 表达式
        /// </summary>
        public string exp;

        /// <summary>
        /// 运算符
        /// </summary>
        public Mark value;

        /// <summary>
        /// 子树
        /// </summary>
        public List<ExpTreeNode> childs = new List<ExpTreeNode>();

        public ExpTreeNode()
        {
            // Two null slots are added up front so childs[0] and childs[1] can be assigned by
            // index without Add. A one-factor function leaves one slot null.
            childs.Add(null);
            childs.Add(null);
        }
        
    }
}
