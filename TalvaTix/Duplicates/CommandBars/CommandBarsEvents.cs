/*
 * Handles the add-in's menu, toolbar and ribbon buttons inside Excel. Most handlers first call
 * CommandBarsDesigner.IsLoginOn(), then open a dialog, a left-docked form or a custom task pane,
 * and log any exception instead of passing it on. Larger flows cover four areas: updating the
 * login button's caption and icon, saving value-only snapshot copies of sheets, recalculating or
 * converting formula cells over ranges picked by Em_SelectionRange, and opening templates from a
 * temporary copy. The static templateForm field is the one piece of shared state: a thread-pool
 * worker assigns it, and the UI thread reads it after the progress dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using GaldaLix.ComponentUI.Assist;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using CyriTo;
using RenreLin.UI.Forms;
using IxtaLio;
using GalraNix;
using GalraNix.Const;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using RenreLin.CellParser;
using RenreLin.Functions.Convertor;
using RenreLin.UI.UserControls;
using RenreLin.UI;
using GalraNix.Manager;
using RenreLin.Utils;

namespace TalvaTix.CommandBars
{
    /// <summary>
    /// A static class of click handlers and helpers. The only mutable state it keeps is the
    /// templateForm field, so each handler is independent apart from the applied-model flow.
    /// </summary>
    public class CommandBarsEvents
    {
        /// <summary>
        /// 登录菜单事件处理
        /// </summary>
        public static void Login_Click()
        {
            // Delegates entirely to the IsLoginOn overload that takes the menu value. The other
            // handlers use the parameterless overload as a gate.
            CommandBarsDesigner.IsLoginOn(MenuEnum.Login);
        }
        /// <summary>
        /// 根据菜单栏中的菜单项目的Tag属性与指定的Tag值做比较，返回与指定Tag值匹配的菜单对象。
        /// </summary>
        /// <param name="tag">菜单属性中的Tag属性值</param>
        /// <returns>查找到的菜单对象</returns>
        private static CommandBarControl FindCommandBarByTag(string tag)
        {
            // Returns null when no control matches or when any COM lookup inside the try throws,
            // so callers must test the result before using it.
            CommandBarControl result = null;
            try
            {
                // The as-cast yields null if the named control is not a popup. The foreach then
                // throws, and the catch below logs it, so the method returns null rather than
                // failing the caller.
                CommandBarPopup commandbarPopup = ExcelGlobals.Application.CommandBars["Worksheet Menu Bar"].Controls["Choice"] as CommandBarPopup;
                foreach (CommandBarControl item in commandbarPopup.Controls)
                {
                    // This is a prefix match, and the first control in Controls order whose Tag
                    // starts with the given tag is taken. A tag such as "Login" would therefore
                    // also match a longer tag that begins with it.
                    if (item.Tag.StartsWith(tag))
                    {
                        result = item;
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                LogHelper.Error("FindCommandBarByTag 根据tag在菜单项中查找特定特定的toolbar出现异常：", e);
            }

            return result;
        }
        
        /// <summary>
        /// 根据菜单栏中工具挑的Tag属性与指定的Tag值做比较，返回与指定Tag值匹配的菜单对象。
        /// </summary>
        /// <param name="tag">菜单属性中的Tag属性值</param>
        /// <returns>查找到的菜单对象</returns>
        private static CommandBarControl FindToolBarByTag(string tag)
        {
            CommandBarControl result = null;
            try
            {
                // Performs the same prefix search as FindCommandBarByTag, but over the toolbar's
                // own controls instead of the popup on the worksheet menu bar.
                CommandBar commandbar = ExcelGlobals.Application.CommandBars["Choice"];
                foreach (CommandBarControl item in commandbar.Controls)
                {
                    if (item.Tag.StartsWith(tag))
                    {
                        result = item;
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                LogHelper.Error("FindToolBarByTag,根据tag在工具挑中查找特定的toolbar出现异常，详细信息：", e);
            }
            return result;
        }
        /// <summary>
        /// 更新登录按钮状态
        /// </summary>
        /// <param name="islogin">true:表示已经登录 false: 表示没有登录</param>
        public static void UpdateLoginButionStatus(bool islogin)
        {
            // Only a host reporting version string "11.0" has its classic command-bar controls
            // edited directly. Every other version goes to the ribbon branch below.
            if (ExcelGlobals.Application.Version=="11.0")
            {
                string tag = MenuEnum.Login.ToString();
                string srcImageText = string.Empty;
                Menus.menus.TryGetValue(tag, out srcImageText);
                //首先查找是否已经存在指定的菜单
                CommandBarControl commandCtrl = FindCommandBarByTag(tag);
                //查找工具栏中指定的按钮
                CommandBarControl toolbarControl = FindToolBarByTag(tag);
                // Both the menu item and the toolbar button must be found. If either one is
                // missing, neither is updated, even though LoginChanged itself tolerates a null
                // argument.
                if (commandCtrl != null && toolbarControl != null)
                {
                    stdole.IPictureDisp image;
                    if (islogin == true)
                    {
                        // Both icons are 32x32 tiles cut from the same resource image. The
                        // logged-in state takes the tile at x=384 with caption 退出, and the
                        // logged-out state takes the tile at x=128 with caption 登录.
                        image = CommandBarsDesigner.GetMenuIconFromResourceFile(new Point(384, 0), new Size(32, 32));
                        LoginChanged(commandCtrl, toolbarControl, image, "退出");
                    }
                    else
                    {
                        stdole.IPictureDisp image2 = CommandBarsDesigner.GetMenuIconFromResourceFile(new Point(128, 0), new Size(32, 32));
                        LoginChanged(commandCtrl, toolbarControl, image2, "登录");
                    }
                }
            }
            else
            {
                // Ribbon hosts keep no control objects here. The named ribbon control is handed to
                // Connect for invalidation instead.
                Connect.InvalidateRibbonControls("btnLogin"); 
            }
           
            
        }
        /// <summary>
        /// 更新CommandBar和ToolBar栏中是否登录菜单项的状态
        /// </summary>
        /// <param name="loginCommandbar">CommandBar中的菜单</param>
        /// <param name="loginToolbar">ToolBar中的菜单</param>
        /// <param name="logonImage">用于更新按钮的图标</param>
        /// <param name="caption">用于更新按钮的图标的标题</param>
        private static void LoginChanged(CommandBarControl loginCommandbar, CommandBarControl loginToolbar, stdole.IPictureDisp logonImage, string caption)
        {
            // Each control is cast on its own, so a control that is not a CommandBarButton is left
            // unchanged while the other one is still updated.
            if (loginCommandbar != null)
            {
                CommandBarButton btn = loginCommandbar as CommandBarButton;
                if (btn != null)
                {
                    btn.Caption = caption;
                    btn.Picture = logonImage;
                }
            }
            if (loginToolbar != null)
            {
                CommandBarButton btn = loginToolbar as CommandBarButton;
                if (btn != null)
                {
                    btn.Caption = caption;
                    btn.Picture = logonImage;
                }
            }

        }
        /// <summary>
        /// 设置按钮的处理事件。
        /// </summary>
        public static void btnSetting_Click()
        {
            try
            {
                // The login gate returns silently from this method. Any prompt or login dialog is
                // left to IsLoginOn itself.
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                // ChangeCorrespondly receives the instance that was handed to the dialog, together
                // with a second read taken after OK. When the dialog is cancelled, nothing is
                // passed on.
                ExcelSetting setting = ExcelSettingsOperator.GetExcelSettings();
                // The using block disposes the modal form whatever the dialog result is.
                using (ExcelSystemSetting frm = new ExcelSystemSetting(setting))
                {
                    System.Windows.Forms.DialogResult result = frm.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        Connect.ChangeCorrespondly(setting, ExcelSettingsOperator.GetExcelSettings());
                    }
                }
            }
            catch(System.Exception ex)
            {
                LogHelper.Error("btnSetting_Click: 系统设置出现异常",ex);
            }
        }
        /// <summary>
        /// 产品手册
        /// </summary>
        public static void btnHelp_Click()
        {

            string filename = "http://help.example/Help/Choice用户手册V1.0.pdf";
            try
            {
                // Process.Start opens the string through the shell's default handler. If no
                // handler can open it, the error is only logged and nothing is shown to the user.
                System.Diagnostics.Process.Start(filename);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        } 
        /// <summary>
        /// 关于
        /// </summary>
        public static void btnAbout_Click()
        {
            // Unlike most handlers, this one has no login check and no try/catch, so an exception
            // raised while building or showing the form reaches the caller.
            AboutForm frm = new AboutForm();
            frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            frm.ShowDialog();
        }
        /// <summary>
        /// 实时行情表格导航事件处理。
        /// </summary>
        public static void btnRealtimeQuoteStock_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                // The wizard is a shared Instance rather than a new form, so it is shown modally
                // each time without being recreated here.
                RealtimeStockWizardForm.Instance.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 历史行情表格导航
        /// </summary>
        public static void btnHistoryQuoteWizard_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                HistroyQuoteForm frm = new HistroyQuoteForm();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 股票数据浏览器
        /// </summary>
        public static void btnStockDataView_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                // MacroIndustryFrm is reused by many handlers in this class. Each passes a display
                // title and a key (StockBrowser, FundBrowser, BondBrowser, China, Industry,
                // Global, FutureNew, WorldBank, FinancialCompare), and the key selects what the
                // form shows.
                MacroIndustryFrm frm = new MacroIndustryFrm( "数据浏览器","StockBrowser");
                if (frm != null)
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 基金数据浏览器
        /// </summary>
        public static void btnFundDataView_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                MacroIndustryFrm frm = new MacroIndustryFrm("数据浏览器","FundBrowser");
                if (frm != null)
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 债券数据浏览器
        /// </summary>
        public static void btnBondDataView_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                MacroIndustryFrm frm = new MacroIndustryFrm("数据浏览器","BondBrowser");
                if (frm != null)
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        #region

        /// <summary>
        /// 生成股票代码
        /// </summary>
        public static void btnInsertCode_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                InsertStockCode frm = new InsertStockCode();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 插入日期
        /// </summary>
        public static void btnInsertDate_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                InsertCodeDate frm = new InsertCodeDate();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 插入中国宏观指标
        /// </summary>
        public static void btnMacroChina_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                MacroIndustryFrm frm = new MacroIndustryFrm("中国宏观", "China");
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 插入行业经济
        /// </summary>
        public static void btnMacroIndustry_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                MacroIndustryFrm frm = new MacroIndustryFrm("行业经济", "Industry");
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 插入全球宏观
        /// </summary>
        public static void btnMacroGlobal_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                MacroIndustryFrm frm = new MacroIndustryFrm("全球宏观", "Global");
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 插入大宗商品期货
        /// </summary>
        public static void btnMacroFuture_Click()
        {
            // This handler and btnMacroWorld_Click have no try/catch, so an exception from the
            // form reaches whoever raised the click.
            if (CommandBarsDesigner.IsLoginOn() == false)
            {
                return;
            }
            MacroIndustryFrm frm = new MacroIndustryFrm("大宗商品期货", "FutureNew");
            frm.ShowDialog();
        }

        /// <summary>
        /// 插入世界银行
        /// </summary>
        public static void btnMacroWorld_Click()
        {
            if (CommandBarsDesigner.IsLoginOn() == false)
            {
                return;
            }
            MacroIndustryFrm frm = new MacroIndustryFrm("The World Bank", "WorldBank");
            frm.ShowDialog();
        }
        #endregion

        #region Template

        /// <summary>
        /// 能做点什么模板
        /// </summary>
        public static void btnExcelTemplate_Click(string tempName)
        {
            try
            {
                // Only the login gate lives here. btnExcelLocalTemplate_Click does no login check
                // of its own and is also called directly by btnEvaluator_Click.
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                btnExcelLocalTemplate_Click(tempName);
            }
            catch (System.Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 打开本地模板
        /// </summary>
        public static void btnExcelLocalTemplate_Click(string tempName)
        {
            try
            {
                // Path.Combine joins the app directory and the template folder, and then tempName
                // is appended by plain string concatenation. The combined folder must therefore
                // end in a separator for the file to resolve inside it; the temp destination below
                // is built the same way.
                string sourceFile = System.IO.Path.Combine(AppGlobal.App.AppDir, ConstPath.OfficeSystemTemplate) + tempName;

                string tempDir = System.IO.Path.Combine(AppGlobal.App.TempDir, ConstPath.OfficeTempPath);

                string destFile = tempDir + tempName;

                // A missing source template makes the method return without opening anything and
                // without any message.
                if (System.IO.File.Exists(sourceFile))
                {
                    if (System.IO.Directory.Exists(tempDir) == false)
                    {
                        System.IO.Directory.CreateDirectory(tempDir);
                    }

                    // The copy overwrites any earlier copy of the same name. The template is then
                    // opened from the temp folder, so edits never touch the installed file.
                    File.Copy(sourceFile, destFile, true);

                    if (System.IO.File.Exists(destFile))
                    {
                        ExcelTemplateHelper.OpenLocalExcelTemplate(tempName, destFile);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 财务报表模型调用、源自模板模块的调用
        /// </summary>
        public static void btnAppliedModel_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                // The order matters. The worker is queued with an info object that carries the
                // progress dialog, and ShowDialog then blocks the UI thread until that dialog
                // closes; the worker calls End in its finally block whether or not creation
                // succeeded. Only after that is templateForm read. If creation threw, the field
                // still holds its earlier value, which is null on the first run, and Show then
                // throws into the catch below.
                ThreadDialogWithProcess tt;
                ThreadPool.QueueUserWorkItem(new WaitCallback(OpenAppliedModel), InstaceThreadInfoClass(out tt));
                tt.ShowDialog();

                templateForm.Show();
                templateForm.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// Written by OpenAppliedModel on a thread-pool thread and read by btnAppliedModel_Click
        /// after the modal progress dialog returns. No other code in this class touches it.
        /// </summary>
        private static AppTemplateForm_New templateForm;
        private static void OpenAppliedModel(object parms)
        {
            // InitializeThreadForm runs before the try, so a bad parms object throws on the worker
            // without reaching the finally that calls End. With the object built by
            // InstaceThreadInfoClass, it sets up three steps, of which only step 1 is reported
            // here.
            ThreadDialogWithProcess threadDialog = InitializeThreadForm(parms);
            try
            {
                threadDialog.SetDisplayText("正在查询数据……");
                threadDialog.StepTo(1);

                // Builds the form of the Path template type. The result replaces the previous
                // templateForm value only when CreateForm returns normally.
                templateForm = AppTemplateForm_New.CreateForm(AppTemplateForm_New.em_TemplateType.Path);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            finally
            {
                if (threadDialog != null)
                {
                    threadDialog.End();
                }
            }

        }
        #endregion
        #region 文件操作菜单
        /// <summary>
        /// 保存整体文件
        /// </summary>
        public static void btnSaveCurrentWorkbook_Click()
        {
            // A null index list tells DoSaveSnapFile to keep every sheet of the copy.
            if (ExcelGlobals.CurrentWorkbook == null)
                return;
            SelectAndSaveSnapFile(null);
        }
        /// <summary>
        /// 保存当前工作表
        /// </summary>
        public static void btnSaveCurrentWorksheet_Click()
        {
            if (ExcelGlobals.CurrentWorksheet == null)
            {
                return;
            }
            // Worksheet.Index is the sheet's 1-based position. DoSaveSnapFile compares it against
            // its own 1-based counter over the copy's sheets, so the two must follow the same
            // sheet order.
            List<int> indexList = new List<int>() { ExcelGlobals.CurrentWorksheet.Index };
            SelectAndSaveSnapFile(indexList);
        }
        /// <summary>
        /// 保存指定工作表
        /// </summary>
        public static void btnSaveAssignedWorksheet_Click()
        {
            if (ExcelGlobals.CurrentWorkbook == null)
                return;
            // SelectedIndices must hold the same 1-based sheet positions that DoSaveSnapFile
            // counts. When the user cancels, nothing is saved, and the form is closed either way.
            WorksheetSelector frm = new WorksheetSelector();
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                List<int> indexList = frm.SelectedIndices;
                SelectAndSaveSnapFile(indexList);
            }
            frm.Close();
        }
        private static void SelectAndSaveSnapFile(List<int> indexList)
        {
            // Uses Excel's own Save As file dialog. FilterIndex 1 selects its first filter, and
            // the suggested name is "Copy of " followed by the current workbook name.
            FileDialog fileDialog = ExcelGlobals.Application.get_FileDialog(MsoFileDialogType.msoFileDialogSaveAs);
            fileDialog.FilterIndex = 1;
            string workbookName = ExcelGlobals.CurrentWorkbook.Name;
            fileDialog.InitialFileName = string.Format("Copy of {0}", workbookName);
            // FileDialog.Show returns 0 when the user cancels, so the save runs only after a
            // confirmed choice with at least one selected item. ScreenUpdating is restored in
            // finally even when the save throws.
            if (fileDialog.Show() != 0 && fileDialog.SelectedItems.Count > 0)
            {
                try
                {
                    ExcelGlobals.Application.ScreenUpdating = false;
                    DoSaveSnapFile(fileDialog, indexList);
                    
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
                finally
                {
                    ExcelGlobals.Application.ScreenUpdating = true;
                }
            }
        }
        private static void DoSaveSnapFile(FileDialog dialog, List<int> indexList)
        {
            //判断类型
            string extentionName = "xls";
            // The workbook's FileFormat enum name is the lookup key that picks the extension for
            // the temporary copy. The key comes from the current workbook, not from the filter
            // chosen in the dialog.
            Consts.FileFormats.TryGetValue(ExcelGlobals.CurrentWorkbook.FileFormat.ToString(), out extentionName);
            //保存到新的文件中
            string destFile = dialog.SelectedItems.Item(1);
            // The temp file is the chosen destination path followed by ".", a new GUID, "." and
            // the extension. For a destination ending in Report.xls, it becomes
            // Report.xls.<guid>.<ext> in the same folder, unique for each call.
            string tempFileName = destFile + string.Format(".{0}.{1}", Guid.NewGuid(), extentionName);
            // SaveCopyAs writes the copy without changing the open workbook's name or path, so the
            // user keeps working in the original.
            ExcelGlobals.CurrentWorkbook.SaveCopyAs(tempFileName);
            //打开副本，删除未选中的工作表，其余工作表只保留数值
            if (File.Exists(tempFileName))
            {
                // Opening the copy makes it the active workbook. That is what dialog.Execute acts
                // on further down.
                Workbook newBook = ExcelGlobals.Application.Workbooks.Open(
                    tempFileName,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing);
                // The counter starts at 1 and follows the enumeration order of the copy's sheets,
                // matching the 1-based Index values the callers collected from the original.
                int index = 0;
                foreach (Worksheet workSheet in newBook.Worksheets)
                {
                    index++;
                    // With a null list every sheet is kept; otherwise any sheet whose position is
                    // not in the list is deleted from the copy.
                    if (indexList != null && !indexList.Contains(index))
                    {
                        workSheet.Delete();
                    }
                    else
                    {
                        // Assigning UsedRange.Value2 to itself replaces every formula with its
                        // current value, so the saved snapshot carries results but no live
                        // formulas.
                        workSheet.UsedRange.Value2 = workSheet.UsedRange.Value2;
                    }
                }


                //删除已存在的目标文件
                File.Delete(destFile);
                // The existing destination file is deleted just before this call, so Execute
                // writes to a path that no longer exists. Execute performs the Save As on the
                // active workbook, which is the opened copy, under the name picked in the dialog.
                dialog.Execute();


                // Once saved under the destination name, the workbook no longer holds the
                // temporary file. The copy is closed, and only then is the GUID-named file
                // deleted.
                newBook.Close();
                File.Delete(tempFileName);

            }
        }
        #endregion
        /// <summary>
        /// 财务纵比
        /// </summary>
        public static void btnFinancialCompare_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                MacroIndustryFrm frm = new MacroIndustryFrm("财务纵比", "FinancialCompare");
                if (frm != null)
                {
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 财务报表
        /// </summary>
        public static void btnFinanceReport_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }

                // Newer hosts get a custom task pane keyed "btnFinanceReport", and InvisibleCTPS
                // is then called with the same key. Only the 11.0-style host shows the modal
                // wizard.
                if (Connect.IsExcel2003 == false)
                {
                    Connect.CreateCustomTaskPane("btnFinanceReport");
                    Connect.InvisibleCTPS("btnFinanceReport");
                }
                else
                {
                    FinanceReportWizardForm frm = new FinanceReportWizardForm();
                    frm.ShowDialog();
                }
               
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        #region 公式刷新

        /// <summary>
        /// 公式刷新
        /// </summary>
        public static void btnRefresh_Click(string name)
        {
            // The login check sits outside the try, so an exception from IsLoginOn is not logged
            // here and the status bar and ScreenUpdating are left untouched.
            if (CommandBarsDesigner.IsLoginOn() == false)
            {
                return;
            }
            try
            {
                // The timer covers range collection and processing. Its elapsed milliseconds are
                // formatted into Messages.Reculculate_TimeConsuming for the status bar.
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                ExcelHelper.UpdateStatusBar(GalraNix.Const.Messages.Reculculate_Running); 
                
                ExcelGlobals.Application.ScreenUpdating = false; 

                // The button id picks both the range scope and the action. For example,
                // "btnRefreshSelectedRange" goes through GetRangeByType(SelectedRange) and then
                // DoRecalculateEvent. An unknown id does nothing but still reaches the timing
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
                        List<string> funcResult = DoConvertEvent(GetRangeByType(Em_SelectionRange.CurrentCell));
                        ShowResult(funcResult);
                        break;
                    // This case matches the literal btmConvertWorkSheet, so the caller must pass
                    // exactly that string for the sheet-wide conversion to run.
                    case "btmConvertWorkSheet":
                        funcResult = DoConvertEvent(GetRangeByType(Em_SelectionRange.ActiveSheet));
                        ShowResult(funcResult);
                        break;
                    case "btnConvertWorkBook":
                        funcResult = DoConvertEvent(GetRangeByType(Em_SelectionRange.ActiveWorkBook));
                        ShowResult(funcResult);
                        break;
                    default:
                        break;
                }

                sw.Stop();
                ExcelHelper.UpdateStatusBar(string.Format(Messages.Reculculate_TimeConsuming, sw.Elapsed.TotalMilliseconds));
            }
            catch (Exception ex)
            {
                // Restored here as well as in finally, so screen updating is back on before the
                // error is written to the log.
                ExcelGlobals.Application.ScreenUpdating = true;
                LogHelper.Error(ex);
            }
            finally
            {
                // Runs after the timing message on every exit path, including success, so the
                // status bar always ends up reset to empty.
                ExcelHelper.UpdateStatusBar(string.Empty);  
                ExcelGlobals.Application.ScreenUpdating = true;
            }
        }
        /// <summary>
        /// Rewrites each formula cell that IsEMCellFunction rejects, using the Chinese-language
        /// convertor. The result holds the function names that could not be mapped; a single "0"
        /// means no such cell was found.
        /// </summary>
        private static List<string> DoConvertEvent(List<Range> RangeList)
        {
            List<string> funcResult = new List<string>();
            // The factory is asked for the convertor registered under Language.CH's name. The same
            // convertor instance is then used for every cell in every range.
            ConvertorBase convert = Singleton<ConvertorFactory>.Instance.Create(Language.CH.ToString());
            
            bool hasOther=false;
            string formula=string.Empty;
            foreach (Range workSheetRange in RangeList)
            {
                if (workSheetRange != null)
                {
                    foreach (Range cell in workSheetRange.Cells)
                    {
                        // Only cells the check rejects are rewritten. Every such cell in the given
                        // ranges has its Formula text passed to the convertor, whether it came
                        // from a formula-only range or from a raw selection.
                        if (!ExcelHelper.IsEMCellFunction(cell))
                        {
                            hasOther=true;
                            formula = cell.Formula.ToString();
                            // The category passed is always Category.Future's name. An empty or
                            // null result means no mapping exists.
                            string Result = convert.GenerateTargetFunction(formula, Category.Future.ToString());
                            
                            if (!string.IsNullOrEmpty(Result))
                            {
                                // The convertor's output carries no leading equals sign, so one is
                                // added before it is written back as a formula.
                                cell.Formula = string.Format("={0}",Result);
                            }
                            //没有对应的函数，获取函数的函数名添加的函数结果集中
                            else
                            {
                                // An unmapped formula contributes only its function name.
                                // Duplicates and empty names are skipped, so each name appears at
                                // most once in the result.
                                formula = GetFormula(formula);
                                if (!funcResult.Contains(formula) && !string.IsNullOrEmpty(formula))
                                {
                                    funcResult.Add(formula);
                                }
                            }
                        }
                    }
                }
            }
           
            if(!hasOther)
            {   
                funcResult.Add("0");
            }
           
            return funcResult;
        }
        private static void DoRecalculateEvent(List<Range> RangeList)
        {
            // The capacity is the number of ranges, not cells; the list grows as cells are added.
            List<string> funcList = new List<string>(RangeList.Count);
            
            string indicatorAndParams;
            foreach (Range workSheetRange in RangeList)
            {
                if (workSheetRange != null)
                {
                    foreach (Range cell in workSheetRange.Cells)
                    {
                        // Only cells the check accepts are collected, which is the reverse of the
                        // selection rule in DoConvertEvent.
                        if (ExcelHelper.IsEMCellFunction(cell))
                        {
                            // References are resolved against ExcelGlobal.CurrentWorksheet
                            // whatever sheet the cell is on. Every double quote, backslash and
                            // equals sign is then stripped. For example, a parsed text =F("a",1)
                            // becomes F(a,1).
                            indicatorAndParams = CellParserBase 
                                .ParseCellReferencedValue(ExcelGlobal.CurrentWorksheet, cell.Formula.ToString()).Replace("\"","").Replace("\\","").Replace("=","");
                            funcList.Add(indicatorAndParams);
                        }
                    }
                }
            }
            // All collected strings go to FormulaRefresher in one call. When no cell qualified,
            // the array is empty.
            FormulaRefresher.ManualRefresh(funcList.ToArray());
        }
        /// <summary>
        /// 将工作表自动调整列宽
        /// </summary>
        private static void SheetsAutoFit()
        {
            try
            {
                // GetAdjustMentColumn decides which columns to fit; a null result means nothing is
                // fitted. Errors are logged at Info level with the message only.
                Range exceptRange = ExcelHelper.GetAdjustMentColumn(ExcelGlobal.CurrentWorksheet);
                if (exceptRange != null)
                {
                    exceptRange.Columns.AutoFit();
                }
               
            }
            catch (System.Exception ex)
            {
                LogHelper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Chooses the scope for refresh and convert. GetRangeByType turns each value into a list
        /// of ranges, and a list entry may be null.
        /// </summary>
        enum Em_SelectionRange
        {
            CurrentCell,
            SelectedRange,
            ActiveSheet,
            ActiveWorkBook,
        }
        /// <summary>
        /// Every case returns a non-null list, which may be empty or contain null entries. Both
        /// DoRecalculateEvent and DoConvertEvent skip null ranges.
        /// </summary>
        private static List<Range> GetRangeByType(Em_SelectionRange selectionType)
        {
            List<Range> rangeList = new List<Range>();
            switch (selectionType)
            {
                case Em_SelectionRange.CurrentCell:
                    // CurrentCell means the whole current selection. It is kept only when
                    // HasFormualCell accepts the range, which decides from its first cell.
                    if (HasFormualCell(ExcelGlobals.Application.Selection as Range) == true)
                    {
                        rangeList.Add(ExcelGlobals.Application.Selection as Range);
                    }
                    break;
                case Em_SelectionRange.ActiveSheet:
                    // Adds the result even when it is null, which happens for a sheet without
                    // formula cells; the consumers skip null entries.
                    rangeList.Add(GetSelectionCells(ExcelGlobals.CurrentWorksheet));
                    break;
                case Em_SelectionRange.ActiveWorkBook:
                    rangeList = GetActiveWorkBookCells(ExcelGlobals.CurrentWorkbook);
                    break;
                case Em_SelectionRange.SelectedRange:
                    rangeList = GetSelectedRange(ExcelGlobals.CurrentWorkbook);
                    break;
                default:
                    break;
            }
            return rangeList;
        }

        
        private static Range GetSelectionCells(Worksheet workSheet)
        {

            Range result = null;
            try
            {
                // SpecialCells raises a COM error when the sheet has no formula cells. That error
                // is caught and logged, and null is returned.
                result = workSheet.Cells.SpecialCells(XlCellType.xlCellTypeFormulas, Type.Missing);

            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return result;
        }

        private static List<Range> GetActiveWorkBookCells(Workbook workBook)
        {
            List<Range> rangeList = new List<Range>();
            foreach (Worksheet workSheet in workBook.Sheets)
            {
                // Only sheets that pass the HasFormualCell(Worksheet) check contribute a range of
                // formula cells to the list.
                if (HasFormualCell(workSheet))
                {
                    rangeList.Add(GetSelectionCells(workSheet));
                }
            }
            return rangeList;
        }
        private static List<Range> GetSelectedRange(Workbook workbook)
        {
            List<Range> rangeList = new List<Range>();
            foreach (Worksheet workSheet in workbook.Sheets)
            {
                if (HasFormualCell(workSheet))
                {
                    // Application.Selection is the application-wide selection, not one per sheet,
                    // so the list holds that same range once for each sheet that passes the check.
                    rangeList.Add((Range)workSheet.Application.Selection);
                }
            }
            return rangeList;
        }

        private static bool HasFormualCell(Worksheet workSheet)
        {
            // A used range of more than one cell counts as true without any cell being inspected.
            // A single-cell used range is inspected; a blank sheet's used range is A1.
            if (workSheet.UsedRange.Count > 1)
            {
                return true;
            }
            else if (workSheet.UsedRange.Count == 1)
            {
                return HasFormualCell(workSheet.UsedRange);
            }
            return false;

        }
        private static bool HasFormualCell(Range range)
        {

            // The loop returns on its first cell either way, so the answer depends only on the
            // first cell; an empty range gives false. HasFormula comes back as an object, which is
            // converted through its text with bool.Parse.
            foreach (Range cell in range)
            {
                if (bool.Parse(cell.HasFormula.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }


        private static string GetFormula(string formula)
        {
            try
            {
                // Takes the text between the leading character and the first "(" found at index 2
                // or later. For "=ABC(1,2)", IndexOf gives 4, and Substring(1, 3) yields "ABC".
                // With no parenthesis, IndexOf gives -1, the length of -2 throws, and the whole
                // formula is returned; the same happens for text shorter than two characters.
                return formula.Substring(1, formula.IndexOf('(', 2) - 1);
            }
            catch (System.Exception)
            {
                return formula;
            }
        }
        private static void ShowResult(List<string> result)
        {
            // An empty list is reported as success, and exactly one "0" entry as nothing to
            // convert. Any other list opens ConvertResultForm non-modally with the names that
            // could not be mapped.
            if (result.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("转换成功");
                return;
            }
            else if (result.Count == 1 && result[0] == "0")
            {
                System.Windows.Forms.MessageBox.Show("没有找到需要转换的函数");
                return;
            }
            ConvertResultForm frm = new ConvertResultForm();
            frm.ResultList = result;
            frm.Show();
        }


        #endregion
        /// <summary>
        /// 函数导航
        /// </summary>
        public static void btnOpenCenterFunction_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                // The search form is modal. The shared FunctionDetail instance is shown afterwards
                // only if its CurrentIndicator is non-null once the search closes.
                FunctionSearch frmFunctionSearch = new FunctionSearch();
                frmFunctionSearch.ShowDialog();
                FunctionDetail frmFunctionDetails = FunctionDetail.Instance;
                if (frmFunctionDetails.CurrentIndicator != null)
                {
                    frmFunctionDetails.Show();
                    frmFunctionDetails.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 左侧函数向导
        /// </summary>
        public static void btnOpenLeftFunctionWizard_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                if (Connect.IsExcel2003 == true)
                {
                    // On the 11.0-style host, the shared LeftFormBase hosts a new EMCWizard under
                    // this title. Other hosts use the custom task pane keyed "btnOpenLeft".
                    RenreLin.UI.Forms.LeftFormBase.Instance.AddControlInForm("函数向导", new EMCWizard());
                    RenreLin.UI.Forms.LeftFormBase.Instance.Show();
                }
                else
                {
                    Connect.CreateCustomTaskPane("btnOpenLeft");
                    Connect.InvisibleCTPS("btnOpenLeft");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }

        #region 自助报表
        /// <summary>
        /// 自助报表
        /// </summary>
        public static void btnReportSelf_Click(string p)
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                if (Connect.IsExcel2003 == true)
                {
                    RenreLin.UI.Forms.LeftFormBase.Instance.AddControlInForm("自助报表", new ReportSelf());
                    // GetFormIcon returns null when the icon file is absent, and that null is
                    // assigned to Icon as it is.
                    RenreLin.UI.Forms.LeftFormBase.Instance.Icon = GetFormIcon();
                    RenreLin.UI.Forms.LeftFormBase.Instance.Show();
                }
                else
                {
                    Connect.CreateCustomTaskPane("btnReportSelf", 300);
                    Connect.InvisibleCTPS("btnReportSelf");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }
        #endregion


        /// <summary>
        ///  PE/PB Bands
        /// </summary>
        internal static void btnPE_Pb_Bands_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                // The form comes from its own factory method rather than a constructor and is
                // shown modally.
                PE_PB_BandsForm bandsForm=PE_PB_BandsForm.InstancePEPBBandsForm();
                bandsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }


        /// <summary>
        /// 打开专题统计浮动窗口
        /// </summary>
        internal static void btnSpecialStatistics_Click(string type)
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                if (Connect.IsExcel2003 == false)
                {
                    // Each type code, labelled by the inline comments, maps to its own task-pane
                    // key. The code is passed to CreateCustomTaskPane together with 285. "120:119"
                    // is matched as one literal string, and any other code opens nothing on these
                    // hosts.
                    switch (type)
                    {
                        //股票
                        case "102":
                            Connect.CreateCustomTaskPane("btnStockSpecialStatistics", 285,type);
                            Connect.InvisibleCTPS("btnStockSpecialStatistics");
                            break;
                        //基金
                        case "107":
                            Connect.CreateCustomTaskPane("btnFundSpecialStatistics", 285,type);
                            Connect.InvisibleCTPS("btnFundSpecialStatistics");
                            break;
                        //债券
                        case "109":
                            Connect.CreateCustomTaskPane("btnBondSpecialStatistics", 285,type);
                            Connect.InvisibleCTPS("btnBondSpecialStatistics");
                            break;
                        //行业
                        case "117":
                            Connect.CreateCustomTaskPane("btnindustrySpecialStatistics", 285,type);
                            Connect.InvisibleCTPS("btnindustrySpecialStatistics");
                            break;
                        //宏观
                        case "120:119":
                            Connect.CreateCustomTaskPane("btnmacroSpecialStatistics", 285,type);
                            Connect.InvisibleCTPS("btnmacroSpecialStatistics");
                            break;
                        //商品
                        case "113":
                            Connect.CreateCustomTaskPane("btncommoditySpecialStatistics", 285,type);
                            Connect.InvisibleCTPS("btncommoditySpecialStatistics");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // On the 11.0-style host, an unrecognised code keeps the default stock title
                    // but still opens a SpecialControl built with that code.
                    string title = "股票专题统计";
                    switch (type)
                    {
                        case "102":
                            title = "股票专题统计";
                            break;
                        case "107":
                            title = "基金专题统计";
                            break;
                        case "109":
                            title = "债券专题统计";
                            break;
                        case "117":
                            title = "行业专题统计";
                            break;
                        case "120:119":
                            title = "宏观专题统计";
                            break;
                        case "113":
                            title = "商品专题统计";
                            break;
                        default:
                            break;
                    }
                    RenreLin.UI.Forms.LeftFormBase.Instance.AddControlInForm(title, new SpecialControl(type));
                    LeftFormBase.Instance.Show();

                }
            }
            catch (Exception ex)
            {
                // Errors from this handler go to OfficeLogManager under the label 财务报表 instead of
                // LogHelper.
                OfficeLogManager.WirteLog_Error("财务报表", ex);
            }
        }

        /// <summary>
        /// 金融函数向导
        /// </summary>
        internal static void btnFinFunctionWizard_Click(string p)
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                if (Connect.IsExcel2003 == true)
                {
                    // Same split as the other left-panel handlers: the shared LeftFormBase on the
                    // 11.0-style host, and the task pane keyed "btnFinFunctionWizard" elsewhere.
                    RenreLin.UI.Forms.LeftFormBase.Instance.AddControlInForm("金融函数", new FunctionsWizard());
                    RenreLin.UI.Forms.LeftFormBase.Instance.Icon = GetFormIcon();
                    RenreLin.UI.Forms.LeftFormBase.Instance.Show();
                }
                else
                {
                    Connect.CreateCustomTaskPane("btnFinFunctionWizard", 300);
                    Connect.InvisibleCTPS("btnFinFunctionWizard");
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
        }


        /// <summary>
        /// 行情图
        /// </summary>
        internal static void btnQuoteDiagram_Click()
        {
            try
            {
                if (CommandBarsDesigner.IsLoginOn() == false)
                {
                    return;
                }
                // Obtained from its own factory method and shown modally.
                QuotesChart frmQuotesChart = QuotesChart.InstanceQuotesChart();
                frmQuotesChart.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

        }
        #region 辅助方法
        private static ThreadDialogWithProcess InitializeThreadForm(object parms)
        {
            // parms must be a ThreadInfoClass whose ShowForm is a ThreadDialogWithProcess and
            // whose Params text parses as an int. Otherwise the cast or the parse throws on the
            // worker thread. The "123" set by InstaceThreadInfoClass parses.
            ThreadInfoClass tic = parms as ThreadInfoClass;
            ThreadDialogWithProcess dialog = (ThreadDialogWithProcess)tic.ShowForm;
            string path = tic.Params.ToString();
            int count = int.Parse(path.ToString());
            int stepCount = 3;
            // The progress range is fixed at zero to three steps, whatever the parsed count is.
            dialog.SetupThread(0, stepCount);
            return dialog;

        }
        private static ThreadInfoClass InstaceThreadInfoClass(out ThreadDialogWithProcess threadDialogWithProcess)
        {
            // The dialog is created on the calling UI thread and returned through out. The caller
            // can then show it modally while the worker drives the same instance.
            threadDialogWithProcess = new ThreadDialogWithProcess();
            threadDialogWithProcess.Text = "正在查询数据……";
            return new ThreadInfoClass { ShowForm = threadDialogWithProcess, Params = "123" };

        }
        private static System.Drawing.Icon GetFormIcon()
        {
            // The icon path lies under PathHelper's RootImagePath. When the file is missing, null
            // is returned rather than an exception being thrown.
            string strDestIconFile = Path.Combine(Singleton<PathHelper>.Instance.RootImagePath, @"Shell\favicon.ico");
            if (File.Exists(strDestIconFile))
            {
                return System.Drawing.Icon.ExtractAssociatedIcon(strDestIconFile);
            }
            return null;
        }




        #endregion

        internal static void btnEvaluator_Click()
        {
            // Opens a fixed template file through the local-template path, with no login check of
            // its own.
            btnExcelLocalTemplate_Click("东财财务估值模板.xls");
        }

    }
}
