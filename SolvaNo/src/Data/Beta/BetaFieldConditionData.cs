/*
 * Extends the base beta condition with a weighting mode and parallel lists of stock codes and
 * names. Copy builds a new instance from a base condition, and Clear resets this class's fields
 * after the base ones.
 */
using System;
using System.Collections.Generic;

namespace SolvaNo.Data.Beta
{
    /// <summary>
    /// 贝塔系数字段计算条件结果
    /// </summary>
    [Serializable]
    public class BetaFieldConditionData : BetaBaseConditionData
    {
        private string _weightWay = "";
        /// <summary>
        /// The code and name lists are read as parallel. The result converters take the name at the
        /// same index as the matched code, so the names list must be at least as long as the codes
        /// list.
        /// </summary>
        private List<string> _lstStockCd = new List<string>();
        private List<string> _lstStockNm = new List<string>();

        /// <summary>
        /// 加权 方式
        /// </summary>
        public string WeightWay
        {
            get { return _weightWay; }
            set { _weightWay = value; }
        }

        /// <summary>
        /// 公司代码
        /// </summary>
        public List<string> LstStockCd
        {
            get { return _lstStockCd; }
            set { _lstStockCd = value; }
        }

        /// <summary>
        /// 股票名称
        /// </summary>
        public List<string> LstStockNm
        {
            get { return _lstStockNm; }
            set { _lstStockNm = value; }
        }

        /// <summary>
        /// 清 除
        /// </summary>
        public new void Clear()
        {
            // This is declared with new, so it hides the base Clear. A call made through a
            // BetaBaseConditionData reference runs only the base version and leaves the weighting
            // mode and lists untouched.
            base.Clear();
            _weightWay = "";
            _lstStockCd.Clear();
            _lstStockNm.Clear();
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="baseData"></param>
        public static BetaFieldConditionData Copy(BetaBaseConditionData baseData)
        {
            // Copies only base-level fields. WeightWay and both lists keep their empty defaults,
            // so the caller must fill the codes before they are used for filtering.
            BetaFieldConditionData conditionData = new BetaFieldConditionData();
            conditionData.StockCode = baseData.StockCode;
            conditionData.StockNm = baseData.StockNm;
            conditionData.IndexCode = baseData.IndexCode;
            conditionData.CalculatePeriod = baseData.CalculatePeriod;
            conditionData.DtBegin = baseData.DtBegin;
            conditionData.DtEnd = baseData.DtEnd;
            conditionData.ProfitRateType = baseData.ProfitRateType;
            conditionData.EliminateLeverDE = baseData.EliminateLeverDE;
            conditionData.UserDefine = baseData.UserDefine;
            return conditionData;
        }
    }
}
