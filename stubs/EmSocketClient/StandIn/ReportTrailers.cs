// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The bond quote reports end with one trailer row after their data rows, also when no row is answered (the
// screens read it and drop it; an answer without it they keep as a failed request): <data>/trailers.csv
// names the reports that carry one. CAPTION: the column whose largest value among the answered rows goes
// into cell 0 (dates as yyyy-MM-dd; empty or no row answered: the request's date, else DATE, the data date
// of a report whose rows carry none, else today's);
// INFOAT/INFO: the cell that gets "活跃:<rows>" (count) or, for a|b|c, the distinct values of each column
// joined by ',' and the groups by ';' (the screens' filter popups; empty lists when no row is answered).
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EmSocketClient.StandIn
{
    internal static class ReportTrailers
    {
        public static DataTable Append(string report, DataTable rows, string date)
        {
            if (!System.IO.File.Exists(StubData.PathOf("trailers.csv")))
                return rows;
            DataRow spec = StubData.ReadCsv(StubData.PathOf("trailers.csv"), "trailers").Rows.Cast<DataRow>()
                .FirstOrDefault(r => string.Equals((string)r["NAME"], report, StringComparison.OrdinalIgnoreCase));
            if (spec == null)
                return rows;
            int infoAt = spec["INFOAT"] == DBNull.Value ? -1 : (int)spec["INFOAT"];
            DataTable result = rows.Clone();
            foreach (DataColumn c in result.Columns)
                if (c.Ordinal == 0 || c.Ordinal == infoAt)
                    c.DataType = typeof(string);
            foreach (DataRow r in rows.Rows)
                result.Rows.Add(r.ItemArray.Select((v, i) => i == 0 || i == infoAt ? Text(v) : v).ToArray());
            DataRow trailer = result.NewRow();
            string caption = spec["CAPTION"] as string;
            trailer[0] = string.IsNullOrEmpty(caption) || !rows.Columns.Contains(caption) || rows.Rows.Count == 0 ? (date == null ? spec["DATE"] as DateTime? ?? DateTime.Today : StubData.ParseDate(date)).ToString("yyyy-MM-dd")
                : Text(rows.Rows.Cast<DataRow>().Select(r => r[TableQuery.Column(rows, caption)]).Where(v => v != DBNull.Value).Max());
            if (infoAt > 0 && infoAt < result.Columns.Count)
            {
                string info = (string)spec["INFO"];
                trailer[infoAt] = info == "count" ? "活跃:" + rows.Rows.Count
                    : string.Join(";", info.Split('|').Select(name => string.Join(",",
                        rows.Rows.Cast<DataRow>().Select(r => rows.Columns.Contains(name) ? Text(r[name]) : DBNull.Value).OfType<string>().Distinct())));
            }
            result.Rows.Add(trailer);
            return result;
        }

        private static object Text(object v)
        {
            if (v == null || v == DBNull.Value)
                return DBNull.Value;
            return v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }
}
