using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CyriTo;
using DorsaTec;
using LanraVel;

namespace DraviNix
{
    /// <summary>
    /// 公共数据服务：利率、交易日、市场对照、行业分类(首次查询后缓存)
    /// </summary>
    public class ClientCommonDataService
    {
        private Dictionary<string, List<string>> rfinRates;
        private Dictionary<string, List<DateTime>> tradingDates;
        private Dictionary<string, string> marketRelation;
        private readonly Dictionary<bool, Dictionary<string, string>> industryCategorys = new Dictionary<bool, Dictionary<string, string>>();

        private static DataTable Query(DataTransmission dt)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            DataQuery dataQuery = app == null ? new DataQuery() : app.DataQuery;
            dt.DataTableName = dt.DataSource;
            DataSet ds = dataQuery.Query(new List<DataTransmission> { dt });
            return ds == null || ds.Tables.Count == 0 ? new DataTable() : ds.Tables[0];
        }

        /// <summary>全部无风险利率：利率名 -&gt; 按日期排的 "日期,利率"(每次给调用者一份自己的副本)</summary>
        public Dictionary<string, List<string>> QueryAllRfinRate()
        {
            if (rfinRates == null)
            {
                DataTransmission dt = new DataTransmission { DataSource = "RFIN_RATE" };
                dt.Orders.Add(Order.Asc("TDATE"));
                Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
                foreach (DataRow row in Query(dt).Rows)
                {
                    string name = Convert.ToString(row["RATENAME"]);
                    if (!result.ContainsKey(name))
                    {
                        result[name] = new List<string>();
                    }
                    result[name].Add(Convert.ToDateTime(row["TDATE"]).ToString("yyyy-MM-dd") + "," + Convert.ToString(row["RATE"]));
                }
                rfinRates = result;
            }
            return rfinRates.ToDictionary(p => p.Key, p => new List<string>(p.Value));
        }

        /// <summary>某利率的最新值；没有时0</summary>
        public double GetLastestRfinRate(string rateName)
        {
            List<string> rates;
            if (!QueryAllRfinRate().TryGetValue(rateName, out rates) || rates.Count == 0)
            {
                return 0;
            }
            return Convert.ToDouble(rates[rates.Count - 1].Split(',')[1]);
        }

        /// <summary>交易日：市场 -&gt; 按日期排的交易日</summary>
        public Dictionary<string, List<DateTime>> QueryTradingDate()
        {
            if (tradingDates == null)
            {
                DataTransmission dt = new DataTransmission { DataSource = "MOD_TRADEDATE" };
                dt.Orders.Add(Order.Asc("DAT_TDATE"));
                Dictionary<string, List<DateTime>> result = new Dictionary<string, List<DateTime>>();
                foreach (DataRow row in Query(dt).Rows)
                {
                    string market = Convert.ToString(row["TEXCH"]);
                    if (!result.ContainsKey(market))
                    {
                        result[market] = new List<DateTime>();
                    }
                    result[market].Add(Convert.ToDateTime(row["DAT_TDATE"]));
                }
                tradingDates = result;
            }
            return tradingDates;
        }

        /// <summary>市场代码 -&gt; 债券代码后缀(如 CNSESH -&gt; .SH)</summary>
        public Dictionary<string, string> QueryMarketRelation()
        {
            if (marketRelation == null)
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                foreach (DataRow row in Query(new DataTransmission { DataSource = "MARKET_RELATION" }).Rows)
                {
                    result[Convert.ToString(row["TEXCH"])] = Convert.ToString(row["BONDCATEGORY"]);
                }
                marketRelation = result;
            }
            return marketRelation;
        }

        /// <summary>申万行业：行业名 -&gt; 行业代码(isNew 取发布代码1035，否则1022)</summary>
        public Dictionary<string, string> QueryIndustryCategory(bool isNew)
        {
            Dictionary<string, string> result;
            if (!industryCategorys.TryGetValue(isNew, out result))
            {
                DataTransmission dt = new DataTransmission { DataSource = "INDUSTRY_CATEGORY" };
                dt.Filters.Add(Expression.And(Expression.Eq("PUBLISHCODE", isNew ? "1035" : "1022"), Expression.Eq("INDUSTRYCLASSIFICATION", 1)));
                result = new Dictionary<string, string>();
                foreach (DataRow row in Query(dt).Rows)
                {
                    result[Convert.ToString(row["INDUSTRYNAME"])] = Convert.ToString(row["INDUSTRYCODE"]);
                }
                industryCategorys[isNew] = result;
            }
            return result;
        }
    }
}
