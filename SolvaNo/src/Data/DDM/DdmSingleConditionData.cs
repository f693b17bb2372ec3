/*
 * Holds the inputs of one DDM case. These are the cost, the per-share figure, the rates and Beta
 * behind the risk premium and capital cost, and the growth settings for an excess-growth stage,
 * the year growth turns stable, and the stable rate. The growth settings reach the DDM calculation
 * helpers through this object. Clear sets every field to zero.
 */
using System;

namespace SolvaNo.Data.DDM
{
    /// <summary>
    /// 计算条件实体(由程序设定条件而不是输入)
    /// </summary>
    [Serializable]
    public class DdmSingleConditionData
    {
        private double _cost;
        /// <summary>
        /// 成本
        /// </summary>
        public double Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        private double _yearProfitPerShare;
        /// <summary>
        /// 年每股收益
        /// </summary>
        public double YearProfitPerShare
        {
            get { return _yearProfitPerShare; }
            set { _yearProfitPerShare = value; }
        }

        /// <summary>
        /// Subtracted from MarketRate to get the risk premium, so both rates must use the same
        /// unit; 0.03 and 0.08 give 0.05.
        /// </summary>
        private double _noRiskRate;
        /// <summary>
        /// 无风险利率
        /// </summary>
        public double NoRiskRate
        {
            get { return _noRiskRate; }
            set { _noRiskRate = value; }
        }

        private double _marketRate;
        /// <summary>
        /// 市场风险利率
        /// </summary>
        public double MarketRate
        {
            get { return _marketRate; }
            set { _marketRate = value; }
        }

        private double _beta;
        /// <summary>
        /// Beta
        /// </summary>
        public double Beta
        {
            get { return _beta; }
            set { _beta = value; }
        }

        private double _expBebefitIncRate;
        /// <summary>
        /// 预期收益年增长率
        /// </summary>
        public double ExpBebefitIncRate
        {
            get { return _expBebefitIncRate; }
            set { _expBebefitIncRate = value; }
        }

        /// <summary>
        /// Stage lengths are whole years kept as int, while the growth rates are doubles. Both
        /// travel to the DDM calculation helpers inside the condition object.
        /// </summary>
        private int _outsizedIncrStageYear;
        /// <summary>
        /// 预期超额收益增长阶段年限
        /// </summary>
        public int OutsizedIncrStageYear
        {
            get { return _outsizedIncrStageYear; }
            set { _outsizedIncrStageYear = value; }
        }


        private int _tranIncrStageYear;
        /// <summary>
        /// 进入稳定增长期年限
        /// </summary>
        public int TranIncrStageYear
        {
            get { return _tranIncrStageYear; }
            set { _tranIncrStageYear = value; }
        }

        private double _expStableBebefitIncRate;
        /// <summary>
        /// 预期稳定收益年增长率
        /// </summary>
        public double ExpStableBebefitIncRate
        {
            get { return _expStableBebefitIncRate; }
            set { _expStableBebefitIncRate = value; }
        }

        /// <summary>
        /// Resets in place, which keeps references held by DdmCalculateConditionData pointing at
        /// the same object.
        /// </summary>
        public void Clear()
        {
            _cost = 0;
            _yearProfitPerShare = 0;
            _noRiskRate = 0;
            _marketRate = 0;
            _beta = 0;
            _expBebefitIncRate = 0;
            _outsizedIncrStageYear = 0;
            _tranIncrStageYear = 0;
            _expStableBebefitIncRate = 0;
        }
    }
}
