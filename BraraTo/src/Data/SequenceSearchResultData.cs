/*
 * Holds the outcome of a sequence search: a market type plus three separate lists, one each for
 * stock, fund and index entries. The lists start empty and the market type starts as Stock. The
 * setters swap in whole list objects, and Clear works on whichever lists are held at that moment.
 */
using System.Collections.Generic;
using BraraTo.Common;

namespace BraraTo.Data
{
    /// <summary>
    /// 检索结果数据
    /// </summary>
    public class SequenceSearchResultData
    {
        #region 实例变量

        //市场品种
        private MarketType _marketType = MarketType.Stock;

        //待查询的股票序列
        private List<StockInfoData> _lstStockInfoData = new List<StockInfoData>();

        //待查询的基金序列
        private List<FundInfoData> _lstFundInfoData = new List<FundInfoData>();

        //待查询的指数序列
        private List<IndexInfoData> _lstIndexInfoData = new List<IndexInfoData>();

        #endregion

        #region 属性

        /// <summary>
        /// 市场品种
        /// </summary>
        public MarketType MarketType
        {
            get { return _marketType; }
            set { _marketType = value; }
        }


        /// <summary>
        /// 待查询的股票序列
        /// </summary>
        public List<StockInfoData> LstStockInfoData
        {
            get { return _lstStockInfoData; }
            // The setter stores the reference it is given, so a later Clear empties that same list
            // object in place, including for any caller still holding it. If null is stored here,
            // Clear throws a NullReferenceException.
            set { _lstStockInfoData = value; }
        }

        /// <summary>
        /// 待查询的基金序列
        /// </summary>
        public List<FundInfoData> LstFundInfoData
        {
            get { return _lstFundInfoData; }
            set { _lstFundInfoData = value; }
        }

        /// <summary>
        /// 待查询的指数序列
        /// </summary>
        public List<IndexInfoData> LstIndexInfoData
        {
            get { return _lstIndexInfoData; }
            set { _lstIndexInfoData = value; }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 清空实例变量
        /// </summary>
        public void Clear()
        {
            // Stock matches the field initializer, so after Clear the market type reads as it does
            // on a new instance, while the three list objects are kept and only emptied.
            _marketType = MarketType.Stock;
            _lstStockInfoData.Clear();
            _lstFundInfoData.Clear();
            _lstIndexInfoData.Clear();
        }

        #endregion
    }
}
