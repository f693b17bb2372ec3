/*
 * Holds loaded items in Data, a flat list of BindingType records with ID, ParentID, Name and
 * Category, and turns them into a WinForms tree. CreateCategoryNodeArray scans the whole list for
 * children of each requested parent ID. It skips IDs that CommonContant.SpecialCodeToWebMap
 * contains and recurses only into Category "1" items.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVel;
using TalreRo.Data;
using TalreRo.SpecialCommon;

namespace RenreLin.ST
{
    public class SpecialData
    {
        public LoadSpecialData LoadSpecialData = new LoadSpecialData();
        public CommonContant CommonContant = new CommonContant();
        public LayoutlHelper LayoutlHelper = new LayoutlHelper();
        public List<BindingType> Data = new List<BindingType>();

        /// <summary>
        /// 递归函数 生成树形菜单
        /// </summary>
        /// <param name="pids"></param>
        /// <returns></returns>
        public TreeNode[] CreateCategoryNodeArray(string[] pids)
        {
            List<TreeNode> nodeList = new List<TreeNode>();
            foreach (string pid in pids)
            {
                // Each parent ID triggers a full scan of Data, so building the tree costs about
                // items × nodes comparisons.
                List<BindingType> list = Data;
                List<string> ids = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (CommonContant.SpecialCodeToWebMap.ContainsKey(list[i].ID)) continue;
                    if (list[i].ParentID == pid)
                    {

                        TreeNode[] subNodeArray = null;
                        // Only Category "1" items get children. Other items become leaves even if
                        // some rows name them as their parent.
                        if (list[i].Category == "1")//如果为1，表示是treenode
                        {
                            subNodeArray = CreateCategoryNodeArray(new string[] {list[i].ID });
                        }
                        TreeNode node = new TreeNode(list[i].Name);
                        if (subNodeArray != null)
                        {
                            node.Nodes.AddRange(subNodeArray);
                        }
                        // The Tag holds the whole BindingType record, so any field of the item can
                        // be read back from the node.
                        node.Tag = list[i];
                        nodeList.Add(node);
                    }
                }
            }
            return nodeList.ToArray();
        }

        /// <summary>
        /// 获取子节点的ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string[] GetChildNodeID(string id)
        {
            // Collects, in Data order, the IDs of direct children of id whose Category is "1".
            // Other children are left out.
            List<string> strList = new List<string>();
            foreach (BindingType item in Data)
            {
                if (item.ParentID == id && item.Category == "1")
                {
                    strList.Add(item.ID);
                }
            }
            return strList.ToArray();
        }
    }
}
