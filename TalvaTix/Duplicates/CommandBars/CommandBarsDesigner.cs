/*
 * Builds and removes the add-in's Excel menu and its "Choice" toolbar, and sends their clicks to
 * CommandBarsEvents handlers. AddCommandBars replaces any earlier tagged popup on the active menu
 * bar and fills it group by group. AddToolBars finds or creates the Choice command bar and fills
 * it the same way, and RemoveCommandBars deletes both. A click is decoded from the button's Tag
 * into a MenuEnum: About and Help run at once, and other items first pass a login check. A click
 * that is not run is kept in the static currentCtrl; the static UserLoggedIn handler replays it
 * after login, and UserLoggedOff discards it and hides open panes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Reflection.Emit;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Core;
using GalraNix.Entity;
using GalraNix.Helper;
using GalraNix.Globals;
using GalraNix.Manager;
using RenreLin.Utils;
using RenreLin.UI.Forms;
using RenreLin;
using RenreLin.Initialize;
using RenreLin.InformationTransition;

namespace TalvaTix.CommandBars
{
    /// <summary>
    /// 菜单和工具栏构造器
    /// </summary>
    public partial class CommandBarsDesigner
    {
        //参数缺省值
        object missing = Type.Missing;

        //Menu标记
        string menuTag = "PelrivexCommandBar";

        #region MaiaControls
        /// <summary>
        /// EMmenu
        /// </summary>
        private CommandBarPopup emCommandBar;

        #region command menu
        /// <summary>
        /// References to buttons created under the emCommandBar popup. The group methods called
        /// from AddCommandBars assign them, and a second AddCommandBars call overwrites them with
        /// the new controls.
        /// </summary>
        private CommandBarButton btnSettingCommand;
        private CommandBarButton btnLoginCommand;
        private CommandBarButton btnAboutCommand;
        private CommandBarButton btnHelpCommand;

        //推送助手
        private CommandBarButton btnOpenLeftFunctionWizardCommand;

        //选择向导
        private CommandBarButton btnOpenCenterFunctionWizardCommand;

        //历史行情向导
        private CommandBarButton btnHistoryQuoteWizardCommand;

        //实时行情向导
        private CommandBarButton btnRealtimeQuoteWizardCommand;
        private CommandBarButton btnMacroChinaCommandCommand;
        private CommandBarButton btnMacroIndustryCommand;
        private CommandBarButton btnMacroGlobalCommand;
        private CommandBarButton btnMacroFutureNewCommand;
        private CommandBarButton btnMacroWorldBankCommand;
        private CommandBarButton btnFinancialCompareCommand;
        private CommandBarButton btnFinanceReportCommand;
        private CommandBarButton btnStockDataViewCommand;
        private CommandBarButton btnFundDataViewCommand;
        private CommandBarButton btnBondDataViewCommand;
        private CommandBarButton btnMacroDataCommand;
        private CommandBarButton btnIndustryDataCommand;
        private CommandBarButton btnStockBaseMarketCommand;
        private CommandBarButton btnStockLevelOneMarketCommand;
        private CommandBarButton btnStockLevelTwoMarketCommand;
        private CommandBarButton btnStockCompanyResearchCommand;
        private CommandBarButton btnStockCompanyFinancialCommand;
        private CommandBarButton btnStockMergeEventsCommand;
        private CommandBarButton btnStockProfitForecastCommand;
        private CommandBarButton btnStockOgnResearchCommand;
        private CommandBarButton btnFundMainCommand;
        private CommandBarButton btnFundProfitCommand;
        private CommandBarButton btnFundAssertConfigCommand;
        private CommandBarButton btnFundCompanyCommand;
        private CommandBarButton btnFundOgnResearchCommand;
        private CommandBarButton btnBondBaseMarketCommand;
        private CommandBarButton btnBondLevelOneMarketCommand;
        private CommandBarButton btnBondLevelTwoMarketCommand;
        private CommandBarButton btnCreditBondCommand;
        private CommandBarButton btnSBondResearchCommand;
        private CommandBarButton btnBondMarketOperationCommand;
        private CommandBarButton btnBondOgnResearchCommand;
        private CommandBarButton btnModifyParamCommand;
        private CommandBarButton btnValueBateCommand;
        private CommandBarButton btnValueVaccCommand;
        private CommandBarButton btnValueDDMCommand;
        private CommandBarButton btnIndexAnalysisCommand;
        private CommandBarButton btnEDBMacroCommand;
        private CommandBarButton btnAppliedModelCommand;
        private CommandBarButton btnSaveCurrentWorkbookCommand;
        private CommandBarButton btnSaveCurrentWorksheetCommand;
        private CommandBarButton btnSaveAssignedWorksheetCommand;
        private CommandBarButton btnRefreshCurrentCellCommand;
        private CommandBarButton btnRefreshCurrentSheetCommand;
        private CommandBarButton btnRefreshCurrentFileCommand;
        private CommandBarButton btnAutoAdjustWidthCommand;
        private CommandBarButton btnInsertCodeCommand;
        private CommandBarButton btnInsertDateCommand;
        private CommandBarButton btnReportSelf;
        private CommandBarButton btnFunctionManualCommand;
        private CommandBarButton btnRefreshSelectedRangeCommand;
        private CommandBarButton btnQuoteDiagramCommand;
        private CommandBarButton btnEvaluatorCommand;
        private CommandBarButton btnEDBTemplateCommand;
        private CommandBarButton btnEstimateandRankCommand;
        private CommandBarButton btnPE_PB_BandsCommand;
        private CommandBarButton btnCPIVSPPICommand;
        private CommandBarButton btnSpecialStatisticsCommand;
        private CommandBarButton btnStockSpecialStatisticsCommand;
        private CommandBarButton btnFundSpecialStatisticsCommand;
        private CommandBarButton btnBondSpecialStatisticsCommand;
        private CommandBarButton btnIndustrySpecialStatisticsCommand;
        private CommandBarButton btnMacroSpecialStatisticsCommand;
        private CommandBarButton btnCommoditySpecialStatisticsCommand;
        private CommandBarButton btnFinacialBoxCommand;
        #endregion

        #region  tool menu
        /// <summary>
        /// The "Choice" command bar found or created by AddToolBars and deleted by
        /// RemoveCommandBars. The _tool fields below hold the buttons placed on it, mostly with the
        /// same MenuEnum value and image position as their menu counterparts.
        /// </summary>
        private CommandBar emToolBar;
        private CommandBarButton btn_Tool_SavePic;
        private CommandBarButton btnSettingCommand_tool;
        private CommandBarButton btnLoginCommand_tool;
        private CommandBarButton btnOpenLeftFunctionWizardCommand_tool;
        private CommandBarButton btnOpenCenterFunctionWizardCommand_tool;
        private CommandBarButton btnHistoryQuoteWizardCommand_tool;
        private CommandBarButton btnRealtimeQuoteWizardCommand_tool;
        private CommandBarButton btnMacroChinaCommandCommand_tool;
        private CommandBarButton btnMacroIndustryCommand_tool;
        private CommandBarButton btnMacroGlobalCommand_tool;
        private CommandBarButton btnMacroFutureNewCommand_tool;
        private CommandBarButton btnMacroWorldBankCommand_tool;
        private CommandBarButton btnFinanceReportCommand_tool;
        private CommandBarButton btnAppliedModelCommand_tool;
        private CommandBarButton btnRefreshCurrentCellCommand_tool;
        private CommandBarButton btnRefreshCurrentSheetCommand_tool;
        private CommandBarButton btnRefreshCurrentFileCommand_tool;
        private CommandBarButton btnAutoAdjustWidthCommand_tool;
        private CommandBarButton btnSaveCurrentWorkbookCommand_tool;
        private CommandBarButton btnSaveCurrentWorksheetCommand_tool;
        private CommandBarButton btnSaveAssignedWorksheetCommand_tool;
        private CommandBarButton btnInsertCodeCommand_tool;
        private CommandBarButton btnInsertDateCommand_tool;
        private CommandBarButton btnFunctionManualCommand_tool;
        private CommandBarButton btnRefreshSelectedRangeCommand_tool;
        private CommandBarButton btnQuoteDiagramCommand_tool;
        private CommandBarButton btnEvaluatorCommand_tool;
        private CommandBarButton btnEstimateandRankCommand_tool;
        private CommandBarButton btnPE_PB_BandsCommand_tool;
        private CommandBarButton btnReportSelf_tool;
        private CommandBarButton btnCPIVSPPICommand_tool;
        private CommandBarButton btnEDBTemplateCommand_tool;
        private CommandBarButton btnFinancialBox_tool;

        /// <summary>
        /// Buttons inside the toolbar's special statistics popup. They use the same six MenuEnum
        /// values and image positions as the menu versions in DataExportGroup.
        /// </summary>
        private CommandBarButton btnSpecialStatisticsCommand_tool;
        private CommandBarButton btnStockSpecialStatistics_tool;
        private CommandBarButton btnFundSpecialStatistics_tool;
        private CommandBarButton btnBondSpecialStatistics_tool;
        private CommandBarButton btnIndustrySpecialStatistics_tool;
        private CommandBarButton btnMacroSpecialStatistics_tool;
        private CommandBarButton btnCommoditySpecialStatistics_tool;
        #endregion

        #endregion
        /// <summary>
        /// 图表按钮面板ID
        /// </summary>
        public static readonly string Excel_Menu_PictureNameSpace = "EM_Office_ExcelMenuIconNameSpace";

        /// <summary>
        /// 图表按钮文件名
        /// </summary>
        public static readonly string Excel_Menu_PictureName = "EM_Office_ExcelMenuIconFileName";

        /// <summary>
        /// 图表按钮MASK文件名
        /// </summary>
        public static readonly string Excel_Menu_PictureName_Mask = "EM_Office_ExcelMenuIconFileName_Mask";

        /// <summary>
        /// Runs once per AppDomain, before the first instance is created or a static member is
        /// used. From then on, login and logoff events reach the static handlers below, even if no
        /// designer instance exists.
        /// </summary>
        static CommandBarsDesigner()
        {
            // The handlers are static methods, so these subscriptions hold no reference to any
            // CommandBarsDesigner instance.
            UserManager.UserLoggedIn += new EventHandler<EventArgs>(UserManager_UserLoggedIn);
            UserManager.UserLoggedOff += new EventHandler<EventArgs>(UserManager_UserLoggedOff);
        }
        /// <summary>
        /// Rebuilds the "Choice" popup on Excel's active menu bar. Any popup carrying menuTag is
        /// deleted first, so calling this again does not stack duplicate menus. The group methods
        /// then run in the order below, and that order sets the top-to-bottom order of items in the
        /// popup.
        /// </summary>
        public void AddCommandBars()
        {
            #region 构造主菜单

            #region parameters

            // Taken once and used both for the Controls.Count insertion index and as the
            // collection the new popup is added to.
            var emMenu = ExcelGlobals.Application.CommandBars.ActiveMenuBar;
            // Controls is 1-based and Add inserts before the control at the given index. With 10
            // top-level menus, index 10 places the new popup just ahead of the last existing menu.
            int menuCount = emMenu.Controls.Count;  //在原有的菜单中增加菜单

            // RemoveCommandBars also uses this caption to look the popup up by name on "Worksheet
            // Menu Bar" when the field is null.
            string emCaption = "Choice";
            #endregion
            #region CommandBar 构造主菜单
            // FindControl searches the active menu bar recursively for a visible popup whose Tag
            // equals menuTag. Any exception is swallowed, and emCommandBar then keeps whatever it
            // held before, possibly a popup from an earlier call.
            try
            {
                emCommandBar = ((CommandBarPopup)(ExcelGlobals.Application.CommandBars.ActiveMenuBar.FindControl(MsoControlType.msoControlPopup, missing, menuTag, true, true)));
            }
            catch
            {

            }

            // 清除主菜单
            if (emCommandBar != null)
                emCommandBar.Delete(missing);

            //增加主菜单到Excel操作区 再加上标记
            emCommandBar = (CommandBarPopup)emMenu.Controls.Add(MsoControlType.msoControlPopup, missing, missing, menuCount, true);
            // The tag is what the FindControl call above matches on, so setting it lets the next
            // AddCommandBars find and delete this popup.
            emCommandBar.Tag = menuTag;
            emCommandBar.Caption = emCaption;
            // BeginGroup draws a separator line in front of the popup on the menu bar.
            emCommandBar.BeginGroup = true;
            #endregion

            #endregion

            //登录
            LoginGroup();
            // 数据导出
            DataExportGroup();
            //金融工具箱
            FinacialToolBoxGroup();
            // 金融函数
            FinacialFuncGroup();
            //宏观数据
            EconomicDBGroup();
            //应用模型
            ApplyModelDBGroup();
            //插入数据并刷新
            InsertDataAndRefreshGroup();
            //函数详解
            FunctionDetailGroup();
            //关于
            AboutGroup();
        }
        /// <summary>
        /// Reuses an existing "Choice" command bar if Excel has one; otherwise creates a temporary
        /// one at the top. The bar is then filled and made visible. Visible is set only after the
        /// controls are added.
        /// </summary>
        public void AddToolBars()
        {
            #region 工具栏

            //更新或创建"工具栏"
            try
            {
                // The CommandBars indexer throws when no bar has this name. The catch leaves
                // emToolBar unchanged, so a bar remembered from a previous call is still used.
                emToolBar = ExcelGlobals.Application.CommandBars["Choice"];
            }
            catch
            { }

            if (emToolBar == null)
            {
                // Arguments are name, top docking, not a menu bar, and Temporary = true. Office
                // deletes a temporary bar when Excel closes, so it is rebuilt on each start.
                emToolBar = ExcelGlobals.Application.CommandBars.Add("Choice", MsoBarPosition.msoBarTop, false, true);
            }

            // 于工具栏上添加按钮和菜单
            AddControlsToToolBar();
            // 打开工具栏
            emToolBar.Visible = true;
            #endregion
        }
        /// <summary>
        /// 卸载命令按钮
        /// </summary>
        public void RemoveCommandBars()
        {
            // When this instance never built the popup, it falls back to a lookup by caption on
            // the classic worksheet menu bar. A failed lookup is swallowed and nothing is deleted.
            if (emCommandBar == null)
            {
                try
                {
                    emCommandBar = ExcelGlobals.Application.CommandBars["Worksheet Menu Bar"].Controls["Choice"] as CommandBarPopup;
                }
                catch { }
            }
            // Delete removes the popup and every control added beneath it by the group methods.
            if (emCommandBar != null)
                emCommandBar.Delete(missing);
            // The toolbar gets the same treatment: use the field if set, otherwise look the bar up
            // by name, and delete it only if found.
            if (emToolBar == null)
            {
                try
                {
                    emToolBar = ExcelGlobals.Application.CommandBars["Choice"];
                }
                catch
                { }
            }
            if (emToolBar != null)
                emToolBar.Delete();
        }

        #region command menu group
        /// <summary>
        /// 登录
        /// </summary>
        private void LoginGroup()
        {
            // The login entry is the first item of the popup. Its image region is 32x32 at (128,
            // 0), while most other entries use 16x16 regions.
            this.btnLoginCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.Login, new Point(128, 0)
                , new Size(32, 32));
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        private void DataExportGroup()
        {
            // A submenu whose caption comes from Menus.menus for FunctionWizard. If a popup with
            // that caption already exists in the collection, AddPopupButton returns it instead of
            // adding another.
            var popupGroup = AddPopupButton(emCommandBar.Controls, MenuEnum.FunctionWizard);
            popupGroup.BeginGroup = true;
            // The two wizard buttons go inside the popup's own Controls, so they appear as a
            // cascading submenu rather than on the main popup.
            btnOpenLeftFunctionWizardCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.OpenLeftFunctionWizard
      , new Point(0, 32), new Size(16, 16));
            btnOpenCenterFunctionWizardCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.OpenCenterFunctionWizard
      , new Point(16, 32), new Size(16, 16));

            // From here the buttons are added to emCommandBar.Controls directly, so they sit on
            // the main popup after the FunctionWizard submenu, not inside it.
            btnHistoryQuoteWizardCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.HistoryQuoteWizard
              , new Point(32, 32), new Size(16, 16));

            btnRealtimeQuoteWizardCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.RealtimeQuoteWizard
        , new Point(48, 32), new Size(16, 16));

            btnQuoteDiagramCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.QuoteDiagram
       , new Point(80, 32), new Size(16, 16));


            // This item uses a 32x32 image region at (320, 0), unlike the 16x16 regions of its
            // neighbours.
            btnPE_PB_BandsCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.PE_PB_Bands
       , new Point(320, 0), new Size(32, 32));

            //自助报表
            btnReportSelf = this.AddCommandButton(emCommandBar.Controls, MenuEnum.ReportSelf, new Point(112, 32)
                , new Size(16, 16));

            //专项统计
           var  popSpecialGroup = AddPopupButton(emCommandBar.Controls, MenuEnum.SpecialStatistics);
           // Separator before the special statistics submenu, which follows the report item.
           popSpecialGroup.BeginGroup = true;
            // The six category buttons use 16x16 image regions stepping right by 16 along y = 48,
            // from x = 64 up to x = 144. Each click passes its own fixed identifier string to
            // btnSpecialStatistics_Click in command_Click.
            btnStockSpecialStatisticsCommand = this.AddCommandButton(popSpecialGroup.Controls,MenuEnum.StockSpecialStatistics 
                , new Point(64, 48), new Size(16, 16));
            btnFundSpecialStatisticsCommand = this.AddCommandButton(popSpecialGroup.Controls, MenuEnum.FundSpecialStatistics
                , new Point(80, 48), new Size(16, 16));
            btnBondSpecialStatisticsCommand = this.AddCommandButton(popSpecialGroup.Controls, MenuEnum.BondSpecialStatistics
                , new Point(96, 48), new Size(16, 16));
            btnIndustrySpecialStatisticsCommand = this.AddCommandButton(popSpecialGroup.Controls, MenuEnum.IndustrySpecialStatistics
                , new Point(112, 48), new Size(16, 16));
            btnMacroSpecialStatisticsCommand = this.AddCommandButton(popSpecialGroup.Controls, MenuEnum.MacroSpecialStatistics
                , new Point(128, 48), new Size(16, 16));
            btnCommoditySpecialStatisticsCommand = this.AddCommandButton(popSpecialGroup.Controls, MenuEnum.CommoditySpecialStatistics
                , new Point(144, 48), new Size(16, 16));

            //财务报表
            btnFinanceReportCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.FinanceReport
     , new Point(96, 32), new Size(16, 16));
        }

        /// <summary>
        /// 金融工具箱
        /// </summary>
        private void FinacialToolBoxGroup()
        {
            // A single entry whose MenuEnum is FinFunctionWizard. Its click calls
            // btnFinFunctionWizard_Click with a fixed caption string.
            btnFinacialBoxCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.FinFunctionWizard
  , new Point(64, 0), new Size(32, 32));
        }

        /// <summary>
        /// 金融函数区
        /// </summary>
        private void FinacialFuncGroup()
        {
        }

        /// <summary>
        /// 经济数据库
        /// </summary>
        private void EconomicDBGroup()
        {
            // The economic database submenu starts a new group. Its five children open the macro
            // data handlers dispatched in command_Click.
            var popupGroup = AddPopupButton(emCommandBar.Controls, MenuEnum.EconomicDatabase);
            popupGroup.BeginGroup = true;
            this.btnMacroChinaCommandCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.MacroChina
            , new Point(336, 32), new Size(16, 16));

            this.btnMacroIndustryCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.MacroIndustry
           , new Point(384, 32), new Size(16, 16));

            this.btnMacroGlobalCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.MacroGlobal
             , new Point(720, 32), new Size(16, 16));
            this.btnMacroFutureNewCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.MacroFutureNew
         , new Point(208, 48), new Size(16, 16));

            this.btnMacroWorldBankCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.MacroWorldBank
        , new Point(224, 48), new Size(16, 16));

        }

        /// <summary>
        /// 应用模型数据库
        /// </summary>
        private void ApplyModelDBGroup()
        {
            // The applied-model submenu. Its children dispatch either to btnEvaluator_Click or to
            // btnExcelTemplate_Click with a fixed workbook file name.
            var popupGroup = AddPopupButton(emCommandBar.Controls, MenuEnum.AppliedModel);
            popupGroup.BeginGroup = true;
            #region 升级项

            //估值计算器
            this.btnEvaluatorCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.Evaluator
                    , new Point(416, 0), new Size(32, 32));

            // Stored in btnEDBTemplateCommand but created with MenuEnum.EDBMacro. That value's
            // case in command_Click opens a template workbook by file name.
            this.btnEDBTemplateCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.EDBMacro,
                    new Point(446, 0), new Size(32, 32));

            //评级预测
            this.btnEstimateandRankCommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.EstimateandRank
                    , new Point(496, 32), new Size(16, 16));

            this.btnCPIVSPPICommand = this.AddCommandButton(popupGroup.Controls, MenuEnum.CPIVSPPI
                    , new Point(192, 48), new Size(16, 16));

            #endregion
        }

        /// <summary>
        /// 插入数据并刷新
        /// </summary>
        private void InsertDataAndRefreshGroup()
        {
            // The insert-code button starts a new group via BeginGroup, set right after creation.
            this.btnInsertCodeCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.InsertCode
                    , new Point(624, 32), new Size(16, 16));
            this.btnInsertCodeCommand.BeginGroup = true;
            this.btnInsertDateCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.InsertDate
                    , new Point(640, 32), new Size(16, 16));

            //快照
            var popupGroupBackup = AddPopupButton(emCommandBar.Controls, MenuEnum.SaveSnap);
            // The three snapshot buttons sit inside the SaveSnap submenu. That submenu, unlike the
            // others here, is added without BeginGroup, so no separator comes before it.
            this.btnSaveCurrentWorkbookCommand = this.AddCommandButton(popupGroupBackup.Controls, MenuEnum.SaveCurrentWorkbook
                    , new Point(528, 32), new Size(16, 16));
            this.btnSaveCurrentWorksheetCommand = this.AddCommandButton(popupGroupBackup.Controls, MenuEnum.SaveCurrentWorksheet
                    , new Point(752, 32), new Size(16, 16));
            this.btnSaveAssignedWorksheetCommand = this.AddCommandButton(popupGroupBackup.Controls, MenuEnum.SaveAssignedWorksheet
                    , new Point(768, 32), new Size(16, 16));

            // The refresh submenu holds several scopes. Each dispatches to btnRefresh_Click with a
            // different name string, except that the click handler sends AutoAdjustWidth through
            // the same method too.
            var popupGroupRefresh = AddPopupButton(emCommandBar.Controls, MenuEnum.Refresh);
            this.btnRefreshCurrentCellCommand = this.AddCommandButton(popupGroupRefresh.Controls, MenuEnum.RefreshCurrentCell
                    , new Point(784, 32), new Size(16, 16));
            this.btnRefreshSelectedRangeCommand = this.AddCommandButton(popupGroupRefresh.Controls, MenuEnum.RefreshSelectedRange
                    , new Point(768, 32), new Size(16, 16));
            this.btnRefreshCurrentSheetCommand = this.AddCommandButton(popupGroupRefresh.Controls, MenuEnum.RefreshCurrentSheet
                    , new Point(800, 32), new Size(16, 16));
            this.btnAutoAdjustWidthCommand = this.AddCommandButton(popupGroupRefresh.Controls, MenuEnum.AutoAdjustWidth
                    , new Point(240, 48), new Size(16, 16));

            //设置
            this.btnSettingCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.Setting
                    , new Point(224, 32), new Size(16, 16));
        }

        /// <summary>
        /// 函数详解
        /// </summary>
        private void FunctionDetailGroup()
        {
            // Created with MenuEnum.Help, so command_Click handles it in the early return that
            // skips the login check.
            this.btnFunctionManualCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.Help
                    , new Point(240, 32), new Size(16, 16));
            this.btnFunctionManualCommand.BeginGroup = true;
        }

        /// <summary>
        /// 关于分组
        /// </summary>
        private void AboutGroup()
        {
            // The About item is the last entry added to the popup and gets its own separator.
            btnAboutCommand = this.AddCommandButton(emCommandBar.Controls, MenuEnum.About
        , new Point(256, 32), new Size(16, 16));
            btnAboutCommand.BeginGroup = true;
        }
        #endregion

        #region  tool bar 

        /// <summary>
        /// 向工具栏上增加按钮 工具栏上的按钮名字和菜单一致
        /// </summary>
        private void AddControlsToToolBar()
        {
            //登录
            this.btnLoginCommand_tool = this.AddCommandButtonReuse(emToolBar.Controls, MenuEnum.Login, new Point(128, 0)
              , new Size(32, 32));
            //公式向导
            tool_FormulaGuidGroup();

            // 数据导出
            tool_DataExportGroup();

            //自助报表
            this.btnReportSelf_tool = this.AddCommandButtonReuse(emToolBar.Controls, MenuEnum.ReportSelf, new Point(112, 32)
          , new Size(16, 16));

            //专题图表
            tool_SubjectGuidGroup();

            //财务报表
            this.btnFinanceReportCommand_tool = this.AddCommandButtonReuse(emToolBar.Controls, MenuEnum.FinanceReport
            , new Point(96, 32), new Size(16, 16));

            //金融工具箱
            this.btnFinancialBox_tool = this.AddCommandButtonReuse(emToolBar.Controls, MenuEnum.FinFunctionWizard
           , new Point(64, 0), new Size(32, 32));

            //专项统计
            var   popSpecialGroup = AddPopupButton(emToolBar.Controls, MenuEnum.SpecialStatistics);
            // As in DataExportGroup, but the six statistics buttons are created with
            // AddCommandButtonReuse and parented to the toolbar's popup.
            popSpecialGroup.BeginGroup = true;
            btnStockSpecialStatistics_tool = this.AddCommandButtonReuse(popSpecialGroup.Controls, MenuEnum.StockSpecialStatistics
                , new Point(64, 48), new Size(16, 16));
            btnFundSpecialStatistics_tool = this.AddCommandButtonReuse(popSpecialGroup.Controls, MenuEnum.FundSpecialStatistics
                , new Point(80, 48), new Size(16, 16));
            btnBondSpecialStatistics_tool = this.AddCommandButtonReuse(popSpecialGroup.Controls, MenuEnum.BondSpecialStatistics
                , new Point(96, 48), new Size(16, 16));
            btnIndustrySpecialStatistics_tool = this.AddCommandButtonReuse(popSpecialGroup.Controls, MenuEnum.IndustrySpecialStatistics
                , new Point(112, 48), new Size(16, 16));
            btnMacroSpecialStatistics_tool = this.AddCommandButtonReuse(popSpecialGroup.Controls, MenuEnum.MacroSpecialStatistics
                , new Point(128, 48), new Size(16, 16));
            btnCommoditySpecialStatistics_tool = this.AddCommandButtonReuse(popSpecialGroup.Controls, MenuEnum.CommoditySpecialStatistics
                , new Point(144, 48), new Size(16, 16));

            //经济数据库
            tool_EconomicDatabase();

            //应用模型
            var popupGroup = AddPopupButton(emToolBar.Controls, MenuEnum.AppliedModel);
            // The toolbar's applied-model submenu holds the same four entries as
            // ApplyModelDBGroup, at the same image positions.
            popupGroup.BeginGroup = true;
            #region 升级项
            //估值计算器
            this.btnEvaluatorCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.Evaluator
                    , new Point(416, 0), new Size(32, 32));
            // Stored in btnEDBTemplateCommand_tool but created with MenuEnum.EDBMacro, matching
            // the menu version.
            this.btnEDBTemplateCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.EDBMacro,
                    new Point(446, 0), new Size(32, 32));
            //评级预测
            this.btnEstimateandRankCommand_tool = this.AddCommandButton(popupGroup.Controls, MenuEnum.EstimateandRank
                    , new Point(496, 32), new Size(16, 16));

            // This entry and the one before it are created with AddCommandButton, while the rest
            // of the toolbar uses AddCommandButtonReuse.
            this.btnCPIVSPPICommand_tool = this.AddCommandButton(popupGroup.Controls, MenuEnum.CPIVSPPI
                    , new Point(192, 48), new Size(16, 16));
            #endregion


            //插入数据并刷新
            this.tool_RecalculateGroup();

            //快照
            this.tool_ReSaveGroup();

            //设置并其他功能
            this.tool_OtherFuntionalities();


            //函数详解
            this.btnFunctionManualCommand_tool = this.AddCommandButtonReuse(emToolBar.Controls, MenuEnum.Help
                    , new Point(240, 32), new Size(16, 16));
            // The help button is the last control added to the toolbar, and a separator is set in
            // front of it.
            this.btnFunctionManualCommand_tool.BeginGroup = true;
        }

        /// <summary>
        /// 公式向导
        /// </summary>
        private void tool_FormulaGuidGroup()
        {
            // The toolbar's formula wizard submenu, with the two wizard buttons at the same image
            // positions as in DataExportGroup.
            var popupGroup = AddPopupButton(emToolBar.Controls, MenuEnum.FunctionWizard);
            popupGroup.BeginGroup = true;
            btnOpenLeftFunctionWizardCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.OpenLeftFunctionWizard
          , new Point(0, 32), new Size(16, 16));
            btnOpenCenterFunctionWizardCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.OpenCenterFunctionWizard
            , new Point(16, 32), new Size(16, 16));
        }

        /// <summary>
        /// 数据导出
        /// </summary>
        private void tool_DataExportGroup()
        {
            // On the toolbar, the history, realtime, PE/PB and quote-diagram entries are collected
            // in a DataExport submenu. On the menu the same entries sit loose on the main popup.
            var popupGroup = AddPopupButton(emToolBar.Controls, MenuEnum.DataExport);
            popupGroup.BeginGroup = true;
            btnHistoryQuoteWizardCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.HistoryQuoteWizard
              , new Point(32, 32), new Size(16, 16));
            btnRealtimeQuoteWizardCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.RealtimeQuoteWizard
          , new Point(48, 32), new Size(16, 16));
            btnPE_PB_BandsCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.PE_PB_Bands
         , new Point(320, 0), new Size(32, 32));
            btnQuoteDiagramCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.QuoteDiagram
          , new Point(80, 32), new Size(16, 16));
        }

        /// <summary>
        /// 专题图表
        /// </summary>
        private void tool_SubjectGuidGroup()
        {
        }

        /// <summary>
        /// 经济数据库
        /// </summary>
        private void tool_EconomicDatabase()
        {
            // Mirrors EconomicDBGroup for the toolbar: same five MenuEnum values and image
            // positions, inside its own submenu.
            var popupGroup = AddPopupButton(emToolBar.Controls, MenuEnum.EconomicDatabase);
            popupGroup.BeginGroup = true;
            this.btnMacroChinaCommandCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.MacroChina
            , new Point(336, 32), new Size(16, 16));

            this.btnMacroIndustryCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.MacroIndustry
           , new Point(384, 32), new Size(16, 16));

            this.btnMacroGlobalCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.MacroGlobal
             , new Point(720, 32), new Size(16, 16));
            this.btnMacroFutureNewCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.MacroFutureNew
         , new Point(208, 48), new Size(16, 16));

            this.btnMacroWorldBankCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.MacroWorldBank
        , new Point(224, 48), new Size(16, 16));
        }

        /// <summary>
        /// 刷新组
        /// </summary>
        private void tool_RecalculateGroup()
        {
            // The toolbar's refresh submenu. Besides the menu's entries it also holds
            // RefreshCurrentFile, whose image region is at (816, 32).
            var popupGroup = AddPopupButton(emToolBar.Controls, MenuEnum.Refresh);
            popupGroup.BeginGroup = true;
            // The image positions match those used in InsertDataAndRefreshGroup, so the menu and
            // toolbar show the same icons.
            this.btnRefreshCurrentCellCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.RefreshCurrentCell
                    , new Point(784, 32), new Size(16, 16));
            this.btnRefreshSelectedRangeCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.RefreshSelectedRange
                    , new Point(768, 32), new Size(16, 16));
            this.btnRefreshCurrentSheetCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.RefreshCurrentSheet
                    , new Point(800, 32), new Size(16, 16));
            this.btnRefreshCurrentFileCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.RefreshCurrentFile
                    , new Point(816, 32), new Size(16, 16));
            this.btnAutoAdjustWidthCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.AutoAdjustWidth
                    , new Point(240, 48), new Size(16, 16));
        }

        /// <summary>
        /// 快照组
        /// </summary>
        private void tool_ReSaveGroup()
        {
            // The toolbar version of the snapshot submenu. Here it gets a separator, which the
            // menu version does not.
            var popupGroup = AddPopupButton(emToolBar.Controls, MenuEnum.SaveSnap);
            popupGroup.BeginGroup = true;
            this.btnSaveCurrentWorkbookCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.SaveCurrentWorkbook
                    , new Point(528, 32), new Size(16, 16));
            this.btnSaveCurrentWorksheetCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.SaveCurrentWorksheet
                    , new Point(752, 32), new Size(16, 16));
            this.btnSaveAssignedWorksheetCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.SaveAssignedWorksheet
                    , new Point(768, 32), new Size(16, 16));
        }

        /// <summary>
        /// 设置并其他功能组
        /// </summary>
        private void tool_OtherFuntionalities()
        {
            // On the toolbar, insert code, insert date and settings are grouped under one
            // OtherFunctionalities submenu instead of sitting loose as on the menu.
            var popupGroup = AddPopupButton(emToolBar.Controls, MenuEnum.OtherFunctionalities);
            popupGroup.BeginGroup = true;
            this.btnInsertCodeCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.InsertCode
                    , new Point(624, 32), new Size(16, 16));
            this.btnInsertDateCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.InsertDate
                    , new Point(640, 32), new Size(16, 16));
            this.btnSettingCommand_tool = this.AddCommandButtonReuse(popupGroup.Controls, MenuEnum.Setting
                    , new Point(224, 32), new Size(16, 16));
        }
        #endregion


        #region Utils
        /// <summary>
        /// 添加带有一级菜单的二级菜单到主菜单
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        private CommandBarPopup AddPopupButton(CommandBarControls controls, string caption)
        {
            // Returns the existing popup with this caption if there is one, otherwise adds a new
            // popup at the end of the collection and captions it. This lets repeated calls with
            // the same caption reuse one submenu.
            CommandBarPopup popupButton = null;
            try
            {
                // The Controls indexer throws when no control has this caption. The cast throws
                // when the control found is not a popup. In both cases the catch leaves
                // popupButton null and a new popup is added.
                popupButton = (CommandBarPopup)controls[caption];
            }
            catch { }
            if (popupButton == null)
            {
                popupButton = (CommandBarPopup)controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                popupButton.Caption = caption;
            }
            return popupButton;
        }

        /// <summary>
        /// Same as the string overload, but the caption is looked up from the MenuEnum value's
        /// name. For example, MenuEnum.Refresh becomes the key "Refresh", and its entry in
        /// Menus.menus is used both to find and to name the popup.
        /// </summary>
        private CommandBarPopup AddPopupButton(CommandBarControls controls, MenuEnum menu)
        {
            var key = menu.ToString();
            string caption = string.Empty;
            // The return value is ignored. If the key is missing, caption takes whatever the
            // lookup assigns on failure, and the search and new popup below use that value.
            Menus.menus.TryGetValue(key, out caption);
            CommandBarPopup popupButton = null;
            try
            {
                popupButton = (CommandBarPopup)controls[caption];
            }
            catch { }
            if (popupButton == null)
            {
                popupButton = (CommandBarPopup)controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                popupButton.Caption = caption;
            }
            return popupButton;
        }

        /// <summary>
        /// 取得菜单上显示的图标
        /// </summary>
        /// <param name="imagePosition">imagePosition</param>
        /// <param name="imageSize">imageSize</param>
        /// <returns></returns>
        public static stdole.IPictureDisp GetMenuIconFromResourceFile(Point imagePosition, Size imageSize)
        {
            // Reads an image region of the given position and size from the file at BtnIconPath.
            // It then converts it to the IPictureDisp form that Office command bar buttons accept
            // for their pictures.
            Image img = AppGlobal.Instance.GetExcelBtnImage(PathHelper.Instance.BtnIconPath, imagePosition, imageSize);
            return ImageConverterHelper.ImageToPictureDisp(img);
        }

        /// <summary>
        /// 取得菜单上显示的图标
        /// </summary>
        /// <param name="imagePosition">imagePosition</param>
        /// <param name="imageSize">imageSize</param>
        /// <returns></returns>
        public static stdole.IPictureDisp GetMenuIconMaskFromResourceFile(Point imagePosition, Size imageSize)
        {
            // The same as GetMenuIconFromResourceFile, but the image comes from BtnMaskIconPath,
            // the file holding the matching mask images.
            Image img = AppGlobal.Instance.GetExcelBtnImage(PathHelper.Instance.BtnMaskIconPath, imagePosition, imageSize);
            return ImageConverterHelper.ImageToPictureDisp(img);
        }

        private static stdole.IPictureDisp GetIconFromResourceFile(string imageFileName, string imageNameSpace, Point imagePosition, Size imageSize)
        {
            // The image is taken from BtnIconPath with the given position and size, the same way
            // GetMenuIconFromResourceFile does it.
            Image img = AppGlobal.Instance.GetExcelBtnImage(PathHelper.Instance.BtnIconPath, imagePosition, imageSize);
            return ImageConverterHelper.ImageToPictureDisp(img);
        }

        /// <summary>
        /// 添加菜单里单个菜单
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="menus"></param>
        /// <returns></returns>
        private CommandBarButton[] AddCommandButtons(CommandBarControls controls, MenuEnum[] menus, Image[] icons)
        {
            // menus and icons are used as parallel arrays. Item i of menus gets icon i, so icons
            // must be at least as long as menus, or indexing throws. The returned array keeps the
            // order of menus.
            List<CommandBarButton> buttons = new List<CommandBarButton>();
            for (int i = 0; i < menus.Length; i++)
            {
                CommandBarButton button = AddCommandButton(controls, menus[i], icons[i]);
                buttons.Add(button);
            }
            return buttons.ToArray();
        }

        /// <summary>
        /// 添加菜单里单个菜单
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="menus"></param>
        /// <returns></returns>
        private CommandBarButton[] AddCommandButtons(CommandBarControls controls, MenuEnum[] menus, Point[] imagePositions, Size[] imageSizes)
        {
            // Parallel-array variant: menus[i] gets the image region at imagePositions[i] with
            // size imageSizes[i]. Both arrays need at least menus.Length entries.
            List<CommandBarButton> buttons = new List<CommandBarButton>();
            for (int i = 0; i < menus.Length; i++)
            {
                CommandBarButton button = AddCommandButton(controls, menus[i], imagePositions[i], imageSizes[i]);
                buttons.Add(button);
            }
            return buttons.ToArray();
        }
        #endregion

        /// <summary>
        /// 菜单点击时事件
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        private void command_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // The Tag holds the MenuEnum name followed by '|'. For example, "Setting|…" parses to
            // MenuEnum.Setting. A tag without '|' makes Substring throw (IndexOf returns -1), and
            // an unknown name makes Enum.Parse throw. Both end in the catch below, which only
            // logs.
            try
            {
                //Ctrl从Tag里分离出来的功能名字
                MenuEnum btnType = (MenuEnum)Enum.Parse(typeof(MenuEnum), Ctrl.Tag.Substring(0, Ctrl.Tag.IndexOf('|')));
                //第一步，关于和帮助默认展现。
                if (btnType == MenuEnum.About)
                {
                    // About and Help return before the login check, so they work without a
                    // logged-in user.
                    CommandBarsEvents.btnAbout_Click();
                    return;
                }
                // Checked before the switch, so the Help case inside the switch is reached only
                // through this early path.
                if (btnType == MenuEnum.Help)
                {
                    CommandBarsEvents.btnHelp_Click();
                    return;
                }

                //第二步，抢占功能之前先登录。
                if (IsLoginOn(btnType) && currentCtrl != null)
                {
                    // IsLoginOn is evaluated first, so it can show the login prompt, or log out
                    // for the Login item, even when currentCtrl is null. The switch runs only when
                    // it returns true and currentCtrl already holds a button. That is the case
                    // when the UserLoggedIn handler replays a stored click.
                    switch (btnType)
                    {
                        // The FunctionWizard value is used for a submenu caption, and this case
                        // performs no action.
                        case MenuEnum.FunctionWizard:
                            {
                                break;
                            }
                        case MenuEnum.OpenLeftFunctionWizard:
                            {
                                CommandBarsEvents.btnOpenLeftFunctionWizard_Click();
                                break;
                            }
                        case MenuEnum.OpenCenterFunctionWizard:
                            {
                                CommandBarsEvents.btnOpenCenterFunction_Click();
                                break;
                            }
                        case MenuEnum.HistoryQuoteWizard:
                            {
                                CommandBarsEvents.btnHistoryQuoteWizard_Click();
                                break;
                            }
                        case MenuEnum.RealtimeQuoteWizard:
                            {
                                CommandBarsEvents.btnRealtimeQuoteStock_Click();
                                break;
                            }
                        case MenuEnum.MacroChina:
                            {
                                CommandBarsEvents.btnMacroChina_Click();
                                break;
                            }
                        case MenuEnum.MacroIndustry:
                            {
                                CommandBarsEvents.btnMacroIndustry_Click();
                                break;
                            }
                        case MenuEnum.MacroGlobal:
                            {
                                CommandBarsEvents.btnMacroGlobal_Click();
                                break;
                            }
                        case MenuEnum.MacroFutureNew:
                            {
                                CommandBarsEvents.btnMacroFuture_Click();
                                break;
                            }
                        case MenuEnum.MacroWorldBank:
                            {
                                CommandBarsEvents.btnMacroWorld_Click();
                                break;
                            }
                        case MenuEnum.FinancialCompare:
                            {
                                CommandBarsEvents.btnFinancialCompare_Click();
                                break;
                            }
                        case MenuEnum.FinanceReport:
                            {
                                CommandBarsEvents.btnFinanceReport_Click();
                                break;
                            }
                        case MenuEnum.StockDataView:
                            {
                                CommandBarsEvents.btnStockDataView_Click();
                                break;
                            }
                        case MenuEnum.FundDataView:
                            {
                                CommandBarsEvents.btnFundDataView_Click();
                                break;
                            }
                        case MenuEnum.BondDataView:
                            {
                                CommandBarsEvents.btnBondDataView_Click();
                                break;
                            }
                        // This handler and the next receive fixed caption strings rather than the
                        // button.
                        case MenuEnum.ReportSelf:
                            {
                                CommandBarsEvents.btnReportSelf_Click("自助报表");
                                break;
                            }
                        case MenuEnum.FinFunctionWizard:
                            {
                                CommandBarsEvents.btnFinFunctionWizard_Click("金融函数");
                                break;
                            }
                        // The valuation and model entries from here on share one handler,
                        // btnExcelTemplate_Click, and differ only in the workbook file name passed
                        // to it.
                        case MenuEnum.ValueBate:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("beta计算器.xls");
                                break;
                            }
                        case MenuEnum.ValueVacc:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("WACC计算器.xls");
                                break;
                            }
                        case MenuEnum.ValueDDM:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("DDM计算器.xls");
                                break;
                            }
                        case MenuEnum.EstimateModel:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("东财财务估值模板.xls");
                                break;
                            }
                        case MenuEnum.EstimateandRank:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("盈利预测与投资评级.xls");
                                break;
                            }
                        case MenuEnum.CPIVSPPI:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("CPI与PPI相关性.xls");
                                break;
                            }
                        case MenuEnum.IndexAnalysis:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("指数分析.xls");
                                break;
                            }
                        case MenuEnum.EDBMacro:
                            {
                                CommandBarsEvents.btnExcelTemplate_Click("宏观EDB图形库.xls");
                                break;
                            }
                        case MenuEnum.AppliedModel:
                            {
                                CommandBarsEvents.btnAppliedModel_Click();
                                break;
                            }
                        // SaveSnap, the snapshot submenu's value, runs the same handler as
                        // SaveCurrentWorkbook.
                        case MenuEnum.SaveSnap:
                            {
                                CommandBarsEvents.btnSaveCurrentWorkbook_Click();
                                break;
                            }
                        case MenuEnum.SaveCurrentWorkbook:
                            {
                                CommandBarsEvents.btnSaveCurrentWorkbook_Click();
                                break;
                            }
                        case MenuEnum.SaveCurrentWorksheet:
                            {
                                CommandBarsEvents.btnSaveCurrentWorksheet_Click();
                                break;
                            }
                        case MenuEnum.SaveAssignedWorksheet:
                            {
                                CommandBarsEvents.btnSaveAssignedWorksheet_Click();
                                break;
                            }
                        // The refresh scopes share btnRefresh_Click and are told apart by the name
                        // string passed in.
                        case MenuEnum.RefreshCurrentCell:
                            {
                                CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentCell");
                                break;
                            }
                        case MenuEnum.RefreshCurrentSheet:
                            {
                                CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentSheet");
                                break;
                            }
                        case MenuEnum.RefreshCurrentFile:
                            {
                                CommandBarsEvents.btnRefresh_Click("btnRefreshCurrentFile");
                                break;
                            }
                        case MenuEnum.RefreshSelectedRange:
                            {
                                CommandBarsEvents.btnRefresh_Click("btnRefreshSelectedRange");
                                break;
                            }
                        case MenuEnum.AutoAdjustWidth:
                            {
                                CommandBarsEvents.btnRefresh_Click("btnAutoAdjustWidth");
                                break;
                            }
                        case MenuEnum.InsertCode:
                            {
                                CommandBarsEvents.btnInsertCode_Click();
                                break;
                            }
                        case MenuEnum.InsertDate:
                            {
                                CommandBarsEvents.btnInsertDate_Click();
                                break;
                            }
                        case MenuEnum.Setting:
                            {
                                CommandBarsEvents.btnSetting_Click();
                                break;
                            }
                        case MenuEnum.Help:
                            {
                                CommandBarsEvents.btnHelp_Click();
                                break;
                            }
                        case MenuEnum.About:
                            {
                                CommandBarsEvents.btnAbout_Click();
                                break;
                            }
                        case MenuEnum.QuoteDiagram:
                            {
                                CommandBarsEvents.btnQuoteDiagram_Click();
                                break;
                            }
                        case MenuEnum.Evaluator:
                            {
                                CommandBarsEvents.btnEvaluator_Click();
                                break;
                            }
                        case MenuEnum.PE_PB_Bands:
                            {
                                CommandBarsEvents.btnPE_Pb_Bands_Click();
                                break;
                            }
                        // Each statistics category passes a fixed identifier string to the same
                        // handler.
                        case MenuEnum.StockSpecialStatistics:
                            {
                                CommandBarsEvents.btnSpecialStatistics_Click("102");
                                break;
                            }
                        case MenuEnum.FundSpecialStatistics:
                            {
                                CommandBarsEvents.btnSpecialStatistics_Click("107");
                                break;
                            }
                        case MenuEnum.BondSpecialStatistics:
                            {
                                CommandBarsEvents.btnSpecialStatistics_Click("109");
                                break;
                            }
                        case MenuEnum.IndustrySpecialStatistics:
                            {
                                CommandBarsEvents.btnSpecialStatistics_Click("117");
                                break;
                            }
                        case MenuEnum.MacroSpecialStatistics:
                            {
                                // This category's identifier string contains two parts joined by
                                // ':'.
                                CommandBarsEvents.btnSpecialStatistics_Click("120:119");
                                break;
                            }
                        case MenuEnum.CommoditySpecialStatistics:
                            {
                                CommandBarsEvents.btnSpecialStatistics_Click("113");
                                break;
                            }
                    }
                }
                else
                {
                    // Reached when the login check fails or no button was stored yet. The click is
                    // only remembered here, so the UserLoggedIn handler can run it after a
                    // successful login.
                    currentCtrl = Ctrl;
                }
            }
            catch (Exception ex)
            {
                // Errors from tag parsing or from any dispatched handler stop here and are only
                // logged. The click has no other effect.
                LogHelper.Error(ex);
            }
        }

        /// <summary>
        /// 保存当前点击的打开
        /// </summary>
        static CommandBarButton currentCtrl = null;
        /// <summary>
        /// 是否登录
        /// </summary>
        /// <param name="btnType"></param>
        /// <returns></returns>
        public static bool IsLoginOn(MenuEnum btnType)
        {
            // For the Login item this toggles the login state. When logged out, it shows the login
            // prompt and returns whether the state became Login. When logged in, it returns the
            // result of LoginOut.
            if (btnType == MenuEnum.Login)
            {
                if (UserManager.UserState != LoginStatues.Login)
                {
                    //（未登录）需要登录提示
                    UserManager.LoginOn();
                    //返回是否登录
                    return UserManager.UserState == LoginStatues.Login;
                }
                else
                {
                    // The result of LoginOut is returned as is, so for the Login item a true
                    // result here means the logout call succeeded, not that the user is logged in.
                    return UserManager.LoginOut();
                }
            }
            else
            {
                // For any other item, a logged-out user gets the login prompt, and the result
                // reflects the state afterwards. A logged-in user gets true, since the state was
                // just checked to be Login.
                if (UserManager.UserState != LoginStatues.Login)
                {
                    //（未登录）需要登录提示
                    UserManager.LoginOn();
                    //返回是否登录
                    return UserManager.UserState == LoginStatues.Login;
                }
                else
                {
                    //已登录,正常返回
                    return UserManager.UserState == LoginStatues.Login;
                }
            }
        }

        /// <summary>
        /// 是否登录
        /// </summary>
        /// <returns></returns>
        public static bool IsLoginOn()
        {
            // Unlike the overload above, this one tests UserManager.IsLogined rather than
            // UserState. It returns true without prompting when that flag is set.
            if (!(UserManager.IsLogined))
            {
                //（未登录）需要登录提示
                UserManager.LoginOn();

                //返回是否登录
                return UserManager.UserState == LoginStatues.Login;
            }
            else
                return true;
        }

        /// <summary>
        /// 清理相关缓存
        /// </summary>
        static void ClearAddInCache()
        {
            //Offie按钮登录状态默认
            CommandBarsEvents.UpdateLoginButionStatus(false);
            //关闭预订功能弹窗
            LeftFormBase.CloseForm();
            //关闭所有窗体
            if (Connect.CTPCollection.Count > 0)
            {
                // Only panes that are visible get Visible set to false. The panes stay in
                // Connect.CTPCollection and are not removed.
                foreach (KeyValuePair<string, Microsoft.Office.Core.CustomTaskPane> r in Connect.CTPCollection)
                {
                    if (r.Value.Visible)
                        r.Value.Visible = false;
                }
            }
        }

        /// <summary>
        /// After login, this handler hands four actions to ExcelGlobal.PostActionBackToExcel in
        /// order: update the login button, replay a stored command bar click, replay a stored
        /// ribbon click, and reapply Office settings.
        /// </summary>
        static void UserManager_UserLoggedIn(object sender, EventArgs e)
        {
            //登录状态更新
            ExcelGlobal.PostActionBackToExcel(() => { CommandBarsEvents.UpdateLoginButionStatus(true); });
            // IsLoginMenu runs now, but the posted lambda reads currentCtrl only when it executes.
            // A stored Login click is not replayed, since replaying it would toggle the state back
            // out.
            if (currentCtrl != null && !IsLoginMenu(currentCtrl))
            {
                //刷新之前点击过一点击的菜单
                bool b = false;
                ExcelGlobal.PostActionBackToExcel(() =>
                {
                    // command_Click is an instance method, so a fresh designer is created to call
                    // it. Because currentCtrl is still set at this point, the login gate in
                    // command_Click lets the switch run. The field is cleared only afterwards, so
                    // the same click is not replayed again.
                    new CommandBarsDesigner().command_Click(currentCtrl, ref b);
                    //清除一次点击事件
                    currentCtrl = null;
                });
            }

            // The same replay applies to the ribbon: a stored ribbon control other than the one
            // with Id "btnLogin" is passed back to ribbon_OnAction and then cleared.
            if (Connect.currentRibbonCtrl != null && Connect.currentRibbonCtrl.Id != "btnLogin")
            {
                //刷新之前点击过一点击的菜单
                ExcelGlobal.PostActionBackToExcel(() =>
                {
                    new Connect().ribbon_OnAction(Connect.currentRibbonCtrl);
                    //清除一次点击事件
                    Connect.currentRibbonCtrl = null;

                });
            }

            // Posted last, so the settings are reapplied after the replayed clicks have been
            // queued.
            ExcelGlobal.PostActionBackToExcel(() =>
            {
                OfficeSettingsInitializer.InitializeOfficeSettings();//设置更新
            });
        }

        /// <summary>
        ///  判断菜单CommandButton 是否为 登录
        /// </summary>
        /// <param name="btn"></param>
        /// <returns></returns>
        private static bool IsLoginMenu(CommandBarButton btn)
        {
            //Ctrl从Tag里分离出来的功能名字
            MenuEnum btnType = (MenuEnum)Enum.Parse(typeof(MenuEnum), currentCtrl.Tag.Substring(0, btn.Tag.IndexOf('|')));
            // The tag is parsed the same way as in command_Click: the text before the first '|'
            // names the MenuEnum value.
            return btnType == MenuEnum.Login;
        }

        /// <summary>
        /// 登出清理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void UserManager_UserLoggedOff(object sender, EventArgs e)
        {
            // Resets the login button, closes the left form and hides visible task panes.
            ClearAddInCache();
            // Dropping the stored click means a click made before logoff is not replayed by the
            // next login.
            currentCtrl = null;
        }
    }
}
