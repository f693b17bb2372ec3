/*
 * Imports variety lists from an Excel workbook or a delimited text file. Both entry points read
 * raw rows into string arrays and return null with a message when reading fails or no rows remain.
 * When CodeWeight content is asked for, files without weights are rejected. Each remaining row is
 * turned into an InOutRecord marked as an import. Errors come back through the out message rather
 * than as exceptions, except for running out of memory while reading text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using DevExpress.XtraEditors;

using NPOI.SS.UserModel;
using QualaFen.Models;
using RenviLin;
namespace QualaFen.Utility
{
    /// <summary>
    ///导入导出帮助类（-- -- 量价指标监控系统 -- --）
    /// </summary>
    public sealed class IOFileHelper
    {
        object missing = System.Reflection.Missing.Value;

        #region Excel表格导入
        /// <summary>
        /// 获取品种排序数据集
        /// </summary>
        /// <param name="filePathName">完整文件路径名</param>
        /// <param name="contentType">数据类型</param>
        /// <param name="message">错误提示</param>
        /// <returns>返回结果集</returns>
        public static List<InOutRecord> GetVarietiesByExcel(string filePathName, ImportFileContentType contentType, out string message)
        {
            message = string.Empty;

            // A read error arrives as a message, and the partly read list is discarded by
            // returning null.
            List<string[]> fileData = GetFileData(filePathName, out message);
            if (!string.IsNullOrEmpty(message))
            {
                return null;
            }
            // A sheet with no rows below the header gives nothing to import.
            if (fileData.Count == 0)
            {
                return null;
            }

            // Only CodeWeight content requires a weight column; the other content types accept
            // rows with or without one.
            bool needWeight = (contentType == ImportFileContentType.CodeWeight);
            // Only the first row's width is checked. Excel rows always have two entries, so for
            // them only the all-empty second-column test applies.
            bool withoutWeight = (fileData[0].Length == 1) ||
                                    (fileData[0].Length == 2 &&
                                     fileData.TrueForAll(x => string.IsNullOrEmpty(x[1])));

            if (needWeight && withoutWeight)
            {
                message = "File content error:  without weight info!";
                return null;
            }

            return Cast2Variety(contentType, fileData);
        }
        #endregion

        #region 文本文件导入
        /// <summary>
        /// 根据文本文件获取品种列表
        /// </summary>
        /// <param name="filePathName">文件路径</param>
        /// <param name="contentType">文件类型</param>
        /// <param name="spliter">文本文件切分符</param>
        /// <param name="message">错误提示</param>
        /// <returns>品种信息集合</returns>
        public static List<InOutRecord> GetVarietiesByTextFile(string filePathName, ImportFileContentType contentType, char spliter, out string message)
        {
            message = string.Empty;

            // For CodeWeight, the reader stops at the first non-empty line without the splitter
            // and sets a message, which leads to null here.
            List<string[]> fileData = GetFileData(contentType, filePathName, spliter, out message);
            if (!string.IsNullOrEmpty(message))
            {
                return null;
            }
            // A file of blank lines only gives nothing to import.
            if (fileData.Count == 0)
            {
                return null;
            }

            bool needWeight = (contentType == ImportFileContentType.CodeWeight);
            // GetFileData has already rejected CodeWeight lines that lack the splitter, so here
            // only an all-empty second column can fail the check, as with lines such as "A1,"
            // split on ','.
            bool withoutWeight = (fileData[0].Length == 1) ||
                                    (fileData[0].Length == 2 &&
                                     fileData.TrueForAll(x => string.IsNullOrEmpty(x[1])));

            message = string.Empty;
            if (needWeight && withoutWeight)
            {
                message = "File content error:  without weight info!";
                return null;
            }

            return Cast2Variety(contentType, fileData);
        }


        /// <summary>
        /// 读取 Excel 文件第一个工作表中 A、B 两列的数据（从第二行开始）
        /// </summary>
        /// <param name="fileName">Excel 文件的完整路径</param>
        /// <param name="message">取数据时，出现的错误讯息</param>
        /// <returns>列表数组</returns>
        public static List<string[]> GetFileData(string fileName, out string message)
        {
            List<string[]> fileDataContent = new List<string[]>();

            message = string.Empty;

            try
            {
                // WorkbookFactory detects the workbook format from the stream, and only the first
                // sheet is read.
                using (FileStream stream = File.OpenRead(fileName))
                {
                    ISheet sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                    // 第一行是表头，从第二行读起
                    for (int i = 1; i <= sheet.LastRowNum; i++)
                    {
                        // LastRowNum is the zero-based index of the last row, so a header-only
                        // sheet gives an empty list. Missing rows or cells become null entries,
                        // which means every row array has exactly two items.
                        IRow row = sheet.GetRow(i);
                        string[] singleRowData =
                            new string[2]{row == null || row.GetCell(0) == null ? null : row.GetCell(0).ToString(),
                                          row == null || row.GetCell(1) == null ? null : row.GetCell(1).ToString()};
                        fileDataContent.Add(singleRowData);
                    }
                }
            }
            catch (Exception e)
            {
                // Open or parse failures come back as the message, together with whatever rows
                // were already read.
                message = e.Message;
            }

            return fileDataContent;
        }

        /// <summary>
        /// 文本文件转List<String[]>
        /// 行               数组
        /// 小于 100 行
        /// </summary>
        /// <param name="contentType">文件内容类型(品种+权重, 仅含品种代码, 全部为汇率)</param>
        /// <param name="filePathName">文本文件的完整路径</param>
        /// <param name="spliter">文本文件分割符</param>
        /// <returns>列表数组</returns>
        public static List<string[]> GetFileData(ImportFileContentType contentType, string filePathName, char spliter, out string message)
        {
            List<string[]> fileDataContent = new List<string[]>();

            message = string.Empty;

            try
            {
                using (StreamReader fileReader = new StreamReader(filePathName))
                {
                    string lineString = string.Empty;

                    // The loop ends when ReadLine returns null at the end of the file; empty lines
                    // are skipped and add no row.
                    while (lineString != null)
                    {
                        lineString = fileReader.ReadLine();
                        if (lineString != null && lineString.Length > 0)
                        {
                            if (contentType == ImportFileContentType.CodeWeight &&
                                lineString.IndexOf(spliter) <= -1)
                            {
                                message = "文件无法导入";
                                break;
                            }
                            // Split keeps empty fields, so with splitter ',' the line "A1,0.5"
                            // gives ["A1","0.5"] and "A1," gives ["A1",""].
                            fileDataContent.Add(lineString.Split(spliter));
                        }
                    }

                    fileReader.Close();
                }
            }
            catch (System.OutOfMemoryException ex)
            {
                message = "内存不足，无法为返回的字符串分配缓冲区: " + ex.Message;
                // Out-of-memory is rethrown with the message text instead of being returned,
                // unlike the other failures below.
                throw new OutOfMemoryException(message);
            }
            catch (System.IO.IOException ex)
            {
                message = " 发生 I/O 错误: " + ex.Message;
            }
            catch (Exception ex)
            {
                message = " 发生错误: " + ex.Message;
            }

            return fileDataContent;
        }

        /// <summary>
        /// 将导入的文件内容转化为品种列表，如果权重无效，则权重设置为 '--'
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="fileData"></param>
        /// <returns></returns>
        private static List<InOutRecord> Cast2Variety(ImportFileContentType contentType, List<string[]> fileData)
        {
            List<InOutRecord> varietys = new List<InOutRecord>();
            int count = fileData.Count;
            bool needWeight = (contentType == ImportFileContentType.CodeWeight);
            bool hasWeight = fileData[0].Length > 1;
            bool useSysWeight = needWeight && hasWeight;

            for (int i = 0; i < count; i++)
            {
                // Codes are trimmed before lookup, and GetVarietyByCode is called once per row in
                // file order.
                string varietyCode = fileData[i][0].Trim();

                VarietyDynamicInfo variety = DataRetriverHelper.GetVarietyByCode(varietyCode);

                //非全汇率文件权重可能为空,根据用户的反馈权重放到变量属性中
                string weight = "--";
                // A weight is kept as its trimmed text only when it parses as a double: " 0.25 "
                // becomes "0.25", while "abc" leaves "--". Any columns past the second are
                // ignored.
                if (fileData[i].Length > 1)
                {
                    double tempW;
                    string tempWString = fileData[i][1].Trim();
                    if (double.TryParse(tempWString, out tempW))
                        weight = tempWString;
                }
                // Each record reads DateTime.Now separately, so timestamps within one import can
                // differ slightly.
                varietys.Add(new InOutRecord()
                    {
                        CurrentVarietyInfo = variety,
                        Weight = weight,
                        Operate = OperateType.ImportOperation,
                        OperateDate = DateTime.Now
                    });
            }

            return varietys;
        }

        #endregion
    }
}
