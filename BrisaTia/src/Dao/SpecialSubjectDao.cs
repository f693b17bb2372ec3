/*
 * Runs single-source queries, with a caller's field list and filters or with no filter at all, and
 * returns the first result table. The two GetSpecialSubjectData overloads differ only in how
 * filters are built. DQParameter items go through BuildExpression, which maps each operator to an
 * Expression factory, while ObjectParamter items build their own through ToExpression. The
 * unfiltered path runs from QueryData through QueryByDatasoureName, which the category and topic
 * lookups call with fixed source names. The filtered methods return null for empty results, but
 * QueryByDatasoureName returns an empty table as is.
 */
using System;
using System.Collections.Generic;

using CyriTo;
using System.Data;
using LanraVel;

namespace BrisaTia.Dao
{
    /// <summary>
    /// 专题分析数据库访问类
    /// </summary>
    public class SpecialSubjectDao
    {
        private static IApp app = ServiceHelper.GetService<IApp>();


        /// <summary>
        /// 从数据库中取出格式化的数据
        /// </summary>
        /// <param name="dqList"></param>
        /// <param name="datasource"></param>
        /// <param name="fieldNames"></param>
        /// <returns></returns>
        public static DataTable GetSpecialSubjectData(IList<BrisaTia.Entity.DQParameter> dqList, string datasource, string[] fieldNames)
        {
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = datasource;
            // fieldNames limits the returned columns and is passed on unchanged.
            dataTransmission.Fields = fieldNames;

            // A null dqList sends the query with no filters; otherwise list order becomes filter
            // order.
            if (dqList != null)
            {

                foreach (BrisaTia.Entity.DQParameter para in dqList)
                {
                    dataTransmission.Filters.Add(BuildExpression(para));
                }
            }

            List<DataTransmission> newList = new List<DataTransmission>();
            newList.Add(dataTransmission);


            DataSet ds = app.DataQuery.Query(newList);

            // No DataSet, no table, or a first table without rows all yield null.
            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return null;
            return ds.Tables[0];

        }

        public static DataTable GetSpecialSubjectData(IList<ObjectParamter> dqList, string datasource, string[] fieldNames)
        {
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = datasource;
            dataTransmission.Fields = fieldNames;

            if (dqList != null)
            {

                foreach (ObjectParamter para in dqList)
                {
                    dataTransmission.Filters.Add(para.ToExpression());
                }
            }

            List<DataTransmission> newList = new List<DataTransmission>();
            newList.Add(dataTransmission);


            DataSet ds = app.DataQuery.Query(newList);

            if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1) return null;
            return ds.Tables[0];

        }
        private static DataSet QueryData(string datasourcename)
        {
            List<DataTransmission> dtList = new List<DataTransmission>();
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = datasourcename;
            dtList.Add(dataTransmission);
            return app.DataQuery.Query(dtList);
        }
        public static DataTable QueryByDatasoureName(string datasourcename)
        {
            DataSet ds = QueryData(datasourcename);
            // Only a missing DataSet or table yields null; a table with zero rows is returned.
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0];
            else return null;
        }

        /// <summary>
        /// 查询专题分析类别
        /// </summary>
        /// <returns></returns>
        public static DataTable QuerySpeicalTopicCatory()
        {
            return QueryByDatasoureName("MOD_SPECIALTOPICCATEGORY");
        }

        /// <summary>
        /// 查询专题分析
        /// </summary>
        /// <returns></returns>
        public static DataTable QuerySpecialTopic()
        {
            return QueryByDatasoureName("MOD_SS");
        }


        /// <summary>
        /// 生成驱动
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private static Expression BuildExpression(BrisaTia.Entity.DQParameter param)
        {
            if (param == null) return null;
            // A missing operator defaults to Equals. The default is written back into the caller's
            // parameter, so it stays set after this call.
            if (param.DQOperator == null) param.DQOperator = BrisaTia.Entity.DQOperator.Get(GalraNix.Enumerate.ParameterEnumerate.Operator.Equals);

            Expression exp;

            // Operators are tested in turn; one that no branch recognises falls back to an
            // equality filter.
            if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.Equals))
            {
                exp = Expression.Eq(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.NotEquals))
            {
                exp = Expression.NotEq(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.Less))
            {
                exp = Expression.Lt(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.Greater))
            {
                exp = Expression.Gt(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.LessOrEqual))
            {
                exp = Expression.Le(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.GreaterOrEqual))
            {
                exp = Expression.Ge(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.Like))
            {
                exp = Expression.Like(param.FieldName, param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.LikeVagueRight))
            {
                // LikeVagueRight appends % and LikeVagueLeft prepends it, so "abc" gives "abc%"
                // and "%abc" respectively.
                exp = Expression.Like(param.FieldName, param.Value + "%");
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.LikeVagueLeft))
            {
                exp = Expression.Like(param.FieldName, "%" + param.Value);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.IN))
            {
                // Value must be an object array such as string[]; a null Value gives a null
                // expression.
                exp = param.Value == null ? null : Expression.In(param.FieldName, param.Value as object[]);
            }
            else if (param.DQOperator.Equals(GalraNix.Enumerate.ParameterEnumerate.Operator.Between))
            {
                // The first two elements of Value are the lower and upper bounds, e.g. {1, 10}.
                // Fewer than two elements throw IndexOutOfRangeException, and a non-array Value
                // throws InvalidCastException.
                exp = param.Value == null ? null : Expression.Between(param.FieldName, ((object[])param.Value)[0], ((object[])param.Value)[1]);
            }
            else
            {
                exp = Expression.Eq(param.FieldName, param.Value);
            }
            return exp;
        }
    }
}
