/*
 * Builds WinForms tree nodes for a fixed set of codes from DataTables of ID, ParentID, Name and
 * Category rows. A static constructor first reads CurCode attributes from an XML mapping file into
 * curCodeList. Rows whose ID is in that list are left out, together with all their descendants.
 * BindTreeData calls GetNode for each code. GetNode builds the top level from rows with ParentID
 * '0' through the recursive CreateCategoryNodeArray and returns clones of those nodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using RenreLin.OfficeData;
using System.Xml;
using TalreRo.SpecialCommon;
using GalraNix;

namespace RenreLin.OfficeData
{
    internal class SpecialTreeNode
    {
        /// <summary>
        /// Shared by all calls. It is filled once by the static constructor and only read
        /// afterwards.
        /// </summary>
        private static List<string> curCodeList = new List<string>();
        static SpecialTreeNode()
        {
            curCodeList = new List<string>();
            LoadWebSpecialCurCode();
        }
        //加载网页的专题货币上场到币种.
        private static void LoadWebSpecialCurCode()
        {
            // Any failure, such as a missing file, Root node or attribute, is swallowed. That
            // leaves curCodeList empty or partly filled, and fewer rows are filtered out.
            try
            {
                // The path joins SdataDir with the SpecialCombox folder and then appends the file
                // name after a backslash.
                string configPath = System.IO.Path.Combine(CommonContant.App.SdataDir, "SpecialCombox") + "\\SpecialCodeToWebMapping.xml";
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(configPath);

                XmlNode rootNode = xmlDoc.SelectSingleNode("Root");
                XmlNodeList nodelist = rootNode.SelectNodes("WebMapping[@CurCode]");
                foreach (XmlNode xmlnode in nodelist)
                {
                    curCodeList.Add(xmlnode.Attributes["CurCode"].Value);
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Returns null for an empty code, a code not found in result, or a null table. result
        /// itself must not be null.
        /// </summary>
        private static TreeNode[] GetNode(string code, Dictionary<string, DataTable> result)
        {
            if (string.IsNullOrEmpty(code))
            { return null; }
            TreeNode[] treeNodeArray = null;
            //切换市场时, 如果当前市场左侧没有树形数据   请求最顶层的数据
            //利用datatable中的数据生成树形数据 加载第一级的树形数据
            //Result  key 为获取的code  value 为数据源

            DataTable data = null;

            if (result.ContainsKey(code))
            {
                data = result[code];
            }
            else
            {
                return null;
            }
            if (data == null)
            { return null; }
            if (treeNodeArray == null || treeNodeArray.Length == 0)
            {

                treeNodeArray = CreateCategoryNodeArray(data, data.Select("ParentID = '0'"));
                #region troubleshooting 23802
                //在GetChildAndValue()异步获取需要的数据前才调用此接口
                data = null;
                RenreLin.ST.SpecialData sdata = new RenreLin.ST.SpecialData();
                sdata.Data = sdata.LoadSpecialData.LoadDataNew(code, sdata.CommonContant);
                #endregion
            }

            // The nodes are cloned before they are returned, so callers get copies rather than the
            // instances built above.
            TreeNode[] nodes = new TreeNode[treeNodeArray.Length];
            for (int i = 0, count = treeNodeArray.Length; i < count; i++)
            {
                nodes[i] = treeNodeArray[i].Clone() as TreeNode;
            }
            return nodes;
        }

        /// <summary>
        /// 绑定树控件数据。
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static Dictionary<string, TreeNode[]> BindTreeData(Dictionary<string, DataTable> result)
        {
            try
            {
                // A null value is stored for any code GetNode cannot build. The key "120:119" is
                // used literally. Any exception is logged and makes the whole method return null.
                Dictionary<string, TreeNode[]> dictionaryNode = new Dictionary<string, TreeNode[]>();
                dictionaryNode.Add("102", GetNode("102", result)); //113,102,107,109,届次统计
                dictionaryNode.Add("107", GetNode("107", result)); //113,102,107,109,届次统计
                dictionaryNode.Add("109", GetNode("109", result)); //113,102,107,109,届次统计
                dictionaryNode.Add("117", GetNode("117", result)); //easydone95 定制市场界面
                dictionaryNode.Add("120:119", GetNode("120:119", result)); //easydone95 专题122
                dictionaryNode.Add("113", GetNode("113", result));
                return dictionaryNode;
            }
            catch (Exception ex)
            {
                GalraNix.Helper.LogHelper.Error(ex);
                return null;
            }
        }

        /// <summary>
        ///  循环函数 生成树形菜单
        /// </summary>
        /// <param name="dtTreeSource"></param>
        /// <param name="Array_dataRow"></param>
        /// <returns></returns>
        public static TreeNode[] CreateCategoryNodeArray(DataTable dtTreeSource, DataRow[] Array_dataRow)
        {
            //循环添加节点
            DataRow dr;

            List<TreeNode> subNodeList = new List<TreeNode>(Array_dataRow.Length);
            string sqlFilter = string.Empty;
            TreeNode[] subNodeArray = null;
            try
            {
                for (int i = 0, count = Array_dataRow.Length; i < count; i++)
                {
                    dr = Array_dataRow[i];
                    // A row listed in curCodeList is skipped along with its whole subtree, because
                    // its children are never visited.
                    if (!curCodeList.Contains(dr["ID"].ToString()))
                    {

                        // Single quotes in the ID are doubled so the DataTable.Select filter stays
                        // a valid string literal.
                        sqlFilter = "ParentID = '" + dr["ID"].ToString().Replace("'", "''") + "'";

                        DataRow[] _Array_dataRow = dtTreeSource.Select(sqlFilter);

                        // Recursion goes one level per ParentID link, so the rows must not form a
                        // ParentID cycle or this never ends.
                        subNodeArray = CreateCategoryNodeArray(dtTreeSource, _Array_dataRow);
                        //此处处理子节点为0，类型为1的节点不显示;treenode文件的处理在Resize方法中。
                        if (subNodeArray != null && subNodeArray.Length > 0 || dr["Category"].ToString() != "1")
                        {
                            TreeNode node = new TreeNode(dr["Name"].ToString(), subNodeArray);
                            node.Tag = dr["ID"].ToString();
                            subNodeList.Add(node);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, but the nodes built before it are still returned.
                GalraNix.Helper.LogHelper.Error(ex);

            }
            return subNodeList.ToArray();
        }

    }
}
