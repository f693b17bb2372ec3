/*
 * Extends CustomIndex with one WeightNumRuleType setting, serializable like its base.
 */
using System;

namespace RenviLin
{
    //权重指数
    [Serializable]
    public class WeightNumIndex : CustomIndex
    {
        public WeightNumIndex()
        { 

        }

        public  WeightNumRuleType WeightNumRule { get; set; }
    }
}
