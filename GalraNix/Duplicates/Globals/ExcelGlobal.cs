/*
 * Holds the Excel application and ribbon in static fields and derives the active workbook,
 * worksheet, cell and document properties from them through COM on every read. It also runs
 * actions on a synchronization context captured when the class is first used, loads add-ins, and
 * reports grid limits based on the Excel version. Init must run before any member that touches
 * Application, and the two-argument overload is needed before RibbonDo.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Emoffice = EmOfficeInterface.MainRibbon;
using GalraNix.Entity;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using System.Threading;
using System.Windows.Forms;

namespace GalraNix.Globals
{
    /// <summary>
    /// 拿取当前全局变量
    /// </summary>
    public sealed class ExcelGlobal
    {
        /// <summary>
        /// Target of PostActionBackToExcel and SendActionBackToExcel. The static constructor sets
        /// it from whichever thread first touches the class.
        /// </summary>
        public static SynchronizationContext _excelContext;
        private static Excel.Application application;

        /// <summary>
        /// Kept in a static field; constructing it is what gives the thread a Windows Forms
        /// synchronization context.
        /// </summary>
        private static System.Windows.Forms.Form customForm;
        static ExcelGlobal()
        {
            if (SynchronizationContext.Current == null)
            {
                customForm = new Form();
                customForm.Size = new System.Drawing.Size(200, 200);
                // Placed far off-screen; nothing here shows the form.
                customForm.Location = new System.Drawing.Point(10000, 10000);

                _excelContext = System.Threading.SynchronizationContext.Current;
                GalraNix.Helper.LogHelper.Error("ExcelGlobal _excelContext initialize finished!");
            }
            else
            {
                _excelContext = System.Threading.SynchronizationContext.Current;
                GalraNix.Helper.LogHelper.Error("ExcelGlobal _excelContext is SynchronizationContext.Current!");
            }
        }



        public static Excel.Application Application
        {
            get
            {
                return ExcelGlobal.application;
            }
            set
            {
                ExcelGlobal.application = value;
            }
        }
        private static Emoffice.IMainRibbon ribbon;
        public static Emoffice.IMainRibbon Ribbon
        {
            get
            {
                return ExcelGlobal.ribbon;
            }
            set
            {
                ExcelGlobal.ribbon = value;
            }
        }

        /// <summary>
        /// Each read goes back to Excel through COM, so the result follows whatever workbook is
        /// active at that moment.
        /// </summary>
        public static Excel.Workbook CurrentWorkbook
        {
            get { return Application.ActiveWorkbook; }
        }

        public static Excel.Workbooks Workbooks
        {
            get
            {
                return Application.Workbooks;
            }
        }

        public static Excel.Worksheet CurrentWorksheet
        {
            get
            {
                if (CurrentWorkbook != null)
                {
                    return (Excel.Worksheet)CurrentWorkbook.ActiveSheet;
                }
                return null;
            }
        }


        public static Microsoft.Office.Core.DocumentProperties CurrentDocumentProperties
        {
            get
            {
                if (CurrentWorkbook != null)
                {
                    return (Microsoft.Office.Core.DocumentProperties)CurrentWorkbook.CustomDocumentProperties;
                }
                return null;
            }
        }
        public static Excel.Range CurrentRange
        {
            get
            {
                if (CurrentWorksheet != null)
                {
                    // Falls back to cell A1 when Excel reports no active cell.
                    return CurrentWorksheet.Application.ActiveCell ?? CurrentWorksheet.Application.get_Range("A1", Type.Missing);
                }
                return null;
            }
        }

        public static Excel.Range CurrentSingleCell
        {
            get
            {
                if (CurrentRange != null)
                {
                    // Returns the top-left cell of CurrentRange; for a range B2:D5 this would be
                    // B2.
                    return CurrentRange.Cells[1, 1] as Excel.Range;
                }
                return null;
            }
        }

        /// <summary>
        /// Sets the product and both statics; the one-argument overload below leaves Ribbon as it
        /// was.
        /// </summary>
        public static void Init(Excel.Application app, Emoffice.IMainRibbon ribbon)
        {
            GlobalsOffice.CurrentProduct = OfficeProduct.Excel;
            ExcelGlobal.Application = app;
            ExcelGlobal.Ribbon = ribbon;

        }

        public static void Init(Excel.Application app)
        {
            GlobalsOffice.CurrentProduct = OfficeProduct.Excel;
            ExcelGlobal.Application = app;
        }

        public static void RibbonDo(string Range, string Value, string OldValue)
        {
            Ribbon.Do(Range, Value, OldValue);
        }

        /// <summary>
        /// Compares each add-in's Name with the file-name part of progID, ignoring case. If a match
        /// is already installed, returns true without adding anything. Otherwise it adds the file
        /// with copying enabled, sets Installed to load, and returns the resulting Installed state.
        /// Any exception is logged and gives false.
        /// </summary>
        public static bool LoadUDFs(string progID, bool load)
        {
            bool isload = false;
            try
            {
                for (int i = 1; i <= Application.AddIns.Count; i++)
                {
                    if (string.Equals(Application.AddIns[i].Name, System.IO.Path.GetFileName(progID), StringComparison.OrdinalIgnoreCase) && Application.AddIns[i].Installed) isload = true;
                }
                if (!isload)
                {
                    Excel.AddIn addin = Application.AddIns.Add(progID, true);
                    addin.Installed = load;
                    isload = addin.Installed;
                }
            }
            catch(Exception ex)
            {
                isload = false;
                LogHelper.Error("加载xla出错:" + ex);
            
            }
            return isload;
        }
        public static bool LoadUDFs(string progID)
        {

            return LoadUDFs(progID, true);
        }

        public static void DisableScreenUpdating()
        {
            // Uses the field directly, so it needs Init to have run first.
            application.ScreenUpdating = false; 


       }

        public static void EnableScreenUpdating()
        {
             application.ScreenUpdating = true; 


        }
        /// <summary>
        /// 把一个事件Post回调回来,执行action
        /// </summary>
        public static void PostActionBackToExcel(System.Windows.Forms.MethodInvoker action)
        {
            // A plain SynchronizationContext's Post queues the work to the thread pool instead of
            // Excel's thread.
            if(_excelContext ==null )
            {
               LogHelper.Error("_excelContext is null!");
               _excelContext = new SynchronizationContext();
            }
            _excelContext.Post(obj =>
            {
                System.Windows.Forms.MethodInvoker invoke = action;
                bool isError = false;
                int retryNum = 0;
                // Tries the action up to six times. Failures 1 to 5 sleep 1, 2, 3, 4 and 5 seconds
                // before retrying, 15 seconds in all. After the sixth failure retryNum reaches 6
                // and the loop exits without sleeping. The sleeps block the thread the context
                // runs on.
                do
                {
                    try
                    {

                        invoke();
                        isError = false;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error("action执行异常:" + ex);
                        isError = true;
                        retryNum++;
                    }
                    if (isError && retryNum < 6) System.Threading.Thread.Sleep(retryNum * 1000);
                }
                while (isError && retryNum < 6);
            }, null);
        }
        /// <summary>
        /// 把一个事件Send回调回来,执行action
        /// </summary>
        public static void SendActionBackToExcel(System.Windows.Forms.MethodInvoker action)
        {
            if (_excelContext == null)
            {
                // With a plain SynchronizationContext, Send runs the delegate inline on the
                // caller's thread.
                _excelContext = new SynchronizationContext();
            }
            _excelContext.Send(obj =>
            {
                System.Windows.Forms.MethodInvoker invoke = action;
                // There is no try/catch here, so unlike the Post path, exceptions reach the caller
                // of Send.
                invoke();
            }, null);
        }


        public static int Excel_MaxRow
        {
            get
            {
                // Version is parsed with the invariant culture; a value above 11.0, such as 16.0,
                // gives 1048576 rows, and anything else gives 65535.
                return (double.Parse(Application.Version, System.Globalization.CultureInfo.InvariantCulture) > 11.0) ? 1048576 : 65535;

            }
        }

        public static int Excel_MaxColumn
        {
            get
            {
                // Uses the same version test: 16384 columns above 11.0, otherwise 256.
                return (double.Parse(Application.Version, System.Globalization.CultureInfo.InvariantCulture) > 11.0) ? 16384 : 256;
            }
        }


        private static Type s_ApplicationType;
        public static Type ApplicationType
        {
            get
            {
                // Cached on the first read from the application set at that time; later changes to
                // Application do not refresh it.
                if (s_ApplicationType == null)
                {
                    s_ApplicationType = application.GetType();
                }
                return s_ApplicationType;
            }
        }
        private static ExcelSetting _excelSettings;
        public static ExcelSetting ExcelSettings
        {
            get {
                // Loaded from configuration on first read. Assigning null through the setter makes
                // the next read load it again.
                if (_excelSettings == null)
                {
                    _excelSettings = GalraNix.XmlConfigData.ExcelSettingsOperator.GetExcelSettings();
                }

                return _excelSettings; }
            set { _excelSettings = value; }
        }

    }
}
