/*
 * Loads configuration and security lists and formats search matches for display. The user
 * configuration is copied, loaded and saved through SecuAsstUserConfigInfo, and delimited security
 * data files are parsed into per-category collections keyed by the names in
 * Const.FM_SecuAsstClassifyTypeNms or listed in a type file. ForamtSecuAsstDrawData turns match
 * results into draw items and trims their text to a display width through GetLimitedString and
 * ReplaceSuffixString, which count characters above 255 as two units. The static methods share no
 * state; the instance methods read the per-category count table filled by the constructor and a
 * lazily created static comparison used for sorting.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Text;
using System.IO;
using System.Data;

using CyriTo;
using LanraVel;

using System.Windows.Forms;
using PriroVel.Data;

namespace PriroVel.Common
{
    /// <summary>
    /// 类说明：工具类
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Utility()
        {
            // Seeds the instance table that maps a category name to an expected record count. Only
            // GetAllSecurityStructAndInfoOrderByCategoryStoreInStruct reads it, sizing each
            // category list at the count plus 10, so 1616 here becomes an initial capacity of
            // 1626. A category absent from the table gets a default-capacity list. The numbers
            // affect only preallocation, not results. The field initializer has already created
            // the dictionary, and adding the same key twice would make the constructor throw
            // ArgumentException.
            this.count.Add("板块", 1616);
            this.count.Add("财经", 2291);
            this.count.Add("成份", 3010);
            this.count.Add("利率", 408);
            this.count.Add("人物", 134149);
            this.count.Add("新闻", 2025);
            this.count.Add("指数", 261);
            this.count.Add("版块", 12282);
            this.count.Add("功能", 221);
            this.count.Add("三板股票", 269);
        }

        /// <summary>
        /// 加载默认数据
        /// </summary>
        public static List<SecuAsstUserConfig> DefaultSecuConfigData()
        {
            //IApp
            IApp app = ServiceHelper.GetService<IApp>();
            // Starts empty so that every failure path, and a load that yields a null configInfo,
            // still hands the caller a list rather than null.
            List<SecuAsstUserConfig> lstSecuAsstUserConfig = new List<SecuAsstUserConfig>();
            try
            {
                // The resource file name comes from the application's string resources and is
                // combined with the configuration directory; this is the bundled default that gets
                // copied.
                string strUserConfigResource = System.IO.Path.Combine(app.ConfigDir, app.Resource.GetString("FM_SecuAsst_UserConfigFile"));
                // Built by plain string concatenation, so UserInfoDir must already end with a
                // separator for SecuAsst to become a subfolder rather than a name suffix.
                string tempDir = Authentication.UserInfoDir + "SecuAsst";
                string strUserConfigTemp = tempDir + "\\SecuAsstUserConfig.xml";
                if (!Directory.Exists(tempDir))
                    Directory.CreateDirectory(tempDir);
                // The old copy is deleted first because File.Copy without the overwrite flag
                // throws IOException when the destination exists. As a result, each call replaces
                // the temp copy with a fresh one taken from the resource.
                if (File.Exists(strUserConfigTemp))
                    File.Delete(strUserConfigTemp);
                File.Copy(strUserConfigResource, strUserConfigTemp);
                // Loading reads the temp copy, not the resource, so the returned list reflects the
                // file just copied.
                SecuAsstUserConfigInfo configInfo = SecuAsstUserConfigInfo.Load(strUserConfigTemp);
                if (configInfo != null)
                    return configInfo.LstSecuAsstUserConfig;   
            }
            catch (Exception e)
            {
                // Any exception in the block ends up here, whether from a missing resource, a
                // failed delete or copy, or a load error. It is written as the same three log
                // entries before the empty list is returned.
                LogWriter.Write("键盘精灵", "[键盘精灵]---所加载的（" + app.Resource.GetString("FM_SecuAsst_UserConfigFile") + "）文件不存在！", LogScope.Normal);
                LogWriter.Write("键盘精灵", e.Message, LogScope.Normal);
                LogWriter.Write("键盘精灵", e.StackTrace, LogScope.Normal);
                return lstSecuAsstUserConfig;
            }
            return lstSecuAsstUserConfig;
        }
        /// <summary>
        /// 加载用户自定义数据
        /// </summary>
        /// <param name="fileDirectory">要加载自定义数据文件所在的目录</param>
        public static List<SecuAsstUserConfig> GetUserConfigData(string fileDirectory)
        {
            //IApp
            IApp app = ServiceHelper.GetService<IApp>();
            // Chooses between the user's own file and the bundled default, then loads it. Callers
            // get a fresh empty list when the load yields null or throws.
            try
            {
                string strUserConfigResource = System.IO.Path.Combine(app.ConfigDir, app.Resource.GetString("FM_SecuAsst_UserConfigFile"));
                // The file name is appended with a hard-coded backslash, so a fileDirectory of dir
                // yields dir\SecuAsstUserConfig.xml.
                string strUserConfigUser = fileDirectory + "\\SecuAsstUserConfig.xml";
                //判断当前用户如果没有配置过桌面精灵则使用默认的配置文件
                if (!File.Exists(strUserConfigUser))
                    strUserConfigUser = strUserConfigResource;
                // Unlike DefaultSecuConfigData, the fallback reads the resource file in place with
                // no temp copy, so nothing under the user folder is created or changed here.
                SecuAsstUserConfigInfo configInfo = null;
                configInfo = SecuAsstUserConfigInfo.Load(strUserConfigUser);
                if (configInfo != null)
                    return configInfo.LstSecuAsstUserConfig;
                else
                    return new List<SecuAsstUserConfig>();
            }
            catch (Exception e)
            {
                // app is tested for null here. If a failed service lookup caused the exception,
                // logging then does not throw a second exception from within the handler.
                LogWriter.Write("键盘精灵", "[键盘精灵]---所加载的（" + (app == null ? "" : app.Resource.GetString("FM_SecuAsst_UserConfigFile")) + "）文件不存在！", LogScope.Normal);
                LogWriter.Write("键盘精灵", e.Message, LogScope.Normal);
                LogWriter.Write("键盘精灵", e.StackTrace, LogScope.Normal);
                return new List<SecuAsstUserConfig>();
            }
        }
        /// <summary>
        /// 保存用户配置的数据
        /// </summary>
        /// <param name="fileName">要保存文件的全名</param>
        /// <param name="configInfo">要保存的配置文件</param>
        /// <returns>是否成功</returns>
        public static bool SaveUserConfigData(string fileName, SecuAsstUserConfigInfo configInfo)
        {
            //IApp
            IApp app = ServiceHelper.GetService<IApp>();
            // Ensures the target folder exists, then writes. The bool tells the caller whether the
            // whole sequence finished without an exception.
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                // Directory.CreateDirectory builds every missing level of the path, so a save into
                // a new nested user folder works on the first call.
                if (!Directory.Exists(fileInfo.Directory.FullName))
                    Directory.CreateDirectory(fileInfo.Directory.FullName);
                SecuAsstUserConfigInfo.Save(fileName, configInfo);
                return true;
            }
            catch (Exception e)
            {
                // A failure in directory creation or in SecuAsstUserConfigInfo.Save ends here. It
                // is logged with the target file name and turned into false instead of
                // propagating.
                LogWriter.Write("键盘精灵", "[键盘精灵]---所加载的（" + fileName + "）文件不存在！", LogScope.Normal);
                LogWriter.Write("键盘精灵", e.Message, LogScope.Normal);
                LogWriter.Write("键盘精灵", e.StackTrace, LogScope.Normal);
                return false;
            }
        }
        /// <summary>
        /// 格式化桌面精灵要保存的数据
        /// </summary>
        public static string FormatSecuAsstKey(Security sec, string tableName)
        {
            // Joins four Security fields with the ¶ separator after upper-casing each, so fields
            // a, b, c and d give A¶B¶C¶D. Upper-casing makes the key agree regardless of Latin
            // letter case, while Chinese characters pass through unchanged. Each field must be
            // non-null, because ToUpper on null throws NullReferenceException.
            StringBuilder str = new StringBuilder();
            str.Append(sec.EmCode.ToUpper());
            str.Append("¶");
            str.Append(sec.ChineseAbridge.ToUpper());
            str.Append("¶");
            str.Append(sec.Chinese.ToUpper());
            str.Append("¶");
            str.Append(sec.ShortCut.ToUpper());            
            return str.ToString();
        }
        /// <summary>
        /// 因为匹配的数据只有在沪深的类型中有而且一些信息的保存才会产生冲突，和最近匹配的数据类型，所以取出对应类型的数据，
        /// ，防止存储不必要的信息，设置用用户保存匹配的数据
        /// </summary>
        public static string FormatSecuAsstValue(Security sec)
        {
            // Keeps only the code and the full Chinese name, in their original case, as code¶name.
            // ForamtSecuAsstDrawData reads a value of this two-part shape back by splitting on ¶,
            // taking part 0 as the stock code and part 1 as the stock name.
            StringBuilder str = new StringBuilder();
            str.Append(sec.EmCode);
            str.Append("¶");
            str.Append(sec.Chinese);
            return str.ToString();
        }
        /// <summary>
        /// 转义过滤表达式中的单引号
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // DataTable.Select expressions delimit string literals with single quotes, so a quote
            // inside a value is doubled: O'Neil becomes O''Neil. A null value is returned as null,
            // and string concatenation then renders it as nothing.
            return value == null ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// 根据过滤条件、过滤类型、过滤关系取出相应的记录数
        /// </summary>
        /// <param name="dtAll">原始数据集</param>
        /// <param name="filterClass">过滤证券类别字段值</param>
        /// <param name="filterType">过滤证券类型字段值 如果为空，则返回该证券类别对应的数据集</param>
        /// <param name="filterRelation">过滤市场关系 如果为空则返回从证券类别和证券类型里取出的数据集</param>
        /// <remarks>根据条件取出新数据集 注意DataRowState状态新设为Unchanged</remarks>
        private static DataTable GetSpecifyDataTable(DataTable dtAll, string tableName, string filterClass,
            string filterType, string filterRelation, string sort)
        {
            // Clone copies only the schema, so the result starts with no rows and receives just
            // the matched ones through ImportRow; dtAll itself is left untouched.
            DataTable dt = dtAll.Clone();
            dt.TableName = tableName;
            // Each non-empty filter adds one equality clause, and clauses are joined by AND. With
            // filterClass A, an empty filterType and filterRelation R, the expression becomes
            // SECURITYCLASS = 'A' AND MARKETRELEATION = 'R'.
            string strWhere = "";
            if (!"".Equals(filterClass))
            {
                strWhere = "SECURITYCLASS = '" + EscapeFilterValue(filterClass) + "'";
            }
            if (!"".Equals(filterType))
            {
                if (!"".Equals(strWhere))
                    strWhere += " AND SECURITYTYPE = '" + EscapeFilterValue(filterType) + "'";
                else
                    strWhere = "SECURITYTYPE = '" + EscapeFilterValue(filterType) + "'";
            }
            if (!"".Equals(filterRelation))
            {
                if (!"".Equals(strWhere))
                    strWhere += " AND MARKETRELEATION = '" + EscapeFilterValue(filterRelation) + "'";
                else
                    strWhere = "MARKETRELEATION = '" + EscapeFilterValue(filterRelation) + "'";
            }
            // An empty expression makes Select return every row, so with all three filters empty
            // the result is a sorted copy of the whole table. sort is passed through as the Select
            // sort expression.
            DataRow[] drs = dtAll.Select(strWhere, sort);
            foreach (DataRow dr in drs)
            {
                dt.ImportRow(dr);
            }
            return dt;
        }
        /// <summary>
        /// 根据过滤类型、过滤关系取出相应的记录数
        /// </summary>
        private static DataTable GetSpecifyDataTable(DataTable dtAll, string tableName,
            string filterType, string sort)
        {
            // Same pattern as the three-filter overload, but on the STR_TYPE column only; an empty
            // filterType copies every row in sort order.
            DataTable dt = dtAll.Clone();
            dt.TableName = tableName;
            string strWhere = "";
            if (!"".Equals(filterType))
            {
                strWhere = "STR_TYPE = '" + EscapeFilterValue(filterType) + "'";
            }
            DataRow[] drs = dtAll.Select(strWhere, sort);
            foreach (DataRow dr in drs)
            {
                dt.ImportRow(dr);
            }
            return dt;
        }
        /// <summary>
        /// 获取限定长度的字符串
        /// </summary>
        public static string GetLimitedString(string strSource,
            bool IsMatch, int limitLength, string suffixString, ref int matchCodeLength)
        {
            // Copies characters until a display width budget is used up, counting a character
            // above 255 as two units and any other as one. matchCodeLength is both the starting
            // used width and the running total, so successive calls that share it split one budget
            // between several text segments. An empty source returns at once without changing
            // matchCodeLength, and a null source throws from ToCharArray.
            if ("".Equals(strSource))
                return "";
            char[] chs = strSource.ToCharArray();
            // With IsMatch set, the characters are walked from the end so that the budget keeps
            // the tail, and the result is reversed back afterwards. For 上证指数 with a limit of 5 and
            // no suffix, the tail walk keeps 数 then 指 (width 4) and stops at 证 because 6 exceeds
            // 5, returning 指数. The head walk returns 上证.
            if (IsMatch)
                Array.Reverse(chs);
            int charlen = 1;
            string retString = "";
            foreach (char ch in chs)
            {
                if (ch > 255)
                    charlen = 2;
                else
                    charlen = 1;
                // The test comes before adding, so a wide character never straddles the limit.
                // With a budget of 5 and 4 already used, a wide character is dropped while a
                // narrow one still fits.
                if (((matchCodeLength + charlen)) > limitLength)
                {
                    if (!"".Equals(suffixString))
                    {
                        // With a suffix, ReplaceSuffixString shortens the kept text to make room
                        // for it. matchCodeLength then stays at the width counted before the
                        // overflowing character.
                        retString = ReplaceSuffixString(retString, suffixString, matchCodeLength, limitLength);
                        break;
                    }
                    else
                    {
                        // Without a suffix the counter is pinned to the limit. Any later call
                        // sharing it then overflows on its first character and returns an empty
                        // string, which is how ForamtSecuAsstDrawData empties later segments once
                        // one has filled the width.
                        matchCodeLength = limitLength;
                        break;
                    }
                }
                else
                    matchCodeLength += charlen;
                // ch + "" turns the char into a one-character string before appending it.
                retString += ch + "";
            }
            if (IsMatch)
            {
                // Reversal restores the original order of the kept tail. It also applies to
                // suffix-adjusted text, so a suffix added while reversed ends up reversed at the
                // front.
                chs = retString.ToCharArray();
                Array.Reverse(chs);
                retString = new string(chs);
            }
            return retString;
        }
        /// <summary>
        /// 判断字符是否为汉字
        /// </summary>
        public static bool IsChineseCharacter(char chr)
        {
            // Any UTF-16 code unit above 255 counts, so this covers Chinese characters and also
            // every other character outside Latin-1. GetLimitedString uses the same threshold for
            // its two-unit width.
            if (chr > 255)
                return true;
            return false;
        }
        /// <summary>
        /// 替换后缀的字符如通过匹配“上证指数”的“sz”匹配出“上证指数的详细信息”根据之前匹配的记录数判断后缀截取的字符串
        /// </summary>
        public static string ReplaceSuffixString(string code, string suffixString, int matchCodeLength, int limitLength)
        {
            // Returns an empty string, not code, when either input is empty. Otherwise it decides
            // how many trailing characters of code to drop so that the suffix fits in the same
            // width.
            if ("".Equals(code) || "".Equals(suffixString))
                return "";
            char[] chs = code.ToCharArray();
            char[] chsReplace = suffixString.ToCharArray();
            // Both arrays are reversed so that the walk starts from the end of code and from the
            // end of suffixString. count serves both as the index into the reversed code and as
            // the number of characters that will be cut.
            Array.Reverse(chs);
            Array.Reverse(chsReplace);
            int count = 0;
            bool IsHanChar = false;
            bool IsReplaceHanChar = false;
            bool revertFlag = false;
            // For each suffix character: wide over wide cuts one, a wide suffix character over
            // narrow code cuts two, and narrow over narrow cuts one. Two narrow suffix characters
            // share one wide code character through revertFlag. For code 上证指数 and suffix .., the
            // first dot only sets revertFlag, the second cuts 数, and the result is 上证指..
            for (int i = 0; i < chsReplace.Length; i++)
            {
                IsHanChar = IsChineseCharacter(chs[count]);
                IsReplaceHanChar = IsChineseCharacter(chsReplace[i]);
                if (IsHanChar && IsReplaceHanChar)
                    count++;
                else if (!IsHanChar && IsReplaceHanChar)
                    count += 2;
                else if (IsHanChar && !IsReplaceHanChar)
                {
                    if (revertFlag)
                    {
                        count++;
                        revertFlag = false;
                    }
                    else if (i == chsReplace.Length - 1)
                    {
                        // A lone narrow suffix character left at the end cuts one more wide
                        // character only when the budget was exactly full. If a unit was spare,
                        // the character fits in that unit without a cut.
                        if (limitLength == matchCodeLength)
                            count++;
                    }
                    else
                        revertFlag = !revertFlag;
                }
                else if (!IsHanChar && !IsReplaceHanChar)
                    count++;
            }
            // count characters are cut before the suffix is appended. count must not exceed the
            // length of code, because Substring throws ArgumentOutOfRangeException for a negative
            // length.
            return (code.Substring(0, code.Length - count) + suffixString);
        }
        /// <summary>GetSecurityInfo
        /// 类说明：从SecuData_Shen证券的.DAT文件中取得证券数据信息，并存入证券信息结构体List中。
        /// </summary>
        /// <param name="fullFilePath">文件全路径名，包括文件名</param>
        public static IDictionary<string, List<Security>> GetSecurityInfo(string fullFilePath)
        {
            // Every category named in Const.FM_SecuAsstClassifyTypeNms starts with an empty list,
            // so callers see those keys even when the file has no rows for them. A name repeated
            // in that list would make Add throw.
            IDictionary<string, List<Security>> allDicInfo = new Dictionary<string, List<Security>>();
            foreach (string key in Const.FM_SecuAsstClassifyTypeNms)
            {
                allDicInfo.Add(key, new List<Security>());
            }
            Security onelSecurity = null;
            using (FileStream fs = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
            using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
            {
                // Rewinds the freshly opened stream before any read; the reader has buffered
                // nothing yet, so the two stay in step.
                reader.BaseStream.Seek(0, SeekOrigin.Begin);

                List<string> fieldNames = new List<string>();
                int count = 0;
                int colStrEmCode = -1;
                int colStrEnglishAbridge = -1;
                int colStrEnglish = -1;
                int colStrChineseAbridge = -1;
                int colStrChinese = -1;
                int colStrShortCut = -1;
                int colStrUserDefine = -1;
                int colStrUrl = -1;
                int colStrRemark = -1;
                int colStrType = -1;
                int colStrSecurityCode = -1;
                int colMarketRelation = -1;
                int colStrTypeCode = -1;
                int colStrMarketCode = -1;

                // Reads line by line until Peek reports the end of the stream.
                while (reader.Peek() > -1)
                {
                    string strLineResult = reader.ReadLine();

                    string[] values = strLineResult.Split(new string[] { "◎" }, StringSplitOptions.None);

                    // Lines with fewer than 23 ◎-separated fields are skipped without being
                    // counted. The first line that has at least 23 fields is therefore taken as
                    // the header, whatever lines precede it.
                    if (values == null || values.Length < 23)
                        continue;

                    // count is zero only until the header has been accepted; every later
                    // qualifying line is a data row.
                    if (count > 0)
                    {
                        try
                        {
                            // Each field is read through the column index found in the header. A
                            // column missing from the header leaves its index at -1, and
                            // values[-1] throws IndexOutOfRangeException. The catch below then
                            // drops the row after a debug log, so such a header makes every row
                            // vanish.
                            onelSecurity = new Security();
                            onelSecurity.EmCode = values[colStrEmCode];
                            onelSecurity.EnglishAbridge = values[colStrEnglishAbridge];
                            onelSecurity.English = values[colStrEnglish];
                            onelSecurity.ChineseAbridge = values[colStrChineseAbridge];
                            onelSecurity.Chinese = values[colStrChinese];
                            onelSecurity.ShortCut = values[colStrShortCut];
                            onelSecurity.UserDefine = values[colStrUserDefine];
                            onelSecurity.Url = values[colStrUrl];
                            onelSecurity.Remark = values[colStrRemark];
                            onelSecurity.Type = values[colStrType];
                            onelSecurity.SecurityCode = values[colStrSecurityCode];
                            onelSecurity.MarketRelation = values[colMarketRelation];
                            onelSecurity.StrTypeCode = values[colStrTypeCode];
                            onelSecurity.StrMarketCode = values[colStrMarketCode];
                            // Unlike the other readers, this one gives a type that is not in the
                            // preset list its own new list. The result can therefore hold more
                            // keys than Const.FM_SecuAsstClassifyTypeNms.
                            if (!allDicInfo.ContainsKey(onelSecurity.Type))
                            {
                                allDicInfo[onelSecurity.Type] = new List<Security>();
                            }
                            // Guards against a null list stored under an existing key. Duplicate
                            // securities are kept, since a List accepts repeated entries.
                            if (allDicInfo[onelSecurity.Type] == null)
                                allDicInfo[onelSecurity.Type] = new List<Security>();
                            allDicInfo[onelSecurity.Type].Add(onelSecurity);
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("键盘精灵", ex.Message, LogScope.Debug);
                            LogWriter.Write("键盘精灵", ex.StackTrace, LogScope.Debug);
                        }
                    }
                    else
                    {
                        // Column positions are looked up by name, so the column order in the file
                        // may change freely. IndexOf takes the first match when a name appears
                        // twice.
                        fieldNames.AddRange(values);

                        colStrEmCode = fieldNames.IndexOf("STR_EMCODE");
                        colStrEnglishAbridge = fieldNames.IndexOf("STR_ENGLISHABRIDGE");
                        colStrEnglish = fieldNames.IndexOf("STR_ENGLISH");
                        colStrChineseAbridge = fieldNames.IndexOf("STR_CHINESEABRIDGE");
                        colStrChinese = fieldNames.IndexOf("STR_CHINESE");
                        colStrShortCut = fieldNames.IndexOf("STR_SHORTCUT");
                        colStrUserDefine = fieldNames.IndexOf("STR_USERDEFINE");
                        colStrUrl = fieldNames.IndexOf("STR_URL");
                        colStrRemark = fieldNames.IndexOf("STR_REMARK");
                        colStrType = fieldNames.IndexOf("STR_TYPE");
                        colStrSecurityCode = fieldNames.IndexOf("STR_SECURITYCODE");
                        colMarketRelation = fieldNames.IndexOf("STR_MARKETRELEATION");
                        colStrTypeCode = fieldNames.IndexOf("STR_TYPECODE");
                        colStrMarketCode = fieldNames.IndexOf("STR_MARKETCODE");
                    }

                    count++;
                }
                return allDicInfo;
            }
        }
        /// <summary>
        /// 类说明：从SecuData_Shen证券的.DAT文件中取得证券数据信息，并存入证券信息结构体List中。
        /// </summary>
        public static IDictionary<string, Dictionary<string, string>> GetAllSecurityInfo(string fullFilePath)
        {
            // Uses the same header and row rules as GetSecurityInfo, but each category is a
            // dictionary from a five-part ◎ key to a ten-part ◎ value.
            IDictionary<string, Dictionary<string, string>> allDicInfo = new Dictionary<string, Dictionary<string, string>>();
            foreach (string key in Const.FM_SecuAsstClassifyTypeNms)
            {
                allDicInfo.Add(key, new Dictionary<string, string>());
            }
            using (FileStream fs = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
            using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
            {
                reader.BaseStream.Seek(0, SeekOrigin.Begin);

                List<string> fieldNames = new List<string>();
                int count = 0;
                int colStrEmCode = -1;
                int colStrEnglishAbridge = -1;
                int colStrEnglish = -1;
                int colStrChineseAbridge = -1;
                int colStrChinese = -1;
                int colStrShortCut = -1;
                int colStrUserDefine = -1;
                int colStrUrl = -1;
                int colStrRemark = -1;
                int colStrType = -1;
                int colStrSecurityCode = -1;
                int colMarketRelation = -1;
                int colStrTypeCode = -1;
                int colStrMarketCode = -1;
                int colOrderNum = -1;

                while (reader.Peek() > -1)
                {
                    string strLineResult = reader.ReadLine();

                    string[] values = strLineResult.Split(new string[] { "◎" }, StringSplitOptions.None);

                    if (values == null || values.Length < 23)
                        continue;

                    if (count > 0)
                    {
                        try
                        {
                            string type = values[colStrType];
                            // The key is code◎abridged name◎full name◎shortcut◎order number.
                            // Because the order number is part of it, one security listed with two
                            // different order numbers yields two entries.
                            string strKey = string.Format("{0}◎{1}◎{2}◎{3}◎{4}",
                                    values[colStrEmCode],
                                    values[colStrChineseAbridge],
                                    values[colStrChinese],
                                    values[colStrShortCut], 
                                    values[colOrderNum]);
                            // The value keeps the remaining ten fields in a fixed order that
                            // readers split by position: English abridge, English, user define,
                            // URL, remark, type, security code, market relation, type code, market
                            // code.
                            string strValue = string.Format(
                                    "{0}◎{1}◎{2}◎{3}◎{4}◎{5}◎{6}◎{7}◎{8}◎{9}",
                                    values[colStrEnglishAbridge],
                                    values[colStrEnglish],
                                    values[colStrUserDefine],
                                    values[colStrUrl],
                                    values[colStrRemark],
                                    values[colStrType],
                                    values[colStrSecurityCode],
                                    values[colMarketRelation],
                                    values[colStrTypeCode],
                                    values[colStrMarketCode]);
                            #region 添加信息
                            // Rows whose type is not a preset category are dropped silently. A
                            // repeated key makes Dictionary.Add throw ArgumentException, which the
                            // catch logs, so the first row is the one kept.
                            if (allDicInfo.ContainsKey(type))
                            {
                                allDicInfo[type].Add(strKey, strValue);
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("键盘精灵", ex.Message, LogScope.Debug);
                            LogWriter.Write("键盘精灵", ex.StackTrace, LogScope.Debug);
                        }
                    }
                    else
                    {
                        fieldNames.AddRange(values);

                        colStrEmCode = fieldNames.IndexOf("STR_EMCODE");
                        colStrEnglishAbridge = fieldNames.IndexOf("STR_ENGLISHABRIDGE");
                        colStrEnglish = fieldNames.IndexOf("STR_ENGLISH");
                        colStrChineseAbridge = fieldNames.IndexOf("STR_CHINESEABRIDGE");
                        colStrChinese = fieldNames.IndexOf("STR_CHINESE");
                        colStrShortCut = fieldNames.IndexOf("STR_SHORTCUT");
                        colStrUserDefine = fieldNames.IndexOf("STR_USERDEFINE");
                        colStrUrl = fieldNames.IndexOf("STR_URL");
                        colStrRemark = fieldNames.IndexOf("STR_REMARK");
                        colStrType = fieldNames.IndexOf("STR_TYPE");
                        colStrSecurityCode = fieldNames.IndexOf("STR_SECURITYCODE");
                        colMarketRelation = fieldNames.IndexOf("STR_MARKETRELEATION");
                        colStrTypeCode = fieldNames.IndexOf("STR_TYPECODE");
                        colStrMarketCode = fieldNames.IndexOf("STR_MARKETCODE");
                        colOrderNum = fieldNames.IndexOf("INT_ORDERNUM");
                    }

                    count++;
                }
                return allDicInfo;
            }
        }

        /// <summary>
        /// 获取所有sortedList
        /// </summary>
        public IDictionary<string, SortedList<string, string>> GetAllSecurityInfoAndOrderByCategory(string fullFilePath)
        {
            // Builds the same key and value strings as GetAllSecurityInfo, but a SortedList keeps
            // each category ordered by key, and so by code first, using the default
            // culture-sensitive string comparer. The method reads no instance state.
            IDictionary<string, SortedList<string, string>> allDicInfo = new Dictionary<string, SortedList<string, string>>();
            foreach (string key in Const.FM_SecuAsstClassifyTypeNms)
            {
                allDicInfo.Add(key, new SortedList<string, string>());
            }
            using (FileStream fs = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
            using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
            {
                reader.BaseStream.Seek(0, SeekOrigin.Begin);

                List<string> fieldNames = new List<string>();
                int count = 0;
                int colStrEmCode = -1;
                int colStrEnglishAbridge = -1;
                int colStrEnglish = -1;
                int colStrChineseAbridge = -1;
                int colStrChinese = -1;
                int colStrShortCut = -1;
                int colStrUserDefine = -1;
                int colStrUrl = -1;
                int colStrRemark = -1;
                int colStrType = -1;
                int colStrSecurityCode = -1;
                int colMarketRelation = -1;
                int colStrTypeCode = -1;
                int colStrMarketCode = -1;
                int colOrderNum = -1;
                while (reader.Peek() > -1)
                {
                    string strLineResult = reader.ReadLine();

                    string[] values = strLineResult.Split(new string[] { "◎" }, StringSplitOptions.None);

                    if (values == null || values.Length < 23)
                        continue;

                    if (count > 0)
                    {
                        try
                        {
                            string type = values[colStrType];
                            string strKey = string.Format("{0}◎{1}◎{2}◎{3}◎{4}",
                                    values[colStrEmCode],
                                    values[colStrChineseAbridge],
                                    values[colStrChinese],
                                    values[colStrShortCut],
                                    values[colOrderNum]);
                            string strValue = string.Format(
                                    "{0}◎{1}◎{2}◎{3}◎{4}◎{5}◎{6}◎{7}◎{8}◎{9}",
                                    values[colStrEnglishAbridge],
                                    values[colStrEnglish],
                                    values[colStrUserDefine],
                                    values[colStrUrl],
                                    values[colStrRemark],
                                    values[colStrType],
                                    values[colStrSecurityCode],
                                    values[colMarketRelation],
                                    values[colStrTypeCode],
                                    values[colStrMarketCode]);
                            #region 添加信息
                            // A duplicate key also makes SortedList.Add throw, so only the first
                            // occurrence survives, after a debug log.
                            if (allDicInfo.ContainsKey(type))
                            {
                                allDicInfo[type].Add(strKey, strValue);
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("键盘精灵", ex.Message, LogScope.Debug);
                            LogWriter.Write("键盘精灵", ex.StackTrace, LogScope.Debug);
                        }
                    }
                    else
                    {
                        fieldNames.AddRange(values);

                        colStrEmCode = fieldNames.IndexOf("STR_EMCODE");
                        colStrEnglishAbridge = fieldNames.IndexOf("STR_ENGLISHABRIDGE");
                        colStrEnglish = fieldNames.IndexOf("STR_ENGLISH");
                        colStrChineseAbridge = fieldNames.IndexOf("STR_CHINESEABRIDGE");
                        colStrChinese = fieldNames.IndexOf("STR_CHINESE");
                        colStrShortCut = fieldNames.IndexOf("STR_SHORTCUT");
                        colStrUserDefine = fieldNames.IndexOf("STR_USERDEFINE");
                        colStrUrl = fieldNames.IndexOf("STR_URL");
                        colStrRemark = fieldNames.IndexOf("STR_REMARK");
                        colStrType = fieldNames.IndexOf("STR_TYPE");
                        colStrSecurityCode = fieldNames.IndexOf("STR_SECURITYCODE");
                        colMarketRelation = fieldNames.IndexOf("STR_MARKETRELEATION");
                        colStrTypeCode = fieldNames.IndexOf("STR_TYPECODE");
                        colStrMarketCode = fieldNames.IndexOf("STR_MARKETCODE");
                        colOrderNum = fieldNames.IndexOf("INT_ORDERNUM");
                    }

                    count++;
                }
                return allDicInfo;
            }
        }

        /// <summary>
        /// 返回二维数组
        /// </summary>
        public IDictionary<string, List<string[]>> GetAllSecurityInfoAndOrderByCategoryStoreInArray(string fullFilePath)
        {
            // Stores each row as a 16-element string array, then sorts every category list in
            // place. Only rows of preset categories are kept, and duplicate rows are all retained
            // because a List accepts them.
            IDictionary<string, List<string[]>> allDicInfo = new Dictionary<string, List<string[]>>();
            foreach (string key in Const.FM_SecuAsstClassifyTypeNms)
            {
                allDicInfo.Add(key, new List<string[]>());
            }
            using (FileStream fs = new FileStream(fullFilePath, FileMode.Open, FileAccess.Read))
            using (StreamReader reader = new StreamReader(fs, Encoding.UTF8))
            {
                reader.BaseStream.Seek(0, SeekOrigin.Begin);

                List<string> fieldNames = new List<string>();
                int count = 0;
                int colStrEmCode = -1;
                int colStrEnglishAbridge = -1;
                int colStrEnglish = -1;
                int colStrChineseAbridge = -1;
                int colStrChinese = -1;
                int colStrShortCut = -1;
                int colStrUserDefine = -1;
                int colStrUrl = -1;
                int colStrRemark = -1;
                int colStrType = -1;
                int colStrSecurityCode = -1;
                int colMarketRelation = -1;
                int colStrTypeCode = -1;
                int colStrMarketCode = -1;
                int colOrderNum = -1;
                // This reader also needs STR_SECURITYVARIETYCODE. A header without it makes every
                // data row throw on index -1 and be dropped.
                int colStrSecurityVarietyCode = -1;
                while (reader.Peek() > -1)
                {
                    string strLineResult = reader.ReadLine();

                    string[] values = strLineResult.Split(new string[] { "◎" }, StringSplitOptions.None);

                    if (values == null || values.Length < 23)
                        continue;

                    if (count > 0)
                    {
                        try
                        {
                            string type = values[colStrType];
                            #region 添加信息
                            if (allDicInfo.ContainsKey(type))
                            {
                                // Readers rely on this array layout: 0 code, 1 abridged name, 2
                                // full name, 3 shortcut, 4 order number, 5 type code, 6 English
                                // abridge, 7 English, 8 user define, 9 URL, 10 remark, 11 type, 12
                                // security code, 13 market relation, 14 market code, 15 security
                                // variety code.
                                allDicInfo[type].Add(new string[]{
                                    values[colStrEmCode],
                                    values[colStrChineseAbridge],
                                    values[colStrChinese],
                                    values[colStrShortCut],
                                    values[colOrderNum],
                                    values[colStrTypeCode],
                                    values[colStrEnglishAbridge],
                                    values[colStrEnglish],
                                    values[colStrUserDefine],
                                    values[colStrUrl],
                                    values[colStrRemark],
                                    values[colStrType],
                                    values[colStrSecurityCode],
                                    values[colMarketRelation],
                                    values[colStrMarketCode],
                                    values[colStrSecurityVarietyCode]});
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            LogWriter.Write("键盘精灵", ex.Message, LogScope.Debug);
                            LogWriter.Write("键盘精灵", ex.StackTrace, LogScope.Debug);
                        }
                    }
                    else
                    {
                        fieldNames.AddRange(values);

                        colStrEmCode = fieldNames.IndexOf("STR_EMCODE");
                        colStrEnglishAbridge = fieldNames.IndexOf("STR_ENGLISHABRIDGE");
                        colStrEnglish = fieldNames.IndexOf("STR_ENGLISH");
                        colStrChineseAbridge = fieldNames.IndexOf("STR_CHINESEABRIDGE");
                        colStrChinese = fieldNames.IndexOf("STR_CHINESE");
                        colStrShortCut = fieldNames.IndexOf("STR_SHORTCUT");
                        colStrUserDefine = fieldNames.IndexOf("STR_USERDEFINE");
                        colStrUrl = fieldNames.IndexOf("STR_URL");
                        colStrRemark = fieldNames.IndexOf("STR_REMARK");
                        colStrType = fieldNames.IndexOf("STR_TYPE");
                        colStrSecurityCode = fieldNames.IndexOf("STR_SECURITYCODE");
                        colMarketRelation = fieldNames.IndexOf("STR_MARKETRELEATION");
                        colStrTypeCode = fieldNames.IndexOf("STR_TYPECODE");
                        colStrMarketCode = fieldNames.IndexOf("STR_MARKETCODE");
                        colOrderNum = fieldNames.IndexOf("INT_ORDERNUM");
                        colStrSecurityVarietyCode = fieldNames.IndexOf("STR_SECURITYVARIETYCODE");
                    }

                    count++;
                }

                // Sorting happens only after the whole file is read. List.Sort is not stable, so
                // rows that are equal on the first five positions may come out in any order.
                foreach (KeyValuePair<string, List<string[]>> pair in allDicInfo)
                {
                    List<string[]> lst = pair.Value;
                    // The static sortComparison is created from compareRows on first use and then
                    // reused by every instance and every later call.
                    if (sortComparison == null)
                    {
                        sortComparison = new Comparison<string[]>(compareRows);
                    }
                    lst.Sort(sortComparison);
                }
                return allDicInfo;
            }
        }
        /// <summary>
        /// 根据path分别读取结构体和结构体对应的数据
        /// </summary>
        /// <param name="path">bin目录下的data文件夹目录</param>
        public IDictionary<string, List<string[]>> GetAllSecurityStructAndInfoOrderByCategoryStoreInArray(string path)
        {
            // path is joined by plain concatenation, so it must end with a separator. The type
            // file in that folder lists, for each category, the data files that hold its rows.
            // With no type file the result is an empty dictionary.
            string structPath = path + "type";
            IDictionary<string, List<string[]>> allDicInfo = new Dictionary<string, List<string[]>>();
            IDictionary<string, IList<string>> structDic = new Dictionary<string, IList<string>>();

            if (File.Exists(structPath))
            {
                string typeCategory = File.ReadAllText(structPath);
                // Records are split on '}' and fields on ',', so X,1,2} maps category X to data
                // files 1 and 2. Line breaks between records stay inside the first field. Records
                // with a single field, such as trailing text after the last '}', are skipped.
                foreach (string value in typeCategory.Split('}'))
                {
                    string[] strValues = value.Split(',');
                    int tmpLen = strValues.Length;
                    if (tmpLen > 1)
                    {
                        // Add throws ArgumentException if a category appears twice in the type
                        // file. Nothing here catches it, so the whole call fails.
                        structDic.Add(strValues[0], new List<string>());
                        for (int i = 1; i < tmpLen; i++)
                        {
                            structDic[strValues[0]].Add(strValues[i]);
                        }
                    }
                }

                foreach (var item in structDic)
                {
                    if (!allDicInfo.ContainsKey(item.Key))
                        allDicInfo.Add(item.Key, new List<string[]>());
                    foreach (string tmpDic in item.Value)
                    {
                        // Each data file name is appended to path. A listed file that does not
                        // exist is skipped, and its category keeps whatever rows the other files
                        // gave.
                        string fullPath = path + tmpDic;
                        if (File.Exists(fullPath))
                        {
                            string dataText = File.ReadAllText(fullPath);
                            foreach (string value in dataText.Split('}'))
                            {
                                string[] strValues = value.Split(',');
                                // Any record with more than one field must have at least five,
                                // because indexes up to 4 are read and an IndexOutOfRangeException
                                // here is not caught.
                                if (strValues.Length > 1)
                                {
                                    // Fields 1 and 2 trade places in the stored array, and the
                                    // data file name is appended as element 5. Rows stay in file
                                    // order, since this method applies no sort.
                                    allDicInfo[item.Key].Add(new string[] { strValues[0], strValues[2], strValues[1], strValues[3], strValues[4], tmpDic });
                                }
                            }
                        }
                    }
                }
            }
            return allDicInfo;
        }

        /// <summary>
        /// 根据path分别读取结构体和结构体对应的数据
        /// </summary>
        /// <param name="path">bin目录下的data文件夹目录</param>
        public IDictionary<string, List<SecuData>> GetAllSecurityStructAndInfoOrderByCategoryStoreInStruct(string path)
        {
            // Reads the type file and data files the same way as the array variant. Rows become
            // SecuData values, and each category list is presized from the count table filled by
            // the constructor.
            string structPath = path + "type";
            IDictionary<string, List<SecuData>> allDicInfo = new Dictionary<string, List<SecuData>>();
            IDictionary<string, IList<string>> structDic = new Dictionary<string, IList<string>>();

            if (File.Exists(structPath))
            {
                string typeCategory = File.ReadAllText(structPath);
                foreach (string value in typeCategory.Split('}'))
                {
                    string[] strValues = value.Split(',');
                    int tmpLen = strValues.Length;
                    if (tmpLen > 1)
                    {
                        structDic.Add(strValues[0], new List<string>());
                        for (int i = 1; i < tmpLen; i++)
                        {
                            structDic[strValues[0]].Add(strValues[i]);
                        }
                    }
                }
                int capacity;
                foreach (var item in structDic)
                {
                    if (!allDicInfo.ContainsKey(item.Key))
                    {
                        // TryGetValue writes capacity even on a miss, so the branch, not this 0,
                        // decides the list size. A category found in the table gets its count plus
                        // 10.
                        capacity = 0;
                        if (count.TryGetValue(item.Key, out capacity))
                            allDicInfo.Add(item.Key, new List<SecuData>(capacity + 10));
                        else
                            allDicInfo.Add(item.Key, new List<SecuData>());
                    }
                    foreach (string tmpDic in item.Value)
                    {
                        string fullPath = path + tmpDic;
                        if (File.Exists(fullPath))
                        {
                            string dataText = File.ReadAllText(fullPath);
                            foreach (string value in dataText.Split('}'))
                            {
                                string[] strValues = value.Split(',');
                                if (strValues.Length > 1)
                                {
                                    int orderNum = 0;
                                    // A record whose fifth field is not an integer is skipped: an
                                    // order number such as 12 is kept, while a blank or text value
                                    // drops the record.
                                    if (!int.TryParse(strValues[4], out orderNum))
                                        continue;
                                    // Fields are passed in file order, whereas the array variant
                                    // swaps fields 1 and 2. The data file name must parse as a
                                    // byte from 0 to 255, or Byte.Parse throws FormatException or
                                    // OverflowException out of the method; a file named 7 works
                                    // and one named 300 does not.
                                    allDicInfo[item.Key].Add(new SecuData(strValues[0], strValues[1], strValues[2], strValues[3], orderNum,Byte.Parse(tmpDic)));
                                }
                            }
                        }
                    }
                }
            }
            return allDicInfo;
        }
        /// <summary>
        /// 转换类型到XMl内部使用的ID
        /// </summary>
        public static string ConvertToTypeId(string typeName)
        {
            // Matches a display category name to its tab id exactly and case-sensitively. Any
            // other name, including null, falls to default and yields an empty string.
            switch (typeName)
            {
                case "沪深股票":
                    return "tabHS";
                case "三板股票":
                    return "tabSB";
                case "香港股票":
                    return "tabGG";
                case "基金":
                    return "tabJJ";
                case "指数":
                    return "tabZS";
                case "债券":
                    return "tabZQ";
                case "期货":
                    return "tabQH";
                case "理财":
                    return "tabLC";
                case "利率":
                    return "tabLL";
                case "功能":
                    return "tabGN";
                case "外盘期货":
                    return "tabWPQH";
                case "美国股票":
                    return "tabMGGP";
                case "现货":
                    return "tabXH";
                case "期权":
                    return "tabQQ";
                default:
                    return "";
            }
        }
        public static List<SecuAsstDrawData> ForamtSecuAsstDrawData(List<MatchResultData> lstMatchResultData, string searchText)
        {
            // Turns match results into at most 10 draw items, each split into pre, middle and post
            // text segments that share a width of 11 units, with characters above 255 counting as
            // two. A result that throws, or whose value lacks a ¶-separated second part, is
            // skipped without using one of the 10 slots.
            List<SecuAsstDrawData> lstRetData = new List<SecuAsstDrawData>();
            int showCount = 0;
            int matchCodeLength = 0;
            // Convert.ToChar accepts a one-character string and returns that character, which
            // serves as the separator for splitting data.Value.
            char cH = Convert.ToChar("¶");
            //匹配返回结果集
            SecuAsstDrawData matchResultData = null;
            SecuAsstDrawSingleData singleData = null;
            foreach (MatchResultData data in lstMatchResultData)
            {
                try
                {
                    matchResultData = new SecuAsstDrawData();
                    string[] strs = data.Value.Split(cH);
                    if (strs.Length < 2)
                        continue;
                    matchResultData.StockCode = strs[0];
                    matchResultData.StockName = strs[1];
                    matchResultData.Value = data.Value;
                    matchResultData.Tag = data.Tag;
                    // The width budget is reset for each result, so every item gets its own 11
                    // units.
                    matchCodeLength = 0;
                    // A start position of -1 puts the whole matched field into the prefix, which
                    // keeps its tail when the field is longer than 11 units.
                    if (data.MatchStartPostion == -1)
                    {
                        singleData = new SecuAsstDrawSingleData();
                        singleData.IsMatchWord = true;
                        singleData.StrValue = data.MatchFiledValue;
                        singleData.StrValue = GetLimitedString(
                           singleData.StrValue, true, 11, "", ref matchCodeLength);
                        matchResultData.PreData = singleData;
                    }
                    else if (data.MatchStartPostion == 0)
                    {
                        // At position 0 the search text forms the highlighted prefix, followed by
                        // the rest of the field from searchText.Length on. For search 60 in
                        // 600000, the prefix 60 uses 2 units and the remainder 0000 uses 4 more, 6
                        // in all. Substring throws if searchText is longer than the field, and the
                        // catch then skips that result.
                        singleData = new SecuAsstDrawSingleData();
                        singleData.IsMatchWord = true;
                        singleData.StrValue = searchText;
                        matchResultData.PreData = singleData;
                        singleData.StrValue = GetLimitedString(
                           singleData.StrValue, true, 11, "", ref matchCodeLength);
                        singleData = new SecuAsstDrawSingleData();
                        singleData.IsMatchWord = false;
                        singleData.StrValue = data.MatchFiledValue.Substring(searchText.Length);
                        matchResultData.MiddleData = singleData;
                        singleData.StrValue = GetLimitedString(
                           singleData.StrValue, false, 11, "", ref matchCodeLength);
                    }
                    else
                    {
                        // For a match inside the field, the search text is sized first so it gets
                        // the budget before the surrounding text. The text before the match then
                        // keeps its tail, and the text after keeps its head. With 12 narrow
                        // characters before a 2-unit match, the pre text keeps its last 9
                        // characters, the counter reaches 11, and the post text comes back empty.
                        singleData = new SecuAsstDrawSingleData();
                        singleData.IsMatchWord = true;
                        singleData.StrValue = searchText;
                        matchResultData.MiddleData = singleData;
                        singleData.StrValue = GetLimitedString(
                           singleData.StrValue, true, 11, "", ref matchCodeLength);
                        singleData = new SecuAsstDrawSingleData();
                        singleData.IsMatchWord = false;
                        singleData.StrValue = data.MatchFiledValue.Substring(0, data.MatchStartPostion);
                        matchResultData.PreData = singleData;
                        singleData.StrValue = GetLimitedString(
                           singleData.StrValue, true, 11, "", ref matchCodeLength);
                        singleData = new SecuAsstDrawSingleData();
                        singleData.IsMatchWord = false;
                        singleData.StrValue = data.MatchFiledValue.Substring(data.MatchStartPostion + searchText.Length);
                        matchResultData.PostData = singleData;
                        singleData.StrValue = GetLimitedString(
                           singleData.StrValue, false, 11, "", ref matchCodeLength);
                    }
                    // Only results that reach this point count toward the limit, and the loop
                    // stops after the tenth.
                    lstRetData.Add(matchResultData);
                    showCount++;
                    if (showCount == 10)
                        break;
                }
                catch (Exception e)
                {
                    LogWriter.Write("键盘精灵", e.Message, LogScope.Normal);
                    LogWriter.Write("键盘精灵", e.StackTrace, LogScope.Normal);
                }
            }
            return lstRetData;
        }

        /// <summary>
        /// 各类别的记录数，用于预设列表容量
        /// </summary>
        private IDictionary<string, int> count = new Dictionary<string, int>();

        /// <summary>
        /// 排序用Comparison<string[]>
        /// </summary>
        private static Comparison<string[]> sortComparison;
        
        /// <summary>
        /// 排序用int CompareTo()
        /// </summary>
        static Comparison<string[]> compareRows = delegate(string[] x1, string[] x2)
        {
            // Compares two rows over elements 0 to 4, position by position, and returns the first
            // non-equal result, using the culture-sensitive string CompareTo. The order number at
            // position 4 is compared as text, so 10 sorts before 9.
            return x1[0].Equals(x2[0]) ? (x1[1].Equals(x2[1]) ? (x1[2].Equals(x2[2]) ? (x1[3].Equals(x2[3]) ? 
                    (x1[4].Equals(x2[4])? 0 : x1[4].CompareTo(x2[4])) : x1[3].CompareTo(x2[3])) : x1[2].CompareTo(x2[2])) : x1[1].CompareTo(x2[1])) : x1[0].CompareTo(x2[0]);
        };
    }
}
