using System.Collections.Generic;
using GalraNix.Globals;
using RenreLin.CellParser;
using RenreLin.Utils;
using Excel = Microsoft.Office.Interop.Excel;

namespace IxtaLio
{
    /// <summary>
    /// EM公式的刷新：手动刷新时，当前工作簿中查询代码在所给列表中的EM公式单元格重新计算
    /// </summary>
    public static class FormulaRefresher
    {
        /// <summary>
        /// queryCodes 为单元格公式按当前工作表解析引用后去掉引号、反斜杠和等号的查询代码（与刷新命令收集时相同）；返回重新计算的单元格数
        /// </summary>
        public static int ManualRefresh(params string[] queryCodes)
        {
            int refreshed = 0;
            Excel.Application app = ExcelGlobal.Application;
            if (app == null || app.ActiveWorkbook == null || queryCodes == null || queryCodes.Length == 0)
            {
                return refreshed;
            }
            HashSet<string> codes = new HashSet<string>(queryCodes);
            foreach (Excel.Worksheet sheet in app.ActiveWorkbook.Worksheets)
            {
                foreach (Excel.Range cell in sheet.UsedRange.Cells)
                {
                    if (!ExcelHelper.IsEMCellFunction(cell))
                    {
                        continue;
                    }
                    string formula = cell.Formula.ToString();
                    string code = CellParserBase.ParseCellReferencedValue(ExcelGlobal.CurrentWorksheet, formula).Replace("\"", "").Replace("\\", "").Replace("=", "");
                    if (codes.Contains(code))
                    {
                        // 重新输入公式即重新计算
                        cell.Formula = formula;
                        refreshed++;
                    }
                }
            }
            return refreshed;
        }
    }
}
