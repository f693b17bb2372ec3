/*
 * Holds one security's code, name, latest price, share counts and value figures, and Clear
 * restores every field to its initial default. FormatData builds a fresh instance from the first
 * row of a share table and the first row of a market-value table; any field it does not fill keeps
 * its default.
 */
using System;
using System.Data;

namespace SolvaNo.Data.Beta
{
    [Serializable]
    public class BetaStockInfo
    {
        private string _stockCd = "";
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCd
        {
            get { return _stockCd; }
            set { _stockCd = value; }
        }
        private string _stockNm = "";
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockNm
        {
            get { return _stockNm; }
            set { _stockNm = value; }
        }
        /// <summary>
        /// 最新价(前复权)
        /// </summary>
        private double _latestValue = 0.0;
        public double LatestValue
        {
            get { return _latestValue; }
            set { _latestValue = value; }
        }
        /// <summary>
        /// 总股本(万股)
        /// </summary>
        private long _totalShare = 0L;
        public long TotalShare
        {
            get { return _totalShare; }
            set { _totalShare = value; }
        }
        /// <summary>
        /// 流通股本(万股)
        /// </summary>
        private long _cShare = 0L;
        public long CShare
        {
            get { return _cShare; }
            set { _cShare = value; }
        }
        /// <summary>
        /// 公司总市值(万元)
        /// </summary>
        private double _totalValue = 0.0;
        public double TotalValue
        {
            get { return _totalValue; }
            set { _totalValue = value; }
        }
        /// <summary>
        /// 公司股权价值(万元)
        /// </summary>
        private double _gqjzValue = 0.0;
        public double GqjzValue
        {
            get { return _gqjzValue; }
            set { _gqjzValue = value; }
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void Clear()
        {
            // These are the same defaults the field initializers set.
            _stockCd = "";
            _stockNm = "";
            _latestValue = 0.0;
            _totalShare = 0L;
            _cShare = 0L;
            _totalValue = 0.0;
            _gqjzValue = 0.0;
        }

        /// <summary>
        /// 格式化数据
        /// </summary>
        /// <param name="dtStockShare"></param>
        /// <param name="dtStockMarketValue"></param>
        /// <returns></returns>
        public static BetaStockInfo FormatData(DataTable dtStockShare, DataTable dtStockMarketValue)
        {
            // Only Rows[0] of each table is used, and a null or empty table leaves its fields at
            // their defaults. StockNm and CShare are not set here, so they stay "" and 0.
            BetaStockInfo stockInfo = new BetaStockInfo();
            if (dtStockShare != null && dtStockShare.Rows.Count > 0)
            {
                // 股本变化
                DataRow dr = dtStockShare.Rows[0];
                // The share table must have SecuCode and ZGB columns, or the DataRow indexer
                // throws ArgumentException.
                stockInfo.StockCd = dr["SecuCode"].ToString();
                stockInfo.TotalShare = DBDataConverter.ConvertToLong(dr["ZGB"]);
            }
            if (dtStockMarketValue != null && dtStockMarketValue.Rows.Count > 0)
            {
                // 股票市值
                DataRow dr = dtStockMarketValue.Rows[0];
                // GQJZ, ZSZ and NEW fill the equity value, total value and latest price, so all
                // three columns must exist in the market-value table.
                stockInfo.GqjzValue = DBDataConverter.ConvertToDouble(dr["GQJZ"]);
                stockInfo.TotalValue = DBDataConverter.ConvertToDouble(dr["ZSZ"]);
                stockInfo.LatestValue = DBDataConverter.ConvertToDouble(dr["NEW"]);
            }
            return stockInfo;
        }
    }
}
