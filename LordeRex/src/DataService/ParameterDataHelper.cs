/*
 * Picks a reporting period from the date of the newest report, returning either a TimeParameter
 * key string or a literal quarter-end date string, depending on how far that report's year lies
 * from the current year. It also keeps a static list of ObjectParamter entries behind a property.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using LanraVel;
using LordeRex.DataService;

namespace LordeRex.DataService
{
    public class ParameterDataHelper
    {
        /// <summary>
        /// Static, so every caller shares one list; it stays null until something assigns
        /// ParamTypeList.
        /// </summary>
        private static List<ObjectParamter> paramTypeList;
        public static List<ObjectParamter> ParamTypeList
        {
            get { return ParameterDataHelper.paramTypeList; }
            set { ParameterDataHelper.paramTypeList = value; }
        }

        /// <summary>
        /// 获取最近的一份报表的时间
        /// </summary>
        /// <returns></returns>
        public static object GetLastestReportDate()
        {
            DateTime firstTime = DataServiceHelper.GetLastestReportDateOnlyOne();
            int month = firstTime.Month;
            int year = firstTime.Year;
            object dateTime = null;
            //如果最近季度在当年，去当年
            if (year == DateTime.Now.Year)
            {
                // Months 3 to 5 count as the first quarter, so a report in July of this year
                // yields the GetThisYearSecondQuarter key, and January or February falls back to
                // the last-year key.
                if (month < 3)
                    dateTime = "LordeRex.TimeParameter.GetLastYear";
                else if (month >= 3 && month < 6)
                    dateTime = "LordeRex.TimeParameter.GetThisYearFirstQuarter";
                else if (month >= 6 && month < 9)
                    dateTime = "LordeRex.TimeParameter.GetThisYearSecondQuarter";
                else if (month >= 9 && month < 12)
                    dateTime = "LordeRex.TimeParameter.GetThisYearThirdQuarter";
                else
                    dateTime = year + "-12-31";
            }
            //如果最近季度在去年
            else if (year == (DateTime.Now.Year - 1))
            {
                // For last year, January or February gives a literal end-of-year date for the year
                // before, and December gives the GetLastYear key.
                if (month < 3)
                    dateTime = (year - 1) + "-12-31";
                else if (month >= 3 && month < 6)
                    dateTime = "LordeRex.TimeParameter.GetLastYearFirstQuarter";
                else if (month >= 6 && month < 9)
                    dateTime = "LordeRex.TimeParameter.GetLastYearSecondQuarter";
                else if (month >= 9 && month < 12)
                    dateTime = "LordeRex.TimeParameter.GetLastYearThirdQuarter";
                else
                    dateTime = "LordeRex.TimeParameter.GetLastYear";
            }
            //如果最近季度在更早
            else
            {
                // Older years always give literal dates without zero padding, e.g. an August
                // report gives that year followed by -6-30.
                if (month < 3)
                    dateTime = (year - 1) + "-12-31";
                else if (month >= 3 && month < 6)
                    dateTime = year + "-3-31";
                else if (month >= 6 && month < 9)
                    dateTime = year + "-6-30";
                else if (month >= 9 && month < 12)
                    dateTime = year + "-9-30";
                else
                    dateTime = year + "-12-31";
            }
            // Every branch assigns a string, so callers always get a string despite the object
            // return type.
            return dateTime;
        }
    }
}
