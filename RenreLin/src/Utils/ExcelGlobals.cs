/*
 * Keeps the running Excel application and a ribbon in static fields shared by the whole process,
 * and derives the active workbook, sheet, custom properties, range and cell from that application
 * on every read. Init sets the application and must run before the derived properties, add-in
 * loading or the size limits are used, since they dereference Application. Each derived property
 * calls the one above it, so reading CurrentSingleCell evaluates the range, worksheet and workbook
 * again. The class also installs add-ins from a file path and reports the sheet size for the Excel
 * version.
 */
using System;
using System.Collections;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using EmOfficeInterface.MainRibbon;
using Microsoft.Office.Interop.Excel;
using GalraNix.Helper;


namespace RenreLin.Utils
{
    public sealed class ExcelGlobals
    {
        private static Excel.Application application;
        private static IMainRibbon ribbon;
        /// <summary>
        /// The table is only stored and returned here; filling it is left to callers.
        /// </summary>
        private static Hashtable versionAndExcelPath;

        public static Excel.Application Application
        {
            get
            {
                return application;
            }
            set
            {
                application = value;
            }
        }
        /// <summary>
        /// 单位-文号-版本对应的Excel文件路径
        /// </summary>
        public static Hashtable VersionAndExcelPath
        {
            get
            {
                return versionAndExcelPath;
            }
            set
            {
                versionAndExcelPath = value;
            }
        }
        public static IMainRibbon Ribbon
        {
            get
            {
                return ribbon;
            }
            set
            {
                ribbon = value;
            }
        }

        public static Excel.Workbook CurrentWorkbook
        {
            get
            {
                // Reading the workbook has a side effect: when no workbook is active, a new blank
                // one is added and returned.
                if (ExcelGlobals.Application.ActiveWorkbook == null)
                    ExcelGlobals.Application.Workbooks.Add(Type.Missing);
                return ExcelGlobals.Application.ActiveWorkbook;
            }
        }

        public static Excel.Workbooks Workbooks
        {
            get
            {
                return ExcelGlobals.Application.Workbooks;
            }
        }

        public static Excel.Worksheet CurrentWorksheet
        {
            get
            {
                if (ExcelGlobals.CurrentWorkbook != null)
                {
                    return (Excel.Worksheet)ExcelGlobals.CurrentWorkbook.ActiveSheet;
                }
                return null;
            }
        }

        public static Office.DocumentProperties CurrentDocumentProperties
        {
            get
            {
                if (ExcelGlobals.CurrentWorkbook != null)
                {
                    return (Office.DocumentProperties)ExcelGlobals.CurrentWorkbook.CustomDocumentProperties;
                }
                return null;
            }
        }

        public static Excel.Range CurrentRange
        {
            get
            {
                if (ExcelGlobals.CurrentWorksheet != null)
                {
                    // When no cell is active, ActiveCell is null and the range falls back to A1 on
                    // the active sheet.
                    return ExcelGlobals.CurrentWorksheet.Application.ActiveCell ?? ExcelGlobals.CurrentWorksheet.Application.get_Range("A1", Type.Missing);
                }
                return null;
            }
        }

        public static Excel.Range CurrentSingleCell
        {
            get
            {
                if (ExcelGlobals.CurrentRange != null)
                {
                    // Cells[1, 1] is relative to the range, so for a range starting at B2 it
                    // returns B2.
                    return ExcelGlobals.CurrentRange.Cells[1, 1] as Excel.Range;
                }
                return null;
            }
        }
        public static void Init(Excel.Application app,IMainRibbon ribbon)
        {
            // Sets the shared product flag before storing the application, so code in GalraNix
            // sees Excel as the host.
            GalraNix.Globals.GlobalsOffice.CurrentProduct = GalraNix.Globals.OfficeProduct.Excel;
            ExcelGlobals.Application = app;
            ExcelGlobals.Ribbon = ribbon;
        }
        /// <summary>
        /// This overload does not touch Ribbon, so RibbonDo works only after the other overload has
        /// set a ribbon.
        /// </summary>
        public static void Init(Excel.Application app)
        {
            GalraNix.Globals.GlobalsOffice.CurrentProduct = GalraNix.Globals.OfficeProduct.Excel;
            ExcelGlobals.Application = app;
        }
        public static void RibbonDo(string Range, string Value, string OldValue)
        {
            // The call is forwarded with its arguments unchanged.
            ExcelGlobals.Ribbon.Do(Range, Value, OldValue);
        }
        /// <summary>
        /// 把一个xTender UDF加入Excel的加载项中, 根据load参数，加载Add In
        /// </summary>
        /// <param name="progID">PIA的接口名称</param>
        /// <param name="load">True为加载，False为取消加载</param>
        /// <returns></returns>
        public static bool LoadUDFs(string progID, bool load)
        {
            bool rt = false;
            try
            {
                // Only a path to an existing file is added; any other value returns false without
                // calling Excel.
                if (System.IO.File.Exists(progID))
                {
                    // The second argument asks Excel to copy the add-in file when it is added.
                    Microsoft.Office.Interop.Excel.AddIn loadedAddIn = Application.AddIns.Add(progID, true);
                    loadedAddIn.Installed = load;
                    // The installed state is read back, so unloading successfully with load =
                    // false returns false.
                    rt = loadedAddIn.Installed;
                }
            }
            catch (Exception ex)
            {
                rt = false;
                LogHelper.Error(ex);
            }
            return rt;
        }
        /// <summary>
        /// 把一个xTender UDF加入Excel的加载项中, 设置状态为加载
        /// </summary>
        /// <param name="progID">PIA的接口名称</param>
        /// <returns></returns>
        public static bool LoadUDFs(string progID)
        {
            return LoadUDFs(progID, true);
        }
        /// <summary>
        /// Each read parses Application.Version; a version string that is not a number throws
        /// FormatException.
        /// </summary>
        public static int Excel_MaxRow
        {
            get
            {
                // Version is a string such as "12.0", read with the invariant culture. Version 11
                // and below has 65536 rows, but 65535 is returned here.
                return Double.Parse(Application.Version, System.Globalization.CultureInfo.InvariantCulture) > 11 ? 1048576 : 65535;
            }
        }
        public static int Excel_MaxColumn
        {
            get
            {
                // For version "12.0", 12 > 11 gives 16384 columns (A to XFD); versions 11 and
                // below give 256 (A to IV).
                return Double.Parse(Application.Version, System.Globalization.CultureInfo.InvariantCulture) > 11 ? 16384 : 256;
            }
        }
    }
}
