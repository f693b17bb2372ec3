using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace TalreRo.Business
{
    /// <summary>
    /// DataTable helpers of the reports: rows as an array, reversed row order, disposal.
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

        public static void DisposeDataTable(this DataTable dt)
        {
            if (dt == null) return;
            dt.Clear();
            dt.Dispose();
        }
    }
}
