/*
 * Holds the stock and index identifiers and the data date range shared by condition classes. Clear
 * is virtual so that derived conditions, such as the Beta one, can call it and then reset their
 * own fields.
 */
using System;

namespace SolvaNo.Data.Common
{
    [Serializable]
    public class BaseCondition
    {
        private string _stockCode = "";//股票编码

        public string StockCode
        {
            get { return _stockCode; }
            set { _stockCode = value; }
        }

        private string _stockNm = "";//股票名称

        public string StockNm
        {
            get { return _stockNm; }
            set { _stockNm = value; }
        }

        private string _indexCode = "";//Beta标准指数

        public string IndexCode
        {
            get { return _indexCode; }
            set { _indexCode = value; }
        }

        private string _indexName = "";

        public string IndexName
        {
            get { return _indexName; }
            set { _indexName = value; }
        }

        /// <summary>
        /// DtBegin defaults to DateTime.MinValue and DtEnd to DateTime.MaxValue, so an untouched
        /// condition covers the widest possible range rather than an empty one.
        /// </summary>
        private DateTime _dtBegin = DateTime.MinValue;//数据开始时间

        public DateTime DtBegin
        {
            get { return _dtBegin; }
            set { _dtBegin = value; }
        }

        private DateTime _dtEnd = DateTime.MaxValue;//数据结束时间

        public DateTime DtEnd
        {
            get { return _dtEnd; }
            set { _dtEnd = value; }
        }

        /// <summary>
        /// Restores exactly the initializer values, including the open-ended date range, so derived
        /// Clear overrides can rely on a fresh-state base.
        /// </summary>
        public virtual void Clear()
        {
            _stockCode = "";
            _stockNm = "";

            _indexCode = "";
            _indexName = "";

            _dtBegin = DateTime.MinValue;
            _dtEnd = DateTime.MaxValue;
        }
    }
}
