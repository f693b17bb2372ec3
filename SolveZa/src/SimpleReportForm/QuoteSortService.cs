using System;
using System.Collections.Generic;
using System.Linq;
using LorreNor;

namespace SolveZa
{
    /// <summary>
    /// 简单报表按一列排序：数字按大小、其余按文本；EmptiedNumberIsMax 为升序，EmptiedNumberIsMin 为降序，两者都把空值（无此列或 null）排在最后。
    /// 排序稳定，值相同的行保持原顺序。
    /// </summary>
    public static class QuoteSortService
    {
        public static List<Dictionary<FieldIndex, object>> SortFieldValue(List<Dictionary<FieldIndex, object>> rows, FieldIndex field, SortMode mode)
        {
            if (rows == null)
            {
                return new List<Dictionary<FieldIndex, object>>(0);
            }
            bool descending = mode == SortMode.EmptiedNumberIsMin || mode == SortMode.Mode_DESC;
            List<Dictionary<FieldIndex, object>> empty = rows.Where(r => ValueOf(r, field) == null).ToList();
            List<Dictionary<FieldIndex, object>> filled = rows.Where(r => ValueOf(r, field) != null).ToList();
            IComparer<object> comparer = Comparer<object>.Create(Compare);
            filled = descending ? filled.OrderByDescending(r => ValueOf(r, field), comparer).ToList()
                                : filled.OrderBy(r => ValueOf(r, field), comparer).ToList();
            filled.AddRange(empty);
            return filled;
        }

        private static object ValueOf(Dictionary<FieldIndex, object> row, FieldIndex field)
        {
            object value;
            return row != null && row.TryGetValue(field, out value) && value != null && !(value is DBNull) ? value : null;
        }

        private static int Compare(object a, object b)
        {
            double x, y;
            if (TryNumber(a, out x) && TryNumber(b, out y))
            {
                return x.CompareTo(y);
            }
            return string.CompareOrdinal(Convert.ToString(a), Convert.ToString(b));
        }

        private static bool TryNumber(object value, out double number)
        {
            number = 0;
            if (value is string)
            {
                return false;
            }
            try
            {
                number = Convert.ToDouble(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
