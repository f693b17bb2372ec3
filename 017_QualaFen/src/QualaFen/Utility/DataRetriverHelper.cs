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
        static DataQuery _uniqueQuery;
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
            // Built locally without querying the data service; only VarietyCode comes from the
            // argument, and the other fields are constants.
            return new VarietyDynamicInfo()
            {
                CurrentVariety = new Variety()
                {
                    VarietyCode = varietyCode,
                    VarietyName = "张三的测试成份/品种",
                    SecuritiesIndustry = "金融",
                    ShenyinWanguoIndustry = "软件开发"
                },
                TotalShare = 123456789.00
            };
        }

        /// <summary>
        /// 更具成份品种代码获取最新成份品种交易信息
        /// </summary>
        public static VarietyDynamicInfo GetLatestVarietyTradeInfoByCode(string code)
        {
            // Same as GetVarietyByCode: only the code comes from the argument, and nothing is
            // fetched.
            return new VarietyDynamicInfo()
            {
                CurrentVariety = new Variety()
                {
                    VarietyCode = code,
                    VarietyName = "张三的测试成份/品种",
                    SecuritiesIndustry = "金融",
                    ShenyinWanguoIndustry = "软件开发"
                },
                TotalShare = 123456789.00
            };
        }

        public static VarietyDynamicInfo GetLatestVarietyTradeInfoVariety(Variety variety)
        {
            // variety must not be null; its code and name are used, while the industries and the
            // share count are constants.
            return new VarietyDynamicInfo()
            {
                CurrentVariety = new Variety()
                {
                    VarietyCode = variety.VarietyCode,
                    VarietyName = variety.VarietyName,
                    SecuritiesIndustry = "金融",
                    ShenyinWanguoIndustry = "软件开发"
                },
                TotalShare = 123456789.00
            };
        }
        #endregion

        #endregion

    }
}
