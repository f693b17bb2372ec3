/*
 * Turns arrays of capital-flow records, each with four tiers of buy and sell volumes, counts and
 * amounts, into per-record double series for indicators. Each method is a static with no shared
 * state. The four K-line methods return an empty array for null or empty input, otherwise one
 * value per record, with a null record mapped to 0 for ratio and net-amount series and to 1 for
 * count and volume series. TrendBigOrderCalculate does the same for the minute records of one
 * trend record, giving a per-minute buy-minus-sell volume.
 */
using System;
using LorreNor;
using LorreNor.QuoteEntity;
namespace SolveZa.Service
{
    /// <summary>
    /// 主力大单计算服务类。
    /// 为主力大单指标，和K线、分时图的相关成交占比的计算提供相应的服务。
    /// </summary>
    public class BigOrderService
    {
        /// <summary>
        /// 主力大单指标K线中相关数据的计算。
        /// </summary>
        /// <param name="n">指标模式，1：主动买入量占总量比，2：主动卖出量占总量比</param>
        /// <param name="m">起始的成交档位序号，-1与2相同。</param>
        /// <param name="data">资金流向数据。</param>
        public static double[] KlineBigOrderCalculate(int n, int m, TrendCaptialFlowDataRec[] data)
        {
            if (data == null || data.Length == 0) return new double[0];

            double[] calData = new double[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                {
                    calData[i] = 0;
                    continue;
                }

                // w is the total buy plus sell volume over all four tiers, the denominator in
                // either mode.
                ulong wb = data[i].BuyVolume[0] + data[i].BuyVolume[1] + data[i].BuyVolume[2] + data[i].BuyVolume[3];
                ulong ws = data[i].SellVolume[0] + data[i].SellVolume[1] + data[i].SellVolume[2] + data[i].SellVolume[3];
                ulong w = wb + ws;
                ulong b = 0;
                float value = 0;
                // b sums tiers m through 3 of the buy side (n = 1) or the sell side (n = 2); m =
                // -1 is treated as 2, and any other n or m leaves b at 0, giving a ratio of 0.
                if (n == 1)
                {
                    switch (m)
                    {
                        case 0:
                            b = data[i].BuyVolume[0] + data[i].BuyVolume[1] + data[i].BuyVolume[2] + data[i].BuyVolume[3];
                            break;
                        case 1:
                            b = data[i].BuyVolume[1] + data[i].BuyVolume[2] + data[i].BuyVolume[3];
                            break;
                        case 2:
                            b = data[i].BuyVolume[2] + data[i].BuyVolume[3];
                            break;
                        case 3:
                            b = data[i].BuyVolume[3];
                            break;
                        case -1:
                            b = data[i].BuyVolume[2] + data[i].BuyVolume[3];
                            break;
                    }
                }
                //主动卖出量占总量比
                if (n == 2)
                {
                    switch (m)
                    {
                        case 0:
                            b = data[i].SellVolume[0] + data[i].SellVolume[1] + data[i].SellVolume[2] + data[i].SellVolume[3];
                            break;
                        case 1:
                            b = data[i].SellVolume[1] + data[i].SellVolume[2] + data[i].SellVolume[3];
                            break;
                        case 2:
                            b = data[i].SellVolume[2] + data[i].SellVolume[3];
                            break;
                        case 3:
                            b = data[i].SellVolume[3];
                            break;
                        case -1:
                            b = data[i].SellVolume[2] + data[i].SellVolume[3];
                            break;
                    }
                }
                // A zero total yields 0 instead of dividing. Example: buys 10, 20, 30, 40 and
                // sells 5 each give w = 120; n = 1, m = 2 gives b = 70 and a ratio of about 0.583,
                // computed in float before being stored as double.
                if (w.Equals(0UL))
                    value = 0;
                else
                    value = b * 1.0f / w;
                calData[i] = value;
            }
            return calData;
        }

        /// <summary>
        /// 用于K线和分时画盈亏比时数据的获取。
        /// </summary>
        /// <param name="para">1:主动买入，2：主动卖出。</param>
        /// <param name="data">资金流向数据。</param>
        public static double[] GetOrderCalculate(int para, TrendCaptialFlowDataRec[] data)
        {
            if (data == null || data.Length == 0) return new double[0];

            double[] calData = new double[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                {
                    calData[i] = 1;
                    continue;
                }
                double b = 0;
                // para 1 sums all four BuyNum tiers and para 2 all four SellNum tiers; any other
                // value leaves 0.
                switch (para)
                {
                    case 1:
                        b = data[i].BuyNum[0] + data[i].BuyNum[1] + data[i].BuyNum[2] + data[i].BuyNum[3];
                        break;
                    case 2:
                        b = data[i].SellNum[0] + data[i].SellNum[1] + data[i].SellNum[2] + data[i].SellNum[3];
                        break;
                }
                // Zero sums and null records both become 1, so no element of the result is 0.
                if (b == 0)
                {
                    b = 1;
                }
                calData[i] = b;
            }
            return calData;
        }

        /// <summary>
        /// 用于K线和分时画盈亏比时数据的获取。
        /// </summary>
        public static double[] GetVolumeCalculate(TrendCaptialFlowDataRec[] data)
        {
            if (data == null || data.Length == 0) return new double[0];

            double[] calData = new double[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                {
                    calData[i] = 1;
                    continue;
                }

                // Sums only the buy side across the four tiers; a zero total becomes 1, as in
                // GetOrderCalculate.
                double sum = data[i].BuyVolume[0] + data[i].BuyVolume[1] + data[i].BuyVolume[2] + data[i].BuyVolume[3];
                if (sum == 0)
                {
                    sum = 1;
                }
                calData[i] = sum;
            }
            return calData;
        }

        /// <summary>
        /// 用于K线和分时画盈亏比时数据的获取。
        /// </summary>
        public static double[] GetBigAmountCalculate(TrendCaptialFlowDataRec[] data)
        {
            if (data == null || data.Length == 0) return new double[0];

            double[] calData = new double[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                {
                    calData[i] = 0;
                    continue;
                }

                // Net amount of tiers 2 and 3, buy minus sell, so the result can be negative: buys
                // 500 and 300 against sells 200 and 700 give -100.
                double buy = data[i].BuyAmount[2] + data[i].BuyAmount[3];
                double sell = data[i].SellAmount[2] + data[i].SellAmount[3];
                double value = buy - sell;
                calData[i] = value;
            }
            return calData;
        }

        /// <summary>
        /// 主力大单指标分时图中相关数据的计算。
        /// </summary>
        /// <param name="m">成交档位序号。</param>
        /// <param name="data">分时资金流向数据。</param>
        public static double[] TrendBigOrderCalculate(int m, StockTrendCaptialFlowDataRec data)
        {
            // m indexes the tier arrays directly, so the -1 alias of KlineBigOrderCalculate does
            // not apply; MintData and each of its entries must be non-null.
            if (data == null || data.MintData.Length == 0) return new double[0];

            double[] calData = new double[data.MintData.Length];
            for (int i = 0; i < data.MintData.Length; i++)
            {
                calData[i] = (data.MintData[i].BuyVolume[m] - data.MintData[i].SellVolume[m]);
            }
            return calData;
        }
    }
}
