/*
 * Holds the constants, control fields, state fields and Dispose override of a multi-scenario
 * dividend discount control that implements PriroVel.ISecurityCallBack. Dispose releases each
 * designer-created bar, panel, label, editor, grid part and timer in turn, skipping any field that
 * is null. It then empties the four calculation holders through their Clear methods, and calls
 * ReleaseEvents and ReleaseImage. All of that sits in one try block, so a throw at any step skips
 * every later step in the block; the exception is logged and swallowed. The container and the base
 * class are still disposed afterwards.
 */
#region using
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using SolvaNo.Data.Common;
using SolvaNo.Data.DDM;
#endregion

namespace SolvaNo.Componet
{
    /// <summary>
    /// 多股利贴现控件
    /// </summary>
    public partial class DDMControl : CyriTo.ControlBase, PriroVel.ISecurityCallBack
    {
        #region 数据定义
        /// <summary>
        /// Caption text for the expected dividend growth rate input, in percent.
        /// </summary>
        private const string EXPEGROWTHRATE = "预期红利增长率 (%)";
        /// <summary>
        /// Caption text for the same growth rate, for the outsized-growth stage of the staged
        /// model.
        /// </summary>
        private const string EXPEDGROWTHRATELONG = "预期红利增长率（超常增长阶段）(%)";

        //excel 标题定义
        private const string EXCEL_RESULT_CAPTION = "计算结果";
        /// <summary>
        /// Captions used when the three growth models are exported to Excel, zero, stable and
        /// staged growth.
        /// </summary>
        private const string EXCEL_DDM_ZERO_CAPTION = "DDM零增长";
        private const string EXCEL_DDM_STABLE_CAPTION = "DDM稳定增长";
        private const string EXCEL_DDM_STAGE_CAPTION = "DDM阶段增长";
        /// <summary>
        /// Export captions for the three scenario columns, default, scene one and scene two, which
        /// match the default and two scene input groups below.
        /// </summary>
        private const string EXCEL_DDM_DEFAULT = "默认情景";
        private const string EXCEL_DDM_SCENE1 = "情景一";
        private const string EXCEL_DDM_SCENE2 = "情景二";

        /// <summary>
        /// User prompts: one asks for a stock code, the other asks the user to run the calculation
        /// first.
        /// </summary>
        private const string TIP_STOCK_CD_INPUT = "请输入股票代码。";
        private const string TIP_NO_CALCULATE = "请先进行计算。";

        /// <summary>
        /// File extension appended to exported workbook names, the legacy Excel format.
        /// </summary>
        private const string EXCEL_APPENDIX = ".xls";

        /// <summary>
        /// Four consecutive index constants, 0 through 3, named for positions in the exported
        /// result.
        /// </summary>
        private const int EXCELRESULTINDEX_0 = 0;
        private const int EXCELRESULTINDEX_1 = 1;
        private const int EXCELRESULTINDEX_2 = 2;
        private const int EXCELRESULTINDEX_3 = 3;
        #endregion

        #region 控件定义
        /// <summary>
        /// Designer container; unlike the fields below it is disposed outside the try block and
        /// only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Designer-created controls; each one below is disposed one by one, behind a null check,
        /// in the Dispose override.
        /// </summary>
        private DevExpress.XtraBars.Bar bar1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarButtonItem zeroIncreaseButton;
        private DevExpress.XtraBars.BarButtonItem stableIncreaseButton;
        private DevExpress.XtraBars.BarButtonItem excelButton;
        private DevExpress.XtraBars.BarButtonItem stageIncreaseButton;
        /// <summary>
        /// Outer group that holds the layout panel with the per-scenario input groups.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl emPanelControl5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Scene-two inputs; txtCapitalCostScene2 is declared as a Label despite its prefix, so it
        /// shows a value rather than accepting typed input.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl panelControl5;
        private System.Windows.Forms.Label txtCapitalCostScene2;
        private DevExpress.XtraEditors.TextEdit txtExpStableBebefitIncRateScene2;
        private DevExpress.XtraEditors.TextEdit txtTranIncrStageYearScene2;
        private DevExpress.XtraEditors.TextEdit txtOutsizedIncrStageYearScene2;
        private DevExpress.XtraEditors.TextEdit txtExpBebefitIncRateScene2;
        private DevExpress.XtraEditors.TextEdit txtBetaSceneEdit2;
        private DevExpress.XtraEditors.TextEdit txtMarketRateSceneEdit2;
        private DevExpress.XtraEditors.TextEdit txtYearProfitPerShareSceneEdit2;
        private DevExpress.XtraEditors.TextEdit txtCostSceneEdit2;
        private System.Windows.Forms.Label emLabelControl3;
        private DevExpress.XtraEditors.TextEdit txtNoRiskRateSceneEdit2;
        private DevExpress.XtraEditors.TextEdit txtPremiumpriceScene2;
        /// <summary>
        /// Scene-one inputs, with the same set of editors as scene two plus a Label for capital
        /// cost.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl panelControl4;
        private System.Windows.Forms.Label txtCapitalCostScene1;
        private DevExpress.XtraEditors.TextEdit txtExpStableBebefitIncRateScene1;
        private DevExpress.XtraEditors.TextEdit txtTranIncrStageYearScene1;
        private DevExpress.XtraEditors.TextEdit txtOutsizedIncrStageYearScene1;
        private DevExpress.XtraEditors.TextEdit txtExpBebefitIncRateScene1;
        private DevExpress.XtraEditors.TextEdit txtBetaSceneEdit1;
        private DevExpress.XtraEditors.TextEdit txtPremiumpriceScene1;
        private DevExpress.XtraEditors.TextEdit txtYearProfitPerShareSceneEdit1;
        private DevExpress.XtraEditors.TextEdit txtCostSceneEdit1;
        private System.Windows.Forms.Label emLabelControl2;
        private DevExpress.XtraEditors.TextEdit txtNoRiskRateSceneEdit1;
        private DevExpress.XtraEditors.TextEdit txtMarketRateSceneEdit1;
        /// <summary>
        /// Default-scenario inputs; here both txtCapitalCostDefault and txtPremiumPriceDefault are
        /// Labels, while the scene groups use a TextEdit for the premium price.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl panelControl3;
        private DevExpress.XtraEditors.TextEdit txtExpStableBebefitIncRateDefault;
        private DevExpress.XtraEditors.TextEdit txtTranIncrStageYearDefault;
        private DevExpress.XtraEditors.TextEdit txtOutsizedIncrStageYearDefault;
        private DevExpress.XtraEditors.TextEdit txtExpBebefitIncRateDefault;
        private System.Windows.Forms.Label txtCapitalCostDefault;
        private System.Windows.Forms.Label txtPremiumPriceDefault;
        private DevExpress.XtraEditors.TextEdit txtMarketRateDefaultEdit;
        private DevExpress.XtraEditors.TextEdit txtYearProfitPerShareDefaultEdit;
        private DevExpress.XtraEditors.TextEdit txtCostDefaultEdit;
        private System.Windows.Forms.Label emLabelControl18;
        private DevExpress.XtraEditors.TextEdit txtNoRiskRateDefaultEdit;
        private DevExpress.XtraEditors.TextEdit txtBetaDefaultEdit;
        /// <summary>
        /// Row captions and the five combo boxes shared across scenarios, for beta, market rate,
        /// risk-free rate, yearly profit per share and cost.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl panelControl6;
        private System.Windows.Forms.Label lblExpStableBebefitIncRate;
        private System.Windows.Forms.Label lblTranIncrStageYear;
        private System.Windows.Forms.Label lblOutsizedIncrStageYear;
        private System.Windows.Forms.Label lblExpBebefitIncRate;
        private System.Windows.Forms.Label emLabelControl7;
        private System.Windows.Forms.Label emLabelControl5;
        private System.Windows.Forms.Label emLabelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit cmbBetaEdit;
        private DevExpress.XtraEditors.ComboBoxEdit cmbMarketRateEdit;
        private DevExpress.XtraEditors.ComboBoxEdit cmbNoRiskRateEdit;
        private DevExpress.XtraEditors.ComboBoxEdit cmbYearProfitPerShareEdit;
        private DevExpress.XtraEditors.ComboBoxEdit cmbCostEdit;
        private System.Windows.Forms.Label emLabelControl11;
        private System.Windows.Forms.Label emLabelControl4;
        private System.Windows.Forms.Label emLabelControl8;
        private System.Windows.Forms.Label emLabelControl9;
        private System.Windows.Forms.Label emLabelControl10;
        /// <summary>
        /// Security selection area: a code entry ButtonEdit, a run button, and labels for the
        /// security name and a tip message.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl panelControl2;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.Label lblSecurityName;
        private DevExpress.XtraEditors.SimpleButton startRunButton;
        private DevExpress.XtraEditors.ButtonEdit securityCodeButtonEdit;
        private System.Windows.Forms.Label emLabelControl1;
        /// <summary>
        /// Result grid with a name column and one value column per scenario, default, scene one and
        /// scene two.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdResultControl;
        private DevExpress.XtraGrid.Views.Grid.GridView grvResultView;
        private DevExpress.XtraGrid.Columns.GridColumn cName;
        private DevExpress.XtraGrid.Columns.GridColumn cDefaultValue;
        private DevExpress.XtraGrid.Columns.GridColumn cSceneValue1;
        private DevExpress.XtraGrid.Columns.GridColumn cSceneValue2;
        /// <summary>
        /// Both timers are disposed in Dispose; disposing a WinForms Timer also stops it, so Tick
        /// no longer fires afterwards.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private DevExpress.XtraBars.BarButtonItem barButtonHelp;
        #endregion

        #region 变量定义

        /// <summary>
        /// Selected growth model; Dispose does not touch this field.
        /// </summary>
        private IncreaseType _increaseType;//增长类型

        //计算结果

        private DataTable _dtResult;

        /// <summary>
        /// These three holders are emptied with their own Clear methods in Dispose, each only when
        /// non-null; none of them is disposed.
        /// </summary>
        private RateResultData _resultData;//参数计算结果
        private DdmCalculateConditionData _conditionData;//计算条件
        private DdmCalculateResultData _ddmCalculateResultData;//计算结果

        /// <summary>
        /// Unlike the holders above, this DataSet is neither cleared nor disposed in Dispose.
        /// </summary>
        private DataSet _dsData;//DDM的计算结果

        /// <summary>
        /// Dispose does not reset this field.
        /// </summary>
        private bool flag;
        #endregion

        #region 控件释放
        /// <summary>
        /// Runs the whole cleanup block whether disposing is true or false; only components.Dispose
        /// depends on the flag. base.Dispose always runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A single try covers every step up to ReleaseImage, so an exception from any one
            // Dispose call also skips every later control, the data Clear calls and both release
            // helpers.
            try
            {
                #region 释放资源
                // The null checks let cleanup proceed when a field was never assigned; the fields
                // are not set to null afterwards, so a second Dispose call disposes the same
                // objects again.
                if (bar1 != null)
                {
                    bar1.Dispose();
                }

                if (tableLayoutPanel1 != null)
                {
                    tableLayoutPanel1.Dispose();
                }

                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                }

                if (barDockControl3 != null)
                {
                    barDockControl3.Dispose();
                }

                if (barDockControl4 != null)
                {
                    barDockControl4.Dispose();
                }

                if (barDockControl2 != null)
                {
                    barDockControl2.Dispose();
                }

                if (barDockControl1 != null)
                {
                    barDockControl1.Dispose();
                }

                // The bar manager is disposed after its four dock controls and before bar3 and the
                // bar button items it manages.
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                }

                if (bar3 != null)
                {
                    bar3.Dispose();
                }

                // The four toolbar items for zero, stable and staged growth and Excel export are
                // disposed individually after the manager.
                if (zeroIncreaseButton != null)
                {
                    zeroIncreaseButton.Dispose();
                }

                if (stableIncreaseButton != null)
                {
                    stableIncreaseButton.Dispose();
                }

                if (excelButton != null)
                {
                    excelButton.Dispose();
                }

                if (stageIncreaseButton != null)
                {
                    stageIncreaseButton.Dispose();
                }

                // From here down the panels are disposed before the editors and labels placed in
                // them; each is still disposed explicitly.
                if (emPanelControl5 != null)
                {
                    emPanelControl5.Dispose();
                }

                if (tableLayoutPanel3 != null)
                {
                    tableLayoutPanel3.Dispose();
                }

                if (panelControl5 != null)
                {
                    panelControl5.Dispose();
                }

                // Scene-two group contents, disposed in declaration order, the capital cost Label
                // first.
                if (txtCapitalCostScene2 != null)
                {
                    txtCapitalCostScene2.Dispose();
                }

                if (txtExpStableBebefitIncRateScene2 != null)
                {
                    txtExpStableBebefitIncRateScene2.Dispose();
                }

                if (txtTranIncrStageYearScene2 != null)
                {
                    txtTranIncrStageYearScene2.Dispose();
                }

                if (txtOutsizedIncrStageYearScene2 != null)
                {
                    txtOutsizedIncrStageYearScene2.Dispose();
                }

                if (txtExpBebefitIncRateScene2 != null)
                {
                    txtExpBebefitIncRateScene2.Dispose();
                }

                if (txtBetaSceneEdit2 != null)
                {
                    txtBetaSceneEdit2.Dispose();
                }

                if (txtMarketRateSceneEdit2 != null)
                {
                    txtMarketRateSceneEdit2.Dispose();
                }

                if (txtYearProfitPerShareSceneEdit2 != null)
                {
                    txtYearProfitPerShareSceneEdit2.Dispose();
                }

                if (txtCostSceneEdit2 != null)
                {
                    txtCostSceneEdit2.Dispose();
                }

                if (emLabelControl3 != null)
                {
                    emLabelControl3.Dispose();
                }

                if (txtNoRiskRateSceneEdit2 != null)
                {
                    txtNoRiskRateSceneEdit2.Dispose();
                }

                if (txtPremiumpriceScene2 != null)
                {
                    txtPremiumpriceScene2.Dispose();
                }

                if (panelControl4 != null)
                {
                    panelControl4.Dispose();
                }

                // Scene-one group contents, disposed in the same order as their declarations.
                if (txtCapitalCostScene1 != null)
                {
                    txtCapitalCostScene1.Dispose();
                }

                if (txtExpStableBebefitIncRateScene1 != null)
                {
                    txtExpStableBebefitIncRateScene1.Dispose();
                }

                if (txtTranIncrStageYearScene1 != null)
                {
                    txtTranIncrStageYearScene1.Dispose();
                }

                if (txtOutsizedIncrStageYearScene1 != null)
                {
                    txtOutsizedIncrStageYearScene1.Dispose();
                }

                if (txtExpBebefitIncRateScene1 != null)
                {
                    txtExpBebefitIncRateScene1.Dispose();
                }

                if (txtBetaSceneEdit1 != null)
                {
                    txtBetaSceneEdit1.Dispose();
                }

                if (txtPremiumpriceScene1 != null)
                {
                    txtPremiumpriceScene1.Dispose();
                }

                if (txtYearProfitPerShareSceneEdit1 != null)
                {
                    txtYearProfitPerShareSceneEdit1.Dispose();
                }

                if (txtCostSceneEdit1 != null)
                {
                    txtCostSceneEdit1.Dispose();
                }

                if (emLabelControl2 != null)
                {
                    emLabelControl2.Dispose();
                }

                if (txtNoRiskRateSceneEdit1 != null)
                {
                    txtNoRiskRateSceneEdit1.Dispose();
                }

                if (txtMarketRateSceneEdit1 != null)
                {
                    txtMarketRateSceneEdit1.Dispose();
                }

                if (panelControl3 != null)
                {
                    panelControl3.Dispose();
                }

                // Default-scenario contents, including its two Labels for capital cost and premium
                // price.
                if (txtExpStableBebefitIncRateDefault != null)
                {
                    txtExpStableBebefitIncRateDefault.Dispose();
                }

                if (txtTranIncrStageYearDefault != null)
                {
                    txtTranIncrStageYearDefault.Dispose();
                }

                if (txtOutsizedIncrStageYearDefault != null)
                {
                    txtOutsizedIncrStageYearDefault.Dispose();
                }

                if (txtExpBebefitIncRateDefault != null)
                {
                    txtExpBebefitIncRateDefault.Dispose();
                }

                if (txtCapitalCostDefault != null)
                {
                    txtCapitalCostDefault.Dispose();
                }

                if (txtPremiumPriceDefault != null)
                {
                    txtPremiumPriceDefault.Dispose();
                }

                if (txtMarketRateDefaultEdit != null)
                {
                    txtMarketRateDefaultEdit.Dispose();
                }

                if (txtYearProfitPerShareDefaultEdit != null)
                {
                    txtYearProfitPerShareDefaultEdit.Dispose();
                }

                if (txtCostDefaultEdit != null)
                {
                    txtCostDefaultEdit.Dispose();
                }

                if (emLabelControl18 != null)
                {
                    emLabelControl18.Dispose();
                }

                if (txtNoRiskRateDefaultEdit != null)
                {
                    txtNoRiskRateDefaultEdit.Dispose();
                }

                if (txtBetaDefaultEdit != null)
                {
                    txtBetaDefaultEdit.Dispose();
                }

                if (panelControl6 != null)
                {
                    panelControl6.Dispose();
                }

                if (lblExpStableBebefitIncRate != null)
                {
                    lblExpStableBebefitIncRate.Dispose();
                }

                if (lblTranIncrStageYear != null)
                {
                    lblTranIncrStageYear.Dispose();
                }

                if (lblOutsizedIncrStageYear != null)
                {
                    lblOutsizedIncrStageYear.Dispose();
                }

                if (lblExpBebefitIncRate != null)
                {
                    lblExpBebefitIncRate.Dispose();
                }

                if (emLabelControl7 != null)
                {
                    emLabelControl7.Dispose();
                }

                if (emLabelControl5 != null)
                {
                    emLabelControl5.Dispose();
                }

                if (emLabelControl6 != null)
                {
                    emLabelControl6.Dispose();
                }

                // The shared combo boxes for beta, market rate, risk-free rate, profit per share
                // and cost.
                if (cmbBetaEdit != null)
                {
                    cmbBetaEdit.Dispose();
                }

                if (cmbMarketRateEdit != null)
                {
                    cmbMarketRateEdit.Dispose();
                }

                if (cmbNoRiskRateEdit != null)
                {
                    cmbNoRiskRateEdit.Dispose();
                }

                if (cmbYearProfitPerShareEdit != null)
                {
                    cmbYearProfitPerShareEdit.Dispose();
                }

                if (cmbCostEdit != null)
                {
                    cmbCostEdit.Dispose();
                }

                if (emLabelControl11 != null)
                {
                    emLabelControl11.Dispose();
                }

                if (emLabelControl4 != null)
                {
                    emLabelControl4.Dispose();
                }

                if (emLabelControl8 != null)
                {
                    emLabelControl8.Dispose();
                }

                if (emLabelControl9 != null)
                {
                    emLabelControl9.Dispose();
                }

                if (emLabelControl10 != null)
                {
                    emLabelControl10.Dispose();
                }

                if (panelControl2 != null)
                {
                    panelControl2.Dispose();
                }

                // Security entry area; disposing the ButtonEdit and run button here comes before
                // ReleaseEvents runs further down.
                if (lblTip != null)
                {
                    lblTip.Dispose();
                }

                if (lblSecurityName != null)
                {
                    lblSecurityName.Dispose();
                }

                if (startRunButton != null)
                {
                    startRunButton.Dispose();
                }

                if (securityCodeButtonEdit != null)
                {
                    securityCodeButtonEdit.Dispose();
                }

                if (emLabelControl1 != null)
                {
                    emLabelControl1.Dispose();
                }

                // The grid control is disposed before its view and columns, which are then
                // disposed explicitly as well.
                if (grdResultControl != null)
                {
                    grdResultControl.Dispose();
                }

                if (grvResultView != null)
                {
                    grvResultView.Dispose();
                }

                if (cName != null)
                {
                    cName.Dispose();
                }

                if (cDefaultValue != null)
                {
                    cDefaultValue.Dispose();
                }

                if (cSceneValue1 != null)
                {
                    cSceneValue1.Dispose();
                }

                if (cSceneValue2 != null)
                {
                    cSceneValue2.Dispose();
                }

                if (timer1 != null)
                {
                    timer1.Dispose();
                }

                if (timer2 != null)
                {
                    timer2.Dispose();
                }

                // Clears only rows, e.g. a three-row result table ends with zero rows and
                // unchanged columns.
                if (_dtResult != null)
                {
                    _dtResult.Clear();
                }

                // Clear is called on each calculation holder only when it is non-null; what Clear
                // resets is defined by those types.
                if (_resultData != null)
                {
                    _resultData.Clear();
                }

                if (_conditionData != null)
                {
                    _conditionData.Clear();
                }

                if (_ddmCalculateResultData != null)
                {
                    _ddmCalculateResultData.Clear();
                }
                #endregion

                #region  释放相关事件
                // Reached only if every dispose and Clear call above completed without throwing,
                // and it runs after the controls are already disposed.
                ReleaseEvents();
                #endregion

                #region 加载过程释放
                // Runs last inside the try, so any exception earlier in the block skips it too.
                ReleaseImage();
                #endregion
            }
            catch (Exception es)
            {
                // The stack trace follows the message on a new line, and the entry is logged at
                // exception scope. The exception is not rethrown, so disposal continues to the
                // container and base class.
                LogWriter.Write("行情序列：dispose--", es.Message + System.Environment.NewLine + es.StackTrace, LogScope.Exception);
            }
            // Runs outside the try and only on an explicit dispose (disposing true), so the
            // designer container is released even after a logged failure above.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called on every path that gets past the catch, letting the base control release its
            // own resources last.
            base.Dispose(disposing);
        }

        #endregion
    }
}
