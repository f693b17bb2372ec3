using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using LanraVel;
using CyriTo;
using DorsaTec;
using PriroVel;
using SolvaNo.Common;
using SolvaNo.Calculate.Beta;
using SolvaNo.Data.Beta;
using SolvaNo.Data.Excel;
using SolvaNo.DialogBox;

namespace SolvaNo.Componet
{
    /// <summary>
    /// Beta计算器：公司Beta(股票收益率对指数收益率回归，BetaCalculateUtil)与行业Beta(板块成分公司Beta的算术平均)
    /// </summary>
    public partial class BetaControl : ControlBase, ISecurityCallBack
    {
        private const string TIP_STOCK_CD_INPUT = "请输入股票代码。";
        private const string TIP_NO_CALCULATE = "请先进行计算。";
        private const string TIP_NO_DATA = "没有取到足够的行情数据。";

        private delegate void CallServiceDelegate();
        private delegate void BindDelegate(BetaCompanyResultData companyResult, List<BetaCompanyResultData> fieldResults);

        private DataQuery _dataQuery = new DataQuery();
        private string _securityCode = "";
        private string _securityName = "";
        private string _indexCode = "000001.SH";
        private string _indexName = "上证指数";
        private BetaFieldConditionData _fieldCondition;
        private BetaCompanyConditionData _conditionData;
        private DataTable _dtResult;

        public BetaControl(string stockcode, string stockname)
        {
            InitializeComponent();
            _securityCode = stockcode ?? "";
            _securityName = stockname ?? "";
            txtStockCode.Text = _securityCode;
            lblStockName.Text = _securityName;
            txtIndexCode.Text = _indexCode;
            lblIndexName.Text = _indexName;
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
            _fieldCondition = null;
            btnCalculate_Click(this, EventArgs.Empty);
        }
        #endregion

        #region 计算
        /// <summary>
        /// 计算条件：最近两年、日收益率
        /// </summary>
        private BetaCompanyConditionData GetConditionData(string stockCode)
        {
            BetaCompanyConditionData condition = new BetaCompanyConditionData();
            condition.StockCode = stockCode;
            condition.IndexCode = _indexCode;
            condition.IndexName = _indexName;
            condition.CirclePeriod = CircleType.Day_1;
            condition.CalType = CalType.Normal;
            condition.DtBegin = DateTime.Now.AddYears(-2);
            condition.DtEnd = DateTime.Now.AddDays(-1);
            return condition;
        }

        /// <summary>
        /// 取股票、指数收益率并回归出一家公司的Beta
        /// </summary>
        private BetaCompanyResultData CalculateCompany(BetaCompanyConditionData condition)
        {
            string cmdStock = string.Format(Utility.GetSearchCmd(condition, DataConst.LstStockFields, true, condition.CirclePeriod), Environment.NewLine);
            string cmdIndex = string.Format(Utility.GetSearchCmd(condition, DataConst.LstIndexFields, false, condition.CirclePeriod), Environment.NewLine);
            DataSet dsStock = _dataQuery.QueryIndicate(cmdStock) as DataSet;
            DataSet dsIndex = _dataQuery.QueryIndicate(cmdIndex) as DataSet;
            DataTable dtStock = Utility.ConvertToDataTableNoneDate(dsStock, "IND_STOCKPRICE", DataConst.LstStockFields);
            DataTable dtIndex = Utility.ConvertToDataTableNoneDate(dsIndex, "IND_INDEXPRICE", DataConst.LstIndexFields);
            BetaCompanyResultData result = BetaCompanyResultData.FormatData(dtStock, dtIndex);
            // 公司Beta的回归统计：截距、拟合优度、误差与Beta的标准偏差、观察值点数
            BetaCompanyCalculateResultData r = result.BetaResultData;
            if (r != null && result.LstBetaData != null && result.LstBetaData.Count > 2)
            {
                r.Alpha = BetaCalculateUtil.CalAlpha(result.LstBetaData, r.OriginalBeta);
                r.R_Square = BetaCalculateUtil.CalRSquare(result.LstBetaData);
                r.ErrorStandardDeviation = BetaCalculateUtil.CalErrorStandardDeviation(result.LstBetaData, r.Alpha, r.OriginalBeta);
                r.BetaStandardDeviation = BetaCalculateUtil.CalBetaStandardDeviation(result.LstBetaData, r.ErrorStandardDeviation);
                r.ObserveCount = result.LstBetaData.Count;
            }
            return result;
        }

        private void QueryHandlerCalculate()
        {
            BetaCompanyResultData companyResult = null;
            List<BetaCompanyResultData> fieldResults = null;
            try
            {
                companyResult = CalculateCompany(_conditionData);
                if (_fieldCondition != null)
                {
                    fieldResults = new List<BetaCompanyResultData>();
                    foreach (string code in _fieldCondition.LstStockCd)
                    {
                        BetaCompanyResultData one = CalculateCompany(GetConditionData(code));
                        if (one.BetaResultData != null && one.LstBetaData != null && one.LstBetaData.Count > 1)
                        {
                            fieldResults.Add(one);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", "Beta计算失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new BindDelegate(DisplayResult), companyResult, fieldResults);
            }
        }

        private void DisplayResult(BetaCompanyResultData companyResult, List<BetaCompanyResultData> fieldResults)
        {
            SetButtonMode(true);
            DataTable dt = new DataTable();
            dt.Columns.Add("项目");
            dt.Columns.Add("值");
            if (companyResult == null || companyResult.BetaResultData == null || companyResult.LstBetaData == null || companyResult.LstBetaData.Count < 2)
            {
                lblTip.Text = TIP_NO_DATA;
            }
            else
            {
                lblTip.Text = "";
                BetaCompanyCalculateResultData r = companyResult.BetaResultData;
                dt.Rows.Add("股票", _securityCode + " " + _securityName);
                dt.Rows.Add("基准指数", _indexCode + " " + _indexName);
                dt.Rows.Add("原始Beta", Utility.FormatDoubleValue4Fraction(r.OriginalBeta));
                dt.Rows.Add(DataConst.BETAADJUEST, Utility.FormatDoubleValue4Fraction(r.AdjuestBeta));
                dt.Rows.Add("Alpha", Utility.FormatDoubleValue4Fraction(r.Alpha));
                dt.Rows.Add("R-Square", Utility.FormatDoubleValue4Fraction(r.R_Square));
                dt.Rows.Add("误差值标准偏差", Utility.FormatDoubleValue4Fraction(r.ErrorStandardDeviation));
                dt.Rows.Add("Beta标准偏差", Utility.FormatDoubleValue4Fraction(r.BetaStandardDeviation));
                dt.Rows.Add("观察值点数", companyResult.LstBetaData.Count.ToString());
            }
            if (fieldResults != null && _fieldCondition != null)
            {
                double weightBeta = BetaCalculateUtil.CalWeightOriginalBeta(_fieldCondition, fieldResults);
                dt.Rows.Add("行业", _fieldCondition.IndexName);
                dt.Rows.Add("加权方式", _fieldCondition.WeightWay);
                dt.Rows.Add("加权原始Beta", Utility.FormatDoubleValue4Fraction(weightBeta));
                dt.Rows.Add("加权调整Beta", Utility.FormatDoubleValue4Fraction(BetaCalculateUtil.CalWeightAdjustBeta(weightBeta)));
                dt.Rows.Add("参与计算的公司数", fieldResults.Count.ToString());
            }
            _dtResult = dt;
            grdResult.DataSource = dt;
        }

        private void SetButtonMode(bool isEnabled)
        {
            btnCalculate.Enabled = isEnabled;
            btnExcel.Enabled = isEnabled;
            btnBlock.Enabled = isEnabled;
        }
        #endregion

        #region 事件
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            string code = txtStockCode.Text.Trim();
            if (code.Length < 6)
            {
                lblTip.Text = TIP_STOCK_CD_INPUT;
                txtStockCode.Focus();
                return;
            }
            if (code != _securityCode)
            {
                _securityCode = code;
                _securityName = "";
                lblStockName.Text = "";
            }
            _indexCode = txtIndexCode.Text.Trim();
            lblTip.Text = "";
            _conditionData = GetConditionData(code);
            SetButtonMode(false);
            CallServiceDelegate del = new CallServiceDelegate(QueryHandlerCalculate);
            del.BeginInvoke(null, null);
        }

        private void txtStockCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnCalculate_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 选择基准指数
        /// </summary>
        private void btnIndex_Click(object sender, EventArgs e)
        {
            IndexSelectForm form = new IndexSelectForm();
            form.ShowDialog(this);
            if (form.Result == DialogResult.OK && !string.IsNullOrEmpty(form.IndexCode))
            {
                // 指数树的代码不带市场后缀时补上(399开头为深市，其余为沪市)，行情按带后缀的代码取
                _indexCode = form.IndexCode.Contains(".") ? form.IndexCode : form.IndexCode + (form.IndexCode.StartsWith("399") ? ".SZ" : ".SH");
                _indexName = form.IndexNm;
                txtIndexCode.Text = _indexCode;
                lblIndexName.Text = _indexName;
            }
        }

        /// <summary>
        /// 选择行业板块：板块成分公司的Beta按算术平均得出行业Beta
        /// </summary>
        private void btnBlock_Click(object sender, EventArgs e)
        {
            BlockSelectForm form = new BlockSelectForm();
            form.ShowDialog(this);
            if (form.Result == DialogResult.OK && form.LstStockCd != null && form.LstStockCd.Count > 0)
            {
                _fieldCondition = new BetaFieldConditionData();
                _fieldCondition.WeightWay = "算术平均";
                _fieldCondition.IndexName = form.BlockNm;
                _fieldCondition.LstStockCd = form.LstStockCd;
                _fieldCondition.LstStockNm = form.LstStockNm;
                btnCalculate_Click(sender, e);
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
            ExportExcelHelper.Instance.ExportToExcel(new List<ExcelOutputData> { output }, "Beta计算_" + _securityCode + ".xls");
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(DataConst.BetaPdfUrl);
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
            }
        }
        #endregion
    }
}
