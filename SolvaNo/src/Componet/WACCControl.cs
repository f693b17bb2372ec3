using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using LanraVel;
using CyriTo;
using DorsaTec;
using PriroVel;
using SolvaNo.Common;
using SolvaNo.Data.Common;
using SolvaNo.Data.Excel;

namespace SolvaNo.Componet
{
    /// <summary>
    /// WACC计算器：取股票的负债、市值与Beta(WaccCalculateResultData.FormatData)，按输入的利率、税率求加权平均资本成本
    /// </summary>
    public partial class WACCControl : ControlBase, ISecurityCallBack
    {
        private const string TIP_STOCK_CD_INPUT = "请输入股票代码。";
        private const string TIP_NO_CALCULATE = "请先进行计算。";
        private const string TIP_RATE_INPUT = "请输入正确的利率、税率(百分数)。";

        private delegate void CallServiceDelegate();
        private delegate void BindRateDelegate(RateResultData resultData);
        private delegate void BindDelegate(WaccCalculateResultData resultData);

        private DataQuery _dataQuery = new DataQuery();
        private string _securityCode = "";
        private string _securityName = "";
        private RateResultData _rateData;
        private WaccCalculateConditionData _conditionData;
        private WaccCalculateResultData _resultData;
        private DataTable _dtResult;

        public WACCControl(string stockcode, string stockname)
        {
            InitializeComponent();
            _securityCode = stockcode ?? "";
            _securityName = stockname ?? "";
            txtStockCode.Text = _securityCode;
            lblStockName.Text = _securityName;
            cmbNoRiskRate.Properties.Items.AddRange(DataConst.WaccNoRiskRateNames);
            cmbMarketRate.Properties.Items.AddRange(DataConst.WaccMarketIncomeRate);
        }

        #region ISecurityCallBack
        public void SecurityCallBack(Security security)
        {
            if (security == null)
            {
                return;
            }
            _securityCode = security.EmCode;
            _securityName = security.Chinese;
            txtStockCode.Text = _securityCode;
            lblStockName.Text = _securityName;
            btnCalculate_Click(this, EventArgs.Empty);
        }
        #endregion

        #region 收益率
        private void WACCControl_Load(object sender, EventArgs e)
        {
            CallServiceDelegate del = new CallServiceDelegate(QueryRateData);
            del.BeginInvoke(null, null);
        }

        /// <summary>
        /// 无风险收益率与近十年指数年度涨跌幅(市场收益率)
        /// </summary>
        private void QueryRateData()
        {
            RateConditionData condition = new RateConditionData();
            int year = DateTime.Now.Year;
            condition.DtBegin = new DateTime(year - 10, 1, 1);
            condition.DtEnd = new DateTime(year - 1, 12, 31);
            condition.LstIndexCd.Add("000001.SH");
            condition.LstIndexCd.Add("399001.SZ");
            condition.LstIndexCd.Add("000300.SH");
            try
            {
                string cmd = string.Format(Utility.GetRateIndexSearchCmd(condition, new List<string> { DataConst.EM_I_PCTCHANGE }), Environment.NewLine);
                DataSet ds = _dataQuery.QueryIndicate(cmd) as DataSet;
                RateResultData resultData = RateResultData.FormatData(ds);
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new BindRateDelegate(DealRateData), resultData);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", "WACC获取无风险收益率和市场收益率失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }

        private void DealRateData(RateResultData resultData)
        {
            _rateData = resultData;
            cmbNoRiskRate.SelectedIndex = cmbNoRiskRate.Properties.Items.Count > 0 ? 0 : -1;
            cmbMarketRate.SelectedIndex = cmbMarketRate.Properties.Items.Count > 0 ? 0 : -1;
        }

        private void cmbNoRiskRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtNoRiskRate.Text = Utility.FormatDoubleValue2Fraction(Utility.GetNoRiskRate(_rateData, cmbNoRiskRate.Text.Trim(), false));
        }

        private void cmbMarketRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtMarketRate.Text = Utility.FormatDoubleValue2Fraction(Utility.GetMarketIncomeRate(_rateData, cmbMarketRate.Text.Trim(), false));
        }
        #endregion

        #region 计算
        /// <summary>
        /// 界面输入的百分数转成小数；输入不是数时返回false
        /// </summary>
        private static bool ReadPercent(string text, out double value)
        {
            bool ok = double.TryParse(text.Trim().TrimEnd('%'), out value);
            value = value / 100;
            return ok;
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            string code = txtStockCode.Text.Trim();
            if (code.Length < 6)
            {
                lblTip.Text = TIP_STOCK_CD_INPUT;
                txtStockCode.Focus();
                return;
            }
            WaccCalculateConditionData condition = new WaccCalculateConditionData();
            double noRisk, market, shortRate, longRate, tax, adjust;
            if (!ReadPercent(txtNoRiskRate.Text, out noRisk) || !ReadPercent(txtMarketRate.Text, out market)
                || !ReadPercent(txtShortRate.Text, out shortRate) || !ReadPercent(txtLongRate.Text, out longRate)
                || !ReadPercent(txtIncomeTax.Text, out tax) || !ReadPercent(txtShareAdjust.Text, out adjust))
            {
                lblTip.Text = TIP_RATE_INPUT;
                return;
            }
            if (code != _securityCode)
            {
                _securityCode = code;
                _securityName = "";
                lblStockName.Text = "";
            }
            lblTip.Text = "";
            condition.StockCode = code;
            condition.FullStockCd = code;
            condition.IndexCode = "000001.SH";
            condition.NoRiskRate = noRisk;
            condition.MarketRate = market;
            condition.ShortRate = shortRate;
            condition.LongRate = longRate;
            condition.IncomeTaxRate = tax;
            condition.ShareAdjustRatio = adjust;
            condition.DtBegin = DateTime.Now.AddYears(-2);
            condition.DtEnd = DateTime.Now.AddDays(-1);
            _conditionData = condition;
            btnCalculate.Enabled = false;
            CallServiceDelegate del = new CallServiceDelegate(QueryHandlerCalculate);
            del.BeginInvoke(null, null);
        }

        /// <summary>
        /// 取股票与指数的收益率、财务数据与市值，计算WACC
        /// </summary>
        private void QueryHandlerCalculate()
        {
            WaccCalculateResultData resultData = null;
            try
            {
                List<string> financialFields = new List<string>(DataConst.LstConditionReportDate);
                financialFields.AddRange(DataConst.LstStockValueFields);
                DataSet dsStock = _dataQuery.QueryIndicate(string.Format(Utility.GetSearchCmd(_conditionData, DataConst.LstStockFields, true, CircleType.Day_1), Environment.NewLine)) as DataSet;
                DataSet dsIndex = _dataQuery.QueryIndicate(string.Format(Utility.GetSearchCmd(_conditionData, DataConst.LstIndexFields, false, CircleType.Day_1), Environment.NewLine)) as DataSet;
                DataSet dsFinancial = _dataQuery.QueryIndicate(string.Format(Utility.GetStockFinancialSearchCmd(_conditionData, financialFields), Environment.NewLine)) as DataSet;
                resultData = WaccCalculateResultData.FormatData(_conditionData, dsStock, dsIndex, dsFinancial);
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", "WACC计算失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new BindDelegate(DisplayResult), resultData);
            }
        }

        private void DisplayResult(WaccCalculateResultData resultData)
        {
            btnCalculate.Enabled = true;
            _resultData = resultData;
            DataTable dt = new DataTable();
            dt.Columns.Add("项目");
            dt.Columns.Add("值");
            if (resultData == null)
            {
                lblTip.Text = TIP_NO_CALCULATE;
            }
            else
            {
                dt.Rows.Add("股票", _securityCode + " " + _securityName);
                dt.Rows.Add("普通股市值(万元)", Utility.FormatMoneyValue(resultData.CommonStockValue));
                dt.Rows.Add("短期负债(万元)", Utility.FormatMoneyValue(resultData.ShortDebt));
                dt.Rows.Add("长期负债(万元)", Utility.FormatMoneyValue(resultData.LongDebt));
                dt.Rows.Add("总资本(万元)", Utility.FormatMoneyValue(resultData.TotalCapital));
                dt.Rows.Add(DataConst.BETAADJUEST, Utility.FormatDoubleValue2Fraction(resultData.Beta));
                dt.Rows.Add("股权成本(%)", Utility.FormatPercentValue(resultData.StockRightCost, false));
                dt.Rows.Add("税后债务成本(%)", Utility.FormatPercentValue(resultData.DebtCost, false));
                dt.Rows.Add("加权平均资本成本WACC(%)", Utility.FormatPercentValue(resultData.WeigAverCapitalCost, false));
            }
            _dtResult = dt;
            grdResult.DataSource = dt;
        }
        #endregion

        #region 事件
        private void txtStockCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnCalculate_Click(sender, EventArgs.Empty);
            }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (_dtResult == null || _dtResult.Rows.Count == 0)
            {
                lblTip.Text = TIP_NO_CALCULATE;
                return;
            }
            ExcelOutputData output = new ExcelOutputData();
            output.Data = _dtResult;
            output.AdjustType = AdjustColumnWidthType.CONTENT;
            ExportExcelHelper.Instance.ExportToExcel(new List<ExcelOutputData> { output }, "WACC计算_" + _securityCode + ".xls");
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(DataConst.WaccPdfUrl);
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
            }
        }
        #endregion
    }
}
