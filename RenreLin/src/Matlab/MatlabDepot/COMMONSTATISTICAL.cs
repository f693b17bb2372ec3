/*
 * Computes summary statistics for a security's returns and for their excess over a risk-free rate,
 * returning them in a Hashtable under fixed string keys. Run hands the argument array to
 * commonStatistical, which validates it and turns a scalar risk-free rate into one value per
 * return. It then derives means, a geometric mean, sample standard deviations, and the maximum,
 * minimum and median of both series. An empty series yields 0 for each statistic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WellaNia;

namespace RenreLin.Matlab.MatlabDepot
{
    public class COMMONSTATISTICAL : IAlgorithm
    {
        public Hashtable Run(Object[] param)
        {
            return commonStatistical(param);
        }

        #region 计算通用统计指标

        private Hashtable commonStatistical(Object[] param)
        {
            // param[0] and param[1] must be double[] arrays of equal length, holding market and
            // security returns; the market array is read only for its length.
            if (param.Length < 3)
            {
                throw new Exception("a Parameter is lost");
            }
            double[] RMArr = param[0] as double[];
            double[] RArr = param[1] as double[];
            if (RMArr.Length != RArr.Length)
            {
                throw new Exception("the Market of return and the Security of return is not mark");
            }
            List<double> RFList = new List<double>();
            // This is an exact type match. A double[] must hold at least one entry per security
            // return, because RFList[i] is read for every index, while a single double is repeated
            // once per return.
            if (param[2].GetType() == typeof(double[]))
            {
                RFList.AddRange(param[2] as double[]);
            }
            else if (param[2].GetType() == typeof(double))
            {
                foreach (double r in RArr)
                {
                    RFList.Add(Convert.ToDouble(param[2]));
                }
            }
            else
            {
                throw new Exception("the Risk-free rate of return is lost");
            }
            Hashtable statisticalParams = new Hashtable();
            #region 需求所给的常用统计量指标
            //RcRm、R的均值RAverage、RcRmAverage。几何均值RGAverage 标准差RSigma、RcRmSigma
            //最大值RMax、RcRmMax 最小值RMin、RcRmMin 中位数RMed、RcRmMed
            List<double> RcRmList = new List<double>();
            for (int i = 0; i < RArr.Length; i ++)
            {
                // This is the excess return: for R = 0.1 and a risk-free rate of 0.02, the entry
                // is 0.08.
                RcRmList.Add(RArr[i] - RFList[i]);
            }
            double RAverage = 0, RcRmAverage = 0;
            for (int i = 0; i < RArr.Length; i++)
            {
                RAverage += RArr[i];
                RcRmAverage += RcRmList[i];
            }
            RAverage	= RArr.Length == 0 ? 0 : RAverage / RArr.Length;
            RcRmAverage = RcRmList.Count == 0 ? 0 : RcRmAverage / RcRmList.Count;
            statisticalParams.Add("RAAverage", RAverage);
            statisticalParams.Add("RcRmAAverage", RcRmAverage);
            //几何平均

            double RGAverage = 1;
            for (int i = 0; i < RArr.Length; i++)
            {
                RGAverage *= 1 + RArr[i];
            }

            // This is the compounded mean. For returns 0.1 and -0.05, the product 1.1 × 0.95 =
            // 1.045 has a square root of about 1.0223, so RGAverage ≈ 0.0223 against an arithmetic
            // mean of 0.025. Math.Pow gives NaN if the product is negative and there are two or
            // more returns.
            RGAverage = RArr.Length == 0 ? 0 : Math.Pow(RGAverage, 1.0 / RArr.Length) - 1.0;
            statisticalParams.Add("RGAverage", RGAverage);
            //求标准差
            double RSigma = 0;
            double RSigmaSum = 0, RcRmSigmaSum = 0;
            double RcRmSigma = 0;
            for (int i = 0; i < RArr.Length; i++)
            {
                RSigmaSum += Math.Pow((Math.Abs(Convert.ToDouble(RArr[i]) - RAverage)), 2);
                RcRmSigmaSum += Math.Pow((Math.Abs(RcRmList[i] - RcRmAverage)), 2);
            }
            // This is the sample deviation with n − 1 as divisor, so fewer than two returns give
            // 0. For 0.1 and -0.05 the squared deviations sum to 0.01125, so RSigma ≈ 0.106.
            RSigma = RMArr.Length <= 1 ? 0 : Math.Sqrt(RSigmaSum / (RArr.Length - 1));
            RcRmSigma = RArr.Length <= 1 ? 0 : Math.Sqrt(RcRmSigmaSum / (RArr.Length - 1));
            statisticalParams.Add("RSigma", RSigma);
            statisticalParams.Add("RcRmSigma", RcRmSigma);
            //最大值、最小值、中位数
            List<double> RRank = new List<double>();
            for (int i = 0; i < RArr.Length; i ++)
            {
                RRank.Add(RArr[i]);
            }
            // Sorting a copy leaves RArr in its input order; the sort is ascending, so the last
            // element is the maximum.
            RRank.Sort(delegate(double x, double y)
                    {
                        return x.CompareTo(y);
                    });
            double RMax = RRank.Count == 0 ? 0 : RRank[RRank.Count - 1];
            double RMin = RRank.Count == 0 ? 0 : RRank[0];
            double RMed = 0;
            //奇数的话取中位数，偶数的话取中位两个数的平均值
            if ((RRank.Count) % 2 == 1)
            {
                // An odd count takes the middle element. An even count averages the two middle
                // ones, so [1, 2, 3, 4] gives (3 + 2) / 2 = 2.5.
                RMed = RRank.Count == 0 ? 0 : RRank[RRank.Count / 2];
            }
            else
            {
                RMed = RRank.Count == 0 ? 0 : (RRank[RRank.Count / 2] + RRank[RRank.Count / 2 - 1]) / 2.0;
            }

            statisticalParams.Add("RMax", RMax);
            statisticalParams.Add("RMin", RMin);
            statisticalParams.Add("RMed", RMed);
            //RcRm最大值、最小值、中位数
            List<double> RcRmRank = RcRmList;
            // RcRmRank is the same list object as RcRmList, so this sorts the excess returns in
            // place; nothing reads them in input order afterwards.
            RcRmRank.Sort(delegate(double x, double y)
                    {
                        return x.CompareTo(y);
                    });
            double RcRmMax = RcRmRank.Count == 0 ? 0 : RcRmRank[RcRmRank.Count - 1];
            double RcRmMin = RcRmRank.Count == 0 ? 0 : RcRmRank[0];
            double RcRmMed = 0;
            if ((RcRmRank.Count) % 2 == 1)
            {
                RcRmMed = RcRmRank.Count == 0 ? 0 : RcRmRank[RcRmRank.Count / 2];
            }
            else
            {
                RcRmMed = RcRmRank.Count == 0 ? 0 : RcRmRank.Count < 2? 0 : (RcRmRank[Convert.ToInt32(RcRmRank.Count / 2)] + RcRmRank[Convert.ToInt32(RcRmRank.Count / 2) - 1]) / 2.0;
            }

            // The excess-return extremes and median are stored under RcF keys rather than RcRm
            // keys, so readers must use these names.
            statisticalParams.Add("RcFMax", RcRmMax);
            statisticalParams.Add("RcFMin", RcRmMin);
            statisticalParams.Add("RcFMed", RcRmMed);

            #endregion

            return statisticalParams;
        }

        //计算中位数
        private double CalculateRcFMed(List<double> RFList, List<double> RList)
        {
            // Fewer than two values give 0. Otherwise it averages the RFList entries at
            // RList.Count / 2 and the one before it, without sorting first.
            if (RFList.Count < 2)
            {
                return 0;
            }

            return (RFList[RList.Count / 2] + RFList[RList.Count / 2 - 1]) / 2.0;
        }

        #endregion

    }
}
