/*
 * Binary search over an int list whose comparisons require descending order, returning a matching
 * index or -1.
 */
using System.Collections.Generic;


namespace ZalroVo.Utility
{
        public static class CollectionHelper
    {
            #region 二分查找法
            public static int iBinarySearch(int date, List<int> dates)
        {
            int i = 0, j = dates.Count - 1, middle;
            while (i <= j)
            {
                middle = (j + i) / 2;
                if (date == dates[middle])
                    return middle;
                else if (date < dates[middle])
                {
                    // In descending order a smaller target lies to the right of middle.
                    i = middle + 1;
                }
                else
                {
                    j = middle - 1;
                }
            }
            return -1;//如果没有找到返回-1
        }
            #endregion

    }
}
