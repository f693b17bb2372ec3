/*
 * Builds Excel worksheets of security quotes through Office interop, in two families. The realtime
 * paths create a new sheet, write codes, optional names and indicator headers, then fill one block
 * of EM_RealtimeQuot formula strings built cell by cell. The Security-list realtime paths also
 * rename bond indicators by report type and run TextToColumns over each filled column. The history
 * paths write headers next to a base cell the caller supplies, and fill cells with values read by
 * reflection from the shared static StockValue list, which must be loaded first. Both families run
 * FormatRange on the content block and use FormatConditionCellStyleRedAndBlue on change columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using System.Reflection;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;
using System.Data;
using LanraVel;
using GalraNix;
using BrisaTia;
using RenreLin.OfficeData;
using GalraNix.XmlConfigData;
using GalraNix.Globals;
using BrisaTia.Entity;
using BrisaTia.Utils;
using GalraNix.Const;
using GaldaLix.ComponentUI.Assist;
using GalraNix.Helper;

namespace RenreLin.Utils
{
    /// <summary>
    /// Declares no instance fields; the only field is the static StockValue list, so every instance
    /// reads the same history data.
    /// </summary>
    public class ExcelStockHelper
    {
        #region 实时行情插入Sheet

        /// <summary>
        /// History source for FillCell: entries are matched by Code, then by the Date of a day in
        /// OneDayDataList. Because the list is public and static, it must be filled before any
        /// InsertToExcelGroupBy method runs. If a code has no entry, its cells get an empty string
        /// rather than the FixValue text.
        /// </summary>
        public static List<HistoryQuoteOneStockKLineData> StockValue = new List<HistoryQuoteOneStockKLineData>();
        ///插入数据列
        public void RealtimeStock_InsertSheet(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode, 
                                              Hashtable secuInfo, string headStyle, bool isDisplayCodeAndName, bool isDiaplayIndexInOneRow)
        {
            // A true flag gives one row per security, as in the Security overload below.
            if (isDiaplayIndexInOneRow)
            {
                // The formulas built for this layout refer to column A at row j+3, so they expect
                // the codes to start at A3.
                InsertSheetDisplayIndexInOneRow(selectedIndexes, selectedStockCode, secuInfo, headStyle, isDisplayCodeAndName);
            }
            else
            {
                // Column layout: indicator names run down column A and codes run across row 2 from
                // B2, one column per code.
                InsertSheetDisplayIndexInOneColumn(selectedIndexes, selectedStockCode, secuInfo, headStyle, isDisplayCodeAndName);
            }
        }

        public void RealtimeStock_InsertSheet(List<KeyValuePair<string, string>> selectedIndexes, 
                                            IList<Security> selectedStockCode, 
                                              string headStyle, bool isDisplayCodeAndName, bool isDiaplayIndexInOneRow,int bondReportType)
        {
            
            // A true flag selects the layout with one row per security and one column per
            // indicator, as in the Hashtable overload above. A false flag selects one column per
            // security.
            if (isDiaplayIndexInOneRow)
            {
                InsertSheetDisplayIndexInOneRow(selectedIndexes, selectedStockCode, headStyle, isDisplayCodeAndName, bondReportType);
            }
            else
            {
                // bondReportType is only read when formulas are built, where it may swap price
                // indicator names for some security type codes.
                InsertSheetDisplayIndexInOneColumn(selectedIndexes, selectedStockCode, headStyle, isDisplayCodeAndName, bondReportType);
            }
        }
        /// <summary>
        /// Creates a new sheet with codes down the left and one header cell per indicator across
        /// row 2. Below the headers it writes a formula block with one row per security. Screen
        /// updating is off from just before the sheet is created until the fill is done.
        /// </summary>
        private void InsertSheetDisplayIndexInOneRow(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode,
                                              Hashtable secuInfo, string headStyle, bool isDisplayCodeAndName)
        {
            Microsoft.Office.Interop.Excel.Application app = ExcelGlobals.CurrentWorkbook.Application;
            // The cost guard multiplies the indicator count by the Hashtable entry count, not by
            // the code list. For example, 50 indicators and 501 entries give 25,050 and prompt the
            // user. Cancel returns before any dialog caption, screen-updating change or sheet is
            // made.
            if (selectedIndexes.Count * secuInfo.Count > 25000)
            {
                bool result = false;
                DialogResult dr;
                dr = MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                    "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    result = true;

                }
                else
                {
                    result = false;
                }
                if (result == false)
                {
                    return;
                }
            }
            DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);
            ExcelGlobals.Application.ScreenUpdating = false;
            // A new sheet is created on every call and activated, so the unqualified app.get_Range
            // addresses below (A2, B2, C2) resolve on it.
            Microsoft.Office.Interop.Excel.Worksheet currSheet = ExcelHelper.CreateNewWorkSheet("实时行情");

            currSheet.Activate();
            // With arguments 1 and 1 the merge covers only A2, which the next step fills with the
            // code header.
            MergeTopCell(1, 1);
            ///调入表头
            
            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            Microsoft.Office.Interop.Excel.Range rowHeadRangeFirst = app.get_Range("A2", Type.Missing);
            rowHeadRangeFirst.Font.Size = 10;
            ExcelHelper.FillRange(rowHeadRangeFirst, new object[,] { { "代码"} });
            Microsoft.Office.Interop.Excel.Range rowSecondHeadRangeSecond;
            if (isDisplayCodeAndName)
            {
                rowSecondHeadRangeSecond = app.get_Range("B2", Type.Missing);
                rowSecondHeadRangeSecond.Font.Size = 10;
                ExcelHelper.FillRange(rowSecondHeadRangeSecond, new object[,] { { "简称" } });
            }
            // The first code cell is two rows below whatever ExcelGlobals.CurrentRange points to
            // at this moment, so the layout depends on that global.
            Microsoft.Office.Interop.Excel.Range rowSecondHeadRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);
            InsertDisplayIndexInOneRowSheetRowHead(rowSecondHeadRange, selectedStockCode, secuInfo, isDisplayCodeAndName);

            //表头样式

            Microsoft.Office.Interop.Excel.Range firstHeadRange;
            Microsoft.Office.Interop.Excel.Range thirdHeadRange;
            Microsoft.Office.Interop.Excel.Range contentRange;
            // When names are shown, column B holds the names and indicator headers start in C2;
            // otherwise they start in B2. thirdHeadRange, one row lower, becomes the top-left cell
            // of the formula block.
            if (isDisplayCodeAndName)
            {
                firstHeadRange = app.get_Range("C2", Type.Missing);
            }
            else
            {
                firstHeadRange = app.get_Range("B2", Type.Missing);
            }
            thirdHeadRange = ExcelHelper.NextCell(firstHeadRange, Direct.Down, 1);

            foreach (KeyValuePair<string, string> index in selectedIndexes)
            {
                // The header text is the display value cut before its first '('. A value without
                // '(' makes IndexOf return -1 and Substring throw, so every selected value must
                // contain one.
                string formatedIndex = index.Value.Substring(0, index.Value.IndexOf("("));
                // Resizing to one cell and merging leaves a single-cell header. The cursor then
                // moves right one column per indicator, so indicator n lands n-1 columns right of
                // the start.
                firstHeadRange = firstHeadRange.get_Resize(1, 1);
                firstHeadRange.Merge(Type.Missing);
                firstHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(firstHeadRange, new object[,] { { formatedIndex } });
                if (formatedIndex.Equals("涨跌") || formatedIndex.Equals("涨跌幅"))
                {
                    // For the two change indicators, the font rules cover one cell per security
                    // below the header; with the header in C2 and 10 codes that is C3:C12.
                    Microsoft.Office.Interop.Excel.Range conditionRange =
                        app.get_Range(
                            ExcelHelper.NextCell(firstHeadRange, Direct.Down, 1),
                            ExcelHelper.NextCell(firstHeadRange, Direct.Down, selectedStockCode.Count)) as Microsoft.Office.Interop.Excel.Range;
                    if (conditionRange != null)
                    {
                        FormatConditionCellStyleRedAndBlue(conditionRange);
                    }

                }
                firstHeadRange = ExcelHelper.NextCell(firstHeadRange, Direct.Right, 1);
            }

            // 插入内容
            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);

            {
                contentRange = thirdHeadRange;
                
                // The formula grid has one row per security and one column per indicator, in the
                // same order as the headers.
                string[,] content = GetDisplayIndexInOneRowFunctionString(selectedIndexes, selectedStockCode, secuInfo);
                // The target is stretched from the start cell by rows-1 down and columns-1 right.
                // Starting at C3 with 4 securities and 3 indicators it becomes C3:E6, the exact
                // shape of the array.
                contentRange =
                    app.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                    Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                // The two-argument FormatRange applies the four-decimal numeric format before the
                // formulas are written.
                contentRange = FormatRange(contentRange, false, false);
                ExcelHelper.FillRange(contentRange, content, null, false, true);
                
                // Screen updating returns and the loading dialog closes only after the fill; the
                // status bar is cleared last.
                ExcelGlobals.Application.ScreenUpdating = true;
                DialogShow.Instance.Close();
                ExcelHelper.UpdateStatusBar(string.Empty);
            }

           
        }

        ///<summary> 
        ///插入数据列
        private void InsertSheetDisplayIndexInOneColumn(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode,
                                              Hashtable secuInfo, string headStyle, bool isDisplayCodeAndName)
        {
            Microsoft.Office.Interop.Excel.Application app = ExcelGlobals.CurrentWorkbook.Application;
            // Same confirmation rule as the row layout: indicators times Hashtable entries above
            // 25,000 asks first, and cancel returns before anything is changed.
            if (selectedIndexes.Count * secuInfo.Count > 25000)
            {
                bool result = false;
                DialogResult dr;
                dr = MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                    "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    result = true;

                }
                else
                {
                    result = false;
                }
                if (result == false)
                {
                    return;
                }
            }
            DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);
            ExcelGlobals.Application.ScreenUpdating = false;
            Microsoft.Office.Interop.Excel.Worksheet currSheet = ExcelHelper.CreateNewWorkSheet("实时行情");

            currSheet.Activate();
            MergeTopCell(1, 1);

            ///调入表头

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            Microsoft.Office.Interop.Excel.Range rowHeadRange;
            Microsoft.Office.Interop.Excel.Range rowFirstHeadRange = app.get_Range("A2", Type.Missing);
            rowFirstHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(rowFirstHeadRange, new object[,] { { "代码" } });
            if (isDisplayCodeAndName)
            {
                Microsoft.Office.Interop.Excel.Range rowSecondHeadRange = app.get_Range("A3", Type.Missing);
                rowSecondHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(rowSecondHeadRange, new object[,] { { "简称" } });
                // With names shown, codes occupy row 2 and names row 3, so indicator names begin
                // three rows below ExcelGlobals.CurrentRange; without names they begin two rows
                // below.
                rowHeadRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 3);
            }
            else
            {
                rowHeadRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);
            }
            // Writes the indicator names down column A and puts the change-color rules on the
            // security cells of those rows.
            InsertDisplayIndexInOneColumnSheetRowHead(rowHeadRange, selectedIndexes, selectedStockCode.Count, app);


            //插入数据区域的表头，证券代码

            Microsoft.Office.Interop.Excel.Range stockCodeFull1;
            Microsoft.Office.Interop.Excel.Range stockCodeFull2;
            // The codes become a single-row array in list order, so column B holds the first
            // security, C the second and so on.
            string[,] stockCodeFull1Value = new string[1, selectedStockCode.Count];
            int i = 0;
            foreach (string stockiCode in selectedStockCode)
            {
                stockCodeFull1Value[0, i++] = stockiCode;
            }
            if (isDisplayCodeAndName)
            {
                stockCodeFull1 = app.get_Range("B2", Type.Missing);
                stockCodeFull2 = app.get_Range("B3", Type.Missing);

                stockCodeFull1 =
                app.get_Range(stockCodeFull1, ExcelHelper.NextCell(stockCodeFull1, Direct.Right, selectedStockCode.Count - 1));
                stockCodeFull1.Font.Size = 10;

                ExcelHelper.FillRange(stockCodeFull1, stockCodeFull1Value);

                string[,] stockCodeFull2Value = new string[1, selectedStockCode.Count];
                i = 0;
                foreach (string stockiCode in selectedStockCode)
                {
                    // Names are looked up in secuInfo by code, and ToString is called on the
                    // result, so every listed code needs a non-null Hashtable entry.
                    stockCodeFull2Value[0, i++] = secuInfo[stockiCode].ToString();
                }
                stockCodeFull2 =
                app.get_Range(stockCodeFull2, ExcelHelper.NextCell(stockCodeFull2, Direct.Right, selectedStockCode.Count - 1));
                stockCodeFull2.Font.Size = 10;

                ExcelHelper.FillRange(stockCodeFull2, stockCodeFull2Value);
            }
            else
            {
                stockCodeFull1 = app.get_Range("B2", Type.Missing);

                stockCodeFull1 =
                    app.get_Range(stockCodeFull1, ExcelHelper.NextCell(stockCodeFull1, Direct.Right, selectedStockCode.Count - 1));
                stockCodeFull1.Font.Size = 10;

                ExcelHelper.FillRange(stockCodeFull1, stockCodeFull1Value);
            }

            //表头样式

            
            Microsoft.Office.Interop.Excel.Range thirdHeadRange;
            Microsoft.Office.Interop.Excel.Range contentRange;

            // The formula block starts in column B just under the header rows: B4 when a name row
            // exists, B3 otherwise.
            if (isDisplayCodeAndName)
            {
                thirdHeadRange = app.get_Range("B4", Type.Missing);
            }
            else
            {
                thirdHeadRange = app.get_Range("B3", Type.Missing);
            }
            // 插入内容
            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);

            {
                contentRange = thirdHeadRange;
               
                // This grid is transposed relative to the row layout: rows are indicators, columns
                // are securities, and each formula names its code as a quoted literal.
                string[,] content = GetDisplayIndexInOneColumnFunctionString(selectedIndexes, selectedStockCode, secuInfo);
                contentRange =
                    app.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                    Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                contentRange = FormatRange(contentRange, false, false);
                ExcelHelper.FillRange(contentRange, content, null, false, true);

                
                ExcelGlobals.Application.ScreenUpdating = true;
                DialogShow.Instance.Close();
                ExcelHelper.UpdateStatusBar(string.Empty);
            }

        }

        /// <summary>
        /// Security-list version of the row layout. Beyond the Hashtable version it times itself
        /// and turns AutoComplete off while writing. It maps bond indicators through
        /// bondReportType, writes with FillRangeEx and then splits each indicator column with
        /// TextToColumns. Screen updating and AutoComplete are switched back on at the end of the
        /// content block.
        /// </summary>
        private void InsertSheetDisplayIndexInOneRow(List<KeyValuePair<string, string>> selectedIndexes, IList<Security> selectedStockCode,
                                               string headStyle, bool isDisplayCodeAndName, int bondReportType)
        {
            // The stopwatch first measures the headers plus the fill, then is reset to measure the
            // column splitting. Both figures go to LogHelper.InfoDebug in milliseconds.
            System.Diagnostics.Stopwatch sp = new Stopwatch();
            sp.Start();
            Microsoft.Office.Interop.Excel.Application app = ExcelGlobals.CurrentWorkbook.Application;
            // This overload's guard uses the Security list count; for example, 100 indicators and
            // 251 securities give 25,100 and prompt the user.
            if (selectedIndexes.Count * selectedStockCode.Count > 25000)
            {
                bool result = false;
                DialogResult dr;
                dr = MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                        "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    result = true;

                }
                else
                {
                    result = false;
                }
                if (result == false)
                {
                    return;
                }
            }
            DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);
            GalraNix.Globals.ExcelGlobal.Application.ScreenUpdating = false;
            // AutoComplete is turned off together with screen updating for the whole write.
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = false;
            Microsoft.Office.Interop.Excel.Worksheet currSheet = ExcelHelper.CreateNewWorkSheet("实时行情");

            currSheet.Activate();

            //合并行
            MergeTopCell(1, 1);
            ///调入表头

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            Microsoft.Office.Interop.Excel.Range rowHeadRange;
            Microsoft.Office.Interop.Excel.Range rowFirstHeadRange = app.get_Range("A2", Type.Missing);
            rowFirstHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(rowFirstHeadRange, new object[,] { { "代码" } });
            if (isDisplayCodeAndName)
            {
                Microsoft.Office.Interop.Excel.Range rowSecondHeadRange = app.get_Range("B2", Type.Missing);
                rowSecondHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(rowSecondHeadRange, new object[,] { { "简称" } });
            }
            // Unlike the Hashtable row layout, the start cell is always two rows below
            // ExcelGlobals.CurrentRange, because names go in the next column rather than in a
            // separate row.
            rowHeadRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);
            // This overload also sets a foot cell under the code column through
            // ExcelHelper.SetRangeFoot.
            InsertDisplayIndexInOneRowSheetRowHead(rowHeadRange, selectedStockCode, isDisplayCodeAndName);
            //表头样式

            
            Microsoft.Office.Interop.Excel.Range firstHeadRange = null;
            if (isDisplayCodeAndName)
            {
                firstHeadRange = app.get_Range("C2", Type.Missing);
            }
            else
            {
                firstHeadRange = app.get_Range("B2", Type.Missing);
            }
            // Top-left cell of the content block, one row below the first indicator header.
            Microsoft.Office.Interop.Excel.Range thridHeadRange = ExcelHelper.NextCell(firstHeadRange, Direct.Down, 1);
            


            foreach (KeyValuePair<string, string> index in selectedIndexes)
            {
                string formatedIndex = index.Value.Substring(0, index.Value.IndexOf("("));
                firstHeadRange = firstHeadRange.get_Resize(1, 1);
                firstHeadRange.Merge(Type.Missing);
                firstHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(firstHeadRange, new object[,] { { formatedIndex } });
                if (formatedIndex.Equals("涨跌") ||
                    formatedIndex.Equals("涨跌幅"))
                {
                    Microsoft.Office.Interop.Excel.Range conditionRange =
                        app.get_Range(
                            ExcelHelper.NextCell(firstHeadRange, Direct.Down, 1),
                            ExcelHelper.NextCell(firstHeadRange, Direct.Down, selectedStockCode.Count)) as Microsoft.Office.Interop.Excel.Range;
                    if (conditionRange != null)
                    {
                        FormatConditionCellStyleRedAndBlue(conditionRange);
                    }

                }
                firstHeadRange = ExcelHelper.NextCell(firstHeadRange, Direct.Right, 1);
            }
            ExcelGlobals.Application.ScreenUpdating = true;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
            ExcelGlobals.Application.ScreenUpdating = false;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = false;
            // 插入内容
            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);
            Microsoft.Office.Interop.Excel.Range contentRange;
            {
                contentRange = thridHeadRange;
                // Each formula row refers to its code cell in column A at row j+3, which matches
                // codes starting at A3.
                string[,] content = GetDisplayIndexInOneRowFunctionString_ReportType(selectedIndexes, selectedStockCode, bondReportType);
                contentRange =
                    app.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                    Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                contentRange = FormatRange(contentRange, false, false);
                // The content is written with FillRangeEx, and the text in each cell is parsed
                // again by the TextToColumns loop that follows.
                ExcelHelper.FillRangeEx(contentRange, content, false);
                DialogShow.Instance.Close();
                ExcelHelper.UpdateStatusBar(string.Empty);
                sp.Stop();
                LogHelper.InfoDebug("填充耗时," + sp.ElapsedMilliseconds);
                sp.Reset();
                sp.Start();
                // Split bounds: rows 3 to stockCount+2 cover every security row. Indicator i sits
                // in column i+1+columnBaseCount, so the first indicator is column 2 (B) without
                // names and column 3 (C) with names.
                int quoteIndexCount = selectedIndexes.Count;
                int stockCount = selectedStockCode.Count;
                int rowBaseIndex = 3;
                int columnBaseCount = isDisplayCodeAndName ? 2 : 1;
                int colEndIndex = stockCount + 2;
                for (int i = 0; i < quoteIndexCount; i++)
                {
                    // Example: with names shown and 4 securities, indicator 0 gives column 3,
                    // GenerateColumnName(3) returns "C", and the range is C3:C6.
                    string columnStr = GenerateColumnName(i + 1 + columnBaseCount);
                    string startAddress = string.Format("{0}{1}", columnStr, rowBaseIndex);
                    string endAddress = string.Format("{0}{1}", columnStr, colEndIndex);
                    // TextToColumns runs delimited with a double-quote qualifier and uses the same
                    // range as its destination, so Excel parses each cell's text again in place.
                    app.get_Range(startAddress, endAddress)
                        .TextToColumns(app.get_Range(startAddress, endAddress), Microsoft.Office.Interop.Excel.XlTextParsingType.xlDelimited,
                        Microsoft.Office.Interop.Excel.XlTextQualifier.xlTextQualifierDoubleQuote, Other: true);

                }
                sp.Stop();
                LogHelper.InfoDebug("分列耗时," + sp.ElapsedMilliseconds);
                // Screen updating and AutoComplete are switched back on only at the end of this
                // path, after the split timing is logged.
                ExcelGlobals.Application.ScreenUpdating = true;
                GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
            }
        }

        /// <summary>
        /// Turns a field name into a QuoteIndexType with Enum.Parse, which is case-sensitive in
        /// this form. Any failure is logged, and the method returns the enum value 0 instead of
        /// throwing.
        /// </summary>
        private static QuoteIndexType GetQuoteIndex(string quoteIndex)
        {
            QuoteIndexType result = 0;
            try
            {
                result = (QuoteIndexType)Enum.Parse(typeof(QuoteIndexType),quoteIndex);
            }
            catch(Exception ex)
            {
                LogHelper.Error("实时行情转换客户端字段名出错:", ex);
                
            }
            return result;
        }
        ///<summary> 
        ///插入数据列
        private void InsertSheetDisplayIndexInOneColumn(List<KeyValuePair<string, string>> selectedIndexes, IList<Security> selectedStockCode,
                                              string headStyle, bool isDisplayCodeAndName, int bondReportType)
        {
            // Security-list version of the column layout. Like the row version it writes through
            // FillRangeEx and splits afterwards, here with one split per security column.
            Microsoft.Office.Interop.Excel.Application app = ExcelGlobals.CurrentWorkbook.Application;
            if (selectedIndexes.Count * selectedStockCode.Count > 25000)
            {
                bool result = false;
                DialogResult dr;
                dr = MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                        "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    result = true;

                }
                else
                {
                    result = false;
                }
                if (result == false)
                {
                    return;
                }
            }
            DialogShow.Instance.SetCaption(Messages.StepLoadingTopicData);
            ExcelGlobals.Application.ScreenUpdating = false;
            Microsoft.Office.Interop.Excel.Worksheet currSheet = ExcelHelper.CreateNewWorkSheet("实时行情");

            currSheet.Activate();
            //合并行
            MergeTopCell(1, 1);
            ///调入表头

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            Microsoft.Office.Interop.Excel.Range rowHeadRange;
            Microsoft.Office.Interop.Excel.Range rowFirstHeadRange = app.get_Range("A2", Type.Missing);
            rowFirstHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(rowFirstHeadRange, new object[,] { { "代码" } });
            if (isDisplayCodeAndName)
            {
                Microsoft.Office.Interop.Excel.Range rowSecondHeadRange = app.get_Range("A3", Type.Missing);
                rowSecondHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(rowSecondHeadRange, new object[,] { { "简称" } });
                rowHeadRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 3);
            }
            else
            {
                rowHeadRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);
            }
            // Indicator names go down column A, starting on the row below the code row and the
            // optional name row.
            InsertDisplayIndexInOneColumnSheetRowHead(rowHeadRange, selectedIndexes, selectedStockCode.Count, app);


            //插入数据区域的表头，证券代码

            Microsoft.Office.Interop.Excel.Range stockCodeFull1;
            Microsoft.Office.Interop.Excel.Range stockCodeFull2;
            string[,] stockCodeFull1Value = new string[1, selectedStockCode.Count];
            int i = 0;
            foreach (Security stockiCode in selectedStockCode)
            {
                // Row 2 gets each security's EmCode, and the formulas below point back at these
                // cells by column.
                stockCodeFull1Value[0, i++] = stockiCode.EmCode;
            }
            if (isDisplayCodeAndName)
            {
                stockCodeFull1 = app.get_Range("B2", Type.Missing);
                stockCodeFull2 = app.get_Range("B3", Type.Missing);

                stockCodeFull1 =
                    app.get_Range(stockCodeFull1, ExcelHelper.NextCell(stockCodeFull1, Direct.Right, selectedStockCode.Count - 1));
                stockCodeFull1.Font.Size = 10;

                ExcelHelper.FillRange(stockCodeFull1, stockCodeFull1Value);

                string[,] stockCodeFull2Value = new string[1, selectedStockCode.Count];
                i = 0;
                foreach (Security stockiCode in selectedStockCode)
                {
                    // When names are shown, row 3 gets each security's Chinese property.
                    stockCodeFull2Value[0, i++] = stockiCode.Chinese ;
                }
                stockCodeFull2 =
                    app.get_Range(stockCodeFull2, ExcelHelper.NextCell(stockCodeFull2, Direct.Right, selectedStockCode.Count - 1));
                stockCodeFull2.Font.Size = 10;

                ExcelHelper.FillRange(stockCodeFull2, stockCodeFull2Value);
            }
            else
            {
                stockCodeFull1 = app.get_Range("B2", Type.Missing);

                stockCodeFull1 =
                    app.get_Range(stockCodeFull1, ExcelHelper.NextCell(stockCodeFull1, Direct.Right, selectedStockCode.Count - 1));
                stockCodeFull1.Font.Size = 10;

                ExcelHelper.FillRange(stockCodeFull1, stockCodeFull1Value);
            }

            //表头样式


            Microsoft.Office.Interop.Excel.Range thirdHeadRange;
            Microsoft.Office.Interop.Excel.Range contentRange;

            ExcelGlobals.Application.ScreenUpdating = true;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
            ExcelGlobals.Application.ScreenUpdating = false;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = false;
            // The formula block starts at B4 when there is a name row, and at B3 otherwise.
            if (isDisplayCodeAndName)
            {
                thirdHeadRange = app.get_Range("B4", Type.Missing);
            }
            else
            {
                thirdHeadRange = app.get_Range("B3", Type.Missing);
            }
            // 插入内容
            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);
            {
                contentRange = thirdHeadRange;

                // Rows are indicators and columns are securities. Each formula points at row 2 of
                // its own column instead of quoting the code.
                string[,] content = GetDisplayIndexInOneColumnFunctionString(selectedIndexes, selectedStockCode, bondReportType);
                contentRange =
                    app.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                    Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                contentRange = FormatRange(contentRange, false, false);

                ExcelHelper.FillRangeEx(contentRange, content, false);

                DialogShow.Instance.Close();
                ExcelHelper.UpdateStatusBar(string.Empty);
                //分列
                int quoteIndexCount = selectedIndexes.Count;
                int stockCount = selectedStockCode.Count;
                // Split bounds: columns run from 2 (B) to stockCount+1, and rows run from
                // 2+columnBaseCount to quoteIndexCount+1+columnBaseCount. With names and 3
                // indicators that is rows 4 to 6, the same rows the block fills.
                int columnBaseCount = isDisplayCodeAndName ? 2 : 1;
                int rowStartIndex = 2 + columnBaseCount;
                int rowEndIndex = quoteIndexCount + 1 + columnBaseCount;
                for (int columnIndex = 0; columnIndex < stockCount; columnIndex++)
                {
                    // Security columnIndex lives in column columnIndex+2, so the first security is
                    // in B and the 26th (index 25, column 27) is in "AA".
                    string columnStr = GenerateColumnName(columnIndex + 2);
                    string startAddress = string.Format("{0}{1}", columnStr, rowStartIndex);
                    string endAddress = string.Format("{0}{1}", columnStr, rowEndIndex);
                    app.get_Range(startAddress, endAddress)
                        .TextToColumns(app.get_Range(startAddress, endAddress), Microsoft.Office.Interop.Excel.XlTextParsingType.xlDelimited,
                        Microsoft.Office.Interop.Excel.XlTextQualifier.xlTextQualifierDoubleQuote, Other: true);

                }
                ExcelGlobals.Application.ScreenUpdating = true;
                GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
            }
        }

        /// <summary>
        /// 根据列号产生"A"到"ZZZ"的列名称格式字符串。
        /// </summary>
        /// <param name="num">列号</param>
        /// <returns>以字母为组合的列名称字符串</returns>
        private static string GenerateColumnName(int num)
        {
            // Converts a 1-based column number to letters by repeated base-26 division, where a
            // remainder of 0 means 'Z' and borrows one from the quotient. Letter codes are
            // collected least significant first, as decimal strings of ASCII values, and reversed
            // when joined.
            List<string> asciis = new List<string>();
            int temp = 0;
            int shang = 0;
            int yushu = 0;

            temp = num;
            shang = temp / 26;
            yushu = temp % 26;
            #region 列号大于A-Z的26个字母时，循环求余数
            // Trace for 52: quotient 2, remainder 0, so 'Z' is added and the quotient drops to 1.
            // The next pass gives quotient 0 and remainder 1, and the top digit adds 'A', giving
            // "AZ". For 27 the loop adds 'A' and the top digit adds 'A', giving "AA".
            while (shang > 0)
            {
                if (yushu > 0)
                {
                    asciis.Add((yushu - 1 + 65).ToString());
                }
                else
                {
                    // 90 is the ASCII code of 'Z'. The borrow makes 26 come out as "Z" rather than
                    // a leading "A" followed by a zero digit.
                    asciis.Add(90.ToString());
                    shang--;
                }
                temp = shang;
                shang = temp / 26;
                yushu = temp % 26;
            }
            #endregion
            #region 最高位
            // A zero remainder here means there is no further digit; 26 ends with both quotient
            // and remainder at 0 after its 'Z'. A num of 0 or below never adds a letter, so it
            // returns an empty string.
            if (yushu > 0)
            {
                asciis.Add((yushu - 1 + 65).ToString());
            }
            #endregion
            string result = string.Empty;
            foreach (string ascii in asciis)
            {
                // Each stored code is parsed back to an int, cast to char and prepended, so the
                // most significant letter, added last, ends up first.
                result = ((char)int.Parse(ascii)).ToString() + result;
            }
            return result;
        }
        ///<summary>
        ///表头插入，用于这样的表结构
        private void InsertDisplayIndexInOneRowSheetRowHead(Microsoft.Office.Interop.Excel.Range rowHeadRange, IList<string> selectedStockCode, Hashtable secuInfo, bool isDisplayCodeAndName)
        {
            // The name column is the cell right of the first code cell, captured before
            // rowHeadRange is widened.
            Microsoft.Office.Interop.Excel.Range rowSecondHeadRange = ExcelHelper.NextCell(rowHeadRange, Direct.Right, 1);
            // Codes are written as an n-by-1 array in list order, one per row.
            string[,] codeRet = new string[selectedStockCode.Count, 1];
            int i = 0;
            foreach (string code in selectedStockCode)
            {
                codeRet[i++, 0] = code;
            }

            rowHeadRange =
               rowHeadRange.Application.get_Range(rowHeadRange, ExcelHelper.NextCell(rowHeadRange, Direct.Down, selectedStockCode.Count - 1));
            rowHeadRange.Font.Size = 10;

            ExcelHelper.FillRange(rowHeadRange, codeRet);

            {
                if (isDisplayCodeAndName)
                {
                    string[,] secuName = new string[selectedStockCode.Count, 1];

                    i = 0;
                    foreach (string code in selectedStockCode)
                    {
                        // Names come from secuInfo keyed by code, so each listed code needs a
                        // non-null entry there.
                        secuName[i++, 0] = secuInfo[code].ToString();
                    }
                    rowSecondHeadRange =
                            rowSecondHeadRange.Application.get_Range(rowSecondHeadRange,
                            ExcelHelper.NextCell(rowSecondHeadRange, Direct.Down, selectedStockCode.Count - 1));
                    // Name cells get FormatRange's numeric format and size 9, while the code cells
                    // keep the size 10 set above.
                    rowSecondHeadRange = FormatRange(rowSecondHeadRange, false, false);
                    ExcelHelper.FillRange(rowSecondHeadRange, secuName);
                }
            }
        }
        ///<summary>
        ///表头插入，用于这样的表结构
        private void InsertDisplayIndexInOneRowSheetRowHead(Microsoft.Office.Interop.Excel.Range rowHeadRange, IList<Security> selectedStockCode, bool isDisplayCodeAndName)
        {
            // Same job as the Hashtable head writer, but codes and names come from each Security's
            // EmCode and Chinese, and it also places a foot cell.
            Microsoft.Office.Interop.Excel.Range rowSecondHeadRange = ExcelHelper.NextCell(rowHeadRange, Direct.Right, 1);
            string[,] codeRet = new string[selectedStockCode.Count, 1];
            int i = 0;
            foreach (Security security in selectedStockCode)
            {
                codeRet[i++, 0] = security.EmCode;
            }

            rowHeadRange =
               rowHeadRange.Application.get_Range(rowHeadRange, ExcelHelper.NextCell(rowHeadRange, Direct.Down, selectedStockCode.Count - 1));
            rowHeadRange.Font.Size = 10;

            ExcelHelper.FillRange(rowHeadRange, codeRet);
            // The foot address is built from the code count plus two and resolved through
            // rowHeadRange.get_Range; with 10 securities the address passed is "A12".
            int startIndex = codeRet.GetLength(0);
            {
                int endIndex = startIndex + 2;
                Microsoft.Office.Interop.Excel.Range rangeFoot = rowHeadRange.get_Range("A" + endIndex, "A" + endIndex);
                ExcelHelper.SetRangeFoot(rangeFoot);
                if (isDisplayCodeAndName)
                {
                    string[,] secuName = new string[selectedStockCode.Count, 1];

                    i = 0;
                    foreach (Security security in selectedStockCode)
                    {
                        secuName[i++, 0] = security.Chinese;
                    }
                    rowSecondHeadRange =
                            rowSecondHeadRange.Application.get_Range(rowSecondHeadRange,
                            ExcelHelper.NextCell(rowSecondHeadRange, Direct.Down, selectedStockCode.Count - 1));
                    rowSecondHeadRange = FormatRange(rowSecondHeadRange, false, false);
                    ExcelHelper.FillRange(rowSecondHeadRange, secuName);
                }
            }
        }

        /// <summary>
        /// Writes all indicator names as one n-by-1 block starting at rowHeadRange. Meanwhile a
        /// cursor walks down one row per indicator to attach the change-color rules to that row's
        /// security cells.
        /// </summary>
        private void InsertDisplayIndexInOneColumnSheetRowHead(Microsoft.Office.Interop.Excel.Range rowHeadRange, List<KeyValuePair<string, string>> selectedIndexes,
            int stockCount,
            Microsoft.Office.Interop.Excel.Application application)
        {
            Microsoft.Office.Interop.Excel.Range totalRange = rowHeadRange;

            string[,] indexNames = new string[selectedIndexes.Count, 1];
            int j = 0;
            foreach (KeyValuePair<string, string> index in selectedIndexes)
            {
                // Same '(' requirement as the header loops: the name is the part of the display
                // value before it.
                string indexName = index.Value.Substring(0, index.Value.IndexOf("("));
                indexNames[j++, 0] = indexName;
                if (indexName.Equals("涨跌") || indexName.Equals("涨跌幅"))
                {
                    // For a change indicator the rule spans the stockCount cells right of the
                    // name; with the name in A5 and 3 securities that is B5:D5.
                    Microsoft.Office.Interop.Excel.Range conditionRange =
                          application.get_Range(
                          ExcelHelper.NextCell(rowHeadRange, Direct.Right, 1),
                          ExcelHelper.NextCell(rowHeadRange, Direct.Right, stockCount)) as Microsoft.Office.Interop.Excel.Range;
                    FormatConditionCellStyleRedAndBlue(conditionRange);

                }

                // The cursor moves for every indicator, not only change indicators, so each rule
                // lands on its own indicator's row.
                rowHeadRange = ExcelHelper.NextCell(rowHeadRange, Direct.Down, 1);
            }
            // The fill range is rebuilt from the start cell kept in totalRange, not from the moved
            // cursor.
            totalRange =
               totalRange.Application.get_Range(totalRange, ExcelHelper.NextCell(totalRange, Direct.Down, selectedIndexes.Count - 1));
            totalRange = FormatRange(totalRange, false, false);
            ExcelHelper.FillRange(totalRange, indexNames);

            int startIndex = indexNames.GetLength(0);
            {
                int endIndex = startIndex + 2;
                // As in the row head writer, the foot address is the indicator count plus two,
                // resolved through totalRange.
                Microsoft.Office.Interop.Excel.Range rangeFoot = totalRange.get_Range("A" + endIndex, "A" + endIndex);
                ExcelHelper.SetRangeFoot(rangeFoot);
            }
        }
        #endregion
        #region 组合插入相关

        #region 公式生成函数
        /// <summary>
        /// Builds row-layout formulas from a code list, where row j refers to column A of sheet row
        /// j+3. The array has secuInfo.Count rows while the loop runs over the code list, so the
        /// two are expected to be the same size.
        /// </summary>
        private string[,] GetDisplayIndexInOneRowFunctionString(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode,
                                               Hashtable secuInfo)
        {
            string[,] functionString = new string[secuInfo.Count, selectedIndexes.Count];
            for (int j = 0; j < selectedStockCode.Count; j++)
            {
                int k = 0;
                foreach (KeyValuePair<string, string> index in selectedIndexes)
                {
                    // Only display values longer than one character get a formula. Shorter ones
                    // get the text FixValue returns for an empty string, which still fills the
                    // cell, so columns stay aligned.
                    if (index.Value.Length > 1)
                    {
                        // Example: j = 0 with key "Now" gives =EM_RealtimeQuot(A3,"Now").
                        functionString[j, k] = string.Format("=EM_RealtimeQuot(A{0},{1})", j + 3, "\"" + index.Key + "\"");
                    }
                    else
                    {
                        functionString[j, k] = GalraNix.XmlConfigData.ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                    k++;
                }
            }
            return functionString;
        }
        /// <summary>
        /// Public Security-list counterpart of the row formula builder. Placement is identical, but
        /// each key first goes through GetIndexFromCodeTypeAndReportType for that row's security.
        /// </summary>
        public string[,] GetDisplayIndexInOneRowFunctionString_ReportType(List<KeyValuePair<string, string>> selectedIndexes, IList<Security> selectedStockCode,
                                               int bondReportType)
        {
            string[,] functionString = new string[selectedStockCode.Count, selectedIndexes.Count];
            for (int j = 0; j < selectedStockCode.Count; j++)
            {
                int k = 0;
                string converedIndexName;
                foreach (KeyValuePair<string, string> index in selectedIndexes)
                {
                    if (index.Value.Length > 1)
                    {
                        
                        converedIndexName = GetIndexFromCodeTypeAndReportType(selectedStockCode[j], index.Key, bondReportType);
                        // For a security with type code "8", key "Now" and report type 1, row 0
                        // becomes =EM_RealtimeQuot(A3,"BondNetNow").
                        functionString[j, k] = string.Format("=EM_RealtimeQuot(A{0},{1})", j + 3, "\"" + converedIndexName + "\"");
                    }
                    else
                    {
                        functionString[j, k] = GalraNix.XmlConfigData.ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                    k++;
                }
            }
            return functionString;
        }

        /// <summary>
        /// Returns indexName unchanged unless the security's StrTypeCode is "8", "9" or "10" and
        /// the name is PreClose, Open, Now, High or Low. In that case bondReportType 1, 2 or 3
        /// picks the replacement name, and any other report type keeps the original. StrTypeCode
        /// must be non-null because Equals is called on it.
        /// </summary>
        private string GetIndexFromCodeTypeAndReportType(Security security,string indexName,int bondReportType)
        {
            string result = indexName;
            if (security.StrTypeCode.Equals("8") || security.StrTypeCode.Equals("9") || security.StrTypeCode.Equals("10"))
            {
                if (indexName.Equals("PreClose"))
                {
                    switch (bondReportType)
                    {
                        case 1:
                            result = "BondLcclose";
                            break;
                        case 2:
                            result = "BondLfclose";
                            break;
                        case 3:
                            result = "BondDecLcytm";
                            break;
                    }
                }
                else if (indexName.Equals("Open"))
                {
                    switch (bondReportType)
                    {
                        case 1:
                            result = "BondNetOpen";
                            break;
                        case 2:
                            result = "BondFullOpen";
                            break;
                        case 3:
                            result = "BondYTMOpen";
                            break;
                    }
                }
                else if (indexName.Equals("Now"))
                {
                    switch (bondReportType)
                    {
                        case 1:
                            result = "BondNetNow";
                            break;
                        case 2:
                            result = "BondFullNow";
                            break;
                        case 3:
                            result = "BondNowYTM";
                            break;
                    }
                }
                else if (indexName.Equals("High"))
                {
                    switch (bondReportType)
                    {
                        case 1:
                            result = "BondNetHigh";
                            break;
                        case 2:
                            result = "BondFullHigh";
                            break;
                        case 3:
                            result = "BondYTMHigh";
                            break;
                    }
                }
                else if (indexName.Equals("Low"))
                {
                    switch (bondReportType)
                    {
                        case 1:
                            result = "BondNetLow";
                            break;
                        case 2:
                            result = "BondFullLow";
                            break;
                        case 3:
                            result = "BondYTMLow";
                            break;
                    }
                }

            }
            return result;
        }

        

        /// <summary>
        /// Hashtable column-layout builder: the grid is indicators by securities, and each formula
        /// quotes the code string itself rather than pointing at a cell.
        /// </summary>
        private string[,] GetDisplayIndexInOneColumnFunctionString(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode,
                                               Hashtable secuInfo)
        {
            string[,] functionString = new string[selectedIndexes.Count, selectedStockCode.Count];
            for (int j = 0; j < selectedStockCode.Count; j++)
            {
                int k = 0;
                foreach (KeyValuePair<string, string> index in selectedIndexes)
                {
                    if (index.Value.Length > 1)
                    {
                        functionString[k, j] = string.Format("=EM_RealtimeQuot({0},{1})", "\"" + selectedStockCode[j] + "\"", "\"" + index.Key + "\"");
                    }
                    else
                    {
                        functionString[k, j] = GalraNix.XmlConfigData.ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                    k++;
                }
            }
            return functionString;
        }


        /// <summary>
        /// Security-list column builder. It loops indicator first, and each formula points at row 2
        /// of its security's column, where the codes were written.
        /// </summary>
        private string[,] GetDisplayIndexInOneColumnFunctionString(List<KeyValuePair<string, string>> selectedIndexes, IList<Security> selectedStockCode,
                                               int bondReportType)
        {
            string[,] functionString = new string[selectedIndexes.Count, selectedStockCode.Count];
            int k = 0;
            // commonCal.GetColumnName receives j+2, the same column number GenerateColumnName gets
            // for security j during the split.
            GalraNix.Helper.CommonCalculation commonCal = new CommonCalculation("ExcelStockHelper");
            string converedIndexName;
            foreach (KeyValuePair<string, string> index in selectedIndexes)
            {
                for (int j = 0; j < selectedStockCode.Count; j++)
                {
                    if (index.Value.Length > 1)
                    {
                        converedIndexName = GetIndexFromCodeTypeAndReportType(selectedStockCode[j], index.Key, bondReportType);
                        functionString[k, j] = string.Format("=EM_RealtimeQuot({0}2,{1})", commonCal.GetColumnName(j + 2), "\"" + converedIndexName + "\"");
                    }
                    else
                    {
                        functionString[k, j] = GalraNix.XmlConfigData.ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                }
                k++;
            }
            return functionString;
        }
        #endregion


        #endregion

        #region 合并单元格
        ///<summary> 
        ///合并表头单元格
        void MergeTopCell(int rowNum, int colNum)
        {
            // The merge is always anchored at A2 on the active sheet, whatever size is passed in.
            Microsoft.Office.Interop.Excel.Range cell = ExcelGlobals.CurrentWorkbook.Application.get_Range("A2", Type.Missing);
            cell = (Microsoft.Office.Interop.Excel.Range)cell.get_Resize(rowNum, colNum);
            cell.Merge(Type.Missing);
            return;
        }
        #endregion

        #region 数据插入相关

        #region 核心函数
        #region 按标的和时间分组，标的重复，时间重复
        ///<summary> 
        ///插入数据列
        /// stock 当前选择的每一个证券代码
        /// index 当前选择的指标
        /// allTime 当前选择的时间
        public void InsertToExcelGroupByIndexAndIndexInOneCol(List<int> allTime, List<string> index,
           Range baseRange, Dictionary<string, string> stocks, bool isDisplayCodeAndName, string fuquan, bool isShowFuquanMethod)
        {
            // Index-major column layout: one header row with dates across, then one row per
            // indicator-and-security pair, grouped by indicator. Headers start one row below
            // baseRange and data two rows below it, to the right of the label columns.
            int stockCount = stocks.Count;

           // 表头开始点
            Range baseFirstHeadRange = ExcelHelper.NextCell(baseRange, Direct.Down, 1);
            Range baseSecondHeadRange = ExcelHelper.NextCell(baseRange, Direct.Down, 2);
            // Data starts two rows below the anchor and 2 columns right, or 3 with names, which is
            // the column of the first date header.
            Range baseContentRange = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange,
                       Direct.Down, 2), Direct.Right, isDisplayCodeAndName ? 3 : 2);

           ///调入表头

            baseFirstHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(baseFirstHeadRange, new object[,] { { "证券代码" } }, true);
            baseFirstHeadRange = ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, 1);
            if (isDisplayCodeAndName)
            {
                baseFirstHeadRange.Font.Size = 10;
                // With names shown, the header above the name column is an empty string.
                ExcelHelper.FillRange(baseFirstHeadRange, new object[,] { { "" } }, true);
                baseFirstHeadRange = ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, 1);
            }
            baseFirstHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(baseFirstHeadRange, new object[,] { { "日期" } }, true);
            baseFirstHeadRange = ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, 1);

            string[,] timeRet = new string[1, allTime.Count];
            int i = 0;
            foreach (int id in allTime)
            {
                // Each date must be an eight-digit yyyymmdd integer; it is cut into year, month
                // and day and joined with dashes. Fewer than eight digits make Substring throw.
                timeRet[0, i++] = id.ToString().Substring(0, 4) + "-" + id.ToString().Substring(4, 2) + "-" + id.ToString().Substring(6, 2);
            }
            // The date header row spans allTime.Count cells and is formatted yyyy-mm-dd at size 9.
            baseFirstHeadRange =
                baseFirstHeadRange.Application.get_Range(baseFirstHeadRange, ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, allTime.Count - 1));
            baseFirstHeadRange.NumberFormat = "yyyy-mm-dd";
            baseFirstHeadRange.Font.Size = 9;
            ExcelHelper.FillRange(baseFirstHeadRange, timeRet, true);





            // Rows are written indicator by indicator, and within each indicator security by
            // security. This is the same order GetGroupByIndexAndIndexInOneColFunctionString uses
            // for row i*stocks.Count+k.
            foreach (string indexName in index)
            {
                if (indexName.Equals("Difference")||
                    indexName.Equals("DifferRange"))
                {
                    // The rule for a change indicator is set before its rows are written and
                    // covers its whole block. It starts three columns right of the current row,
                    // spans allTime.Count columns and runs down stockCount rows.
                    Microsoft.Office.Interop.Excel.Range conditionRange =
                        baseSecondHeadRange.Application.get_Range(
                              ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, 3),
                                    ExcelHelper.NextCell(ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, allTime.Count + 2), Direct.Down, stockCount - 1)) as Microsoft.Office.Interop.Excel.Range;
                    FormatConditionCellStyleRedAndBlue(conditionRange);


                }
                foreach (KeyValuePair<string, string> stock in stocks)
                {

                    #region 插入表头
                    if (isDisplayCodeAndName)
                    {
                        Range cellRange = baseSecondHeadRange.Application.get_Range(baseSecondHeadRange, ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, 3));
                        cellRange.Font.Size = 10;
                        ExcelHelper.FillRange(cellRange, new object[,] { { stock.Key,stock.Value, GetFormatedIndexChineseName(indexName,fuquan,isShowFuquanMethod) } });
                    }
                    else
                    {
                        Range cellRange = baseSecondHeadRange.Application.get_Range(baseSecondHeadRange, ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, 2));
                        cellRange.Font.Size = 10;
                        ExcelHelper.FillRange(cellRange, new object[,] { { stock.Key, GetFormatedIndexChineseName(indexName,fuquan,isShowFuquanMethod) } });
                    }
                    // The cursor moves one row down per pair; once every pair is written it sits
                    // below the last block.
                    baseSecondHeadRange = ExcelHelper.NextCell(baseSecondHeadRange, Direct.Down, 1);
                    #endregion
                }
            }
            #region 填充函数
            {
                Range contentRange = baseContentRange;
                List<string> stockkeys = DataHelper.ConvertDictionaryKeys2List(stocks);
                // Data is built in one pass and filled as one block of (indicators × securities)
                // rows by dates columns; 2 indicators, 3 securities and 5 dates give 6 rows and 5
                // columns.
                string[,] content = GetGroupByIndexAndIndexInOneColFunctionString(stockkeys, index, allTime);
                contentRange =
                    baseContentRange.Application.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                    Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                contentRange = FormatRange(contentRange, false, false);
                ExcelHelper.FillRange(contentRange, content, null, false, true);
            }
            #endregion

        }
        #endregion
        #region 按证券和指标分组
        ///<summary> 
        ///插入数据列
        /// stock 当前选择的每一个证券代码
        /// index 当前选择的指标
        /// allTime 当前选择的时间
        public void InsertToExcelGroupByStockAndIndexInOneCol(List<int> allTime, List<string> index,
           Range baseRange, Dictionary<string, string> stocks, bool isDisplayCodeAndName, string fuquan, bool isShowFuquanMethod)
        {
            // Stock-major variant of the column layout. The header row and anchor offsets are the
            // same, but rows are grouped by security and then by indicator, matching row
            // i*index.Count+k in its builder.
            int stockCount = stocks.Count;

            // 表头开始点
            Range baseFirstHeadRange = ExcelHelper.NextCell(baseRange, Direct.Down, 1);
            Range baseSecondHeadRange = ExcelHelper.NextCell(baseRange, Direct.Down, 2);
            Range baseContentRange = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange,
                       Direct.Down, 2), Direct.Right, isDisplayCodeAndName ? 3 : 2);

            ///调入表头

            baseFirstHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(baseFirstHeadRange, new object[,] { { "证券代码" } }, true);
            baseFirstHeadRange = ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, 1);
            if (isDisplayCodeAndName)
            {
                baseFirstHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(baseFirstHeadRange, new object[,] { { "" } }, true);
                baseFirstHeadRange = ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, 1);
            }
            baseFirstHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(baseFirstHeadRange, new object[,] { { "日期" } }, true);
            baseFirstHeadRange = ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, 1);

            string[,] timeRet = new string[1, allTime.Count];
            int i = 0;
            foreach (int id in allTime)
            {
                timeRet[0, i++] = id.ToString().Substring(0, 4) + "-" + id.ToString().Substring(4, 2) + "-" + id.ToString().Substring(6, 2);
            }
            baseFirstHeadRange =
                baseFirstHeadRange.Application.get_Range(baseFirstHeadRange, ExcelHelper.NextCell(baseFirstHeadRange, Direct.Right, allTime.Count - 1));
            baseFirstHeadRange.NumberFormat = "yyyy-mm-dd";
            baseFirstHeadRange.Font.Size = 9;
            ExcelHelper.FillRange(baseFirstHeadRange, timeRet, true);





            foreach (KeyValuePair<string, string> stock in stocks)
            {

                foreach (string indexName in index)
                {
                    if(isDisplayCodeAndName)
                    {
                        #region 插入表头
                        Range cellRange = baseSecondHeadRange.Application.get_Range(baseSecondHeadRange, ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, 3));
                        cellRange.Font.Size = 10;
                        ExcelHelper.FillRange(cellRange, new object[,] { { stock.Key, stock.Value, GetFormatedIndexChineseName(indexName,fuquan,isShowFuquanMethod) } });
                        // Here the change rule is set per row, right after that row's labels. With
                        // names it starts three columns right and spans allTime.Count cells.
                        if (indexName.Equals("Difference")||
                            indexName.Equals("DifferRange"))
                        {
                            Microsoft.Office.Interop.Excel.Range conditionRange =
                                baseSecondHeadRange.Application.get_Range(
                                      ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, 3),
                                            ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, allTime.Count + 2)) as Microsoft.Office.Interop.Excel.Range;
                            FormatConditionCellStyleRedAndBlue(conditionRange);


                        }
                        #endregion
                    }
                    else
                    {
                        #region 插入表头
                        Range cellRange = baseSecondHeadRange.Application.get_Range(baseSecondHeadRange, ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, 2));
                        cellRange.Font.Size = 10;
                        ExcelHelper.FillRange(cellRange, new object[,] { { stock.Key, GetFormatedIndexChineseName(indexName,fuquan,isShowFuquanMethod) } });
                        if (indexName.Equals("Difference")||
                            indexName.Equals("DifferRange"))
                        {
                            // Without names the rule starts two columns right and spans columns 2
                            // to allTime.Count+1 of the row.
                            Microsoft.Office.Interop.Excel.Range conditionRange =
                                baseSecondHeadRange.Application.get_Range(
                                        ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, 2),
                                            ExcelHelper.NextCell(baseSecondHeadRange, Direct.Right, allTime.Count + 1)) as Microsoft.Office.Interop.Excel.Range;
                            FormatConditionCellStyleRedAndBlue(conditionRange);

                        }
                        #endregion
                    }
                    baseSecondHeadRange = ExcelHelper.NextCell(baseSecondHeadRange, Direct.Down, 1);
                   
                    
                }
            }
            #region 填充函数
            {
                Range contentRange = baseContentRange;
                List<string> stockkeys = DataHelper.ConvertDictionaryKeys2List(stocks);
                string[,] content = GetGroupByStockAndIndexInOneColFunctionString(stockkeys, index, allTime);
                contentRange =
                    baseContentRange.Application.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                    Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                contentRange = FormatRange(contentRange, false, false);
                ExcelHelper.FillRange(contentRange, content, null, false, true);
            }
            #endregion

        }
        #endregion
        #region 按标的指标和时间分组
        ///<summary> 
        ///插入数据列
        /// stock 当前选择的每一个证券代码
        /// index 当前选择的指标
        /// allTime 当前选择的时间
        public void InsertToExcelGroupByIndexAndIndexInOneRow(List<int> allTime, List<string> index,
           Range baseRange, Dictionary<string, string> stocks, bool isDisplayCodeAndName,string fuquan, bool isShowFuquanMethod)
        {
            // Index-major row layout: dates run down a column, and each indicator gets a merged
            // header spanning one column per security, with codes and optional names below it.
            // Indicator blocks sit side by side, stockCount columns apart.
            int stockCount = stocks.Count;
            //表头开始点
            Range baseHeadRange = ExcelHelper.NextCell(baseRange, Direct.Right, 1);
            // The 日期 label sits one row below the anchor, or two with names, so the dates under it
            // start on the same row as the data.
            Range baseTimeRange = ExcelHelper.NextCell(baseRange, Direct.Down, isDisplayCodeAndName ? 2 : 1);
            Range baseStockRange = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange,
                       Direct.Down, isDisplayCodeAndName ? 3 : 2), Direct.Right, 1);

            #region 调入表头
            baseTimeRange.Font.Size = 10;
            ExcelHelper.FillRange(baseTimeRange, new object[,] { { "日期" } }, true);


            string[,] ret = new string[allTime.Count, 1];
            int i = 0;
            foreach (int id in allTime)
            {
                ret[i++, 0] = id.ToString().Substring(0, 4) + "-" + id.ToString().Substring(4, 2) + "-" + id.ToString().Substring(6, 2);
            }
            // Dates fill the cells 1 to allTime.Count below the label; a label in A3 with 5 dates
            // gives A4:A8.
            baseTimeRange = baseTimeRange.Application.get_Range(ExcelHelper.NextCell(baseTimeRange, Direct.Down, 1), ExcelHelper.NextCell(baseTimeRange, Direct.Down, allTime.Count));
            baseTimeRange.NumberFormat = "yyyy-mm-dd";
            baseTimeRange.Font.Size = 9;
            ExcelHelper.FillRange(baseTimeRange, ret, true);



            foreach (string indexName in index)
            {
                //插入合并单元格
                baseHeadRange = baseHeadRange.get_Resize(1, stockCount);
                // The header cell is widened to stockCount columns before merging, so one title
                // spans every security of this indicator.
                baseHeadRange.Merge(Type.Missing);

                baseHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(baseHeadRange, new object[,] { { GetFormatedIndexChineseName(indexName,fuquan,isShowFuquanMethod) } });

                if (indexName.Equals("Difference") ||
                    indexName.Equals("DifferRange"))
                {
                    // The change rule starts three rows below the header, which is the first data
                    // row when a name row is present. It spans allTime.Count rows by stockCount
                    // columns.
                    Microsoft.Office.Interop.Excel.Range conditionRange =
                        baseHeadRange.Application.get_Range(
                        ExcelHelper.NextCell(baseHeadRange, Direct.Down, 3),
                        ExcelHelper.NextCell(ExcelHelper.NextCell(baseHeadRange, Direct.Down, allTime.Count + 2), Direct.Right, stockCount - 1)) as Microsoft.Office.Interop.Excel.Range;

                    FormatConditionCellStyleRedAndBlue(conditionRange);


                }


                // Codes go one row under the header, left to right, and each name goes one row
                // under its code.
                Range stockRange = ExcelHelper.NextCell(baseHeadRange, Direct.Down, 1);
                foreach (KeyValuePair<string, string> stock in stocks)
                {


                    stockRange.Font.Size = 10;
                    ExcelHelper.FillRange(stockRange, new object[,] { { stock.Key } }, true);
                    if (isDisplayCodeAndName)
                    {
                        Range stockCodeRange = ExcelHelper.NextCell(stockRange, Direct.Down, 1);
                        stockCodeRange.Font.Size = 10;
                        ExcelHelper.FillRange(stockCodeRange, new object[,] { { stock.Value } });
                    }

                    
                    stockRange = ExcelHelper.NextCell(stockRange, Direct.Right, 1);
                }
                // The header cursor jumps right by stockCount to start the next indicator's block.
                baseHeadRange = ExcelHelper.NextCell(baseHeadRange, Direct.Right, stockCount);
            }
            #endregion
            #region 填充函数
            {
                Range contentRange = baseStockRange;
                {
                    int j = 1;
                    foreach (string indexName in index)
                    {
                        List<string> stockkeys = DataHelper.ConvertDictionaryKeys2List(stocks);
                        // Each indicator's block is dates by securities and is built and filled on
                        // its own.
                        string[,] content = GetGroupByIndexAndIndexInOneRowFunctionString(stockkeys, indexName, allTime);
                        contentRange =
                            contentRange.Application.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                            Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                        contentRange = FormatRange(contentRange, false, false);
                        ExcelHelper.FillRange(contentRange, content, null, false, true);

                        // The next block's start is recomputed from baseStockRange as stockCount*j
                        // columns right. With 3 securities, the second indicator starts 3 columns
                        // right and the third 6 columns right.
                        contentRange = ExcelHelper.NextCell(baseStockRange, Direct.Right, stockCount * j);

                        j++;
                    }

                }
            }
            #endregion


        }
        #endregion
        #region 按证券和指标分组
        ///<summary> 
        ///插入数据列
        /// stock 当前选择的每一个证券代码
        /// index 当前选择的指标
        /// allTime 当前选择的时间
        public void InsertToExcelGroupByStockAndIndexInOneRow(List<int> allTime, List<string> index,
           Range baseRange, Dictionary<string, string> stocks, bool isDisplayCodeAndName, string fuquan, bool isShowFuquanMethod)
        {
            // Stock-major row layout: dates run down the left side. Each security gets a merged
            // code header over indexCount columns, an optional merged name row, then one column
            // per indicator headed by its title.
            int indexCount = index.Count;
            //表头开始点
            Range baseHeadRange = ExcelHelper.NextCell(baseRange, Direct.Right, 1);
            Range baseTimeRange = ExcelHelper.NextCell(baseRange, Direct.Down, isDisplayCodeAndName ? 2 : 1);
            Range baseStockRange = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange,
                       Direct.Down, isDisplayCodeAndName ? 3 : 2), Direct.Right, 1);

            #region 调入表头
            baseTimeRange.Font.Size = 10;
            ExcelHelper.FillRange(baseTimeRange, new object[,] { { "日期" } }, true);
            baseTimeRange = ExcelHelper.NextCell(baseTimeRange, Direct.Down, 1);
           
            string[,] ret = new string[allTime.Count, 1];
            int i = 0;
            foreach (int id in allTime)
            {
                ret[i++, 0] = id.ToString().Substring(0, 4) + "-" + id.ToString().Substring(4, 2) + "-" + id.ToString().Substring(6, 2);
            }
            baseTimeRange = baseTimeRange.Application.get_Range(baseTimeRange, ExcelHelper.NextCell(baseTimeRange, Direct.Down, allTime.Count - 1));
            baseTimeRange.NumberFormat = "yyyy-mm-dd";
            baseTimeRange.Font.Size = 9;
            ExcelHelper.FillRange(baseTimeRange, ret, true);



            foreach (KeyValuePair<string, string> stock in stocks)
            {
                //插入合并单元格
                baseHeadRange = baseHeadRange.get_Resize(1, indexCount);
                // The code cell was widened to indexCount columns before this merge, so it spans
                // this security's indicator columns.
                baseHeadRange.Merge(Type.Missing);
                baseHeadRange.Font.Size = 10;
                ExcelHelper.FillRange(baseHeadRange, new object[,] { { stock.Key } });

                Range stockRange = ExcelHelper.NextCell(baseHeadRange, Direct.Down, 1);
                if (isDisplayCodeAndName)
                {
                    // The name row is merged over the same indexCount columns as the code above
                    // it.
                    stockRange = stockRange.get_Resize(1, indexCount);
                    stockRange.Merge(Type.Missing);
                    stockRange.Font.Size = 10;
                    ExcelHelper.FillRange(stockRange, new object[,] { { stock.Value } });
                }

                // Indicator titles go on the row below the name row when names are shown;
                // otherwise they go on the row directly under the code header.
                Range indexRange = null;
                if (isDisplayCodeAndName)
                {
                    indexRange = ExcelHelper.NextCell(stockRange, Direct.Down, 1);
                }
                else
                {
                    indexRange = stockRange;
                }
                foreach (string indexName in index)
                {


                    indexRange.Font.Size = 10;
                    ExcelHelper.FillRange(indexRange, new object[,] { { GetFormatedIndexChineseName(indexName,fuquan,isShowFuquanMethod) } });
                    if (indexName.Equals("Difference") ||
                        indexName.Equals("DifferRange"))
                    {
                        // The rule covers the allTime.Count cells directly under this indicator's
                        // title.
                        Microsoft.Office.Interop.Excel.Range conditionRange =
                            indexRange.Application.get_Range(
                            ExcelHelper.NextCell(indexRange, Direct.Down, 1),
                            ExcelHelper.NextCell(indexRange, Direct.Down, allTime.Count)) as Microsoft.Office.Interop.Excel.Range;

                        FormatConditionCellStyleRedAndBlue(conditionRange);


                    }
                    
                    indexRange = ExcelHelper.NextCell(indexRange, Direct.Right, 1);
                }
                baseHeadRange = ExcelHelper.NextCell(baseHeadRange, Direct.Right, indexCount);
            }
            #endregion
            #region 填充函数
            {
                Range contentRange = baseStockRange;
                {
                    int j = 1;
                    foreach (KeyValuePair<string, string> stock in stocks)
                    {
                        // Each security adds a dates-by-indicators block, and the next block
                        // starts indexCount*j columns right of baseStockRange.
                        string[,] content = GetGroupByStockAndIndexInOneRowFunctionString(stock.Key, index, allTime);
                        contentRange =
                            contentRange.Application.get_Range(contentRange, ExcelHelper.NextCell(ExcelHelper.NextCell(contentRange,
                            Direct.Down, content.GetLength(0) - 1), Direct.Right, content.GetLength(1) - 1));
                        contentRange = FormatRange(contentRange, false, false);
                        ExcelHelper.FillRange(contentRange, content, null, false, true);

                        contentRange = ExcelHelper.NextCell(baseStockRange, Direct.Right, indexCount * j);

                        j++;
                    }

                }
            }
            #endregion

        }
        #endregion
        #endregion


        #region 函数获得

        /// <summary>
        /// Fills a (indicators × securities) by dates grid in which row i*stocks.Count+k holds
        /// indicator i of security k. Any exception is logged and the partly filled array is still
        /// returned, so later cells stay null.
        /// </summary>
        private string[,] GetGroupByIndexAndIndexInOneColFunctionString(List<string> stocks, List<string> index, List<int> allTime)
        {
            string[,] content = new string[index.Count * stocks.Count, allTime.Count];

            try
            {
                int i = 0;
                foreach (string indexName in index)
                {
                    int k = 0;
                    foreach (string code in stocks)
                    {
                        int j = 0;
                        foreach (int time in allTime)
                        {
                            // Example: with 3 securities, indicator 1 of security 2 goes to row
                            // 1*3+2 = 5.
                            content[i * stocks.Count + k, j] = FillCell(time, code, indexName);
                            j++;
                        }
                        k++;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return content;
        }

        /// <summary>
        /// Same size as the index-major grid, but rows run security first: row i*index.Count+k is
        /// indicator k of security i. Exceptions are logged and the partial array returned.
        /// </summary>
        private string[,] GetGroupByStockAndIndexInOneColFunctionString(List<string> stocks, List<string> index, List<int> allTime)
        {
            string[,] content = new string[index.Count * stocks.Count, allTime.Count];

            try
            {
                int i = 0;
                foreach (string code in stocks)
                {
                    int k = 0;
                    foreach (string indexName in index)
                    {
                        int j = 0;
                        foreach (int time in allTime)
                        {
                            // Example: with 4 indicators, indicator 2 of security 1 goes to row
                            // 1*4+2 = 6.
                            content[i * index.Count + k, j] = FillCell(time, code, indexName);
                            j++;
                        }
                        k++;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return content;
        }



        /// <summary>
        /// One indicator's block: rows are dates and columns are securities, so content[j, i] is
        /// date j of security i even though the loop goes security first.
        /// </summary>
        private string[,] GetGroupByIndexAndIndexInOneRowFunctionString(List<string> stockCode, string index, List<int> allTime)
        {
            string[,] content = new string[allTime.Count, stockCode.Count];
            try
            {
                int i = 0;
                foreach (var code in stockCode)
                {
                    int j = 0;
                    foreach (int time in allTime)
                    {
                        content[j, i] = FillCell(time, code, index);
                        j++;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return content;
        }

        /// <summary>
        /// One security's block: rows are dates and columns are indicators, filled indicator first.
        /// </summary>
        private string[,] GetGroupByStockAndIndexInOneRowFunctionString(string stockCode, List<string> index, List<int> allTime)
        {
            string[,] content = new string[allTime.Count, index.Count];
            try
            {
                int i = 0;
                foreach (var indexName in index)
                {
                    int j = 0;
                    foreach (int time in allTime)
                    {
                        content[j, i] = FillCell(time, stockCode, indexName);
                        j++;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }



            return content;
        }

       
        #endregion
        #endregion

        #region 格式化表格
        /// <summary>
        /// 定义表格颜色
        /// </summary>
        /// <param name="tempRange">表格区域</param>
        public static void FormatConditionCellStyleRedAndBlue(Range tempRange)
        {
            // Adds three conditional formats to the range, for below zero, equal to zero and above
            // zero, with font color indices 10, 1 and 3 respectively.
            try
            {
                //设置格式
                Microsoft.Office.Interop.Excel.FormatCondition format = ExcelHelper.AddConditionValue(tempRange,
                    Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlLess, "=0");
                format.Font.ColorIndex = 10;

                Microsoft.Office.Interop.Excel.FormatCondition format1 = ExcelHelper.AddConditionValue(tempRange,
                        Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlEqual, "=0");
                format1.Font.ColorIndex = 1;
                Microsoft.Office.Interop.Excel.FormatCondition format2 = ExcelHelper.AddConditionValue(tempRange,
                    Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlGreater, "=0");
                format2.Font.ColorIndex = 3;
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                // Failures are logged, then rethrown as a plain Exception carrying the original's
                // full text. Conditions added before the failure stay on the range.
                throw new Exception(e.ToString());
            }
        }
        #endregion

        
        /// <summary>
        /// Returns the index title alone, or "title(fuquan)" when isShowFuquanMethod is true; an
        /// empty fuquan still produces the parentheses.
        /// </summary>
        private   static string GetFormatedIndexChineseName(string ind,string fuquan,bool isShowFuquanMethod)
        {
            if(!isShowFuquanMethod)
            {
                return GetIndexChineseName(ind);

            }
 
            return string.Format("{0}({1})",GetIndexChineseName(ind),fuquan);
            
        }

        /// <summary>
        /// Looks up one history cell. It takes the first StockValue entry whose Code equals
        /// stockCode, then that entry's first day whose Date equals time, then the property named
        /// index on that day. A missing code returns an empty string at once; a missing date,
        /// property or value falls through to the FixValue text.
        /// </summary>
        private static string FillCell(int time, string stockCode, string index)
        {
            string ret = string.Empty;
            #region 填充函数

            // FindAll scans the whole list but only the first match is used, so later duplicates
            // of a code are ignored. Each Code must be non-null for Equals.
            var search = StockValue.FindAll(p => p.Code.Equals(stockCode));
            HistoryQuoteOneStockKLineData entity = search.Count > 0 ? search[0] : null;
            if (entity == null)
            {
                return ret;
            }
            else
            {
                var timeSearch = entity.OneDayDataList.FindAll(p => p.Date == time);
                HistoryQuoteOneDayData entity1 = timeSearch.Count > 0 ? timeSearch[0] : null;
                if (entity1 != null)
                {
                    // index is used as a property name, so it must exactly match a public property
                    // name of HistoryQuoteOneDayData.
                    ret = GetObjectPropertyValue(entity1, index);
                }

            }
            if (string.IsNullOrEmpty(ret))
            {
                ret = GalraNix.XmlConfigData.ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
            }
            #endregion
            return ret;
        }

        
        /// <summary>
        /// Finds TITLE in the history index table by CODE through DataTable.Select. Single quotes
        /// in the name are doubled to keep the filter expression valid, and null becomes empty.
        /// With no match, a new row from NewRow that is never added to the table is read instead.
        /// </summary>
        public static string GetIndexChineseName(string indexName)
        {
            System.Data.DataTable indexData = ExcelIndexTreeData.GetHistoryStockIndex();
            string ret = string.Empty;
            DataRow[] foundRow = indexData.Select("CODE='" + (indexName ?? string.Empty).Replace("'", "''") + "'");
            DataRow row = foundRow.Length > 0 ? foundRow[0] : indexData.NewRow();
            if (row != null)
            {
                ret = row["TITLE"].ToString();
            }
            return ret;
        }

        /// <summary>
        /// Reads a public property by exact name through reflection on the compile-time type T, not
        /// the runtime type. A missing property or a null value gives an empty string; otherwise
        /// the value's ToString is returned.
        /// </summary>
        public static string GetObjectPropertyValue<T>(T t, string propertyname)
        {
            Type type = typeof(T);
            PropertyInfo info = type.GetProperty(propertyname);
            if (info == null)
            {
                return string.Empty;
            }
            object ret = info.GetValue(t, null);
            if (ret != null)
            {
                return ret.ToString();
            }
            return string.Empty;
        }

        #region 表格样式

        #region 10 栏目表格样式基本定义项，根据需要扩充
        ///<summary> 
        ///对行列空间进行格式单元格设置 
        ///表格区域，true 是否粗体 false 不是粗体，true 是否文字居中 false 文字不居中 
        public static Range FormatRange(Range range, bool isBold, bool isCenter)
        {
            // The short overload always uses the Numeric format.
            return FormatRange(range, isBold, isCenter, DataType.Numeric);
        }
        /// <summary>
        /// Clears border color and line style, sets the number format by type, then sets bold, size
        /// 9 and Arial font, and centers the text only when isCenter is true. It returns the same
        /// range so callers can reassign it.
        /// </summary>
        public static Range FormatRange(Range range, bool isBold, bool isCenter, DataType type)
        {
            range.Borders.ColorIndex = XlColorIndex.xlColorIndexNone;
            range.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
            // Date gives yyyy-mm-dd, Numeric gives #,##0.0000 (1234.5 shows as 1,234.5000), and
            // None leaves the current format.
            switch (type)
            {
                case DataType.Date:
                    range.NumberFormatLocal = "yyyy-mm-dd";
                    break;
                case DataType.Numeric:
                    range.NumberFormatLocal = "#,##0.0000";
                    break;
            }
            range.Font.Bold = isBold;
            range.Font.Size = 9;
            range.Font.Name = "Arial";
            if (isCenter)
            {
                //对齐方式设置 
                range.HorizontalAlignment = HorizontalAlignment.Center;
                range.VerticalAlignment = XlVAlign.xlVAlignCenter;
            }
            return range;
        }
        /// <summary>
        /// Selects FormatRange's number format; None skips the format step.
        /// </summary>
        public enum DataType
        {
            Date,
            Numeric,
            None
        }
        #endregion
        #endregion




    }
}
