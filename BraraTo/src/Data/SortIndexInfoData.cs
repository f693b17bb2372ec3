/*
 * Orders IndexInfoData items by IndexCode, then by EndDate, so sorting groups entries with the
 * same code together in ascending date order.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using System.Collections;
using DevExpress.XtraGrid;

namespace BraraTo.Data
{
    public class SortIndexInfoData : IComparer<IndexInfoData>
    {
        #region IComparer<IndexInfoData> 成员

        public int Compare(IndexInfoData x, IndexInfoData y)
        {
           
            // Only the sign of CompareTo matters; a different code decides the result before dates
            // are looked at, and 0 comes back only when code and EndDate both match.
            if (x.IndexCode.CompareTo(y.IndexCode) > 0)
                return 1;
            else
            {
                if (x.IndexCode.CompareTo(y.IndexCode) < 0)
                    return -1;
                else
                {
                    if (x.EndDate > y.EndDate)
                        return 1;
                    else if (x.EndDate < y.EndDate)
                        return -1;
                    else
                        return 0;
                }
            }  

        }

        #endregion
    }
}
