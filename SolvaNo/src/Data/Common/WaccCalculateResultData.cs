/*
 * Holds the inputs and results of a weighted average cost of capital calculation for one stock,
 * and Clear restores its starting defaults. One FormatData builds it from queried stock, index and
 * financial DataSets. It computes beta through BetaCompanyResultData, debts and market value
 * through WaccCalculateUtil, then equity cost, debt cost, total capital and the weighted cost. The
 * other FormatData takes beta, debts and stock values from manual input and runs the same last
 * four steps. Each of those steps is handed the partly filled object after the earlier ones have
 * set their fields.
 */
using System;
using System.Data;
using SolvaNo.Common;
using SolvaNo.Calculate.WACC;
using SolvaNo.Data.Beta;

namespace SolvaNo.Data.Common
{
    #region Wacc计算结果数据
    /// <summary>
    /// Wacc计算结果数据
    /// </summary>
    public class WaccCalculateResultData
    {
        /// <summary>
        /// Starts as an empty string rather than null; Clear resets it the same way.
        /// </summary>
        private string _stockCd = "";

        private double _commonStockValue;

        private double _priorityStockValue;

        private double _shortDebt;

        private double _longDebt;

        private double _beta;

        private double _stockRightCost;

        private double _shortRate;

        private double _longRate;

        private double _shareAdjustRatio;

        private double _incomeTaxRate;

        private double _debtCost;

        private double _weigAverCapitalCost;

        private double _totalCapital;

        /// <summary>
        /// DateTime.MaxValue marks no report date. Neither FormatData sets it, so it keeps this
        /// value unless a caller assigns it.
        /// </summary>
        private DateTime _reportDate = DateTime.MaxValue;

        /// <summary>
        /// Empty by default and restored to empty by Clear; neither FormatData fills it.
        /// </summary>
        private string _reportPeriod = "";

        #region 属性

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCd
        {
            get { return _stockCd; }
            set { _stockCd = value; }
        }

        /// <summary>
        /// 普通股票价值
        /// </summary>
        public double CommonStockValue
        {
            get { return _commonStockValue; }
            set { _commonStockValue = value; }
        }

        /// <summary>
        /// 优先股票价值
        /// </summary>
        public double PriorityStockValue
        {
            get { return _priorityStockValue; }
            set { _priorityStockValue = value; }
        }

        /// <summary>
        /// 短期负债
        /// </summary>
        public double ShortDebt
        {
            get { return _shortDebt; }
            set { _shortDebt = value; }
        }

        /// <summary>
        /// 长期负债
        /// </summary>
        public double LongDebt
        {
            get { return _longDebt; }
            set { _longDebt = value; }
        }

        /// <summary>
        /// BETA
        /// </summary>
        public double Beta
        {
            get { return _beta; }
            set { _beta = value; }
        }

        /// <summary>
        /// 股权成本
        /// </summary>
        public double StockRightCost
        {
            get { return _stockRightCost; }
            set { _stockRightCost = value; }
        }

        /// <summary>
        /// 短期负债资本成本
        /// </summary>
        public double ShortRate
        {
            get { return _shortRate; }
            set { _shortRate = value; }
        }

        /// <summary>
        /// 长期负债资本成本
        /// </summary>
        public double LongRate
        {
            get { return _longRate; }
            set { _longRate = value; }
        }

        /// <summary>
        /// 股价调整比例系数
        /// </summary>
        public double ShareAdjustRatio
        {
            get { return _shareAdjustRatio; }
            set { _shareAdjustRatio = value; }
        }

        /// <summary>
        /// 所得税率
        /// </summary>
        public double IncomeTaxRate
        {
            get { return _incomeTaxRate; }
            set { _incomeTaxRate = value; }
        }

        /// <summary>
        /// 负债成本
        /// </summary>
        public double DebtCost
        {
            get { return _debtCost; }
            set { _debtCost = value; }
        }

        /// <summary>
        /// 加权平均资本成本
        /// </summary>
        public double WeigAverCapitalCost
        {
            get { return _weigAverCapitalCost; }
            set { _weigAverCapitalCost = value; }
        }

        /// <summary>
        /// 总资本
        /// </summary>
        public double TotalCapital
        {
            get { return _totalCapital; }
            set { _totalCapital = value; }
        }

        /// <summary>
        /// 最新报告时间
        /// </summary>
        public DateTime ReportDate
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }

        /// <summary>
        /// 最新报告期
        /// </summary>
        public string ReportPeriod
        {
            get { return _reportPeriod; }
            set { _reportPeriod = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            // Resets every field to the values the field initializers give, so a cleared object
            // matches a newly built one.
            this._stockCd = "";
            this._commonStockValue = 0.0;
            this._priorityStockValue = 0.0;
            this._shortDebt = 0.0;
            this._longDebt = 0.0;
            this._beta = 0.0;
            this._stockRightCost = 0.0;
            this._shortRate = 0.0;
            this._longRate = 0.0;
            this._shareAdjustRatio = 0.0;
            this._incomeTaxRate = 0.0;
            this._debtCost = 0.0;
            this._weigAverCapitalCost = 0.0;
            this._totalCapital = 0.0;
            this._reportDate = DateTime.MaxValue;
            this._reportPeriod = "";
        }

        /// <summary>
        /// 格式化Wacc计算结果数据
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="dsStock"></param>
        /// <param name="dsIndex"></param>
        /// <param name="dsFinancial"></param>
        /// <returns></returns>
        public static WaccCalculateResultData FormatData(WaccCalculateConditionData conditionData, DataSet dsStock, DataSet dsIndex, DataSet dsFinancial)
        {
            WaccCalculateResultData data = new WaccCalculateResultData();

            try
            {
                // If any of the three DataSets is null, the calculation is skipped and a result
                // holding only defaults, including an empty stock code, is returned. The finally
                // block still disposes the DataSets that are not null.
                if (dsStock != null && dsIndex != null && dsFinancial != null)
                {
                    //数据处理，目的是只保留共同交易日的数据
                    System.Data.DataTable tabStock = Utility.ConvertToDataTableNoneDate(dsStock, "IND_STOCKPRICE", DataConst.LstStockFields);
                    // The table names looked up here must match the DataTableName values given
                    // when the queries were built, such as IND_STOCKPRICE and IND_INDEXPRICE.
                    System.Data.DataTable tabIndex = Utility.ConvertToDataTableNoneDate(dsIndex, "IND_INDEXPRICE", DataConst.LstIndexFields);
                    System.Data.DataTable tabFinancial = Utility.ConvertToDataTableNoneDate(dsFinancial, "SEV_FINANCIALDATA", DataConst.LstFinancialDataFields);
                    // The market value table is also read from dsFinancial, through
                    // ConvertToDataTable rather than the NoneDate variant used for the other
                    // three.
                    System.Data.DataTable tabStockValue = Utility.ConvertToDataTable(dsFinancial, "SEV_SNEWMKTVALUE", DataConst.LstStockValueFields);

                    //格式化参数
                    data.StockCd = conditionData.StockCode;
                    data.ShortRate = conditionData.ShortRate;
                    data.LongRate = conditionData.LongRate;
                    data.ShareAdjustRatio = conditionData.ShareAdjustRatio;
                    data.IncomeTaxRate = conditionData.IncomeTaxRate;

                    //计算beta值
                    BetaCompanyResultData betaResultData = BetaCompanyResultData.FormatData(tabStock, tabIndex);
                    // The adjusted beta is rounded to two decimals before being stored, so later
                    // steps handed this object see the rounded value.
                    data.Beta = Math.Round(betaResultData.BetaResultData.AdjuestBeta, 2);

                    //处理自由股票市场价值 的取数（将股本结构变化日期（最近一次）的数据删掉）
                    if (betaResultData.IsOneDiffObserveCount && tabStockValue != null && tabStockValue.Rows.Count > 1)
                    {
                        // The row count check keeps at least one row for CalSecurityMarketValue
                        // after the first row is removed.
                        tabStockValue.Rows.RemoveAt(0);
                    }

                    //计算短期负责
                    data.ShortDebt = WaccCalculateUtil.CalShortTermDebt(tabFinancial);

                    //计算长期负债
                    data.LongDebt = WaccCalculateUtil.CalLongTermLoan(tabFinancial);

                    //计算证券市场价值
                    data.CommonStockValue = WaccCalculateUtil.CalSecurityMarketValue(tabStockValue); 
                    
                    //计算股权成本
                    data.StockRightCost = WaccCalculateUtil.CalEquityCost(conditionData, data);

                    //计算债务成本
                    data.DebtCost = WaccCalculateUtil.CalDebtCost(data);

                    //计算总资本
                    data.TotalCapital = WaccCalculateUtil.CalTotalCapital(data);

                    //计算加权平均资本成本
                    data.WeigAverCapitalCost = WaccCalculateUtil.CalWeighingAverageCost(data);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Every non-null input DataSet is cleared and disposed whether the calculation
                // succeeded, threw or was skipped, so callers must not use them after this call.
                // Setting the parameters to null only affects this method's copies.
                if (dsStock != null)
                {
                    dsStock.Tables.Clear();
                    dsStock.Dispose();
                    dsStock = null;
                }

                if (dsIndex != null)
                {
                    dsIndex.Tables.Clear();
                    dsIndex.Dispose();
                    dsIndex = null;
                }

                if (dsFinancial != null)
                {
                    dsFinancial.Tables.Clear();
                    dsFinancial.Dispose();
                    dsFinancial = null;
                }
            }

            // On this path PriorityStockValue is never set and stays 0.
            return data;
        }

        /// <summary>
        /// 根据手工输入格式化Wacc计算结果数据
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        public static WaccCalculateResultData FormatData(WaccCalculateConditionData conditionData)
        {
            // Manual-input path: nothing is queried or disposed, and the entered beta is used
            // without rounding.
            WaccCalculateResultData data = new WaccCalculateResultData();

            //格式化参数
            data.StockCd = conditionData.StockCode;
            data.ShortRate = conditionData.ShortRate;
            data.LongRate = conditionData.LongRate;
            data.ShareAdjustRatio = conditionData.ShareAdjustRatio;
            data.IncomeTaxRate = conditionData.IncomeTaxRate;

            //手工输入
            data.Beta = conditionData.Beta;
            // Debts and stock values come straight from the conditions, including
            // PriorityStockValue, which the query path leaves at 0.
            data.ShortDebt = conditionData.ShortDebt;
            data.LongDebt = conditionData.LongDebt;
            data.CommonStockValue = conditionData.CommonStockValue;
            data.PriorityStockValue = conditionData.PriorityStockValue;

            //计算股权成本
            data.StockRightCost = WaccCalculateUtil.CalEquityCost(conditionData, data);

            //计算债务成本
            data.DebtCost = WaccCalculateUtil.CalDebtCost(data);

            //计算总资本
            data.TotalCapital = WaccCalculateUtil.CalTotalCapital(data);

            //计算加权平均资本成本
            data.WeigAverCapitalCost = WaccCalculateUtil.CalWeighingAverageCost(data);

            return data;
        }

        #endregion
    }
    #endregion
}
