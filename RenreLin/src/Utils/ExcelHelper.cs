/*
 * Wraps the Excel interop calls the add-in relies on. It creates and names worksheets, writes
 * single values, formulas, whole 2-D arrays and DataTables into ranges, and turns address lists
 * into one Range. It also styles cells and stores markers and address lists in sheet custom
 * properties and workbook document properties. Most methods reach Excel through ExcelGlobals
 * (current workbook, worksheet, selected cell, Application), so results depend on what is active
 * at call time. Bulk writes run GenerateDataAndCaptions → GenerateTableCaptions/GenerateTable →
 * FillRange, which trims oversized arrays with GetMaxRowAndColumn and ChangeData before one
 * set_Value; several writers log failures through LogHelper instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using GalraNix.Const;
using BrisaTia.Utils;
using System.Collections;
using GalraNix.Helper;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Drawing;
using DataTable = System.Data.DataTable;

namespace RenreLin.Utils
{
    /// <summary>
    /// Excel 操作帮助类
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// Excel工作簿属性表中标志增加变量的属性Key
        /// </summary>
        private const string _CustomerPropertyKey_ChangeEvent = "CDFB7F24-6268-44B0-8304-F4B365FAD15D";

        /// <summary>
        /// Excel工作簿属性表中增加静态公式的Key
        /// </summary>
        private const string _DocumentPropertyKey = "EM_Functions";

        /// <summary>
        /// 插入的Worksheet数量
        /// </summary>
        public static int count;

        #region Excel Sheet操作
        /// <summary>
        /// 插入指定位置的WorkSheet
        /// </summary>
        /// <param name="beforeIndex">Sheet索引位置</param>
        /// <param name="afterIndex">Sheet索引位置</param>
        /// <returns></returns>
        public static Worksheet CreateNewWorkSheet(int? beforeIndex, int? afterIndex)
        {
            //从活动Workbook
            Workbook activeWorkbook = ExcelGlobals.CurrentWorkbook ?? ExcelGlobals.Application.Workbooks.Add(Missing.Value);

            //插入位置
            //1).如果在当前sheet位置插入
            object before = Missing.Value;//index
            // before and after both start as Missing.Value; when neither index is given both stay
            // missing, and Worksheets.Add then places the new sheet before the active sheet.
            object after = Missing.Value;

            //验证并且给定位置之前插入
            if (beforeIndex.HasValue)
            {
                // beforeIndex takes priority over afterIndex, and a value below 1 is raised to 1
                // so Worksheets[] gets a valid 1-based index, e.g. 0 or -3 both become 1 and the
                // new sheet goes first.
                if (beforeIndex < 1 && beforeIndex != null) beforeIndex = 1;
                before = (Worksheet)activeWorkbook.Worksheets[beforeIndex];
            }
            else if (afterIndex.HasValue)
            {
                //如果afterIndex超出工作簿数量，则放在最后插入
                if (afterIndex > activeWorkbook.Worksheets.Count && afterIndex != null) afterIndex = activeWorkbook.Worksheets.Count;
                // afterIndex is capped at the sheet count, so with 3 sheets an afterIndex of 7
                // becomes 3 and the new sheet lands after the last one.
                after = (Worksheet)activeWorkbook.Worksheets[afterIndex];
            }

            // At most one of before and after is a real sheet here; the interop Add returns
            // object, hence the cast to Worksheet.
            return (Worksheet)activeWorkbook.Worksheets.Add(before, after, Missing.Value, Missing.Value);
        }

        /// <summary>
        /// 添加工作簿（默认插入到现有Excel表后）
        /// </summary>
        /// <returns></returns>
        public static Worksheet CreateNewWorkSheet()
        {
            // Appends after the last sheet by going through the StartOrEnd overload.
            return CreateNewWorkSheet(GalraNix.Globals.StartOrEnd.End);
        }

        /// <summary>
        /// 添加工作簿，可指定工作簿位置
        /// </summary>
        /// <param name="startorend">工作簿插入位置</param>
        /// <returns></returns>
        public static Worksheet CreateNewWorkSheet(GalraNix.Globals.StartOrEnd startorend)
        {
            //从活动Workbook
            Workbook activeWorkbook = ExcelGlobals.CurrentWorkbook ?? ExcelGlobals.Application.Workbooks.Add(Missing.Value);
            //获取工作簿数量
            int iSheetCount = activeWorkbook.Worksheets.Count;
            //根据插入位置进行工作簿插入
            switch (startorend)
            {
                // Start inserts before sheet 1; End and any other value insert after the current
                // last sheet, using the count read above.
                case GalraNix.Globals.StartOrEnd.Start:
                    return CreateNewWorkSheet(1, null);
                case GalraNix.Globals.StartOrEnd.End:
                    return CreateNewWorkSheet(null, iSheetCount < 0 ? 0 : iSheetCount);
                default:
                    return CreateNewWorkSheet(null, iSheetCount < 0 ? 0 : iSheetCount);

            }
        }

        /// <summary>
        /// 添加工作簿 插入到末尾
        /// </summary>
        /// <param name="name">工作簿名称</param>
        /// <returns></returns>
        public static Worksheet CreateNewWorkSheet(string name)
        {
            // The name is cleaned first, then a numeric suffix is chosen from the static count
            // field, then the sheet is added after the last sheet of the active workbook; any
            // failure, such as Excel rejecting the name, is logged and null is returned.
            try
            {
                ReplaceWorkSheetName(ref name);

                //当插入相等名称时 增加"序号"值 之后循环叠加
                foreach (Worksheet work in ExcelGlobals.CurrentWorkbook.Worksheets)
                {
                    // Contains is a substring test, so with count at 0 and sheets named Data and
                    // Data1 present, both match, count becomes 2 and the new sheet is named Data2;
                    // count is static and only incremented here, so its value carries into later
                    // calls.
                    if (work.Name.Contains(name))
                    {
                        count++;
                    }
                }

                //获取插入到活动的Workbook末尾
                Worksheet sheet = (Worksheet)ExcelGlobals.Application.ActiveWorkbook.Worksheets.Add(Missing.Value,
                    ExcelGlobals.Application.ActiveWorkbook.Worksheets[ExcelGlobals.Application.ActiveWorkbook.Worksheets.Count],
                    Missing.Value, Missing.Value);

                //避免相同的工作簿名称 名称叠加增加后缀值
                if (count > 0)
                {
                    name += count;
                }

                //添加名称
                sheet.Name = name;
                return sheet;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// 替换sheet页名中 特殊字符
        /// </summary>
        /// <param name="SheetName"></param>
        public static void ReplaceWorkSheetName(ref string SheetName)
        {
            // Each of * / ? [ ] becomes a space and the ends are trimmed, so "[Q1]/Sales" turns
            // into "Q1  Sales"; Excel refuses these characters in sheet names.
            SheetName = SheetName.Replace('*', ' ').Replace('/', ' ').Replace('?', ' ').Replace('[', ' ').Replace(']', ' ').Trim();
        }
        #endregion

        #region 位置&点

        /// <summary>
        /// 当前选择的单个单元格
        /// </summary>
        /// <returns></returns>
        public static Range CreateActivateSingleCell()
        {
            //从当前Sheet
            Range cell = ExcelGlobals.CurrentSingleCell;
            //当前如果为空 则增加Sheet
            if (cell == null)
            {
                // With no selected cell, the current worksheet is used, or a new one appended when
                // none exists, and A1 is activated so later reads of the current cell see it.
                Worksheet sheet = ExcelGlobals.CurrentWorksheet ?? CreateNewWorkSheet();
                //增加A1点
                cell = sheet.get_Range("A1", Missing.Value);
                //当前Sheet定位在A1点
                cell.Activate();
            }
            // An existing selected cell is returned as is, without activating anything.
            return cell;
        }

        /// <summary>
        /// 查询点赋值
        /// </summary>
        /// <param name="sheet">sheet</param>
        /// <param name="cell">cell位置 A1</param>
        /// <param name="val">赋值val</param>
        public static void Val(Worksheet sheet, Object cell, Object val)
        {
            // cell goes straight to get_Range, so it may be an address string such as "A1" or
            // "A1:C3"; a scalar val written to a multi-cell range lands in every cell.
            sheet.get_Range(cell, Missing.Value).set_Value(Missing.Value, val);
        }

        /// <summary>
        /// 单元点赋值
        /// </summary>
        /// <param name="cell">cell位置</param>
        /// <param name="val">赋值val</param>
        public static void Val(Range cell, Object val)
        {
            // Writes a plain value with events left on, so Worksheet_Change handlers fire for it.
            Val(cell, val, true, false);
        }

        /// <summary>
        /// 增加单元格值条件格式
        /// </summary>
        /// <param name="R"></param>
        /// <param name="ConditionOperator"></param>
        /// <param name="Formula"></param>
        /// <returns></returns>
        public static FormatCondition AddConditionValue(Range R, XlFormatConditionOperator ConditionOperator, string Formula)
        {
            // Calls FormatConditions.Add late-bound through reflection with xlCellValue as the
            // type, so the rule compares each cell's value to Formula using ConditionOperator; the
            // as cast yields null if the returned object is not a FormatCondition.
            return R.FormatConditions.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod,
                             null, R.FormatConditions, new object[] { XlFormatConditionType.xlCellValue, ConditionOperator, Formula }) as FormatCondition;
        }

        /// <summary>
        /// 增加表达式
        /// </summary>
        /// <param name="R"></param>
        /// <param name="Formula"></param>
        /// <returns></returns>
        public static FormatCondition AddConditionExpression(Range R, string Formula)
        {
            // Same late-bound Add, but as an xlExpression rule: Formula is evaluated as a
            // true/false expression per cell and the operator slot is passed as Type.Missing.
            return R.FormatConditions.GetType().InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod,
                             null, R.FormatConditions, new object[] { XlFormatConditionType.xlExpression, Type.Missing, Formula }) as FormatCondition;
        }


        /// <summary>
        /// 带公式 单元点赋值
        /// </summary>
        /// <param name="cell">cell位置</param>
        /// <param name="val">赋值val</param>
        /// <param name="isFireEvent">是否启用事件</param>
        public static void FormulaVal(Range cell, Object val, bool isFireEvent)
        {
            // Always writes through Range.Formula; isFireEvent only decides whether
            // Worksheet_Change events may fire.
            Val(cell, val, isFireEvent, true);
        }

        /// <summary>
        /// 插入带公式的范围区域赋值
        /// </summary>
        /// <param name="targetRng">赋值范围</param>
        /// <param name="formulas">赋值公式矩阵</param>
        private static void InsertFormulas(Range targetRng, object[,] formulas)
        {
            // Hands the target range and the formula matrix to the workbook macro FillRange
            // through RunMacro, which puts the macro name ahead of these two arguments.
            RunMacro("FillRange", new object[] { targetRng, formulas });
        }

        /// <summary>
        /// 单元点赋值
        /// </summary>
        /// <param name="cell">cell位置</param>
        /// <param name="val">赋值val</param>
        /// <param name="isFireEvent">是否启用事件</param>
        /// <param name="isFormula">是否为公式</param>
        public static void Val(Range cell, Object val, bool isFireEvent, bool isFormula)
        {
            // When events may fire, the write goes straight to Formula or Value; the else branch
            // performs the same write with events suspended.
            if (isFireEvent)
            {
                if (isFormula)
                    cell.Formula = val;
                else
                    cell.set_Value(Missing.Value, val);
            }
            else
            {
                // Events are turned off around the write so Worksheet_Change handlers do not run
                // for this change. EnableEvents is turned back on even if the write throws.
                ExcelGlobals.Application.EnableEvents = false;

                try
                {
                    if (isFormula)
                        cell.Formula = val;
                    else
                        cell.set_Value(Missing.Value, val);
                }
                finally
                {
                    ExcelGlobals.Application.EnableEvents = true;
                }
            }
        }

        /// <summary>
        /// 获取相对偏移的单元格
        /// </summary>
        /// <param name="cell">数据范围</param>
        /// <param name="direct">移动方向</param>
        /// <param name="distance">移动距离</param>
        /// <returns>单元格</returns>
        public static Range NextCell(this Range cell, GalraNix.Globals.Direct direct, int distance)
        {
            // The offset is only computed when ExcelGlobals.CurrentWorksheet is set, otherwise
            // null is returned; distance moves along one axis, and a Direct value other than the
            // four tested leaves the position unchanged.
            if (ExcelGlobals.CurrentWorksheet != null)
            {
                int row = cell.Row;
                int column = cell.Column;
                if (direct == GalraNix.Globals.Direct.Down)
                {
                    row += distance;
                }
                else if (direct == GalraNix.Globals.Direct.Up)
                {
                    row -= distance;
                }
                else if (direct == GalraNix.Globals.Direct.Left)
                {
                    column -= distance;
                }
                else if (direct == GalraNix.Globals.Direct.Right)
                {
                    column += distance;
                }


                //验证边界异常最大锁定为Excel最大单元格范围
                row = row > ExcelGlobals.Excel_MaxRow - 1 ? ExcelGlobals.Excel_MaxRow - 1 : row;
                // row and column are capped at Excel_MaxRow - 1 and Excel_MaxColumn - 1, so moving
                // Down a huge distance from row 10 stops at Excel_MaxRow - 1.
                column = column > ExcelGlobals.Excel_MaxColumn - 1 ? ExcelGlobals.Excel_MaxColumn - 1 : column;

                //验证边界异常最小锁定为0
                row = row < 0 ? 0 : row;
                column = column < 0 ? 0 : column;

                // The result is looked up in the sheet that owns cell, e.g. Down 1 from B3 (row 3,
                // column 2) gives Cells[4, 2], which is B4.
                Worksheet tempSheet = cell.Parent as Worksheet;
                return tempSheet.Cells[row, column] as Range;
            }

            return null;
        }

        /// <summary>
        /// 获取从B2开始覆盖已使用区域的范围
        /// </summary>
        /// <param name="sheet">工作簿</param>
        /// <returns>单元格区域</returns>
        public static Range GetAdjustMentColumn(Worksheet sheet)
        {
            // Returns null when UsedRange cannot be read; that error message is logged at Info
            // level only.
            Range usedRange = null;

            try
            {
                usedRange = sheet.UsedRange;
            }
            catch (Exception ex)
            {
                LogHelper.Info(ex.Message);
            }

            if (usedRange == null)
            {
                return null;
            }

            // Only the size of UsedRange is used, not where it starts: the result begins at B2
            // with as many rows and one column fewer, e.g. a 5-row by 4-column used range gives
            // offset (4, 2) from B2, so the range is B2:D6.
            Range startCell = sheet.get_Range("B2", "B2");
            Range endCell = startCell.get_Offset(usedRange.Rows.Count - 1, usedRange.Columns.Count - 2);
            return sheet.get_Range(startCell, endCell);
        }

        /// <summary>
        /// 清除区域
        /// </summary>
        /// <param name="range">单元</param>
        public static void ClearRange(Range range)
        {
            // Range.Clear removes contents and formatting together.
            range.Clear();
        }

        /// <summary>
        /// 清除起始点之后的区域
        /// </summary>
        /// <param name="basePoint">起始点</param>
        public static void ClearAfterRange(Range basePoint)
        {
            // Resizes to Excel_MaxRow - Row rows and Excel_MaxColumn - Column columns, so
            // basePoint and everything below and to the right of it is cleared.
            ClearRange(basePoint.get_Resize(ExcelGlobals.Excel_MaxRow - basePoint.Row, ExcelGlobals.Excel_MaxColumn - basePoint.Column));
        }

        /// <summary>
        /// 当前Sheet定位在A1点
        /// </summary>
        public static void ActiveCell_A1()
        {
            // Needs ExcelGlobals.CurrentWorksheet to be set; unlike CreateActivateSingleCell it
            // never creates a sheet.
            ExcelGlobals.CurrentWorksheet.get_Range("A1", Missing.Value).Activate();
        }

        #endregion

        #region 批量操作
        /// <summary>
        /// 生成表头和表数据
        /// </summary>
        /// <param name="rangeName">起始点</param>
        /// <param name="dataTable">数据</param>
        public static void GenerateDataAndCaptions(string rangeName, DataTable dataTable)
        {

            // Appends a new sheet when none is current; rangeName is an A1-style address resolved
            // on that sheet, and nothing is written when dataTable is null.
            Worksheet sheet = ExcelGlobals.CurrentWorksheet ?? CreateNewWorkSheet();

            Range basePoint = sheet.get_Range(rangeName, Missing.Value);

            if (dataTable != null && basePoint != null)
            {
                GenerateDataAndCaptions(basePoint, dataTable);
            }
        }

        /// <summary>
        /// 生成表头和表数据
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="dataTable">数据</param>
        public static void GenerateDataAndCaptions(Range basePoint, DataTable dataTable)
        {
            //第一行增加字段
            GenerateTableCaptions(basePoint, dataTable);

            //第二行开始增加数据
            GenerateTable(ExcelHelper.NextCell(basePoint, GalraNix.Globals.Direct.Down, 1), dataTable);
        }

        /// <summary>
        /// 生成表头
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="dataTable">数据</param>
        public static Range GenerateTableCaptions(Range basePoint, DataTable dataTable)
        {
            // Builds a one-row array of each column's Caption, falling back to ColumnName, and
            // writes it in one call with autofit on; dataTable must not be null here.
            object[,] data = new object[1, dataTable.Columns.Count];

            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                data[0, i] = dataTable.Columns[i].Caption ?? dataTable.Columns[i].ColumnName;
            }

            return FillRange(basePoint, data, true);
        }

        /// <summary>
        /// 生成表
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="dataTable">数据</param>
        public static Range GenerateTable(Range basePoint, DataTable dataTable)
        {
            if (dataTable != null && basePoint != null)
            {
                // Copies the table into a rows × columns object array so Excel gets one set_Value
                // instead of a call per cell; an empty table yields a zero-row array, which
                // FillRange returns without writing, and a null argument returns null.
                object[,] data = new object[dataTable.Rows.Count, dataTable.Columns.Count];

                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    for (int j = 0; j < dataTable.Columns.Count; j++) //循环
                    {
                        data[i, j] = dataTable.Rows[i][j];
                    }
                }

                return FillRange(basePoint, data);
            }

            return null;
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="data">数据</param>
        public static Range FillRange(this Range basePoint, object[,] data)
        {
            // The FillRange overloads chain down to the five-argument form, defaulting format to
            // null and isAutoFit and isFormula to false.
            return FillRange(basePoint, data, null, false);
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="data">数据</param>
        /// <param name="isAutoFit">是否自适应</param>
        public static Range FillRange(this Range basePoint, object[,] data, bool isAutoFit)
        {
            return FillRange(basePoint, data, null, isAutoFit);
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="data">数据</param>
        /// <param name="format">格式</param>
        /// <param name="isAutoFit">是否自适应</param>
        public static Range FillRange(this Range basePoint, object[,] data, string format, bool isAutoFit)
        {
            return FillRange(basePoint, data, format, isAutoFit, false);
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="data">数据</param>
        /// <param name="format">格式</param>
        /// <param name="isAutoFit">是否自适应</param>
        /// <param name="isFormula">是否为公式</param>
        public static Range FillRange(this Range basePoint, object[,] data, string format, bool isAutoFit, bool isFormula)
        {
            try
            {
                //读取Excel 参数配置
                if (!isAutoFit)
                {
                    // A false isAutoFit is only a default: the AutoAdjustCellWidth setting can
                    // still turn autofit on, while a true argument is never turned off.
                    isAutoFit = GalraNix.XmlConfigData.ExcelSettingsOperator.GetSettings().AutoAdjustCellWidth;
                }

                int rows = data.GetLength(0);
                int columns = data.GetLength(1);

                // Empty arrays skip the write and basePoint is returned unchanged.
                if (rows > 0 && columns > 0)
                {
                    // May shrink rows, columns and data to what fits from the current cell to the
                    // sheet edge, after asking the user.
                    ChangeDataRowAndColumn(ref rows, ref columns, ref data);

                    // basePoint is resized to exactly the array shape, e.g. a 3 × 2 array at C5
                    // targets C5:D7.
                    Range basePointRange = basePoint.get_Resize(rows, columns);

                    if (isFormula)
                    {
                        for (int rowIndex = 0; rowIndex < rows; rowIndex++)
                        {
                            for (int columnIndex = 0; columnIndex < columns; columnIndex++)
                            {
                                // Cells indices are 1-based, hence the +1; each formula goes
                                // through FormulaVal with events suspended for that single write.
                                Range cell = basePointRange.Cells[rowIndex + 1, columnIndex + 1] as Range;

                                FormulaVal(cell, data[rowIndex, columnIndex], false);
                            }
                        }
                    }
                    else
                    {
                        //先格式化 后赋值
                        if (!string.IsNullOrEmpty(format))
                        {
                            // The number format is applied to the target columns before the values
                            // are stored.
                            basePointRange.Columns.NumberFormatLocal = (object)format;
                        }

                        //是否超出Excel列数限制自动截断
                        basePointRange.set_Value(Missing.Value, data);
                    }

                    //自适应
                    if (isAutoFit)
                    {
                        // Wrapping is cleared first, then column widths are fitted to the written
                        // content.
                        basePointRange.WrapText = false;
                        basePointRange.Columns.AutoFit();
                    }

                    return basePointRange;
                }
            }
            catch (Exception ex)
            {
                // Any interop failure is logged and reported with a message box and basePoint is
                // returned; cells written before the failure keep their new contents.
                LogHelper.Error(ex);
                MessageBox.Show("插入失败");
            }
            return basePoint;
        }

        /// <summary>
        /// 提示处理Excel行列超长问题
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="columns"></param>
        /// <param name="data"></param>
        private static void ChangeDataRowAndColumn(ref int rows, ref int columns, ref object[,] data)
        {
            // The limits are counted from ExcelGlobals.CurrentSingleCell, not from the basePoint
            // being filled, so they are the rows and columns left below and to the right of the
            // selected cell.
            int[] arryMaxRowAndColumn = GetMaxRowAndColumn(ExcelGlobals.Application.Version);

            //行列超出Excel范围提示
            if (rows > arryMaxRowAndColumn[0] || columns > arryMaxRowAndColumn[1])
            {
                // On OK, rows and columns are cut to the limits and data is copied into a smaller
                // array; on Cancel all three stay as passed and the caller writes the full size.
                if (MessageBox.Show("查询到的数据行或列超出Excel最大限制,点击'确定'将截断超出部分继续插入", "提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    rows = rows > arryMaxRowAndColumn[0] ? arryMaxRowAndColumn[0] : rows;
                    columns = columns > arryMaxRowAndColumn[1] ? arryMaxRowAndColumn[1] : columns;

                    data = ChangeData(arryMaxRowAndColumn[0], arryMaxRowAndColumn[1], data);
                }
            }
        }

        /// <summary>
        /// 填充数据区域
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="data">数据</param>
        /// <param name="isFormula">是否为Excel可执行格式公式如 如"=IF(B2="",1,0)"</param>
        /// <param name="isAutoFit">是否自适应</param>
        public static Range FillRangeEx(Range basePoint, object[,] data, bool isFormula, bool isAutoFit)
        {
            // Same flow as FillRange, except formulas go in one assignment of the whole array to
            // Range.Formula with events left on, and no number format is applied.
            try
            {
                //读取Excel 参数配置
                if (!isAutoFit)
                {
                    isAutoFit = GalraNix.XmlConfigData.ExcelSettingsOperator.GetSettings().AutoAdjustCellWidth;
                }

                int rows = data.GetLength(0);
                int columns = data.GetLength(1);

                if (rows > 0 && columns > 0)
                {
                    ChangeDataRowAndColumn(ref rows, ref columns, ref data);

                    Range basePointRange = basePoint.get_Resize(rows, columns);

                    if (isFormula)
                    {
                        basePointRange.Formula = data;
                    }
                    else
                    {
                        //超出Excel 最大范围则自动截断
                        basePointRange.set_Value(Missing.Value, data);
                    }

                    //自适应
                    if (isAutoFit)
                    {
                        basePointRange.WrapText = false;
                        basePointRange.Columns.AutoFit();
                    }

                    return basePointRange;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                MessageBox.Show("插入失败");
            }
            return basePoint;
        }

        /// <summary>
        /// 填充数据区域
        /// </summary>
        /// <param name="basePoint">起始点</param>
        /// <param name="data">数据</param>
        /// <param name="isAutoFit">是否自适应</param>
        public static Range FillRangeEx(Range basePoint, object[,] data, bool isAutoFit)
        {
            // Value mode only.
            return FillRangeEx(basePoint, data, false, isAutoFit);
        }

        /// <summary>
        /// 获取Excel最大的行列数目
        /// </summary>
        /// <param name="excelVesion"></param>
        /// <returns></returns>
        public static int[] GetMaxRowAndColumn(string excelVesion)
        {
            //2003:＋65536行＋256列
            //2007:＋1048576行＋16384列
            switch (excelVesion)
            {
                // Excel version string "11.0" uses the smaller sheet size and every other string
                // falls to the default; with the current cell at A1 the default gives {1048576,
                // 16384}. ExcelGlobals.CurrentSingleCell must be set.
                case "11.0":
                    return new int[] { 65536 - ExcelGlobals.CurrentSingleCell.Row, 257 - ExcelGlobals.CurrentSingleCell.Column };
                default:
                    return new int[] { 1048577 - ExcelGlobals.CurrentSingleCell.Row, 16385 - ExcelGlobals.CurrentSingleCell.Column };
            }
        }

        /// <summary>
        /// 处理二维数值 确保插入的数据不会超出Excel最大限制
        /// </summary>
        /// <param name="rows">行</param>
        /// <param name="columns">列</param>
        /// <param name="source">数组数值</param>
        /// <returns></returns>
        private static object[,] ChangeData(int rows, int columns, object[,] source)
        {
            // Keeps the top-left block of source, at most rows × columns, e.g. a 5 × 3 source with
            // limits 2 × 10 yields a 2 × 3 array holding source rows 0 and 1; a failed copy is
            // logged and the partly filled array is returned.
            int sourceRow = source.GetLength(0);
            int sourceColunm = source.GetLength(1);

            object[,] returnVal = new object[sourceRow > rows ? rows : sourceRow, sourceColunm > columns ? columns : sourceColunm];
            try
            {
                for (int i = 0, end = returnVal.GetLength(0); i < end; i++)
                {
                    for (int j = 0, endJ = returnVal.GetLength(1); j < endJ; j++)
                    {
                        returnVal[i, j] = source[i, j];
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return returnVal;
        }
        #endregion

        #region 地点
        /// <summary>
        /// 默认返回"A1"单元格
        /// </summary>
        /// <param name="address">地址列表</param>
        /// <returns> Cells</returns>
        public static Range GetRangeFromAddress(List<string> address)
        {
            // Addresses are grouped into comma-joined chunks, each chunk is resolved by
            // Application.get_Range and the pieces are merged with Application.Union; any failure
            // is logged and null is returned.
            Range range = null;

            try
            {
                List<string> tempAdditional = CombineContinueRange(address);

                List<string> itemRanges = GetCombineAddressFromAddress(tempAdditional);

                if (itemRanges.Count == 1)
                {
                    // A single chunk needs no Union.
                    range = ExcelGlobals.Application.get_Range(itemRanges[0], Missing.Value);
                }
                else
                {
                    Range[] ranges = itemRanges.ConvertAll(new Converter<string, Range>(
                        delegate(string paddress)
                        {
                            return ExcelGlobals.Application.get_Range(paddress, Missing.Value);
                        })).ToArray();

                    range = ranges[0];

                    for (int i = 1; i < ranges.Length; i++)
                    {
                        // Union accepts up to 30 arguments; only the first two carry ranges here
                        // and the other 28 are Missing.Value, so the chunks are folded in one at a
                        // time.
                        range = ExcelGlobals.Application.Union(range, ranges[i],
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                            Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }

            return range;
        }

        /// <summary>
        /// 合并连续的区域
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        private static List<string> CombineContinueRange(List<string> address)
        {
            return address;
        }

        /// <summary>
        /// 无法处理字符 Excel最大限制255
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static List<string> GetCombineAddressFromAddress(List<string> address)
        {
            // Joins the list with commas; text of at most 125 characters is returned as one chunk,
            // otherwise addresses are packed into chunks kept under that length.
            List<string> itemRanges = new List<string>();

            string paddress = DataHelper.ConvertList2String(address, ",");

            if (paddress.Length <= 125)
            {
                itemRanges.Add(paddress);
            }
            else
            {
                StringBuilder sbrangAddress = new StringBuilder();

                for (int i = 0; i < address.Count; i++)
                {
                    // Three 60-character addresses join to 182 characters; the first two fit (0 +
                    // 60 and 61 + 60 are below 125) and form one 121-character chunk, the third
                    // would reach 182, so that chunk is flushed and a new one starts, giving two
                    // chunks.
                    if (sbrangAddress.Length + address[i].Length < 125)
                    {
                        sbrangAddress.AppendFormat("{0},", address[i]);

                        if (i == address.Count - 1)
                        {
                            // Remove drops the trailing comma added by AppendFormat before the
                            // chunk is stored.
                            itemRanges.Add(sbrangAddress.Remove(sbrangAddress.Length - 1, 1).ToString());
                        }
                    }
                    else
                    {
                        itemRanges.Add(sbrangAddress.Remove(sbrangAddress.Length - 1, 1).ToString());

                        sbrangAddress = new StringBuilder();

                        sbrangAddress.AppendFormat("{0},", address[i]);

                        if (i == address.Count - 1)
                        {
                            // When the last address starts a new chunk, that chunk is flushed here
                            // because the loop ends.
                            itemRanges.Add(sbrangAddress.Remove(sbrangAddress.Length - 1, 1).ToString());
                        }
                    }
                }
            }

            return itemRanges;
        }
        #endregion

        #region 外观
        /// <summary>
        /// 设置区域背景色
        /// </summary>
        /// <param name="range">单元</param>
        /// <param name="colorIndex">颜色值</param>
        public static void SetRangeBackground(Range range, int colorIndex)
        {
            // ColorIndex picks an entry from the workbook palette rather than an RGB value.
            range.Interior.ColorIndex = colorIndex;
        }

        /// <summary>
        /// 设置区域背景色
        /// </summary>
        /// <param name="range">单元</param>
        /// <param name="red">红色值</param>
        /// <param name="green">绿色值</param>
        /// <param name="blue">蓝色值</param>
        public static void SetRangeBackground(Range range, int red, int green, int blue)
        {
            range.Cells.Interior.Color = ConvertRGB2ExcelRGB(red, green, blue);
        }

        /// <summary>
        /// RGB值转换为Excel中的RGB值
        /// </summary>
        /// <param name="red">红色值</param>
        /// <param name="green">绿色值</param>
        /// <param name="blue">蓝色值</param>
        /// <returns></returns>
        public static int ConvertRGB2ExcelRGB(int red, int green, int blue)
        {
            // ColorTranslator.ToOle packs the color as 0x00BBGGRR, the order Excel's Color
            // property reads, so (255, 0, 0) becomes 255; Color.FromArgb throws when a component
            // is outside 0-255.
            return System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.FromArgb(red, green, blue));
        }

        /// <summary>
        /// 单元格周围加边框
        /// </summary>
        /// <param name="range"></param>
        public static void SetBorderLine(Range range)
        {
            range.Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// 区域边框
        /// </summary>
        /// <param name="range"></param>
        public static void SetBorderAround(Range range)
        {
            range.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlHairline, XlColorIndex.xlColorIndexAutomatic, System.Drawing.Color.Red.ToArgb());
        }

        /// <summary>
        /// 区域自适应列宽
        /// </summary>
        /// <param name="range"></param>
        public static void AutoFit(Range range)
        {
            range.Columns.AutoFit();
        }
        #endregion

        #region 逻辑
        /// <summary>
        /// Sheet表 是否已经增加了Worksheet_Change的影响事件
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static bool HasChangeEvent(Worksheet sheet)
        {
            // CustomProperties is 1-based and names are compared case-insensitively; the first
            // match returns true.
            for (int i = 1; i <= sheet.CustomProperties.Count; i++)
            {
                if (string.Compare(sheet.CustomProperties[i].Name, _CustomerPropertyKey_ChangeEvent, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 在Sheet表中增加Worksheet_Change的影响标志属性
        /// </summary>
        /// <param name="sheet"></param>
        public static void MarkChangeEvent(Worksheet sheet)
        {
            // Adds the marker property that HasChangeEvent and RemoveChangeEvent look for, with
            // the value true.
            sheet.CustomProperties.Add(_CustomerPropertyKey_ChangeEvent, true);
        }

        /// <summary>
        /// 在Sheet表中移除Worksheet_Change的影响标志属性
        /// </summary>
        /// <param name="sheet"></param>
        public static void RemoveChangeEvent(Worksheet sheet)
        {
            // Walks the 1-based collection and deletes properties whose name matches the marker
            // key.
            for (int i = 1; i <= sheet.CustomProperties.Count; i++)
            {
                if (string.Compare(sheet.CustomProperties[i].Name, _CustomerPropertyKey_ChangeEvent, true) == 0)
                {
                    sheet.CustomProperties[i].Delete();
                }
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 增加属性
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public static void AddCustomProperty(DocumentProperties properties, string key, string val)
        {
            // A new string property, created empty and not linked to content, is added only when
            // val is non-empty and GetProperty finds nothing; the value is then assigned to the
            // _DocumentPropertyKey entry.
            if (!string.IsNullOrEmpty(val))
            {
                if (GetProperty(properties, key) == null)
                {
                    properties.Add(key,
                                                    false,
                                                    MsoDocProperties.msoPropertyTypeString,
                                                    string.Empty,
                                                    Missing.Value);
                }
            }

            properties[_DocumentPropertyKey].Value = val;
        }

        /// <summary>
        /// 自定义工作簿属性集合
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetProperty(DocumentProperties properties, string key)
        {
            // Scans for the entry named _DocumentPropertyKey, compared case-insensitively, and
            // returns its value as text; null means no such entry, which callers treat as an empty
            // list.
            foreach (DocumentProperty property in properties)
            {
                if (string.Compare(property.Name, _DocumentPropertyKey, true) == 0)
                {
                    return property.Value.ToString() ?? string.Empty;
                }
            }

            return null;
        }
        #endregion

        #region 函数
        /// <summary>
        /// 追加EM公式到静态函数列
        /// </summary>
        /// <param name="address"></param>
        public static void AppendEMFunctionAddress(string address)
        {
            // Needs ExcelGlobals.CurrentDocumentProperties; without it nothing is stored.
            DocumentProperties properties = ExcelGlobals.CurrentDocumentProperties;

            if (properties != null)
            {
                string list = GetProperty(properties, _DocumentPropertyKey);
                list = (list ?? string.Empty);

                // The presence test is a case-insensitive match against each stored address.
                if (!list.ToUpper().Split(';').Contains(address.ToUpper()))
                {
                    // Addresses are kept as one semicolon-separated string.
                    list += (";" + address);
                }

                // Trim strips the separator left at the front when the list began empty: ""
                // becomes ";Sheet1!A1" and is stored as "Sheet1!A1"; a later call with Sheet1!B2
                // stores "Sheet1!A1;Sheet1!B2".
                AddCustomProperty(properties, _DocumentPropertyKey, list.Trim(new char[] { ';' }));
            }
        }

        /// <summary>
        /// 获取静态函数列中的全部EM公式地址
        /// </summary>
        /// <returns></returns>
        public static IList<string> GetAllEMFunctionAddress()
        {
            DocumentProperties properties = ExcelGlobals.CurrentDocumentProperties;

            if (properties != null)
            {
                // Splits the stored string on semicolons; missing document properties or an empty
                // value give an empty list.
                string val = GetProperty(properties, _DocumentPropertyKey);

                if (!string.IsNullOrEmpty(val))
                {
                    return DataHelper.ConvertArray2List(val.Split(new char[] { ';' }));
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// 是否为EM函数
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool IsEMCellFunction(Range range)
        {
            try
            {
                if (range != null)
                {
                    // Only string formulas longer than four characters are tested.
                    if (range.HasFormula && range.Formula is string)
                    {
                        string item = range.Formula.ToString();

                        if (item.Length > 4)
                        {
                            // The first four characters, including the leading equals sign, are
                            // upper-cased and searched for anywhere in the upper-cased constant,
                            // e.g. "=ABC(1)" matches when "=ABC" appears in
                            // Consts.Excel_EMFunctionsPrefix; interop errors are logged and give
                            // false.
                            if (Consts.Excel_EMFunctionsPrefix.ToUpper().IndexOf(item.Substring(0, 4).ToUpper()) != -1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// 是否为EM动态函数
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static bool IsEMDynamicFunction(Range range)
        {
            try
            {
                if (range != null)
                {
                    if (range.HasFormula && range.Formula is string)
                    {
                        string item = range.Formula.ToString();

                        if (item.Length > 4)
                        {
                            // Same four-character test as IsEMCellFunction, but against
                            // Consts.Excel_EMDynamicFunctions.
                            if (Consts.Excel_EMDynamicFunctions.ToUpper().IndexOf(item.Substring(0, 4).ToUpper()) != -1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return false;
        }

        /// <summary>
        /// 处理函数参数值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string FixFunctionParameterValue(string value, string type)
        {
            // string, object and datetime in any case, plus a null or empty type, wrap the value
            // in double quotes so it reads as a text literal in a formula: abc with type String
            // becomes "abc" quoted, while 5 with type int stays 5.
            if (string.Compare(type, "string", true) == 0 || string.Compare(type, "object", true) == 0 || string.Compare(type, "datetime", true) == 0 || string.IsNullOrEmpty(type))
            {
                return string.Format("\"{0}\"", value);
            }
            else
            {
                return value;
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取选择区域
        /// </summary>
        /// <returns></returns>
        public static Range GetSelectRange()
        {
            // Uses a fixed default title for the picker.
            return GetSelectRange("选择区域");
        }

        /// <summary>
        /// 获取选择的区域
        /// </summary>
        /// <param name="BoxTitle">消息框标题</param>
        /// <returns>单元格</returns>
        public static Range GetSelectRange(string BoxTitle)
        {
            //* Construct the range object selector prompt text.*/ 
            string Prompt = "";

            //Convert the cell's address from A1 style to R1C1 style.
            Prompt = (ExcelGlobals.Application.ConvertFormula(Prompt, XlReferenceStyle.xlA1, XlReferenceStyle.xlR1C1,
                   Missing.Value, Missing.Value)) as string;

            //* Let the user select a range in the application into a range object type variable */
            Range xlRange = ExcelGlobals.Application.InputBox("", BoxTitle, Type.Missing, Type.Missing, Type.Missing,
                                    Type.Missing, Type.Missing, 8) as Range;

            // Type 8 makes Application.InputBox accept a cell reference and return a Range; when
            // the user cancels, InputBox returns False, so the as cast gives null.
            return xlRange;
        }

        /// <summary>
        /// 格式化单元格类型
        /// </summary>
        /// <param name="column"></param>
        /// <param name="rangeType"></param>
        private static void FormatRange(Microsoft.Office.Interop.Excel.Range column, Type rangeType)
        {
            // Type names are compared, not types: decimal and double get a thousands separator
            // with two decimals, DateTime gets year/month/day, anything else becomes text via "@";
            // a failed assignment is logged.
            try
            {
                //数字
                if (string.Compare(rangeType.Name, typeof(decimal).Name, StringComparison.OrdinalIgnoreCase) == 0
                    ||
                    string.Compare(rangeType.Name, typeof(double).Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    //#,##0_ 千位符号,#,##0.00_ n位小数...
                    column.NumberFormatLocal = "#,##0.00_ ";
                }
                //日期型
                else if (string.Compare(rangeType.Name, typeof(DateTime).Name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    column.NumberFormatLocal = "yyyy/m/d";
                }
                else
                {
                    column.NumberFormatLocal = "@";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 状态栏
        /// </summary>
        /// <param name="msg"></param>
        public static void UpdateStatusBar(string msg)
        {
            //查询中...
            GalraNix.Globals.ExcelGlobal.Application.StatusBar = string.Format("{0}{1}", msg, (string.IsNullOrEmpty(msg) ? "" : "..."));
        }

        /// <summary>
        /// Foot Text
        /// </summary>
        /// <param name="tmpRange"></param>
        public static void SetRangeFoot(Range tmpRange)
        {
            // Writes a fixed footer caption into tmpRange and styles it 11-point bold italic red;
            // ToOle turns the color into the value Font.Color expects.
            tmpRange.set_Value(Missing.Value, "数据来源:Choice数据");
            tmpRange.Font.Size = 11;
            tmpRange.Font.Bold = true;
            tmpRange.Font.Color = System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red);
            tmpRange.Font.Italic = true;
        }

        /// <summary>
        /// 数字格式转换
        /// </summary>
        /// <param name="numberPattern"></param>
        /// <returns></returns>
        public static string GetExcelNumberPatternByNumberPattern(string numberPattern)
        {
            //默认保留两位小数如12.10
            string ret = "#,##0.00_ ";

            //千分位格式为N0,N2,N4
            Regex rex = new Regex("^[nN][0-9]+$");

            int number;

            // N or n followed by digits maps to a thousands-separated format with that many
            // decimals: N0 gives "#,##0_ ", N4 pads "." to ".0000" and gives "#,##0.0000_ ";
            // anything else, or a digit run too large for int, keeps the two-decimal default.
            if (rex.IsMatch(numberPattern) && int.TryParse(numberPattern.Substring(1, numberPattern.Length - 1), out number))
            {
                ret = number == 0 ? "#,##0_ " : string.Format("#,##0{0}_ ", ".".PadRight(number + 1, '0'));
            }

            return ret;
        }

        /// <summary>
        /// 向Excel Add-In加载项 发送请求运行Excel宏（宏会读取工作簿属性）
        /// </summary>
        /// <param name="macroName">Excel宏名</param>
        /// <param name="parameters">宏参数</param>
        public static void RunMacro(string macroName, object[] parameters)
        {
            object[] objects;

            // Application.Run takes the macro name as its first argument, so parameters shift one
            // slot right behind it: RunMacro("FillRange", { rng, f }) sends { "FillRange", rng, f
            // }; null or empty parameters send the name alone.
            if (parameters != null && parameters.Length > 0)
            {
                objects = new object[parameters.Length + 1];
                parameters.CopyTo(objects, 1);
                objects[0] = macroName;
            }
            else
            {
                objects = new object[] { macroName };
            }

            // Run is invoked late-bound on ExcelGlobal.Application through
            // ExcelGlobal.ApplicationType, with the object array passed as the argument list.
            GalraNix.Globals.ExcelGlobal.ApplicationType.InvokeMember("Run", BindingFlags.InvokeMethod, null, GalraNix.Globals.ExcelGlobal.Application, objects);
        }
        #endregion

    }
}
