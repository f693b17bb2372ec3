/*
 * Condition data that adds a list of index codes to the base condition; Clear resets the base
 * state and then empties that list.
 */
namespace SolvaNo.Data.Common
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 鍩虹鏉′欢鍙傛暟
    /// </summary>
    [Serializable]
    public class RateConditionData : BaseCondition
    {
        /// <summary>
        /// index codes
        /// </summary>
        public List<string> LstIndexCd { get => _lstIndexCd; set => _lstIndexCd = value; }
        /// <summary>
        /// clear
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // Empties the list in place, so a list passed in through the LstIndexCd setter is
            // cleared as well.
            _lstIndexCd.Clear();
        }

        private List<string> _lstIndexCd = new List<string>();
        private DateTime _dtStart = DateTime.MinValue;
        private DateTime _dtEnd = DateTime.MaxValue;
    }
}
