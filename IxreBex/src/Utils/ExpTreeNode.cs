/*
 * Binary tree node holding an expression string, a Mark, and children.
 */
namespace IxreBex.Utils
{   
    public class ExpTreeNode
    {
        public ExpTreeNode left;
        public ExpTreeNode right;

        public string exp;

        public Mark value;
    }
}
