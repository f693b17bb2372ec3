/*
 * Orders BetaOriginData records by ascending TSDate, so a list sorted with it runs from the
 * earliest to the latest trading date.
 */
using System;
using System.Collections.Generic;
using SolvaNo.Data.Beta;

namespace SolvaNo.Data.Beta {
    public class SortDate : IComparer<BetaOriginData> {
        #region IComparer<BetaOriginData> 成员
        /// <summary>
        /// 按交易时间排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(BetaOriginData x, BetaOriginData y) {
            return x.TSDate.CompareTo(y.TSDate);
        }
        #endregion
    }
}
