using System.Collections.Generic;
using System.Data;
using DorsaTec;
using LanraVel;

namespace WeldaZa
{
    /// <summary>
    /// 行业效益指标的取数：指标列表(本地缓存 IND_EB_INDUSTRYVALUEZB，无缓存时查服务)与行业指标值(IND_EB_INDUSTRYVALUE)
    /// </summary>
    internal static class IndustryValueQuery
    {
        private static readonly DataQuery _query = new DataQuery();

        /// <summary>
        /// 指标列表：STR_ZBCODE, STR_ZBNAME, STR_UNIT(按STR_PAIXU)
        /// </summary>
        public static DataTable GetIndexes()
        {
            DataSet ds = IndexBusiness.GetIndexTree();
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            DataTransmission dt = new DataTransmission();
            dt.DataSource = "IND_EB_INDUSTRYVALUEZB";
            dt.Orders = new List<Order> { new Order("STR_PAIXU", true) };
            return _query.Query(new List<DataTransmission> { dt }).Tables[0];
        }

        /// <summary>
        /// 行业在各期的指标值：STR_INDUSTRYCODE, STR_ZBCODE, STR_DATE, DEC_VALUE(按日期)
        /// </summary>
        public static DataTable GetValues(string[] industryCodes, string[] indexCodes)
        {
            DataTransmission dt = new DataTransmission();
            dt.DataSource = "IND_EB_INDUSTRYVALUE";
            dt.Fields = new string[] { "STR_INDUSTRYCODE", "STR_ZBCODE", "STR_DATE", "DEC_VALUE" };
            dt.Filters = new List<Expression> { Expression.In("STR_INDUSTRYCODE", industryCodes) };
            if (indexCodes != null)
            {
                dt.Filters.Add(Expression.In("STR_ZBCODE", indexCodes));
            }
            dt.Orders = new List<Order> { new Order("STR_DATE", true) };
            return _query.Query(new List<DataTransmission> { dt }).Tables[0];
        }

        /// <summary>
        /// 行=rowKey 的各值，列=各期(STR_DATE)，单元格=DEC_VALUE；rowNames 给出行的顺序与名称
        /// </summary>
        public static DataTable Pivot(DataTable values, string rowKey, IList<KeyValuePair<string, string>> rowNames, string firstCaption)
        {
            DataTable table = new DataTable();
            table.Columns.Add(firstCaption, typeof(string));
            SortedSet<string> dates = new SortedSet<string>();
            foreach (DataRow dr in values.Rows) dates.Add(dr["STR_DATE"].ToString());
            foreach (string date in dates) table.Columns.Add(date, typeof(string));
            Dictionary<string, DataRow> rows = new Dictionary<string, DataRow>();
            foreach (KeyValuePair<string, string> item in rowNames)
            {
                DataRow row = table.NewRow();
                row[0] = item.Value;
                for (int i = 1; i < table.Columns.Count; i++) row[i] = "--";
                rows[item.Key] = row;
                table.Rows.Add(row);
            }
            foreach (DataRow dr in values.Rows)
            {
                DataRow row;
                if (rows.TryGetValue(dr[rowKey].ToString(), out row) && dr["DEC_VALUE"] != System.DBNull.Value)
                {
                    row[dr["STR_DATE"].ToString()] = System.Convert.ToDouble(dr["DEC_VALUE"]).ToString("F2");
                }
            }
            return table;
        }
    }
}
