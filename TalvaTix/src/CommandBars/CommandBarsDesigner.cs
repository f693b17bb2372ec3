/*
 * Builds the add-in's classic Excel UI as a popup on the active menu bar and as a separate
 * toolbar, fills both with buttons identified by MenuEnum values, and removes them again.
 * command_Click reads a button's MenuEnum from its tag and runs About and Help at once. It runs
 * every other feature only after the login check in IsLoginOn. A click that cannot run yet is kept
 * in the static currentCtrl. The static UserManager_UserLoggedIn handler posts that click back to
 * Excel for replay, along with any pending ribbon click, and the logoff handler clears it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using GalraNix.Manager;
using Microsoft.Office.Core;
using RenreLin.UI.Forms;
using RenreLin.Initialize;
using RenreLin.Utils;
using stdole;

namespace TalvaTix.CommandBars
{
	public partial class CommandBarsDesigner
	{
        #region 常量、变量声明
        /// <summary>
        /// Passed for the optional COM arguments of Controls.Add so that Office applies its own
        /// default for each of them.
        /// </summary>
        object missing = System.Type.Missing;

        #region  菜单变量定义
        /// <summary>
        /// The toolbar that AddToolBars finds or creates and fills. RemoveCommandBars looks it up
        /// again by name when this instance never set it.
        /// </summary>
        private CommandBar emToolBar = null;
        /// <summary>
        /// Menu button references. Each group method below assigns the buttons it builds, and any
        /// field that no group method assigns keeps its null initializer.
        /// </summary>
        private CommandBarButton btnSettingCommand = null;
        private CommandBarButton btnLoginCommand = null;
        private CommandBarButton btnAboutCommand = null;
        private CommandBarButton btnHelpCommand = null;
        private CommandBarButton btnOpenLeftFunctionWizardCommand = null;
        private CommandBarButton btnOpenCenterFunctionWizardCommand = null;
        private CommandBarButton btnHistoryQuoteWizardCommand = null;
        private CommandBarButton btnRealtimeQuoteWizardCommand = null;
        private CommandBarButton btnMacroChinaCommandCommand = null;
        private CommandBarButton btnMacroIndustryCommand = null;
        private CommandBarButton btnMacroGlobalCommand = null;
        private CommandBarButton btnMacroFutureNewCommand = null;
        private CommandBarButton btnMacroWorldBankCommand = null;
        private CommandBarButton btnFinancialCompareCommand = null;
        private CommandBarButton btnFinanceReportCommand = null;
        private CommandBarButton btnStockDataViewCommand = null;
        private CommandBarButton btnFundDataViewCommand = null;
        private CommandBarButton btnBondDataViewCommand = null;
        private CommandBarButton btnMacroDataCommand = null;
        private CommandBarButton btnIndustryDataCommand = null;

        /// <summary>
        /// Stock-related menu button fields. None of the group methods shown here assigns them, and
        /// their MenuEnum values reach only empty cases in command_Click.
        /// </summary>
        private CommandBarButton btnStockBaseMarketCommand = null;
        private CommandBarButton btnStockLevelOneMarketCommand = null;
        private CommandBarButton btnStockLevelTwoMarketCommand = null;
        private CommandBarButton btnStockCompanyResearchCommand = null;
        private CommandBarButton btnStockCompanyFinancialCommand = null;
        private CommandBarButton btnStockMergeEventsCommand = null;
        private CommandBarButton btnStockProfitForecastCommand = null;
        private CommandBarButton btnStockOgnResearchCommand = null;

        /// <summary>
        /// Fund-related menu button fields, declared in the same pattern as the stock fields above.
        /// </summary>
        private CommandBarButton btnFundMainCommand = null;      
        private CommandBarButton btnFundProfitCommand = null;
        private CommandBarButton btnFundAssertConfigCommand = null;
        private CommandBarButton btnFundCompanyCommand = null;
        private CommandBarButton btnFundOgnResearchCommand = null;

        /// <summary>
        /// Bond-related menu button fields. Their MenuEnum values also hit cases in command_Click
        /// that only break.
        /// </summary>
        private CommandBarButton btnBondBaseMarketCommand = null;
        private CommandBarButton btnBondLevelOneMarketCommand = null;
        private CommandBarButton btnBondLevelTwoMarketCommand = null;
        private CommandBarButton btnCreditBondCommand = null;
        private CommandBarButton btnSBondResearchCommand = null;
        private CommandBarButton btnBondMarketOperationCommand = null;
        private CommandBarButton btnBondOgnResearchCommand = null;

        /// <summary>
        /// Fields for the applied-model, snapshot and refresh items. ApplyModelDBGroup and
        /// InsertDataAndRefreshGroup fill the ones they build.
        /// </summary>
        private CommandBarButton btnModifyParamCommand = null;
        private CommandBarButton btnValueBateCommand = null;
        private CommandBarButton btnValueVaccCommand = null;
        private CommandBarButton btnValueDDMCommand = null;
        private CommandBarButton btnIndexAnalysisCommand = null;
        private CommandBarButton btnEDBMacroCommand = null;
        private CommandBarButton btnAppliedModelCommand = null;
        private CommandBarButton btnSaveCurrentWorkbookCommand = null;
        private CommandBarButton btnSaveCurrentWorksheetCommand = null;
        private CommandBarButton btnSaveAssignedWorksheetCommand = null;

        /// <summary>
        /// Refresh item fields. Each matching MenuEnum value is sent to
        /// CommandBarsEvents.btnRefresh_Click with its own name string.
        /// </summary>
        private CommandBarButton btnRefreshCurrentCellCommand = null;
        private CommandBarButton btnRefreshCurrentSheetCommand = null;
        private CommandBarButton btnRefreshCurrentFileCommand = null;
        private CommandBarButton btnAutoAdjustWidthCommand = null;

        /// <summary>
        /// Insert item fields. InsertDataAndRefreshGroup adds both buttons directly to the top
        /// popup, with a separator before the first.
        /// </summary>
        private CommandBarButton btnInsertCodeCommand = null;
        private CommandBarButton btnInsertDateCommand = null;

        private CommandBarButton btnReportSelf = null;//自助报表菜单
        private CommandBarButton btnFunctionManualCommand = null;

        private CommandBarButton btnRefreshSelectedRangeCommand = null; //刷新选中区域

        private CommandBarButton btnQuoteDiagramCommand = null; // 行情图表

        private CommandBarButton btnEvaluatorCommand = null;
        private CommandBarButton btnEDBTemplateCommand = null;

        private CommandBarButton btnEstimateandRankCommand = null;

        private CommandBarButton btnPE_PB_BandsCommand = null;

        private CommandBarButton btnCPIVSPPICommand = null;

        /// <summary>
        /// Special statistics fields. Each per-category button sends its own code string to
        /// btnSpecialStatistics_Click.
        /// </summary>
        private CommandBarButton btnSpecialStatisticsCommand = null;
        private CommandBarButton btnStockSpecialStatisticsCommand = null;
        private CommandBarButton btnFundSpecialStatisticsCommand = null;
        private CommandBarButton btnBondSpecialStatisticsCommand = null;
        private CommandBarButton btnIndustrySpecialStatisticsCommand = null;
        private CommandBarButton btnMacroSpecialStatisticsCommand = null;
        private CommandBarButton btnCommoditySpecialStatisticsCommand = null;
        #endregion

        #region 工具栏变量定义
        // 开始
        private CommandBarButton btnFinacialBoxCommand = null;

        // 公用
        private CommandBarButton btnSettingCommand_tool = null;
        /// <summary>
        /// Toolbar counterparts of the menu fields. They are built from the same MenuEnum values
        /// and the same icon positions and sizes as the matching menu buttons, so the two surfaces
        /// show the same icons.
        /// </summary>
        private CommandBarButton btnLoginCommand_tool = null;

        // 公式向导
        private CommandBarButton btnOpenLeftFunctionWizardCommand_tool = null;
        /// <summary>
        /// Formula wizard toolbar buttons. They sit inside the toolbar's FunctionWizard popup,
        /// which tool_FormulaGuidGroup creates.
        /// </summary>
        private CommandBarButton btnOpenCenterFunctionWizardCommand_tool = null;
        // 数据导出
        private CommandBarButton btnHistoryQuoteWizardCommand_tool = null;
        /// <summary>
        /// Toolbar data export and economic database buttons. Unlike the menu, the toolbar groups
        /// the quote buttons under a DataExport popup.
        /// </summary>
        private CommandBarButton btnRealtimeQuoteWizardCommand_tool = null;
        private CommandBarButton btnMacroChinaCommandCommand_tool = null;
        private CommandBarButton btnMacroIndustryCommand_tool = null;
        private CommandBarButton btnMacroGlobalCommand_tool = null;
        private CommandBarButton btnMacroFutureNewCommand_tool = null;
        private CommandBarButton btnMacroWorldBankCommand_tool = null;
        private CommandBarButton btnFinanceReportCommand_tool = null;        
        // 数据库
        private CommandBarButton btnAppliedModelCommand_tool = null;

        // 刷新菜单
        private CommandBarButton btnRefreshCurrentCellCommand_tool = null;
        /// <summary>
        /// Toolbar refresh buttons. The toolbar's refresh popup also holds RefreshCurrentFile,
        /// which the menu's refresh popup does not add.
        /// </summary>
        private CommandBarButton btnRefreshCurrentSheetCommand_tool = null;
        private CommandBarButton btnRefreshCurrentFileCommand_tool = null;
        private CommandBarButton btnAutoAdjustWidthCommand_tool = null;
        
        // 特殊存档 
        private CommandBarButton btnSaveCurrentWorkbookCommand_tool = null;
        /// <summary>
        /// Toolbar snapshot buttons, placed inside the SaveSnap popup built by tool_ReSaveGroup.
        /// </summary>
        private CommandBarButton btnSaveCurrentWorksheetCommand_tool = null;
        private CommandBarButton btnSaveAssignedWorksheetCommand_tool = null;

        // 其他功能 
        private CommandBarButton btnInsertCodeCommand_tool = null;
        /// <summary>
        /// Toolbar insert buttons. They share the OtherFunctionalities popup with the toolbar's
        /// Setting button.
        /// </summary>
        private CommandBarButton btnInsertDateCommand_tool = null;
                
        private CommandBarButton btnFunctionManualCommand_tool = null;

        private CommandBarButton btnRefreshSelectedRangeCommand_tool = null; //刷新选中区域

        private CommandBarButton btnQuoteDiagramCommand_tool = null; // 行情图表

        private CommandBarButton btnEvaluatorCommand_tool = null;
        private CommandBarButton btnEstimateandRankCommand_tool = null;
        private CommandBarButton btnPE_PB_BandsCommand_tool = null;
        private CommandBarButton btnReportSelf_tool = null;

        /// <summary>
        /// The applied-model toolbar buttons are added with the same positions and sizes that
        /// ApplyModelDBGroup uses for the menu.
        /// </summary>
        private CommandBarButton btnCPIVSPPICommand_tool = null;//功能区，通用功能，CPI与PPI相关性
        private CommandBarButton btnEDBTemplateCommand_tool = null;//功能区，通用功能，宏观EDB图形库
        private CommandBarButton btnFinancialBox_tool = null;
        /// <summary>
        /// Toolbar statistics buttons, assigned in AddControlsToToolBar inside the toolbar's
        /// SpecialStatistics popup.
        /// </summary>
        private CommandBarButton btnSpecialStatisticsCommand_tool = null;//资金流分析,工具栏
        private CommandBarButton btnStockSpecialStatistics_tool = null;
        private CommandBarButton btnFundSpecialStatistics_tool = null;
        private CommandBarButton btnBondSpecialStatistics_tool = null;
        private CommandBarButton btnIndustrySpecialStatistics_tool = null;
        private CommandBarButton btnMacroSpecialStatistics_tool = null;
        private CommandBarButton btnCommoditySpecialStatistics_tool = null;
        /// <summary>
        /// Unlike the other fields, this one has no explicit initializer, but as a class field it
        /// still starts as null.
        /// </summary>
        private CommandBarButton btn_Tool_SavePic;
#endregion

        public static readonly string Excel_Menu_PictureNameSpace = "MelnoVan_ExcelMenuIconNameSpace";
        public static readonly string Excel_Menu_PictureName = "MelnoVan_ExcelMenuIconFileName";
        public static readonly string Excel_Menu_PictureName_Mask = "MelnoVan_ExcelMenuIconFileName_Mask";

        /// <summary>
        /// AddCommandBars stamps this tag on its popup and searches for the same tag with
        /// FindControl before it builds. If the two values ever differ, a menu left from an earlier
        /// load is no longer found and deleted.
        /// </summary>
        private string menuTag = "PelrivexCommandBar";

        /// <summary>
        /// The top-level menu popup. Every menu group method adds into its Controls, so
        /// AddCommandBars must create it before it calls any group method.
        /// </summary>
        private CommandBarPopup emCommandBar = null;

        /// <summary>
        /// Static, so it is shared by every instance and by the static login handlers. It holds the
        /// button whose feature is waiting for login. It is cleared by the replay in
        /// UserManager_UserLoggedIn or by logoff.
        /// </summary>
        static CommandBarButton currentCtrl = null;
        #endregion

        /// <summary>
        /// The login and logoff handlers are static and subscribed once per process, not once per
        /// instance. Creating more designers therefore never adds duplicate handlers.
        /// </summary>
        static CommandBarsDesigner()
        {
            // The static constructor runs before the first instance is created or the first static
            // member is used. The handlers are therefore already attached before any click can
            // store a button in currentCtrl.
            UserManager.UserLoggedIn += UserManager_UserLoggedIn;
            UserManager.UserLoggedOff += UserManager_UserLoggedOff;
        }

        #region 创建菜单

        /// <summary>
        /// Removes any menu left from an earlier load, creates the tagged popup and then calls the
        /// group methods. Each group adds its items to emCommandBar.Controls, so the order of the
        /// calls sets the order of the menu.
        /// </summary>
        public void AddCommandBars()
        {
            // ActiveMenuBar is whichever menu bar Excel is showing at this moment. The popup is
            // added to that bar, while RemoveCommandBars searches the worksheet menu bar by name.
            CommandBar menubar = ExcelGlobals.Application.CommandBars.ActiveMenuBar;            

            // len is taken before any older popup is deleted. Example: with no older popup and 10
            // controls, len is 10, so the new popup takes position 10 and the previous tenth
            // control moves to 11.
            int len = menubar.Controls.Count;          

            // RemoveCommandBars uses this same literal when it looks the menu up by caption, and
            // AddToolBars uses it as the toolbar name. Changing it here alone would break both
            // lookups.
            string caption = "Choice";
            try
            {
                // Any menu left from an earlier load is found by its tag and deleted first, so
                // reloading does not create a second menu. FindControl may throw, and a throw is
                // treated as not found.
                emCommandBar = (CommandBarPopup)ExcelGlobals.Application.CommandBars.ActiveMenuBar.FindControl(MsoControlType.msoControlPopup, System.Type.Missing, menuTag, true, true);
            }
            catch (Exception ex)
            { }
            if (emCommandBar != null)
            {
                // Type.Missing leaves the optional Temporary argument of Delete at its default.
                emCommandBar.Delete(System.Type.Missing);
            }

            // Passing len as the position puts the popup before the last existing control of the
            // menu bar. The final true makes the control temporary.
            emCommandBar = (CommandBarPopup)menubar.Controls.Add(
                MsoControlType.msoControlPopup, missing, missing, len, true);

            // Setting the tag is what lets the next call to AddCommandBars find this popup and
            // delete it.
            emCommandBar.Tag = menuTag;
            emCommandBar.Caption = caption;
            // BeginGroup draws a separator line before the popup on the menu bar.
            emCommandBar.BeginGroup = true;

            // The login button comes first, so it sits at the top of the popup.
            LoginGroup();
            DataExportGroup();


            FinacialToolBoxGroup();//金融工具箱
            FinacialFuncGroup(); //Excel函数-Excel函数已经以附加宏方式在加载项中加载
            EconomicDBGroup();
            ApplyModelDBGroup(); // 应用模型库          
           
            // 插入数据与刷新
            InsertDataAndRefreshGroup();

            // 功能详解
            FunctionDetailGroup();

            // 关于
            AboutGroup();

        }
        #region 创建工具条
        /// <summary>
        /// Reuses a toolbar of the same name if one exists and otherwise creates a temporary one,
        /// then fills it. The toolbar fills use AddCommandButtonReuse and the caption-matching
        /// AddPopupButton, which looks for an existing popup by caption before it adds a new one.
        /// </summary>
        public void AddToolBars()
        {
            try
            {
                // Indexing CommandBars by a name that does not exist throws. The empty catch turns
                // that into creating a new, temporary toolbar at the top.
                emToolBar = ExcelGlobals.Application.CommandBars["Choice"];
            }
            catch (System.Exception ex)
            { }
            if (emToolBar == null)
            {
                // The arguments are the name, the position, MenuBar set to false so the bar is an
                // ordinary toolbar, and Temporary set to true so Excel does not keep the bar after
                // it closes.
                emToolBar = ExcelGlobals.Application.CommandBars.Add("Choice",
                                                     MsoBarPosition.msoBarTop,
                                                     false,
                                                     true);
            }
            // The toolbar is filled before it is shown, so its controls are already in place when
            // it first appears.
            AddControlsToToolBar();
            // Setting Visible on every call also shows the toolbar again if the user had hidden
            // it.
            emToolBar.Visible = true;
        }

        #endregion       
        /// <summary>
        /// 移除菜单
        /// </summary>
        public void RemoveCommandBars()
        {
            // emCommandBar is null here when this instance never ran AddCommandBars, for example a
            // designer created only to tear the UI down.
            if (emCommandBar == null)
            {
                try
                {
                    // The lookup uses the caption "Choice" on the worksheet menu bar. It is used
                    // only when this instance did not build the menu itself.
                    emCommandBar = ExcelGlobals.Application.CommandBars["Worksheet Menu Bar"].Controls["Choice"] as CommandBarPopup;
                }
                catch (System.Exception ex)
                { }
            }
            if (emCommandBar != null)
            {
                // Deleting the popup also removes every submenu and button the group methods added
                // under it.
                emCommandBar.Delete(System.Type.Missing);
            }
            //移除工具栏
            if (emToolBar == null)
            {
                // When this instance did not build the toolbar, it is looked up by name, and a
                // missing toolbar is left as null by the empty catch.
                try
                {
                    emToolBar = ExcelGlobals.Application.CommandBars["Choice"];
                }
                catch (System.Exception ex)
                { }
            }
            if (emToolBar != null)
            {
                // Delete removes the whole toolbar together with its controls.
                emToolBar.Delete();
            }
        }

        #region 菜单创建
        /// <summary>
        /// Going by the parameter names of AddCommandButtons, the Point and Size are an image
        /// position and an image size. The same pair is passed in every call below.
        /// </summary>
        private void LoginGroup()
        {
            btnLoginCommand = AddCommandButton(
              emCommandBar.Controls, MenuEnum.Login, new Point(128, 0), new Size(32, 32));
        }
        /// <summary>
        /// Unlike the toolbar, the menu places the quote, diagram, PE/PB and self-report buttons
        /// straight on the top popup and gives only the formula wizard and the statistics their own
        /// popups.
        /// </summary>
        private void DataExportGroup()
        {
            // 公式向导
            var formulaGuidePopup = AddPopupButton(emCommandBar.Controls, MenuEnum.FunctionWizard);
            // BeginGroup puts a separator above the formula wizard popup, which splits it from the
            // login button.
            formulaGuidePopup.BeginGroup = true;
            btnOpenLeftFunctionWizardCommand = AddCommandButton(formulaGuidePopup.Controls, MenuEnum.OpenLeftFunctionWizard, new Point(0, 32), new Size(16, 16));
            btnOpenCenterFunctionWizardCommand = AddCommandButton(formulaGuidePopup.Controls, MenuEnum.OpenCenterFunctionWizard, new Point(16, 32), new Size(16, 16));

            // 数据导出
            btnHistoryQuoteWizardCommand = AddCommandButton(emCommandBar.Controls, MenuEnum.HistoryQuoteWizard, new Point(32, 32), new Size(16, 16));
            btnRealtimeQuoteWizardCommand = AddCommandButton(emCommandBar.Controls, MenuEnum.RealtimeQuoteWizard, new Point(48, 32), new Size(16, 16));
            btnQuoteDiagramCommand = AddCommandButton(emCommandBar.Controls, MenuEnum.QuoteDiagram, new Point(80, 32), new Size(16, 16));
            // This is the only 32 by 32 icon in this group. Its neighbors all use 16 by 16.
            btnPE_PB_BandsCommand = AddCommandButton(emCommandBar.Controls, MenuEnum.PE_PB_Bands, new Point(320, 0), new Size(32, 32));
            btnReportSelf = AddCommandButton(emCommandBar.Controls, MenuEnum.ReportSelf, new Point(112, 32), new Size(16, 16));

            // 专题统计 

            var topicStatisticsPopup = AddPopupButton(emCommandBar.Controls, MenuEnum.SpecialStatistics);
            topicStatisticsPopup.BeginGroup = true;
            btnStockSpecialStatisticsCommand = AddCommandButton(topicStatisticsPopup.Controls, MenuEnum.StockSpecialStatistics, new Point(64, 48), new Size(16, 16));
            btnFundSpecialStatisticsCommand = AddCommandButton(topicStatisticsPopup.Controls, MenuEnum.FundSpecialStatistics, new Point(80, 48), new Size(16, 16));
            btnBondSpecialStatisticsCommand = AddCommandButton(topicStatisticsPopup.Controls, MenuEnum.BondSpecialStatistics, new Point(96, 48), new Size(16, 16));
            btnIndustrySpecialStatisticsCommand = AddCommandButton(topicStatisticsPopup.Controls, MenuEnum.IndustrySpecialStatistics, new Point(112, 48), new Size(16, 16));
            btnMacroSpecialStatisticsCommand = AddCommandButton(topicStatisticsPopup.Controls, MenuEnum.MacroSpecialStatistics, new Point(128, 48), new Size(16, 16));
            btnCommoditySpecialStatisticsCommand = AddCommandButton(topicStatisticsPopup.Controls, MenuEnum.CommoditySpecialStatistics, new Point(144, 48), new Size(16, 16));

            // Added after the statistics popup, so Finance Report follows that popup in the menu.
            btnFinanceReportCommand = AddCommandButton(emCommandBar.Controls, MenuEnum.FinanceReport, new Point(96, 32), new Size(16, 16));
        }
       #region 经济类       

        /// <summary>
        /// A single 32 by 32 button tagged FinFunctionWizard. Its click passes a fixed title string
        /// to btnFinFunctionWizard_Click.
        /// </summary>
        private void FinacialToolBoxGroup()
        {
            btnFinacialBoxCommand = AddCommandButton(
                emCommandBar.Controls, MenuEnum.FinFunctionWizard, new Point(64, 0), new Size(32, 32));
        }

        private void FinacialFuncGroup()
        {
        }

        /// <summary>
        /// Five macro data buttons go under one popup. A click on the popup value EconomicDatabase
        /// hits an empty case in command_Click.
        /// </summary>
        private void EconomicDBGroup()
        {
            var EconomicDBPopup = AddPopupButton(emCommandBar.Controls, MenuEnum.EconomicDatabase);
            EconomicDBPopup.BeginGroup = true;
            btnMacroChinaCommandCommand = AddCommandButton(EconomicDBPopup.Controls, MenuEnum.MacroChina, new Point(336, 32), new Size(16, 16));
            btnMacroIndustryCommand = AddCommandButton(EconomicDBPopup.Controls, MenuEnum.MacroIndustry, new Point(384, 32), new Size(16, 16));
            btnMacroGlobalCommand = AddCommandButton(EconomicDBPopup.Controls, MenuEnum.MacroGlobal, new Point(720, 32), new Size(16, 16));
            btnMacroFutureNewCommand = AddCommandButton(EconomicDBPopup.Controls, MenuEnum.MacroFutureNew, new Point(208, 48), new Size(16, 16));
            btnMacroWorldBankCommand = AddCommandButton(EconomicDBPopup.Controls, MenuEnum.MacroWorldBank, new Point(224, 48), new Size(16, 16));
        }

        /// <summary>
        /// Evaluator calls btnEvaluator_Click. EDBMacro, EstimateandRank and CPIVSPPI each open a
        /// template workbook by its file name through btnExcelTemplate_Click.
        /// </summary>
        private void ApplyModelDBGroup()
        {

            var AppliedModelPopup = AddPopupButton(emCommandBar.Controls, MenuEnum.AppliedModel);
            AppliedModelPopup.BeginGroup = true;
            btnEvaluatorCommand = AddCommandButton(AppliedModelPopup.Controls, MenuEnum.Evaluator, new Point(416, 0), new Size(32, 32));
            // The field is named for the EDB template, but the button it holds is tagged EDBMacro.
            btnEDBTemplateCommand = AddCommandButton(AppliedModelPopup.Controls, MenuEnum.EDBMacro, new Point(446, 0), new Size(32, 32));
            btnEstimateandRankCommand = AddCommandButton(AppliedModelPopup.Controls, MenuEnum.EstimateandRank, new Point(496, 32), new Size(16, 16));
            btnCPIVSPPICommand = AddCommandButton(AppliedModelPopup.Controls, MenuEnum.CPIVSPPI, new Point(192, 48), new Size(16, 16));
        }

        /// <summary>
        /// Adds the two insert buttons and the snapshot and refresh popups, then adds the Setting
        /// button last, directly on the top popup.
        /// </summary>
        private void InsertDataAndRefreshGroup()
        {
            // 插入数据
            btnInsertCodeCommand = AddCommandButton(
                emCommandBar.Controls, MenuEnum.InsertCode, new Point(624, 32), new Size(16, 16));
            // The separator comes before Insert Code, which sets the insert items apart from the
            // applied-model popup above them.
            btnInsertCodeCommand.BeginGroup = true;
            btnInsertDateCommand = AddCommandButton(
                emCommandBar.Controls, MenuEnum.InsertDate, new Point(640, 32), new Size(16, 16));

            // 保存快照
            var saveSnapPopup = AddPopupButton(emCommandBar.Controls, MenuEnum.SaveSnap);
            // The snapshot popup has no BeginGroup of its own, so it stays in the same separator
            // group as the insert buttons.
            btnSaveCurrentWorkbookCommand = AddCommandButton(
                saveSnapPopup.Controls, MenuEnum.SaveCurrentWorkbook, new Point(528, 32), new Size(16, 16));
            btnSaveCurrentWorksheetCommand = AddCommandButton(
                saveSnapPopup.Controls, MenuEnum.SaveCurrentWorksheet, new Point(752, 32), new Size(16, 16));
            btnSaveAssignedWorksheetCommand = AddCommandButton(
                saveSnapPopup.Controls, MenuEnum.SaveAssignedWorksheet, new Point(768, 32), new Size(16, 16));

            // 刷新
            var refreshPopup = AddPopupButton(emCommandBar.Controls, MenuEnum.Refresh);
            // The menu's refresh popup holds four items: current cell, selected range, current
            // sheet and auto width.
            btnRefreshCurrentCellCommand = AddCommandButton(
                refreshPopup.Controls, MenuEnum.RefreshCurrentCell, new Point(784, 32), new Size(16, 16));
            btnRefreshSelectedRangeCommand = AddCommandButton(
                refreshPopup.Controls, MenuEnum.RefreshSelectedRange, new Point(768, 32), new Size(16, 16)); //20150522
            btnRefreshCurrentSheetCommand = AddCommandButton(
                refreshPopup.Controls, MenuEnum.RefreshCurrentSheet, new Point(800, 32), new Size(16, 16));
            btnAutoAdjustWidthCommand = AddCommandButton(
                refreshPopup.Controls, MenuEnum.AutoAdjustWidth, new Point(240, 48), new Size(16, 16));

            // 设置      
            btnSettingCommand = AddCommandButton(
                emCommandBar.Controls, MenuEnum.Setting, new Point(224, 32), new Size(16, 16));
        }
        /// <summary>
        /// Help is checked before the login test in command_Click, so this item works even when
        /// nobody is logged in.
        /// </summary>
        private void FunctionDetailGroup()
        {

            // 功能详解
            btnFunctionManualCommand = AddCommandButton(
                emCommandBar.Controls, MenuEnum.Help, new Point(240, 32), new Size(16, 16));
            // A separator is placed before the help item.
            btnFunctionManualCommand.BeginGroup = true;
        }
        

        /// <summary>
        /// About is also dispatched before the login check, so it never stores a button in
        /// currentCtrl.
        /// </summary>
        private void AboutGroup()
        {
            // 关于
            btnAboutCommand = AddCommandButton(
                emCommandBar.Controls, MenuEnum.About, new Point(256, 32), new Size(16, 16));
            btnAboutCommand.BeginGroup = true;
        }
        #endregion
        #region 工具栏
        /// <summary>
        /// Builds the toolbar with the same MenuEnum values as the menu but in a different
        /// arrangement. The quote buttons are grouped under DataExport, and Setting sits in the
        /// OtherFunctionalities popup together with the insert buttons.
        /// </summary>
        private void AddControlsToToolBar()
        {
            btnLoginCommand_tool = AddCommandButtonReuse(
                emToolBar.Controls, MenuEnum.Login, new Point(128, 0), new Size(32, 32));
            tool_FormulaGuidGroup();//公式向导菜单创建
            tool_DataExportGroup();//数据导出菜单创建   

            // Self Report is a top-level toolbar button here, outside the DataExport popup.
            btnReportSelf_tool = AddCommandButtonReuse(emToolBar.Controls, MenuEnum.ReportSelf, new Point(112, 32), new Size(16, 16)); 
            tool_SubjectGuidGroup(); //专题统计
            btnFinanceReportCommand_tool = AddCommandButtonReuse(emToolBar.Controls, MenuEnum.FinanceReport, new Point(96, 32), new Size(16, 16));//财报分析
           
            // The financial toolbox button uses the same icon as btnFinacialBoxCommand on the
            // menu.
            btnFinancialBox_tool = AddCommandButtonReuse(
                emToolBar.Controls, MenuEnum.FinFunctionWizard, new Point(64, 0), new Size(32, 32));
            // The caption lookup in AddPopupButton means a toolbar that already has this popup
            // gets its buttons added to the existing popup.
            var StatisticsPopup = AddPopupButton(emToolBar.Controls, MenuEnum.SpecialStatistics);
            StatisticsPopup.BeginGroup = true;
            btnStockSpecialStatistics_tool = AddCommandButtonReuse(StatisticsPopup.Controls, MenuEnum.StockSpecialStatistics, new Point(64, 48), new Size(16, 16));
            btnFundSpecialStatistics_tool = AddCommandButtonReuse(StatisticsPopup.Controls, MenuEnum.FundSpecialStatistics, new Point(80, 48), new Size(16, 16));
            btnBondSpecialStatistics_tool = AddCommandButtonReuse(StatisticsPopup.Controls, MenuEnum.BondSpecialStatistics, new Point(96, 48), new Size(16, 16));
            btnIndustrySpecialStatistics_tool = AddCommandButtonReuse(StatisticsPopup.Controls, MenuEnum.IndustrySpecialStatistics, new Point(112, 48), new Size(16, 16));
            btnMacroSpecialStatistics_tool = AddCommandButtonReuse(StatisticsPopup.Controls, MenuEnum.MacroSpecialStatistics, new Point(128, 48), new Size(16, 16));
            btnCommoditySpecialStatistics_tool  = AddCommandButtonReuse(StatisticsPopup.Controls, MenuEnum.CommoditySpecialStatistics, new Point(144, 48), new Size(16, 16));

            // Adds the economic database popup. Its five buttons are the same as in
            // EconomicDBGroup on the menu.
            tool_EconomicDatabase();//经济数据库
            // The applied-model popup holds the same four entries as on the menu.
            var AppliedModelPopup = AddPopupButton(emToolBar.Controls, MenuEnum.AppliedModel);
            AppliedModelPopup.BeginGroup = true;
            btnEvaluatorCommand_tool = AddCommandButtonReuse(AppliedModelPopup.Controls, MenuEnum.Evaluator, new Point(416, 0), new Size(32, 32));
            btnEDBTemplateCommand_tool = AddCommandButtonReuse(AppliedModelPopup.Controls, MenuEnum.EDBMacro, new Point(446, 0), new Size(32, 32));
            btnEstimateandRankCommand_tool = AddCommandButton(AppliedModelPopup.Controls, MenuEnum.EstimateandRank, new Point(496, 32), new Size(16, 16));
            btnCPIVSPPICommand_tool = AddCommandButton(AppliedModelPopup.Controls, MenuEnum.CPIVSPPI, new Point(192, 48), new Size(16, 16));


            // The refresh, snapshot and other-functions popups follow in this order, each with a
            // separator before it.
            tool_RecalculateGroup();//重算菜单
            tool_ReSaveGroup();//存档菜单     
            tool_OtherFuntionalities();//其他功能菜单

            // Help is added last, so it sits at the end of the toolbar after a separator.
            btnFunctionManualCommand_tool = AddCommandButtonReuse(
                emToolBar.Controls, MenuEnum.Help, new Point(240, 32), new Size(16, 16));
            btnFunctionManualCommand_tool.BeginGroup = true;
          
        }
        /// <summary>
        /// Builds the toolbar's formula wizard popup with its left and center entries, using the
        /// same icons as the menu.
        /// </summary>
        private void tool_FormulaGuidGroup()
        {
            var formulaGuidePopup = AddPopupButton(emToolBar.Controls, MenuEnum.FunctionWizard);
            formulaGuidePopup.BeginGroup = true;
            btnOpenLeftFunctionWizardCommand_tool = AddCommandButtonReuse(formulaGuidePopup.Controls, MenuEnum.OpenLeftFunctionWizard, new Point(0, 32), new Size(16, 16));
            btnOpenCenterFunctionWizardCommand_tool = AddCommandButtonReuse(formulaGuidePopup.Controls, MenuEnum.OpenCenterFunctionWizard, new Point(16, 32), new Size(16, 16));
        }
        /// <summary>
        /// Groups the history, realtime, PE/PB and quote diagram buttons under a DataExport popup.
        /// The popup's own value has no case in command_Click.
        /// </summary>
        private void tool_DataExportGroup()
        {
            var dataExportPopup = AddPopupButton(emToolBar.Controls, MenuEnum.DataExport);
            dataExportPopup.BeginGroup = true;
            btnHistoryQuoteWizardCommand_tool = AddCommandButtonReuse(dataExportPopup.Controls, MenuEnum.HistoryQuoteWizard, new Point(32, 32), new Size(16, 16));
            btnRealtimeQuoteWizardCommand_tool = AddCommandButtonReuse(dataExportPopup.Controls, MenuEnum.RealtimeQuoteWizard, new Point(48, 32), new Size(16, 16));
            btnPE_PB_BandsCommand_tool = AddCommandButtonReuse(dataExportPopup.Controls, MenuEnum.PE_PB_Bands, new Point(320, 0), new Size(32, 32));
            btnQuoteDiagramCommand_tool = AddCommandButtonReuse(dataExportPopup.Controls, MenuEnum.QuoteDiagram, new Point(80, 32), new Size(16, 16));
        }
        
           

      
        private void tool_SubjectGuidGroup()
        {                   
           
           
        }
        /// <summary>
        /// Mirrors EconomicDBGroup, but builds on emToolBar and uses AddCommandButtonReuse.
        /// </summary>
        private void tool_EconomicDatabase()
        {
            var EconomicDBPopup = AddPopupButton(emToolBar.Controls, MenuEnum.EconomicDatabase);
            EconomicDBPopup.BeginGroup = true;
            btnMacroChinaCommandCommand_tool = AddCommandButtonReuse(EconomicDBPopup.Controls, MenuEnum.MacroChina, new Point(336, 32), new Size(16, 16));
            btnMacroIndustryCommand_tool = AddCommandButtonReuse(EconomicDBPopup.Controls, MenuEnum.MacroIndustry, new Point(384, 32), new Size(16, 16));
            btnMacroGlobalCommand_tool = AddCommandButtonReuse(EconomicDBPopup.Controls, MenuEnum.MacroGlobal, new Point(720, 32), new Size(16, 16));
            btnMacroFutureNewCommand_tool = AddCommandButtonReuse(EconomicDBPopup.Controls, MenuEnum.MacroFutureNew, new Point(208, 48), new Size(16, 16));
            btnMacroWorldBankCommand_tool = AddCommandButtonReuse(EconomicDBPopup.Controls, MenuEnum.MacroWorldBank, new Point(224, 48), new Size(16, 16));
        }
        /// <summary>
        /// Builds the toolbar's refresh popup. Its five entries all reach btnRefresh_Click, each
        /// with its own name string.
        /// </summary>
        private void tool_RecalculateGroup()
        {
            // 刷新
            var refreshPopup = AddPopupButton(emToolBar.Controls, MenuEnum.Refresh);
            refreshPopup.BeginGroup = true;
            btnRefreshCurrentCellCommand_tool = AddCommandButtonReuse(
                refreshPopup.Controls, MenuEnum.RefreshCurrentCell, new Point(784, 32), new Size(16, 16));
            btnRefreshSelectedRangeCommand_tool = AddCommandButtonReuse(
                refreshPopup.Controls, MenuEnum.RefreshSelectedRange, new Point(768, 32), new Size(16, 16)); //20150522
            btnRefreshCurrentSheetCommand_tool = AddCommandButtonReuse(
                refreshPopup.Controls, MenuEnum.RefreshCurrentSheet, new Point(800, 32), new Size(16, 16));
            btnRefreshCurrentFileCommand_tool = AddCommandButtonReuse(
               refreshPopup.Controls, MenuEnum.RefreshCurrentFile, new Point(816, 32), new Size(16, 16));
            btnAutoAdjustWidthCommand_tool = AddCommandButtonReuse(
                refreshPopup.Controls, MenuEnum.AutoAdjustWidth, new Point(240, 48), new Size(16, 16));

        }
        /// <summary>
        /// Builds the snapshot popup. The SaveSnap value itself, when clicked, saves the current
        /// workbook, just like its first entry.
        /// </summary>
        private void tool_ReSaveGroup()
        {
            var saveSnapPopup = AddPopupButton(emToolBar.Controls, MenuEnum.SaveSnap);
            saveSnapPopup.BeginGroup = true;
            btnSaveCurrentWorkbookCommand_tool = AddCommandButtonReuse(
                saveSnapPopup.Controls, MenuEnum.SaveCurrentWorkbook, new Point(528, 32), new Size(16, 16));
            btnSaveCurrentWorksheetCommand_tool = AddCommandButtonReuse(
                saveSnapPopup.Controls, MenuEnum.SaveCurrentWorksheet, new Point(752, 32), new Size(16, 16));
            btnSaveAssignedWorksheetCommand_tool = AddCommandButtonReuse(
                saveSnapPopup.Controls, MenuEnum.SaveAssignedWorksheet, new Point(768, 32), new Size(16, 16));
        }

        /// <summary>
        /// Builds the other-functions popup, which holds Insert Code, Insert Date and Setting.
        /// </summary>
        private void tool_OtherFuntionalities()
        {
            var otherPopup = AddPopupButton(emToolBar.Controls, MenuEnum.OtherFunctionalities);
            otherPopup.BeginGroup = true;
            btnInsertCodeCommand_tool = AddCommandButtonReuse(
                otherPopup.Controls, MenuEnum.InsertCode, new Point(624, 32), new Size(16, 16));
            btnInsertDateCommand_tool = AddCommandButtonReuse(
                otherPopup.Controls, MenuEnum.InsertDate, new Point(640, 32), new Size(16, 16));
            btnSettingCommand_tool = AddCommandButtonReuse(
                otherPopup.Controls, MenuEnum.Setting, new Point(224, 32), new Size(16, 16));
        }
        #endregion
        /// <summary>
        /// Looks up a popup by its literal caption and adds one only when none matches. The lookup
        /// is done on the given controls only, so a popup with the same caption elsewhere is not
        /// found.
        /// </summary>
        private CommandBarPopup AddPopupButton(CommandBarControls controls, string caption)
        {
            CommandBarPopup popupBtn = null;
            try
            {
                // Indexing by caption throws when nothing matches, so an existing popup is reused
                // and a missing one is created. Reuse keeps repeated loads from duplicating
                // popups.
                popupBtn = controls[caption] as CommandBarPopup;
            }
            catch (System.Exception ex)
            { }
            if (popupBtn == null)
            {
                // All position arguments are Missing, so the popup is added at the end of the
                // controls.
                popupBtn = controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing) as CommandBarPopup;
                // The caption is set right after Add, because later calls locate this popup by
                // exactly this caption.
                popupBtn.Caption = caption;
            }
            return popupBtn;
        }
        /// <summary>
        /// The display caption comes from Menus.menus, keyed by the enum name, so the popup is
        /// found and labeled by that text and not by the enum name.
        /// </summary>
        private CommandBarPopup AddPopupButton(CommandBarControls controls, MenuEnum menu)
        {
            // For example, MenuEnum.SaveSnap gives the key "SaveSnap".
            string name = menu.ToString();
            string caption = string.Empty;
            // If the enum name has no entry in Menus.menus, the caption becomes null. Later
            // lookups then cannot find this popup, so every call adds a new one.
            Menus.menus.TryGetValue(name, out caption);
            CommandBarPopup popupBtn = null;
            try
            {
                // The popup is found by the mapped caption. If two enum values mapped to the same
                // caption, they would share one popup.
                popupBtn = controls[caption] as CommandBarPopup;
            }
            catch
            {

            }
            if (popupBtn == null)
            {
                popupBtn = controls.Add(MsoControlType.msoControlPopup, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing) as CommandBarPopup;
                // The mapped caption is stored, so the next AddPopupButton call with the same enum
                // value finds this popup.
                popupBtn.Caption = caption;
            }
            return popupBtn;
        }
        /// <summary>
        /// 功能按钮图标资源加载
        /// </summary>
        /// <param name="imagePosition"></param>
        /// <param name="imageSize"></param>
        /// <returns></returns>
        public static IPictureDisp GetMenuIconFromResourceFile(Point imagePosition,Size imageSize)
        {
            // The icon path and the position and size are passed to GetExcelBtnImage, and the
            // Image it returns is converted to an IPictureDisp, the picture type that Office
            // command bar buttons use.
            Image image = AppGlobal.Instance.GetExcelBtnImage(PathHelper.Instance.BtnIconPath, imagePosition, imageSize);
            return ImageConverterHelper.ImageToPictureDisp(image);
        }
        public static IPictureDisp GetMenuIconMaskFromResourceFile(Point imagePosition, Size imageSize)
        {
            // The mask is read from BtnMaskIconPath with the same position and size as the icon,
            // so the picture and its mask line up.
            Image image = AppGlobal.Instance.GetExcelBtnImage(PathHelper.Instance.BtnMaskIconPath, imagePosition, imageSize);
            return ImageConverterHelper.ImageToPictureDisp(image);
        }
        /// <summary>
        /// imageFileName and imageNameSpace are not used. The icon always comes from BtnIconPath.
        /// </summary>
        private static IPictureDisp GetIconFromResourceFile(string imageFileName, string imageNameSpace, Point imagePosition, Size imageSize)
        {
            Image image = AppGlobal.Instance.GetExcelBtnImage(PathHelper.Instance.BtnIconPath, imagePosition, imageSize);
            return ImageConverterHelper.ImageToPictureDisp(image);
        }

        /// <summary>
        /// Adds the buttons in array order and returns them in the same order, so element i of the
        /// result belongs to menus[i].
        /// </summary>
        private CommandBarButton[] AddCommandButtons(CommandBarControls controls, MenuEnum[] menus, Image[] icons)
        {
            List<CommandBarButton> innerMenus = new List<CommandBarButton>();

            // icons must be at least as long as menus, or indexing throws.
            for (int i = 0; i < menus.Length; i++)
            {
                // Each button is added to the same controls collection as the others. An empty
                // menus array adds nothing and returns an empty array.
                innerMenus.Add(AddCommandButton(controls, menus[i], icons[i]));
            }

            return innerMenus.ToArray();
        }

        /// <summary>
        /// The same pattern as the overload above, except that each button gets an image position
        /// and size in place of a ready Image.
        /// </summary>
        private CommandBarButton[] AddCommandButtons(CommandBarControls controls, MenuEnum[] menus, Point[] imagePositions, Size[] imageSizes)
        {
            List<CommandBarButton> innerMenus = new List<CommandBarButton>();

            // imagePositions and imageSizes must each be at least as long as menus.
            for (int i = 0; i < menus.Length; i++)
            {
                // imagePositions[i] and imageSizes[i] are read together for menus[i].
                innerMenus.Add(AddCommandButton(controls, menus[i], imagePositions[i], imageSizes[i]));
            }

            return innerMenus.ToArray();
        }

        #endregion

        #region 事件

        /// <summary>
        /// 占位菜单点击事件
        /// </summary>
        /// <param name="Ctrl"></param>
        private void command_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Its signature matches the Office CommandBarButton Click event. Everything runs
            // inside the try, so any exception from parsing or from a handler is logged and never
            // reaches Excel.
            try
            {
             
                // The tag must hold a MenuEnum name followed by '|'. With no '|', IndexOf returns
                // -1 and Substring throws. A name that is not in MenuEnum makes Enum.Parse throw.
                // Both cases land in the catch below and are only logged, so the click does
                // nothing.
                MenuEnum menuType = (MenuEnum)System.Enum.Parse(typeof(MenuEnum), Ctrl.Tag.Substring(0, Ctrl.Tag.IndexOf('|')));

                //功能按钮
                if (menuType == MenuEnum.About)
                {
                    // Because About and Help return before IsLoginOn is called, their cases inside
                    // the switch are never reached from here.
                    CommandBarsEvents.btnAbout_Click();
                }
                else if (menuType == MenuEnum.Help)
                {
                    CommandBarsEvents.btnHelp_Click();
                }
                else
                {

                    // 判断登录状态
                    bool isLoginOn = IsLoginOn(menuType);
                    // The feature runs only when login succeeded and currentCtrl is already set.
                    // On the first click currentCtrl is still null, so control falls to the else
                    // branch, which stores this button. The stored button is replayed from
                    // UserManager_UserLoggedIn, or by the next click.
                    if (isLoginOn && currentCtrl != null)
                    {

                        #region 插件入口定义
                        // Popup values such as FunctionWizard, EconomicDatabase, DataView and
                        // Refresh reach cases that only break. A value with no case at all also
                        // does nothing.
                        switch (menuType)
                        {

                            #region 公式向导

                            case MenuEnum.FunctionWizard:
                                break;
                            case MenuEnum.OpenLeftFunctionWizard:
                                CommandBarsEvents.btnOpenLeftFunctionWizard_Click();
                                break;
                            case MenuEnum.OpenCenterFunctionWizard:
                                CommandBarsEvents.btnOpenCenterFunction_Click();
                                break;
                            #endregion

                            #region 数据导出

                            case MenuEnum.HistoryQuoteWizard:
                                CommandBarsEvents.btnHistoryQuoteWizard_Click();
                                break;
                            case MenuEnum.RealtimeQuoteWizard:
                                CommandBarsEvents.btnRealtimeQuoteStock_Click();
                                break;
                            #endregion
                            #region 经济数据库
                            case MenuEnum.EconomicDatabase:
                                break;
                            case MenuEnum.MacroChina:
                                CommandBarsEvents.btnMacroChina_Click();
                                break;
                            case MenuEnum.MacroIndustry:
                                CommandBarsEvents.btnMacroIndustry_Click();
                                break;
                            case MenuEnum.MacroGlobal:
                                CommandBarsEvents.btnMacroGlobal_Click();
                                break;
                            case MenuEnum.MacroFutureNew:
                                CommandBarsEvents.btnMacroFuture_Click();
                                break;
                            case MenuEnum.MacroWorldBank:
                                CommandBarsEvents.btnMacroWorld_Click();
                                break;
                            #endregion

                            #region 财务比较
                            case MenuEnum.FinancialCompare:
                                CommandBarsEvents.btnFinancialCompare_Click();
                                break;
                            #endregion 

                            #region 财务报告

                            case MenuEnum.FinanceReport:
                                CommandBarsEvents.btnFinanceReport_Click();
                                break;
                            #endregion

                            #region 数据浏览

                            case MenuEnum.DataView:
                                break;
                            case MenuEnum.StockDataView:
                                CommandBarsEvents.btnStockDataView_Click();
                                break;
                            case MenuEnum.FundDataView:
                                CommandBarsEvents.btnFundDataView_Click();
                                break;
                            case MenuEnum.BondDataView:
                                CommandBarsEvents.btnBondDataView_Click();
                                break;
                            #endregion

                            #region 专题统计

                            case MenuEnum.StockSpecialWizard:
                                break;
                            case MenuEnum.StockBaseMarket:
                                break;
                            case MenuEnum.StockLevelOneMarket:
                                break;
                            case MenuEnum.StockLevelTwoMarket:
                                break;
                            case MenuEnum.StockCompanyResearch:
                                break;
                            case MenuEnum.StockCompanyFinancial:
                                break;
                            case MenuEnum.StockMergeEvents:
                                break;
                            case MenuEnum.StockProfitForecast:
                                break;
                            case MenuEnum.StockOgnResearch:
                                break;
                            case MenuEnum.FundSpecialWizard:
                                break;
                            case MenuEnum.FundMain:
                                break;
                            case MenuEnum.FundProfit:
                                break;
                            case MenuEnum.FundAssertConfig:
                                break;
                            case MenuEnum.FundCompany:
                                break;
                            case MenuEnum.FundOgnResearch:
                                break;
                            case MenuEnum.BondSpecialWizard:
                                break;
                            case MenuEnum.BondBaseMarket:
                                break;
                            case MenuEnum.BondLevelOneMarket:
                                break;
                            case MenuEnum.BondLevelTwoMarket:
                                break;
                            case MenuEnum.CreditBond:
                                break;
                            case MenuEnum.SBondResearch:
                                break;
                            case MenuEnum.BondMarketOperation:
                                break;
                            case MenuEnum.BondOgnResearch:
                                break;
                            case MenuEnum.MacroData:
                                break;
                            case MenuEnum.IndustryData:
                                break;
                            case MenuEnum.ReportSelf:
                                // The fixed string is passed to btnReportSelf_Click unchanged.
                                CommandBarsEvents.btnReportSelf_Click("自助报表");
                                break;
                            #endregion 

                            #region 金融工具

                            case MenuEnum.FinFunctionWizard:
                                CommandBarsEvents.btnFinFunctionWizard_Click("金融函数");
                                break;
                            #endregion

                            #region 应用模型

                            case MenuEnum.RevertToWizard:
                                break;
                            case MenuEnum.ModifyParam:
                                break;
                            case MenuEnum.ValueBate:
                                // Each template is opened by its file name, so renaming a file
                                // also requires changing its case here.
                                CommandBarsEvents.btnExcelTemplate_Click("beta计算器.xls");
                                break;
                            case MenuEnum.ValueVacc:
                                CommandBarsEvents.btnExcelTemplate_Click("WACC计算器.xls");
                                break;
                            case MenuEnum.ValueDDM:
                                CommandBarsEvents.btnExcelTemplate_Click("DDM计算器.xls");
                                break;
                            case MenuEnum.EstimateModel:
                                CommandBarsEvents.btnExcelTemplate_Click("东财财务估值模板.xls");
                                break;
                            case MenuEnum.EstimateandRank:
                                CommandBarsEvents.btnExcelTemplate_Click("盈利预测与投资评级.xls");
                                break;
                            case MenuEnum.CPIVSPPI:
                                    CommandBarsEvents.btnExcelTemplate_Click("CPI与PPI相关性.xls");                              
                                break;
                            case MenuEnum.IndexAnalysis:
                                CommandBarsEvents.btnExcelTemplate_Click("指数分析.xls");
                                break;
                            case MenuEnum.EDBMacro:
                                   CommandBarsEvents.btnExcelTemplate_Click("宏观EDB图形库.xls");                             
                                break;
                            case MenuEnum.AppliedModel:
                                // Unlike the other popup values, AppliedModel has a handler,
                                // btnAppliedModel_Click.
                                CommandBarsEvents.btnAppliedModel_Click();
                                break;
                            #endregion

                            #region 保存快照

                            case MenuEnum.SaveSnap:
                                // The SaveSnap popup itself behaves the same as saving the current
                                // workbook.
                                CommandBarsEvents.btnSaveCurrentWorkbook_Click();
                                break;
                            case MenuEnum.SaveCurrentWorkbook:
                                CommandBarsEvents.btnSaveCurrentWorkbook_Click();
                                break;
                            case MenuEnum.SaveCurrentWorksheet:
                                CommandBarsEvents.btnSaveCurrentWorksheet_Click();
                                break;
                            case MenuEnum.SaveAssignedWorksheet:
                                CommandBarsEvents.btnSaveAssignedWorksheet_Click();
                                break;
                            #endregion

                            #region 刷新

                            case MenuEnum.Refresh:
                                break;
                            case MenuEnum.RefreshCurrentCell:
                                // One handler serves all five refresh items, and the only thing
                                // that tells them apart is the name string passed to it.
                                CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentCell");
                                break;
                            case MenuEnum.RefreshCurrentSheet:
                                CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentSheet");
                                break;
                            case MenuEnum.RefreshCurrentFile:
                                CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentFile");
                                break;
                            case MenuEnum.RefreshSelectedRange:
                                CommandBarsEvents.btnRefresh_Click("btnRefreshSelectedRange");//刷新选中区域,20150522
                                break;
                            case MenuEnum.AutoAdjustWidth:
                                CommandBarsEvents.btnRefresh_Click("btnAutoAdjustWidth");
                                break;
                            #endregion

                            #region 插入数据

                            case MenuEnum.InsertCode:
                                CommandBarsEvents.btnInsertCode_Click();
                                break;
                            case MenuEnum.InsertDate:
                                CommandBarsEvents.btnInsertDate_Click();
                                break;
                            #endregion

                            #region 登录           

                            // For the Login value, the login or logout already happened inside
                            // IsLoginOn, so nothing is left to do here.
                            case MenuEnum.Login:
                                break;

                            #endregion

                            #region 设置
                            case MenuEnum.Setting:
                                // Setting is reached only after the login check has passed.
                                CommandBarsEvents.btnSetting_Click();
                                break;
                            #endregion

                            #region 帮助

                            case MenuEnum.Help:
                                CommandBarsEvents.btnHelp_Click();
                                break;
                            #endregion

                            #region 关于

                            case MenuEnum.About:
                                CommandBarsEvents.btnAbout_Click();
                                break;
                            #endregion

                            #region 行情图表

                            case MenuEnum.QuoteDiagram:
                                CommandBarsEvents.btnQuoteDiagram_Click();
                                break;
                            #endregion

                            #region 评估报告
                            case MenuEnum.Evaluator:
                                CommandBarsEvents.btnEvaluator_Click();
                                break;
                            #endregion
                            #region PE\PB估值通道
                            case MenuEnum.PE_PB_Bands:
                                CommandBarsEvents.btnPE_Pb_Bands_Click();
                                break;
                            #endregion
                            case MenuEnum.StockSpecialStatistics:
                                // The code strings are passed to btnSpecialStatistics_Click
                                // exactly as written, and each category has its own code.
                                CommandBarsEvents.btnSpecialStatistics_Click("102"); //上证A股102;101上证B股    
                                break;
                            case MenuEnum.FundSpecialStatistics:
                                CommandBarsEvents.btnSpecialStatistics_Click("107");//未知104,开放基金107,货币基金105,     
                                break;
                            case MenuEnum.BondSpecialStatistics:
                                CommandBarsEvents.btnSpecialStatistics_Click("109"); //沪深上市109；未知 107         
                                break;
                            case MenuEnum.IndustrySpecialStatistics:
                                CommandBarsEvents.btnSpecialStatistics_Click("117");//行业资金流117                                   
                                break;
                            case MenuEnum.MacroSpecialStatistics:
                                // This is the only statistics case whose string holds two codes
                                // separated by a colon. It is passed as a single argument.
                                CommandBarsEvents.btnSpecialStatistics_Click("120:119");
                                break;
                            case MenuEnum.CommoditySpecialStatistics:
                                CommandBarsEvents.btnSpecialStatistics_Click("113");
                                break;

                        }
                            #endregion

                    }
                    else
                    {
                        // Remembers the clicked button so it can run after login completes. It
                        // also covers a click that finds the user logged in but has no stored
                        // button yet. In that case the next click, not this one, runs the feature.
                        currentCtrl = Ctrl;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. CancelDefault is never changed, so Excel's
                // default handling of the click is left as it is.
                LogHelper.Error(ex);
            }
        }


        #region 菜单按钮后登陆
        /// <summary>
        /// For a button other than Login, the result is whether UserState equals AlreadyLogined
        /// once LoginOn has had its chance to run. For the Login button while logged in, the result
        /// is whatever LoginOut returns.
        /// </summary>
        public static bool IsLoginOn( MenuEnum btnType)
        {
            // For the Login button, clicking while logged in logs out and returns the logout
            // result. Clicking while not logged in starts login, then falls through to the shared
            // state check below.
            if (btnType == MenuEnum.Login)
            {
                if (UserManager.UserState != LoginStatues.AlreadyLogined)
                {
                    // When the Login button is clicked while logged out, LoginOn runs here. If the
                    // state is still not logged in after it returns, LoginOn runs once more in the
                    // shared check below.
                    UserManager.LoginOn();
                }
                else
                {
                    return UserManager.LoginOut();
                }
            }

            // Login is attempted at most once per click. The result reflects the state right after
            // LoginOn returns, so a login that finishes later reports false here.
            if (UserManager.UserState != LoginStatues.AlreadyLogined)
            {
                UserManager.LoginOn();
                // The state is read only after LoginOn returns, so a synchronous login gives true
                // and a login that is still pending gives false.
                return UserManager.UserState == LoginStatues.AlreadyLogined;
            }
            else
            {
                return UserManager.UserState == LoginStatues.AlreadyLogined;
            }
        }
        #endregion
        /// <summary>
        /// This overload checks IsLogined instead of UserState. It returns true without rechecking
        /// UserState once IsLogined is set.
        /// </summary>
        public static bool IsLoginOn()
        {
            // IsLogined and UserState are separate members of UserManager. This overload trusts
            // IsLogined and does not recheck the state.
            if (!UserManager.IsLogined)
            {
                UserManager.LoginOn();
                return UserManager.UserState == LoginStatues.AlreadyLogined;
            }
            return true;
        }
        #endregion
        // 清理缓存数据
        private static void ClearAddInCache()
        {
            // 更新登陆按钮状态
            CommandBarsEvents.UpdateLoginButionStatus(false);
            // Runs on logoff. It first marks the login button as logged out, then closes the form,
            // then hides the task panes.
            LeftFormBase.CloseForm();


            // 关闭插件面板
            if (Connect.CTPCollection.Count > 0)
            {
                // Only visible panes are toggled, so each visible task pane ends up hidden. Hidden
                // panes are left as they are.
                foreach (var item in Connect.CTPCollection)
                {
                    if (item.Value.Visible)
                        item.Value.Visible = !item.Value.Visible;
                }
            }
        }

        /// <summary>
        /// 登陆成功回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void UserManager_UserLoggedIn(object sender, EventArgs e)
        {
            // Login may be raised off Excel's thread, so every UI update here is posted back to
            // Excel instead of run directly.
            ExcelGlobal.PostActionBackToExcel(() =>
            {
                // The login button is updated to the logged-in state first. The replays below are
                // posted after it.
                CommandBarsEvents.UpdateLoginButionStatus(true);
            });
            // 循环调用直接执行，解决单个报错单击后已登录按钮无反应问题
            if (currentCtrl != null)
            {
                // A stored Login button is skipped, because the login it asked for has just
                // happened.
                if (!IsLoginMenu(currentCtrl))
                {
                    // The value of cancleDefault is only a required ref argument. Nothing reads it
                    // after the call.
                    bool cancleDefault = false;
                    // The lambda reads the static currentCtrl when it runs, not when it is posted,
                    // so it sees whatever value the field holds at that moment.
                    ExcelGlobal.PostActionBackToExcel(() =>
                    {
                        // A fresh designer instance is enough here because command_Click uses only
                        // the passed control and static state. currentCtrl is cleared only after
                        // the replay, so the replay sees it as non-null and runs the feature
                        // instead of storing it again.
                        new CommandBarsDesigner().command_Click(currentCtrl, ref cancleDefault);
                        currentCtrl = null;
                    });
                }
            }
            if (Connect.currentRibbonCtrl != null)
            {
                // A pending ribbon click, other than the login button, is replayed the same way as
                // a pending menu click. Otherwise the feature the user asked for before logging in
                // would be lost.
                if (Connect.currentRibbonCtrl.Id != "btnLogin")
                {
                    ExcelGlobal.PostActionBackToExcel(() =>
                    {
                        // Connect.currentRibbonCtrl is also read when the lambda runs. It is
                        // cleared only after the ribbon action has been replayed.
                        new Connect().ribbon_OnAction(Connect.currentRibbonCtrl);
                        Connect.currentRibbonCtrl = null;
                    });
                }
            }
            // Office settings are initialized on every successful login, after any pending replays
            // have been posted.
            ExcelGlobal.PostActionBackToExcel(() =>
            {
                OfficeSettingsInitializer.InitializeOfficeSettings();
            });
        }
        /// <summary>
        /// 判断是菜单登陆按钮
        /// </summary>
        /// <param name="btn"></param>
        /// <returns></returns>
        static bool IsLoginMenu(CommandBarButton btn)
        {
            // The menu name is read from currentCtrl's tag, but the '|' position comes from btn's
            // tag. The result is right only when both tags put '|' at the same index. The only
            // caller passes currentCtrl as btn.
            MenuEnum menuType = (MenuEnum)System.Enum.Parse(typeof(MenuEnum), currentCtrl.Tag.Substring(0, btn.Tag.IndexOf('|')));
            // Returns true only when the parsed MenuEnum is Login. Anything that does not parse
            // throws, and the caller does not catch it.
            return menuType == MenuEnum.Login;
        }
        /// <summary>
        /// 用户退出登录
        /// 释放资源
        /// </summary>
        private static void UserManager_UserLoggedOff(object sender, EventArgs e)
        {
            // currentCtrl is cleared after logoff so that a button clicked before logoff is not
            // replayed by the next login.
            ClearAddInCache();
            currentCtrl = null;
        }
         
        #endregion

        #region 属性


        #endregion
    }
}
