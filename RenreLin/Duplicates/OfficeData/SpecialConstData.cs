/*
 * Keeps the web topic codes, their statistics captions and a few shared UI texts, and builds the
 * topic menu tree from a flat list of BindingType records. SpecialData holds that list in Data and
 * links records by ParentID. CreateCategoryNodeArray starts from the given parent IDs and descends
 * recursively through every record whose Category is "1". Records whose ID is a key of
 * CommonContant.SpecialCodeToWebMap are left out of the tree.
 */
using System.Collections.Generic;
using LanraVel;
using System.Windows.Forms;
using System.ComponentModel;

#region WEB中专题数据结构

namespace RenreLin.OfficeData
{
    /// <summary>
    /// Topic codes, captions and labels are const, so they are fixed at compile time; the static
    /// string fields below can be reassigned at runtime, and every reader sees the change.
    /// </summary>
    public class SpecialConstData
    {
        #region 专题常量定义

        
        public const string stock = "102";  //股票专题
        public const string fund = "107";  //基金专题
        public const string bonds = "109";  //债券专题
        public const string conbonds = "";  //可转债专题
        public const string industry = "117"; //行业专题
        /// <summary>
        /// Unlike the other codes, this value holds two codes separated by a colon.
        /// </summary>
        public const string macro = "120:119"; //宏观专题
        public const string commodity = "113";  //商品专题
        public const string All = "000";  //全部


        public const string stockCatpion = "股票专题统计";  //股票专题
        public const string fundCatpion = "基金专题统计";  //基金专题
        public const string bondsCatpion = "债券专题统计";  //债券专题
        public const string industryCatpion = "行业专题统计";  //行业专题
        public const string macroCatpion = "宏观专题统计";  //宏观专题
        public const string commodityCatpion = "商品专题统计";  //商品专题

        public const string BlnCompoundGrowthRate = "复合增长率(%)";
        public const string BlnCompoundAverage = "平均";

        #region
        /// <summary>
        /// 树菜单和字曲菜单中的提示信息提示信息
        /// </summary>
        public static string tooltip = "拼音首字母/中文";
        /// <summary>
        /// 状态栏中的 处理中...
        /// </summary>
        public static string processing = "处理中...";
        public static string addinformation = "插入";

        /// <summary>
        /// 把节点文本插入，excel
        /// </summary>
        public static string currentNodeText = "";
        #endregion
        #endregion
    }
}

namespace RenreLin.ST
{
    #region 专题数据结构定义

    /// <summary>
    /// Data is a flat list in which each BindingType points to its parent through ParentID; the
    /// tree is derived from it on each call and is not cached.
    /// </summary>
    public class SpecialData
    {
        /// <summary>
        /// 从SpecialDataPara.xml配置文件中取出专题数据格式LoadSpecialData
        /// </summary>
        public TalreRo.Data.LoadSpecialData LoadSpecialData = new TalreRo.Data.LoadSpecialData();
        /// <summary>
        /// Its SpecialCodeToWebMap decides which records are hidden from the category tree.
        /// </summary>
        public TalreRo.SpecialCommon.CommonContant CommonContant = new TalreRo.SpecialCommon.CommonContant();
        //专业菜单数据把web中的数据转换为excel中的专题数据结构BindingType
        public List<BindingType> Data = new List<BindingType>();
        public TalreRo.SpecialCommon.LayoutlHelper LayoutlHelper = new TalreRo.SpecialCommon.LayoutlHelper();

        /// <summary>
        /// 取出"专题菜单系统菜单"，节点下所有菜单，转换为TreeNode格式
        /// </summary>
        /// <param name="pids"></param>
        /// <returns></returns>
        public TreeNode[] CreateCategoryNodeArray(string[] pids)
        {
            // Nodes are collected across all given parent IDs, in the order of pids and then in
            // Data order; an empty pids array gives an empty array.
            List<TreeNode> lst = new List<TreeNode>();
            foreach (string pid in pids)
            {
                List<BindingType> bindingType = this.Data;

                List<string> lstrange = new List<string>();

                for (int i = 0; i < bindingType.Count; i++)
                {
                    // Records mapped in SpecialCodeToWebMap are skipped along with their whole
                    // subtree, because recursion only starts from records that get a node.
                    if (CommonContant.SpecialCodeToWebMap.ContainsKey(bindingType[i].ID))
                        continue;
                    if (bindingType[i].ParentID != pid)
                        continue;
                    TreeNode[] ts = null;
                    // Only Category "1" records get children. Any other record becomes a leaf,
                    // even if other records name it as their parent. Data must not form a ParentID
                    // cycle among Category "1" records, because the recursion keeps no visited
                    // set.
                    if (bindingType[i].Category == "1")
                    {
                        ts = CreateCategoryNodeArray(new string[] { bindingType[i].ID });
                    }
                    TreeNode t = new TreeNode(bindingType[i].Name);
                    if (ts != null) t.Nodes.AddRange(ts);
                    // The source record is stored in Tag so that code handling a selected node can
                    // read its ID, Name and Category.
                    t.Tag = bindingType[i];
                    lst.Add(t);

                }

            }
            return lst.ToArray();
        }

        /// <summary>
        /// 取出指定父id的子节点
        /// </summary>
        /// <param name="id">父节点id</param>
        /// <returns></returns>
        private string[] GetChildNodeID(string id)
        {
            List<string> reValue = new List<string>();
            foreach (BindingType item in Data)
            {
                // Unlike CreateCategoryNodeArray, this gives only direct Category "1" children,
                // does not recurse and does not skip records listed in SpecialCodeToWebMap.
                if (item.ParentID == id && item.Category == "1")
                {
                    reValue.Add(item.ID);
                }
            }
            return reValue.ToArray();
        }

    }

    #endregion
}

#endregion
