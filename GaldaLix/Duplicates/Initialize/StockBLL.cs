/*
 * Reads stock and index quote data through StockDao and tells callers which column names to read
 * from the result. GetStockQuote always asks for the "SPE_HQXLGPRI" source. GetIndexAndStockQuote
 * handles only the "stock" security type. For it, the method fills the caller's ref column-name
 * variables, with the open, high and low names picked by InitializeGKDS from QuoteType. It then
 * maps QuoteType to a stock and an index source name through the two private lookups before
 * querying.
 */
using System;
using System.Data;
using BrisaTia.Dao;

namespace GaldaLix.Initialize
{
    public class StockBLL
    {
        public static DataSet GetStockQuote(string[] Array_StockCode,
    DateTime StartDate, DateTime EndDate)
        {
            // The code array and the start and end dates go to StockDao unchanged; only the source
            // name is fixed here.
            return StockDao.GetStockQuote(Array_StockCode, StartDate, EndDate, "SPE_HQXLGPRI");
        }

        public static DataSet GetIndexAndStockQuote(string SecuType, string QuoteType, string[] Array_StockCode, string[] Array_IndexCode,
            DateTime StartDate, DateTime EndDate, string ChartType, ref string TradingDay, ref string ClosePrice, ref string HFQ_ClosePrice,
            ref string QFQ_ClosePrice, ref string Val, ref string OpenPrice, ref string HFQ_OpenPrice, ref string QFQ_OpenPrice, ref string HighPrice,
            ref string HFQ_HighPrice, ref string QFQ_HighPrice, ref string LowPrice, ref string HFQ_LowPrice, ref string QFQ_LowPrice)
        {
            // Any other SecuType, including null, skips the query: an empty DataSet comes back and
            // every ref argument keeps the value the caller passed in.
            if (SecuType == "stock")
            {
                TradingDay = "ENDDATE";
                ClosePrice = "SPJ";
                HFQ_ClosePrice = "HFQJG";
                QFQ_ClosePrice = "QFQJG";
                Val = "TVALCNY";
                // The open, high and low names depend on QuoteType, e.g. "week" yields "ZOPEN",
                // "ZHIGH" and "ZLOW" plus their H and Q variants; an unknown QuoteType leaves
                // those nine ref arguments as the caller passed them.
                InitializeGKDS(QuoteType, ref OpenPrice, ref HFQ_OpenPrice, ref QFQ_OpenPrice,
                    ref HighPrice, ref HFQ_HighPrice, ref QFQ_HighPrice, ref LowPrice, ref HFQ_LowPrice, ref QFQ_LowPrice);
                // Source names are chosen per QuoteType, so "week" queries "SPE_HQXLGPZHOU"
                // together with "ISPE_ZSHQXLZHOU"; ChartType is passed through untouched.
                return StockDao.GetIndexAndStockQuote(GetStockSourceName(QuoteType), GetIndexSourceName(QuoteType), Array_StockCode, Array_IndexCode, StartDate, EndDate, ChartType);

            }
            return new DataSet();
        }

        //获取指数源文件名
        private static string GetIndexSourceName(string QuoteType)
        {
            string SourceName = string.Empty;
            switch (QuoteType)
            {
                case "day":
                    SourceName = "ISPE_ZSHQXLRI";
                    break;
                case "week":
                    SourceName = "ISPE_ZSHQXLZHOU";
                    break;
                case "month":
                    SourceName = "ISPE_ZSHQXLYUE";
                    break;
                // Any unrecognised or null QuoteType falls back to the "day" index source,
                // matching GetStockSourceName.
                default:
                    SourceName = "ISPE_ZSHQXLRI";
                    break;
            }
            return SourceName;
        }

        //初始化获取开高低的字段
        private static void InitializeGKDS(string QuoteType, ref string OpenPrice, ref string HFQ_OpenPrice, ref string QFQ_OpenPrice,
            ref string HighPrice, ref string HFQ_HighPrice, ref string QFQ_HighPrice, ref string LowPrice, ref string HFQ_LowPrice, ref string QFQ_LowPrice)
        {
            // There is no fallback here. For a QuoteType other than "day", "week" or "month"
            // nothing is assigned, while both source lookups fall back to the day sources.
            if (QuoteType == "day")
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
            else if (QuoteType == "week")
            {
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
            else if (QuoteType == "month")
            {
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

        //获取股票源文件名
        private static string GetStockSourceName(string QuoteType)
        {
            string SourceName = string.Empty;
            switch (QuoteType)
            {
                case "day":
                    SourceName = "SPE_HQXLGPRI";
                    break;
                case "week":
                    SourceName = "SPE_HQXLGPZHOU";
                    break;
                case "month":
                    SourceName = "SPE_HQXLGPYUE";
                    break;
                // A null or unknown QuoteType also maps to the day stock source.
                default:
                    SourceName = "SPE_HQXLGPRI";
                    break;

            }
            return SourceName;
        }

    }
}
