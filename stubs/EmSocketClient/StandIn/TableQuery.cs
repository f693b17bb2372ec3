// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// Runs one table request: filter (LanraVel.Expression trees), order, select fields, page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using LanraVel;

namespace EmSocketClient.StandIn
{
    internal static class TableQuery
    {
        /// <summary>
        /// Rows of table matching every filter, ordered, reduced to fields (null: all columns) and cut to
        /// the page [firstResult, firstResult + maxResult) (maxResult 0: to the end). total = matching rows.
        /// </summary>
        public static DataTable Run(DataTable table, string[] fields, IList<Expression> filters, IList<Order> orders,
            int firstResult, int maxResult, out int total)
        {
            IEnumerable<DataRow> rows = table.Rows.Cast<DataRow>();
            if (filters != null)
            {
                foreach (Expression filter in filters)
                {
                    Expression f = filter;
                    rows = rows.Where(r => Matches(r, f)).ToList();
                }
            }
            List<DataRow> list = rows.ToList();
            if (orders != null && orders.Count > 0)
            {
                foreach (Order order in orders)
                    Column(table, order.propertyName);
                list.Sort((a, b) => CompareRows(a, b, orders));
            }
            total = list.Count;
            if (firstResult < 0)
                firstResult = 0;
            IEnumerable<DataRow> page = list.Skip(firstResult);
            if (maxResult > 0)
                page = page.Take(maxResult);
            return Select(table, page, fields);
        }

        public static DataTable Select(DataTable table, IEnumerable<DataRow> rows, string[] fields)
        {
            DataColumn[] columns = fields == null || fields.Length == 0
                ? table.Columns.Cast<DataColumn>().ToArray()
                : fields.Select(f => Column(table, f)).ToArray();
            DataTable result = new DataTable(table.TableName);
            foreach (DataColumn column in columns)
                result.Columns.Add(column.ColumnName, column.DataType);
            foreach (DataRow row in rows)
                result.Rows.Add(columns.Select(c => row[c]).ToArray());
            return result;
        }

        public static DataColumn Column(DataTable table, string name)
        {
            DataColumn column = name == null ? null : table.Columns[name.Trim()];
            if (column == null)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, string.Format("数据源{0}没有列{1}", table.TableName, name));
            return column;
        }

        private static int CompareRows(DataRow a, DataRow b, IList<Order> orders)
        {
            foreach (Order order in orders)
            {
                DataColumn column = Column(a.Table, order.propertyName);
                int c = CompareValues(a[column], b[column]);
                if (c != 0)
                    return order.ascending ? c : -c;
            }
            return 0;
        }

        /// <summary>Nulls sort first.</summary>
        private static int CompareValues(object a, object b)
        {
            bool an = a == null || a == DBNull.Value, bn = b == null || b == DBNull.Value;
            if (an || bn)
                return an == bn ? 0 : (an ? -1 : 1);
            if (a is string)
                return string.CompareOrdinal((string)a, Convert.ToString(b, CultureInfo.InvariantCulture));
            return ((IComparable)a).CompareTo(b);
        }

        public static bool Matches(DataRow row, Expression e)
        {
            ListDictionary p = e.parameters;
            switch (e.op)
            {
                case "and": return Matches(row, (Expression)p["lhs"]) && Matches(row, (Expression)p["rhs"]);
                case "or": return Matches(row, (Expression)p["lhs"]) || Matches(row, (Expression)p["rhs"]);
                case "not": return !Matches(row, (Expression)p["expression"]);
                case "eq": return Compare(row, p) == 0;
                case "noteq": return Compare(row, p) != 0;
                case "gt": return Compare(row, p) > 0;
                case "ge": return Compare(row, p) >= 0;
                case "lt": return Compare(row, p) < 0;
                case "le": return Compare(row, p) <= 0;
                case "eqproperty": return CompareProperty(row, p) == 0;
                case "noteqproperty": return CompareProperty(row, p) != 0;
                case "gtproperty": return CompareProperty(row, p) > 0;
                case "geproperty": return CompareProperty(row, p) >= 0;
                case "ltproperty": return CompareProperty(row, p) < 0;
                case "leproperty": return CompareProperty(row, p) <= 0;
                case "between":
                    {
                        object v = Value(row, p);
                        return !IsNull(v) && CompareValues(v, As(row, p, p["lo"])) >= 0 && CompareValues(v, As(row, p, p["hi"])) <= 0;
                    }
                case "in":
                    {
                        object v = Value(row, p);
                        IEnumerable values = p["value"] as IEnumerable;
                        return !IsNull(v) && values != null && values.Cast<object>().Any(x => CompareValues(v, As(row, p, x)) == 0);
                    }
                case "like": return Like(row, p);
                case "notlike": return !Like(row, p);
                case "isnull": return IsNull(Value(row, p));
                case "isnotnull": return !IsNull(Value(row, p));
                case "isempty": { object v = Value(row, p); return IsNull(v) || Convert.ToString(v, CultureInfo.InvariantCulture).Length == 0; }
                case "isnotempty": { object v = Value(row, p); return !IsNull(v) && Convert.ToString(v, CultureInfo.InvariantCulture).Length > 0; }
                default:
                    throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "不支持的条件: " + (e.op ?? "(空)"));
            }
        }

        private static bool IsNull(object v)
        {
            return v == null || v == DBNull.Value;
        }

        private static object Value(DataRow row, ListDictionary p)
        {
            return row[Column(row.Table, (string)p["propertyName"])];
        }

        /// <summary>-2 when either side is null, so no comparison holds except noteq.</summary>
        private static int Compare(DataRow row, ListDictionary p)
        {
            object v = Value(row, p);
            object x = As(row, p, p["value"]);
            if (IsNull(v) || IsNull(x))
                return IsNull(v) && IsNull(x) ? 0 : -2;
            return Math.Sign(CompareValues(v, x));
        }

        private static int CompareProperty(DataRow row, ListDictionary p)
        {
            object v = Value(row, p);
            object x = row[Column(row.Table, (string)p["otherPropertyName"])];
            if (IsNull(v) || IsNull(x))
                return -2;
            return Math.Sign(CompareValues(v, x));
        }

        /// <summary>The filter value converted to the column's type.</summary>
        private static object As(DataRow row, ListDictionary p, object value)
        {
            if (IsNull(value))
                return null;
            Type type = Column(row.Table, (string)p["propertyName"]).DataType;
            if (type.IsInstanceOfType(value))
                return value;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            try
            {
                return StubData.Parse(text, type);
            }
            catch (FormatException)
            {
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, string.Format("条件值{0}不是列{1}的类型", text, p["propertyName"]));
            }
        }

        /// <summary>SQL LIKE: % any run, _ one character, case-insensitive.</summary>
        private static bool Like(DataRow row, ListDictionary p)
        {
            object v = Value(row, p);
            if (IsNull(v) || p["value"] == null)
                return false;
            string pattern = "^" + Regex.Escape(Convert.ToString(p["value"], CultureInfo.InvariantCulture)).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(Convert.ToString(v, CultureInfo.InvariantCulture), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
