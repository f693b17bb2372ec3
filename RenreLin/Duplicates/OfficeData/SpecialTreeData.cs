/*
 * Builds one DataTable per topic-tree category from a map of category code to a list of source
 * keys. GetData asks handleData for a fixed set of codes, and also for the joint key "120:119",
 * whose two tables are merged. handleData loads every key in a code's list through the shared
 * static SpecialStatisticData instance, merges the tables and appends one row for the category
 * itself. That static instance is assigned only in GetData, so handleData depends on GetData
 * having run first.
 */
using System.Collections.Generic;
using System.Data;

namespace RenreLin.OfficeData
{
    public class SpecialTreeData
    {
        /// <summary>
        /// 从数据集合中获取对应的数据。
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static Dictionary<string, DataTable> GetData(Dictionary<string, List<string>> dt)
        {
            // The instance is replaced on every call and stored in the static field that
            // handleData reads; concurrent callers share that single field.
            spa = new SpecialStatisticData();
            string[] strData = null;
            Dictionary<string, DataTable> result = new Dictionary<string, DataTable>();
            DataTable dat = null;
            // When handleData returns null (no map, code absent or null list), that null is still
            // stored under the code, so consumers must check each value.
            dat = handleData("102", "股票", dt);//102
            result.Add("102", dat);
            dat = handleData("107", "基金", dt);//107
            result.Add("107", dat);
            dat = handleData("109", "债券", dt);//109
            result.Add("109", dat);

            if (!string.IsNullOrEmpty("117"))
            {
                dat = handleData("117", "行业", dt);//117
                result.Add("117", dat);
            }
            string str = "120:119";
            strData = str.Split(':');
            // Both codes come from one string; their tables are combined under the joint key,
            // which SpecialTreeNode.BindTreeData looks up by the same text.
            dat = handleData(strData[0], "国际专题宏观", dt);
            DataTable datone = handleData(strData[1], "行业热点专题", dt);
            // If only one of the two tables exists it is used alone; if both are null the joint
            // key holds null.
            if (dat == null)
                dat = datone;
            else if (datone != null)
                dat.Merge(datone);
            result.Add("120:119", dat);
            dat = handleData("113", "商品", dt);
            result.Add("113", dat);
            return result;
        }
        private static DataTable handleData(string code, string name, Dictionary<string, List<string>> dt)
        {
            DataTable dtTemp;
            if (dt == null)
            {
                return null;
            }
            if ((!dt.ContainsKey(code)) || string.IsNullOrEmpty(code))
            {
                return null;
            }
            List<string> strlist = dt[code];
            if (strlist == null)
                return null;
            // An empty list makes strlist[0] throw ArgumentOutOfRangeException, which GetData does
            // not catch.
            dtTemp = spa.Loaddata(strlist[0]);
            // Each further key's table is merged into the first, so for keys [a, b, c] the result
            // holds the rows of all three, with columns missing from a's schema added by Merge.
            for (int j = 1; j < strlist.Count; j++)
            {
                dtTemp.Merge(spa.Loaddata(strlist[j]));
            }
            // Appends one row carrying the category code and its display name; with five values
            // the table needs at least five columns or Rows.Add throws.
            dtTemp.Rows.Add("", code, "0", name, "0");
            return dtTemp;
        }
        private static SpecialStatisticData spa = null;

        #region 数据源数据绑定
        /// <summary>
        /// 构造专题对象，实现界面数据绑定
        /// </summary>
        public TalreRo.Data.LoadSpecialData LoadSpecialData = new TalreRo.Data.LoadSpecialData();
        public TalreRo.SpecialCommon.CommonContant CommonContant = new TalreRo.SpecialCommon.CommonContant();
        public TalreRo.SpecialCommon.LayoutlHelper LayoutlHelper = new TalreRo.SpecialCommon.LayoutlHelper();
        #endregion
    }
}
