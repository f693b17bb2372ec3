/*
 * Holds the settings for one Beta calculation on top of the stock, index and date range kept in
 * BaseCondition. Every property is a plain pass-through to its backing field, with no checks.
 * Clear resets the inherited fields first and then restores the same defaults the field
 * initializers give, so a cleared instance matches a newly built one.
 */
using System;
using LanraVel;
using SolvaNo.Data.Common;

namespace SolvaNo.Data.Beta
{
    /// <summary>
    /// Marked Serializable, as BaseCondition is, so BinaryFormatter can serialize this type.
    /// </summary>
    [Serializable]
    public class BetaBaseConditionData : BaseCondition
    {
        private CircleType _circlePeriod = CircleType.GJD;//计算Beta周期
        /// <summary>
        /// Kept as a free-form string: nothing here checks that it is two eight-digit dates joined
        /// by a hyphen, so callers that split or parse it must keep that shape themselves.
        /// </summary>
        private string _calculatePeriod = "";//计算期间 用于查数据看数据  格式为：20110104-20110626
        private CalType _calType = CalType.Simple;//简单指数或加权指数
        private string _profitRateType = "";//不同类型的指数计算Beta时对应的股权回报率类型
        private string _eliminateLeverDE = "";//剔除杠杆
        private EliminateLeverType _eliminateType = EliminateLeverType.All;//剔除杠杆类型
        /// <summary>
        /// Defaults to 0, and Clear puts it back to 0, so 0 also means that no value was entered.
        /// </summary>
        private float _userDefine = 0;//用户自定义值

        public CircleType CirclePeriod
        {
            get { return _circlePeriod; }
            set { _circlePeriod = value; }
        }

        public string CalculatePeriod
        {
            get { return _calculatePeriod; }
            set { _calculatePeriod = value; }
        }
        public CalType CalType
        {
            get { return _calType; }
            set { _calType = value; }
        }
        public string ProfitRateType
        {
            get { return _profitRateType; }
            set { _profitRateType = value; }
        }

        public string EliminateLeverDE
        {
            get { return _eliminateLeverDE; }
            set { _eliminateLeverDE = value; }
        }
        public EliminateLeverType EliminateType
        {
            get { return _eliminateType; }
            set { _eliminateType = value; }
        }

        public float UserDefine
        {
            get { return _userDefine; }
            set { _userDefine = value; }
        }

        /// <summary>
        /// Calls base.Clear first so the stock, index and date fields are reset as well. The values
        /// set after it must stay in step with the field initializers above, or a cleared object
        /// would differ from a new one.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            _calculatePeriod = "";//计算期间 用于查数据看数据  格式为：20110104-20110626
            _profitRateType = "";
            _eliminateLeverDE = "";
            _userDefine = 0;

            _circlePeriod = CircleType.GJD;//计算Beta周期
            _calType = CalType.Simple;//简单指数或加权指数
            _eliminateType = EliminateLeverType.All;//剔除杠杆类型
        }
    }
}
