// Stand-in (not the product's code): statistics the data server computes for a DataTransmission that names a
// StatisticsEngName, and the Selector conditions of "Mongo" sources (applied like Filters).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LanraVel;

namespace EmSocketClient.StandIn
{
    internal static class ForecastStatistics
    {
        /// <summary>Filters and Selector conditions of a request together (null entries dropped).</summary>
        public static List<Expression> Conditions(DataTransmission dt)
        {
            List<Expression> all = new List<Expression>();
            if (dt.Filters != null) all.AddRange(dt.Filters.Where(e => e != null));
            if (dt.Selector != null) all.AddRange(dt.Selector.Where(e => e != null));
            return all;
        }

        /// <summary>
        /// The statistic a request names over its selected rows; rows unchanged for any other name.
        /// MAC_NEW_FORECAST_ZQSHOUYE: per indicator of the market detail rows (STR_INDEXCODE) the number of
        /// reports, how often the actual value was above / below / equal to the forecast (STR_BIJIAO), and the
        /// mean index change after publication (DEC_ZHANGDIEFU), in the order of the rows.
        /// </summary>
        public static DataTable Apply(DataTransmission dt, DataTable rows)
        {
            if (dt.StatisticsEngName != "MAC_NEW_FORECAST_ZQSHOUYE")
                return rows;
            DataTable result = new DataTable(dt.StatisticsEngName);
            result.Columns.Add("STR_INDEXCODE", typeof(string));
            result.Columns.Add("STR_PAIXU", typeof(string));
            result.Columns.Add("STR_ZHIBIAOMINGCHENG", typeof(string));
            result.Columns.Add("INT_CISHU", typeof(int));
            result.Columns.Add("INT_GAOYU", typeof(int));
            result.Columns.Add("INT_DIYU", typeof(int));
            result.Columns.Add("INT_DENGYU", typeof(int));
            result.Columns.Add("DEC_ZHANGDIEFU", typeof(double));
            foreach (IGrouping<string, DataRow> g in rows.Rows.Cast<DataRow>().GroupBy(r => Convert.ToString(r["STR_INDEXCODE"])))
            {
                List<DataRow> list = g.ToList();
                List<double> changes = list.Where(r => r["DEC_ZHANGDIEFU"] != DBNull.Value)
                    .Select(r => Convert.ToDouble(r["DEC_ZHANGDIEFU"], CultureInfo.InvariantCulture)).ToList();
                result.Rows.Add(g.Key, list[0]["STR_PAIXU"], list[0]["STR_ZHIBIAOMINGCHENG"], list.Count,
                    list.Count(r => Convert.ToString(r["STR_BIJIAO"]).Contains("高于")),
                    list.Count(r => Convert.ToString(r["STR_BIJIAO"]).Contains("低于")),
                    list.Count(r => Convert.ToString(r["STR_BIJIAO"]).Contains("等于")),
                    changes.Count == 0 ? DBNull.Value : Math.Round(changes.Average(), 2));
            }
            return result;
        }
    }
}
