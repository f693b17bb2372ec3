/*
 * Computes beta statistics with static helpers: company figures from paired index and stock
 * values, industry figures from stored per-company results. CalOriginalBeta fits the least-squares
 * slope of Stock_Zdf on Index_Zdf. That slope feeds CalAdjustBeta, CalEliminateLeverOriginalBeta
 * and CalAlpha; alpha and slope feed CalErrorStandardDeviation, whose result feeds
 * CalBetaStandardDeviation, so callers run them in that order. The industry methods combine each
 * company's original or leverage-eliminated beta by arithmetic mean, total share or total market
 * value, and the weighted adjust methods then apply the same 0.67 and 0.33 mapping. No state is
 * kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SolvaNo.Data.Mongo;
using SolvaNo.Data.Beta;

namespace SolvaNo.Calculate.Beta
{
    /// <summary>
    /// Beta计算工具类
    /// </summary>
    public class BetaCalculateUtil : MarshalByRefObject
    {
        #region 公司计算相关

        #region 原始BETA--调用者需要进行数据的格式化准备
        /// <summary>
        /// 按照算术平均计算
        /// </summary>
        /// <param name="lstBetaData"></param>
        /// <returns></returns>
        public static double CalOriginalBeta(List<BetaOriginData> lstBetaData)
        {
            // Null or empty input returns 0 rather than throwing.
            if (lstBetaData == null || lstBetaData.Count == 0)
            {
                return 0;
            }

            // The four running sums below give the closed-form least-squares slope in a single
            // pass over the list.
            int n = lstBetaData.Count;
            double sumXY = 0;
            double sumX = 0;
            double sumY = 0;
            double sumX2 = 0;

            double x = 0;
            double y = 0;
            foreach (BetaOriginData data in lstBetaData)
            {
                // Index_Zdf is the regressor x and Stock_Zdf the response y, so the slope measures
                // how the stock value moves with the index value.
                x = data.Index_Zdf;
                y = data.Stock_Zdf;

                sumXY += x * y;
                sumX += x;
                sumY += y;
                sumX2 += x * x;
            }

            double result = 0;
            // n·Σx² − (Σx)² equals n² times the population variance of the index values. It is 0
            // when every index value is the same, including a single-row list, and then 0 is
            // returned instead of dividing by zero.
            double denominator = n * sumX2 - sumX * sumX;
            if (denominator == 0)
            {
                return 0;
            }
            else
            {
                // Example: points (1,2), (2,4), (3,6) give n=3, Σxy=28, Σx=6, Σy=12, Σx²=14, so
                // the slope is (84−72)/(42−36) = 2.
                result = (n * sumXY - sumX * sumY) / (n * sumX2 - sumX * sumX);
                return result;
            }
        }
        #endregion //原始BETA

        #region 调整BETA --调用者需要进行数据的格式化准备
        /// <summary>
        /// 计算调整BETA
        /// </summary>
        /// <param name="dOriginalBeta"></param>
        /// <returns></returns>
        public static double CalAdjustBeta(double dOriginalBeta)
        {
            return Convert.ToDouble(dOriginalBeta) * 0.67 + 0.33;
        }
        #endregion //调整BETA

        #region 剔除杠杆原始beta（JcglBetaOriginal）
        /// <summary>
        /// 计算剔除杠杆原始beta
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="dtFinancial"></param>
        /// <param name="dtStockMarketValue"></param>
        /// <param name="dOriginalBeta"></param>
        /// <returns></returns>
        public static double CalEliminateLeverOriginalBeta(BetaCompanyConditionData conditionData, DataTable dtFinancial, DataTable dtStockMarketValue, double dOriginalBeta)
        {
            // The option text picks how debt is removed from the beta; a null or unlisted value
            // falls to default and returns the beta unchanged.
            string eliminateLeverDE = conditionData.EliminateLeverDE;
            switch (eliminateLeverDE)
            {
                // The no-elimination option passes the beta through.
                case "不作剔除":
                    return dOriginalBeta;
                case "按账面价值比":
                    // Book-value mode: the debt ratio is total liabilities over parent equity,
                    // both read after FormateData loads the financial table.
                    FinancialData dataFinan = new FinancialData();

                    dataFinan.FormateData(dtFinancial);

                    double sumLiab = dataFinan.SumLiab;
                    double sumParentEquity = dataFinan.SumParentEquity;

                    // Zero equity leaves the ratio undefined, so the beta is returned unchanged.
                    if (sumParentEquity.Equals(0))
                    {
                        return dOriginalBeta;
                    }

                    // Example: beta 1.2, liabilities 50 and equity 100 give 1.2 / (1 + 0.5) = 0.8.
                    return dOriginalBeta / (1 + sumLiab / sumParentEquity);
                case "按市场价值比":
                    // Market-value mode: the ratio is NetDebt from the financial table over Gqjz
                    // from the market value table, each loaded by its own FormateData.
                    FinancialData dataFinan2 = new FinancialData();
                    dataFinan2.FormateData(dtFinancial);

                    StockMarketValueData dataMarket = new StockMarketValueData();
                    dataMarket.FormateData(dtStockMarketValue);
                    double netDebt = dataFinan2.NetDebt;
                    double gqjz = dataMarket.Gqjz;                    

                    // A zero Gqjz returns the beta unchanged rather than dividing by zero.
                    if (gqjz.Equals(0))
                    {
                        return dOriginalBeta;
                    }

                    return dOriginalBeta / (1 + netDebt / gqjz);
                case "用户自定义":
                    // The user-entered figure is used directly as the debt ratio, so 0.25 turns
                    // 1.0 into 0.8.
                    double dUserDefine = conditionData.UserDefine;
                    return dOriginalBeta / (1 + dUserDefine);
                default:
                    return dOriginalBeta;
            }
        }
        #endregion //剔除杠杆原始beta

        #region 剔除杠杆调整beta
        internal static double CalEliminateLeverAdjustBeta(double EliminateLeverOriginalBeta)
        {
            // Same 0.67/0.33 mapping as CalAdjustBeta, with no lower threshold, unlike
            // CalWeightEliminateLeverAdjustBeta.
            return EliminateLeverOriginalBeta* 0.67+0.33;
        }
        #endregion //剔除杠杆调整beta

        #region 相值信息
        /// <summary>
        /// 截距系数
        /// </summary>
        /// <param name="lstBetaData"></param>
        /// <param name="OriginalBeta"></param>
        /// <returns></returns>
        public static double CalAlpha(List<BetaOriginData> lstBetaData, double OriginalBeta)
        {
            // Alpha is the intercept of the fitted line: mean stock value minus beta times mean
            // index value, so OriginalBeta should come from CalOriginalBeta on the same list.
            double dIndex = 0;
            double dStock = 0;
            int n = lstBetaData.Count;
            foreach (BetaOriginData data in lstBetaData)
            {
                dIndex += data.Index_Zdf;
                dStock += data.Stock_Zdf;
            }

            // An empty list leaves both sums at 0, so the result is 0 whatever the beta.
            if (n != 0)
            {
                dIndex /= n;
                dStock /= n;
            }
            //Alpha值
            return dStock - OriginalBeta * dIndex;
        }

        /// <summary>
        /// 判定系数
        /// </summary>
        /// <param name="lstBetaData"></param>
        /// <returns></returns>
        public static double CalRSquare(List<BetaOriginData> lstBetaData)
        {
            // Null or empty input returns 0.
            if (lstBetaData == null||lstBetaData.Count==0)
            {
                return 0;
            }

            int n = lstBetaData.Count;
            double sumIndex = 0;
            double sumStock = 0;
            double avgIndex = 0;
            double avgStock = 0;
            double sumIndex2 = 0;
            double sumStock2 = 0;
            double sdIndex = 0;
            double sdStock = 0;
            double rStockAndIndex = 0;

            // Three passes: means first, then squared deviations for the sample standard
            // deviations, then cross-products for the sample covariance, each divided by n−1.
            foreach (BetaOriginData data in lstBetaData)
            {
                sumIndex += data.Index_Zdf;
                sumStock += data.Stock_Zdf;
            }

            avgIndex = sumIndex / n;
            avgStock = sumStock / n;

            foreach (BetaOriginData data in lstBetaData)
            {
                sumIndex2 += Math.Pow((data.Index_Zdf - avgIndex), 2);
                sumStock2 += Math.Pow((data.Stock_Zdf - avgStock), 2);
            }

            sdIndex = Math.Sqrt(sumIndex2 / (n - 1));
            sdStock = Math.Sqrt(sumStock2 / (n - 1));

            foreach (BetaOriginData data in lstBetaData)
            {
                rStockAndIndex = rStockAndIndex + (data.Index_Zdf - avgIndex) * (data.Stock_Zdf - avgStock);
            }

            rStockAndIndex = rStockAndIndex / (n - 1);

            // When either series is constant its deviation is 0 and the correlation is undefined,
            // so the covariance itself is returned instead of a squared correlation. Equals here
            // compares the boxed values.
            if (Equals(sdIndex, 0d) || Equals(sdStock, 0d))
            {
                return rStockAndIndex;
            }
            else
            {
                // r² is (covariance / (sdIndex·sdStock))²; points lying exactly on a line, such as
                // (1,2), (2,4), (3,6), give 1.
                return Math.Pow(rStockAndIndex / (sdIndex * sdStock), 2);
            }

        }

        /// <summary>
        /// 标准误差
        /// </summary>
        /// <param name="lstBetaData"></param>
        /// <param name="dAlpha"></param>
        /// <param name="dOriginalBeta"></param>
        /// <returns></returns>
        public static double CalErrorStandardDeviation(List<BetaOriginData> lstBetaData, double dAlpha, double dOriginalBeta)
        {
            // With exactly two points the line passes through both and n−2 is zero, so 0 is
            // returned.
            if (lstBetaData.Count == 2)
            {
                return 0;
            }
            double sumErrorStd = 0;

            foreach (BetaOriginData data in lstBetaData)
            {
                // Each residual is the actual stock value minus the value predicted by alpha +
                // beta·index.
                sumErrorStd+= Math.Pow(data.Stock_Zdf - (dAlpha + dOriginalBeta * data.Index_Zdf), 2);
            }
            // Square root of the residual sum of squares over n−2 degrees of freedom, since two
            // parameters were fitted.
            sumErrorStd=Math.Sqrt(sumErrorStd / (lstBetaData.Count - 2));

            return sumErrorStd;
        }

        /// <summary>
        /// beta的标准误差
        /// </summary>
        /// <param name="lstBetaData"></param>
        /// <param name="errorStandardDeviation"></param>
        /// <returns></returns>
        public static double CalBetaStandardDeviation(List<BetaOriginData> lstBetaData, double errorStandardDeviation)
        {
            // Two points leave no degrees of freedom; this matches the guard in
            // CalErrorStandardDeviation.
            if (lstBetaData.Count == 2)
            {
                return 0;
            }

            double sumX = 0;
            double sumYierf = 0;

            foreach (BetaOriginData data in lstBetaData)
            {
                sumX += Math.Pow(data.Index_Zdf, 2);
                sumYierf += data.Index_Zdf;
            }
            // Σx² − (Σx)²/n is the sum of squared deviations of the index values from their mean;
            // for index values 1, 2, 3 it is 14 − 12 = 2.
            double drop = Math.Sqrt(sumX - Math.Pow(sumYierf, 2) / lstBetaData.Count);

            // All-equal index values give 0 here, and the residual standard error is then returned
            // undivided.
            if (drop.Equals(0))
            {
                return errorStandardDeviation;
            }

            // Standard error of the slope: residual error over the square root of the index
            // deviation sum.
            return errorStandardDeviation/drop;
        }
        #endregion

        #endregion

        #region 行业计算相关
        #region 加权原始Beta值
        /// <summary>
        /// 加权原始Beta值
        /// </summary>
        /// <param name="conditionData">行业数据参数</param>
        /// <param name="lstBetaCompanyResultData">公司数据集</param>
        /// <returns></returns>
        public static double CalWeightOriginalBeta(BetaFieldConditionData conditionData, List<BetaCompanyResultData> lstBetaCompanyResultData)
        {
            // A null or empty company list returns 0.
            if (lstBetaCompanyResultData == null || lstBetaCompanyResultData.Count == 0)
            {
                return 0;
            }

            double result = 0;

            #region 三种情况
            // WeightWay must match one of the three option strings exactly; any other value leaves
            // result at 0.
            if ("算术平均".Equals(conditionData.WeightWay))
            {
                double total = 0;

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    total += data.BetaResultData.OriginalBeta;
                }

                result = total / lstBetaCompanyResultData.Count;
            }
             
            else if ("按总股本加权".Equals(conditionData.WeightWay))
            {
                //总股本
                long totalGuBen = 0;

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    // Shares are totalled first, so each company's weight is its share count over
                    // the total and the weights add up to 1.
                    totalGuBen += data.BetaStockInfo.TotalShare;
                }

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    // Casting the divisor to double keeps each share ratio from integer
                    // truncation; e.g. 100 and 300 shares with betas 1.0 and 2.0 give 0.25·1.0 +
                    // 0.75·2.0 = 1.75.
                    result = result + (data.BetaStockInfo.TotalShare / (double)totalGuBen) * data.BetaResultData.OriginalBeta;
                }


            }
            else if ("按总市值加权".Equals(conditionData.WeightWay))
            {
                //总市值
                double totalMarketValue = 0;

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    // Market values are summed first so each company's weight is its part of the
                    // total.
                    totalMarketValue += data.BetaStockInfo.TotalValue;
                }

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    result = result + ((double)data.BetaStockInfo.TotalValue / (double)totalMarketValue) * data.BetaResultData.OriginalBeta;
                }
            }

            #endregion

            return result;
        }


        /// <summary>
        /// 加权原始Beta值
        /// </summary>
        /// <param name="conditionData">行业数据参数</param>
        /// <param name="lstBetaCompanyResultData">公司数据集</param>
        /// <returns></returns>
        public static double CalWeightOriginalBeta(BetaFieldConditionData conditionData, List<BetaFieldDisplayData> lstBetaCompanyResultData)
        {
            // Same weighting as the overload above, but share count, market value and beta sit
            // directly on each display row.
            if (lstBetaCompanyResultData == null || lstBetaCompanyResultData.Count == 0)
            {
                return 0;
            }

            double result = 0;

            #region 三种情况
            if ("算术平均".Equals(conditionData.WeightWay))
            {
                double total = 0;

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    total += data.OriginalBeta;
                }

                result = total / lstBetaCompanyResultData.Count;
            }
             
            else if ("按总股本加权".Equals(conditionData.WeightWay))
            {
                //总股本
                long totalGuBen = 0;

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    totalGuBen += data.TotalShare;
                }

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    result = result + (data.TotalShare / (double)totalGuBen) * data.OriginalBeta;
                }


            }
            else if ("按总市值加权".Equals(conditionData.WeightWay))
            {
                //总市值
                double totalMarketValue = 0;

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    totalMarketValue += data.TotalValue;
                }

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    result = result + ((double)data.TotalValue / (double)totalMarketValue) * data.OriginalBeta;
                }
            }

            #endregion

            return result;
        }
        #endregion

        #region 加权调整Beta值
        /// <summary>
        /// 加权调整BETA--逻辑不能简单按调整贝塔计算公式计算，而应该根据加权原始BETA计算
        /// </summary>
        /// <param name="dWeightOriginalBeta"></param>
        /// <returns></returns>
        public static double CalWeightAdjustBeta(double dWeightOriginalBeta)
        {
            // Values below 0.00001, including 0 and negatives, are returned as they are, so the 0
            // given for an empty list or an unmatched weighting stays 0 rather than becoming 0.33.
            if (dWeightOriginalBeta < 0.00001)
            {
                return dWeightOriginalBeta;
            }

            return Convert.ToDouble(dWeightOriginalBeta) * 0.67 + 0.33;
        }
        #endregion

        #region 加权剔除杠杆原始beta
        /// <summary>
        ///加权剔除杠杆原始beta
        /// </summary>
        /// <param name="conditionData">行业数据参数</param>
        /// <param name="lstBetaCompanyResultData">公司数据集</param>
        public static double CalWeightEliminateLeverOriginalBeta(BetaFieldConditionData conditionData, List<BetaCompanyResultData> lstBetaCompanyResultData)
        {
            // A null or empty company list returns 0.
            if (lstBetaCompanyResultData == null || lstBetaCompanyResultData.Count == 0)
            {
                return 0;
            }

            double result = 0;

            #region 三种情况

            // The three checks are separate ifs rather than else-ifs; since the option strings
            // differ, at most one branch runs.
            if ("算术平均".Equals(conditionData.WeightWay))
            {
                double total = 0;

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    total += data.BetaResultData.EliminateLeverOriginalBeta;
                }

                result = total / lstBetaCompanyResultData.Count;
            }

            if ("按总股本加权".Equals(conditionData.WeightWay))
            {
                //总股本
                long totalGuBen = 0;

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    totalGuBen += data.BetaStockInfo.TotalShare;
                }

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    // Same share weighting as CalWeightOriginalBeta, applied to each company's
                    // leverage-eliminated beta.
                    result = result + (data.BetaStockInfo.TotalShare / (double)totalGuBen) * data.BetaResultData.EliminateLeverOriginalBeta;
                }


            }
            if ("按总市值加权".Equals(conditionData.WeightWay))
            {
                //总市值
                double totalMarketValue = 0;

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    totalMarketValue += data.BetaStockInfo.TotalValue;
                }

                foreach (BetaCompanyResultData data in lstBetaCompanyResultData)
                {
                    result = result + ((double)data.BetaStockInfo.TotalValue / (double)totalMarketValue) * data.BetaResultData.EliminateLeverOriginalBeta;
                }
            }

            #endregion

            return result;
        }


        /// <summary>
        ///加权剔除杠杆原始beta
        /// </summary>
        /// <param name="conditionData">行业数据参数</param>
        /// <param name="lstBetaCompanyResultData">公司数据集</param>
        public static double CalWeightEliminateLeverOriginalBeta(BetaFieldConditionData conditionData, List<BetaFieldDisplayData> lstBetaCompanyResultData)
        {
            // Display-row version of the method above, with the same three weighting modes and the
            // same 0 result for an unmatched WeightWay.
            if (lstBetaCompanyResultData == null || lstBetaCompanyResultData.Count == 0)
            {
                return 0;
            }

            double result = 0;

            #region 三种情况

            if ("算术平均".Equals(conditionData.WeightWay))
            {
                double total = 0;

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    total += data.EliminateLeverOriginalBeta;
                }

                result = total / lstBetaCompanyResultData.Count;
            }

            if ("按总股本加权".Equals(conditionData.WeightWay))
            {
                //总股本
                long totalGuBen = 0;

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    totalGuBen += data.TotalShare;
                }

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    result = result + (data.TotalShare / (double)totalGuBen) * data.EliminateLeverOriginalBeta;
                }


            }
            if ("按总市值加权".Equals(conditionData.WeightWay))
            {
                //总市值
                double totalMarketValue = 0;

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    totalMarketValue += data.TotalValue;
                }

                foreach (BetaFieldDisplayData data in lstBetaCompanyResultData)
                {
                    result = result + ((double)data.TotalValue / (double)totalMarketValue) * data.EliminateLeverOriginalBeta;
                }
            }

            #endregion

            return result;
        }
        #endregion

        #region 加权剔除杠杆调整beta
        /// <summary>
        /// 加权剔除杠杆调整BETA--逻辑不能简单按调整贝塔计算公式计算，而应该根据加权原始BETA计算
        /// </summary>
        public static double CalWeightEliminateLeverAdjustBeta(double dWeightEliminateLeverOriginalBeta)
        {
            // Same 0.00001 floor as CalWeightAdjustBeta, so a 0 from an empty or unmatched
            // weighting is kept.
            if (dWeightEliminateLeverOriginalBeta<0.00001)
            {
                return dWeightEliminateLeverOriginalBeta;
            }

            return dWeightEliminateLeverOriginalBeta * 0.67 + 0.33;

        }
        #endregion
        #endregion

    }
}
