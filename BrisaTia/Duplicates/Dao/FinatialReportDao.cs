/*
 * Builds filtered requests for named data sources, sends them to the application's data-query
 * service and hands back the resulting DataSet. Most methods fill a list of DataTransmission
 * requests and send the whole list in one Query call; each request pairs a source name with a list
 * of filter Expressions on stock code, report date or MACROID. Other methods assemble a multi-line
 * text command and send it through QueryIndicate or QueryMacroIndicate instead. Every method
 * shares the static app service resolved when the class is first used. Several of them catch
 * failures, log them and return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using CyriTo;
using LanraVel;
using GalraNix.Helper;

namespace BrisaTia.Dao
{
    public class FinatialReportDao : MarshalByRefObject
    {
        /// <summary>
        /// Resolved once, when the class is first touched. Every query method goes through this
        /// instance, so each depends on this lookup having succeeded.
        /// </summary>
        static IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// 获取三大报表数据
        /// </summary>
        public static DataSet GetFinatialReportData(string combienType, int startYear, int endYear, string stockCode)
        {
            // The range covers whole calendar years: startYear 2018 and endYear 2020 give 1
            // January 2018 and 31 December 2020. A year outside 1 to 9999 makes the DateTime
            // constructor throw.
            var tmpStart = new DateTime(startYear, 1, 1);
            var tmpEnd = new DateTime(endYear, 12, 31);
            var selector = new List<Expression>();
            //股票编号过滤
            selector.Add(Expression.Eq("SECURITYCODE", stockCode));
            //时间区间过滤
            selector.Add(Expression.Ge("REPORTDATE", tmpStart));
            //选取年报
            selector.Add(Expression.Eq("STR_REPORTTYPE", "年报"));
            selector.Add(Expression.Le("REPORTDATE", tmpEnd));
            //合并方式
            selector.Add(Expression.Eq("COMBINETYPE", combienType));
            // The same selector list object is shared by all four requests, so one filter set
            // applies to every source. Adding to the list after this point would change all four
            // at once.
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "SPE_LIRUNBIAO";
            data1.Selector = selector;
            trans.Add(data1);
            var data2 = new DataTransmission();
            data2.DataSource = "SPE_ZICHANFUZHAI";
            data2.Selector = selector;
            trans.Add(data2);
            var data3 = new DataTransmission();
            data3.DataSource = "SPE_XIANJINLIULIANG";
            data3.Selector = selector;
            trans.Add(data3);
            var data4 = new DataTransmission();
            data4.DataSource = "SPE_BUCHOGNZILIAO";
            data4.Selector = selector;
            trans.Add(data4);
            // All four requests go out in a single call and come back together in one DataSet.
            var ds = app.DataQuery.Query(trans);
            return ds;
        }

        /// <summary>
        /// Sends the same four requests as GetFinatialReportData, but is reached through an
        /// instance rather than statically.
        /// </summary>
        public DataSet GetFinatialReportDataTest(string combienType, int startYear, int endYear, string stockCode)
        {
            var tmpStart = new DateTime(startYear, 1, 1);
            var tmpEnd = new DateTime(endYear, 12, 31);
            var selector = new List<Expression>();
            //股票编号过滤
            selector.Add(Expression.Eq("SECURITYCODE", stockCode));
            //时间区间过滤
            selector.Add(Expression.Ge("REPORTDATE", tmpStart));
            //选取年报
            selector.Add(Expression.Eq("STR_REPORTTYPE", "年报"));
            selector.Add(Expression.Le("REPORTDATE", tmpEnd));
            //合并方式
            selector.Add(Expression.Eq("COMBINETYPE", combienType));
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "SPE_LIRUNBIAO";
            data1.Selector = selector;
            trans.Add(data1);
            var data2 = new DataTransmission();
            data2.DataSource = "SPE_ZICHANFUZHAI";
            data2.Selector = selector;
            trans.Add(data2);
            var data3 = new DataTransmission();
            data3.DataSource = "SPE_XIANJINLIULIANG";
            data3.Selector = selector;
            trans.Add(data3);
            var data4 = new DataTransmission();
            data4.DataSource = "SPE_BUCHOGNZILIAO";
            data4.Selector = selector;
            trans.Add(data4);
            var ds = app.DataQuery.Query(trans);
            return ds;
        }

        /// <summary>
        /// 获取三大报表数据（单季度）
        /// </summary>
        public static DataSet GetFinatialReportSingleSeasonData(string combienType, int startYear, int endYear, string stockCode)
        {
            var tmpStart = new DateTime(startYear, 1, 1);
            var tmpEnd = new DateTime(endYear, 12, 31);
            // Unlike the annual version, no report-type filter is added, so every report in the
            // date range is kept. Only three sources are queried.
            var selector = new List<Expression>();
            //股票编号过滤
            selector.Add(Expression.Eq("SECURITYCODE", stockCode));
            //时间区间过滤
            selector.Add(Expression.Ge("REPORTDATE", tmpStart));
            selector.Add(Expression.Le("REPORTDATE", tmpEnd));
            //合并方式
            selector.Add(Expression.Eq("COMBINETYPE", combienType));
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "SPE_LIRUNDAN";
            data1.Selector = selector;
            trans.Add(data1);
            var data2 = new DataTransmission();
            data2.DataSource = "SPE_ZICHANFUZHAI";
            data2.Selector = selector;
            trans.Add(data2);
            var data3 = new DataTransmission();
            data3.DataSource = "SPE_XIANJINLLDAN";
            data3.Selector = selector;
            trans.Add(data3);
            var ds = app.DataQuery.Query(trans);
            return ds;
        }
        /// <summary>
        /// 获取杜邦数据
        /// </summary>
        public static DataSet GetDuPontData(int startYear, int endYear, string stockCode)
        {
            var tmpStart = new DateTime(startYear, 1, 1);
            var tmpEnd = new DateTime(endYear, 12, 31);
            // Filtered by stock code and date range only; there is no combine-type filter here.
            var selector = new List<Expression>();
            //股票编号过滤
            selector.Add(Expression.Eq("SECURITYCODE", stockCode));
            //时间区间过滤
            selector.Add(Expression.Ge("REPORTDATE", tmpStart));
            selector.Add(Expression.Le("REPORTDATE", tmpEnd));
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "SPE_DPAOS";
            data1.Selector = selector;
            trans.Add(data1);
            var ds = app.DataQuery.Query(trans);
            return ds;
        }

        /// <summary>
        /// 获取GDP宏观数据
        /// </summary>
        public static DataSet GetGDPTMI()
        {
            // Sent with no selector set on the request.
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_SDCY";
            trans.Add(data1);
            var ds = app.DataQuery.Query(trans);
            return ds;
        }
        /// <summary>
        /// 获取GDP和固定资产投资的数据
        /// </summary>
        public static DataSet GetGDPFI(string Filter)
        {
            //筛选出来的id 1-4季度的GDP和固定资产投资
            string[] arrId = { "EMA0290001C000000", "EMA0270001C000000" };
            // Two requests go out: the first is limited to the two MACROID values above, and the
            // second asks for MAC_SDCY with no selector. The cleanup below touches only the
            // MAC_SDCY table, which must be present in the result or the indexer returns null.
            var trans = new List<DataTransmission>();

            var filter1 = new List<Expression>();
            filter1.Add(Expression.In("MACROID", arrId));
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_CAIZHENGSHOUZHI";
            data1.Selector = filter1;
            trans.Add(data1);

            var data2 = new DataTransmission();
            data2.DataSource = "MAC_SDCY";
            trans.Add(data2);

            var ds = app.DataQuery.Query(trans);

            // Select() with no arguments copies the rows into an array first, so removing rows
            // inside the loop does not disturb the iteration.
            DataRow[] drs = ds.Tables["MAC_SDCY"].Select();

            for (int i = 0; i < drs.Length; i++)
            {
                // The date is formatted with the caller's Filter pattern and the two characters at
                // index 5 are taken. With Filter "yyyy-MM-dd", 2020-01-31 gives "01" and that row
                // is removed. A formatted string shorter than seven characters makes Substring
                // throw, and a null date makes the cast throw.
                String temp = ((DateTime)drs[i]["DAT_DATADATE"]).ToString(Filter).Substring(5, 2);
                if (temp == "01")
                {
                    ds.Tables["MAC_SDCY"].Rows.Remove(drs[i]);
                }
            }

            // Marks the remaining rows as unchanged, so the returned table reports no pending
            // edits.
            ds.Tables["MAC_SDCY"].AcceptChanges();


            return ds;
        }
        /// <summary>
        /// 每月，每年CPI生成数据
        /// </summary>
        public static DataSet GetCPIPPIGDZCTZ()
        {
            // Two unfiltered sources fetched in one call.
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_SDCY";
            trans.Add(data1);

            var data2 = new DataTransmission();
            data2.DataSource = "MAC_GDPGDZC";
            trans.Add(data2);


            var ds = app.DataQuery.Query(trans);
            return ds;
        }
        /// <summary>
        /// GDP环比数据
        /// </summary>
        public static DataSet GetGDPHB()
        {
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_GDPHB";
            trans.Add(data1);

            var ds = app.DataQuery.Query(trans);
            return ds;
        }
        /// <summary>
        /// 固定资产投资区域细分GDP数据
        /// </summary>
        public static DataSet GetGDZCYZCQXD()
        {
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_GDZCYZCQXD";
            trans.Add(data1);

            var ds = app.DataQuery.Query(trans);
            return ds;
        }

        /// <summary>
        /// 获取CPI,PPI宏观数据
        /// </summary>
        public static DataSet GetCPIPPI()
        {
            // Only rows whose MACROID is one of these four come back.
            string[] arrId = { "EMA0730001C000000", "EMA0730009C000000", "EMA0730013C000000", "EMA1570001C000000" };
            //EMA0730001C000000（居民消费价格定基指数(上年同月=100)：全国）,EMA0730009C000000(居民消费价格环比指数(上年=100)：全国),EMA0730013C000000）（居民消费价格同比指数(上年同月=100)：全国
            var filter1 = new List<Expression>();
            filter1.Add(Expression.In("MACROID", arrId));
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_CPIPPITB";
            data1.Selector = filter1;
            trans.Add(data1);

            var ds = app.DataQuery.Query(trans);


            return ds;
        }


        /// <summary>
        /// 取CPI,PPI相关性
        /// </summary>
        public static DataSet GetCPIPPIRelation(IEnumerable<string> tableNames)
        {
            // Each name is prefixed with a comma, and the first comma is later cut by Remove(0,
            // 1), so names A and B give "A,B". An empty sequence leaves the builder empty, and
            // Remove(0, 1) then throws before the try block is reached.
            DataSet cpiDs = null;
            StringBuilder tableNameStr = new StringBuilder();
            foreach (var item in tableNames)
            {
                tableNameStr.AppendFormat(",{0}", item);
            }
            // The command is two lines, each ended by a newline: for A and B it reads "$-edb",
            // then "$indicate(name=A,B)".
            string indicateStr = string.Format(@"$-edb{0}$indicate(name={1}){0}", Environment.NewLine, tableNameStr.ToString().Remove(0, 1));
            // Query errors are logged and the method returns null. A result that is not a DataSet
            // also yields null through the as cast.
            try
            {
                cpiDs = app.DataQuery.QueryMacroIndicate(indicateStr) as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取CPI,PPI相关性出现错误", ex);
            }
            return cpiDs;
        }
        /// <summary>
        /// 取CPI,PPI相关性
        /// </summary>
        public static DataSet GetCPIPPIRelation()
        {
            DataSet cpiDs = null;

            // Same command shape as the overload above, with a fixed indicator list in place of
            // caller-supplied names; failures give null the same way.
            try
            {
                //EMM00072301（农产品批发价格总指数），EMM00072302（食用农产品批发价格总指数）,EMM00072303（蔬菜及食用菌批发价格指数），EMM00073348（生活用煤），EMM00073355（氧化铝），EMM00073351（柴油）
                string indicateStr = string.Format(@"$-edb{0}$indicate(name=EMM00072301,EMM00072302,EMM00072303,EMM00073348,EMM00073355,EMM00073351){0}", Environment.NewLine);
                cpiDs = app.DataQuery.QueryMacroIndicate(indicateStr) as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取CPI,PPI相关性出现错误", ex);
            }
            return cpiDs;
        }

        /// <summary>
        /// 获取CPI,PPI宏观数据
        /// </summary>
        public static DataSet GetCPIDWMY()
        {
            // Uses the same source as GetCPIPPI with a different ID set; the last ID appears in
            // both lists.
            string[] arrId = { "EMF0010012C000000", "EMF0010013C000000", "EMF0010014C000000", "EMA1570001C000000" };
            // EMF0010012C000000（本月合计：全国：CPI:同比）,EMF0010013C000000（本月合计：全国：CPI:环比）,EMF0010014C000000（本月合计：全国：CPI:定基指数）
            var filter1 = new List<Expression>();
            filter1.Add(Expression.In("MACROID", arrId));
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_CPIPPITB";
            data1.Selector = filter1;
            trans.Add(data1);

            var ds = app.DataQuery.Query(trans);


            return ds;
        }

        /// <summary>
        /// Sends exactly the same request as GetCPIDWMY.
        /// </summary>
        public static DataSet GetDataTest()
        {
            string[] arrId = { "EMF0010012C000000", "EMF0010013C000000", "EMF0010014C000000", "EMA1570001C000000" };
            // EMF0010012C000000（本月合计：全国：CPI:同比）,EMF0010013C000000（本月合计：全国：CPI:环比）,EMF0010014C000000（本月合计：全国：CPI:定基指数）
            var filter1 = new List<Expression>();
            filter1.Add(Expression.In("MACROID", arrId));
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "MAC_CPIPPITB";
            data1.Selector = filter1;
            trans.Add(data1);

            var ds = app.DataQuery.Query(trans);

            return ds;
        }


        public static DataSet GetBetaData(string date, string stockCode)
        {
            var trans = new List<DataTransmission>();
            // DateTime.Parse reads the string under the current culture, and a string it cannot
            // parse throws.
            var tmpdate = DateTime.Parse(date);
            var year = tmpdate.Year;
            // A 31 December date that carries a time of day misses the equality test below. It
            // still reaches the last branch, which gives 31 December of the same year.
            var veryyearn = new DateTime(year, 12, 31);
            var veryyeare = new DateTime(year, 9, 30);
            var veryyearh = new DateTime(year, 6, 30);
            var veryyears = new DateTime(year, 3, 31);
            DateTime end;
            // Maps a date back to the start of its quarter band: 15 August 2020 gives 30 June
            // 2020, 31 October gives 30 September. Dates before 31 March fall to 31 December of
            // the prior year.
            if (tmpdate == veryyearn)
                end = veryyearn;
            else if (tmpdate < veryyearn && tmpdate >= veryyeare)
                end = veryyeare;
            else if (tmpdate < veryyeare && tmpdate >= veryyearh)
                end = veryyearh;
            else if (tmpdate < veryyearh && tmpdate >= veryyears)
                end = veryyears;
            else
                end = new DateTime(tmpdate < veryyears ? year - 1 : year, 12, 31);
            //贝塔参数取值：取年报取年报，取半年取半年，取季度取季度，传进来的时间
            var filter1 = new List<Expression>();
            // The derived end date filters both requests, by REPORTDATE in one source and by TDAY
            // in the other, so both tables refer to the same single date.
            filter1.Add(Expression.Eq("REPORTDATE", end));
            filter1.Add(Expression.Eq("SECURITYCODE", stockCode));
            var data1 = new DataTransmission();
            data1.DataSource = "SEV_FINANCIALDATA";
            data1.Selector = filter1;
            trans.Add(data1);

            var filter2 = new List<Expression>();
            filter2.Add(Expression.Eq("TDAY", end));
            filter2.Add(Expression.Eq("STOCKCODE", stockCode));
            var data2 = new DataTransmission();
            data2.DataSource = "SEV_SNEWMKTVALUE";
            data2.Selector = filter2;
            trans.Add(data2);

            var ds = app.DataQuery.Query(trans);
            return ds;
        }

        /// <summary>
        /// 可调整beta模型
        /// </summary>
        public static DataSet BetaData(string code1, string sourceName1, string code2, string sourceName2, string startYear)
        {
            var trans = new List<DataTransmission>();
            // startYear goes through DateTime.Parse, so it must hold a parseable date string.
            DateTime start = DateTime.Parse(startYear);
            var data1 = new DataTransmission();
            data1.DataSource = sourceName1;
            var filter1 = new List<Expression>();
            // The NotEq term removes rows dated exactly at start. Together with the Ge term, only
            // later dates are left.
            filter1.Add(Expression.And(Expression.Ge("TSDATE", start), Expression.NotEq("TSDATE", start)));
            filter1.Add(Expression.Eq("CODE", code1));
            data1.Selector = filter1;
            trans.Add(data1);

            var data2 = new DataTransmission();
            // Both source names and both codes come from the caller, so the second series can be
            // any source filtered by TSDATE and CODE.
            data2.DataSource = sourceName2;
            //指数行情
            var filter2 = new List<Expression>();
            filter2.Add(Expression.And(Expression.Ge("TSDATE", start), Expression.NotEq("TSDATE", start)));
            filter2.Add(Expression.Eq("CODE", code2));
            data2.Selector = filter2;
            trans.Add(data2);
            var ds = app.DataQuery.Query(trans);
            return ds;
        }

        /// <summary>
        /// 取股票上市日期
        /// </summary>
        public static DataSet getListingDate(string code)
        {
            var trans = new List<DataTransmission>();
            var data1 = new DataTransmission();
            data1.DataSource = "IND_SECUINFO";
            var filter1 = new List<Expression>();
            filter1.Add(Expression.Eq("SECURITYCODE", code));
            data1.Selector = filter1;
            trans.Add(data1);
            var ds = app.DataQuery.Query(trans);
            return ds;
        }

        /// <summary>
        /// 获取可比公司
        /// </summary>
        public static DataSet GetKBGS(string secuCode, DateTime esdiDate, int endYear, int induStandard, int classification, string targetsecuCode)
        {
            // A code without an exchange suffix gets one from its first digit: "000001" and
            // "300001" gain ".SZ", and "600000" gains ".SH". Codes starting with other digits, or
            // already carrying that suffix in any letter case, are left as given. A null secuCode
            // throws here.
            if ((secuCode.StartsWith("3") || secuCode.StartsWith("0")) && !secuCode.ToUpper().Contains(".SZ")) secuCode += ".SZ";
            else if (secuCode.StartsWith("6") && !secuCode.ToUpper().Contains(".SH")) secuCode += ".SH";

            // esdiDate is inserted through string.Format, so its text follows the current
            // culture's default date pattern.
            string indicateStr = string.Format(@"$-fun{0}$name=100000000006976{0}$secucode={1}{0}$EstiDate={2},EndYear={3},InduStandard={4},ClassiFication={5},SecuCodeS={6}", Environment.NewLine, secuCode, esdiDate, endYear, induStandard, classification, targetsecuCode);

            // ds starts as an empty DataSet, so a query that throws returns it empty rather than
            // null. A result that is not a DataSet still becomes null through the as cast.
            DataSet ds = new DataSet();
            try
            {
                ds = app.DataQuery.QueryIndicate(indicateStr) as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error(string.Format("请求可比公司出错,命令为：{0}",indicateStr), ex);
            }

            return ds;
        }

        /// <summary>
        /// 取子行业代码
        /// </summary>
        public static List<string> GetIndustryNameCodebySW(string companyName)
        {
            // Fills six strings in a fixed order: the three code columns for levels 1 to 3, then
            // the three name columns. The first three match the order GetDataStockMarket reads
            // from _CodeName.
            List<string> tmpList = new List<string>();
            var filter1 = new List<Expression>();
            filter1.Add(Expression.Eq("SNAME", companyName));
            List<DataTransmission> trans = new List<DataTransmission>();
            DataTransmission data = new DataTransmission();
            data.DataSource = "SPE_ZHENGQUANHANGQING";
            data.Selector = filter1;

            // Only one row is requested, so when several rows share the name, just the first one
            // returned is used.
            data.MaxResult = 1;
            trans.Add(data);

            try
            {
                var ds = app.DataQuery.Query(trans);
                // No table or no row gives null rather than an empty list.
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    DataTable dt = ds.Tables[0];
                    DataRow dr = dt.Rows[0];

                    tmpList.Add(dr["STR_PUBLISHCODESW1"].ToString());
                    tmpList.Add(dr["STR_PUBLISHCODESW2"].ToString());
                    tmpList.Add(dr["STR_PUBLISHCODESW3"].ToString());
                    tmpList.Add(dr["STR_PUBLISHNAMESW1"].ToString());
                    tmpList.Add(dr["STR_PUBLISHNAMESW2"].ToString());
                    tmpList.Add(dr["STR_PUBLISHNAMESW3"].ToString());

                    return tmpList;
                }
            }
            catch (System.IO.IOException ex)
            {
                // Only IOException is caught here; any other exception from the query reaches the
                // caller.
                LogHelper.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// 获取历史行情和未来的数据
        /// </summary>
        /// <param name="_CodeName">三大行业分类</param>
        /// <param name="_level">行业级别【1,4)</param>
        /// <param name="_Date">当前日期</param>
        /// <param name="hisDate">历史年限</param>
        /// <param name="forecastYears">未来预测年份数</param>
        public static DataSet GetDataStockMarket(List<string> _CodeName, int _level, DateTime _Date, DateTime hisDate, int forecastYears)
        {
            // _CodeName must hold at least three entries, or indexing throws before any request is
            // sent.
            var trans = new List<DataTransmission>();

            string sourceHQ = "SPE_ZHENGQUANHANGQING";
            string sourceHQ_exl = "SPE_HQ_EXCEL";
            // One market request per classification level, each filtered to its level's code
            // column and to _Date. The column suffix names the tables HANGQING_LEVEL1 to
            // HANGQING_LEVEL3.
            DataTransmission data1 = ConstructDataTransmission(sourceHQ, sourceHQ_exl, "STR_PUBLISHCODESW1", _CodeName[0], _Date);
            DataTransmission data2 = ConstructDataTransmission(sourceHQ, sourceHQ_exl, "STR_PUBLISHCODESW2", _CodeName[1], _Date);
            DataTransmission data3 = ConstructDataTransmission(sourceHQ, sourceHQ_exl, "STR_PUBLISHCODESW3", _CodeName[2], _Date);


            // Two history requests, each limited to the one-day window ending at hisDate.
            DataTransmission data4 = ConstructDataTransmission("SPE_ZQXXLSSJBGQ", "REPORTDATE", hisDate);
            DataTransmission data5 = ConstructDataTransmission("SPE_ZHENGQUANLISHI", "TDAY", hisDate);
            
            trans.Add(data1);
            trans.Add(data2);
            trans.Add(data3);
            trans.Add(data4);
            trans.Add(data5);

            #region
            // One forecast request per year after hisDate. With hisDate 2020-06-30 and
            // forecastYears 2, PREDICTYEAR is matched to "2021-06-30" and "2022-06-30", in tables
            // YUCE_2021 and YUCE_2022. Zero or a negative count adds none.
            for (int i = 0; i < forecastYears; i++)
            {
                DataTransmission dataYucei = new DataTransmission();
                List<Expression> filter5 = new List<Expression>();
                filter5.Add(Expression.Eq("PREDICTYEAR", hisDate.AddYears(i + 1).ToString("yyyy-MM-dd")));
                dataYucei.Selector = filter5;
                dataYucei.DataSource = "SPE_ZHENGQUANYUCE";
                dataYucei.DataTableName = "YUCE_" + (hisDate.Year + i + 1).ToString();
                trans.Add(dataYucei);
            } 
            #endregion

            DataSet ds;
            try{
                ds = app.DataQuery.Query(trans);

                // An empty DataSet becomes null, and a logged exception also gives null, so
                // callers cannot tell the two apart.
                if (ds.Tables.Count != 0)
                {
                    return ds;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }            
        }
        /// <summary>
        /// 构造DataTranmission对象
        /// </summary>
        private static DataTransmission ConstructDataTransmission(string source, string statistics, string columnName, string SWCode, DateTime date)
        {
            List<Expression> filter1 = new List<Expression>();
            // Both conditions go into one And term: the lower one on TDATE at date and the upper
            // one on DAT_TDAYSQ at date plus one day.
            filter1.Add(Expression.And(Expression.Ge("TDATE", date), Expression.Le("DAT_TDAYSQ", date.AddDays(1.0))));
            filter1.Add(Expression.Eq(columnName, SWCode));
            // The table name takes the last character of columnName, so STR_PUBLISHCODESW2 gives
            // HANGQING_LEVEL2. MaxResult caps the request at 100 rows.
            return new DataTransmission()
            {
                Selector = filter1,
                DataSource = source,
                MaxResult = 100,
                DataTableName = "HANGQING_LEVEL" + columnName.Substring(columnName.Length - 1)
            };
        }

        /// <summary>
        /// 构造DataTranmission对象
        /// </summary>
        private static DataTransmission ConstructDataTransmission(string source, string columnName, DateTime _date)
        {
            // Limits columnName to the range from the day before _date through _date. The table is
            // named after the source and the date: SPE_ZHENGQUANLISHI with 2020-06-30 gives
            // SPE_ZHENGQUANLISHI_2020-06-30, which keeps table names from colliding across
            // sources.
            DataTransmission data = new DataTransmission();

            List<Expression> filter = new List<Expression>();
            filter.Add(Expression.Ge(columnName, _date.AddDays(-1.0)));
            filter.Add(Expression.Le(columnName, _date));

            data.DataSource = source;
            data.Selector = filter;
            data.DataTableName = source + "_" + _date.ToString("yyyy-MM-dd");
            return data;
        }


        /// <summary>
        /// 公告时间
        /// </summary>
        public static DataSet GetNoticeDate(string secuCode)
        {
            DataSet ds = null;
            // secuCode is inserted as given, with no exchange suffix added the way GetKBGS does.
            string indicateStr = string.Format(@"$-fun{0}$name=100000000012825{0}$secucode={1}{0}${0}n", Environment.NewLine, secuCode);
            // Query errors are logged and null is returned, as is any result that is not a
            // DataSet.
            try
            {
                object result = app.DataQuery.QueryIndicate(indicateStr);
                ds = result as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return ds;
        }



        /// <summary>
        /// 获取全部股票代码
        /// </summary>
        public static DataSet GetAllStockCode()
        {
            DataSet ds = null;
            // The command text is fixed and takes no input. Errors are logged and leave the result
            // null.
            string indicateStr = string.Format(@"$-fun{0}$name=100000000013499{0}$secucode=B_001004{0}${0}", Environment.NewLine);
            try
            {
                object result = app.DataQuery.QueryIndicate(indicateStr);
                ds = result as DataSet;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return ds;
        }
    }
}
