/*
 * Helpers for report titles made of a numeric date prefix with an optional trailing "E".
 * GetPrefixNum strips the suffix and parses the number. GetNextTitle uses it to step a title
 * forward by one month, three months or one year, depending on the report type, and keeps the
 * suffix. FindMaxBeginIndex uses it to binary-search a title-keyed SortedList for the first key
 * whose number is above a given end date.
 */
using System.Collections.Generic;
using System;

namespace PriviVio.Common
{
    public static class CollectionHelper
    {
        public static int GetPrefixNum(string title)
        {
            // Because TrimEnd removes every trailing 'E', "201803E" gives 201803. int.Parse throws
            // if what is left is not a whole number.
            string tempTitle = title;
            if (title.EndsWith("E")) tempTitle = title.TrimEnd('E');
            return int.Parse(tempTitle);
        }

        public static string GetNextTitle(string preTitle, ReportType reportType)
        {
            string tempTitle = preTitle;
            // The prefix is rebuilt from the parsed integer, so the date pattern below must match
            // its digit count: six digits for yyyyMM and four for yyyy.
            string prefixstr = GetPrefixNum(preTitle).ToString();
            switch (reportType)
            {
                // Month example: "201812E" gives prefix 201812, plus one month is "201901", and
                // the suffix is added back as "201901E".
                case ReportType.MonthRPT:
                    DateTime dtMonth = DateTime.ParseExact(prefixstr, "yyyyMM", null);
                    DateTime dt = dtMonth.AddMonths(1);
                    tempTitle = dt.ToString("yyyyMM");
                    break;
                // Season titles move three months, so "201810" becomes "201901".
                case ReportType.SeasonRPT:
                    DateTime dtSeason = DateTime.ParseExact(prefixstr, "yyyyMM", null);
                    DateTime dt1 = dtSeason.AddMonths(3);
                    tempTitle = dt1.ToString("yyyyMM");
                    break;
                // Year titles are parsed as four digits, so "2018" becomes "2019".
                case ReportType.YearRPT:
                    DateTime dtYear = DateTime.ParseExact(prefixstr, "yyyy", null);
                    tempTitle = dtYear.AddYears(1).ToString("yyyy");
                    break;
                default:
                    break;
            }
            if (preTitle.EndsWith("E")) tempTitle += "E";
            return tempTitle;
        }

        /// <summary>
        /// Returns 0 when endDate is below the first key and -1 when it is at or above the last
        /// key. It also returns -1 when endDate is itself a key, or when it equals the numeric
        /// prefix of a key. Otherwise it returns the index of the first key whose prefix is
        /// greater. Example: keys 201801, 201803, 201805 with endDate 201804 give mid 0, then mid
        /// 1, where key 2 (201805) exceeds it, so the result is 2.
        /// </summary>
        public static int FindMaxBeginIndex<T>(SortedList<string, T> sortedList, string endDate)
        {
            int endDate_int = int.Parse(endDate);
            int firstBiggerPosition = -1;    //本设计与二叉树查找有所差异
            T value;
            value = default(T);
            // An exact string match skips the search, and -1 is returned.
            if (!sortedList.TryGetValue(endDate, out value))
            {
                int totalCount = sortedList.Count;
                // An empty list fails here on Keys[0]. The search relies on the string order of
                // the keys matching their numeric order.
                int firstKey = CollectionHelper.GetPrefixNum(sortedList.Keys[0]);
                int lastKey = CollectionHelper.GetPrefixNum(sortedList.Keys[totalCount - 1]);
                if (endDate_int < firstKey)
                {
                    return 0;
                }
                if (endDate_int >= lastKey) return -1;
                // The search stops at Count-2 so that mid+1 always stays a valid index. The last
                // key is already handled by the check above.
                int lowIndex = 0; int high = totalCount - 2;
                while (lowIndex <= high)
                {
                    int mid = (high + lowIndex) / 2;

                    if (endDate_int < CollectionHelper.GetPrefixNum(sortedList.Keys[mid]))
                    {
                        high = mid - 1;
                    }
                    else if (endDate_int > CollectionHelper.GetPrefixNum(sortedList.Keys[mid]))
                    {
                        if (endDate_int < CollectionHelper.GetPrefixNum(sortedList.Keys[mid + 1]))
                        {
                            firstBiggerPosition = mid + 1;
                            break;
                        }
                        else lowIndex = mid + 1;
                    }
                    else break;
                }
            }
            return firstBiggerPosition;
        }
    }
}
