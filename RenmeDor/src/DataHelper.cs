using System.Data;
using ZenraBex;

namespace RenmeDor
{
    /// <summary>
    /// 数据查询帮助类：同步查询数据服务器的报表命令，以及弹出筛选树的数据表。
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// 弹出筛选树的数据表（ID、PID、EMCODE），第一行为根结点“全部”；
        /// 给出数据源和列名时，该列的每个不同取值成为“全部”下的一个结点。
        /// </summary>
        public static DataTable GetPopupData(DataTable dtSource, string columnName)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("PID", typeof(string));
            dt.Columns.Add("EMCODE", typeof(string));
            dt.Rows.Add("全部", null, "全部");
            if (dtSource != null && !string.IsNullOrEmpty(columnName) && dtSource.Columns.Contains(columnName))
            {
                foreach (DataRow row in dtSource.Rows)
                {
                    string value = row[columnName] == null ? string.Empty : row[columnName].ToString();
                    if (value.Length > 0 && dt.Select("ID='" + value.Replace("'", "''") + "'").Length == 0)
                    {
                        dt.Rows.Add(value, "全部", value);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 同步查询一个报表：命令与参数以空格连接；列名为空时按命令中的columns取名；
        /// ifMaxAssignDefaultValue 为数值取最大值（无数据）时显示的文字。
        /// </summary>
        public static DataTable QueryDataSource(string cmd, string param = null, string columnNames = null, string ifMaxAssignDefaultValue = null)
        {
            string command = string.IsNullOrEmpty(param) ? cmd : cmd + " " + param;
            return Requestor.GetDataTable(command, string.IsNullOrEmpty(columnNames) ? null : columnNames, ifMaxAssignDefaultValue, "Bond");
        }

        /// <summary>
        /// 同步查询多个报表（以#分隔），每个报表一张表。
        /// </summary>
        public static DataSet QueryDataSet(string cmd)
        {
            return Requestor.GetDataSet(cmd, null, true, "Bond", null);
        }
    }
}
