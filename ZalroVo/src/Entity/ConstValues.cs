/*
 * Holds the program's shared constants: display text, file and folder names, and lookup tables
 * keyed by DataFrequency, OptionFrequency and TimeUnit. It also provides date-step functions that
 * move a date one period forward or back for a given frequency. FrequencyAddup and
 * FrequencyMinusUp expose those step functions as FuncGetNewDateFromOld delegates, so a caller
 * looks up a frequency and invokes the delegate. The static fields are initialized in textual
 * order the first time ConstValues is touched, and that same step loads two mark images and
 * resolves IApp through ServiceHelper. PropertyName pairs a property name with a caption and
 * returns the caption from ToString.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CyriTo;
using ZalroVo.Model.Delegates;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;

namespace ZalroVo.Entity
{
    /// <summary>
    /// 常量类
    /// </summary>
    public class ConstValues
    {
        //服务端返回URL常量
        public const string URL_ACTION = "action";

        /// <summary>
        /// Standard .NET numeric format strings: "N2" gives two decimals with group separators
        /// (1234.5 becomes 1,234.50), and "N4" gives four decimals.
        /// </summary>
        public const string DEFAULT_FORMAT_COMM = "N2";
        public const string DEFAULT_FORMAT_RATE = "N4";
        // 变频类型数量
        public const int FrequencyTypeCount = 7;
        // 指标类型数
        public const int MacroTypeCount = 12;
        // 年化类型默认完成值月份
        public const int YearDefault = 5;
        // 半年化类型默认完成值的值
        public const int HalfYearDefault = 5;
        // 季化类型默认完成值的值
        public const int SeasonDefault = 2;
        //公式特殊字符
        public const string specialChars = "&|,:#$";
        // 周化类型默认完成值的值
        public const int WeekDefault = 5;

        // 年化类型列表路径
        public const string YearPath = "YearUpdataFrequency";
        // 半年化类型列表路径
        public const string HalfYearPath = "HalfYearUpdataFrequency";
        // 季化类型列表路径
        public const string SeasonPath = "SeasonUpdataFrequency";
        // 频率设置节点的URL
        public const string FREQUENCYSTR = "FREQUENCYSTR";
        // 指标类型设置节点的URL
        public const string MACORTYPE = "MACORTYPE";

        //频率的类型
        public const string Fre_Text_UnKnown = "未知";
        /// <summary>
        /// Single-character labels for each update frequency; DataFrequencyNamesDic below maps enum
        /// values to these texts.
        /// </summary>
        public const string Fre_Text_DailyUpdate = "日";
        public const string Fre_Text_WeeklyUpdate = "周";
        public const string Fre_Text_TenDaysUpdate = "旬";
        public const string Fre_Text_HalfMonthUpdate = "半月";
        public const string Fre_Text_MonthlyUpdate = "月";
        public const string Fre_Text_SeasonUpdate = "季";
        public const string Fre_Text_HalfYearUpdate = "半年";
        public const string Fre_Text_YearUpdate = "年";
        public const string Fre_Text_UnRegularUpdate = "不定期";

        /// <summary>
        /// Has no entry for DataFrequency.DailyUpdateExceptWeekEnd, so indexing with that value
        /// throws KeyNotFoundException; use TryGetValue for it. The capacity argument of 11 only
        /// presizes the table and does not limit it.
        /// </summary>
        public static readonly Dictionary<DataFrequency, string> DataFrequencyNamesDic
            = new Dictionary<DataFrequency, string>(11)
            {
                { DataFrequency.Unknow, Fre_Text_UnKnown },
                { DataFrequency.DailyUpdate, Fre_Text_DailyUpdate },
                { DataFrequency.WeeklyUpdate, Fre_Text_WeeklyUpdate },
                { DataFrequency.TenDaysUpdate, Fre_Text_TenDaysUpdate },
                { DataFrequency.HalfMonthUpdate, Fre_Text_HalfMonthUpdate },
                { DataFrequency.MonthlyUpdate, Fre_Text_MonthlyUpdate },
                { DataFrequency.SeasonUpdate, Fre_Text_SeasonUpdate },
                { DataFrequency.HalfYearUpdate, Fre_Text_HalfYearUpdate },
                { DataFrequency.YearUpdate, Fre_Text_YearUpdate },
                { DataFrequency.UnRegular, Fre_Text_UnRegularUpdate }
            };

        /// <summary>
        /// Ranks frequencies from finest to coarsest so two frequencies can be compared by number:
        /// daily is 0, working-day daily is 1, weekly is 2, and so on up to yearly at 8. UnRegular
        /// is 9 and Unknow is 10, so both sort after every regular frequency.
        /// </summary>
        public static readonly Dictionary<DataFrequency, int> CompareDateFrequency
            = new Dictionary<DataFrequency, int>(11)
            {
                { DataFrequency.Unknow, 10 },
                { DataFrequency.DailyUpdate, 0 },
                { DataFrequency.WeeklyUpdate, 2 },
                { DataFrequency.TenDaysUpdate, 3 },
                { DataFrequency.HalfMonthUpdate, 4 },
                { DataFrequency.MonthlyUpdate, 5 },
                { DataFrequency.SeasonUpdate, 6 },
                { DataFrequency.HalfYearUpdate, 7 },
                { DataFrequency.YearUpdate, 8 },
                { DataFrequency.UnRegular, 9 },
                { DataFrequency.DailyUpdateExceptWeekEnd, 1 }
            };

        /// <summary>
        /// 工具常量、SQL的key值映射
        /// </summary>
        public static readonly Dictionary<string, string> WindowTypeDic
            = new Dictionary<string, string>(20)
            {
                { CalculateWithConstWindow, "CalculateWithConstWindow" },
                { CalculateWithIndicatorWindow, "CalculateWithIndicatorWindow" },
                { ChangeWindow, "ChangeWindow" },
                { CutByTimeWindow, "CutByTimeWindow" },
                { FrequencyWindow, "FrequencyWindow" },
                { IndexWindow, "IndexWindow" },
                { IndicatorCopyWindow, "IndicatorCopyWindow" },
                { MakeupZoneWindow, "MakeupZoneWindow" },
                { MathFunctionWindow, "MathFunctionWindow" },
                { MergeWindow, "MergeWindow" },
                { MutiIndicatorCalculateWindow, "MutiIndicatorCalculateWindow" },
                { PostponeWindow, "PostponeWindow" },
                { RegionSumWindow, "RegionSumWindow" },
                { ReplaceWindow, "ReplaceWindow" },
                { RoundWindow, "RoundWindow" },
                { SmoothWindow, "SmoothWindow" },
                { StandardizeWindow, "StandardizeWindow" },
                { SummaryWindow, "SummaryWindow" }
            };
        //快捷工具
        public const string CalculateWithConstWindow = "指标与常数运算";
        /// <summary>
        /// Tool captions that serve as keys of WindowTypeDic above. Because they are const, their
        /// values are compiled in, so WindowTypeDic can use them even though they are declared
        /// after it.
        /// </summary>
        public const string CalculateWithIndicatorWindow = "指标间运算";
        public const string ChangeWindow = "计算变化";
        public const string CutByTimeWindow = "抽取样本";
        public const string FrequencyWindow = "变频";
        public const string IndexWindow = "指数";
        public const string IndicatorCopyWindow = "指标复制";
        public const string MakeupZoneWindow = "补充区间";
        public const string MathFunctionWindow = "数学函数";
        public const string MergeWindow = "指标合并";
        public const string MutiIndicatorCalculateWindow = "多指标计算";
        public const string PostponeWindow = "后置";
        public const string RegionSumWindow = "区间求和";
        public const string ReplaceWindow = "替换数据";
        public const string RoundWindow = "四舍五入";
        public const string SmoothWindow = "修匀";
        public const string StandardizeWindow = "标准化";
        public const string SummaryWindow = "求和";

        /// <summary>
        /// Folder and file names of the icon images. ImgSysMark and ImgUserMark are loaded into
        /// SysMarkImg and UserMarkImg during static initialization.
        /// </summary>
        public const string ImgFolderName = "ZalroVo";

        public const string ImgFileName = "icon2.png";

        public const string ImgSysMark = "sysMark.png";

        public const string ImgOpenTemp = "OpenTemp.png";

        public const string ImgEmButton = "msgbtn.png";

        public const string ImgUserMark = "userMark.png";

        /// <summary>
        /// Extension used when naming template files, and the wildcard used when searching for
        /// them.
        /// </summary>
        public const string EdbExtensionName = ".edb";
        public const string EdbSearchPattern = "*.edb";

        /// <summary>
        /// Id of the root node. It is a string, so it compares with string ids rather than numbers.
        /// </summary>
        public const string RootID = "0";

        /// <summary>
        /// String flags that tell a directory entry ("0") from a file entry ("1").
        /// </summary>
        public const string EdbIsDir = "0";
        public const string EdbIsFile = "1";

        /// <summary>
        /// Member names used when binding entities, categories, names and ids to controls.
        /// </summary>
        public const string BindTypeEntityName = "Entity";

        public const string BindTypeCategoryName = "Category";

        public const string BindTypeName = "Name";

        public const string BindTypeIDName = "ID";

        /// <summary>
        /// Default names given to a newly created directory or custom node.
        /// </summary>
        public const string EdbDefaultTemplateName = "新建目录";

        public const string EdbDefaultCustomFolderName = "新建节点";

        /// <summary>
        /// Menu positions and grid start columns. Grids start at column 1, and rotated grids start
        /// at column 6.
        /// </summary>
        public const int MenuChildDirectory = 3;
        public const int MenuAppendTemplate = 1;
        public const int GridColumnStartIndex = 1;
        public const int RotateGridColumnStartIndex = 6;
        /// <summary>
        /// 打开文件filter
        /// </summary>
        public const string EdbFileFilter = "Choice资讯 template files(*.edb)|*.edb";
        /// <summary>
        /// Folder and file names for locally stored user data, search items, excluded items and
        /// indicator option settings.
        /// </summary>
        public const string LocalStorageFolder = "MacroIndustry";
        public const string CustomInfo = "CustomInfo";
        public const string CustomInfoFile = "CustomInfo.xml";
        public const string LocalFindItemFile = "finditem.xml";
        public const string LocalExcludetemFile = "excludeitem.xml";
        public const string OptionSettingFolderName = "IndicatorOptionSetting";
        public const string OptionSettingFileName = "OptionSetting";

        //快速引用的客户端路径
        public const string EmDataSource = "Choice数据";
        /// <summary>
        /// Default data source and region used for quick references from the client.
        /// </summary>
        public const string EmRange = "中国";
        //图片的默认大小
        public const int PictureDefaultWidth = 560;
        /// <summary>
        /// Default picture size in pixels: 560 wide by 420 long.
        /// </summary>
        public const int PictureDefaultLength = 420;
        /// <summary>
        /// 频率对应天数字典
        /// </summary>
        public static readonly Dictionary<DataFrequency, int> DataFrequencyDuration = new Dictionary<DataFrequency, int>(11)
        { 
            { DataFrequency.YearUpdate, 365 },
            { DataFrequency.HalfYearUpdate, 180 },
            { DataFrequency.SeasonUpdate, 90 },
            { DataFrequency.MonthlyUpdate, 30 },
            { DataFrequency.HalfMonthUpdate, 15 },
            { DataFrequency.TenDaysUpdate, 10 },
            { DataFrequency.WeeklyUpdate, 7 },
            { DataFrequency.DailyUpdate, 1 },
        };

        /// <summary>
        /// Position 0 is a text label meaning "set automatically from the indicator frequency", not
        /// a format. The other positions are date format patterns. "yy-MM" appears at both position
        /// 4 and position 7, so positions cannot be recovered from the text alone.
        /// </summary>
        public static string[] DateFormat
            = new string[] {   "根据指标频率自动设置",
                                                  "yyyy" ,
                                                  "yy" ,
                                                  "yyyy-MM",
                                                  "yy-MM" ,
                                                  "yy-MMM" ,
                                                  "MM-dd" ,
                                                  "yy-MM", 
                                                  "yy-Q",
                    "yy-MMM-dd",
                    "yy-MM-dd",
                    "ddd",
                    "yy-W" ,
                    "MMM" ,
                    "yy-MMM-d" ,
                    "MMM-d" ,
                    "yyyy-MMM" ,
                    "dd",
                    "yyyy-MM-dd"
                   };//指标显示格式列表字符串数组

        /// <summary>
        /// Data-format choices: plain number, percent, scientific notation, and
        /// ten-thousand/hundred-million style.
        /// </summary>
        public static string[] DataFormat
            = new string[]
                   {   
                       "数值",
                       "百分比",
                       "科学记数",
                       "万/亿型"

                   };//数据精度列表字符串数组

        /// <summary>
        /// Sub-choices for the percent format (per cent or per mille) and for the large-number
        /// format (ten-thousand or hundred-million units).
        /// </summary>
        public static readonly string[] PercentList 
            = new string[] { "百分比%", "千分比‰" };

        public static readonly string[] MillionList 
            = new string[] { "万", "亿" };

        /// <summary>
        /// Option texts for showing or hiding empty data.
        /// </summary>
        public static string[] VisiableEmptyData =
                   {   
                       "显示空数据",
                       "隐藏空数据"                       
                   };//空数据操作列表的值
        /// <summary>
        /// Option texts for choosing an empty row or an empty column.
        /// </summary>
        public static string[] EmptyColumnOrRow =
                   {   
                       "空行",
                       "空列"
                   };//空数据操作列表的值
        /// <summary>
        /// Option texts for deleting a column or a row.
        /// </summary>
        public static string[] DelteRowColumn =
                   {
                       "删除列",
                       "删除行"
                   };//空数据操作列表的值

        /// <summary>
        /// Twelve month names, used as the choices for the yearly option in FrequencyValues.
        /// </summary>
        public static readonly string[] Year =
            new string[] { "一月", "二月", "三月", "四月", "五月", "六月", "七月", "八月", "九月",
        "十月", "十一月", "十二月" };

        /// <summary>
        /// Six month pairs six months apart, for example January with July, used as the half-yearly
        /// choices.
        /// </summary>
        public static readonly string[] HalfYear =
            new string[] { "一月，七月", "二月，八月", "三月，九月", "四月，十月", "五月，十一月",
        "六月，十二月"};

        /// <summary>
        /// Three groups of four months three months apart, used as the quarterly choices.
        /// </summary>
        public static readonly string[] Season =
            new string[] { "一月, 四月, 七月, 十月", "二月, 五月, 八月, 十一月", "三月, 六月, 九月, 十二月" };

        /// <summary>
        /// Day names Monday through Sunday, used as the weekly choices.
        /// </summary>
        public static readonly string[] Week =
            new string[] { "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期日" };

        /// <summary>
        /// Placeholder text, two dashes.
        /// </summary>
        public static readonly string DbNullValue = "--";

        /// <summary>
        /// Loaded during static initialization with a square size of 12 taken from MacroTypeCount.
        /// If CommonHelper.GetImage throws, the first access to ConstValues fails with
        /// TypeInitializationException.
        /// </summary>
        public static Image SysMarkImg
            = CommonHelper.GetImage(ImgSysMark, new Point(0, 0), new Size(MacroTypeCount, MacroTypeCount));

        /// <summary>
        /// Loaded the same way as SysMarkImg, from ImgUserMark, also at 12 by 12.
        /// </summary>
        public static Image UserMarkImg
            = CommonHelper.GetImage(ImgUserMark, new Point(0, 0), new Size(MacroTypeCount, MacroTypeCount));

        /// <summary>
        /// Resolved once when the class initializes. Any later change to the registered IApp
        /// service is not seen here.
        /// </summary>
        public static readonly IApp App = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Standard 16 by 16 image size.
        /// </summary>
        public static readonly Size ImgSize = new Size(16, 16);

        /// <summary>
        /// Returns the next weekday after oldDate. When the day after oldDate falls on a weekend,
        /// the method calls itself again. Example: Friday becomes Saturday, then recurses to
        /// Sunday, then to Monday. The recursion is never deeper than two calls.
        /// </summary>
        public static DateTime DailyUpdateExceptWeekEnd(DateTime oldDate)
        {
            // 计算的日期
            DateTime newDate = oldDate.AddDays(1);
            // Checks the date after the step, not oldDate. So a Saturday input moves to Sunday and
            // then on to Monday.
            if (newDate.DayOfWeek == DayOfWeek.Saturday
                || newDate.DayOfWeek == DayOfWeek.Sunday)
            {
                newDate = DailyUpdateExceptWeekEnd(newDate);
            }

            return newDate;
        }

        /// <summary>
        /// Adds exactly seven days and ignores the weekday; for example, Wed Jan 3 becomes Wed Jan
        /// 10.
        /// </summary>
        public static DateTime WeeklyUpdate(DateTime oldDate)
        {
            return oldDate.AddDays(7);
        }

        /// <summary>
        /// Exact inverse of WeeklyUpdate, subtracting seven days.
        /// </summary>
        public static DateTime WeeklyUpdateMinus(DateTime oldDate)
        {
            return oldDate.AddDays(-7);
        }

        /// <summary>
        /// Steps through ten-day periods that end on the 10th, the 20th and the last day of the
        /// month. From the 20th it goes to month end, and from any other day it adds ten. Examples:
        /// 2024-02-20 becomes 2024-02-29; 2024-01-10 becomes 2024-01-20; 2024-01-31 becomes
        /// 2024-02-10. Inputs other than those three anchor days simply gain ten days.
        /// </summary>
        public static DateTime TenDaysUpdate(DateTime oldDate)
        {
            DateTime newDate;

            // 计算的日期
            if (oldDate.Day == 20)
            {
                // The first day of the month plus one month, minus one day, gives the last day of
                // that month, leap years included.
                newDate = new DateTime(oldDate.Year, oldDate.Month, 1).AddMonths(1).AddDays(-1);
            }
            else
            {
                newDate = oldDate.AddDays(10);
            }

            return newDate;
        }

        /// <summary>
        /// Inverse of TenDaysUpdate. From the 10th or the 20th it subtracts ten, and from any other
        /// day, normally month end, it jumps to the 20th of the same month. Examples: 2024-01-10
        /// becomes 2023-12-31; 2024-01-31 becomes 2024-01-20.
        /// </summary>
        public static DateTime TenDaysUpdateMinus(DateTime oldDate)
        {
            DateTime newDate;

            // 计算的日期
            if (oldDate.Day == 10 || oldDate.Day == 20)
            {
                newDate = oldDate.AddDays(-10);
            }
            else
            {
                newDate = new DateTime(oldDate.Year, oldDate.Month, 20);
            }

            return newDate;
        }

        /// <summary>
        /// Steps through half-month periods that end on the 15th and on month end. From the 15th it
        /// goes to the last day of that month, and from any other day it adds 15. Examples:
        /// 2024-02-15 becomes 2024-02-29; 2024-01-31 becomes 2024-02-15.
        /// </summary>
        public static DateTime HalfMonthUpdate(DateTime oldDate)
        {
            DateTime newDate;

            // 计算的日期
            if (oldDate.Day == 15)
            {
                newDate = new DateTime(oldDate.Year, oldDate.Month, 1).AddMonths(1).AddDays(-1);
            }
            else
            {
                newDate = oldDate.AddDays(15);
            }

            return newDate;
        }

        /// <summary>
        /// Inverse of HalfMonthUpdate. From the 15th it subtracts 15 days, landing on the previous
        /// month's end, for example 2024-03-15 becomes 2024-02-29. Any other day goes to the 15th
        /// of the same month.
        /// </summary>
        public static DateTime HalfMonthUpdateMinus(DateTime oldDate)
        {
            DateTime newDate;

            // 计算的日期
            if (oldDate.Day == 15)
            {
                newDate = oldDate.AddDays(-15);
            }
            else
            {
                newDate = new DateTime(oldDate.Year, oldDate.Month, 15);
            }

            return newDate;
        }

        /// <summary>
        /// Plain one-day step with no weekend handling; DailyUpdateExceptWeekEnd skips weekends.
        /// </summary>
        public static DateTime DailyUpdate(DateTime oldDate)
        {
            // 计算的日期
            return oldDate.AddDays(1);
        }

        public static DateTime DailyUpdateMinus(DateTime oldDate)
        {
            // 计算的日期
            return oldDate.AddDays(-1);
        }

        /// <summary>
        /// Returns the previous weekday. Monday goes back three days and Sunday back two, both
        /// landing on Friday. Saturday takes the default branch, one day back, which is also
        /// Friday.
        /// </summary>
        public static DateTime DailyUpdateExceptWeekEndMinus(DateTime oldDate)
        {
            // 前一日判断
            DateTime newDate;
            if (oldDate.DayOfWeek == DayOfWeek.Monday)
            {
                newDate = oldDate.AddDays(-3);
            }
            else if (oldDate.DayOfWeek == DayOfWeek.Sunday)
            {
                newDate = oldDate.AddDays(-2);
            }
            else
            {
                newDate = oldDate.AddDays(-1);
            }

            return newDate;
        }

        /// <summary>
        /// Ignores the day of oldDate and returns the last day of the following month. Example:
        /// 2024-01-31 goes to 2024-01-01, plus two months is 2024-03-01, minus one day is
        /// 2024-02-29.
        /// </summary>
        public static DateTime MonthlyUpdate(DateTime olddate)
        {

            return new DateTime(olddate.Year, olddate.Month, 1).AddMonths(2).AddDays(-1);
        }

        /// <summary>
        /// Returns the last day of the month before oldDate. Example: 2024-03-15 becomes
        /// 2024-02-29.
        /// </summary>
        public static DateTime MonthlyUpdateMinus(DateTime olddate)
        {

            return new DateTime(olddate.Year, olddate.Month, 1).AddDays(-1);
        }

        /// <summary>
        /// Returns the last day of the month three months after oldDate's month. Example:
        /// 2024-03-31 becomes 2024-06-30.
        /// </summary>
        public static DateTime SeasonUpdate(DateTime olddate)
        {
            return new DateTime(olddate.Year, olddate.Month, 1).AddMonths(4).AddDays(-1);
        }

        /// <summary>
        /// Goes back two months from the first of oldDate's month, then back one day, giving the
        /// end of the month three months earlier. Example: 2024-06-30 becomes 2024-04-01, then
        /// 2024-03-31.
        /// </summary>
        public static DateTime SeasonUpdateMinus(DateTime olddate)
        {
            return new DateTime(olddate.Year, olddate.Month, 1).AddMonths(-2).AddDays(-1);
        }

        /// <summary>
        /// Returns the end of the month six months later. Example: 2024-06-30 becomes 2024-12-31.
        /// </summary>
        public static DateTime HalfYearUpdate(DateTime olddate)
        {
            return new DateTime(olddate.Year, olddate.Month, 1).AddMonths(7).AddDays(-1);
        }

        /// <summary>
        /// Returns the end of the month six months earlier. Example: 2024-12-31 goes to 2024-07-01
        /// after minus five months, then 2024-06-30.
        /// </summary>
        public static DateTime HalfYearUpdateMinus(DateTime olddate)
        {
            return new DateTime(olddate.Year, olddate.Month, 1).AddMonths(-5).AddDays(-1);
        }

        /// <summary>
        /// Returns the end of the same month one year later. Example: 2023-12-31 becomes 2025-01-01
        /// after plus 13 months, then 2024-12-31. Near DateTime.MaxValue, AddMonths throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime YearUpdate(DateTime olddate)
        {
            return new DateTime(olddate.Year, olddate.Month, 1).AddMonths(13).AddDays(-1);
        }

        /// <summary>
        /// Returns the end of the same month one year earlier. Example: 2024-12-31 becomes
        /// 2024-01-01 after minus 11 months, then 2023-12-31.
        /// </summary>
        public static DateTime YearUpdateMinus(DateTime olddate)
        {
            return new DateTime(olddate.Year, olddate.Month, 1).AddMonths(-11).AddDays(-1);
        }

        /// <summary>
        /// Display format per frequency. Monthly, quarterly and half-yearly dates show only year
        /// and month, and yearly dates show only the year, because those steps always land on a
        /// month end.
        /// </summary>
        public static readonly Dictionary<DataFrequency, string> DateFrequencyFormat
             = new Dictionary<DataFrequency, string>
             {
                { DataFrequency.Unknow, "yyyy-MM-dd" },
                { DataFrequency.DailyUpdate, "yyyy-MM-dd" },
                { DataFrequency.WeeklyUpdate, "yyyy-MM-dd" },
                { DataFrequency.TenDaysUpdate, "yyyy-MM-dd" },
                { DataFrequency.HalfMonthUpdate, "yyyy-MM-dd" },
                { DataFrequency.MonthlyUpdate, "yyyy-MM" },
                { DataFrequency.SeasonUpdate,  "yyyy-MM" },
                { DataFrequency.HalfYearUpdate, "yyyy-MM" },
                { DataFrequency.YearUpdate,  "yyyy" },
                { DataFrequency.UnRegular, "yyyy-MM-dd" },
                { DataFrequency.DailyUpdateExceptWeekEnd , "yyyy-MM-dd" }
             };

        #region 频率区间换算（时间段或离散点）

        /// <summary>
        /// Maps each regular frequency to its forward step function. Unknow and UnRegular have no
        /// entry, so callers must check with ContainsKey or TryGetValue before invoking.
        /// </summary>
        public static readonly Dictionary<DataFrequency, FuncGetNewDateFromOld> FrequencyAddup
            = new Dictionary<DataFrequency, FuncGetNewDateFromOld>
            {
                   { DataFrequency.DailyUpdate, DailyUpdate },
                   { DataFrequency.WeeklyUpdate, WeeklyUpdate },
                   { DataFrequency.TenDaysUpdate, TenDaysUpdate },
                   { DataFrequency.HalfMonthUpdate, HalfMonthUpdate },
                   { DataFrequency.MonthlyUpdate, MonthlyUpdate },
                   { DataFrequency.SeasonUpdate, SeasonUpdate },
                   { DataFrequency.HalfYearUpdate, HalfYearUpdate },
                   { DataFrequency.YearUpdate, YearUpdate },
                   { DataFrequency.DailyUpdateExceptWeekEnd, DailyUpdateExceptWeekEnd }
            };

        /// <summary>
        /// Backward counterparts of FrequencyAddup, with the same nine keys, so each forward step
        /// has a matching backward step.
        /// </summary>
        public static readonly Dictionary<DataFrequency, FuncGetNewDateFromOld> FrequencyMinusUp
             = new Dictionary<DataFrequency, FuncGetNewDateFromOld>{
                   {DataFrequency.DailyUpdate,DailyUpdateMinus},
                   {DataFrequency.WeeklyUpdate,WeeklyUpdateMinus},
                   {DataFrequency.TenDaysUpdate,TenDaysUpdateMinus},
                   {DataFrequency.HalfMonthUpdate,HalfMonthUpdateMinus},
                   {DataFrequency.MonthlyUpdate,MonthlyUpdateMinus},
                   {DataFrequency.SeasonUpdate,SeasonUpdateMinus},
                   {DataFrequency.HalfYearUpdate,HalfYearUpdateMinus},
                   {DataFrequency.YearUpdate,YearUpdateMinus},
                   {DataFrequency.DailyUpdateExceptWeekEnd,DailyUpdateExceptWeekEndMinus}};

        #endregion

        /// <summary>
        /// Display names of the export file types.
        /// </summary>
        public static Dictionary<ExportFileType, string> fileTypeDict = new Dictionary<ExportFileType, string>(2){
            {ExportFileType.xls,"Microsoft Excel"},
            {ExportFileType.doc,"Microsoft Word"}
        };

        /// <summary>
        /// Resolved again separately from App above. It must stay declared before CurrForm, because
        /// static initializers run in textual order; if moved after, app would still be null when
        /// CurrForm reads it.
        /// </summary>
        private static readonly IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Captured once at class initialization. A main form created or replaced later is not seen
        /// here.
        /// </summary>
        public static readonly System.Windows.Forms.Form CurrForm = app.MainForm;

        #region 导出值Excel项
        /// <summary>
        /// 导出值Excel工作表的列头名称对应的列字母
        /// </summary>
        public static readonly Dictionary<ColumnTitles, string> DicOfficeValueGridHeader = new Dictionary<ColumnTitles, string>(6)
        { { ColumnTitles.MacroName, "指标名称" },
          { ColumnTitles.UpdateFrequency, "频率" }, 
          { ColumnTitles.Unit, "单位" },
          { ColumnTitles.MacroCode, "指标ID" },
          { ColumnTitles.TimeDuration,"时间区间" },
          { ColumnTitles.UpdateTime,"更新时间"}};
        #endregion

        /// <summary>
        /// Approximate days per option frequency. Annual and Year share 365, and WorkDay and Day
        /// share 1, so this table alone cannot tell those pairs apart.
        /// </summary>
        public static readonly Dictionary<OptionFrequency, int> NewFrequencyCategoryDuration = new Dictionary<OptionFrequency, int>(9)
        { 
            { OptionFrequency.Annual, 365 },
            { OptionFrequency.Year, 365 },
            { OptionFrequency.HalfYear, 180 },
            { OptionFrequency.Season, 90 },
            { OptionFrequency.Month, 30 },
            { OptionFrequency.Week, 7 },
            { OptionFrequency.WorkDay, 1 },
            { OptionFrequency.Day, 1 },
        };

        /// <summary>
        /// 数据源中指标列表列头名称和字段映射字典，目前用于查找指标的概要信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetNameMapping()
        {
            // Returns the IndicatorDic instance itself, not a copy. A caller that adds or removes
            // entries changes the mapping for every other user, since readonly only prevents
            // reassigning the field.
            return IndicatorDic;
        }

        /// <summary>
        /// 指标属性和属性说明映射
        /// </summary>
        public static readonly Dictionary<string, string> IndicatorDic = new Dictionary<string, string>(9)
        {
            { "Region", "国家/地区" },
            { "TableName", "表名" },
            { "MacroName", "指标名称" },
            { "UpdateFrequency","频率"},
            { "Unit", "单位" },
            { "MacroCode", "指标ID" },
            { "TimeDuration","时间区间"},
            { "UpdateTime","更新时间"},
            { "DataSource","来源"}

        };

        /// <summary>
        /// 实时时间区间不同时间对应的时间时间间隔变化量
        /// </summary>
        /// <param name="TimeUnit"></param>
        /// <returns></returns>
        public static int ConstantTimeUnitMax(TimeUnit TimeUnit)
        {
            // Indexes directly, so a TimeUnit outside the six listed keys throws
            // KeyNotFoundException. Example: TimeUnit.Week returns 53.
            return DicTimeUnitInterval[TimeUnit];
        }
        /// <summary>
        /// 不同时间对应的时间时间间隔变化量
        /// </summary>
        public static readonly Dictionary<TimeUnit, int> DicTimeUnitInterval = new Dictionary<TimeUnit, int>(6)
        {
            { TimeUnit.Day, 365 },
            { TimeUnit.Month, 12 },
            {TimeUnit.ObserveValue,24},
            {TimeUnit.Season,4},
            {TimeUnit.Week,53},
            { TimeUnit.Year, 1 },
        };
        #region 频率值配置向导
        /// <summary>
        /// 向导左边列表频率
        /// </summary>
        public static readonly Dictionary<OptionFrequency, string> FrequencyLabels =
            new Dictionary<OptionFrequency, string>(9)
            {
                { OptionFrequency.Year, "年化类型" },
                { OptionFrequency.HalfYear, "半年化类型" },
                { OptionFrequency.Season, "季化类型" },
                { OptionFrequency.Week, "周化类型" }
            };
        /// <summary>
        /// 实体&lt;年化类型,年、半年、季化类型月默认值&gt;的字典对象
        /// </summary>
        public static readonly Dictionary<OptionFrequency, int> FrequencyDefaultFinishValues =
            new Dictionary<OptionFrequency, int>  {
                { OptionFrequency.Year, 5 },
                { OptionFrequency.HalfYear, 5 },
                { OptionFrequency.Season, 2 },
                { OptionFrequency.Week, 5 }
            };
        /// <summary>
        /// 实体&lt;年化类型,月份字符数组&gt;的字典对象
        /// </summary>
        public static readonly Dictionary<OptionFrequency, string[]> FrequencyValues =
            new Dictionary<OptionFrequency, string[]>
            {
                { OptionFrequency.Year, Year }, 
                { OptionFrequency.HalfYear, HalfYear }, 
                { OptionFrequency.Season, Season }, 
                { OptionFrequency.Week, Week },
            };
        #endregion
    }

    /// <summary>
    /// 用来保存"属性-标题"对的结构
    /// </summary>
    public class PropertyName
    {
        /// <summary>
        /// Backing fields for Name and Caption. Both stay null when the parameterless constructor
        /// is used.
        /// </summary>
        private string name;//属性
        private string caption;//标题

        /// <summary>
        /// 空构造
        /// </summary>
        public PropertyName()
        {
        }
        /// <summary>
        /// 构造方法，初始化name属性和caption属性
        /// </summary>
        /// <param name="name"></param>
        /// <param name="caption"></param>
        public PropertyName(string name, string caption)
        {
            // Stores both values as given, without checks, so null or empty values are accepted.
            this.name = name;
            this.caption = caption;

        }
        /// <summary>
        /// 属性
        /// </summary>
        public string Name
        {
            // Plain read and write of the backing field.
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Caption
        {
            // Plain read and write. The value set here is what ToString returns, so a control that
            // lists PropertyName objects shows it as the item text.
            get { return caption; }
            set { caption = value; }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public override string ToString() { return caption; }
    }
}
