/*
 * Holds two pairs of name/value lists: risk-free rates and average market returns. The two-DataSet
 * FormatData reads risk-free rates by name from the SEV_RFINTRATE table. The single-DataSet
 * overload gets them from Utility.GetNoRiskRate instead. Both compute a market return for each
 * label in DataConst.WaccMarketIncomeRate by passing a year span and one or two index codes to
 * WaccCalculateUtil.GetMarketIncomeRate. Consumers read names and values by shared index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SolvaNo.Common;

namespace SolvaNo.Data.Common
{
    /// <summary>
    /// 无风险收益率和市场收益率
    /// </summary>
    [Serializable]
    public class RateResultData
    {
        /// <summary>
        /// Each name list pairs with the value list beside it. Every name added is followed by
        /// exactly one value, so matching indexes refer to the same rate.
        /// </summary>
        private List<string> _lstNoRiskRateNm = new List<string>();
        private List<double> _lstNoRiskRateValue = new List<double>();

        private List<string> _lstMarketRateNm = new List<string>();
        private List<double> _lstMarketRateValue = new List<double>();


        public List<string> LstNoRiskRateNm 
        { 
            get { return _lstNoRiskRateNm; }
            set { _lstNoRiskRateNm = value; }
        }

        public List<double> LstNoRiskRateValue
        {
            get { return _lstNoRiskRateValue; }
            set { _lstNoRiskRateValue = value; }
        }


        public List<string> LstMarketRateNm
        {
            get { return _lstMarketRateNm; }
            set { _lstMarketRateNm = value; }
        }

        public List<double> LstMarketRateValue
        {
            get { return _lstMarketRateValue; }
            set { _lstMarketRateValue = value; }
        }


        public void Clear()
        {
            _lstNoRiskRateNm.Clear();
            _lstNoRiskRateValue.Clear(); 

            _lstMarketRateNm.Clear();
            _lstMarketRateValue.Clear(); 
        }

        /// <summary>
        /// 格式化
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static RateResultData FormatData(DataSet ds,DataSet dsIndex)
        {
            RateResultData rateResultData = new RateResultData();
            // A null ds returns an empty object, with no market returns either, even if dsIndex
            // holds data.
            if (ds != null)
            {
                // ds must contain SEV_RFINTRATE. Otherwise dtIPO is null and the Select call
                // throws.
                DataTable dtIPO = ds.Tables["SEV_RFINTRATE"];
                DataTable dtIndex = Utility.ConvertToDataTable(dsIndex, "IND_INDEXYEARLYPRICE", DataConst.LstIndexFields);

                #region 无风险收益率
                foreach (String rateNm in (SolvaNo.Common.DataConst.WaccNoRiskRateNames))
                {
                    rateResultData.LstNoRiskRateNm.Add(rateNm);
                    DataRow[] drsTemp = dtIPO.Select("STR_RATENAME = '" + rateNm + "'");
                    if (drsTemp != null && drsTemp.Length > 0)
                    {
                        // Only the first matching row's RATE is used. When there is no match, 0 is
                        // added instead, which keeps the values aligned with the names.
                        foreach (DataRow dr in drsTemp)
                        {
                            rateResultData.LstNoRiskRateValue.Add(DBDataConverter.ConvertToDouble(dr["RATE"]));
                            break;
                        }
                    }
                    else
                    {
                        rateResultData.LstNoRiskRateValue.Add(0);
                    }
                }
                #endregion



                #region 市场平均收益率

                // A null index table leaves the market lists empty while the risk-free lists are
                // still filled.
                if (dtIndex != null)
                {
                    foreach (String name in SolvaNo.Common.DataConst.WaccMarketIncomeRate)
                    {
                        rateResultData.LstMarketRateNm.Add(name);

                        #region 计算市场平均收益率

                        // Labels are matched as exact strings. A label in DataConst that is not
                        // listed here falls to default and gets 0, which keeps the name and value
                        // lists the same length.
                        switch (name)
                        {
                            case "10年沪深指数平均收益":
                                rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex,10, "000001.SH", "399001.SZ"));                              
                                break;
                            case "10年上证综指平均收益":
                                rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex,10, "000001.SH"));                              
                                break;
                            case "5年沪深指数平均收益":
                                rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex,5, "000001.SH", "399001.SZ"));                               
                                break;
                            case "5年沪深300指数平均收益":
                                rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex,5, "000300.SH"));                              
                                break;
                            case "5年上证综指平均收益":
                                rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex,5, "000001.SH"));                               
                                break;
                            default:
                                rateResultData.LstMarketRateValue.Add(0);
                                break;
                        }
                        #endregion
                    }
                }   

                #endregion
            }
            return rateResultData;
        }



        /// <summary>
        ///  单个格式化
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static RateResultData FormatData(DataSet dsIndex)
        {
            RateResultData rateResultData = new RateResultData();           
            DataTable dtIndex = Utility.ConvertToDataTable(dsIndex, "IND_INDEXYEARLYPRICE", DataConst.LstIndexFields);

            #region 无风险收益率

            List<String> lstNoRiskrateNmTemp = new List<String>();
            // Names come back through the ref list and values as the return value, and both
            // replace the current lists wholesale. Their alignment therefore rests on
            // GetNoRiskRate.
            rateResultData.LstNoRiskRateValue = SolvaNo.Common.Utility.GetNoRiskRate(ref lstNoRiskrateNmTemp);
            rateResultData.LstNoRiskRateNm = lstNoRiskrateNmTemp;

            #endregion


            #region 市场平均收益率

            // Same market-return mapping as the other overload. Here the risk-free rates are
            // filled regardless of whether the index table converted.
            if (dtIndex != null)
            {
                foreach (String name in SolvaNo.Common.DataConst.WaccMarketIncomeRate)
                {
                    rateResultData.LstMarketRateNm.Add(name);

                    #region 计算市场平均收益率

                    switch (name)
                    {
                        case "10年沪深指数平均收益":
                            rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex, 10, "000001.SH", "399001.SZ"));
                            break;
                        case "10年上证综指平均收益":
                            rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex, 10, "000001.SH"));
                            break;
                        case "5年沪深指数平均收益":
                            rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex, 5, "000001.SH", "399001.SZ"));
                            break;
                        case "5年沪深300指数平均收益":
                            rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex, 5, "000300.SH"));
                            break;
                        case "5年上证综指平均收益":
                            rateResultData.LstMarketRateValue.Add(SolvaNo.Calculate.WACC.WaccCalculateUtil.GetMarketIncomeRate(dtIndex, 5, "000001.SH"));
                            break;
                        default:
                            rateResultData.LstMarketRateValue.Add(0);
                            break;
                    }
                    #endregion
                }
            }

            #endregion

            return rateResultData;
        }


        
    }
}
