// Stand-in for the indicator service's batch statement report ("$-rpt" / $name=FinancialBatchReport, sent by the add-in's
// financial functions =EM_S_BALANCESTATEMENT(code,item,date,type) ...): from the table FinancialStatement (one row per
// function, security, report date, report type and item code) it answers one table per function of $Funtions, named after
// it, with a SecuCode column and one column per item code of that function's group in $ItemsCode ("|" between groups),
// a row per security of $SecuCode that has values for $ReportDate and $Type.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanraVel;
using ZenraBex;

namespace EmSocketClient.StandIn
{
    internal static class FinancialReports
    {
        public static List<DataTable> Answer(string[] lines)
        {
            Dictionary<string, string> args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string raw in lines.Skip(1))
            {
                string line = raw.Trim().TrimStart('$');
                int eq = line.IndexOf('=');
                if (eq > 0)
                    args[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            string name;
            if (!args.TryGetValue("name", out name) || name != "FinancialBatchReport")
                throw new StandInException(EmErrorType.TcpRequestIllegal, "不支持的报表命令: " + name);
            string[] functions = Get(args, "Funtions").Split(',');
            string[] groups = Get(args, "ItemsCode").Split('|');
            if (groups.Length != functions.Length)
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "ItemsCode的组数与Funtions的函数数不符");
            string[] codes = Get(args, "SecuCode").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            DateTime date = StubData.ParseDate(Get(args, "ReportDate"));
            string type = Get(args, "Type");
            DataRow[] statement = StubData.LoadTable("FinancialStatement").Rows.Cast<DataRow>()
                .Where(r => (DateTime)r["REPORTDATE"] == date && Convert.ToString(r["REPORTTYPE"]) == type).ToArray();
            List<DataTable> result = new List<DataTable>();
            for (int i = 0; i < functions.Length; i++)
            {
                string[] items = groups[i].Split(',');
                DataTable table = new DataTable(functions[i]);
                table.Columns.Add("SecuCode", typeof(string));
                foreach (string item in items)
                    table.Columns.Add(item, typeof(double));
                foreach (string code in codes)
                {
                    DataRow[] mine = statement.Where(r => (string)r["FUNCTION"] == functions[i] && (string)r["SECUCODE"] == code).ToArray();
                    if (mine.Length == 0)
                        continue;
                    DataRow row = table.NewRow();
                    row["SecuCode"] = code;
                    foreach (DataRow r in mine.Where(r => items.Contains(Convert.ToString(r["ITEMCODE"]))))
                        row[Convert.ToString(r["ITEMCODE"])] = r["VALUE"];
                    table.Rows.Add(row);
                }
                result.Add(table);
            }
            return result;
        }

        private static string Get(Dictionary<string, string> args, string key)
        {
            string value;
            if (!args.TryGetValue(key, out value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "报表命令缺少" + key);
            return value;
        }
    }
}
