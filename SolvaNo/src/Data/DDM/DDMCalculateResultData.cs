/*
 * Computes DDM results for a stock under a default case and two scenarios. The first FormatData
 * reads stock and index price tables plus financial tables. It derives an adjusted Beta, takes
 * cached market value as cost and the latest annual per-share figure, then computes premium,
 * capital cost, theoretical price, internal return rate and relative cost price. It writes the
 * fetched inputs back into the default condition and copies the result into both scenarios. The
 * second FormatData recomputes all three cases from their conditions alone through
 * GetDdmSingleResultData.
 */
using System;
using System.Data;
using SolvaNo.Data.Beta;

namespace SolvaNo.Data.DDM
{  
    /// <summary>
    /// DDM计算结果
    /// </summary>
    [Serializable]
    class DdmCalculateResultData
    {
        /// <summary>
        /// Each case result is created up front, so Clear can call Clear on all three without null
        /// checks.
        /// </summary>
        private DdmSingleResultData _defaultResultData = new DdmSingleResultData();
        /// <summary>
        /// 默认计算结果数据
        /// </summary>
        public DdmSingleResultData DefaultResultData
        {
            get { return _defaultResultData; }
            set { _defaultResultData = value; }
        }
        private DdmSingleResultData _scene1ResultData = new DdmSingleResultData();
        /// <summary>
        /// 场景一计算结果数据
        /// </summary>
        public DdmSingleResultData Scene1ResultData
        {
            get { return _scene1ResultData; }
            set { _scene1ResultData = value; }
        }
        private DdmSingleResultData _scene2ResultData = new DdmSingleResultData();
        /// <summary>
        /// 场景二计算结果数据
        /// </summary>
        public DdmSingleResultData Scene2ResultData
        {
            get { return _scene2ResultData; }
            set { _scene2ResultData = value; }
        }

        public void Clear()
        {
            _defaultResultData.Clear();
            _scene1ResultData.Clear();
            _scene2ResultData.Clear();
        }


        /// <summary>
        /// Disposes all three DataSets in its finally block whether or not the calculation
        /// succeeds, so callers must not use them afterwards. When dsStock or dsIndex is null, the
        /// calculation is skipped and a result with zeroed fields is returned.
        /// </summary>
        public static DdmCalculateResultData FormatData(DdmCalculateConditionData conditionData, DataSet dsStock, DataSet dsIndex, DataSet dsFinancail)
        {
            var ddmResultData = new DdmCalculateResultData();
            try
            {
                if (dsStock != null && dsIndex != null )
                {
                    // Only dt and dt2 are tested for null and rows below. Missing financial data
                    // therefore leaves cost and the per-share figure at zero.
                    DataTable dt =
                        SolvaNo.Common.Utility.ConvertToDataTableNoneDate(dsFinancail, "SEV_LANNUALREPDPS",
                                                                  SolvaNo.Common.DataConst.LstLatestAnnualReRdRsFields);
                    DataTable dt2 =
                        SolvaNo.Common.Utility.ConvertToDataTableNoneDate(dsFinancail, "SEV_SNEWMKTVALUE",
                                                                  SolvaNo.Common.DataConst.LstStockValueFields);
                    DataTable dt3 = SolvaNo.Common.Utility.ConvertToDataTableNoneDate(dsStock, "IND_STOCKPRICE",
                                                                              SolvaNo.Common.DataConst.LstStockFields);
                    DataTable dt4 = SolvaNo.Common.Utility.ConvertToDataTableNoneDate(dsIndex, "IND_INDEXPRICE",
                                                                              SolvaNo.Common.DataConst.LstIndexFields);
                    DdmSingleConditionData conditionInfo = conditionData.DefaultConditionData;
                    var resultData = new DdmSingleResultData();
                    //增长率计算方式在外面决定，以便生成Condition的参数
                    var betaResultData = BetaCompanyResultData.FormatData(dt3, dt4);
                    resultData.Beta = Math.Round(betaResultData.BetaResultData.AdjuestBeta,2);
                    conditionInfo.Beta = resultData.Beta;

                    //如果有缓存市值数据则以缓存市值代替成本
                    if (dt2 != null && dt2.Rows.Count > 0)
                    {
                        // Takes the first row whose NEW cell is not empty as the cost and stops.
                        // If every row is empty, the cost stays 0, and that 0 still overwrites the
                        // condition's cost.
                        foreach (DataRow rowStockValue in dt2.Rows)
                        {
                            if (rowStockValue["NEW"].ToString() != "")
                            {
                                resultData.Cost = DBDataConverter.ConvertToDouble(rowStockValue["NEW"]);
                                break;
                            }
                        }

                        conditionInfo.Cost = resultData.Cost;
                    }
                    
                    //最近年报每股收益
                    if (dt != null && dt.Rows.Count > 0)
                    {

                        // Only the first row is read, and the value feeds both the result and the
                        // default condition.
                        resultData.YearProfitPerShare = DBDataConverter.ConvertToDouble(dt.Rows[0]["LatestDPS"]);
                        conditionInfo.YearProfitPerShare = resultData.YearProfitPerShare;
                    }
                    //风险溢价=市场风险利率-无风险利率，资本成本=无风险利率+Beta值*风险溢价，理论价格，公允收益率，相对成本价格

                    resultData.PremiumPrice = conditionInfo.MarketRate - conditionInfo.NoRiskRate;
                    // With a no-risk rate of 0.03, a market rate of 0.08 and a Beta of 1.2, the
                    // premium is 0.05 and the capital cost is 0.03 + 1.2 × 0.05 = 0.09.
                    resultData.CapitalCost = conditionInfo.NoRiskRate + (resultData.Beta * resultData.PremiumPrice);
                    resultData.TheoreticalPrice = Calculate.DDM.DdmCalculateUtil.CalTheoreticalPrice(conditionData.Type,conditionInfo, resultData, resultData.YearProfitPerShare);
                    //计算内部收益率
                    if (resultData.YearProfitPerShare == 0)
                    {
                        // A zero per-share figure skips the internal return rate call and reports
                        // 0.
                        resultData.InternalReturnRate = 0;
                    }
                    else
                    {
                        resultData.InternalReturnRate = Calculate.DDM.DdmCalculateUtil.CalInternalReturnRate(conditionData.Type,conditionInfo, resultData, resultData.Cost, resultData.YearProfitPerShare);
                    }
                    //相对成本价格=理论价格/成本-1
                    if (resultData.TheoreticalPrice == 0 || (resultData.Cost == 1) || resultData.Cost == 0)
                    {
                        // Reported as 0 when the theoretical price is 0 or the cost is 0 or 1.
                        // Otherwise a theoretical price of 12 over a cost of 10 gives 12 / 10 − 1
                        // = 0.2.
                        resultData.RelativeCostPrice = 0;
                    }
                    else
                    {
                        resultData.RelativeCostPrice = (resultData.TheoreticalPrice / resultData.Cost) - 1;
                    }
                    ddmResultData.DefaultResultData = resultData;
                    // The scenarios get separate copies, so later edits to a scenario result leave
                    // the default untouched.
                    ddmResultData.Scene1ResultData = resultData.Copy();
                    ddmResultData.Scene2ResultData = resultData.Copy();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Tables are cleared and the DataSets disposed even after an exception. Setting
                // the parameters to null only changes this method's locals.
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
                if (dsFinancail != null)
                {
                    dsFinancail.Tables.Clear();
                    dsFinancail.Dispose();
                    dsFinancail = null;
                }
            }
            return ddmResultData;
        }


        /// <summary>
        /// Recomputes the three cases from their stored conditions without any data access, and all
        /// three use the shared IncreaseType.
        /// </summary>
        public static DdmCalculateResultData FormatData(DdmCalculateConditionData conditionData)
        {
            var calculateResultData = new DdmCalculateResultData();

            calculateResultData.DefaultResultData = GetDdmSingleResultData(conditionData,conditionData.DefaultConditionData);
            calculateResultData.Scene1ResultData = GetDdmSingleResultData(conditionData, conditionData.Scene1ConditionData);
            calculateResultData.Scene2ResultData = GetDdmSingleResultData(conditionData, conditionData.Scene2ConditionData);
            return calculateResultData;
        }

        /// <summary>
        /// Uses the same formulas as the data-driven path, but cost, the per-share figure and Beta
        /// come from the condition, and the guards test the condition's cost. The result object is
        /// passed to the helpers once its Beta, premium and capital cost are set.
        /// </summary>
        private static DdmSingleResultData GetDdmSingleResultData(DdmCalculateConditionData conditionData,DdmSingleConditionData singleConditionData )
        {
            var singleResultData = new DdmSingleResultData();
            singleResultData.Cost = singleConditionData.Cost;
            singleResultData.YearProfitPerShare = singleConditionData.YearProfitPerShare;
            singleResultData.Beta = singleConditionData.Beta;
            singleResultData.PremiumPrice = singleConditionData.MarketRate - singleConditionData.NoRiskRate;
            singleResultData.CapitalCost = singleConditionData.NoRiskRate +
                                           (singleResultData.Beta *
                                            singleResultData.PremiumPrice);
            singleResultData.TheoreticalPrice =
                Calculate.DDM.DdmCalculateUtil.CalTheoreticalPrice(conditionData.Type,
                                                               singleConditionData, singleResultData,
                                                               singleConditionData.YearProfitPerShare);
            //计算内部收益率
            if (singleConditionData.YearProfitPerShare == 0)
            {
                singleResultData.InternalReturnRate = 0;
            }
            else
            {
                singleResultData.InternalReturnRate =
                    Calculate.DDM.DdmCalculateUtil.CalInternalReturnRate(conditionData.Type,
                                                                     singleConditionData, singleResultData,
                                                                     singleConditionData.Cost,
                                                                     singleConditionData.YearProfitPerShare);
            }
            //相对成本价格=理论价格/成本-1
            if (singleResultData.TheoreticalPrice == 0 || (singleConditionData.Cost == 1) || singleConditionData.Cost == 0)
            {
                singleResultData.RelativeCostPrice = 0;
            }
            else
            {
                singleResultData.RelativeCostPrice = (singleResultData.TheoreticalPrice / singleConditionData.Cost) - 1;
            }

            return singleResultData;
        }
      
    }
}
