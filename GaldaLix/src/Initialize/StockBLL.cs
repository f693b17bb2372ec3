/*
 * Maps a security type and a day, week or month quote type onto stock and index data source names,
 * and onto the column keys callers use to read the returned rows, then passes the query to
 * StockDao. GetIndexAndStockQuote is the only method that fills the column keys. For "stock" it
 * sets the close, volume and date keys itself, asks InitializeGKDS for the open, high and low keys
 * that change with the period, and picks both source names through the two lookup methods. Every
 * other security type returns an empty DataSet and leaves the ref arguments as the caller passed
 * them.
 */
using BrisaTia.Dao;
using System;
using System.Data;

namespace GaldaLix.Initialize
{
    public class StockBLL
    {
        /// <summary>
        /// 获取股票交易数据
        /// </summary>
        /// <param name="Array_StockCode">股票代码集合</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <returns></returns>
        public static DataSet GetStockQuote(string[] Array_StockCode, DateTime StartDate, DateTime EndDate)
        {
            // The source name here is fixed to the one GetStockSourceName returns for "day", so
            // this call reads daily stock quotes only, with no index data and no column keys.
            return StockDao.GetStockQuote(Array_StockCode, StartDate, EndDate, "SPE_HQXLGPRI");
        }
        /// <summary>
        /// 获取股票和指数交易数据
        /// </summary>
        /// <param name="SecuType">证券类型</param>
        /// <param name="QuoteType">行情类型</param>
        /// <param name="Array_StockCode">股票代码集合</param>
        /// <param name="Array_IndexCode">指数代码集合</param>
        /// <param name="StartDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="ChartType">类型</param>
        /// <param name="TradingDay">交易日</param>
        /// <param name="ClosePrice">收盘价</param>
        /// <param name="HFQ_ClosePrice">收盘价（后复权价）</param>
        /// <param name="QFQ_ClosePrice">收盘价（前复权价）</param>
        /// <param name="Val">成交量</param>
        /// <param name="OpenPrice">开盘价</param>
        /// <param name="HFQ_OpenPrice">开盘价（后复权价）</param>
        /// <param name="QFQ_OpenPrice">开盘价（前复权价）</param>
        /// <param name="HighPrice">最高价</param>
        /// <param name="HFQ_HighPrice">最高价（后复权价）</param>
        /// <param name="QFQ_HighPrice">最高价（前复权价）</param>
        /// <param name="LowPrice">最低价</param>
        /// <param name="HFQ_LowPrice">最低价（后复权价）</param>
        /// <param name="QFQ_LowPrice">最低价（前复权价）</param>
        /// <returns></returns>
        public static DataSet GetIndexAndStockQuote(string SecuType, string QuoteType, string[] Array_StockCode, string[] Array_IndexCode, DateTime StartDate, DateTime EndDate,
            string ChartType, ref string TradingDay, ref string ClosePrice, ref string HFQ_ClosePrice, ref string QFQ_ClosePrice, ref string Val,
            ref string OpenPrice, ref string HFQ_OpenPrice, ref string QFQ_OpenPrice, ref string HighPrice, ref string HFQ_HighPrice, ref string QFQ_HighPrice,
            ref string LowPrice, ref string HFQ_LowPrice, ref string QFQ_LowPrice)
        {
            // The comparison is exact and case-sensitive, so "Stock" or " stock" falls through to
            // the final else and gets an empty DataSet.
            if (SecuType == "stock")
            {
                // These five keys are the same for every quote type; only the open, high and low
                // keys carry a period prefix.
                TradingDay = "ENDDATE";
                ClosePrice = "SPJ";
                HFQ_ClosePrice = "HFQJG";
                QFQ_ClosePrice = "QFQJG";
                Val = "TVALCNY";
                // The ref keys are filled before the query runs, so they are already set even if
                // the DAO call then throws.
                InitializeGKDS(QuoteType, ref OpenPrice, ref HFQ_OpenPrice, ref QFQ_OpenPrice, ref HighPrice, ref HFQ_HighPrice,
                    ref QFQ_HighPrice, ref LowPrice, ref HFQ_LowPrice, ref QFQ_LowPrice);
                // Worked example: QuoteType "week" selects "SPE_HQXLGPZHOU" for stocks and
                // "ISPE_ZSHQXLZHOU" for indexes, and InitializeGKDS sets OpenPrice to "ZOPEN".
                // ChartType is passed through unchanged.
                return StockDao.GetIndexAndStockQuote(GetStockSourceName(QuoteType), GetIndexSourceName(QuoteType), Array_StockCode, Array_IndexCode, StartDate, EndDate, ChartType);
            }
            else if (SecuType == "fund")
            {
                // Fund, bond and index requests, like any other type, are not queried; each
                // returns a new empty DataSet and the ref keys keep their incoming values.
                return new DataSet();
            }
            else if (SecuType == "bond")
            {
                return new DataSet();
            }
            else if (SecuType == "index")
            {
                return new DataSet();
            }
            else
            {
                return new DataSet();
            }
        }
        /// <summary>
        /// 获取指数数据源
        /// </summary>
        /// <param name="QuoteType"></param>
        /// <returns></returns>
        private static string GetIndexSourceName(string QuoteType)
        {
            // Any QuoteType other than "day", "week" or "month", including null, falls to the
            // default and reads the daily index source, so the name returned is never empty.
            string sourceName = string.Empty;
            switch (QuoteType)
            {
                case "day":
                    sourceName = "ISPE_ZSHQXLRI";
                    break;
                case "week":
                    sourceName = "ISPE_ZSHQXLZHOU";
                    break;
                case "month":
                    sourceName = "ISPE_ZSHQXLYUE";
                    break;
                default:
                    sourceName = "ISPE_ZSHQXLRI";
                    break;
            }
            return sourceName;
        }
        /// <summary>
        /// 初始化股票和指数交易数据坐标Key
        /// </summary>
        /// <param name="QuoteType">行情类型</param>
        /// <param name="OpenPrice">开盘价</param>
        /// <param name="HFQ_OpenPrice">开盘价（后复权价）</param>
        /// <param name="QFQ_OpenPrice">开盘价（前复权价）</param>
        /// <param name="HighPrice">最高价</param>
        /// <param name="HFQ_HighPrice">最高价（后复权价）</param>
        /// <param name="QFQ_HighPrice">最高价（前复权价）</param>
        /// <param name="LowPrice">最低价</param>
        /// <param name="HFQ_LowPrice">最低价（后复权价）</param>
        /// <param name="QFQ_LowPrice">最低价（前复权价）</param>
        private static void InitializeGKDS(string QuoteType, ref string OpenPrice, ref string HFQ_OpenPrice, ref string QFQ_OpenPrice,
            ref string HighPrice, ref string HFQ_HighPrice, ref string QFQ_HighPrice, ref string LowPrice, ref string HFQ_LowPrice, ref string QFQ_LowPrice)
        {
            // Unlike the two source-name lookups, this method has no default for an unknown
            // QuoteType: none of the nine keys is assigned, and each keeps the value the caller
            // passed in. So a "quarter" request reads the daily sources but returns the caller's
            // own keys.
            if (QuoteType == "day")//日行情交易数据
            {
                OpenPrice = "OPEN";
                HFQ_OpenPrice = "OPENH";
                QFQ_OpenPrice = "OPENQ";
                HighPrice = "HIGH";
                HFQ_HighPrice = "HIGHH";
                QFQ_HighPrice = "HIGHQ";
                LowPrice = "LOW";
                HFQ_LowPrice = "LOWH";
                QFQ_LowPrice = "LOWQ";
            }
            else if (QuoteType == "week")//周行情交易数据
            {
                // Week keys are the day keys with a "Z" prefix; the "H" and "Q" suffixes go with
                // the back-adjusted and forward-adjusted prices, matching the HFQ and QFQ
                // parameter names.
                OpenPrice = "ZOPEN";
                HFQ_OpenPrice = "ZOPENH";
                QFQ_OpenPrice = "ZOPENQ";
                HighPrice = "ZHIGH";
                HFQ_HighPrice = "ZHIGHH";
                QFQ_HighPrice = "ZHIGHQ";
                LowPrice = "ZLOW";
                HFQ_LowPrice = "ZLOWH";
                QFQ_LowPrice = "ZLOWQ";
            }
            else if (QuoteType == "month")//月行情交易数据
            {
                // Month keys put a "Y" prefix on the same day key names.
                OpenPrice = "YOPEN";
                HFQ_OpenPrice = "YOPENH";
                QFQ_OpenPrice = "YOPENQ";
                HighPrice = "YHIGH";
                HFQ_HighPrice = "YHIGHH";
                QFQ_HighPrice = "YHIGHQ";
                LowPrice = "YLOW";
                HFQ_LowPrice = "YLOWH";
                QFQ_LowPrice = "YLOWQ";
            }
        }
        /// <summary>
        /// 获取股票数据查询源名称
        /// </summary>
        /// <param name="QuoteType">行情类型</param>
        /// <returns>交易数据查询源名称</returns>
        private static string GetStockSourceName(string QuoteType)
        {
            // Defaults the same way as GetIndexSourceName: an unrecognized or null QuoteType reads
            // the daily stock source, which is also the name GetStockQuote uses.
            string sourceName = string.Empty;
            switch (QuoteType)
            {
                case "day":
                    sourceName = "SPE_HQXLGPRI";
                    break;
                case "week":
                    sourceName = "SPE_HQXLGPZHOU";
                    break;
                case "month":
                    sourceName = "SPE_HQXLGPYUE";
                    break;
                default:
                    sourceName = "SPE_HQXLGPRI";
                    break;
            }
            return sourceName;
        }
    }
}
