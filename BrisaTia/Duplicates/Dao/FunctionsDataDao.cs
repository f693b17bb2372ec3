/*
 * Builds single-source data requests, runs them through a new DataQuery client and returns the
 * first result table. One helper sends a query by source name alone, with no filters, and two
 * methods reuse it or add an ISUSABLE filter.
 */
namespace BrisaTia.Dao
{
    using System.Data;

using System.Collections.Generic;
using LanraVel;
using DorsaTec;
 

    public static class FunctionsDataDao
    {
        public static DataTable QueryByDatasoureName(string datasourcename)
        {
            DataSet ds = QueryData(datasourcename);
            // Returns null both when the query returns no DataSet and when the DataSet has no
            // tables, so callers must check for null.
            if ((ds != null) && (ds.Tables.Count > 0))
            {
                return ds.Tables[0];
            }
            return null;
        }

        private static DataSet QueryData(string datasourcename)
        {
            // Each query sends a one-element request list naming only the data source, with no
            // filters or ordering.
            List<DataTransmission> list = new List<DataTransmission>();
            DataTransmission item = new DataTransmission();
            item.DataSource = datasourcename;
            list.Add(item);
            DataQuery client = new DataQuery();
            DataSet data = client.Query(list);
            return data;
        }

        public static DataTable QuerySpeicalTopicCatory()
        {
            return QueryByDatasoureName("MOD_FFC");
        }

        public static DataTable QuerySpecialTopic()
        {
            List<DataTransmission> list = new List<DataTransmission>();
            DataTransmission item = new DataTransmission();
            item.DataSource = "MOD_FF";
            List<Expression> filters = new List<Expression>();
            // Only rows whose ISUSABLE column equals 1 are requested.
            filters.Add(Expression.Eq("ISUSABLE", 1));
            item.Filters = filters;
            list.Add(item);
            DataQuery client = new DataQuery();
            DataSet data = client.Query(list);
            return data.Tables[0];
        }
    }
}
