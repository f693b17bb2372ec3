/*
 * Turns fund quote data from the database into FundInfoData objects, then into tables of rows
 * grouped for output. FormateFundInfo merges the per-field DataTables of a DataSet into one table
 * keyed by security code. It then fills one FundInfoData per row by matching column names to
 * property names through reflection; the alias properties let several column names land in one
 * backing field. ConvertFundDataByOutputType collects the distinct sorted dates and lays the
 * objects out by OutputType: one sheet per fund, one ordered sheet, or a grid with dates across or
 * down. ConvertStockDataByOutputType groups rows straight from the DataSet through Utility
 * helpers, and every layout starts its sheets with the rows from GetTitles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using LanraVel;
using BraraTo.Common;

namespace BraraTo.Data
{
    /// <summary>
    /// 基金行情数据
    /// </summary>
    [Serializable]
    public class FundInfoData : SecurityInfo
    {
        /// <summary>
        ///     开盘价(元)
        /// </summary>
        private const string ColChk11OpenNm = "开盘价(元)";

        /// <summary>
        ///     收盘价(元)
        /// </summary>
        private const string ColChk12SpjNm = "收盘价(元)";

        /// <summary>
        ///     最高价(元)
        /// </summary>
        private const string ColChk13HighNm = "最高价(元)";

        /// <summary>
        ///     最低价(元)
        /// </summary>
        private const string ColChk14LowNm = "最低价(元)";

        /// <summary>
        ///     涨跌(元)
        /// </summary>
        private const string ColChk15ZdNm = "涨跌(元)";

        /// <summary>
        ///     涨跌幅(%)
        /// </summary>
        private const string ColChk16ZdfNm = "涨跌幅(%)";

        /// <summary>
        ///     前收盘价(元)
        /// </summary>
        private const string ColChk17QSpjNm = "前收盘价(元)";

        /// <summary>
        ///     均价(元)
        /// </summary>
        private const string ColChk18kJJNm = "均价(元)";

        /// <summary>
        ///     成交量
        /// </summary>
        private const string ColChk19TVolNm = "成交量";

        /// <summary>
        ///     成交金额(元)
        /// </summary>
        private const string ColChk20ValCnyNm = "成交金额(元)";

        /// <summary>
        ///     换手率(%)
        /// </summary>
        private const string ColChk21TurnRateNm = "换手率(%)";

        /// <summary>
        ///     单位净值(元)
        /// </summary>
        private const string ColChk26AGCirMarketValueNm = "单位净值(元)";

        /// <summary>
        ///     累计净值(元)
        /// </summary>
        private const string ColChk27BGCirMarketValueNm = "累计净值(元)";

        /// <summary>
        ///     复权净值(元)
        /// </summary>
        private const string ColChk28TotalShareNm = "复权净值(元)";

        /// <summary>
        ///     开盘
        /// </summary>
        private string _open = "";

        /// <summary>
        ///     收盘
        /// </summary>
        private string _spj = "";

        /// <summary>
        ///     最高
        /// </summary>
        private string _high = "";

        /// <summary>
        ///     最低
        /// </summary>
        private string _low = "";

        /// <summary>
        ///     涨跌
        /// </summary>
        private string _zd = "";

        /// <summary>
        ///     涨跌幅
        /// </summary>
        private string _zdf = "";

        /// <summary>
        ///     前收盘
        /// </summary>
        private string _lclose = "";

        /// <summary>
        ///     均价
        /// </summary>
        private string _tap = "";

        /// <summary>
        ///     成交量
        /// </summary>
        private string _tvol = "";

        /// <summary>
        ///     成交额
        /// </summary>
        private string _tvalcny = "";

        /// <summary>
        ///     换手率
        /// </summary>
        private string _turnrate = "";

        /// <summary>
        ///     单位净值
        /// </summary>
        private string _nvper = "";

        /// <summary>
        ///     累计净值
        /// </summary>
        private string _anvper = "";

        /// <summary>
        ///     复权净值
        /// </summary>
        private string _aanvper = "";

        /// <summary>
        ///     基金代码
        /// </summary>
        private string _fundCode = "";

        /// <summary>
        ///     基金名称
        /// </summary>
        private string _fundNm = "";

        /// <summary>
        ///     日期
        /// </summary>
        private DateTime _date = DateTime.MinValue;

        /// <summary>
        ///     日期
        /// </summary>
        private string _strDate = "";

        /// <summary>
        ///     实例化行情表
        /// </summary>
        public FundInfoData()
        {
            // A new instance is tagged as fund data; Clear sets the same value again, so a reused
            // instance stays a fund.
            MarketType = MarketType.Fund;
        }

        /// <summary>
        ///     基金代码
        /// </summary>
        public string STR_FUNDCODE
        {
            // The fund code is the key every output layout groups by: each conversion compares it
            // with Equals, an ordinal case-sensitive match, against the codes in
            // LstTotalSecurityCds, so a code that differs in case or padding is left out of every
            // sheet.
            get { return _fundCode; }
            set { _fundCode = value; }
        }

        /// <summary>
        ///     基金名称
        /// </summary>
        public string FundNm
        {
            // Filled in FormateFundInfo from LstSearchSecurityNms at the index where
            // LstSearchSecurityCds holds the same code; it stays empty when the code is not in
            // that list.
            get { return _fundNm; }
            set { _fundNm = value; }
        }

        /// <summary>
        ///     日期
        /// </summary>
        public DateTime Date
        {
            // Stays DateTime.MinValue when the source table has neither a TRADEDAY nor a
            // CHANGEDATE column; such items then share one date, which sorts first in
            // GetListDateTime.
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        ///     日期
        /// </summary>
        public string Str_Date
        {
            // Holds the date already formatted with the request's DateFormat; the output
            // conversions format Date again rather than reading this value.
            get { return _strDate; }
            set { _strDate = value; }
        }

        /// <summary>
        ///     开盘
        /// </summary>
        public string OPEN
        {
            // OPEN and Chk11Open share _open, and the same pattern repeats for each quote field
            // below: several public names read and write one backing field. FormateFundInfo can
            // then fill a field from whichever column name the source table uses, and the output
            // conversions can read it by whichever name dicFieldNms holds.
            get { return _open; }
            set { _open = value; }
        }

        /// <summary>
        ///     开盘
        /// </summary>
        public string Chk11Open
        {
            get { return _open; }
            set { _open = value; }
        }

        /// <summary>
        ///     收盘
        /// </summary>
        public string NEW
        {
            // NEW, CLOSE and Chk12Spj are three names for the one value in _spj; setting any of
            // them changes what the other two return.
            get { return _spj; }
            set { _spj = value; }
        }

        /// <summary>
        ///     收盘
        /// </summary>
        public string CLOSE
        {
            get { return _spj; }
            set { _spj = value; }
        }

        /// <summary>
        ///     收盘
        /// </summary>
        public string Chk12Spj
        {
            get { return _spj; }
            set { _spj = value; }
        }

        /// <summary>
        ///     最高
        /// </summary>
        public string HIGH
        {
            get { return _high; }
            set { _high = value; }
        }

        /// <summary>
        ///     最高
        /// </summary>
        public string Chk13High
        {
            get { return _high; }
            set { _high = value; }
        }

        /// <summary>
        ///     最低
        /// </summary>
        public string LOW
        {
            get { return _low; }
            set { _low = value; }
        }

        /// <summary>
        ///     最低
        /// </summary>
        public string Chk14Low
        {
            get { return _low; }
            set { _low = value; }
        }

        /// <summary>
        ///     涨跌
        /// </summary>
        public string PCHG1
        {
            // PCHG1, CHGW and Chk15Zd all map to _zd, while CHG and Chk16Zdf below map to the
            // separate _zdf field.
            get { return _zd; }
            set { _zd = value; }
        }

        /// <summary>
        ///     涨跌
        /// </summary>
        public string CHGW
        {
            get { return _zd; }
            set { _zd = value; }
        }

        /// <summary>
        ///     涨跌
        /// </summary>
        public string Chk15Zd
        {
            get { return _zd; }
            set { _zd = value; }
        }

        /// <summary>
        ///     涨跌幅
        /// </summary>
        public string CHG
        {
            get { return _zdf; }
            set { _zdf = value; }
        }

        /// <summary>
        ///     涨跌幅
        /// </summary>
        public string Chk16Zdf
        {
            get { return _zdf; }
            set { _zdf = value; }
        }

        /// <summary>
        ///     前收盘
        /// </summary>
        public string LCLOSE
        {
            get { return _lclose; }
            set { _lclose = value; }
        }

        /// <summary>
        ///     前收盘
        /// </summary>
        public string Chk17QSpj
        {
            get { return _lclose; }
            set { _lclose = value; }
        }

        /// <summary>
        ///     均价
        /// </summary>
        public string TAP
        {
            get { return _tap; }
            set { _tap = value; }
        }

        /// <summary>
        ///     均价
        /// </summary>
        public string AVERAGE
        {
            get { return _tap; }
            set { _tap = value; }
        }

        /// <summary>
        ///     均价
        /// </summary>
        public string Chk18kJJ
        {
            get { return _tap; }
            set { _tap = value; }
        }

        /// <summary>
        ///     成交量
        /// </summary>
        public string TVOL
        {
            // TVOL, DEC_TVOLGU and Chk19TVol share _tvol. If a table carries two of these columns,
            // FormateFundInfo sets properties column by column, so the later column in column
            // order wins.
            get { return _tvol; }
            set { _tvol = value; }
        }

        /// <summary>
        ///     成交量
        /// </summary>
        public string DEC_TVOLGU
        {
            get { return _tvol; }
            set { _tvol = value; }
        }

        /// <summary>
        ///     成交量
        /// </summary>
        public string Chk19TVol
        {
            get { return _tvol; }
            set { _tvol = value; }
        }

        /// <summary>
        ///     成交额
        /// </summary>
        public string TVALCNY
        {
            get { return _tvalcny; }
            set { _tvalcny = value; }
        }

        /// <summary>
        ///     成交额(元)
        /// </summary>
        public string DEC_TVALCNY
        {
            get { return _tvalcny; }
            set { _tvalcny = value; }
        }

        /// <summary>
        ///     成交额(元)
        /// </summary>
        public string Chk20ValCny
        {
            get { return _tvalcny; }
            set { _tvalcny = value; }
        }

        /// <summary>
        ///     换手率
        /// </summary>
        public string TURNRATE
        {
            get { return _turnrate; }
            set { _turnrate = value; }
        }

        /// <summary>
        ///     换手率
        /// </summary>
        public string Chk21TurnRate
        {
            get { return _turnrate; }
            set { _turnrate = value; }
        }

        /// <summary>
        ///     单位净值(元)
        /// </summary>
        public string UNIT
        {
            // UNIT, PERNAV and Chk26AGCirMarketValue all read and write _nvper.
            get { return _nvper; }
            set { _nvper = value; }
        }

        /// <summary>
        ///     单位净值(元)
        /// </summary>
        public string PERNAV
        {
            get { return _nvper; }
            set { _nvper = value; }
        }

        /// <summary>
        ///     单位净值(元)
        /// </summary>
        public string Chk26AGCirMarketValue
        {
            get { return _nvper; }
            set { _nvper = value; }
        }

        /// <summary>
        ///     累计净值(元)
        /// </summary>
        public string ACCUMULATED
        {
            get { return _anvper; }
            set { _anvper = value; }
        }

        /// <summary>
        ///     累计净值(元)
        /// </summary>
        public string ACCUNAV
        {
            get { return _anvper; }
            set { _anvper = value; }
        }

        /// <summary>
        ///     累计净值(元)
        /// </summary>
        public string Chk27BGCirMarketValue
        {
            get { return _anvper; }
            set { _anvper = value; }
        }

        /// <summary>
        ///     复权净值(元)
        /// </summary>
        public string ADJUSTED
        {
            // ADJUSTED, AANVPER and Chk28TotalShare all read and write _aanvper.
            get { return _aanvper; }
            set { _aanvper = value; }
        }

        /// <summary>
        ///     复权净值(元)
        /// </summary>
        public string AANVPER
        {
            get { return _aanvper; }
            set { _aanvper = value; }
        }

        /// <summary>
        ///     复权净值(元)
        /// </summary>
        public string Chk28TotalShare
        {
            get { return _aanvper; }
            set { _aanvper = value; }
        }

        /// <summary>
        ///     清空数据
        /// </summary>
        public override void Clear()
        {
            // Only the quote and net-value fields are reset to empty. Code, name, Date and
            // Str_Date are kept, so a cleared instance still carries its fund and day, and the
            // emptied fields print as the null placeholder in every output layout.
            MarketType = MarketType.Fund;
            _open = "";
            _spj = "";
            _high = "";
            _low = "";
            _zd = "";
            _zdf = "";
            _lclose = "";
            _tap = "";
            _tvol = "";
            _tvalcny = "";
            _turnrate = "";
            _nvper = "";
            _anvper = "";
            _aanvper = "";
        }

        /// <summary>
        ///     根据输出类型转换基金数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">数据</param>
        /// <param name="dsFundInfo">基金数据</param>
        /// <param name="dicFieldIds">字段ID</param>
        /// <param name="dicFieldNms">字段名称</param>
        /// <returns>基金数据</returns>
        public static SortedDictionary<string, List<object[]>> ConvertStockDataByOutputType(SequenceSearchConditionData sequenceSearchConditionData,
            DataSet dsFundInfo, SortedDictionary<string, string> dicFieldIds, SortedDictionary<string, string> dicFieldNms)
        {
            // dict is passed by ref to Utility.GetDictionaryFromDataSet, which fills it; only the
            // ItemTime branch reads it afterwards.
            string code = "";
            IDictionary<object, string> dict = new Dictionary<object, string>();

            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Each entry maps a key to one row array; the StockOneByOne branch reads element 0 of
            // that array as the security code.
            IDictionary<string, object[]> dataDictionary = Utility.GetDictionaryFromDataSet(sequenceSearchConditionData,
                dsFundInfo,
                dicFieldIds, dicFieldNms, ref dict);
            sw.Stop();
            var dicSecurityData = new SortedDictionary<string, List<object[]>>();
            object[] objList = null;
            List<DateTime> lstDateTime = null;
            List<string[]> lstTitle = null;
            List<object[]> lstSecurityInfo = null;
            try
            {
                // The date list and the title rows are built once and shared by every branch, so
                // each sheet starts with the same title rows.
                lstDateTime = Utility.GetListDateTime(dataDictionary);
                lstTitle = GetTitles(sequenceSearchConditionData, lstDateTime);
                switch (sequenceSearchConditionData.OutputType)
                {
                    // StockOneByOne gives one sheet per code. The first row seen for a code
                    // creates its list seeded with the title rows, then each row array is appended
                    // in the order the dictionary enumerates its keys. Example: rows A/d1, B/d1,
                    // A/d2 give sheet A as titles, A/d1, A/d2 and sheet B as titles, B/d1.
                    case OutputType.StockOneByOne:
                        foreach (var item in dataDictionary.Keys)
                        {
                            objList = dataDictionary[item];
                            code = Convert.ToString(objList[0]);
                            if (!dicSecurityData.ContainsKey(code))
                            {
                                lstSecurityInfo = new List<object[]>();
                                lstSecurityInfo.AddRange(lstTitle.ToArray());
                                dicSecurityData[code] = lstSecurityInfo;
                            }
                            lstSecurityInfo = dicSecurityData[code];
                            lstSecurityInfo.Add(objList);
                            dicSecurityData[code] = lstSecurityInfo;
                        }
                        break;
                    // Order puts every row into one sheet named Sheet1 after the titles, in
                    // enumeration order, with no sorting.
                    case OutputType.Order:
                        lstSecurityInfo = new List<object[]>();
                        lstSecurityInfo.AddRange(lstTitle.ToArray());
                        foreach (var item in dataDictionary.Keys)
                        {
                            objList = dataDictionary[item];
                            lstSecurityInfo.Add(objList);
                        }
                        if (!dicSecurityData.ContainsKey("Sheet1"))
                            dicSecurityData.Add("Sheet1", lstSecurityInfo);
                        break;
                    // ItemTime hands the reshaping to Utility and needs the dict filled by
                    // GetDictionaryFromDataSet.
                    case OutputType.ItemTime:
                        lstSecurityInfo = new List<object[]>();
                        lstSecurityInfo.AddRange(lstTitle.ToArray());
                        lstSecurityInfo.AddRange(Utility.ConvertStockDataToOutputStringItemTime(sequenceSearchConditionData,
                            dataDictionary,
                            dicFieldNms,
                            dict,
                            lstDateTime));
                        if (!dicSecurityData.ContainsKey("Sheet1"))
                            dicSecurityData.Add("Sheet1", lstSecurityInfo);
                        break;
                    // TimeItem also hands the reshaping to Utility, but it passes the full code
                    // list instead of dict.
                    case OutputType.TimeItem:
                        lstSecurityInfo = new List<object[]>();
                        lstSecurityInfo.AddRange(lstTitle.ToArray());
                        lstSecurityInfo.AddRange(Utility.ConvertStockDataToOutputStringTimeItem(sequenceSearchConditionData,
                            dataDictionary,
                            dicFieldNms,
                            sequenceSearchConditionData.LstTotalSecurityCds,
                            lstDateTime));
                        if (!dicSecurityData.ContainsKey("Sheet1"))
                            dicSecurityData.Add("Sheet1", lstSecurityInfo);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the layout step is logged with its message and stack trace, and
                // the caller gets null rather than an empty dictionary.
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return null;
            }
            finally
            {
                // The finally block runs on both the normal and the null return. Clearing
                // dataDictionary only drops its entries; the row arrays already added to
                // dicSecurityData stay referenced and unchanged.
                objList = null;
                lstDateTime = null;
                lstTitle = null;
                lstSecurityInfo = null;
                if (dataDictionary != null)
                {
                    dataDictionary.Clear();
                }
                dataDictionary = null;
            }
            return dicSecurityData;
        }

        /// <summary>
        ///     根据客户端指定的字段格式化基金行情数据,并跳变填充数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">基金行情请求数据</param>
        /// <param name="dsFundInfo">基金行情数据集</param>
        /// <param name="lstFields">字段列表</param>
        /// <returns>基金行情数据列表</returns>
        public static List<FundInfoData> FormateFundInfo(SequenceSearchConditionData sequenceSearchConditionData,
            DataSet dsFundInfo, List<string> lstFields)
        {
            // A null or table-less DataSet, or one where no name in lstFields matches a table,
            // ends with an empty list rather than null.
            if (dsFundInfo != null && dsFundInfo.Tables.Count > 0)
            {
                DataTable dtTable = null;
                DataRow drSrc = null;
                DataRow drDest = null;
                var lstName = new List<string>();
                DataTable dmTable = null;
                // Tables are merged in lstFields order. The first table found is copied whole and
                // becomes the base, so its rows alone decide which rows appear in the result.
                for (int intCount = 0; intCount < lstFields.Count; intCount++)
                {
                    if (dsFundInfo.Tables.Contains(lstFields[intCount]))
                    {
                        dmTable = dsFundInfo.Tables[lstFields[intCount]];
                        if (dtTable == null)
                        {
                            // Copy duplicates schema and rows, so the columns added below never
                            // change dsFundInfo's own tables.
                            dtTable = dmTable.Copy();
                        }
                        else
                        {
                            foreach (DataColumn dcTmp in dmTable.Columns)
                            {
                                // Key columns are not copied again, because the base copy already
                                // carries them and they serve as match keys.
                                if (dcTmp.ColumnName == DataConst.SECUCODE ||
                                    dcTmp.ColumnName == DataConst.TRADEDAY ||
                                    dcTmp.ColumnName == DataConst.CHANGEDATE)
                                {
                                    continue;
                                }

                                // A name added from an earlier table or already in the base copy
                                // is skipped, because Columns.Add rejects a name the table
                                // already has.
                                if (lstName.Contains(dcTmp.ColumnName) || dtTable.Columns.Contains(dcTmp.ColumnName))
                                    continue;

                                // The new column starts as DBNull in every base row. Only base
                                // rows that find a matching source row get a value, so gaps stay
                                // DBNull.
                                dtTable.Columns.Add(new DataColumn(dcTmp.ColumnName, dcTmp.DataType));
                                lstName.Add(dcTmp.ColumnName);

                                // For each source row, the base rows are scanned in order for the
                                // first one with the same SECUCODE and the same text at column
                                // ordinal 1; a source row with no match is dropped. The cost is
                                // columns × source rows × base rows: 3 columns with 500 rows on
                                // each side is 750,000 comparisons.
                                for (int intStkRowsCount = 0; intStkRowsCount < dmTable.Rows.Count; intStkRowsCount++)
                                {
                                    drSrc = dmTable.Rows[intStkRowsCount];

                                    for (int intTotalRowsCount = 0;
                                         intTotalRowsCount < dtTable.Rows.Count;
                                         intTotalRowsCount++)
                                    {
                                        drDest = dtTable.Rows[intTotalRowsCount];

                                        // Both sides are compared through ToString, so the value
                                        // at ordinal 1 must print identically in both tables for
                                        // the rows to pair up.
                                        if (drSrc[DataConst.SECUCODE].ToString() == drDest[DataConst.SECUCODE].ToString() &&
                                            drSrc[1].ToString() == drDest[1].ToString())
                                        {
                                            drDest[dcTmp.ColumnName] = drSrc[dcTmp.ColumnName];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (dtTable != null && dtTable.Rows.Count > 0)
                {
                    // This is not recursion: dtTable is a DataTable, so the call goes to the
                    // DataTable overload, which builds the FundInfoData objects from the merged
                    // table.
                    return FormateFundInfo(sequenceSearchConditionData, dtTable, lstFields);
                }
            }
            return new List<FundInfoData>();
        }

        /// <summary>
        ///     根据客户端指定的字段格式化行情数据,并跳变填充数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">基金行情请求数据</param>
        /// <param name="dtFundInfo">请求数据集</param>
        /// <param name="lstFields">字段集合,仅限于行情字段</param>
        /// <returns>基金数据集</returns>
        public static List<FundInfoData> FormateFundInfo(SequenceSearchConditionData sequenceSearchConditionData,
            DataTable dtFundInfo, List<string> lstFields)
        {
            var lstFundInfoData = new List<FundInfoData>();

            // Empty input gives an empty list; null is returned only when an exception is caught
            // below.
            if (dtFundInfo == null || dtFundInfo.Rows.Count == 0)
            {
                return lstFundInfoData;
            }

            try
            {
                FundInfoData fundInfoData = null;
                //反射设值
                PropertyInfo info = null;
                string propertyValue = "";
                foreach (DataRow drFundInfo in dtFundInfo.Rows)
                {
                    fundInfoData = new FundInfoData();

                    // DBNull.ToString yields an empty string, so a row with a null code gets an
                    // empty fund code and matches no requested code later.
                    fundInfoData.STR_FUNDCODE = drFundInfo[DataConst.SECUCODE].ToString();

                    // LstSearchSecurityCds and LstSearchSecurityNms are read as parallel lists:
                    // the name is taken at the index of the first equal code.
                    for (int loopNum = 0; loopNum < sequenceSearchConditionData.LstSearchSecurityCds.Count; loopNum++)
                    {
                        if (fundInfoData.STR_FUNDCODE.Equals(sequenceSearchConditionData.LstSearchSecurityCds[loopNum]))
                        {
                            fundInfoData.FundNm = sequenceSearchConditionData.LstSearchSecurityNms[loopNum];
                            break;
                        }
                    }

                    // TRADEDAY is preferred over CHANGEDATE when both columns exist. With neither,
                    // Date stays MinValue and Str_Date holds the formatted MinValue.
                    if (dtFundInfo.Columns.Contains(DataConst.TRADEDAY))
                        fundInfoData.Date = DBDataConverter.ConvertToDateTime(drFundInfo[DataConst.TRADEDAY]);
                    else if (dtFundInfo.Columns.Contains(DataConst.CHANGEDATE))
                        fundInfoData.Date = DBDataConverter.ConvertToDateTime(drFundInfo[DataConst.CHANGEDATE]);
                    fundInfoData.Str_Date = Utility.FormatDateValue(fundInfoData.Date,
                        sequenceSearchConditionData.DateFormat);

                    // Each other column is written to the public property whose name equals the
                    // column name exactly; GetProperty with a plain name is case-sensitive, and a
                    // column with no such property is ignored. Each value goes through
                    // Utility.FormatDoubleValue with the request's NullFormat before SetValue
                    // stores it.
                    foreach (DataColumn column in dtFundInfo.Columns)
                    {
                        propertyValue = column.ColumnName;
                        if (propertyValue == DataConst.SECUCODE ||
                            propertyValue == DataConst.TRADEDAY ||
                            propertyValue == DataConst.CHANGEDATE)
                        {
                            continue;
                        }
                        info = fundInfoData.GetType().GetProperty(propertyValue);
                        if (info != null)
                            info.SetValue(fundInfoData, Utility.FormatDoubleValue(drFundInfo[propertyValue],
                                sequenceSearchConditionData.NullFormat),
                                          null);
                    }

                    lstFundInfoData.Add(fundInfoData);
                }

                return lstFundInfoData;
            }
            catch (Exception ex)
            {
                // Any exception, such as a SetValue type mismatch, aborts the whole table: the
                // partial list is discarded and null is returned after logging.
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return null;
            }
        }

        /// <summary>
        ///     设置标题
        /// </summary>
        /// <param name="sequenceSearchConditionData">基金行情数据请求</param>
        /// <param name="lstDateTime">日期列表</param>
        /// <returns>标题列表</returns>
        private static List<string[]> GetTitles(SequenceSearchConditionData sequenceSearchConditionData, List<DateTime> lstDateTime)
        {
            // A fresh FundInfoData is passed as the instance argument to the three-argument
            // GetTitles overload.
            return GetTitles(sequenceSearchConditionData, new FundInfoData(), lstDateTime);
        }

        /// <summary>
        ///     根据输出类型转换基金数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">数据</param>
        /// <param name="lstFundInfoData">基金数据</param>
        /// <param name="dicFieldNms">字段名称</param>
        /// <returns>基金数据</returns>
        public static Dictionary<string, string[][]> ConvertFundDataByOutputType(SequenceSearchConditionData sequenceSearchConditionData,
                                                                                List<FundInfoData> lstFundInfoData,
                                                                                SortedDictionary<string, string> dicFieldNms)
        {
            // Unlike ConvertStockDataByOutputType, this works on FundInfoData objects and returns
            // string arrays. A duplicate code or sheet name keeps only its first sheet.
            var dicSecurityData = new Dictionary<string, string[][]>();

            var lstFormat = new List<string[]>();

            var lstTempFundInfoData = new List<FundInfoData>();

            // lstDateTime holds each distinct Date once, in ascending order, and serves as the
            // time axis for the ItemTime and TimeItem layouts.
            var lstDateTime = GetListDateTime(lstFundInfoData);

            var lstTitle = GetTitles(sequenceSearchConditionData, lstDateTime);

            switch (sequenceSearchConditionData.OutputType)
            {
                case OutputType.StockOneByOne:
                    // StockOneByOne walks LstTotalSecurityCds in order, collects each code's
                    // items, sorts them with SortFundInfoData and writes them after the titles as
                    // that code's sheet. Items whose code is not listed produce no sheet, and a
                    // listed code with no data still gets a sheet holding only titles.
                    for (int intSecurityCount = 0;
                        intSecurityCount < sequenceSearchConditionData.LstTotalSecurityCds.Count;
                        intSecurityCount++)
                    {
                        lstFormat = new List<string[]>();
                        var strFundCd = sequenceSearchConditionData.LstTotalSecurityCds[intSecurityCount];
                        lstTempFundInfoData = new List<FundInfoData>();
                        foreach (var fiItem in lstFundInfoData)
                        {
                            if (fiItem.STR_FUNDCODE.Equals(strFundCd))
                            {
                                // Equals already held, so an equal string is stored; the items are
                                // the caller's objects, not copies.
                                fiItem.STR_FUNDCODE = strFundCd;
                                lstTempFundInfoData.Add(fiItem);
                            }
                        }

                        lstTempFundInfoData.Sort(new SortFundInfoData());

                        lstFormat.AddRange(lstTitle.ToArray());
                        lstFormat.AddRange(ConvertFundDataToOutputStringStockOneByOne(sequenceSearchConditionData,
                                                                                      lstTempFundInfoData, dicFieldNms));
                        if (!dicSecurityData.ContainsKey(strFundCd))
                            dicSecurityData.Add(strFundCd, lstFormat.ToArray());
                    }
                    break;
                case OutputType.Order:
                    // Order gathers the matches for every listed code into one list and sorts it
                    // once, so SortFundInfoData alone decides how rows of different funds
                    // interleave in Sheet1. A code listed twice in LstTotalSecurityCds adds its
                    // rows twice.
                    var lstTempAllStockData = new List<FundInfoData>();
                    for (int intSecurityCount = 0;
                        intSecurityCount < sequenceSearchConditionData.LstTotalSecurityCds.Count;
                        intSecurityCount++)
                    {
                        var strFundCd = sequenceSearchConditionData.LstTotalSecurityCds[intSecurityCount];
                        lstTempFundInfoData = new List<FundInfoData>();
                        foreach (var fiItem in lstFundInfoData)
                        {
                            if (fiItem.STR_FUNDCODE.Equals(strFundCd))
                            {
                                fiItem.STR_FUNDCODE = strFundCd;
                                lstTempFundInfoData.Add(fiItem);
                            }
                        }
                        lstTempAllStockData.AddRange(lstTempFundInfoData.ToArray());
                    }
                    lstTempAllStockData.Sort(new SortFundInfoData());
                    lstFormat.AddRange(lstTitle.ToArray());
                    lstFormat.AddRange(ConvertFundDataToOutputStringStockOneByOne(sequenceSearchConditionData,
                                                                                  lstTempAllStockData, dicFieldNms));
                    if (!dicSecurityData.ContainsKey("Sheet1"))
                        dicSecurityData.Add("Sheet1", lstFormat.ToArray());
                    break;
                // ItemTime gives one row per fund with dates across.
                case OutputType.ItemTime:
                    lstFormat.AddRange(lstTitle.ToArray());
                    lstFormat.AddRange(ConvertFundDataToOutputStringItemTime(sequenceSearchConditionData,
                                                                             lstFundInfoData, dicFieldNms,
                                                                             lstDateTime));
                    if (!dicSecurityData.ContainsKey("Sheet1"))
                        dicSecurityData.Add("Sheet1", lstFormat.ToArray());
                    break;
                // TimeItem gives one row per date, with funds and fields across.
                case OutputType.TimeItem:
                    lstFormat.AddRange(lstTitle.ToArray());
                    lstFormat.AddRange(ConvertFindDataToOutputStringTimeItem(sequenceSearchConditionData, lstFundInfoData,
                                                                             dicFieldNms, lstDateTime));

                    if (!dicSecurityData.ContainsKey("Sheet1"))
                        dicSecurityData.Add("Sheet1", lstFormat.ToArray());
                    break;
            }

            return dicSecurityData;
        }

        /// <summary>
        ///     按个股输出方式转换基金数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">数据</param>
        /// <param name="lstFundInfoData">基金数据</param>
        /// <param name="dicFieldNms">字段名称</param>
        /// <returns>基金数据</returns>
        private static List<string[]> ConvertFundDataToOutputStringStockOneByOne(SequenceSearchConditionData sequenceSearchConditionData,
                                                                                 List<FundInfoData> lstFundInfoData,
                                                                                 SortedDictionary<string, string> dicFieldNms)
        {
            var lstFormat = new List<string[]>();

            var lstTempFormat = new List<string>();

            //反射修改值
            PropertyInfo info = null;
            string propertyValue = "";

            DateTime tempDt = sequenceSearchConditionData.DtStart;

            // Each item becomes one row: code, name, the date formatted with DateFormat, then one
            // cell per field in dicFieldNms.
            foreach (var fdiItem in lstFundInfoData)
            {
                // lstTempFormat is reused across items. ToArray at the end copies its current
                // contents, so clearing it for the next item leaves rows already added unchanged.
                lstTempFormat.Clear();
                lstTempFormat.Add(fdiItem.STR_FUNDCODE);
                lstTempFormat.Add(fdiItem.FundNm);
                lstTempFormat.Add(Utility.FormatDateValue(fdiItem.Date, sequenceSearchConditionData.DateFormat));

                // SortedDictionary enumerates Values in key order, so cells follow the sorted keys
                // of dicFieldNms; the titles have to follow the same order.
                foreach (var itemTitle in dicFieldNms.Values)
                {
                    // These two names are skipped because the code and date already sit in the
                    // leading cells.
                    if (itemTitle == "STR_FUNDCODE" ||
                        itemTitle == "DAT_CHANGEDATE")
                    {
                        continue;
                    }
                    // A field name with no matching public property adds no cell, which makes that
                    // row shorter.
                    info = fdiItem.GetType().GetProperty(itemTitle);
                    if (info != null)
                    {
                        propertyValue = info.GetValue(fdiItem, null).ToString();
                        // Empty values, the default of every quote field and what Clear leaves,
                        // are replaced with the request's NullFormat placeholder through
                        // FormatPercentNullValue.
                        if ("" == propertyValue)
                            propertyValue = Utility.FormatPercentNullValue(propertyValue,
                                                                        sequenceSearchConditionData.NullFormat);
                        lstTempFormat.Add(propertyValue);
                    }
                }

                lstFormat.Add(lstTempFormat.ToArray());
            }

            return lstFormat;
        }

        /// <summary>
        ///     按时间横排输出方式转换基金数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">数据</param>
        /// <param name="lstFundInfoData">基金数据</param>
        /// <param name="dicFieldNms">字段名称</param>
        /// <param name="lstDateTime">时间列表</param>
        /// <returns>基金数据</returns>
        private static List<string[]> ConvertFundDataToOutputStringItemTime(SequenceSearchConditionData sequenceSearchConditionData,
                                                                           List<FundInfoData> lstFundInfoData,
                                                                           SortedDictionary<string, string> dicFieldNms,
                                                                           List<DateTime> lstDateTime)
        {
            var lstFormat = new List<string[]>();

            var lstTempFormat = new List<string>();

            var lstTempFundData = new List<FundInfoData>();

            //反射修改值
            PropertyInfo info = null;
            string propertyValue = "";
            // tempTime is a date cursor that Utility.MoveToNextDateTime moves over lstDateTime. It
            // is reset for every field, so each field's run of cells starts from the same point.
            DateTime tempTime = Utility.MoveToNextDateTime(lstDateTime, DateTime.MinValue);

            for (int intSecurityCount = 0;
                 intSecurityCount < sequenceSearchConditionData.LstTotalSecurityCds.Count;
                 intSecurityCount++)
            {
                // Row layout: code, name, then for each field in key order one cell per date on
                // the cursor's path.
                lstTempFormat.Clear();
                var strFundCd = sequenceSearchConditionData.LstTotalSecurityCds[intSecurityCount];
                lstTempFundData = new List<FundInfoData>();
                foreach (var fiItem in lstFundInfoData)
                {
                    if (fiItem.STR_FUNDCODE.Equals(strFundCd))
                    {
                        fiItem.STR_FUNDCODE = strFundCd;
                        lstTempFundData.Add(fiItem);
                    }
                }
                // LstTotalSecurityNms is indexed in step with LstTotalSecurityCds, so the two
                // lists must match in length and order.
                lstTempFormat.Add(sequenceSearchConditionData.LstTotalSecurityCds[intSecurityCount]);
                lstTempFormat.Add(sequenceSearchConditionData.LstTotalSecurityNms[intSecurityCount]);

                // With no dates at all, the row holds only the code and the name.
                if (lstDateTime.Count == 0)
                {
                    lstFormat.Add(lstTempFormat.ToArray());
                    continue;
                }

                // The merge below writes a value only when an item's Date equals the cursor, and
                // the cursor never moves back. An item whose date is already behind the cursor
                // writes nothing, so the sort has to leave items in rising date order.
                lstTempFundData.Sort(new SortFundInfoData());
                int intPosition = 0;
                foreach (var itemTitle in dicFieldNms.Values)
                {
                    tempTime = Utility.MoveToNextDateTime(lstDateTime, DateTime.MinValue);

                    intPosition = 0;
                    foreach (var fdiBean in lstTempFundData)
                    {
                        // A field with no matching property stops the scan at the first item,
                        // leaving info null so the padding step below is skipped and the field
                        // adds no cells.
                        info = fdiBean.GetType().GetProperty(itemTitle);
                        if (info == null)
                        {
                            break;
                        }

                        // Gap filling: each date the cursor passes before reaching this item's
                        // date gets a null placeholder. With dates d1, d2, d3 and items at d1 and
                        // d3, the cells come out value, null, value.
                        while (fdiBean.Date.CompareTo(tempTime) > 0)
                        {
                            lstTempFormat.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                            tempTime = Utility.MoveToNextDateTime(lstDateTime, tempTime);
                        }
                        // On an exact match the value is written and the cursor moves on. A second
                        // item on the same date then finds the cursor ahead of it and writes
                        // nothing.
                        if (fdiBean.Date.Equals(tempTime))
                        {
                            propertyValue = info.GetValue(fdiBean, null).ToString();
                            if ("" == propertyValue)
                                propertyValue = Utility.FormatPercentNullValue(propertyValue,
                                                                            sequenceSearchConditionData.NullFormat);
                            lstTempFormat.Add(propertyValue);
                            tempTime = Utility.MoveToNextDateTime(lstDateTime, tempTime);
                        }
                    }

                    // lstTempFormat always holds at least the code and the name here, so this test
                    // turns on info alone. When a property was found, null cells are added for the
                    // dates still ahead of the cursor, up to and including the last date.
                    if (!(info == null && lstTempFormat != null && lstTempFormat.Count != 0))
                    {
                        // The property check is repeated on a fresh instance so the padding runs
                        // only for a name that is a FundInfoData property.
                        FundInfoData tempFund = new FundInfoData();
                        info = tempFund.GetType().GetProperty(itemTitle);
                        if (info == null)
                            continue;
                        if (lstDateTime.Count > 0)
                        {
                            while (tempTime.CompareTo(lstDateTime[lstDateTime.Count - 1]) <= 0)
                            {
                                lstTempFormat.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                                tempTime = Utility.MoveToNextDateTime(lstDateTime, tempTime);
                            }
                        }
                    }
                }

                lstFormat.Add(lstTempFormat.ToArray());
            }

            return lstFormat;
        }

        /// <summary>
        ///     按指标横排输出方式转换基金数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">数据</param>
        /// <param name="lstFundInfoData">基金数据</param>
        /// <param name="dicFieldNms">字段名称</param>
        /// <param name="lstDateTime">时间列表</param>
        /// <returns>基金数据</returns>
        private static List<string[]> ConvertFindDataToOutputStringTimeItem(SequenceSearchConditionData sequenceSearchConditionData,
                                                                           List<FundInfoData> lstFundInfoData,
                                                                           SortedDictionary<string, string> dicFieldNms,
                                                                           List<DateTime> lstDateTime)
        {
            var lstFormat = new List<string[]>();

            var lstTempFormat = new List<string>();

            // Used only to test whether a field name is a property when a fund has no item for a
            // date.
            var tempFundInfoData = new FundInfoData();

            //反射修改值
            var propertyValue = "";
            PropertyInfo info = null;
            var lstTemp = new List<FundInfoData>();

            // Each date in lstDateTime gives one row: the formatted date, then for each listed
            // code one cell per field in key order. The fund list is scanned in full for every
            // date and code, so the work grows as dates × codes × items.
            foreach (var dtDate in lstDateTime)
            {
                lstTempFormat.Clear();
                lstTempFormat.Add(Utility.FormatDateValue(dtDate, sequenceSearchConditionData.DateFormat));

                for (int intSecurityCount = 0;
                    intSecurityCount < sequenceSearchConditionData.LstTotalSecurityCds.Count;
                    intSecurityCount++)
                {
                    var strFundCd = sequenceSearchConditionData.LstTotalSecurityCds[intSecurityCount];
                    lstTemp = new List<FundInfoData>();

                    foreach (var fiItem in lstFundInfoData)
                    {
                        // Items must match both the code and the exact DateTime, including the
                        // time of day.
                        if (fiItem.STR_FUNDCODE.Equals(strFundCd) && fiItem.Date.Equals(dtDate))
                        {
                            fiItem.STR_FUNDCODE = strFundCd;
                            lstTemp.Add(fiItem);
                        }
                    }
                    lstTemp.Sort(new SortFundInfoData());

                    foreach (var itemTitle in dicFieldNms.Values)
                    {
                        // When no item exists for this fund and date, a null placeholder is
                        // written for each field that is a property, so the fund's block has the
                        // same width as on dates with data.
                        if (lstTemp == null || lstTemp.Count == 0)
                        {
                            info = tempFundInfoData.GetType().GetProperty(itemTitle);
                            if (info == null)
                                continue;
                            lstTempFormat.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                        }
                        else
                        {
                            // Only the first item after sorting is used: the break after writing
                            // means later items for the same code and date are ignored, and the
                            // comparer decides which one is kept.
                            foreach (var ldfItem in lstTemp)
                            {
                                info = ldfItem.GetType().GetProperty(itemTitle);
                                if (info == null)
                                    break;
                                propertyValue = info.GetValue(ldfItem, null).ToString();
                                if ("" == propertyValue)
                                    propertyValue = Utility.FormatPercentNullValue(propertyValue,
                                                                                sequenceSearchConditionData.
                                                                                    NullFormat);
                                lstTempFormat.Add(propertyValue);
                                break;
                            }
                        }
                    }
                }
                // ToArray copies the row before lstTempFormat is cleared for the next date.
                lstFormat.Add(lstTempFormat.ToArray());
            }

            return lstFormat;
        }

        /// <summary>
        /// Collects each distinct Date once and sorts the list in ascending order; items without a
        /// date contribute DateTime.MinValue, which sorts first. List.Contains scans the list, so
        /// the cost grows as items × distinct dates.
        /// </summary>
        private static List<DateTime> GetListDateTime(List<FundInfoData> lstFundInfoData)
        {
            var lstDateTime = new List<DateTime>();
            foreach (var itemFund in lstFundInfoData)
            {
                if (!lstDateTime.Contains(itemFund.Date))
                    lstDateTime.Add(itemFund.Date);
            }
            lstDateTime.Sort();

            return lstDateTime;
        }
    }
}
