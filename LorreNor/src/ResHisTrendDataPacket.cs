/*
 * Decodes one day of historical intraday points for a security into a new OneDayTrendDataRec built
 * with its internal code. After the market byte, the 7-byte code and the date, an Int16 gives how
 * many 24-byte points follow. The loop also derives a running average price for each point.
 */
using System;
using System.IO;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 历史分时数据请求包
    /// </summary>
    public class ResHisTrendDataPacket : RealTimeDataPacket
    {
        /// <summary>
        /// 历史分时数据
        /// </summary>
        private OneDayTrendDataRec _trendData;

        /// <summary>
        /// 历史分时数据
        /// </summary>
        public OneDayTrendDataRec TrendData
        {
            get { return _trendData; }
            private set { _trendData = value; }
        }
        
        protected override bool DecodingBody(BinaryReader br)
        {
            /// 数据类型
            byte type = br.ReadByte();               

            ///< 股票长代码
            byte[] byteShortCode = new byte[7];
            byteShortCode = br.ReadBytes(7);
            string shortCode = Encoding.ASCII.GetString(byteShortCode).TrimEnd('\0');

            ///< 填值
            string stCode = DataPacket.GetEmCode((ReqMarketType)type, shortCode);
            if (stCode == null || !DetailData.EmCodeToUnicode.ContainsKey(stCode))
            {
                return false;
            }
            TrendData = new OneDayTrendDataRec(DetailData.EmCodeToUnicode[stCode]);
            TrendData.Code = DetailData.EmCodeToUnicode[stCode];
            TrendData.Date = br.ReadInt32();

            /// 点数            
            Int16 nPoint = br.ReadInt16();     
            // The point count is also kept as RequestLastPoint; a negative count reads no points.
            TrendData.RequestLastPoint = nPoint;

            ///< 每层从第一个5秒单位开始每隔10个5秒点为当前层的5秒点
            ///< 第零层：1440个5秒点=2个小时, 从第一点开始，一次取1440点
            ///< 第一层：2880个15秒点=12个小时, 从第一点开始，一次取2010点
            ///< 第二层：4880个1分钟点=2天时间, 从第一点开始，一次取1440点
            ///< 第三层：23520个5分钟点=44天时间, 从第一点开始，一次取1440点
            ///< 第四层：60960个30分钟点=227天时间, 从第一点开始，一次取1440点
            ///< 第五层：131040个1小时点
            ///< 第六层：367680个1天点

            Int64 totalVolume = 0;
            // The running totals cover every point read so far and are kept in a 64-bit integer
            // and a double, so sums of 32-bit volumes do not wrap.
            Double totalAmount = 0;
            for (int i = 0; i < nPoint; ++i) 
            {
                TrendData.MintDatas[i].Price = br.ReadSingle();        ///< 价格
                TrendData.MintDatas[i].Volume = br.ReadInt32();        ///< 成交量
                TrendData.MintDatas[i].Amount = br.ReadDouble();      ///< 成交额  均价要求
                TrendData.MintDatas[i].BuyVolume = br.ReadInt32();     ///< 主动买入量
                TrendData.MintDatas[i].SellVolume = br.ReadInt32();    ///< 主动卖出量

                totalVolume = totalVolume + TrendData.MintDatas[i].Volume;
                totalAmount = totalAmount + TrendData.MintDatas[i].Amount;

                // The first point's average is its own price, and later points with nonzero volume
                // get total amount over total volume. For example, volumes 100 then 200 with
                // amounts 1000 then 2200 give 3200 / 300, about 10.67, at the second point. Later
                // points with zero volume are not assigned here.
                if (i == 0)
                {
                    TrendData.MintDatas[i].AverPrice = TrendData.MintDatas[i].Price;
                }
                else if (TrendData.MintDatas[i].Volume != 0) 
                {
                    TrendData.MintDatas[i].AverPrice =  Convert.ToSingle(
                                                        Convert.ToDouble(totalAmount) / Convert.ToDouble(totalVolume));
                }
            }

            return true;
        }
    }
}
