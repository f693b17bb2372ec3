/*
 * Connect is the COM add-in entry point that Excel loads. On connection it captures the
 * Application, hands a FunctionUtility object to the COMAddIn and initializes ExcelGlobals and
 * then ExcelGlobal. It then loads the FENMEVAN functions, and on a version 11.0 host it also
 * builds command bars and toolbars. Ribbon callbacks map control Ids to icon regions in one icon
 * sheet, to labels, and to click handlers in CommandBarsEvents; a click is dispatched only after a
 * login check passes and a control has been recorded in currentRibbonCtrl. Custom task panes are
 * created through the ICTPFactory that Office supplies and kept in a static dictionary keyed by
 * ribbon ID, which the visibility, resize and disposal helpers all share. Workbook handlers
 * repoint external links to FENMEVAN.XLA at the add-in's own copy and pause sheet calculation
 * around each change.
 */
namespace TalvaTix
{
    using LanraVel;
    using RenreLin.Configuration;
    using RenreLin.Core;
    using RenreLin.Data;
    using RenreLin.DataOperation;
    using RenreLin.DataOperation.WebApiClient;
    using RenreLin.ProcessHelper;
    using RenreLin.Realtime;
    using RenreLin.UI;
    using RenreLin.UI.UserControls;
    using RenreLin.Utils;
    using TalvaTix.CommandBars;
    using TalvaTix.Functions;
    using TalvaTix.RibbonUtilities;
    using GalraNix.Entity;
    using GalraNix.Globals;
    using GalraNix.Helper;
    using GalraNix.Manager;
    using GalraNix.XmlConfigData;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Linq;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Exposes the class to COM under a fixed class ID and ProgId so the host can create it by
    /// ProgId. AutoDual publishes a class interface with both dispatch and vtable binding, which
    /// lets the host invoke the public ribbon callbacks on this object by name.
    /// </summary>
    [ComVisible(true), Guid("7EBF1CFE-F86C-429C-ADA4-9E95D48ACCC8"), ClassInterface(ClassInterfaceType.AutoDual), ProgId("TalvaTix.Connect")]
    public class Connect : ICustomTaskPaneConsumer, IRibbonExtensibility, Extensibility.IDTExtensibility2
    {
        private Microsoft.Office.Core.CustomTaskPane SingleCTP;
        /// <summary>
        /// Backing store for CTPCollection. It is static, so every Connect instance and all the
        /// static helpers see the same panes. It is created on first access, not here.
        /// </summary>
        private static Dictionary<string, Microsoft.Office.Core.CustomTaskPane> _CTPCollection;

        /// <summary>
        /// Cached copy of the task-pane setting. The IsUsingCTP getter overwrites it from
        /// ExcelSettingsOperator on every read, so a value written by the setter lasts only until
        /// the next get.
        /// </summary>
        private static bool _IsUsingCTP;
        /// <summary>
        /// Ribbon handle captured in Ribbon_Load. InvalidateRibbonControls depends on it and
        /// returns false while it is still null.
        /// </summary>
        private static IRibbonUI _emRibbon;
        /// <summary>
        /// Factory that Office hands over in CTPFactoryAvailable. Every CreateCustomTaskPane path
        /// that builds a new pane dereferences it, so it must be set before those calls run.
        /// </summary>
        private static Microsoft.Office.Core.ICTPFactory ctpFactory;
        /// <summary>
        /// Returned by ribbon_toggle_Pressed for every toggle button. This class reads it but never
        /// assigns it, so it keeps its default value of false.
        /// </summary>
        private bool _pressed;
        /// <summary>
        /// Last ribbon control recorded when a click was not dispatched. Both click handlers
        /// dispatch only once this is non-null, and within this class it is assigned only in their
        /// else branches.
        /// </summary>
        public static IRibbonControl currentRibbonCtrl = null;
        /// <summary>
        /// Excel Application received in OnConnection. GetCustomUI reads its version and
        /// PrintRunningWorkbooks reads its workbooks. OnDisconnection releases it with
        /// FinalReleaseComObject.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application applicationObject;
        /// <summary>
        /// COMAddIn object for this add-in. Its Object property is set to a FunctionUtility, so COM
        /// clients that reach the add-in through it get that instance.
        /// </summary>
        private COMAddIn addInInstance;
        /// <summary>
        /// Set in OnConnection from the host version string; it is true only when the version is
        /// exactly "11.0".
        /// </summary>
        public static bool IsExcel2003 = false;
        /// <summary>
        /// Backing field for CommandBarManipulater. OnConnection creates it lazily, and only on a
        /// version 11.0 host.
        /// </summary>
        private CommandBarsDesigner commandBarManipulater;

        /// <summary>
        /// 切换是否应用CTP的标志
        /// </summary>
        /// <param name="_usingCTP"></param>
        public void ChangeCTPStyle(bool _usingCTP)
        {
            // Writes only the cached flag. Because the IsUsingCTP getter rereads the saved
            // setting, anyone reading the property sees the stored setting, not this value.
            IsUsingCTP = _usingCTP;
        }

        /// <summary>
        /// 挂靠、浮动功能可用
        /// </summary>
        /// <param name="CTPFactoryInst"></param>
        public void CTPFactoryAvailable(ICTPFactory CTPFactoryInst)
        {
            // Office calls this through ICustomTaskPaneConsumer. The factory is kept in a static
            // field so the static CreateCustomTaskPane overloads can use it.
            ctpFactory = CTPFactoryInst;
        }

        /// <summary>
        /// 生成CustomTaskPanel实例
        /// </summary>
        /// <param name="ribbonID">ribbon按钮的ID</param>
        /// <param name="ctpWidth">CTP控件panel的像素宽度</param>
        /// <returns></returns>
        public static Microsoft.Office.Core.CustomTaskPane CreateCustomTaskPane(string ribbonID, int ctpWidth)
        {
            // Returns the cached pane when one exists for ribbonID, so repeated calls for the same
            // button share one pane. Otherwise it creates, configures and caches a new pane, and
            // returns null if creation throws a COMException.
            CustomTaskPane ctp = null;
            if (CTPCollection.ContainsKey(ribbonID))//如果包含指定Ribbon按钮的Ctp，直接取出，不需要再通过CTPFactory
            {
                ctp = CTPCollection[ribbonID];
            }
            else
            {
                // ToggleButtonDics maps a ribbon ID to a pair: index 1 is the ProgID of the
                // control hosted in the pane and index 0 is the pane title. An ID that is missing
                // from it throws KeyNotFoundException, and nothing here catches that.
                string progID = RibbonIDEnum.ToggleButtonDics[ribbonID][1];
                string text = RibbonIDEnum.ToggleButtonDics[ribbonID][0];
                try//生成实例
                {
                    // On a COMException the error is logged and null is returned before anything
                    // is added to CTPCollection, so a later call for the same ID tries again.
                    ctp = ctpFactory.CreateCTP(progID, text);
                }
                catch (COMException comex)
                {
                    LogHelper.Error(comex);
                    return null;
                }

                // New panes dock on the left, and the hosted control fills the pane so that the
                // Width set next decides its size.
                ctp.DockPosition = MsoCTPDockPosition.msoCTPDockPositionLeft;
                Control control = ctp.ContentControl as Control;
                control.Dock = DockStyle.Fill;
                ctp.Width = ctpWidth;
                // Add is used instead of the indexer; that is safe here because this branch runs
                // only when the key is absent.
                CTPCollection.Add(ribbonID, ctp);

                FinanceReportWizard financialReportWizard;
                // Only the finance-report pane gets extra setup: its wizard is prepared for pane
                // hosting, and its collapsing event resizes this pane through
                // Connect_financialReportWizard_CollapsingEvent. The history-quote branch does
                // nothing.
                if (ribbonID == "btnHQWizard")
                {
                }
                else if (ribbonID == "btnFinanceReport")
                {
                    financialReportWizard = ctp.ContentControl as FinanceReportWizard;
                    financialReportWizard.PrepareForCtpForm();
                    financialReportWizard.CollapsingEvent += new GalraNix.Globals.WinformCollapsingHandler(Connect_financialReportWizard_CollapsingEvent);
                }

            }
            return ctp;
        }

        /// <summary>
        /// 生成CustomTaskPanel实例，区分统计数据
        /// </summary>
        /// <param name="ribbonID">ribbon按钮的ID</param>
        /// <param name="ctpWidth">CTP控件panel的像素宽度</param>
        /// <returns></returns>
        public static CustomTaskPane CreateCustomTaskPane(string ribbonID, int ctpWidth, string type)
        {
            // Unlike the two-argument overload, this never reuses a cached pane. Each call creates
            // a new pane and replaces the entry under ribbonID, so the dictionary keeps only the
            // latest pane for that ID.
            CustomTaskPane customTaskPane = null;
            string progID = RibbonIDEnum.ToggleButtonDics[ribbonID][1];
            string title = RibbonIDEnum.ToggleButtonDics[ribbonID][0];
            try
            {
                customTaskPane = ctpFactory.CreateCTP(progID, title);
            }
            catch (COMException comEx)
            {
                // The logged message names the ProgID that could not be created. Null is returned
                // and the dictionary is left unchanged.
                LogHelper.Error(string.Format("The control {0} might not been registered as COM Interop. See the detail:", progID), comEx);
                return null;
            }

            customTaskPane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionLeft;
            Control control = customTaskPane.ContentControl as Control;
            control.Dock = DockStyle.Fill;
            customTaskPane.Width = ctpWidth;
            // Indexer assignment is used, so a repeated call for the same ID overwrites the entry
            // instead of throwing the way Add would.
            CTPCollection[ribbonID] = customTaskPane;

            FinanceReportWizard financialReportWizard;
            SpecialStatisticWizard specialStaWizard;

            // The finance-report setup matches the two-argument overload. The comparisons against
            // ribbonID are exact and case-sensitive.
            if (ribbonID == "btnHQWizard")
            {
            }
            else if (ribbonID == "btnFinanceReport")
            {
                financialReportWizard = customTaskPane.ContentControl as FinanceReportWizard;
                financialReportWizard.PrepareForCtpForm();
                financialReportWizard.CollapsingEvent += new GalraNix.Globals.WinformCollapsingHandler(Connect_financialReportWizard_CollapsingEvent);
            }
            else if (ribbonID == "btnStockSpecialStatistics" || ribbonID == "btnFundSpecialStatistics"
                  || ribbonID == "btnBondSpecialStatistics" || ribbonID == "btnindustrySpecialStatistics"
                  || ribbonID == "btnmacroSpecialStatistics" || ribbonID == "btncommoditySpecialStatistics")
            {
                // For the six statistics IDs, the hosted wizard receives the caller's type string
                // as Code before InitTreeData is called.
                specialStaWizard = customTaskPane.ContentControl as SpecialStatisticWizard;
                specialStaWizard.Code = type;
                specialStaWizard.InitTreeData();
            }
            return customTaskPane;
        }

        /// <summary>
        /// 生成CustomTaskPanel实例
        /// </summary>
        /// <param name="ribbonID">ribbon按钮的ID</param>
        /// <returns></returns>
        public static Microsoft.Office.Core.CustomTaskPane CreateCustomTaskPane(string ribbonID)
        {

            // Uses a default width of 270 pixels. For example,
            // CreateCustomTaskPane("btnFinanceReport") behaves exactly like
            // CreateCustomTaskPane("btnFinanceReport", 270), including the reuse of a cached pane.
            return CreateCustomTaskPane(ribbonID, 270);
        }

        /// <summary>
        /// 关闭ctp实例
        /// </summary>
        /// <param name="_ctp"></param>
        /// <returns></returns>
        private static bool DisposeCTP(Microsoft.Office.Core.CustomTaskPane _ctp)
        {
            // Hides the pane before calling Delete. If either COM call throws, the error is logged
            // and false is returned. Setting the parameter to null affects only this method's copy
            // of the reference, not the dictionary's or the caller's.
            try
            {
                _ctp.Visible = false;
                _ctp.Delete();
                _ctp = null;
                return true;
            }
            catch (COMException comexp)
            {
                LogHelper.Error("DisposeCTP", comexp);
                return false;
            }
        }

        /// <summary>
        /// 切换应用CTP
        /// </summary>
        /// <param name="oldSetting"></param>
        /// <param name="newSetting"></param>
        public static void ChangeCorrespondly(ExcelSetting oldSetting, ExcelSetting newSetting)
        {
            // Panes are discarded only when the task-pane setting actually changes and some panes
            // exist. For example, switching true to false with three panes deletes all three and
            // empties the dictionary, while saving with the same setting leaves them alone. A
            // failed DisposeCTP is logged inside that method, and its entry is still removed by
            // Clear.
            if (oldSetting.IsTaskPanel != newSetting.IsTaskPanel && CTPCollection != null && CTPCollection.Count != 0)
            {
                foreach (KeyValuePair<string, CustomTaskPane> customTaskPn in CTPCollection)
                {
                    DisposeCTP(customTaskPn.Value);
                }
                // Clear runs after the loop because removing entries from a Dictionary while
                // enumerating it throws InvalidOperationException.
                CTPCollection.Clear();
            }
        }

        /// <summary>
        /// 锁定的所有ctp
        /// </summary>
        public static Dictionary<string, CustomTaskPane> CTPCollection
        {
            get
            {
                // Created on first read, so the property never returns null.
                if (_CTPCollection == null)
                {
                    _CTPCollection = new Dictionary<string, CustomTaskPane>();
                    return _CTPCollection;
                }
                else
                {
                    return _CTPCollection;
                }
            }
        }

        /// <summary>
        /// 是否打开CTP
        /// </summary>
        public static bool IsUsingCTP
        {
            get
            {
                // Every read reloads the settings and refreshes the cache, so the result follows
                // the saved IsTaskPanel value even after the setter has been used.
                ExcelSetting settings = ExcelSettingsOperator.GetSettings();
                _IsUsingCTP = settings.IsTaskPanel;
                return _IsUsingCTP;
            }
            set { _IsUsingCTP = value; }
        }

        /// <summary>
        /// 当打开一个新的panel时，关闭现有显示的panel，控件ID为Key
        /// </summary>
        /// <param name="_controlID"></param>
        public static void InvisibleCTPS(string _controlID)
        {
            // Hides every pane except the one for _controlID, then toggles that one between
            // visible and hidden. If no pane has that key, all panes end up hidden and nothing is
            // shown.
            CustomTaskPane taskpane = null;
            foreach (var ctpPair in CTPCollection)
            {
                if (ctpPair.Key != _controlID)
                {
                    ctpPair.Value.Visible = false;
                }
                else
                {
                    taskpane = ctpPair.Value;
                }
            }

            if (taskpane != null)
            {
                taskpane.Visible = !taskpane.Visible;
            }
        }

        #region 私有方法
        /// <summary>
        /// HistoryQuoteWizard值得是自助报表左侧的功能面板部分
        /// </summary>
        /// <param name="collArgs"></param>
        private static void historyQuoteWizard_CollapsingEvent(CollapsingEventArgs collArgs)
        {
            // Resizes the history-quote pane to the width carried by the CollapsingEventArgs. If
            // no pane is registered under btnHQWizard, nothing changes.
            string ribbonID = "btnHQWizard";
            if (CTPCollection.ContainsKey(ribbonID))
            {
                CTPCollection[ribbonID].Width = collArgs.PanelWidth;
            }
        }

        /// <summary>
        /// 显示自助报表右侧的功能面板部分
        /// </summary>
        /// <param name="collArgs"></param>
        private static void financialReportWizard_CollapsingEvent(CollapsingEventArgs collArgs)
        {
            // Does the same resizing as Connect_financialReportWizard_CollapsingEvent, but takes
            // CollapsingEventArgs. If no pane is registered under the ID, nothing changes.
            string ribbonID = "btnFinanceReport";
            if (CTPCollection.ContainsKey(ribbonID))
            {
                CTPCollection[ribbonID].Width = collArgs.PanelWidth;
            }
        }
        #endregion

        #region IDTExtensibility2 方法
        /// <summary>
        /// 在接到此通知时，主机完全加载了
        /// </summary>
        /// <param name="application">应用程序的根对象</param>
        /// <param name="connectMode">加载项的加载方式</param>
        /// <param name="addInInst">表示此加载项的对象</param>
        /// <param name="custom">自定义参数</param>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            // Registered first so that assemblies needed by the initialization below can be
            // resolved by CurrentDomain_AssemblyResolve from the add-in's folder.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            // Unhandled exceptions from anywhere in the AppDomain are logged. Logging them does
            // not keep the process from ending.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            try
            {
                LogHelper.Info("Choice AddIn connection start");
                applicationObject = application as Microsoft.Office.Interop.Excel.Application;

                // If addInInst is not a COMAddIn, the next line throws a NullReferenceException.
                // The catch below logs it, and every remaining initialization step is skipped.
                addInInstance = addInInst as COMAddIn;
                //中心函数用到的类注册进去
                addInInstance.Object = new FunctionUtility();

                //初始化第三方FIRework
                ExcelGlobals.Init(applicationObject);

                //由于创建xml操作在中先执行，这里的初始化操作需在第三方之后执行，否则第三方会执行覆盖本类中函数的操作
                GalraNix.Globals.ExcelGlobal.Init(applicationObject);

                LogHelper.Info("加载xla文件");
                // Loads the user-defined functions from the same FENMEVAN path that ChangeLink
                // uses as its relink target. This runs after both ExcelGlobal initializations.
                GalraNix.Globals.ExcelGlobal.LoadUDFs(PathHelper.Instance.FenmeVanPath, true);

                // The version is compared as an exact string. "11.0" takes the command-bar path;
                // any other value, such as "16.0", only clears IsExcel2003.
                if (applicationObject.Version == "11.0")//2003
                {
                    IsExcel2003 = true;
                    // The designer is created only if none exists, so a repeated connection reuses
                    // it before adding the command bars and toolbars again.
                    if (CommandBarManipulater == null)
                        CommandBarManipulater = new CommandBarsDesigner();
                    CommandBarManipulater.AddCommandBars();
                    CommandBarManipulater.AddToolBars();
                }
                else
                {
                    IsExcel2003 = false;
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and swallowed, so OnConnection returns normally. The
                // closing log line is written in both cases.
                LogHelper.Error("Excel Connect", ex);
            }
            LogHelper.Info("Choice AddIn connection end");
        }

        /// <summary>
        /// 未处理异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Logs the exception object only when it is non-null.
            Exception ex = (Exception)e.ExceptionObject;
            if (ex != null)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Relinks FENMEVAN.XLA references in a workbook as it opens, by delegating to ChangeLink.
        /// </summary>
        private void applicationObject_WorkbookOpen(Workbook Wb)
        {
            ChangeLink(Wb);
        }

        /// <summary>
        /// Repoints each external link to FENMEVAN.XLA that lives in another folder so that it
        /// targets the add-in's own copy. Worksheet calculation is switched off before the first
        /// change and restored to each sheet's earlier setting after every change. Errors inside
        /// the loop are logged, but the LinkSources call sits outside the try, so a failure there
        /// reaches the caller.
        /// </summary>
        private static void ChangeLink(Workbook Wb)
        {
            LogHelper.Info("begin to change link");
            // Worksheets is 1-based, so the array gets one spare slot. With 3 worksheets it has 4
            // entries and index 0 is unused. Slots for entries that are not Worksheet objects stay
            // false.
            bool[] EnabledStatus = new bool[Wb.Worksheets.Count + 1];
            // Upper-cased so that both sides of the comparison below use the same case; the name
            // constant is already upper case.
            string oldPath = PathHelper.Instance.FenmeVanPath.ToUpper();
            string oldName = "FENMEVAN.XLA";
            LogHelper.Info("FenmeVan.xla路径：" + oldPath);
            // LinkSources returns the link paths as an array, or nothing when the workbook has no
            // Excel links. In that case the as-cast gives null and the loop is skipped.
            System.Array sourceArray = Wb.LinkSources(XlLinkType.xlLinkTypeExcelLinks) as System.Array;
            try
            {
                if (sourceArray != null)
                {
                    string path, name;
                    bool HasChangedCaclStatus = false;
                    foreach (var source in sourceArray)
                    {
                        // Example: with the add-in at C:\A\FENMEVAN.XLA, a link to
                        // C:\B\FenmeVan.xla becomes C:\B\FENMEVAN.XLA. It matches on name, has
                        // folder C:\B instead of C:\A, and so is repointed.
                        path = source.ToString().ToUpper();
                        name = System.IO.Path.GetFileName(path);

                        // Only links to FENMEVAN.XLA in a folder other than the add-in's current
                        // folder are repointed. Both sides were upper-cased, so a difference in
                        // letter case alone does not count as a different folder.
                        if (name == oldName && System.IO.Path.GetDirectoryName(path) != System.IO.Path.GetDirectoryName(oldPath))
                        {
                            //更改链接前，应先关闭所有自动计算
                            if (!HasChangedCaclStatus)
                            {
                                // Records each sheet's EnableCalculation before switching it off.
                                // The flag limits this capture to the first matching link in a
                                // call, so a later match in the same workbook is relinked with the
                                // restored settings already in effect.
                                for (int i = 1; i <= Wb.Worksheets.Count; i++)
                                {
                                    if (Wb.Worksheets[i] is Worksheet)
                                    {
                                        Worksheet ws = (Worksheet)Wb.Worksheets[i];
                                        EnabledStatus[i] = ws.EnableCalculation;
                                        if (EnabledStatus[i])
                                        {
                                            ((Worksheet)Wb.Worksheets[i]).EnableCalculation = false;
                                        }
                                    }
                                }

                                HasChangedCaclStatus = true;
                            }

                            // Replaces the matched link path with the add-in's own FENMEVAN path.
                            Wb.ChangeLink(path, oldPath, XlLinkType.xlLinkTypeExcelLinks);

                            //更改回计算
                            for (int i = 1; i <= Wb.Worksheets.Count; i++)
                            {
                                // Restores every Worksheet to the state captured above, so sheets
                                // that already had calculation off stay off.
                                if (Wb.Worksheets[i] is Worksheet)
                                {
                                    ((Worksheet)Wb.Worksheets[i]).EnableCalculation = EnabledStatus[i];
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }

            LogHelper.Info("change link end");
        }

        /// <summary>
        /// Performs the same relinking as ChangeLink, step for step, on the workbook that has just
        /// been activated.
        /// </summary>
        private void applicationObject_WorkbookActivate(Workbook Wb)
        {
            LogHelper.Info("begin to change link");
            bool[] EnabledStatus = new bool[Wb.Worksheets.Count + 1];
            string oldPath = PathHelper.Instance.FenmeVanPath.ToUpper();
            string oldName = "FENMEVAN.XLA";
            LogHelper.Info("FenmeVan.xla路径：" + oldPath);
            System.Array sourceArray = Wb.LinkSources(XlLinkType.xlLinkTypeExcelLinks) as System.Array;
            try
            {
                if (sourceArray != null)
                {
                    string path, name;
                    bool HasChangedCaclStatus = false;
                    foreach (var source in sourceArray)
                    {
                        path = source.ToString().ToUpper();
                        name = System.IO.Path.GetFileName(path);

                        // Applies the same name-and-folder test as ChangeLink on the upper-cased
                        // paths.
                        if (name == oldName && System.IO.Path.GetDirectoryName(path) != System.IO.Path.GetDirectoryName(oldPath))
                        {
                            //更改链接前，应先关闭所有自动计算
                            if (!HasChangedCaclStatus)
                            {
                                for (int i = 1; i <= Wb.Worksheets.Count; i++)
                                {
                                    if (Wb.Worksheets[i] is Worksheet)
                                    {
                                        Worksheet ws = (Worksheet)Wb.Worksheets[i];
                                        EnabledStatus[i] = ws.EnableCalculation;
                                        if (EnabledStatus[i])
                                        {
                                            ((Worksheet)Wb.Worksheets[i]).EnableCalculation = false;
                                        }
                                    }
                                }

                                HasChangedCaclStatus = true;
                            }

                            Wb.ChangeLink(path, oldPath, XlLinkType.xlLinkTypeExcelLinks);

                            //更改回计算
                            for (int i = 1; i <= Wb.Worksheets.Count; i++)
                            {
                                if (Wb.Worksheets[i] is Worksheet)
                                {
                                    ((Worksheet)Wb.Worksheets[i]).EnableCalculation = EnabledStatus[i];
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }

            LogHelper.Info("change link end");
        }

        /// <summary>
        /// 程序集解析事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string partialName = args.Name.Split(new char[] { ',' })[0];

            // Names with this prefix are loaded as <name>.dll from the folder of this add-in's
            // assembly. Names containing "resources" are excluded, so satellite resource requests
            // fall through to null. If the file is missing, LoadFrom throws out of this handler.
            if (partialName.StartsWith("DevExpress") && !partialName.Contains("resources"))
            {
                String ss = Assembly.GetExecutingAssembly().Location;
                ss = Path.GetDirectoryName(ss) + "\\";
                Assembly MyDLL = Assembly.LoadFrom(ss + partialName + ".dll");
                return MyDLL;
            }
            else if (string.CompareOrdinal(partialName, "System.Drawing") == 0)
            {
                AssemblyName requestedName = new AssemblyName(args.Name);
                if (new Version(4, 0, 0, 0).Equals(requestedName.Version))
                    return null;
                requestedName.Version = new Version(4, 0, 0, 0);
                string assemblyFullName = requestedName.FullName;
                Assembly devToAssembly = System.Reflection.Assembly.Load(assemblyFullName);
                return devToAssembly;
            }
            // Any other name is left to the runtime's normal load failure.
            return null;
        }

        /// <summary>
        /// 资源解析事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        System.Reflection.Assembly CurrentDomain_ResourceResolve(object sender, ResolveEventArgs args)
        {
            // Logs the requested resource name and supplies nothing.
            LogHelper.Error("resourceResolve event: args.Name:" + args.Name);
            return null;
        }

        /// <summary>
        /// 当应用程序正在卸载加载 DLL 时收到通知
        /// </summary>
        /// <param name="custom"></param>
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            // Forces a garbage collection, releases the Application wrapper completely with
            // FinalReleaseComObject, and then forces another collection. Any exception is logged
            // and not rethrown.
            try
            {
                //releaswe the COM object
                GC.Collect();//CollectionGarbage Manually
                Marshal.FinalReleaseComObject(applicationObject);
                GC.Collect();
            }
            catch (System.Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 在接到此通知时，主机已更新了一个或多个加载项
        /// </summary>
        /// <param name="custom"></param>
        public void OnAddInsUpdate(ref System.Array custom)
        {
            // Only writes a marker to the console; no add-in state changes.
            System.Console.WriteLine("AddinUpdate");
        }

        /// <summary>
        /// 在接到此通知时，主机已完成加载
        /// </summary>
        /// <param name="custom"></param>
        public void OnStartupComplete(ref System.Array custom)
        {
        }

        /// <summary>
        /// 在接到此通知时，主机即将卸载
        /// </summary>
        /// <param name="custom"></param>
        public void OnBeginShutdown(ref System.Array custom)
        {
        }
        #endregion

        /// <summary>
        /// 显示当前Excel中打开的所有工作簿
        /// </summary>
        /// <param name="trigger"></param>
        private void PrintRunningWorkbooks(string trigger)
        {
            // Builds one line per open workbook name and shows the list, the workbook count and
            // the caller's trigger text in a modal message box.
            string workbookNames = string.Empty;
            foreach (Workbook workbook in applicationObject.Workbooks)
            {
                workbookNames = workbookNames + workbook.Name + Environment.NewLine;
            }
            MessageBox.Show(string.Format("Currently there are {0} workbook running within Excel, they are {1}. Triggered by {2}", applicationObject.Workbooks.Count.ToString(), workbookNames, trigger));
        }



        #region IRibbonExtensibility 方法

        string Microsoft.Office.Core.IRibbonExtensibility.GetCustomUI(string RibbonID)
        {
            try
            {
                LogHelper.Info("Excel Ribbon GetCustomUI");
                RibbonFunctionalitis ribbon = new RibbonFunctionalitis();

                if (ribbon.RepalceNameSpace(Convert.ToDouble(applicationObject.Version)))
                    return ribbon.XLRibbonXML;
                else
                    return null;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 根据图片名缓存图片到dictionary中
        /// 图片名必须包含扩展名如：image1.jpg
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public Bitmap Ribbon_LoadImage(string imageName)
        {
            try
            {
                // Reads the image from the embedded resource named by a fixed prefix plus
                // imageName; for example, "image1.jpg" becomes
                // "PelriVex.FM.Office.SharedAddIn.Resource.image1.jpg", so the extension must be
                // included. A missing resource gives a null stream, the Bitmap constructor throws,
                // and the error is logged with null returned.
                Assembly MyAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                Stream MyStream = MyAssembly.GetManifestResourceStream("PelriVex.FM.Office.SharedAddIn.Resource." + imageName);

                return new Bitmap(MyStream);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 凡是名称为imageMso的控件将会触发该回调
        /// </summary>
        /// <param name="control"></param>
        /// <returns>返回图片对象</returns>
        public Image ribbon_GetImage(IRibbonControl control)
        {
            // Every control image is cut from one icon sheet at BtnIconPath, with startP as the
            // top-left corner and btnImgSize as the size of the region. The default is a 16×16
            // cell at (0,0). Small icons set only the corner, while 32×32 icons set both.
            Size btnImgSize = new Size(16, 16);
            Point startP = new Point();
            //通过控件名确认图片在Icon文件中的位置以及所占区域大小
            try
            {
                switch (control.Id)
                {
                    // Example: "btnFX__btn" takes the 32×32 region starting at x=96, y=0, while
                    // "btnOpenLeft" below takes the 16×16 region at (0,32).
                    case "btnFX__btn":
                        startP = new Point(96, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnOpenLeft":
                        startP = new Point(0, 32);
                        break;
                    case "btnOpenCenter":				//打开中心函数
                        startP = new Point(16, 32);
                        break;
                    case "btnHQWizard":					//历史行情
                        startP = new Point(32, 32);
                        break;
                    case "btnRealtimeStock":			//实时行情
                        startP = new Point(48, 32);
                        break;
                    case "btnQuoteChart":				//行情图形{
                        startP = new Point(80, 32);
                        break;
                    case "btnFinanceReport":			//打开财务报表
                        startP = new Point(96, 32);
                        break;
                    case "btnReportSelf":
                        startP = new Point(112, 32);
                        break;
                    case "menu16":							//历史行情
                        startP = new Point(64, 32);
                        break;

                    case "btnMacroChina":
                        startP = new Point(336, 32);
                        break;
                    case "btnMacroIndustry":
                        startP = new Point(352, 32);
                        break;
                    case "btnMacroGlobal":
                        startP = new Point(720, 32);
                        break;
                    case "btnMacroFuture":
                        startP = new Point(208, 48);
                        break;
                    case "btnMacroWorld":
                        startP = new Point(224, 48);
                        break;
                    case "btnPE_PBBands":
                        startP = new Point(320, 0);
                        btnImgSize = new Size(32, 32);
                        break;

                    //统计数据
                    case "btnSpecialStatistics":
                        startP = new Point(160, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnStockSpecialStatistics":
                        startP = new Point(64, 48);
                        break;
                    case "btnFundSpecialStatistics":
                        startP = new Point(80, 48);
                        break;
                    case "btnBondSpecialStatistics":
                        startP = new Point(96, 48);
                        break;
                    case "btnIndustrySpecialStatistics":
                        startP = new Point(112, 48);
                        break;
                    case "btnMacroSpecialStatistics":
                        startP = new Point(128, 48);
                        break;
                    case "btnCommoditySpecialStatistics":
                        startP = new Point(144, 48);
                        break;
                    case "menu7":
                        startP = new Point(160, 0);
                        btnImgSize = new Size(32, 32);
                        break;

                    case "tbFinFunctionWizard":
                        startP = new Point(64, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "menu6":
                        startP = new Point(192, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "button6":
                        startP = new Point(32, 0);
                        btnImgSize = new Size(32, 32);
                        break;

                    case "btnValueBate":
                        startP = new Point(176, 32);
                        break;
                    case "btnValueVacc":
                        startP = new Point(192, 32);
                        break;
                    case "btnValueDDM":
                        startP = new Point(208, 32);
                        break;
                    case "btnEstimateModel":
                        startP = new Point(416, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnCPIVSPPI":
                        startP = new Point(192, 48);
                        break;
                    case "btnCPIWeight":
                        startP = new Point(176, 48);
                        break;
                    case "btnIndustryEvaluate":
                        startP = new Point(160, 48);
                        break;
                    case "btnEDBMacro":
                        startP = new Point(448, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnEstimateandRank":
                        startP = new Point(480, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnAppTemplate":
                        startP = new Point(352, 0);
                        btnImgSize = new Size(32, 32);
                        break;

                    case "sbSaveSnap__btn":
                        startP = new Point(224, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnSaveCurrentWorkbook":
                        // 368 * 2 evaluates to 736, which places this icon in the 16-pixel cell
                        // just left of btnSaveCurrentWorksheet at 752.
                        startP = new Point(368 * 2, 32);
                        break;
                    case "btnSaveCurrentWorksheet":
                        startP = new Point(752, 32);
                        break;
                    case "btnSaveAssignedWorksheet":
                        startP = new Point(768, 32);
                        break;

                    case "sbRefresh__btn":
                        startP = new Point(256, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnRefreshCurrentCell":
                        startP = new Point(784, 32);
                        break;
                    case "btnRefreshCurrentSheet":
                        startP = new Point(800, 32);
                        break;
                    case "btnRefreshCurrentFile":
                        startP = new Point(816, 32);
                        break;
                    case "btnAutoAdjustWidth":
                        startP = new Point(240, 48);
                        break;

                    case "sbInsertCode__btn":
                        startP = new Point(288, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnInsertCode":
                        startP = new Point(624, 32);
                        break;
                    case "btnInsertDate":
                        startP = new Point(640, 32);
                        break;
                    case "menuFunctionConvert":
                        startP = new Point(0, 0);
                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnConvertWorkCell":
                        startP = new Point(656, 32);
                        break;
                    case "btmConvertWorkSheet":
                        startP = new Point(672, 32);
                        break;
                    case "btnConvertWorkBook":
                        startP = new Point(688, 32);
                        break;
                    case "button3":
                        startP = new Point(704, 32);
                        break;

                    // The login button's picture follows the login state at the moment Office asks
                    // for it. After a login change, the new picture appears only once the control
                    // is invalidated and this callback runs again.
                    case "btnLogin":
                        if (!UserManager.IsLogined)
                            startP = new Point(128, 0);
                        else
                            startP = new Point(384, 0);

                        btnImgSize = new Size(32, 32);
                        break;
                    case "btnSetting":
                        startP = new Point(224, 32);
                        break;
                    case "btnHelp":
                        startP = new Point(240, 32);
                        break;
                    case "btnAbout":
                        startP = new Point(256, 32);
                        break;
                    // Keeps the defaults, so this control gets the 16×16 cell at (0,0).
                    case "btnRefreshSettings":
                        break;
                    // Any unlisted ID falls back to the same cell as btnAbout, (256,32). This
                    // includes IDs that differ from a listed case only in letter case, because the
                    // switch compares exactly.
                    default:
                        startP = new Point(256, 32);
                        break;
                }
                // Errors from the icon lookup are logged and null is returned, which leaves the
                // control without a custom image.
                return AppGlobal.Instance.GetExcelBtnImage(PathHelper.Instance.BtnIconPath, startP, btnImgSize);

            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return null;

        }

        /// <summary>
        /// 按钮按下的操作 
        /// 注 ： 该按钮必须为getEnabled设置为true的按钮
        /// </summary>
        /// <param name="control"></param>
        public void ribbon_OnAction(IRibbonControl control)
        {
            try
            {
                // A click is dispatched only if the login check passes and a control has already
                // been recorded in currentRibbonCtrl; otherwise the clicked control is simply
                // stored there. So while currentRibbonCtrl is null, the first click only records
                // the control, and later clicks that pass the check run their handlers.
                if (CommandBarsDesigner.IsLoginOn(MenuEnum.OpenCenterFunctionWizard) && currentRibbonCtrl != null)
                {
                    // Several IDs share a handler: btnFX__btn and btnOpenCenter both open the
                    // center function, sbSaveSnap__btn saves the current workbook, and
                    // sbRefresh__btn refreshes exactly as btnRefreshCurrentFile does. An unlisted
                    // ID does nothing.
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

                        // Each statistics button passes its own type string through unchanged, and
                        // the macro button passes two codes joined by a colon.
                        case "btnStockSpecialStatistics":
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
                        // The template buttons differ only in the file name they pass to
                        // btnExcelTemplate_Click.
                        case "btnValueBate":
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
                    currentRibbonCtrl = control;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// ToggleButton的点击事件，自定义的pressed属性会被getPress方法重写
        /// </summary>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        public void ribbon_toggle_OnAction(IRibbonControl control, bool pressed)
        {
            try
            {
                // Toggle buttons use the same record-then-dispatch pattern as ribbon_OnAction, but
                // the login gate checks MenuEnum.Login, and the pressed argument is not read.
                if (CommandBarsDesigner.IsLoginOn(MenuEnum.Login) && currentRibbonCtrl != null)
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

        /// <summary>
        /// togglebutton按下的控制回调
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool ribbon_toggle_Pressed(IRibbonControl control)
        {
            // Returns the one shared field for every toggle control, so all toggle buttons report
            // the same pressed state.
            return _pressed;
        }

        /// <summary>
        /// 通过控件的id获取该控件的label名称
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public string ribbon_GetLabel(IRibbonControl control)
        {
            try
            {
                // Only btnLogin gets a label, chosen by the login state, and the trailing spaces
                // are part of the returned text. Any other ID, or an exception, yields an empty
                // string.
                switch (control.Id)
                {
                    case "btnLogin":
                        if (!UserManager.IsLogined)
                            return "登录    ";
                        else
                            return "退出    ";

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
        #endregion

        /// <summary>
        /// 刷新ribbon的面板
        /// </summary>
        /// <param name="controlID"></param>
        internal static bool InvalidateRibbonControls(string controlID)
        {
            try
            {
                // Relies on _emRibbon from Ribbon_Load. On any exception, including a null
                // _emRibbon, the user state is set to GuessLogin, the error is logged and false is
                // returned. True means only that the invalidation call was made.
                _emRibbon.InvalidateControl(controlID);
                return true;
            }
            catch (Exception em)
            {
                UserManager.UserState = LoginStatues.GuessLogin;
                LogHelper.Error(em);
                return false;
            }
        }

        /// <summary>
        /// Exposes the command-bar designer that OnConnection creates and fills on a version 11.0
        /// host. On other hosts it stays null unless something assigns it through this setter.
        /// </summary>
        public CommandBarsDesigner CommandBarManipulater
        {
            get { return commandBarManipulater; }
            set { commandBarManipulater = value; }
        }

        /// <summary>
        /// Ribbon_Load
        /// </summary>
        /// <param name="ribbonUI"></param>
        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            try
            {
                // Stores the handle that InvalidateRibbonControls uses to make Office query
                // callbacks such as ribbon_GetImage and ribbon_GetLabel again.
                _emRibbon = ribbonUI;
            }
            catch (Exception ex)
            {
                LogHelper.Error("LoadRibbon Error:" + ex);
            }

        }

        /// <summary>
        /// Sets the history-quote pane's width to the PanelWidth from the event args. If
        /// CTPCollection has no such pane, nothing happens.
        /// </summary>
        private static void Connect_historyQuoteWizard_CollapsingEvent(WinformCollapsingEventArgs collArgs)
        {
            string ribbonId = "btnHQWizard";
            if (CTPCollection.ContainsKey(ribbonId))
            {
                CTPCollection[ribbonId].Width = collArgs.PanelWidth;
            }
        }

        /// <summary>
        /// Subscribed to the finance-report wizard's CollapsingEvent when its pane is created, so
        /// each time that event is raised, the hosting pane is resized to collArgs.PanelWidth.
        /// </summary>
        private static void Connect_financialReportWizard_CollapsingEvent(WinformCollapsingEventArgs collArgs)
        {
            string ribbonID = "btnFinanceReport";
            if (CTPCollection.ContainsKey(ribbonID))
            {
                CTPCollection[ribbonID].Width = collArgs.PanelWidth;
            }
        }
    }
}
