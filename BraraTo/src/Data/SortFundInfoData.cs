/*
 * Orders FundInfoData records by fund code, then by date, so sorting groups each fund's records
 * together in ascending date order.
 */
using System;
using System.Collections.Generic;

namespace BraraTo.Data
{
    /// <summary>
    /// 按照基金代码和日期进行排序的比较器
    /// </summary>
    public class SortFundInfoData : IComparer<FundInfoData>
    {
        public int Compare(FundInfoData x, FundInfoData y)
        {
            if (x.STR_FUNDCODE.CompareTo(y.STR_FUNDCODE) > 0)
                return 1;
            if (x.STR_FUNDCODE.CompareTo(y.STR_FUNDCODE) < 0)
                return -1;
            // Reached only when both fund codes compare equal; records with equal code and date
            // return 0.
            if (x.Date > y.Date)
                return 1;
            if (x.Date < y.Date)
                return -1;
            return 0;
        }
    }
}
