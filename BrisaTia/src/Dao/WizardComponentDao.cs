/*
 * Reads menu category rows from a named data source through the shared IApp query service. Each
 * query method builds one DataTransmission with an ISSHOWMENU = 1 filter plus at most one
 * category-code condition, and runs it alone. It returns the first table, or null when no table or
 * no row comes back, so callers must check for null. TestData instead builds a fixed two-row table
 * in memory without querying anything.
 */
using System.Collections.Generic;
using System.Data;
using CyriTo;
using LanraVel;

namespace BrisaTia.Dao
{
    public class WizardComponentDao
    {
        /// <summary>
        /// 测试数据
        /// </summary>
        public static DataTable TestData()
        {
            // Values are set by column position: index 0 is SECURITYCODE and index 1 is
            // SECURITYSHORTNAME.
            DataTable table = new DataTable("dtTest");
            table.Columns.Add("SECURITYCODE");
            table.Columns.Add("SECURITYSHORTNAME");

            DataRow row = table.NewRow();
            row[0] = "600409";
            row[1] = "三友化工";
            table.Rows.Add(row);


            DataRow row2 = table.NewRow();
            row2[0] = "300059";
            row2[1] = "示例科技";
            table.Rows.Add(row2);

            return table;
        }

        /// <summary>
        /// Resolved once at type initialization and used by every query method here.
        /// </summary>
        static IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// 根据数据源名称查询
        /// </summary>
        /// <param name="datasource">数据源名称</param>
        public static DataTable GetInformation(string datasource)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            // Only the ISSHOWMENU filter applies, so every shown row of the source is returned.
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));

            List<DataTransmission> ls = new List<DataTransmission>();
            ls.Add(trans);
            DataSet ds = app.DataQuery.Query(ls);
            // A missing table and an empty table are both reported as null, not as an empty
            // DataTable.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据代码查询严格CategoryCode
        /// </summary>
        public static DataTable GetTypeByCode(string datasource, string code)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            // Matches CATEGORYCODE exactly, unlike GetInformation2, which applies Expression.Like
            // to the same column.
            trans.Filters.Add(Expression.Eq("CATEGORYCODE", code));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));

            List<DataTransmission> ls = new List<DataTransmission>();
            ls.Add(trans);
            DataSet ds = app.DataQuery.Query(ls);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据数据源名称和CATEGORYCODE查询
        /// </summary>
        /// <param name="datasource">数据源名称</param>
        /// <param name="code">目录代码</param>
        public static DataTable GetInformation2(string datasource, string code)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            // Like rather than Eq; how the text in code is matched as a pattern is decided by the
            // query service.
            trans.Filters.Add(Expression.Like("CATEGORYCODE", code));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));

            List<DataTransmission> ls = new List<DataTransmission>();
            ls.Add(trans);
            DataSet ds = app.DataQuery.Query(ls);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// 根据代码查询PCATEGORYCODE
        /// </summary>
        public static DataTable GetTypeByCode3(string datasource, string code)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            // Matches PCATEGORYCODE rather than CATEGORYCODE, so the filter value is compared with
            // a different column than in GetTypeByCode.
            trans.Filters.Add(Expression.Eq("PCATEGORYCODE", code));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));

            List<DataTransmission> ls = new List<DataTransmission>();
            ls.Add(trans);
            DataSet ds = app.DataQuery.Query(ls);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// 标准化查询数据，因为新增了证券类型，所以这里的查询条件需要改为1级类型为001
        /// </summary>
        public static DataTable GetTypeByCode2(string datasource)
        {
            DataTransmission trans = new DataTransmission();
            trans.DataSource = datasource;
            // Same query as GetTypeByCode3 with the code fixed to "001".
            trans.Filters.Add(Expression.Eq("PCATEGORYCODE", "001"));
            trans.Filters.Add(Expression.Eq("ISSHOWMENU", 1));

            List<DataTransmission> ls = new List<DataTransmission>();
            ls.Add(trans);
            DataSet ds = app.DataQuery.Query(ls);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }
    }
}
