using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanraVel;
using TalreRo.Entity;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.Data
{
    /// <summary>
    /// 专题数据: the topic tree of a module (table MOD_SPECIALTOPIC: folders, Category "1", and topics, "0")
    /// and each topic's layout XML, read from the data server and cached per panel.
    /// </summary>
    public class LoadSpecialData
    {
        private DataTable _topics;
        private readonly Dictionary<string, string> _xmlCache = new Dictionary<string, string>();

        /// <summary>
        /// Tree nodes of the loaded module by topic code.
        /// </summary>
        public Dictionary<string, BindingType> TreeData = new Dictionary<string, BindingType>();

        private DataTable Topics
        {
            get
            {
                if (_topics == null)
                {
                    DataSet ds = DataHelper.QueryData("MOD_SPECIALTOPIC", null, null, new Dictionary<string, bool> { { "SORTCODE", true } }, null, false, null);
                    _topics = ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable("MOD_SPECIALTOPIC");
                }
                return _topics;
            }
        }

        private static string Text(DataRow r, string column)
        {
            return r.Table.Columns.Contains(column) && r[column] != DBNull.Value ? Convert.ToString(r[column]) : null;
        }

        private static int Number(DataRow r, string column)
        {
            int n;
            return int.TryParse(Text(r, column), out n) ? n : 0;
        }

        private static ModSpecialtopic ToMod(DataRow r)
        {
            return new ModSpecialtopic
            {
                ID = Text(r, "SPECIALTOPICCODE"),
                SpecialTopicCode = Text(r, "SPECIALTOPICCODE"),
                SpecialTopicName = Text(r, "SPECIALTOPICNAME"),
                EngName = Text(r, "ENGNAME"),
                CateGoryCode = Text(r, "CATEGORYCODE"),
                CateGoryName = Text(r, "CATEGORYNAME"),
                SortCode = Number(r, "SORTCODE"),
                Version = Number(r, "VERSION"),
                IsShowBlock = Number(r, "ISSHOWBLOCK"),
                IsImportant = Number(r, "IMPORTANT"),
                DescRiption = Text(r, "DESCRIPTION")
            };
        }

        /// <summary>
        /// The tree of a module (modType = TREETYPE): its folders and topics as tree rows, in sort order; the
        /// nodes are also kept in TreeData. "Favorites" gives the user's favourites instead.
        /// </summary>
        public List<BindingType> LoadDataNew(string modType, CommonContant commonContant)
        {
            TreeData.Clear();
            var list = new List<BindingType>();
            if (modType == "Favorites")
            {
                CommonContant.FavoritesBussiness.InitGetObject();
                if (CommonContant.FavoritesBussiness.BindingTypes != null) list.AddRange(CommonContant.FavoritesBussiness.BindingTypes);
            }
            else
            {
                foreach (DataRow r in Topics.Rows.Cast<DataRow>().Where(r => Text(r, "TREETYPE") == modType).OrderBy(r => Number(r, "SORTCODE")))
                {
                    ModSpecialtopic mod = ToMod(r);
                    var bt = new BindingType(mod.SpecialTopicCode, mod.SpecialTopicName, Text(r, "PARENTCODE") ?? string.Empty,
                        Text(r, "ISFOLDER") == "1" ? "1" : "0", mod, mod.CateGoryCode);
                    bt.OrderNum = mod.SortCode;
                    list.Add(bt);
                }
            }
            foreach (BindingType bt in list)
                if (bt.ID != null) TreeData[bt.ID] = bt;
            return list;
        }

        /// <summary>
        /// The topic's row of MOD_SPECIALTOPIC; null when there is none.
        /// </summary>
        public DataRow GetModSpecialtopicForSpecialtopicCode(string code)
        {
            return Topics.Rows.Cast<DataRow>().FirstOrDefault(r => Text(r, "SPECIALTOPICCODE") == code);
        }

        /// <summary>
        /// The layout XML of a topic (at the topic's version), cached; null when the topic has no layout.
        /// </summary>
        public string GetXml(string code)
        {
            string xml;
            if (code == null) return null;
            if (_xmlCache.TryGetValue(code, out xml)) return xml;
            DataRow r = GetModSpecialtopicForSpecialtopicCode(code);
            xml = DataHelper.GetXmlInfo(code, r == null ? null : Convert.ToString(Number(r, "VERSION")));
            if (xml != null) _xmlCache[code] = xml;
            return xml;
        }

        public void ClearDataCache()
        {
            _xmlCache.Clear();
            TreeData.Clear();
            if (_topics != null)
            {
                _topics.Dispose();
                _topics = null;
            }
        }
    }
}
