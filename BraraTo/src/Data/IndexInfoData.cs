/*
 * Holds one index quote row (code, name, trade date and price, volume and valuation values kept as
 * strings) and turns query results into sheet-shaped tables for output. Data comes in two ways.
 * One is a DataSet whose tables are named after the requested fields: FormateIndexInfo merges
 * those tables on security code and trade day and maps the columns onto instances by reflection.
 * The other is a DataSet that Utility converts into dictionaries inside
 * ConvertStockDataByOutputType. ConvertIndexDataByOutputType groups instances by the query's
 * OutputType into named sheets; each sheet starts with the header rows from GetTitles and is
 * followed by rows from one of three private formatters. Column and field names reach the output
 * only when they match a public property name exactly. ConvertStockDataByOutputType and the
 * DataTable overload of FormateIndexInfo log their errors and return null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BraraTo.Common;
using LanraVel;
using BraraTo.Data;

namespace BraraTo.Data
{
    /// <summary>
    /// Every value property is a string. Several public names read and write one backing field, so
    /// a value loaded under one source's column name can be read back under another's.
    /// </summary>
    public  class IndexInfoData : SecurityInfo
    {
        /// <summary>
        /// A new instance reports MarketType.Index. Clear sets the same value again, so a reset
        /// instance matches a freshly built one.
        /// </summary>
        public IndexInfoData()
            : base()
        {
            MarketType = MarketType.Index;
        }

        private string _indexCode = "";
        public string IndexCode
        {
            get { return _indexCode; }
            set { _indexCode = value; }
        }

        private string _indexNm = "";
        public string IndexNm
        {
            get { return _indexNm; }
            set { _indexNm = value; }
        }

        /// <summary>
        /// MinValue stands for "not set". An instance left at this value still adds MinValue as a
        /// date when GetListDateTime collects dates.
        /// </summary>
        private DateTime _endDate = DateTime.MinValue;
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        /// <summary>
        /// Only FormateIndexInfo fills this, from EndDate and the query's DateFormat. Setting
        /// EndDate later does not refresh it.
        /// </summary>
        private string _strDate = "";
        public string Str_Date
        {
            get { return _strDate; }
            set { _strDate = value; }
        }

        /// <summary>
        /// OPEN and Chk11Open both read and write _open, so setting either one changes both. The
        /// same holds for each pair below that shares a field. If a reflected column exists under
        /// both names, the column that comes later in the table wins.
        /// </summary>
        private string _open = "";
        public string OPEN
        {
            get { return _open; }
            set { _open = value; }
        }
        private const string ColChk11OpenNm = "开盘价(元)";
        public string Chk11Open
        {
            get { return _open; }
            set { _open = value; }
        }

        private string _new = "";
        public string CLOSE
        {
            get { return _new; }
            set { _new = value; }
        }
        private const string ColChk12SpjNm = "收盘价(元)";
        public string Chk12Spj
        {
            get { return _new; }
            set { _new = value; }
        }

        private string _high = "";
        public string HIGH
        {
            get { return _high; }
            set { _high = value; }
        }
        private const string ColChk13HighNm = "最高价(元)";
        public string Chk13High
        {
            get { return _high; }
            set { _high = value; }
        }

        private string _low = "";
        public string LOW
        {
            get { return _low; }
            set { _low = value; }
        }
        private const string ColChk14LowNm = "最低价(元)";
        public string Chk14Low
        {
            get { return _low; }
            set { _low = value; }
        }

        private string _uad = "";
        public string CHANGE
        {
            get { return _uad; }
            set { _uad = value; }
        }
        private const string ColChk15ZdNm = "涨跌(元)";
        public string Chk15Zd
        {
            get { return _uad; }
            set { _uad = value; }
        }

        private string _chg = "";
        public string PCTCHANGE
        {
            get { return _chg; }
            set { _chg = value; }
        }
        private const string ColChk16ZdfNm = "涨跌幅(%)";
        public string Chk16Zdf
        {
            get { return _chg; }
            set { _chg = value; }
        }

        /// <summary>
        /// Three names share _lColse: LCLOSE, PCLOSE and Chk17QSpj. A column under any of them
        /// fills the same value.
        /// </summary>
        private string _lColse = "";
        public string LCLOSE
        {
            get { return _lColse; }
            set { _lColse = value; }
        }
        private const string ColChk17QSpjNm = "前收盘价(元)";
        public string PCLOSE
        {
            get { return _lColse; }
            set { _lColse = value; }
        }
        public string Chk17QSpj
        {
            get { return _lColse; }
            set { _lColse = value; }
        }

        private string _tvol = "";
        public string VOLUME
        {
            get { return _tvol; }
            set { _tvol = value; }
        }
        private const string ColChk18kJJNm = "成交量";
        public string Chk18kJJ
        {
            get { return _tvol; }
            set { _tvol = value; }
        }

        private string _tval = "";
        public string AMOUNTCNY
        {
            get { return _tval; }
            set { _tval = value; }
        }
        private const string ColChk19TVolNm = "成交金额(元)";
        public string Chk19TVol
        {
            get { return _tval; }
            set { _tval = value; }
        }

        /// <summary>
        /// PEZHISHU and Chk26AGCirMarketValue share _peZhiShu. That field is separate from _peTtm,
        /// which sits behind the QJPETTM and PETTM names.
        /// </summary>
        private string _peZhiShu = "";
        public string PEZHISHU
        {
            get { return _peZhiShu; }
            set { _peZhiShu = value; }
        }
        private const string ColChk26AGCirMarketValueNm = "PE(TTM)";
        public string Chk26AGCirMarketValue
        {
            get { return _peZhiShu; }
            set { _peZhiShu = value; }
        }

        /// <summary>
        /// QJPETTM, PETTM and Chk20ValCny all read and write _peTtm.
        /// </summary>
        private string _peTtm = "";
        public string QJPETTM
        {
            get { return _peTtm; }
            set { _peTtm = value; }
        }
        public string PETTM
        {
            get { return _peTtm; }
            set { _peTtm = value; }
        }
        private const string ColChk20ValCnyNm = "流通市值(元)";
        public string Chk20ValCny
        {
            get { return _peTtm; }
            set { _peTtm = value; }
        }

        /// <summary>
        /// QJZSZ, MVVAL and Chk27BGCirMarketValue all read and write _tmc.
        /// </summary>
        private string _tmc = "";
        public string QJZSZ
        {
            get { return _tmc; }
            set { _tmc = value; }
        }
        public string MVVAL
        {
            get { return _tmc; }
            set { _tmc = value; }
        }
        private const string ColChk27BGCirMarketValueNm = "总市值(元)";
        public string Chk27BGCirMarketValue
        {
            get { return _tmc; }
            set { _tmc = value; }
        }

        /// <summary>
        /// QJLTSZ, SHRMARKETVALUE and Chk21TurnRate all read and write _tfoTmv.
        /// </summary>
        private string _tfoTmv = "";
        public string QJLTSZ
        {
            get { return _tfoTmv; }
            set { _tfoTmv = value; }
        }
        public string SHRMARKETVALUE
        {
            get { return _tfoTmv; }
            set { _tfoTmv = value; }
        }
        public string Chk21TurnRate
        {
            get { return _tfoTmv; }
            set { _tfoTmv = value; }
        }

        /// <summary>
        /// Resets all seventeen fields declared here to their initial values and sets MarketType
        /// back to Index, so the instance can be reused for another row.
        /// </summary>
        public override void Clear()
        {
            this.MarketType = MarketType.Index;

            _indexCode = "";
            _indexNm = "";
            _endDate = DateTime.MinValue;
            _strDate = "";

            _open = "";
            _new = "";
            _high = "";
            _low = "";
            _uad = "";
            _chg = "";
            _lColse = "";
            _tvol = "";
            _tval = "";
            _peZhiShu = "";
            _peTtm = "";
            _tmc = "";
            _tfoTmv = "";
        }

        /// <summary>
        /// 根据输出方式将所有的数据按照证券代码或日期分组后返回
        /// </summary>
        /// <param name="sequenceSearchConditionData">行情序列查询条件</param>
        /// <param name="dsIndexInfo">行情序列数据</param>
        /// <param name="dicFieldIds">查询的字段信息</param>
        /// <param name="dicFieldNms">查询的字段名称信息</param>
        /// <returns>保存用于输出的数据</returns>
        public static SortedDictionary<string, List<object[]>> ConvertStockDataByOutputType(SequenceSearchConditionData sequenceSearchConditionData, DataSet dsIndexInfo, SortedDictionary<string, string> dicFieldIds, SortedDictionary<string, string> dicFieldNms)
        {
            string stockCode = "";
            IDictionary<object, string> dicDateFlag = new Dictionary<object, string>();
            // Utility produces one object[] per dictionary entry and fills dicDateFlag through the
            // ref parameter. Of the branches below, only ItemTime reads dicDateFlag again.
            IDictionary<string, object[]> dicStockData = Utility.GetDictionaryFromDataSet(sequenceSearchConditionData, dsIndexInfo, dicFieldIds, dicFieldNms, ref dicDateFlag);

            SortedDictionary<string, List<object[]>> result = new SortedDictionary<string, List<object[]>>();

            object[] data = null;
            List<DateTime> lstDateTime = null;
            List<string[]> lstTitle = null;
            List<object[]> lstData = null;
            try
            {
                // The date list is built once, before the switch, so the header rows and the
                // time-based layouts use the same dates.
                lstDateTime = Utility.GetListDateTime(dicStockData);
                lstTitle = IndexInfoData.GetTitles(sequenceSearchConditionData, lstDateTime);

                switch (sequenceSearchConditionData.OutputType)
                {
                    // Groups the rows into one sheet per security code, taken from element 0 of
                    // each row. The first row seen for a code creates that code's sheet and seeds
                    // it with the title rows.
                    case OutputType.StockOneByOne:
                        foreach (string key in dicStockData.Keys)
                        {
                            data = dicStockData[key];
                            stockCode = Convert.ToString(data[0]);

                            if (!result.ContainsKey(stockCode))
                            {
                                lstData = new List<object[]>();
                                // The title rows are string[], and array covariance lets them sit
                                // in a List<object[]>. Only the row references are copied, so
                                // every sheet shares the same title arrays.
                                lstData.AddRange(lstTitle.ToArray());

                                result[stockCode] = lstData;
                            }

                            lstData = result[stockCode];
                            lstData.Add(data);
                            result[stockCode] = lstData;
                        }

                        break;
                    // Puts every row in one sheet, under the title rows, in the order the
                    // dictionary enumerates its keys.
                    case OutputType.Order:
                        lstData = new List<object[]>();
                        lstData.AddRange(lstTitle.ToArray());

                        foreach (string key in dicStockData.Keys)
                        {
                            data = dicStockData[key];
                            lstData.Add(data);
                        }

                        if (!result.ContainsKey("Sheet1"))
                            result.Add("Sheet1", lstData);
                        break;
                    // ItemTime and TimeItem pass their layout work to Utility. ItemTime gets the
                    // date flags, and TimeItem gets the full list of security codes from the
                    // query.
                    case OutputType.ItemTime:
                        lstData = new List<object[]>();
                        lstData.AddRange(lstTitle.ToArray());
                        lstData.AddRange(Utility.ConvertStockDataToOutputStringItemTime(sequenceSearchConditionData, dicStockData, dicFieldNms, dicDateFlag, lstDateTime));

                        if (!result.ContainsKey("Sheet1"))
                            result.Add("Sheet1", lstData);
                        break;
                    case OutputType.TimeItem:
                        lstData = new List<object[]>();
                        lstData.AddRange(lstTitle.ToArray());
                        lstData.AddRange(Utility.ConvertStockDataToOutputStringTimeItem(sequenceSearchConditionData, dicStockData, dicFieldNms, sequenceSearchConditionData.LstTotalSecurityCds, lstDateTime));

                        if (!result.ContainsKey("Sheet1"))
                            result.Add("Sheet1", lstData);
                        break;
                    // An unknown OutputType returns an empty dictionary, not null.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged twice under the same category, once as the message and
                // once as the stack trace. The caller then gets null, not a partial result.
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return null;
            }
            finally
            {
                // This runs on both the normal path and the error path. The sheets keep their own
                // references to the row arrays, so clearing the dictionary does not empty the
                // returned result.
                data = null;
                lstDateTime = null;
                lstTitle = null;
                lstData = null;
                dicStockData.Clear();
                dicStockData = null;
            }

            return result;
        }
       
        #region 序列数据
        /// <summary>
        /// 将获取的行情数据转换为需要的格式
        /// </summary>
        /// <param name="dsIndexnfo">查询到的行情序列数据</param>
        /// <param name="lstFields">查询的列名List</param>
        /// <returns>返回转换后的List类型</returns>
        public static List<IndexInfoData> FormateIndexInfo(SequenceSearchConditionData sequenceSearchConditionData, DataSet dsIndexnfo, List<string> lstFields)
        {
            // A null DataSet, or one with no tables, falls through and returns an empty list.
            if (dsIndexnfo != null && dsIndexnfo.Tables.Count > 0)
            {
                DataTable dtIndexInfo = null;
                DataRow dr = null;
                DataRow drTemp = null;
                List<string> lstColName = new List<string>();//记录列名，去掉重复的
                DataTable dt = null;

                // The order of lstFields decides which table becomes the base. The first listed
                // field that has a table of that name supplies the full set of rows. Tables that
                // come later can only add columns to those rows.
                for (int i = 0; i < lstFields.Count; i++)
                {
                    if (dsIndexnfo.Tables.Contains(lstFields[i]))
                    {
                        dt = dsIndexnfo.Tables[lstFields[i]];

                        if (dtIndexInfo == null)
                        {
                            // The base is a copy, so the columns added below do not change the
                            // tables held in the caller's DataSet.
                            dtIndexInfo = dt.Copy();
                            continue;//这里加copy对于第一列的处理，如果最后还继续补充相应的列时，在该列之后进行操作，再想相应的列开始进行赋值
                        }

                        foreach (DataColumn dc in dt.Columns)
                        {
                            // SECUCODE and TRADEDAY are the join keys, and the base already has
                            // them.
                            if (dc.ColumnName == DataConst.SECUCODE || dc.ColumnName == DataConst.TRADEDAY)//去掉重复的证券代码和日期字段
                            {
                                continue;
                            }

                            // A column name already added by an earlier table is skipped, so the
                            // first table that brings a field decides its values. Columns of the
                            // base table are skipped as well, so the base table keeps its values.
                            if (lstColName.Contains(dc.ColumnName) || dtIndexInfo.Columns.Contains(dc.ColumnName))//去掉重复的字段
                            {
                                continue;
                            }
                            // The new column starts as DBNull in every base row. A base row with
                            // no matching row in this table keeps DBNull.
                            dtIndexInfo.Columns.Add(new DataColumn(dc.ColumnName, dc.DataType));
                            lstColName.Add(dc.ColumnName);
                            // Each row of the source table is matched against the base by
                            // string-compared code and trade day, and only the first match is
                            // filled. For example, if the base has rows (A,d1) and (A,d2) and this
                            // table has only (A,d2) and (B,d2), then only the (A,d2) base row gets
                            // a value. The (B,d2) row is dropped because the base has no such row.
                            for (int j = 0; j < dt.Rows.Count; j++)//外层一定是新加的这一列，里层是为了找到证券代码相关联的那行将数据进行补充
                            {
                                dr = dt.Rows[j];
                                for (int k = 0; k < dtIndexInfo.Rows.Count; k++)
                                {
                                    drTemp = dtIndexInfo.Rows[k];
                                    if (dr[DataConst.SECUCODE].ToString() == drTemp[DataConst.SECUCODE].ToString() &&//对应着相同的基金代码
                                        dr[DataConst.TRADEDAY].ToString() == drTemp[DataConst.TRADEDAY].ToString())//相同的时间
                                    {
                                        drTemp[dc.ColumnName] = dr[dc.ColumnName];//该基金或指数添加相应的信号数据
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // If no field named a table, or if the merged table has no rows, the method
                // returns an empty list.
                if (dtIndexInfo != null && dtIndexInfo.Rows.Count > 0)
                {
                    return IndexInfoData.FormateIndexInfo(sequenceSearchConditionData, dtIndexInfo, lstFields);
                }
            }

            return new List<IndexInfoData>();
        }

        /// <summary>
        /// 格式化序列数据
        /// </summary>
        /// <param name="sequenceSearchConditionData">查询条件类</param>
        /// <param name="dtIndexInfo">查询到的行情序列数据</param>
        /// <param name="lstFields">列名</param>
        /// <returns>经过格式话之后的数据</returns>
        public static List<IndexInfoData> FormateIndexInfo(SequenceSearchConditionData sequenceSearchConditionData, DataTable dtIndexInfo, List<string> lstFields)
        {
            List<IndexInfoData> result = new List<IndexInfoData>();
            // Returns an empty list for null or empty input. Only an exception inside the loop
            // produces null, so callers must handle both cases.
            if (dtIndexInfo == null || dtIndexInfo.Rows.Count == 0)
            {
                return result;
            }

            try
            {
                IndexInfoData indexInfoData = null;
                PropertyInfo pInfo = null;
                string fieldName = "";
                foreach (DataRow dr in dtIndexInfo.Rows)
                {
                    indexInfoData = new IndexInfoData();

                    // TRADEDAY goes through DBDataConverter, so the date comes out of that
                    // helper's conversion rules, not out of a plain cast.
                    indexInfoData.IndexCode = dr[DataConst.SECUCODE].ToString();
                    indexInfoData.EndDate = DBDataConverter.ConvertToDateTime(dr[DataConst.TRADEDAY]);

                    // LstSearchSecurityCds and LstSearchSecurityNms are parallel lists. The first
                    // equal code gives the name at the same index. When no code matches, IndexNm
                    // stays empty.
                    for (int i = 0; i < sequenceSearchConditionData.LstSearchSecurityCds.Count; i++)
                    {
                        if (indexInfoData.IndexCode.Equals(sequenceSearchConditionData.LstSearchSecurityCds[i]))
                        {
                            indexInfoData.IndexNm = sequenceSearchConditionData.LstSearchSecurityNms[i];
                            break;
                        }
                    }

                    indexInfoData.Str_Date = Utility.FormatDateValue(indexInfoData.EndDate, sequenceSearchConditionData.DateFormat);

                    foreach (DataColumn dc in dtIndexInfo.Columns)
                    {
                        fieldName = dc.ColumnName;

                        if (fieldName == DataConst.SECUCODE || fieldName == DataConst.TRADEDAY)
                        {
                            continue;
                        }

                        // A column is mapped only when its name equals a public property name,
                        // using the default case-sensitive lookup. All other columns are ignored
                        // without error. Because of this, a column named after an alias writes to
                        // the same field as its twin name.
                        pInfo = indexInfoData.GetType().GetProperty(fieldName);

                        if (pInfo != null)
                            pInfo.SetValue(indexInfoData, Utility.FormatDoubleValue(dr[fieldName], sequenceSearchConditionData.NullFormat), null);//设置属性
                    }

                    result.Add(indexInfoData);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("行情序列", ex.Message, LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Error);
                return null;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// 获取表头
        /// </summary>
        /// <param name="sequenceSearchConditionData">查询条件类</param>
        /// <param name="lstDateTime">时间列表</param>
        /// <returns>返回表头List</returns>
        private static List<string[]> GetTitles(SequenceSearchConditionData sequenceSearchConditionData, List<DateTime> lstDateTime)
        {
            return IndexInfoData.GetTitles(sequenceSearchConditionData, new IndexInfoData(), lstDateTime);
        }

        /// <summary>
        /// 根据输出方式将所有的数据按照证券代码或日期分组后返回
        /// </summary>
        /// <param name="sequenceSearchConditionData">行情序列查询条件</param>
        /// <param name="lstIndexInfoData">行情序列数据</param>
        /// <param name="dicFieldNms">查询的字段名称信息</param>
        /// <returns>保存用于输出的数据</returns>
        public static Dictionary<string, string[][]> ConvertIndexDataByOutputType(SequenceSearchConditionData sequenceSearchConditionData, List<IndexInfoData> lstIndexInfoData, SortedDictionary<string, string> dicFieldNms)
        {
            Dictionary<string, string[][]> result = new Dictionary<string, string[][]>();

            List<string[]> lstData = new List<string[]>();
            List<IndexInfoData> lstIndexTemp = new List<IndexInfoData>();
            // Collects the distinct dates of all instances, sorted. Both the headers and the
            // time-based layouts use this list.
            List<DateTime> lstDateTime = GetListDateTime(lstIndexInfoData);
            List<string[]> lstTitle = GetTitles(sequenceSearchConditionData, lstDateTime);

            switch (sequenceSearchConditionData.OutputType)
            {
                // Builds one sheet per code in LstTotalSecurityCds. Instances whose code is not in
                // that list are left out. If a code appears twice in the list, its sheet is built
                // twice but only the first one is kept.
                case OutputType.StockOneByOne:
                    for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
                    {
                        lstData = new List<string[]>();
                        string securityCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                        lstIndexTemp = new List<IndexInfoData>();

                        foreach (IndexInfoData indexInfo in lstIndexInfoData)
                        {
                            if (indexInfo.IndexCode.Equals(securityCode))
                            {
                                // Each matched instance is sorted with SortIndexInfoData before
                                // its rows are formatted.
                                indexInfo.IndexCode = securityCode;
                                lstIndexTemp.Add(indexInfo);
                            }
                        }

                        lstIndexTemp.Sort(new SortIndexInfoData());
                        lstData.AddRange(lstTitle.ToArray());
                        lstData.AddRange(ConvertIndexDataToOutputStringStockOneByOne(sequenceSearchConditionData, lstIndexTemp, dicFieldNms));

                        if (!result.ContainsKey(securityCode))
                        {
                            result.Add(securityCode, lstData.ToArray());
                        }
                    }

                    break;
                // Collects the instances of each listed code in list order, then sorts the
                // combined list with SortIndexInfoData into a single sheet. A code listed twice
                // contributes its instances twice.
                case OutputType.Order:
                    List<IndexInfoData> lstIndexInfoData1 = new List<IndexInfoData>();
                    for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
                    {
                        string securityCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                        lstIndexTemp = new List<IndexInfoData>();

                        foreach (IndexInfoData indexInfo in lstIndexInfoData)
                        {
                            if (indexInfo.IndexCode.Equals(securityCode))
                            {
                                indexInfo.IndexCode = securityCode;
                                lstIndexTemp.Add(indexInfo);
                            }
                        }
                        lstIndexInfoData1.AddRange(lstIndexTemp.ToArray());
                    }
                    lstIndexInfoData1.Sort(new SortIndexInfoData());

                    lstData.AddRange(lstTitle.ToArray());
                    lstData.AddRange(ConvertIndexDataToOutputStringStockOneByOne(sequenceSearchConditionData, lstIndexInfoData1, dicFieldNms));

                    if (!result.ContainsKey("Sheet1"))
                    {
                        result.Add("Sheet1", lstData.ToArray());
                    }
                    break;
                // The time-based layouts are given all instances and do their own filtering by
                // code, so these branches do no grouping here.
                case OutputType.ItemTime:
                    lstData.AddRange(lstTitle.ToArray());
                    lstData.AddRange(ConvertIndexDataToOutputStringItemTime(sequenceSearchConditionData, lstIndexInfoData, dicFieldNms, lstDateTime));

                    if (!result.ContainsKey("Sheet1"))
                        result.Add("Sheet1", lstData.ToArray());
                    break;
                case OutputType.TimeItem:
                    lstData.AddRange(lstTitle.ToArray());
                    lstData.AddRange(ConvertIndexDataToOutputStringTimeItem(sequenceSearchConditionData, lstIndexInfoData, dicFieldNms, lstDateTime));

                    if (!result.ContainsKey("Sheet1"))
                        result.Add("Sheet1", lstData.ToArray());
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 将按证券输出方式的行情序列数据转换为界面需要显示的格式
        /// 列表如下所示：
        /// 证券代码，指数名称，日期，数值1，数值2，数值3……
        /// </summary>
        /// <param name="sequenceSearchConditionData">查询条件</param>
        /// <param name="lstIndexInfoData">行情序列基本数据</param>
        /// <param name="dicFieldNms">查询的“数据项”的中英文对照表信息</param>
        /// <returns>格式化之后需要输出的数据</returns>
        private static List<string[]> ConvertIndexDataToOutputStringStockOneByOne(SequenceSearchConditionData sequenceSearchConditionData, List<IndexInfoData> lstIndexInfoData, SortedDictionary<string, string> dicFieldNms)
        {
            // Produces one row per instance: code, name, formatted date, then one cell for each
            // requested field that names a property. With two valid fields, for example, every row
            // has five cells.
            List<string[]> result = new List<string[]>();
            List<string> lstLinkedData = new List<string>();
            PropertyInfo pi = null;
            string propertyValue = "";
            DateTime nextDateTime = sequenceSearchConditionData.DtStart;

            foreach (IndexInfoData indexInfo in lstIndexInfoData)
            {
                // The buffer can be cleared and reused because ToArray below copies it into a new
                // row array.
                lstLinkedData.Clear();

                lstLinkedData.Add(indexInfo.IndexCode);
                lstLinkedData.Add(indexInfo.IndexNm);
                lstLinkedData.Add(Utility.FormatDateValue(indexInfo.EndDate, sequenceSearchConditionData.DateFormat));

                // SortedDictionary yields its values in key order, so the order of the value cells
                // follows the keys, not the order in which fields were requested.
                foreach (string key in dicFieldNms.Values)
                {
                    pi = indexInfo.GetType().GetProperty(key);

                    if (pi != null)
                    {
                        propertyValue = pi.GetValue(indexInfo, null).ToString();

                        // Only an empty string is passed to FormatPercentNullValue, so a non-empty
                        // value is output unchanged.
                        if ("" == propertyValue)
                            propertyValue = Utility.FormatPercentNullValue(propertyValue, sequenceSearchConditionData.NullFormat);

                        lstLinkedData.Add(propertyValue);//数值
                    }
                }

                result.Add(lstLinkedData.ToArray());
            }

            return result;
        }

        /// <summary>
        /// 将按“时间×数据项”输出方式的行情序列数据转换为界面需要显示的格式
        /// 列表如下所示：
        /// 证券代码，指数名称，数据项1，数据项2，数据项3，数据项4，数据项5，数据项6……
        /// </summary>
        /// <param name="sequenceSearchConditionData">查询条件</param>
        /// <param name="lstIndexInfoData">行情序列基本数据</param>
        /// <param name="dicFieldNms">查询的“数据项”的中英文对照表信息</param>
        /// <param name="lstDateTime">天数据集合</param>
        /// <returns>格式化之后需要输出的数据</returns>
        private static List<string[]> ConvertIndexDataToOutputStringItemTime(SequenceSearchConditionData sequenceSearchConditionData, List<IndexInfoData> lstIndexInfoData, SortedDictionary<string, string> dicFieldNms, List<DateTime> lstDateTime)
        {
            // Produces one row per code in LstTotalSecurityCds: code, name, then for each
            // requested field one cell per date in lstDateTime. Dates with no data get a
            // NullFormat placeholder, which keeps the cells aligned with the header.
            List<string[]> result = new List<string[]>();

            //"证券代码", "指数名称"
            List<string> lstLinkedData = new List<string>();

            PropertyInfo pi = null;
            string propertyValue = "";

            List<IndexInfoData> lstIndex = new List<IndexInfoData>();
            DateTime d = Utility.MoveToNextDateTime(lstDateTime, DateTime.MinValue);

            for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
            {
                lstLinkedData.Clear();

                string securityCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                lstIndex = new List<IndexInfoData>();
                foreach (IndexInfoData indexInfo in lstIndexInfoData)
                {
                    if (indexInfo.IndexCode.Equals(securityCode))
                    {
                        indexInfo.IndexCode = securityCode;
                        lstIndex.Add(indexInfo);
                    }
                }

                // The name is taken from LstTotalSecurityNms at the same index, so the two lists
                // must have the same length.
                lstLinkedData.Add(sequenceSearchConditionData.LstTotalSecurityCds[i]);
                lstLinkedData.Add(sequenceSearchConditionData.LstTotalSecurityNms[i]);

                // When there are no dates at all, each row has only its code and name.
                if (lstDateTime.Count == 0)
                {
                    result.Add(lstLinkedData.ToArray());
                    continue;
                }

                lstIndex.Sort(new SortIndexInfoData());

                foreach (string key in dicFieldNms.Values)
                {
                    // The cursor d goes back to the first date for every field, because each field
                    // walks the whole date list again.
                    d = Utility.MoveToNextDateTime(lstDateTime, DateTime.MinValue);
                    foreach (IndexInfoData indexInfo in lstIndex)
                    {
                        pi = indexInfo.GetType().GetProperty(key);
                        if (null == pi) break;

                        // While the instance's date is later than the cursor, each skipped date
                        // gets a placeholder. For example, with dates d1, d2, d3 and data only at
                        // d1 and d3, the cells come out as value, placeholder, value. An instance
                        // dated before the cursor matches nothing and adds no cell.
                        while (indexInfo.EndDate.CompareTo(d) > 0)
                        {
                            lstLinkedData.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));

                            d = Utility.MoveToNextDateTime(lstDateTime, d);
                        }

                        // The cursor moves forward only after a date has been matched, so each
                        // date gets at most one cell from a run of instances that share that date.
                        if (indexInfo.EndDate.Equals(d))
                        {
                            propertyValue = pi.GetValue(indexInfo, null).ToString();

                            if ("" == propertyValue)
                                propertyValue = Utility.FormatPercentNullValue(propertyValue, sequenceSearchConditionData.NullFormat);

                            lstLinkedData.Add(propertyValue);

                            d = Utility.MoveToNextDateTime(lstDateTime, d);
                        }
                    }


                    // Pads the dates left after the last instance. This covers a security with no
                    // data, which gets one placeholder per date. If the field is not a property,
                    // the lookup on a blank instance skips the field entirely. If the walk above
                    // broke out because the field was not a property, padding happens only when
                    // the instance list is empty.
                    if (pi != null || lstIndex == null || lstIndex.Count == 0)
                    {
                        IndexInfoData indexInfo = new IndexInfoData();
                        pi = indexInfo.GetType().GetProperty(key);
                        if (null == pi) continue;

                        if (lstDateTime.Count > 0)
                        {
                            // Adds placeholders until the cursor moves past the last date in the
                            // list.
                            while (d.CompareTo(lstDateTime[lstDateTime.Count - 1]) <= 0)
                            {
                                lstLinkedData.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                                d = Utility.MoveToNextDateTime(lstDateTime, d);
                            }
                        }
                    }
                }

                result.Add(lstLinkedData.ToArray());
            }

            return result;
        }

        /// <summary>
        /// 将按“时间×数据项”输出方式的行情序列数据转换为界面需要显示的格式
        /// 列表如下所示：
        /// 日期，证券代码1，证券名称1，证券代码2，证券名称2……
        /// 数据1，数据2，数据3……
        /// </summary>
        /// <param name="sequenceSearchConditionData">查询条件</param>
        /// <param name="lstIndexInfoData">行情序列基本数据</param>
        /// <param name="dicFieldNms">查询的“数据项”的中英文对照表信息</param>
        /// <param name="lstDateTime">天数据集合</param>
        /// <returns>格式化之后需要输出的数据</returns>
        private static List<string[]> ConvertIndexDataToOutputStringTimeItem(SequenceSearchConditionData sequenceSearchConditionData, List<IndexInfoData> lstIndexInfoData, SortedDictionary<string, string> dicFieldNms, List<DateTime> lstDateTime)
        {
            // Produces one row per date: the formatted date, then for each code in
            // LstTotalSecurityCds one cell per requested field that names a property. With three
            // codes and two valid fields, for example, every row has seven cells.
            List<string[]> result = new List<string[]>();

            List<string> lstLinkedData = new List<string>();

            string propertyValue = "";
            PropertyInfo pi = null;

            // This blank instance is used only to check whether a field name is a property when a
            // code has no data for the date, so that missing data still gets a placeholder cell.
            IndexInfoData indexTemp = new IndexInfoData();
            List<IndexInfoData> lstIndexTemp = new List<IndexInfoData>();

            foreach (DateTime date in lstDateTime)
            {
                lstLinkedData.Clear();

                lstLinkedData.Add(Utility.FormatDateValue(date, sequenceSearchConditionData.DateFormat));

                for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
                {
                    string securityCode = sequenceSearchConditionData.LstTotalSecurityCds[i];
                    lstIndexTemp = new List<IndexInfoData>();
                    foreach (IndexInfoData indexInfo in lstIndexInfoData)
                    {
                        // Selects the instances of this code on exactly this date. The search runs
                        // again for every code and every date.
                        if (indexInfo.IndexCode.Equals(securityCode) && indexInfo.EndDate.Equals(date))
                        {
                            indexInfo.IndexCode = securityCode;
                            lstIndexTemp.Add(indexInfo);
                        }
                    }

                    lstIndexTemp.Sort(new SortIndexInfoData());

                    foreach (string key in dicFieldNms.Values)
                    {
                        if (null == lstIndexTemp || 0 == lstIndexTemp.Count)
                        {
                            pi = indexTemp.GetType().GetProperty(key);
                            if (null == pi)
                            {
                                continue;
                            }

                            lstLinkedData.Add(Utility.AddNullValue(sequenceSearchConditionData.NullFormat));
                        }
                        else
                        {
                            // If several instances share the code and date, only the first one
                            // after sorting supplies the value. The loop ends after one cell, or
                            // with no cell at all when the field is not a property.
                            foreach (IndexInfoData indexInfoTemp in lstIndexTemp)
                            {
                                pi = indexInfoTemp.GetType().GetProperty(key);
                                if (null == pi)
                                {
                                    break;
                                }

                                propertyValue = pi.GetValue(indexInfoTemp, null).ToString();

                                if ("" == propertyValue)
                                    propertyValue = Utility.FormatPercentNullValue(propertyValue, sequenceSearchConditionData.NullFormat);

                                lstLinkedData.Add(propertyValue);//数值

                                break;
                            }
                        }
                    }
                }

                result.Add(lstLinkedData.ToArray());
            }

            return result;
        }

        /// <summary>
        /// 获取lstIndexInfoData中的所有的时间，将重复的日期去除掉，并按照日期列表返回相应的时间列表
        /// </summary>
        /// <param name="lstIndexInfoData">行情序列数据列表</param>
        /// <returns>返回不重复的日期列表</returns>
        private static List<DateTime> GetListDateTime(List<IndexInfoData> lstIndexInfoData)
        {
            // Removes repeated dates with a linear Contains check. For example, dates [d2, d1, d2]
            // give [d1, d2] after the sort below.
            List<DateTime> result = new List<DateTime>();

            foreach (IndexInfoData indexInfo in lstIndexInfoData)
            {
                if (!result.Contains(indexInfo.EndDate))
                    result.Add(indexInfo.EndDate);
            }

            // Sorting ascending puts the dates in order for the headers and for the date-cursor
            // walks in the time-based formatters.
            result.Sort();

            return result;
        }
    }
}
