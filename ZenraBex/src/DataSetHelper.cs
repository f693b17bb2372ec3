/*
 * Static helpers build, filter, page and join ADO.NET DataTables, and convert between typed lists
 * and tables by reflection. Lists become tables through CreateTable<T> and a TypeDescriptor
 * property list. Tables become lists through CreateItem<T>: the IList<DataRow> overload calls it
 * for each row, and the DataTable overload reaches it after copying its rows into a list. Join is
 * an instance method that builds an inner join through a relation in a temporary DataSet. The
 * class has no fields, so no call depends on another.
 */
using System;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;

namespace ZenraBex
{
    /// <summary>
    /// 提供用户快速处理IList, DataTable 助手类
    /// </summary>
    public class DataSetHelper
    {
        /// <summary>
        /// 创建DataTable
        /// </summary>
        /// <param name="columnList"></param>
        /// <param name="listDataType"></param>
        /// <returns></returns>
        public static DataTable CreateDataTable(string columnList, List<DataType> listDataType)
        {
            DataTable tbl = new DataTable();
            // Empty entries are dropped, so "Id,,Name" gives two names, and columnList must not be
            // null or Split fails. Names pair with types by position, and when the counts differ
            // the method returns a table with no columns instead of failing.
            string[] columnNames = columnList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            //列数等于类型，进行创建datatable
            if (columnNames != null && listDataType != null && columnNames.Length == listDataType.Count)
            {
                for (int i = 0; i < columnNames.Length; i++)
                {
                    // The column type comes from DataTypeHelper.dataTypeMappings, keyed by the
                    // DataType at the same index.
                    tbl.Columns.Add(columnNames[i], DataTypeHelper.dataTypeMappings[listDataType[i]]);
                }
            }
            return tbl;
        }

        /// <summary>
        /// 获得DataTable的单行结果
        /// </summary>
        /// <param name="dt">匹配dataTable</param>
        /// <param name="filterExpression">过虑的表达式</param>
        /// <returns>DataRow</returns>
        public static DataRow GegSingleDataRow(DataTable dt, string filterExpression)
        {
            DataRow dr = null;
            // A null table or an empty filter returns null without querying. The filter uses
            // DataTable.Select expression syntax and only the first match is kept, so no match
            // also yields null.
            if (dt != null && filterExpression != null && filterExpression.Length > 0)
            {
                DataRow[] rows = dt.Select(filterExpression);
                if (rows != null && rows.Length > 0)
                {
                    dr = rows[0];
                }
            }
            return dr;
        }


        /// <summary>
        /// 对datatable分页
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public static DataTable GetSubDataTable(DataTable dtSource, int pageSize, int pageIndex)
        {
            // Null or row-less input returns null rather than an empty table.
            DataTable dtResult = null;

            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                // Clone copies the columns and constraints but no rows, so ImportRow can add rows
                // of the same schema.
                dtResult = dtSource.Clone();
                // pageIndex counts from 1. With pageSize 10, pageIndex 3 and 25 rows, begin is 20
                // and end is cut from 30 to 25, so rows 20 to 24 are copied. A page past the last
                // row gives an empty table, and a pageIndex below 1 gives a negative begin that
                // fails on Rows[i].
                int begin = (pageIndex - 1) * pageSize;
                int end = pageIndex * pageSize;
                int rowCount = dtSource.Rows.Count;
                if (end > rowCount)
                {
                    end = rowCount;
                }
                for (int i = begin; i < end; i++)
                {
                    dtResult.ImportRow(dtSource.Rows[i]);
                }
            }
            return dtResult;
        }

        /// <summary>
        ///  datatable预先处理，默认实现处理简单的like匹配，不匹配的sql1和sql2 可能会出错
        /// </summary>
        /// <param name="filterExpress"></param>
        public static void DataTablePreFilter(ref string filterExpress)
        {
            if (filterExpress != null && filterExpress.Length > 0)
            {
                // The text is trimmed, then LIKE wildcards are escaped by bracketing. "[" must be
                // replaced before "%", or the brackets added around % would be escaped again:
                // "a%[b" becomes "a%[[]b", then "a[%][[]b". Null or empty input is left as it was.
                StringBuilder filterStr = new StringBuilder(filterExpress.Trim());
                filterStr.Replace("[", "[[]").Replace("%", "[%]");
                filterExpress = filterStr.ToString();
            }
        }

        #region datatable内容合并操作
        public DataTable Join(DataTable First, DataTable Second, DataColumn[] FJC, DataColumn[] SJC)
        {
            DataTable table = new DataTable("Join");
            using (DataSet ds = new DataSet())
            {
                // Copies are added because a DataTable can belong to only one DataSet and the
                // relation needs both tables in the same set, so the inputs stay untouched.
                ds.Tables.AddRange(new DataTable[] { First.Copy(), Second.Copy() });
                DataColumn[] Key1 = new DataColumn[FJC.Length];
                for (int i = 0; i < Key1.Length; i++)
                {
                    // Key columns are found by name in the copies, so FJC and SJC only need the
                    // right column names. DataRelation requires both arrays to pair columns of
                    // matching types.
                    Key1[i] = ds.Tables[0].Columns[FJC[i].ColumnName];
                }
                DataColumn[] Key2 = new DataColumn[SJC.Length];
                for (int i = 0; i < Key2.Length; i++)
                {
                    Key2[i] = ds.Tables[1].Columns[SJC[i].ColumnName];
                }
                // createConstraints is false, so the parent keys need not be unique and no
                // foreign-key constraint is placed on the copies.
                DataRelation r = new DataRelation(string.Empty, Key1, Key2, false);
                ds.Relations.Add(r);

                for (int i = 0; i < First.Columns.Count; i++)
                {
                    table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }
                for (int i = 0; i < Second.Columns.Count; i++)
                {
                    // A name the first table already uses gets "_Second" appended, so two "Id"
                    // columns become "Id" and "Id_Second". Columns stay in order, first table then
                    // second, which matches the value arrays built below.
                    if (!table.Columns.Contains(Second.Columns[i].ColumnName))
                        table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    else
                        table.Columns.Add(Second.Columns[i].ColumnName + "_Second", Second.Columns[i].DataType);
                }
                // BeginLoadData suspends notifications, index upkeep and constraints while rows
                // are loaded, and EndLoadData restores them.
                table.BeginLoadData();
                foreach (DataRow parentrow in ds.Tables[0].Rows)
                {
                    DataRow[] childrow = parentrow.GetChildRows(r);
                    // Parent rows with no matching child rows are skipped, which gives an inner
                    // join. A parent with three matches yields three rows.
                    if (childrow != null && childrow.Length > 0)
                    {
                        object[] parentarray = parentrow.ItemArray;
                        foreach (DataRow row in childrow)
                        {
                            object[] childarray = row.ItemArray;
                            object[] joinarray = new object[parentarray.Length + childarray.Length];
                            Array.Copy(parentarray, 0, joinarray, 0, parentarray.Length);
                            Array.Copy(childarray, 0, joinarray, parentarray.Length, childarray.Length);
                            // Passing true accepts the rows at once, so they are Unchanged rather
                            // than Added.
                            table.LoadDataRow(joinarray, true);
                        }
                    }
                }
                table.EndLoadData();
            }
            return table;
        }
        #endregion

        #region IList 与 DataTable 类型转换

        /// <summary>
        /// 将集合类转换成DataTable
        /// </summary>
        /// <param name="list">集合</param>
        /// <returns></returns>
        public static DataTable ConvertTo<T>(IList<T> list)
        {
            // Columns come from CreateTable<T>, and the same TypeDescriptor property list fills
            // each row by name, so each property of T becomes one column and one value.
            DataTable result = CreateTable<T>();
            Type entityType = typeof(T);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(entityType);
            foreach (T item in list)
            {
                DataRow row = result.NewRow();
                foreach (PropertyDescriptor property in properties)
                {
                    row[property.Name] = property.GetValue(item);
                }
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// 将DataTable中的数据转换成LIST T
        /// </summary>
        /// <param name="row">将要转换的DataRow</param>
        /// <returns></returns>
        public static IList<T> ConvertTo<T>(IList<DataRow> rows)
        {
            // A null row list returns null, not an empty list.
            IList<T> list = null;

            if (rows != null)
            {
                list = new List<T>();

                foreach (DataRow row in rows)
                {
                    T item = CreateItem<T>(row);
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// 将DataTable中的数据转换成LIST T
        /// </summary>
        /// <param name="row">将要转换的DataRow</param>
        /// <returns></returns>
        public static IList<T> ConvertTo<T>(DataTable table)
        {
            // A null table returns null. Otherwise the rows are copied into a list and converted
            // by the IList<DataRow> overload.
            if (table == null)
            {
                return null;
            }

            List<DataRow> rows = new List<DataRow>();

            foreach (DataRow row in table.Rows)
            {
                rows.Add(row);
            }

            return ConvertTo<T>(rows);
        }

        /// <summary>
        /// 将DataRow中的数据转换成T
        /// </summary>
        /// <typeparam name="T">转换类型</typeparam>
        /// <param name="row">将要转换的DataRow</param>
        /// <returns></returns>
        public static T CreateItem<T>(DataRow row)
        {
            // A null row gives default(T).
            T obj = default(T);
            if (row != null)
            {
                // T needs a public parameterless constructor for Activator.CreateInstance.
                obj = Activator.CreateInstance<T>();

                foreach (DataColumn column in row.Table.Columns)
                {
                    // The property is looked up by the exact column name, so each column needs a
                    // matching public property on T.
                    PropertyInfo prop = obj.GetType().GetProperty(column.ColumnName);
                    try
                    {
                        // DBNull is turned into null before assignment. Other values are set as
                        // stored, so the column type must fit the property type.
                        object value = row.IsNull(column) ? null : row[column.ColumnName];
                        prop.SetValue(obj, value, null);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// 创建一个DataTable，方便以后操作
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static DataTable CreateTable<T>()
        {
            Type entityType = typeof(T);
            DataTable result = new DataTable(entityType.Name);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(entityType);

            foreach (PropertyDescriptor prop in properties)
            {
                // The table is named after T, and each column takes the declared type of its
                // property.
                result.Columns.Add(prop.Name, prop.PropertyType);
            }

            return result;
        }
        #endregion
    }
}
