/*
 * Gathers field-level beta results: per-stock display rows, company results, a weighted aggregate,
 * and a count of requested stocks that came back without a row. FormatDataByIndexDataService reads
 * columns by position and takes adjusted betas as delivered. FormatData reads named columns from a
 * DataSet and derives the adjusted betas itself. Both paths keep only rows whose code is in the
 * condition's code list and build the aggregate only when at least one row matched. Both also
 * record how many requested codes are missing. A separate export helper rebuilds display rows from
 * company results.
 */
using System;
using System.Collections.Generic;

namespace SolvaNo.Data.Beta
{
    /// <summary>
    /// 贝塔系数字段计算结果
    /// </summary>
    [Serializable]
    public class BetaFieldResultData : BetaBaseResultData
    {
        /// <summary>
        /// The lists start non-null. This lets the Count checks in both format methods run even
        /// when no table was converted.
        /// </summary>
        private List<BetaFieldDisplayData> _lstBetaFieldDisplayData = new List<BetaFieldDisplayData>();
        private List<BetaCompanyResultData> _lstBetaCompanyResultData = new List<BetaCompanyResultData>();

        /// <summary>
        /// Stays a default instance unless at least one display row was produced.
        /// </summary>
        private BetaFiledCalculateResultData _filedBetaResultData = new BetaFiledCalculateResultData();

        /// <summary>
        /// The number of requested codes with no matching row. For example, 10 codes requested and
        /// 7 rows matched gives 3. When no table arrives at all, it equals the full requested
        /// count.
        /// </summary>
        private int _satifyListingOffMarketCount = 0;       

        public List<BetaFieldDisplayData> LstBetaFieldDisplayData
        {
            get { return _lstBetaFieldDisplayData; }
            set { _lstBetaFieldDisplayData = value; }
        }

        public List<BetaCompanyResultData> LstBetaCompanyResultData
        {
            get { return _lstBetaCompanyResultData; }
            set { _lstBetaCompanyResultData = value; }
        }

        public BetaFiledCalculateResultData FiledBetaResultData
        {
            get { return _filedBetaResultData; }
            set { _filedBetaResultData = value; }
        }

        public int SatifyListingOffMarketCount
        {
            get { return _satifyListingOffMarketCount; }
            set { _satifyListingOffMarketCount = value; }
        }

        /// <summary>
        /// 清 除
        /// </summary>
        public void Clear()
        {
            // Empties the existing collections in place instead of replacing them, so any other
            // holder of these list references also sees them emptied.
            _lstBetaFieldDisplayData.Clear();
            _lstBetaCompanyResultData.Clear();
            _filedBetaResultData.Clear();
            _satifyListingOffMarketCount = 0;

        }

        /// <summary>
        /// 格式化 贝塔 ，通过IndexDataService取数
        /// </summary>
        /// <param name="dtResult"></param>
        /// <returns></returns>
        public static BetaFieldResultData FormatDataByIndexDataService(BetaFieldConditionData conditionData, System.Data.DataTable dtResult)
        {
            BetaFieldResultData betaFieldResultData = new BetaFieldResultData();

            // A null table leaves the display list empty and the aggregate at its default, and
            // counts every requested code as missing.
            if (dtResult != null)
            {                
               
                //设置公司贝塔指标
                betaFieldResultData.LstBetaFieldDisplayData = ConvertToBetaFieldDisplayDataByIndexDataService(conditionData, dtResult);
               if (betaFieldResultData.LstBetaFieldDisplayData != null && betaFieldResultData.LstBetaFieldDisplayData.Count > 0)
               {
                   //计算字段的加权指标                 
                   betaFieldResultData.FiledBetaResultData = BetaFiledCalculateResultData.FormatData(conditionData, betaFieldResultData.LstBetaFieldDisplayData);
               }

               // Only a shortfall is recorded. If duplicate codes in the table produce more rows
               // than there are requested codes, the count stays at 0.
               if (conditionData.LstStockCd.Count > betaFieldResultData.LstBetaFieldDisplayData.Count)
               {
                   betaFieldResultData.SatifyListingOffMarketCount = conditionData.LstStockCd.Count - betaFieldResultData.LstBetaFieldDisplayData.Count;                 
               }
                
            }

            else
            {
                betaFieldResultData.SatifyListingOffMarketCount = conditionData.LstStockCd.Count;                
            }

            return betaFieldResultData;
        }


        /// <summary>
        /// 转换成贝塔显示的结构数据,通过IndexDataService取数
        /// </summary>
        public static List<BetaFieldDisplayData> ConvertToBetaFieldDisplayDataByIndexDataService(BetaFieldConditionData conditionData, System.Data.DataTable dtResult)
        {
            List<BetaFieldDisplayData> lstBetaFieldDisplayDatas = new List<BetaFieldDisplayData>();
            BetaFieldDisplayData betaFieldDisplayData = null;
            String stockCdTemp = "";
            int index = -1;
            // Columns are read by position: code at 0, then 13 values in a fixed order up to index
            // 13. Index is reset to -1 for each row so that the first ++index reads column 0. A
            // reordered report silently misassigns values, and a narrower table throws.
            foreach (System.Data.DataRow dr in dtResult.Rows)
            {
                index = -1;
                betaFieldDisplayData = new BetaFieldDisplayData();
                stockCdTemp = dr[++index].ToString();
                // Rows for codes that were not requested are dropped. The name is taken at the
                // index of the code's first occurrence in LstStockCd.
                if (conditionData.LstStockCd.Contains(stockCdTemp))
                {
                    betaFieldDisplayData.StockCd = stockCdTemp;
                    if (conditionData.LstStockCd.Contains(stockCdTemp))
                    {
                        betaFieldDisplayData.StockNm = conditionData.LstStockNm[conditionData.LstStockCd.IndexOf(stockCdTemp)];
                    }

                    // On this path the adjusted and leverage-removed betas are taken as delivered,
                    // with no 0.67/0.33 adjustment applied.
                    betaFieldDisplayData.LatestValue = DBDataConverter.ConvertToDouble(dr[++index]);                 
                    betaFieldDisplayData.OriginalBeta = DBDataConverter.ConvertToDouble(dr[++index]);                  
                    betaFieldDisplayData.AdjuestBeta = DBDataConverter.ConvertToDouble(dr[++index]);                   
                    betaFieldDisplayData.EliminateLeverOriginalBeta = DBDataConverter.ConvertToDouble(dr[++index]);                  
                    betaFieldDisplayData.EliminateLeverAdjustBeta = DBDataConverter.ConvertToDouble(dr[++index]);                 
                    betaFieldDisplayData.Alpha = DBDataConverter.ConvertToDouble(dr[++index]);                    
                    betaFieldDisplayData.R_Square = DBDataConverter.ConvertToDouble(dr[++index]);                  
                    betaFieldDisplayData.ErrorStandardDeviation = DBDataConverter.ConvertToDouble(dr[++index]);
                    betaFieldDisplayData.BetaStandardDeviation = DBDataConverter.ConvertToDouble(dr[++index]);
                    betaFieldDisplayData.ObserveCount = DBDataConverter.ConvertToInt(dr[++index]);
                    betaFieldDisplayData.TotalShare = DBDataConverter.ConvertToLong(dr[++index]);                  
                    betaFieldDisplayData.CShare = DBDataConverter.ConvertToLong(dr[++index]); 
                    betaFieldDisplayData.TotalValue = DBDataConverter.ConvertToDouble(dr[++index]);                   
                    lstBetaFieldDisplayDatas.Add(betaFieldDisplayData);
                }
            }
            return lstBetaFieldDisplayDatas;
        }

        /// <summary>
        /// 格式化 字段贝塔
        /// </summary>
        /// <param name="dtResult"></param>
        /// <returns></returns>
        public static BetaFieldResultData FormatData(BetaFieldConditionData conditionData, System.Data.DataSet dsFieldBeta, System.Data.DataSet dsFinancialBeta,
            List<String> lstFields)
        {
            BetaFieldResultData betaFieldResultData = new BetaFieldResultData();
            try
            {
               
                if (dsFieldBeta != null)
                {
                    // Converts the FieldBetaTableName table limited to lstFields. If the result is
                    // null, the display list stays empty and every requested code is counted as
                    // missing below.
                    System.Data.DataTable dtRefFieldBeta = SolvaNo.Common.Utility.ConvertToDataTableNoneDate(dsFieldBeta, "FieldBetaTableName", lstFields);
                    if (dtRefFieldBeta != null)
                    {
                        //设置公司贝塔指标
                        betaFieldResultData.LstBetaFieldDisplayData = ConvertToBetaFieldDisplayData(conditionData, dtRefFieldBeta);
                    }

                    //计算字段的加权指标
                    if (betaFieldResultData.LstBetaFieldDisplayData != null && betaFieldResultData.LstBetaFieldDisplayData.Count > 0)
                    {
                        betaFieldResultData.FiledBetaResultData = BetaFiledCalculateResultData.FormatData(conditionData, betaFieldResultData.LstBetaFieldDisplayData);
                    }

                    // Same shortfall rule as the positional path: only a positive difference is
                    // stored.
                    if (conditionData.LstStockCd.Count > betaFieldResultData.LstBetaFieldDisplayData.Count)
                    {
                        betaFieldResultData.SatifyListingOffMarketCount = conditionData.LstStockCd.Count - betaFieldResultData.LstBetaFieldDisplayData.Count;
                    }
                }

                else
                {
                   
                    betaFieldResultData.SatifyListingOffMarketCount = conditionData.LstStockCd.Count;
                }

            }
            catch (Exception ex)
            {
                // Exceptions propagate to the caller after the finally block runs.
                throw ex;
            }
            finally
            {
                // The caller's DataSet has its tables cleared and is disposed on every path,
                // including failure. Callers must not use it after this call.
                if (dsFieldBeta != null)
                {
                    dsFieldBeta.Tables.Clear();
                    dsFieldBeta.Dispose();
                }
              
                dsFieldBeta = null;
              
            }


            return betaFieldResultData;
        }

        /// <summary>
        /// 转换成贝塔显示的结构数据
        /// </summary>
        public static List<BetaFieldDisplayData> ConvertToBetaFieldDisplayData(BetaFieldConditionData conditionData, System.Data.DataTable dtResult)
        {
            List<BetaFieldDisplayData> lstBetaFieldDisplayDatas = new List<BetaFieldDisplayData>();
            BetaFieldDisplayData betaFieldDisplayData = null;
            String stockCdTemp = "";
            foreach (System.Data.DataRow dr in dtResult.Rows)
            {
                betaFieldDisplayData = new BetaFieldDisplayData();
                // Columns are read by name. A table lacking SecuCode or any later column throws,
                // and that exception reaches the caller.
                stockCdTemp = dr["SecuCode"].ToString();
                if (conditionData.LstStockCd.Contains(stockCdTemp))
                {
                    betaFieldDisplayData.StockCd = stockCdTemp;
                    if (conditionData.LstStockCd.Contains(stockCdTemp))
                    {
                        betaFieldDisplayData.StockNm = conditionData.LstStockNm[conditionData.LstStockCd.IndexOf(stockCdTemp)];
                    }

                    betaFieldDisplayData.LatestValue = DBDataConverter.ConvertToDouble(dr["NEW"]);
                    betaFieldDisplayData.OriginalBeta = DBDataConverter.ConvertToDouble(dr["DEC_BETA"]);

                    // Adjusted beta is 0.67 × raw + 0.33, except that a raw value of exactly 0
                    // stays 0 instead of becoming 0.33. For example, raw 1.2 gives 0.804 + 0.33 =
                    // 1.134.
                    if (0 == betaFieldDisplayData.OriginalBeta)
                    {
                        betaFieldDisplayData.AdjuestBeta = betaFieldDisplayData.OriginalBeta;
                    }
                    else
                    {
                        betaFieldDisplayData.AdjuestBeta = betaFieldDisplayData.OriginalBeta * 0.67 + 0.33;
                    }

                    betaFieldDisplayData.EliminateLeverOriginalBeta = DBDataConverter.ConvertToDouble(dr["DEC_TBETA"]);

                    // Same rule for the leverage-removed beta. For example, raw 0.9 gives 0.603 +
                    // 0.33 = 0.933, and raw 0 gives 0.
                    if (0 == betaFieldDisplayData.EliminateLeverOriginalBeta)
                    {
                        betaFieldDisplayData.EliminateLeverAdjustBeta = betaFieldDisplayData.EliminateLeverOriginalBeta;
                    }
                    else
                    {
                        betaFieldDisplayData.EliminateLeverAdjustBeta = betaFieldDisplayData.EliminateLeverOriginalBeta * 0.67 + 0.33;
                    }


                    betaFieldDisplayData.Alpha = DBDataConverter.ConvertToDouble(dr["Alpha"]);
                    betaFieldDisplayData.R_Square = DBDataConverter.ConvertToDouble(dr["R2"]);
                    betaFieldDisplayData.ErrorStandardDeviation = DBDataConverter.ConvertToDouble(dr["NONSYSRISK"]);
                    betaFieldDisplayData.BetaStandardDeviation = DBDataConverter.ConvertToDouble(dr["DEC_BETASTD"]);
                    betaFieldDisplayData.ObserveCount = DBDataConverter.ConvertToInt(dr["FA_BETASAMPLENUM"]);
                    betaFieldDisplayData.TotalShare = DBDataConverter.ConvertToLong(dr["ZGB"]);
                    betaFieldDisplayData.CShare = DBDataConverter.ConvertToLong(dr["LTAG"]);

                    betaFieldDisplayData.TotalValue = DBDataConverter.ConvertToDouble(dr["ZSZ"]);
                   
                    lstBetaFieldDisplayDatas.Add(betaFieldDisplayData);
                }
            }
            return lstBetaFieldDisplayDatas;
        }


        #region 导出用到的
        /// <summary>
        /// 将公司结果转换成贝塔结果
        /// </summary>
        /// <param name="betaFieldResultData"></param>
        /// <returns></returns>
        public static List<BetaFieldDisplayData> ConvertToBetaFieldDisplayData(BetaFieldResultData betaFieldResultData)
        {
            // Produces one display row per company result, in list order, with no code filtering.
            // TotalValue is not copied and stays 0, and a null BetaStockInfo or BetaResultData
            // throws.
            List<BetaFieldDisplayData> lstBetaFieldDisplayDatas = new List<BetaFieldDisplayData>();
            BetaFieldDisplayData betaFieldDisplayData = null;
            foreach (BetaCompanyResultData companyResultData in betaFieldResultData.LstBetaCompanyResultData)
            {
                betaFieldDisplayData = new BetaFieldDisplayData();
                betaFieldDisplayData.StockCd = companyResultData.BetaStockInfo.StockCd;
                betaFieldDisplayData.StockNm = companyResultData.BetaStockInfo.StockNm;
                betaFieldDisplayData.LatestValue = companyResultData.BetaStockInfo.LatestValue;
                betaFieldDisplayData.OriginalBeta = companyResultData.BetaResultData.OriginalBeta;
                betaFieldDisplayData.AdjuestBeta = companyResultData.BetaResultData.AdjuestBeta;
                betaFieldDisplayData.EliminateLeverOriginalBeta = companyResultData.BetaResultData.EliminateLeverOriginalBeta;
                betaFieldDisplayData.EliminateLeverAdjustBeta = companyResultData.BetaResultData.EliminateLeverAdjustBeta;
                betaFieldDisplayData.Alpha = companyResultData.BetaResultData.Alpha;
                betaFieldDisplayData.R_Square = companyResultData.BetaResultData.R_Square;
                betaFieldDisplayData.BetaStandardDeviation = companyResultData.BetaResultData.BetaStandardDeviation;
                betaFieldDisplayData.ErrorStandardDeviation = companyResultData.BetaResultData.ErrorStandardDeviation;
                betaFieldDisplayData.ObserveCount = companyResultData.ObserveCount;
                betaFieldDisplayData.CShare = companyResultData.BetaStockInfo.CShare;
                betaFieldDisplayData.TotalShare = companyResultData.BetaStockInfo.TotalShare;


                lstBetaFieldDisplayDatas.Add(betaFieldDisplayData);
            }
            return lstBetaFieldDisplayDatas;
        }

        #endregion

    }
}
