/*
 * Part of a DDM valuation control. It reads each scene's inputs from text boxes, queries quotation
 * and indicator data for the chosen stock, shows results for a default scene and two alternative
 * scenes, and exports them to Excel. CalculateSelectStock and QueryHandlerDealCalculateData both
 * lead into FetchQuotationData. That method runs three queries, builds _ddmCalculateResultData
 * from _conditionData and the returned DataSets, and queues DisplayCalculateData and SetButtonMode
 * through BeginInvoke. The Excel export reads the same _conditionData and _ddmCalculateResultData.
 * Toolbar buttons set _increaseType, which decides the export layout, and the combo handlers
 * switch inputs between manual entry and derived values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TorroVan.BlockDetails;
using LanraVel;
using SolvaNo.Common;
using SolvaNo.Data;
using SolvaNo.Data.DDM;
using SolvaNo.Data.Excel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using PriroVel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace SolvaNo.Componet
{
    public partial class DDMControl : CyriTo.ControlBase, ISecurityCallBack
    {
        #region private functional method
        /// <summary>
        /// Builds one scene's input set from that scene's nine text boxes, trimming each text
        /// before conversion. Cost, yearly profit per share and Beta go through ConvertToDouble,
        /// the rates through ConvertPercentString with false, and the two stage lengths through
        /// ConvertToInt. The three cases differ only in which boxes they read, so a new input field
        /// must be added to all three. Any other SceneType falls to default and returns the newly
        /// constructed object untouched.
        /// </summary>
        private DdmSingleConditionData GetDdmSingleConditionData(SceneType sceneType)
        {
            DdmSingleConditionData tempConditionData = new DdmSingleConditionData();

            switch ( sceneType )
            {
                case SceneType.Default:

                    tempConditionData.Cost = Utility.ConvertToDouble(this.txtCostDefaultEdit.Text.Trim());

                    tempConditionData.YearProfitPerShare = Utility.ConvertToDouble(this.txtYearProfitPerShareDefaultEdit.Text.Trim());

                    tempConditionData.NoRiskRate = Utility.ConvertPercentString(this.txtNoRiskRateDefaultEdit.Text.Trim(), false);

                    tempConditionData.MarketRate = Utility.ConvertPercentString(this.txtMarketRateDefaultEdit.Text.Trim(), false);

                    tempConditionData.Beta = Utility.ConvertToDouble(this.txtBetaDefaultEdit.Text.Trim());

                    tempConditionData.ExpBebefitIncRate = Utility.ConvertPercentString(this.txtExpBebefitIncRateDefault.Text.Trim(), false);

                    // Stage lengths are whole years, so they are read as integers rather than
                    // doubles.
                    tempConditionData.OutsizedIncrStageYear = Utility.ConvertToInt(this.txtOutsizedIncrStageYearDefault.Text.Trim());

                    tempConditionData.TranIncrStageYear = Utility.ConvertToInt(this.txtTranIncrStageYearDefault.Text.Trim());

                    tempConditionData.ExpStableBebefitIncRate = Utility.ConvertPercentString(this.txtExpStableBebefitIncRateDefault.Text.Trim(), false);

                    break;
                case SceneType.Scene1:

                    tempConditionData.Cost = Utility.ConvertToDouble(this.txtCostSceneEdit1.Text.Trim());

                    tempConditionData.YearProfitPerShare = Utility.ConvertToDouble(this.txtYearProfitPerShareSceneEdit1.Text.Trim());

                    tempConditionData.NoRiskRate = Utility.ConvertPercentString(this.txtNoRiskRateSceneEdit1.Text.Trim(), false);

                    tempConditionData.MarketRate = Utility.ConvertPercentString(this.txtMarketRateSceneEdit1.Text.Trim(), false);

                    tempConditionData.Beta = Utility.ConvertToDouble(this.txtBetaSceneEdit1.Text.Trim());

                    tempConditionData.ExpBebefitIncRate = Utility.ConvertPercentString(this.txtExpBebefitIncRateScene1.Text.Trim(), false);

                    tempConditionData.OutsizedIncrStageYear = Utility.ConvertToInt(this.txtOutsizedIncrStageYearScene1.Text.Trim());

                    tempConditionData.TranIncrStageYear = Utility.ConvertToInt(this.txtTranIncrStageYearScene1.Text.Trim());

                    tempConditionData.ExpStableBebefitIncRate = Utility.ConvertPercentString(this.txtExpStableBebefitIncRateScene1.Text.Trim(), false);

                    break;
                case SceneType.Scene2:

                    tempConditionData.Cost = Utility.ConvertToDouble(this.txtCostSceneEdit2.Text.Trim());

                    tempConditionData.YearProfitPerShare = Utility.ConvertToDouble(this.txtYearProfitPerShareSceneEdit2.Text.Trim());

                    tempConditionData.NoRiskRate = Utility.ConvertPercentString(this.txtNoRiskRateSceneEdit2.Text.Trim(), false);

                    tempConditionData.MarketRate = Utility.ConvertPercentString(this.txtMarketRateSceneEdit2.Text.Trim(), false);

                    tempConditionData.Beta = Utility.ConvertToDouble(this.txtBetaSceneEdit2.Text.Trim());

                    tempConditionData.ExpBebefitIncRate = Utility.ConvertPercentString(this.txtExpBebefitIncRateScene2.Text.Trim(), false);

                    tempConditionData.OutsizedIncrStageYear = Utility.ConvertToInt(this.txtOutsizedIncrStageYearScene2.Text.Trim());

                    tempConditionData.TranIncrStageYear = Utility.ConvertToInt(this.txtTranIncrStageYearScene2.Text.Trim());

                    tempConditionData.ExpStableBebefitIncRate = Utility.ConvertPercentString(this.txtExpStableBebefitIncRateScene2.Text.Trim(), false);

                    break;
                default:
                    break;
            }
            return tempConditionData;
        }

        /// <summary>
        /// Fetches only when _conditionData has been set. When it is null nothing is queried, and
        /// FetchQuotationData's finally block, which re-enables the buttons, does not run either.
        /// </summary>
        private void CalculateSelectStock()
        {
            // An exception is not rethrown. It is written as three log entries: a fixed message,
            // the exception message, then its stack trace.
            try
            {
                //获取行情数据
                if (this._conditionData != null)
                {
                    this.FetchQuotationData(this._conditionData);
                }

            }
            catch (Exception ex)
            {
                // 记录异常
                LogWriter.Write("估值计算器", "DDM计算选中的股票信息失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Stores the returned DataSet in _dsData before starting the fetch, so it is already in
        /// place while FetchQuotationData runs.
        /// </summary>
        private void QueryHandlerDealCalculateData(ResultData data)
        {
            try
            {
                this._dsData = data.Data;

                this.FetchQuotationData(this._conditionData);
            }
            catch (Exception ex)
            {
                // 记录异常
                LogWriter.Write("估值计算器", "DDM计算选中的股票信息失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Runs up to three queries for the stock and scenes in conditionData: day-1 quotation
        /// values, day-1 values for a second indicator list, and financial values built by
        /// GetStockFinancialSearchCmd. The boolean passed to GetSearchCmd is true only for the
        /// quotation list. All three results go to DdmCalculateResultData.FormatData together with
        /// the _conditionData field (not the parameter), and any of them may still be null at that
        /// point.
        /// </summary>
        private void FetchQuotationData(DdmCalculateConditionData conditionData)
        {
            //股票行情列表
            List<string> quotationList = new List<string>();
            // Each list holds two indicator code strings, passed unchanged to the command
            // builders.
            quotationList.Add("100000000006258");
            quotationList.Add("100000000006259");

            //股票指标列表
            List<string> lyrIndicatorList = new List<string>();
            List<string> csmgdIndicatorList = new List<string>();
            lyrIndicatorList.Add("100000000006415");
            lyrIndicatorList.Add("100000000001098");
            csmgdIndicatorList.Add("100000000006260");
            csmgdIndicatorList.Add("100000000006261");


            DataSet quotationDS = null;
            DataSet csmgdDS = null;
            DataSet stockFinancialDs = null;
            try
            {
                // GetSearchCmd returns a command template, and string.Format replaces any {0}
                // placeholder in it with Environment.NewLine. An empty command skips the query,
                // which leaves quotationDS null.
                string sqlCommond = string.Format(Utility.GetSearchCmd(conditionData, quotationList, true, CircleType.Day_1), Environment.NewLine);
                if (sqlCommond != "")
                {
                    // The as cast yields null instead of throwing when QueryIndicate returns
                    // something other than a DataSet.
                    quotationDS = this._dataQuery.QueryIndicate(sqlCommond) as DataSet;              
                }

                sqlCommond = string.Format(Utility.GetSearchCmd(conditionData, csmgdIndicatorList, false, CircleType.Day_1), Environment.NewLine);
                if (sqlCommond != "")
                {                    
                    csmgdDS = this._dataQuery.QueryIndicate(sqlCommond) as DataSet;
                }

                sqlCommond = string.Format(Utility.GetStockFinancialSearchCmd(conditionData, lyrIndicatorList), Environment.NewLine);
                if (sqlCommond != "")
                {
                    stockFinancialDs = this._dataQuery.QueryIndicate(sqlCommond) as DataSet;
                }

                // The result is kept in the field, not just passed to the display, because the
                // Excel export and the cost and profit combo handlers read _ddmCalculateResultData
                // later.
                this._ddmCalculateResultData = DdmCalculateResultData.FormatData(this._conditionData, quotationDS, csmgdDS, stockFinancialDs);

                // BeginInvoke needs a created window handle, so the display is queued only when
                // the handle exists and FormatData produced a result. Otherwise the form keeps its
                // previous values.
                if (this.IsHandleCreated && this._ddmCalculateResultData != null )
                {
                    BindCalculateDelegate dele = new BindCalculateDelegate(this.DisplayCalculateData);
                    // BeginInvoke queues DisplayCalculateData on the thread that owns the control
                    // and returns without waiting for it.
                    this.BeginInvoke(dele, new object[] { this._ddmCalculateResultData });
                }


            }
            catch (Exception ex)
            {
                // 记录异常
                LogWriter.Write("估值计算器", "DDM获取行情数据及其指标失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Error);
            }
            finally
            {
                // Runs whether the queries succeed or throw, so SetButtonMode(true) is queued on
                // every fetch that gets this far.
                quotationDS = null;
                csmgdDS = null;
                stockFinancialDs = null;

                SetButtonModeDelegate dele2 = new SetButtonModeDelegate(SetButtonMode);
                this.BeginInvoke(dele2, new object[] { true }); // new object[] 语句不能拿出来
            }
        }

        /// <summary>
        /// Writes one result set into the form. Cost, yearly profit per share and Beta are shown
        /// fraction-formatted in the boxes of all three scenes, while the premium and capital cost
        /// use percent formatting. A null resultData leaves the form unchanged.
        /// </summary>
        private void DisplayCalculateData(DdmCalculateResultData resultData)
        {
            if (resultData != null)
            {
                //计算成本
                this.txtCostDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(resultData.DefaultResultData.Cost);

                this.txtCostSceneEdit1.Text = Utility.FormatDoubleValue2Fraction(resultData.Scene1ResultData.Cost);

                this.txtCostSceneEdit2.Text = Utility.FormatDoubleValue2Fraction(resultData.Scene2ResultData.Cost);

                //每股年收益
                this.txtYearProfitPerShareDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(resultData.DefaultResultData.YearProfitPerShare);

                this.txtYearProfitPerShareSceneEdit1.Text = Utility.FormatDoubleValue2Fraction(resultData.Scene1ResultData.YearProfitPerShare);

                this.txtYearProfitPerShareSceneEdit2.Text = Utility.FormatDoubleValue2Fraction(resultData.Scene2ResultData.YearProfitPerShare);

                //市场Beta系数
                this.txtBetaDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(resultData.DefaultResultData.Beta);

                this.txtBetaSceneEdit1.Text = Utility.FormatDoubleValue2Fraction(resultData.Scene1ResultData.Beta);

                this.txtBetaSceneEdit2.Text = Utility.FormatDoubleValue2Fraction(resultData.Scene2ResultData.Beta);

                //股票价格贴水
                this.txtPremiumPriceDefault.Text = Utility.FormatPercentValue(resultData.DefaultResultData.PremiumPrice, false);

                this.txtPremiumpriceScene1.Text = Utility.FormatPercentValue(resultData.Scene1ResultData.PremiumPrice, false);

                this.txtPremiumpriceScene2.Text = Utility.FormatPercentValue(resultData.Scene2ResultData.PremiumPrice, false);

                //资金成本
                this.txtCapitalCostDefault.Text = Utility.FormatPercentValue(resultData.DefaultResultData.CapitalCost, false);

                this.txtCapitalCostScene1.Text = Utility.FormatPercentValue(resultData.Scene1ResultData.CapitalCost, false);

                this.txtCapitalCostScene2.Text = Utility.FormatPercentValue(resultData.Scene2ResultData.CapitalCost, false);

                //理论价格、价格相对成本、内在收益率
                if (this._dtResult != null && DataConst.DdmResultIndexNames.Length == this._dtResult.Rows.Count)
                {
                    // The grid is updated only when _dtResult has exactly one row per
                    // DataConst.DdmResultIndexNames entry. Rows are filled by position, so
                    // theoretical price, relative cost and internal return rate must be its first
                    // three rows, in that order.
                    DataRow row = null;
                    int rowindex = -1;

                    //理论价格
                    row = this._dtResult.Rows[++rowindex];
                    row["cDefaultValue"] = Utility.FormatDoubleValue2Fraction(resultData.DefaultResultData.TheoreticalPrice);
                    row["cSceneValue1"] = Utility.FormatDoubleValue2Fraction(resultData.Scene1ResultData.TheoreticalPrice);
                    row["cSceneValue2"] = Utility.FormatDoubleValue2Fraction(resultData.Scene2ResultData.TheoreticalPrice);

                    //价格相对成本
                    row = this._dtResult.Rows[++rowindex];
                    row["cDefaultValue"] = Utility.FormatPercentValue(resultData.DefaultResultData.RelativeCostPrice, false);
                    row["cSceneValue1"] = Utility.FormatPercentValue(resultData.Scene1ResultData.RelativeCostPrice, false);
                    row["cSceneValue2"] = Utility.FormatPercentValue(resultData.Scene2ResultData.RelativeCostPrice, false);

                    //内在收益率
                    row = this._dtResult.Rows[++rowindex];
                    row["cDefaultValue"] = Utility.FormatPercentValue(resultData.DefaultResultData.InternalReturnRate, false);
                    row["cSceneValue1"] = Utility.FormatPercentValue(resultData.Scene1ResultData.InternalReturnRate, false);
                    row["cSceneValue2"] = Utility.FormatPercentValue(resultData.Scene2ResultData.InternalReturnRate, false);
                    //显示
                    this.grdResultControl.DataSource = this._dtResult.DefaultView;
                }
            }
        }

        /// <summary>
        /// 数据转化为给EXCEL输出的数据列表
        /// </summary>
        /// <param name="dtResult">输出数据表</param>
        /// <param name="lstLengthResult">列宽列表</param>
        /// <returns>输出文件名</returns>
        private string FormatExcelDdmDataView(DataTable dtResult, List<int> lstLengthResult)
        {
            string strFileName = "";
            // The list is cleared before filling, so a passed-in list that already holds widths is
            // reset. The four widths added below match the four columns added next: 190 for the
            // label column and 80 for each scene column.
            lstLengthResult.Clear();

            // Column 0 holds row labels. Columns 1 to 3 hold the default scene and the two
            // alternative scenes, which are the column indexes FillExcelDdmData is called with.
            dtResult.Columns.Add();
            dtResult.Columns.Add();
            dtResult.Columns.Add();
            dtResult.Columns.Add();

            //excel输出显示结果字段
            lstLengthResult.Add(190);
            lstLengthResult.Add(80);
            lstLengthResult.Add(80);
            lstLengthResult.Add(80);
            DataRow row = null;
            // The increase type picks the table name, file name and label set. Each label array
            // must cover the rows written later. FillExcelDdmData writes up to row 11 for zero
            // growth, row 12 for stable growth and row 15 for stage growth, which needs at least
            // 12, 13 and 16 labels.
            switch (this._increaseType)
            {
                case IncreaseType.ZeroIncreasement:
                    // The table name is built from _conditionData.FullStockCd, while the file name
                    // comes from _securityCode plus EXCEL_APPENDIX.
                    dtResult.TableName = "DDM零增长_" + this._conditionData.FullStockCd + "_计算结果";
                    strFileName = "DDM零增长_" + this._securityCode + EXCEL_APPENDIX;

                    for (int tiltei = 0; tiltei < ExcelResultTiltesDdmZero.Length; tiltei++)
                    {
                        row = dtResult.NewRow();
                        row[0] = ExcelResultTiltesDdmZero[tiltei];
                        dtResult.Rows.Add(row);
                    }
                    break;
                case IncreaseType.StableIncreasement:
                    dtResult.TableName = "DDM稳定增长_" + this._conditionData.FullStockCd + "_计算结果";
                    strFileName = "DDM稳定增长_" + this._securityCode + EXCEL_APPENDIX;

                    for (int tiltei = 0; tiltei < ExcelResultTiltesDdmStable.Length; tiltei++)
                    {
                        row = dtResult.NewRow();
                        row[0] = ExcelResultTiltesDdmStable[tiltei];
                        dtResult.Rows.Add(row);
                    }
                    break;
                case IncreaseType.StageIncreasement:
                    dtResult.TableName = "DDM阶段增长_" + this._conditionData.FullStockCd + "_计算结果";
                    strFileName = "DDM阶段增长_" + this._securityCode + EXCEL_APPENDIX;

                    for (int tiltei = 0; tiltei < ExcelResultTiltesDdmStage.Length; tiltei++)
                    {
                        row = dtResult.NewRow();
                        row[0] = ExcelResultTiltesDdmStage[tiltei];
                        dtResult.Rows.Add(row);
                    }
                    break;
            }

            // Row 0 gets the stock code in column 1, and row 1 gets the three scene headers from
            // column 1 on. FillExcelDdmData starts writing just below these two rows.
            int rowIndex = -1;

            //设置标题
            Utility.FillDataRow(dtResult.Rows[++rowIndex], 1, new string[] { this._conditionData.FullStockCd });
            Utility.FillDataRow(dtResult.Rows[++rowIndex], 1, new string[] { EXCEL_DDM_DEFAULT, EXCEL_DDM_SCENE1, EXCEL_DDM_SCENE2 });

            //设置结果值
            this.FillExcelDdmData(dtResult, 1, this._conditionData.DefaultConditionData, this._ddmCalculateResultData.DefaultResultData);
            this.FillExcelDdmData(dtResult, 2, this._conditionData.Scene1ConditionData, this._ddmCalculateResultData.Scene1ResultData);
            this.FillExcelDdmData(dtResult, 3, this._conditionData.Scene2ConditionData, this._ddmCalculateResultData.Scene2ResultData);

            return strFileName;
        }

        /// <summary>
        /// 输出到EXCEL中的数据
        /// </summary>
        /// <param name="dtResult">数据表</param>
        /// <param name="columnIndex">列索引号</param>
        /// <param name="singleCondition">单次计算条件</param>
        /// <param name="singleResult">单次计算结果</param>
        private void FillExcelDdmData(DataTable dtResult, int columnIndex, DdmSingleConditionData singleCondition, DdmSingleResultData singleResult)
        {
            // Starting at 1 makes the first pre-increment write row 2, below the stock code and
            // header rows. Rows are written strictly in order, so the optional rows shift every
            // later row. Zero growth skips the growth rate, and only stage growth adds the two
            // stage lengths and the stable growth rate. For stable growth, rows 2 to 8 run from
            // cost to capital cost, row 9 is the expected growth rate, and rows 10 to 12 are
            // theoretical price, relative cost and internal return rate.
            int rowIndex = 1;

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatDoubleValue2Fraction(singleResult.Cost) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatDoubleValue2Fraction(singleResult.YearProfitPerShare) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleCondition.NoRiskRate, false) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleCondition.MarketRate, false) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatDoubleValue2Fraction(singleResult.Beta) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleResult.PremiumPrice, false) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleResult.CapitalCost, false) });

            // Stable and stage growth both include the expected growth rate. Zero growth does not.
            if (this._increaseType != IncreaseType.ZeroIncreasement)
            {
                Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleCondition.ExpBebefitIncRate, false) });
            }

            if (this._increaseType == IncreaseType.StageIncreasement)
            {
                // Stage lengths are written as plain integers via ToString, not through the
                // numeric formatters.
                Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { singleCondition.OutsizedIncrStageYear.ToString() });

                Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { singleCondition.TranIncrStageYear.ToString() });

                Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleCondition.ExpStableBebefitIncRate, false) });
            }

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatDoubleValue2Fraction(singleResult.TheoreticalPrice) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleResult.RelativeCostPrice, false) });

            Utility.FillDataRow(dtResult.Rows[++rowIndex], columnIndex, new string[] { Utility.FormatPercentValue(singleResult.InternalReturnRate, false) });

        }

        #endregion

        #region event
        private void securityCodeButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Detaching EditValueChanged first keeps the EditValue assignment below from running
            // that handler. It is attached again at the end, after the dialog is disposed.
            this.securityCodeButtonEdit.EditValueChanged -= new EventHandler(securityCodeButtonEdit_EditValueChanged);

            string securityCode = "", securityName = "";

            ImportByManual manualImport = new ImportByManual();
            manualImport.ShowInTaskbar = false;
            manualImport.StartPosition = FormStartPosition.CenterScreen;
            if (manualImport.ShowDialog() == DialogResult.OK)
            {
                // Only the first row of the dialog's current sector view is used. If the view has
                // no rows, the code and name become empty strings but timer2 is still enabled.
                if (manualImport.OImportByManualControl.CurrentSectorView != null)
                {
                    DataTable dt = manualImport.OImportByManualControl.CurrentSectorView.ToTable();
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        securityCode = dt.Rows[0][DataConst.SecurityCode].ToString();
                        securityName = dt.Rows[0][DataConst.SecurityShortName].ToString();

                    }



                    this.securityCodeButtonEdit.EditValue = securityCode;
                    this.lblSecurityName.Text = securityName;

                    this._securityCode = securityCode;
                    this._securityName = securityName;
                    this.timer2.Enabled = true;

                }
            }
            // Runs for both OK and cancel results of the dialog.
            manualImport.Dispose();
            this.securityCodeButtonEdit.EditValueChanged += new EventHandler(securityCodeButtonEdit_EditValueChanged);
        }

        private void excelButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The length test alone already rejects an empty code. Any trimmed code shorter than
            // six characters shows TIP_NO_CALCULATE and returns focus to the code box.
            if ("".Equals(this.securityCodeButtonEdit.Text.Trim()) || this.securityCodeButtonEdit.Text.Trim().Length < 6)
            {
                this.lblTip.Text = TIP_NO_CALCULATE;
                this.securityCodeButtonEdit.Focus();
                return;
            }

            // Export needs both the inputs and a finished result, because FormatExcelDdmDataView
            // reads every scene from _conditionData and _ddmCalculateResultData.
            if (this._conditionData == null || this._ddmCalculateResultData == null)
            {
                this.lblTip.Text = TIP_NO_CALCULATE;
                this.securityCodeButtonEdit.Focus();
                return;
            }

            List<ExcelOutputData> lstOutputData = new List<ExcelOutputData>();

            DataTable dtResult = new DataTable();
            List<int> listLengthResult = new List<int>();

            // Fills dtResult and the width list in place and returns the file name to export
            // under.
            string filename = this.FormatExcelDdmDataView(dtResult, listLengthResult);

            ExcelOutputData outputDataResult = new ExcelOutputData();
            outputDataResult.Data = dtResult;
            outputDataResult.AdjustType = AdjustColumnWidthType.CONTENT;
            outputDataResult.LstLength = listLengthResult;
            lstOutputData.Add(outputDataResult);

            // The list holds a single output, so the export receives one table.
            ExportExcelHelper.Instance.ExportToExcel(lstOutputData, filename);
        }

        /// <summary>
        /// Sets _increaseType before InitControlLayout and InitCmoboxValues run, so both see the
        /// new type. The Down flags then mark only this button as pressed.
        /// </summary>
        private void btnZeroIncrease_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._increaseType = IncreaseType.ZeroIncreasement;

            this.InitControlLayout();

            this.InitCmoboxValues();

            this.zeroIncreaseButton.Down = true;
            this.stableIncreaseButton.Down = false;
            this.stageIncreaseButton.Down = false;

            this.securityCodeButtonEdit.Focus();
        }

        /// <summary>
        /// Same sequence as the zero-growth button, for stable growth.
        /// </summary>
        private void btnStableIncrease_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._increaseType = IncreaseType.StableIncreasement;

            this.InitControlLayout();

            this.InitCmoboxValues();

            this.zeroIncreaseButton.Down = false;
            this.stableIncreaseButton.Down = true;
            this.stageIncreaseButton.Down = false;

            this.securityCodeButtonEdit.Focus();
        }

        /// <summary>
        /// Same sequence as the zero-growth button, for stage growth.
        /// </summary>
        private void btnStageIncrease_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._increaseType = IncreaseType.StageIncreasement;

            this.InitControlLayout();

            this.InitCmoboxValues();

            this.zeroIncreaseButton.Down = false;
            this.stableIncreaseButton.Down = false;
            this.stageIncreaseButton.Down = true;

            this.securityCodeButtonEdit.Focus();
        }

        /// <summary>
        /// The custom entry unlocks only the default-scene cost box. Any other entry locks it and,
        /// when a result exists, refills the cost boxes of all three scenes from the last result.
        /// With no result yet, the boxes keep their text.
        /// </summary>
        private void cmbCostEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ("自定义".Equals(this.cmbCostEdit.Text.Trim()))
            {
                this.txtCostDefaultEdit.Enabled = true;
            }
            else
            {
                this.txtCostDefaultEdit.Enabled = false;

                if (this._ddmCalculateResultData != null)
                {
                    this.txtCostDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.DefaultResultData.Cost);
                    this.txtCostSceneEdit1.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.Scene1ResultData.Cost);
                    this.txtCostSceneEdit2.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.Scene2ResultData.Cost);
                }
            }
        }

        /// <summary>
        /// Same pattern as the cost combo, applied to yearly profit per share.
        /// </summary>
        private void cmbYearProfitPerShareEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ("自定义".Equals(this.cmbYearProfitPerShareEdit.Text.Trim()))
            {
                this.txtYearProfitPerShareDefaultEdit.Enabled = true;
            }
            else
            {
                this.txtYearProfitPerShareDefaultEdit.Enabled = false;

                if (this._ddmCalculateResultData != null)
                {
                    this.txtYearProfitPerShareDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.DefaultResultData.YearProfitPerShare);
                    this.txtYearProfitPerShareSceneEdit1.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.Scene1ResultData.YearProfitPerShare);
                    this.txtYearProfitPerShareSceneEdit2.Text = Utility.FormatDoubleValue2Fraction(this._ddmCalculateResultData.Scene2ResultData.YearProfitPerShare);
                }
            }
        }

        /// <summary>
        /// A non-custom choice derives the rate from _resultData using the selected item's text. It
        /// writes the rate into the default box and copies that text to both scene boxes, so all
        /// three scenes share one rate. Unlike the cost combo, this does not depend on a prior
        /// calculation result.
        /// </summary>
        private void cmbNoRiskRateEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ("自定义收益率".Equals(this.cmbNoRiskRateEdit.Text.Trim()))
            {
                this.txtNoRiskRateDefaultEdit.Enabled = true;
            }
            else
            {
                this.txtNoRiskRateDefaultEdit.Enabled = false;

                this.txtNoRiskRateDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(Utility.GetNoRiskRate(this._resultData, this.cmbNoRiskRateEdit.Text.Trim(), false));

                this.txtNoRiskRateSceneEdit1.Text = this.txtNoRiskRateDefaultEdit.Text;
                this.txtNoRiskRateSceneEdit2.Text = this.txtNoRiskRateDefaultEdit.Text;
            }
        }

        /// <summary>
        /// Same flow as the no-risk rate combo, using GetMarketIncomeRate and the custom
        /// market-rate entry text.
        /// </summary>
        private void cmbMarketRateEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ("自定义市场收益率".Equals(this.cmbMarketRateEdit.Text.Trim()))
            {
                this.txtMarketRateDefaultEdit.Enabled = true;
            }
            else
            {
                this.txtMarketRateDefaultEdit.Enabled = false;

                this.txtMarketRateDefaultEdit.Text = Utility.FormatDoubleValue2Fraction(Utility.GetMarketIncomeRate(this._resultData, this.cmbMarketRateEdit.Text.Trim(), false));
                this.txtMarketRateSceneEdit1.Text = this.txtMarketRateDefaultEdit.Text;
                this.txtMarketRateSceneEdit2.Text = this.txtMarketRateDefaultEdit.Text;
            }
        }
        #endregion
    }
}
