using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanraVel;
using TalreRo.Data;
using TalreRo.SpecialCommon;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 专题统计目录数据: the topic trees of the special-topic table (MOD_SPECIALTOPIC) by category. A tree type
    /// (TREETYPE, e.g. 109006) belongs to the category of its first three digits (109 债券).
    /// </summary>
    public class SpecialStatisticData
    {
        private readonly LoadSpecialData _loadSpecialData = new LoadSpecialData();

        /// <summary>
        /// Category code (102, 107, 109, 113, 117, 119, 120) -> the tree types under it, in order of appearance.
        /// </summary>
        public Dictionary<string, List<string>> QuerySpecialTopic()
        {
            var result = new Dictionary<string, List<string>>();
            DataSet ds = DataHelper.QueryData("MOD_SPECIALTOPIC", null, null, new Dictionary<string, bool> { { "SORTCODE", true } }, null, false, null);
            if (ds == null || ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("TREETYPE"))
            {
                return result;
            }
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                string treeType = Convert.ToString(r["TREETYPE"]);
                if (treeType.Length < 3) continue;
                string category = treeType.Substring(0, 3);
                if (!result.ContainsKey(category)) result[category] = new List<string>();
                if (!result[category].Contains(treeType)) result[category].Add(treeType);
            }
            return result;
        }

        /// <summary>
        /// The topic tree of one tree type as rows PARENTID, ID, ISLEAF, NAME, SORTCODE; top-level folders hang
        /// under their category code.
        /// </summary>
        public DataTable Loaddata(string treeType)
        {
            DataTable dt = new DataTable(treeType);
            dt.Columns.Add("PARENTID");
            dt.Columns.Add("ID");
            dt.Columns.Add("ISLEAF");
            dt.Columns.Add("NAME");
            dt.Columns.Add("SORTCODE");
            string category = treeType.Length >= 3 ? treeType.Substring(0, 3) : treeType;
            foreach (BindingType bt in _loadSpecialData.LoadDataNew(treeType, new CommonContant()))
            {
                dt.Rows.Add(string.IsNullOrEmpty(bt.ParentID) ? category : bt.ParentID, bt.ID,
                    bt.Category == "1" ? "0" : "1", bt.Name, bt.OrderNum.ToString());
            }
            return dt;
        }
    }
}
