/*
 * Sorts StockInfoData records by StockCode, then by TDate, so each stock's records end up together
 * in date order.
 */
using System;
using System.Collections.Generic;

namespace BraraTo.Data
{
    public class SortStockInfoData : IComparer<StockInfoData> 
    {
        public int Compare(StockInfoData x, StockInfoData y)
        {

            if (x.StockCode.CompareTo(y.StockCode) > 0)
            {
                return 1;
            }
            else if( x.StockCode.CompareTo(y.StockCode) < 0)
            {
                return -1;
            }
            else if (x.TDate > y.TDate)
            {
                return 1;
            }
            else if (x.TDate < y.TDate)
            {
                return -1;
            }
            else
            {
                return 0;
            }

        }
    }
}
