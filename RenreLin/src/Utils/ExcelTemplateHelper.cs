/*
 * Opens Excel templates as new workbooks in the shared Excel application, first fetching the
 * template's record and refreshing its local copy when needed. OpenExcelTemplateByName stores the
 * record's id, version and relative path in static fields, then does nothing if a workbook with
 * that name is already open. An outdated local file is deleted and downloaded again, and its
 * version is recorded. A missing file is downloaded without recording its version.
 * OpenLocalExcelTemplate opens a local file directly.
 */
using GaldaLix.OfficeTemplate;
using GalraNix.Helper;
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.IO;
using ExcelApp = Microsoft.Office.Interop.Excel.Application;
using _Excel = Microsoft.Office.Interop.Excel;
namespace RenreLin.Utils
{
    public static class ExcelTemplateHelper
    {
        /// <summary>
        /// These three fields are overwritten from the first matching row on each
        /// OpenExcelTemplateByName call.
        /// </summary>
        private static string TemplateID;
        private static string VerNum;
        private static string RelativePath;

        /// <summary>
        /// 按文件路径打开模版文件
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FileName"></param>
        public static void OpenExcelTemplateByName(string FilePath, string FileName)
        {
            String path = Path.Combine(FilePath, FileName);
            System.Data.DataTable dt = OfficeTemplateBLL.GetTemplateByName("Excel", FileName).Tables[0];
            // With no template record, nothing is opened, even if the file exists locally.
            if (dt.Rows.Count > 0)
            {
                TemplateID = dt.Rows[0]["EID"].ToString();
                VerNum = dt.Rows[0]["VERNUM"].ToString();
                RelativePath = dt.Rows[0]["RELATIVEPATH"].ToString();
                if (!WorkBookIsOpen(FileName))
                {
                    if (File.Exists(path))
                    {
                        // 存在则比较版本
                        if (!OfficeTemplateBLL.CompareLocalVersion(TemplateID, VerNum))
                        {
                            // If the delete fails, path still names the old local file, and that
                            // file is opened.
                            if (DeleteTemplate(path))
                            {
                                path = OfficeTemplateBLL.DownloadFile(RelativePath);
                                if (path.Length > 0) OfficeTemplateBLL.UpdateLocalVersionConfig(TemplateID, VerNum);
                            }
                        }
                    }
                    else
                    {
                        // 不存在则下载
                        path = OfficeTemplateBLL.DownloadFile(RelativePath);
                    }
                    // Workbooks.Add with a path creates a new workbook based on the file as a
                    // template rather than opening the file itself.
                    _Excel._Workbook workbook = ExcelGlobals.Application.Workbooks.Add(path);
                    workbook.Activate();
                }
            }
        }

        /// <summary>
        /// Logs the error and returns false instead of throwing.
        /// </summary>
        public static bool DeleteTemplate(string fileFullName)
        {
            try
            {
                File.Delete(fileFullName);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return false;
        }

        public static bool WorkBookIsOpen(string fileName)
        {
            foreach (Microsoft.Office.Interop.Excel.Workbook workbook in ExcelGlobals.Application.Workbooks)
            {
                // This is an exact string comparison against the workbook's name, so fileName must
                // include the extension.
                if (workbook.Name == fileName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 按本地路径打开模版文件
        /// </summary>
        /// <param name="fileName">文件名（带文件后缀）</param>
        /// <param name="fileFullName">本地文件全名</param>
        public static void OpenLocalExcelTemplate(string fileName, string fileFullName)
        {
            // A missing file is skipped silently.
            if (File.Exists(fileFullName))
            {
                if (!WorkBookIsOpen(fileName))
                {
                    _Excel._Workbook workbook =
                    ExcelGlobals.Application.Workbooks.Add(fileFullName);
                    workbook.Activate();
                }
            }
        }
    }
}
