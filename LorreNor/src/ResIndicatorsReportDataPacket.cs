/*
 * Turns the two indicator report tables into typed rows. Decoding picks the left or right parser
 * from RequestId, and each parser reads columns by position, leaving default values where a cell
 * cannot be parsed. Left rows carry the current value and four range changes; right rows carry the
 * current, previous, central and compare values. Both row types share the customize flag from
 * StockIndicatorItem.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LorreNor
{
    /// <summary>
    /// 指标数据项（左右两表共用：是否自定义）
    /// </summary>
    public class StockIndicatorItem
    {
        /// <summary>
        /// 是否自定义
        /// </summary>
        public bool IsCustomize;
    }
    /// <summary>
    /// 指标数据项
    /// </summary>
    public class StockIndicatorLeftItem : StockIndicatorItem
    {
        /// <summary>
        /// 宏观数据ID
        /// </summary>
        public string MacroId;
        /// <summary>
        /// 宏观数据名称
        /// </summary>
        public string MacroName;
        /// <summary>
        /// 发布日期
        /// </summary>
        public DateTime ReportDate;
        /// <summary>
        /// 本期值
        /// </summary>
        public float Current;
        /// <summary>
        /// 5日区间
        /// </summary>
        public float DifferRangeDay5;
        /// <summary>
        /// 20日区间
        /// </summary>
        public float DifferRangeDay20;
        /// <summary>
        /// 60日区间
        /// </summary>
        public float DifferRangeDay60;
        /// <summary>
        /// 年初至今
        /// </summary>
        public float DifferRangeYTD;
        /// <summary>
        /// 发布频率
        /// </summary>
        public DateFrequency Frequency;
    }
    /// <summary>
    /// 指标数据项
    /// </summary>
    public class StockIndicatorRightItem : StockIndicatorItem
    {
        /// <summary>
        /// 宏观数据ID
        /// </summary>
        public string MacroId;
        /// <summary>
        /// 宏观数据名称
        /// </summary>
        public string MacroName;
        /// <summary>
        /// 发布日期
        /// </summary>
        public DateTime ReportDate;
        /// <summary>
        /// 本期值
        /// </summary>
        public float Current;
        /// <summary>
        /// 前值
        /// </summary>
        public float Previous;
        /// <summary>
        /// 中值
        /// </summary>
        public float Central;
        /// <summary>
        /// 本期值较前值 
        /// </summary>
        public float Compare;
        /// <summary>
        /// 发布频率
        /// </summary>
        public DateFrequency Frequency;
    }

    /// <summary>
    /// 响应指标报表
    /// </summary>
    public class ResIndicatorsReportDataPacket : IndicatorDataPacket
    {
        /// <summary>
        /// These lists stay null until Decoding runs with the matching request id, and each call
        /// fills at most one of them.
        /// </summary>
        public List<StockIndicatorLeftItem> LeftItems;
        public List<StockIndicatorRightItem> RightItems;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableKeyCode">表格外键ID</param>
        public ResIndicatorsReportDataPacket(string tableKeyCode)
        {
            this.TableKeyCode = tableKeyCode;
        }

        #region DataTable Decode
        /// <summary>
        /// IndicatorValuesReport and unknown ids change nothing. Every path returns true, so the
        /// result does not signal parse errors.
        /// </summary>
        public override bool Decoding(DataTable dt)
        {
            switch (this.RequestId)
            {
                case IndicateRequestType.LeftIndicatorsReport:
                    this.LeftItems = this.GetLeftItems(dt);
                    break;
                case IndicateRequestType.RightIndicatorsReport:
                    this.RightItems = this.GetRightItems(dt);
                    break;
                case IndicateRequestType.IndicatorValuesReport:
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        ///接收右侧指标数据
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private List<StockIndicatorRightItem> GetRightItems(DataTable dt)
        {
            List<StockIndicatorRightItem> items = new List<StockIndicatorRightItem>();
            // A null or empty table yields an empty list rather than null, so callers can iterate
            // without checking.
            if (dt == null || dt.Rows.Count == 0)
                return new List<StockIndicatorRightItem>(0);
            // Presizing the list to the row count avoids regrowth, since one item is added per
            // row.
            items.Capacity = dt.Rows.Count;
            StockIndicatorRightItem item;
            byte frequncy;
            foreach (DataRow row in dt.Rows)
            {
                item = new StockIndicatorRightItem();
                // Columns are read by position: 0 id, 1 name, 2 date, 3 current, 4 previous, 5
                // central, 6 compare, 7 frequency, 8 customize flag. A table with fewer than nine
                // columns makes the indexer throw.
                item.MacroId = row[0].ToString();
                item.MacroName = row[1].ToString();
                // Each TryParse writes its default on failure. A DBNull cell, whose ToString gives
                // an empty string, becomes DateTime.MinValue here and 0 for the floats. Dates
                // parse with the current culture.
                DateTime.TryParse(row[2].ToString(), out item.ReportDate);
                float.TryParse(row[3].ToString(), out item.Current);
                float.TryParse(row[4].ToString(), out item.Previous);
                float.TryParse(row[5].ToString(), out item.Central);
                float.TryParse(row[6].ToString(), out item.Compare);
                // Frequency is assigned only when parsing succeeds. Text such as "300", which is
                // outside byte range, leaves the enum at its zero default, while "3" gives
                // (DateFrequency)3.
                if (byte.TryParse(row[7].ToString(), out frequncy))
                    item.Frequency = (DateFrequency)frequncy;
                // bool.TryParse accepts only "True" or "False" in any letter case, so a cell
                // holding "1" yields false.
                bool.TryParse(row[8].ToString(), out item.IsCustomize);
                items.Add(item);
            }
            return items;
        }
        /// <summary>
        /// 接收左侧指标数据
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private List<StockIndicatorLeftItem> GetLeftItems(DataTable dt)
        {
            List<StockIndicatorLeftItem> items = new List<StockIndicatorLeftItem>();
            // This parser uses the same empty-table handling, presizing and default-on-failure
            // parsing as the right-side parser.
            if (dt == null || dt.Rows.Count == 0)
                return new List<StockIndicatorLeftItem>(0);
            items.Capacity = dt.Rows.Count;
            StockIndicatorLeftItem item;
            byte frequncy;
            foreach (DataRow row in dt.Rows)
            {
                item = new StockIndicatorLeftItem();
                // Left layout: 0 id, 1 name, 2 date, 3 current, 4 to 7 the 5-day, 20-day, 60-day
                // and year-to-date ranges, 8 frequency, 9 customize flag. Ten columns are needed.
                item.MacroId = row[0].ToString();
                item.MacroName = row[1].ToString();
                DateTime.TryParse(row[2].ToString(), out item.ReportDate);
                float.TryParse(row[3].ToString(), out item.Current);
                float.TryParse(row[4].ToString(), out item.DifferRangeDay5);
                float.TryParse(row[5].ToString(), out item.DifferRangeDay20);
                float.TryParse(row[6].ToString(), out item.DifferRangeDay60);
                float.TryParse(row[7].ToString(), out item.DifferRangeYTD);
                if (byte.TryParse(row[8].ToString(), out frequncy))
                    item.Frequency = (DateFrequency)frequncy;
                bool.TryParse(row[9].ToString(), out item.IsCustomize);
                items.Add(item);
            }
            return items;
        }
        #endregion

    }
}
