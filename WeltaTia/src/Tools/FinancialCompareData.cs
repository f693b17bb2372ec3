/*
 * Builds financial comparison tables. For chosen indicators, stocks and report periods, it fetches
 * each value, then derives year-on-year, quarter-on-quarter and fixed-base change and rate, plus a
 * sum and an average per code and indicator, and finally pivots the result into one of several
 * display layouts. There are two fetch paths. The instance path fills a stock-by-date grid from
 * the indicator service, a source-code request and statistics queries. The static path builds one
 * date-ranged request per data source and sends them together. Both unpivot into rows shaped by
 * CreateAspectRatioAnalysisTableStructure and then run the same comparison and summing steps. The
 * layout builders look those rows up by report date, indicator name and code, and format each cell
 * with ToShow once MakeDivisor has run. The static SPLITWORD and IllegalValueAvatar are shared by
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using QuateMex.DataService;
using QuateMex.Entity;
using System.Collections;
using WeltaTia.Entity;
using LanraVel;
using System.Net.Sockets;
using DorsaTec;
using CyriTo;
using Indicator = WeltaTia.Entity.Indicator;
namespace WeltaTia.Tools
{
    /// <summary>
    /// Instances serve the GetData-based path, which sends its requests through the DataQuery taken
    /// in the constructor. The static fetch method creates its own DataQuery, and the layout
    /// builders work only on tables handed to them. SPLITWORD and IllegalValueAvatar are static, so
    /// a change to either one affects every instance and every later call at once.
    /// </summary>
    public class FinancialCompareData : IndexDataCallBack
    {
        /// <summary>
        /// Format for the three-part cache keys. The calculation methods fill it as code, indicator
        /// name, date, and the layout builders fill it as date, indicator name, code. A DateTime
        /// argument is written with its default text. That is the same text a boxed REPORTDATE cell
        /// gives when it is concatenated into a key, so both sides of a lookup line up only while
        /// they format dates the same way.
        /// </summary>
        private const string sSelectFormat = "{0},{1},{2}";
        /// <summary>
        /// 需要单独查询的(无法用JUDGE和CHANGEDATE指定时间点),如股东分险指标中的IND_DORS
        /// </summary>
        private const string SourceSpecial = "IND_DORS,IND_TCR,IND_STRUCT,";
        /// <summary>
        /// 需要特殊替换的
        /// </summary>
        private const string SourceInsteadSpecial = "IND_GUBENBIANDONG";
        /// <summary>
        /// 需要附加合并报表查询条件的
        /// </summary>
        private const string SourceWithCOMBINETYPE ="IND_BUSINESSS,IND_DPA,IND_CAPITALS,IND_CASHF,IND_DUPONTA,IND_ASQPFI,IND_ABORGR,IND_BOTPT,IND_BOTSOCF,IND_BOTPTI,IND_BOCF,IND_BOTSOAAL,IND_BOTBSI,IND_CBIS,IND_CBQPT,IND_CBQS,IND_CBQCFT,IND_CBCFS,IND_CBSI,IND_CBBS,IND_GBQIS,IND_GCIS,IND_CBQCFT,IND_TGESI,IND_GBCF,IND_GCBS,IND_SCQPT,IND_SIS,IND_SCBS,IND_SCQS,";

        /// <summary>
        /// Separator placed inside every column name the layout builders create, between the metric
        /// label and the period, stock code or indicator ID. A null value concatenates as an empty
        /// string, and the parts then simply run together. It must not change between naming the
        /// columns and filling them, because each fill rebuilds the name from it.
        /// </summary>
        public static string SPLITWORD;

        /// <summary>
        /// Placeholder written for a result, change, rate, sum or average that is missing or cannot
        /// be computed. The comparison steps test raw text against it before they parse. ToShow
        /// turns it into an empty cell whenever it does not parse as a number. Because it is
        /// static, setting it changes the output of every later call.
        /// </summary>
        public static string IllegalValueAvatar = string.Empty;

        /// <summary>
        /// Resolves the application service and keeps its DataQuery. GetData sends its
        /// indicator-service, source and statistics requests through that DataQuery.
        /// </summary>
        public FinancialCompareData()
        {
            IApp app = CyriTo.ServiceHelper.GetService<IApp>();
            dataQuery = app.DataQuery;
            acceptIndexHandle.AcceptCallBackEvent += new AcceptCallBackEventHandle(acceptIndexHandle_AcceptCallBackEvent);
        }
        public void acceptIndexHandle_AcceptCallBackEvent(DataTable accept)
        {
 
        }
        AcceptIndexHandle acceptIndexHandle = new AcceptIndexHandle();
        List<DataTransPara> DataTransParaList = new List<DataTransPara>();
        /// <summary>
        /// Set once in the constructor and read by GetData for every request it sends.
        /// </summary>
        DorsaTec.DataQuery dataQuery;
        /// <summary>
        /// Reads the selection from the configuration: indicators, stocks, ticked periods,
        /// statement type and fixed base period. It hands these to GetFinancialCompareData2. The
        /// ticked periods become listDate, which decides both the extra dates that get fetched and
        /// which rows reach the report.
        /// </summary>
        public DataTable GetFinancialCompareData(CustomerConfig CustomerConfig)
        {
            List<Indicator> Indicators = CustomerConfig.IndicatorAdapter.Indicators;
            List<Stock> Stocks = CustomerConfig.StocksAdatper.Stocks;
            List<DateTime> listDate = CustomerConfig.periodAddapter.CheckedDatePeriod;
            EnumDirection eDirection = CustomerConfig.periodAddapter.IsAscending ? EnumDirection.ASC : EnumDirection.DESC;
            // Anything other than consolidated statements is treated as parent statements, both in
            // the COMBINETYPE text and in the numeric report type sent with indicator-service
            // requests.
            EnumReportType eReportType = CustomerConfig.periodAddapter.IsConsolidatedFinancialStatements ? EnumReportType.Merge : EnumReportType.Parent;
            // The fixed statements period is the base of the 定基比 columns. It is added to the query
            // dates, so its values are fetched even when it is not one of the chosen periods.
            DateTime dtBaseDate = CustomerConfig.AspectRatioConfig.FixedStatementsPeriod;
            // With no indicators, the previous result is cleared and null is returned, so callers
            // must handle a null table.
            if (Indicators.Count <= 0)
            {
                CustomerConfig.QueryData = null;
                return null;
            }
            DataTable table = GetFinancialCompareData2(Indicators, Stocks, listDate, eDirection, eReportType, dtBaseDate);
            // QueryData is replaced by the new table on every call. The instance keeps no earlier
            // result.
            CustomerConfig.QueryData = null;
            CustomerConfig.QueryData = table;
            return table;
        }
        /// <summary>
        /// Produces the long result table, one row per stock, indicator and chosen period, in the
        /// schema of CreateAspectRatioAnalysisTableStructure. It widens the chosen periods with
        /// their comparison dates and lets GetData fill a stock-by-date grid. It then unpivots that
        /// grid into one display row per indicator cell and indexes those rows by code, indicator
        /// and date. Rows whose date is a chosen period are copied with their three comparisons
        /// filled in, and a last pass adds the sum and average per code and indicator. listDate and
        /// Stocks must not be empty.
        /// </summary>
        public DataTable GetFinancialCompareData2(List<Indicator> Indicators, List<Stock> Stocks, List<DateTime> listDate, EnumDirection eDirection, EnumReportType eReportType, DateTime dtBaseDate)
        {
            // These names must equal the column names of the display schema. SECURITYCODE and
            // sREPORTDATE must also equal the literal names GetData gives its first two columns,
            // because the same strings are used to read both tables.
            string sAVG = EnumFinancialCompareField.AVG.ToString();
            string sCHANGEDATE = EnumFinancialCompareField.CHANGEDATE.ToString();
            string DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string sENName = EnumFinancialCompareField.ENNAME.ToString();
            string HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string sID = EnumFinancialCompareField.ID.ToString();
            string sName = EnumFinancialCompareField.NAME.ToString();
            string sREPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string RESULT = EnumFinancialCompareField.RESULT.ToString();
            string SECURITYCODE = EnumFinancialCompareField.SECURITYCODE.ToString();
            string sSUM = EnumFinancialCompareField.SUM.ToString();
            string TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string TBZZL = EnumFinancialCompareField.TBZZL.ToString();


            List<DataTransmission> lDataTransmission = new List<DataTransmission>();
            DataTransmission dt;

            //数据源分别+"$"+"所选证券" + "$" + "时间"
            //在加在TableNames中
            List<string> lTableNames = new List<string>();
            bool isInit = false;
            DateTime minDate;
            DateTime maxDate = DateTime.Now;
            foreach (Indicator ind in Indicators)
            {

                isInit = false;
                foreach (string source in lTableNames)
                {
                    if (source == ind.DataSourceName)
                    {
                        isInit = true;
                        break;
                    }
                }
                if (!isInit)
                {
                    lTableNames.Add(ind.DataSourceName);
                }
            }
            Dictionary<string, WeltaTia.Entity.SourceAttribute> dSourceAttribute = new Dictionary<string, WeltaTia.Entity.SourceAttribute>();
            for (int i = 0; i < lTableNames.Count; i++)
            {
                string dataSource = lTableNames[i];
                WeltaTia.Entity.SourceAttribute sourceProperty = new WeltaTia.Entity.SourceAttribute();
                // The trailing comma stops one source name from matching as a prefix of a longer
                // one. Each list constant therefore ends with a comma.
                if (SourceWithCOMBINETYPE.Contains(dataSource + ","))
                {
                    sourceProperty.WithCOMBINETYPE = true;
                }
                dt = new DataTransmission();
                dt.MaxResult = int.MaxValue;
                dt.Filters = new List<Expression>();

                List<string> lFields = new List<string>() { sID, SECURITYCODE, sREPORTDATE };
                Hashtable hsInsertedFieldName = new Hashtable();
                string[] aStockCode = new string[Stocks.Count];
                int iIndex = 0;
                foreach (Stock stock in Stocks)
                {
                    aStockCode[iIndex++] = stock.Code;
                }
                foreach (Indicator acurrentindicator in Indicators)
                {
                    if (acurrentindicator.DataSourceName == dataSource)
                    {
                        if (!lFields.Contains(acurrentindicator.ENName))
                        {
                            lFields.Add(acurrentindicator.ENName);
                        }
                    }
                }
                dt.Filters.Add(Expression.In(SECURITYCODE, aStockCode));
                if (!dSourceAttribute.ContainsKey(dataSource))
                {
                    dSourceAttribute.Add(dataSource, sourceProperty);
                }
                string tableName = dataSource;
                // These sources are queried through SourceInsteadSpecial, but the result table
                // keeps the original source name. That lets the returned tables still be matched
                // back to their indicators by name.
                if (SourceSpecial.Contains(dataSource + ","))
                {
                    dataSource = SourceInsteadSpecial;
                }
                dt.DataSource = dataSource;
                dt.DataTableName = tableName;

                // The date range starts one year before the earliest chosen period so that
                // year-on-year bases are included. It is pulled back further when the base date is
                // earlier still. listDate must not be empty, because element 0 is read.
                minDate = listDate[0];
                maxDate = listDate[0];
                foreach (DateTime acurrentdate in listDate)
                {
                    if (acurrentdate < minDate)
                    {
                        minDate = acurrentdate;
                    }
                    if (acurrentdate > maxDate)
                    {
                        maxDate = acurrentdate;
                    }
                }
                //候选报表日期往前退一年
                minDate = minDate.AddYears(-1);

                //如果查询器的初始化日期小于minDate，就使用查询器的时间为minDate
                if (dtBaseDate != DateTime.MinValue)
                {
                    if (minDate > dtBaseDate)
                    {
                        minDate = dtBaseDate;
                    }
                }
                dt.Filters.Add(Expression.Ge(sREPORTDATE, minDate));
                dt.Filters.Add(Expression.Le(sREPORTDATE, maxDate));
                dt.Fields = lFields.ToArray();
                // Only sources on the COMBINETYPE list get the consolidated or parent filter. The
                // other sources return data without that distinction.
                if (sourceProperty.WithCOMBINETYPE)
                {
                    string type = string.Empty;
                    if (eReportType == EnumReportType.Merge)
                    {
                        type = "合并";
                    }
                    else
                    {
                        type = "母公司";
                    }
                    dt.Filters.Add(Expression.Eq("COMBINETYPE", type));
                }
                lDataTransmission.Add(dt);
            }

            //按指标类型分类
            List<Indicator> listIndexService = new List<Indicator>();
            List<Indicator> listStatistics = new List<Indicator>();
            List<Indicator> listSource = new List<Indicator>();
            foreach (Indicator ind in Indicators)
            {
                // IndicatorType is trimmed before comparing, so a null IndicatorType throws here.
                if (ind.IndicatorType.Trim().Equals("1"))
                {
                    listIndexService.Add(ind);
                }
                else if (ind.StaticName != null && ind.StaticName != string.Empty)
                {
                    listStatistics.Add(ind);
                }
                else
                {
                    listSource.Add(ind);
                }
            }

            //需要查询的日期：本期、上期、去年同期及基期
            List<DateTime> queryDates = new List<DateTime>();
            foreach (DateTime date in listDate)
            {
                if (!queryDates.Contains(date))
                {
                    queryDates.Add(date);
                }
                // Extra dates are fetched so every chosen period has its comparison bases
                // available: the previous quarter's end (06-30 -> 03-31, the date the 环比 lookup
                // reads), twelve months back and the base date. This list is
                // deduplicated, which GetData relies on, because its row cache throws on a
                // repeated stock and date.
                DateTime lastQuarterDate = date.AddDays(1).AddMonths(-3).AddDays(-1);
                if (!queryDates.Contains(lastQuarterDate))
                {
                    queryDates.Add(lastQuarterDate);
                }
                // AddMonths(-12) lands on the same day as the AddYears(-1) used for the
                // year-on-year lookup. For example, 2024-02-29 becomes 2023-02-28 in both cases.
                DateTime lastYearDate = date.AddMonths(-12);
                if (!queryDates.Contains(lastYearDate))
                {
                    queryDates.Add(lastYearDate);
                }
            }
            // The base date is added without a check for DateTime.MinValue. An unset base date
            // still becomes one more query date, and so one more row per stock in GetData's grid.
            if (!queryDates.Contains(dtBaseDate))
            {
                queryDates.Add(dtBaseDate);
            }
            // These strings become the REPORTDATE text of GetData's rows, the date part of its row
            // keys and the table names of its source request. All three therefore depend on this
            // one yyyy-MM-dd format.
            List<string> listTime = new List<string>();
            foreach (DateTime date in queryDates)
            {
                listTime.Add(date.ToString("yyyy-MM-dd"));
            }

            // Suffixed codes are what the indicator service and the source request receive in
            // their $secucode line, and what GetData keys its prefilled rows by.
            List<string> stockCodes = new List<string>();
            Dictionary<string, string> dicStockCodeAndSuffix = new Dictionary<string, string>();
            foreach (Stock stock in Stocks)
            {
                stockCodes.Add(stock.CodeWithSuffix);
                // The map goes from the bare code (the part before the first dot) to the code with
                // its suffix. Two stocks sharing a bare code would make Add throw.
                dicStockCodeAndSuffix.Add(stock.CodeWithSuffix.Split(new char[] { '.' })[0], stock.CodeWithSuffix);
            }
            // The value 1 means consolidated and 2 means parent statements. GetData writes it into
            // indicator parameters of type "115".
            int reportType = 1;
            if (eReportType == EnumReportType.Merge)
            {
                reportType = 1;
            }
            else
            {
                reportType = 2;
            }
            // Indicators are split three ways before the query. IndicatorType "1" goes to the
            // indicator service. A non-empty StaticName goes to the statistics query. Everything
            // else is fetched as source codes.
            DataTable queryTable = GetData(listIndexService, listStatistics, listSource, listTime, stockCodes, dicStockCodeAndSuffix, reportType);

            DataTable reportDataTable;
            // Indexes the display rows by code, indicator and date text, so the comparison pass
            // can find a base row without scanning the table. In this path each key holds one row,
            // because GetData yields one row per stock and date and one column per indicator name.
            Dictionary<string, List<DataRow>> memoryCache = new Dictionary<string, List<DataRow>>();
            DataTable dtDisplay = CreateAspectRatioAnalysisTableStructure();
            // The grid is walked stock by stock and date by date, and display rows are appended in
            // that order. Each grid row fans out into as many display rows as there are indicator
            // columns.
            foreach (System.Data.DataRow rowData in queryTable.Rows)
            {
                foreach (System.Data.DataColumn columnData in queryTable.Columns)
                {
                    // Every column other than the key columns is one indicator, so each query row
                    // becomes one display row per indicator. The skip list also names columns that
                    // the query table may not carry, which does no harm.
                    if (columnData.ColumnName != SECURITYCODE && columnData.ColumnName != sREPORTDATE && columnData.ColumnName != sCHANGEDATE && columnData.ColumnName != sID)
                    {
                        //数据表赋值
                        DataRow newRow = dtDisplay.NewRow();
                        // The code written here is the suffixed code that GetData put into its
                        // first column.
                        newRow[SECURITYCODE] = rowData[SECURITYCODE].ToString();
                        newRow[sENName] = columnData.ColumnName;
                        newRow[sREPORTDATE] = rowData[sREPORTDATE];

                        //记录中文名称
                        foreach (Indicator acurrentindicator in Indicators)
                        {
                            if (acurrentindicator.ENName == columnData.ColumnName)
                            {
                                newRow[sName] = acurrentindicator.CNName;
                                break;
                            }
                        }

                        //记录结果值
                        if (rowData[columnData.ColumnName].ToString() != string.Empty)
                        {
                            newRow[RESULT] = rowData[columnData.ColumnName].ToString();
                        }
                        else
                        {
                            newRow[RESULT] = IllegalValueAvatar;
                        }
                        // The row is added to the table before it is cached, and the cache holds
                        // that same row. The comparison pass therefore reads its base values from
                        // rows that live in dtDisplay.
                        dtDisplay.Rows.Add(newRow);
                        // 将记录添加到缓存里
                        string key = newRow[SECURITYCODE] + "," + newRow[sENName] + "," + newRow[sREPORTDATE];
                        List<DataRow> rows = null;
                        if (memoryCache.TryGetValue(key, out rows))
                        {
                            rows.Add(newRow);
                        }
                        else
                        {
                            rows = new List<DataRow>();
                            rows.Add(newRow);
                            memoryCache.Add(key, rows);
                        }
                    }
                }
            }

            //计算同比、环比及定基比增长情况
            reportDataTable = dtDisplay.Clone();
            // Both accumulators are reset before each of the three comparisons. A value computed
            // for year-on-year therefore cannot carry into the quarter or base step when a later
            // parse fails.
            double doubleResultColumn = 0;
            double doubleChangeColumn = 0;
            for (int i = 0; i < dtDisplay.Rows.Count; i++)
            {
                string detail = dtDisplay.Rows[i][sREPORTDATE].ToString();

                // Rows with an empty report date are dropped here. DateTime.Parse then reads back
                // the default text of the DateTime cell, so the check against listDate compares
                // exact values, time of day included.
                if (!(detail == string.Empty))
                {
                    DateTime reportDate = DateTime.Parse(detail);
                    bool isExisted = false;
                    foreach (DateTime temp in listDate)
                    {
                        if (temp == reportDate)
                        {
                            isExisted = true;
                            break;
                        }
                    }
                    // Only rows for the periods the user chose reach the report. Rows fetched for
                    // the prior quarter, prior year or base date exist only to serve as comparison
                    // sources.
                    if (isExisted)
                    {
                        DataRow newRow = reportDataTable.NewRow();
                        // Copying the whole item array carries the ID, code, names and result
                        // across. The growth columns are overwritten only where a base row is
                        // found; otherwise they keep the DBNull they had in dtDisplay.
                        newRow.ItemArray = dtDisplay.Rows[i].ItemArray;
                        //-----------------------------------------------------------------------同比增长=本期数据-去年同期金额 
                        doubleResultColumn = 0;
                        doubleChangeColumn = 0;
                        DateTime lastYear = reportDate.AddYears(-1);
                        List<DataRow> targetRow = null;
                        // The year-on-year source is the same code and indicator one calendar year
                        // earlier. For example, 2023-06-30 looks up 2022-06-30.
                        string sSelect = string.Format(sSelectFormat, dtDisplay.Rows[i][SECURITYCODE].ToString(), dtDisplay.Rows[i][sENName].ToString(), lastYear);

                        if (memoryCache.TryGetValue(sSelect, out targetRow))
                        {
                            string targetRowData = string.Empty;
                            string sourceRowData = string.Empty;
                            // Only the first cached row for a key is used as the comparison base.
                            // Further rows with the same code, indicator and date are ignored.
                            if (targetRow != null && targetRow.Count > 0)
                            {
                                targetRowData = dtDisplay.Rows[i][RESULT].ToString();
                                sourceRowData = targetRow[0].ItemArray[dtDisplay.Columns.IndexOf(RESULT)].ToString();
                                if (targetRowData != IllegalValueAvatar && sourceRowData != IllegalValueAvatar)
                                {
                                    double target;
                                    double source;
                                    // When either text does not parse as a number, none of the
                                    // placeholder tests below fires. The change and the rate are
                                    // then written as 0.
                                    if (double.TryParse(targetRowData, out target) && double.TryParse(sourceRowData, out source))
                                    {
                                        doubleResultColumn = target - source;
                                        // Change and rate are current minus base, then divided by
                                        // base times 100. For example, 120 against 100 gives 20
                                        // and 20. A base of 0 makes the rate infinite, or NaN when
                                        // both values are 0, and the branches below replace that
                                        // with IllegalValueAvatar.
                                        doubleChangeColumn = doubleResultColumn / source * 100;
                                    }
                                }
                            }
                            // The placeholder is written when either side holds the placeholder or
                            // the current value is empty. When no base row exists at all, the
                            // growth columns keep DBNull rather than the placeholder.
                            if ((targetRowData == IllegalValueAvatar) || (sourceRowData == IllegalValueAvatar) || targetRow.Count <= 0 || ((targetRowData == string.Empty) && (targetRow.Count > 0)))
                            {
                                newRow[TBZZ] = IllegalValueAvatar;
                                newRow[TBZZL] = IllegalValueAvatar;
                            }
                            else
                            {
                                newRow[TBZZ] = doubleResultColumn;
                                // The change is written even when the rate cannot be. For example,
                                // 50 against a base of 0 gives a change of 50 and a rate shown as
                                // the placeholder.
                                if (double.IsNaN(doubleChangeColumn))
                                {
                                    newRow[TBZZL] = IllegalValueAvatar;
                                }
                                else if (double.IsInfinity(doubleChangeColumn))
                                {
                                    newRow[TBZZL] = IllegalValueAvatar;
                                }
                                else
                                {
                                    newRow[TBZZL] = doubleChangeColumn;
                                }
                            }
                        }


                        //-----------------------------------------------------------------------环比增长=本期数据-上期金额
                        doubleResultColumn = 0;
                        doubleChangeColumn = 0;
                        // The previous quarter is taken three months back and snapped to the
                        // quarter's last day, because AddMonths keeps the day number. For example,
                        // 2023-06-30 becomes 2023-03-30 and is corrected to 2023-03-31. 2023-09-30
                        // becomes 2023-06-30 and needs no change. Months that are not quarter ends
                        // are left as computed.
                        DateTime _year = reportDate.AddMonths(-3);
                        if (_year.Month == 12)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 31);
                        }
                        else if (_year.Month == 9)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 30);
                        }
                        else if (_year.Month == 6)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 30);
                        }
                        else if (_year.Month == 3)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 31);
                        }
                        //查询上一个日期
                        sSelect = string.Format(sSelectFormat, dtDisplay.Rows[i][SECURITYCODE].ToString(), dtDisplay.Rows[i][sENName].ToString(), _year);
                        targetRow = null;
                        // For quarter-end periods the date built above equals the lastQuarterDate
                        // added to the query dates. For example, 2023-03-31 gives 2022-12-31 on
                        // both sides, so the base row has been fetched.
                        if (memoryCache.TryGetValue(sSelect, out targetRow))
                        {
                            string targetRowData = string.Empty;
                            string sourceRowData = string.Empty;
                            if (targetRow != null && targetRow.Count > 0)
                            {
                                targetRowData = dtDisplay.Rows[i][RESULT].ToString();
                                sourceRowData = targetRow[0].ItemArray[dtDisplay.Columns.IndexOf(RESULT)].ToString();
                                if (targetRowData != IllegalValueAvatar && sourceRowData != IllegalValueAvatar)
                                {
                                    double target;
                                    double source;
                                    if (double.TryParse(targetRowData, out target) && double.TryParse(sourceRowData, out source))
                                    {
                                        doubleResultColumn = target - source;
                                        doubleChangeColumn = doubleResultColumn / source * 100;
                                    }
                                }
                            }
                            if ((targetRowData == IllegalValueAvatar) || (sourceRowData == IllegalValueAvatar) || targetRow.Count <= 0 || ((targetRowData == string.Empty) && (targetRow.Count > 0)))
                            {
                                newRow[HBZZ] = IllegalValueAvatar;
                                newRow[HBZZL] = IllegalValueAvatar;
                            }
                            else
                            {
                                newRow[HBZZ] = doubleResultColumn;
                                if (double.IsNaN(doubleChangeColumn))
                                {
                                    newRow[HBZZL] = IllegalValueAvatar;
                                }
                                else if (double.IsInfinity(doubleChangeColumn))
                                {
                                    newRow[HBZZL] = IllegalValueAvatar;
                                }
                                else
                                {
                                    newRow[HBZZL] = doubleChangeColumn;
                                }
                            }
                        }

                        //定基比增长=本期数据-基期数据
                        doubleResultColumn = 0;
                        doubleChangeColumn = 0;
                        // The fixed-base comparison always measures against dtBaseDate, whichever
                        // period the row belongs to. The row for the base period itself therefore
                        // gets a change of 0.
                        sSelect = string.Format(sSelectFormat, dtDisplay.Rows[i][SECURITYCODE].ToString(), dtDisplay.Rows[i][sENName].ToString(), dtBaseDate);
                        targetRow = null;
                        // The key uses dtBaseDate as it is, time of day included. The fetched
                        // REPORTDATE values are bare dates parsed from yyyy-MM-dd text, so the
                        // lookup finds the base row only when dtBaseDate has no time part.
                        if (memoryCache.TryGetValue(sSelect, out targetRow))
                        {
                            string targetRowData = string.Empty;
                            string sourceRowData = string.Empty;
                            if (targetRow != null && targetRow.Count > 0)
                            {
                                targetRowData = dtDisplay.Rows[i][RESULT].ToString();
                                sourceRowData = targetRow[0].ItemArray[dtDisplay.Columns.IndexOf(RESULT)].ToString();
                                // Unlike the other two comparisons, this one also refuses empty
                                // strings on either side before parsing.
                                if (targetRowData != IllegalValueAvatar && sourceRowData != IllegalValueAvatar && targetRowData != string.Empty && sourceRowData != string.Empty)
                                {
                                    double target;
                                    double source;
                                    if (double.TryParse(targetRowData, out target) && double.TryParse(sourceRowData, out source))
                                    {
                                        doubleResultColumn = target - source;
                                        doubleChangeColumn = doubleResultColumn / source * 100;
                                    }
                                }
                            }
                            if ((targetRowData == IllegalValueAvatar) || (sourceRowData == IllegalValueAvatar) || targetRow.Count <= 0 || ((targetRowData == string.Empty) && (targetRow.Count > 0)))
                            {
                                newRow[DJZZ] = IllegalValueAvatar;
                                newRow[DJZZL] = IllegalValueAvatar;
                            }
                            else
                            {
                                newRow[DJZZ] = doubleResultColumn;
                                if (double.IsNaN(doubleChangeColumn))
                                {
                                    newRow[DJZZL] = IllegalValueAvatar;
                                }
                                else if (double.IsInfinity(doubleChangeColumn))
                                {
                                    newRow[DJZZL] = IllegalValueAvatar;
                                }
                                else
                                {
                                    newRow[DJZZL] = doubleChangeColumn;
                                }
                            }
                        }
                        reportDataTable.Rows.Add(newRow);
                    }
                }
            }

            //--------------计算求和与平均值
            DataTable reportDataTableCopy = reportDataTable.Clone();
            Dictionary<string, List<DataRow>> reportCache = new Dictionary<string, List<DataRow>>();
            foreach (DataRow dr in reportDataTable.Rows)
            {
                // Sum and average are grouped per code and indicator across all chosen periods.
                string key = dr[SECURITYCODE] + "," + dr[sENName];
                if (!reportCache.ContainsKey(key))
                {
                    reportCache[key] = new List<DataRow>();
                }
                reportCache[key].Add(dr);
            }
            bool isNew;
            foreach (List<DataRow> items in reportCache.Values)
            {
                doubleResultColumn = 0;
                isNew = false;
                for (int i = 0; i < items.Count; i++)
                {
                    string strResultColumn = items[i][RESULT].ToString();
                    // If any period in a group has an empty result, the whole group gets the
                    // placeholder for sum and average. The loop stops there, and any partial sum
                    // is discarded.
                    if (strResultColumn == string.Empty)
                    {
                        isNew = true;
                        break;
                    }
                    double value;
                    // A result that is not empty but does not parse is left out of the sum, while
                    // the group still receives numeric values.
                    if (strResultColumn != string.Empty && double.TryParse(strResultColumn, out value))
                    {
                        doubleResultColumn += value;
                    }
                }
                // Every row of a group receives the same sum and average. That is why the layout
                // builders can read both from the row of any one period.
                foreach (DataRow item in items)
                {
                    if (isNew)
                    {
                        item[sSUM] = IllegalValueAvatar;
                        item[sAVG] = IllegalValueAvatar;
                    }
                    else
                    {
                        item[sSUM] = doubleResultColumn;
                        // The average divides by the number of chosen periods, not by the number
                        // of rows found. For example, values 10, 20 and 30 over three periods give
                        // a sum of 60 and an average of 20. If one period had no row, the sum
                        // would still be divided by 3.
                        item[sAVG] = doubleResultColumn / listDate.Count;
                    }
                    // Rows are copied by value into a fresh table so that reportDataTable can be
                    // disposed. The output ends up ordered by group rather than by the original
                    // row order.
                    reportDataTableCopy.Rows.Add(item.ItemArray);
                }
            }
            reportDataTable.Dispose();
            reportCache.Clear();
            return reportDataTableCopy;
        }

        /// <summary>
        /// 根据对象的Code得到查询结果数据集
        /// </summary>
        private DataTable GetData(List<Indicator> listIndexService, List<Indicator> listStatistics, List<Indicator> listSource, List<string> listTime, List<string> Stocks, Dictionary<string, string> dicStockCodeAndSuffix, int ReportType)
        {
            DataTable result = new DataTable();
            StringBuilder sbStocks = new StringBuilder();
            foreach (string acurrentstock in Stocks)
            {
                sbStocks.Append(acurrentstock);
                sbStocks.Append(",");
            }
            // Stocks must not be empty. The trailing comma is trimmed with Remove, which throws on
            // an empty builder.
            sbStocks.Remove(sbStocks.Length - 1, 1);
            string stocks = sbStocks.ToString();
            //创建表头
            #region 创建table
            result.Columns.Add("SECURITYCODE", typeof(string));
            result.Columns.Add("REPORTDATE", typeof(string));
            foreach (Indicator ind in listIndexService)
            {
                // A name shared by indicators of different kinds gets one column, and all of them
                // write into it.
                if (!result.Columns.Contains(ind.ENName))
                {
                    result.Columns.Add(ind.ENName, typeof(string));
                }
            }
            foreach (Indicator ind in listStatistics)
            {
                if (!result.Columns.Contains(ind.ENName))
                {
                    result.Columns.Add(ind.ENName, typeof(string));
                }
            }
            foreach (Indicator ind in listSource)
            {
                if (!result.Columns.Contains(ind.ENName))
                {
                    result.Columns.Add(ind.ENName, typeof(string));
                }
            }

            //创建每一行
            #endregion
            Dictionary<string, DataRow> memoryCache = new Dictionary<string, DataRow>();
            DataRow dr;
            string key;
            // One row is pre-created for every stock and date pair. All three query kinds then
            // write into these rows through the cache keyed by suffixed code plus date text. The
            // result therefore has exactly stocks × dates rows, with empty cells where nothing
            // came back.
            foreach (string stockCode in Stocks)
            {
                foreach (string date in listTime)
                {
                    dr = result.NewRow();
                    dr[0] = stockCode;
                    dr[1] = date;
                    result.Rows.Add(dr);
                    memoryCache.Add(stockCode + date, dr);
                }

            }
            // Skipped when no indicator uses the indicator service, so no request of this kind is
            // sent.
            if (listIndexService.Count > 0)
            {
                //创建一个唯一表名，并执行返回值
                Guid gid = Guid.NewGuid();
                string tableName = gid.ToString();
                foreach (Indicator ind in listIndexService)
                {
                    string dateName = "ReportDate";
                    List<ObjectParamter> objParamterList = new List<ObjectParamter>();
                    //执行语句的参数
                    StringBuilder acurrentparameterstring = new StringBuilder();
                    // Without a parameter string, the request carries only the code list, the
                    // table name and the date.
                    if (ind.parameter != null && ind.parameter.Length > 0)
                    {
                        // The stored JSON is deserialised into a list. Its entries are adjusted in
                        // place and then rendered into Name=Value pairs.
                        objParamterList = JSONHelper.DeserializeObject<List<ObjectParamter>>(ind.parameter);
                        foreach (ObjectParamter objP in objParamterList)
                        {
                            // Type "115" takes the report type chosen above. Type "314" turns the
                            // text before adjustment or after adjustment into 1 or 2. Other values
                            // pass through unchanged.
                            if (objP.Type.Equals("115"))
                            {
                                objP.DefaultValue = ReportType;
                            }
                            if (objP.Type.Equals("314"))
                            {
                                //调整前
                                if (objP.DefaultValue.Equals("调整前"))
                                {
                                    objP.DefaultValue = 1;
                                }
                                else if (objP.DefaultValue.Equals("调整后"))
                                {
                                    objP.DefaultValue = 2;
                                }
                            }
                            // Date parameters are skipped because the date is appended per call
                            // from listTime. Type "261" is skipped as well.
                            if (objP.Name == "ReportDate" || objP.Name == "EndDate" || objP.Type == "261")
                            {
                                continue;
                            }
                            // Each pair is the trimmed name, an equals sign, the value's own text
                            // and a comma. For example, a type "115" entry renders as its name
                            // followed by =1, for consolidated statements.
                            acurrentparameterstring.AppendFormat("{0}=" + "{1}" + ",", objP.Name.Trim(), objP.DefaultValue);
                            
                        }
                        if (acurrentparameterstring.Length > 0)
                        {
                            // Drops the comma after the last pair.
                            acurrentparameterstring.Remove(acurrentparameterstring.Length - 1, 1);
                        }
                    }
                    // The date key is sent as EndDate when the indicator declares such a
                    // parameter, and as ReportDate otherwise, also when there is no parameter text.
                    if (ind.parameter != null && ind.parameter.Contains("\"Name\":\"EndDate\""))
                    {
                        dateName = "EndDate";
                    }
                    // The same parameter text is reused for every date. Only the date value in the
                    // request changes.
                    foreach (string date in listTime)
                    {
                        // One request is sent per indicator and per date. The parameter list ends
                        // without a trailing comma after the trim above.
                        string indexServiceDataSource = "$-fun" + Environment.NewLine + "$name=" + ind.Code + Environment.NewLine + "$secucode=" + stocks + Environment.NewLine + "$KeyField=" + "SECURITYCODE" + ","
                                                                     + "TableName=" + tableName + "," + dateName + "=" + date + ", " + acurrentparameterstring;
                        // The empty DataSet created here is what remains when every attempt fails.
                        // The Tables check below then skips this date.
                        DataSet acurrentresult = new DataSet();
                        try
                        {
                            acurrentresult = dataQuery.QueryIndicate(indexServiceDataSource) as DataSet;
                        }
                        catch (Exception)
                        {
                            // After the first failure, up to three more attempts are made. The
                            // loop stops at the first success, and every exception is swallowed.
                            for (int i = 0; i < 3; i++)
                            {
                                try
                                {
                                    acurrentresult = dataQuery.QueryIndicate(indexServiceDataSource) as DataSet;
                                    break;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        if (acurrentresult.Tables.Count > 0)
                        {
                            // The value column is assumed to be column 1 of the first returned
                            // table, after the code. The SecuCode value is used with its suffix as
                            // the cache key, and an unknown code makes the indexer throw.
                            string columnName = acurrentresult.Tables[0].Columns[1].ColumnName;
                            // Every row of the first returned table writes one cell. The value
                            // lands under the result's own column name, so that name must also be
                            // a column of result, that is, some indicator's ENName.
                            foreach (DataRow drowdataResult in acurrentresult.Tables[0].Rows)
                            {
                                key = drowdataResult["SecuCode"].ToString() + date;
                                memoryCache[key][columnName] = drowdataResult[columnName];
                            }


                        }
                    }
                }
            }

            if (listSource.Count > 0)
            {
                //指标源代码
                StringBuilder sbIndicatorSourceCode = new StringBuilder();
                foreach (Indicator acurrentindicator in listSource)
                {
                    sbIndicatorSourceCode.Append(acurrentindicator.Code);
                    sbIndicatorSourceCode.Append(",");
                }
                sbIndicatorSourceCode.Remove(sbIndicatorSourceCode.Length - 1, 1);
                string acurrentindicatorcode = sbIndicatorSourceCode.ToString();
                DataSet acurrentDataSet;
                StringBuilder sbKeyField = new StringBuilder();
                // One request covers every source indicator and every date. Each KeyField line
                // names its table after the date, so every returned table's TableName is a date
                // string that matches the cache keys.
                foreach (string acurrenttime in listTime)
                {
                    // The table name and the CHANGEDATE value are the same date string, and that
                    // is what lets each returned table be matched to a cache key.
                    string kfieldname = acurrenttime;
                    sbKeyField.AppendFormat("$KeyField=" + "SECURITYCODE" + ","
                                    + "TableName=" + "{0}" + ","
                                    + "CHANGEDATE=" + "{1}", kfieldname, acurrenttime);
                    sbKeyField.Append(Environment.NewLine);

                }
                // Only the final character of the last line break is trimmed.
                sbKeyField.Remove(sbKeyField.Length - 1, 1);
                string fieldstring = sbKeyField.ToString();
                string adataSource = "$-fun" + Environment.NewLine + "$name=" + acurrentindicatorcode + Environment.NewLine + "$secucode=" + stocks + Environment.NewLine
                                    + fieldstring;
                acurrentDataSet = new DataSet();
                // This request has no try block. A failure here propagates out of GetData and out
                // of its caller.
                acurrentDataSet = dataQuery.QueryIndicate(adataSource) as DataSet;
                if (acurrentDataSet.Tables.Count > 0)
                {
                    foreach (DataTable adatatable in acurrentDataSet.Tables)
                    {
                        // Column 1 of every returned table is both the value read and the grid
                        // column written, so it must carry an indicator's ENName.
                        string cname = adatatable.Columns[1].ColumnName;
                        string stockcode = string.Empty;
                        foreach (DataRow adataRow in adatatable.Rows)
                        {
                            // Source results carry the bare code. They are mapped back to the
                            // suffixed code used in the cache, and codes not in the selection are
                            // skipped.
                            if (dicStockCodeAndSuffix.TryGetValue(adataRow["SecuCode"].ToString(), out stockcode))
                            {
                                key = stockcode + adatatable.TableName;
                                // A table name that is not one of the listed date strings makes
                                // memoryCache[key] throw.
                                memoryCache[key][cname] = adataRow[cname];
                            }
                        }
                    }
                }
            }

            //需要统计的运算的指标
            if (listStatistics.Count > 0)
            {
                foreach (Indicator acurrentindicator in listStatistics)
                {
                    Guid gid = Guid.NewGuid();
                    string tableName = gid.ToString();
                    string aimColumnName = string.Empty;
                    DataTransmission adataTransmission = new DataTransmission();
                    adataTransmission.Filters = new List<Expression>();
                    adataTransmission.MaxResult = int.MaxValue;
                    adataTransmission.DataTableName = tableName;
                    List<string> acurrentqueryField = new List<string>();
                    // Only the code and the indicator's own field are requested. The CHANGEDATE
                    // read below must still be present in the result, or the read throws into the
                    // catch.
                    acurrentqueryField.Add("SECURITYCODE");
                    adataTransmission.DataSource = acurrentindicator.DataSourceName;
                    aimColumnName = acurrentindicator.ENName;
                    acurrentqueryField.Add(acurrentindicator.ENName);
                    if (acurrentindicator.StaticName != null && acurrentindicator.StaticName.Length > 0)
                    {
                        // StatisticsEngName is always set for this list, because it was filled by
                        // the non-empty StaticName test.
                        adataTransmission.StatisticsEngName = acurrentindicator.StaticName;
                    }
                    adataTransmission.DataTableName = tableName;
                    // With no filters, the request is not narrowed by code or date. The lookups
                    // below pick the selected codes and query dates out of whatever comes back.
                    adataTransmission.Filters.Clear();
                    ResultData resultData = null;
                    // One try block covers the request and every read of its result. Any failure
                    // leaves this indicator's column empty and moves on to the next statistic.
                    try
                    {
                        resultData = dataQuery.QueryStatics(adataTransmission);
                        DataSet cbiDataSet = resultData.Data;
                        DataTable cbiDataTable = cbiDataSet.Tables[0];

                        Dictionary<string, DataRow> stockAndDateRows = new Dictionary<string, DataRow>();
                        foreach (DataRow r in cbiDataTable.Rows)
                        {
                            // Rows are keyed by bare code plus CHANGEDATE as yyyy-MM-dd, the same
                            // format as listTime. A duplicate code and date in the result makes
                            // Add throw. That exception is then swallowed below, and the whole
                            // indicator is left empty.
                            stockAndDateRows.Add(r["SECURITYCODE"].ToString() + Convert.ToDateTime(r["CHANGEDATE"]).ToString("yyyy-MM-dd"), r);
                        }
                        string stockCode = string.Empty;
                        DataRow findRow = null;
                        foreach (string s in dicStockCodeAndSuffix.Keys)
                        {

                            if (dicStockCodeAndSuffix.TryGetValue(s, out stockCode))
                            {
                                // Only dates in listTime are looked up, so statistics rows for any
                                // other date are ignored.
                                foreach (string d in listTime)
                                {
                                    // The statistics result is looked up by bare code and written
                                    // under the suffixed code.
                                    string key1 = s + d;
                                    string key2 = stockCode + d;
                                    if (stockAndDateRows.TryGetValue(key1, out findRow))
                                    {
                                        memoryCache[key2][aimColumnName] = findRow[aimColumnName];
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Static variant of GetFinancialCompareData2 that fetches through one DataQuery.Query call
        /// instead of GetData. It builds one request per distinct data source, filtered by the
        /// stocks' bare codes and a REPORTDATE range. It then runs the same unpivot, comparison and
        /// summing steps on whatever tables come back. Report rows exist only for returned dates
        /// that are chosen periods, and comparison bases come only from the requested range.
        /// listDate must not be empty.
        /// </summary>
        public static DataTable GetFinancialCompareData(List<Indicator> Indicators, List<Stock> Stocks, List<DateTime> listDate, EnumDirection eDirection, EnumReportType eReportType, DateTime dtBaseDate)
        {
            string sAVG = EnumFinancialCompareField.AVG.ToString();
            string sCHANGEDATE = EnumFinancialCompareField.CHANGEDATE.ToString();
            string DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string sENName = EnumFinancialCompareField.ENNAME.ToString();
            string HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string sID = EnumFinancialCompareField.ID.ToString();
            string sName = EnumFinancialCompareField.NAME.ToString();
            string sREPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string RESULT = EnumFinancialCompareField.RESULT.ToString();
            string SECURITYCODE = EnumFinancialCompareField.SECURITYCODE.ToString();
            string sSUM = EnumFinancialCompareField.SUM.ToString();
            string TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string TBZZL = EnumFinancialCompareField.TBZZL.ToString();


            DataSet cbiDataSet = new DataSet();
            List<DataTransmission> lDataTransmission = new List<DataTransmission>();
            DataTransmission dt;

            //数据源分别+"$"+"所选证券" + "$" + "时间"
            //在加在TableNames中
            List<string> lTableNames = new List<string>();
            bool isInit = false;
            DateTime minDate;
            DateTime maxDate = DateTime.Now;
            foreach (Indicator ind in Indicators)
            {

                isInit = false;
                foreach (string source in lTableNames)
                {
                    if (source == ind.DataSourceName)
                    {
                        isInit = true;
                        break;
                    }
                }
                if (!isInit)
                {
                    lTableNames.Add(ind.DataSourceName);
                }
            }
            // Keyed by the original source name, which is also each request's DataTableName.
            // Result tables can therefore be matched back to their sources after the query.
            Dictionary<string, WeltaTia.Entity.SourceAttribute> dSourceAttribute = new Dictionary<string, WeltaTia.Entity.SourceAttribute>();
            for (int i = 0; i < lTableNames.Count; i++)
            {
                string dataSource = lTableNames[i];
                WeltaTia.Entity.SourceAttribute sourceProperty = new WeltaTia.Entity.SourceAttribute();
                // Flags sources on the COMBINETYPE list. The flag adds the consolidated-or-parent
                // filter to their request further down.
                if (SourceWithCOMBINETYPE.Contains(dataSource + ","))
                {
                    sourceProperty.WithCOMBINETYPE = true;
                }
                dt = new DataTransmission();
                dt.MaxResult = int.MaxValue;
                dt.Filters = new List<Expression>();

                // ID, SECURITYCODE and REPORTDATE come first in every request. The fields of this
                // source's indicators follow, each one once.
                List<string> lFields = new List<string>() { sID, SECURITYCODE, sREPORTDATE };
                Hashtable hsInsertedFieldName = new Hashtable();
                // This path filters on the bare Code, not on the suffixed code used by GetData.
                string[] aStockCode = new string[Stocks.Count];
                int iIndex = 0;
                foreach (Stock stock in Stocks)
                {
                    aStockCode[iIndex++] = stock.Code;
                }
                foreach (Indicator acurrentindicator in Indicators)
                {
                    if (acurrentindicator.DataSourceName == dataSource)
                    {
                        if (!lFields.Contains(acurrentindicator.ENName))
                        {
                            lFields.Add(acurrentindicator.ENName);
                        }
                    }
                }
                dt.Filters.Add(Expression.In(SECURITYCODE, aStockCode));
                if (!dSourceAttribute.ContainsKey(dataSource))
                {
                    dSourceAttribute.Add(dataSource, sourceProperty);
                }
                string tableName = dataSource;
                if (SourceSpecial.Contains(dataSource + ","))
                {
                    dataSource = SourceInsteadSpecial;
                }
                dt.DataSource = dataSource;
                dt.DataTableName = tableName;

                // The range spans the chosen periods and starts one year before the earliest. For
                // example, periods 2023-03-31 and 2023-06-30 give 2022-03-31 to 2023-06-30. That
                // covers both year-on-year bases and the quarter before each period.
                minDate = listDate[0];
                maxDate = listDate[0];
                foreach (DateTime acurrentdate in listDate)
                {
                    if (acurrentdate < minDate)
                    {
                        minDate = acurrentdate;
                    }
                    if (acurrentdate > maxDate)
                    {
                        maxDate = acurrentdate;
                    }
                }
                //候选报表日期往前退一年
                minDate = minDate.AddYears(-1);

                //如果查询器的初始化日期小于minDate，就使用查询器的时间为minDate
                if (dtBaseDate != DateTime.MinValue)
                {
                    if (minDate > dtBaseDate)
                    {
                        minDate = dtBaseDate;
                    }
                }
                dt.Filters.Add(Expression.Ge(sREPORTDATE, minDate));
                dt.Filters.Add(Expression.Le(sREPORTDATE, maxDate));
                dt.Fields = lFields.ToArray();
                // The filter text is the Chinese word for consolidated or for parent, compared
                // with the COMBINETYPE column of the source.
                if (sourceProperty.WithCOMBINETYPE)
                {
                    string type = string.Empty;
                    if (eReportType == EnumReportType.Merge)
                    {
                        type = "合并";
                    }
                    else
                    {
                        type = "母公司";
                    }
                    dt.Filters.Add(Expression.Eq("COMBINETYPE", type));
                }
                lDataTransmission.Add(dt);
            }
            // A new DataQuery is created for each call. This path does not use an instance's
            // service-provided one.
            DataQuery c = new DataQuery();

            try
            {
                // On failure the query is retried up to three more times and each attempt is
                // logged. If all of them fail, cbiDataSet stays empty and the method returns a
                // table with no rows.
                cbiDataSet = c.Query(lDataTransmission);
            }
            catch (Exception aex)
            {
                LogWriter.Write("财务纵比", aex.Message + "\n 尝试重新查询", LogScope.Debug);
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        cbiDataSet = c.Query(lDataTransmission);
                        LogWriter.Write("财务纵比", "第" + i + "次尝试成功" + "\n", LogScope.Debug);
                        break;
                    }
                    catch (Exception)
                    {
                        LogWriter.Write("财务纵比", "第" + i + "次尝试失败" + "\n" + aex.Message, LogScope.Debug);
                    }
                }

            }


            DataTable reportDataTable;
            // Indexes display rows by code, indicator and date text for the comparison pass. A
            // source can return several rows for one code and date here. Each becomes its own
            // display row in the same list, and the comparisons take the first row of that list as
            // their base.
            Dictionary<string, List<DataRow>> memoryCache = new Dictionary<string, List<DataRow>>();
            DataTable dtDisplay = CreateAspectRatioAnalysisTableStructure();
            for (int i = 0; i < cbiDataSet.Tables.Count; i++)
            {
                WeltaTia.Entity.SourceAttribute sourceProperty;
                // Returned tables are matched by name against the original source names. Any table
                // whose name is not among them is skipped.
                dSourceAttribute.TryGetValue(cbiDataSet.Tables[i].TableName, out sourceProperty);
                if (sourceProperty == null)
                {
                    continue;
                }

                foreach (System.Data.DataRow rowData in cbiDataSet.Tables[i].Rows)
                {
                    // Every column that is not a key column becomes one display row per source
                    // row. That includes any column the source returns beyond the requested
                    // fields.
                    foreach (System.Data.DataColumn columnData in cbiDataSet.Tables[i].Columns)
                    {
                        if (columnData.ColumnName != SECURITYCODE && columnData.ColumnName != sREPORTDATE && columnData.ColumnName != sCHANGEDATE && columnData.ColumnName != sID)
                        {
                            //数据表赋值
                            DataRow newRow = dtDisplay.NewRow();
                            // This path also copies ID from the source row, which the
                            // GetData-based path does not fill.
                            newRow[sID] = rowData[sID].ToString();
                            // SECURITYCODE is copied as the source returned it. The layout lookups
                            // by stock.Code match it only when that is the bare code the request
                            // filtered on.
                            newRow[SECURITYCODE] = rowData[SECURITYCODE].ToString();
                            newRow[sENName] = columnData.ColumnName;
                            // The source's REPORTDATE goes into the DateTime column, and its
                            // default text then becomes the date part of the cache key.
                            newRow[sREPORTDATE] = rowData[sREPORTDATE];

                            //记录中文名称
                            foreach (Indicator acurrentindicator in Indicators)
                            {
                                if (acurrentindicator.ENName == columnData.ColumnName)
                                {
                                    newRow[sName] = acurrentindicator.CNName;
                                    break;
                                }
                            }

                            //记录结果值
                            if (rowData[columnData.ColumnName].ToString() != string.Empty)
                            {
                                newRow[RESULT] = rowData[columnData.ColumnName].ToString();
                            }
                            else
                            {
                                newRow[RESULT] = IllegalValueAvatar;
                            }
                            dtDisplay.Rows.Add(newRow);
                            // 将记录添加到缓存里
                            string key = newRow[SECURITYCODE] + "," + newRow[sENName] + "," + newRow[sREPORTDATE];
                            List<DataRow> rows = null;
                            if (memoryCache.TryGetValue(key, out rows))
                            {
                                rows.Add(newRow);
                            }
                            else
                            {
                                rows = new List<DataRow>();
                                rows.Add(newRow);
                                memoryCache.Add(key, rows);
                            }
                        }
                    }
                }
            }

            //计算同比、环比及定基比增长情况
            reportDataTable = dtDisplay.Clone();
            double doubleResultColumn = 0;
            double doubleChangeColumn = 0;
            for (int i = 0; i < dtDisplay.Rows.Count; i++)
            {
                string detail = dtDisplay.Rows[i][sREPORTDATE].ToString();

                if (!(detail == string.Empty))
                {
                    DateTime reportDate = DateTime.Parse(detail);
                    bool isExisted = false;
                    foreach (DateTime temp in listDate)
                    {
                        if (temp == reportDate)
                        {
                            isExisted = true;
                            break;
                        }
                    }
                    if (isExisted)
                    {
                        DataRow newRow = reportDataTable.NewRow();
                        newRow.ItemArray = dtDisplay.Rows[i].ItemArray;
                        //-----------------------------------------------------------------------同比增长=本期数据-去年同期金额 
                        doubleResultColumn = 0;
                        doubleChangeColumn = 0;
                        // The year-on-year date always lies inside the requested range, because
                        // the range starts one year before the earliest chosen period.
                        DateTime lastYear = reportDate.AddYears(-1);
                        List<DataRow> targetRow = null;
                        string sSelect = string.Format(sSelectFormat, dtDisplay.Rows[i][SECURITYCODE].ToString(), dtDisplay.Rows[i][sENName].ToString(), lastYear);

                        if (memoryCache.TryGetValue(sSelect, out targetRow))
                        {
                            string targetRowData = string.Empty;
                            string sourceRowData = string.Empty;
                            if (targetRow != null && targetRow.Count > 0)
                            {
                                targetRowData = dtDisplay.Rows[i][RESULT].ToString();
                                sourceRowData = targetRow[0].ItemArray[dtDisplay.Columns.IndexOf(RESULT)].ToString();
                                if (targetRowData != IllegalValueAvatar && sourceRowData != IllegalValueAvatar)
                                {
                                    double target;
                                    double source;
                                    if (double.TryParse(targetRowData, out target) && double.TryParse(sourceRowData, out source))
                                    {
                                        doubleResultColumn = target - source;
                                        // A negative base flips the sign of the rate. A value of
                                        // 100 against a base of -50 gives a change of 150 and a
                                        // rate of 150 / -50 * 100 = -300.
                                        doubleChangeColumn = doubleResultColumn / source * 100;
                                    }
                                }
                            }
                            // When either text fails to parse, the change and rate fall through to
                            // 0, as in the instance path.
                            if ((targetRowData == IllegalValueAvatar) || (sourceRowData == IllegalValueAvatar) || targetRow.Count <= 0 || ((targetRowData == string.Empty) && (targetRow.Count > 0)))
                            {
                                newRow[TBZZ] = IllegalValueAvatar;
                                newRow[TBZZL] = IllegalValueAvatar;
                            }
                            else
                            {
                                newRow[TBZZ] = doubleResultColumn;
                                if (double.IsNaN(doubleChangeColumn))
                                {
                                    newRow[TBZZL] = IllegalValueAvatar;
                                }
                                else if (double.IsInfinity(doubleChangeColumn))
                                {
                                    newRow[TBZZL] = IllegalValueAvatar;
                                }
                                else
                                {
                                    newRow[TBZZL] = doubleChangeColumn;
                                }
                            }
                        }


                        //-----------------------------------------------------------------------环比增长=本期数据-上期金额
                        doubleResultColumn = 0;
                        doubleChangeColumn = 0;
                        // For 2023-12-31, AddMonths gives 2023-09-30 because the day is clamped to
                        // the month's length, and the snap below keeps it at the 30th.
                        DateTime _year = reportDate.AddMonths(-3);
                        if (_year.Month == 12)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 31);
                        }
                        else if (_year.Month == 9)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 30);
                        }
                        else if (_year.Month == 6)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 30);
                        }
                        else if (_year.Month == 3)
                        {
                            _year = new DateTime(_year.Year, _year.Month, 31);
                        }
                        //查询上一个日期
                        sSelect = string.Format(sSelectFormat, dtDisplay.Rows[i][SECURITYCODE].ToString(), dtDisplay.Rows[i][sENName].ToString(), _year);
                        targetRow = null;
                        if (memoryCache.TryGetValue(sSelect, out targetRow))
                        {
                            string targetRowData = string.Empty;
                            string sourceRowData = string.Empty;
                            if (targetRow != null && targetRow.Count > 0)
                            {
                                targetRowData = dtDisplay.Rows[i][RESULT].ToString();
                                sourceRowData = targetRow[0].ItemArray[dtDisplay.Columns.IndexOf(RESULT)].ToString();
                                if (targetRowData != IllegalValueAvatar && sourceRowData != IllegalValueAvatar)
                                {
                                    double target;
                                    double source;
                                    if (double.TryParse(targetRowData, out target) && double.TryParse(sourceRowData, out source))
                                    {
                                        doubleResultColumn = target - source;
                                        doubleChangeColumn = doubleResultColumn / source * 100;
                                    }
                                }
                            }
                            if ((targetRowData == IllegalValueAvatar) || (sourceRowData == IllegalValueAvatar) || targetRow.Count <= 0 || ((targetRowData == string.Empty) && (targetRow.Count > 0)))
                            {
                                newRow[HBZZ] = IllegalValueAvatar;
                                newRow[HBZZL] = IllegalValueAvatar;
                            }
                            else
                            {
                                newRow[HBZZ] = doubleResultColumn;
                                if (double.IsNaN(doubleChangeColumn))
                                {
                                    newRow[HBZZL] = IllegalValueAvatar;
                                }
                                else if (double.IsInfinity(doubleChangeColumn))
                                {
                                    newRow[HBZZL] = IllegalValueAvatar;
                                }
                                else
                                {
                                    newRow[HBZZL] = doubleChangeColumn;
                                }
                            }
                        }

                        //定基比增长=本期数据-基期数据
                        doubleResultColumn = 0;
                        doubleChangeColumn = 0;
                        // The base row comes from the same ranged request, whose upper bound is
                        // the latest chosen period and is not widened for the base date. When no
                        // row with that date came back, DJZZ and DJZZL keep DBNull.
                        sSelect = string.Format(sSelectFormat, dtDisplay.Rows[i][SECURITYCODE].ToString(), dtDisplay.Rows[i][sENName].ToString(), dtBaseDate);
                        targetRow = null;
                        if (memoryCache.TryGetValue(sSelect, out targetRow))
                        {
                            string targetRowData = string.Empty;
                            string sourceRowData = string.Empty;
                            if (targetRow != null && targetRow.Count > 0)
                            {
                                targetRowData = dtDisplay.Rows[i][RESULT].ToString();
                                sourceRowData = targetRow[0].ItemArray[dtDisplay.Columns.IndexOf(RESULT)].ToString();
                                if (targetRowData != IllegalValueAvatar && sourceRowData != IllegalValueAvatar && targetRowData != string.Empty && sourceRowData != string.Empty)
                                {
                                    double target;
                                    double source;
                                    if (double.TryParse(targetRowData, out target) && double.TryParse(sourceRowData, out source))
                                    {
                                        doubleResultColumn = target - source;
                                        doubleChangeColumn = doubleResultColumn / source * 100;
                                    }
                                }
                            }
                            if ((targetRowData == IllegalValueAvatar) || (sourceRowData == IllegalValueAvatar) || targetRow.Count <= 0 || ((targetRowData == string.Empty) && (targetRow.Count > 0)))
                            {
                                newRow[DJZZ] = IllegalValueAvatar;
                                newRow[DJZZL] = IllegalValueAvatar;
                            }
                            else
                            {
                                newRow[DJZZ] = doubleResultColumn;
                                if (double.IsNaN(doubleChangeColumn))
                                {
                                    newRow[DJZZL] = IllegalValueAvatar;
                                }
                                else if (double.IsInfinity(doubleChangeColumn))
                                {
                                    newRow[DJZZL] = IllegalValueAvatar;
                                }
                                else
                                {
                                    newRow[DJZZL] = doubleChangeColumn;
                                }
                            }
                        }
                        // Report rows follow the order of dtDisplay, which is the order of the
                        // returned tables and their rows.
                        reportDataTable.Rows.Add(newRow);
                    }
                }
            }

            //--------------计算求和与平均值
            DataTable reportDataTableCopy = reportDataTable.Clone();
            Dictionary<string, List<DataRow>> reportCache = new Dictionary<string, List<DataRow>>();
            foreach (DataRow dr in reportDataTable.Rows)
            {
                // Every report row of a code and indicator joins the group. When a source returned
                // two rows for one period, both are added to the sum.
                string key = dr[SECURITYCODE] + "," + dr[sENName];
                if (!reportCache.ContainsKey(key))
                {
                    reportCache[key] = new List<DataRow>();
                }
                reportCache[key].Add(dr);
            }
            bool isNew;
            foreach (List<DataRow> items in reportCache.Values)
            {
                doubleResultColumn = 0;
                isNew = false;
                for (int i = 0; i < items.Count; i++)
                {
                    string strResultColumn = items[i][RESULT].ToString();
                    if (strResultColumn == string.Empty)
                    {
                        isNew = true;
                        break;
                    }
                    double value;
                    if (strResultColumn != string.Empty && double.TryParse(strResultColumn, out value))
                    {
                        doubleResultColumn += value;
                    }
                }
                foreach (DataRow item in items)
                {
                    if (isNew)
                    {
                        item[sSUM] = IllegalValueAvatar;
                        item[sAVG] = IllegalValueAvatar;
                    }
                    else
                    {
                        item[sSUM] = doubleResultColumn;
                        // The average divides by listDate.Count whatever the group size. For
                        // example, two returned periods with 50 and 70, out of four chosen, give a
                        // sum of 120 and an average of 30.
                        item[sAVG] = doubleResultColumn / listDate.Count;
                    }
                    reportDataTableCopy.Rows.Add(item.ItemArray);
                }
            }
            reportDataTable.Dispose();
            reportCache.Clear();
            return reportDataTableCopy;
        }

        /// <summary>
        /// Builds the single-stock layout with one row per indicator. It has a name column, then
        /// seven columns per chosen period (the current value, then change and rate for
        /// year-on-year, quarter-on-quarter and fixed base), then average and sum. Cells come from
        /// the first dtIn row for each report date and indicator name, formatted by ToShow. Periods
        /// without a row stay empty, and an indicator with no row at all still gets a row holding
        /// only its name.
        /// </summary>
        public static DataTable CreateDtS1(DataTable dtIn, List<Indicator> listIndicator, List<DateTime> listDate)
        {
            string COLUMEN_ENNAME = EnumFinancialCompareField.ENNAME.ToString();
            string COLUMEN_NAME = EnumFinancialCompareField.NAME.ToString();
            string COLUMEN_REPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string COLUMEN_RESULT = EnumFinancialCompareField.RESULT.ToString();
            string COLUMEN_TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string COLUMEN_TBZZL = EnumFinancialCompareField.TBZZL.ToString();
            string COLUMEN_HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string COLUMEN_HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string COLUMEN_DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string COLUMEN_DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string COLUMEN_AVG = EnumFinancialCompareField.AVG.ToString();
            string COLUMEN_SUM = EnumFinancialCompareField.SUM.ToString();

            string splitWord;
            DataTable result;
            Type tString = Type.GetType("System.String");
            result = new DataTable();
            result.Columns.Add("指标名称", tString);
            foreach (DateTime acurrentDate in listDate)
            {
                // SPLITWORD is static and must be set before any of these builders run. It is what
                // keeps column names unique across periods, stocks and indicators.
                splitWord = SPLITWORD + acurrentDate.ToString(Const.date);
                // Column names join the label, SPLITWORD and the period in Const.date format. Two
                // chosen periods that format alike would make Columns.Add throw for a duplicate
                // name.
                result.Columns.Add("本期数据" + splitWord, tString); ;
                result.Columns.Add("同比增长" + splitWord, tString); ;
                result.Columns.Add("同比增长率" + splitWord, tString); ;
                result.Columns.Add("环比增长" + splitWord, tString); ;
                result.Columns.Add("环比增长率" + splitWord, tString); ;
                result.Columns.Add("定基比增长" + splitWord, tString); ;
                result.Columns.Add("定基比增长率" + splitWord, tString); ;
            }
            result.Columns.Add("平均值", tString); ;
            result.Columns.Add("求和", tString); ;
            string statimeKey;

            Dictionary<string, DataRow> ind_stockColumn = new Dictionary<string, DataRow>();
            string keyCache;
            DataRow drFind;
            for (int i = 0; i < dtIn.Rows.Count; i++)
            {
                // This layout has no stock in its key, so it serves one stock: UseS1 and UseS2 hand
                // it only the ticked stock's rows, one for each date and indicator.
                keyCache = dtIn.Rows[i][COLUMEN_REPORTDATE] + "," + dtIn.Rows[i][COLUMEN_ENNAME];
                // Only the first row for a key is kept, so later rows with the same date and
                // indicator are ignored.
                if (!ind_stockColumn.TryGetValue(keyCache, out drFind))
                {
                    ind_stockColumn.Add(keyCache, dtIn.Rows[i]);
                }
            }

            DataRow rowDatasNew;
            foreach (Indicator ind in listIndicator)
            {
                // MakeDivisor must run before ToShow, because ToShow divides by ind.Divisor.
                ind.MakeDivisor();
                rowDatasNew = result.NewRow();
                rowDatasNew["指标名称"] = ind.CNName;
                // Column names are rebuilt here from SPLITWORD and Const.date. SPLITWORD must
                // therefore hold the same value it had when the columns were added.
                foreach (DateTime acurrentDate in listDate)
                {
                    statimeKey = acurrentDate.ToString(Const.date);
                    splitWord = SPLITWORD + statimeKey;
                    // The lookup key joins DateTime.ToString() and the name. It has to produce the
                    // same text as the REPORTDATE cell read from dtIn.
                    if (ind_stockColumn.TryGetValue(acurrentDate + "," + ind.ENName, out drFind))
                    {
                        rowDatasNew["本期数据" + splitWord] = ToShow(drFind[COLUMEN_RESULT], ind);
                        rowDatasNew["同比增长" + splitWord] = ToShow(drFind[COLUMEN_TBZZ], ind);
                        // Rate columns pass true, so ToShow prints them as percentages. The change
                        // columns use the amount format of their indicator.
                        rowDatasNew["同比增长率" + splitWord] = ToShow(drFind[COLUMEN_TBZZL], ind, true);
                        rowDatasNew["环比增长" + splitWord] = ToShow(drFind[COLUMEN_HBZZ], ind);
                        rowDatasNew["环比增长率" + splitWord] = ToShow(drFind[COLUMEN_HBZZL], ind, true);
                        rowDatasNew["定基比增长" + splitWord] = ToShow(drFind[COLUMEN_DJZZ], ind);
                        rowDatasNew["定基比增长率" + splitWord] = ToShow(drFind[COLUMEN_DJZZL], ind, true);
                        // Sum and average are the same on every row of a code and indicator group,
                        // so writing them once per date just repeats the same value.
                        rowDatasNew["平均值"] = ToShow(drFind[COLUMEN_AVG], ind);
                        rowDatasNew["求和"] = ToShow(drFind[COLUMEN_SUM], ind);
                    }
                }
                result.Rows.Add(rowDatasNew);
            }
            return result;
        }
        /// <summary>
        /// Builds the single-stock layout transposed: one row per chosen period with seven columns
        /// per indicator. An average row and a sum row follow and put their values into each
        /// indicator's current-value column. Columns are named by indicator ID, while rows are
        /// found by report date and ENName. Two indicators sharing an ID would make Columns.Add
        /// throw.
        /// </summary>
        public static DataTable CreateDtS2(DataTable dtIn, List<Indicator> listIndicator, List<DateTime> listDate)
        {
            // Divisors are prepared up front, because the rows below call ToShow indicator by
            // indicator across several dates.
            foreach (Indicator ind in listIndicator)
            {
                ind.MakeDivisor();
            }
            string COLUMEN_ENNAME = EnumFinancialCompareField.ENNAME.ToString();
            string COLUMEN_NAME = EnumFinancialCompareField.NAME.ToString();
            string COLUMEN_REPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string COLUMEN_RESULT = EnumFinancialCompareField.RESULT.ToString();
            string COLUMEN_TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string COLUMEN_TBZZL = EnumFinancialCompareField.TBZZL.ToString();
            string COLUMEN_HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string COLUMEN_HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string COLUMEN_DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string COLUMEN_DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string COLUMEN_AVG = EnumFinancialCompareField.AVG.ToString();
            string COLUMEN_SUM = EnumFinancialCompareField.SUM.ToString();

            string splitWord;
            DataTable result;
            Type tString = Type.GetType("System.String");
            result = new DataTable();
            result.Columns.Add("时间", tString);
            foreach (Indicator ind in listIndicator)
            {
                splitWord = SPLITWORD + ind.ID;
                result.Columns.Add("本期数据" + splitWord, tString);
                result.Columns.Add("同比增长" + splitWord, tString);
                result.Columns.Add("同比增长率" + splitWord, tString);
                result.Columns.Add("环比增长" + splitWord, tString);
                result.Columns.Add("环比增长率" + splitWord, tString);
                result.Columns.Add("定基比增长" + splitWord, tString);
                result.Columns.Add("定基比增长率" + splitWord, tString);
            }
            Dictionary<string, DataRow> memoryCache = new Dictionary<string, DataRow>();
            string key;
            DataRow dr;
            for (int i = 0; i < dtIn.Rows.Count; i++)
            {
                // The key has no code, so rows of different stocks for the same date and name
                // collapse to the first one found.
                key = dtIn.Rows[i][COLUMEN_REPORTDATE] + "," + dtIn.Rows[i][COLUMEN_ENNAME];
                if (!memoryCache.TryGetValue(key, out dr))
                {
                    memoryCache.Add(key, dtIn.Rows[i]);
                }
            }

            DataRow rowDatasNew;
            string statimeKey;
            foreach (DateTime date in listDate)
            {
                rowDatasNew = result.NewRow();
                statimeKey = date.ToString(Const.date);
                // The time column shows the period in Const.date format, the same text the other
                // layouts use in their column names.
                rowDatasNew["时间"] = statimeKey;
                foreach (Indicator ind in listIndicator)
                {
                    splitWord = SPLITWORD + ind.ID;
                    if (memoryCache.TryGetValue(date + "," + ind.ENName, out dr))
                    {
                        rowDatasNew["本期数据" + splitWord] = ToShow(dr[COLUMEN_RESULT], ind);
                        rowDatasNew["同比增长" + splitWord] = ToShow(dr[COLUMEN_TBZZ], ind);
                        rowDatasNew["同比增长率" + splitWord] = ToShow(dr[COLUMEN_TBZZL], ind, true);
                        rowDatasNew["环比增长" + splitWord] = ToShow(dr[COLUMEN_HBZZ], ind);
                        rowDatasNew["环比增长率" + splitWord] = ToShow(dr[COLUMEN_HBZZL], ind, true);
                        rowDatasNew["定基比增长" + splitWord] = ToShow(dr[COLUMEN_DJZZ], ind);
                        rowDatasNew["定基比增长率" + splitWord] = ToShow(dr[COLUMEN_DJZZL], ind, true);
                    }
                }
                result.Rows.Add(rowDatasNew);
            }
            rowDatasNew = result.NewRow();
            // The summary rows share the 时间 column with the period rows and put their label there
            // in place of a date.
            rowDatasNew["时间"] = "平均值";
            foreach (Indicator ind in listIndicator)
            {
                splitWord = SPLITWORD + ind.ID;
                // Sum and average are read from the first period's row, since every period row of
                // the group holds the same values. If that period has no row, both stay blank even
                // when other periods exist.
                if (memoryCache.TryGetValue(listDate[0] + "," + ind.ENName, out dr))
                {
                    rowDatasNew["本期数据" + splitWord] = ToShow(dr[COLUMEN_AVG], ind);
                }
            }
            result.Rows.Add(rowDatasNew);
            rowDatasNew = result.NewRow();
            rowDatasNew["时间"] = "求和";
            foreach (Indicator ind in listIndicator)
            {
                splitWord = SPLITWORD + ind.ID;
                if (memoryCache.TryGetValue(listDate[0] + "," + ind.ENName, out dr))
                {
                    rowDatasNew["本期数据" + splitWord] = ToShow(dr[COLUMEN_SUM], ind);
                }
            }
            result.Rows.Add(rowDatasNew);
            return result;
        }
        /// <summary>
        /// Builds the multi-stock layout with one row per indicator. Columns run period by period
        /// and, within a period, stock by stock, seven for each pair. They are followed by one
        /// average column per stock and then one sum column per stock. Rows of dtIn are found by
        /// date, indicator name and stock.Code, and the first row per key is kept.
        /// </summary>
        public static DataTable CreateDtM1(DataTable dtIn, List<Indicator> Indicators, List<Stock> Stocks, List<DateTime> Dates)
        {
            string COLUMEN_SECURITYCODE = EnumFinancialCompareField.SECURITYCODE.ToString();
            string COLUMEN_ENNAME = EnumFinancialCompareField.ENNAME.ToString();
            string COLUMEN_NAME = EnumFinancialCompareField.NAME.ToString();
            string COLUMEN_REPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string splitWord;
            string keyCache;
            string COLUMEN_RESULT = EnumFinancialCompareField.RESULT.ToString();
            string COLUMEN_TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string COLUMEN_TBZZL = EnumFinancialCompareField.TBZZL.ToString();
            string COLUMEN_HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string COLUMEN_HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string COLUMEN_DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string COLUMEN_DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string COLUMEN_AVG = EnumFinancialCompareField.AVG.ToString();
            string COLUMEN_SUM = EnumFinancialCompareField.SUM.ToString();

            DataTable result;
            Type tString = Type.GetType("System.String");
            result = new DataTable();
            result.Columns.Add("指标名称", tString);
            int dindex;
            int pindex;
            DateTime date;
            Stock stock;
            for (int i = 0; i < Dates.Count; i++)
            {
                date = Dates[i];
                splitWord = SPLITWORD + date.ToString(Const.date);
                for (int j = 0; j < Stocks.Count; j++)
                {
                    stock = Stocks[j];
                    // Names have the form label, SPLITWORD, code, SPLITWORD, period. The fill loop
                    // rebuilds exactly this string.
                    keyCache = SPLITWORD + stock.Code + splitWord;
                    result.Columns.Add("本期数据" + keyCache, tString);
                    result.Columns.Add("同比增长" + keyCache, tString);
                    result.Columns.Add("同比增长率" + keyCache, tString);
                    result.Columns.Add("环比增长" + keyCache, tString);
                    result.Columns.Add("环比增长率" + keyCache, tString);
                    result.Columns.Add("定基比增长" + keyCache, tString);
                    result.Columns.Add("定基比增长率" + keyCache, tString);
                }
            }
            splitWord = SPLITWORD + "平均值";
            for (int j = 0; j < Stocks.Count; j++)
            {
                stock = Stocks[j];
                // Columns added without a type default to string, like the typed columns above.
                result.Columns.Add(stock.Code + splitWord);
            }
            splitWord = SPLITWORD + "求和";
            for (int j = 0; j < Stocks.Count; j++)
            {
                stock = Stocks[j];
                result.Columns.Add(stock.Code + splitWord);
            }
            Dictionary<string, DataRow> memoryCache = new Dictionary<string, DataRow>();
            string key;
            DataRow dr;
            for (int i = 0; i < dtIn.Rows.Count; i++)
            {
                // The cache key here is date, indicator and code, in a different order from the
                // calculation keys. Lookups below must use the same order.
                key = string.Format(sSelectFormat, dtIn.Rows[i][COLUMEN_REPORTDATE], dtIn.Rows[i][COLUMEN_ENNAME], dtIn.Rows[i][COLUMEN_SECURITYCODE]);
                if (!memoryCache.TryGetValue(key, out dr))
                {
                    memoryCache.Add(key, dtIn.Rows[i]);
                }
            }
            DataRow rowDatasNew;
            for (dindex = 0; dindex < Indicators.Count; ++dindex)
            {
                Indicator ind = Indicators[dindex];
                ind.MakeDivisor();
                rowDatasNew = result.NewRow();

                rowDatasNew["指标名称"] = ind.CNName;

                for (pindex = 0; pindex < Dates.Count; ++pindex)
                {
                    date = Dates[pindex];
                    string statimeKey = date.ToString(Const.date);
                    splitWord = SPLITWORD + statimeKey;
                    for (int j = 0; j < Stocks.Count; j++)
                    {
                        stock = Stocks[j];
                        string stockCode = stock.Code;
                        keyCache = SPLITWORD + stockCode + splitWord;

                        // The lookup formats the DateTime and stock.Code. It finds rows only where
                        // dtIn's REPORTDATE text and SECURITYCODE text take those same forms.
                        if (memoryCache.TryGetValue(string.Format(sSelectFormat, date, ind.ENName, stockCode), out dr))
                        {
                            rowDatasNew["本期数据" + keyCache] = ToShow(dr[COLUMEN_RESULT], ind);
                            rowDatasNew["同比增长" + keyCache] = ToShow(dr[COLUMEN_TBZZ], ind);
                            rowDatasNew["同比增长率" + keyCache] = ToShow(dr[COLUMEN_TBZZL], ind, true);
                            rowDatasNew["环比增长" + keyCache] = ToShow(dr[COLUMEN_HBZZ], ind);
                            rowDatasNew["环比增长率" + keyCache] = ToShow(dr[COLUMEN_HBZZL], ind, true);
                            rowDatasNew["定基比增长" + keyCache] = ToShow(dr[COLUMEN_DJZZ], ind);
                            rowDatasNew["定基比增长率" + keyCache] = ToShow(dr[COLUMEN_DJZZL], ind, true);
                        }
                    }
                }
                // Summary columns are named code, SPLITWORD, then 平均值 or 求和, with no metric label
                // in front, matching how they were added.
                splitWord = SPLITWORD + "平均值";
                for (int j = 0; j < Stocks.Count; j++)
                {
                    stock = Stocks[j];
                    string stockCode = stock.Code;
                    // Sum and average come from the row of Dates[0] for each stock.
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], ind.ENName, stockCode), out dr))
                    {
                        rowDatasNew[stockCode + splitWord] = ToShow(dr[COLUMEN_AVG], ind);
                    }
                }
                splitWord = SPLITWORD + "求和";
                for (int j = 0; j < Stocks.Count; j++)
                {
                    stock = Stocks[j];
                    string stockCode = stock.Code;
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], ind.ENName, stockCode), out dr))
                    {
                        rowDatasNew[stockCode + splitWord] = ToShow(dr[COLUMEN_SUM], ind);
                    }
                }
                result.Rows.Add(rowDatasNew);
            }
            return result;
        }
        /// <summary>
        /// Formats one cell for the layouts. Text that parses as a number is printed, and
        /// everything else becomes DBNull. With IsRatio set, the number is printed as a percentage
        /// with four decimals, for example 12.5 as 12.5000% under an English culture. Otherwise it
        /// goes through the divisor and the unit format.
        /// </summary>
        private static object ToShow(object p, Indicator ind, bool IsRatio)
        {
            double d;
            // Rate values are shown as percentages with four decimals. They are not divided by the
            // indicator's divisor, and the unit check yields the same format on both branches.
            if (double.TryParse(p.ToString(), out d))
            {
                if (IsRatio)
                {
                    if (ind.Unit == "股")
                    {
                        return string.Format("{0:N4}%", d);
                    }
                    else
                    {
                        return string.Format("{0:N4}%", d);
                    }
                }
                // Amounts are scaled by the divisor, for example 1500000 with a divisor of 10000
                // shows as 150.0000. Share counts, with the unit 股, are shown without decimals.
                d = d / ind.Divisor;
                if (ind.Unit == "股")
                {
                    // N0 rounds to whole shares and adds group separators. For example, 1234567.6
                    // prints as 1,234,568 under an English culture.
                    return string.Format("{0:N0}", d);
                }
                else
                {
                    return string.Format("{0:N4}", d);
                }
            }
            else
            {
                // Anything that does not parse, including the placeholder, is shown as an empty
                // cell.
                return DBNull.Value;
            }
        }
        /// <summary>
        /// Formats an amount cell. Numbers are divided by the prepared divisor and printed in the
        /// unit's format. Numbers are tried before dates, so text such as 2023 is scaled as an
        /// amount rather than read as a year. A DBNull cell reads as empty text and comes back as
        /// DBNull.
        /// </summary>
        private static object ToShow(object p, Indicator ind)
        {
            double d;
            if (double.TryParse(p.ToString(), out d))
            {
                // Uses the divisor MakeDivisor prepared, which is why every layout builder calls
                // MakeDivisor before formatting.
                d = d / ind.Divisor;
                if (ind.Unit == "股")
                {
                    return string.Format("{0:N0}", d);
                }
                else
                {
                    return string.Format("{0:N4}", d);
                }
            }
            // A non-numeric value is tried as a date next and printed as yyyy-MM-dd. An empty
            // value becomes DBNull, and any other text is shown as it is.
            DateTime dt;
            if (DateTime.TryParse(p.ToString(), out dt))
            {
                return dt.ToString("yyyy-MM-dd");
            }
            if (p.ToString() == string.Empty)
            {
                return DBNull.Value;
            }
            else
            {
                return p.ToString();
            }

        }
        /// <summary>
        /// Builds the multi-stock layout with one row per stock, labelled with the stock's name.
        /// For each indicator it adds seven columns per period, then one average and one sum
        /// column, so all of an indicator's columns sit together. Values come from the dtIn row
        /// found by date, indicator name and stock.Code.
        /// </summary>
        public static DataTable CreateDtM2(DataTable dtIn, List<Indicator> Indicators, List<Stock> Stocks, List<DateTime> Dates)
        {
            string COLUMEN_SECURITYCODE = EnumFinancialCompareField.SECURITYCODE.ToString();
            string COLUMEN_ENNAME = EnumFinancialCompareField.ENNAME.ToString();
            string COLUMEN_NAME = EnumFinancialCompareField.NAME.ToString();
            string COLUMEN_REPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string splitWord;
            string keyCache;
            string COLUMEN_RESULT = EnumFinancialCompareField.RESULT.ToString();
            string COLUMEN_TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string COLUMEN_TBZZL = EnumFinancialCompareField.TBZZL.ToString();
            string COLUMEN_HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string COLUMEN_HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string COLUMEN_DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string COLUMEN_DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string COLUMEN_AVG = EnumFinancialCompareField.AVG.ToString();
            string COLUMEN_SUM = EnumFinancialCompareField.SUM.ToString();

            DataTable result;
            Type tString = Type.GetType("System.String");
            result = new DataTable();
            result.Columns.Add("股票名称", tString);
            foreach (Indicator ind in Indicators)
            {
                splitWord = SPLITWORD + ind.ID;
                foreach (System.DateTime _date in Dates)
                {
                    // The name is label, SPLITWORD, period, SPLITWORD, ID. The fill loop builds
                    // the same string from the same parts.
                    keyCache = SPLITWORD + _date.ToString(Const.date) + splitWord;
                    result.Columns.Add("本期数据" + keyCache, tString);
                    result.Columns.Add("同比增长" + keyCache, tString);
                    result.Columns.Add("同比增长率" + keyCache, tString);
                    result.Columns.Add("环比增长" + keyCache, tString);
                    result.Columns.Add("环比增长率" + keyCache, tString);
                    result.Columns.Add("定基比增长" + keyCache, tString);
                    result.Columns.Add("定基比增长率" + keyCache, tString);
                }
                // Average and sum columns are named with the label twice, so they cannot collide
                // with the per-period columns of the same indicator.
                keyCache = "平均值" + SPLITWORD + "平均值" + splitWord;
                result.Columns.Add(keyCache, tString);
                keyCache = "求和" + SPLITWORD + "求和" + splitWord;
                result.Columns.Add(keyCache, tString);
                // MakeDivisor runs inside the column loop, before any ToShow call below needs the
                // divisor.
                ind.MakeDivisor();
            }
            string stockCode,
                            statimeKey;
            Dictionary<string, DataRow> memoryCache = new Dictionary<string, DataRow>();
            string key;
            DataRow dr;
            for (int i = 0; i < dtIn.Rows.Count; i++)
            {
                key = string.Format(sSelectFormat, dtIn.Rows[i][COLUMEN_REPORTDATE], dtIn.Rows[i][COLUMEN_ENNAME], dtIn.Rows[i][COLUMEN_SECURITYCODE]);
                if (!memoryCache.TryGetValue(key, out dr))
                {
                    memoryCache.Add(key, dtIn.Rows[i]);
                }
            }
            DataRow rowDatasNew;
            foreach (Stock stock in Stocks)
            {
                rowDatasNew = result.NewRow();
                // The display column holds the company's CNName, while cache lookups use
                // stock.Code.
                stockCode = stock.CNName;
                string code = stock.Code;
                rowDatasNew["股票名称"] = stockCode;
                foreach (Indicator item in Indicators)
                {
                    splitWord = SPLITWORD + item.ID;
                    foreach (System.DateTime _date in Dates)
                    {
                        statimeKey = _date.ToString(Const.date);
                        keyCache = SPLITWORD + statimeKey + splitWord;
                        if (memoryCache.TryGetValue(string.Format(sSelectFormat, _date, item.ENName, code), out dr))
                        {
                            rowDatasNew["本期数据" + keyCache] = ToShow(dr[COLUMEN_RESULT], item);
                            rowDatasNew["同比增长" + keyCache] = ToShow(dr[COLUMEN_TBZZ], item);
                            rowDatasNew["同比增长率" + keyCache] = ToShow(dr[COLUMEN_TBZZL], item, true);
                            rowDatasNew["环比增长" + keyCache] = ToShow(dr[COLUMEN_HBZZ], item);
                            rowDatasNew["环比增长率" + keyCache] = ToShow(dr[COLUMEN_HBZZL], item, true);
                            rowDatasNew["定基比增长" + keyCache] = ToShow(dr[COLUMEN_DJZZ], item);
                            rowDatasNew["定基比增长率" + keyCache] = ToShow(dr[COLUMEN_DJZZL], item, true);
                        }
                    }
                    keyCache = "平均值" + SPLITWORD + "平均值" + splitWord;
                    // Average and sum come from the row of Dates[0]. If the stock has no row for
                    // that period, both cells stay empty.
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], item.ENName, code), out dr))
                    {
                        rowDatasNew[keyCache] = ToShow(dr[COLUMEN_AVG], item);
                    }
                    keyCache = "求和" + SPLITWORD + "求和" + splitWord;
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], item.ENName, code), out dr))
                    {
                        rowDatasNew[keyCache] = ToShow(dr[COLUMEN_SUM], item);
                    }
                }
                result.Rows.Add(rowDatasNew);
            }
            return result;
        }
        /// <summary>
        /// Builds the multi-stock layout with one row per stock. Columns are grouped by period and
        /// then by indicator, seven for each pair. After all periods come one average column per
        /// indicator and then one sum column per indicator. Rows of dtIn are found by date,
        /// indicator name and stock.Code.
        /// </summary>
        public static DataTable CreateDtM3(DataTable dtIn, List<Indicator> Indicators, List<Stock> Stocks, List<DateTime> Dates)
        {
            foreach (Indicator ind in Indicators)
            {
                ind.MakeDivisor();
            }

            string COLUMEN_SECURITYCODE = EnumFinancialCompareField.SECURITYCODE.ToString();
            string COLUMEN_ENNAME = EnumFinancialCompareField.ENNAME.ToString();
            string COLUMEN_NAME = EnumFinancialCompareField.NAME.ToString();
            string COLUMEN_REPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string splitWord;
            string keyCache;
            string COLUMEN_RESULT = EnumFinancialCompareField.RESULT.ToString();
            string COLUMEN_TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string COLUMEN_TBZZL = EnumFinancialCompareField.TBZZL.ToString();
            string COLUMEN_HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string COLUMEN_HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string COLUMEN_DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string COLUMEN_DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string COLUMEN_AVG = EnumFinancialCompareField.AVG.ToString();
            string COLUMEN_SUM = EnumFinancialCompareField.SUM.ToString();

            
            DataTable result;
            Type tString = Type.GetType("System.String");
            result = new DataTable();
            result.Columns.Add("股票名称", tString);
            foreach (DateTime date in Dates)
            {
                keyCache = SPLITWORD + date.ToString(Const.date);
                foreach (Indicator ind in Indicators)
                {
                    // The name is label, SPLITWORD, ID, SPLITWORD, period. The fill loop builds it
                    // the same way.
                    splitWord = SPLITWORD + ind.ID + keyCache;
                    result.Columns.Add("本期数据" + splitWord, tString);
                    result.Columns.Add("同比增长" + splitWord, tString);
                    result.Columns.Add("同比增长率" + splitWord, tString);
                    result.Columns.Add("环比增长" + splitWord, tString);
                    result.Columns.Add("环比增长率" + splitWord, tString);
                    result.Columns.Add("定基比增长" + splitWord, tString);
                    result.Columns.Add("定基比增长率" + splitWord, tString);
                }
            }
            splitWord = SPLITWORD + "平均值";
            foreach (Indicator ind in Indicators)
            {
                // Average and sum columns are keyed by indicator ID, placed after all the period
                // columns.
                result.Columns.Add(ind.ID + splitWord, tString);
            }
            splitWord = SPLITWORD + "求和";
            foreach (Indicator ind in Indicators)
            {
                result.Columns.Add(ind.ID + splitWord, tString);
            }
            Dictionary<string, DataRow> memoryCache = new Dictionary<string, DataRow>();
            string key;
            DataRow dr;
            for (int i = 0; i < dtIn.Rows.Count; i++)
            {
                key = string.Format(sSelectFormat, dtIn.Rows[i][COLUMEN_REPORTDATE], dtIn.Rows[i][COLUMEN_ENNAME], dtIn.Rows[i][COLUMEN_SECURITYCODE]);
                if (!memoryCache.TryGetValue(key, out dr))
                {
                    memoryCache.Add(key, dtIn.Rows[i]);
                }
            }
            DataRow rowDatasNew;
            string stockCode, statimeKey;

            foreach (Stock stock in Stocks)
            {
                rowDatasNew = result.NewRow();
                stockCode = stock.CNName;
                rowDatasNew["股票名称"] = stockCode;
                string code = stock.Code;
                foreach (System.DateTime _date in Dates)
                {
                    statimeKey = _date.ToString(Const.date);
                    keyCache = SPLITWORD + statimeKey;
                    foreach (Indicator item in Indicators)
                    {
                        splitWord = SPLITWORD + item.ID + keyCache;
                        if (memoryCache.TryGetValue(string.Format(sSelectFormat, _date, item.ENName, code), out dr))
                        {
                            rowDatasNew["本期数据" + splitWord] = ToShow(dr[COLUMEN_RESULT], item);
                            rowDatasNew["同比增长" + splitWord] = ToShow(dr[COLUMEN_TBZZ], item);
                            rowDatasNew["同比增长率" + splitWord] = ToShow(dr[COLUMEN_TBZZL], item, true);
                            rowDatasNew["环比增长" + splitWord] = ToShow(dr[COLUMEN_HBZZ], item);
                            rowDatasNew["环比增长率" + splitWord] = ToShow(dr[COLUMEN_HBZZL], item, true);
                            rowDatasNew["定基比增长" + splitWord] = ToShow(dr[COLUMEN_DJZZ], item);
                            rowDatasNew["定基比增长率" + splitWord] = ToShow(dr[COLUMEN_DJZZL], item, true);
                        }
                    }
                }
                keyCache = SPLITWORD + "平均值";
                foreach (Indicator item in Indicators)
                {
                    // Summary values come from the first chosen period's row. When that row is
                    // absent, the cell stays empty even if later periods have data.
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], item.ENName, code), out dr))
                    {
                        rowDatasNew[item.ID + keyCache] = ToShow(dr[COLUMEN_AVG], item);
                    }
                }
                keyCache = SPLITWORD + "求和";
                foreach (Indicator item in Indicators)
                {
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], item.ENName, code), out dr))
                    {
                        rowDatasNew[item.ID + keyCache] = ToShow(dr[COLUMEN_SUM], item);
                    }
                }
                result.Rows.Add(rowDatasNew);
            }
            return result;
        }
        /// <summary>
        /// Builds the multi-stock layout with one row per period. Columns go per indicator and,
        /// within an indicator, per stock, seven each, and an average row and a sum row follow.
        /// MakeDivisor runs for each indicator while its columns are added, before any cell is
        /// formatted.
        /// </summary>
        public static DataTable CreateDtM4(DataTable dtIn, List<Indicator> Indicators, List<Stock> Stocks, List<DateTime> Dates)
        {
            string COLUMEN_SECURITYCODE = EnumFinancialCompareField.SECURITYCODE.ToString();
            string COLUMEN_ENNAME = EnumFinancialCompareField.ENNAME.ToString();
            string COLUMEN_NAME = EnumFinancialCompareField.NAME.ToString();
            string COLUMEN_REPORTDATE = EnumFinancialCompareField.REPORTDATE.ToString();
            string splitWord;
            string keyCache;
            string COLUMEN_RESULT = EnumFinancialCompareField.RESULT.ToString();
            string COLUMEN_TBZZ = EnumFinancialCompareField.TBZZ.ToString();
            string COLUMEN_TBZZL = EnumFinancialCompareField.TBZZL.ToString();
            string COLUMEN_HBZZ = EnumFinancialCompareField.HBZZ.ToString();
            string COLUMEN_HBZZL = EnumFinancialCompareField.HBZZL.ToString();
            string COLUMEN_DJZZ = EnumFinancialCompareField.DJZZ.ToString();
            string COLUMEN_DJZZL = EnumFinancialCompareField.DJZZL.ToString();
            string COLUMEN_AVG = EnumFinancialCompareField.AVG.ToString();
            string COLUMEN_SUM = EnumFinancialCompareField.SUM.ToString();

            DataTable result;
            Type tString = Type.GetType("System.String");
            result = new DataTable();
            result.Columns.Add("时间", tString);
            foreach (Indicator ind in Indicators)
            {
                ind.MakeDivisor();
                splitWord = SPLITWORD + ind.ID;
                foreach (Stock stock in Stocks)
                {
                    // The name is label, SPLITWORD, code, SPLITWORD, ID.
                    keyCache = SPLITWORD + stock.Code + splitWord;
                    result.Columns.Add("本期数据" + keyCache, tString);
                    result.Columns.Add("同比增长" + keyCache, tString);
                    result.Columns.Add("同比增长率" + keyCache, tString);
                    result.Columns.Add("环比增长" + keyCache, tString);
                    result.Columns.Add("环比增长率" + keyCache, tString);
                    result.Columns.Add("定基比增长" + keyCache, tString);
                    result.Columns.Add("定基比增长率" + keyCache, tString);
                }
            }
            string stockCode,
                statimeKey;
            Dictionary<string, DataRow> memoryCache = new Dictionary<string, DataRow>();
            string key;
            DataRow dr;
            for (int i = 0; i < dtIn.Rows.Count; i++)
            {
                key = string.Format(sSelectFormat,dtIn.Rows[i][COLUMEN_REPORTDATE], dtIn.Rows[i][COLUMEN_ENNAME], dtIn.Rows[i][COLUMEN_SECURITYCODE]);
                if (!memoryCache.TryGetValue(key, out dr))
                {
                    memoryCache.Add(key, dtIn.Rows[i]);
                }
            }
            DataRow rowDatasNew;
            foreach (System.DateTime _date in Dates)
            {
                rowDatasNew = result.NewRow();
                statimeKey = _date.ToString(Const.date);
                rowDatasNew["时间"] = statimeKey;
                foreach (Indicator item in Indicators)
                {
                    splitWord = SPLITWORD + item.ID;
                    foreach (Stock stock in Stocks)
                    {
                        stockCode = stock.Code;
                        keyCache = SPLITWORD + stockCode + splitWord;
                        // Rows of dtIn are found by the DateTime text, indicator name and
                        // stock.Code. The first row per key was kept when the index was built.
                        if (memoryCache.TryGetValue(string.Format(sSelectFormat, _date, item.ENName, stockCode), out dr))
                        {
                            rowDatasNew["本期数据" + keyCache] = ToShow(dr[COLUMEN_RESULT], item);
                            rowDatasNew["同比增长" + keyCache] = ToShow(dr[COLUMEN_TBZZ], item);
                            rowDatasNew["同比增长率" + keyCache] = ToShow(dr[COLUMEN_TBZZL], item, true);
                            rowDatasNew["环比增长" + keyCache] = ToShow(dr[COLUMEN_HBZZ], item);
                            rowDatasNew["环比增长率" + keyCache] = ToShow(dr[COLUMEN_HBZZL], item, true);
                            rowDatasNew["定基比增长" + keyCache] = ToShow(dr[COLUMEN_DJZZ], item);
                            rowDatasNew["定基比增长率" + keyCache] = ToShow(dr[COLUMEN_DJZZL], item, true);
                        }
                    }
                }
                result.Rows.Add(rowDatasNew);
            }
            // The average and sum rows reuse the current-value columns of each stock and
            // indicator, because this layout has no separate summary column.
            rowDatasNew = result.NewRow();
            rowDatasNew["时间"] = "平均值";
            foreach (Indicator item in Indicators)
            {
                splitWord = SPLITWORD + item.ID;
                foreach (Stock stock in Stocks)
                {
                    stockCode = stock.Code;
                    keyCache = SPLITWORD + stockCode + splitWord;
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], item.ENName, stockCode), out dr))
                    {
                        rowDatasNew["本期数据" + keyCache] = ToShow(dr[COLUMEN_AVG], item);
                    }
                }
            }
            result.Rows.Add(rowDatasNew);
            rowDatasNew = result.NewRow();
            rowDatasNew["时间"] = "求和";
            foreach (Indicator item in Indicators)
            {
                splitWord = SPLITWORD + item.ID;
                foreach (Stock stock in Stocks)
                {
                    stockCode = stock.Code;
                    keyCache = SPLITWORD + stockCode + splitWord;
                    if (memoryCache.TryGetValue(string.Format(sSelectFormat, Dates[0], item.ENName, stockCode), out dr))
                    {
                        rowDatasNew["本期数据" + keyCache] = ToShow(dr[COLUMEN_SUM], item);
                    }
                }
            }
            result.Rows.Add(rowDatasNew);
            return result;
        }

        /// <summary>
        /// Creates the fourteen-column schema shared by the display, report and copy tables. Every
        /// column is text except REPORTDATE. The doubles written into the change, rate, sum and
        /// average columns are therefore stored as text and parsed again by ToShow.
        /// </summary>
        private static DataTable CreateAspectRatioAnalysisTableStructure()
        {
            DataTable dtDisplay;

            Type tString = Type.GetType("System.String");
            Type tDateTime = Type.GetType("System.DateTime");

            dtDisplay = new DataTable();
            // Both calculation paths clone this schema for their intermediate tables and their
            // results, so any column added here shows up in every output row.
            dtDisplay.TableName = "Report";

            dtDisplay.Columns.Add(EnumFinancialCompareField.ID.ToString(), tString);
            dtDisplay.Columns.Add(EnumFinancialCompareField.SECURITYCODE.ToString(), tString);//公司代码
            dtDisplay.Columns.Add(EnumFinancialCompareField.ENNAME.ToString(), tString);//英文名称
            dtDisplay.Columns.Add(EnumFinancialCompareField.NAME.ToString(), tString);//中文名称
            // REPORTDATE is typed DateTime, so the date strings from the query are parsed when
            // assigned. Cache keys built from this cell then use DateTime's default text.
            dtDisplay.Columns.Add(EnumFinancialCompareField.REPORTDATE.ToString(), tDateTime);//报表截至日期
            dtDisplay.Columns.Add(EnumFinancialCompareField.RESULT.ToString(), tString);//结果
            dtDisplay.Columns.Add(EnumFinancialCompareField.SUM.ToString(), tString);//求和
            dtDisplay.Columns.Add(EnumFinancialCompareField.AVG.ToString(), tString);//平均值
            dtDisplay.Columns.Add(EnumFinancialCompareField.TBZZ.ToString(), tString);//同比增长
            dtDisplay.Columns.Add(EnumFinancialCompareField.TBZZL.ToString(), tString);//同比增长率
            dtDisplay.Columns.Add(EnumFinancialCompareField.HBZZ.ToString(), tString);//环比增长
            dtDisplay.Columns.Add(EnumFinancialCompareField.HBZZL.ToString(), tString);//环比增长率
            dtDisplay.Columns.Add(EnumFinancialCompareField.DJZZ.ToString(), tString);//定基增长
            dtDisplay.Columns.Add(EnumFinancialCompareField.DJZZL.ToString(), tString);//定基增长率
            return dtDisplay;
        }
        public void AfterReceiveIndexData(int requestID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void GetIndexDataCompleted(QuateMex.Entity.GridBindingData gbd)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DataTable IndexData
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public QuateMex.Util.EnumIndicatorCategory IndexType
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void ShowIndexDataError(string msg, int requestID)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
