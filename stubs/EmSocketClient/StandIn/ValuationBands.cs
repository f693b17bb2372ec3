// Stand-in for the data server's PE/PB band indicator (100000000006711, asked by RenreLin's ClsPEPBBands through "$-fun",
// one TableName line per security). Computed from the made-up tables: daily closes SPE_HQXLGPRI (NEW), reported EPS
// EM_STK_EPS and BPS EM_STK_BPS (the latest report on or before each day). The reply is laid out as ClsPEPBBands'
// CalculateStockPEPBBands lays out a band table: a header row (EPS/BPS, 交易日, 收盘价, multiples "12x"), then per
// trading day PS, date, close and PS × multiple; the end day takes the PS of the chosen way (Type, CustData).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace EmSocketClient.StandIn
{
    internal static class ValuationBands
    {
        public const string Indicator = "100000000006711";

        public static DataTable Answer(Dictionary<string, string> args)
        {
            string code = Arg(args, "SecuCode");
            bool pe = Arg(args, "IndicarorType") != "PBBands";
            string type = Arg(args, "Type");
            int count = int.Parse(Arg(args, "BandsNum"), CultureInfo.InvariantCulture);
            DateTime start = DateTime.Parse(Arg(args, "StartDate"), CultureInfo.InvariantCulture);
            DateTime end = DateTime.Parse(Arg(args, "EndDate"), CultureInfo.InvariantCulture);
            if (count < 2 || end < start)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "通道条数至少为2，终止日期不得早于起始日期");

            DataTable prices = StubData.LoadTable("SPE_HQXLGPRI");
            var days = prices.Rows.Cast<DataRow>()
                .Where(r => string.Equals((string)r["SECURITYCODE"], code, StringComparison.OrdinalIgnoreCase))
                .Select(r => new { Day = (DateTime)r["ENDDATE"], Close = (double)r["NEW"] })
                .Where(d => d.Day >= start && d.Day <= end).OrderBy(d => d.Day).ToList();
            DataTable reports = StubData.LoadTable(pe ? "EM_STK_EPS" : "EM_STK_BPS");
            var values = reports.Rows.Cast<DataRow>()
                .Where(r => string.Equals((string)r["SECUCODE"], code, StringComparison.OrdinalIgnoreCase))
                .Select(r => new { Day = DateTime.Parse(r["REPORTDATE"].ToString(), CultureInfo.InvariantCulture), Value = (double)r[pe ? "EPS" : "BPS"] })
                .OrderBy(v => v.Day).ToList();

            // PS per day: the latest report on or before it (the earliest report before the first one)
            List<double> ps = days.Select(d => (values.LastOrDefault(v => v.Day <= d.Day) ?? values.FirstOrDefault())?.Value ?? 0).ToList();
            if (days.Count > 0 && type.EndsWith("自定义值"))
                ps[ps.Count - 1] = Number(Arg(args, "CustData"));
            else if (days.Count > 0 && (type.EndsWith("一致性预期") || type.EndsWith("综合值")))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "没有" + code + "的一致预期数据");

            double[] multiples = new double[count];
            if (Arg(args, "IsSlefAdapt") == "1")
            {
                double[] ratios = days.Select((d, i) => ps[i] > 0 ? d.Close / ps[i] : double.NaN).Where(r => !double.IsNaN(r)).ToArray();
                double low = ratios.Length == 0 ? 0 : ratios.Min(), high = ratios.Length == 0 ? 0 : ratios.Max();
                for (int i = 0; i < count; i++) multiples[i] = Math.Round(low + (high - low) * i / (count - 1), 4);
            }
            else
            {
                double min = Number(Arg(args, "MinMultible")), step = Number(Arg(args, "MultiInterval"));
                for (int i = 0; i < count; i++) multiples[i] = Math.Round(min + step * i, 4);
            }

            DataTable table = new DataTable(args.ContainsKey("TableName") ? args["TableName"] : code);
            table.Columns.Add("PS");
            table.Columns.Add("TradingDay");
            table.Columns.Add("ClosePrice");
            for (int i = 0; i < count; i++) table.Columns.Add("BS" + i);
            object[] header = new object[count + 3];
            header[0] = "EPS/BPS"; header[1] = "交易日"; header[2] = "收盘价";
            for (int i = 0; i < count; i++) header[i + 3] = multiples[i].ToString(CultureInfo.InvariantCulture) + "x";
            table.Rows.Add(header);
            for (int d = 0; d < days.Count; d++)
            {
                object[] row = new object[count + 3];
                if (ps[d] != 0)
                {
                    row[0] = Math.Round(ps[d], 4).ToString(CultureInfo.InvariantCulture);
                    for (int i = 0; i < count; i++) row[i + 3] = Math.Round(multiples[i] * ps[d], 4).ToString(CultureInfo.InvariantCulture);
                }
                row[1] = days[d].Day.ToString("yyyy-MM-dd");
                row[2] = days[d].Close.ToString(CultureInfo.InvariantCulture);
                table.Rows.Add(row);
            }
            return table;
        }

        private static string Arg(Dictionary<string, string> args, string key)
        {
            string value;
            if (!args.TryGetValue(key, out value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "估值通道命令缺少" + key);
            return value;
        }

        private static double Number(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "不是数值: " + text);
            return value;
        }
    }
}
