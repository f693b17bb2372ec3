/*
 * Gives the whole add-in one static place to reach the running Excel Application and the ribbon,
 * and derives the active workbook, sheet, cell and custom document properties from them on each
 * read. Init must run before any member that dereferences Application or application, or that
 * member throws NullReferenceException. The static constructor captures a synchronization context
 * on whichever thread first touches the class. PostActionBackToExcel and SendActionBackToExcel
 * marshal delegates through that context. Version-dependent sheet limits and lazily loaded Excel
 * settings are exposed here too.
 */
namespace GalraNix.Globals
{
    using System;
    using EmOfficeInterface.MainRibbon;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    using System.Threading;
    using System.Windows.Forms;
    using GalraNix.Helper;
    using GalraNix.Entity;
    using GalraNix.XmlConfigData;
    using Application = Microsoft.Office.Interop.Excel.Application;

    public sealed class ExcelGlobal
    {
        private static Application application;
        private static IMainRibbon ribbon;
        private static Type s_ApplicationType;
        public static SynchronizationContext _excelContext;
        private static Form customForm;

        static ExcelGlobal()
        {
            // By default, creating a Windows Forms control on a thread with no context installs a
            // WindowsFormsSynchronizationContext as Current. So the off-screen form, which is
            // never shown, makes Current non-null for the capture below.
            if (SynchronizationContext.Current == null)
            {
                customForm = new Form();
                customForm.Size = new System.Drawing.Size(200, 200);
                customForm.Location = new System.Drawing.Point(10000, 10000);
                _excelContext = SynchronizationContext.Current;
                LogHelper.Error("ExcelGlobal _excelContext initialize finished!");
            }
            else
            {
                _excelContext = SynchronizationContext.Current;
                LogHelper.Error("ExcelGlobal _excelContext is SynchronizationContext.Current!");
            }
        }

        public static Application Application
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

        public static Workbook CurrentWorkbook
        {
            get
            {
                // Excel returns null here when no workbook is open, and the properties below check
                // for that before going deeper.
                return ((_Application)Application).ActiveWorkbook;
            }
        }

        public static Workbooks Workbooks
        {
            get
            {
                return ((_Application)Application).Workbooks;
            }
        }

        public static Worksheet CurrentWorksheet
        {
            get
            {
                if (CurrentWorkbook != null)
                {
                    return (Worksheet)((_Workbook)CurrentWorkbook).ActiveSheet;
                }
                return null;
            }
        }

        public static DocumentProperties CurrentDocumentProperties
        {
            get
            {
                if (CurrentWorkbook != null)
                {
                    return (DocumentProperties)((_Workbook)CurrentWorkbook).CustomDocumentProperties;
                }
                return null;
            }
        }

        public static Microsoft.Office.Interop.Excel.Range CurrentRange
        {
            get
            {
                if (CurrentWorksheet != null)
                {
                    // If ActiveCell is null, the range "A1" is taken through Application, which
                    // resolves it on the active sheet.
                    return ((_Application)((_Worksheet)CurrentWorksheet).Application).ActiveCell ?? ((_Application)((_Worksheet)CurrentWorksheet).Application).get_Range("A1", Type.Missing);
                }
                return null;
            }
        }

        public static Microsoft.Office.Interop.Excel.Range CurrentSingleCell
        {
            get
            {
                if (CurrentRange != null)
                {
                    // The Cells indexer is 1-based, so Cells[1, 1] is the top-left cell of the
                    // range. Each use of CurrentRange walks the whole COM chain again.
                    return CurrentRange.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range;
                }
                return null;
            }
        }

        public static void Init(Application app, IMainRibbon ribbon)
        {
            GlobalsOffice.CurrentProduct = OfficeProduct.Excel;
            Application = app;
            Ribbon = ribbon;
        }

        /// <summary>
        /// Unlike the two-argument overload, this leaves Ribbon as it was, so RibbonDo throws
        /// NullReferenceException if no ribbon was ever set.
        /// </summary>
        public static void Init(Application app)
        {
            GlobalsOffice.CurrentProduct = OfficeProduct.Excel;
            Application = app;   
        }

        public static void RibbonDo(string Range, string Value, string OldValue)
        {
            Ribbon.Do(Range, Value, OldValue);
        }

        /// <summary>
        /// If an installed add-in has progID's file name (case-insensitive), the method returns true
        /// without adding progID. Otherwise it adds progID and returns its Installed state. The
        /// AddIns collection is 1-based. Any exception is logged and returns false.
        /// </summary>
        public static bool LoadUDFs(string progID, bool load)
        {
            bool result = false;
            try
            {
                // The count is read once. The loop keeps going after a match, which changes
                // nothing, since result only moves from false to true.
                int count = ((_Application)Application).AddIns.Count;
                for (int i = 1; i <= count; i++)
                {
                    if (string.Equals(((_Application)Application).AddIns[i].Name, System.IO.Path.GetFileName(progID), StringComparison.OrdinalIgnoreCase) && ((_Application)Application).AddIns[i].Installed)
                    {
                        result = true;
                    }
                }
                if (!result)
                {
                    AddIn add = ((_Application)Application).AddIns.Add(progID, true);
                    add.Installed = load;
                    result = add.Installed;
                }
            }
            catch (Exception ex)
            {
                result = false;
                LogHelper.Error("加载xla出错:" + ex);
            }
            return result;
        }

        public static bool LoadUDFs(string progID)
        {
            return LoadUDFs(progID, true);
        }

        public static void DisableScreenUpdating()
        {
            application.ScreenUpdating = false;
        }

        public static void EnableScreenUpdating()
        {
            application.ScreenUpdating = true;
        }

        public static void PostActionBackToExcel(MethodInvoker action)
        {
            // Post queues the work and returns at once, so the caller never sees the action's
            // exceptions. A plain SynchronizationContext created here runs posted work on a
            // thread-pool thread, not on the thread captured at startup.
            if(_excelContext == null)
            {
                LogHelper.Error("_excelContext is null!");
                _excelContext = new SynchronizationContext();
            }
            _excelContext.Post((obj) =>
            {
                bool willAgain = false;
                int tryCount = 0;
                do
                {
                    try
                    {
                        action();
                        willAgain = false;

                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error("action执行异常:" + ex);
                        willAgain = true;
                        tryCount += 1;
                    }
                    // Failures before a retry sleep 1 s, 2 s, up to 5 s. That allows at most six
                    // attempts and 15 s of sleep on the thread running the action; a success or
                    // the last failure sleeps 0 ms.
                    if (willAgain && tryCount <= 5) Thread.Sleep(tryCount * 1000);
                } while (willAgain && tryCount <= 5);
            }, null);
        }

        public static void SendActionBackToExcel(MethodInvoker action)
        {
            if (_excelContext == null)
            {
                _excelContext = new SynchronizationContext();
            }
            // Send blocks until the action finishes and has no retry; an exception from the action
            // reaches the caller.
            _excelContext.Send((obj) => { action(); }, null);
        }

        public static int Excel_MaxRow
        {
            get
            {
                // Version is parsed with the invariant culture, so "16.0" reads as 16 on any
                // locale. Any version above 11 gives 1048576 rows, while "11.0" gives 65535.
                if (double.Parse(ExcelGlobal.Application.Version, System.Globalization.CultureInfo.InvariantCulture) > 11D)
                {
                    return 1048576;
                }
                return 65535;
            }

        }

        public static int Excel_MaxColumn
        {
            get
            {
                // This uses the same version test as Excel_MaxRow: above 11 gives 16384 columns,
                // otherwise 256.
                if (double.Parse(ExcelGlobal.Application.Version, System.Globalization.CultureInfo.InvariantCulture) > 11D)
                {
                    return 16384;
                }
                return 256;
            }

        }

        public static Type ApplicationType
        {
            get
            {
                if (s_ApplicationType == null)
                {
                    // The type is cached on first read and is not refreshed if Application is
                    // replaced later.
                    s_ApplicationType = application.GetType();
                }
                return s_ApplicationType;
            }
        }

        static private ExcelSetting _excelSettings = null;
        public static ExcelSetting ExcelSettings { get {
            // Settings load on first read, and assigning null makes the next read load them again.
            // There is no locking around the check.
            if (_excelSettings == null)
            {
                _excelSettings = ExcelSettingsOperator.GetExcelSettings();
            }
            return _excelSettings;
        }
            set {
                _excelSettings = value;
            } }
    }
}
