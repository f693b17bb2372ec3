/*
 * Builds Excel worksheets of stock quote data through Office interop. The two public
 * RealtimeStock_InsertSheet overloads create a new sheet and pick a layout with indexes across and
 * stocks down, or the reverse. They write code, name and index headers, then fill a block of
 * EM_RealtimeQuot formula strings built by the Get...FunctionString methods; the Security
 * overloads also run text-to-columns over each filled column. The four InsertToExcelGroupBy...
 * methods lay out dates, codes, names and index titles around a given base range and fill values
 * that FillCell reads from the static StockValue list, so that list must be loaded before they
 * run. FormatRange and FormatConditionCellStyleRedAndBlue supply the number format, font and
 * sign-based font colors that both parts use.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;

using GaldaLix.ComponentUI.Assist;
using GalraNix.Const;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using BrisaTia.Entity;
using BrisaTia.Helper;
using RenreLin.OfficeData;
using BrisaTia.Utils;
using LanraVel;

namespace RenreLin.Utils
{
    /// <summary>
    /// Excel行情指标表格对股票进行操作
    /// </summary>
    public class ExcelStockHelper
    {
        #region 实时指标
        /// <summary>
        /// 实时指标表格生成
        /// </summary>
        /// <param name="selectedIndexes">自选指标名称及语句</param>
        /// <param name="selectedStockCode">自选股票</param>
        /// <param name="secuInfo">自选股票代码及简称</param>
        /// <param name="headStyle">表格格式</param>
        /// <param name="isDisplayCodeAndName">是否显示代码及简称</param>
        /// <param name="isDiaplayIndexInOneRow">显示在一行或一列</param>
        public void RealtimeStock_InsertSheet(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode,
                                              Hashtable secuInfo, string headStyle, bool isDisplayCodeAndName, bool isDiaplayIndexInOneRow)
        {
            // The flag only chooses the orientation. True puts index names across header row 2 and
            // stock codes down column A from row 3; false puts codes across row 2 from B2 and
            // index names down column A. The same arguments are passed through unchanged in both
            // cases.
            if (isDiaplayIndexInOneRow)
            {
                InsertSheetDisplayIndexInOneRow(selectedIndexes, selectedStockCode, secuInfo, headStyle, isDisplayCodeAndName);
            }
            else
            {
                InsertSheetDisplayIndexInOneColumn(selectedIndexes, selectedStockCode, secuInfo, headStyle, isDisplayCodeAndName);
            }
        }

        /// <summary>
        /// 生成实时行情
        /// </summary>
        /// <param name="selectedIndexes"></param>
        /// <param name="selectedStockCode"></param>
        /// <param name="headStyle"></param>
        /// <param name="isDisplayCodeAndName"></param>
        /// <param name="isDiaplayIndexInOneRow"></param>
        /// <param name="bondReportType"></param>
        public void RealtimeStock_InsertSheet(List<KeyValuePair<string, string>> selectedIndexes, IList<Security> selectedStockCode,
                                              string headStyle, bool isDisplayCodeAndName, bool isDiaplayIndexInOneRow, int bondReportType)
        {
            // Same dispatch as the string-code overload, but stocks arrive as Security objects and
            // bondReportType is passed on. It is only used to rename a few price indexes for
            // securities whose StrTypeCode marks them as bonds; other securities keep their index
            // keys.
            if (isDiaplayIndexInOneRow)
            {
                InsertSheetDisplayIndexInOneRow(selectedIndexes, selectedStockCode, headStyle, isDisplayCodeAndName, bondReportType);
            }
            else
            {
                InsertSheetDisplayIndexInOneColumn(selectedIndexes, selectedStockCode, headStyle, isDisplayCodeAndName, bondReportType);
            }
        }

        /// <summary>
        /// 实时指标表格生成,表格格式：指标显示在一行，股票代码显示在一列
        /// </summary>
        /// <param name="selectedIndexes">自选指标名称及语句</param>
        /// <param name="selectedStockCode">自选股票</param>
        /// <param name="secuInfo">自选股票代码及简称</param>
        /// <param name="headStyle">表格格式</param>
        /// <param name="isDisplayCodeAndName">是否显示代码及简称</param>
        private void InsertSheetDisplayIndexInOneRow(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode,
                                                     Hashtable secuInfo, string headStyle, bool isDisplayCodeAndName)
        {
            // get_Range calls on this Application object take plain A1 addresses, which Excel
            // resolves on the active sheet. That is why the new sheet is activated before any
            // address is used below.
            Microsoft.Office.Interop.Excel.Application excel = ExcelGlobals.CurrentWorkbook.Application;

            bool isRightExport;
            // Size guard on the product of index count and secuInfo entries, not the length of the
            // code list. For example, 100 indexes × 300 entries = 30000 raises the prompt, while
            // 100 × 250 = 25000 does not, because the test is strictly greater. Cancelling returns
            // before a sheet is created, so the workbook is left untouched.
            if (selectedIndexes.Count * secuInfo.Count > 25000)
            {
                DialogResult dr =
                    MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                                    "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                    isRightExport = true;
                else
                    isRightExport = false;

                if (!isRightExport) return;
            }
            // The progress caption is set and screen updating is switched off before the many cell
            // writes. Both are undone together at the end of the method, after the formula block
            // is filled.
            DialogShow.Instance.SetCaption(GalraNix.Const.Messages.StepLoadingTopicData);
            ExcelGlobals.Application.ScreenUpdating = false;


            // The sheet is created and activated first. Every later A1-style address (A2, B2, C2)
            // must land on this sheet and not on whichever sheet was active before.
            _Worksheet newWorkSheet = ExcelHelper.CreateNewWorkSheet("实时行情");
            newWorkSheet.Activate();

            //设置前两个单元格到一个单元格中
            this.MergeTopCell(1, 1);

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            // Row 2 is the header row: A2 holds the code label and, when names are shown, B2 holds
            // the name label. Stock rows therefore start at row 3.
            Microsoft.Office.Interop.Excel.Range beginCodeRange = excel.get_Range("A2", Type.Missing);
            beginCodeRange.Font.Size = 10;
            ExcelHelper.FillRange(beginCodeRange, new object[,] { { "代码" } });
            if (isDisplayCodeAndName)
            {
                Microsoft.Office.Interop.Excel.Range beginNameRange = excel.get_Range("B2", Type.Missing);
                beginNameRange.Font.Size = 10;
                ExcelHelper.FillRange(beginNameRange, new object[,] { { "简称" } });
            }
            // Codes are written starting two cells below ExcelGlobals.CurrentRange. The formulas
            // built later refer to A3, A4 and so on, so the sheet is only consistent when
            // CurrentRange is the top cell of column A at that point.
            Microsoft.Office.Interop.Excel.Range beginIndexRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);

            // Writes the codes down the first column and, when requested, the names from secuInfo
            // in the next column, one row per entry of selectedStockCode.
            InsertDisplayIndexInOneRowSheetRowHead(beginIndexRange, selectedStockCode, secuInfo, isDisplayCodeAndName);

            Microsoft.Office.Interop.Excel.Range beginFillRange;
            // Index headers begin right after the code and name columns: C2 when names are shown,
            // B2 otherwise.
            if (isDisplayCodeAndName)
            {
                beginFillRange = excel.get_Range("C2", Type.Missing);
            }
            else
            {
                beginFillRange = excel.get_Range("B2", Type.Missing);
            }
            // One cell below the first index header is the top-left corner of the formula block,
            // i.e. C3 or B3.
            Microsoft.Office.Interop.Excel.Range beginIndexValueRange = ExcelHelper.NextCell(beginFillRange, Direct.Down, 1);

            string indexName;
            foreach (KeyValuePair<string, string> kvp in selectedIndexes)
            {
                // The header text is the part of the pair's Value before the first "(". A Value
                // without "(" makes IndexOf return -1, and Substring then throws
                // ArgumentOutOfRangeException. The pair's Key, not this text, is what goes into
                // the formulas.
                indexName = kvp.Value.Substring(0, kvp.Value.IndexOf("("));
                beginFillRange = beginFillRange.get_Resize(1, 1);
                beginFillRange.Merge(Type.Missing);
                beginFillRange.Font.Size = 10;
                ExcelHelper.FillRange(beginFillRange, new object[,] { { indexName } });
                // For the two change-type index names, the cells under this header for all stocks
                // get sign-colored fonts. With the header at C2 and 3 stocks, the conditional
                // range is C3:C5.
                if (indexName.Equals("涨跌") || indexName.Equals("涨跌幅"))
                {
                    Microsoft.Office.Interop.Excel.Range conditionRange =
                        excel.get_Range(
                            ExcelHelper.NextCell(beginFillRange, Direct.Down, 1),
                            ExcelHelper.NextCell(beginFillRange, Direct.Down, selectedStockCode.Count));
                    if (conditionRange != null)
                        FormatConditionCellStyleRedAndBlue(conditionRange);
                }
                // Moving one column right per index keeps the header order equal to
                // selectedIndexes order. This is also the column order of valueArray, so each
                // header sits over its own formulas.
                beginFillRange = ExcelHelper.NextCell(beginFillRange, Direct.Right, 1);
            }

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);
            Microsoft.Office.Interop.Excel.Range hqLocation = beginIndexValueRange;
            // valueArray is stocks × indexes. The target range spans rows-1 cells down and cols-1
            // cells right from the corner; for example, 3 stocks × 2 indexes from C3 gives C3:D5.
            string[,] valueArray = GetDisplayIndexInOneRowFunctionString(selectedIndexes, selectedStockCode, secuInfo);
            hqLocation =
                excel.get_Range(hqLocation, ExcelHelper.NextCell(ExcelHelper.NextCell(hqLocation, Direct.Down, valueArray.GetLength(0) - 1), Direct.Right, valueArray.GetLength(1) - 1));
            // Number format, font and borders are applied to the whole block before the formulas
            // are written into it.
            hqLocation = FormatRange(hqLocation, false, false);
            ExcelHelper.FillRange(hqLocation, valueArray, null, false, true);
            // Restores screen updating, closes the progress dialog and clears the status bar.
            ExcelGlobals.Application.ScreenUpdating = true;
            DialogShow.Instance.Close();
            ExcelHelper.UpdateStatusBar(string.Empty);
        }

        /// <summary>
        /// 实时指标表格生成,表格格式：指标显示在一列，股票代码显示在一行
        /// </summary>
        /// <param name="selectedIndexes">自选指标名称及语句</param>
        /// <param name="selectedStockCode">自选股票</param>
        /// <param name="secuInfo">自选股票代码及简称</param>
        /// <param name="headStyle">表格格式</param>
        /// <param name="isDisplayCodeAndName">是否显示代码及简称</param>
        private void InsertSheetDisplayIndexInOneColumn(List<KeyValuePair<string, string>> selectedIndexes, IList<string> selectedStockCode,
                                                     Hashtable secuInfo, string headStyle, bool isDisplayCodeAndName)
        {
            // Transposed layout: codes run across row 2 from B2, names fill row 3 when shown,
            // index names run down column A, and formulas fill the area below and to the right.
            Microsoft.Office.Interop.Excel.Application excel = ExcelGlobals.CurrentWorkbook.Application;

            bool isRightExport;
            // Same confirmation guard as the row layout, using secuInfo.Count as the stock count.
            if (selectedIndexes.Count * secuInfo.Count > 25000)
            {
                DialogResult dr =
                    MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                                    "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                    isRightExport = true;
                else
                    isRightExport = false;

                if (!isRightExport) return;
            }

            DialogShow.Instance.SetCaption(GalraNix.Const.Messages.StepLoadingTopicData);
            ExcelGlobals.Application.ScreenUpdating = false;


            // As in the row layout, the sheet must be active before the hard-coded addresses below
            // are used.
            _Worksheet newWorkSheet = ExcelHelper.CreateNewWorkSheet("实时行情");
            newWorkSheet.Activate();

            //设置前两个单元格到一个单元格中
            this.MergeTopCell(1, 1);

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            Microsoft.Office.Interop.Excel.Range beginCodeRange = excel.get_Range("A2", Type.Missing);
            beginCodeRange.Font.Size = 10;
            ExcelHelper.FillRange(beginCodeRange, new object[,] { { "代码" } });
            Microsoft.Office.Interop.Excel.Range beginIndexRange;
            // With names shown, A3 is the name label, so the index labels start three rows below
            // CurrentRange (A4). Otherwise they start two rows below (A3).
            if (isDisplayCodeAndName)
            {
                Microsoft.Office.Interop.Excel.Range beginNameRange = excel.get_Range("A3", Type.Missing);
                beginNameRange.Font.Size = 10;
                ExcelHelper.FillRange(beginNameRange, new object[,] { { "简称" } });
                beginIndexRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 3);
            }
            else
            {
                beginIndexRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);
            }
            // Writes the index labels down column A and gives sign-colored fonts to the rows of
            // the two change-type indexes, across stockCount cells.
            InsertDisplayIndexInOneColumnSheetRowHead(beginIndexRange, selectedIndexes, selectedStockCode.Count, excel);

            Microsoft.Office.Interop.Excel.Range beginFillRange  = excel.get_Range("B2", Type.Missing);
            Microsoft.Office.Interop.Excel.Range beginIndexValueRange = excel.get_Range("B3", Type.Missing);

            // Codes are packed into a 1 × n array so they go into B2 and the cells to its right in
            // a single fill.
            string[,] codeValue = new string[1, selectedStockCode.Count];
            int codeIndex = 0;
            foreach (string ss in selectedStockCode)
            {
                string code = ss;
                codeValue[0, codeIndex++] = code;
            }
            beginFillRange = beginFillRange.Application.get_Range(beginFillRange, ExcelHelper.NextCell(beginFillRange, Direct.Right, selectedStockCode.Count - 1));
            beginFillRange.Font.Size = 10;
            ExcelHelper.FillRange(beginFillRange, codeValue);
            if (isDisplayCodeAndName)
            {
                string[,] nameValue = new string[1, selectedStockCode.Count];
                int nameIndex = 0;
                foreach (string ss in selectedStockCode)
                {
                    string code = ss;
                    // Names are looked up in secuInfo by code. A code with no entry gives null,
                    // and ToString then throws NullReferenceException.
                    nameValue[0, nameIndex++] = secuInfo[code].ToString();
                }
                beginIndexValueRange = beginIndexValueRange.Application.get_Range(beginIndexValueRange, ExcelHelper.NextCell(beginIndexValueRange, Direct.Right, selectedStockCode.Count - 1));
                beginIndexValueRange.Font.Size = 10;
                ExcelHelper.FillRange(beginIndexValueRange, nameValue);
            }
            Microsoft.Office.Interop.Excel.Range hqLocation;
            // The formula block begins directly under the header rows: B4 when the name row
            // exists, B3 otherwise.
            if (isDisplayCodeAndName)
                hqLocation = excel.get_Range("B4", Type.Missing);
            else
                hqLocation = excel.get_Range("B3", Type.Missing);

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);
            // Here valueArray is indexes × stocks, and each formula embeds the stock code as a
            // quoted literal instead of a cell reference.
            string[,] valueArray = GetDisplayIndexInOneColumnFunctionString(selectedIndexes, selectedStockCode, secuInfo);
            hqLocation =
                excel.get_Range(hqLocation, ExcelHelper.NextCell(ExcelHelper.NextCell(hqLocation, Direct.Down, valueArray.GetLength(0) - 1), Direct.Right, valueArray.GetLength(1) - 1));
            hqLocation = FormatRange(hqLocation, false, false);
            ExcelHelper.FillRange(hqLocation, valueArray, null, false, true);
            ExcelGlobals.Application.ScreenUpdating = true;
            DialogShow.Instance.Close();
            ExcelHelper.UpdateStatusBar(string.Empty);
        }

        /// <summary>
        /// 实时指标表格生成,表格格式：指标显示在一行，股票代码显示在一列
        /// </summary>
        /// <param name="selectedIndexes">自选指标名称及语句</param>
        /// <param name="selectedStockCode">自选股票</param>
        /// <param name="headStyle">表格格式</param>
        /// <param name="isDisplayCodeAndName">是否显示代码及简称</param>
        private void InsertSheetDisplayIndexInOneRow(List<KeyValuePair<string, string>> selectedIndexes, IList<Security> selectedStockCode,
                                                     string headStyle, bool isDisplayCodeAndName, int bondReportType)
        {
            // The stopwatch measures two phases separately, filling and then column splitting.
            // Each duration is logged in milliseconds.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Microsoft.Office.Interop.Excel.Application excel = ExcelGlobals.CurrentWorkbook.Application;

            bool isRightExport;
            // In this overload the size guard multiplies by the number of Security objects
            // themselves.
            if (selectedIndexes.Count * selectedStockCode.Count > 25000)
            {
                isRightExport = true;
                DialogResult dr =
                    MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                                    "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                    isRightExport = true;
                else
                    isRightExport = false;

                if (!isRightExport) return;
            }
            DialogShow.Instance.SetCaption(GalraNix.Const.Messages.StepLoadingTopicData);
            // Screen updating and autocomplete are both turned off through
            // GalraNix.Globals.ExcelGlobal while the sheet is written. Both are switched back on
            // at the end of the method.
            GalraNix.Globals.ExcelGlobal.Application.ScreenUpdating = false;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = false;

            _Worksheet newWorkSheet = ExcelHelper.CreateNewWorkSheet("实时行情");
            newWorkSheet.Activate();

            //设置前两个单元格到一个单元格中
            this.MergeTopCell(1, 1);

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            Microsoft.Office.Interop.Excel.Range beginCodeRange = excel.get_Range("A2", Type.Missing);
            beginCodeRange.Font.Size = 10;
            ExcelHelper.FillRange(beginCodeRange, new object[,] { { "代码" } });
            if (isDisplayCodeAndName)
            {
                Microsoft.Office.Interop.Excel.Range beginNameRange = excel.get_Range("B2", Type.Missing);
                beginNameRange.Font.Size = 10;
                ExcelHelper.FillRange(beginNameRange, new object[,] { { "简称" } });
            }
            // Codes start two rows below CurrentRange. The formulas later refer to A3 onward, so
            // the code column has to start at A3.
            Microsoft.Office.Interop.Excel.Range beginIndexRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);

            // Writes EmCode values down the first column, places the footer, and, when names are
            // shown, writes the Chinese names in the next column.
            InsertDisplayIndexInOneRowSheetRowHead(beginIndexRange, selectedStockCode, isDisplayCodeAndName);

            Microsoft.Office.Interop.Excel.Range beginFillRange =null;
            if (isDisplayCodeAndName)
            {
                // First index header is C2 with a name column, B2 without.
                beginFillRange = excel.get_Range("C2", Type.Missing);
            }
            else
            {
                beginFillRange = excel.get_Range("B2", Type.Missing);
            }
            Microsoft.Office.Interop.Excel.Range beginIndexValueRange = ExcelHelper.NextCell(beginFillRange, Direct.Down, 1);

            string indexName;
            foreach (KeyValuePair<string, string> kvp in selectedIndexes)
            {
                // Same header extraction as the string overload. The Value must contain "(",
                // otherwise Substring throws.
                indexName = kvp.Value.Substring(0, kvp.Value.IndexOf("("));
                beginFillRange = beginFillRange.get_Resize(1, 1);
                beginFillRange.Merge(Type.Missing);
                beginFillRange.Font.Size = 10;
                ExcelHelper.FillRange(beginFillRange, new object[,] { { indexName } });
                // For the two change-type index names, the stock rows under this header get
                // sign-colored fonts.
                if (indexName.Equals("涨跌") || indexName.Equals("涨跌幅"))
                {
                    Microsoft.Office.Interop.Excel.Range conditionRange =
                        excel.get_Range(
                            ExcelHelper.NextCell(beginFillRange, Direct.Down, 1),
                            ExcelHelper.NextCell(beginFillRange, Direct.Down, selectedStockCode.Count));
                    if (conditionRange != null)
                       FormatConditionCellStyleRedAndBlue(conditionRange);
                }
                beginFillRange = ExcelHelper.NextCell(beginFillRange, Direct.Right, 1);
            }
            // Updating and autocomplete are switched on and then straight back off. Both remain
            // off for the fill that follows.
            ExcelGlobals.Application.ScreenUpdating = true;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
            ExcelGlobals.Application.ScreenUpdating = false;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = false;
           
            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);
            Microsoft.Office.Interop.Excel.Range hqLocation = beginIndexValueRange;
            // Each formula's index name goes through GetIndexFromCodeTypeAndReportType for that
            // row's security, so bond rows can ask for a different field than stock rows under the
            // same header.
            string[,] valueArray = GetDisplayIndexInOneRowFunctionString_ReportType(selectedIndexes, selectedStockCode, bondReportType);
            hqLocation =
                excel.get_Range(hqLocation, ExcelHelper.NextCell(ExcelHelper.NextCell(hqLocation, Direct.Down, valueArray.GetLength(0) - 1), Direct.Right, valueArray.GetLength(1) - 1));
            hqLocation = FormatRange(hqLocation, false, false);
            // The formula block is written with FillRangeEx rather than the FillRange overload
            // used in the string-code path.
            ExcelHelper.FillRangeEx(hqLocation, valueArray,false);
           
            DialogShow.Instance.Close();
            ExcelHelper.UpdateStatusBar(string.Empty);
            // The fill time is logged, then the stopwatch is reset and restarted so the next log
            // line covers only the text-to-columns loop.
            sw.Stop();
            LogHelper.InfoDebug("填充耗时," + sw.ElapsedMilliseconds);
            sw.Reset();
            sw.Start();
            int indexCount = selectedIndexes.Count;
            int stockCount = selectedStockCode.Count;
            // Data rows run from 3 to stockCount + 2, and leftStep is the number of columns before
            // the first index column. With names shown, 2 indexes and 5 stocks, the loop processes
            // C3:C7 and D3:D7.
            int top = 3;
            int bottom = stockCount + 2;
            int leftStep = isDisplayCodeAndName ? 2 : 1;
            for (int i = 0; i < indexCount; i++)
            {
                
                // GenerateColumnName turns the 1-based column number into letters; i + 1 +
                // leftStep is 3 ("C") for the first index when names are shown.
                string left = GenerateColumnName(i + 1 + leftStep);
                string cell1 = string.Format("{0}{1}", left, top);
                string cell2 = string.Format("{0}{1}", left, bottom);
                // Excel's text-to-columns accepts only one column at a time, so it runs once per
                // index column, with the column itself as destination. It uses the delimited type,
                // a double-quote qualifier and the Other flag set true, leaving the remaining
                // options to Excel.
                excel.get_Range(cell1,cell2).TextToColumns(excel.get_Range(cell1,cell2), XlTextParsingType.xlDelimited, XlTextQualifier.xlTextQualifierDoubleQuote, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }

            sw.Stop();
            LogHelper.InfoDebug("分列耗时," + sw.ElapsedMilliseconds);
            // Turns screen updating and autocomplete back on after the split. This is the only
            // place in this overload where both end up on.
            ExcelGlobals.Application.ScreenUpdating = true;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
           
        }

        /// <summary>
        /// 获取指标对应quoteindex
        /// </summary>
        /// <param name="quoteIndex"></param>
        /// <returns></returns>
        private static QuoteIndexType GetQuoteIndex(string quoteIndex)
        {
            // Maps a field name to QuoteIndexType with Enum.Parse, which is case-sensitive here.
            // An unknown, empty or null name is logged and returns None instead of throwing.
            QuoteIndexType qType = QuoteIndexType.None;
            try
            {
                qType = (QuoteIndexType)Enum.Parse(typeof(QuoteIndexType), quoteIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Error("实时行情转换客户端字段名出错:", ex);
            }
            return qType;
        }

        /// <summary>
        /// 实时指标表格生成,表格格式：指标显示在一列，股票代码显示在一行
        /// </summary>
        /// <param name="selectedIndexes">自选指标名称及语句</param>
        /// <param name="selectedStockCode">自选股票</param>
        /// <param name="headStyle">表格格式</param>
        /// <param name="isDisplayCodeAndName">是否显示代码及简称</param>
        private void InsertSheetDisplayIndexInOneColumn(List<KeyValuePair<string, string>> selectedIndexes, IList<Security> selectedStockCode,
                                                     string headStyle, bool isDisplayCodeAndName, int bondReportType)
        {
            // Security version of the transposed layout: EmCode values across row 2, Chinese names
            // in row 3 when shown, and index labels down column A.
            Microsoft.Office.Interop.Excel.Application excel = ExcelGlobals.CurrentWorkbook.Application;

            bool isRightExport;
            // Same confirmation guard, counting the Security list.
            if (selectedIndexes.Count * selectedStockCode.Count > 25000)
            {
                DialogResult dr =
                    MessageBox.Show("您选择的股票过多或者指标过多，导致数量过大，整个生成过程可能会要几分钟! 您确定要生成吗？",
                                    "确定", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                    isRightExport = true;
                else
                    isRightExport = false;

                if (!isRightExport) return;
            }

            DialogShow.Instance.SetCaption(GalraNix.Const.Messages.StepLoadingTopicData);
            ExcelGlobals.Application.ScreenUpdating = false;


            _Worksheet newWorkSheet = ExcelHelper.CreateNewWorkSheet("实时行情");
            newWorkSheet.Activate();

            //设置前两个单元格到一个单元格中
            this.MergeTopCell(1, 1);

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_InsertingTableHeader);
            Microsoft.Office.Interop.Excel.Range beginCodeRange = excel.get_Range("A2", Type.Missing);
            beginCodeRange.Font.Size = 10;
            ExcelHelper.FillRange(beginCodeRange, new object[,] { { "代码" } });
            Microsoft.Office.Interop.Excel.Range beginIndexRange;
            if (isDisplayCodeAndName)
            {
                Microsoft.Office.Interop.Excel.Range beginNameRange = excel.get_Range("A3", Type.Missing);
                beginNameRange.Font.Size = 10;
                ExcelHelper.FillRange(beginNameRange, new object[,] { { "简称" } });
                // With names, index labels start at A4, three rows below CurrentRange; otherwise
                // at A3.
                beginIndexRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 3);
            }
            else
            {
                beginIndexRange = ExcelHelper.NextCell(ExcelGlobals.CurrentRange, Direct.Down, 2);
            }
            InsertDisplayIndexInOneColumnSheetRowHead(beginIndexRange, selectedIndexes, selectedStockCode.Count, excel);

            Microsoft.Office.Interop.Excel.Range beginFillRange = excel.get_Range("B2", Type.Missing);
            Microsoft.Office.Interop.Excel.Range beginIndexValueRange = excel.get_Range("B3", Type.Missing);

            string[,] codeValue = new string[1, selectedStockCode.Count];
            int codeIndex = 0;
            foreach (Security ss in selectedStockCode)
            {
                Security code = ss;
                // Codes come from EmCode, and these cells in row 2 are the ones the formulas refer
                // to by column.
                codeValue[0, codeIndex++] = code.EmCode;
            }
            beginFillRange = beginFillRange.Application.get_Range(beginFillRange, ExcelHelper.NextCell(beginFillRange, Direct.Right, selectedStockCode.Count - 1));
            beginFillRange.Font.Size = 10;
            ExcelHelper.FillRange(beginFillRange, codeValue);
            if (isDisplayCodeAndName)
            {
                string[,] nameValue = new string[1, selectedStockCode.Count];
                int nameIndex = 0;
                foreach (Security ss in selectedStockCode)
                {
                    Security code = ss;
                    // Names come from each Security's Chinese property, so no lookup table is
                    // needed here.
                    nameValue[0, nameIndex++] = code.Chinese;
                }
                beginIndexValueRange = beginIndexValueRange.Application.get_Range(beginIndexValueRange, ExcelHelper.NextCell(beginIndexValueRange, Direct.Right, selectedStockCode.Count - 1));
                beginIndexValueRange.Font.Size = 10;
                ExcelHelper.FillRange(beginIndexValueRange, nameValue);
            }
            Microsoft.Office.Interop.Excel.Range hqLocation;
            // The formula block starts under the header rows: B4 with names, B3 without.
            if (isDisplayCodeAndName)
                hqLocation = excel.get_Range("B4", Type.Missing);
            else
                hqLocation = excel.get_Range("B3", Type.Missing);

            ExcelHelper.UpdateStatusBar(Messages.StockHelper_FilingTableContent);
            // Updating and autocomplete are toggled on and off again. The fill below runs with
            // both off.
            ExcelGlobals.Application.ScreenUpdating = true;
           
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
            ExcelGlobals.Application.ScreenUpdating = false;
          
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = false;

            // Formulas refer to each stock's code cell in row 2 instead of embedding the code. The
            // index name is mapped by bond report type per security.
            string[,] valueArray = GetDisplayIndexInOneColumnFunctionString(selectedIndexes, selectedStockCode, bondReportType);
            hqLocation =
                excel.get_Range(hqLocation, ExcelHelper.NextCell(ExcelHelper.NextCell(hqLocation, Direct.Down, valueArray.GetLength(0) - 1), Direct.Right, valueArray.GetLength(1) - 1));
            hqLocation = FormatRange(hqLocation, false, false);
            // The block is written with FillRangeEx, as in the Security row layout.
            ExcelHelper.FillRangeEx(hqLocation, valueArray,false);

            DialogShow.Instance.Close();
            ExcelHelper.UpdateStatusBar(string.Empty);

            int indexCount = selectedIndexes.Count;
            int stockCount = selectedStockCode.Count;
            // Rows from top = 2 + leftStep to bottom = indexCount + 1 + leftStep are the index
            // rows. With names shown and 3 indexes, that is rows 4 to 6, matching labels A4:A6.
            int leftStep = isDisplayCodeAndName ? 2 : 1;
            int top = 2 + leftStep;
            int bottom = indexCount + 1 + leftStep;
            for (int i = 0; i <stockCount; i++)
            {

                // Stock i sits in column i + 2, so the first stock is column B. Each stock column
                // is split separately because text-to-columns takes a single column.
                string left = GenerateColumnName(i + 2);
                string cell1 = string.Format("{0}{1}", left, top);
                string cell2 = string.Format("{0}{1}", left, bottom);
                excel.get_Range(cell1, cell2).TextToColumns(excel.get_Range(cell1, cell2), XlTextParsingType.xlDelimited, XlTextQualifier.xlTextQualifierDoubleQuote, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            // Restores screen updating and autocomplete once all columns are split.
            ExcelGlobals.Application.ScreenUpdating = true;
            GalraNix.Globals.ExcelGlobal.Application.EnableAutoComplete = true;
        }

        /// <summary>
        /// Converts a 1-based column number into Excel letters, a base-26 scheme with no zero
        /// digit. Codes are collected least significant first as decimal strings of character
        /// codes, then prepended as chars. For 28 the remainder 2 adds "B" and the leftover 1 adds
        /// "A", giving "AB". For 26 the zero remainder adds "Z" and borrows one, giving "Z". Zero
        /// or negative input gives an empty string.
        /// </summary>
        private static string GenerateColumnName(int num)
        {
            List<string> letters = new List<string>();
            int remaining;
            int quotient;
            int remainder;
            remaining = num;
            quotient = remaining / 26;
            remainder = remaining % 26;
            while (quotient > 0)
            {
                // A remainder of 0 stands for "Z" (code 90) and needs one taken from the quotient.
                // For 52 that gives "Z" and then "A", producing "AZ".
                if (remainder > 0) letters.Add(((remainder - 1 + 65)).ToString()); else { letters.Add(90.ToString()); quotient--; }
                remaining = quotient;
                quotient = remaining / 26;
                remainder = remaining % 26;
            }
            // The last non-zero remainder becomes the leading letter. When it is zero after a
            // borrow, no leading letter is added.
            if (remainder > 0) letters.Add(((remainder - 1 + 65)).ToString());
            string result = string.Empty;
            foreach (string letter in letters)
            {
                // Each stored code is parsed back to an int and cast to char. Prepending rebuilds
                // the letters from most to least significant.
                result = ((char)(int.Parse(letter))).ToString() + result;
            }
            return result;
        }

        /// <summary>
        /// 实时指标插入证券代码区域
        /// </summary>
        /// <param name="rowHeadRange"></param>
        /// <param name="selectedStockCode"></param>
        /// <param name="secuInfo"></param>
        /// <param name="isDisplayCodeAndName"></param>
        private void InsertDisplayIndexInOneRowSheetRowHead(Microsoft.Office.Interop.Excel.Range rowHeadRange,
                    IList<string> selectedStockCode, Hashtable secuInfo, bool isDisplayCodeAndName)
        {
            // The name column is the one to the right of the code column. Its top cell is taken
            // before rowHeadRange is widened downward.
            Microsoft.Office.Interop.Excel.Range beginFillRange = ExcelHelper.NextCell(rowHeadRange, Direct.Right, 1);

            // Codes are written in one fill as an n × 1 array, keeping selectedStockCode order.
            // That order is the row order the formula builder uses.
            string[,] codeValue = new string[selectedStockCode.Count, 1];
            int index = 0;
            foreach (string ss in selectedStockCode)
            {
                string code = ss;
                codeValue[index++, 0] = code;
            }

            // Widens the start cell to cover exactly Count rows. An empty list would give a Count
            // - 1 of -1.
            rowHeadRange = rowHeadRange.Application.get_Range(rowHeadRange, ExcelHelper.NextCell(rowHeadRange, Direct.Down, selectedStockCode.Count - 1));
            rowHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(rowHeadRange, codeValue);
            if (isDisplayCodeAndName)
            {
                string[,] nameValue = new string[selectedStockCode.Count, 1];
                int nameIndex = 0;
                foreach (string ss in selectedStockCode)
                {
                    string code = ss;
                    // Names come from secuInfo by code. A code missing from secuInfo makes
                    // ToString throw on the null entry.
                    nameValue[nameIndex++, 0] = secuInfo[code].ToString();
                }
                beginFillRange = beginFillRange.Application.get_Range(beginFillRange, ExcelHelper.NextCell(beginFillRange, Direct.Down, selectedStockCode.Count - 1));
                // Names get the shared formatting, which includes the numeric number format,
                // before they are written.
                beginFillRange = FormatRange(beginFillRange, false, false);
                ExcelHelper.FillRange(beginFillRange, nameValue);
            }
        }


        /// <summary>
        /// 实时指标插入证券代码区域
        /// </summary>
        /// <param name="rowHeadRange"></param>
        /// <param name="selectedStockCode"></param>
        /// <param name="isDisplayCodeAndName"></param>
        private void InsertDisplayIndexInOneRowSheetRowHead(Microsoft.Office.Interop.Excel.Range rowHeadRange,
                    IList<Security> selectedStockCode, bool isDisplayCodeAndName)
        {
            // Security version: the name column is the one to the right of the code column.
            Microsoft.Office.Interop.Excel.Range beginFillRange = ExcelHelper.NextCell(rowHeadRange, Direct.Right, 1);

            string[,] codeValue = new string[selectedStockCode.Count, 1];
            int index = 0;
            foreach (Security ss in selectedStockCode)
            {
                Security code = ss;
                // Codes come from EmCode, and the realtime formulas refer to these cells by row.
                codeValue[index++, 0] = code.EmCode;
            }

            rowHeadRange = rowHeadRange.Application.get_Range(rowHeadRange, ExcelHelper.NextCell(rowHeadRange, Direct.Down, selectedStockCode.Count - 1));
            rowHeadRange.Font.Size = 10;
            ExcelHelper.FillRange(rowHeadRange, codeValue);

            //计算页脚
            int footRow = codeValue.GetLength(0) + 2;
            // Range.get_Range on a Range resolves the address relative to that range's top-left
            // cell. With codes starting at A3 and 5 stocks, footRow is 7 and "A7" lands on A9, two
            // rows below the last code at A7.
            Range footRange = rowHeadRange.get_Range("A" + footRow, "A" + footRow);
            ExcelHelper.SetRangeFoot(footRange);

            if (isDisplayCodeAndName)
            {
                string[,] nameValue = new string[selectedStockCode.Count, 1];
                int nameIndex = 0;
                foreach (Security ss in selectedStockCode)
                {
                    Security code = ss;
                    // Names come from each Security's Chinese property.
                    nameValue[nameIndex++, 0] = code.Chinese;
                }
                beginFillRange = beginFillRange.Application.get_Range(beginFillRange, ExcelHelper.NextCell(beginFillRange, Direct.Down, selectedStockCode.Count - 1));
                beginFillRange = FormatRange(beginFillRange, false, false);
                ExcelHelper.FillRange(beginFillRange, nameValue);
            }
        }

        /// <summary>
        /// 实时指标插入指标区域
        /// </summary>
        /// <param name="rowHeadRange"></param>
        /// <param name="selectedIndexes"></param>
        private void InsertDisplayIndexInOneColumnSheetRowHead(Microsoft.Office.Interop.Excel.Range rowHeadRange,
                                                               List<KeyValuePair<string, string>> selectedIndexes,
                                                               int stockCount,
                                                               Microsoft.Office.Interop.Excel.Application application)
        {
            // beginFillRange keeps the first label cell for the final fill, while rowHeadRange
            // walks down one row per index to place the conditional ranges.
            Microsoft.Office.Interop.Excel.Range beginFillRange = rowHeadRange;

            // Despite its name, codeValue holds the index labels: the Value text before the first
            // "(".
            string[,] codeValue = new string[selectedIndexes.Count, 1];
            int index = 0;
            string indexName;
            foreach (KeyValuePair<string, string> kvp in selectedIndexes)
            {
                indexName = kvp.Value.Substring(0, kvp.Value.IndexOf("("));
                codeValue[index++, 0] = indexName;
                if (indexName.Equals("涨跌") || indexName.Equals("涨跌幅"))
                {
                    // For a change-type index, the stockCount cells to the right of its label get
                    // sign-colored fonts. With the label at A4 and 3 stocks, that is B4:D4.
                    Microsoft.Office.Interop.Excel.Range conditionRange = application.get_Range(
                        ExcelHelper.NextCell(rowHeadRange, Direct.Right, 1),
                        ExcelHelper.NextCell(rowHeadRange, Direct.Right, stockCount));
                    FormatConditionCellStyleRedAndBlue(conditionRange);
                }
                rowHeadRange = ExcelHelper.NextCell(rowHeadRange, Direct.Down, 1);
            }

            // The labels are formatted and written in one block from the first label cell down
            // selectedIndexes.Count rows.
            beginFillRange = beginFillRange.Application.get_Range(beginFillRange, ExcelHelper.NextCell(beginFillRange, Direct.Down, selectedIndexes.Count - 1));
            beginFillRange = FormatRange(beginFillRange, false, false);
            ExcelHelper.FillRange(beginFillRange, codeValue);
            //计算页脚
            int footRow = codeValue.GetLength(0) + 2;
            // The address is resolved relative to the first label cell. With labels at A4:A6,
            // footRow 5 lands on A8, two rows below the last label.
            Range footRange = beginFillRange.get_Range("A" + footRow.ToString(), "A" + footRow.ToString());
            ExcelHelper.SetRangeFoot(footRange);
        }

        /// <summary>
        /// 获得实时指标函数描述
        /// </summary>
        /// <param name="selectedIndexes"></param>
        /// <param name="selectedStockCode"></param>
        /// <param name="secuInfo"></param>
        /// <returns></returns>
        private string[,] GetDisplayIndexInOneRowFunctionString(List<KeyValuePair<string, string>> selectedIndexes,
                                                                IList<string> selectedStockCode, Hashtable secuInfo)
        {
            // The array is sized by secuInfo entries and filled for each index of
            // selectedStockCode, so the two are expected to hold the same codes.
            string[,] resultArray = new string[secuInfo.Count, selectedIndexes.Count];
            for (int stockIndex = 0; stockIndex < selectedStockCode.Count; stockIndex++)
            {
                int indexValueIndex = 0;
                foreach (KeyValuePair<string, string> kvp in selectedIndexes)
                {
                    // An entry whose Value has at most one character gets the placeholder returned
                    // by FixValue for an empty string, instead of a formula.
                    if (kvp.Value.Length > 1)
                    {
                        // Formulas point at the code cell of their row: stock 0 refers to A3,
                        // stock 1 to A4. For Key "Now" the first cell is
                        // =EM_RealtimeQuot(A3,"Now").
                        resultArray[stockIndex, indexValueIndex] =
                            string.Format("=EM_RealtimeQuot(A{0},{1})",
                                          stockIndex + 3, "\"" + kvp.Key + "\"");
                    }
                    else
                    {
                        resultArray[stockIndex, indexValueIndex] = ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                    indexValueIndex++;
                }
            }
            return resultArray;
        }

        /// <summary>
        /// 获得实时指标函数描述
        /// </summary>
        /// <param name="selectedIndexes"></param>
        /// <param name="selectedStockCode"></param>
        /// <param name="bondReportType"></param>
        /// <returns></returns>
        public string[,] GetDisplayIndexInOneRowFunctionString_ReportType(List<KeyValuePair<string, string>> selectedIndexes,
                                                                IList<Security> selectedStockCode, int bondReportType)
        {
            // Same row-per-stock, column-per-index shape as the string version, sized by the
            // Security list itself.
            string[,] resultArray = new string[selectedStockCode.Count, selectedIndexes.Count];
            for (int stockIndex = 0; stockIndex < selectedStockCode.Count; stockIndex++)
            {
                int indexValueIndex = 0;
                string tempIndexName;
                foreach (KeyValuePair<string, string> kvp in selectedIndexes)
                {
                    if (kvp.Value.Length > 1)
                    {
                        // The formula's field name is chosen per security, so the same column can
                        // ask for different fields on bond rows and stock rows.
                        tempIndexName = GetIndexFromCodeTypeAndReportType(selectedStockCode[stockIndex], kvp.Key, bondReportType);
                        resultArray[stockIndex, indexValueIndex] =
                            string.Format("=EM_RealtimeQuot(A{0},{1})",
                                          stockIndex + 3, "\"" + tempIndexName + "\"");
                    }
                    else
                    {
                        resultArray[stockIndex, indexValueIndex] = ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                    indexValueIndex++;
                }
            }
            return resultArray;
        }

        private string GetIndexFromCodeTypeAndReportType(Security security, string indexName, int bondReportType)
        {
            // The key passes through unchanged unless the security's type code and the field both
            // match a case below.
            string tempIndexName = indexName;
            //当可转债行情时才进行处理
            if (security.StrTypeCode.Equals("8") || security.StrTypeCode.Equals("9") || security.StrTypeCode.Equals("10"))
            {
                // Only StrTypeCode "8", "9" or "10" and the five price fields PreClose, Open, Now,
                // High and Low are renamed. For example, Now with bondReportType 2 becomes
                // BondFullNow. Any report type other than 1, 2 or 3 keeps the original name.
                if (indexName.Equals("PreClose"))//昨收
                {
                    // Report type 1 picks the Net variants, 2 the Full variants, and 3 the
                    // yield-named variants.
                    switch (bondReportType)
                    {
                        case 1:
                            tempIndexName = "BondLcclose";
                            break;
                        case 2:
                            tempIndexName = "BondLfclose";
                            break;
                        case 3:
                            tempIndexName = "BondDecLcytm";
                            break;
                    }

                }
                else if (indexName.Equals("Open"))//开盘
                {
                    switch (bondReportType)
                    {
                        case 1:
                            tempIndexName = "BondNetOpen";
                            break;
                        case 2:
                            tempIndexName = "BondFullOpen";
                            break;
                        case 3:
                            tempIndexName = "BondYTMOpen";
                            break;
                    }
                }
                else if (indexName.Equals("Now"))//现价
                {
                    switch (bondReportType)
                    {
                        case 1:
                            tempIndexName = "BondNetNow";
                            break;
                        case 2:
                            tempIndexName = "BondFullNow";
                            break;
                        case 3:
                            tempIndexName = "BondNowYTM";
                            break;
                    }
                }
                else if (indexName.Equals("High"))//最高
                {
                    switch (bondReportType)
                    {
                        case 1:
                            tempIndexName = "BondNetHigh";
                            break;
                        case 2:
                            tempIndexName = "BondFullHigh";
                            break;
                        case 3:
                            tempIndexName = "BondYTMHigh";
                            break;
                    }

                }
                else if (indexName.Equals("Low"))//最低
                {
                    switch (bondReportType)
                    {
                        case 1:
                            tempIndexName = "BondNetLow";
                            break;
                        case 2:
                            tempIndexName = "BondFullLow";
                            break;
                        case 3:
                            tempIndexName = "BondYTMLow";
                            break;
                    }

                }
            }
            return tempIndexName;
        }

        /// <summary>
        /// 获得实时指标函数描述
        /// </summary>
        /// <param name="selectedIndexes"></param>
        /// <param name="selectedStockCode"></param>
        /// <param name="secuInfo"></param>
        /// <returns></returns>
        private string[,] GetDisplayIndexInOneColumnFunctionString(List<KeyValuePair<string, string>> selectedIndexes,
                                                                IList<string> selectedStockCode, Hashtable secuInfo)
        {
            // indexes × stocks array for the transposed string layout. Row order follows
            // selectedIndexes, and column order follows selectedStockCode.
            string[,] resultArray = new string[selectedIndexes.Count, selectedStockCode.Count];
            for (int stockIndex = 0; stockIndex < selectedStockCode.Count; stockIndex++)
            {
                int indexValueIndex = 0;
                foreach (KeyValuePair<string, string> kvp in selectedIndexes)
                {
                    if (kvp.Value.Length > 1)
                    {
                        // The stock code is written into the formula as a quoted literal. For code
                        // X and Key "Now" this gives =EM_RealtimeQuot("X","Now").
                        resultArray[indexValueIndex, stockIndex] =
                            string.Format("=EM_RealtimeQuot({0},{1})",
                                          "\"" + selectedStockCode[stockIndex] + "\"", "\"" + kvp.Key + "\"");
                    }
                    else
                    {
                        resultArray[indexValueIndex, stockIndex] = ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                    indexValueIndex++;
                }
            }
            return resultArray;
        }

        /// <summary>
        /// 获得实时指标函数描述
        /// </summary>
        /// <param name="selectedIndexes"></param>
        /// <param name="selectedStockCode"></param>
        /// <param name="bondReportType"></param>
        /// <returns></returns>
        private string[,] GetDisplayIndexInOneColumnFunctionString(List<KeyValuePair<string, string>> selectedIndexes,
                                                                IList<Security> selectedStockCode, int bondReportType)
        {
            // Security version of the transposed builder. It loops index-first and refers to code
            // cells in row 2 instead of quoting codes.
            string[,] resultArray = new string[selectedIndexes.Count, selectedStockCode.Count];
            int indexValueIndex = 0;
            // One CommonCalculation instance is reused for every cell to produce column names.
            CommonCalculation commonCalc = new CommonCalculation("ExcelStockHelper");
            string tempIndexName;
            foreach (KeyValuePair<string, string> kvp in selectedIndexes)
            {
                for (int stockIndex = 0; stockIndex < selectedStockCode.Count; stockIndex++)
                {
                    if (kvp.Value.Length > 1)
                    {
                        // The field is chosen per security because the bond renaming depends on
                        // each column's own security.
                        tempIndexName = GetIndexFromCodeTypeAndReportType(selectedStockCode[stockIndex], kvp.Key, bondReportType);
                        // Codes were written from B2 rightward, so stock index 0 is column 2. The
                        // formula refers to that column's cell in row 2.
                        resultArray[indexValueIndex, stockIndex] =
                          string.Format("=EM_RealtimeQuot({0}2,{1})",
                                          commonCalc.GetColumnName(stockIndex+2) , "\"" + tempIndexName + "\"");
                    }
                    else
                    {
                        resultArray[indexValueIndex, stockIndex] = ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
                    }
                }
                // The index row advances only after all stocks are filled for the current index.
                indexValueIndex++;
            }
            return resultArray;
        }
        /// <summary>
        /// 合并表格顶端单元格
        /// </summary>
        /// <param name="rowNum">行数</param>
        /// <param name="colNum">列数</param>
        private void MergeTopCell(int rowNum, int colNum)
        {
            // Merges a block anchored at A2 of the active sheet. Called with (1, 1), the block is
            // the single cell A2.
            Microsoft.Office.Interop.Excel.Range beginFillRange =
                ExcelGlobals.CurrentWorkbook.Application.get_Range("A2", Type.Missing);
            beginFillRange = beginFillRange.get_Resize(rowNum, colNum);
            beginFillRange.Merge(Type.Missing);
        }
        #endregion

        /// <summary>
        /// Historical layout grouped by index: a header row with code label, optional blank name
        /// label, date label and one date per column. Below it, one row per index and stock pair,
        /// index-major, holding code, optional name, index title and values.
        /// </summary>
        public void InsertToExcelGroupByIndexAndIndexInOneCol(List<int> allTime, List<string> index,
            Microsoft.Office.Interop.Excel.Range baseRange, Dictionary<string, string> stocks, bool isDisplayCodeAndName, string fuquan,
            bool isShowFuquanMethod)
        {
            int stock_Count = stocks.Count;

            // t is the header-row cursor one below baseRange. hqt_title walks down the title rows
            // starting two below baseRange. rl is the data corner two below and 3 or 2 to the
            // right.
            Microsoft.Office.Interop.Excel.Range t = ExcelHelper.NextCell(baseRange, Direct.Down, 1);//左上角第一个代码，名称单元格
            Microsoft.Office.Interop.Excel.Range hqt_title = ExcelHelper.NextCell(baseRange, Direct.Down, 2);//左上角的第二个代码，名称单元格
            Microsoft.Office.Interop.Excel.Range rl = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange, Direct.Down, 2),Direct.Right,isDisplayCodeAndName?3:2);
            #region 指标单元格
            t.Font.Size = 10;
            ExcelHelper.FillRange(t, new object[,] { { "证券代码" } }, true);

            // When names are shown, an empty header cell is kept above the name column so the date
            // label lines up with the title column.
            t = ExcelHelper.NextCell(t, Direct.Right, 1);
            if (isDisplayCodeAndName)
            {
                t.Font.Size = 10;
                ExcelHelper.FillRange(t,new object[,] {{""}},true);
                t = ExcelHelper.NextCell(t, Direct.Right, 1);
            }
            t.Font.Size = 10;
            ExcelHelper.FillRange(t, new object[,] { { "日期" } }, true);
            t = ExcelHelper.NextCell(t, Direct.Right, 1);

            string[,] range = new string[1, allTime.Count];
            int index1 = 0;
            foreach (int i in allTime)
            {
                // Each date int is cut into its first four, next two and last two digits joined
                // with "-". Fewer than eight digits make Substring throw.
                range[0, index1++] = string.Format("{0}-{1}-{2}", i.ToString().Substring(0, 4), i.ToString().Substring(4, 2), i.ToString().Substring(6, 2));
            }
            // Dates fill one row to the right of the date label, with a date number format and
            // font size 9.
            t = t.Application.get_Range(t, ExcelHelper.NextCell(t, Direct.Right, allTime.Count - 1));
            t.NumberFormat = "yyyy-mm-dd";
            t.Font.Size = 9;
            ExcelHelper.FillRange(t, range, true);
            #endregion

            #region 证券简称，代码

            foreach (string i in index)
            {
                #region 填充指标对应的颜色
                // For the two change-type index names, the whole group for that index gets
                // sign-colored fonts. The range spans allTime.Count columns starting three to the
                // right of the group's first row, and stock_Count rows down.
                if (i.Equals("Difference") || i.Equals("DifferRange"))
                {
                    Microsoft.Office.Interop.Excel.Range tempRange =
                        hqt_title.Application.get_Range(ExcelHelper.NextCell(hqt_title, Direct.Right, 3),
                                                 ExcelHelper.NextCell(ExcelHelper.NextCell(hqt_title, Direct.Right, allTime.Count + 2), Direct.Down, stock_Count - 1));
                    FormatConditionCellStyleRedAndBlue(tempRange);
                }
                #endregion

                // Stocks come in Dictionary enumeration order. Values only line up with these
                // title rows if ConvertDictionaryKeys2List returns keys in that same order.
                foreach (KeyValuePair<string,string> kv in stocks)
                {
                    Microsoft.Office.Interop.Excel.Range titleRange;
                    if (isDisplayCodeAndName)
                    {
                        // With names shown, each title row holds code, name and the formatted
                        // index title across four cells.
                        titleRange = hqt_title.Application.get_Range(hqt_title, ExcelHelper.NextCell(hqt_title, Direct.Right, 3));
                        titleRange.Font.Size = 10;
                        ExcelHelper.FillRange(titleRange,
                        new object[,] { { kv.Key, kv.Value, GetFormatedIndexChineseName(i, fuquan, isShowFuquanMethod) } });
                    }
                    else
                    {
                        titleRange = hqt_title.Application.get_Range(hqt_title, ExcelHelper.NextCell(hqt_title, Direct.Right, 2));
                        titleRange.Font.Size = 10;
                        ExcelHelper.FillRange(titleRange,
                        new object[,] { { kv.Key, GetFormatedIndexChineseName(i, fuquan, isShowFuquanMethod) } });
                    }
                    // hqt_title moves down one row per stock, so after each index it points at the
                    // next index group's first row.
                    hqt_title = ExcelHelper.NextCell(hqt_title, Direct.Down, 1);
                }
            }
            #endregion

            #region 数据
            Microsoft.Office.Interop.Excel.Range dataRange = rl;
            List<string> stockList = DataHelper.ConvertDictionaryKeys2List(stocks);
            // Rows of valueArray are index-major: row = indexIndex × stocks.Count + stockIndex.
            // With 3 stocks, index 1 and stock 2 land in row 5, matching the title rows above.
            string[,] valueArray = GetGroupByIndexAndIndexInOneColFunctionString(stockList, index, allTime);
            dataRange = dataRange.Application.get_Range(dataRange,
               ExcelHelper.NextCell(ExcelHelper.NextCell(dataRange, Direct.Down, valueArray.GetLength(0) - 1),
                       Direct.Right, valueArray.GetLength(1) - 1));
            // The whole value block is formatted before the looked-up values are written into it.
            dataRange = FormatRange(dataRange, false, false);
            ExcelHelper.FillRange(dataRange, valueArray, null, false, true);
            #endregion
        }

        /// <summary>
        /// 分类：证券 列：按照指标和指标
        /// </summary>
        /// <param name="allTime"></param>
        /// <param name="index"></param>
        /// <param name="baseRange"></param>
        /// <param name="stocks"></param>
        /// <param name="isDisplayCodeAndName"></param>
        /// <param name="fuquan"></param>
        /// <param name="isShowFuquanMethod"></param>
        public void InsertToExcelGroupByStockAndIndexInOneCol(List<int> allTime, List<string> index,
            Microsoft.Office.Interop.Excel.Range baseRange, Dictionary<string, string> stocks,
            bool isDisplayCodeAndName, string fuquan, bool isShowFuquanMethod)
        {
            // Same header as the index-grouped version, but the title rows are stock-major: each
            // stock lists all its indexes before the next stock.
            int stock_Count = stocks.Count;

            Microsoft.Office.Interop.Excel.Range t = ExcelHelper.NextCell(baseRange, Direct.Down, 1);//左上角第一个代码，名称单元格
            Microsoft.Office.Interop.Excel.Range hqt_title = ExcelHelper.NextCell(baseRange, Direct.Down, 2);//左上角的第二个代码，名称单元格
            // The data corner sits two rows below baseRange and past the code, optional name and
            // title columns.
            Microsoft.Office.Interop.Excel.Range rl = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange, Direct.Down, 2),Direct.Right,isDisplayCodeAndName?3:2);
            #region 指标单元格
            t.Font.Size = 10;
            ExcelHelper.FillRange(t, new object[,] { { "证券代码" } }, true);

            t = ExcelHelper.NextCell(t, Direct.Right, 1);
            if (isDisplayCodeAndName)
            {
                t.Font.Size = 10;
                ExcelHelper.FillRange(t, new object[,] { { "" } }, true);
                t = ExcelHelper.NextCell(t, Direct.Right, 1);
            }
            t.Font.Size = 10;
            ExcelHelper.FillRange(t, new object[,] { { "日期" } }, true);
            t = ExcelHelper.NextCell(t, Direct.Right, 1);

            string[,] range = new string[1, allTime.Count];
            int index1 = 0;
            foreach (int i in allTime)
            {
                // Each date int is split as four, two and two digits. Shorter ints throw in
                // Substring.
                range[0, index1++] = string.Format("{0}-{1}-{2}", i.ToString().Substring(0, 4), i.ToString().Substring(4, 2), i.ToString().Substring(6, 2));
            }
            t = t.Application.get_Range(t, ExcelHelper.NextCell(t, Direct.Right, allTime.Count - 1));
            t.NumberFormat = "yyyy-mm-dd";
            t.Font.Size = 9;
            ExcelHelper.FillRange(t, range, true);
            #endregion

            #region 证券简称，代码

            // The outer loop over stocks and inner loop over indexes give the row order that
            // GetGroupByStockAndIndexInOneColFunctionString also uses.
            foreach (KeyValuePair<string, string> kv in stocks)
            {
                foreach (string i in index)
                {
                    Microsoft.Office.Interop.Excel.Range titleRange;
                    if (isDisplayCodeAndName)
                    {
                        titleRange = hqt_title.Application.get_Range(hqt_title, ExcelHelper.NextCell(hqt_title, Direct.Right, 3));
                        titleRange.Font.Size = 10;
                        ExcelHelper.FillRange(titleRange,
                                              new object[,] { { kv.Key, kv.Value, GetFormatedIndexChineseName(i, fuquan, isShowFuquanMethod) } });
                        #region 填充指标对应的颜色
                        // With names, dates start three columns right of the title row's first
                        // cell. The colored range therefore covers offsets 3 to allTime.Count + 2
                        // on this one row; with 4 dates that is offsets 3 to 6.
                        if (i.Equals("Difference") || i.Equals("DifferRange"))
                        {
                            Microsoft.Office.Interop.Excel.Range tempRange =
                                hqt_title.Application.get_Range(ExcelHelper.NextCell(hqt_title, Direct.Right, 3),
                                                         ExcelHelper.NextCell(hqt_title, Direct.Right, allTime.Count + 2));
                            FormatConditionCellStyleRedAndBlue(tempRange);
                        }
                        #endregion
                    }
                    else
                    {
                        titleRange = hqt_title.Application.get_Range(hqt_title, ExcelHelper.NextCell(hqt_title, Direct.Right, 2));
                        titleRange.Font.Size = 10;
                        ExcelHelper.FillRange(titleRange,
                                              new object[,] { { kv.Key, GetFormatedIndexChineseName(i, fuquan, isShowFuquanMethod) } });
                        #region 填充指标对应的颜色
                        // Without the name column the dates start two columns right, so the
                        // colored range covers offsets 2 to allTime.Count + 1.
                        if (i.Equals("Difference") || i.Equals("DifferRange"))
                        {
                            Microsoft.Office.Interop.Excel.Range tempRange =
                                hqt_title.Application.get_Range(ExcelHelper.NextCell(hqt_title, Direct.Right, 2),
                                                         ExcelHelper.NextCell(hqt_title, Direct.Right, allTime.Count + 1));
                            FormatConditionCellStyleRedAndBlue(tempRange);
                        }
                        #endregion
                    }
                    hqt_title = ExcelHelper.NextCell(hqt_title, Direct.Down, 1);
                }
            }
            #endregion

            #region 数据
            Microsoft.Office.Interop.Excel.Range dataRange = rl;
            List<string> stockList = DataHelper.ConvertDictionaryKeys2List(stocks);
            // Rows are stock-major: row = stockIndex × index.Count + indexIndex. With 2 indexes,
            // stock 1 and index 1 land in row 3.
            string[,] valueArray = GetGroupByStockAndIndexInOneColFunctionString (stockList, index, allTime);
            dataRange = dataRange.Application.get_Range(dataRange,
               ExcelHelper.NextCell(ExcelHelper.NextCell(dataRange, Direct.Down, valueArray.GetLength(0) - 1),
                       Direct.Right, valueArray.GetLength(1) - 1));
            dataRange = FormatRange(dataRange, false, false);
            ExcelHelper.FillRange(dataRange, valueArray, null, false, true);
            #endregion
        }

        /// <summary>
        /// 分类：指标 排列：指标 行
        /// </summary>
        /// <param name="allTime"></param>
        /// <param name="index"></param>
        /// <param name="baseRange"></param>
        /// <param name="stocks"></param>
        /// <param name="isDisplayCodeAndName"></param>
        public void InsertToExcelGroupByIndexAndIndexInOneRow(List<int> allTime, List<string> index,
            Microsoft.Office.Interop.Excel.Range baseRange, Dictionary<string, string> stocks,
            bool isDisplayCodeAndName, string fuquan, bool isShowFuquanMethod)
        {
            int stock_Count = stocks.Count;

            // Transposed historical layout: dates run down the baseRange column, and each index
            // gets a merged title across stock_Count columns with codes, and optionally names,
            // beneath it. Value blocks sit side by side, one per index.
            Microsoft.Office.Interop.Excel.Range t = ExcelHelper.NextCell(baseRange, Direct.Right, 1);
            // The date label sits one row lower when the name row exists, so the dates begin level
            // with the first value row.
            Microsoft.Office.Interop.Excel.Range hqt_date = ExcelHelper.NextCell(baseRange, Direct.Down, isDisplayCodeAndName?2:1);
            // hqt_title is the value corner: one column right of baseRange and two or three rows
            // down, below the title, code and optional name rows.
            Microsoft.Office.Interop.Excel.Range hqt_title = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange, Direct.Down, isDisplayCodeAndName ? 3 : 2), Direct.Right, 1);

            #region 日期
            hqt_date.Font.Size = 10;
            ExcelHelper.FillRange(hqt_date, new object[,] { { "日期" } }, true);

            string[,] range = new string[allTime.Count, 1];
            int index1 = 0;
            foreach (int i in allTime)
            {
                range[index1++, 0] = string.Format("{0}-{1}-{2}", i.ToString().Substring(0, 4), i.ToString().Substring(4, 2), i.ToString().Substring(6, 2));
            }
            // Dates fill the allTime.Count cells under the label, each cut from an eight-digit int
            // as four, two and two digits.
            hqt_date = hqt_date.Application.get_Range(ExcelHelper.NextCell(hqt_date, Direct.Down, 1), ExcelHelper.NextCell(hqt_date, Direct.Down, allTime.Count));
            hqt_date.NumberFormat = "yyyy-mm-dd";
            hqt_date.Font.Size = 9;
            ExcelHelper.FillRange(hqt_date, range, true);
            #endregion

            #region 指标
            foreach (string i in index)
            {
                // The title cell is widened to stock_Count columns and merged, so one title spans
                // that index's stock columns.
                t = t.get_Resize(1, stock_Count);
                t.Merge(Type.Missing);
                t.Font.Size = 10;
                ExcelHelper.FillRange(t, new object[,] { { GetFormatedIndexChineseName(i, fuquan, isShowFuquanMethod) } });
                #region 填充指标对应的颜色
                // Change-type indexes color their block: rows 3 to allTime.Count + 2 below the
                // title, across stock_Count columns.
                if (i.Equals("Difference") || i.Equals("DifferRange"))
                {
                    Microsoft.Office.Interop.Excel.Range tempRange =
                       t.Application.get_Range(ExcelHelper.NextCell(t, Direct.Down, 3),
                                               ExcelHelper.NextCell(ExcelHelper.NextCell(t, Direct.Down, allTime.Count + 2), Direct.Right, stock_Count - 1));
                    FormatConditionCellStyleRedAndBlue(tempRange);
                }
                #endregion

                #region 证券简称，代码
                // Codes go in the row under the merged title, one per stock column, with the name
                // directly below each code when shown.
                Microsoft.Office.Interop.Excel.Range codeCell = ExcelHelper.NextCell(t, Direct.Down, 1);
                foreach (KeyValuePair<string, string> kv in stocks)
                {
                    codeCell.Font.Size = 10;
                    ExcelHelper.FillRange(codeCell, new object[,] { { kv.Key } }, true);
                    if (isDisplayCodeAndName)
                    {
                        Microsoft.Office.Interop.Excel.Range hqt_title_name = ExcelHelper.NextCell(codeCell, Direct.Down, 1);
                        hqt_title_name.Font.Size = 10;
                        ExcelHelper.FillRange(hqt_title_name, new object[,] { { kv.Value } });

                    }
                    codeCell = ExcelHelper.NextCell(codeCell, Direct.Right, 1);
                }
                #endregion

                // The next index title starts stock_Count columns further right, just after this
                // index's stocks.
                t = ExcelHelper.NextCell(t, Direct.Right, stock_Count);
            }
            #endregion

            #region 数值

            Microsoft.Office.Interop.Excel.Range dataRange = hqt_title;
            string[,] valueArray;

            int index_num = 1;
            foreach (string s1 in index)
            {
                List<string> stockList = DataHelper.ConvertDictionaryKeys2List(stocks);
                // Each index gets an allTime × stocks block of looked-up values.
                valueArray = GetGroupByIndexAndIndexInOneRowFunctionString(stockList, s1, allTime);
                dataRange = dataRange.Application.get_Range(dataRange,
                    ExcelHelper.NextCell(
                    ExcelHelper.NextCell(dataRange, Direct.Down, valueArray.GetLength(0) - 1),
                    Direct.Right, valueArray.GetLength(1) - 1));
                dataRange = FormatRange(dataRange, false, false);
                ExcelHelper.FillRange(dataRange, valueArray, null, false, true);
                // The next block corner is worked out from hqt_title and a column offset of
                // stock_Count × index_num, not from the expanded dataRange. With 3 stocks, the
                // second index's block starts 3 columns right of hqt_title.
                dataRange = ExcelHelper.NextCell(hqt_title, Direct.Right, stock_Count * index_num);
                index_num++;
            }
            #endregion
        }

        /// <summary>
        /// 分类：证券代码 排列：指标 行
        /// </summary>
        /// <param name="allTime"></param>
        /// <param name="index"></param>
        /// <param name="baseRange"></param>
        /// <param name="stocks"></param>
        /// <param name="isDisplayCodeAndName"></param>
        /// <param name="fuquan"></param>
        /// <param name="isShowFuquanMethod"></param>
        public void InsertToExcelGroupByStockAndIndexInOneRow(List<int> allTime, List<string> index,
            Microsoft.Office.Interop.Excel.Range baseRange, Dictionary<string, string> stocks,
            bool isDisplayCodeAndName,string fuquan,bool isShowFuquanMethod)
        {
            // Transposed layout grouped by stock: each stock gets a merged code title across
            // index_count columns, an optional merged name row, then one index title per column.
            // Dates run down the baseRange column.
            int index_count = index.Count;

            Microsoft.Office.Interop.Excel.Range t = ExcelHelper.NextCell(baseRange, Direct.Right, 1);
            Microsoft.Office.Interop.Excel.Range hqt_date = ExcelHelper.NextCell(baseRange, Direct.Down, isDisplayCodeAndName?2:1);
            Microsoft.Office.Interop.Excel.Range hqt_title = ExcelHelper.NextCell(ExcelHelper.NextCell(baseRange, Direct.Down, isDisplayCodeAndName ? 3 : 2), Direct.Right, 1);

            #region 日期
            hqt_date.Font.Size = 10;
            ExcelHelper.FillRange(hqt_date, new object[,] { { "日期" } }, true);
            // The cursor moves below the label, and the allTime.Count dates are written from there
            // as four, two and two digit slices of each int.
            hqt_date = ExcelHelper.NextCell(hqt_date, Direct.Down, 1);
            string[,] range = new string[allTime.Count, 1];
            int index1 = 0;
            foreach (int i in allTime)
            {
                range[index1++, 0] = string.Format("{0}-{1}-{2}",i.ToString().Substring(0, 4),i.ToString().Substring(4, 2),i.ToString().Substring(6, 2));
            }
            hqt_date = hqt_date.Application.get_Range(hqt_date, ExcelHelper.NextCell(hqt_date, Direct.Down, allTime.Count - 1));
            hqt_date.NumberFormat = "yyyy-mm-dd";
            hqt_date.Font.Size = 9;
            ExcelHelper.FillRange(hqt_date,range, true);
            #endregion

            #region 指标
            foreach (KeyValuePair<string,string> kv in stocks)
            {
                // The code title is widened to index_count columns and merged, so it spans that
                // stock's index columns.
                t = t.get_Resize(1, index_count);
                t.Merge(Type.Missing);
                t.Font.Size = 10;
                ExcelHelper.FillRange(t, new object[,] { { kv.Key } });

                Microsoft.Office.Interop.Excel.Range t1 = ExcelHelper.NextCell(t, Direct.Down, 1);
                if (isDisplayCodeAndName)
                {
                    t1 = t1.get_Resize(1, index_count);
                    t1.Merge(Type.Missing);
                    t1.Font.Size = 10;
                    ExcelHelper.FillRange(t1, new object[,] { { kv.Value } });
                }
            

                Microsoft.Office.Interop.Excel.Range t2 = null;
                // Index titles go directly under the code when names are hidden, and under the
                // name row otherwise.
                if (isDisplayCodeAndName) t2 = ExcelHelper.NextCell(t1, Direct.Down, 1);
                else t2 = t1;
                foreach (string i in index)
                {
                    t2.Font.Size = 10;
                    ExcelHelper.FillRange(t2, new object[,] { {GetFormatedIndexChineseName(i, fuquan, isShowFuquanMethod)} });
                    #region 填充指标对应的颜色
                    if (i.Equals("Difference") || i.Equals("DifferRange"))
                    {
                        // Change-type indexes color the allTime.Count cells directly under their
                        // title.
                        Microsoft.Office.Interop.Excel.Range tempRange =
                            t2.Application.get_Range(ExcelHelper.NextCell(t2, Direct.Down, 1),
                                                     ExcelHelper.NextCell(t2, Direct.Down, allTime.Count));
                        FormatConditionCellStyleRedAndBlue(tempRange);
                    }
                    #endregion
                    t2 = ExcelHelper.NextCell(t2, Direct.Right, 1);
                }

                // The next stock's title begins index_count columns to the right.
                t = ExcelHelper.NextCell(t, Direct.Right, index_count);
            }
            #endregion

            #region 数值
            
            Microsoft.Office.Interop.Excel.Range dataRange = hqt_title;

            string[,] valueArray;
            int index2 = 1;
            foreach (KeyValuePair<string, string> kv in stocks)
            {
                // Each stock gets an allTime × index block, placed at index_count × (k - 1)
                // columns right of hqt_title for the k-th stock.
                valueArray = GetGroupByStockAndIndexInOneRowFunctionString(
                    kv.Key,index,allTime);

                dataRange = dataRange.Application.get_Range(dataRange,
                    ExcelHelper.NextCell(
                    ExcelHelper.NextCell(dataRange, Direct.Down, valueArray.GetLength(0) - 1),
                    Direct.Right, valueArray.GetLength(1) - 1));
                dataRange = FormatRange(dataRange, false, false);
                ExcelHelper.FillRange(dataRange, valueArray, null, false, true);
                dataRange = ExcelHelper.NextCell(hqt_title, Direct.Right, index_count * index2);
                index2++;
            }
            #endregion
        }

        /// <summary>
        /// 按照指标和指标组合单元格
        /// </summary>
        /// <param name="stocks"></param>
        /// <param name="index"></param>
        /// <param name="allTime"></param>
        /// <returns></returns>
        private string[,] GetGroupByIndexAndIndexInOneColFunctionString(
            List<string> stocks, List<string> index,
            List<int> allTime)
        {
            // Rows are index-major, (index × stock) by date. An exception at any point is logged
            // and the partly filled array is returned, with unreached cells left null.
            string[,] resultArray = new string[index.Count * stocks.Count, allTime.Count];
            try
            {
                int indexIndex = 0;
                foreach (string ind in index)
                {
                    int stockIndex = 0;
                    foreach (string stock in stocks)
                    {
                        int timeIndex = 0;
                        foreach (int time in allTime)
                        {

                            resultArray[indexIndex * stocks.Count + stockIndex, timeIndex] =
                                           FillCell(time, stock, ind);
                            timeIndex++;
                        }
                        stockIndex++;
                    }
                    indexIndex++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return resultArray;
        }

        /// <summary>
        /// 按照证券和指标组合单元格
        /// </summary>
        /// <param name="stocks"></param>
        /// <param name="index"></param>
        /// <param name="allTime"></param>
        /// <returns></returns>
        private string[,] GetGroupByStockAndIndexInOneColFunctionString(
            List<string> stocks, List<string> index,
            List<int> allTime)
        {
            // Rows are stock-major, matching the stock-then-index title order. Exceptions are
            // logged, and the partly filled array is returned.
            string[,] resultArray = new string[index.Count * stocks.Count, allTime.Count];
            try
            {
                int stockIndex = 0;
                foreach (string stock in stocks)
                {
                    int indexIndex = 0;
                    foreach (string ind in index)
                    {
                        int timeIndex = 0;
                        foreach (int time in allTime)
                        {
                            resultArray[stockIndex * index.Count+indexIndex , timeIndex] =
                                           FillCell(time, stock, ind);
                            timeIndex++;
                        }
                        indexIndex++;
                    }
                    stockIndex++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return resultArray;
        }

        /// <summary>
        /// 指标按行排列 按照指标和指标组合单元格
        /// </summary>
        /// <param name="stockCode"></param>
        /// <param name="index"></param>
        /// <param name="allTime"></param>
        /// <returns></returns>
        private string[,] GetGroupByIndexAndIndexInOneRowFunctionString(
            List<string> stockCode, string index,
            List<int> allTime)
        {
            // Builds one index's dates × stocks block. Column order follows the stock list, and
            // exceptions are logged rather than thrown.
            string[,] resultArray = new string[allTime.Count, stockCode.Count];
            try
            {
                int stockIndex = 0;
                foreach (string stock in stockCode)
                {
                    int timeIndex = 0;
                    foreach (int time in allTime)
                    {
                        resultArray[timeIndex, stockIndex] =
                                      FillCell(time, stock, index);
                        timeIndex++;
                    }
                    stockIndex++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return resultArray;
        }

        /// <summary>
        /// 指标按行排列 按照证券和指标组合单元格
        /// </summary>
        /// <param name="stockCode"></param>
        /// <param name="index"></param>
        /// <param name="allTime"></param>
        /// <returns></returns>
        private string[,] GetGroupByStockAndIndexInOneRowFunctionString(
            string stockCode, List<string> index,
            List<int> allTime)
        {
            // Builds one stock's dates × indexes block. Column order follows the index list, and
            // exceptions are logged rather than thrown.
            string[,] resultArray = new string[allTime.Count, index.Count];
            try
            {
                int indexIndex = 0;
                foreach (string ind in index)
                {
                    int timeIndex = 0;
                    foreach (int time in allTime)
                    {
                        resultArray[timeIndex, indexIndex] =
                            FillCell(time, stockCode, ind);
                        timeIndex++;
                    }
                    indexIndex++;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return resultArray;
        }

        /// <summary>
        /// 相对于前一交易日设置条件格式
        /// </summary>
        /// <param name="tempRange"></param>
        public static void FormatConditionCellStyleRedAndBlue(Microsoft.Office.Interop.Excel.Range tempRange)
        {
            // Adds three cell-value conditions against zero to the range: negative values get font
            // color index 10, zero gets 1 and positive gets 3. These are palette indexes, not RGB
            // values.
            try
            {
                FormatCondition fcLess = ExcelHelper.AddConditionValue(tempRange, XlFormatConditionOperator.xlLess, "=0");

                fcLess.Font.ColorIndex = 10;
                FormatCondition fcEqual = ExcelHelper.AddConditionValue(tempRange, XlFormatConditionOperator.xlEqual, "=0");
                fcEqual.Font.ColorIndex = 1;
                FormatCondition fcGreater = ExcelHelper.AddConditionValue(tempRange, XlFormatConditionOperator.xlGreater, "=0");
                fcGreater.Font.ColorIndex = 3;
            }
            catch (Exception exc)
            {
                LogHelper.Error(exc);
                // The error is logged, then rethrown as a plain Exception whose message is the
                // original's ToString. Callers see the base type instead of the original exception
                // type.
                throw new Exception(exc.ToString());
            }
        }

        private static string GetFormatedIndexChineseName(string ind, string fuquan, bool isShowFuquanMethod)
        {
            // With isShowFuquanMethod, the title is followed by the fuquan text in parentheses;
            // otherwise only the title is returned.
            return isShowFuquanMethod ? string.Format("{0}({1})", GetIndexChineseName(ind), fuquan) : GetIndexChineseName(ind);
        }

        /// <summary>
        /// Static list shared by every instance. FillCell reads from it, so it must hold the K-line
        /// data for the requested codes before any InsertToExcelGroupBy... method runs.
        /// </summary>
        public static List<HistoryQuoteOneStockKLineData> StockValue =
            new List<HistoryQuoteOneStockKLineData>();

        /// <summary>
        /// Looks up one value: the first StockValue entry whose Code equals stockCode, then the
        /// first day whose Date equals time, then the property named by index.
        /// </summary>
        private static string FillCell(int time, string stockCode, string index)
        {
            string resultValue = string.Empty;
            List<HistoryQuoteOneStockKLineData> temp = StockValue.FindAll(p => p.Code.Equals(stockCode));
            HistoryQuoteOneStockKLineData datasource = temp.Count > 0 ? temp[0] : null;
            // A code absent from StockValue returns an empty string. A missing day or an empty
            // property value gets the FixValue placeholder instead.
            if (datasource == null)
                return resultValue;
            List<HistoryQuoteOneDayData> oneday_temp = datasource.OneDayDataList.FindAll(p => p.Date == time);
            HistoryQuoteOneDayData oneday_ds = oneday_temp.Count > 0 ? oneday_temp[0] : null;
            if (oneday_ds != null)
            {
                // The index string must match a public property name of HistoryQuoteOneDayData
                // exactly; an unknown name gives an empty string.
                resultValue = GetObjectPropertyValue<HistoryQuoteOneDayData>(oneday_ds, index);
            }
            if (string.IsNullOrEmpty(resultValue))
            {
                resultValue = ExcelSettingsOperator.FixValue("string", string.Empty).ToString();
            }
            return resultValue;
        }

        /// <summary>
        /// 根据指标英文名获得指标中文名称
        /// </summary>
        /// <param name="indexName"></param>
        /// <returns></returns>
        public static string GetIndexChineseName(string indexName)
        {
            // Looks up the TITLE for a CODE in the history index table. Single quotes are doubled
            // so the DataTable filter stays valid; for example, a'b becomes CODE='a''b'. A null
            // name produces the filter CODE=''.
            DataTable dt = ExcelIndexTreeData.GetHistoryStockIndex();
            string result = string.Empty;
            string filterValue = indexName == null ? indexName : indexName.Replace("'", "''");
            DataRow[] drArray = dt.Select("CODE='" + filterValue + "'");
            // With no match, a new unattached row is used, so TITLE is the column default (DBNull
            // unless set) and the result is usually an empty string. The null check never sees
            // null here.
            DataRow dr = (drArray.Length > 0 ? drArray[0] : dt.NewRow());
            if (dr != null)
            {
                result = dr["TITLE"].ToString();
            }
            return result;
        }

        /// <summary>
        /// 获得制定对像的属性值
        /// </summary>
        /// <typeparam name="T">对像类型</typeparam>
        /// <param name="t">传递的对像</param>
        /// <param name="propertyname">对像属性名</param>
        /// <returns>指定对像的属性值</returns>
        public static string GetObjectPropertyValue<T>(T t, string propertyname)
        {
            // The property is looked up on the static type T, not the runtime type of t. The name
            // match is case-sensitive, and a missing property or null value returns an empty
            // string.
            Type type = typeof(T);
            PropertyInfo property = type.GetProperty(propertyname);
            if (property == null) return string.Empty;
            object o = property.GetValue(t, null);
            return o == null ? string.Empty : o.ToString();
        }

        public static Range FormatRange(Microsoft.Office.Interop.Excel.Range range, bool isBold, bool isCenter)
        {
            // Defaults to the Numeric type, giving the four-decimal grouped number format used for
            // quote cells.
            return FormatRange(range, isBold, isCenter, DataType.Numeric);
        }

        public static Range FormatRange(Microsoft.Office.Interop.Excel.Range range, bool isBold, bool isCenter, DataType type)
        {
            // Borders are cleared first, then the number format is set through NumberFormatLocal,
            // which Excel reads in the user's locale. None leaves the existing format alone.
            range.Borders.ColorIndex = XlColorIndex.xlColorIndexNone;
            range.Borders.LineStyle = XlLineStyle.xlLineStyleNone;
            switch (type)
            {
                case DataType.Date:
                    range.NumberFormatLocal = "yyyy-mm-dd";
                    break;
                case DataType.Numeric:
                    range.NumberFormatLocal = "#,##0.0000";
                    break;
                case DataType.None:
                    break;
            }
            range.Font.Bold = isBold;
            // Every formatted range ends up in 9-point Arial, with bold as requested. The same
            // range object is returned so callers can reassign it.
            range.Font.Size = 9;
            range.Font.Name = "Arial";

            // Alignment is changed only when isCenter is true; otherwise the range returns with
            // its existing alignment.
            if (!isCenter) return range;
            range.HorizontalAlignment = HorizontalAlignment.Center;
            range.VerticalAlignment = XlVAlign.xlVAlignCenter;
            return range;
        }

        #region enum
        /// <summary>
        /// Picks the number format in FormatRange: Date gives yyyy-mm-dd, Numeric gives #,##0.0000,
        /// and None keeps the existing format.
        /// </summary>
        public enum DataType
        {
            Date = 0,
            Numeric = 1,
            None = 2
        }
        #endregion
    }
}
