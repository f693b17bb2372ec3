using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BrisaTia.Dao;
using GalraNix.Globals;
using GalraNix.Helper;
using RenreLin.ST;
using Excel = Microsoft.Office.Interop.Excel;

namespace IxtaLio
{
    /// <summary>
    /// 专题/EDB取数（FunctionUtility 经反射调用）：取得的表格写在目标单元格下方（回到Excel线程写入）
    /// </summary>
    public class SpecialQuery
    {
        /// <summary>
        /// EDB宏观指标：目标单元格的值为逗号分隔的指标代码（如 EMM00072301,EMM00072302），其数据表写在下方
        /// </summary>
        public void QueryEDBData(object target, bool replay)
        {
            Excel.Range cell = target as Excel.Range;
            if (cell == null || cell.Value2 == null)
            {
                return;
            }
            List<string> codes = new List<string>(cell.Value2.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            DataSet ds = FinatialReportDao.GetCPIPPIRelation(codes);
            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }
            DataTable table = ds.Tables[0];
            object[,] values = new object[table.Rows.Count + 1, table.Columns.Count];
            for (int j = 0; j < table.Columns.Count; j++)
            {
                values[0, j] = table.Columns[j].ColumnName;
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    values[i + 1, j] = table.Rows[i][j] == DBNull.Value ? null : table.Rows[i][j];
                }
            }
            Fill(cell, values);
        }

        /// <summary>
        /// 专题统计：按专题参数取得二维表（SpecialTwoArray），写在目标单元格下方
        /// </summary>
        public void QuerySpecialFill(object target, object topicParameters)
        {
            Excel.Range cell = target as Excel.Range;
            object[] parameters = topicParameters as object[] ?? new object[] { topicParameters };
            if (cell == null)
            {
                return;
            }
            Fill(cell, SpecialTwoArray.ReturnTwoArray(parameters));
        }

        private static void Fill(Excel.Range target, object[,] values)
        {
            if (values == null || values.GetLength(0) == 0 || values.GetLength(1) == 0)
            {
                return;
            }
            ExcelGlobal.PostActionBackToExcel(new MethodInvoker(() =>
            {
                try
                {
                    target.get_Offset(1, 0).get_Resize(values.GetLength(0), values.GetLength(1)).Value = values; // Value, as FillBackValues writes: DateTime cells take a date format (Value2 leaves serial numbers)
                }
                catch (Exception ex)
                {
                    LogHelper.Error("SpecialQuery", ex);
                }
            }));
        }
    }
}
