/*
 * Caches indicator metadata in memory: a lookup by ID returns an entry already in the static
 * dictionary, and otherwise loads it once through IndicatorBLL, maps the first table of the
 * returned DataSet to an Indicator and stores it. IndicatorTable is a separate shared table whose
 * four string columns InitTable creates; it stays null until InitTable runs.
 */
using GaldaLix.OfficeData;
using System.Collections.Generic;
using System.Data;
using QuateMex.Entity;
using GaldaLix.OfficeData.DatabaseBLL;

namespace RenreLin.Cache
{
    /// <summary>
    /// Excel指标缓存
    /// </summary>
    public class IndicatorCache
    {
        //Excel能缓存的指标
        public static DataTable IndicatorTable;

        private static Dictionary<string, Indicator> dic_Indicator;
        /// <summary>
        /// 已经下载过的指标
        /// </summary>
        public static Dictionary<string, Indicator> Dic_Indicator
        {
            get
            {
                // Created lazily on first read; assigning null through the setter makes the next
                // read start a new empty dictionary.
                if (dic_Indicator == null)
                {
                    dic_Indicator = new Dictionary<string, Indicator>();
                    return dic_Indicator;
                }
                else
                    return dic_Indicator;
            }
            set { dic_Indicator = value; }
        }

        /// <summary>
        ///  初始化 表结构
        /// </summary>
        public static void InitTable()
        {
            IndicatorTable = new DataTable();
            IndicatorTable.Columns.Add("IndicatorCode", typeof(string));
            IndicatorTable.Columns.Add("DATASOURCEENGNAME", typeof(string));
            IndicatorTable.Columns.Add("FIELDNAME", typeof(string));
            IndicatorTable.Columns.Add("PARAMETERS", typeof(string));
        }

        /// <summary>
        /// 获取已经下载过的指标
        /// </summary>
        /// <param name="IndicatorID"></param>
        /// <returns></returns>
        public static Indicator GetIndicatorByIndicatorID(string IndicatorID)
        {
            // A null ID makes the dictionary throw ArgumentNullException.
            if (Dic_Indicator.ContainsKey(IndicatorID))
            {
                return Dic_Indicator[IndicatorID];
            }
            else
            {
                // The loaded result is stored even if the query returned no rows, so later lookups
                // of that ID skip the database.
                Dic_Indicator.Add(IndicatorID, GetIndicatorByDS(IndicatorBLL.GetGetIndicator(IndicatorID)));
                return Dic_Indicator[IndicatorID];
            }
        }
        /// <summary>
        /// 重构
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private static Indicator GetIndicatorByDS(DataSet ds)
        {
            Indicator indicator = new Indicator();
            // Each row overwrites the same fields, so with several rows the last one wins and with
            // none the Indicator keeps its defaults.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                indicator.IndicatorCode = dr["INDICATORCODE"].ToString();
                indicator.IndexDescription= dr["INDICATORDESC"].ToString();
                indicator.IndicatorName = dr["INDICATORNAME"].ToString();
                indicator.ParaMeters = dr["PARAMETERS"].ToString();
            }
            return indicator;
        }
    }
}
