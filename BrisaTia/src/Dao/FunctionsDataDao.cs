/*
 * Reads tables through DataQuery: each query wraps one DataTransmission naming a data source,
 * optionally with filter expressions, and the first DataTable of the returned DataSet is the
 * result. The category and topic queries use fixed data-source names, and only the topic query
 * adds a filter.
 */
using System.Collections.Generic;
using BrisaTia.Entity;
using LanraVel;
using DorsaTec;
using System.Data;
using BrisaTia.Entity.FunctionLib;


namespace BrisaTia.Dao
{
    /// <summary>
    /// 专题报充函数数据库访问接口
    /// </summary>
    public static class FunctionsDataDao
    {
        /// <summary>
        /// 根据数据源查询数据
        /// </summary>
        public static DataTable QueryByDatasoureName(string datasourcename)
        {
            DataSet ds = QueryData(datasourcename);
            // Null is returned when the query yields no DataSet or a set without tables, so
            // callers must check the result.
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        /// <summary>
        /// The request carries only the data-source name, with no filters.
        /// </summary>
        private static DataSet QueryData(string datasourcename)
        {
            List<DataTransmission> djs = new List<DataTransmission>();
            DataTransmission dj = new DataTransmission();
            dj.DataSource = datasourcename;

            djs.Add(dj);

            // The whole list of requests goes to one Query call; here it holds exactly one
            // request.
            DataQuery query = new DataQuery();
            return query.Query(djs);
        }

        /// <summary>
        /// 专题报充分类查询
        /// </summary>
        /// <returns></returns>
        public static DataTable QuerySpeicalTopicCatory()
        {
            return QueryByDatasoureName("MOD_FFC");
        }

        /// <summary>
        /// 专题报充查询
        /// </summary>
        /// <returns></returns>
        public static DataTable QuerySpecialTopic()
        {
            List<DataTransmission> djs = new List<DataTransmission>();

            DataTransmission dj = new DataTransmission();
            dj.DataSource = "MOD_FF";
            //需要过滤掉ISUSABLE为0的数据
            List<Expression> expsions = new List<Expression>();
            expsions.Add(Expression.Eq("ISUSABLE", 1));
            dj.Filters = expsions;
            djs.Add(dj);

            DataQuery query = new DataQuery();
            DataSet ds = query.Query(djs);

            return ds.Tables[0];
        }
    }
}
