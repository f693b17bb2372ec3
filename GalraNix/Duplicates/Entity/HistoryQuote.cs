/*
 * Groups the inputs of one historical-quote request: indicator tables, security codes, trading
 * dates, a date spacing and a result format string.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalraNix.Entity
{
    /// <summary>
    /// 实体  历史行情数据点击行为对象
    /// </summary>
    [Serializable]
    public class HistoryQuote
    {
        /// <summary>
        /// Stores each argument as given: the collections are shared by reference, so later changes
        /// by the caller show through these properties, and nulls are accepted. No parameterless
        /// constructor exists, so every instance needs all five values up front.
        /// </summary>
        public HistoryQuote(Dictionary<string, Hashtable> id, Hashtable codes, List<DateTime> tc, string ds, string rf)
        {
            IndexesDictionary = id;
            SecuEMCodes = codes;
            TreadingDateCollection = tc;
            DateSpace = ds;
            ResultFormat = rf;
        }
        /// <summary>
        /// 指标ID
        /// </summary>
        Dictionary<string, Hashtable> indexesDictionary;

        public Dictionary<string, Hashtable> IndexesDictionary
        {
            get { return indexesDictionary; }
            set { indexesDictionary = value; }
        }

        /// <summary>
        /// 证券EM代码
        /// </summary>
        Hashtable secuEMCOdes;

        public Hashtable SecuEMCodes
        {
            get { return secuEMCOdes; }
            set { secuEMCOdes = value; }
        }


        /// <summary>
        /// 交易日期
        /// </summary>
        List<DateTime> treadingDateCollection;

        public List<DateTime> TreadingDateCollection
        {
            get { return treadingDateCollection; }
            set { treadingDateCollection = value; }
        }

        /// <summary>
        /// 日期间隔
        /// </summary>
        string dateSpace;

        public string DateSpace
        {
            get { return dateSpace; }
            set { dateSpace = value; }
        }

        /// <summary>
        /// 结果集的格式化字符串
        /// </summary>
        string resultFormat;

        public string ResultFormat
        {
            get { return resultFormat; }
            set { resultFormat = value; }
        }
    }
}
