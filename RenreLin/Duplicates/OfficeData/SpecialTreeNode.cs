/*
 * Turns the per-category tables from SpecialTreeData.GetData into WinForms TreeNode arrays keyed
 * by the same codes. The static constructor reads a list of IDs to exclude from an XML mapping
 * file once. BindTreeData calls GetNode for each fixed key, and GetNode starts a recursive build
 * in CreateCategoryNodeArray from the rows whose ParentID is '0'. The recursion skips excluded IDs
 * together with their subtrees and prunes empty category nodes.
 */
using System;
using System.Collections.Generic;
using TalreRo.SpecialCommon.Tool;

using System.Data;
using System.Windows.Forms;
using GalraNix.Helper;

namespace RenreLin.OfficeData
{
    class SpecialTreeNode
    {

        #region 获取专题树
        //全局集合已经构建过的折线图对象,用于判断排除
        private static List<string> curCodeList;
        /// <summary>
        /// The static constructor runs once before the class is first used, so the exclusion list
        /// is read from disk once per process and later file changes are not seen.
        /// </summary>
        static SpecialTreeNode()
        {
            curCodeList = new List<string>();
            LoadWebSpecialCurCode();
        }
        /// <summary>
        /// 加载平台折线图专题映射
        /// </summary>
        private static void LoadWebSpecialCurCode()
        {
            // Any failure here, such as a missing file or no Root element, is swallowed and leaves
            // curCodeList empty, so no node gets excluded.
            try
            {
                string path = System.IO.Path.Combine(TalreRo.SpecialCommon.CommonContant.App.SdataDir, "SpecialCombox") + "\\SpecialCodeToWebMapping.xml";
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // Setting XmlResolver to null stops the loader from resolving external DTDs or
                // entities that the file references.
                doc.XmlResolver = null;
                doc.Load(path);
                System.Xml.XmlNode root = doc.SelectSingleNode("Root");
                // Only WebMapping elements that carry a CurCode attribute are selected, so the
                // attribute lookup below finds a value for every node.
                var nodes = root.SelectNodes("WebMapping[@CurCode]");
                foreach (System.Xml.XmlNode node in nodes)
                {
                    curCodeList.Add(node.Attributes["CurCode"].Value);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns null when the code is empty, is not in result, or maps to a null table;
        /// BindTreeData stores that null as the entry.
        /// </summary>
        private static TreeNode[] GetNode(string code, Dictionary<string, DataTable> result)
        {
            if (string.IsNullOrEmpty(code))
                return null;
            TreeNode[] treeNodes = null;
            DataTable dtTemp = null;
            if (result.ContainsKey(code))
            {
                dtTemp = result[code];
            }
            else return null;
            if (dtTemp == null)
                return null;
            if (treeNodes == null || treeNodes.Length == 0)
            {
                treeNodes = CreateCategoryNodeArray(dtTemp, dtTemp.Select(string.Format("ParentID = '0'")));
                dtTemp = null;
                RenreLin.ST.SpecialData spa = new RenreLin.ST.SpecialData();
                spa.Data = spa.LoadSpecialData.LoadDataNew(code, spa.CommonContant);
            }
            TreeNode[] treeNode = new TreeNode[treeNodes.Length];
            for (int i = 0, j = treeNodes.Length; i < j; i++)
            {
                // Clone copies each node with its subtree, so the caller gets nodes that are
                // separate from the array built above.
                treeNode[i] = treeNodes[i].Clone() as System.Windows.Forms.TreeNode;
            }
            return treeNode;

        }
        /// <summary>
        /// 专题树数据绑定
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static Dictionary<string, TreeNode[]> BindTreeData(Dictionary<string, DataTable> result)
        {
            // An exception from any category is logged and the whole dictionary is discarded, so
            // the caller gets null rather than partial results.
            try
            {
                Dictionary<string, TreeNode[]> tempTreeNodeArray = new Dictionary<string, TreeNode[]>();
                tempTreeNodeArray.Add("102", GetNode("102", result));
                tempTreeNodeArray.Add("107", GetNode("107", result));
                tempTreeNodeArray.Add("109", GetNode("109", result));
                if (!string.IsNullOrEmpty("117"))
                {
                    tempTreeNodeArray.Add("117", GetNode("117", result));

                }
                // The joint key must match the one SpecialTreeData.GetData uses for its merged
                // table.
                tempTreeNodeArray.Add("120:119", GetNode("120:119", result));
                tempTreeNodeArray.Add("113", GetNode("113", result));
                return tempTreeNodeArray;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// 创建一共树
        /// </summary>
        /// <param name="dtTreeSource"></param>
        /// <param name="Array_dataRow"></param>
        /// <returns></returns>
        public static TreeNode[] CreateCategoryNodeArray(DataTable dtTreeSource, DataRow[] Array_dataRow)
        {
            // Recurses with dtTreeSource.Select on ParentID to find each row's children. Example:
            // row A (ID 5, ParentID 0, Category 1) has one child B (ID 6, Category 2); B has no
            // children but is not Category 1, so it is kept, and A is kept because it has a child.
            // If "6" is in curCodeList, B is skipped, A ends with no children and, being Category
            // 1, is dropped too.
            System.Data.DataRow data;
            List<TreeNode> treeNodeList = new List<TreeNode>(Array_dataRow.Length);
            string str = string.Empty;
            TreeNode[] childTreeNodes = null;
            try
            {
                for (int i = 0, j = Array_dataRow.Length; i < j; i++)
                {
                    data = Array_dataRow[i];
                    // A row whose ID is in curCodeList is skipped together with its whole subtree,
                    // because its children are never queried.
                    if (!curCodeList.Contains(data["ID"].ToString()))
                    {
                        str = string.Format("ParentID = '{0}'", data["ID"].ToString());
                        DataRow[] childDataRows = dtTreeSource.Select(str);
                        childTreeNodes = CreateCategoryNodeArray(dtTreeSource, childDataRows);
                        // Category "1" rows are kept only when at least one child survived; rows
                        // of any other category are kept even as leaves.
                        if ((childTreeNodes != null && childTreeNodes.Length > 0) || data["Category"].ToString() != "1")
                        {
                            var treeNode = new TreeNode(data["Name"].ToString(), childTreeNodes);
                            // The row ID goes in Tag so a selected node can be traced back to its
                            // row.
                            treeNode.Tag = data["ID"].ToString();
                            treeNodeList.Add(treeNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On error the nodes collected so far are still returned.
                LogHelper.Error(ex);
            }
            return treeNodeList.ToArray();
        }
        #endregion
    }
}
