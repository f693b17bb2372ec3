/*
 * Carries the inputs a WACC calculation reads for one stock: equity market values, debt amounts
 * with their rates, Beta, tax rate, risk-free and market rates, and a share adjustment ratio. The
 * class only stores values. Numeric fields default to zero and the stock code to an empty string.
 * Clear runs the base condition's Clear before restoring those defaults, so a reused instance
 * starts in the same state as a new one.
 */
namespace SolvaNo.Data.Common
{ 
     /// <summary>
    /// WACC计算条件实体
    /// </summary>
    public class WaccCalculateConditionData : BaseCondition
	{
        #region 公共属性

        /// <summary>
        /// Empty by default instead of null, and Clear restores the same empty value.
        /// </summary>
        private string _fullStockCd = "";
        public string FullStockCd
        {
            get { return _fullStockCd; }
            set { _fullStockCd = value; }
        }

        private double _commonStockValue;
        /// <summary>
        /// 普通股总市值
        /// </summary>
        public double CommonStockValue
        {
            get { return _commonStockValue; }
            set { _commonStockValue = value; }
        }

        private double _priorityStockValue;
        /// <summary>
        /// 优先股总市值
        /// </summary>
        public double PriorityStockValue
        {
            get { return _priorityStockValue; }
            set { _priorityStockValue = value; }
        }
        private double _shortDebt;
        public double ShortDebt
        {
            get { return _shortDebt; }
            set { _shortDebt = value; }
        }

        private double _longDebt;
        public double LongDebt
        {
            get { return _longDebt; }
            set { _longDebt = value; }
        }

        private double _beta;
        public double Beta
        {
            get { return _beta; }
            set { _beta = value; }
        }

        private double _shortRate;
        public double ShortRate
        {
            get { return _shortRate; }
            set { _shortRate = value; }
        }

        private double _longRate;
        public double LongRate
        {
            get { return _longRate; }
            set { _longRate = value; }
        }

        private double _shareAdjustRatio;
        public double ShareAdjustRatio
        {
            get { return _shareAdjustRatio; }
            set { _shareAdjustRatio = value; }
        }

        private double _incomeTaxRate;
        public double IncomeTaxRate
        {
            get { return _incomeTaxRate; }
            set { _incomeTaxRate = value; }
        }

        private double _noRiskRate;
        public double NoRiskRate
        {
            get { return _noRiskRate; }
            set { _noRiskRate = value; }
        }

        private double _marketRate;
        public double MarketRate
        {
            get { return _marketRate; }
            set { _marketRate = value; }
        }
        #endregion
        /// <summary>
        /// Calls base.Clear first so fields held by BaseCondition are reset too. Any field added to
        /// this class must also be zeroed here, or a reused condition keeps the previous stock's
        /// value.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _fullStockCd = "";
            _commonStockValue = 0;
            _priorityStockValue = 0;
            _shortDebt = 0;
            _longDebt = 0;
            _beta = 0;
            _shortRate = 0;
            _longRate = 0;
            _shareAdjustRatio = 0;
            _incomeTaxRate = 0;
            _noRiskRate = 0;
            _marketRate = 0;
        }
    }
}
