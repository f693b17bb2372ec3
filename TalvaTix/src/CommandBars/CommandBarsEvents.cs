/*
 * Handles clicks from the add-in's Excel menus, toolbars and ribbon, with each public or internal
 * static method serving one button. Most handlers first call CommandBarsDesigner.IsLoginOn() and
 * return when it is false, then open a form, a custom task pane or the floating LeftFormBase
 * window, and log exceptions instead of rethrowing them. Where the layout differs by Excel
 * version, Connect.IsExcel2003 or the Application.Version check chooses between the command-bar or
 * floating-window path and the ribbon with custom task panes. The snapshot handlers write a
 * value-only copy of a workbook. btnRefresh_Click routes refresh and formula-conversion commands
 * through helpers that gather ranges, collect formulas and report results. The only shared state
 * is the templateForm field, which a pool thread writes and the UI thread reads after a waiting
 * dialog closes.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using stdole;
using GalraNix.Helper;
using GalraNix.Entity;
using GalraNix.XmlConfigData;
using GalraNix.Const;
using GalraNix.Globals;
using GalraNix.Manager;
using RenreLin.CellParser;
using RenreLin.Functions.Convertor;
using RenreLin.Utils;
using RenreLin.UI.Forms;
using IxtaLio;
using RenreLin.UI.UserControls;
using GaldaLix.ComponentUI.Assist;
using Excel = Microsoft.Office.Interop.Excel;
using System.Threading;
using Microsoft.Office.Core;

namespace TalvaTix.CommandBars
{
    /// <summary>
    /// CommandBarButton所触发的事件列表
    /// </summary>
    public class CommandBarsEvents
    {
        /// <summary>
        /// Template window built by OpenAppliedModel on a thread-pool thread and shown by
        /// btnAppliedModel_Click once the progress dialog has closed; it holds whichever form was
        /// created last.
        /// </summary>
        private static AppTemplateForm_New templateForm;

        /// <summary>
        /// 登录按钮鼠标单击事件
        /// </summary>
        public static void Login_Click()
        {
            // MenuEnum.Login is passed to CommandBarsDesigner.IsLoginOn, which handles the login
            // flow itself.
            CommandBarsDesigner.IsLoginOn(MenuEnum.Login);
        }

        /// <summary>
        /// Scans the popup named in the code under the "Worksheet Menu Bar" command bar and returns
        /// the first control whose Tag starts with tag, so a tag that prefixes several tags matches
        /// the earliest one. Returns null when nothing matches. A missing bar or popup, or a
        /// control whose Tag is null, throws inside the try; the exception is logged and null is
        /// returned.
        /// </summary>
        private static CommandBarControl FindCommandBarByTag(string tag)
        {
            CommandBarControl findedControl = null;
            try
            {
                CommandBarPopup popup = ExcelGlobals.Application
                    .CommandBars["Worksheet Menu Bar"].Controls["Choice"] as CommandBarPopup;
                foreach (CommandBarControl control in popup.Controls)
                {
                    if (control.Tag.StartsWith(tag))
                    {
                        findedControl = control;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("FindCommandBarByTag 根据tag在菜单项中查找特定特定的toolbar出现异常：", ex);
            }
            return findedControl;
        }

        /// <summary>
        /// Same prefix search as FindCommandBarByTag, but over the controls of the standalone
        /// toolbar with the same name instead of the menu popup; failures are logged and give null.
        /// </summary>
        private static CommandBarControl FindToolBarByTag(string tag)
        {
            CommandBarControl findedControl = null;
            try
            {
                CommandBar toolbar = ExcelGlobals.Application.CommandBars["Choice"] as CommandBar;
                foreach (CommandBarControl control in toolbar.Controls)
                {
                    if (control.Tag.StartsWith(tag))
                    {
                        findedControl = control;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("FindToolBarByTag,根据tag在工具挑中查找特定的toolbar出现异常，详细信息：", ex);
            }
            return findedControl;
        }

        public static void UpdateLoginButionStatus(bool islogin)
        {
            // Version "11.0" is Excel 2003, where the login button exists both as a menu item and
            // as a toolbar button, and both are rewritten directly. Later versions use the ribbon,
            // so the btnLogin ribbon control is invalidated instead.
            if (ExcelGlobals.Application.Version == "11.0")
            {
                string key = MenuEnum.Login.ToString();
                string command = string.Empty;
                Menus.menus.TryGetValue(key, out command);
                // Both lookups use the enum name as the tag prefix, and the update runs only when
                // both controls are found.
                CommandBarControl loginCommandbar = FindCommandBarByTag(key);
                CommandBarControl loginToolbar = FindToolBarByTag(key);
                if (loginCommandbar != null && loginToolbar != null)
                {
                    IPictureDisp logonImage;
                    // The logged-in state uses the 32x32 image region at x=384 with the logout
                    // caption; the logged-out state uses the region at x=128 with the login
                    // caption.
                    if (islogin)
                    {
                        logonImage = CommandBarsDesigner.GetMenuIconFromResourceFile(new Point(384, 0), new Size(32, 32));
                        LoginChanged(loginCommandbar, loginToolbar, logonImage, "退出");
                    }
                    else
                    {
                        logonImage = CommandBarsDesigner.GetMenuIconFromResourceFile(new Point(128, 0), new Size(32, 32));
                        LoginChanged(loginCommandbar, loginToolbar, logonImage, "登录");
                    }
                }
            }
            else
            {
                Connect.InvalidateRibbonControls("btnLogin");
            }
        }

        /// <summary>
        /// Writes the same caption and picture to the menu item and the toolbar button. Each is
        /// checked separately and skipped when it is null or not a CommandBarButton, so a popup or
        /// another control type is left untouched.
        /// </summary>
        private static void LoginChanged(CommandBarControl loginCommandbar, CommandBarControl loginToolbar, IPictureDisp logonImage, string caption)
        {
            if (loginCommandbar!=null)
            {
                CommandBarButton button = loginCommandbar as CommandBarButton;
                if (button != null)
                {
                    button.Caption = caption;
                    button.Picture = logonImage;
                }
            }
            if (loginToolbar!=null)
            {
                CommandBarButton button = loginToolbar as CommandBarButton;
                if (button != null)
                {
                    button.Caption = caption;
                    button.Picture = logonImage;
                }
            }
        }
        /// <summary>
        /// 系统设置窗口打开事件
        /// </summary>
        public static void btnSetting_Click()
        {
            try
            {
                // Settings are read before the dialog and read again only after it returns OK, and
                // both objects go to Connect.ChangeCorrespondly; Cancel changes nothing.
                if (!CommandBarsDesigner.IsLoginOn()) return;
                ExcelSetting settings = ExcelSettingsOperator.GetExcelSettings();
                // The using block disposes the modal settings form on both OK and Cancel.
                using (ExcelSystemSetting form = new ExcelSystemSetting(settings))
                {
                    DialogResult customDialogResult = form.ShowDialog();
                    if (customDialogResult == DialogResult.OK)
                    {
                        Connect.ChangeCorrespondly(settings, ExcelSettingsOperator.GetExcelSettings());
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("btnSetting_Click: 系统设置出现异常", ex);
            }
        }

        /// <summary>
        /// 帮助文档打开
        /// </summary>
        public static void btnHelp_Click()
        {
            // 用户手册的地址取自本地设置(OfficeSettings.xml的HelpAddress)，没有设置时为本机的手册服务
            string helpUrl = "http://127.0.0.1:8765/Help/Choice用户手册V1.0.pdf";
            try
            {
                // A HelpAddress entry that is null or has an empty value keeps the default
                // address. Process.Start hands the address to the shell's default handler, and any
                // failure there is only logged.
                ConfigurationAdd helpSetting = OfficeSettingsOperator.DefaultInstance.GetConfiguration("HelpAddress");
                if (helpSetting != null && !string.IsNullOrEmpty(helpSetting.Value)) helpUrl = helpSetting.Value;
                Process.Start(helpUrl);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开插件的关于窗体
        /// </summary>
        public static void btnAbout_Click()
        {
            // Runs without the login check or a try/catch, so the About window opens before login
            // and any exception reaches the caller.
            CyriTo.AboutForm aboutWin = new CyriTo.AboutForm();
            aboutWin.StartPosition = FormStartPosition.CenterScreen;
            aboutWin.ShowDialog();
        }
        /// <summary>
        /// 打开取数向导的窗体
        /// </summary>
        public static void btnRealtimeQuoteStock_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // The wizard comes from the static Instance property rather than a new object per
                // click.
                RealtimeStockWizardForm.Instance.ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开历史取数向导窗体
        /// </summary>
        public static void btnHistoryQuoteWizard_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // A new history wizard form is built on every click and shown modally.
                HistroyQuoteForm form = new HistroyQuoteForm();
                form.ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开股票数据浏览器窗体
        /// </summary>
        public static void btnStockDataView_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // MacroIndustryFrm serves many buttons that differ only in the two strings passed
                // to it; this is the pair for the stock browser.
                MacroIndustryFrm objForm = new MacroIndustryFrm("数据浏览器", "StockBrowser");
                if (objForm != null) objForm.ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开基金数据浏览器窗体
        /// </summary>
        public static void btnFundDataView_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // Same form class as the stock browser, selected with the FundBrowser key.
                MacroIndustryFrm objForm = new MacroIndustryFrm("数据浏览器", "FundBrowser");
                if (objForm != null)
                    objForm.ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开债券数据浏览器窗体
        /// </summary>
        public static void btnBondDataView_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // Same form class again, selected with the BondBrowser key.
                MacroIndustryFrm objForm = new MacroIndustryFrm("数据浏览器", "BondBrowser");
                if (objForm != null)
                    objForm.ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开代码表窗体
        /// </summary>
        public static void btnInsertCode_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // The code table form is created and shown modally in one expression, and no
                // reference to it is kept.
                new InsertStockCode().ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开证券存续日期表窗体
        /// </summary>
        public static void btnInsertDate_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;

                // Same pattern as the code table: a fresh InsertCodeDate form shown modally.
                new InsertCodeDate().ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开中国宏观窗体
        /// </summary>
        public static void btnMacroChina_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // A form shown with ShowDialog is not disposed when it closes, so Dispose is
                // called after the modal dialog returns. If ShowDialog throws, Dispose is skipped
                // and the error is only logged.
                MacroIndustryFrm objForm = new MacroIndustryFrm("中国宏观", "China");
                objForm.ShowDialog(); 
                objForm.Dispose();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开行业经济窗体
        /// </summary>
        public static void btnMacroIndustry_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // Same pattern as btnMacroChina_Click with the Industry key.
                MacroIndustryFrm objForm = new MacroIndustryFrm("行业经济", "Industry");
                objForm.ShowDialog(); 
                objForm.Dispose();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开全球宏观窗体
        /// </summary>
        public static void btnMacroGlobal_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // Same pattern with the Global key.
                MacroIndustryFrm objForm = new MacroIndustryFrm("全球宏观", "Global");
                objForm.ShowDialog(); 
                objForm.Dispose();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 全球经济>>世界期货
        /// </summary>
        public static void btnMacroFuture_Click()
        {
            // This handler has no try/catch, so exceptions from the login check or the form
            // propagate to the caller.
            if (!CommandBarsDesigner.IsLoginOn()) return;
            MacroIndustryFrm objForm = new MacroIndustryFrm("大宗商品期货", "FutureNew");
            objForm.ShowDialog(); 
            objForm.Dispose();
        }
        /// <summary>
        /// 全球经济>>The World Bank
        /// </summary>
        public static void btnMacroWorld_Click()
        {
            if (!CommandBarsDesigner.IsLoginOn()) return;
            // Same pattern as btnMacroFuture_Click with the WorldBank key, also without exception
            // handling.
            MacroIndustryFrm objForm = new MacroIndustryFrm("The World Bank", "WorldBank");
            objForm.ShowDialog(); 
            objForm.Dispose();
        }

        /// <summary>
        /// 在线模板
        /// </summary>
        public static void btnExcelTemplate_Click(string tempName)
        {
            try
            {
                // The online template button reuses the local-template path after the login check.
                // btnExcelLocalTemplate_Click has its own try/catch, so this catch mainly sees
                // failures from the login check.
                if (!CommandBarsDesigner.IsLoginOn()) return;
                btnExcelLocalTemplate_Click(tempName);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 本地模板
        /// </summary>
        public static void btnExcelLocalTemplate_Click(string tempName)
        {
            try
            { 
                // tempName is appended by plain concatenation, not Path.Combine, so both combined
                // directory paths must end with a path separator. For example, a directory ending
                // in "Template\" plus "a.xls" gives "Template\a.xls".
                string fromClientTemplateFileName = Path.Combine(AppGlobal.App.AppDir, ConstPath.OfficeSystemTemplate) + tempName;
                string toTempPath = Path.Combine(AppGlobal.App.TempDir, ConstPath.OfficeTempPath);
                string toClientTemplateFileName = toTempPath + tempName;

                // A missing source file makes the click do nothing, with no message shown.
                if (File.Exists(fromClientTemplateFileName)) //本地存在模板文件
                {
                    // The temp folder may not exist on first use. The copy overwrites any earlier
                    // copy with the same name, so each open starts from the file under the
                    // application directory, and the workbook opened is the temporary copy.
                    if (!Directory.Exists(toTempPath)) Directory.CreateDirectory(toTempPath);

                    File.Copy(fromClientTemplateFileName, toClientTemplateFileName, true);

                    // Checked again after the copy, before both the template name and the copy's
                    // path go to ExcelTemplateHelper.OpenLocalExcelTemplate.
                    if (File.Exists(toClientTemplateFileName))
                        ExcelTemplateHelper.OpenLocalExcelTemplate(tempName, toClientTemplateFileName);
                }
               
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 应用模板菜单点击事件
        /// </summary>
        public static void btnAppliedModel_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // The progress dialog is created on this thread and handed to the pool thread
                // inside a ThreadInfoClass. ShowDialog is modal, so Show and Focus on templateForm
                // run only after the dialog closes; the worker calls End once building has
                // finished. This order must be kept.
                ThreadDialogWithProcess threadDialogWithProcess;
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(OpenAppliedModel),
                                                              InstaceThreadInfoClass(out threadDialogWithProcess));
                threadDialogWithProcess.ShowDialog();
                templateForm.Show();
                templateForm.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 线程中打开模板
        /// </summary>
        /// <param name="parms"></param>
        private static void OpenAppliedModel(object parms)
        {
            // Runs on a thread-pool thread. It takes the dialog out of parms and sets it up for
            // three steps, reports step 1 while AppTemplateForm_New.CreateForm builds the template
            // window, and stores the result in the shared field.
            ThreadDialogWithProcess threadDialogWithProcess = InitializeThreadForm(parms);
            try
            {
                threadDialogWithProcess.SetDisplayText("正在查询数据……");
                threadDialogWithProcess.StepTo(1);
                templateForm = AppTemplateForm_New.CreateForm(AppTemplateForm_New.em_TemplateType.we_Template);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                // End sits in finally so it is reached whether or not CreateForm throws.
                if (threadDialogWithProcess != null)
                {
                    threadDialogWithProcess.End();
                }
            }
        }
        /// <summary>
        /// 保存工作簿快照
        /// </summary>
        public static void btnSaveCurrentWorkbook_Click()
        {
            // A null indexList tells DoSaveSnapFile to keep every sheet.
            if (ExcelGlobals.CurrentWorkbook == null) return;
            SelectAndSaveSnapFile(null);
        }
        /// <summary>
        /// 保存当前活动工作表快照
        /// </summary>
        public static void btnSaveCurrentWorksheet_Click()
        {
            if (ExcelGlobals.CurrentWorksheet == null) return;
            // Worksheet.Index is 1-based, which matches the 1-based counter in DoSaveSnapFile.
            SelectAndSaveSnapFile(new List<int>() { ExcelGlobals.CurrentWorksheet.Index });
        }
        /// <summary>
        /// 保存指定工作表快照
        /// </summary>
        public static void btnSaveAssignedWorksheet_Click()
        {
            if (ExcelGlobals.CurrentWorkbook == null) return;
            // Only an OK result saves, and the selector is closed on both paths. SelectedIndices
            // must hold 1-based sheet positions to line up with DoSaveSnapFile.
            WorksheetSelector selector = new WorksheetSelector();
            if (selector.ShowDialog() == DialogResult.OK)
            {
                List<int> indexList = selector.SelectedIndices;
                SelectAndSaveSnapFile(indexList);
            }
            selector.Close();
        }

        /// <summary>
        /// 保存快照
        /// </summary>
        /// <param name="indexList"></param>
        private static void SelectAndSaveSnapFile(List<int> indexList)
        {
            // Uses Excel's own Save As dialog, which here only picks the target name;
            // DoSaveSnapFile does the saving. The suggested name is "Copy of " plus the current
            // workbook name, e.g. "Copy of Book1.xls".
            Microsoft.Office.Core.FileDialog dialog = ExcelGlobals.Application.get_FileDialog(Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs);
            //设置属性 
            dialog.FilterIndex = 1;
            string workbookFile = ExcelGlobals.CurrentWorkbook.Name;
            dialog.InitialFileName = string.Format("Copy of {0}", workbookFile);

            if (dialog.Show() != 0)//result==0，点击取消返回的值为0
            {
                if (dialog.SelectedItems.Count > 0)
                {
                    try
                    {
                        // Screen updating is off while sheets are deleted and formulas replaced,
                        // and finally restores it so an exception cannot leave Excel without
                        // redrawing.
                        ExcelGlobals.Application.ScreenUpdating = false;
                        DoSaveSnapFile(dialog, indexList);
                    }
                    catch(Exception ex)
                    {
                        LogHelper.Error(ex);
                    }
                    finally
                    {
                        ExcelGlobals.Application.ScreenUpdating = true;
                    }
                }
            }
        }

        /// <summary>
        /// 保存快照文件
        /// </summary>
        /// <param name="dialog"></param>
        /// <param name="indexList"></param>
        private static void DoSaveSnapFile(Microsoft.Office.Core.FileDialog dialog, List<int> indexList)
        {
            // Builds a value-only snapshot. It saves a copy of the current workbook next to the
            // chosen name, opens that copy, removes unwanted sheets and turns formulas into
            // values. It then lets the Save As dialog write the copy under the chosen name and
            // deletes the temporary file. The extension is looked up in Consts.FileFormats by the
            // current FileFormat's enum name.
            string fileExt = "xls";
            Consts.FileFormats.TryGetValue(ExcelGlobals.CurrentWorkbook.FileFormat.ToString(), out fileExt);

            // SelectedItems is 1-based, and its first item is the full path chosen in the dialog.
            string fileName = dialog.SelectedItems.Item(1);
            // A GUID keeps the temporary copy from colliding with existing files. Choosing
            // C:\a\Copy of Book1.xls gives C:\a\Copy of Book1.xls.<guid>.xls in the same folder.
            string saveFileName = fileName+ string.Format(".{0}.{1}", Guid.NewGuid(), fileExt);

            // 获取需要保存的sheet
            ExcelGlobals.CurrentWorkbook.SaveCopyAs(saveFileName);
            // SaveCopyAs leaves the open workbook unchanged under its own name; the copy is opened
            // as a separate workbook.
            if (File.Exists(saveFileName))
            {
                // 获取保存快照的工作簿
                Excel.Workbook snapWorkbook = ExcelGlobals.Application.Workbooks.Open(saveFileName);
                // 删除不需要的sheet
                int i = 0;
                // The counter i runs from 1 in enumeration order and is compared with the 1-based
                // positions in indexList. Listed sheets have their used range overwritten with its
                // own values, and unlisted sheets are deleted.
                foreach (Excel.Worksheet worksheet in snapWorkbook.Worksheets)
                {
                    i++;
                    if (indexList != null)
                    {
                        if (!indexList.Contains(i))
                        {
                            worksheet.Delete();
                            continue;
                        }
                    }

                    // 把需要的sheet的所有公式的值转换为数值
                    worksheet.UsedRange.Value2 = worksheet.UsedRange.Value2;
                }
                // The chosen target is deleted first so the Save As done by dialog.Execute writes
                // a fresh file. File.Delete does nothing when the file is absent.
                File.Delete(fileName);

                // Execute performs the dialog's Save As on the active workbook, which after
                // Workbooks.Open is the snapshot copy.
                dialog.Execute();

                // 关闭文件
                snapWorkbook.Close();
                // 删除保存的快照文件
                File.Delete(saveFileName);
            }
        }

        /// <summary>
        /// 财务纵比
        /// </summary>
        public static void btnFinancialCompare_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // Same MacroIndustryFrm form, opened with the FinancialCompare key.
                MacroIndustryFrm objForm = new MacroIndustryFrm("财务纵比", "FinancialCompare");
                if (objForm != null)
                    objForm.ShowDialog(); 
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 财务报表 左侧停靠区域
        /// </summary>
        public static void btnFinanceReport_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                // Outside Excel 2003 the report opens as a custom task pane under the key
                // btnFinanceReport, and the same key is passed to InvisibleCTPS. Excel 2003 gets a
                // modal wizard form instead.
                if (!Connect.IsExcel2003)
                {
                    CustomTaskPane pane = Connect.CreateCustomTaskPane("btnFinanceReport");
                    Connect.InvisibleCTPS("btnFinanceReport");
                }
                else
                {
                    FinanceReportWizardForm financeReportWizardForm = new FinanceReportWizardForm();
                    financeReportWizardForm.ShowDialog();
                }
             
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 刷新快捷菜单
        /// </summary>
        /// <param name="name"></param>
        public static void btnRefresh_Click(string name)
        {
            // The login check is outside the try, so its exceptions are not logged by this method.
            if (!CommandBarsDesigner.IsLoginOn()) { return; }
            try
            {
                // Times the whole command and writes the elapsed milliseconds to the status bar
                // through Messages.Reculculate_TimeConsuming. Screen updating is off for the
                // duration and is turned back on in both the catch and the finally block.
                Stopwatch stro = new Stopwatch();
                stro.Start();
                ExcelHelper.UpdateStatusBar(Messages.Reculculate_Running);
                ExcelGlobals.Application.ScreenUpdating = false;
                List<string> resultList;
                // The four refresh names re-query formulas over widening scopes,
                // btnAutoAdjustWidth autofits columns, and the three convert names rewrite
                // formulas and report the outcome. An unknown name does nothing except the timing
                // message.
                switch (name)
                {
                    case "btnRefreshCurrentCell":
                        DoRecalculateEvent(GetRangeByType(Em_SelectionRange.CurrentCell));
                        break;
                    case "btnRefreshCurrentSheet":
                        DoRecalculateEvent(GetRangeByType(Em_SelectionRange.ActiveSheet));
                        break;
                    case "btnRefreshCurrentFile":
                        DoRecalculateEvent(GetRangeByType(Em_SelectionRange.ActiveWorkBook));
                        break;
                    case "btnRefreshSelectedRange":
                        DoRecalculateEvent(GetRangeByType(Em_SelectionRange.SelectedRange));
                        break;
                    case "btnAutoAdjustWidth":
                        SheetsAutoFit();
                        break;
                    case "btnConvertWorkCell":
                        resultList = DoConvertEvent(GetRangeByType(Em_SelectionRange.CurrentCell));
                        ShowResult(resultList);
                        break;
                    // The case label btmConvertWorkSheet must match the name the caller passes
                    // character for character.
                    case "btmConvertWorkSheet":
                        resultList = DoConvertEvent(GetRangeByType(Em_SelectionRange.ActiveSheet));
                        ShowResult(resultList);
                        break;
                    case "btnConvertWorkBook":
                        resultList = DoConvertEvent(GetRangeByType(Em_SelectionRange.ActiveWorkBook));
                        ShowResult(resultList);
                        break;
                }
                stro.Stop();
                ExcelHelper.UpdateStatusBar(string.Format(Messages.Reculculate_TimeConsuming, stro.Elapsed.TotalMilliseconds));
            }
            catch (Exception exception)
            {
                ExcelGlobals.Application.ScreenUpdating = true;
                LogHelper.Error(exception);
            }
            finally
            {
                ExcelHelper.UpdateStatusBar(string.Empty);
                ExcelGlobals.Application.ScreenUpdating = true;
            }
        }
        /// <summary>
        /// 转换到本系统公式
        /// </summary>
        /// <param name="RangeList"></param>
        /// <returns></returns>
        private static List<string> DoConvertEvent(List<Excel.Range> RangeList)
        {
            // Rewrites each formula that ExcelHelper.IsEMCellFunction rejects, using the converter
            // created for Language.EMFunction. The result encodes three outcomes for ShowResult:
            // an empty list means every candidate converted, the single entry "0" means no
            // candidate cell was found, and any other list holds the distinct function names that
            // could not be converted.
            List<string> resultList = new List<string>();
            ConvertorBase cb = GalraNix.Entity.Singleton<ConvertorFactory>.Instance.Create(Language.EMFunction.ToString());
            bool cantNotConvert = false;
            string functionName = string.Empty;
            foreach (Excel.Range range in RangeList)
            {
                if (range == null)
                {
                    continue;
                }
                foreach (Excel.Range cell in range.Cells)
                {
                    // 已经是本系统公式的跳过
                    if (ExcelHelper.IsEMCellFunction(cell))
                    {
                        continue;
                    }

                    // Set for every candidate cell, whether or not its conversion succeeds. It
                    // stays false only when every visited cell already passes IsEMCellFunction or
                    // no usable range was given.
                    cantNotConvert = true;
                    functionName = cell.Formula.ToString();
                    // A null or empty result from GenerateTargetFunction marks failure; on success
                    // the cell gets the returned text with a leading "=".
                    string function = cb.GenerateTargetFunction(functionName, Category.PelriVex.ToString());
                    if (!string.IsNullOrEmpty(function))
                    {
                        cell.Formula = string.Format("={0}", function);
                    }
                    else
                    {
                        // Only the function name is recorded. Empty names are skipped and
                        // duplicates dropped, so two failing cells using the same function produce
                        // one entry.
                        functionName = GetFormula(functionName);
                        if (!resultList.Contains(functionName) && !string.IsNullOrEmpty(functionName))
                            resultList.Add(functionName);
                    }
                }
            }
            if (!cantNotConvert) resultList.Add("0");
            return resultList;
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="RangeList"></param>
        private static void DoRecalculateEvent(List<Excel.Range> RangeList)
        {
            // Collects the formula text of every cell that ExcelHelper.IsEMCellFunction accepts,
            // skipping null ranges, and refreshes all of them in one
            // FormulaRefresher.ManualRefresh call. The capacity is sized by range count rather
            // than cell count, so the list grows as needed.
            List<string> functionList = new List<string>(RangeList.Count);
            string queryCode;
            foreach (Excel.Range range in RangeList)
            {
                if (range == null)
                {
                    continue;
                }
                foreach (Excel.Range cell in range.Cells)
                {
                    if (ExcelHelper.IsEMCellFunction(cell))
                    {
                        // CellParserBase resolves the formula's cell references against
                        // ExcelGlobal.CurrentWorksheet. Every double quote, backslash and equals
                        // sign is then removed, including those inside arguments, before the text
                        // is queued.
                        queryCode = CellParserBase.ParseCellReferencedValue(ExcelGlobal.CurrentWorksheet,
                                                           cell.Formula.ToString()).Replace("\"", "")
                                                           .Replace("\\", "")
                                                           .Replace("=", "");
                        functionList.Add(queryCode);
                    }
                }
            }
            FormulaRefresher.ManualRefresh(functionList.ToArray());
        }
        /// <summary>
        /// 自动调整列宽
        /// </summary>
        private static void SheetsAutoFit()
        {
            try
            {
                // Autofits only the range ExcelHelper.GetAdjustMentColumn returns for the current
                // worksheet; null means nothing to adjust. Failures are logged at info level with
                // the message only.
                Excel.Range adjustColumn = ExcelHelper.GetAdjustMentColumn(ExcelGlobal.CurrentWorksheet);
                if (adjustColumn != null)
                {
                    adjustColumn.Columns.AutoFit();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Info(ex.Message);
            }
        }
        /// <summary>
        /// 得到公示集合
        /// </summary>
        /// <param name="selectionType"></param>
        /// <returns></returns>
        private static List<Excel.Range> GetRangeByType(Em_SelectionRange selectionType)
        {
            // Turns a scope into ranges to scan. CurrentCell gives the selection only when its
            // first cell holds a formula, and ActiveSheet gives the current sheet's formula cells,
            // possibly null. ActiveWorkBook gives formula cells for each sheet that passes
            // HasFormualCell, and SelectedRange adds the current selection once per such sheet.
            // Callers skip null entries.
            List<Excel.Range> rList = new List<Excel.Range>();
            switch (selectionType)
            {
                case Em_SelectionRange.CurrentCell:
                    // The selection is not always a Range; the as cast yields null for other kinds
                    // of selection.
                    if (HasFormualCell(ExcelGlobals.Application.Selection as Excel.Range))
                        rList.Add(ExcelGlobals.Application.Selection as Excel.Range);
                    break;
                case Em_SelectionRange.ActiveSheet:
                    rList.Add(GetSelectionCells(ExcelGlobals.CurrentWorksheet));
                    break;
                case Em_SelectionRange.ActiveWorkBook:
                    rList = GetActiveWorkBookCells(ExcelGlobals.CurrentWorkbook);
                    break;
                case Em_SelectionRange.SelectedRange:
                    rList = GetSelectedRange(ExcelGlobals.CurrentWorkbook);
                    break;
            }
            return rList;
        }

        /// <summary>
        /// 得到SELECT区域
        /// </summary>
        /// <param name="workSheet"></param>
        /// <returns></returns>
        private static Excel.Range GetSelectionCells(Excel.Worksheet workSheet)
        {
            // SpecialCells with xlCellTypeFormulas throws when the sheet has no formula cells.
            // That exception is logged and null returned, and the refresh and convert loops skip
            // null.
            Excel.Range cells=null;
            try { cells = workSheet.Cells.SpecialCells(Excel.XlCellType.xlCellTypeFormulas, Type.Missing); }
            catch (Exception ex) { LogHelper.Error(ex); }
            return cells;
        }
        /// <summary>
        /// 当前工作表
        /// </summary>
        /// <param name="workBook"></param>
        /// <returns></returns>
        private static List<Excel.Range> GetActiveWorkBookCells(Excel.Workbook workBook)
        {
            // Each item of Sheets is cast to Worksheet. Each sheet that passes HasFormualCell
            // contributes its formula cells, which may be null.
            List<Excel.Range> rList = new List<Excel.Range>();
            foreach (Excel.Worksheet workSheet in workBook.Sheets)
            {
                if (HasFormualCell(workSheet))
                    rList.Add(GetSelectionCells(workSheet));
            }
            return rList;
        }
        /// <summary>
        /// 得到选中工作表
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        private static List<Excel.Range> GetSelectedRange(Excel.Workbook workbook)
        {
            // For each sheet that passes HasFormualCell, the range added is
            // worksheet.Application.Selection, the application's current selection, not a range of
            // that sheet.
            List<Excel.Range> rangeList = new List<Excel.Range>();
            foreach (Excel.Worksheet worksheet in workbook.Sheets)
            {
                if (HasFormualCell(worksheet))
                    rangeList.Add((Excel.Range)worksheet.Application.Selection);
            }
            return rangeList;
        }
        /// <summary>
        /// 判断工作表中是否有函数
        /// </summary>
        /// <param name="workSheet">act.opd.xls,需要处理行数为0行时会报错</param>
        /// <returns></returns>
        private static bool HasFormualCell(Excel.Worksheet workSheet)
        {
            // A used range of two or more cells returns true without looking at formulas. A single
            // cell, which is also what an empty sheet reports, is checked with the Range overload.
            // Zero returns false.
            if (workSheet.UsedRange.Count > 1)
                return true;
            else if (workSheet.UsedRange.Count == 1)//只有一行的情况
                return HasFormualCell(workSheet.UsedRange);
            else
                return false;
        }
        /// <summary>
        /// 判断是否有公式
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private static bool HasFormualCell(Excel.Range range)
        {
            // Decides from the first cell enumerated: that cell's HasFormula, parsed through its
            // string form, is returned at once, so later cells are never examined. An empty range
            // returns false.
            foreach (Excel.Range cell in range)
            {
                if (bool.Parse(cell.HasFormula.ToString()))
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取公式的名称
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        private static string GetFormula(string formula)
        {
            try
            {
                // Takes the text between the leading "=" and the first "(" found from index 2.
                // "=SUM(A1)" has "(" at 4, giving Substring(1, 3) = "SUM". Without "(", IndexOf
                // returns -1, the length becomes -2, Substring throws, and the whole formula, e.g.
                // "=A1+B1", is returned.
                return formula.Substring(1, formula.IndexOf('(', 2) - 1);
            }
            catch (Exception)
            {
                return formula;
            }
        }
        /// <summary>
        /// 显示公式转换结果
        /// </summary>
        /// <param name="result"></param>
        private static void ShowResult(List<string> result)
        {
            // Decodes DoConvertEvent's result. An empty list shows a success message, a lone "0"
            // reports that nothing needed converting, and any other list opens a non-modal
            // ConvertResultForm with the names.
            if (result.Count == 0)
            {
                MessageBox.Show("转换成功");
            }
            else if(result.Count==1 && result[0]=="0")
            {
                MessageBox.Show("没有找到需要转换的函数");
            }
            else
            {
                ConvertResultForm resultFrom = new ConvertResultForm() {ResultList = result};
                resultFrom.Show();
            }
        }

        /// <summary>
        /// 打开中心函数窗口
        /// </summary>
        public static void btnOpenCenterFunction_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;

                FunctionSearch functionSearch = new FunctionSearch();
                functionSearch.ShowDialog();

                // After the modal search closes, the shared FunctionDetail window is shown and
                // focused only when its CurrentIndicator is not null.
                FunctionDetail functionDetail = FunctionDetail.Instance;
                if (functionDetail.CurrentIndicator != null)
                {
                    functionDetail.Show();
                    functionDetail.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 打开左侧函数向导
        /// </summary>
        public static void btnOpenLeftFunctionWizard_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;

                // Excel 2003 hosts the wizard control in the floating LeftFormBase window; newer
                // versions use a custom task pane keyed btnOpenLeft.
                if (Connect.IsExcel2003)
                {
                    LeftFormBase.Instance.AddControlInForm("函数向导", new EMCWizard());
                    LeftFormBase.Instance.Show();
                }
                else
                {
                    CustomTaskPane customTaskPane = Connect.CreateCustomTaskPane("btnOpenLeft");
                    Connect.InvisibleCTPS("btnOpenLeft");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 报表自助平台
        /// </summary>
        public static void btnReportSelf_Click(string p)
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;

                // Same two-way hosting as the function wizard, with width 300 passed for the pane.
                // The 2003 window also takes its icon from GetFormIcon, which may be null.
                if (Connect.IsExcel2003)
                {
                    LeftFormBase.Instance.AddControlInForm("自助报表", new ReportSelf());
                    LeftFormBase.Instance.Icon = GetFormIcon();
                    LeftFormBase.Instance.Show();
                }
                else
                {
                    CustomTaskPane customTaskPane = Connect.CreateCustomTaskPane("btnReportSelf", 300);
                    Connect.InvisibleCTPS("btnReportSelf");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 个股详情P/E P/B Bands
        /// </summary>
        internal static void btnPE_Pb_Bands_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;

                // The modal form comes from PE_PB_BandsForm.InstancePEPBBandsForm.
                PE_PB_BandsForm.InstancePEPBBandsForm().ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 专题统计
        /// </summary>
        /// <param name="type">指标类型</param>
        internal static void btnSpecialStatistics_Click(string type)
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;
                
                // Each listed type code has its own pane key, created with width 285 and type
                // passed through; an unlisted code creates no pane.
                if (!Connect.IsExcel2003)
                {
                    CustomTaskPane customTaskPane;
                    switch (type)
                    {
                        case "102":
                            customTaskPane= Connect.CreateCustomTaskPane("btnStockSpecialStatistics", 285,type);
                        Connect.InvisibleCTPS("btnStockSpecialStatistics");
                            break;
                        case "107":
                        customTaskPane= Connect.CreateCustomTaskPane("btnFundSpecialStatistics", 285,type);
                        Connect.InvisibleCTPS("btnFundSpecialStatistics");
                            break;
                        case "109":
                        customTaskPane=Connect.CreateCustomTaskPane("btnBondSpecialStatistics", 285,type);
                        Connect.InvisibleCTPS("btnBondSpecialStatistics");
                            break;
                        case "117":
                        customTaskPane=Connect.CreateCustomTaskPane("btnindustrySpecialStatistics", 285,type);
                        Connect.InvisibleCTPS("btnindustrySpecialStatistics");
                            break;
                        case "120:119":
                        customTaskPane=Connect.CreateCustomTaskPane("btnmacroSpecialStatistics", 285,type);
                        Connect.InvisibleCTPS("btnmacroSpecialStatistics");
                            break;
                        case "113":
                        customTaskPane=Connect.CreateCustomTaskPane("btncommoditySpecialStatistics", 285,type);
                        Connect.InvisibleCTPS("btncommoditySpecialStatistics");
                            break;
                    }
                }
                else
                {
                    // The 2003 path uses the same codes only to choose the window title, falling
                    // back to the first title for an unlisted code. It always builds a
                    // SpecialControl from type.
                    string formTitle = "股票专题统计";
                    switch (type)
                    {
                        case "102":
                            formTitle = "股票专题统计";
                            break;
                        case "107":
                            formTitle = "基金专题统计";
                            break;
                        case "109":
                            formTitle = "债券专题统计";
                            break;
                        case "117":
                            formTitle = "行业专题统计";
                            break;
                        case "120:119":
                            formTitle = "宏观专题统计";
                            break;
                        case "113":
                            formTitle = "商品专题统计";
                            break;
                    }
                    LeftFormBase.Instance.AddControlInForm(formTitle, new SpecialControl(type));
                    LeftFormBase.Instance.Show();
                }
            }
            catch (Exception ex)
            {
                // Errors here go through OfficeLogManager under the 财务报表 label instead of
                // LogHelper.
                OfficeLogManager.WirteLog_Error("财务报表", ex);
            }
        }
        /// <summary>
        /// 金融函数向导
        /// </summary>
        /// <param name="p">指标类型</param>
        internal static void btnFinFunctionWizard_Click(string p)
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;

                // Same two-way hosting as the other wizards: a LeftFormBase window with the
                // GetFormIcon icon, or a pane keyed btnFinFunctionWizard with width 300.
                if (Connect.IsExcel2003)
                {
                    LeftFormBase.Instance.AddControlInForm("金融函数", new FunctionsWizard());
                    LeftFormBase.Instance.Icon = GetFormIcon();
                    LeftFormBase.Instance.Show();
                }
                else
                {
                    CustomTaskPane customTaskPane = Connect.CreateCustomTaskPane("btnFinFunctionWizard", 300);
                    Connect.InvisibleCTPS("btnFinFunctionWizard");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 行情K线图
        /// </summary>
        internal static void btnQuoteDiagram_Click()
        {
            try
            {
                if (!CommandBarsDesigner.IsLoginOn()) return;

                // The modal chart form comes from QuotesChart.InstanceQuotesChart.
                QuotesChart.InstanceQuotesChart().ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        #region 线程打开窗体
        /// <summary>
        /// Unpacks the ThreadInfoClass built by InstaceThreadInfoClass and sets its dialog up for
        /// three steps starting at 0. Params must parse as an int; the "123" set there does, and
        /// any other value throws on the worker thread before the dialog is returned.
        /// </summary>
        private static ThreadDialogWithProcess InitializeThreadForm(object parms)
        {
            ThreadInfoClass threadInfo = parms as ThreadInfoClass;
            ThreadDialogWithProcess tdwp = (ThreadDialogWithProcess) threadInfo.ShowForm;

            string strParms = threadInfo.Params.ToString();
            int serialType = int.Parse(strParms.ToString());
            int totalStep = 3;             

            tdwp.SetupThread(0, totalStep);

            return tdwp;
        }

        private static ThreadInfoClass InstaceThreadInfoClass(out ThreadDialogWithProcess threadDialogWithProcess)
        {
            // Creates the dialog on the calling thread and returns it through out, so the caller
            // shows the same object modally while the worker drives it.
            threadDialogWithProcess = new ThreadDialogWithProcess();
            threadDialogWithProcess.Text = "正在查询数据……";
            return new ThreadInfoClass()
                                                  {ShowForm = threadDialogWithProcess, Params = "123"};
        }

        #endregion
        /// <summary>
        /// 获取form的图标
        /// </summary>
        /// <returns></returns>
        private static Icon GetFormIcon()
        {
            // The icon file sits under the image root from PathHelper; null is returned when it is
            // missing.
            string file = Path.Combine(GalraNix.Entity.Singleton<PathHelper>.Instance.RootImagePath, @"Shell\favicon.ico");
            if (File.Exists(file))
            {
                return Icon.ExtractAssociatedIcon(file);
            }
            return null;
        }

        internal static void btnEvaluator_Click()
        {
            // Opens the bundled template named here through the local-template path, without the
            // login check most other handlers perform.
            btnExcelLocalTemplate_Click("东财财务估值模板.xls");
        }

        /// <summary>
        /// Scopes understood by GetRangeByType; btnRefresh_Click picks one for each refresh or
        /// convert command.
        /// </summary>
        private enum Em_SelectionRange
        {
            /// <summary>
            /// 当前单元格
            /// </summary>
            CurrentCell,
            /// <summary>
            /// 选中的区域
            /// </summary>
            SelectedRange,
            /// <summary>
            /// SHEET
            /// </summary>
            ActiveSheet,
            /// <summary>
            /// 该工作簿
            /// </summary>
            ActiveWorkBook
        }

    }

}
