/*
 * Implements the COM add-in object that Excel loads. On connect it hooks assembly resolution and
 * unhandled-exception logging, initializes the shared Excel globals, and loads the FenmeVanPath
 * file through ExcelGlobal.LoadUDFs. It then builds legacy command bars when Excel reports version
 * "11.0" and otherwise leaves the UI to the ribbon XML returned by GetCustomUI. Ribbon callbacks
 * send clicks through a login check and a recorded-control gate to the static CommandBarsEvents
 * handlers, and choose button icons by 16-pixel offsets. Task panes come from the factory Office
 * hands to CTPFactoryAvailable and are cached per ribbon ID in a static dictionary, which
 * ChangeCorrespondly empties when the task-pane setting flips.
 */
using RenreLin;
using RenreLin.UI.UserControls;
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Reflection;
using TalvaTix.RibbonUtilities;
using GalraNix.Helper;
using Debug = System.Diagnostics.Debug;
using Path = System.IO.Path;
using File = System.IO.File;
using MessageBox = System.Windows.Forms.MessageBox;
using RenreLin.Utils;
using Extensibility;
using TalvaTix.CommandBars;
using System.Windows.Forms;
using TalvaTix.Functions;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelApp = Microsoft.Office.Interop.Excel.Application;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Manager;
using GalraNix;
using GalraNix.XmlConfigData;
using System.Security.Permissions;
using System.Security;

namespace TalvaTix
{
    /// <summary>
    /// COM registration records ComVisible together with the ProgId and Guid here, and Excel finds
    /// and creates this class by them, so changing either value means registering the add-in again
    /// under the new one. AutoDual exposes the public members through a dual class interface.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("TalvaTix.Connect"), Guid("7EBF1CFE-F86C-429C-ADA4-9E95D48ACCC8")]
    public class Connect : IDTExtensibility2, ICustomTaskPaneConsumer,
        IRibbonExtensibility
    {
        /// <summary>
        /// Only OnConnection sets this, from an exact string match on Application.Version, so it
        /// stays false until Excel has connected. Because it is static, every Connect instance and
        /// any other class read the same flag.
        /// </summary>
        public static bool IsExcel2003 = false;

        /// <summary>
        /// The Excel application received in OnConnection. GetCustomUI and PrintRunningWorkbooks
        /// read it, and OnDisconnection releases its COM wrapper, after which it must not be used.
        /// </summary>
        private Excel.Application applicationObject;
        /// <summary>
        /// OnConnection sets this COMAddIn's Object property, so COM callers that reach the add-in
        /// through Excel's COMAddIns collection get a FunctionUtility instance.
        /// </summary>
        private COMAddIn addInInstance;
        private CommandBarsDesigner commandBarManipulater;
        /// <summary>
        /// Holds the command bar designer for the version "11.0" path. OnConnection creates one
        /// only while this is still null, so a designer assigned here beforehand is reused.
        /// </summary>
        public CommandBarsDesigner CommandBarManipulater
        {
            get { return commandBarManipulater; }
            set { commandBarManipulater = value; }
        }

        /// <summary>
        /// The CTPCollection getter creates this on first use. It is static, so the cache of task
        /// panes keyed by ribbon control ID is shared by all instances until ChangeCorrespondly
        /// clears it.
        /// </summary>
        private static Dictionary<string, CustomTaskPane> _CTPCollection = null;
        /// <summary>
        /// Backing value for IsUsingCTP; the getter overwrites it from the saved settings on every
        /// read.
        /// </summary>
        private static bool _IsUsingCTP = false;
        CustomTaskPane SingleCTP = null;
        /// <summary>
        /// Set by CTPFactoryAvailable. Both CreateCustomTaskPane overloads dereference it, so that
        /// call must happen first. While it is null they throw NullReferenceException, which their
        /// COMException catch does not handle.
        /// </summary>
        private static ICTPFactory ctpFactory = null;

        /// <summary>
        /// ribbon的对象类型
        /// </summary>
        private static IRibbonUI _emRibbon;
        /// <summary>
        /// Nothing in this class assigns it after initialization, so ribbon_toggle_Pressed reports
        /// every toggle as not pressed.
        /// </summary>
        private bool _pressed = false;

        /// <summary>
        /// 当前操作的ribbon
        /// </summary>
        public static IRibbonControl currentRibbonCtrl = null;

        /// <summary>
        /// Excel creates the instance through COM, which needs this public parameterless
        /// constructor; all setup happens in OnConnection.
        /// </summary>
        public Connect()
        {

        }

        /// <summary>
        /// Excel addin的连接入口，微软标准代码
        /// </summary>
        /// <param name="application"></param>
        /// <param name="connectMode"></param>
        /// <param name="addInInst"></param>
        /// <param name="custom"></param>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {

            // Both handlers are attached before the try block, so they are in place even when the
            // initialization below throws, and before any later code triggers loading of the
            // DevExpress or System.Drawing assemblies that CurrentDomain_AssemblyResolve
            // redirects.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            try
            {
                LogHelper.Info("Choice AddIn connection start");
                // Both casts use as, so an argument of the wrong type becomes null. The
                // dereference on the next line then throws, the catch below logs it, and the
                // add-in is left partly initialized.
                applicationObject = application as Excel.Application;
                addInInstance = addInInst as COMAddIn;
                addInInstance.Object = new FunctionUtility();
                // Two separate globals, ExcelGlobals and GalraNix.Globals.ExcelGlobal, are
                // initialized with the same application object. LoadUDFs then reads FenmeVanPath,
                // which is the same path ChangeLink points workbook links at.
                ExcelGlobals.Init(applicationObject);
                GalraNix.Globals.ExcelGlobal.Init(applicationObject);
                LogHelper.Info("加载xla文件");
                ExcelGlobal.LoadUDFs(GalraNix.Entity.Singleton<PathHelper>.Instance.FenmeVanPath, true);

                // This is an exact string comparison, so only a version string of exactly "11.0"
                // takes the command bar path. Every other value leaves IsExcel2003 false and
                // relies on the ribbon returned by GetCustomUI.
                if (applicationObject.Version == "11.0")  //获取软件版本，低版本的excel中commandbar比较特殊
                {
                    IsExcel2003 = true;
                    if (CommandBarManipulater == null)
                    {
                        CommandBarManipulater = new CommandBarsDesigner();
                    }
                    // Menu bars are added before toolbars, and both go through the single designer
                    // held in CommandBarManipulater.
                    CommandBarManipulater.AddCommandBars();//创建菜单栏
                    CommandBarManipulater.AddToolBars();//创建工具栏，与插件扩展栏
                }
                else
                {
                    IsExcel2003 = false;
                }       
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so Excel can still finish loading the add-in.
                // The end message below is logged on both the success and the failure path.
                LogHelper.Error("Excel Connect", ex);
            }
            LogHelper.Info("Choice AddIn connection end");
        }
        /// <summary>
        /// Logs the exception carried by an AppDomain unhandled-exception event. The handler only
        /// records it and does not stop the runtime from treating it as unhandled.
        /// </summary>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exp = (Exception)e.ExceptionObject;
            if (exp != null)
            {
                LogHelper.Error(exp);
            }
        }

        /// <summary>
        /// Hands a newly opened workbook to ChangeLink so that its FENMEVAN.XLA links point at the
        /// local copy.
        /// </summary>
        private void applicationObject_WorkbookOpen(Excel.Workbook Wb)
        {
            ChangeLink(Wb);
        }

        /// <summary>
        /// Points every external link to a file named FENMEVAN.XLA at the local copy from
        /// PathHelper. A link whose folder already matches is left alone.
        /// </summary>
        private static void ChangeLink(Excel.Workbook Wb)
        {
            // Makes one pass over the workbook's Excel link sources. For each link whose file name
            // is FENMEVAN.XLA but whose folder differs from the local copy's folder, it turns off
            // worksheet calculation, calls Workbook.ChangeLink with the local path, then restores
            // each sheet's earlier EnableCalculation value.
            LogHelper.Info("begin to change link");
            // Sized Count + 1 because Excel's Worksheets collection is 1-based. Index 0 is never
            // used, and entries for sheets that are not Worksheet objects stay false.
            bool[] ce = new bool[Wb.Worksheets.Count + 1];

            // This path and every link path are upper-cased, which makes the name and folder
            // comparisons below case-insensitive. The upper-cased string is also what
            // Workbook.ChangeLink receives as the new source.
            string _funcPath = GalraNix.Entity.Singleton<PathHelper>.Instance.FenmeVanPath.ToUpper();

            string fileName = "FENMEVAN.XLA";

            LogHelper.Info("FenmeVan.xla路径：" + _funcPath);

            // LinkSources returns null when the workbook has no Excel links, and the null check
            // then turns the method into a no-op apart from its log lines.
            Array sources = Wb.LinkSources(Excel.XlLinkType.xlLinkTypeExcelLinks) as Array;
            if (sources != null)
            {
                string objectPath;
                string objectFileName;
                var isChangeCalculationMode = false;
                foreach (var sourceItem in sources)
                {
                    objectPath = sourceItem.ToString().ToUpper();
                    objectFileName = Path.GetFileName(objectPath);
                    // Example: a link to "C:\OLD\FENMEVAN.XLA" with the local copy at
                    // "D:\ADDIN\FENMEVAN.XLA" has the right name and a different folder, so it is
                    // relinked. A link to "d:\addin\FenmeVan.xla" upper-cases to the local folder
                    // and is left alone, as is a link to any other file name.
                    if ((objectFileName.ToUpper() == fileName) &&
                        (Path.GetDirectoryName(objectPath) != Path.GetDirectoryName(_funcPath)))
                    {
                        //切换计算模式为手动
                        //这里修改计算模式避免电脑处于自动计算模式，当进行ChangeLink的时候会导致execl进行重新计算
                        //如果在excel没有配置UDF函数的情况下极有可能出现excel抢占这个xla文件的情况导致ChangeLink失败
                        if (!isChangeCalculationMode)
                        {
                            // Runs only for the first matching link in this call: it saves each
                            // worksheet's EnableCalculation into ce and turns off those that were
                            // on. Later matches skip it because the flag stays true, and since the
                            // restore loop has already run by then, they are relinked with the
                            // saved states back in place.
                            for (int i = 1; i <= Wb.Worksheets.Count; i++)
                            {
                                if (Wb.Worksheets[i] is Excel.Worksheet)
                                {
                                    Excel.Worksheet worksheet = (Excel.Worksheet)Wb.Worksheets[i];
                                    ce[i] = worksheet.EnableCalculation;
                                    if (ce[i])
                                    {
                                        ((Excel.Worksheet)Wb.Worksheets[i]).EnableCalculation = false;
                                    }
                                }
                            }
                            isChangeCalculationMode = true;
                        }
                        // Excel rewrites formulas that refer to objectPath so they refer to
                        // _funcPath. Nothing here catches a COM error from this call, so it leaves
                        // the method and the restore loop below does not run.
                        Wb.ChangeLink(objectPath, _funcPath, Excel.XlLinkType.xlLinkTypeExcelLinks);


                        //恢复之前的计算模式
                        for (int i = 1; i <= Wb.Worksheets.Count; i++)
                        {
                            // Restores from ce, so sheets that already had calculation off stay
                            // off and only the sheets this method turned off are turned back on.
                            if (Wb.Worksheets[i] is Excel.Worksheet)
                            {
                                ((Excel.Worksheet)Wb.Worksheets[i]).EnableCalculation = ce[i];
                            }
                        }
                    }
                    
                }
            }
            LogHelper.Info("change link end");
        }

        /// <summary>
        /// Performs the same relinking as ChangeLink, with the steps written out inline instead of
        /// a call. The two bodies match line for line, so a change to one needs the same change in
        /// the other.
        /// </summary>
        private void applicationObject_WorkbookActivate(Excel.Workbook Wb)
        {
            LogHelper.Info("begin to change link");
            bool[] ce = new bool[Wb.Worksheets.Count + 1];

            string _funcPath = GalraNix.Entity.Singleton<PathHelper>.Instance.FenmeVanPath.ToUpper();

            string fileName = "FENMEVAN.XLA";

            LogHelper.Info("FenmeVan.xla路径：" + _funcPath);

            Array sources = Wb.LinkSources(Excel.XlLinkType.xlLinkTypeExcelLinks) as Array;
            if (sources != null)
            {
                var isChangeCalculationMode = false;
                string objectPath;
                string objectFileName;
                foreach (var sourceItem in sources)
                {
                    objectPath = sourceItem.ToString().ToUpper();
                    objectFileName = Path.GetFileName(objectPath);
                    if ((objectFileName.ToUpper() == fileName) &&
                        (Path.GetDirectoryName(objectPath) != Path.GetDirectoryName(_funcPath)))
                    {
                        //切换计算模式为手动
                        //这里修改计算模式避免电脑处于自动计算模式，当进行ChangeLink的时候会导致execl进行重新计算
                        //如果在excel没有配置UDF函数的情况下极有可能出现excel抢占这个xla文件的情况导致ChangeLink失败
                        if (!isChangeCalculationMode)
                        {
                            // As in ChangeLink, the states are saved and calculation turned off
                            // for the first matching link only, and ce keeps those saved values
                            // for every later restore.
                            for (int i = 1; i <= Wb.Worksheets.Count; i++)
                            {
                                if (Wb.Worksheets[i] is Excel.Worksheet)
                                {
                                    Excel.Worksheet worksheet = (Excel.Worksheet)Wb.Worksheets[i];
                                    ce[i] = worksheet.EnableCalculation;
                                    if (ce[i])
                                    {
                                        ((Excel.Worksheet)Wb.Worksheets[i]).EnableCalculation = false;
                                    }
                                }
                            }
                            isChangeCalculationMode = true;
                        }
                        // If this call throws, the restore loop below is skipped and the
                        // worksheets disabled above keep calculation turned off.
                        Wb.ChangeLink(objectPath, _funcPath, Excel.XlLinkType.xlLinkTypeExcelLinks);


                        //恢复之前的计算模式
                        for (int i = 1; i <= Wb.Worksheets.Count; i++)
                        {
                            if (Wb.Worksheets[i] is Excel.Worksheet)
                            {
                                ((Excel.Worksheet)Wb.Worksheets[i]).EnableCalculation = ce[i];
                            }
                        }
                    }
                }
            }
            LogHelper.Info("change link end");
        }


        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // The simple name is everything before the first comma of the display name; a name
            // with no comma is used whole.
            String name = args.Name.Split(',')[0];
            // StartsWith and Contains are case-sensitive here, so a name that differs only in
            // letter case from these tests does not match them.
            if (name.StartsWith("DevExpress") && !name.Contains("resources"))
            {
                string currdir= Assembly.GetExecutingAssembly().Location;
                currdir = Path.GetDirectoryName(currdir) + "\\";
                // LoadFrom throws if the file is not there, and that exception leaves the handler
                // instead of a null return.
                return Assembly.LoadFrom(currdir+name+".dll");
            }
            else if (string.CompareOrdinal(name, "System.Drawing") == 0)
            {
                AssemblyName requestedName = new AssemblyName(args.Name);
                if (new Version(4, 0, 0, 0).Equals(requestedName.Version))
                    return null;
                requestedName.Version = new Version(4, 0, 0, 0);
                // FullName keeps the requested culture and public key token, so only the version
                // part of the identity changes before Assembly.Load.
                string newDllName = requestedName.FullName;
                return Assembly.Load(newDllName);
            }
            else
                return null;
        }


        /// <summary>
        /// Logs the name of a resource that could not be resolved and returns null, so that lookup
        /// still fails.
        /// </summary>
        private Assembly CurrentDomain_ResourceResolve(object sender, ResolveEventArgs args)
        {
            LogHelper.Error("resourceResolve event: args.Name:" + args.Name);
            return null;
        }
        /// <summary>
        /// Excel addin的断链函数
        /// </summary>
        /// <param name="disconnectMode"></param>
        /// <param name="custom"></param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // FinalReleaseComObject drops the wrapper's reference count on the Excel application
            // to zero so the add-in stops holding Excel. The GC.Collect calls around it collect
            // other unreferenced wrappers. After this, applicationObject must not be used.
            try
            {
                GC.Collect();
                Marshal.FinalReleaseComObject(applicationObject);
                GC.Collect();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Excel addin的更新函数
        /// </summary>
        /// <param name="custom"></param>
        public void OnAddInsUpdate(ref Array custom)
        {
            // Writes a trace line to the console and does no other work when the add-in list
            // changes.
            Console.WriteLine("AddinUpdate");
        }

        /// <summary>
        /// Excel addin的完成启动函数
        /// </summary>
        /// <param name="custom"></param>
        public void OnStartupComplete(ref Array custom)
        {

        }

        /// <summary>
        /// Required by IDTExtensibility2. It does nothing at shutdown, so the only cleanup happens
        /// in OnDisconnection.
        /// </summary>
        public void OnBeginShutdown(ref Array custom)
        {

        }

        /// <summary>
        /// Shows a message box with the count of open workbooks, their names one per line, and the
        /// caller-supplied trigger text. It blocks until the user closes the box.
        /// </summary>
        private void PrintRunningWorkbooks(string trigger)
        {
            string workbookNames = string.Empty;
            foreach (Excel.Workbook workbook in applicationObject.Workbooks)
            {
                workbookNames += workbook.Name + System.Environment.NewLine;
            }


            // The count comes from Workbooks.Count rather than from the loop. The names were
            // joined with Environment.NewLine, so each one appears on its own line.
            MessageBox.Show(string.Format("Currently there are {0} workbook running within Excel, they are {1}. Triggered by {2}", applicationObject.Workbooks.Count.ToString(), workbookNames, trigger));
        }

        #region ICustomTaskPaneConsumer 成员

        /// <summary>
        /// Stores the flag through IsUsingCTP's setter. The getter reloads from
        /// ExcelSettingsOperator.GetSettings on every read, so the value set here only holds until
        /// the next get.
        /// </summary>
        public void ChangeCTPStyle(bool _usingCTP)
        {
            IsUsingCTP = _usingCTP;
        }
        /// <summary>
        /// CTP工厂初始化
        /// </summary>
        /// <param name="CTPFactoryInst"></param>
        public void CTPFactoryAvailable(ICTPFactory CTPFactoryInst)
        {
            // Storing the factory in a static field lets the static CreateCustomTaskPane overloads
            // use it without an instance of this class.
            ctpFactory = CTPFactoryInst;
        }

        /// <summary>
        /// Returns the cached pane for ribbonID if there is one, without changing its width or
        /// wiring. Otherwise it builds a pane from the ProgID and title in
        /// RibbonIDEnum.ToggleButtonDics, docks it left with its content filling it, sets the width
        /// and caches it. For btnFinanceReport it also hooks the wizard's collapse event so the
        /// pane follows the panel width. A COM failure returns null and caches nothing, so the next
        /// call tries again.
        /// </summary>
        public static CustomTaskPane CreateCustomTaskPane(string ribbonID, int ctpWidth)
        {
            CustomTaskPane _ctp = null;
            if (CTPCollection.ContainsKey(ribbonID))
            {
                _ctp = CTPCollection[ribbonID];
            }
            else
            {

                // Index 1 of the entry is the control's ProgID and index 0 is the pane title. An
                // ID missing from ToggleButtonDics throws KeyNotFoundException, which the
                // COMException catch below does not handle.
                string type = RibbonIDEnum.ToggleButtonDics[ribbonID][1];
                string title = RibbonIDEnum.ToggleButtonDics[ribbonID][0];

                try
                {
                    // With Type.Missing as the window argument, Office attaches the new pane to
                    // the active window.
                    _ctp = ctpFactory.CreateCTP(type, title, Type.Missing);
                }
                catch (COMException ex)
                {
                    LogHelper.Error(ex);
                    return null;
                }
            // ContentControl is the control instance the factory created. It is cast with as, so
            // content that is not a WinForms Control gives null and the Dock assignment throws.
            _ctp.DockPosition = MsoCTPDockPosition.msoCTPDockPositionLeft;
            Control _userControl = _ctp.ContentControl as Control;
            _userControl.Dock = DockStyle.Fill;
            _ctp.Width = ctpWidth;


            // Add cannot meet an existing key here because the ContainsKey check above sends
            // cached IDs to the other branch; Add throws ArgumentException on a duplicate key.
            CTPCollection.Add(ribbonID,_ctp);

                if (ribbonID == "btnHQWizard")
                {
                    
                }
                else if (ribbonID == "btnFinanceReport")
                {
                    // This branch runs only when the pane is first created, so the collapse
                    // handler is subscribed once per pane. If the content is not a
                    // FinanceReportWizard, the as cast gives null and the next line throws.
                    FinanceReportWizard _userControl1 = _ctp.ContentControl as FinanceReportWizard;
                    _userControl1.PrepareForCtpForm();
                    _userControl1.CollapsingEvent += new WinformCollapsingHandler(Connect_financialReportWizard_CollapsingEvent);
                }

            }
            return _ctp;

        }

        /// <summary>
        /// Always creates a new pane and stores it under ribbonID with the indexer, which replaces
        /// an existing entry instead of throwing; the replaced pane is not deleted or hidden here.
        /// The type argument is not the pane's ProgID, which still comes from ToggleButtonDics. It
        /// is only used as the Code of a SpecialStatisticWizard.
        /// </summary>
        public static CustomTaskPane CreateCustomTaskPane(string ribbonID, int ctpWidth, string type)
        {
            CustomTaskPane _ctp = null;


            string _type = RibbonIDEnum.ToggleButtonDics[ribbonID][1];
            string _title = RibbonIDEnum.ToggleButtonDics[ribbonID][0];

            try
            {
                _ctp = ctpFactory.CreateCTP(_type, _title, Type.Missing);
            }
            catch (COMException ex)
            {
                // The failure is written both to the debugger output and to the log, and null is
                // returned, so callers must check for it.
                Debug.WriteLine(string.Format("The control {0} might not been registered as COM Interop. See the detail: {1}", 
                    _type, ex.Message));
                LogHelper.Error(string.Format("The control {0} might not been registered as COM Interop. See the detail:", _type), ex);
                return null;
            }
            _ctp.DockPosition = MsoCTPDockPosition.msoCTPDockPositionLeft;
            Control _userControl = _ctp.ContentControl as Control;
            _userControl.Dock = DockStyle.Fill;
            _ctp.Width = ctpWidth;
            CTPCollection[ribbonID] = _ctp;

            if (ribbonID == "btnHQWizard")
            {
            }
            else if (ribbonID == "btnFinanceReport")
            {
                FinanceReportWizard _userControl1 = _ctp.ContentControl as FinanceReportWizard;
                _userControl1.PrepareForCtpForm();
                _userControl1.CollapsingEvent += new WinformCollapsingHandler(Connect_financialReportWizard_CollapsingEvent);
            }
            else if (ribbonID == "btnStockSpecialStatistics" 
                || ribbonID == "btnFundSpecialStatistics"
                || ribbonID == "btnBondSpecialStatistics"
                || ribbonID == "btnindustrySpecialStatistics"
                || ribbonID == "btnmacroSpecialStatistics"
                || ribbonID == "btncommoditySpecialStatistics")
            {
                SpecialStatisticWizard _userControl1 = _ctp.ContentControl as SpecialStatisticWizard;
                _userControl1.Code = type;
                _userControl1.InitTreeData();
            }

            return _ctp;
        }
        
        /// <summary>
        /// Goes through the caching overload with a default width of 270, so a pane that is already
        /// cached keeps whatever width it has.
        /// </summary>
        public static CustomTaskPane CreateCustomTaskPane(string ribbonID)
        {
            return CreateCustomTaskPane(ribbonID, 270);
        }


        /// <summary>
        /// 释放CTP内存
        /// </summary>
        /// <param name="_ctp"></param>
        /// <returns></returns>
        private static bool DisposeCTP(CustomTaskPane _ctp)
        {
            // Hides the pane before Delete removes it from Excel. A COMException is logged and
            // reported as false, while any other exception propagates to the caller.
            try
            {
                _ctp.Visible = false;
                _ctp.Delete();
                // Assigning null clears only this method's parameter. The caller's reference and
                // any cache entry are unaffected, which is why ChangeCorrespondly clears
                // CTPCollection itself.
                _ctp = null;
                return true;
            }
            catch (COMException ex)
            {
                LogHelper.Error("DisposeCTP", ex);
                return false;
            }
        }


        /// <summary>
        /// CTP菜单 与 设置面板任务面板互转
        /// </summary>
        /// <param name="oldSetting"></param>
        /// <param name="newSetting"></param>
        public static void ChangeCorrespondly(ExcelSetting oldSetting, ExcelSetting newSetting)
        {

            // Only a change in IsTaskPanel between the two settings matters. When it changes,
            // every cached pane is deleted and the cache is emptied, so the next
            // CreateCustomTaskPane call builds a fresh pane. When the flag is unchanged, nothing
            // happens.
            if (oldSetting.IsTaskPanel != newSetting.IsTaskPanel)
            {
                if (CTPCollection != null && CTPCollection.Count != 0)
                {
                    foreach (KeyValuePair<string, CustomTaskPane> kvCTP in CTPCollection)
                    {
                        DisposeCTP(kvCTP.Value);
                    }
                    // Clear runs after the loop because changing a Dictionary while foreach
                    // enumerates it throws InvalidOperationException. DisposeCTP's result is not
                    // checked, so a pane whose delete failed is still dropped from the cache.
                    CTPCollection.Clear();
                }
            }
        }

        /// <summary>
        /// CTP集合
        /// </summary>
        public static Dictionary<string, CustomTaskPane> CTPCollection
        {
            // Creates the dictionary on first access, so every caller gets a non-null instance.
            get
            {
                if (_CTPCollection == null)
                {
                    _CTPCollection = new Dictionary<string, CustomTaskPane>();
                }
                return _CTPCollection;
            }
        }


        /// <summary>
        /// 是否使用CTP
        /// </summary>
        public static bool IsUsingCTP
        {
            get
            {
                // Reads the settings on every access and overwrites _IsUsingCTP, so this getter
                // always returns the stored IsTaskPanel value rather than anything assigned
                // through the setter.
                var commonSettingConfigFile = ExcelSettingsOperator.GetSettings();
                _IsUsingCTP = commonSettingConfigFile.IsTaskPanel;
                return _IsUsingCTP;
            }
            set
            {
                _IsUsingCTP = value;
            }
        }

        /// <summary>
        /// 变成CTP的时候
        /// 除了当前弹出的外，其他隐藏
        /// </summary>
        /// <param name="_controlID"></param>
        public static void InvisibleCTPS(string _controlID)
        {
            // Hides every cached pane except the one for _controlID and toggles that one. Example:
            // with A shown and B hidden, InvisibleCTPS("B") hides A and shows B, and calling it
            // again hides B. If _controlID has no cached pane, all panes end up hidden and nothing
            // is toggled.
            CustomTaskPane _ctpSingle = null;
            foreach (KeyValuePair<string, CustomTaskPane> kvCTP in CTPCollection)
            {
                if (kvCTP.Key != _controlID)
                {
                    kvCTP.Value.Visible = false;
                }
                else
                {
                    _ctpSingle = kvCTP.Value;
                }

            }

            if (_ctpSingle != null)
            {
                _ctpSingle.Visible = !_ctpSingle.Visible;
            }
        }
        #endregion

        /// <summary>
        /// 收缩面板事件（当kotview展开时，面板相应放大）.公金融表格向导
        /// </summary>
        /// <param name="collArgs"></param>
        private static void financialReportWizard_CollapsingEvent(CollapsingEventArgs collArgs)
        {
            // Resizes the cached btnFinanceReport pane to the width carried by the event; if no
            // pane is cached under that key, it does nothing.
            string key = "btnFinanceReport";
            if (CTPCollection.ContainsKey(key))
            {
                CTPCollection[key].Width = collArgs.PanelWidth;
            }
        }

        /// <summary>
        /// 收缩面板事件（当kotview展开时，面板相应放大）. 公用历史行情向导
        /// </summary>
        /// <param name="collArgs"></param>
        private static void historyQuoteWizard_CollapsingEvent(CollapsingEventArgs collArgs)
        {
            // Same resize for the btnHQWizard pane, but this one takes CollapsingEventArgs instead
            // of WinformCollapsingEventArgs.
            string key = "btnHQWizard";
            if (CTPCollection.ContainsKey(key))
            {
                CTPCollection[key].Width = collArgs.PanelWidth;
            }
        }


        /// <summary>
        /// 收缩面板事件（当kotview展开时，面板相应放大）.公用历史行情向导
        /// </summary>
        /// <param name="collArgs"></param>
        private static void Connect_historyQuoteWizard_CollapsingEvent(WinformCollapsingEventArgs collArgs)
        {
            // WinformCollapsingEventArgs version for btnHQWizard. The key must equal the ribbon ID
            // the pane was cached under, or the resize is skipped.
            string key = "btnHQWizard";
            if (CTPCollection.ContainsKey(key))
            {
                CTPCollection[key].Width = collArgs.PanelWidth;
            }
        }
        /// <summary>
        /// 收缩面板事件（当kotview展开时，面板相应放大）.公金融表格向导
        /// </summary>
        /// <param name="collArgs"></param>
        private static void Connect_financialReportWizard_CollapsingEvent(WinformCollapsingEventArgs collArgs)
        {
            // CreateCustomTaskPane attaches this handler to a FinanceReportWizard's
            // CollapsingEvent. Because it is static, it reaches the pane through CTPCollection by
            // key rather than through the wizard that raised the event.
            string key = "btnFinanceReport";
            if (CTPCollection.ContainsKey(key))
            {
                CTPCollection[key].Width = collArgs.PanelWidth;
            }
        }


#region IRibbonExtensibility
        /// <summary>
        /// 加载Ribbon
        /// </summary>
        /// <param name="RibbonID"></param>
        /// <returns></returns>
        string IRibbonExtensibility.GetCustomUI(string RibbonID)
        {
            try
            {
                LogHelper.Info("Excel Ribbon GetCustomUI");
                RibbonFunctionalitis _func = new RibbonFunctionalitis();
                if (_func.RepalceNameSpace(Convert.ToDouble(applicationObject.Version)))
                {
                    return _func.XLRibbonXML;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// 加载Ribbon
        /// </summary>
        /// <param name="ribbonUI"></param>
        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            try
            {
                // Keeps the IRibbonUI passed in for InvalidateRibbonControls. Until this has run,
                // every invalidation fails and marks the user as not logged in.
                _emRibbon = ribbonUI;
            }
            catch (Exception ex)
            {
                LogHelper.Error("LoadRibbon Error:" + ex);
            }
        }
        /// <summary>
        /// 加载Ribbon图片
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public Bitmap Ribbon_LoadImage(string imageName)
        {
            try
            {

                // The manifest resource name is a fixed prefix plus imageName, so imageName must
                // match the rest of the embedded name exactly. If nothing matches, the stream is
                // null, the Bitmap constructor throws, and null is returned.
                System.Reflection.Assembly currentAssemly = Assembly.GetExecutingAssembly();
                System.IO.Stream imageStream = currentAssemly.GetManifestResourceStream("PelriVex.FM.Office.SharedAddIn.Resource." + imageName);
                // The stream is left open because GDI+ needs a bitmap's source stream to stay open
                // for the bitmap's lifetime.
                return new Bitmap(imageStream);
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return null;
            }
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public Image ribbon_GetImage(IRibbonControl control)
        {
            // Offsets are written as multiples of 16: column times 16 for x and row times 16 for
            // y. The 32 by 32 icons sit at y = 0 and the 16 by 16 ones at y = 32 or 48. Example:
            // btnHQWizard is column 2, row 2, giving (32, 32) at 16 by 16, while btnFX__btn gets
            // (96, 0) at 32 by 32. Both values go with BtnIconPath to GetExcelBtnImage.
            Size size = new Size(16, 16);
            Point resLocation = new Point();
            try
            {
                switch (control.Id)
                {
                    // 插入财经函数
                    case "btnFX__btn":
                        resLocation = new Point(6 * 16 , 0);
                        size = new Size(32,32);
                        break;

                    case "btnOpenLeft":
                        resLocation = new Point(0, 2 * 16);
                        break;

                    case "btnOpenCenter":
                        resLocation = new Point(1 * 16, 2 * 16);
                        break;

                    case "btnHQWizard":
                        resLocation = new Point(2 * 16, 2 * 16);
                        break;

                    case "btnRealtimeStock":
                        resLocation = new Point(3 * 16, 2 * 16);
                        break;

                    case "btnQuoteChart":
                        resLocation = new Point(5 * 16, 2 * 16);
                        break;

                    case "btnFinanceReport":
                        resLocation = new Point(6 * 16, 2 * 16);
                        break;

                    case "btnReportSelf":
                        resLocation = new Point(7 * 16, 2 * 16);
                        break;

                    case "menu16":
                        resLocation = new Point(4 * 16, 2 * 16);
                        break;

                    case "btnMacroChina":
                        resLocation = new Point(21 * 16, 2 * 16);
                        break;

                    case "btnMacroIndustry":
                        resLocation = new Point(22 * 16, 2 * 16);
                        break;

                    case "btnMacroGlobal":
                        resLocation = new Point(45 * 16, 2 * 16);
                        break;

                    case "btnMacroFuture":
                        resLocation = new Point(13 * 16, 3 * 16);
                        break;

                    case "btnMacroWorld":
                        resLocation = new Point(14 * 16, 3 * 16);
                        break;

                    case "btnPE_PBBands":
                        resLocation = new Point(20 * 16,0);
                        size = new Size(32,32);
                        break;

                    case "btnSpecialStatistics":
                        resLocation = new Point(10 * 16, 0);
                        size = new Size(32,32);
                        break;

                    case "btnStockSpecialStatistics":
                        resLocation = new Point(4 * 16, 3 * 16);
                        break; 
                    case "btnFundSpecialStatistics":
                        resLocation = new Point(5 * 16, 3 * 16);
                        break; 
                    case "btnBondSpecialStatistics":
                        resLocation = new Point(6 * 16, 3 * 16);
                        break; 
                    case "btnIndustrySpecialStatistics":
                        resLocation = new Point(7 * 16, 3 * 16);
                        break;
                    case "btnMacroSpecialStatistics":
                        resLocation = new Point(8 * 16, 3 * 16);
                        break;
                    case "btnCommoditySpecialStatistics":
                        resLocation = new Point(9 * 16, 3 * 16);
                        break;

                    case "menu7":
                        resLocation = new Point(10 * 16, 0);
                        size = new Size(32, 32);
                        break;
                   
                    case "tbFinFunctionWizard":
                        resLocation = new Point(4 * 16 , 0);
                        size = new Size(32,32);
                        break;
                   
                    case "menu6":
                        resLocation = new Point(12 * 16, 0);
                        size = new Size(32, 32);
                        break;
                
                    case "button6":
                        resLocation = new Point(2 * 16, 0);
                        size = new Size(32, 32);
                        break;
                    
                    case "btnValueBate":
                        resLocation = new Point(11 * 16 , 2 * 16);
                        break;
                    
                    case "btnValueVacc":
                        resLocation = new Point(12 *16, 2 * 16);
                        break;
                    
                    case "btnValueDDM":
                        resLocation = new Point(13 * 16, 2 * 16);
                        break;

                    case "btnEstimateModel":
                        resLocation = new Point(26 * 16, 0);
                        size = new Size(32, 32);
                        break;
                    
                    case "btnCPIVSPPI":
                        resLocation = new Point(12 * 16, 3 * 16);
                        break;

                    case "btnCPIWeight":
                        resLocation = new Point(11 * 16, 3 * 16);
                        break;

                    case "btnIndustryEvaluate":
                        resLocation = new Point(10 * 16, 3 * 16);
                        break;
                    
                    case "btnEDBMacro":
                        resLocation = new Point(28 * 16, 0);
                        size = new Size(32, 32);
                        break;
                    
                    case "btnEstimateandRank":
                        resLocation = new Point(30 * 16, 0);
                        size = new Size(32, 32);
                        break;
                    
                    case "btnAppTemplate":
                        resLocation = new Point(22 * 16, 0);
                        size = new Size(32, 32);
                        break;

                    case "sbSaveSnap__btn":
                        resLocation = new Point(14 * 16, 0);
                        size = new Size(32, 32);
                        break;
                    
                    case "btnSaveCurrentWorkbook":
                        resLocation = new Point(46 * 16, 2 * 16);
                        break;
                    
                    case "btnSaveCurrentWorksheet":
                        resLocation = new Point(47 * 16, 2 * 16);
                        break;
                    
                    case "btnSaveAssignedWorksheet":
                        resLocation = new Point(48 * 16, 2 * 16);
                        break;
                    
                    case "sbRefresh__btn":
                        resLocation = new Point(16 * 16, 0);
                        size = new Size(32, 32);
                        break;
                    
                    case "btnRefreshCurrentCell":
                        resLocation = new Point(49 * 16, 2 * 16);
                        break;

                    case "btnRefreshCurrentSheet":
                        resLocation = new Point(50 * 16, 2 * 16);
                        break;
                    
                    case "btnRefreshCurrentFile":
                        resLocation = new Point(51 * 16, 2 * 16);
                        break;
                    
                    // btnRefreshSettings keeps the initial Point (0, 0) and the 16 by 16 size.
                    case "btnRefreshSettings":
                        break;

                    case "btnAutoAdjustWidth":
                        resLocation = new Point(15 * 16, 3 * 16);
                        break;

                    case "sbInsertCode__btn":
                        resLocation = new Point(18 * 16, 0);
                        size = new Size(32, 32);
                        break;

                    case "btnInsertCode":
                        resLocation = new Point(39 * 16, 2 * 16);
                        break;

                    case "btnInsertDate":
                        resLocation = new Point(40 * 16, 2 * 16);
                        break;

                    case "menuFunctionConvert":
                        resLocation = new Point(0, 0);
                        size = new Size(32,32);
                        break;
                    case "btnConvertWorkCell":
                        resLocation = new Point(41 * 16, 2 * 16);
                        break;
                    case "btmConvertWorkSheet":
                        resLocation = new Point(42 * 16, 2 * 16);
                        break;
                    case "btnConvertWorkBook":
                        resLocation = new Point(43 * 16, 2 * 16);
                        break;

                    case "button3":
                        resLocation = new Point(44 * 16, 2 * 16);
                        break;
                    
                    case "btnLogin":
                        // The login icon depends on UserManager.IsLogined: (128, 0) when logged
                        // out and (384, 0) when logged in. It changes only after the control is
                        // invalidated, for example by InvalidateRibbonControls("btnLogin"), which
                        // makes Office call this again.
                        resLocation = !UserManager.IsLogined ? new Point(8 * 16, 0) : new Point(24 * 16, 0);
                        size = new Size(32, 32);
                        break;
                    case "btnSetting":
                        resLocation = new Point(14 * 16, 2 * 16);
                        break;

                    case "btnHelp":
                        resLocation = new Point(15*16, 2*16);
                        break;

                    case "btnAbout":
                        resLocation = new Point(16 * 16, 2 * 16);
                        break;

                    // Any ID not listed, including one that differs only in letter case, falls
                    // back to the same cell as btnAbout, (256, 32).
                    default:
                        resLocation = new Point(16 * 16, 2 * 16);
                        break;
                }

                return GalraNix.Entity.Singleton<AppGlobal>.Instance.GetExcelBtnImage(GalraNix.Entity.Singleton<PathHelper>.Instance.BtnIconPath, resLocation, size);

            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// ribbon
        /// onclick
        /// 。。。。。 
        /// </summary>
        /// <param name="control"></param>
        public void ribbon_OnAction(IRibbonControl control)
        {
            // IsLoginOn is checked first on every click, and a click is dispatched only if it
            // passes and currentRibbonCtrl is already non-null; otherwise the control is just
            // recorded. Example: right after startup currentRibbonCtrl is null, so the first click
            // only records the control and the second one runs its handler. Nothing in this class
            // sets the field back to null.
            try
            {
                //如果操作未知，currentRibbonCtrl为空，这种情况出现在重复点击、多次重复点击问题
                if(CommandBarsDesigner.IsLoginOn(MenuEnum.OpenCenterFunctionWizard) && currentRibbonCtrl != null)
                {
                    // Several IDs share a handler: btnFX__btn and btnOpenCenter both call
                    // btnOpenCenterFunction_Click, sbSaveSnap__btn matches btnSaveCurrentWorkbook,
                    // and sbRefresh__btn passes the same argument as btnRefreshCurrentFile. IDs
                    // with no case, and button6 and btnRefreshSettings, do nothing.
                    switch (control.Id)
                    {
                        case "btnFX__btn":
                            CommandBarsEvents.btnOpenCenterFunction_Click();
                            break;
                        case "btnOpenLeft":
                            CommandBarsEvents.btnOpenLeftFunctionWizard_Click();
                            break;
                        case "btnOpenCenter":
                            CommandBarsEvents.btnOpenCenterFunction_Click();
                            break;
                        case "btnMacroChina":
                            CommandBarsEvents.btnMacroChina_Click();
                            break; 
                        case "btnMacroIndustry":
                            CommandBarsEvents.btnMacroIndustry_Click();
                            break; 
                        case "btnMacroGlobal":
                            CommandBarsEvents.btnMacroGlobal_Click();
                            break; 
                        case "btnMacroFuture":
                            CommandBarsEvents.btnMacroFuture_Click();
                            break; 
                        case "btnMacroWorld":
                            CommandBarsEvents.btnMacroWorld_Click();
                            break; 
                        case "btnPE_PBBands":
                            CommandBarsEvents.btnPE_Pb_Bands_Click();
                            break; 
                        case "btnStockSpecialStatistics":
                            // Each special-statistics button passes its own fixed code string to
                            // the same btnSpecialStatistics_Click handler.
                            CommandBarsEvents.btnSpecialStatistics_Click("102");
                            break;
                        case "btnFundSpecialStatistics":
                            CommandBarsEvents.btnSpecialStatistics_Click("107");
                            break;
                        case "btnBondSpecialStatistics":
                            CommandBarsEvents.btnSpecialStatistics_Click("109");
                            break;
                        case "btnIndustrySpecialStatistics":
                            CommandBarsEvents.btnSpecialStatistics_Click("117");
                            break;
                        case "btnMacroSpecialStatistics":
                            CommandBarsEvents.btnSpecialStatistics_Click("120:119");
                            break;
                        case "btnCommoditySpecialStatistics":
                            CommandBarsEvents.btnSpecialStatistics_Click("113");
                            break;
                        case "btnHQWizard":
                            CommandBarsEvents.btnHistoryQuoteWizard_Click();
                            break;
                        case "btnRealtimeStock":
                            CommandBarsEvents.btnRealtimeQuoteStock_Click();
                            break;
                        case "btnQuoteChart":
                            CommandBarsEvents.btnQuoteDiagram_Click();
                            break;
                        case "btnFinanceReport":
                            CommandBarsEvents.btnFinanceReport_Click();
                            break;
                        case "btnReportSelf":
                            CommandBarsEvents.btnReportSelf_Click("自助报表");
                            break;
                        case "tbFinFunctionWizard":
                            CommandBarsEvents.btnFinFunctionWizard_Click("金融函数");
                            break;
                        case "btnAppTemplate":
                            CommandBarsEvents.btnAppliedModel_Click();
                            break;
                        case "button6":
                            break;
                        case "btnValueBate":
                            // The template buttons differ only in the workbook file name passed to
                            // btnExcelTemplate_Click, which is given as written, extension
                            // included.
                            CommandBarsEvents.btnExcelTemplate_Click("beta计算器.xls");
                            break;
                        case "btnValueVacc":
                            CommandBarsEvents.btnExcelTemplate_Click("WACC计算器.xls");
                            break;
                        case "btnValueDDM":
                            CommandBarsEvents.btnExcelTemplate_Click("DDM计算器.xls");
                            break;
                        case "btnEstimateModel":
                            CommandBarsEvents.btnExcelTemplate_Click("东财财务估值模板.xls");
                            break;
                        case "button17":
                            CommandBarsEvents.btnExcelTemplate_Click("指数分析.xls");
                            break;
                        case "btnEDBMacro":
                            CommandBarsEvents.btnExcelTemplate_Click("宏观EDB图形库.xls");
                            break;
                        case "btnEstimateandRank":
                            CommandBarsEvents.btnExcelTemplate_Click("盈利预测与投资评级.xls");
                            break;
                        case "btnCPIVSPPI":
                            CommandBarsEvents.btnExcelTemplate_Click("CPI与PPI相关性.xls");
                            break;
                        case "btnIndustryEvaluate":
                            CommandBarsEvents.btnExcelTemplate_Click("东财行业估值.xls");
                            break;
                        case "btnCPIWeight":
                            CommandBarsEvents.btnExcelTemplate_Click("CPI权重计算器.xlsm");
                            break;
                        case "sbSaveSnap__btn":
                            CommandBarsEvents.btnSaveCurrentWorkbook_Click();
                            break;
                        case "btnSaveCurrentWorkbook":
                            CommandBarsEvents.btnSaveCurrentWorkbook_Click();
                            break;
                        case "btnSaveCurrentWorksheet":
                            CommandBarsEvents.btnSaveCurrentWorksheet_Click();
                            break;
                        case "btnSaveAssignedWorksheet":
                            CommandBarsEvents.btnSaveAssignedWorksheet_Click();
                            break;
                        case "sbRefresh__btn":
                            CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentFile");
                            break;
                        case "btnRefreshCurrentCell":
                            CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentCell");
                            break;
                        case "btnRefreshCurrentSheet":
                            CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentSheet");
                            break;
                        case "btnRefreshCurrentFile":
                            CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentFile");
                            break;
                        case "btnAutoAdjustWidth":
                            CommandBarsEvents.btnRefresh_Click("btnAutoAdjustWidth");
                            break;
                        case "btnConvertWorkCell":
                        case "btmConvertWorkSheet":
                        case "btnConvertWorkBook":
                            // The three convert buttons pass their own control ID, so
                            // btnRefresh_Click receives the same kind of ID string as the refresh
                            // buttons above.
                            CommandBarsEvents.btnRefresh_Click(control.Id);
                            break;
                        case "btnRefreshSettings":
                            break;
                        case "sbInsertCode__btn":
                            CommandBarsEvents.btnInsertCode_Click();
                            break;
                        case "btnInsertCode":
                            CommandBarsEvents.btnInsertCode_Click();
                            break;
                        case "btnInsertDate":
                            CommandBarsEvents.btnInsertDate_Click();
                            break;
                        case "btnLogin":
                            CommandBarsEvents.Login_Click();
                            break;
                        case "btnSetting":
                            CommandBarsEvents.btnSetting_Click();
                            break;
                        case "btnHelp":
                            CommandBarsEvents.btnHelp_Click();
                            break;
                        case "btnAbout":
                            CommandBarsEvents.btnAbout_Click();
                            break;
                    }
                }
                else
                {
                    // Reached when IsLoginOn fails or no control has been recorded yet; the click
                    // is consumed without running any handler.
                    currentRibbonCtrl = control;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Uses the same login and recorded-control gate as ribbon_OnAction. The pressed argument
        /// is not read, and only the seven IDs listed run a handler, each the same one
        /// ribbon_OnAction calls for that ID.
        /// </summary>
        public void ribbon_toggle_OnAction(IRibbonControl control, bool pressed)
        {
            try
            {
                //如果操作未知，currentRibbonCtrl为空，这种情况出现在重复点击、多次重复点击问题
                if (CommandBarsDesigner.IsLoginOn(MenuEnum.OpenCenterFunctionWizard) && currentRibbonCtrl != null)
                {

                    switch (control.Id)
                    {
                        case "btnHQWizard":
                            CommandBarsEvents.btnHistoryQuoteWizard_Click();
                            break;
                        case "btnRealtimeStock":
                            CommandBarsEvents.btnRealtimeQuoteStock_Click();
                            break;
                        case "btnQuoteChart":
                            CommandBarsEvents.btnQuoteDiagram_Click();
                            break;
                        case "btnFinanceReport":
                            CommandBarsEvents.btnFinanceReport_Click();
                            break;
                        case "btnReportSelf":
                            CommandBarsEvents.btnReportSelf_Click("自助报表");
                            break;
                        case "tbFinFunctionWizard":
                            CommandBarsEvents.btnFinFunctionWizard_Click("金融函数");
                            break;
                        case "btnAppTemplate":
                            CommandBarsEvents.btnAppliedModel_Click();
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    currentRibbonCtrl = control;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }


        public bool ribbon_toggle_Pressed(IRibbonControl control)
        {
            // Returns _pressed whatever the control, so every toggle bound to this callback shows
            // as not pressed.
            return _pressed;
        }

        /// <summary>
        /// ribbon
        /// 按钮 登陆状态改变
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public string ribbon_GetLabel(IRibbonControl control)
        {
            try
            {
                // Only btnLogin gets a label: "登录    " while logged out and "退出    " while logged
                // in, trailing spaces kept. Every other control, and any exception, gets an empty
                // string.
                switch (control.Id)
                {
                    case "btnLogin":
                        return !UserManager.IsLogined ? "登录    " : "退出    ";
                    default:
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// 给需要更新的控件ID发送更新信号
        /// </summary>
        /// <param name="controlID"></param>
        /// <returns></returns>
        internal static bool InvalidateRibbonControls(string controlID)
        {
            try
            {
                // Asks Office to query the callbacks of controlID again, such as the btnLogin
                // image and label. Any failure, including _emRibbon still being null before
                // Ribbon_Load, sets UserManager.UserState to NotLogined, logs the error and
                // returns false.
                _emRibbon.InvalidateControl(controlID);
                return true;
            }
            catch (Exception exp)
            {
                UserManager.UserState = LoginStatues.NotLogined;
                LogHelper.Error(exp);
                return false;
            }
        }

        #endregion

    }
}
