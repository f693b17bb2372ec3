/*
 * Parses the server's delimited sector strings into BlockTreeInfo and BlockElementInfo lists,
 * turns lists of component securities into four-column DataTables and back into "$"/"}" text,
 * converts between BlockTreeListCategory and LanraVel.EBlockCategory, maps quote template codes,
 * and guesses a file's text encoding from its bytes. FormatDataTableFromString drives the main
 * path: SplitBlockDetailByMarshal logs the input and calls SplitBlockElement, and each parsed
 * entry becomes a row of the table built by FormatDataTable. FormatStringFormDataTable writes such
 * rows out as text again. Every member is static and the class holds no fields, so calls share no
 * state.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using TorroVan.Service;
using LanraVel;
using LanraVel.Data.Entity;

namespace TorroVan.Comm
{
    #region enum BlockTreeListCategory
    /// <summary>
    /// Sector categories shown in the tree. The first sixteen members take 0 to 15 in order; the
    /// rest carry explicit codes, and ConvertBlockTreeListCategory and ConvertEBlockCategory map
    /// them to and from LanraVel.EBlockCategory.
    /// </summary>
    public enum BlockTreeListCategory
    {
        /// <summary>
        /// 所有板块
        /// </summary>
        ALL,
        /// <summary>
        /// 股票板块
        /// </summary>
        STOCK,
        /// <summary>
        /// 国际股票板块
        /// </summary>
        WORLDWIDESTOCK,
        /// <summary>
        /// 货币型板块
        /// </summary>
        MONEYMANAGE,
        /// <summary>
        /// 港股型板块
        /// </summary>
        HKSTOCK,
        /// <summary>
        /// 板块数据
        /// </summary>
        FUND,
        /// <summary>
        /// 债券类型
        /// </summary>
        BOND,
        /// <summary>
        /// 期货类型
        /// </summary>
        FUTURE,
        /// <summary>
        /// 利率类型
        /// </summary>
        RATE,
        /// <summary>
        /// 指数类型
        /// </summary>
        INDICATOR,
        /// <summary>
        /// 行业类型
        /// </summary>
        INDUSTRY,
        /// <summary>
        /// 地域类型
        /// </summary>
        BLOCK,

        /// <summary>
        /// 外汇类型
        /// </summary>
        FOREIGNEXCHANGE,

        /// <summary>
        /// 可转换债券类型
        /// </summary>
        EXCHANGEBOND,

        /// <summary>
        /// 开放式基金类型
        /// </summary>
        OPENFUND,

        /// <summary>
        /// 货币型基金类型
        /// </summary>
        MOETARYFUND,

        /// <summary>
        /// 基金管理公司
        /// </summary>
        MANAGECOMPANY = 511,
        /// <summary>
        /// 阳光私募
        /// </summary>
        SUNSHINEADVISER = 302008,

        /// <summary>
        /// 阳光私募
        /// </summary>
        RESERVESUNSHINE = 302009,

        /// <summary>
        /// 理财类型
        /// </summary>
        MANAGEMONEY = 301,
        /// <summary>
        /// 私募类型
        /// </summary>
        SUNSHINE = 302,
        /// <summary>
        /// 信托类型
        /// </summary>
        TRUSTPRODUCT = 303,
        /// <summary>
        /// 保险类型
        /// </summary>
        ENDOWMENTINSURANCE = 304,
        /// <summary>
        /// 银行理财
        /// </summary>
        BANKFINANCIAL = 305,
        /// <summary>
        /// 公募
        /// </summary>
        MANAGEMONEYCOMPANY = 301003,
    }
    #endregion
    /// <summary>
    /// Every member is static and there are no fields, so each method works only on its arguments.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Reads records of eight consecutive fields: publish code, publish name, parent code,
        /// category code, category name, template type, order number and type. Each complete record
        /// is appended to blockTreeInfos while realCount is below maxSize. realCount counts every
        /// complete record, including those past the cap, so a caller can compare it with maxSize
        /// to see how many were left out. The method returns 0 on every path, and any exception
        /// stops parsing with the records added so far kept.
        /// </summary>
        public static int SplitBlockTree(string blockContent, List<BlockTreeInfo> blockTreeInfos, int maxSize, ref int realCount)
        {
            try
            {
                // Both "$" and "}" act as the same separator and empty fields are kept, so a
                // field's meaning comes only from its position. For example, "A$B$C$D$E$F$3$G}"
                // splits into nine pieces: the first eight form one record, and the trailing empty
                // piece starts a second record that breaks off after one field and is dropped.
                string[] array = blockContent.Split(new string[] { "$", "}" }, StringSplitOptions.None);
                int index = 0;
                while (index < array.Length)
                {
                    BlockTreeInfo blockTreeInfo = new BlockTreeInfo();
                    blockTreeInfo.PublishCode = array[index];
                    index++;
                    // Each check after a field ends the loop when the input runs out, so a record
                    // missing any of its later fields is never added or counted.
                    if (index >= array.Length)
                        break;
                    blockTreeInfo.PublishName = array[index];
                    index++;
                    if (index >= array.Length)
                        break;
                    blockTreeInfo.ParentCode = array[index];
                    index++;
                    if (index >= array.Length)
                        break;
                    blockTreeInfo.CategoryCode = array[index];
                    index++;
                    if (index >= array.Length)
                        break;
                    blockTreeInfo.CategoryName = array[index];
                    index++;
                    if (index >= array.Length)
                        break;
                    blockTreeInfo.QuotoTemplateType = array[index];
                    index++;
                    if (index >= array.Length)
                        break;

                    int orderNum = 0;
                    // A non-numeric order field leaves orderNum at 0 instead of throwing, so "x"
                    // gives OrderNum 0.
                    int.TryParse(array[index],out orderNum);
                    blockTreeInfo.OrderNum = orderNum;
                    index++;
                    if (index >= array.Length)
                        break;

                    blockTreeInfo.Type = array[index];
                    index++;
                    // Once maxSize records are stored, further records are still parsed and
                    // counted but not added.
                    if (realCount < maxSize)
                        blockTreeInfos.Add(blockTreeInfo);
                    realCount++;
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// 分割字符
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static int SplitBlockElement(string filePath, List<BlockElementInfo> elementInfos, int maxSize, ref int realCount)
        {
            try
            {
                #region 获取成分股
                // The input is a list of blocks joined by "~". Each block is its block code
                // followed by "}"-separated elements, and each element holds "$"-separated
                // security code, name, publish code and category type. For example,
                // "B1}000001$Alpha$5$2}000002$Beta~B2}600000$Gamma$7" yields three entries: (B1,
                // 000001, Alpha, 5, 2), (B1, 000002, Beta, 0, 0) and (B2, 600000, Gamma, 7, 0).
                string job = "~";
                string cds = "}";
                string cd = "$";

                // All three splits drop empty pieces, so doubled separators vanish, and a block
                // with no "}" yields only its code and no entries.
                string[] jobs = filePath.Split(new string[] { job }, StringSplitOptions.RemoveEmptyEntries);
                string[] cdss = null;
                string[] cc = null;
   
                for (int i = 0; i < jobs.Length; i++)
                {
                    string str = jobs[i];
                    cdss = str.Split(new string[] { cds }, StringSplitOptions.RemoveEmptyEntries);
                    // k starts at 1 because cdss[0] is the block code, which is copied into every
                    // entry of that block.
                    for (int k = 1; k < cdss.Length; k++)
                    {
                        string str1 = cdss[k];
                        // Because empty pieces are dropped, the fields after an empty one shift
                        // left: "000001$$5$2" gives name "5", publish code 2 and category 0.
                        cc = str1.Split(new string[] { cd }, StringSplitOptions.RemoveEmptyEntries);
                        int  j = 0;
                        BlockElementInfo elementInfo = new BlockElementInfo();
                        elementInfo.BlockCode = cdss[0];
                        elementInfo.SecurityCode = cc[j];
                        // Missing trailing fields take defaults: an empty name, and 0 for publish
                        // code and category. A non-numeric value in either numeric field also
                        // becomes 0 through TryParse.
                        if (++j < cc.Length)
                            elementInfo.SecurityChineseName = cc[j];
                        else
                            elementInfo.SecurityChineseName = "";

                        if (++j < cc.Length)
                        {
                            int publishCode = 0;
                            int.TryParse(cc[j],out publishCode);
                            elementInfo.PublishCode = publishCode;
                        }
                        else
                            elementInfo.PublishCode = 0;

                        if (++j < cc.Length)
                        {
                            int categoryCode = 0;
                            int.TryParse(cc[j],out categoryCode);
                            elementInfo.CategoryType = categoryCode;
                        }
                        else
                            elementInfo.CategoryType = 0;
                        // This is the same cap as SplitBlockTree: entries past maxSize are counted
                        // in realCount but not stored.
                        if (realCount < maxSize)
                            elementInfos.Add(elementInfo);
                        realCount++;
                    }
                }
                #endregion           
            }
            catch (Exception)
            {
            }
            // The result reaches the caller only through elementInfos and realCount, since the
            // return value is 0 on every path.
            return 0;
        }
        /// <summary>
        /// 对板块成分股列表进行相应格式
        /// </summary>
        /// <returns></returns>
        /// <remarks>新增成分股时,表格数据格式需要转化为服务端要求的格式
        ///          如：603998s000156$深发展A}000157$深康佳A}000158$粤海置地$}300144$深天地$}000017$}</remarks>
        public static DataTable FormatDataTable()
        {
            // Builds an empty table whose four columns, by position, are security code, short
            // name, publish code and category code. FormatDataTableFromString fills them by index
            // 0 to 3, so the column order must stay as it is. Every column takes its type from
            // Const.TYPE_String.
            DataTable dt = new DataTable();

            DataColumn column = new DataColumn();
            column.ColumnName = "SECURITYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券代码";
            dt.Columns.Add(column);
            column = new DataColumn();
            column.ColumnName = "SECURITYSHORTNAME";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券简称";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PUBLISHCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "PUBLISHCODE";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "CATEGORYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "CATEGORYCODE";
            dt.Columns.Add(column);


            return dt;
        }

        /// <summary>
        /// 销毁表
        /// </summary>
        /// <param name="dtElement"></param>
        public static void DisposeDataTable(DataTable dtElement)
        {
            if (dtElement != null)
            {
                DataRow dr = null;
                // Rows are deleted from the last index down, so a row that Delete removes from the
                // collection does not shift the indexes still to be visited.
                for (int i = dtElement.Rows.Count - 1; i >= 0; i--)
                {
                    dr = dtElement.Rows[i];
                    dr.Delete();
                }
                DataColumn dc = null;
                for (int i = dtElement.Columns.Count - 1; i >= 0; i--)
                {
                    dc = dtElement.Columns[i];
                    dc.Dispose();
                }
                // Clear empties whatever Delete only marked as deleted, before the columns are
                // cleared and the table disposed.
                dtElement.Rows.Clear();
                dtElement.Columns.Clear();
                dtElement.Dispose();
                dtElement = null;
            }
        }

        public static void ClearMemory()
        {
            // Runs five rounds, each sleeping 1.5 seconds, forcing a full collection and waiting
            // for finalizers. The calling thread is therefore blocked for at least 7.5 seconds,
            // and a UI thread would stop responding for that time.
            for (Int32 i = 0; i < 5; i++)
            {
                Thread.Sleep(1500);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        public static string ToArrayString(List<string> lstCodes)
        {
            // Joins the codes with "~" by prefixing each one and letting Substring(1) drop the
            // first prefix, so ["600000", "000001"] gives "600000~000001". A null or empty list
            // returns "" before Substring, which would throw on an empty builder.
            StringBuilder sb = new StringBuilder();
            if (lstCodes == null || lstCodes.Count == 0)
                return "" ;
            
            foreach (string cd in lstCodes)
            {
                sb.Append("~");
                sb.Append(cd);
            }
            return sb.ToString().Substring(1);
        }

        public static string FormatStringFormDataTable(List<object[]> lstElements)
        {
            if (lstElements == null || lstElements.Count == 0)
                return "";
            StringBuilder sb = null;
            object[] cds = null;
            try
            {
                sb = new StringBuilder();
                for (int i = 0; i < lstElements.Count; i++)
                {
                    // Each entry needs at least four elements, in the order code, short name,
                    // publish code and category code. A shorter array throws
                    // IndexOutOfRangeException, which is not caught here.
                    cds = lstElements[i];
                    // Each entry becomes four "$"-terminated fields followed by "}", so {"000001",
                    // "Alpha", 5, 2} yields "000001$Alpha$5$2$}". A null element appends nothing
                    // and leaves an empty field.
                    sb.Append(cds[0]);
                    sb.Append("$");
                    sb.Append(cds[1]);
                    sb.Append("$");
                    sb.Append(cds[2]);
                    sb.Append("$");
                    sb.Append(cds[3]);
                    sb.Append("$");
                    sb.Append("}");
                }
                return sb.ToString();
            }
            finally
            {
                sb = null;
                cds = null;
            }
        }

        public static DataTable FormatDataTableFromString(string elements)
        {
            // Always returns the table from FormatDataTable. If parsing or adding a row throws,
            // the message and stack trace are logged and the rows added so far are kept.
            DataTable dt = Utility.FormatDataTable();
            List<BlockElementInfo> elementCds = null;
            try
            {
                DataRow dr = null;                
                elementCds = Utility.SplitBlockDetailByMarshal(elements);
                //分割板块成分股
                foreach (BlockElementInfo cds in elementCds)
                {
                    // Each parsed BlockElementInfo becomes one row, with its fields written by
                    // column position 0 to 3.
                    dr = dt.NewRow();
                    dr[0] = cds.SecurityCode;
                    dr[1] = cds.SecurityChineseName;
                    dr[2] = cds.PublishCode;
                    dr[3] = cds.CategoryType;
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("板块管理", ex.Message, LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("板块管理", ex.StackTrace, LanraVel.LogScope.Error);
            }
            finally
            {
                if (elementCds != null)
                {
                    elementCds.Clear();
                    elementCds = null;
                }
            }
            return dt;
        }

        private static List<BlockElementInfo> SplitBlockDetailByMarshal(string elementCds)
        {           
            // Returns an empty list, never null, for null or empty input. Otherwise it returns the
            // list that SplitBlockElement filled.
            List<BlockElementInfo> elementInfos = new List<BlockElementInfo>();
            LanraVel.LogWriter.Write("板块数据", string.Format("开始分割板块(SplitBlockDetailByMarshal)"), LanraVel.LogScope.Normal);
            if (elementCds == null || elementCds.Length == 0)
            {
                LanraVel.LogWriter.Write("板块数据", string.Format("分割内容为空。分割结束"), LanraVel.LogScope.Normal);
                return elementInfos;
            }
            // The whole input string is written to the log at Normal level before splitting.
            LanraVel.LogWriter.Write("板块数据", string.Format("分割内容：{0}", elementCds), LanraVel.LogScope.Normal);
            try
            {
                // Every member takes at least one character of input, so the input length is an
                // upper bound on the member count and no member is dropped.
                int maxSize = elementCds.Length;
                int realSize = 0;
                // The result is whatever SplitBlockElement appended to elementInfos, including a
                // partial list when it stopped on an exception that it caught itself.
                Utility.SplitBlockElement(elementCds, elementInfos, maxSize, ref realSize);
                LanraVel.LogWriter.Write("板块数据", string.Format("开始分割板块(SplitBlockDetailByMarshal)成功。"), LanraVel.LogScope.Normal);
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("板块数据", string.Format("开始分割板块(SplitBlockDetailByMarshal)失败。"), LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("板块管理", ex.Message, LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("板块管理", ex.StackTrace, LanraVel.LogScope.Error);
            }
            finally
            {
               elementCds = null;
            }
            return elementInfos;
        }

        public static BlockTreeListCategory ConvertBlockTreeListCategory(LanraVel.EBlockCategory category)
        {
            // Maps members by name rather than by numeric value, with four renamed pairs: MONEY to
            // MONEYMANAGE, STOCK_HK to HKSTOCK, INDEX to INDICATOR and REGION to BLOCK. Any
            // EBlockCategory not listed falls back to ALL.
            switch (category)
            {
                case LanraVel.EBlockCategory.ALL:
                    return BlockTreeListCategory.ALL;
                case LanraVel.EBlockCategory.STOCK:
                    return BlockTreeListCategory.STOCK;
                case LanraVel.EBlockCategory.MONEY:
                    return BlockTreeListCategory.MONEYMANAGE;
                case LanraVel.EBlockCategory.STOCK_HK:
                    return BlockTreeListCategory.HKSTOCK;
                case LanraVel.EBlockCategory.FUND:
                    return BlockTreeListCategory.FUND;
                case LanraVel.EBlockCategory.BOND:
                   return BlockTreeListCategory.BOND;
                case LanraVel.EBlockCategory.FUTURE:
                   return BlockTreeListCategory.FUTURE;
                case LanraVel.EBlockCategory.RATE:
                   return BlockTreeListCategory.RATE;
                case LanraVel.EBlockCategory.INDEX:
                   return BlockTreeListCategory.INDICATOR;
                case LanraVel.EBlockCategory.INDUSTRY:
                   return BlockTreeListCategory.INDUSTRY;
                case LanraVel.EBlockCategory.REGION:
                   return BlockTreeListCategory.BLOCK;
                case LanraVel.EBlockCategory.MANAGEMONEY:
                    return BlockTreeListCategory.MANAGEMONEY;
                case LanraVel.EBlockCategory.SUNSHINE:
                    return BlockTreeListCategory.SUNSHINE;
                case LanraVel.EBlockCategory.MANAGECOMPANY:
                    return BlockTreeListCategory.MANAGECOMPANY;
                case LanraVel.EBlockCategory.SUNSHINEADVISER:
                    return BlockTreeListCategory.SUNSHINEADVISER;
                case LanraVel.EBlockCategory.RESERVESUNSHINE:
                    return BlockTreeListCategory.RESERVESUNSHINE;
                case LanraVel.EBlockCategory.MANAGEMONEYCOMPANY:
                    return BlockTreeListCategory.MANAGEMONEYCOMPANY;
                default:
                    return BlockTreeListCategory.ALL;
            }
        }

        public static LanraVel.EBlockCategory ConvertEBlockCategory(BlockTreeListCategory category)
        {
            // This is the inverse of ConvertBlockTreeListCategory for the seventeen members
            // handled there. The other eight members (WORLDWIDESTOCK, FOREIGNEXCHANGE,
            // EXCHANGEBOND, OPENFUND, MOETARYFUND, TRUSTPRODUCT, ENDOWMENTINSURANCE,
            // BANKFINANCIAL) return EBlockCategory.ALL, so a round trip turns them into ALL.
            switch (category)
            {
                case BlockTreeListCategory.ALL:
                    return LanraVel.EBlockCategory.ALL;
                case BlockTreeListCategory.STOCK:
                    return LanraVel.EBlockCategory.STOCK;
                case BlockTreeListCategory.MONEYMANAGE:
                    return LanraVel.EBlockCategory.MONEY;
                case BlockTreeListCategory.HKSTOCK:
                    return LanraVel.EBlockCategory.STOCK_HK;
                case BlockTreeListCategory.FUND:
                    return LanraVel.EBlockCategory.FUND;
                case BlockTreeListCategory.BOND:
                    return LanraVel.EBlockCategory.BOND;
                case BlockTreeListCategory.FUTURE:
                    return LanraVel.EBlockCategory.FUTURE;
                case BlockTreeListCategory.RATE:
                    return LanraVel.EBlockCategory.RATE;
                case BlockTreeListCategory.INDICATOR:
                    return LanraVel.EBlockCategory.INDEX;
                case BlockTreeListCategory.INDUSTRY:
                    return LanraVel.EBlockCategory.INDUSTRY;
                case BlockTreeListCategory.BLOCK:
                    return LanraVel.EBlockCategory.REGION;
                case BlockTreeListCategory.MANAGEMONEY:
                    return LanraVel.EBlockCategory.MANAGEMONEY;
                case BlockTreeListCategory.SUNSHINE:
                    return LanraVel.EBlockCategory.SUNSHINE;
                case BlockTreeListCategory.MANAGECOMPANY:
                    return LanraVel.EBlockCategory.MANAGECOMPANY;
                case BlockTreeListCategory.SUNSHINEADVISER:
                    return LanraVel.EBlockCategory.SUNSHINEADVISER;
                case BlockTreeListCategory.RESERVESUNSHINE:
                    return LanraVel.EBlockCategory.RESERVESUNSHINE;
                case BlockTreeListCategory.MANAGEMONEYCOMPANY:
                    return LanraVel.EBlockCategory.MANAGEMONEYCOMPANY;
                default:
                    return LanraVel.EBlockCategory.ALL;
            }
        }

        public static string GetCustomQuotoTempalteType(string index)
        {
            int iIndex=0;

            // A non-numeric index parses to 0 and so returns "11", the same result as "0" and "1".
            // Numbers outside the listed cases come back as the original string, so "3" returns
            // "3". Some inputs share a code: 6 and 13 both give "61".
            int.TryParse(index ,out iIndex );

            switch (iIndex)
            {
                case 0:
                case 1:
                    return "11";
                case 5:
                    return "52";
                case 6:
                    return "61";
                case 7:
                    return "71";
                case 8:
                    return "81";
                case 9:
                    return "91";
                case 12:
                    return "111";
                case 13:
                    return "61";
                case 14:
                    return "51";
                case 15:
                    return "53";
                default:
                    return index ;
            }
        }

        public static string GetSystemQuotoTempalteType(string index)
        {
            int iIndex = 0;

            // Uses the same table as GetQuotoTempalteType(int) for 0 to 8, with two differences.
            // Unlisted numbers return the input string instead of "", and non-numeric text parses
            // to 0 and returns "11". For example, "9" returns "9" and "x" returns "11".
            int.TryParse(index, out iIndex);

            switch (iIndex)
            {
                case 0:
                    return "11";
                case 1:
                    return "91";
                case 2:
                    return "71";
                case 3:
                    return "61";
                case 4:
                    return "81";
                case 5:
                    return "52";
                case 6:
                    return "61";
                case 7:
                    return "111";
                case 8:
                    return "51";
                default:
                    return index;
            }
        }


        public static string GetQuotoTempalteType(int index)
        {
            // Any index outside 0 to 8 returns an empty string, and 3 and 6 both map to "61".
            switch (index)
            {
                case 0:
                    return "11";
                case 1:
                    return "91";
                case 2:
                    return "71";
                case 3:
                    return "61";
                case 4:
                    return "81";
                case 5:
                    return "52";
                case 6:
                    return "61";
                case 7:
                    return "111";
                case 8:
                    return "51";
                default:
                    return "";
            }
        }

        public static string GetQuotoTempalteType(string oldType)
        {
            // Translates a named type to its numeric code, matching case-sensitively. "51" and any
            // unknown value, including a code that is already numeric such as "11", are returned
            // unchanged, so applying the method twice gives the same result as once. BStock and
            // HKStock both map to "61".
            switch (oldType)
            {
                case "AStock":
                    return "11";
                case "BStock":
                    return "61";
                case "HKStock":
                    return "61";
                case "Bond":
                    return "91";
                case "Index":
                    return "81";
                case "CloseFund":
                    return "111";
                case "OpenFund":
                    return "71";
                case "Futures":
                    return "52";
                case "51":
                    return "51";
                default:
                    return oldType ;
            }
        }


        //用于实现记录文件编码格式的检测
        public static System.Text.Encoding GetType(System.IO.FileStream fs)
        {
            // Encoding.Default is returned when none of the tests below matches.
            System.Text.Encoding r = System.Text.Encoding.Default;
            System.IO.BinaryReader Reader = new System.IO.BinaryReader(fs, System.Text.Encoding.Default);
              int length=0;
              // Parsing fs.Length through its string form fails for files longer than int.MaxValue
              // bytes; length then stays 0 and nothing is read. Reading starts at the stream's
              // current position.
              int.TryParse(fs.Length.ToString(), out length);
              byte[] ss = Reader.ReadBytes(Convert.ToInt32(length));
            // IsUTF8Bytes runs first, so plain ASCII, any well-formed UTF-8 and an empty read all
            // report UTF8. The byte-order checks are reached only for data that is not valid
            // UTF-8, and they index the first three bytes. A read that ends inside a multi-byte
            // sequence makes IsUTF8Bytes throw, and that exception leaves this method.
            if (IsUTF8Bytes(ss) || (ss[0] == 0xEF && ss[1] == 0xBB && ss[2] == 0xBF))
            {
                r = System.Text.Encoding.UTF8;
            }
            else if (ss[0] == 0xFE && ss[1] == 0xFF && ss[2] == 0x00)
            {
                r = System.Text.Encoding.BigEndianUnicode;
            }
            else if (ss[0] == 0xFF && ss[1] == 0xFE && ss[2] == 0x41)
            {
                r = System.Text.Encoding.Unicode;
            }
            // Closing the BinaryReader also closes fs, so the stream cannot be read again after
            // this method returns.
            Reader.Close();
            return r;
        }
        /// <summary>
        /// Checks only the bit patterns of UTF-8, not the decoded values. charByteCounter holds the
        /// byte count of the current character including its lead byte, and it drops back to 1 once
        /// all continuation bytes have been seen.
        /// </summary>
        private static bool IsUTF8Bytes(byte[] data)
        {
            int charByteCounter = 1;//计算当前正分析的字符应还有的字节数
            byte curByte;//当前分析的字节.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    // Bytes below 0x80 are ASCII and leave the counter at 1.
                    if (curByte >= 0x80)
                    {
                        //判断当前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X 
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // Data that ends inside a multi-byte character throws instead of returning false.
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式");
            }
            return true;
        }

        //获取文件编码格式
        public static System.Text.Encoding GetFileEncodeType(string filename)
        {
            // Opens the file read-only and lets GetType read it from the start. The using block
            // disposes the stream even when GetType throws.
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                return GetType(fs);
            }
        }
    }
}
