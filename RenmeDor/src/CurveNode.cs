using DevExpress.XtraTreeList.Nodes;

namespace RenmeDor
{
    /// <summary>
    /// 曲线树上选中的一条曲线：代码（Code）、所属根结点（Id，决定是否远期曲线）、名称与类型；
    /// 在列表框中显示名称。
    /// </summary>
    public class CurveNode
    {
        public string Node;
        public string Root;
        public string Name;
        public string Type;

        public CurveNode(TreeListNode node)
        {
            Node = node.GetValue("Code").ToString();
            Root = node.RootNode.GetValue("Id").ToString();
            Name = node.GetValue("Name").ToString();
            Type = node.GetValue("Type").ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
