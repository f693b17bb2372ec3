/*
 * Turns a stock return table and an index return table into a list of paired records, one per
 * stock period, each holding both returns and a date. The first FormatListBetaData pairs rows by
 * position after trimming one extra leading index row, and takes its column names from the
 * caller's condition data. The second builds one record per stock row, then attaches index returns
 * by matching dates, or code suffixes when the stock table has no date column. The first overload
 * catches any exception, logs it and returns the records built before it; the second has no such
 * guard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using LanraVel;
using SolvaNo.Common;

namespace SolvaNo.Data.Beta
{
    /// <summary>
    /// 公司beta估值指标原始数据
    /// </summary>
    [Serializable]
    public class BetaOriginData
    {
        /// <summary>
        /// Holds the SecuCode value as read, so it may carry a '~' suffix that the date parsing and
        /// suffix matching below rely on.
        /// </summary>
        private string _stockCode = "";
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode
        {
            get { return _stockCode; }
            set { _stockCode = value; }
        }

        /// <summary>
        /// Set from conditionData.CalculatePeriod in the first overload and fixed to "周" in the
        /// second.
        /// </summary>
        private string _periodType = "";
        /// <summary>
        /// 期间
        /// </summary>
        public string PeriodType
        {
            get { return _periodType; }
            set { _periodType = value; }
        }

        /// <summary>
        /// Stays 0.0 until a row value is converted in.
        /// </summary>
        private double _stock_Zdf = 0.0;
        /// <summary>
        /// 股票日平均收益率
        /// </summary>
        public double Stock_Zdf
        {
            get { return _stock_Zdf; }
            set { _stock_Zdf = value; }
        }

        /// <summary>
        /// In the weekly overload this stays 0.0 for any stock row that no index row matched.
        /// </summary>
        private double _index_Zdf = 0.0;
        /// <summary>
        /// 指数日平均收益率
        /// </summary>
        public double Index_Zdf
        {
            get { return _index_Zdf; }
            set { _index_Zdf = value; }
        }

        /// <summary>
        /// Both overloads set TSDate and TNDate to the same date, so a record describes a single
        /// day. DateTime.MinValue remains when neither a parsed code suffix nor a date column
        /// supplies one.
        /// </summary>
        private DateTime _tSDate = DateTime.MinValue;
        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime TSDate
        {
            get { return _tSDate; }
            set { _tSDate = value; }
        }

        private DateTime _tNDate = DateTime.MinValue;
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime TNDate
        {
            get { return _tNDate; }
            set { _tNDate = value; }
        }


        /// <summary>
        /// 格式化公司数据
        /// </summary>
        public static List<BetaOriginData> FormatListBetaData(BetaCompanyConditionData conditionData, DataTable dtStock, DataTable dtIndex)
        {
            // Pairs stock and index returns row by row. Both tables must be in the same period
            // order. If the row counts differ after the trim below, an empty list is returned.
            List<BetaOriginData> lstData = new List<BetaOriginData>();
            BetaOriginData originData = null;

            DataRow drStock = null;
            DataRow drIndex = null;

            // Any exception inside, such as a missing SecuCode or value column, is logged below,
            // and the records added before it are still returned.
            try
            {
                //增加剔除为序号为“0”的数据内容

                if (dtIndex.Rows.Count - dtStock.Rows.Count == 1)
                {
                    // This removes the first row from the caller's own table. Example: 10 stock
                    // rows and 11 index rows become 10 pairs. With 12 index rows, or 11 stock rows
                    // against 10 index rows, the counts stay unequal and the list is empty.
                    dtIndex.Rows.RemoveAt(0);
                }

                // The same condition data yields separate value column names for the stock table
                // and the index table.
                string stockFieldName = Utility.GetFiledNameInDataSource(conditionData, true);
                string indexFieldName = Utility.GetFiledNameInDataSource(conditionData, false);

                if (dtStock.Rows.Count == dtIndex.Rows.Count)
                {

                    // Both branches currently run the same code, so ProfitRateType has no effect
                    // on the result. Any change must be made in both loops.
                    if ("普通收益率".Equals(conditionData.ProfitRateType))
                    {
                        for (int i = 0; i < dtStock.Rows.Count; i++)
                        {
                            originData = new BetaOriginData();

                            originData.PeriodType = conditionData.CalculatePeriod;

                            drStock = dtStock.Rows[i];
                            drIndex = dtIndex.Rows[i];

                            // SecuCode must exist in the stock table. The index table is read only
                            // for its value column, so index codes and dates are never checked
                            // against the stock row.
                            originData.StockCode = drStock["SecuCode"].ToString();
                            originData.Stock_Zdf = DBDataConverter.ConvertToDouble(drStock[stockFieldName]);
                            originData.Index_Zdf = DBDataConverter.ConvertToDouble(drIndex[indexFieldName]);

                            int nPostion = -1;
                            string strDate = "";
                            // A code such as "600000~2015-01-09" carries a date after the '~'.
                            // When that date parses, it seeds both TSDate and TNDate.
                            nPostion = originData.StockCode.IndexOf('~');
                            if (nPostion > -1)
                            {
                                strDate = originData.StockCode.Substring(nPostion + 1);
                            }

                            DateTime dtDate;
                            // strDate stays empty when the code has no '~'. TryParse then fails,
                            // and the dates stay at MinValue unless a date column sets them.
                            if (DateTime.TryParse(strDate, out dtDate))
                            {
                                originData.TSDate = dtDate;
                                originData.TNDate = dtDate;
                            }

                            // A TradeDay column, or failing that a TradeDate column, overrides any
                            // date parsed from the code.
                            if (dtStock.Columns.Contains("TradeDay"))
                            {
                                originData.TSDate = DBDataConverter.ConvertToDateTime(drStock["TradeDay"]);
                                originData.TNDate = DBDataConverter.ConvertToDateTime(drStock["TradeDay"]);
                            }
                            else if (dtStock.Columns.Contains("TradeDate"))
                            {
                                originData.TSDate = DBDataConverter.ConvertToDateTime(drStock["TradeDate"]);
                                originData.TNDate = DBDataConverter.ConvertToDateTime(drStock["TradeDate"]);
                            }


                            lstData.Add(originData);
                        }
                    }
                    else
                    {

                        for (int i = 0; i < dtStock.Rows.Count; i++)
                        {
                            originData = new BetaOriginData();

                            originData.PeriodType = conditionData.CalculatePeriod;

                            drStock = dtStock.Rows[i];
                            drIndex = dtIndex.Rows[i];

                            originData.StockCode = drStock["SecuCode"].ToString();
                            originData.Stock_Zdf = DBDataConverter.ConvertToDouble(drStock[stockFieldName]);
                            originData.Index_Zdf = DBDataConverter.ConvertToDouble(drIndex[indexFieldName]);

                            int nPostion = -1;
                            string strDate = "";
                            nPostion = originData.StockCode.IndexOf('~');
                            if (nPostion > -1)
                            {
                                strDate = originData.StockCode.Substring(nPostion + 1);
                            }

                            DateTime dtDate;
                            if (DateTime.TryParse(strDate, out dtDate))
                            {
                                originData.TSDate = dtDate;
                                originData.TNDate = dtDate;
                            }

                            if (dtStock.Columns.Contains("TradeDay"))
                            {
                                originData.TSDate = DBDataConverter.ConvertToDateTime(drStock["TradeDay"]);
                                originData.TNDate = DBDataConverter.ConvertToDateTime(drStock["TradeDay"]);
                            }
                            else if (dtStock.Columns.Contains("TradeDate"))
                            {
                                originData.TSDate = DBDataConverter.ConvertToDateTime(drStock["TradeDate"]);
                                originData.TNDate = DBDataConverter.ConvertToDateTime(drStock["TradeDate"]);
                            }

                            lstData.Add(originData);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // After logging the context, message and stack trace, control falls through to
                // return the partial list.
                LogWriter.Write("估值计算器", "解析单公司Beta指标失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Error);
            }


            return lstData;
        }

        /// <summary>
        /// Weekly pairing by date rather than by position. Stock rows are built first, then each
        /// index row is matched to a later stock row.
        /// </summary>
        public static List<BetaOriginData> FormatListBetaData(DataTable dtStock, DataTable dtIndex)
        {
            List<BetaOriginData> lstData = new List<BetaOriginData>();
            BetaOriginData originData = null;

            DataRow drStock = null;
            DataRow drIndex = null;

            // This condition object only chooses the weekly value column names. Its other fields
            // keep their defaults, and each record's PeriodType is set separately.
            BetaCompanyConditionData conditionData = new BetaCompanyConditionData();
            conditionData.CalType = CalType.劣质A_ROIC;
            conditionData.CirclePeriod = CircleType.WEEK;
            string stockFieldName = Utility.GetFiledNameInDataSource(conditionData, true);
            string indexFieldName = Utility.GetFiledNameInDataSource(conditionData, false);

            // Every stock row yields one record in table order, so the list index j used below
            // equals the stock row index.
            for (int i = 0; i < dtStock.Rows.Count; i++)
            {
                originData = new BetaOriginData();
                originData.PeriodType = "周";
                drStock = dtStock.Rows[i];
                originData.StockCode = drStock["SecuCode"].ToString();
                originData.Stock_Zdf = DBDataConverter.ConvertToDouble(drStock[stockFieldName]);
                // The date column is chosen by looking at the stock table. The matching below then
                // reads the same column name from the index table, so both tables need it.
                if (dtStock.Columns.Contains("TradeDay"))
                {
                    originData.TSDate = DBDataConverter.ConvertToDateTime(drStock["TradeDay"]);
                    originData.TNDate = DBDataConverter.ConvertToDateTime(drStock["TradeDay"]);
                }
                else if (dtStock.Columns.Contains("TradeDate"))
                {
                    originData.TSDate = DBDataConverter.ConvertToDateTime(drStock["TradeDate"]);
                    originData.TNDate = DBDataConverter.ConvertToDateTime(drStock["TradeDate"]);
                }
                lstData.Add(originData);
            }

            // Each match advances nLastIndexPos, so the search for the next index row starts after
            // the last matched stock row. Both tables must therefore be in ascending date order,
            // or matches are skipped.
            int nLastIndexPos = -1;

            // Example: stock dates W1, W2, W3 and index dates W2, W3. Index W2 scans j=0 (no
            // match) and j=1 (match, nLastIndexPos=1). Index W3 starts at j=2 and matches. Stock
            // W1 keeps Index_Zdf 0.0. An index row that matches nothing is dropped without moving
            // nLastIndexPos.
            for (int i = 0; i < dtIndex.Rows.Count; i++)
            {
                drIndex = dtIndex.Rows[i];
                // Starting after the last match also stops two index rows from filling the same
                // stock record.
                for (int j = nLastIndexPos + 1; j < lstData.Count; j++)
                {
                    originData = lstData[j];

                    //日期格式
                    if (dtStock.Columns.Contains("TradeDay"))
                    {
                        if (!originData.TSDate.Equals(DBDataConverter.ConvertToDateTime(drIndex["TradeDay"])))
                        {
                            // When a date column exists, this branch always either continues or
                            // breaks, so the period-suffix match below is only reached when
                            // neither TradeDay nor TradeDate exists.
                            continue;
                        }
                        if (!originData.TNDate.Equals(DBDataConverter.ConvertToDateTime(drIndex["TradeDay"])))
                        {
                            continue;
                        }

                        originData.Index_Zdf = DBDataConverter.ConvertToDouble(drIndex[indexFieldName]);
                        nLastIndexPos = j;
                        lstData[j] = originData;

                        break;
                    }
                    else if (dtStock.Columns.Contains("TradeDate"))
                    {
                        if (!originData.TSDate.Equals(DBDataConverter.ConvertToDateTime(drIndex["TradeDate"])))
                        {
                            continue;
                        }
                        if (!originData.TNDate.Equals(DBDataConverter.ConvertToDateTime(drIndex["TradeDate"])))
                        {
                            continue;
                        }

                        originData.Index_Zdf = DBDataConverter.ConvertToDouble(drIndex[indexFieldName]);
                        nLastIndexPos = j;
                        lstData[j] = originData;

                        break;
                    }

                    //周期格式
                    int nStockPostion = -1;
                    int nIndexPostion = -1;

                    string stockDate = "";
                    string indexDate = "";

                    // This is reached only when the stock table has no date column. The index
                    // table then needs a SecuCode column.
                    nStockPostion = originData.StockCode.IndexOf('~');
                    nIndexPostion = drIndex["SecuCode"].ToString().IndexOf('~');

                    if (nStockPostion > -1)
                    {
                        // Here Substring keeps the '~', unlike the parsing above. Two codes with
                        // no '~' both give "" and so match each other.
                        stockDate = originData.StockCode.Substring(nStockPostion);
                    }
                    if (nIndexPostion > -1)
                    {
                        indexDate = drIndex["SecuCode"].ToString().Substring(nIndexPostion);
                    }

                    // Example: codes "A~X" and "B~X" both give "~X" and match, while "A~X" against
                    // "B~Y" moves on to the next stock record.
                    if (stockDate == indexDate)
                    {
                        originData.Index_Zdf = DBDataConverter.ConvertToDouble(drIndex[indexFieldName]);
                        nLastIndexPos = j;
                        lstData[j] = originData;

                        break;
                    }

                }
            }



            // Records come back in stock table order, whether or not an index return was attached
            // to them.
            return lstData;
        }
    }
}
