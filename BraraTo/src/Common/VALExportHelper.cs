/*
 * Opens an exported spreadsheet or confirms an export. OpenExcelFile first checks that Excel is
 * registered by its COM ProgID and then starts a process on the given path; when no opening is
 * wanted, it only shows a success box. Any exception along the way is caught and logged rather
 * than rethrown.
 */
using System;
using BraraTo.Data;
using CyriTo;
using System.Windows.Forms;
using System.Diagnostics;
using LanraVel;

namespace BraraTo.Common
{
    public class VALExportHelper
    {
        /// <summary>
        /// 判断Excel是否已安装
        /// </summary>
        /// <returns>true:安装</returns>
        private static bool codeboolisExcelInstalled()
        {
            // GetTypeFromProgID returns null when the ProgID is not registered, so a null type
            // here is taken to mean Excel is not installed.
            Type officeType = Type.GetTypeFromProgID("Excel.Application");
            return officeType != null;
        }

        /// <summary>
        /// 打开 Excel 文件
        /// </summary>
        public static void OpenExcelFile(bool bOpenFile, string OpenFilePath)
        {
            try
            {
                if (bOpenFile)
                {
                    bool isExcelInsatlled = codeboolisExcelInstalled();
                    if (!isExcelInsatlled)
                    {
                        ServiceHelper.GetService<IApp>().ShowMessageBox("提示", "请先安装Excel！", MessageBoxButtonType.YesNo, MessageBoxFormType.SuccessInfo);
                        return;
                    }
                    Process process = new Process();
                    process.StartInfo.FileName = "excel.exe";
                    process.StartInfo.FileName = OpenFilePath;
                    process.Start();
                }
                else
                    MessageBox.Show("数据导出成功");
            }
            catch (Exception ex)
            {
                // Writes three separate entries under the same category: a fixed message, then the
                // exception message, then its stack trace.
                LogWriter.Write("行情序列", "打开Excel文件失败。", LogScope.Error);
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
            }
        }
    }
}
