using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace TalreRo.Business
{
    /// <summary>
    /// DataTable helpers of the reports: rows as an array, reversed row order, the top rows with the rest summed, disposal.
    /// </summary>
    public static class DataTableExtentions
    {
        /// <summary>
        /// The rows as an array (a copy, so the table may change while the rows are walked).
        /// </summary>
        public static DataRow[] DataTableToArray(this DataTable dt)
        {
            if (dt == null) return new DataRow[0];
            var rows = new DataRow[dt.Rows.Count];
            dt.Rows.CopyTo(rows, 0);
            return rows;
        }

        /// <summary>
        /// A copy of the table with the rows in reverse order.
        /// </summary>
        public static DataTable ReverseDataTable(this DataTable dt)
        {
            if (dt == null) return null;
            DataTable copy = dt.Clone();
            for (int i = dt.Rows.Count - 1; i >= 0; i--) copy.ImportRow(dt.Rows[i]);
            return copy;
        }

        /// <summary>
        /// The first count rows (the last ones when fromEnd), in a new table; with sum the rows left out are added
        /// up into one more row whose X value is otherCaption (only the value columns are summed).
        /// </summary>
        public static DataTable CopyToNewTable(DataTable dt, int count, bool sum, List<string> columns, string xName, string otherCaption, bool fromEnd)
        {
            if (dt == null || count <= 0 || dt.Rows.Count <= count) return dt;
            DataTable copy = dt.Clone();
            int start = fromEnd ? dt.Rows.Count - count : 0;
            for (int i = start; i < start + count; i++) copy.ImportRow(dt.Rows[i]);
            if (sum)
            {
                DataRow other = copy.NewRow();
                if (!string.IsNullOrEmpty(xName) && copy.Columns.Contains(xName))
                    other[xName] = otherCaption;
                foreach (string c in columns ?? new List<string>())
                {
                    if (!dt.Columns.Contains(c)) continue;
                    decimal total = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i >= start && i < start + count) continue;
                        if (dt.Rows[i][c] != DBNull.Value) total += Convert.ToDecimal(dt.Rows[i][c]);
                    }
                    other[c] = Convert.ChangeType(total, copy.Columns[c].DataType);
                }
                copy.Rows.Add(other);
            }
            return copy;
        }

        public static void DisposeDataTable(this DataTable dt)
        {
            if (dt == null) return;
            dt.Clear();
            dt.Dispose();
        }
    }
}
