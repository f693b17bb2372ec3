/*
 * Opens an Excel template as a new workbook in the running Excel application.
 * OpenExcelTemplateByName looks the template up by name and records its id, version and relative
 * path in static fields. It then keeps the local copy current: a missing file is downloaded, and
 * an outdated one is deleted, downloaded again and its version recorded. Both open methods first
 * call WorkBookIsOpen, so nothing is added when a workbook with that name is already open.
 */
using GaldaLix.OfficeTemplate;
using GalraNix.Entity;
using GalraNix.Helper;
using GalraNix.Security;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace RenreLin.Utils
{
    public static class ExcelTemplateHelper
    {
        /// <summary>
        /// Filled from the first matching row on each OpenExcelTemplateByName call and shared by
        /// all callers, so every call overwrites the values left by the previous one.
        /// </summary>
        private static string TemplateID;
        private static string VerNum;
        private static string RelativePath;

        /// <summary>
        /// 根据名称打开Excel模版
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FileName"></param>
        public static void OpenExcelTemplateByName(string FilePath, string FileName)
        {
            string filefullname = Path.Combine(FilePath, FileName);

            DataTable dt_tabel = OfficeTemplateBLL.GetTemplateByName("Excel", FileName).Tables[0];

            // If no template row matches the name, nothing is opened.
            if (dt_tabel.Rows.Count > 0)
            {
                TemplateID = dt_tabel.Rows[0]["EID"].ToString();
                VerNum = dt_tabel.Rows[0]["VERNUM"].ToString();
                RelativePath = dt_tabel.Rows[0]["RELATIVEPATH"].ToString();
                if (WorkBookIsOpen(FileName) == false)
                {
                    if (File.Exists(filefullname))
                    {
                        //判断版本
                        if (OfficeTemplateBLL.CompareLocalVersion(TemplateID, VerNum) == false)
                        {
                            // If deletion fails, the old local file is kept and opened as it is.
                            // The version record is updated only when the download returns a
                            // non-empty path.
                            if (DeleteTemplate(filefullname) == true)
                            {
                                filefullname = OfficeTemplateBLL.DownloadFile(RelativePath);
                                if (filefullname.Length > 0) OfficeTemplateBLL.UpdateLocalVersionConfig(TemplateID, VerNum);
                            }
                        }
                    }
                    else
                    {
                        filefullname = OfficeTemplateBLL.DownloadFile(RelativePath);
                    }
                    // Workbooks.Add with a path creates a new workbook based on that file rather
                    // than opening the file itself.
                    Workbook book = ((_Application)ExcelGlobals.Application).Workbooks.Add(filefullname);
                    book.Activate();
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="fileFullName"></param>
        /// <returns></returns>
        public static bool DeleteTemplate(string fileFullName)
        {
            // Returns true whenever File.Delete does not throw, which includes a path that does
            // not exist. Any exception is logged and gives false.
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

        /// <summary>
        /// 判断是否已打开
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool WorkBookIsOpen(string fileName)
        {
            // Compares the workbook's Name with the given name exactly, case included.
            foreach (Workbook wb in ((_Application)ExcelGlobals.Application).Workbooks)
            {
                if (wb.Name == fileName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 打开本地Excel模板
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileFullName"></param>
        public static void OpenLocalExcelTemplate(string fileName, string fileFullName)
        {
            if (File.Exists(fileFullName))
            {
                if (WorkBookIsOpen(fileName) == false)
                {
                    Workbook book = ((_Application)ExcelGlobals.Application).Workbooks.Add(fileFullName) as Workbook;
                    book.Activate();
                }
            }
        }
    }
}
