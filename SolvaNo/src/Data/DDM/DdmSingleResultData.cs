/*
 * Stores the outputs of one DDM case along with the cost, per-share figure and Beta they were
 * computed from. Copy builds a new instance field by field, and DdmCalculateResultData uses it to
 * seed the two scenarios from the default result without sharing one object.
 */
using System;

namespace SolvaNo.Data.DDM
{
    /// <summary>
    /// 计算结果
    /// </summary>
    [Serializable]
    public class DdmSingleResultData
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

        private double _beta;
        /// <summary>
        /// Beta
        /// </summary>
        public double Beta
        {
            get { return _beta; }
            set { _beta = value; }
        }

        /// <summary>
        /// The case's market rate minus its risk-free rate.
        /// </summary>
        private double _premiumPrice;
        /// <summary>
        /// 风险溢价
        /// </summary>
        public double PremiumPrice
        {
            get { return _premiumPrice; }
            set { _premiumPrice = value; }
        }

        /// <summary>
        /// The risk-free rate plus Beta times the premium.
        /// </summary>
        private double _capitalCost;
        /// <summary>
        /// 资本成本
        /// </summary>
        public double CapitalCost
        {
            get { return _capitalCost; }
            set { _capitalCost = value; }
        }

        private double _theoreticalPrice;
        /// <summary>
        /// 理论股权价格
        /// </summary>
        public double TheoreticalPrice
        {
            get { return _theoreticalPrice; }
            set { _theoreticalPrice = value; }
        }


        /// <summary>
        /// The theoretical price over cost, minus one, so 12 and 10 give 0.2. The calculation sets
        /// it to 0 when the theoretical price is 0 or the cost is 0 or 1.
        /// </summary>
        private double _relativeCostPrice;
        /// <summary>
        /// 相对成本价格
        /// </summary>
        public double RelativeCostPrice
        {
            get { return _relativeCostPrice; }
            set { _relativeCostPrice = value; }
        }


        private double _internalReturnRate;
        /// <summary>
        /// 公允收益率
        /// </summary>
        public double InternalReturnRate
        {
            get { return _internalReturnRate; }
            set { _internalReturnRate = value; }
        }

        public void Clear()
        {
            _cost = 0;
            _yearProfitPerShare = 0;
            _beta = 0;
            _premiumPrice = 0;
            _capitalCost = 0;
            _theoreticalPrice = 0;
            _relativeCostPrice = 0;
            _internalReturnRate = 0;
        }

        /// <summary>
        /// Every field is a double, so the field-by-field copy fully separates the two instances.
        /// Any new field must be added here too, or copies will hold 0 for it.
        /// </summary>
        public DdmSingleResultData Copy()
        {
            var copyObject = new DdmSingleResultData();
            copyObject.Cost = _cost;
            copyObject.YearProfitPerShare = _yearProfitPerShare;
            copyObject.Beta = _beta;
            copyObject.PremiumPrice = _premiumPrice;
            copyObject.CapitalCost = _capitalCost;
            copyObject.TheoreticalPrice = _theoreticalPrice;
            copyObject.RelativeCostPrice = _relativeCostPrice;
            copyObject.InternalReturnRate = _internalReturnRate;
            return copyObject;
        }


    }
}
