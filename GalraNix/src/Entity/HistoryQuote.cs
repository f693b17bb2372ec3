/*
 * Carries one historical-quote result: the indicator data, the security codes it was queried for,
 * the trading dates, and the date spacing and format settings used to present it. Because the
 * class is Serializable, binary serialization succeeds only if its fields, including the Hashtable
 * contents, are serializable too.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 历史行情数据实体
    /// </summary>
    [Serializable]
    public class HistoryQuote
    {
        /// <summary>
        /// The outer key is the indicator. Per the constructor's description, each inner Hashtable
        /// maps a date to its value.
        /// </summary>
        private Dictionary<string, Hashtable> indexesDictionary;
        private Hashtable secuEMCOdes;
        private List<DateTime> treadingDateCollection;
        private string dateSpace;
        private string resultFormat;

        /// <summary>
        /// 实体构造函数
        /// </summary>
        /// <param name="id">宽表的所有数据，第一层字典key为指标，第二层为字典时间和值</param>
        /// <param name="codes">通过EMC翻译后的可以查询的Code</param>
        /// <param name="tc">交易日期集合</param>
        /// <param name="ds">交易日期单位</param>
        /// <param name="rf">日期格式化</param>
        public HistoryQuote(Dictionary<string, Hashtable> id, Hashtable codes, List<DateTime> tc, string ds, string rf)
        {
            // The constructor stores the given references as they are, so later changes the caller
            // makes to these collections show up in this object.
            this.IndexesDictionary = id;
            this.SecuEMCodes = codes;
            this.TreadingDateCollection = tc;
            this.DateSpace = ds;
            this.ResultFormat = rf;
        }

        /// <summary>
        /// 宽表的所有数据
        /// </summary>
        public Dictionary<string, Hashtable> IndexesDictionary { get => indexesDictionary; set => indexesDictionary = value; }
        /// <summary>
        /// 通过EMC翻译后的可以查询的Code
        /// </summary>
        public Hashtable SecuEMCodes { get => secuEMCOdes; set => secuEMCOdes = value; }
        /// <summary>
        /// 交易日期集合
        /// </summary>
        public List<DateTime> TreadingDateCollection { get => treadingDateCollection; set => treadingDateCollection = value; }
        /// <summary>
        /// Excel 返回值为按天、周、月
        /// </summary>
        public string DateSpace { get => dateSpace; set => dateSpace = value; }
        /// <summary>
        /// 日期格式
        /// </summary>
        public string ResultFormat { get => resultFormat; set => resultFormat = value; }
    }
}
