/*
 * Extends CustomIndex with a WeightPercentRuleType, plus a RateRule that stays null until
 * assigned.
 */
using System;

namespace RenviLin
{
    /// <summary>
    /// 市值加权指数
    /// </summary>
    [Serializable]
    public class WeightPercentIndex : CustomIndex
    {
        public WeightPercentIndex()
        { }

        public WeightPercentRuleType WeightPerRule { get; set; }

        public RateRule RateRule { get; set; }
    }
}
