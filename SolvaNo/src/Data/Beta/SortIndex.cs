/*
 * Compares BetaOriginData items by their Index_Zdf values alone, so sorting with it puts them in
 * ascending Index_Zdf order.
 */
using System;
using System.Collections.Generic;
namespace SolvaNo.Data.Beta
{
    public class SortIndex : IComparer<BetaOriginData>
    {
        #region IComparer 成员
        public int Compare(BetaOriginData x, BetaOriginData y)
        {
            return x.Index_Zdf.CompareTo(y.Index_Zdf); 
        }
        #endregion

    }
}
