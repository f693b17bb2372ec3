/*
 * Looks up the latest security information for a variety code through a shared data query that is
 * fetched once and cached, and passes cancel requests for asynchronous queries to that same query.
 * The code-based and Variety-based lookups all end in one string-based lookup. That lookup asks
 * the security info source for at most one row and fills in the name, industry and share count.
 * The Variety overload then keeps the caller's name when the lookup leaves it null.
 */
using CyriTo;
using LanraVel;
using QualaFen.Models;
using DorsaTec;
using EmSocketClient;

namespace QualaFen.Utility
{
    /// <summary>
    /// Retrive Data, regular
    /// </summary>
    public sealed class DataRetriverHelper
    {
        #region Fields
        const string IndexTreeSourceName = "IndexManagement_IndexTree";
        /// <summary>
        /// Stays null until UniqueQuery is first read, then holds the app's DataQuery for every
        /// later call.
        /// </summary>
        static DataQuery _uniqueQuery;
        const string VarietyInfoSourceName = "IND_SECUINFO";
        #endregion
        #region  Properties

        public static DataQuery UniqueQuery
        {
            get
            {
                // Cached separately from the copy in DataRetriveHelper; both read IApp.DataQuery
                // on first access.
                if (_uniqueQuery == null)
                {
                    var app = ServiceHelper.GetService<IApp>();
                    _uniqueQuery = app.DataQuery;
                }
                return _uniqueQuery;
            }
        }
        #endregion

        #region Public

        /// <summary>
        /// Cancels an asynchronous query started with an out threadId, such as
        /// DataRetriveHelper.GetSysIndexData.
        /// </summary>
        public static void CancelRequest(string threadId)
        {
            UniqueQuery.CancelRequest(threadId);
        }

        #region About IMIndexVariety
        /// <summary>
        /// 通过品种代码获取品种
        /// </summary>
        public static VarietyDynamicInfo GetVarietyByCode(string varietyCode)
        {
            return GetLatestVarietyDynamicInfoByCode(varietyCode);
        }

        /// <summary>
        /// 更具成份品种代码获取最新成份品种交易信息
        /// </summary>
        public static VarietyDynamicInfo GetLatestVarietyTradeInfoByCode(string code)
        {
            return GetLatestVarietyDynamicInfoByCode(code);
        }

        public static VarietyDynamicInfo GetLatestVarietyTradeInfoVariety(Variety variety)
        {
            // Goes to the Variety overload, so the passed name is used when the lookup finds no
            // row.
            return GetLatestVarietyDynamicInfoByCode(variety);
        }

        public static VarietyDynamicInfo GetLatestVarietyDynamicInfoByCode(Variety variety)
        {
            VarietyDynamicInfo info = GetLatestVarietyDynamicInfoByCode(variety.VarietyCode);
            // Only an unmatched code leaves VarietyName null, because a matched row always sets it
            // from SECURITYSHORTNAME.
            if (info.CurrentVariety.VarietyName == null)
                info.CurrentVariety.VarietyName = variety.VarietyName;
            return info;
        }

        /// <summary>
        /// 从证券信息表取品种最新信息；查不到的代码只带代码返回
        /// </summary>
        public static VarietyDynamicInfo GetLatestVarietyDynamicInfoByCode(string code)
        {
            // Pre-filled with the code so an unmatched code still returns an object, with only
            // VarietyCode set.
            var info = new VarietyDynamicInfo() { CurrentVariety = new Variety() { VarietyCode = code } };
            var query = new DataTransmission
            {
                Fields = new string[] { "SECURITYCODE", "SECURITYSHORTNAME", "INDUSTRY", "TOTALSHARE" },
                DataSource = VarietyInfoSourceName,
                Filters = new System.Collections.Generic.List<Expression> { Expression.Eq("SECURITYCODE", code) },
                MaxResult = 1
            };
            // Only one request is sent, so its result is the first table, and MaxResult caps it at
            // one row.
            var table = UniqueQuery.Query(new System.Collections.Generic.List<DataTransmission> { query }).Tables[0];
            if (table.Rows.Count == 0)
                return info;
            var row = table.Rows[0];
            info.CurrentVariety.VarietyName = row["SECURITYSHORTNAME"].ToString();
            info.CurrentVariety.SecuritiesIndustry = row["INDUSTRY"].ToString();
            double share;
            // A TOTALSHARE that fails to parse, such as an empty value, leaves both share fields
            // at their defaults. A value of 1500000 goes into both TotalShare and TotalShareForSH.
            if (double.TryParse(row["TOTALSHARE"].ToString(), out share))
            {
                info.TotalShare = share;
                info.TotalShareForSH = share;
            }
            return info;
        }
        #endregion

        #endregion

    }
}
