/*
 * Turns a MacroIndicatorValue into display text for one chosen column. A static constructor fills
 * two tables keyed by ColumnTitles: one maps each column to a small getter delegate, the other to
 * a Chinese column caption. GetRecVaueByPropertyName looks up the getter for a column and calls
 * it. Most getters read a field of the record's Indicator. The time-range and update-time getters
 * read the series dates and format them with the caller's date format.
 */
namespace ZalroVo.Entity
{
    using ZalroVo.Model.Enum;
    using System.Collections.Generic;

    public static class MacroIndicatorValueManager
    {
        /// <summary>
        /// Dispatch table from column to getter. Its capacity of 9 matches the nine entries added
        /// in the static constructor. A column with no entry here yields an empty string, not an
        /// exception.
        /// </summary>
        public static Dictionary<ColumnTitles, GetMacroIndicatorValueRec> MacroIndicatorValueDict = new Dictionary<ColumnTitles, GetMacroIndicatorValueRec>(9);
        /// <summary>
        /// Display captions for the same nine columns, paired one-to-one with the getters above.
        /// </summary>
        public static Dictionary<ColumnTitles, string> DicColumnCNNames = new Dictionary<ColumnTitles, string>(9);

        static MacroIndicatorValueManager()
        {
            MacroIndicatorValueDict[ColumnTitles.Region] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetRegion);
            MacroIndicatorValueDict[ColumnTitles.TableName] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetTableName);
            MacroIndicatorValueDict[ColumnTitles.MacroName] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetMacroName);
            MacroIndicatorValueDict[ColumnTitles.UpdateFrequency] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetUpdateFrequency);
            MacroIndicatorValueDict[ColumnTitles.Unit] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetUnit);
            MacroIndicatorValueDict[ColumnTitles.MacroCode] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetMacroCode);
            MacroIndicatorValueDict[ColumnTitles.TimeDuration] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetTimeDuration);
            MacroIndicatorValueDict[ColumnTitles.UpdateTime] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetUpdateTime);
            MacroIndicatorValueDict[ColumnTitles.DataSource] = new GetMacroIndicatorValueRec(MacroIndicatorValueManager.GetDataSource);
            DicColumnCNNames[ColumnTitles.Region] = "国家";
            DicColumnCNNames[ColumnTitles.TableName] = "表名";
            DicColumnCNNames[ColumnTitles.MacroName] = "指标名称";
            DicColumnCNNames[ColumnTitles.UpdateFrequency] = "频率";
            DicColumnCNNames[ColumnTitles.Unit] = "单位";
            DicColumnCNNames[ColumnTitles.MacroCode] = "指标ID";
            DicColumnCNNames[ColumnTitles.TimeDuration] = "时间区间";
            DicColumnCNNames[ColumnTitles.UpdateTime] = "更新时间";
            DicColumnCNNames[ColumnTitles.DataSource] = "来源";
        }

        private static string GetDataSource(MacroIndicatorValue rec, string dateFormat)
        {
            return rec.Indicator.DataSource;
        }

        /// <summary>
        /// Returns string.Empty when the column has no registered getter. dateFormat is passed to
        /// every getter, but only GetTimeDuration and GetUpdateTime use it.
        /// </summary>
        public static string GetRecVaueByPropertyName(MacroIndicatorValue rec, string dateFormat, ColumnTitles propertyName)
        {
            string str = string.Empty;
            GetMacroIndicatorValueRec rec2 = null;
            if (MacroIndicatorValueDict.TryGetValue(propertyName, out rec2))
            {
                str = rec2(rec, dateFormat);
            }
            return str;
        }

        private static string GetRegion(MacroIndicatorValue rec, string dateFormat)
        {
            return rec.Indicator.Region;
        }

        private static string GetTableName(MacroIndicatorValue rec, string dateFormat)
        {
            return rec.Indicator.TableName;
        }

        private static string GetMacroName(MacroIndicatorValue rec, string dateFormat)
        {
            return rec.Indicator.MacroName;
        }

        private static string GetUpdateFrequency(MacroIndicatorValue rec, string dateFormat)
        {
            return rec.Indicator.CurrentFrequencyText;
        }

        private static string GetUnit(MacroIndicatorValue rec, string dateFormat)
        {
            return rec.Indicator.Unit;
        }

        private static string GetMacroCode(MacroIndicatorValue rec, string dateFormat)
        {
            return rec.Indicator.MacroID;
        }

        /// <summary>
        /// Takes the first and last series entries by list position, not the earliest and latest
        /// dates. It joins their formatted keys with "~". With 5 entries it reads indices 0 and 4.
        /// An empty SeriesValues makes the index -1 and the list indexer throws.
        /// </summary>
        private static string GetTimeDuration(MacroIndicatorValue rec, string dateFormat)
        {
            int count = rec.SeriesValues.Count;
            return (rec.SeriesValues[0].Key.ToString(dateFormat) + "~" + rec.SeriesValues[count - 1].Key.ToString(dateFormat));
        }

        /// <summary>
        /// Uses the date key of the last series entry. With 3 entries that is index 2. An empty
        /// list throws, as in GetTimeDuration.
        /// </summary>
        private static string GetUpdateTime(MacroIndicatorValue rec, string dateFormat)
        {
            int count = rec.SeriesValues.Count;
            return rec.SeriesValues[count - 1].Key.ToString(dateFormat);
        }

        /// <summary>
        /// Signature shared by every getter in MacroIndicatorValueDict, so each column can be read
        /// through one uniform call.
        /// </summary>
        public delegate string GetMacroIndicatorValueRec(MacroIndicatorValue rec, string dateFormat);
    }
}
